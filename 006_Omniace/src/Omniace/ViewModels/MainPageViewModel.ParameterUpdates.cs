/*
 * Keeps the main page's print and test-print flags bindable and turns recorder state held in
 * MainControl.RA3100 into the UIF status code and character fields written through ComRACentral.
 * It also recomputes which display and record buttons are enabled. The sampling and memory-record
 * PropertyChanged handlers react only to a "PrintStart" property name: they re-read the sampling
 * settings with UpdateParameterFromGBM and then redraw through UpdateChannelView. Replay sheets
 * are rebuilt from the RA3100ForSaisei slots by first clearing every sheet's counts and then
 * appending each active channel to the sheet its SheetNo names. Each sheet holds at most 48 waves,
 * the budget GetAddingSheetNumber checks. A timer handler samples the free and total space of the
 * Videos library and then refreshes the remaining-status indicators.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using System.Timers;
using Windows.Devices.Enumeration;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Prism.Windows.Mvvm;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using System.Text;
using Windows.UI.Xaml.Media.Imaging;
using System.Threading;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;
using Windows.System;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Gates PrinterRecordParameter_PropertyChanged1: while false, PrintStart and PrintStop
        /// changes from the printer parameters are ignored. SetProperty raises PropertyChanged only
        /// when the stored value actually changes.
        /// </summary>
        public bool PrinterAviable
        {
            get
            {
                return _PrinterAviable;
            }

            set
            {
                SetProperty(ref _PrinterAviable, value);
            }
        }
        public bool PrintScreenShotEnable
        {
            get
            {
                return _PrintScreenShotEnable;
            }

            set
            {
                SetProperty(ref _PrintScreenShotEnable, value);
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification. UpdateUIFsParameter_Status treats any
        /// value other than None, JudgingLongShortPress, LongPressed and ShortPressed as printing
        /// in progress.
        /// </summary>
        public PrintKeyStatusEnum PrintStatus { get; set; }
        public ReservedPenRecFeedEnum ReservedPenRecFeed { get; set; }

        public bool PrintFeedingEnabled
        {
            get
            {
                return _PrintFeedingEnabled;
            }

            set
            {
                SetProperty(ref _PrintFeedingEnabled, value);
            }
        }

        
        /// <summary>
        /// Start and stop behave as a pair only from this side: setting start also forces stop to
        /// the opposite value, but setting stop directly leaves start as it was.
        /// </summary>
        public bool TestPrintStartIsChecked
        {
            get
            {
                return _TestPrintStartIsChecked;
            }

            set
            {
                SetProperty(ref _TestPrintStartIsChecked, value);
                // Runs even when SetProperty found no change, so stop is re-forced to the inverse
                // of start on every assignment.
                TestPrintStopIsChecked = !value;
            }
        }

        public bool TestPrintStopIsChecked
        {
            get
            {
                return _TestPrintStopIsChecked;
            }

            set
            {
                SetProperty(ref _TestPrintStopIsChecked, value);
            }
        }

        public bool TestPrintStartEnable
        {
            get
            {
                return _TestPrintStartEnable;
            }

            set
            {
                SetProperty(ref _TestPrintStartEnable, value);
            }
        }

        // テキスト印刷有効/無効（再生中は再生側、それ以外はモニタ側の値）
        public bool TextPrintingEnabled
        {
            // Read-only, so bindings learn of a new value only through the RaisePropertyChanged
            // calls in the Monitor and Saisei setters. Nothing in this getter raises a change when
            // GUIDisplayState switches.
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return TextPrintingEnabledSaisei;
                }
                return TextPrintingEnabledMonitor;
            }
        }

        public bool TextPrintingEnabledMonitor
        {
            get
            {
                return _TextPrintingEnabledMonitor;
            }

            set
            {
                // The explicit inequality test keeps the extra TextPrintingEnabled notification
                // from firing when the value is unchanged; SetProperty's own check would skip only
                // its own event.
                if (_TextPrintingEnabledMonitor != value)
                {
                    SetProperty(ref _TextPrintingEnabledMonitor, value);
                    RaisePropertyChanged(nameof(TextPrintingEnabled));
                }
            }
        }

        public bool TextPrintingEnabledSaisei
        {
            get
            {
                return _TextPrintingEnabledSaisei;
            }

            set
            {
                // Same guard as the monitor side, so the combined property is raised only on a
                // real change of the replay value.
                if (_TextPrintingEnabledSaisei != value)
                {
                    SetProperty(ref _TextPrintingEnabledSaisei, value);
                    RaisePropertyChanged(nameof(TextPrintingEnabled));
                }
            }
        }

        //外部データ収録時のプリント押下動作有効/無効 プロパティ
        public bool PrintByPrintBtnClickEnable { get; set; } = true;

        //外部データ収録時のプリント押下動作有効/無効 プロパティ
        public bool PrintByExtPrintInEnable { get; set; } = true;

        //外部データ収録時のプリント押下動作有効/無効 プロパティ
        public bool PrintStopByExtPrintInEnable { get; set; } = true;

        //スクリーンショットのダイアログ開始のVoid有効/無効 プロパティ
        public bool OpenScreenShotDialogEnable { get; set; } = true;

        #region [Status] 

        /// <summary>
        /// Maps the recorder's RecordStatus, then the print-key state, then the
        /// RecordProhibitedActive UIF parameter, to one GBM record-state code, and writes it to the
        /// RecordStatus UIF parameter. The order of the checks decides ties. For example, with a
        /// status outside all three groups, a PrintStatus of ShortPressed and
        /// RecordProhibitedActive at 1, the result is idle-measurement; the same case with a
        /// printing PrintStatus gives recording.
        /// </summary>
        public void UpdateUIFsParameter_Status()
        {
            if (MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Boot ||
                MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Shutdown ||
                MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Maintenance ||
                MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.MainFPGAUnSupport ||
                MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.SystemVerUnSupport ||
                MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Update)
            {
                // Boot, shutdown, maintenance, unsupported FPGA or system version, and update all
                // report idle-measurement.
                MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordStatus,
                    (int)Constant.GBMKind.GBMSTATE_RECORD_STATE.GBM_STS_IDLE_MEASUREMENT);
            }
            else if (MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.MonitorClosing ||
                     MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.HeaderPrinting ||
                     MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.RecordTimeWait ||
                     MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.RecortTriggerWait ||
                     MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.RecordStundby ||
                     MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Record)
            {
                // Closing the monitor, header printing, waiting for time or trigger, standby and
                // recording all report busy.
                MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordStatus,
                   (int)Constant.GBMKind.GBMSTATE_RECORD_STATE.GBM_STS_BUSY_STATUS);
            }
            else if (MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.RecordClosing ||
                     MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.WaitRecordProhibite)
            {
                // The record-closing state and the wait for record prohibition report closing.
                MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordStatus,
                (int)Constant.GBMKind.GBMSTATE_RECORD_STATE.GBM_STS_CLOSEING_STATUS);
            }
            else if (PrintStatus != PrintKeyStatusEnum.None && PrintStatus != PrintKeyStatusEnum.JudgingLongShortPress &&
                     PrintStatus != PrintKeyStatusEnum.LongPressed && PrintStatus != PrintKeyStatusEnum.ShortPressed)
            {
                // Reached only when RecordStatus is in none of the groups above. A PrintStatus
                // outside the four key-judging values counts as recording.
                MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordStatus,
                (int)Constant.GBMKind.GBMSTATE_RECORD_STATE.GBM_STS_RECORDING_STATUS);
            }
            else if (MainControl.ComRACentral.GetUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive) == 1)
            {
                // Reads back a UIF parameter; only the exact value 1 selects idle-measurement
                // here.
                MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordStatus,
                    (int)Constant.GBMKind.GBMSTATE_RECORD_STATE.GBM_STS_IDLE_MEASUREMENT);
            }
            else
            {
                // Every remaining case reports measuring.
                MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordStatus,
                (int)Constant.GBMKind.GBMSTATE_RECORD_STATE.GBM_STS_MEASURING_STATUS);
            }
        }
        #endregion

        #region [UpdateUIFsParameter]

        /// <summary>
        /// In the monitoring and adjuster states and in Record, copies the record name and record
        /// folder name as UTF-8 bytes into the UIF character fields. WriteUIFChar is called in
        /// every state, including states that set neither field here.
        /// </summary>
        private void UpdateUIFsParameter()
        {
            if (MeasureState == MeasureStateEnum.MonitoringPP ||
                MeasureState == MeasureStateEnum.MonitoringSSD ||
                MeasureState == MeasureStateEnum.MonitoringMemory ||
                MeasureState == MeasureStateEnum.Adjuster)
            {
                // Encoding.GetBytes throws ArgumentNullException on a null string, so Name and
                // RecordFolderName must be non-null before this branch runs.
                Encoding MyEncoding = Encoding.GetEncoding("UTF-8");
                MainControl.ComRACentral.SetUIFChar(Constant.GBMStructure.GBMUIFChar.RecordName,
                    MyEncoding.GetBytes(MainControl.RA3100.RecordDataInfo.Name));
                MainControl.ComRACentral.SetUIFChar(Constant.GBMStructure.GBMUIFChar.RecordFolderName,
                    MyEncoding.GetBytes(MainControl.RA3100.RA3100Status.RecordFolderName));
            }
            else if (MeasureState == MeasureStateEnum.Record)
            {
                Encoding MyEncoding = Encoding.GetEncoding("UTF-8");
                MainControl.ComRACentral.SetUIFChar(Constant.GBMStructure.GBMUIFChar.RecordName,
                    MyEncoding.GetBytes(MainControl.RA3100.RecordDataInfo.Name));
                MainControl.ComRACentral.SetUIFChar(Constant.GBMStructure.GBMUIFChar.RecordFolderName,
                    MyEncoding.GetBytes(MainControl.RA3100.RA3100Status.RecordFolderName));
            }

            MainControl.ComRACentral.WriteUIFChar();
        }

        /// <summary>
        /// Sets only the folder-name field from the argument; the record-name field is not touched
        /// before WriteUIFChar sends the fields.
        /// </summary>
        private void UpdateUIFsParameter(string recordFolderName)
        {
            Encoding MyEncoding = Encoding.GetEncoding("UTF-8");
            MainControl.ComRACentral.SetUIFChar(Constant.GBMStructure.GBMUIFChar.RecordFolderName,
                MyEncoding.GetBytes(recordFolderName));

            MainControl.ComRACentral.WriteUIFChar();
        }
        #endregion

        /// <summary>
        /// Enables the XY and FFT display buttons together and falls back to YT whenever they are
        /// turned off.
        /// </summary>
        private void UpdateXyFftBtnIsEnabled()
        {
            // Because && binds tighter than ||, this reads as: Monitor, or Record without a Window
            // preset, or Replay with a non-empty selected folder.
            if ((GUIDisplayState == GUIDisplayStateEnum.Monitor) ||
                (GUIDisplayState == GUIDisplayStateEnum.Record) &&
                (MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) == false) ||
                (GUIDisplayState == GUIDisplayStateEnum.Replay) &&
                ((RecDataSelectedFolderName != null) && (RecDataSelectedFolderName != String.Empty)))
            {
                // Even when the display state allows them, XY and FFT need all four of these: SSD
                // recording, normal data, hidden search control and RandD control mode. For
                // example, Replay with folder "Rec01", SSD, Normal, no search and RandD enables
                // both. Replay with an empty folder name skips straight to the outer else.
                if ((SelectedRecordType == RecordType.SSD) &&
                    (InputDataType == MainPageViewModel.DataType.Normal) &&
                    (DisplaySearchControl == false) &&
                    (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD))
                {
                    XyBtnIsEnabled = true;
                    FftBtnIsEnabled = true;
                }
                else
                {
                    XyBtnIsEnabled = false;
                    FftBtnIsEnabled = false;
                    // YT is checked in their place so a disabled mode is never the selected one.
                    YtBtnChecked = true;
                }
            }
            else
            {
                XyBtnIsEnabled = false;
                FftBtnIsEnabled = false;
                YtBtnChecked = true;
            }
        }

        /// <summary>
        /// The footer wave button is off only in replay with no folder selected (null or empty); in
        /// every other display state it is on.
        /// </summary>
        private void UpdateFooterWaveButtonEnabled()
        {
            if ((GUIDisplayState == GUIDisplayStateEnum.Replay) &&
                    ((RecDataSelectedFolderName == null) || (RecDataSelectedFolderName == string.Empty)))
            {
                FooterMenuWaveButtonEnabled = false;
            }
            else
            {
                FooterMenuWaveButtonEnabled = true;
            }
        }

        /// <summary>
        /// Clears the view time in the monitoring and adjuster states. In Record it fills target,
        /// term and start time from the recorder. Other MeasureState values leave the record info
        /// untouched.
        /// </summary>
        private void UpdateRecordDataInfo()
        {
            RecordDataInfo data = MainControl.RA3100.RecordDataInfo;

            if ((MeasureState == MeasureStateEnum.MonitoringPP) ||
                (MeasureState == MeasureStateEnum.MonitoringSSD) ||
                (MeasureState == MeasureStateEnum.MonitoringMemory) ||
                (MeasureState == MeasureStateEnum.Adjuster))
            {
                data.DateTimeForView = string.Empty;
            }
            else if (MeasureState == MeasureStateEnum.Record)
            {
                // The start timestamp packs decimal digits as year, month, day, hour, minute,
                // second, two digits each below the year. Each field is cut out with a divide and
                // modulo by powers of ten; for example, trailing digits 3005 give minute 30 and
                // second 05.
                ulong timeValue = MainControl.RA3100.RA3100Status.RecordStartTimeStampValue;
                ulong year = timeValue / 10000000000;
                ulong month = (timeValue % 10000000000) / 100000000;
                ulong day = (timeValue % 100000000) / 1000000;
                ulong hour = (timeValue % 1000000) / 10000;
                ulong minute = (timeValue % 10000) / 100;
                ulong second = (timeValue % 100);

                data.RecordTarget = RecordDataInfo.GetRecordTarget(MainControl.RA3100);
                // RecordTerm is taken as milliseconds.
                data.RecordTerm = TimeSpan.FromMilliseconds((double)MainControl.RA3100.RA3100RecordParameter.RecordTerm);
                // Setting DateTime also sets DateTimeForView, which the prints read.
                data.DateTime = string.Format("{0:0000}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", year, month, day, hour, minute, second);

                // Incremented only in the Record branch, so calls in monitoring states leave the
                // count unchanged.
                data.UpdateCount++;
            }
            return;
        }



        /// <summary>
        /// Returns the 1-based number of the first sheet, counting from the selected sheet when
        /// SheetSelect is true and from sheet index 0 otherwise, that can take one more wave of
        /// type chType within 48 waves. It returns 0 when none can, which can never be a valid
        /// 1-based answer. Example: the selected index 2 holds 44 waves and a type-5 channel adds
        /// 8, giving 52, so index 3 is tried; with 40 waves there, 40 + 8 = 48 fits and 4 is
        /// returned.
        /// </summary>
        public int GetAddingSheetNumber(int chType, bool SheetSelect)
        {
            int WaveCount;
            ObservableCollection<Sheet> _SheetSettingArray;
            // Replay and the other display states keep separate sheet arrays, so the check runs
            // against the one being shown.
            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                _SheetSettingArray = SheetSettingArrayReplay;
            }
            else
            {
                _SheetSettingArray = SheetSettingArray;
            }

            if (chType == 5)
            {
                // DIVはSheet1つにつき8つまで
                WaveCount = 8;
            }
            else
            {
                // Every other channel type counts as a single wave.
                WaveCount = 1;
            }
            int SheetNumber = 0;
            if (SheetSelect)
            {
                // SelectedSheetNumber is used directly as a 0-based index and must lie within 0 to
                // SheetCount - 1.
                SheetNumber = SelectedSheetNumber;
            }
            // SheetCount iterations with the wrap below test each sheet exactly once, starting
            // from SheetNumber.
            for (int i = 0; i < Constant.SheetCount; i++)
            {
                if (_SheetSettingArray[SheetNumber].WaveCount + WaveCount <= 48)
                {
                    return SheetNumber + 1;
                }
                else
                {
                    SheetNumber++;
                    if (SheetNumber == Constant.SheetCount)
                    {
                        SheetNumber = 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds the replay sheets' channel lists from the RA3100ForSaisei slots: every count is
        /// cleared first, then each active channel is appended to its sheet in slot order and then
        /// channel order. It contains no await, so it completes synchronously.
        /// </summary>
        private async Task RecordDataLoadForKirokuToSaisei()
        {
            // Sheetに搭載するChannel数を初期化する。
            for (int i = 0; i < SheetSettingArrayReplay.Count; i++)
            {
                //  ChannelCountとWaveCountをクリア
                SheetSettingArrayReplay[i].ChannelCount = 0;
                SheetSettingArrayReplay[i].WaveCount = 0;
                // ChannelIndex is reset along with the counts.
                SheetSettingArrayReplay[i].ChannelIndex = 0;

            }
            int currentSheetNo = 0;
            Slot[] slotArray = MainControl.RA3100ForSaisei.Slot;
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                // Only slots with a module inserted or newly inserted contribute channels.
                if (slotArray[i].Status == Slot.SlotStatus.Inserted || slotArray[i].Status == Slot.SlotStatus.NewInserted)
                {
                    Module mod = slotArray[i].Module;
                    for (int j = 0; j < slotArray[i].Module.ChannelNum; j++)
                    {
                        Channel chn = mod.Channels[j];
                        if (chn.Active)
                        {
                            // SheetNo is 1-based; a value of 0 or less means the channel is on no
                            // sheet and is skipped by the next test.
                            currentSheetNo = chn.SheetNo - 1;
                            if (currentSheetNo >= 0)
                            {
                                // ChannelCount serves as the next free position, so the sheet's
                                // DisplayChannels must have room for every channel assigned to it.
                                SheetSettingArrayReplay[currentSheetNo].DisplayChannels[SheetSettingArrayReplay[currentSheetNo].ChannelCount] = chn;
                                SheetSettingArrayReplay[currentSheetNo].ChannelCount++;
                                // A type-5 channel counts as eight waves, the same weighting
                                // GetAddingSheetNumber uses against its 48-wave budget.
                                SheetSettingArrayReplay[currentSheetNo].WaveCount += (chn.Type == 5 ? 8 : 1);
                            }
                        }
                    }

                }
            }
        }


        #region [記録前UI状態準備処理]

        #endregion

        private async void UpdateThumbnailCursorString()
        {
            // The thumbnail and cursor target texts of the shown side: replay or monitor.
            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                UpdateReplayChannelTexts();
            }
            else
            {
                UpdateMonitorChannelTexts();
            }
        }

        private async Task OpenErrSelRecFolderDialog(string text)
        {
            Windows.ApplicationModel.Resources.ResourceLoader _rscLoader = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse();
            string title = _rscLoader.GetString("ErrSelRecForderTitle");
            // The using block disposes the dialog once the user closes it, before the folder is
            // fetched again.
            using (UctlDialogBox dialog = new UctlDialogBox(this))
            {
                await dialog.ShowDialogAsync(title, text, UctlDialogBox.Buttons.OK, false);
            }

            // After the error dialog, the storage folder is fetched again and the record-folder
            // views re-read it. A failure to get the folder is swallowed.
            await GetStorageFolder();

            OnChangeDataFolder();
        }

        /// <summary>
        /// Awaits Initialize and drops any exception, so the caller cannot tell success from
        /// failure and continues with OnChangeDataFolder either way.
        /// </summary>
        private async Task GetStorageFolder()
        {
            try
            {
                await Initialize();

            }
            catch (Exception e)
            {
                return;
            }
        }
        /// <summary>
        /// Builds the connection-target control, hands it this view model and adds it to the page.
        /// Any exception in these steps is caught and dropped, so nothing reaches the caller.
        /// </summary>
        public void OpenSettingConnectionTarget()
        {
            try
            {
                UctlConnectionTarget uctlConnectionTarget = new UctlConnectionTarget();
                uctlConnectionTarget.Initialize(this);
                this.AddControl(uctlConnectionTarget);
            }
            catch
            { }
        }

        /// <summary>
        /// Shows the version dialog with the "Version_" resource as its title and App.UIFSystemVer
        /// as its text, with an OK button. Exceptions are dropped.
        /// </summary>
        public void OpenVerInfo()
        {
            try
            {
                UctlMessageDialogBox uctlMessageDialogBox = new UctlMessageDialogBox();
                uctlMessageDialogBox.Initialize(this);
                uctlMessageDialogBox.OpenDialog(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Version_"), App.UIFSystemVer, true, UctlMessageDialogBox.enRMessageDialogMode.OK);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// 記録時、モニタ操作状況のチェック(記録条件設定時)
        /// </summary>
        /// <returns>Task(戻り値はint型)　0:設定可能 1:ランダムモニタ中 2:引出操作中 5:モニタ応答エラー 6:モジュールランダムモニタ中</returns>
        public async Task<int> SetCheckRecParam()
        {
            // Both return paths hand back retVal, which is never changed from 0, so every call
            // reports that the parameters can be set.
            int retVal = 0;

            //Measureチェック
            // (The random-monitor and drawer-operation checks, 1 and 2, read a monitor operation
            // state that this recorder never has, so none is ever in progress here.)
            if (MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Boot)
            {
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// 記録時、モニタ操作状況のチェック(記録条件設定時)【遅延版】
        /// </summary>
        /// <returns>Task(戻り値はint型)　0:設定可能 1:ランダムモニタ中 2:引出操作中 5:モニタ応答エラー 6:モジュールランダムモニタ中</returns>
        public async Task<int> SetCheckRecParam(int delayTime)
        {
            int retVal = 5;

            //Measureチェック
            // Once the recorder is out of its boot state nothing is left to wait for: the
            // random-monitor, drawer and module-monitor operations (1, 2, 6) that were polled here
            // every 100 ms while they lasted (delayTime timed the module monitor's switch to
            // record) are another recorder's and never run on this one.
            if (MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Boot)
            {
                return 0;
            }
            // Five (no answer from the monitor) is returned while the recorder is still booting.
            return retVal;
        }
        #region[イベントハンドラ]

        /// <summary>
        /// 印刷する関数
        /// </summary>
        private async void PrinterRecordParameter_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            // The printer handler acts on both PrintStart and PrintStop; every other property name
            // does nothing.
            if (PrinterAviable == true)
            {
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {

                    // Printing is handled only when a printer is available and on Windows.
                    // Start and stop go through the print loop's reservation, as a command's
                    // print start/stop does; the loop's PrintStatus keeps the other print
                    // buttons out while printing, and it starts and stops the built-in printer.
                    if (e.PropertyName == "PrintStart")
                    {
                        SetPrintStartState(this, new ExtPrintEventArgs(ExtPrintEventArgs.SourceEnum.Command));

                        // Only a start re-sends the record name and folder name to the UIF fields;
                        // a stop sends nothing here.
                        this.UpdateUIFsParameter();
                     }

                    if (e.PropertyName == "PrintStop")
                    {
                        SetPrintState(this, new ExtPrintEventArgs(ExtPrintEventArgs.SourceEnum.Command));
                    }
                }
            }
        }

        /// <summary>
        /// A graph-setting change on the replay side redraws the channels of the replay recorder.
        /// </summary>
        private void GraphSetting_Saisei_GraphSettingChanged(object sender, EventArgs e)
        {
            UpdateChannelView(MainControl.RA3100ForSaisei);

        }
        /// <summary>
        /// A graph-setting change on the monitor side redraws the channels of the live recorder.
        /// </summary>
        private void GraphSetting_Monitor_GraphSettingChanged(object sender, EventArgs e)
        {
            UpdateChannelView(MainControl.RA3100);
        }

        /// <summary>
        /// デジタルメモリの機能選択変更した際に波形の取り扱いを変更する関数
        /// </summary>
        private async void MemRecordParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the "PrintStart" property name triggers this sequence: settings are pulled into
            // the view, the channels are redrawn, and then the record info and UIF character
            // fields are refreshed, in that order.
            if (e.PropertyName == "PrintStart")
            {
                // (Another recorder ended its memory record here through its own sub-process:
                // operation and view states, close-transition flag, Z calibration after a
                // high-temperature record, module random monitor, sheet and header requests. This
                // recorder's device does those steps itself and reports them through GBM; the
                // view is refreshed from there.)

                // 収録条件を更新
                UpdateParameterFromGBM();

                //画面更新
                UpdateChannelView(MainControl.RA3100);

                //画面反映
                this.UpdateRecordDataInfo();
                this.UpdateUIFsParameter();
            }
        }

        /// <summary>
        /// SSD機能選択が変更された場合に、波形の取り扱いを変更する
        /// </summary>
        private async void MemorySamplingTime_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property name from the memory sampling time is ignored.
            if (e.PropertyName == "PrintStart")
            {
                // (Another recorder copied its selected sampling time here and saved it to its
                // settings file; this recorder's sampling time is the device's, sent by
                // SendCmdSamplingTimeChange when the user picks it.)
                UpdateParameterFromGBM();
                UpdateChannelView(MainControl.RA3100);
            }
        }


        /// <summary>
        /// プリンタの機能選択が変更された場合に、波形の取り扱いを変更する
        /// </summary>
        private async void PrinterSamplingTime_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // As for memory and SSD sampling, only "PrintStart" re-reads the settings and redraws
            // the channels of the live recorder.
            if (e.PropertyName == "PrintStart")
            {
                UpdateParameterFromGBM();
                UpdateChannelView(MainControl.RA3100);
            }
        }

        /// <summary>  
        /// 記録時保存
        /// </summary>
        private async void SSDRecordParameter_ParameterUpdateEvent(object sender, EventArgs e)
        {
            // The device's new SSD settings (sampling time, data type) are shown on the UI thread.
            UpdateParameterFromGBMOnDispatcher();
        }


        /// <summary>
        /// SSD機能選択が変更された場合に、波形の取り扱いを変更する
        /// </summary>
        private async void SSDSamplingTime_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property name from the SSD sampling time is ignored.
            if (e.PropertyName == "PrintStart")
            {
                UpdateParameterFromGBM();
                UpdateChannelView(MainControl.RA3100);
            }
        }



        #endregion

        /// <summary>
        /// Turns the printer, SSD and memory sampling selections held by the recorder into the list
        /// indexes and enabled flags of the three record buttons. It then picks the shown index and
        /// data type from SelectedRecordType. The raw value 63 locks the choice to a single record
        /// type.
        /// </summary>
        public void UpdateParameterFromGBM()
        {
            SamplingTime.SamplingTimeSelect samplingInPrinter =
                MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
            int PrinterDsmpPeriod = (int)samplingInPrinter;
            int SsdDsmpPeriod = (int)MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value;

            PrinterBtnIsEnabled = true;
            SsdBtnIsEnabled = true;
            // The memory button starts enabled only in RandD control mode; either 63 case below
            // disables it.
            MemoryBtnIsEnabled = (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD);

            // A printer value of 63 is shown as index 13 and leaves only the printer button
            // enabled and checked.
            if (PrinterDsmpPeriod == 63)
            {
                PrinterDsmpPeriod = 13;
                PrinterBtnIsEnabled = true;
                SsdBtnIsEnabled = false;
                MemoryBtnIsEnabled = false;
                PrinterBtnChecked = true;
            }
            // A printer value of 48 is also shown as index 13, but the button flags are left as
            // they were.
            if (PrinterDsmpPeriod == 48)
            {
                PrinterDsmpPeriod = 13;
            }
            // Tested after the printer block, so when both values are 63 the SSD lock wins: the
            // printer button ends up disabled while PrinterBtnChecked stays as set above.
            if (SsdDsmpPeriod == 63)
            {
                SsdDsmpPeriod = 22;
                PrinterBtnIsEnabled = false;
                SsdBtnIsEnabled = true;
                MemoryBtnIsEnabled = false;
                SsdBtnChecked = true;
            }
            PrinterDivSecSelectedIndex = PrinterDsmpPeriod;
            SsdDivSecSelectedIndex = SsdDsmpPeriod;
            MemoryDivSecSelectedIndex = (int)MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.Value;

            // Stays false while the indexes and data type below are written and is set back to
            // true after the switch, whatever the record type.
            SendCmdSamplingTimeEnable = false;
            // There is no default case, so any other record type keeps its previous
            // DivSecSelectedIndex and InputDataType.
            switch (SelectedRecordType)
            {
                case RecordType.Printer:
                    if (samplingInPrinter == SamplingTime.SamplingTimeSelect.EXTERNAL ||
                        samplingInPrinter == SamplingTime.SamplingTimeSelect.USER)
                    {
                        // An EXTERNAL or USER printer selection shows index 13, whatever the raw
                        // value was.
                        DivSecSelectedIndex = 13;
                    }
                    else
                    {
                        DivSecSelectedIndex = PrinterDivSecSelectedIndex;
                    }
                    if (samplingInPrinter == SamplingTime.SamplingTimeSelect.USER)
                    {
                        // With a USER selection, the any-speed text goes to both the main and the
                        // pen-record division texts.
                        DivText = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed.ToString(Environment.NewLine);
                        PenRecDivText = DivText;
                    }
                    InputDataType = MainPageViewModel.DataType.PP;
                    break;
                case RecordType.SSD:
                    DivSecSelectedIndex = SsdDivSecSelectedIndex;
                    // The SSD data type is cast straight to DataType, so the numeric values of the
                    // two enums must line up.
                    InputDataType = (MainPageViewModel.DataType)MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType;
                    break;
                case RecordType.Memory:
                    DivSecSelectedIndex = MemoryDivSecSelectedIndex;
                    InputDataType = MainPageViewModel.DataType.Normal;
                    break;
            }
            SendCmdSamplingTimeEnable = true;
        }

        #region [StorageRemainingUpdateTimer]

        /// <summary>
        /// Reads free and total space of the Videos library. Null properties are filtered out, so a
        /// missing figure makes the dictionary lookup throw. That failure, or any failure in access
        /// or cast, sets both figures to cUnknownSpaceValue. UpdateRemainingStatus runs after
        /// either path.
        /// </summary>
        private async void StorageRemainingUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                StorageFolder item = KnownFolders.VideosLibrary;
                var propertiesAll = await item.Properties.RetrievePropertiesAsync(
                    new string[] { "System.FreeSpace", "System.Capacity" });
                var propertiesNeeded = propertiesAll.Where(pair => pair.Value != null).
                    ToDictionary(pair => pair.Key, pair => pair.Value);

                // The unboxing cast succeeds only if the boxed value is exactly a ulong; anything
                // else throws and lands in the catch.
                MainControl.RA3100.RA3100Status.CapacityOfRecordStorage =
                    (ulong)(propertiesNeeded["System.Capacity"]);
                MainControl.RA3100.RA3100Status.FreeSpaceOfRecordStorage =
                    (ulong)(propertiesNeeded["System.FreeSpace"]);
            }
            catch
            {
                MainControl.RA3100.RA3100Status.CapacityOfRecordStorage = cUnknownSpaceValue;
                MainControl.RA3100.RA3100Status.FreeSpaceOfRecordStorage = cUnknownSpaceValue;
            }

            // SSD/paper remaining and lock indicators, refreshed with the storage figures.
            UpdateRemainingStatus();
        }
        #endregion

        private void InitializeTriggerSetting()
        {
        }


        #region [RA3100Event]

        private async void RA3100Event_PowerKeyChanged(object sender, EventArgs e)
        {
            // The power key shuts the recorder down: ShutDown asks first (a second press while
            // asking shuts down at once), then ShutDownProc ends the app's work and E04 tells the
            // device.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { ShutDown(); });
        }

        /// <summary>
        /// Asks for confirmation with OK and Cancel, using the message as the dialog's first text
        /// and an empty second text. Only OK goes on to reset the paper remaining, and the dialog
        /// is disposed before the reset starts.
        /// </summary>
        public async void OpenResetPaperRemainingDlg()
        {
            string Message = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ResetPaperRemainingConfirmation");
            bool isOK = false;
            using (UctlDialogBox dialog = new UctlDialogBox(this))
            {
                isOK = await dialog.ShowDialogAsync(Message, "", UctlDialogBox.Buttons.OKCancel, false) == UctlDialogBox.DialogResult.OK;
            }
            if (isOK)
            {
                await ResetPaperRemainingAsync();
            }
        }


        #endregion

        // 再生用のシート設定を作成する
        public void MakeSheetSettingForSaisei()
        {
            // Builds the replay sheets from the RA3100ForSaisei slots in two passes: every sheet's
            // counts are cleared, then each active channel is appended to its sheet in slot order
            // and then channel order.
            Slot[] slotArray = MainControl.RA3100ForSaisei.Slot;
            int currentSheetNo = 0;

            // ChannelCountとWaveCountをクリア
            for (int sheetIndex = 0; sheetIndex < SheetSettingArrayReplay.Count; sheetIndex++)
            {
                Sheet sheet = SheetSettingArrayReplay[sheetIndex];
                sheet.ChannelCount = 0;
                sheet.WaveCount = 0;
                sheet.ChannelIndex = 0;
            }

            for (int slotIndex = 0; slotIndex < Constant.SlotNum; slotIndex++)
            {
                Slot slot = slotArray[slotIndex];
                // Slots without a module inserted or newly inserted are skipped, together with all
                // their channels.
                if (slot.Status != Slot.SlotStatus.Inserted && slot.Status != Slot.SlotStatus.NewInserted)
                {
                    continue;
                }

                for (int channelIndex = 0; channelIndex < slot.Module.ChannelNum; channelIndex++)
                {
                    Channel chn = slot.Module.Channels[channelIndex];
                    if (!chn.Active)
                    {
                        continue;
                    }

                    // SheetNo is 1-based and must not exceed the number of replay sheets; a value
                    // of 0 or less leaves the channel off every sheet.
                    currentSheetNo = chn.SheetNo - 1;
                    if (currentSheetNo < 0)
                    {
                        continue;
                    }

                    Sheet targetSheet = SheetSettingArrayReplay[currentSheetNo];
                    // Example: a slot whose first channel has type 5 and SheetNo 2 and whose
                    // second has another type and SheetNo 2 fills DisplayChannels[0] and [1] of
                    // sheet index 1. That sheet ends with ChannelCount 2 and WaveCount 9.
                    targetSheet.DisplayChannels[targetSheet.ChannelCount] = chn;
                    targetSheet.ChannelCount++;
                    // A type-5 channel weighs eight waves against the 48-wave sheet budget; every
                    // other type weighs one.
                    targetSheet.WaveCount += (chn.Type == 5 ? 8 : 1);
                }
            }
        }

    }
}
