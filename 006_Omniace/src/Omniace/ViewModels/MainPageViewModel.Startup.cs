using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Timers;
using Omniace.Models;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Omniace.UserControls;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// RA3100の初期化と設定ファイルを読む準備が終わったときのイベント
        /// </summary>
        public event EventHandler<RA3100FinishedInitializationEventArgs> RA3100FinishedInitialization;

        /// <summary>
        /// 画面が使う部品を作り、フォルダの準備と RA3100 本体との接続を始める
        /// </summary>
        public MainPageViewModel()
        {
            DotFormat = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();
            CommaFormat = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();
            CommaFormat.NumberDecimalSeparator = ",";
            CommaFormat.NumberGroupSeparator = ".";
            PortableStorageManager = new PortableStorageManager();
            // The removable-media indicator follows the USB/SD counts, from none at start.
            PortableStorageManager.PropertyChanged += MainPageViewModel_PropertyChanged;
            updateRemovableMediaVisibility();
            CsvFileManage = new CsvFileManage(this);
            PdfFileManage = new PdfFileManage(this);
            CsvOutput = new CsvOutput(this);
            PdfOutput = new PDFOutput(this);
            FFT = new FFT();
            // The data-transfer sender; the Y-T chart's update (SocketDataTransfer) gives it the settings and switches it on.
            _SampleDataSend = new SampleDataSend();
            // The time-axis texts in frequency and period notation: the fixed rates 0-25, then, at 26, external
            // sampling (the callers show 26 for the values above). The feed speeds are indexed by SamplingTimeSelect value.
            var divSecTimes = Enumerable.Range(0, 26).Append((int)SamplingTime.SamplingTimeSelect.EXTERNAL);
            _DivSecListFrequency = divSecTimes.Select(i => new SamplingTime((SamplingTime.SamplingTimeSelect)i).ToString(0)).ToList();
            _DivSecListPeriod = divSecTimes.Select(i => new SamplingTime((SamplingTime.SamplingTimeSelect)i).ToString(1)).ToList();
            _FeedSpeedList = Enumerable.Range(0, (int)SamplingTime.SamplingTimeSelect.EXTERNALPRT + 1).Select(i => new SamplingTime((SamplingTime.SamplingTimeSelect)i).ToString(2)).ToList();
            DigitalView_Monitor = new DigitalView();
            // The replay and comparison sets beside the live ones (see RA3100Comp).
            DigitalView_Saisei = new DigitalView();
            DigitalView_Comp = new DigitalView();
            // The pen readings the Y-T chart hands the digital readouts, [slot, channel].
            DigitalDisplayValues = new PenPositionValue(Constant.SlotNum, Constant.MaxChNum, this);
            GraphSetting_Monitor = new GraphSetting();
            GraphSetting_Saisei = new GraphSetting();
            GraphSetting_Comp = new GraphSetting();
            ScaleSetting_Monitor = new ScaleSetting();
            ScaleSetting_Saisei = new ScaleSetting();
            ScaleSetting_Comp = new ScaleSetting();
            RA3100Comp = new RA3100Structure();
            // The sampling choices of each record target, one SamplingTime for each DivSecList text.
            _PrinterSamplingFreqList = new ObservableCollection<SamplingTime>(divSecTimes.Select(i => new SamplingTime((SamplingTime.SamplingTimeSelect)i)));
            _MemorySamplingFreqList = new ObservableCollection<SamplingTime>(divSecTimes.Select(i => new SamplingTime((SamplingTime.SamplingTimeSelect)i)));
            _SsdSamplingFreqList = new ObservableCollection<SamplingTime>(divSecTimes.Select(i => new SamplingTime((SamplingTime.SamplingTimeSelect)i)));
            // The footer thumbnail scale choices, in GetThumbnailScaleIndex order (the selected index points into them).
            ThumbnailScaleItems = Enum.GetValues(typeof(ThumbnailScaleEnum)).Cast<ThumbnailScaleEnum>().Select(scale => new ThumbnailScaleItem() { ThumbnailScale = scale }).ToList();
            ThumbnailScaleItemsForSaisei = Enum.GetValues(typeof(ThumbnailScaleEnum)).Cast<ThumbnailScaleEnum>().Select(scale => new ThumbnailScaleItem() { ThumbnailScale = scale }).ToList();
            // One sheet per sheet number, live and replay; MakeSheetSetting fills them (UpdateSheetSetting).
            SheetSettingArray = new ObservableCollection<Sheet>(Enumerable.Range(0, Constant.SheetCount).Select(i => new Sheet()));
            SheetSettingArrayReplay = new ObservableCollection<Sheet>(Enumerable.Range(0, Constant.SheetCount).Select(i => new Sheet()));
            SheetSetting = SheetSettingArray[SelectedSheetNumber];
            SheetSettingReplay = SheetSettingArrayReplay[SelectedSheetNumber];
            // The channel each slot's side-menu page has selected, one entry a slot.
            SideMenuChSelectedChannel = new ObservableCollection<int>(new int[Constant.SlotNum]);
            // The replay cursor values the Y-T chart writes and the cursor panels read, one text a channel (four a slot).
            YtCursorA_YTextList = Enumerable.Repeat(string.Empty, 4 * Constant.SlotNum).ToList();
            YtCursorB_YTextList = Enumerable.Repeat(string.Empty, 4 * Constant.SlotNum).ToList();
            YtCursorAB_YTextList = Enumerable.Repeat(string.Empty, 4 * Constant.SlotNum).ToList();
            Search = new Search();
            Search.Initialize(this);
            Jump = new Jump();
            Jump.Initialize(this);
            ZeroCancel = new ZeroCancel();
            TEDSReading = new TEDSReading();
            BAL = new BAL();
            Bridge = new Bridge();
            ConfigFileManage = new ConfigFileManage(this);
            FTPClient = new FTPClient();
            FTPRecordDataList = new List<FTPClient.FTPItemInfo>();
            FTPScreenshotDataList = new List<FTPClient.FTPItemInfo>();
            FTPEnvDataList = new List<FTPClient.FTPItemInfo>();
            FTPCSVDataList = new List<FTPClient.FTPItemInfo>();
            FTPPdfDataList = new List<FTPClient.FTPItemInfo>();
            // The viewer's connection targets, as the viewer setting file (GUISettingViewer.ini) names them: Target1..5, the selected one by its index.
            ConnectionTargetList = new ObservableCollection<FTPClient.ViewerConnectParameter>(Enumerable.Range(0, NumberofConnectionTarget).Select(i => new FTPClient.ViewerConnectParameter() { ItemIndex = i, TargetName = $"Target {i + 1}" }));
            ConnectionTarget = ConnectionTargetList[0];
            // The first screen: the Y-T chart with only the footer menu and the Ch tab open. A
            // Visibility starts Visible, so the settings overlay, the dialogs and the other footer
            // panels (NavigateFooter starts from the menu) are collapsed until they are opened;
            // the record status shows only while the print loop (standalone) reports one. The
            // overlay opens on its list (NavigateNextPage shows only the overlay), so its other
            // pages start collapsed too.
            VisibilitySetting = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Collapsed;
            VisibilitySettingPriset = Visibility.Collapsed;
            VisibilitySettingPrint = Visibility.Collapsed;
            VisibilitySettingDevice = Visibility.Collapsed;
            VisibilitySettingOthers = Visibility.Collapsed;
            VisibilityXyChSetting = Visibility.Collapsed;
            VisibilityRecordDataSelect = Visibility.Collapsed;
            VisibilityThumbnailChSelect = Visibility.Collapsed;
            VisibilityFotterThumbnail = Visibility.Collapsed;
            VisibilityFotterCursor = Visibility.Collapsed;
            VisibilityFotterCustom = Visibility.Collapsed;
            VisibilityFotterDivSecPnl = Visibility.Collapsed;
            RecordStatusVisibility = Visibility.Collapsed;
            // The settings pages start outside copy mode, as leaving the settings leaves them.
            SetCopyMode(MediaCopyModeEnum.None);
            // The side-menu tab captions as the record settings' pivot captions: highlighted when selected.
            color1 = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.HilightTextColor);
            color2 = new Windows.UI.Xaml.Media.SolidColorBrush(Constant.CommonTextColor);
            ChTabChengeCh();
            UpdateSelctedRecordTypeText();
            // The setter writes the sheet caption (SelectedSheetNumberString).
            SelectedSheetNumber = 0;
            // Y-T is always offered: UpdateXyFftBtnIsEnabled turns X-Y/FFT on and off and falls back to Y-T.
            YtBtnIsEnabled = true;
            PrintErrorDialog = new UctlPrintErrorDialogBox();
            PrintLoopTimer = new Timer();
            ErrorCheckLoopTimer = new Timer();
            PrintKeyLongClickCheckTimer = new Timer();
            StorageRemainingUpdateTimer = new Timer(1000d);
            printSw = new Stopwatch();
            // The record-data pre-read timers: RecordPreProc starts them for a new recording and
            // each pass stops and re-arms its own timer.
            PrinterRecordDataPreReadTimer = new Timer();
            PrinterRecordDataPreReadTimer.Elapsed += (sender, e) => PrinterRecordDataPreRead();
            SSDRecordDataPreReadTimer = new Timer();
            SSDRecordDataPreReadTimer.Elapsed += SSDRecordDataPreReadTimer_Tick;

            MainControl = new MainControl();
            MainControl.FinishedInitialization += MainControl_FinishedInitialization;
            StartInitialization();
        }

        /// <summary>
        /// The folders come first: connecting to the recorder builds the slot screens into
        /// SettingFolder. MainControl.Initialize creates ComRACentral before its first await, so
        /// the page's dispatcher (set by MainPage while the folders load) is handed on right after.
        /// The viewer connects to no recorder and builds no slot screens, while its folder step
        /// already selects the (empty) replay folder, whose setter and handlers read the recorder
        /// and replay structures: there MainControl.Initialize (which creates them before its
        /// first await) comes first, and MainPage hands the dispatcher on.
        /// </summary>
        private async void StartInitialization()
        {
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                MainControl.Initialize(this);
                await Initialize();
                return;
            }
            await Initialize();
            MainControl.Initialize(this);
            MainControl.ComRACentral.Dispatcher = Dispatcher;
        }

        /// <summary>
        /// 指定時間待機後、I07コマンドがNAK以外を返すまで再送する
        /// </summary>
        private async Task<int> WaitForCentralReady(int delayTime)
        {
            // The count starts at 0 and the check is "<= 10", so the command is sent at most 11
            // times with a 1 second pause after each NAK. The result is not reported: 0 comes back
            // whether the device answered or the retries ran out.
            int retryCount = 0;
            // The initial delay is always paid, even when the device is already ready.
            await Task.Delay(delayTime);
            do
            {
                // Only NAK leads to a retry. Any other result, ACK or a failure, ends the wait at
                // once.
                Models.ComRACentral.CmdResult result = await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.I07, "");
                if (result.Ret != Models.ComRACentral.CmdResult.Result.NAK)
                {
                    break;
                }
                await Task.Delay(1000);
                retryCount++;
            } while (retryCount <= 10);
            return 0;
        }

        /// <summary>
        /// 初期化完了時の処理
        /// </summary>
        private async void MainControl_FinishedInitialization(object sender, EventArgs e)
        {
            // The footer thumbnails draw from the recorder's and the replay structure, which exist
            // from here on; the display-state handlers below already read them.
            FooterThumbnail = new YTThumbnail(this, MainControl.RA3100, false);
            // UctlYt copies the memory record around the view into it: at most the largest
            // thumbnail scale (Constant.ThumbnailScale) of chart widths of the largest sample.
            FooterThumbnail.SampleDataBuffer = new byte[Constant.MemoryRecordMaxOneSampleSaize * Constant.YTChartHztPoint * Constant.ThumbnailScale];
            FooterThumbnailforSaisei = new YTThumbnail(this, MainControl.RA3100ForSaisei, true);
            // The record/config/CSV/PDF/screenshot manage pages all open this one dialog.
            FileControlDialogForFileManagement = new UctlSettingFileControlDialog();
            FileControlDialogForFileManagement.Initialize(this);
            // From here the view model follows its own changes (display state, live/replay buttons,
            // selected record data). The page's controls are not initialized yet (the page does it
            // on RA3100FinishedInitialization below; Xy.Initialize sets XyBase, and the Y-T cursor
            // managers come after Yt.Initialize), so the viewer's replay button change is raised after
            // that event. The network, timer and version steps below only run in Standalone mode.
            PropertyChanged += _onPropertyChanged;
            UpdateRecordData();
            CsvFileManage.UpdateCsvCount();
            PdfFileManage.UpdatePdfCount();
            MainControl.ComRACentral.WriteUIFParameter(Models.Constant.GBMStructure.GBMUIFParameter.CSVSize, (long)CsvOutput.GetCsvFileSizeForAfterRecord());
            // The arguments are built before the long awaited sequence below, so they hold the
            // RA3100 instance as it was here. The event itself is raised only at the very end.
            RA3100FinishedInitializationEventArgs args = new RA3100FinishedInitializationEventArgs(MainControl.RA3100);
            MainControl.ComRACentral.SendCmd(Models.ComRACentral.CommandCode.E05, ",,,,0");
            MainControl.ComRACentral.WriteUIFParameter(Models.Constant.GBMStructure.GBMUIFParameter.PrintLED, Convert.ToInt64(0));

            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // A missing folder or RASystem.txt throws here. This is an async void handler, so
                // the exception cannot reach a caller, and the remaining setup does not run.
                StorageFolder folder = await StorageFolder.GetFolderFromPathAsync(Models.Constant.ParameterFolder);
                StorageFile file = await folder.GetFileAsync("RASystem.txt");
                Models.Profile profile = new Models.Profile();
                await profile.Open(file);
                App.UIFSystemVerMajor = profile.GetProfileStringValue("Version", "Major", "0");
                App.UIFSystemVerMinor = profile.GetProfileStringValue("Version", "Minor", "0");
                App.UIFSystemVerRevision = profile.GetProfileStringValue("Version", "Revision", "0");
                // Beta defaults to empty and is appended with no separator. Example: Major 1,
                // Minor 2, Revision 3, Beta "b" gives "Ver.1.2.3b".
                App.UIFSystemVerBeta = profile.GetProfileStringValue("Version", "Beta", "");
                App.UIFSystemVer = "Ver." + App.UIFSystemVerMajor + "." + App.UIFSystemVerMinor + "." + App.UIFSystemVerRevision + App.UIFSystemVerBeta;

                // These handlers are attached with +=. If this handler ran a second time, each
                // notification would be handled twice.
                MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.PropertyChanged += PrinterSamplingTime_PropertyChanged;
                MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.PropertyChanged += AnySpeedSetting_PropertyChanged;
                MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PropertyChanged += PrinterRecordParameter_PropertyChanged1;
                MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.ParameterUpdateEvent += SSDRecordParameter_ParameterUpdateEvent;
                MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.PropertyChanged += SSDSamplingTime_PropertyChanged;
                MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.PropertyChanged += MemorySamplingTime_PropertyChanged;
                MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.PropertyChanged += MemRecordParameter_PropertyChanged;
                // The device's sampling times (printer, SSD, memory) and the trigger-sync state are shown as they change.
                MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.PropertyChanged += GBMParameter1_PropertyChanged;
                MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.PropertyChanged += GBMParameter2_PropertyChanged;
                MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.PropertyChanged += GBMParameter3_PropertyChanged;
                MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.PropertyChanged += MainControl_PropertyChanged;
                // The printer's record/print/any-speed flags and the record status come from the GBM timer thread; their handlers run on the dispatcher.
                MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PropertyChanged += async (o, args) => await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => RecordPropertyChanged(o, args));
                MainControl.RA3100.RA3100Status.PropertyChanged += async (o, args) => await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => RecordPropertyChanged_Status(o, args));
                // The record close: settings and XML header into the record folder, then RecordPostProcessNum.
                MainControl.RA3100.RA3100Status.RecordClosingEvent += RecordClosingEvent1;
                MainControl.RA3100.RA3100Status.RecordEndEvent += RecordEndEvent;
                MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent += RecordClosingEvent2;
                MainControl.RA3100.RA3100Status.RecordClosedEvent += RecordClosedEvent;
                // The parameters are read after the handlers are attached, so changes made during
                // the read also go through the handlers.
                UpdateParameterFromGBM();
                UpdateUIFsParameter_Status();
                // The recorder monitors from here on: the live (measure) button starts checked,
                // as Viewer starts with the replay button checked. Monitor stays available, so
                // R&D mode can return to it from Replay. GUIDisplayState already starts at Monitor,
                // so no change runs RecordSettingBtnEnableControl: the recording tiles are enabled here.
                MeasureBtnIsenable = true;
                MeasureBtnChecked = true;
                RecordSettingBtnEnableControl();
            }

            InitializeTriggerSetting();
            MainControl.RA3100.RA3100Event.PowerKeyChanged += RA3100Event_PowerKeyChanged;
            MainControl.RA3100.RA3100Event.ExtPrintStart += SetPrintStartState;
            MainControl.RA3100.RA3100Event.ExtPrintStop += SetPrintState;
            MainControl.RA3100.RA3100Event.ExtFeedChanged += SetFeedStatus;
            MainControl.RA3100.RA3100Event.OverRangeChanged += SetOverRange;
            MainControl.RA3100.RA3100Event.PrintKeyOnChanged += RA3100Event_PrintKeyOnChanged;
            MainControl.RA3100.RA3100Event.PrintKeyOffChanged += (sender, e) => OnPrintKeyReleased();
            MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += SetControlModeAsync;
            MainControl.ComRACentral.UIFParameterChanged += ComRACentral_UIFParameterChanged;
            MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            TrigSyncBtnChecked = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;
            ZeroCancel.Initialize(this, MainControl, Dispatcher);
            TEDSReading.Initialize(this, Dispatcher);
            BAL.Initialize(this, Dispatcher);
            Bridge.Initialize(this, Dispatcher);
            PrintErrorDialog.Initialize(this, Dispatcher);
            // The interval is 100 ms in every mode, but the timers only get handlers and start in
            // Standalone mode.
            PrintLoopTimer.Interval = 100d;
            ErrorCheckLoopTimer.Interval = 100d;
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                PrintLoopTimer.Elapsed += PrintLoopTimer_Elapsed;
                PrintLoopTimer.Start();
                ErrorCheckLoopTimer.Elapsed += ErrorCheckLoopTimer_Elapsed;
                ErrorCheckLoopTimer.Start();
            }
            FFT.Initialize(Dispatcher, MainControl, this);
            if (MainControl.RA3100.RA3100Event.OverRange != 0)
            {
                OverRangeVisibility = Visibility.Visible;
            }
            else
            {
                OverRangeVisibility = Visibility.Collapsed;
            }
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                StorageRemainingUpdateTimer.Elapsed += StorageRemainingUpdateTimer_Elapsed;
                StorageRemainingUpdateTimer.Start();
            }
            // This sets the flag for this view model in the shared initialization bitmask. The
            // graph and server setup below still runs after it.
            App.InitializeSequence |= App.InitializeSequenceFlag.MainPageViewModel;

            GraphSetting_Monitor.GraphSettingChanged += GraphSetting_Monitor_GraphSettingChanged;
            GraphSetting_Saisei.GraphSettingChanged += GraphSetting_Saisei_GraphSettingChanged;
            MainControl.RA3100.SetViewModelGraphSetting2Channel(this, GraphSetting_Monitor);
            // The graph settings load between the channel mapping and the RA3100 assignments. Do
            // not move an InitializeAreas call ahead of its RA3100 assignment.
            await Models.GraphSetting.Initialize(ParameterFolder);
            GraphSetting_Monitor.RA3100 = MainControl.RA3100;
            GraphSetting_Monitor.InitializeAreas();
            GraphSetting_Saisei.RA3100 = MainControl.RA3100ForSaisei;
            GraphSetting_Saisei.InitializeAreas();
            ScaleSetting_Monitor.Initialize();
            ScaleSetting_Saisei.Initialize();
            ScaleSetting_Comp.Initialize();

            MainControl.RA3100.RA3100Server.InitializeParameter();
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                await MainControl.RA3100.RA3100Server.LoadSettingFile(SettingFolder, ParameterFolder);
                // Port 0 is treated as no server connection. In that case all three services are
                // reported as failed, and Web and FTP are turned off.
                if (MainControl.RA3100.RA3100Server.Port != 0)
                {
                    Models.RA3100Server.CmdResult result = null;

                    // 認証設定
                    result = await MainControl.RA3100.RA3100Server.SetCmdAuthenticationParameter(MainControl.RA3100.RA3100Server.AuthenticationParam);
                    // A failed authentication is logged and shown, but it does not turn anything
                    // off. The Web and FTP setup still continues.
                    if (result.Ret != Models.RA3100Server.CmdResult.Result.ACK)
                    {
                        await Models.UIErrorFile.OutputText("MainControl_FinishedInitialization_FailedToSetUpNetwork_Authentication " + result.Ret + " " + result.CmdCode + " " + result.Param);
                        using (UctlDialogBox dialog = new UctlDialogBox(this))
                        {
                            // ShowDialogAsync is not awaited, and the using block disposes the
                            // dialog as soon as the call returns. Further dialogs can then be
                            // started while this one is still showing.
                            dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Authentication_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                        }
                    }
                    // This is a fixed 200 ms pause between the authentication command and the Web
                    // server command.
                    await Task.Delay(200);

                    // Webサーバー設定
                    result = await MainControl.RA3100.RA3100Server.SetCmdWebServerParameter(MainControl.RA3100.RA3100Server.WebServerParam);
                    if (result.Ret != Models.RA3100Server.CmdResult.Result.ACK)
                    {
                        await Models.UIErrorFile.OutputText("MainControl_FinishedInitialization_FailedToSetUpNetwork_WebServer " + result.Ret + " " + result.CmdCode + " " + result.Param);
                        // On failure the service is marked inactive, so the settings show it as
                        // off.
                        MainControl.RA3100.RA3100Server.WebServerParam.Active = false;
                        using (UctlDialogBox dialog = new UctlDialogBox(this))
                        {
                            dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("WebServer_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                        }
                    }

                    // FTPサーバー設定
                    result = await MainControl.RA3100.RA3100Server.SetCmdFtpServerParameter(MainControl.RA3100.RA3100Server.FtpServerParam, null);
                    if (result.Ret != Models.RA3100Server.CmdResult.Result.ACK)
                    {
                        await Models.UIErrorFile.OutputText("MainControl_FinishedInitialization_FailedToSetUpNetwork_FtpServer " + result.Ret + " " + result.CmdCode + " " + result.Param);
                        MainControl.RA3100.RA3100Server.FtpServerParam.Active = false;
                        using (UctlDialogBox dialog = new UctlDialogBox(this))
                        {
                            dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                        }
                    }
                }
                else
                {
                    await Models.UIErrorFile.OutputText("MainControl_FinishedInitialization_FailedToSetUpNetwork_Server_Unconnect Port:" + MainControl.RA3100.RA3100Server.Port);
                    using (UctlDialogBox dialog = new UctlDialogBox(this))
                    {
                        dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Authentication_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                    }
                    MainControl.RA3100.RA3100Server.WebServerParam.Active = false;
                    using (UctlDialogBox dialog = new UctlDialogBox(this))
                    {
                        dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("WebServer_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                    }
                    MainControl.RA3100.RA3100Server.FtpServerParam.Active = false;
                    using (UctlDialogBox dialog = new UctlDialogBox(this))
                    {
                        dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                    }
                }
            }

            // In Viewer mode the replay button starts checked: the page's controls initialize from
            // the replay structure (they pick their slots by SaiseiBtnChecked), and the replay
            // display is switched once their initializers have run up to their first await (it
            // reads XyBase).
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                _SaiseiBtnChecked = true;
            }
            // Subscribers only hear about this after the network setup is done. In Standalone mode
            // that includes the server command round trips above.
            RA3100FinishedInitialization?.Invoke(this, args);
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                RaisePropertyChanged(nameof(SaiseiBtnChecked));
            }
            RaisePropertyChanged("GUIDisplayState");
        }

        /// <summary>
        /// 任意速度設定の変更通知
        /// </summary>
        private async void AnySpeedSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property change may come from a non-UI thread. The button state is updated on
            // the dispatcher.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    // Only a change to AnySpeedActive affects the preset buttons. Other property
                    // names are ignored.
                    case "AnySpeedActive":
                        DivSecPresetBtnControl();
                        break;
                }
            });
        }

        /// <summary>
        /// UIスレッド上でパラメータを更新する
        /// </summary>
        private async void UpdateParameterFromGBMOnDispatcher()
        {
            // This is the same as calling UpdateParameterFromGBM directly, but safe to call from
            // other threads. It is async void, so callers cannot wait for it to finish or see its
            // errors.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                UpdateParameterFromGBM();
            });
        }

        /// <summary>
        /// Number of RA3100ErrorInfo.ErrorList entries the error check has already reported.
        /// </summary>
        private int errorCheckReportedCount = 0;

        /// <summary>
        /// The error check timer (100 ms, started in standalone mode): each recorder error that
        /// ComRACentral has added to RA3100ErrorInfo.ErrorList since the last pass is written to the
        /// error file and shown in an error dialog, one after the other. The timer is stopped while
        /// a pass runs, as in PrintMonitorLoop, so an open dialog holds the next pass back.
        /// </summary>
        private async void ErrorCheckLoopTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.ErrorCheckLoopTimer.Stop();
            try
            {
                var errorList = this.MainControl.RA3100.RA3100ErrorInfo.ErrorList;
                while (this.errorCheckReportedCount < errorList.Count)
                {
                    RA3100ErrorInfo.ErrorInfo error = errorList[this.errorCheckReportedCount];
                    this.errorCheckReportedCount++;
                    // Type names the error kind; Number and Date are the slot/channel number and
                    // the date the recorder reports with it.
                    string errorText = ((RA3100ErrorInfo.enRACentralError)error.Type).ToString() + " " + error.Number + " " + error.Date;
                    await UIErrorFile.OutputText("RA3100ErrorInfo " + errorText);
                    await Dispatcher.RunTaskAsync(async () =>
                    {
                        using (UctlDialogBox dialog = new UctlDialogBox(this))
                        {
                            await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Error_"), ResourceLoader.GetForViewIndependentUse().GetString("ErrorHasBeenDetected") + Environment.NewLine + errorText, UctlDialogBox.Buttons.OK, false);
                        }
                    });
                }
            }
            finally
            {
                this.ErrorCheckLoopTimer.Start();
            }
        }
    }
}
