namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// 画面の表示状態。Normal (0) は計測も再生もしていない待機状態で、設定を編集できる。
        /// Stop, Ready, Setting … はほかのファイルが同じ待機状態を呼ぶ名前。
        /// </summary>
        public enum GUIDisplayStateEnum
        {
            Normal,
            Monitor,
            Record,
            Replay,
            /// <summary>記録が終了した後の記録ファイル停止状態</summary>
            Kiroku,
            /// <summary>再生が終了した後の再生ファイル停止状態</summary>
            Saisei,
            Wait,
            PowerPulse,
            ManualProductionPanelDisp,
            DisplayPager,
            YTRND,
            Offline,
            Display,
            SaveFile,
            Other,
            SubWindow,

            Stop = Normal,
            Ready = Normal,
            Disable = Normal,
            Edit = Normal,
            Setting = Normal,
            Setting_9 = Normal,
            State0_Start = Normal,
            NormalMode = Normal,
            Init = Normal,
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

            Off = Waiting,
            OFF = Waiting,
            Idle = Waiting,
            None = Waiting,
            Stop = Waiting,
            Invalid = Waiting,
            WaitForPrint = Waiting,
        }

        /// <summary>
        /// 計測状態。Idle (0) は計測していない状態。StartReady から EndSecond までが
        /// 記録開始中～記録終了前 (宣言順に意味がある)。
        /// </summary>
        public enum MeasureStateEnum
        {
            Idle,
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
    }
}
