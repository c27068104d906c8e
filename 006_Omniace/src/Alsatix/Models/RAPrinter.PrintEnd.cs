/*
 * Ends a print run by draining the printer's buffers, switching its record state, returning it to
 * standby and pushing blank data through. A separate method aborts a scale test. PrintEndProcess
 * is a strict sequence of command exchanges. Each SendCmd is followed by Wait and Reset on that
 * command's reply handle, so one reply is consumed before the next command goes out, and the code
 * then reads ResPrinter. P04 polls AppBufferUsageSize, P11 polls FPGA buffer space and
 * RecordStatus, and P06 changes the record state. TerminateScaleTest cancels the shared
 * WaitRevCmdCTS before resetting the print process.
 */
using System;
using System.Threading.Tasks;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Cancels pending waits and resets the print process.
        /// </summary>
        /// <param name="setSystemErr">if true set system error.</param>
        /// <param name="message">message written to the error file</param>
        public async Task TerminateScaleTest(bool setSystemErr = false, string message = "")
        {
            // Cancelled before anything else so waits tied to this token stop; the
            // null-conditional skips a source that was never created.
            this.WaitRevCmdCTS?.Cancel();

            if (setSystemErr)
            {
                this.ResPrinter.SetSystemError(setSystemErr);
            }
            // A null or empty message writes nothing to the error file.
            if (!string.IsNullOrEmpty(message))
            {
                await UIErrorFile.OutputText(message);
            }

            await ResetPrintProcess();
        }

        /// <summary>
        /// 印刷終了処理
        /// </summary>
        public async Task PrintEndProcess()
        {
            int lastSize = 0;
            int retryCount = 0;

            // lastSize keeps the previous poll's value, so a reading that has not moved since the
            // last poll counts as a stall.
            lastSize = this.ResPrinter.AppBufferUsageSize;

            if (this.ResPrinter.RecordStatus)
            {
                // アプリバッファが空になるまで待つ
                while (true)
                {
                    await this.SendCmd(RAPrinter.CommandCode.P04, "");
                    this.WaitRevCmdP04.Wait();
                    this.WaitRevCmdP04.Reset();

                    if (this.ResPrinter.AppBufferUsageSize == 0)
                        break;

                    // Example: a usage of 500 on two polls in a row raises retryCount by one,
                    // while 500 then 300 adds nothing. Once the count exceeds Constant.RetryTimes,
                    // the printer is reset and counting restarts at zero.
                    if (lastSize == this.ResPrinter.AppBufferUsageSize)
                        retryCount++;

                    if (retryCount > Constant.RetryTimes)
                    {
                        await this.ResetPrinter();
                        retryCount = 0;
                    }

                    lastSize = this.ResPrinter.AppBufferUsageSize;
                    await Task.Delay(100);
                }

                // FPGAバッファが空になるまで待つ
                lastSize = this.ResPrinter.FPGABufferFreeSpace;
                // retryCount is not cleared after the first loop, so stalls counted there carry
                // into this one. The FPGA buffer is empty when its free space equals its full
                // size.
                while (true)
                {
                    await this.SendCmd(RAPrinter.CommandCode.P11, "");
                    this.WaitRevCmdP11.Wait();
                    this.WaitRevCmdP11.Reset();

                    if (this.ResPrinter.FPGABufferSize == this.ResPrinter.FPGABufferFreeSpace)
                        break;

                    if (lastSize == this.ResPrinter.FPGABufferFreeSpace)
                        retryCount++;

                    if (retryCount > Constant.RetryTimes)
                    {
                        await this.ResetPrinter();
                        retryCount = 0;
                    }

                    lastSize = this.ResPrinter.FPGABufferFreeSpace;
                    await Task.Delay(100);
                }

                // If recording is still on after both buffers drain, P06 with 0 is repeated, each
                // time followed by a P11 status read, until RecordStatus turns false.
                if (this.ResPrinter.RecordStatus)
                {
                    this.resStatus = 0;
                    do
                    {
                        await Task.Delay(100);

                        //印刷指示:0を送る
                        await this.SendCmd(RAPrinter.CommandCode.P06, "0");
                        this.WaitRevCmdP06.Wait();
                        this.WaitRevCmdP06.Reset();

                        //プリンターの状態を取得する
                        await this.SendCmd(RAPrinter.CommandCode.P11, "");
                        this.WaitRevCmdP11.Wait();
                        this.WaitRevCmdP11.Reset();
                    } while (this.ResPrinter.RecordStatus);
                }
            }

            // 待機モードに戻す
            await this.SendCmd(RAPrinter.CommandCode.P09, "1,1,0,0");
            this.WaitRevCmdP09.Wait();
            this.WaitRevCmdP09.Reset();

            await this.SendCmd(RAPrinter.CommandCode.P03, "2,3000");
            this.WaitRevCmdP03.Wait();
            this.WaitRevCmdP03.Reset();

            await this.SendCmd(RAPrinter.CommandCode.P05, "1");
            this.WaitRevCmdP05.Wait();
            this.WaitRevCmdP05.Reset();

            // resStatus is zeroed so the loop condition starts true; the loop then sends P06 with
            // 1 until the P11 read reports RecordStatus true and the break exits.
            if (!this.ResPrinter.RecordStatus)
            {
                this.resStatus = 0;
                while (this.resStatus != 1)
                {
                    await Task.Delay(100);

                    //印刷停止:1を送る
                    await this.SendCmd(RAPrinter.CommandCode.P06, "1");
                    this.WaitRevCmdP06.Wait();
                    this.WaitRevCmdP06.Reset();

                    //プリンターの状態を取得する
                    await this.SendCmd(RAPrinter.CommandCode.P11, "");
                    this.WaitRevCmdP11.Wait();
                    this.WaitRevCmdP11.Reset();

                    if (this.ResPrinter.RecordStatus)
                        break;
                }
            }

            // 空データを送信する
            byte[] blankData = new byte[259200];
            // Reset before sending so a signal left over from earlier data cannot end the wait
            // early; the wait is bounded by Constant.PrintDataRevWaitTimeout.
            this.WaitSendData.Reset();
            // The line count is the 259200-byte buffer length divided by LINESIZE.
            this.SendData(blankData, blankData.Length / LINESIZE);
            this.WaitSendData.Wait(Constant.PrintDataRevWaitTimeout);
            this.WaitSendData.Reset();

            await Task.Delay(100);

            // Unlike the drain loops above, these two loops keep no stall count and never reset
            // the printer; they simply poll every 100 ms until each buffer is empty.
            while (true)
            {
                await this.SendCmd(RAPrinter.CommandCode.P04, "");
                this.WaitRevCmdP04.Wait();
                this.WaitRevCmdP04.Reset();

                if (this.ResPrinter.AppBufferUsageSize == 0)
                    break;

                await Task.Delay(100);
            }

            while (true)
            {
                await this.SendCmd(RAPrinter.CommandCode.P11, "");
                this.WaitRevCmdP11.Wait();
                this.WaitRevCmdP11.Reset();

                if (this.ResPrinter.FPGABufferSize == this.ResPrinter.FPGABufferFreeSpace)
                    break;

                await Task.Delay(100);
            }

            // Recording is switched back off after the blank data, in the same P06 0 and P11
            // pattern used before standby.
            if (this.ResPrinter.RecordStatus)
            {
                this.resStatus = 0;
                while (this.resStatus != 1)
                {
                    await Task.Delay(100);

                    //印刷指示:0を送る
                    await this.SendCmd(RAPrinter.CommandCode.P06, "0");
                    this.WaitRevCmdP06.Wait();
                    this.WaitRevCmdP06.Reset();

                    //プリンターの状態を取得する
                    await this.SendCmd(RAPrinter.CommandCode.P11, "");
                    this.WaitRevCmdP11.Wait();
                    this.WaitRevCmdP11.Reset();

                    if (!this.ResPrinter.RecordStatus)
                        break;
                }
            }

            // When the data speed is Ext, P05 with 0 is skipped, so the P05 "1" setting sent above
            // stays in place.
            if (this.PrintDataSpeed.SelectedDataSpeed != RAPrinter.DataSpeedEnum.Ext)
            {
                await this.SendCmd(RAPrinter.CommandCode.P05, "0");
                this.WaitRevCmdP05.Wait();
                this.WaitRevCmdP05.Reset();
            }
        }
    }
}
