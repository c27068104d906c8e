/*
 * Holds the bindable state behind the settings screens and the tab area. It covers the preset tab
 * selection and colours, the custom preset flags, the visibility of each settings panel, the
 * selected tab of each Pivot, the recording thumbnail channel label, the print comments, the
 * number format, the settings menu button flags, the sampling display mode and the chart pause
 * state. Most properties are plain SetProperty wrappers that raise PropertyChanged when the value
 * really changes. The CH list pivot index, the sampling display mode and the pause state keep a
 * separate monitor value and a separate Saisei value. GUIDisplayState picks between them: Replay
 * uses the Saisei value and every other state uses the monitor value. Setting PauseChecked fans
 * out into the div/sec and cursor refresh methods of this same class, so one assignment updates
 * many buttons.
 */
using Omniace.Models;
using Omniace.Modules;
using Prism.Events;
using Prism.Windows.Mvvm;
using System;
using System.Globalization;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        public CoreDispatcher Dispatcher { get; set; }

        #region [ダイアログ表示非表示通知]
        /// <summary>
        /// The monitor and Saisei events are declared as separate pairs, so a handler attached to
        /// one pair is not raised through the other; raising them is left to the rest of the class.
        /// </summary>
        public event EventHandler SettingChListAllChoiceButtonClickEvent_Monitor;
        public event EventHandler SettingChListAllReleaseButtonClickEvent_Monitor;
        public event EventHandler SettingChListAllChoiceButtonClickEvent_Saisei;
        public event EventHandler SettingChListAllReleaseButtonClickEvent_Saisei;

        /// <summary>
        /// Each property gets its own new EventAggregator instance, so a publisher and its
        /// subscribers must use the same property; events published on AddDialogControlRequest
        /// never reach subscribers of RemoveDialogControlRequest or of any other aggregator.
        /// </summary>
        public EventAggregator AddDialogControlRequest { get; } = new EventAggregator();
        public EventAggregator RemoveDialogControlRequest { get; } = new EventAggregator();
        public EventAggregator AddExpandControlRequest { get; } = new EventAggregator();
        public EventAggregator RemoveExpandControlRequest { get; } = new EventAggregator();
        #endregion

        #region [Tab部分]
        public MainControl MainControl { get; private set; }

        //プリセットタブ
        public int PrisetIndex
        {
            // Reads only the backing field; nothing here checks the index against the ten preset
            // colour properties below.
            get => _PrisetIndex;
            set
            {
                // PrisetSelectChenged runs before the field is written, so while it runs
                // PrisetIndex still returns the old index. It also runs when the same index is
                // assigned again, because the equality check inside SetProperty only comes
                // afterwards.
                this.PrisetSelectChenged(value);
                this.SetProperty(ref _PrisetIndex, value);
            }
        }
        /// <summary>
        /// Ten independent brushes, one per preset tab, each raising its own change notification;
        /// nothing here keeps them consistent with PrisetIndex.
        /// </summary>
        public SolidColorBrush Priset1Color
        {
            get => _Priset1Color;
            set => this.SetProperty(ref _Priset1Color, value);
        }
        public SolidColorBrush Priset2Color
        {
            get => _Priset2Color;
            set => this.SetProperty(ref _Priset2Color, value);
        }
        public SolidColorBrush Priset3Color
        {
            get => _Priset3Color;
            set => this.SetProperty(ref _Priset3Color, value);
        }
        public SolidColorBrush Priset4Color
        {
            get => _Priset4Color;
            set => this.SetProperty(ref _Priset4Color, value);
        }
        public SolidColorBrush Priset5Color
        {
            get => _Priset5Color;
            set => this.SetProperty(ref _Priset5Color, value);
        }
        public SolidColorBrush Priset6Color
        {
            get => _Priset6Color;
            set => this.SetProperty(ref _Priset6Color, value);
        }
        public SolidColorBrush Priset7Color
        {
            get => _Priset7Color;
            set => this.SetProperty(ref _Priset7Color, value);
        }
        public SolidColorBrush Priset8Color
        {
            get => _Priset8Color;
            set => this.SetProperty(ref _Priset8Color, value);
        }
        public SolidColorBrush Priset9Color
        {
            get => _Priset9Color;
            set => this.SetProperty(ref _Priset9Color, value);
        }
        public SolidColorBrush Priset10Color
        {
            get => _Priset10Color;
            set => this.SetProperty(ref _Priset10Color, value);
        }
        /// <summary>
        /// Image shown for the custom preset, replaced as a whole object and announced through
        /// SetProperty.
        /// </summary>
        public BitmapImage CustomPrisetImage
        {
            get => _CustomPrisetImage;
            set => this.SetProperty(ref _CustomPrisetImage, value);
        }

        /// <summary>
        /// Searches the CustomPattern table row by row for the first row whose six enable flags all
        /// equal the six arguments, and hands back that row number as a CustomPatternEnum through
        /// the ref parameter. Because it returns at the first match, a later row with the same
        /// flags can never be chosen.
        /// </summary>
        public void CheckCustomPresetPattern(ref CustomPatternEnum inCustomPattern, bool inStartTrigEnable, bool inStopTrigEnable, bool inRepeatRecordEnable, bool inIntervalEnable, bool inStartTimeEnable, bool inWindowEnable)
        {
            // The sentinel is written before the search, so a caller receives
            // NumberOfCustomPattern when no row matches and can tell that apart from a real
            // pattern.
            inCustomPattern = CustomPatternEnum.NumberOfCustomPattern;

            // The flags are read back through CustomPatternParam values, so the order of this
            // array must agree with that enum's numbering. If the two disagree, each flag would be
            // compared against the wrong column.
            bool[] parameter = {inStartTrigEnable, inStopTrigEnable, inRepeatRecordEnable, inIntervalEnable, inStartTimeEnable, inWindowEnable };
            // The loop reads rows 0 to NumberOfCustomPattern minus 1, so CustomPattern must have
            // at least that many rows and a column for every CustomPatternParam index used below.
            for(int iPatternCnt = 0; iPatternCnt < (int)CustomPatternEnum.NumberOfCustomPattern; iPatternCnt++)
            {
                if ((parameter[(int)CustomPatternParam.StartTrigerEnable] == CustomPattern[iPatternCnt, (int)CustomPatternParam.StartTrigerEnable])
                    && (parameter[(int)CustomPatternParam.StopTrigerEnable] == CustomPattern[iPatternCnt, (int)CustomPatternParam.StopTrigerEnable])
                    && (parameter[(int)CustomPatternParam.RepeatRecordEnable] == CustomPattern[iPatternCnt, (int)CustomPatternParam.RepeatRecordEnable])
                    && (parameter[(int)CustomPatternParam.IntervalTimeEnable] == CustomPattern[iPatternCnt, (int)CustomPatternParam.IntervalTimeEnable])
                    && (parameter[(int)CustomPatternParam.StartTimeEnable] == CustomPattern[iPatternCnt, (int)CustomPatternParam.StartTimeEnable])
                    && (parameter[(int)CustomPatternParam.WindowRecordEnable] == CustomPattern[iPatternCnt, (int)CustomPatternParam.WindowRecordEnable])
                    )
                {
                    // Example: if the arguments are true, false, false, false, false, false and
                    // row 2 is the first row with exactly those flags, inCustomPattern becomes
                    // (CustomPatternEnum)2 and no further rows are examined.
                    inCustomPattern = (CustomPatternEnum)iPatternCnt;
                    return;
                }
            }
        }

        /// <summary>
        /// Six enable flags for the custom preset, in the same order as the arguments of
        /// CheckCustomPresetPattern; assigning them does not run that method.
        /// </summary>
        public bool CustomPrisetStartTriggerEnable
        {
            get => _CustomPrisetStartTriggerEnable;
            set => this.SetProperty(ref _CustomPrisetStartTriggerEnable, value);
        }
        public bool CustomPrisetStopTriggerEnable
        {
            get => _CustomPrisetStopTriggerEnable;
            set =>this.SetProperty(ref _CustomPrisetStopTriggerEnable, value);
        }
        public bool CustomPrisetRepeatRecordEnable 
        {
            get => _CustomPrisetRepeatRecordEnable;
            set => this.SetProperty(ref _CustomPrisetRepeatRecordEnable, value);
        }
        public bool CustomPrisetIntervalTimeEnable 
        {
            get => _CustomPrisetIntervalTimeEnable;
            set => this.SetProperty(ref _CustomPrisetIntervalTimeEnable, value);
        }
        public bool CustomPrisetStartTimeEnable 
        {
            get => _CustomPrisetStartTimeEnable;
            set => this.SetProperty(ref _CustomPrisetStartTimeEnable, value);
        }
        public bool CustomPrisetWindowRecordEnable 
        {
            get => _CustomPrisetWindowRecordEnable;
            set => this.SetProperty(ref _CustomPrisetWindowRecordEnable, value);
        }
        /// <summary>
        /// Visibility of each custom preset item, stored apart from the enable flags above; nothing
        /// here ties a flag to its Visibility.
        /// </summary>
        public Visibility CustomPrisetStartTriggerVisibility 
        {
            get => _CustomPrisetStartTriggerVisibility;
            set => this.SetProperty(ref _CustomPrisetStartTriggerVisibility, value);
        }
        public Visibility CustomPrisetStopTriggerVisibility 
        {
            get => _CustomPrisetStopTriggerVisibility;
            set => this.SetProperty(ref _CustomPrisetStopTriggerVisibility, value);
        }
        public Visibility CustomPrisetRepeatRecordVisibility 
        {
            get => _CustomPrisetRepeatRecordVisibility;
            set => this.SetProperty(ref _CustomPrisetRepeatRecordVisibility, value);
        }
        public Visibility CustomPrisetIntervalTimeVisibility 
        {
            get => _CustomPrisetIntervalTimeVisibility;
            set => this.SetProperty(ref _CustomPrisetIntervalTimeVisibility, value);
        }
        public Visibility CustomPrisetStartTimeVisibility 
        {
            get => _CustomPrisetStartTimeVisibility;
            set => this.SetProperty(ref _CustomPrisetStartTimeVisibility, value);
        }
        public Visibility CustomPrisetWindowRecordVisibility 
        {
            get => _CustomPrisetWindowRecordVisibility;
            set => this.SetProperty(ref _CustomPrisetWindowRecordVisibility, value);
        }

        //設定
        public string SettingTitle
        {
            get => _SettingTitle;
            set => this.SetProperty(ref _SettingTitle, value);
        }
        /// <summary>
        /// Each settings panel has its own Visibility; nothing in these setters hides one panel
        /// when another is shown, so callers must switch the others off themselves.
        /// </summary>
        public Visibility VisibilitySettingPriset
        {
            get => _VisibilitySettingPriset;
            set => this.SetProperty(ref _VisibilitySettingPriset, value);
        }
        //リストのメイン
        public Visibility VisibilitySetting
        {
            get => _VisibilitySetting;
            set => this.SetProperty(ref _VisibilitySetting, value);
        }
        //リスト
        public Visibility VisibilitySettingList
        {
            get => _VisibilitySettingList;
            set => this.SetProperty(ref _VisibilitySettingList, value);
        }
        //記録
        public Visibility VisibilitySettingKiroku
        {
            get => _VisibilitySettingKiroku;
            set => this.SetProperty(ref _VisibilitySettingKiroku, value);
        }
        //CH
        public Visibility VisibilitySettingChList
        {
            get => _VisibilitySettingChList;
            set => this.SetProperty(ref _VisibilitySettingChList, value);
        }
        //帳票
        public Visibility VisibilitySettingSheet
        {
            get => _VisibilitySettingSheet;
            set => this.SetProperty(ref _VisibilitySettingSheet, value);
        }
        //印刷
        public Visibility VisibilitySettingPrint
        {
            get => _VisibilitySettingPrint;
            set => this.SetProperty(ref _VisibilitySettingPrint, value);
        }
        //装置設定
        public Visibility VisibilitySettingDevice
        {
            get => _VisibilitySettingDevice;
            set => this.SetProperty(ref _VisibilitySettingDevice, value);
        }

        //記録
        public int KirokuPivotSelectedIndex
        {
            // Selected Kiroku Pivot tab, stored in _KirokuPivotSeletedIndex.
            get => _KirokuPivotSeletedIndex;
            set => this.SetProperty(ref _KirokuPivotSeletedIndex, value);
        }

        //装置設定 Pivotのタブ選択状態
        public int SettingDevicePivotSelectedIndex
        {
            get => _SettingDevicePivotSelectedIndex;
            set => this.SetProperty(ref _SettingDevicePivotSelectedIndex, value);
        }
        //更新表示 Pivotのタブ表示状態
        public Visibility VisibilitySettingOthers
        {
            get => _VisibilitySettingOthers;
            set => this.SetProperty(ref _VisibilitySettingOthers, value);
        }
        //更新表示 Pivotのタブ選択状態
        public int SettingOthersPivotSelectedIndex
        {
            get => _SettingOthersPivotSelectedIndex;
            set
            {
                // The previous page is recorded only on a real change. Assigning the same index
                // again leaves SettingOthersPivotSelectedIndexPre alone, so it keeps pointing to
                // the last different tab.
                if(_SettingOthersPivotSelectedIndex != value)
                {
                    //値の変化時に以前の表示ページを保存しておく
                    SettingOthersPivotSelectedIndexPre = _SettingOthersPivotSelectedIndex;
                }
                // Pre is written before SetProperty raises the notification, so PropertyChanged
                // handlers already see the tab that was left. Example: going from 0 to 2 makes Pre
                // 0 and the current index 2; setting 2 again keeps Pre at 0.
                this.SetProperty(ref _SettingOthersPivotSelectedIndex, value);
            }
        }
        //変更前のタブ選択状態
        public int SettingOthersPivotSelectedIndexPre { get; private set; }

        //ファイル管理 Pivotのタブ選択状態
        public int SettingFileManagementPivotSelectedIndex
        {
            get => _SettingFileManagementPivotSelectedIndex;
            set => this.SetProperty(ref _SettingFileManagementPivotSelectedIndex, value);
        }
        //本体設定 Pivotのタブ選択状態
        public int SettingBodyPivotSelectedIndex
        {
            get => _SettingBodyPivotSelectedIndex;
            set => this.SetProperty(ref _SettingBodyPivotSelectedIndex, value);
        }
        //通信設定(接続) Pivotのタブ選択状態
        public int SettingCommunicationPivotSelectedIndex
        {
            get => _SettingCommunicationPivotSelectedIndex;
            set => this.SetProperty(ref _SettingCommunicationPivotSelectedIndex, value);
        }
        //ユニット設定(その他) Pivotのタブ選択状態
        public int SettingUnitOthersPivotSelectedIndex
        {
            get => _SettingUnitOthersPivotSelectedIndex;
            set => this.SetProperty(ref _SettingUnitOthersPivotSelectedIndex, value);
        }

        //記録のグラフサムネイル生成対象チャンネル
        public int SettingKirokuThumbnailSlotNo { get; set; }
        /// <summary>
        /// Setting the channel stores it without a PropertyChanged of its own; only the derived
        /// label text is announced.
        /// </summary>
        public Channel SettingKirokuThumbnailCh
        {
            get => _SettingKirokuThumbnailCh;
            set
            {
                _SettingKirokuThumbnailCh = value;
                if(value == null)
                {
                    // A null channel shows the not-set text from Constant instead of a slot and
                    // channel number.
                    SettingKirokuThumbnailChNumberText = Constant.XYChNameTextNotSet;
                }
                else
                {
                    // The label reads SettingKirokuThumbnailSlotNo at the moment the channel is
                    // assigned, so the slot number must be set first; a later change of slot alone
                    // does not rebuild the text. Channel.No is shown plus one, so slot 1 with No 0
                    // gives "S1-CH1".
                    SettingKirokuThumbnailChNumberText = "S" + SettingKirokuThumbnailSlotNo + "-CH" + (SettingKirokuThumbnailCh.No + 1);
                }
            }
        }
        /// <summary>
        /// Label text derived from the thumbnail channel and slot; writing it directly replaces the
        /// derived value until the channel is set again.
        /// </summary>
        public string SettingKirokuThumbnailChNumberText
        {
            get => _SettingKirokuThumbnailChNumberText;
            set => this.SetProperty(ref _SettingKirokuThumbnailChNumberText, value);
        }
        //記録種類
        public RecordType SettingKirokuThumbnailRecordType
        {
            get => _SettingKirokuThumbnailRecordType;
            set => this.SetProperty(ref _SettingKirokuThumbnailRecordType, value);
        }
        /// <summary>
        /// Visibility of the progress indicator for the thumbnail recording.
        /// </summary>
        public Visibility ThumbnailRecWholeProgressingVisibility
        {
            get => _ThumbnailRecWholeProgressingVisibility;
            set => this.SetProperty(ref _ThumbnailRecWholeProgressingVisibility, value);
        }

        //CHリスト pivot(各種モードとUnitとSlotのタブ) 監視タブ,再生タブでそれぞれの設定値をもっておく
        public int SettingChListPivotSelectedIndex
        {
            get
            {
                // Two stored indexes sit behind one bound property. Replay reads the Saisei index,
                // and every other GUIDisplayState reads the monitor index. A change of
                // GUIDisplayState raises no notification here, so the view only picks up the other
                // index when this property is announced again.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) { return _SettingChListPivotSelectedIndexSaisei; }
                else { return _SettingChListPivotSelectedIndexMonitor; }
            }
            set
            {
                // The write goes to the index of the current display state only, so the tab chosen
                // on the monitor screen is kept while the replay screen changes its own.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    if (_SettingChListPivotSelectedIndexSaisei != value)
                    {
                        _SettingChListPivotSelectedIndexSaisei = value;
                        // The notification is raised by hand only when the stored index really
                        // changes, which matches what SetProperty does for the single-field
                        // properties.
                        RaisePropertyChanged(nameof(SettingChListPivotSelectedIndex));
                    }
                }
                else
                {
                    if (_SettingChListPivotSelectedIndexMonitor != value)
                    {
                        _SettingChListPivotSelectedIndexMonitor = value;
                        RaisePropertyChanged(nameof(SettingChListPivotSelectedIndex));
                    }
                }
            }
        }
        //印刷 pivot(プリンタ、QRコード)
        public int SettingPrinterPivotSelectedIndex
        {
            get => _SettingPrinterPivotSelectedIndex;
            set => this.SetProperty(ref _SettingPrinterPivotSelectedIndex, value);
        }

        //ユニット編集ボタンの表示非表示
        public Visibility SettingChListUnitEditButtonVisibility
        {
            // Visibility of the unit edit, all-choice and all-release buttons; each is stored
            // apart from the IsEnabled flags further down.
            get => _SettingChListUnitEditButtonVisibility;
            set => this.SetProperty(ref _SettingChListUnitEditButtonVisibility, value);
        }
        public Visibility SettingChListAllChoiceButtonVisibility
        {
            get => _SettingChListAllChoiceButtonVisibility;
            set => this.SetProperty(ref _SettingChListAllChoiceButtonVisibility, value);
        }
        public Visibility SettingChListAllReleaseButtonVisibility
        {
            get => _SettingChListAllReleaseButtonVisibility;
            set => this.SetProperty(ref _SettingChListAllReleaseButtonVisibility, value);
        }

        //ユニット編集ボタンの有効状態
        public bool SettingChListUnitEditButtonIsEnabled
        {
            // Enabled state of the unit edit button, kept apart from its Visibility, so a hidden
            // button can still be enabled.
            get => _SettingChListUnitEditButtonIsEnabled;
            set => this.SetProperty(ref _SettingChListUnitEditButtonIsEnabled, value);
        }
        //全CHボタンの有効状態
        public bool SettingChListAllChoiceButtonIsEnabled
        {
            get => _SettingChListAllChoiceButtonIsEnabled;
            set => this.SetProperty(ref _SettingChListAllChoiceButtonIsEnabled, value);
        }
        //一括解除ボタンの有効状態
        public bool SettingChListAllReleaseButtonIsEnabled
        {
            get => _SettingChListAllReleaseButtonIsEnabled;
            set => this.SetProperty(ref _SettingChListAllReleaseButtonIsEnabled, value);
        }

        //本体設定 印刷 初期化ボタンの表示非表示
        public Visibility SettingPrintInitializeButtonVisibility
        {
            // Visibility of the initialize button on the print settings screen.
            get => _SettingPrintInitializeButtonVisibility;
            set => this.SetProperty(ref _SettingPrintInitializeButtonVisibility, value);
        }

        //印刷用コメント
        public string SettingComment1
        {
            // Ten comment strings for printing, each a separate property with no length or content
            // check here.
            get => _SettingComment1;
            set => this.SetProperty(ref _SettingComment1, value);
        }
        public string SettingComment2
        {
            get => _SettingComment2;
            set => this.SetProperty(ref _SettingComment2, value);
        }
        public string SettingComment3
        {
            get => _SettingComment3;
            set => this.SetProperty(ref _SettingComment3, value);
        }
        public string SettingComment4
        {
            get => _SettingComment4;
            set => this.SetProperty(ref _SettingComment4, value);
        }
        public string SettingComment5
        {
            get => _SettingComment5;
            set => this.SetProperty(ref _SettingComment5, value);
        }
        public string SettingComment6
        {
            get => _SettingComment6;
            set => this.SetProperty(ref _SettingComment6, value);
        }
        public string SettingComment7
        {
            get => _SettingComment7;
            set => this.SetProperty(ref _SettingComment7, value);
        }
        public string SettingComment8
        {
            get => _SettingComment8;
            set => this.SetProperty(ref _SettingComment8, value);
        }
        public string SettingComment9
        {
            get => _SettingComment9;
            set => this.SetProperty(ref _SettingComment9, value);
        }
        public string SettingComment10
        {
            get => _SettingComment10;
            set => this.SetProperty(ref _SettingComment10, value);
        }

        //数値書式 小数点表記
        public DecimalPointNotationEnum DecimalPointNotation
        {
            // Assigning the notation only stores the enum; it does not switch NumberFormat, which
            // must be assigned on its own.
            get => _DecimalPointNotation;
            set => this.SetProperty(ref _DecimalPointNotation, value);
        }
        /// <summary>
        /// DotFormat and CommaFormat can only be assigned inside this class; NumberFormat is the
        /// one that is bound and announced.
        /// </summary>
        public NumberFormatInfo DotFormat { get; private set; }
        public NumberFormatInfo CommaFormat { get; private set; }
        public NumberFormatInfo NumberFormat
        {
            get => _NumberFormat;
            set => this.SetProperty(ref _NumberFormat, value);
        }

        //設定メニュー
        //記録
        public bool SettingListBtnEnabled_Record
        {
            // Enabled flags for each settings menu button; none of these setters changes any other
            // flag.
            get => _SettingListBtnEnabled_Record;
            set => this.SetProperty(ref _SettingListBtnEnabled_Record, value);
        }
        //ＣＨリスト
        public bool SettingListBtnEnabled_ChList
        {
            get => _SettingListBtnEnabled_ChList;
            set => this.SetProperty(ref _SettingListBtnEnabled_ChList, value);
        }
        //帳票出力
        public bool SettingListBtnEnabled_Sheet
        {
            get => _SettingListBtnEnabled_Sheet;
            set => this.SetProperty(ref _SettingListBtnEnabled_Sheet, value);
        }
        //印刷
        public bool SettingListBtnEnabled_Printer
        {
            get => _SettingListBtnEnabled_Printer;
            set => this.SetProperty(ref _SettingListBtnEnabled_Printer, value);
        }
        //その他設定
        public bool SettingListBtnEnabled_OtherRecording
        {
            get => _SettingListBtnEnabled_OtherRecording;
            set => this.SetProperty(ref _SettingListBtnEnabled_OtherRecording, value);
        }
        //接続
        public bool SettingListBtnEnabled_Connection
        {
            get => _SettingListBtnEnabled_Connection;
            set => this.SetProperty(ref _SettingListBtnEnabled_Connection, value);
        }
        //他ユニット接続
        public bool SettingListBtnEnabled_OtherUnit
        {
            get => _SettingListBtnEnabled_OtherUnit;
            set => this.SetProperty(ref _SettingListBtnEnabled_OtherUnit, value);
        }
        //機器設定
        public bool SettingListBtnEnabled_Environment
        {
            get => _SettingListBtnEnabled_Environment;
            set => this.SetProperty(ref _SettingListBtnEnabled_Environment, value);
        }
        //表示
        public bool SettingListBtnEnabled_View
        {
            get => _SettingListBtnEnabled_View;
            set => this.SetProperty(ref _SettingListBtnEnabled_View, value);
        }
        //ファイル管理
        public bool SettingListBtnEnabled_FileManagement
        {
            get => _SettingListBtnEnabled_FileManagement;
            set => this.SetProperty(ref _SettingListBtnEnabled_FileManagement, value);
        }
        //保守
        public bool SettingListBtnEnabled_Maintenance
        {
            get => _SettingListBtnEnabled_Maintenance;
            set => this.SetProperty(ref _SettingListBtnEnabled_Maintenance, value);
        }
        //操作履歴
        public bool SettingListBtnEnabled_OperationHistory
        {
            get => _SettingListBtnEnabled_OperationHistory;
            set => this.SetProperty(ref _SettingListBtnEnabled_OperationHistory, value);
        }
        //バージョン管理
        public bool SettingListBtnEnabled_VersionManagement
        {
            get => _SettingListBtnEnabled_VersionManagement;
            set => this.SetProperty(ref _SettingListBtnEnabled_VersionManagement, value);
        }
        //本体設定
        public bool SettingListView_ThisMachineSetting
        {
            // The SettingListView and SettingListViewBtn flags form a second set, stored apart
            // from the SettingListBtnEnabled flags above; nothing here keeps the two sets in step.
            get => _SettingListView_ThisMachineSetting;
            set => this.SetProperty(ref _SettingListView_ThisMachineSetting, value);
        }
        //機器設定
        public bool SettingListViewBtn_Environment
        {
            get => _SettingListViewBtn_Environment;
            set => this.SetProperty(ref _SettingListViewBtn_Environment, value);
        }
        //接続
        public bool SettingListViewBtn_Connection
        {
            get => _SettingListViewBtn_Connection;
            set => this.SetProperty(ref _SettingListViewBtn_Connection, value);
        }
        //ホーム画面表示
        public bool SettingListViewBtn_View
        {
            get => _SettingListViewBtn_View;
            set => this.SetProperty(ref _SettingListViewBtn_View, value);
        }
        //他ユニット接続
        public bool SettingListViewBtn_OtherUnit
        {
            get => _SettingListViewBtn_OtherUnit;
            set => this.SetProperty(ref _SettingListViewBtn_OtherUnit, value);
        }
        //その他設定
        public bool SettingListView_OtherSetting
        {
            get => _SettingListView_OtherSetting;
            set => this.SetProperty(ref _SettingListView_OtherSetting, value);
        }
        //ファイル管理
        public bool SettingListViewBtn_FileManagement
        {
            get => _SettingListViewBtn_FileManagement;
            set => this.SetProperty(ref _SettingListViewBtn_FileManagement, value);
        }
        //保守
        public bool SettingListViewBtn_Maintenance
        {
            get => _SettingListViewBtn_Maintenance;
            set => this.SetProperty(ref _SettingListViewBtn_Maintenance, value);
        }
        //操作履歴
        public bool SettingListViewBtn_OperationHistory
        {
            get => _SettingListViewBtn_OperationHistory;
            set => this.SetProperty(ref _SettingListViewBtn_OperationHistory, value);
        }
        //バージョン管理
        public bool SettingListViewBtn_VersionManagement
        {
            get => _SettingListViewBtn_VersionManagement;
            set => this.SetProperty(ref _SettingListViewBtn_VersionManagement, value);
        }

        //サンプリング速度表示モード
        public SamplingDisplayModeEnum SamplingDisplayMode
        {
            get
            {
                // The getter returns the stored value for the current display state, not
                // _SamplingDisplayMode. The setter, however, compares against
                // _SamplingDisplayMode, the last shared value.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return SamplingDisplayModeSaisei;
                }
                return SamplingDisplayModeMonitor;
            }
            set
            {
                //モードが前と変わったら表示更新する
                if (_SamplingDisplayMode != value)
                {
                    // UpdateDivSecMonitor runs only when the new value differs from the last
                    // shared value, and before any field is written, so while it runs the getters
                    // still report the old mode.
                    UpdateDivSecMonitor();
                }
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    // The per-mode fields are written directly instead of through the
                    // SamplingDisplayModeMonitor and SamplingDisplayModeSaisei properties. Those
                    // properties call back into this setter, so writing the fields avoids a loop.
                    _SamplingDisplayModeSaisei = value;
                }
                else
                {
                    _SamplingDisplayModeMonitor = value;
                }
                // Only the SamplingDisplayMode name is announced here; the monitor and Saisei
                // properties raise nothing from this setter.
                this.SetProperty(ref _SamplingDisplayMode, value);
            }
        }
        /// <summary>
        /// In any state other than Replay, a new monitor mode goes through the shared setter, which
        /// refreshes the display and writes this same field. The SetProperty that follows then
        /// finds the field already equal, so the change is announced only as SamplingDisplayMode.
        /// In Replay the value is only stored, for use when the monitor screen is shown again.
        /// </summary>
        public SamplingDisplayModeEnum SamplingDisplayModeMonitor
        {
            get => _SamplingDisplayModeMonitor;
            set
            {
                if (GUIDisplayState != GUIDisplayStateEnum.Replay)
                {
                    //監視用のモードが変化したときに 監視モード時の表示状態であれば共通の表示モード更新
                    //※再生モードだった場合 モードボタンが押下された時間更新となるので 再生用のモード更新に影響しない
                    SamplingDisplayMode = value;
                }
                this.SetProperty(ref _SamplingDisplayModeMonitor, value);
            }
        }
        /// <summary>
        /// Mirror of the monitor mode. In Replay the value goes through the shared setter; in any
        /// other state it is only stored here, for use when replay is shown again.
        /// </summary>
        public SamplingDisplayModeEnum SamplingDisplayModeSaisei
        {
            get => _SamplingDisplayModeSaisei;
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    //再生用モードが変化したときに 再生モード時の表示状態であれば共通の表示モード更新
                    //※監視モードだった場合 モードボタンが押下された時間更新となるので 監視用のモード更新に影響しない
                    SamplingDisplayMode = value;
                }
                this.SetProperty(ref _SamplingDisplayModeSaisei, value);
            }
        }
        //サンプリング速度表示モード 比較用 
        public SamplingDisplayModeEnum SamplingDisplayModeComp { get; set; }

        //チャートの一時停止
        public bool PauseChecked
        {
            get => _PauseChecked;
            set
            {
                // Stored first, then copied to the per-screen value: MeasureBtnChecked wins over
                // SaiseiBtnChecked, and with neither checked nothing is copied. Copying into
                // MonitorPauseChecked can call this setter once more, but the inequality check in
                // MonitorPauseChecked stops a second round.
                this.SetProperty(ref _PauseChecked, value);

                //監視モード用の二時停止が変化している場合は保存しておく
                if (MeasureBtnChecked) { MonitorPauseChecked = value; }
                else if (SaiseiBtnChecked) { SaiseiPauseChecked = value; }

                //1目盛あたりのチェックがされている場合は必ずチェックマークをつけておく
                if (VisibilityFotterDivSecPnl == Visibility.Visible)
                {
                    // When the div/sec panel is visible, pausing always ticks the OK button.
                    // Resuming leaves it as it is.
                    if (value)
                    {
                        DivSecOKBtnChecked = true;
                    }
                }
                //一時停止時に1目盛あたりの変更を無効にする
                if (value)
                {
                    // DivSecBtnEnabled always ends up as the opposite of the pause value, so the
                    // div/sec setting cannot be changed while the chart is paused.
                    DivSecBtnEnabled = false;
                }
                else
                {
                    DivSecBtnEnabled = true;
                }
                //一時停止ボタンがNormalPPの移動ボタンだった場合の有効無効を制御する
                NormalPPBtnEnableControl();
                //カーソルタブのプリセットボタンの表示有効状態も一時停止状態に追従させる
                DivSecPresetBtnControl();

                //カーソルタブのカーソル中心移動ボタンの有効無効を一時停止状態に追従させる
                UpdateCenterToCursorEnabled();
                //カーソルタブのカーソル中心移動ボタンの有効無効を一時停止状態に追従させる
                UpdateCursorToCenterEnabled();
                //カーソルタブのカーソルセレクトボタンの有効無効を一時停止状態に追従させる
                UpdateCursorSelectEnabled();
                // This refresh and the others around it run on every assignment, even when
                // SetProperty found the value unchanged, because its result is not checked.
                UpdateCursorChSelectEnabled();

                //Y方向表示ボタンの状態を更新
                UpdateYTZoomRatioVisibility();
            }
        }
        /// <summary>
        /// Enabled state and hit-test state of the pause button, each stored on its own; neither is
        /// tied to PauseChecked here.
        /// </summary>
        public bool PauseIsEnable
        {
            get => _PauseIsEnable;
            set => this.SetProperty(ref _PauseIsEnable, value);
        }
        public bool PauseButtonHitTestVisible
        {
            get => _PauseButtonHitTestVisible;
            set => this.SetProperty(ref _PauseButtonHitTestVisible, value);
        }
        public bool MonitorPauseChecked//監視画面用の一時停止ボタン押下状態
        {
            get => _MonitorPauseChecked;
            set
            {
                // The inequality check is what ends the round trip with PauseChecked. Without it,
                // PauseChecked and MonitorPauseChecked would keep setting each other.
                if (_MonitorPauseChecked != value)
                {
                    _MonitorPauseChecked = value;
                    //監視モードの場合は共通のチェックボタンの状態を連動し
                    if (GUIDisplayState != GUIDisplayStateEnum.Replay)
                    {
                        PauseChecked = value;
                    }
                }
            }
        }
        public bool SaiseiPauseChecked//再生画面用の一時停止ボタン押下状態
        {
            get => _SaiseiPauseChecked;
            set
            {
                // The Saisei value is only stored. It raises no notification and never drives
                // PauseChecked, unlike the monitor value.
                _SaiseiPauseChecked = value;
            }
        }

        //chリストのタブ CHボタンの色
        public SolidColorBrush ChTabChTxtColor
        {
            // Text colour of the CH buttons on the CH list tab, announced through SetProperty.
            get => _ChTabChTxtColor;
            set => this.SetProperty(ref _ChTabChTxtColor, value);
        }
        #endregion
    }
}
