/*
 * Backing state for the main page view model's bindable properties, spread as fields over one part
 * of a partial class. It holds brushes, visibility and enabled flags, pivot indexes and many
 * settings kept in parallel Monitor, Saisei and Comp copies. Public delegate fields let other code
 * plug in saving and loading of settings to a StorageFolder. Large byte buffers with index, file
 * and lock fields back reading of recorded data for the printer and SSD paths. Timers, FTP lists
 * and paging counters sit beside them, and only the three paging properties near the end are
 * defined here; they raise change notifications through SetProperty.
 */
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Numerics;
using System.Timers;
using Prism.Events;
using Prism.Windows.Mvvm;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using static Omniace.Models.RAPrinter;
using static Omniace.Models.FTPClient;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        #region UctlSetting 色指定

        /// <summary>
        /// 色１
        /// </summary>
        private SolidColorBrush color1;
        /// <summary>
        /// 色２
        /// </summary>
        private SolidColorBrush color2;
        /// <summary>
        /// 色３
        /// </summary>
        private SolidColorBrush color3;
        /// <summary>
        /// デフォルトプリセット１表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset1;
        /// <summary>
        /// デフォルトプリセット２表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset2;
        /// <summary>
        /// デフォルトプリセット３表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset3;
        /// <summary>
        /// デフォルトプリセット４表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset4;
        /// <summary>
        /// デフォルトプリセット５表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset5;
        /// <summary>
        /// デフォルトプリセット６表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset6;
        /// <summary>
        /// デフォルトプリセット７表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset7;
        /// <summary>
        /// デフォルトプリセット８表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset8;
        /// <summary>
        /// デフォルトプリセット９表示色
        /// </summary>
        private SolidColorBrush colorDefaultPriset9;
        #endregion

        #region 設定保存、設定読込のデリゲート
        /// <summary>フォルダへ設定を保存する (target: 0 記録データ、1 ユーザ設定、2 記録フォルダ)</summary>
        public delegate Task TaskStorageFolderDelegate(StorageFolder folder, int target);

        /// <summary>フォルダから設定を読み込む (無ければ二番目のフォルダから、target は保存と同じ)</summary>
        public delegate Task TaskStorageFolderStorageFolderBoolDelegate(StorageFolder folder, StorageFolder secondFolder, int target);

        /// <summary>
        /// Delegate type of SaveStatisticalCalculation: the callee gets the caller's StringBuilder
        /// and appends to it, so the caller keeps ownership of the text it builds. The name is used
        /// as it stands.
        /// </summary>
        public delegate void VoidStringBuilderDeletate(StringBuilder sb);

        /// <summary>
        /// Delegate type of LoadStatisticalCalculation, which receives a Profile to read from
        /// rather than returning a value.
        /// </summary>
        public delegate void VoidProfileDeletate(Profile file);

        /// <summary>
        /// 保存デリゲート
        /// </summary>
        public TaskStorageFolderDelegate SaveGUISettingKiroku;

        /// <summary>
        /// 読込デリゲート
        /// </summary>
        public TaskStorageFolderStorageFolderBoolDelegate LoadGUISettingKiroku;

        /// <summary>
        /// A public delegate field is null until something assigns it, and invoking it while null
        /// throws NullReferenceException, so a call site has to check it or use ?.Invoke.
        /// </summary>
        public VoidStringBuilderDeletate SaveStatisticalCalculation;

        /// <summary>
        /// Same null rule as SaveStatisticalCalculation: nothing is bound until assigned, and a
        /// direct call on null throws.
        /// </summary>
        public VoidProfileDeletate LoadStatisticalCalculation;

        #endregion

        #region データ成形処理 フラグ
        /// <summary>
        /// Both flags start false, as bool fields do, and they stay false until other code sets
        /// them.
        /// </summary>
        private bool recordPreProcEnd;
        private bool recordClosingEventEnd;
        #endregion
        /// <summary>
        /// One AsyncLock instance is created with the view model, so every caller inside this
        /// object shares the same lock.
        /// </summary>
        AsyncLock printControlLock = new AsyncLock();

        /// <summary>
        /// Public field with no initializer, so it starts false. The name is used as it stands.
        /// </summary>
        public bool Doring_UICommandPrintControl_PENREC;
        public bool ViewerConnectedFlag;

        /// <summary>
        /// This is a new Prism EventAggregator owned by this view model, not an application-wide
        /// one, so only code holding this instance can publish or subscribe through it.
        /// </summary>
        public EventAggregator UpdateDataListEvent = new EventAggregator();

        #region Model, ViewModel
        /// <summary>
        /// Starts at 0 with no initializer.
        /// </summary>
        int _PrisetIndex;

        /// <summary>
        /// Ten preset brush slots, _Priset1Color through _Priset10Color, sit beside nine
        /// colorDefaultPriset brushes. All of them are null until assigned.
        /// </summary>
        SolidColorBrush _Priset1Color;

        SolidColorBrush _Priset2Color;

        SolidColorBrush _Priset3Color;

        SolidColorBrush _Priset4Color;

        SolidColorBrush _Priset5Color;

        SolidColorBrush _Priset6Color;

        SolidColorBrush _Priset7Color;

        SolidColorBrush _Priset8Color;

        SolidColorBrush _Priset9Color;

        SolidColorBrush _Priset10Color;

        /// <summary>
        /// Null until an image is assigned.
        /// </summary>
        BitmapImage _CustomPrisetImage;

        /// <summary>
        /// [, ]の１次元目にトリガ検パターン、CSを設定する
        /// </summary>
        public bool[,] CustomPattern =
        {
            //  StartTrig StopTrig Repeat Interval StartTime Window
            { false, false, false, false, false, false },   // Normal
            { true,  false, false, false, false, false },   // Normal_StartTrig
            { false, true,  false, false, false, false },   // Normal_StopTrig
            { true,  true,  false, false, false, false },   // Normal_StartTrig_StopTrig
            { false, false, true,  false, false, false },   // Normal_RepeatRecord
            { true,  false, true,  false, false, false },   // Normal_StartTrig_RepeatRecord
            { false, true,  true,  false, false, false },   // Normal_StopTrig_RepeatRecord
            { true,  true,  true,  false, false, false },   // Normal_StartTrig_StopTrig_RepeatRecord
            { false, false, false, false, true,  false },   // StartTime
            { true,  false, false, false, true,  false },   // StartTime_StartTrig
            { false, true,  false, false, true,  false },   // StartTime_StopTrig
            { true,  true,  false, false, true,  false },   // StartTime_StartTrig_StopTrig
            { false, false, false, true,  false, false },   // Interval
            { true,  false, false, true,  false, false },   // Interval_StartTrig
            { false, false, false, true,  true,  false },   // StartTime_Interval
            { true,  false, false, true,  true,  false },   // StartTime_StartTrig_Interval
            { false, false, false, false, false, true  },   // WindowRecord
        };
        // 活性状態はTrue、非活性状態はFalse
        bool _CustomPrisetStartTriggerEnable;

        /// <summary>
        /// The six _CustomPriset…Enable flags follow the six CustomPattern columns in order:
        /// StartTrig, StopTrig, Repeat, Interval, StartTime, Window. For example, row 9
        /// (StartTime_StartTrig) sets only columns 0 and 4.
        /// </summary>
        bool _CustomPrisetStopTriggerEnable;

        /// <summary>
        /// In CustomPattern's 17 rows (indexes 0 to 16), Repeat is never set together with Interval
        /// or StartTime. Interval is never set together with StopTrig.
        /// </summary>
        bool _CustomPrisetRepeatRecordEnable;

        bool _CustomPrisetIntervalTimeEnable;

        /// <summary>
        /// Only the last CustomPattern row, WindowRecord at index 16, sets the Window column, and
        /// it sets no other column, so window recording never combines with a trigger or timing
        /// option.
        /// </summary>
        bool _CustomPrisetStartTimeEnable;

        bool _CustomPrisetWindowRecordEnable;

        // 表示状態はVisible、非表示状態はCollapsed
        Visibility _CustomPrisetStartTriggerVisibility;

        /// <summary>
        /// Visibility.Visible is the enum's zero value, so every Visibility field here with no
        /// initializer starts Visible.
        /// </summary>
        Visibility _CustomPrisetStopTriggerVisibility;

        Visibility _CustomPrisetRepeatRecordVisibility;

        Visibility _CustomPrisetIntervalTimeVisibility;

        Visibility _CustomPrisetStartTimeVisibility;

        Visibility _CustomPrisetWindowRecordVisibility;

        /// <summary>
        /// Starts at 0 with no initializer.
        /// </summary>
        int iRetFlg;
        #endregion

        #region GUI表示状態総括定義 View
        /// <summary>
		/// 設定タイトル
		/// </summary>
        string _SettingTitle;

        /// <summary>
        /// プリセットデフォルト定義
        /// </summary>
        Visibility _VisibilitySettingPriset;
        /// <summary>
        /// These panel Visibility fields have no initializer, so each one starts Visible until set.
        /// </summary>
        Visibility _VisibilitySetting;

        Visibility _VisibilitySettingList;

        Visibility _VisibilitySettingKiroku;

        Visibility _VisibilitySettingChList;

        Visibility _VisibilitySettingSheet;

        Visibility _VisibilitySettingPrint;

        Visibility _VisibilitySettingDevice;

        /// <summary>
        /// The pivot index fields in this group all start at 0, the first pivot item.
        /// </summary>
        int _KirokuPivotSeletedIndex;

        int _SettingDevicePivotSelectedIndex;

        Visibility _VisibilitySettingOthers;

        int _SettingOthersPivotSelectedIndex;

        int _SettingFileManagementPivotSelectedIndex;

        int _SettingBodyPivotSelectedIndex;

        int _SettingCommunicationPivotSelectedIndex;

        int _SettingUnitOthersPivotSelectedIndex;

        Channel _SettingKirokuThumbnailCh;

        string _SettingKirokuThumbnailChNumberText;

        /// <summary>
        /// Starts at RecordType's zero value.
        /// </summary>
        RecordType _SettingKirokuThumbnailRecordType;

        Visibility _ThumbnailRecWholeProgressingVisibility;

        int _SettingChListPivotSelectedIndexMonitor;

        int _SettingChListPivotSelectedIndexSaisei;

        int _SettingPrinterPivotSelectedIndex;

        /// <summary>
        /// Three buttons each get a Visibility field here and a matching IsEnabled field below. The
        /// Visibility fields start Visible and the bool fields start false.
        /// </summary>
        Visibility _SettingChListUnitEditButtonVisibility;
        Visibility _SettingChListAllChoiceButtonVisibility;
        Visibility _SettingChListAllReleaseButtonVisibility;

        bool _SettingChListUnitEditButtonIsEnabled;
        bool _SettingChListAllChoiceButtonIsEnabled;
        bool _SettingChListAllReleaseButtonIsEnabled;

        Visibility _SettingPrintInitializeButtonVisibility;

        /// <summary>
        /// Ten free comment strings, _SettingComment1 through _SettingComment10, each null until
        /// assigned.
        /// </summary>
        string _SettingComment1;

        string _SettingComment2;

        string _SettingComment3;

        string _SettingComment4;

        string _SettingComment5;

        string _SettingComment6;

        string _SettingComment7;

        string _SettingComment8;

        string _SettingComment9;

        string _SettingComment10;

        /// <summary>
        /// Starts at the enum's zero value.
        /// </summary>
        DecimalPointNotationEnum _DecimalPointNotation;

        /// <summary>
        /// Null until a NumberFormatInfo is assigned, so formatting through this field needs one
        /// set first.
        /// </summary>
        NumberFormatInfo _NumberFormat;

        /// <summary>
        /// 記録ボタン
        /// </summary>
        bool _SettingListBtnEnabled_Record;

        /// <summary>
        /// 各CHボタン
        /// </summary>
        bool _SettingListBtnEnabled_ChList;

        /// <summary>
        /// シートボタン
        /// </summary>
        bool _SettingListBtnEnabled_Sheet;

        /// <summary>
        /// 印刷ボタン
        /// </summary>
        bool _SettingListBtnEnabled_Printer;

        /// <summary>
        /// その他設定ボタン
        /// </summary>
        bool _SettingListBtnEnabled_OtherRecording;

        /// <summary>
        /// 接続ボタン
        /// </summary>
        bool _SettingListBtnEnabled_Connection;

        /// <summary>
        /// その他ユニットボタン
        /// </summary>
        bool _SettingListBtnEnabled_OtherUnit;

        /// <summary>
        /// 環境設定ボタン
        /// </summary>
        bool _SettingListBtnEnabled_Environment;

        /// <summary>
        /// ビューボタン
        /// </summary>
        bool _SettingListBtnEnabled_View;

        /// <summary>
        /// ファイル管理ボタン
        /// </summary>
        bool _SettingListBtnEnabled_FileManagement;

        /// <summary>
        /// メンテナンスボタン
        /// </summary>
        bool _SettingListBtnEnabled_Maintenance;

        /// <summary>
        /// 操作履歴ボタン
        /// </summary>
        bool _SettingListBtnEnabled_OperationHistory;

        /// <summary>
        /// バージョン管理ボタン
        /// </summary>
        bool _SettingListBtnEnabled_VersionManagement;

        /// <summary>
        /// 本機 設定ビュー
        /// </summary>
        bool _SettingListView_ThisMachineSetting;
        /// <summary>
		/// 環境設定ビュー
		/// </summary>
		bool _SettingListViewBtn_Environment;

        /// <summary>
        /// 接続ビュー
        /// </summary>
        bool _SettingListViewBtn_Connection;

        /// <summary>
        /// ビュー設定ビュー
        /// </summary>
        bool _SettingListViewBtn_View;

        /// <summary>
		/// その他ユニットビュー
		/// </summary>
		bool _SettingListViewBtn_OtherUnit;

        /// <summary>
        /// その他の設定ビュー
        /// </summary>
        bool _SettingListView_OtherSetting;

        /// <summary>
        /// ファイル操作ビュー
        /// </summary>
        bool _SettingListViewBtn_FileManagement;

        /// <summary>
        /// 本体情報ビュー
        /// </summary>
        bool _SettingListViewBtn_Maintenance;

        /// <summary>
		/// 操作履歴ビュー
		/// </summary>
		bool _SettingListViewBtn_OperationHistory;

        /// <summary>
        /// バージョン管理ビュー
        /// </summary>
        bool _SettingListViewBtn_VersionManagement;

        /// <summary>
        /// A general sampling display mode sits beside separate Monitor and Saisei copies. All
        /// three start at the enum's zero value.
        /// </summary>
        SamplingDisplayModeEnum _SamplingDisplayMode;
        SamplingDisplayModeEnum _SamplingDisplayModeMonitor;

        SamplingDisplayModeEnum _SamplingDisplayModeSaisei;

        /// <summary>
        /// The pause flags all start false.
        /// </summary>
        bool _PauseChecked;

        bool _PauseIsEnable;

        bool _PauseButtonHitTestVisible;

        bool _MonitorPauseChecked;

        bool _SaiseiPauseChecked;
        #endregion

        #region LeftPanel
        #region SideMenu改定

        /// <summary>
        /// ビュー設定画面 Ch設定
        /// </summary>
        SolidColorBrush _ChTabChTxtColor;

        /// <summary>
        /// ビュー設定画面 デジタル設定
        /// </summary>
        SolidColorBrush _ChTabDegitalTxtColor;

        /// <summary>
        /// トリガ設定画面 Ch設定
        /// </summary>
        SolidColorBrush _ChTabTrgTxtColor;

        /// <summary>
        /// 設定機能 サーチ設定
        /// </summary>
        SolidColorBrush _ChTabToolsTxtColor;

        /// <summary>
        /// Chビュー 各種ウインドウ表示用
        /// </summary>
        int _ChPivotIndex;

        /// <summary>
        /// No initializer, so the collection is null until one is created.
        /// </summary>
        ObservableCollection<int> _SideMenuChSelectedChannel;
        #endregion

        #region SideMenu制御
        /// <summary>
        /// Starts at GUIDisplayStateEnum's zero value.
        /// </summary>
        GUIDisplayStateEnum _GUIDisplayState;

        /// <summary>
        /// preMeasureState sits beside _MeasureState. Both start at the enum's zero value, so they
        /// compare equal until one of them is set.
        /// </summary>
        MeasureStateEnum preMeasureState;
        MeasureStateEnum _MeasureState;

        /// <summary>
        /// The side-menu Checked and IsEnabled flags all start false: unchecked and disabled until
        /// set.
        /// </summary>
        bool _MeasureBtnChecked;

        bool _MeasureBtnIsenable;

        bool _SaiseiBtnChecked;

        bool _SaiseiBtnIsEnable;

        bool _RecordDeviceSelectorIsEnabled;

        bool _PrinterBtnChecked;

        bool _PrinterBtnIsEnabled;

        bool _SsdBtnChecked;

        bool _SsdBtnIsEnabled;

        bool _MemoryBtnChecked;

        bool _MemoryBtnIsEnabled;

        /// <summary>
        /// A RecordType value together with a text form of it, which stays null until assigned.
        /// </summary>
        RecordType _SelectedRecordType;

        string _SelectedRecordTypeText;

        /// <summary>
        /// Two date strings, both null until set.
        /// </summary>
        string _DateText;
        string _SettingDateText;

        bool _ChBtnChecked;

        bool _ScaleBtnChecked;

        bool _SettingBtnChecked;

        bool _SettingBtnEnabled;

        bool _TrigSyncBtnChecked;

        bool _TrigSyncBtnEnabled;

        /// <summary>
        /// カーソル表示モード on/offトグルボタン
        /// </summary>
        bool _CursorBtnChecked;

        /// <summary>
        /// Starts false, like the other cursor button flags.
        /// </summary>
        bool _CursorBtnEnabled;

        /// <summary>
        /// カーソル値 表示モード on/offトグルボタン
        /// </summary>
        bool _CursorValueBtnChecked;

        /// <summary>
        /// カーソルA 表示モード on/offトグルボタン
        /// </summary>
        bool _CursorValueABtnChecked;

        /// <summary>
        /// カーソルB 表示モード on/offトグルボタン
        /// </summary>
        bool _CursorValueBBtnChecked;

        /// <summary>
        /// カーソルAB 表示モード on/offトグルボタン
        /// </summary>
        bool _CursorValueABBtnChecked;


        /// <summary>
        /// Tab Visibility fields start Visible.
        /// </summary>
        Visibility _VisibilityTabCh;

        Visibility _VisibilityTabDegital;

        Visibility _VisibilityTabTrg;

        Visibility _VisibilityTabTools;
        /// <summary>
        /// サイドメニュー開閉インジケータ表示制御
        /// </summary>
        Visibility _VisibilitySideMenuIndicator;

        /// <summary>
        /// サイドメニュー開閉制御
        /// </summary>
        Visibility _VisibilitySideMenu;

        /// <summary>
        /// サイド メニュー トリガー制御  
        /// </summary>
        Visibility _VisibilitySideMenuTrigSync;
        /// <summary>
        /// サイド メニュー⇒カーソル機能ON/OFF、カーソルB機能ON/OFF  
        /// </summary>
        Visibility _VisibilitySideMenuCursorBtn;
        /// <summary>
        /// サイドメニュー⇒サーチのUserControl
        /// </summary>
        Visibility _VisibilitySideMenuSearchControl;

        /// <summary>
        /// サイドメニュー⇒カーソルのUserControl
        /// </summary>
        Visibility _VisibilitySideMenuCursorControl;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _DisplaySearchControl;

        /// <summary>
        /// SSD remaining space is kept three ways: a raw long, a percentage double, and a display
        /// string.
        /// </summary>
        long _SSDRemaining;
        double _SSDRemainingPercent;
        string _SSDRemaningPercentText;

        /// <summary>
        /// Starts at 0.0.
        /// </summary>
        double _UsedPaperLength;

        /// <summary>
        /// Paper remaining is kept as double values and text, while prePaperRemaining is a long.
        /// </summary>
        double _PaperRemaining;
        double _PaperRemainingPercent;
        string _PaperRemaningPercentText;

        /// <summary>
        /// A long beside the double paper fields, so storing a double in it needs an explicit cast,
        /// which drops the fractional part.
        /// </summary>
        private long prePaperRemaining;

        /// <summary>
        /// Each lock status bool has a matching brush. The brushes are null until assigned.
        /// </summary>
        bool _PanelKeyLockStatus;
        SolidColorBrush _PanelKeyLockColor;
        bool _TouchPanelLockStatus;

        SolidColorBrush _TouchPanelLockColor;

        /// <summary>
        /// SSD and paper each get a text brush and a bar brush, plus a status bool that starts
        /// false.
        /// </summary>
        SolidColorBrush _SSDRemainingColor;
        SolidColorBrush _SSDRemainingBarColor;

        SolidColorBrush _PaperRemainingColor;
        SolidColorBrush _PaperRemainingBarColor;
        bool _SSDRemainigStatus;
        bool _PaperRemainingStatus;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        SolidColorBrush _TitleColor;

        /// <summary>
        /// A path string, null until set.
        /// </summary>
        string _DataFolderPath;
        #region RightColumn

        /// <summary>
        /// Chart view Visibility fields start Visible.
        /// </summary>
        Visibility _VisibilityYT;

        Visibility _VisibilityFFT;

        Visibility _VisibilityXYBase;

        #endregion

        #region FooterColumn

        /// <summary>
        /// フッターメニュー
        /// </summary>
        Visibility _VisibilityFotterMenu;

        /// <summary>
        /// サムネイル
        /// </summary>
        Visibility _VisibilityFotterThumbnail;

        /// <summary>
        /// カーソル状態表示
        /// </summary>
        Visibility _VisibilityFotterCursor;

        /// <summary>
        /// カスタム
        /// </summary>
        Visibility _VisibilityFotterCustom;

        /// <summary>
        /// 分割秒
        /// </summary>
        Visibility _VisibilityFotterDivSecPnl;

        /// <summary>
        /// YTチャート横幅
        /// </summary>
        double _YtGridWidth = 904;

        /// <summary>
        /// YT-SubPanel 開閉ボタン表示状態
        /// </summary>
        bool _YtSubPnlOpen;

        /// <summary>
        /// FooterのThumbnailビュー表示ブラシ
        /// </summary>
        SolidColorBrush _StateFrameBrush;

        /// <summary>
        /// Starts Visible.
        /// </summary>
        Visibility _StateFrameVisibile;
        /// <summary>
        /// フッターのサムネイルチャート各ビューMemoryムーブ用
        /// </summary>
        int _MemoryBlockViewNo;

        /// <summary>
        /// 再生モード カーソル制御クラス
        /// YT View
        /// </summary>
        YTCursorManager _YtCursorManagerReplay;

        /// <summary>
        /// Ytカーソルメモリ 設定 ・中央⇒カーソル移動ボタン使用指定
        /// </summary>
        bool _YtIsEbabledCenterToCursor;

        /// <summary>
        /// Ytカーソルメモリ 設定 ・カーソル⇒中央移動ボタン使用指定
        /// </summary>
        bool _YtIsEbabledCursorToCenter;

        /// <summary>
        /// Ytカーソルメモリ 設定 ・カーソル選択ボタン使用指定
        /// </summary>
        bool _YtIsEbabledCursorSelect;

        /// <summary>
        /// Ytカーソルメモリ 設定 ・カーソルCH選択ボタン使用指定
        /// </summary>
        bool _YtIsEbabledCursorChSelect;

        /// <summary>
        /// YT X軸スケール
        /// </summary>
        string _YtXScale;

        /// <summary>
        /// YT X軸スケール テール
        /// </summary>
        string _YtXScaleDiv;

        /// <summary>
        /// YT Y軸スケール
        /// </summary>
        string _YtYScale;

        /// <summary>
        /// メインシーン YT 倍率表示用 チャネル文字列
        /// </summary>
        string _CursorTargetChannelString;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _PenPos;

        /// <summary>
        /// The X display rate is held as a numerator, a denominator and an index. Both parts start
        /// at 0, so the ratio has no usable value until both are assigned.
        /// </summary>
        int _DisplayRateX_Num;
        int _DisplayRateX_Den;
        int _DisplayRateX_Index;

        /// <summary>
        /// Starts Visible.
        /// </summary>
        Visibility _YTZoomRatioVisibility;

        /// <summary>
        /// ペンレコーダ 記録用分割秒文字列
        /// </summary>
        string _DivText;

        /// <summary>
        /// 記録用分割秒文字列
        /// </summary>
        string _DivTextKiroku;
        /// <summary>
        /// 再生用分割秒文字列
        /// </summary>
        string _DivTextSaisei;

        /// <summary>
        /// ペンレコーダYT 記録用分割秒文字列
        /// </summary>
        string _PenRecDivText;
        /// <summary>
        /// ペンレコーダYT 記録用分割秒文字列
        /// </summary>
        string _PenRecDivTextKiroku;
        /// <summary>
        /// The Saisei member of the pen-recorder div text trio, null until set.
        /// </summary>
        string _PenRecDivTextSaisei;

        #endregion
        #endregion
        #endregion

        #region Footer - Common

        #region YT XY FFT別 共通
        /// <summary>
        /// フッター左 YTビュー 表示ボタン
        /// </summary>
        bool _YtBtnChecked;

        /// <summary>
        /// The footer view IsEnabled flags start false, so the YT, FFT and XY buttons start
        /// disabled.
        /// </summary>
        bool _YtBtnIsEnabled;

        /// <summary>
        /// フッター左 FFTビュー 表示ボタン
        /// </summary>
        bool _FftBtnChecked;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _FftBtnIsEnabled;

        /// <summary>
        /// フッター左 XYビュー 表示ボタン
        /// </summary>
        bool _XyBaseBtnChecked;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _XyBtnIsEnabled;

        /// <summary>
        /// The div-sec button flags start false; the three div-sec Visibility fields below start
        /// Visible.
        /// </summary>
        bool _DivSecBtnChecked;

        bool _DivSecBtnEnabled;

        Visibility _VisibilityDivSec;

        Visibility _VisibilityDivSecKiroku;

        Visibility _VisibilityDivSecSaisei;

        /// <summary>
        /// Starts at DataType's zero value.
        /// </summary>
        DataType _InputDataType;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _NormarBtnIsEnabled;

        bool _PpBtnIsEnabled;

        /// <summary>
        /// The data select pair (checked and enabled) both start false.
        /// </summary>
        bool _DataSelBtnIsChecked;

        bool _DataSelBtnIsEnabled;

        /// <summary>
        /// Starts Visible.
        /// </summary>
        Visibility _RecordInfoVisibility;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _SheetBtnIsEnable;
        #endregion

        #endregion

        #region FotterMenu

        /// <summary>
        /// Record name and start and end date-time strings, each null until set.
        /// </summary>
        string _FooterRecordName;

        string _FooterRecordStartDateTime;

        string _FooterRecordEndDateTime;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _FooterMenuWaveButtonEnabled;

		/// <summary>
		/// 分割秒 周波数モード リスト
		/// </summary>
		IList<string> _DivSecListFrequency;

        /// <summary>
        /// 分割秒 周期モード リスト
        /// </summary>
        IList<string> _DivSecListPeriod;

        /// <summary>
        /// 分割秒 フィード速度リスト
        /// </summary>
        IList<string> _FeedSpeedList;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _DivSecOKBtnChecked;

        /// <summary>
        /// Selected indexes for div-sec lists: a general one and separate printer, SSD and memory
        /// ones. All start at 0, the first list entry.
        /// </summary>
        int _DivSecSelectedIndex;
        int _PrinterDivSecSelectedIndex;

        /// <summary>
        /// Holds the printer's AnySpeed value with no initializer.
        /// </summary>
        AnySpeed _PrinterAnySpeed;

        /// <summary>
        /// SSD and memory selection indexes start at 0.
        /// </summary>
        int _SsdDivSecSelectedIndex;
        int _MemoryDivSecSelectedIndex;

        /// <summary>
        /// フィードサイズ超過アラーム
        /// </summary>
        Visibility _OverRangeVisibility;

        /// <summary>
        /// Feed button border, background and foreground brushes, null until assigned.
        /// </summary>
        SolidColorBrush _FeedBtnBorderBrush;
        SolidColorBrush _FeedBtnBackground;
        SolidColorBrush _FeedBtnForeground;
        #endregion

        #region XY

        /// <summary>
		/// FFTのパネルに
		/// </summary>
		int _FftPivotIndex;
        /// <summary>
        /// Starts at the enum's zero value.
        /// </summary>
        FftWindowCursorEnum _FftWindowCursor;
        /// <summary>
        /// Chart and axis indexes for XY channel settings, both starting at 0.
        /// </summary>
        int _XyChSettingCurrentChartIndex;
        int _XyChSettingCurrentAxisIndex;
        /// <summary>
        /// Starts Visible.
        /// </summary>
        Visibility _VisibilityXyChSetting;

        /// <summary>
        /// Starts at 0. The name is used as it stands.
        /// </summary>
        int iXyDispFlg1_1;
        /// <summary>
        /// Null until an image is assigned.
        /// </summary>
        BitmapImage _XyDispImg1;
        #endregion

        #region Tools - USB - Viwer - Input/Output

        /// <summary>
        /// Three BitmapImage fields, all null until set.
        /// </summary>
        BitmapImage _ChTab;
        BitmapImage _Usb;
        BitmapImage _Sd;

        /// <summary>
        /// USB and SD checked flags start false; their color brushes start null.
        /// </summary>
        bool _UsbBtnChecked;
        bool _SdBtnChecked;


        /// <summary>
        /// Null until assigned.
        /// </summary>
        SolidColorBrush _UsbColor;
        SolidColorBrush _SdColor;

        /// <summary>
        /// 取り外し可能メディア
        /// </summary>
        Visibility _RemovableMediaVisibility;

        /// <summary>
        /// Null until set.
        /// </summary>
        string _RemovableMediaText;

        /// <summary>
        /// Four checked flags for slot 1's channels 1 to 4, all starting false.
        /// </summary>
        bool _ChSlot1Ch1Checked;
        bool _ChSlot1Ch2Checked;
        bool _ChSlot1Ch3Checked;
        bool _ChSlot1Ch4Checked;

        /// <summary>
        /// Visibility starts Visible; the data select type starts at 0.
        /// </summary>
        Visibility _VisibilityRecordDataSelect;
        int _XyDispDataSelectType;

        /// <summary>
        /// Null until set.
        /// </summary>
        string _RecDataSelectedFolderName;
        #endregion
        /// <summary>
        /// Public field starting false.
        /// </summary>
        public bool CheckSaiseiDisableFlag;
        #region RA3100

        /// <summary>
        /// The Comp group repeats many Monitor and Saisei print, div-sec and display settings as
        /// single fields. It has no initializers except the three lists at its end.
        /// </summary>
        public RA3100Structure RA3100Comp;
        /// <summary>
        /// The four FooterThumbnailforComp fields describe one target: a slot number, a channel, a
        /// scale and an output flag.
        /// </summary>
        public int FooterThumbnailforComp_TargetChannelSlotNo;
        public Channel FooterThumbnailforComp_TargetChannel;
        public int FooterThumbnailforComp_Scale;
        public bool FooterThumbnailforComp_Output;

        /// <summary>
        /// Print header, annotation and footer enable flags in the Comp copy, all starting false.
        /// </summary>
        bool PrintHeaderTextEnableComp;
        bool PrintHeaderChannelNameEnableComp;
        ChNamePrintPositionEnum PrintChNamePositionComp;
        bool PrintAnnotationTextEnableComp;
        bool PrintFooterTextEnableComp;
        bool PrintFooterScaleEnableComp;

        /// <summary>
        /// Six div-sec preset values plus the index of the preset button that is on. The index
        /// starts at 0.
        /// </summary>
        SamplingTime DivsecPreset1Comp;
        SamplingTime DivsecPreset2Comp;
        SamplingTime DivsecPreset3Comp;
        SamplingTime DivsecPreset4Comp;
        SamplingTime DivsecPreset5Comp;
        SamplingTime DivsecPreset6Comp;
        int DivsecPresetOnBtnIndexComp;

        /// <summary>
        /// Print layout flags and printing-location ints for the Comp copy, all starting at zero or
        /// false.
        /// </summary>
        GridPatterTypeEnum PrintGridPatternComp;
        bool PrintXAxsisEnableComp;
        bool PrintDateEnableComp;
        bool PrintRecordNameEnableComp;
        bool PrintTriggerMarkEnableComp;
        PrintDataSpeedType PrintDataSpeedTypeComp;
        int PrintDateRecordNamePrintingLocationComp;
        int PrintTriggerMarkPrintingLocationComp;
        int PrintXAxisPrintingLocationComp;
        int PrintDataSpeedPrintingLocationComp;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        int FeedLengthComp;
        bool PrintChMarkEnabledComp;
        PrintPageNumberType PrintPageNumberComp;
        int PrintPageNumberPrintingLocationComp;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool IsOutputBinaryDataHeaderFileComp;

        /// <summary>
        /// Starts at the enum's zero value.
        /// </summary>
        XAxisNotationEnum YTXAxisNotationComp;

        /// <summary>
        /// The three Comp text lists are created empty with the view model, so they are never null
        /// at start, unlike the other collection fields here.
        /// </summary>
        ObservableCollection<string> PrintHeaderTextListComp = new ObservableCollection<string>();
        ObservableCollection<string> PrintAnnotationTextListComp = new ObservableCollection<string>();
        ObservableCollection<string> PrintFooterTextListComp = new ObservableCollection<string>();
        #endregion
        #region UCtrl

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _ChSelectSelectedSlotNo;

        /// <summary>
        /// No initializer; it holds the default of Channel until assigned.
        /// </summary>
        private Channel _ChSelectSelectedCh;



        /// <summary>
        /// Cursor A text fields: two X strings, one Y string and a list of Y strings. Cursor B and
        /// cursor AB repeat the same four-field shape below.
        /// </summary>
        string _YtCursorA_XText1;

        string _YtCursorA_XText2;

        string _YtCursorA_YText;

        /// <summary>
        /// The list is null until one is created.
        /// </summary>
        List<string> _YtCursorA_YTextList;

        /// <summary>
        /// Cursor B group, laid out like cursor A.
        /// </summary>
        string _YtCursorB_XText1;

        string _YtCursorB_XText2;

        string _YtCursorB_YText;

        /// <summary>
        /// Null until created.
        /// </summary>
        List<string> _YtCursorB_YTextList;

        /// <summary>
        /// Cursor AB group, laid out like cursor A.
        /// </summary>
        string _YtCursorAB_XText1;

        string _YtCursorAB_XText2;

        string _YtCursorAB_YText;

        /// <summary>
        /// Null until created.
        /// </summary>
        List<string> _YtCursorAB_YTextList;


        #endregion



        /// <summary>
        /// Six preset text strings, each null until set.
        /// </summary>
        string _DivsecPresetText1;

        string _DivsecPresetText2;

        string _DivsecPresetText3;

        string _DivsecPresetText4;

        string _DivsecPresetText5;

        string _DivsecPresetText6;

        /// <summary>
        /// Monitor and Saisei preset Visibility fields, both starting Visible.
        /// </summary>
        Visibility _DivsecPresetVisibilityMonitor;
        Visibility _DivsecPresetVisibilitySaisei;

        /// <summary>
        /// Monitor presets come as six pairs of a SamplingTime value and its display text. The
        /// numbering matches _DivsecPresetText1 through _DivsecPresetText6.
        /// </summary>
        SamplingTime _DivsecPreset1Monitor;
        string _DivsecPresetText1Monitor;
        SamplingTime _DivsecPreset2Monitor;
        string _DivsecPresetText2Monitor;
        SamplingTime _DivsecPreset3Monitor;
        string _DivsecPresetText3Monitor;
        SamplingTime _DivsecPreset4Monitor;
        string _DivsecPresetText4Monitor;
        SamplingTime _DivsecPreset5Monitor;
        string _DivsecPresetText5Monitor;
        SamplingTime _DivsecPreset6Monitor;
        string _DivsecPresetText6Monitor;

        /// <summary>
        /// Saisei presets repeat the six Monitor pairs field for field.
        /// </summary>
        SamplingTime _DivsecPreset1Saisei;
        string _DivsecPresetText1Saisei;
        SamplingTime _DivsecPreset2Saisei;
        string _DivsecPresetText2Saisei;
        SamplingTime _DivsecPreset3Saisei;
        string _DivsecPresetText3Saisei;
        SamplingTime _DivsecPreset4Saisei;
        string _DivsecPresetText4Saisei;
        SamplingTime _DivsecPreset5Saisei;
        string _DivsecPresetText5Saisei;
        SamplingTime _DivsecPreset6Saisei;
        string _DivsecPresetText6Saisei;

        /// <summary>
        /// プリセットボタン 選択状態
        /// </summary>
        bool _DivsecPresetBtnChecked1;

        /// <summary>
        /// The six preset Checked flags all start false, so no preset button starts selected.
        /// </summary>
        bool _DivsecPresetBtnChecked2;

        bool _DivsecPresetBtnChecked3;

        bool _DivsecPresetBtnChecked4;

        bool _DivsecPresetBtnChecked5;

        bool _DivsecPresetBtnChecked6;

        /// <summary>
        /// 分割秒選択：Printer
        /// </summary>
        ObservableCollection<SamplingTime> _PrinterSamplingFreqList;

        /// <summary>
        /// 分割秒：FeedSpeed ボタン活性状態
        /// </summary>
        bool _FeedBtnIsEnable;

        /// <summary>
        /// Feed Length
        /// m単位
        /// </summary>
        int _FeedLengthMonitor;
        /// <summary>
        /// The Saisei feed length partner of _FeedLengthMonitor, starting at 0.
        /// </summary>
        int _FeedLengthSaisei;

        /// <summary>
        /// フッターサムネイル波形選択ボタンの活性制御
        /// </summary>
        bool _FooterThumbnailChSelectBtnIsEnable;
        /// <summary>
        /// フッターのサムネッールチャートにファイルから読み込む準備ができたかのフラグ
        /// </summary>
        public UctlYt.ReadMemDataStatusEnum ReadMemStatusForThumbnail;

        /// <summary>
        /// サムネイル記録フルデータ再生位置インジケータポジション
        /// </summary>
        float _DisplayBorderPosition;

        /// <summary>
        /// Thumbnail sampling counts for the SSD source come in Whole, Current, View and Fft
        /// variants, most with Monitor and Saisei copies. The printer and memory groups below
        /// repeat this layout without Fft.
        /// </summary>
        long _ThumbnailSSDWholeSamplingCountMonitor;
        long _ThumbnailSSDWholeSamplingCountSaisei;
        long _ThumbnailSSDCurrentSamplingCountMonitor;
        long _ThumbnailSSDCurrentSamplingCountSaisei;

        /// <summary>
        /// A View count with no suffix sits beside the Monitor and Saisei view counts. The same
        /// three-way split recurs for the printer and memory groups.
        /// </summary>
        long _ThumbnailSSDViewSamplingCount;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailSSDViewSamplingCountMonitor;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailSSDViewSamplingCountSaisei;
        /// <summary>
        /// Only the SSD group has Fft counts.
        /// </summary>
        long _ThumbnailSSDFftSamplingCountMonitor;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailSSDFftSamplingCountSaisei;
        /// <summary>
        /// Printer source counts, laid out like the SSD Whole and Current fields.
        /// </summary>
        long _ThumbnailPrtWholeSamplingCountMonitor;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailPrtWholeSamplingCountSaisei;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailPrtCurrentSamplingCountMonitor;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailPrtCurrentSamplingCountSaisei;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailPrtViewSamplingCount;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailPrtViewSamplingCountMonitor;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailPrtViewSamplingCountSaisei;
        /// <summary>
        /// Memory source counts, laid out like the printer ones.
        /// </summary>
        long _ThumbnailMemWholeSamplingCountMonitor;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailMemWholeSamplingCountSaisei;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailMemCurrentSamplingCountMonitor;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailMemCurrentSamplingCountSaisei;

        /// <summary>
        /// View counts for memory: plain, Monitor and Saisei.
        /// </summary>
        long _ThumbnailMemViewSamplingCount;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailMemViewSamplingCountMonitor;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        long _ThumbnailMemViewSamplingCountSaisei;
        /// <summary>
        /// default(Matrix3x2) is all zeros, not Matrix3x2.Identity, so this transform maps every
        /// point to the origin until a matrix is assigned.
        /// </summary>
        public Matrix3x2 DisplayMatrix;

        #region Thumbnail Channel Operator

        /// <summary>
        /// Both thumbnail channel select Visibility fields start Visible.
        /// </summary>
        Visibility _VisibilityThumbnailChSelect;
        /// <summary>
        /// Starts Visible.
        /// </summary>
        Visibility _VisibilityThumbnailChSelectBtn;

        /// <summary>
        /// サムネイルチャートに表示しているチャン警備年・表示中のチャネルのいち情報を示す。
        /// </summary>
        string _SelectedThumbnailChString;

        /// <summary>
        /// サムネイルチャートの上部３か所に表示されるスケール文字列。記録終了時点でのスケール。
        /// </summary>
        string _SelectedThumbailScaleString;

        /// <summary>
        /// サムネイルチャートのスケール設定 Index値
        /// 記録中
        /// </summary>
        int _ThumbnailSelectScaleIndex;

        /// <summary>
        /// サムネイルチャートのスケール設定 Index値
        /// 再生中
        /// </summary>
        int _ThumbnailSelectScaleIndexForSaisei;

        /// <summary>
        /// サムネイル出力取得データ範囲設定
        /// True ⇒ Upper 1/2 Lower 1/2
        /// False ⇒ Upper 1/4 Lower 1/4
        /// </summary>
        bool _ThumbnailOutputWholeData;

        /// <summary>
        /// 再生中の siteNo
        /// </summary>
        int _SelectedSheetNumber;
        /// <summary>
        /// 再生中の　sheetNo
        /// </summary>
        string _SelectedSheetNumberString;
        #endregion

        #region Digital
        /// <summary>
        /// Digital views for Monitor, Saisei and Comp, each holding DigitalView's default until
        /// assigned.
        /// </summary>
        DigitalView _DigitalView_Monitor;
        /// <summary>
        /// Starts at DigitalView's default.
        /// </summary>
        DigitalView _DigitalView_Saisei;
        /// <summary>
        /// Starts at DigitalView's default.
        /// </summary>
        DigitalView _DigitalView_Comp;

        /// <summary>
        /// Public field with no initializer.
        /// </summary>
        public PenPositionValue DigitalDisplayValues;
        #endregion

        #region Trigger

        /// <summary>
        /// トリ制御 Pivotインデックス
        /// </summary>
        int _TrgPivotIndex;

        /// <summary>
        /// メモリトリ全体可視化
        /// </summary>
        // Starts closed (a Visibility starts Visible): the channel buttons show until one opens its panel
        // (TrigBtn_Click), and no reader indexes MemoryTriggerChes[MemTrgSelectedCh - 1] with none chosen.
        Visibility _TrgMemoryChVisibility = Visibility.Collapsed;

        /// <summary>
        /// メモリトリボタン 表示状態
        /// </summary>
        bool _TrgMemoriBtnChecked;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _MemoryTrgChActive;

        /// <summary>
        /// A previous and a current selected channel. Both start at 0, which means no channel is
        /// chosen.
        /// </summary>
        int _PreMemTrgSelectedCh;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _MemTrgSelectedCh;

        /// <summary>
        /// The three trigger channel collections (text, enabled, checked) are null until created.
        /// </summary>
        ObservableCollection<string> _TrgChSelectText;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _TriggerModeIsChecked;

        /// <summary>
        /// Starts at TriggerModeEnum's zero value.
        /// </summary>
        TriggerModeEnum _TriggerMode;

        /// <summary>
        /// Null until created.
        /// </summary>
        ObservableCollection<bool> _TrgChSelectEnabel;

        /// <summary>
        /// Null until created.
        /// </summary>
        ObservableCollection<bool> _TrgChSelectChecked;

        /// <summary>
        /// Analog trigger settings: a filter time, upper and lower thresholds, a type index and a
        /// type value. All start at zero.
        /// </summary>
        int _AnalogFilterTime;

        /// <summary>
        /// Starts at 0.0.
        /// </summary>
        double _AnalogThresholdUpper;

        /// <summary>
        /// Starts at 0.0.
        /// </summary>
        double _AnalogThresholdLower;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _AnalogTriggerTypeSelectedIndex;

        /// <summary>
        /// The global:: qualifier makes the compiler look up BinaryDataHeader from the root
        /// namespace, so a type of the same name under Omniace cannot be picked by mistake.
        /// </summary>
        global::BinaryDataHeader.TriggerAnalogDetection _AnalogTriggerType;
        /// <summary>
        /// A logic bit active mask and a bit pattern, kept as separate collections. Both are null
        /// until created.
        /// </summary>
        ObservableCollection<bool> _LogicBitActives;
        /// <summary>
        /// Null until created.
        /// </summary>
        ObservableCollection<bool> _LogicBitPattern;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _LogicModeIsChecked;

        /// <summary>
        /// Starts at TriggerModeEnum's zero value.
        /// </summary>
        TriggerModeEnum _LogicTriggerMode;

        #endregion

        #region Tools
        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _ToolsPivotIndex;

        /// <summary>
        /// Public fields, null until assigned.
        /// </summary>
        public Search Search;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public Jump Jump;
        #endregion




        #region Settings

        /// <summary>
        /// Header and footer print view models are private, while the annotation one is public. All
        /// three are null until assigned.
        /// </summary>
        UctlSettingPrintViewModel _PrintHeaderViewModel;
        /// <summary>
        /// Public and null until assigned.
        /// </summary>
        public UctlSettingPrintViewModel PrintAnnotationViewModel;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        UctlSettingPrintViewModel _PrintFooterViewModel;
        /// <summary>
        /// Print enable flags come in Monitor and Saisei copies of the same six settings, all
        /// starting false.
        /// </summary>
        bool _PrintHeaderTextEnableMonitor;
        bool _PrintHeaderChannelNameEnableMonitor;
        /// <summary>
        /// Starts at ChNamePrintPositionEnum's zero value.
        /// </summary>
        ChNamePrintPositionEnum _PrintChNamePositionMonitor;
        bool _PrintAnnotationTextEnableMonitor;
        bool _PrintFooterTextEnableMonitor;
        bool _PrintFooterScaleEnableMonitor;
        /// <summary>
        /// Saisei copy of the six print enable settings.
        /// </summary>
        bool _PrintHeaderTextEnableSaisei;
        bool _PrintHeaderChannelNameEnableSaisei;
        /// <summary>
        /// Starts at ChNamePrintPositionEnum's zero value.
        /// </summary>
        ChNamePrintPositionEnum _PrintChNamePositionSaisei;
        bool _PrintAnnotationTextEnableSaisei;
        bool _PrintFooterTextEnableSaisei;
        bool _PrintFooterScaleEnableSaisei;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _PrintHeaderEnableForGBM;

        /// <summary>
        /// Every print layout setting from here on comes as a Monitor and Saisei pair. The
        /// printing-location ints start at 0.
        /// </summary>
        GridPatterTypeEnum _PrintGridPatternMonitor;
        GridPatterTypeEnum _PrintGridPatternSaisei;
        bool _PrintXAxsisEnableMonitor;
        bool _PrintXAxsisEnableSaisei;
        bool _PrintDateEnableMonitor;
        bool _PrintDateEnableSaisei;
        bool _PrintRecordNameEnableMonitor;
        bool _PrintRecordNameEnableSaisei;
        bool _PrintTriggerMarkEnableMonitor;
        bool _PrintTriggerMarkEnableSaisei;
        /// <summary>
        /// Page number type pair, both starting at the enum's zero value.
        /// </summary>
        PrintPageNumberType _PrintPageNumberMonitor;
        PrintPageNumberType _PrintPageNumberSaisei;
        /// <summary>
        /// Data speed type pair, both starting at the enum's zero value.
        /// </summary>
        PrintDataSpeedType _PrintDataSpeedTypeMonitor;
        PrintDataSpeedType _PrintDataSpeedTypeSaisei;
        /// <summary>
        /// Printing-location pairs start at 0.
        /// </summary>
        int _PrintDateRecordNamePrintingLocationMonitor;
        int _PrintDateRecordNamePrintingLocationSaisei;
        int _PrintTriggerMarkPrintingLocationMonitor;
        int _PrintTriggerMarkPrintingLocationSaisei;
        int _PrintXAxisPrintingLocationMonitor;
        int _PrintXAxisPrintingLocationSaisei;
        int _PrintDataSpeedPrintingLocationMonitor;
        int _PrintDataSpeedPrintingLocationSaisei;
        int _PrintPageNumberPrintingLocationMonitor;
        int _PrintPageNumberPrintingLocationSaisei;
        bool _PrintChMarkEnabledMonitor;
        bool _PrintChMarkEnabledSaisei;

        /// <summary>
        /// A color index sits beside a Windows.UI.Color. The Color starts as default, which has
        /// every channel, alpha included, at 0.
        /// </summary>
        int _YTGridColorIndex;
        /// <summary>
        /// A default Windows.UI.Color has alpha 0, so it is fully transparent until assigned.
        /// </summary>
        Windows.UI.Color _YTGridColor;
        /// <summary>
        /// YT line and cursor enable flags start false.
        /// </summary>
        bool _YTGridAuxiliaryLineEnable;
        bool _YTTriggerLineEnable;
        bool _YTMarkLineEnable;
        bool _YTFollowCursorEnable;
        bool _YTSearchResultLineEnable;
        /// <summary>
        /// Monitor and Saisei X axis notation, both starting at the enum's zero value.
        /// </summary>
        XAxisNotationEnum _YTXAxisNotationMonitor;
        XAxisNotationEnum _YTXAxisNotationSaisei;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _YTRightSideSpace;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _NoDataReplayDisableBtnIsEnable;

        #region 経過時間
        /// <summary>
        /// Starts Visible; the title and text strings start null and the ring flag starts false.
        /// </summary>
        Visibility _RecordStatusVisibility;
        string _RecordStatusTitle;
        string _RecordStatusText;
        bool _RecordStatusProgressRingIsActive;
        #endregion

        #region Tools - メディアコピー

        /// <summary>
        /// 対するメディアのコピーモード指定
        /// </summary>
        MediaCopyModeEnum _MediaCopyMode;

        /// <summary>
        /// 出力先ディレクトリ
        /// </summary>
        public StorageDevice CopyDestination;

        /// <summary>
        /// 可視不可視制御プロパ－ティ
        /// </summary>
        Visibility _MediaCopyNoneVisibility;
        /// <summary>
        /// The download, explorer and import/export button Visibility fields start Visible.
        /// </summary>
        Visibility _DownloadButtonVisibility;
        Visibility _OpenExplorerButtonVisibility;
        Visibility _ImportExportButtonVisibility;

        /// <summary>
        /// Each copied media kind (Record, Image, Config, Csv, Pdf) has a main Visibility plus
        /// download and import/export button Visibility fields. PrintText has only the main one.
        /// </summary>
        Visibility _MediaCopyRecordVisibility;
        Visibility _MediaCopyRecordVisibility_DownloadButton;
        Visibility _MediaCopyRecordVisibility_ImportExportButton;


        /// <summary>
        /// Image copy group, same three-field shape.
        /// </summary>
        Visibility _MediaCopyImageVisibility;
        Visibility _MediaCopyImageVisibility_DownloadButton;
        Visibility _MediaCopyImageVisibility_ImportExportButton;

        /// <summary>
        /// PrintText has no button Visibility fields.
        /// </summary>
        Visibility _MediaCopyPrintTextVisibility;

        /// <summary>
        /// Config copy group.
        /// </summary>
        Visibility _MediaCopyConfigVisibility;
        Visibility _MediaCopyConfigVisibility_DownloadButton;
        Visibility _MediaCopyConfigVisibility_ImportExportButton;

        /// <summary>
        /// The Csv group declares its button fields before the main field; the others put the main
        /// one first.
        /// </summary>
        Visibility _MediaCopyCsvVisibility_DownloadButton;
        Visibility _MediaCopyCsvVisibility_ImportExportButton;
        Visibility _MediaCopyCsvVisibility;

        /// <summary>
        /// Pdf copy group.
        /// </summary>
        Visibility _MediaCopyPdfVisibility;
        Visibility _MediaCopyPdfVisibility_DownloadButton;
        Visibility _MediaCopyPdfVisibility_ImportExportButton;

        /// <summary>
		/// メディアコピー モード :印刷条件制御
		/// </summary>
		UctlSettingPrintDet.enPrintSelect _MediaCopyPrintSelect;

        /// <summary>
        /// Two more separate EventAggregator instances. A subscriber must hold the same instance
        /// the publisher uses.
        /// </summary>
        public EventAggregator FTPListUpdateEvent = new EventAggregator();
        /// <summary>
        /// Created with the view model like FTPListUpdateEvent.
        /// </summary>
        public EventAggregator MediaModeToInitializeEvent = new EventAggregator();

        #region FTPList更新状態
        /// <summary>
        /// Starts Visible; the enable flag starts false.
        /// </summary>
        Visibility _ListUpdateVisibility;
        bool _ListUpdateEnable;
        #endregion
        #endregion
        #region 表示制御

        /// <summary>
		/// 本機名称
		/// </summary>
		string _ThisMachineName;
        /// <summary>
        /// Null until set.
        /// </summary>
        string _MediaName;

        /// <summary>
        /// 記録フォルダ内の同貭の簡易情報を格納
        /// </summary>
        ObservableCollection<SimpleRecordDataInfoForList> _RecordDataInfos = new ObservableCollection<SimpleRecordDataInfoForList>();

        /// <summary>
        /// Binary header output flags for the general and Saisei cases, both false at start.
        /// </summary>
        bool _IsOutputBinaryDataHeaderFile;
        bool _IsOutputBinaryDataHeaderFileSaisei;

        /// <summary>
        /// グラフ設定モデル
        /// </summary>
        GraphSetting _GraphSetting_Monitor;
        /// <summary>
        /// Saisei and Comp graph settings, null or default until assigned.
        /// </summary>
        GraphSetting _GraphSetting_Saisei;
        GraphSetting _GraphSetting_Comp;

        /// <summary>
        /// メモリ目盛り設定モデル
        /// </summary>
        ScaleSetting _ScaleSetting_Monitor;
        /// <summary>
        /// Saisei and Comp scale settings.
        /// </summary>
        ScaleSetting _ScaleSetting_Saisei;
        ScaleSetting _ScaleSetting_Comp;

        /// <summary>
        /// データ送信モード
        /// </summary>
        bool _DataTransferActive;

        /// <summary>
        /// データ送信モード
        /// </summary>
        DataTransferModeEnum _DataTransferMode;

        /// <summary>
        /// 手動送信
        /// </summary>
        bool _DataTransferManualControl;

        /// <summary>
        /// データ送信 ターゲット
        /// </summary>
        DataTransferTargetEnum _DataTransferTarget;

        /// <summary>
        /// 通信規格設定
        /// </summary>
        DataTransferProtocolEnum _DataTransferProtocol;

        /// <summary>
        /// データ送信 UDP DestinationIPAddress
        /// </summary>
        IPAddress _DataTransferUdpDestinationIPAddress = IPAddress.Parse("203.0.113.2");

        /// <summary>
        /// データ送信 UDP DestinationPortNo
        /// </summary>
        int _DataTransferUdpDestinationPort;

        /// <summary>
        /// データ送信 Transfer Data
        /// </summary>
        DataTransferTransferDataEnum _DataTransferTransferData;

        /// <summary>
        /// データ送信 ThinningOut
        /// </summary>
        int _DataTransferThinningOut;

        /// <summary>
        /// データ送信 TimeStamp
        /// </summary>
        bool _DataTransferTimeStamp;

        /// <summary>
        /// データ送信 Source
        /// </summary>
        SampleDataSend _SampleDataSend;

        /// <summary>
        /// A StorageFolder field is null until assigned.
        /// </summary>
        StorageFolder _DataFolder;
        /// <summary>
        /// メディアタイプ
        /// </summary>
        public SelectMediaTypeEnum MediaSelectType;
        /// <summary>
        /// Public and null until assigned.
        /// </summary>
        public StorageFolder ViewerMediaDataFolder;

        /// <summary>
        /// Paramter Folder
        /// </summary>
        StorageFolder _ParameterFolder;

        /// <summary>
        /// Setting Folder
        /// </summary>
        StorageFolder _SettingFolder;

        /// <summary>
        /// 測定記録データFolder
        /// </summary>
        StorageFolder _RecordFolder;

        /// <summary>
        /// File managers are public fields, null until created.
        /// </summary>
        public ConfigFileManage ConfigFileManage;
        public CsvFileManage CsvFileManage;
        public PdfFileManage PdfFileManage;

        public UctlSettingFileControlDialog FileControlDialogForFileManagement;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _RecoveryExeFlag;

        /// <summary>
        /// FTP Client
        /// </summary>
        public FTPClient FTPClient;

        /// <summary>
        /// FTP サーバーのファイル管理ビューリスト記録データ格納配列
        /// </summary>
        public List<FTPClient.FTPItemInfo> FTPRecordDataList;
        /// <summary>
        /// FTP サーバーのファイル管理ビューリスト スクリーンショット格納配列
        /// </summary>
        public List<FTPClient.FTPItemInfo> FTPScreenshotDataList;

        /// <summary>
        /// FTP サーバーのファイル管理ビューリスト 環境設定データ格納配列
        /// </summary>
        public List<FTPClient.FTPItemInfo> FTPEnvDataList;

        /// <summary>
        /// FTP サーバーのファイル管理ビューリスト CSVデータ格納配列
        /// </summary>
        public List<FTPClient.FTPItemInfo> FTPCSVDataList;

        /// <summary>
        /// FTP サーバーのファイル管理ビューリスト PDFデータ格納配列
        /// </summary>
        public List<FTPClient.FTPItemInfo> FTPPdfDataList;

        /// <summary>
        /// 測定機器接続先最大容量
        /// </summary>
        public const int NumberofConnectionTarget = 5;

        /// <summary>
        /// ViewModelのプロパティ：接続履歴リストコレクション格納先
        /// </summary>
        public ObservableCollection<ViewerConnectParameter> _ConnectionTargetList;

        /// <summary>
        /// ViewModelのプロパティ：接続先
        /// </summary>
        ViewerConnectParameter _ConnectionTarget;

        /// <summary>
        /// 背景色
        /// 記録
        /// </summary>
        int _BackgroundColor_Red_Record;
        /// <summary>
        /// Record background color is held as three ints. Windows.UI.Color takes byte channels, so
        /// building a color from them needs a cast.
        /// </summary>
        int _BackgroundColor_Green_Record;
        /// <summary>
        /// Blue part of the record background.
        /// </summary>
        int _BackgroundColor_Blue_Record;
        /// <summary>
        /// 背景色
        /// 再生
        /// </summary>
        int _BackgroundColor_Red_Replay;
        /// <summary>
        /// Replay background color, with the same int layout as the record one.
        /// </summary>
        int _BackgroundColor_Green_Replay;
        /// <summary>
        /// Blue part of the replay background.
        /// </summary>
        int _BackgroundColor_Blue_Replay;
        /// <summary>
        /// 背景色
        /// </summary>
        public SolidColorBrush _BackgroundColorBrush;
        /// <summary>
        /// Sampling frequency lists for memory and SSD, null until created.
        /// </summary>
        ObservableCollection<SamplingTime> _MemorySamplingFreqList;
        ObservableCollection<SamplingTime> _SsdSamplingFreqList;

        /// <summary>
        /// Public sheet collections for the normal and replay cases, null until created.
        /// </summary>
        public ObservableCollection<Sheet> SheetSettingArray;
        public ObservableCollection<Sheet> SheetSettingArrayReplay;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool _SheetChangeBtnIsEnable;

        /// <summary>
        /// A bool, starting false.
        /// </summary>
        bool _PDFPassword;
        #endregion
        #endregion

        #region Private members.
        // Storage card remaining size update timer
        private Timer StorageRemainingUpdateTimer;
        // Stored as capacity and free space when the drive cannot be read: no drive has this size.
        private const ulong cUnknownSpaceValue = ulong.MaxValue;

        // 印字データ保持変数 (the ring and the staging read buffer have ReplayDataRead's sizes: the
        // same recorded files, read the same way)
        public byte[] PrinterRecordDataBuffer = new byte[5800000];

        // 印刷用記録データ を作成した最大記録長
        public long PrinterRecordReadSize;

        // 印刷用の記録データにオーバーラップ付加すべきサンプル数の算出のためのYT画面の記録長
        public long PrinterRecordYTReadSize;

        /// <summary>
        /// Printer read state: a buffer index, a file index, a read index and a lock object.
        /// prtReadBuf is exactly half of PrinterRecordDataBuffer: 2,900,000 × 2 = 5,800,000 bytes.
        /// </summary>
        public int prtRecDataIndex;
        int prtRecDataFileIndex;
        int prtRecReadIndex;
        /// <summary>
        /// A plain object created with the view model, usable as a Monitor lock target for the
        /// printer buffer fields.
        /// </summary>
        object prtRecordDataBufferlock = new object();
        /// <summary>
        /// Allocated when the view model is constructed, as all field initializers here are.
        /// </summary>
        byte[] prtReadBuf = new byte[2900000];
        /// <summary>
        /// An unsigned 64-bit position, so it can never go negative.
        /// </summary>
        ulong prtPos;
        /// <summary>
        /// Two RecordedDataFile slots, prtFile and prtFile2.
        /// </summary>
        RecordedDataFile prtFile;
        RecordedDataFile prtFile2;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        int prtDataSize;
        /// <summary>
        /// Starts false.
        /// </summary>
        bool PrinterPointReadRequest;

        /// <summary>
        /// Pre-read status and control for the printer path: a status value, a stop request flag
        /// and a finish flag. Both flags start false.
        /// </summary>
        public RecodDataPreReadStatus PrtPreReadStatus;
        public bool ReqPrtPreReadStop;
        public bool PrtPreReadFinishFlg;
        /// <summary>
        /// A counter starting at 0. The name is used as it stands.
        /// </summary>
        int prtPreReadEndWatiCount;



        // SSD用記録データ保持変数
        public byte[] SSDRecordDataBuffer = new byte[5800000];
        /// <summary>
        /// The SSD group repeats the printer group field for field, with the same buffer sizes.
        /// With both groups, construction allocates 5,800,000 × 2 + 2,900,000 × 2 = 17,400,000
        /// bytes.
        /// </summary>
        public long SSDRecordReadSize;
        // SDD用の再生YT記録データ保持変数
        public long SSDRecordYTReadSize;
        /// <summary>
        /// SSD indexes and lock object, parallel to the prt fields.
        /// </summary>
        public int ssdRecDataIndex;
        int ssdRecDataFileIndex;
        int ssdRecReadIndex;
        /// <summary>
        /// A separate lock object from prtRecordDataBufferlock, so locking one buffer does not
        /// block the other.
        /// </summary>
        object ssdRecordDataBufferlock = new object();
        byte[] ssdReadBuf = new byte[2900000];
        /// <summary>
        /// Unsigned position, like prtPos.
        /// </summary>
        ulong ssdPos;
        /// <summary>
        /// Two RecordedDataFile slots, as for the printer.
        /// </summary>
        RecordedDataFile ssdFile;
        RecordedDataFile ssdFile2;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        int ssdDataSize;
        /// <summary>
        /// SSD pre-read status and flags, in the same order as the printer ones.
        /// </summary>
        public RecodDataPreReadStatus SsdPreReadStatus;
        public bool SsdPreReadFinishFlg;
        public bool ReqSsdPreReadStop;

        /// <summary>
        /// Public and null until assigned.
        /// </summary>
        public byte[] pointsubbuffer;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        ulong ssdPreReadFileSize;

        /// <summary>
        /// Starts at FooterStatusEnum's zero value.
        /// </summary>
        FooterStatusEnum footerStatus;

        /// <summary>
        /// System.Timers.Timer instances, null until created. Elapsed runs on a thread-pool thread
        /// unless SynchronizingObject is set.
        /// </summary>
        Timer PrinterRecordDataPreReadTimer;
        Timer SSDRecordDataPreReadTimer;

        /// <summary>
        /// Null until assigned, like TEDSReading, BAL and Bridge below.
        /// </summary>
        ZeroCancel ZeroCancel;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        TEDSReading TEDSReading;

        /// <summary>
        /// BAL and Bridge fields use their type names as field names, so inside this class those
        /// bare names resolve to the fields.
        /// </summary>
        BAL BAL;
        Bridge Bridge;

        /// <summary>
        /// Public and null until assigned.
        /// </summary>
        public UctlPrintErrorDialogBox PrintErrorDialog;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool notRecord;
        bool RecordClosedEventEnd;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        int cnt;
        /// <summary>
        /// Stop and Doing flags for each pre-read timer, all public and starting false.
        /// </summary>
        public bool PrinterRecordDataPreReadTimer_Stop;
        public bool PrinterRecordDataPreReadTimer_Doing;
        public bool SSDRecordDataPreReadTimer_Stop;
        public bool SSDRecordDataPreReadTimer_Doing;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int numberOfRecordStart;

        /// <summary>
        /// Starts false. The name is used as it stands.
        /// </summary>
        bool shutDwonDialogStatus;

        #endregion

        #region 印刷と記録トリガの連係ロジック
        /// <summary>
        /// 印刷可能
        /// SendCommand::Print
        /// </summary>
        bool _PrinterAviable;
        /// <summary>
        /// Print and test-print flags all start false.
        /// </summary>
        bool _PrintScreenShotEnable;
        bool _TestPrintStartIsChecked;
        bool _TestPrintStopIsChecked;
        bool _TestPrintStartEnable;
        /// <summary>
        /// A System.Timers.Timer, null until created.
        /// </summary>
        Timer PrintKeyLongClickCheckTimer;

        /// <summary>
        /// Null until a Stopwatch is created.
        /// </summary>
        Stopwatch raEventSw;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool reservedTestPrintStop;
        /// <summary>
        /// Feed and text-printing flags start false; text printing has Monitor and Saisei copies.
        /// </summary>
        bool _PrintFeedingEnabled;
        bool _TextPrintingEnabledMonitor;
        bool _TextPrintingEnabledSaisei;

        /// <summary>
        /// Public and starts at the enum's zero value.
        /// </summary>
        public PrintAnotationType ReqPrintAnotation;

        /// <summary>
        /// Null until created.
        /// </summary>
        Timer PrintLoopTimer;



        /// <summary>
        /// Null until created.
        /// </summary>
        Stopwatch printSw;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        long printPt;



        /// <summary>
        /// Test print, feed and previous print key status values, each starting at its enum's zero
        /// value.
        /// </summary>
        TestPrintStatusEnum testPrintStatus;

        /// <summary>
        /// Starts at FeedStatusEnum's zero value.
        /// </summary>
        FeedStatusEnum FeedStatus;

        /// <summary>
        /// Starts at PrintKeyStatusEnum's zero value.
        /// </summary>
        PrintKeyStatusEnum prePrintStatus;



        /// <summary>
        /// Null until set.
        /// </summary>
        string testPrintHeaderString;
        #endregion



        #region 印刷処理
        /// <summary>
        /// Win2D geometry and text layouts for printing. They are null until created, so drawing
        /// with them needs them built first.
        /// </summary>
        public Microsoft.Graphics.Canvas.Geometry.CanvasGeometry PrintMarkGeometry;
        public Microsoft.Graphics.Canvas.Text.CanvasTextLayout TrgTextLayoutForPrint;
        public Microsoft.Graphics.Canvas.Text.CanvasTextLayout MarkTextLayoutForPrint;

        /// <summary>
        /// Null until created.
        /// </summary>
        public Microsoft.Graphics.Canvas.Brushes.CanvasImageBrush WaveFillBrush;

        #endregion

        /// <summary>
        /// Null until created.
        /// </summary>
        Timer ErrorCheckLoopTimer;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool SendCmdSamplingTimeEnable;
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool firstUpdatedRecordDataInfos;

        /// <summary>
        /// Public and starts false; the two update flags below also start false.
        /// </summary>
        public bool folderchanged;
        bool kirokuManageUpdated;
        bool recordDataSelectUpdated;
        /// <summary>
        /// Pages are numbered from 1, so this starts at 1 while _RecordDataPageCount starts at 0:
        /// page 1 of 0 until a count is set.
        /// </summary>
        int _RecordDataPageNo = 1;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _RecordDataPageCount;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int _RecordDataCount;

        /// <summary>記録データ一覧の表示中のページ番号 (1 から)</summary>
        public int RecordDataPageNo
        {
            // Reads the backing field as is, with no range check against RecordDataPageCount.
            get => _RecordDataPageNo;
            // Prism's SetProperty stores the value and raises PropertyChanged only when it differs
            // from the current one. Setting 1 again while on page 1 sends no notification.
            set => SetProperty(ref _RecordDataPageNo, value);
        }

        /// <summary>記録データ一覧のページ数</summary>
        public int RecordDataPageCount
        {
            // The setter does not clamp RecordDataPageNo, so lowering the count can leave the page
            // number above it.
            get => _RecordDataPageCount;
            // Notifies only on change, like the page number setter.
            set => SetProperty(ref _RecordDataPageCount, value);
        }

        /// <summary>記録データの件数</summary>
        public int RecordDataCount
        {
            // Stored and notified independently of the page fields; nothing here derives one from
            // the other.
            get => _RecordDataCount;
            // Notifies only on change.
            set => SetProperty(ref _RecordDataCount, value);
        }

        /// <summary>
        /// ロードした記録データの範囲の表示用
        /// </summary>
        string _LoadedRecordDataRange;

        /// <summary>
        /// Starts false.
        /// </summary>
        bool StopUpdateRecordDataInfos;

        /// <summary>記録データ一覧の更新中 (一覧の画面も読む)</summary>
        public bool updatingRecordDataInfos;
        /// <summary>
        /// Starts false, like the public updatingRecordDataInfos.
        /// </summary>
        bool WaitingUpdateRecordDataInfos;

        /// <summary>
        /// 印刷プレビュー
        /// </summary>
        UctlPrintPreviewDialog printPreviewDialog;
    }
}
