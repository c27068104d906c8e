/*
 * Drives the recording-settings panel: it restyles controls from the recorder's record-start error
 * flags, handles button and input-box events, and estimates how much can be recorded in the
 * remaining SSD space. Most input handlers follow the same order: skip everything in Replay state,
 * otherwise apply the change to the settings and then save them with SaveGUISettingKirokuData. The
 * thumbnail channel picker uses the shared main view model as its channel-select dialog: it
 * subscribes a one-shot callback and shows the dialog, and the callback writes the choice back.
 * CalcDataSize feeds CalcRecordNum, and the capacity methods read only the instance passed to
 * them.
 */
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
            // The border shows the error brush whenever FullCsvData is set, even when CSV output
            // is disabled. Otherwise it shows the highlight colour when output is enabled and the
            // disabled colour when it is not.
            MemoryCsvOutputBorderColor = RA3100.RA3100Status.RecordStartErrorStatsu.FullCsvData ? Constant.ErrorColor :
                SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.DisabledColor);
            // The text colour has three levels of priority: the FullCsvData error first, then the
            // disabled state, then the checked or unchecked colour from
            // SettingKirokuMemoryIsCsvOutput.
            MemoryCsvOutputTextColor = RA3100.RA3100Status.RecordStartErrorStatsu.FullCsvData ? Constant.ErrorColor :
                !SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.DisabledForegroundColor) :
                SettingKirokuMemoryIsCsvOutput ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : new SolidColorBrush(Constant.HilightTextColor);
            // The background ignores the error flag and depends only on the enabled state and the
            // CSV toggle.
            MemoryCsvOutputBackgroundColor = !SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.CheckedForegroundColor) :
                SettingKirokuMemoryIsCsvOutput ? new SolidColorBrush(Constant.CheckedBackgroundColor) : new SolidColorBrush(Constant.UnCheckedBackgroundColor);
        }

        /// <summary>
        /// システムエラー表示文字列を更新
        /// </summary>
        public void UpdateViewErrorSystemError()
        {
            // The text is cleared first so that flags cleared since the last call stop showing.
            // Each set flag then appends one localized line, in the fixed order below.
            SystemErrorText = string.Empty;
            if (RA3100.RA3100Status.RecordStartErrorStatsu.SystemError)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("SystemError") + Environment.NewLine;
            }
            if (RA3100.RA3100Status.RecordStartErrorStatsu.OutOfSSDSpace)
            {
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("InsufficientSSDFreeSpace") + Environment.NewLine;
            }
            // The ModuleChActive flag adds the "AllCHInactive" resource string.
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
                // This is the last possible entry, so it gets no trailing newline. Earlier entries
                // keep theirs even when nothing follows them.
                SystemErrorText += ResourceLoader.GetForViewIndependentUse().GetString("RecordedDataCapacityOver");
            }
        }

        /// <summary>
        /// サムネイル情報表示
        /// </summary>
        public void UpdateViewThumbnaiInfo()
        {
            YTThumbnail thumbnail;
            // Replay state reads the playback footer thumbnail, and every other state reads the
            // live one. Both paths then format the labels in the same way.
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
                    // The thumbnail stores a 0-based slot number, so 1 is added for display. A
                    // stored slot of 2 is shown as slot 3.
                    ViewModel.SelectedThumbnailChString = Omniace.Modules.Channel.MakeChNumberText((thumbnail.TargetChannelSlotNo + 1).ToString(), thumbnail.TargetChannel.ChNoForView);
                    // When ScaleRecWhole is set, the localized "Overall_" text takes the place of
                    // the number. Otherwise a Scale of 4 gives "1/4".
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
                    // A thumbnail with no target channel and a missing thumbnail both show "---"
                    // for channel and scale.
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

        #endregion

        #region コンストラクタ

        #endregion

        #region イベントハンドラ
        #region 記録情報設定
        public void PivotButton_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Button whose Tag converts to integer text, because the Tag
            // becomes the pivot index. Any other sender makes this line throw.
            ViewModel.KirokuPivotSelectedIndex = int.Parse((sender as Button).Tag.ToString());
        }

        public void PresetButton_Click(object sender, RoutedEventArgs e)
        {
            // Each preset type maps to a fixed index from 0 to 9. A value not listed here leaves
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
            // The six custom-function flags are copied to the main view model before
            // NavigateSettingPrisetPage is called, so they are already set when navigation starts.
            ViewModel.CustomPrisetStartTriggerEnable = SettingCustomFunctionStartTrig;
            ViewModel.CustomPrisetStopTriggerEnable = SettingCustomFunctionStopTrig;
            ViewModel.CustomPrisetRepeatRecordEnable = SettingCustomFunctionRepeatRecord;
            ViewModel.CustomPrisetIntervalTimeEnable = SettingCustomFunctionInterval;
            ViewModel.CustomPrisetStartTimeEnable = SettingCustomFunctionStartTime;
            ViewModel.CustomPrisetWindowRecordEnable = SettingCustomFunctionWindowRecord;

            ViewModel.NavigateSettingPrisetPage();
        }

        public void PresetButton_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            SLOT2SLOT(sender, e);
        }

        public void AutoNumberingButton_Click(object sender, RoutedEventArgs e)
        {
            SettingKirokuAutoNumbering = !SettingKirokuAutoNumbering;
        }

        public void StartTimeChageButton_Click(object sender, RoutedEventArgs e)
        {
            ShowSettingKirokuStartDateTime();
        }

        public void IntervalRecordMaxButton_Click(object sender, RoutedEventArgs e)
        {
            // The interval record count is replaced with the largest count that CalcRecordNum
            // allows for the current settings and free space.
            this.SettingKirokuIntervalNum = CalcRecordNum(this);
        }

        public void PrinterSamplingFreqButton_Click(object sender, RoutedEventArgs e)
        {
            ShowSamplingFrequencyPrinter();
        }

        public void SSDSamplingFreqButton_Click(object sender, RoutedEventArgs e)
        {
            ShowSamplingFrequencySSD();
        }

        public void SSDDataTypeButton_Click(object sender, RoutedEventArgs e)
        {
            // The toggle's Tag names its data type (Normal or PP), which the S03 sender sends.
            SettingKirokuSsdDataType = (SampleDataType)Enum.Parse(typeof(SampleDataType), (string)((FrameworkElement)sender).Tag);
            // After the data type changes, the same sender and arguments are passed on to the
            // sample-correction toggle handler.
            OnSampleCorrectionToggleButton_Checked(sender, e);
        }

        public void MemorySamplingFreqButton_Click(object sender, RoutedEventArgs e)
        {
            // The routed arguments are dropped, and the sampling-speed handler receives
            // EventArgs.Empty.
            OnSamplingSpeedButton_Clicked(sender, EventArgs.Empty);
        }

        public void ThumbnailRecordTypeButton_Click(object sender, RoutedEventArgs e)
        {
            // This toggles between SSD and Printer. Any value other than SSD switches to SSD.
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
            // The channel-select dialog is set up in Fft mode. It is pre-selected with the live
            // footer thumbnail's channel and its slot in 1-based form.
            ViewModel.ChSelectSlots = this.RA3100.Slot;
            ViewModel.ChSelectMode = MainPageViewModel.ChSelectModeEnum.Fft;
            ViewModel.ChSelectSelectedCh = ViewModel.FooterThumbnail.TargetChannel;
            ViewModel.ChSelectSelectedSlotNo = ViewModel.FooterThumbnail.TargetChannelSlotNo + 1;
            // The callback is subscribed before the dialog is shown. It removes itself when it
            // runs, so each click adds one subscription, and that subscription lasts until the
            // next selection callback.
            ViewModel.ChSelectCallBackEvent += ViewModel_ChSelectCallBackEvent;
            ViewModel.VisibilityChSelect = Visibility.Visible;
        }

        public async void TimeDayBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            // In Replay state the edit is neither applied nor saved. In any other state the record
            // time is rebuilt from the boxes first, so the save writes the new value. The four
            // other time boxes below use this same sequence.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SetKirokuTime();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void TimeHourBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SetKirokuTime();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void TimeMinuteBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SetKirokuTime();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void TimeSecondBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SetKirokuTime();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void TimeMillisecondBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SetKirokuTime();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void IntervalTimeDayBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            // The interval boxes refresh the interval term before saving, using the same Replay
            // guard as the time boxes.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                UpdateViewIntervalTerm();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void IntervalTimeHourBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                UpdateViewIntervalTerm();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void IntervalTimeMinuteBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                UpdateViewIntervalTerm();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void IntervalTimeSecondBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                UpdateViewIntervalTerm();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void IntervalRecordNumBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // ThinOut2 is awaited, so the save only starts after it has finished.
                await ThinOut2();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void MemoryBlockNumBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // The memory block count is applied before saving. The following two handlers do
                // the same for the pre-trigger and the trigger-point criteria.
                SetMemoryBlockNum();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void MemoryPreTriggerBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SetPreTrigger();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }

        public async void TriggerPointCriteriaBox_InputValueChangedFromUI(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SetTriggerPointCriteriaValue();
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }
        #endregion
        #endregion

        #region IF関連
        /// <summary>
        /// The command is created on first access and cached in _ChangeSetting, so bindings always
        /// get the same instance.
        /// </summary>
        public DelegateCommand<string> ChangeSetting =>
            _ChangeSetting ?? (_ChangeSetting = new DelegateCommand<string>(ExecuteChangeSetting));

        private async void ExecuteChangeSetting(string SettingType)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // The command parameter string selects which setting
                // OnSettingKirokuPropertyItemChanged updates. The save follows only outside Replay
                // state.
                OnSettingKirokuPropertyItemChanged(SettingType);
                await SaveGUISettingKirokuData(ViewModel.SettingFolder, 1);
            }
        }
        #endregion

        #region イベント関連
        /// <summary>
        /// サムネイルのチャンネルの変更
        /// </summary>
        private void ViewModel_ChSelectCallBackEvent(object sender, EventArgs e)
        {
            // The handler unsubscribes first, so one dialog selection triggers it once. The
            // channel button subscribes it again on each open.
            ViewModel.ChSelectCallBackEvent -= ViewModel_ChSelectCallBackEvent;

            // The dialog slot number is 1-based, and it is kept that way in
            // SelectedThumbnailSlotNo. The footer thumbnail stores it 0-based: a selection of slot
            // 3 stores 2, and the label below adds 1 back to show 3.
            ViewModel.SelectedThumbnailSlotNo = ViewModel.ChSelectSelectedSlotNo;
            ViewModel.FooterThumbnail.TargetChannelSlotNo = ViewModel.ChSelectSelectedSlotNo - 1;
            ViewModel.FooterThumbnail.TargetChannel = ViewModel.ChSelectSelectedCh;
            // Only the channel label is rebuilt here. A null channel shows "---", and the scale
            // label is left as it was.
            if (ViewModel.FooterThumbnail.TargetChannel != null)
            {
                ViewModel.SelectedThumbnailChString = Omniace.Modules.Channel.MakeChNumberText((ViewModel.FooterThumbnail.TargetChannelSlotNo + 1).ToString(), ViewModel.FooterThumbnail.TargetChannel.ChNoForView);
            }
            else
            {
                ViewModel.SelectedThumbnailChString = "---";
            }
        }

        #endregion

        #region 記録容量計算
        /// <summary>
        /// 最大記録時間を算出
        /// </summary>
        private static ulong CalcMaxRecordTime(UctlSettingKirokuViewModel viewModel)
        {
            // SSDRemaining is scaled by 1,000,000 into the units used by the sample sizes. A
            // remaining value of 2 becomes 2,000,000, and any fractional remainder after scaling
            // is dropped by the cast.
            ulong remainingSize = (ulong)(viewModel.RA3100.RA3100Status.SSDRemaining * 1000000L);
            // When the Window record mode is among the presets, the usable space is capped at
            // 4187593120.
            if (ContainsPreset(RecordModeItemEnum.Window, viewModel) && remainingSize > 4187593120ul)
            {
                remainingSize = 4187593120ul;
            }
            if (viewModel.MemoryRecordEnabled && viewModel.SettingKirokuMemoryIsActive)
            {
                // Memory recording is reserved in full for every interval record: block count ×
                // numeric memory-size value × memory sample size × interval count. For example, 2
                // × 1000 × 4 × 10 reserves 80,000.
                remainingSize -= (ulong)viewModel.SettingKirokuMemoryBlockNum * (ulong)(int)viewModel.SettingKirokuMemorySize
                    * CalcSamplingDataSize(Target.Memoty, viewModel) * viewModel.SettingKirokuIntervalNum;
            }

            double ssdDataRate = 0d;
            if (viewModel.SettingKirokuSsdIsActive && viewModel.SettingKirokuSsdSamplingFreq != null)
            {
                // The SSD rate is the sample size per sampling period, where the period is GetNs
                // divided by 1e6. A sample size of 4 with GetNs of 1,000,000 gives a period of 1
                // and a rate of 4.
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
            // If no inactive target contributes a rate, the maximum time is set to the 8640000000
            // ceiling and is not divided by zero.
            if (ssdDataRate + printerDataRate == 0d)
            {
                maxTime = 8640000000ul;
            }
            else
            {
                // The free space is shared across all interval records. With 2,000,000 free, a
                // combined rate of 4 and 10 intervals, the result is 2,000,000 / (4 × 10) =
                // 50,000.
                maxTime = (ulong)(remainingSize / ((ssdDataRate + printerDataRate) * viewModel.SettingKirokuIntervalNum));
            }

            ulong limitTime = 8640000000ul;
            if (viewModel.SettingKirokuIntervalNum > 0u)
            {
                // The ceiling is divided among the intervals, so 10 intervals allow 864,000,000
                // each. An interval count of 0 keeps the full ceiling.
                limitTime = (ulong)(8640000000L / viewModel.SettingKirokuIntervalNum);
            }
            if (viewModel.IntervalRecordEnabled)
            {
                // With interval recording enabled, the cap is further reduced to 86340000. The
                // 864,000,000 above would become 86,340,000, and 50,000 stays below it.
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
            // The result is the smallest of three limits: 10,000, the number of records that fit
            // in the free space, and the ceiling divided by the record time.
            int maxRecordNum = 10000;
            ulong remainingSize = (ulong)(viewModel.RA3100.RA3100Status.SSDRemaining * 1000000L);
            ulong dataSize = CalcDataSize(viewModel);
            uint recordNum = uint.MaxValue;
            // A data size of zero means nothing consumes space, so the space limit stays at
            // uint.MaxValue. In that case the count falls to the fixed 10,000 cap or the time
            // limit.
            if (dataSize != 0ul)
            {
                recordNum = (uint)(remainingSize / dataSize);
            }
            uint limitedNum = Math.Min((uint)maxRecordNum, recordNum);
            if (viewModel.GetKirokuTime() != 0L)
            {
                // recordNum is reused for the time limit. When the record time is 0, it keeps the
                // space-based value, which is already part of limitedNum. Example: 5,000,000 free
                // with a data size of 1,000 gives 5,000. A record time of 2,000,000 gives
                // 8640000000 / 2,000,000 = 4,320, so 4,320 is returned.
                recordNum = (uint)(8640000000L / viewModel.GetKirokuTime());
            }
            return Math.Min(limitedNum, recordNum);
        }

        /// <summary>
        /// 1回の記録データサイズを算出
        /// </summary>
        private static ulong CalcDataSize(UctlSettingKirokuViewModel viewModel)
        {
            // The result is the size of one record, the sum of every active target. Unlike
            // CalcMaxRecordTime, it does not multiply by the interval count.
            ulong dataSize = 0ul;
            if (viewModel.MemoryRecordEnabled && viewModel.SettingKirokuMemoryIsActive)
            {
                dataSize += (ulong)viewModel.SettingKirokuMemoryBlockNum * (ulong)(int)viewModel.SettingKirokuMemorySize
                    * CalcSamplingDataSize(Target.Memoty, viewModel);
            }
            if (viewModel.SettingKirokuSsdIsActive && viewModel.SettingKirokuSsdSamplingFreq != null)
            {
                // The sample count is the record time times 1,000,000, divided by the sampling
                // period from GetNs, using integer division. A time of 10 with GetNs of 1,000,000
                // gives 10 samples.
                ulong ssdSampleCount = (ulong)(viewModel.GetKirokuTime() * 1000000L) / (ulong)viewModel.SettingKirokuSsdSamplingFreq.GetNs();
                dataSize += ssdSampleCount * CalcSamplingDataSize(Target.SSD, viewModel);
            }
            if (viewModel.PrinterRecordEnabled && viewModel.SettingKirokuPrinterIsActive && viewModel.SettingKirokuPrinterSamplingFreq != null)
            {
                // The printer adds its share the same way, but only when printer recording is
                // enabled and active and a sampling frequency is set.
                ulong printerSampleCount = (ulong)(viewModel.GetKirokuTime() * 1000000L) / (ulong)viewModel.SettingKirokuPrinterSamplingFreq.GetNs();
                dataSize += printerSampleCount * CalcSamplingDataSize(Target.Printer, viewModel);
            }
            return dataSize;
        }
        #endregion
    }
}
