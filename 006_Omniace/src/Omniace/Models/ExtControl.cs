/*
 * Watches the built-in printer's response object and reports its error state to ComRACentral as
 * E14 and E11 commands. The constructor subscribes to PropertyChanged and then runs
 * CheckPrinterError once, and each relevant property change runs it again. CheckPrinterError
 * rebuilds the current error state and sends a command only when a value differs from the one last
 * sent. Each send holds ComRACentral.PrintingAsyncLock while it waits for the reply.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using Omniace.ViewModels;

namespace Omniace.Models
{
    /// <summary>
    /// 本体内蔵プリンタのエラー状態をコマンド送信する処理
    /// </summary>
    public class ExtControl
    {
        private MainPageViewModel MainPageViewModel;
        private ComRACentral ComRACentral;

        /// <summary>
        /// エラーステータスフラグのコマンド送信
        /// </summary>
        private bool UIErrCmdFlag;
        /// <summary>
        /// Last printing-error value sent. Both flags start false, so a first check that finds no
        /// error sends no E14 command.
        /// </summary>
        private bool PrtErrCmdFlag;

        /// <summary>
        /// 本体内蔵プリンタのエラーステータス
        /// </summary>
        [Flags]
        private enum PrintError
        {
            /// <summary>
            /// Each value is its own bit and they are combined with |=, so several errors can be
            /// set at once; for example, Motor and Chart together give 0x12.
            /// </summary>
            None = 0x00,
            System = 0x01,
            Motor = 0x02,
            HeadTemp = 0x04,
            HeadLock = 0x08,
            Chart = 0x10
        }

        /// <summary>
        /// エラーステータスコマンド送信制御用変数
        /// </summary>
        private PrintError PrintErrorCmdFlag;
        /// <summary>
        /// Rebuilt on every check, while PrintErrorCmdFlag keeps the value last logged so that the
        /// two can be compared.
        /// </summary>
        private PrintError PrintErrorFlag;

        // コンストラクタ
        public ExtControl(MainPageViewModel mainPageViewModel, ComRACentral comRACentral)
        {
            this.MainPageViewModel = mainPageViewModel;
            this.ComRACentral = comRACentral;

            // 本体内蔵プリンタのエラーの種類が変わったらエラーコマンド送信
            mainPageViewModel.MainControl.BuiltInPrinter.ResPrinter.PropertyChanged += ViewModel_BuiltInPrinter_ResPrinter_PropertyChanged;

            // 監視を開始してからエラーコマンド初回送信
            CheckPrinterError();
        }
        /// <summary>
        /// Runs the check only while a device is present, and only for the five error properties.
        /// Any other property name is ignored.
        /// </summary>
        private void ViewModel_BuiltInPrinter_ResPrinter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (MainPageViewModel.MainControl.BuiltInPrinter.Status != RAPrinter.PrinterFuncStatus.NoneDevice)
            {
                // プリンタ接続状態ならば
                if (e.PropertyName == "SystemError" ||
                    e.PropertyName == "MotorDriverErr" ||
                    e.PropertyName == "HeadTempError" ||
                    e.PropertyName == "HeadLockStatus" ||
                    e.PropertyName == "ChartStatus")
                {
                    // プリンタエラー状態変更ならエラーコマンド送信
                    CheckPrinterError();
                }
            }
        }
        /// <summary>
        /// Because this is async void, the constructor and the event handler carry on without
        /// waiting for the commands to finish.
        /// </summary>
        async private void CheckPrinterError()
        {
            bool UIerr = false;
            bool Prterr = false;

            // Cleared first so that only errors present in this check stay set.
            PrintErrorFlag = PrintError.None;

            // With no device, only the UI error is raised. Prterr and PrintErrorFlag stay cleared,
            // so a printing error sent earlier is reported as cleared.
            if (MainPageViewModel.MainControl.BuiltInPrinter.Status == RAPrinter.PrinterFuncStatus.NoneDevice)
            {
                // プリンタNone時はUIエラー
                UIerr = true;
            }
            else
            {
                // プリンタ接続状態ならいずれかのエラーで印刷エラー
                if (MainPageViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError)
                {
                    Prterr = true;
                    PrintErrorFlag |= PrintError.System;
                }

                if (MainPageViewModel.MainControl.BuiltInPrinter.ResPrinter.MotorDriverErr)
                {
                    Prterr = true;
                    PrintErrorFlag |= PrintError.Motor;
                }

                if (MainPageViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadTempError)
                {
                    Prterr = true;
                    PrintErrorFlag |= PrintError.HeadTemp;
                }

                if (MainPageViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadLockStatus)
                {
                    Prterr = true;
                    PrintErrorFlag |= PrintError.HeadLock;
                }

                if (MainPageViewModel.MainControl.BuiltInPrinter.ResPrinter.ChartStatus)
                {
                    Prterr = true;
                    PrintErrorFlag |= PrintError.Chart;
                }
            }

            // The flag is stored before the await, so a check that starts during the send already
            // sees a match and does not send again.
            if (UIErrCmdFlag != UIerr)
            {
                UIErrCmdFlag = UIerr;
                await SendUIErrCmd(UIerr);
                if (UIerr == true)
                {
                    // This log line is sent only when the UI error turns on, not when it clears.
                    await SendLogCmd("2,2:UIF 1:NonePrinterDevice");
                }
            }

            if (PrtErrCmdFlag != Prterr)
            {
                PrtErrCmdFlag = Prterr;
                await SendPrtErrCmd(Prterr);
            }

            if (PrintErrorCmdFlag != PrintErrorFlag)
            {
                PrintErrorCmdFlag = PrintErrorFlag;
                // The bitmask is logged as a decimal number; for example, System and HeadLock give
                // "2,3:PRINTER 9".
                await SendLogCmd("2,3:PRINTER " + ((int)PrintErrorFlag));
            }
        }
        /// <summary>
        /// 印刷エラー状態をコマンド送信する
        /// </summary>
        /// <param name="Err">エラー状態</param>
        /// <returns></returns>
        public async Task<ComRACentral.CmdResult> SendPrtErrCmd(bool Err)
        {
            using (var printinglock = await ComRACentral.PrintingAsyncLock.LockAsync())
            {
                // The printing error goes after the comma, so true is sent as ",1". SendUIErrCmd
                // puts its value before the comma, as "1,".
                string strcmd = "," + Convert.ToInt32(Err);
                return await ComRACentral.SendCmdRet(ComRACentral.CommandCode.E14, strcmd, Constant.CmdTimeOut_60s);
            }
        }

        /// <summary>
        /// UIエラー状態をコマンド送信する
        /// </summary>
        /// <param name="Err">エラー状態</param>
        /// <returns></returns>
        public async Task<ComRACentral.CmdResult> SendUIErrCmd(bool Err)
        {
            using (var printinglock = await ComRACentral.PrintingAsyncLock.LockAsync())
            {
                string strcmd = Convert.ToInt32(Err) + ",";
                return await ComRACentral.SendCmdRet(ComRACentral.CommandCode.E14, strcmd, Constant.CmdTimeOut_60s);
            }
        }

        /// <summary>
        /// 文字列をログコマンドとして送信する
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns></returns>
        public async Task<ComRACentral.CmdResult> SendLogCmd(string str)
        {
            using (var printinglock = await ComRACentral.PrintingAsyncLock.LockAsync())
            {
                // The string is passed to the E11 command unchanged.
                return await ComRACentral.SendCmdRet(ComRACentral.CommandCode.E11, str, Constant.CmdTimeOut_60s);
            }
        }
    }
}
