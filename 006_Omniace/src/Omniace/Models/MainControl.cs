/*
 * Builds the live RA3100 structure and a second RA3100ForSaisei structure, creates the
 * communication object and the LED controller, then connects according to App.UIFMode. Standalone
 * connects to the main unit, the built-in printer and the binary data server over loopback. Viewer
 * instead sends an echo probe on the viewer command port. Initialize is async void, so callers
 * cannot await it; they learn it finished only through the MainControl bit in
 * App.InitializeSequence and the FinishedInitialization event, and both are skipped when a
 * Standalone connection fails.
 */
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Threading.Tasks;
using static Omniace.Models.ComRACentral;


namespace Omniace.Models
{
    /// <summary>
    /// メインコントロールクラス
    /// </summary>
    public class MainControl
    {
        /// <summary>
        /// 初期化終了時のイベント
        /// </summary>
        public event EventHandler<EventArgs> FinishedInitialization;

        /// <summary>
        /// RA3000本体構造体
        /// </summary>
        public RA3100Structure RA3100
        {
            get; private set;
        }

        /// <summary>
        /// Replaced with a new instance on every InitializeRA3100ForSaisei call rather than updated
        /// in place.
        /// </summary>
        public RA3100Structure RA3100ForSaisei
        {
            get; private set;
        }

        /// <summary>
        /// Printer/SSD channel-setting flags; MainPageViewModel.RA3100Status_RecordStadbyEvent clears them.
        /// </summary>
        public bool SettingPrinterChannel { get; set; }
        public bool SettingSsdChannel { get; set; }

        /// <summary>
        /// RA3000本体通信
        /// </summary>
        public ComRACentral ComRACentral
        {
            get;set;
        }

        /// <summary>
        /// LEDコントロールクラス
        /// </summary>
        public LedControl LedControl
        {
            get;set;
        }

        /// <summary>
        /// 機能管理クラス
        /// </summary>
        public ExtControl ExtControl
        {
            get;set;
        }

        /// <summary>
        /// 内部プリンタ
        /// </summary>
        public RAPrinter BuiltInPrinter
        {
            get;set;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mainPageViewModel"></param>
        public async void Initialize(MainPageViewModel mainPageViewModel)
        {
            // RA3100 must exist before LedControl is built, because the LedControl constructor
            // subscribes to RA3100.RA3100Event at once.
            RA3100 = new RA3100Structure();
            RA3100.RecordDataInfo = new RecordDataInfo();
            InitializeRA3100ForSaisei();
            //RA3000本体通信クラスを作成
            ComRACentral = new ComRACentral() ;
            //RA3000本体が接続完了して、スロットが認識されたタイミングで、構造体を渡したいので生成して渡します。

            //パネルのLEDを制御するクラスを作成
            
            LedControl = new LedControl(RA3100,ComRACentral);
            //ViewModelを渡してRA3000本体からの受信に使用できるようにする
            ComRACentral.MainPageViewModel = mainPageViewModel;
            //RA3100本体との接続
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // In Standalone mode a nonzero result ends start-up here, so FinishedInitialization is
                // never raised and the printer and ExtControl are not created.
                if (await ComRACentral.Connect("127.0.0.1",
                    3000,
                    3002,
                    9002,
                    RA3100,mainPageViewModel) != 0)
                {
                    return;
                }
            }

            // The probe's outcome is reported only through ViewerConnectedFlag; start-up continues
            // either way.
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                // The empty catch swallows any failure of the probe, such as no listener on the
                // port, so the flag simply stays false.
                try
                {
                    var ret= await ComRACentral.MainUnitSendCmdBusyRetry(Constant.ViewerCmdPortNumber, System.Net.IPAddress.Parse("127.0.0.1"), CommandCode.V01, "echo Hello World");
                    // Only an ACK sets the flag; any other result leaves it unchanged.
                    if (ret.Item2.Ret== ComRACentral.CmdResult.Result.ACK)
                    {
                        mainPageViewModel.ViewerConnectedFlag = true;
                    }
                }
                catch
                {
                }
            }
            // Runs in every mode, after the mode-specific connection handling.
            RA3100ForSaisei.SetGBM(ComRACentral);

            //内部プリンターを作成し、ViewModelを渡して、情報を書き込み可能にする。
            BuiltInPrinter =new RAPrinter();
            BuiltInPrinter.MainViewModel = mainPageViewModel;

            //6001番ポートへVersion送信を行い、プリンターの存在確認を行います。存在すれば、0x0501(画像)と0x0801(文字)のふたつを受信するためのポートを開く
            RAPrinter.DataSpeed printSpeed = new RAPrinter.DataSpeed();
            // printSpeed is used only by the ConnectPrinter call below.
            printSpeed.SelectedDataSpeed = RAPrinter.DataSpeedEnum.S0_167Hz;

            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                if (await BuiltInPrinter.ConnectPrinter("127.0.0.1", 6001
                                            , 6000
                                            , printSpeed) != 0)
                {
                    // In Standalone a nonzero printer result still creates ExtControl before
                    // returning, so ExtControl exists but the binary server is never connected and
                    // FinishedInitialization is not raised.
                    ExtControl = new ExtControl(mainPageViewModel, ComRACentral);
                    return;
                }
            }
            // Reached in Viewer mode, and in Standalone once the printer has connected.
            ExtControl = new ExtControl(mainPageViewModel, ComRACentral);

            // The binary server connection is made only in Standalone mode.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                //バイナリデータサーバー用のポートへの接続を行います.RA3100がポート15002を開いて待ち受けている。
                await RA3100.RA3100Server.Connect();
            }

            //サーバーの接続が確立したところで少し待つ。ここで画面の準備が整うのを待つ
            await Task.Delay(500);
            //初期化完了のフラグを立てて、次へ進むトリガにします。
            App.InitializeSequence |= App.InitializeSequenceFlag.MainControl;
            // The OR keeps any sequence bits already set by other components. The null-conditional
            // call makes a missing subscriber harmless.
            FinishedInitialization?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Public, so it can be called again to swap in a fresh structure. Only the trigger
        /// parameter and the slot array are populated.
        /// </summary>
        public void InitializeRA3100ForSaisei()
        {
            RA3100ForSaisei = new RA3100Structure();
            // The event, memory status, record parameter and status members are left null, so code
            // reading them from RA3100ForSaisei gets null.
            RA3100ForSaisei.RA3100Event = null;
            RA3100ForSaisei.RA3100MemStatus = null;
            RA3100ForSaisei.RA3100RecordParameter = null;
            RA3100ForSaisei.RA3100Status = null;
            RA3100ForSaisei.RA3100TriggerParameter = new RA3100TriggerParameter();
            // Nine slots with indexes 0 to 8, each holding ModuleNone, marked Uninserted and FPGA
            // Supported.
            RA3100ForSaisei.Slot = new Slot[]
            {
                new Slot(0, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(1, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(2, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(3, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(4, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(5, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(6, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(7, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported),
                new Slot(8, new ModuleNone(),Slot.SlotStatus.Uninserted, Slot.FPGASupportStatus.Supported)
            };
        }

    }
}
