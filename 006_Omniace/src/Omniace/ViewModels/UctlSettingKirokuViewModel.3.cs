using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Provider;
using Windows.ApplicationModel.Resources;
using Unity;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using Omniace.Models;
using static Omniace.Models.RA3100RecordParameter;
using Omniace.Modules;
using Prism.Windows.Validation;
using Prism.Commands;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        #region UI制御
        /// <summary>
        /// メモリCSV出力のスタイルを更新
        /// </summary>
        public void UpdateViewErrorMemoryCsvOutput()
        {
            // A full-CSV error overrides the enabled state for border and text; the background
            // ignores the error and follows only the enabled and checked states.
            MemoryCsvOutputBorderColor = RA3100.RA3100Status.RecordStartErrorStatsu.FullCsvData ? Constant.ErrorColor :
                SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.DisabledColor);
            MemoryCsvOutputTextColor = RA3100.RA3100Status.RecordStartErrorStatsu.FullCsvData ? Constant.ErrorColor :
                !SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.DisabledForegroundColor) :
                SettingKirokuMemoryIsCsvOutput ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : new SolidColorBrush(Constant.HilightTextColor);
            MemoryCsvOutputBackgroundColor = !SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.CheckedForegroundColor) :
                SettingKirokuMemoryIsCsvOutput ? new SolidColorBrush(Constant.CheckedBackgroundColor) : new SolidColorBrush(Constant.UnCheckedBackgroundColor);
        }

        /// <summary>
        /// システムエラー表示文字列を更新
        /// </summary>
        public void UpdateViewErrorSystemError()
        {
            // The text is rebuilt from scratch on each call, one line per active error flag; the
            // last message has no trailing newline.
            SystemErrorText = string.Empty;
            if (RA3100.RA3100Status.RecordStartErrorStatsu.SystemError)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("SystemError") + Environment.NewLine;
            }
            if (RA3100.RA3100Status.RecordStartErrorStatsu.OutOfSSDSpace)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("InsufficientSSDFreeSpace") + Environment.NewLine;
            }
            if (RA3100.RA3100Status.RecordStartErrorStatsu.ModuleChActive)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("AllCHInactive") + Environment.NewLine;
            }
            if (RA3100.RA3100Status.RecordStartErrorStatsu.RemortModuleUninserted)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("RA30112NotInstalled") + Environment.NewLine;
            }
            if (RA3100.RA3100Status.RecordStartErrorStatsu.FullRecordData)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("FullOfRecordedDatas") + Environment.NewLine;
            }
            if (RA3100.RA3100Status.RecordStartErrorStatsu.FullCsvData)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("FullOfCsvDatas") + Environment.NewLine;
            }
            if (RA3100.RA3100Status.RecordStartErrorStatsu.RecordedDataCapacityOver)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("RecordedDataCapacityOver");
            }
        }

        /// <summary>
        /// サムネイル情報表示
        /// </summary>
        public void UpdateViewThumbnaiInfo()
        {
            YTThumbnail thumbnail;
            // Replay shows the playback thumbnail; every other state shows the footer thumbnail.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                thumbnail = ViewModel.FooterThumbnailforSaisei;
            }
            else
            {
                thumbnail = ViewModel.FooterThumbnail;
            }
            if (thumbnail != null)
            {
                if (thumbnail.TargetChannel != null)
                {
                    // The stored slot number starts at 0, so 1 is added for the text shown.
                    ViewModel.SelectedThumbnailChString = Omniace.Modules.Channel.MakeChNumberText((thumbnail.TargetChannelSlotNo + 1).ToString(), thumbnail.TargetChannel.ChNoForView);
                    if (thumbnail.ScaleRecWhole)
                    {
                        ViewModel.SelectedThumbnailScaleString = "1/" + ResourceLoader.GetForViewIndependentUse().GetString("Overall_");
                    }
                    else
                    {
                        ViewModel.SelectedThumbnailScaleString = "1/" + thumbnail.Scale.ToString();
                    }
                }
                else
                {
                    ViewModel.SelectedThumbnailChString = "---";
                    ViewModel.SelectedThumbnailScaleString = "---";
                }
            }
            else
            {
                ViewModel.SelectedThumbnailChString = "---";
                ViewModel.SelectedThumbnailScaleString = "---";
            }
        }
        #endregion

        #region ファイル制御
        /// <summary>
        /// GUI設定－記録ファイルを保存
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="tartget"></param>
        /// <returns></returns>
        public async Task SaveGUISettingKirokuFile(StorageFolder folderPath, int tartget)
        {
            // GetSettingInfo is expected to return the shared GUI settings object; the fields are
            // written into it and the same object is read again for the save on the last line.
            var guiSetting = (SettingKirokuInfo)ViewModel.GetSettingInfo(TargetList.GUI);

            guiSetting.PresetType = (int)SettingKirokuPreset;
            guiSetting.AutoNumbering = SettingKirokuAutoNumbering;
            // The cast from the interval number to int changes the value if it is above
            // int.MaxValue.
            guiSetting.RecordInterval = (int)SettingKirokuIntervalNum;
            guiSetting.PrinterRecord.IsActive = SettingKirokuPrinterIsActive;
            guiSetting.PrinterRecord.SamplingFreq = SettingKirokuPrinterSamplingFreq.IDNo;
            // Data types are taken from the recorder's current settings, not from a screen
            // property.
            guiSetting.PrinterRecord.DataType = (int)RA3100.RA3100SettingInfo.PrinterRecord.DataType;
            guiSetting.SSDRecord.IsActive = SettingKirokuSsdIsActive;
            guiSetting.SSDRecord.SamplingFreq = SettingKirokuSsdSamplingFreq.IDNo;
            guiSetting.SSDRecord.DataType = (int)RA3100.RA3100SettingInfo.SSDRecord.DataType;
            guiSetting.MemoryRecord.IsActive = SettingKirokuMemoryIsActive;
            guiSetting.MemoryRecord.MemoryRecordSize = (int)SettingKirokuMemorySize;
            guiSetting.MemoryRecord.MemoryThumbRecBlock = SettingKirokuMemoryBlockNum;
            guiSetting.MemoryRecord.MemoryCsvWriteSW = SettingKirokuMemoryIsCsvOutput;
            await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI) as SettingKirokuInfo, folderPath);
        }

        /// <summary>
        /// GUI設定－記録ファイルを読込
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="tartget"></param>
        /// <returns></returns>
        public async Task LoadGUISettingKirokuFile(StorageFolder folderPath, StorageFolder secondFolderPath, int tartget)
        {
            // Reads through LoadSettingInfo with category A and a second folder; the current
            // settings are replaced only when the result is a SettingKirokuInfo.
            var settingKirokuInfo = await ViewModel.LoadSettingInfo(folderPath, "", SettingInfo.Category.A, secondFolderPath) as SettingKirokuInfo;
            if (settingKirokuInfo != null)
            {
                ViewModel.GUISettingKirokuInfo = settingKirokuInfo;
            }
        }
        #endregion

        #region コンストラクタ

        #endregion

        #region イベントハンドラ
        #region 記録情報設定
        public void PivotButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag must hold an integer pivot index; int.Parse throws on any other
            // value.
            ViewModel.KirokuPivotSelectedIndex = int.Parse((sender as Button).Tag.ToString());
        }

        public void PresetButton_Click(object sender, RoutedEventArgs e)
        {
            // The preset order is mapped to list index 0 to 9; a preset not listed here leaves
            // PrisetIndex unchanged.
            switch (SettingKirokuPreset)
            {
                case MainPageViewModel.PresetType.Normal:
                    ViewModel.PrisetIndex = 0;
                    break;
                case MainPageViewModel.PresetType.StartTime:
                    ViewModel.PrisetIndex = 1;
                    break;
                case MainPageViewModel.PresetType.StartTrigger:
                    ViewModel.PrisetIndex = 2;
                    break;
                case MainPageViewModel.PresetType.IntervalTime:
                    ViewModel.PrisetIndex = 3;
                    break;
                case MainPageViewModel.PresetType.StartTimeStartTrigger:
                    ViewModel.PrisetIndex = 4;
                    break;
                case MainPageViewModel.PresetType.StartTriggerIntervalTime:
                    ViewModel.PrisetIndex = 5;
                    break;
                case MainPageViewModel.PresetType.StartTimeIntervalTime:
                    ViewModel.PrisetIndex = 6;
                    break;
                case MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime:
                    ViewModel.PrisetIndex = 7;
                    break;
                case MainPageViewModel.PresetType.WindowRecord:
                    ViewModel.PrisetIndex = 8;
                    break;
                case MainPageViewModel.PresetType.Custom:
                    ViewModel.PrisetIndex = 9;
                    break;
            }
            ViewModel.CustomPrisetStartTriggerEnable = SettingCustomFunctionStartTrig;
            ViewModel.CustomPrisetStopTriggerEnable = SettingCustomFunctionStopTrig;
            ViewModel.CustomPrisetRepeatRecordEnable = SettingCustomFunctionRepeatRecord;
            ViewModel.CustomPrisetIntervalTimeEnable = SettingCustomFunctionInterval;
            ViewModel.CustomPrisetStartTimeEnable = SettingCustomFunctionStartTime;
            ViewModel.CustomPrisetWindowRecordEnable = SettingCustomFunctionWindowRecord;

            ViewModel.NavigateSettingPrisetPage();
        }

        public async void PresetButton_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                ViewModel.IsShowProgress = true;
                ViewModel.ProgressMessage = ResourceLoader.GetForCurrentView().GetString("PleaseWait");
                ViewModel.IsProgressIndeterminate = true;

                // The preset file is read on a pool thread, and .Result blocks that thread rather
                // than the UI thread.
                await Task.Run(() =>
                {
                    // When the preset file is missing every custom function is turned off, so the
                    // preset page opens with all of them disabled.
                    if (ViewModel.File.ExistFileInPathAsync(ViewModel.folderPath.PresetInitPath, Constant.RA3100RecordPresetInit).Result)
                    {
                        // The recorder returns 1 when the function is enabled; any other value
                        // means disabled.
                        ViewModel.CustomPrisetStartTimeEnable = (ExeThread.Run(ViewModel,
                            () => Task.FromResult(RA3100.GetMemRecordPrisetInit(RA3100Structure.PrisetEnum.StartTimeRecordEnabled))).Result == 1) ? true : false;
                        ViewModel.CustomPrisetWindowRecordEnable = (ExeThread.Run(ViewModel,
                            () => Task.FromResult(RA3100.GetMemRecordPrisetInit(RA3100Structure.PrisetEnum.WindowRecordEnabled))).Result == 1) ? true : false;
                        ViewModel.CustomPrisetStartTriggerEnable = (ExeThread.Run(ViewModel,
                            () => Task.FromResult(RA3100.GetMemRecordPrisetInit(RA3100Structure.PrisetEnum.WindowStartTriggerEnabled))).Result == 1) ? true : false;
                        ViewModel.CustomPrisetStopTriggerEnable = (ExeThread.Run(ViewModel,
                            () => Task.FromResult(RA3100.GetMemRecordPrisetInit(RA3100Structure.PrisetEnum.WindowStopTriggerEnabled))).Result == 1) ? true : false;
                        ViewModel.CustomPrisetRepeatRecordEnable = (ExeThread.Run(ViewModel,
                            () => Task.FromResult(RA3100.GetMemRecordPrisetInit(RA3100Structure.PrisetEnum.RepeatRecordEnabled))).Result == 1) ? true : false;
                        ViewModel.CustomPrisetIntervalTimeEnable = (ExeThread.Run(ViewModel,
                            () => Task.FromResult(RA3100.GetMemRecordPrisetInit(RA3100Structure.PrisetEnum.IntervalRecordEnabled))).Result == 1) ? true : false;
                    }
                    else
                    {
                        ViewModel.CustomPrisetStartTimeEnable = false;
                        ViewModel.CustomPrisetWindowRecordEnable = false;
                        ViewModel.CustomPrisetStartTriggerEnable = false;
                        ViewModel.CustomPrisetStopTriggerEnable = false;
                        ViewModel.CustomPrisetRepeatRecordEnable = false;
                        ViewModel.CustomPrisetIntervalTimeEnable = false;
                    }
                    return Task.CompletedTask;
                });

                ViewModel.NavigateSettingPrisetPage();

                // The progress indicator is hidden only after navigation, so it covers the file
                // read and the page change.
                ViewModel.IsShowProgress = false;
            }
        }

        public void AutoNumberingButton_Click(object sender, RoutedEventArgs e)
        {
            SettingKirokuAutoNumbering = !SettingKirokuAutoNumbering;
        }

        public async void StartTimeChageButton_Click(object sender, RoutedEventArgs e)
        {
            // In Replay the settings are neither reloaded nor saved, but the page still switches
            // to time settings below.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                ViewModel.VisibilitFilePicker = Visibility.Collapsed;

                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                // A settings folder inside the current record folder takes priority; otherwise a
                // DeviceNo_FileNo file under the RecInfor path is read.
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await LoadGUISettingKirokuFile(settingFolder, ViewModel.DeviceFolder.SecondRecordHeaderFolder, 4);
                }
                else
                {
                    var fileName = string.Format("{0}_{1}.{2}", ViewModel.File.RecFolder.DeviceNo, ViewModel.File.RecFolder.FileNo, Constant.RecordSettingExtention);
                    var inFileName = ViewModel.folderPath.RootPath + ViewModel.folderPath.RecInforPath + "\\" + fileName;
                    SettingInfo readInfo = await ViewModel.File.ReadFileAsync(inFileName);
                    var loadInfo = readInfo as SettingKirokuInfo;
                    if (loadInfo != null)
                    {
                        ViewModel.GUISettingKirokuInfo = loadInfo;
                    }
                }
                ViewModel.SaveChangeGUISettingTime();
            }

            ViewModel.MainDisplayState = MainPageViewModel.MainDisplayStateEnum.SettingTimePage;

            ViewModel.SelectedHeaderItem = "TimeSetting";
            ViewModel.SelectedFooterItem = "";
            ViewModel.VisibilitFilePicker = Visibility.Collapsed;

            ViewModel.VisibilityDataSetting = Visibility.Collapsed;
            ViewModel.VisibilityRecordSetting = Visibility.Collapsed;
            ViewModel.VisibilityTimeSetting = Visibility.Visible;

            ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.TimeSetting);
        }

        public void IntervalRecordMaxButton_Click(object sender, RoutedEventArgs e)
        {
            this.SettingKirokuIntervalNum = CalcRecordNum(this);
        }

        public async void PrinterSamplingFreqButton_Click(object sender, RoutedEventArgs e)
        {
            if (PrinterRecordEnabled)
            {
                var tempPrinterSamplingFreqItem = new RecordItem();
                // A Window preset on monitor types other than the 6MON and 4MON models adds the
                // special 10 ms printer item and forces the printer period to its first sampling
                // time.
                if (ContainsPreset(RecordModeItemEnum.Window, this)
                    && (ViewModel.Freelayout != null)
                    && !((ItemType)ViewModel.Freelayout.Monitor.MonitorType.Type == ItemType.RA3100_21B_6MON
                        || (ItemType)ViewModel.Freelayout.Monitor.MonitorType.Type == ItemType.RA3100_21B_4MON))
                {
                    tempPrinterSamplingFreqItem = RecordItem.specialRecordItems[RecordItem.SpecialRecordItems.Printer_10MS];
                    SettingKirokuPrinterSamplingFreq = RecordItem.specialRecordItems[RecordItem.SpecialRecordItems.Printer_10MS].SamplingTimeItem[0];
                }

                ViewModel.ListData = new List<object>(ViewModel.GeneralRecordItem);
                // tempPrinterSamplingFreqItem is created as a new object, so the shown code never
                // leaves it null here; an empty new RecordItem is added when the Window condition
                // does not hold.
                if (tempPrinterSamplingFreqItem != null)
                {
                    ViewModel.ListData.Add(tempPrinterSamplingFreqItem);
                }
                ViewModel.MenuSelectOpenSetting.Item = CreateSampleddateSelect(SettingKirokuSsdSamplingFreq, SettingKirokuPrinterSamplingFreq);
                ViewModel.MenuSelectOpenSetting.Target = Target.Printer_SamplingFreq;

                ViewModel.MenuSelectOpenSetting.Message = ResourceLoader.GetForCurrentView().GetString("SelectRecordingCycle");
                ViewModel.MenuSelectOpenSetting.FooterTitle_Left = ResourceLoader.GetForCurrentView().GetString("PrinterRecordingCycle");
                ViewModel.VisibilityPrinterSupportText = Visibility.Visible;

                // ListData is emptied after the menu item is built, so the list is only used
                // temporarily for CreateSampleddateSelect.
                ViewModel.ListData.Clear();
                ViewModel.VisibilitMenuSelect = Visibility.Visible;
            }
            else
            {
                // With printer recording off, saved settings are reloaded while keeping the
                // previous start time and maximum time and resetting start and stop types to 0.
                if (ViewModel.File.ExistFileInPathAsync(Constant.RootPath + Constant.SettingPath, Constant.SettingKirokuXmlFileName).Result)
                {
                    Constrain oldConstrain = new Constrain();
                    // The old constraint is held by reference; this works only because the loaded
                    // info brings its own Constrain object.
                    oldConstrain = ViewModel.GUISettingKirokuInfo.Constrain;
                    SettingInfo readInfo = await ViewModel.File.ReadFileAsync(Constant.RootPath + Constant.SettingPath + Constant.SettingKirokuXmlFileName);
                    var loadInfo = readInfo as SettingKirokuInfo;
                    if (loadInfo != null)
                    {
                        ViewModel.GUISettingKirokuInfo = loadInfo;
                        ViewModel.GUISettingKirokuInfo.Constrain.RecordingStartType = 0;
                        ViewModel.GUISettingKirokuInfo.Constrain.RecordingStopType = 0;
                        ViewModel.GUISettingKirokuInfo.Constrain.RecordingStartTime = oldConstrain.RecordingStartTime;
                        ViewModel.GUISettingKirokuInfo.Constrain.RecordingMaxTime = oldConstrain.RecordingMaxTime;
                    }
                }
            }
        }

        public async void SSDSamplingFreqButton_Click(object sender, RoutedEventArgs e)
        {
            if (SettingKirokuSsdIsActive)
            {

                ViewModel.ListData = new List<object>(ViewModel.GeneralRecordItem);
                ViewModel.MenuSelectOpenSetting.Item = CreateSampleddateSelect(SettingKirokuSsdSamplingFreq, SettingKirokuPrinterSamplingFreq);
                ViewModel.MenuSelectOpenSetting.Target = Target.SSD_SamplingFreq;

                ViewModel.MenuSelectOpenSetting.Message = ResourceLoader.GetForCurrentView().GetString("SelectRecordingCycle");
                ViewModel.MenuSelectOpenSetting.FooterTitle_Left = ResourceLoader.GetForCurrentView().GetString("SSDRecordingCycle");
                ViewModel.VisibilityPrinterSupportText = Visibility.Collapsed;

                ViewModel.ListData.Clear();
                ViewModel.VisibilitMenuSelect = Visibility.Visible;
            }
            else
            {
                if (ViewModel.File.ExistFileInPathAsync(Constant.RootPath + Constant.SettingPath, Constant.SettingKirokuXmlFileName).Result)
                {
                    // The interval preset shows a notice first; the reload below runs whether or
                    // not that notice was shown.
                    if (SettingKirokuPreset == MainPageViewModel.PresetType.IntervalTime)
                    {
                        ViewModel.GUIDialogMessage = ResourceLoader.GetForCurrentView().GetString("NoticeRecordingSentings");
                        await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ViewModel.GUIDialogMessage, Constant.DialogTitle);
                    }

                    SettingInfo readInfo = await ViewModel.File.ReadFileAsync(Constant.RootPath + Constant.SettingPath + Constant.SettingKirokuXmlFileName);
                    var loadInfo = readInfo as SettingKirokuInfo;
                    if (loadInfo != null)
                    {
                        ViewModel.GUISettingKirokuInfo = loadInfo;
                        ViewModel.GUISettingKirokuInfo.SSDRecord.DataType = 0;
                        // With SSD off the data type is reset to 0 and the maximum time to
                        // 86400000.
                        ViewModel.GUISettingKirokuInfo.Constrain.RecordingMaxTime = 86400000;
                    }
                }
            }
        }

        public async void SSDDataTypeButton_Click(object sender, RoutedEventArgs e)
        {
            if (SettingKirokuSsdIsActive)
            {
                var radioButton = sender as RadioButton;
                var typeStr = (string)radioButton.Tag;

                if (typeStr == "Columnar")
                {
                    if (SettingKirokuPreset == MainPageViewModel.PresetType.IntervalTime)
                    {
                        ViewModel.GUIDialogMessage = ResourceLoader.GetForCurrentView().GetString("NoticeRecordingSentings");
                        await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ViewModel.GUIDialogMessage, Constant.DialogTitle);
                    }
                    // Choosing Columnar sets the maximum time to 864000000, ten times the value
                    // used when SSD is off.
                    ViewModel.GUISettingKirokuInfo.Constrain.RecordingMaxTime = 864000000;
                }
            }
        }

        public async void MemorySamplingFreqButton_Click(object sender, RoutedEventArgs e)
        {
            if (SettingKirokuMemoryIsActive)
            {
                ViewModel.ListData = new List<object>(ViewModel.GeneralRecordItem);
                ViewModel.MenuSelectOpenSetting.Item = ConvertMemSize(SettingKirokuMemorySize);
                ViewModel.MenuSelectOpenSetting.Target = Target.Memory_Item;
                ViewModel.MenuSelectOpenSetting.ItemId = RecordItem.Id.MemorySettingItem;

                ViewModel.MenuSelectOpenSetting.Message = ResourceLoader.GetForCurrentView().GetString("SelectRecordingCycle");
                ViewModel.MenuSelectOpenSetting.FooterTitle_Left = ResourceLoader.GetForCurrentView().GetString("MemorySize");
                ViewModel.VisibilityPrinterSupportText = Visibility.Collapsed;

                ViewModel.ListData.Clear();
                ViewModel.VisibilitMenuSelect = Visibility.Visible;
                // CSV output stays unavailable for WindowRecord and StartTimeStartTrigger presets
                // and becomes available for all others each time this menu opens.
                if (SettingKirokuPreset == MainPageViewModel.PresetType.WindowRecord || SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeStartTrigger)
                {
                    SettingKirokuMemoryCsvOutputEnabled = false;
                }
                else
                {
                    SettingKirokuMemoryCsvOutputEnabled = true;
                }
            }
            else
            {
                if (ViewModel.File.ExistFileInPathAsync(Constant.RootPath + Constant.SettingPath, Constant.SettingKirokuXmlFileName).Result)
                {
                    SettingInfo readInfo = await ViewModel.File.ReadFileAsync(Constant.RootPath + Constant.SettingPath + Constant.SettingKirokuXmlFileName);
                    var loadInfo = readInfo as SettingKirokuInfo;
                    if (loadInfo != null)
                    {
                        ViewModel.GUISettingKirokuInfo = loadInfo;
                        // With memory off, CSV writing is turned off and the maximum time is set
                        // to 864000000.
                        ViewModel.GUISettingKirokuInfo.MemoryRecord.MemoryCsvWriteSW = false;
                        ViewModel.GUISettingKirokuInfo.Constrain.RecordingMaxTime = 864000000;
                    }

                }
            }
        }

        public void ThumbnailRecordTypeButton_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.SettingKirokuThumbnailRecordType == MainPageViewModel.RecordType.SSD)
            {
                ViewModel.SettingKirokuThumbnailRecordType = MainPageViewModel.RecordType.Printer;
            }
            else
            {
                ViewModel.SettingKirokuThumbnailRecordType = MainPageViewModel.RecordType.SSD;
            }
        }

        public void ThumbnailChButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChSelectSlots = this.RA3100.Slot;
            ViewModel.ChSelectMode = MainPageViewModel.ChSelectModeEnum.Fft;
            ViewModel.ChSelectSelectedCh = ViewModel.FooterThumbnail.TargetChannel;
            // Slot numbers shown to the user start at 1, while the thumbnail stores them starting
            // at 0.
            ViewModel.ChSelectSelectedSlotNo = ViewModel.FooterThumbnail.TargetChannelSlotNo + 1;
            // The handler removes itself on callback; if the picker is closed without a callback
            // it stays attached and may fire twice next time.
            ViewModel.ChSelectCallBackEvent += ViewModel_ChSelectCallBackEvent;
            ViewModel.VisibilityChSelect = Visibility.Visible;
        }

        public async void TimeDayBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    // Every time field shares one save path: a settings folder in the record
                    // folder if there is one, otherwise the global GUI settings.
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void TimeHourBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void TimeMinuteBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void TimeSecondBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void TimeMillisecondBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void IntervalTimeDayBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void IntervalTimeHourBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void IntervalTimeMinuteBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void IntervalTimeSecondBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void IntervalRecordNumBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void MemoryBlockNumBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void MemoryPreTriggerBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }

        public async void TriggerPointCriteriaBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
                // The GUI settings are saved again after either branch, so the global settings
                // file is always written here.
                await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
            }
        }
        #endregion
        #endregion

        #region IF関連
        public DelegateCommand<string> ChangeSetting =>
            _ChangeSetting ?? (_ChangeSetting = new DelegateCommand<string>(ExecuteChangeSetting));

        private async void ExecuteChangeSetting(string SettingType)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }
        }
        #endregion

        #region イベント関連
        /// <summary>
        /// プロパティの変更が発生したときにGUI情報を保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void UctlSettingKirokuViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                var folderPath = await ViewModel.DeviceFolder.RecordHeaderFolder.GetFolderAsync(ViewModel.File.FolderPath);
                if (await folderPath.TryGetItemAsync(Constant.SettingKirokuFolderPath) != null)
                {
                    var settingFolder = await folderPath.GetFolderAsync(Constant.SettingKirokuFolderPath);
                    await SaveGUISettingKirokuFile(settingFolder, 4);
                }
                else
                {
                    // Before the fallback save the DateTime is copied from the recorded info file;
                    // if that file is not a SettingKirokuInfo the cast gives null and this line
                    // throws.
                    SettingInfo readInfo = await ViewModel.File.ReadFileAsync(Constant.RootPath + Constant.RecInforPath + Constant.RecInforXmlFileName);
                    if (readInfo != null)
                    {
                        ViewModel.GUISettingKirokuInfo.DateTime = (readInfo as SettingKirokuInfo).DateTime;
                    }
                    await ViewModel.SaveSettingInfo(ViewModel.GetSettingInfo(TargetList.GUI));
                }
            }

            //表示更新前に列挙レンジを修正(RA3100には機能しないようにする)
            ViewModel.RevisedSettingRangesForUpdateViewForUI();

            // This runs even in Replay, after the range fix-up above, so the screen refreshes
            // without saving.
            ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.KirokuSetting);
        }
        /// <summary>
        /// サムネイルのチャンネルの変更
        /// </summary>
        private void ViewModel_ChSelectCallBackEvent(object sender, EventArgs e)
        {
            ViewModel.ChSelectCallBackEvent -= ViewModel_ChSelectCallBackEvent;

            ViewModel.SelectedThumbnailSlotNo = ViewModel.ChSelectSelectedSlotNo;
            // The slot picker counts from 1 and the thumbnail from 0, so 1 is taken off here.
            ViewModel.FooterThumbnail.TargetChannelSlotNo = ViewModel.ChSelectSelectedSlotNo - 1;
            ViewModel.FooterThumbnail.TargetChannel = ViewModel.ChSelectSelectedCh;
            if (ViewModel.FooterThumbnail.TargetChannel != null)
            {
                ViewModel.SelectedThumbnailChString = Omniace.Modules.Channel.MakeChNumberText((ViewModel.FooterThumbnail.TargetChannelSlotNo + 1).ToString(), ViewModel.FooterThumbnail.TargetChannel.ChNoForView);
            }
            else
            {
                ViewModel.SelectedThumbnailChString = "---";
            }
        }

        /// <summary>
        /// RA3100制御部が値を更新したときにGUIに通知する
        /// </summary>
        private async void RecordStartErrorStatsu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(RecordStartErrorStatsu.ModuleChActive):
                    // メモリのCSV出力スイッチと出力有効の表示を更新
                    UpdateViewErrorMemoryCsvOutput();
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    break;
                case nameof(RecordStartErrorStatsu.RecordedDataCapacityOver):
                    // メモリのCSV出力スイッチと出力有効の表示を更新
                    UpdateViewErrorMemoryCsvOutput();
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ResourceLoader.GetForCurrentView().GetString("RecordedDataCapacityOver"), Constant.DialogTitle);
                    break;
                case nameof(RecordStartErrorStatsu.SystemError):
                    // システムエラー更新時
                    UpdateViewErrorSystemError();
                    // システムエラー
                    if (RA3100.RA3100Status.RecordStartErrorStatsu.SystemError)
                    {

                        // The poll below sleeps one second per pass, so this count bounds the wait
                        // at about three seconds before EndRecordPlayback forces the end.
                        int waitTimeMax = 3;
                        // A recording that is only Waiting is not given a stop request here; only
                        // Recording gets RecordStopAsync, but both states go through the wait
                        // below.
                        if ((RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Recording) ||
                            (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Waiting))
                        {
                            if (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Recording)
                            {
                                var labelFrom = ResourceLoader.GetForCurrentView().GetString("Recording");
                                var labelTo = ResourceLoader.GetForCurrentView().GetString("BeingStopped");
                                this.ViewModel.GUIInformation = labelFrom + labelTo;

                                // The stop runs unawaited on the thread pool; the polling loop
                                // below is what waits for the recorder to reach Stop.
                                var stopTask = Task.Run(() => RA3100.RecordStopAsync());
                            }
                        }

                        if ((RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Playback) ||
                            (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.WaitingForPlayback))
                        {
                            if (RA3100.RA3100Status.MemRecordingStatus == RA3100Structure.RecordingStatus.Playback)
                            {
                                var labelFrom = ResourceLoader.GetForCurrentView().GetString("Playback");
                                var labelTo = ResourceLoader.GetForCurrentView().GetString("BeingStopped");
                                this.ViewModel.GUIInformation = labelFrom + labelTo;
                            }
                            // Playback is stopped in both Playback and WaitingForPlayback, but the
                            // status text is only set while playback is actually running.
                            var stopTask = Task.Run(() => RA3100.PlaybackStopAsync());
                        }

                        // Once the countdown reaches zero the method stops waiting, calls
                        // EndRecordPlayback and leaves the loop, so the error dialog is always
                        // shown.
                        while (getStatus() != RA3100Structure.RecordingStatus.Stop)
                        {
                            if (waitTimeMax == 0)
                            {
                                this.ViewModel.RA3100.EndRecordPlayback();
                                break;
                            }

                            await Task.Delay(1000);
                            waitTimeMax--;
                        }
                    }
                    // The error text is rebuilt after the wait because the error flags may change
                    // while the stop is in progress.
                    UpdateViewErrorSystemError();
                    // ダイアログ表示
                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(SystemErrorText, Constant.DialogTitle);
                    break;
                case nameof(RecordStartErrorStatsu.FullCsvData):
                    // メモリのCSV出力スイッチと出力有効の表示を更新
                    UpdateViewErrorMemoryCsvOutput();
                    // サブウィンドウなら抜ける
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.SubWindow)
                    {
                        break;
                    }
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    break;
                case nameof(RecordStartErrorStatsu.FullRecordData):
                    break;
                case nameof(RecordStartErrorStatsu.OutOfSSDSpace):
                    break;
                case nameof(RecordStartErrorStatsu.RemortModuleUninserted):
                    // 無線モジュールの状態表示を更新
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);
                    break;
                case nameof(RecordStartErrorStatsu.ThumbActive):
                    break;
            }
        }

        /// <summary>
        /// RA3100制御部が値を更新したときにGUIに通知する
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.RecordStartCountTime):
                    // 時刻表示やプログレスバーを更新
                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Record);
                    break;
                case nameof(ViewModel.RecordingTimeRemaining):
                    break;
                case nameof(ViewModel.GUIInformation):
                    break;
                case nameof(ViewModel.RecordedDataSizeMbyte):
                    break;
                case nameof(ViewModel.SelectedTimebegin):
                    break;
                case nameof(ViewModel.SelectedTimeend):
                    break;
                case nameof(ViewModel.RecordStartState):
                    // 記録・再生状態変化
                    // 画面表示を外部接続で記録・再生中に変化した場合、何もしない
                    if (ViewModel.RecordStartState == RA3100Structure.RecordingStatus.Stop)
                    {
                        if ((ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) ||
                            (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                        {
                            // 記録・再生中に画面表示していた場合
                            switch (ViewModel.GUIDisplayState)
                            {
                                case MainPageViewModel.GUIDisplayStateEnum.Record:
                                    // 記録が終了したのでGUIを記録ファイル停止状態に移行
                                    ViewModel.GUIDisplayState = MainPageViewModel.GUIDisplayStateEnum.Kiroku;
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.RecordThumbline);
                                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ResourceLoader.GetForCurrentView().GetString("RecordingIsEnded"), Constant.DialogTitle);
                                    break;
                                case MainPageViewModel.GUIDisplayStateEnum.Replay:
                                    // 再生が終了したのでGUIを再生ファイル停止状態に移行
                                    ViewModel.GUIDisplayState = MainPageViewModel.GUIDisplayStateEnum.Saisei;
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);
                                    ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.RecordThumbline);
                                    await ((App)Windows.UI.Xaml.Application.Current).MasterDetailWindow.DisplayDialogAsync(ResourceLoader.GetForCurrentView().GetString("ReproductionIsEnded"), Constant.DialogTitle);
                                    break;
                            }
                            ViewModel.statusBarEx1.UpdateEnableState();
                        }
                        else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.SubWindow)
                        {
                            // サブウィンドウ表示中なら抜ける
                            break;
                        }
                        // 記録停止したのでsubwindowを閉じる
                        ViewModel.LineSliderDisable();
                        // These status bar elements are looked up by their XAML names; if a name
                        // is changed in the markup FindName returns null and the assignments below
                        // throw.
                        TextBlock label1 = ViewModel.statusBarEx1.statusBar.FindName("CursolTime") as TextBlock;
                        Slider slider = ViewModel.statusBarEx1.statusBar.FindName("LineSlider") as Slider;
                        TextBlock label2 = ViewModel.statusBarEx1.statusBar.FindName("TriggerTime") as TextBlock;
                        TextBlock label3 = ViewModel.statusBarEx1.statusBar.FindName("PositionTime") as TextBlock;
                        label1.Text = "";
                        slider.Value = slider.Minimum;
                        label2.Text = "";
                        label3.Text = "";

                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Control);
                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.FreeMode);

                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.Replay);
                        ViewModel.UpdateView(MainPageViewModel.UpDataListEnum.MemRecordThumbline);

                        ViewModel.VisibilitTimeSettingTimeBeginText = Visibility.Visible;
                        ViewModel.VisibilitTimeSettingStateForceStop = Visibility.Collapsed;
                        // LineSliderDisable is called again after the view updates, in case those
                        // updates turned the slider back on.
                        ViewModel.LineSliderDisable();
                        ViewModel.MainDisplayState = MainPageViewModel.MainDisplayStateEnum.MainPage;

                    }
                    break;
            }
        }
        #endregion

        #region 記録容量計算
        /// <summary>
        /// 最大記録時間を算出
        /// </summary>
        private static ulong CalcMaxRecordTime(UctlSettingKirokuViewModel viewModel)
        {
            // SSDRemaining is scaled by 1,000,000, so the budget below is in the same units as
            // CalcSamplingDataSize results; 2.5 becomes 2,500,000.
            ulong remainingSize = (ulong)(viewModel.RA3100.RA3100Status.SSDRemaining * 1000000L);
            // With a Window preset the budget is capped at 4187593120 whatever the SSD reports, so
            // a larger disk never lengthens a window recording.
            if (ContainsPreset(RecordModeItemEnum.Window, viewModel) && remainingSize > 4187593120ul)
            {
                remainingSize = 4187593120ul;
            }
            if (viewModel.MemoryRecordEnabled && viewModel.SettingKirokuMemoryIsActive)
            {
                // Memory blocks are taken out of the SSD budget before the rate division; this
                // subtraction is unsigned, so a memory need larger than remainingSize wraps around
                // to a huge value instead of going negative.
                remainingSize -= (ulong)viewModel.SettingKirokuMemoryBlockNum * (ulong)(int)viewModel.SettingKirokuMemorySize
                    * CalcSamplingDataSize(Target.Memoty, viewModel) * viewModel.SettingKirokuIntervalNum;
            }

            double ssdDataRate = 0d;
            if (viewModel.SettingKirokuSsdIsActive && viewModel.SettingKirokuSsdSamplingFreq != null)
            {
                // GetNs() divided by 1e6 gives the period in milliseconds, so the rate is data
                // size per millisecond and maxTime comes out in milliseconds; a 10,000,000 ns
                // period gives 10 ms.
                double ssdPeriod = viewModel.SettingKirokuSsdSamplingFreq.GetNs() / 1e+06;
                ssdDataRate = CalcSamplingDataSize(Target.SSD, viewModel) / ssdPeriod;
            }
            double printerDataRate = 0d;
            if (viewModel.PrinterRecordEnabled && viewModel.SettingKirokuPrinterIsActive && viewModel.SettingKirokuPrinterSamplingFreq != null)
            {
                double printerPeriod = viewModel.SettingKirokuPrinterSamplingFreq.GetNs() / 1e+06;
                printerDataRate = CalcSamplingDataSize(Target.Printer, viewModel) / printerPeriod;
            }

            ulong maxTime;
            // With neither SSD nor printer active the rate is zero; this branch avoids dividing by
            // zero and starts from the 8640000000 ceiling instead.
            if (ssdDataRate + printerDataRate == 0d)
            {
                maxTime = 8640000000ul;
            }
            else
            {
                // The budget is shared by every repeat, so the per-recording time is divided by
                // the interval count; 1,000,000 units at a rate of 10 per ms over 4 repeats gives
                // 25,000 ms.
                maxTime = (ulong)(remainingSize / ((ssdDataRate + printerDataRate) * viewModel.SettingKirokuIntervalNum));
            }

            ulong limitTime = 8640000000ul;
            // An interval count of zero keeps the full 8640000000 ceiling, so the division below
            // never divides by zero.
            if (viewModel.SettingKirokuIntervalNum > 0u)
            {
                // The total across all repeats stays within 8640000000; with 100 repeats each
                // recording may take at most 86,400,000.
                limitTime = (ulong)(8640000000L / viewModel.SettingKirokuIntervalNum);
            }
            if (viewModel.IntervalRecordEnabled)
            {
                // Interval recording lowers the ceiling further to 86340000, so the value here is
                // the smaller of the two limits.
                limitTime = Math.Min(limitTime, 86340000ul);
            }
            if (maxTime > limitTime)
            {
                maxTime = limitTime;
            }
            return maxTime;
        }

        /// <summary>
        /// 記録可能回数を算出
        /// </summary>
        private static uint CalcRecordNum(UctlSettingKirokuViewModel viewModel)
        {
            // 10000 is the upper bound this method ever returns, even when the disk could hold
            // more.
            int maxRecordNum = 10000;
            ulong remainingSize = (ulong)(viewModel.RA3100.RA3100Status.SSDRemaining * 1000000L);
            ulong dataSize = CalcDataSize(viewModel);
            uint recordNum = uint.MaxValue;
            // With nothing active dataSize is zero; recordNum then stays at uint.MaxValue and the
            // 10000 cap decides the result.
            if (dataSize != 0ul)
            {
                recordNum = (uint)(remainingSize / dataSize);
            }
            // The disk and cap limit is kept aside here because recordNum is reused just below for
            // the time limit.
            uint limitedNum = Math.Min((uint)maxRecordNum, recordNum);
            // A zero recording time skips the time limit; otherwise repeats times the time may not
            // pass 8640000000, for example 86,400,000 allows 100.
            if (viewModel.GetKirokuTime() != 0L)
            {
                recordNum = (uint)(8640000000L / viewModel.GetKirokuTime());
            }
            return Math.Min(limitedNum, recordNum);
        }

        /// <summary>
        /// 1回の記録データサイズを算出
        /// </summary>
        private static ulong CalcDataSize(UctlSettingKirokuViewModel viewModel)
        {
            ulong dataSize = 0ul;
            if (viewModel.MemoryRecordEnabled && viewModel.SettingKirokuMemoryIsActive)
            {
                // Memory size here does not depend on recording time, only on block count, memory
                // size and the size of one sample.
                dataSize += (ulong)viewModel.SettingKirokuMemoryBlockNum * (ulong)(int)viewModel.SettingKirokuMemorySize
                    * CalcSamplingDataSize(Target.Memoty, viewModel);
            }
            if (viewModel.SettingKirokuSsdIsActive && viewModel.SettingKirokuSsdSamplingFreq != null)
            {
                // GetKirokuTime() times 1e6 divided by the period in ns gives the sample count,
                // assuming GetKirokuTime() is in milliseconds; 1000 ms at 10,000,000 ns gives 100
                // samples. Integer division drops any partial sample.
                ulong ssdSampleCount = (ulong)(viewModel.GetKirokuTime() * 1000000L) / (ulong)viewModel.SettingKirokuSsdSamplingFreq.GetNs();
                dataSize += ssdSampleCount * CalcSamplingDataSize(Target.SSD, viewModel);
            }
            if (viewModel.PrinterRecordEnabled && viewModel.SettingKirokuPrinterIsActive && viewModel.SettingKirokuPrinterSamplingFreq != null)
            {
                ulong printerSampleCount = (ulong)(viewModel.GetKirokuTime() * 1000000L) / (ulong)viewModel.SettingKirokuPrinterSamplingFreq.GetNs();
                dataSize += printerSampleCount * CalcSamplingDataSize(Target.Printer, viewModel);
            }
            return dataSize;
        }
        #endregion
    }
}
