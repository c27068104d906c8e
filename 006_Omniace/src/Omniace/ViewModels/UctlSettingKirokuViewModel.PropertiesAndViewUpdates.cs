/*
 * Holds the bindable state of the recording-settings control, including field colors, enabled
 * flags and error flags, and fills it from the device's recording parameters and record-start
 * error flags. Initialize connects this view model to the main view model, subscribes to the
 * device's parameter-update event and to property changes, and then runs the refresh sequence
 * once. The event handler runs a similar sequence each time the device reports new parameters.
 * UpdateView is the core pass: it reads times and modes first, then runs each value updater, and
 * ends with UpdateViewError, whose colorers read the enabled states and selections set earlier in
 * that pass. Most updaters that read RA3100RecordParameter return early when it is null, so the
 * previous values stay on screen.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Prism.Windows.Validation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// 本体計測設定コントロールのビューモデル
    /// この画面上でバインドできるプロパティを定義
    /// </summary>
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        #region プロパティ

        /// <summary>
        /// サンプリングカウント　Border　Color
        /// </summary>
        public SolidColorBrush SampleCountBorderColor
        {
            get { return _SampleCountBorderColor; }
            // Prism's SetProperty raises PropertyChanged only when the new value differs from the
            // stored one. Each raise also reaches OnSettingKirokuPropertyChangedAsync through the
            // handler that Initialize attaches to this object's own PropertyChanged.
            set { SetProperty(ref _SampleCountBorderColor, value); }
        }

        /// <summary>
        /// 連続記録間隔 期間エラー
        /// </summary>
        public bool IntervalTermError
        {
            get { return _IntervalTermError; }
            // Only a flag is exposed here, not a brush; the view decides how to show it.
            // UpdateViewErrorIntervalTerm copies it from the device's IntervalTerm start-error
            // bit.
            set { SetProperty(ref _IntervalTermError, value); }
        }

        /// <summary>
        /// 連続記録間隔 回数エラー
        /// </summary>
        public bool IntervalNumError
        {
            get { return _IntervalNumError; }
            // Copied from the device's RecordTime start-error bit by UpdateViewErrorIntervalNum.
            set { SetProperty(ref _IntervalNumError, value); }
        }
        /// <summary>
        /// プリンタ有効　Border　Color
        /// </summary>
        public SolidColorBrush PrinterActiveBorderColor
        {
            get { return _PrinterActiveBorderColor; }
            // In the non-error case UpdateViewErrorPrinterActive sets this to a HilightTextColor
            // brush whether or not printer recording is active. Only the text color follows the
            // active state.
            set { SetProperty(ref _PrinterActiveBorderColor, value); }
        }

        /// <summary>
        /// プリンタ有効　TextColor
        /// </summary>
        public SolidColorBrush PrinterActiveTextColor
        {
            get { return _PrinterActiveTextColor; }
            set { SetProperty(ref _PrinterActiveTextColor, value); }
        }

        /// <summary>
        /// プリンタサンプリング周波数　Border　Color
        /// </summary>
        public SolidColorBrush PrinterSamplingFreqBorderColor
        {
            get { return _PrinterSamplingFreqBorderColor; }
            set { SetProperty(ref _PrinterSamplingFreqBorderColor, value); }
        }

        /// <summary>
        /// プリンタサンプリング周波数　TextColor
        /// </summary>
        public SolidColorBrush PrinterSamplingFreqTextColor
        {
            get { return _PrinterSamplingFreqTextColor; }
            set { SetProperty(ref _PrinterSamplingFreqTextColor, value); }
        }

        /// <summary>
        /// プリンタサンプリング周波数 有効
        /// </summary>
        public bool PrinterSamplingFreqIsEnabled
        {
            get { return _PrinterSamplingFreqIsEnabled; }
            // UpdateViewSamplingFreqIsEnabled sets this, and the printer sampling-frequency
            // colorer then uses it to choose between the unchecked and disabled border.
            set { SetProperty(ref _PrinterSamplingFreqIsEnabled, value); }
        }

        /// <summary>
        /// SSD有効　Border　Color
        /// </summary>
        public SolidColorBrush SSDActiveBorderColor
        {
            get { return _SSDActiveBorderColor; }
            set { SetProperty(ref _SSDActiveBorderColor, value); }
        }

        /// <summary>
        /// SSD有効　TextColor
        /// </summary>
        public SolidColorBrush SSDActiveTextColor
        {
            get { return _SSDActiveTextColor; }
            set { SetProperty(ref _SSDActiveTextColor, value); }
        }

        /// <summary>
        /// SSDのサンプリング周波数　Border　Color
        /// </summary>
        public SolidColorBrush SSDSamplingFreqBorderColor
        {
            get { return _SSDSamplingFreqBorderColor; }
            set { SetProperty(ref _SSDSamplingFreqBorderColor, value); }
        }

        /// <summary>
        /// SSDのサンプリング周波数　TextColor
        /// </summary>
        public SolidColorBrush SSDSamplingFreqTextColor
        {
            get { return _SSDSamplingFreqTextColor; }
            set { SetProperty(ref _SSDSamplingFreqTextColor, value); }
        }

        /// <summary>
        /// SSDのサンプリング周波数 有効
        /// </summary>
        public bool SSDSamplingFreqIsEnabled
        {
            get { return _SSDSamplingFreqIsEnabled; }
            // Set together with the printer and memory flags in UpdateViewSamplingFreqIsEnabled.
            // At most one of the three is left true when a printer or SSD index hits its special
            // value.
            set { SetProperty(ref _SSDSamplingFreqIsEnabled, value); }
        }

        /// <summary>
        /// setKiroku_SSDDataType_Normal 有効
        /// </summary>
        public bool SSDDataTypeNormalIsEnabled
        {
            get { return _SSDDataTypeNormalIsEnabled; }
            // UpdateViewSamplingFreqIsEnabled sets this together with SSDDataTypePpIsEnabled from
            // the current SSD data type and the SSD sampling index.
            set { SetProperty(ref _SSDDataTypeNormalIsEnabled, value); }
        }

        /// <summary>
        /// setKiroku_SSDDataType_PP 有効
        /// </summary>
        public bool SSDDataTypePpIsEnabled
        {
            get { return _SSDDataTypePpIsEnabled; }
            set { SetProperty(ref _SSDDataTypePpIsEnabled, value); }
        }

        /// <summary>
        /// メモリ有効　Border　Color
        /// </summary>
        public SolidColorBrush MemoryActiveBorderColor
        {
            get { return _MemoryActiveBorderColor; }
            set { SetProperty(ref _MemoryActiveBorderColor, value); }
        }

        /// <summary>
        /// メモリ有効　TextColor
        /// </summary>
        public SolidColorBrush MemoryActiveTextColor
        {
            get { return _MemoryActiveTextColor; }
            set { SetProperty(ref _MemoryActiveTextColor, value); }
        }

        /// <summary>
        /// メモリのサンプリング周波数　Border　Color
        /// </summary>
        public SolidColorBrush MemorySamplingFreqBorderColor
        {
            get { return _MemorySamplingFreqBorderColor; }
            set { SetProperty(ref _MemorySamplingFreqBorderColor, value); }
        }

        /// <summary>
        /// メモリのサンプリング周波数　TextColor
        /// </summary>
        public SolidColorBrush MemorySamplingFreqTextColor
        {
            get { return _MemorySamplingFreqTextColor; }
            set { SetProperty(ref _MemorySamplingFreqTextColor, value); }
        }

        /// <summary>
        /// メモリのサンプリング周波数 有効
        /// </summary>
        public bool MemorySamplingFreqIsEnabled
        {
            get { return _MemorySamplingFreqIsEnabled; }
            // When false, UpdateViewErrorMemorySamplingFreq draws the memory sampling-frequency
            // border in the disabled color.
            set { SetProperty(ref _MemorySamplingFreqIsEnabled, value); }
        }

        /// <summary>
        /// メモリサイズ　Border　Color
        /// </summary>
        public SolidColorBrush MemorySizeBorderColor
        {
            get { return _MemorySizeBorderColor; }
            set { SetProperty(ref _MemorySizeBorderColor, value); }
        }

        /// <summary>
        /// メモリサイズ　Text　Color
        /// </summary>
        public SolidColorBrush MemorySizeTextColor
        {
            get { return _MemorySizeTextColor; }
            set { SetProperty(ref _MemorySizeTextColor, value); }
        }

        /// <summary>
        /// ブロック数 エラー
        /// </summary>
        public bool MemoryBlockNumError
        {
            get { return _MemoryBlockNumError; }
            // Copied from the device's MemRecordBlockNum start-error bit by
            // UpdateViewErrorMemBlockNum.
            set { SetProperty(ref _MemoryBlockNumError, value); }
        }

        /// <summary>
        /// トリガポイント基準値　Border　Color
        /// </summary>
        public SolidColorBrush MemoryCsvOutputBorderColor
        {
            get { return _MemoryCsvOutputBorderColor; }
            set { SetProperty(ref _MemoryCsvOutputBorderColor, value); }
        }

        /// <summary>
        /// トリガポイント基準値　Text　Color
        /// </summary>
        public SolidColorBrush MemoryCsvOutputTextColor
        {
            get { return _MemoryCsvOutputTextColor; }
            set { SetProperty(ref _MemoryCsvOutputTextColor, value); }
        }

        /// <summary>
        /// トリガポイント基準値　Background　Color
        /// </summary>
        public SolidColorBrush MemoryCsvOutputBackgroundColor
        {
            get { return _MemoryCsvOutputBackgroundColor; }
            set { SetProperty(ref _MemoryCsvOutputBackgroundColor, value); }
        }

        /// <summary>
        /// 画面入力状態を判断
        /// </summary>
        public bool IsHitTestVisible
        {
            get { return _IsHitTestVisible; }
            set { SetProperty(ref _IsHitTestVisible, value); }
        }

        /// <summary>
        /// 設定記録：記録時間: Enable
        /// </summary>
        public bool RecordTimeEnabled
        {
            get { return _RecordTimeEnabled; }
            set { SetProperty(ref _RecordTimeEnabled, value); }
        }

        /// <summary>
        /// 設定記録：最大モード: Enable
        /// </summary>
        public bool MaxModeEnabled
        {
            get { return _MaxModeEnabled; }
            set { SetProperty(ref _MaxModeEnabled, value); }
        }

        /// <summary>
        /// 設定記録：記録開始時刻: Enable
        /// </summary>
        public bool StartTimeEnabled
        {
            get { return _StartTimeEnabled; }
            set { SetProperty(ref _StartTimeEnabled, value); }
        }

        /// <summary>
        /// 設定記録：連続記録間隔: Enable
        /// </summary>
        public bool IntervalRecordEnabled
        {
            get { return _IntervalRecordEnabled; }
            set { SetProperty(ref _IntervalRecordEnabled, value); }
        }

        /// <summary>
        /// 設定記録:　プリンタの記録: Enable
        /// </summary>
        public bool PrinterRecordEnabled
        {
            get { return _PrinterRecordEnabled; }
            set { SetProperty(ref _PrinterRecordEnabled, value); }
        }

        /// <summary>
        /// Read by UpdateViewErrorMemoryActive. When this is false and there is no memory error,
        /// the memory-active border is set to Constant.DisableColor instead of a HilightTextColor
        /// brush.
        /// </summary>
        public bool MemoryRecordEnabled
        { 
            get{ return _MemoryRecordEnabled; }
            set { SetProperty(ref _MemoryRecordEnabled, value); }
        }

        /// <summary>
        /// 設定記録:　メモリの記録　テキストカラー
        /// </summary>
        public SolidColorBrush MemoryRecordTextColor
        {
            get { return _MemoryRecordTextColor; }
            set { SetProperty(ref _MemoryRecordTextColor, value); }
        }

        /// <summary>
        /// 設定記録:　CSV出力有効　テキストカラー
        /// </summary>
        public SolidColorBrush MemoryRecordCsvTextColor
        {
            get { return _MemoryRecordCsvTextColor; }
            set { SetProperty(ref _MemoryRecordCsvTextColor, value); }
        }

        /// <summary>
        /// 設定記録:　メモリのCSV出力　有効
        /// </summary>
        public bool SettingKirokuMemoryCsvOutputEnabled
        {
            get { return _SettingKirokuMemoryCsvOutputEnabled; }
            set { SetProperty(ref _SettingKirokuMemoryCsvOutputEnabled, value); }
        }

        /// <summary>
        /// 設定サムネイル:　有効
        /// </summary>
        public bool ThumbnailEnabled
        {
            get { return _ThumbnailEnabled; }
            set { SetProperty(ref _ThumbnailEnabled, value); }
        }

        /// <summary>
        /// 設定サムネイル:　テキストカラー
        /// </summary>
        public SolidColorBrush ThumbnailTextColor
        {
            get { return _ThumbnailTextColor; }
            set { SetProperty(ref _ThumbnailTextColor, value); }
        }

        /// <summary>
        /// 設定記録:　記録時間　テキストカラー
        /// </summary>
        public SolidColorBrush KirokuTextColor
        {
            get { return _KirokuTextColor; }
            set { SetProperty(ref _KirokuTextColor, value); }
        }

        /// <summary>
        /// 設定記録:　記録チャンネル　テキストカラー
        /// </summary>
        public SolidColorBrush ChannelListTextColor
        {
            get { return _ChannelListTextColor; }
            set { SetProperty(ref _ChannelListTextColor, value); }
        }

        /// <summary>
        /// 設定記録:　帳票　テキストカラー
        /// </summary>
        public SolidColorBrush SheetTextColor
        {
            get { return _SheetTextColor; }
            set { SetProperty(ref _SheetTextColor, value); }
        }

        /// <summary>
        /// 設定記録:　リアルタイム印刷　テキストカラー
        /// </summary>
        public SolidColorBrush PrintTextColor
        {
            get { return _PrintTextColor; }
            set { SetProperty(ref _PrintTextColor, value); }
        }

        /// <summary>
        /// 設定記録:　その他　テキストカラー
        /// </summary>
        public SolidColorBrush OtherTextColor
        {
            get { return _OtherTextColor; }
            set { SetProperty(ref _OtherTextColor, value); }
        }
        public List<ThumbnailScaleItem> ThumbnailScaleItems
        {
            // SetProperty compares list references, so only assigning a new list raises a change.
            // Adding or removing items in the existing list notifies nothing.
            get { return _ThumbnailScaleItems; }
            set { SetProperty(ref _ThumbnailScaleItems, value); }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 初期化
        /// ページの生成時にViewからではなくこのメソッドが呼び出される
        /// </summary>
        /// <remarks>
        /// 画面の初期化処理は、このメソッドにて行う
        /// </remarks>
        public async Task Initialize(MainPageViewModel viewModel)
        {
            // This must be assigned first, because the delegate assignments, the event
            // subscription and every later updater reach the device and the lists through
            // ViewModel.
            ViewModel = viewModel;
            // The main view model saves and loads GUISettingKirokuFile.ini through these delegates
            // (as StatisticalCalculation hands it SaveFile/LoadFile).
            ViewModel.SaveGUISettingKiroku = SaveGUISettingKirokuData;
            ViewModel.LoadGUISettingKiroku = GetGUISettingFromFile;

            // Handlers are added, not replaced, so every further call to Initialize adds another
            // subscription and another refresh per device update.
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ParameterUpdateEvent +=
                RA3100RecordParameter_ParameterUpdateEvent;
            // .PropertyChangedHandlers's handlers: the main view model's pivot/visibility/thumbnail changes, and this view model's own
            // sheet-number/memory-size/sampling-count changes (sent by .DeviceSenders's S04/S02/S01 senders).
            ViewModel.PropertyChanged += OnSettingKirokuPropertyChangedAsync;
            PropertyChanged += (sender, e) => OnSettingKirokuPropertyChangedAsync(e);

            // UpdateView already covers most of the following updaters. The later calls run them
            // again, and UpdateViewName and UpdateViewMemoryCsvOutput are refreshed only here and
            // in the event handler, because UpdateView does not call them.
            await UpdateView();
            UpdateViewName();
            UpdateViewAutoNumbering();
            await UpdateViewKirokuTime();
            // At first load the interval fields are filled from a fixed 1 second, not from the
            // device. Later refreshes use IntervaTerm.
            UpdateViewIntervalTerm(1);
            // Because the fixed 1-second interval above runs after UpdateView, it replaces the
            // device interval that UpdateView wrote.
            UpdateViewIntervalNum();
            UpdateViewSamplingFreqIsEnabled();
            UpdateViewPrinterSamplingFreq();
            UpdateViewPrinterPrintActive();
            UpdateViewPrinterSheetNo();
            UpdateViewSSDSamplingFreq();
            UpdateViewMemoryBlockNum();
            UpdateViewMemorySize();
            UpdateViewPreTrigger();
            UpdateViewMemoryCsvOutput();
            UpdateViewTriggerPointCriteriaValue();
        }

        /// <summary>
        /// RA3100RecordParameterのイベント処理
        /// </summary>
        private async void RA3100RecordParameter_ParameterUpdateEvent(object sender, EventArgs e)
        {
            // Runs on every parameter update from the device. Unlike Initialize, this also
            // refreshes the enabled states (record time, max mode, start time and SSD data type come
            // through UpdateView) and error highlights. The interval comes from the device's IntervaTerm. As an async
            // void handler, any exception thrown after an await is not returned to the event
            // raiser.
            await UpdateView();
            UpdateViewName();
            UpdateViewAutoNumbering();
            // UpdateEnable is called here but not in Initialize, so on first load the enabled
            // states come only from what UpdateView sets.
            UpdateEnable();
            await UpdateViewKirokuTime();
            UpdateViewIntervalTerm(RA3100.RA3100RecordParameter.IntervaTerm);
            UpdateViewIntervalNum();
            UpdateViewSamplingFreqIsEnabled();
            UpdateViewPrinterSamplingFreq();
            UpdateViewPrinterPrintActive();
            UpdateViewPrinterSheetNo();
            UpdateViewSSDSamplingFreq();
            UpdateViewMemoryBlockNum();
            UpdateViewMemorySize();
            UpdateViewMemoryCsvOutput();
            UpdateViewTriggerPointCriteriaValue();
            // This runs last so that the colorers see the sampling selections and IsEnabled flags
            // that the updaters above have just written.
            UpdateViewError();
        }

        public async Task UpdateView()
        {
            // The flag is set to true on entry, before any property is refreshed, and nothing in
            // this pass resets it.
            updateView = true;

            // Activity, max mode, SSD data type, start time, enabled states and thumbnail
            // come from the device parameters in UpdateViewTime.
            await UpdateViewTime();
            UpdateViewKirokuSamplingCount();

            UpdateViewAutoNumbering();
            await UpdateViewKirokuTime();
            UpdateViewIntervalTerm(RA3100.RA3100RecordParameter.IntervaTerm);
            UpdateViewIntervalNum();
            UpdateViewSamplingFreqIsEnabled();
            // The printer and SSD sampling selections must be written before UpdateViewError,
            // whose sampling-frequency colorers read their Value.
            UpdateViewPrinterSamplingFreq();
            UpdateViewPrinterPrintActive();
            UpdateViewPrinterSheetNo();
            UpdateViewSSDSamplingFreq();
            UpdateViewMemoryBlockNum();
            UpdateViewMemorySize();
            UpdateViewPreTrigger();
            UpdateViewTriggerPointCriteriaValue();
            // Error coloring comes last, so that each colorer reads the IsEnabled and active
            // values set above.
            UpdateViewError();

            return;
        }

        public void UpdateViewName()
        {
            // Both this and UpdateViewAutoNumbering read RA3100.RecordDataInfo, not the record
            // parameters, so they have no null guard for RA3100RecordParameter.
            SettingKirokuName = RA3100.RecordDataInfo.BaseName;
        }

        public void UpdateViewAutoNumbering()
        {
            SettingKirokuAutoNumbering = RA3100.RecordDataInfo.IsAutoNumbering;
            SettingKirokuAutoNumberingNo = RA3100.RecordDataInfo.AutoNumberingNo;
        }

        private bool updateView;

        private void UpdateViewKirokuSamplingCount()
        {
            // When parameters are not available yet, the bound count keeps its previous value
            // instead of being cleared.
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            SettingKirokuSamplingCount = RA3100.RA3100RecordParameter.RecordSampleCount;
        }

        public void UpdateViewIntervalTerm(int time)
        {
            // This splits a number of seconds into days, hours, minutes and seconds by integer
            // division and subtraction. For example, 90061 gives day 1 with 3661 left, then hour 1
            // with 61 left, then minute 1, and second 1. Division truncates toward zero, so a
            // negative input such as -1 gives 0 days, 0 hours and 0 minutes with second -1.
            SettingKirokuIntervalTimeDay = time / 86400;
            time = time - SettingKirokuIntervalTimeDay * 86400;
            SettingKirokuIntervalTimeHour = time / 3600;
            time = time - SettingKirokuIntervalTimeHour * 3600;
            SettingKirokuIntervalTimeMinute = time / 60;
            time = time - SettingKirokuIntervalTimeMinute * 60;
            SettingKirokuIntervalTimeSecond = time;
        }

        public void UpdateViewIntervalNum()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            // The device's RecordTimes is cast to uint for the bound interval-count field.
            SettingKirokuIntervalNum = (uint)RA3100.RA3100RecordParameter.RecordTimes;
        }

        public void UpdateViewSamplingFreqIsEnabled()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            // Both indices are computed before the checks. If the printer index is 13 and the SSD
            // index is 22 at the same time, the printer branch is taken, and only the printer
            // field stays enabled.
            int printerIndex = GetSamplingIndex(Target.Printer, RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime);
            int ssdIndex = GetSamplingIndex(Target.SSD, RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime);

            if (printerIndex == 13)
            {
                PrinterSamplingFreqIsEnabled = true;
                SSDSamplingFreqIsEnabled = false;
                MemorySamplingFreqIsEnabled = false;
            }
            else if (ssdIndex == 22)
            {
                PrinterSamplingFreqIsEnabled = false;
                SSDSamplingFreqIsEnabled = true;
                MemorySamplingFreqIsEnabled = false;
            }
            else
            {
                // When neither special index applies, all three sampling-frequency fields are
                // enabled.
                PrinterSamplingFreqIsEnabled = true;
                SSDSamplingFreqIsEnabled = true;
                MemorySamplingFreqIsEnabled = true;
            }

            // SettingKirokuSsdDataType is read from this view model, and UpdateView refreshes it
            // earlier. When its integer value is 0, the Normal choice is disabled, and PP is
            // disabled too only when the SSD index is 21. Any other data type enables Normal and
            // disables PP.
            if ((int)SettingKirokuSsdDataType == 0)
            {
                SSDDataTypeNormalIsEnabled = false;

                if (ssdIndex == 21)
                {
                    SSDDataTypePpIsEnabled = false;
                }
                else
                {
                    SSDDataTypePpIsEnabled = true;
                }
            }
            else
            {
                SSDDataTypeNormalIsEnabled = true;
                SSDDataTypePpIsEnabled = false;
            }
        }

        public void UpdateViewPrinterSamplingFreq()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            // The index is used directly as a position in PrinterSamplingFreqList, FeedSpeed and
            // DivSecList, so it must lie within each list's range.
            int printerIndex = GetSamplingIndex(Target.Printer, RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime);
            SettingKirokuPrinterSamplingFreq = ViewModel.PrinterSamplingFreqList[printerIndex];
            // With AnySpeedActive, the button text comes from the feed-speed list, or from the
            // SamplingTime itself when the selection is USER. Without it, the text comes from
            // DivSecList.
            if (RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
            {
                if (SettingKirokuPrinterSamplingFreq.Value == SamplingTime.SamplingTimeSelect.USER)
                {
                    SettingKirokuPrinterSamplingFreqText
                        = RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetFeedSpeedStringForBtn();
                }
                else
                {
                    SettingKirokuPrinterSamplingFreqText = ViewModel.FeedSpeed[printerIndex];
                }
            }
            else
            {
                // Every index reads the same position in DivSecList except 13, which reads entry
                // 26.
                SettingKirokuPrinterSamplingFreqText = ViewModel.DivSecList[printerIndex == 13 ? 26 : printerIndex];
            }
        }

        public void UpdateViewPrinterPrintActive()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            SettingKirokuPrinterRealTime = RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive;
        }

        public void UpdateViewPrinterSheetNo()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            // The device sheet number is one-based and the enum is zero-based: SheetNumber 1
            // becomes SheetEnum value 0. A SheetNumber of 0 would cast to -1, which the cast
            // permits even if the enum names no such value.
            SettingKirokuPrinterSheetNo = (SheetEnum)(RA3100.RA3100RecordParameter.PrinterRecordParameter.SheetNumber - 1);
        }

        public void UpdateViewSSDSamplingFreq()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            int ssdIndex = GetSamplingIndex(Target.SSD, RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime);
            SettingKirokuSsdSamplingFreq = ViewModel.SsdSamplingFreqList[ssdIndex];
            // As with the printer, every SSD index reads the same position in DivSecList except
            // 22, which reads entry 26.
            SettingKirokuSsdSamplingFreqText = ViewModel.DivSecList[ssdIndex == 22 ? 26 : ssdIndex];
        }

        public void UpdateViewMemoryBlockNum()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            // The memory block count, sample size and pre-trigger position below all come from
            // MemRecordParameter.
            SettingKirokuMemoryBlockNum = RA3100.RA3100RecordParameter.MemRecordParameter.BlockNum;
        }

        public void UpdateViewMemorySize()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            SettingKirokuMemorySize = RA3100.RA3100RecordParameter.MemRecordParameter.BlockSampleSize;
        }

        public void UpdateViewPreTrigger()
        {
            if (RA3100.RA3100RecordParameter == null)
            {
                return;
            }
            // PreTriggerPosition is cast to int for the bound field.
            SettingKirokuPreTrigger = (int)RA3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition;
        }

        private void UpdateViewMemoryCsvOutput()
        {
            // This and UpdateViewTriggerPointCriteriaValue read MemRecordParameter without the
            // null check that the updaters above use.
            SettingKirokuMemoryIsCsvOutput = RA3100.RA3100RecordParameter.MemRecordParameter.CsvOutput;
        }

        private void UpdateViewTriggerPointCriteriaValue()
        {
            // The bound trigger-point criteria value is taken from the memory parameter's
            // CsvOutputRange.
            SettingKirokuTriggerPointCriteriaValue = RA3100.RA3100RecordParameter.MemRecordParameter.CsvOutputRange;
        }

        /// <summary>
        /// Each helper reflects one bit of RA3100Status.RecordStartErrorStatsu. Some set a bool for
        /// the view to style, and others set border and text brushes directly. The order matters
        /// only in that all of them read state written earlier in UpdateView.
        /// </summary>
        public void UpdateViewError()
        {
            UpdateViewErrorRecordTerm();
            UpdateViewErrorRecordStartTimer();
            UpdateViewErrorIntervalTerm();
            UpdateViewErrorIntervalNum();
            UpdateViewErrorPrinterActive();
            UpdateViewErrorPrinterSamplingFreq();
            UpdateViewErrorSSDActive();
            UpdateViewErrorSSDSamplingFreq();
            UpdateViewErrorMemoryActive();
            UpdateViewErrorMemorySamplingFreq();
            UpdateViewErrorMemSize();
            UpdateViewErrorMemBlockNum();
            UpdateViewErrorMemoryCsvOutput();
            UpdateViewErrorSystemError();
            UpdateViewErrorRecordMode();
        }

        public void UpdateViewErrorRecordMode()
        {
            if (RA3100.RA3100Status.RecordStartErrorStatsu.RecordMode)
            {
                // In the error case both border and text use the shared Constant.ErrorColor brush.
                // In the normal case a new text brush is built on each call, so SetProperty sees a
                // new reference and raises PropertyChanged every time.
                RecordModeBorderColor = Constant.ErrorColor;
                RecordModeTextColor = Constant.ErrorColor;
            }
            else
            {
                RecordModeBorderColor = Constant.UnForcusBorderColorBrush;
                RecordModeTextColor = new SolidColorBrush(Constant.HilightTextColor);
            }
        }

        public void UpdateViewErrorRecordTerm()
        {
            // Only a flag is set here; the record-term field's colors are left to the view.
            RecordTermError = RA3100.RA3100Status.RecordStartErrorStatsu.RecordTerm;
        }

        public void UpdateViewErrorRecordSampleCount()
        {
            // This follows the same pattern as the other colorers, but the non-error text uses
            // CommonTextColor rather than HilightTextColor.
            if (RA3100.RA3100Status.RecordStartErrorStatsu.RecordSampleCount)
            {
                SampleCountBorderColor = Constant.ErrorColor;
                SampleCountTextColor = Constant.ErrorColor;
            }
            else
            {
                SampleCountBorderColor = Constant.UnForcusBorderColorBrush;
                SampleCountTextColor = new SolidColorBrush(Constant.CommonTextColor);
            }
        }

        public void UpdateViewErrorRecordStartTimer()
        {
            // When the start time is disabled, the colors are not touched and keep whatever values
            // they had before.
            if (StartTimeEnabled)
            {
                if (RA3100.RA3100Status.RecordStartErrorStatsu.RecordStartTimer)
                {
                    StartTimeBorderColor = Constant.ErrorColor;
                    StartTimeTextColor = Constant.ErrorColor;
                }
                else
                {
                    StartTimeBorderColor = Constant.UnForcusBorderColorBrush;
                    StartTimeTextColor = new SolidColorBrush(Constant.HilightTextColor);
                }
            }

        }

        public void UpdateViewErrorIntervalTerm()
        {
            IntervalTermError = RA3100.RA3100Status.RecordStartErrorStatsu.IntervalTerm;
        }

        public void UpdateViewErrorIntervalNum()
        {
            IntervalNumError = RA3100.RA3100Status.RecordStartErrorStatsu.RecordTime;
        }

        public void UpdateViewErrorPrinterActive()
        {
            if (RA3100.RA3100Status.RecordStartErrorStatsu.PrinterRecordActive)
            {
                PrinterActiveBorderColor = Constant.ErrorColor;
                PrinterActiveTextColor = Constant.ErrorColor;
            }
            else
            {
                PrinterActiveBorderColor = new SolidColorBrush(Constant.HilightTextColor);
                // Without an error, the text color shows the toggle state: the checked text color
                // when printer recording is active, and HilightTextColor otherwise.
                if (SettingKirokuPrinterIsActive)
                {
                    PrinterActiveTextColor = new SolidColorBrush(Constant.ToggleButtomCheckedTextColor);
                }
                else
                {
                    PrinterActiveTextColor = new SolidColorBrush(Constant.HilightTextColor);
                }
            }
        }

        public void UpdateViewErrorPrinterSamplingFreq()
        {
            // An error is shown when the device flags the printer sampling time, or when the
            // remote module is reported uninserted and the selected sampling value's integer is 63
            // or more. SettingKirokuPrinterSamplingFreq must already be set, which
            // UpdateViewPrinterSamplingFreq does earlier in the pass.
            if (RA3100.RA3100Status.RecordStartErrorStatsu.PrinterRecordSamplingTime
                || ((RA3100.RA3100Status.RecordStartErrorStatsu.RemortModuleUninserted)
                    && ((int)SettingKirokuPrinterSamplingFreq.Value >= 63)))
            {
                PrinterSamplingFreqBorderColor = Constant.ErrorColor;
                PrinterSamplingFreqTextColor = Constant.ErrorColor;
            }
            else
            {
                // The non-error border depends on the enabled flag from
                // UpdateViewSamplingFreqIsEnabled, while the text color is the same either way.
                if (PrinterSamplingFreqIsEnabled)
                {
                    PrinterSamplingFreqBorderColor = new SolidColorBrush(Constant.UnCheckedColor);
                }
                else
                {
                    PrinterSamplingFreqBorderColor = new SolidColorBrush(Constant.DisabledColor);
                }
                PrinterSamplingFreqTextColor = new SolidColorBrush(Constant.UnCheckedForegroundColor);
            }
        }

        public void UpdateViewErrorSSDActive()
        {
            if (RA3100.RA3100Status.RecordStartErrorStatsu.SSDRecordActive)
            {
                SSDActiveBorderColor = Constant.ErrorColor;
                SSDActiveTextColor = Constant.ErrorColor;
            }
            else
            {
                SSDActiveBorderColor = new SolidColorBrush(Constant.HilightTextColor);
                // Same toggle rule as the printer: the checked text color when SSD recording is
                // active, and HilightTextColor otherwise.
                if (SettingKirokuSsdIsActive)
                {
                    SSDActiveTextColor = new SolidColorBrush(Constant.ToggleButtomCheckedTextColor);
                }
                else
                {
                    SSDActiveTextColor = new SolidColorBrush(Constant.HilightTextColor);
                }
            }
        }

        public void UpdateViewErrorSSDSamplingFreq()
        {
            // Same two conditions as the printer check: the SSD sampling-time flag, or an
            // uninserted remote module with an SSD sampling value of 63 or more.
            if (RA3100.RA3100Status.RecordStartErrorStatsu.SSDRecordSamplingTime
                || ((RA3100.RA3100Status.RecordStartErrorStatsu.RemortModuleUninserted)
                    && ((int)SettingKirokuSsdSamplingFreq.Value >= 63)))
            {
                SSDSamplingFreqBorderColor = Constant.ErrorColor;
                SSDSamplingFreqTextColor = Constant.ErrorColor;
            }
            else
            {
                if (SSDSamplingFreqIsEnabled)
                {
                    SSDSamplingFreqBorderColor = new SolidColorBrush(Constant.UnCheckedColor);
                }
                else
                {
                    SSDSamplingFreqBorderColor = new SolidColorBrush(Constant.DisabledColor);
                }
                SSDSamplingFreqTextColor = new SolidColorBrush(Constant.UnCheckedForegroundColor);
            }
        }

        public void UpdateViewErrorMemoryActive()
        {
            if (RA3100.RA3100Status.RecordStartErrorStatsu.MemRecordActive)
            {
                MemoryActiveBorderColor = Constant.ErrorColor;
                MemoryActiveTextColor = Constant.ErrorColor;
            }
            else
            {
                // Unlike the printer and SSD checks, the non-error memory border also depends on
                // MemoryRecordEnabled. It uses the shared Constant.DisableColor brush when
                // recording to memory is disabled.
                if (MemoryRecordEnabled)
                {
                    MemoryActiveBorderColor = new SolidColorBrush(Constant.HilightTextColor);
                }
                else
                {
                    MemoryActiveBorderColor = Constant.DisableColor;
                }
                if (SettingKirokuMemoryIsActive)
                {
                    MemoryActiveTextColor = new SolidColorBrush(Constant.ToggleButtomCheckedTextColor);
                }
                else
                {
                    MemoryActiveTextColor = new SolidColorBrush(Constant.HilightTextColor);
                }
            }
        }

        public void UpdateViewErrorMemorySamplingFreq()
        {
            // Only the device's MemRecordSamplingTime flag is checked here. There is no
            // remote-module condition as in the printer and SSD checks.
            if (RA3100.RA3100Status.RecordStartErrorStatsu.MemRecordSamplingTime)
            {
                MemorySamplingFreqBorderColor = Constant.ErrorColor;
                MemorySamplingFreqTextColor = Constant.ErrorColor;
            }
            else
            {
                if (MemorySamplingFreqIsEnabled)
                {
                    MemorySamplingFreqBorderColor = new SolidColorBrush(Constant.UnCheckedColor);
                }
                else
                {
                    MemorySamplingFreqBorderColor = new SolidColorBrush(Constant.DisabledColor);
                }
                MemorySamplingFreqTextColor = new SolidColorBrush(Constant.UnCheckedForegroundColor);
            }
        }

        public void UpdateViewErrorMemSize()
        {
            // When memory recording is inactive, the size colors keep their previous values and
            // are not reset.
            if (SettingKirokuMemoryIsActive)
            {
                if (RA3100.RA3100Status.RecordStartErrorStatsu.MemRecordSampleSize)
                {
                    MemorySizeBorderColor = Constant.ErrorColor;
                    MemorySizeTextColor = Constant.ErrorColor;
                }
                else
                {
                    MemorySizeBorderColor = Constant.UnForcusBorderColorBrush;
                    MemorySizeTextColor = new SolidColorBrush(Constant.CommonTextColor);
                }
            }
        }

        public void UpdateViewErrorMemBlockNum()
        {
            // Only a flag is set here, copied from the device's MemRecordBlockNum start-error bit.
            MemoryBlockNumError = RA3100.RA3100Status.RecordStartErrorStatsu.MemRecordBlockNum;
        }

        #endregion
    }
}
