/*
 * Declares the nested enums and one flag class that the main view model uses to name its display,
 * measurement, print, feed, record-preset and data-transfer states. Many enums add alias members
 * that reuse an existing value, so several names compare equal. A number read back from a file or
 * the device then matches whichever alias the caller writes. Where a summary says that values
 * travel as numbers, or that declaration order has meaning, each member's position is part of the
 * contract. Inserting or reordering members then changes what stored or exchanged numbers mean.
 */
using Omniace.Models;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// 画面の表示状態。Normal は計測も再生もしていない待機状態で、設定を編集できる:
        /// 本体はその間モニタしているので Monitor と同じ値 (UpdateGUIDisplayState が設定するのは Monitor)。
        /// Stop, Ready, Setting … はほかのファイルが同じ待機状態を呼ぶ名前。
        /// </summary>
        public enum GUIDisplayStateEnum
        {
            /// <summary>
            /// Without explicit values the members count up from 0 in declaration order: Monitor 0,
            /// Record 1, Replay 2, and so on through SubWindow 13.
            /// </summary>
            Monitor,
            Record,
            Replay,
            /// <summary>記録が終了した後の記録ファイル停止状態</summary>
            Kiroku,
            /// <summary>再生が終了した後の再生ファイル停止状態</summary>
            Saisei,
            Wait,
            PowerPulse,
            DisplayPager,
            YTRND,
            Offline,
            Display,
            SaveFile,
            Other,
            SubWindow,

            /// <summary>
            /// Every alias below resolves to 0, so Normal == Monitor == Stop is true. Two of these
            /// names as case labels in one switch do not compile, and Enum.ToString on 0 may return
            /// any of them.
            /// </summary>
            Normal = Monitor,
            Stop = Normal,
            Ready = Normal,
            Disable = Normal,
            Edit = Normal,
            Setting = Normal,
            Setting_9 = Normal,
            State0_Start = Normal,
            NormalMode = Normal,
            Init = Normal,
            ManualProductionPanelDisp = Normal,
            Monitoring = Monitor,
        }

        /// <summary>
        /// 記録先の種類 (設定ファイルには名前で書かれる)
        /// </summary>
        public enum RecordType
        {
            Printer,
            SSD,
            Memory,
        }

        /// <summary>
        /// 印字キーと印字処理の状態。宣言順に意味がある: YTMonitorPrintStopChecking より下は
        /// 印字していない状態、YTMonitorPrintStopChecking から FooterPagePrintingSaisei までが
        /// 印字中、Feeding 以上が紙送りとテスト印字。
        /// </summary>
        public enum PrintKeyStatusEnum
        {
            /// <summary>
            /// Values run from Waiting 0 to TestPrinting 22. The printing range in the summary is 4
            /// (YTMonitorPrintStopChecking) to 19 (FooterPagePrintingSaisei), and Feeding is 20, so
            /// a member inserted in between shifts every later number and every range comparison
            /// built on them.
            /// </summary>
            Waiting,
            JudgingLongShortPress,
            LongPressed,
            ShortPressed,
            YTMonitorPrintStopChecking,
            YTRecordPrintStopChecking,
            YTCursorPrintStopChecking,
            YTScrollMonitorPrinting,
            YTScrollRecordPrinting,
            YTScrollCursorPrinting,
            YTFramePrinting,
            XYPrinting,
            FFTPrinting,
            ScreenShotPrinting,
            HeaderPagePrinting,
            AnotationPagePrinting,
            FooterPagePrinting,
            HeaderPagePrintingSaisei,
            AnotationPagePrintingSaisei,
            FooterPagePrintingSaisei,
            Feeding,
            SpecifiedLengthFeeding,
            TestPrinting,

            /// <summary>
            /// All seven aliases equal Waiting (0), so a test such as PrintStatus == Waiting also
            /// holds for Off, Idle, Stop and the rest.
            /// </summary>
            Off = Waiting,
            OFF = Waiting,
            Idle = Waiting,
            None = Waiting,
            Stop = Waiting,
            Invalid = Waiting,
            WaitForPrint = Waiting,
        }

        /// <summary>
        /// 計測状態。Idle は記録していない状態: 本体はその間モニタしているので Monitor と同じ値
        /// (遷移は Monitor へ戻る)。StartReady から EndSecond までが
        /// 記録開始中～記録終了前 (宣言順に意味がある)。
        /// </summary>
        public enum MeasureStateEnum
        {
            /// <summary>
            /// Monitor is 0 and Adjuster is 10. StartReady aliases HeaderPrinting (1) and EndSecond
            /// aliases RecordPreProc (4), so the summary's range covers values 1 to 4 and leaves
            /// out Record (5), even though Measuring is its alias.
            /// </summary>
            Monitor,
            HeaderPrinting,
            RecordWait,
            RecordTriggerWait,
            RecordPreProc,
            Record,
            FooterPrinting,
            Saving,
            RecFileCopy,
            Replay,
            Adjuster,

            /// <summary>
            /// Idle, the stop-like names and the three Monitoring names all equal 0, the same as
            /// Monitor.
            /// </summary>
            Idle = Monitor,
            Stop = Idle,
            STOP = Idle,
            MST0 = Idle,
            Ready = Idle,
            Waiting = Idle,
            StartReady = HeaderPrinting,
            EndSecond = RecordPreProc,
            Measuring = Record,
            MonitoringPP = Monitor,
            MonitoringSSD = Monitor,
            MonitoringMemory = Monitor,
        }

        /// <summary>
        /// YT 画面の X 軸の表記 (設定ファイルには数値で書かれる)
        /// </summary>
        public enum XAxisNotationEnum
        {
            /// <summary>
            /// Because these are stored as numbers, Time 0, Date 1, Point 2 and Div 3 must keep
            /// their positions; RecTime is another name for 0.
            /// </summary>
            Time,
            Date,
            Point,
            Div,

            RecTime = Time,
        }

        /// <summary>
        /// 外部メディアへコピーする対象
        /// </summary>
        public enum MediaCopyModeEnum
        {
            /// <summary>
            /// None is 0, which is also the default value of an unassigned field of this type.
            /// </summary>
            None,
            Record,
            Pdf,
            Image,
            Csv,
            Config,
            PrintText,
        }

        /// <summary>
        /// SSD 記録データの型。値は本体へそのまま送られる (Normal=0, PP=1)。
        /// </summary>
        public enum DataType
        {
            Normal = 0,
            PP = 1,
        }

        /// <summary>ペンレコ・紙送りキーの予約 (印字ループが次の周回で処理する)</summary>
        public enum ReservedPenRecFeedEnum
        {
            /// <summary>
            /// OFF is 0, so the default value of this type means no key is reserved.
            /// </summary>
            OFF,
            StartPenrec,
            StopPenrec,
            StartFeed,
            StopFeed,
            StopPenrecNextFeed,
            StopFeedNextPenrec,
        }

        /// <summary>記録データ先読みの状態</summary>
        public enum RecodDataPreReadStatus
        {
            WaitingRead,
            Reading,
            StopeRequest,
            StopingRead,
            StopingProcessing,
            StopedRead,
        }

        /// <summary>印字を始めた操作の出どころ (キー、外部信号、UIFコマンド)</summary>
        public enum PrintCtrlType
        {
            KEY,
            SIG,
            UIF,
        }

        /// <summary>印字するページの種類 (ヘッダ、アノテーション、フッタ、再生側はSaisei)</summary>
        public enum PrintAnotationType
        {
            None,
            Header,
            Anotation,
            Footer,
            HeaderSaisei,
            AnotationSaisei,
            FooterSaisei,

            /// <summary>
            /// Non is a second name for None (0), so both spellings compare equal.
            /// </summary>
            Non = None,
        }

        /// <summary>フッタに表示している内容</summary>
        public enum FooterStatusEnum
        {
            Menu,
            Thumbnail,
            Cursor,
            PenRec,
        }

        /// <summary>テスト印字の状態</summary>
        public enum TestPrintStatusEnum
        {
            /// <summary>
            /// Waiting is 0 and Closeing is 4; OFF below is another name for 0.
            /// </summary>
            Waiting,
            WaitHeaderInfo,
            HeaderPrinting,
            TestPatternPrinting,
            Closeing,

            OFF = Waiting,
        }

        /// <summary>紙送りの状態</summary>
        public enum FeedStatusEnum
        {
            Waiting,
            Feeding,
            Closeing,
        }

        /// <summary>サムネイルの拡大率 (GetThumbnailScaleIndex の順)</summary>
        public enum ThumbnailScaleEnum
        {
            Scale10,
            Scale20,
            Scale50,
            Scale100,
            ScaleRecWhole,
        }

        /// <summary>
        /// CH名の印字位置。本体とのやり取りでは 0, 1 (Right, Left はその別名)。
        /// </summary>
        public enum ChNamePrintPositionEnum
        {
            Center = 0,
            ZeroPoint = 1,

            /// <summary>
            /// Right equals Center (0) and Left equals ZeroPoint (1), so converting 1 back to this
            /// enum gives a value equal to both Left and ZeroPoint.
            /// </summary>
            Right = Center,
            Left = ZeroPoint,
        }

        /// <summary>
        /// トリガの論理 (OR, AND) と、トリガのピボットのタブ番号 (Stop, Start, Memory)
        /// </summary>
        public enum TriggerModeEnum
        {
            OR = 0,
            AND = 1,

            /// <summary>
            /// Stop shares the value 1 with AND, so TriggerModeEnum.AND == TriggerModeEnum.Stop is
            /// true and a stored 1 cannot say by itself whether it means the logic or the tab.
            /// Start is 2 and Memory is 3.
            /// </summary>
            Stop = 1,
            Start = 2,
            Memory = 3,
        }

        /// <summary>データ伝送の期間 (本体とは数値でやり取り、設定ファイルには名前) と伝送する対象</summary>
        public enum DataTransferModeEnum
        {
            /// <summary>
            /// Numbers exchanged with the device follow declaration order: Always 0, Recording 1,
            /// Manual 2, All 3, Saisei 4, Record 5.
            /// </summary>
            Always,
            Recording,
            Manual,
            All,
            Saisei,
            Record,
        }

        /// <summary>小数点の表記 (設定画面のコンボボックスの順)</summary>
        public enum DecimalPointNotationEnum
        {
            /// <summary>
            /// Dot is 0 and Comma is 1, matching the combo box index.
            /// </summary>
            Dot,
            Comma,
        }

        /// <summary>
        /// ファイルのコピー先・一覧元のメディア。Memory, Control, ViewerUsb はほかのファイルが
        /// ローカルのメディア (USB/SD) を呼ぶ名前なので LocalDrive と同じ値。
        /// </summary>
        public enum SelectMediaTypeEnum
        {
            /// <summary>
            /// LocalDrive is 0 and ViewerFTP is 1, and all three aliases below are 0.
            /// </summary>
            LocalDrive,
            ViewerFTP,

            Memory = LocalDrive,
            Control = LocalDrive,
            ViewerUsb = LocalDrive,
        }

        /// <summary>SSD記録データを開いた画面</summary>
        public enum FuncType
        {
            Yt,
            Xy,
            Fft,
        }

        /// <summary>
        /// 印字テキストを読み込む先 (設定ファイルの target と同じ: 1 モニタ、0 再生、それ以外は比較用)
        /// </summary>
        public enum EditPrintMenuMode
        {
            /// <summary>
            /// Only 0 and 1 have names. Any other target number converted to this enum is still a
            /// legal value, but it has no name.
            /// </summary>
            EditPrintSaisei = 0,
            EditPrintAnnotation = 1,
        }

        /// <summary>
        /// 記録設定画面のプリセット。単独のプリセットは 1 ビットずつ、組合せのプリセットはその部分の OR
        /// (UpdateSettingKirokuPresetText がビットで名前を決める)。RA3100RecordParameter.PresetEnum とは名前で対応し、数値では使わない。
        /// </summary>
        public enum PresetType
        {
            /// <summary>
            /// Notset is -1, whose two's-complement form has every bit set. A bit test such as
            /// (value &amp; StartTime) != 0 is therefore true for Notset, so a bit test alone
            /// cannot tell Notset from a preset that contains that bit.
            /// </summary>
            Notset = -1,
            /// <summary>
            /// Single presets are separate bits: Normal 1, StartTime 2, StartTrigger 4,
            /// IntervalTime 8, WindowRecord 16, Custom 32. Each combination is the sum of its bits,
            /// e.g. StartTime | StartTrigger = 6 and all three together = 14.
            /// </summary>
            Normal = 1 << 0,
            StartTime = 1 << 1,
            StartTrigger = 1 << 2,
            IntervalTime = 1 << 3,
            StartTimeStartTrigger = StartTime | StartTrigger,
            StartTriggerIntervalTime = StartTrigger | IntervalTime,
            StartTimeIntervalTime = StartTime | IntervalTime,
            StartTimeStartTriggerIntervalTime = StartTime | StartTrigger | IntervalTime,
            WindowRecord = 1 << 4,
            Custom = 1 << 5,
        }

        /// <summary>
        /// カスタムプリセットの組合せ。値は CustomPattern の行番号 (名前が有効な機能を表す)。
        /// R&amp;D モードは Normal_RepeatRecord～Normal_StartTrig_StopTrig_RepeatRecord を、
        /// MFG モードは Interval と Interval_StartTrig～StartTime_StartTrig_Interval を隠す。
        /// </summary>
        public enum CustomPatternEnum
        {
            /// <summary>
            /// Rows run from 0 to 16 (WindowRecord) and NumberOfCustomPattern is 17, the row count;
            /// a new pattern placed before it keeps that count correct. Under the summary's rule,
            /// R&amp;D mode hides rows 4 to 7 and MFG mode hides rows 12 to 15.
            /// </summary>
            Normal,
            Normal_StartTrig,
            Normal_StopTrig,
            Normal_StartTrig_StopTrig,
            Normal_RepeatRecord,
            Normal_StartTrig_RepeatRecord,
            Normal_StopTrig_RepeatRecord,
            Normal_StartTrig_StopTrig_RepeatRecord,
            StartTime,
            StartTime_StartTrig,
            StartTime_StopTrig,
            StartTime_StartTrig_StopTrig,
            Interval,
            Interval_StartTrig,
            StartTime_Interval,
            StartTime_StartTrig_Interval,
            WindowRecord,
            NumberOfCustomPattern,
        }

        /// <summary>CustomPattern の列 (カスタムプリセットのボタンと同じ順)</summary>
        public enum CustomPatternParam
        {
            /// <summary>
            /// Columns 0 to 5 index into one row of CustomPattern.
            /// </summary>
            StartTrigerEnable,
            StopTrigerEnable,
            RepeatRecordEnable,
            IntervalTimeEnable,
            StartTimeEnable,
            WindowRecordEnable,
        }

        /// <summary>データ伝送の対象 (本体とは数値、設定ファイルには名前でやり取り)</summary>
        public enum DataTransferTargetEnum
        {
            /// <summary>
            /// PRINTER is 0 and SSD is 1. The property handler casts this value by number to
            /// DataTransfer.TargetEnum, so both enums need the same order.
            /// </summary>
            PRINTER,
            SSD,
        }

        /// <summary>データ伝送のプロトコル</summary>
        public enum DataTransferProtocolEnum
        {
            /// <summary>
            /// Cast by number to DataTransfer.ProtocolEnum: TCP is 0 and UDP is 1.
            /// </summary>
            TCP,
            UDP,
        }

        /// <summary>伝送するデータ (間欠、連続)</summary>
        public enum DataTransferTransferDataEnum
        {
            /// <summary>
            /// Cast by number to DataTransfer.TransferDataEnum: Intermittent is 0 and Continuous is
            /// 1.
            /// </summary>
            Intermittent,
            Continuous,
        }

        /// <summary>
        /// サンプリングの表示 (0 は周波数・速度、1 は周期。設定ファイルには数値で書かれる)
        /// </summary>
        public enum SamplingDisplayModeEnum
        {
            /// <summary>
            /// Frequency is 0 and Period is 1; KILO_SPS is another name for 0.
            /// </summary>
            Frequency,
            Period,

            KILO_SPS = Frequency,
        }

        /// <summary>選択中の Div/Sec プリセットボタン (SetDivsecPresetBtnFromNo の番号、1 から)</summary>
        public enum PenrecSelectBtn
        {
            /// <summary>
            /// Only button number 1 has a name here; other numbers are still valid values of this
            /// type.
            /// </summary>
            ON_Div1 = 1,
        }

        /// <summary>UI コマンドのメッセージを囲む制御文字 (STX で始まり ETX で終わる)</summary>
        public enum AsciiEnum
        {
            Stx = 0x02,
            Etx = 0x03,
        }

        /// <summary>ダイアログで押されたボタン (DialogBoxOkCancelBtnClickEventArgs)</summary>
        public enum OkCancel
        {
            /// <summary>
            /// OK is 0, so an unassigned field of this type reads as OK, not Cancel.
            /// </summary>
            OK,
            Cancel,
        }

        /// <summary>
        /// UI コマンドで受けたデータ形式変更の対象 (メモリ、SSD、プリンタ)。true の記録先が変更される。
        /// </summary>
        public class DMADataFormatChangedStatus
        {
            /// <summary>
            /// Each flag defaults to false, so a new instance marks no destination as changed until
            /// its setters run.
            /// </summary>
            public bool Memory { get; set; }
            public bool SSD { get; set; }
            public bool Printer { get; set; }
        }
    }
}
