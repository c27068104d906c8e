/*
 * Runs one recording session on the printer through three commands, sent with SendCmd: P06 starts
 * or force-stops a record, P04 reads the printer step and buffer state, and P11 reads the record
 * status. After each command the code blocks on the matching wait handle, then resets it for the
 * next command, so each exchange is one command followed by one reply. Startup is StartRecord,
 * then WaitPrinting, then line data through EmitteringData or AddDataSequential, and
 * ForceStopRecord ends a record early. The methods share resStatus, reqForceStop, ResPrinter's
 * step and status, and the seqflg and sendRowNo fields.
 */
using MathNet.Numerics;
using Omniace.ViewModels;
using Prism.Events;
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Windows.Networking.Connectivity;
using Windows.Storage;

namespace Omniace.Models
{
    public partial class RAPrinter
    {

        /// <summary>
        /// Sets reqForceStop and polls it every 10 ms until it reads false. It then repeats P06 "3"
        /// until resStatus is 1, and finally polls P04 until RaPrinterStep is 0.
        /// </summary>
        public async Task ForceStopRecord()
        {
            _ = SendDataCount;
            // The three loops never reset cnt, so they share one budget of 6000 polls. If the
            // first loop used 100 polls, the next two have 5900 left between them.
            int cnt=0;
            reqForceStop = true;

            while (reqForceStop)
            {
                await Task.Delay(10);
                if (++cnt >= 6000)
                {
                    // After the limit the method flags a system error, logs it and moves on to the
                    // next stage rather than returning.
                    ResPrinter.SetSystemError(true);
                    await UIErrorFile.OutputText("Printer SystemError: StopRecordForce 1 cnt>=6000");
                    break;
                }
            }

            // Cleared here so that only a reply to this stop request can set it to 1 and end the
            // loop.
            resStatus = 0;
            do
            {
                await SendCmd(CommandCode.P06, "3");
                WaitRevCmdP06.Wait();
                WaitRevCmdP06.Reset();

                //強制中止される前にRA活動完了済みの場合
                if (resStatus == 1) break;

                //全インクの吐出が終わるまで待つ
                await Task.Delay(10);
                cnt++;
                if (cnt >= 6000)
                {
                    ResPrinter.SetSystemError(true);
                    await UIErrorFile.OutputText("Printer SystemError: StopRecordForce 2 cnt>=6000");
                    break;
                }
            } while (true);

            //こんにゃくゼリーが出つ終わるのを待つため、ステータスの値を見る
            do
            {
                await SendCmd(CommandCode.P04);
                WaitRevCmdP04.Wait();
                WaitRevCmdP04.Reset();

                //こんにゃくゼリー出終わったら抜ける
                if (ResPrinter.RaPrinterStep == 0) { break; }

                await Task.Delay(10);
                cnt++;
                if (cnt >= 6000)
                {
                    ResPrinter.SetSystemError(true);
                    await UIErrorFile.OutputText("Printer SystemError: StopRecordForce P04 cnt>=500");
                    break;
                }
            } while (true);

        }

        /// <summary>
        /// Sends P06 "2" when print16Lines is true and "1" otherwise, trying up to 10 times. Each
        /// rejected reply (resStatus not 1) queries P04 and P11, resets the print process, logs the
        /// NAK and waits 100 ms before the next try.
        /// </summary>
        async private Task StartRecord(bool print16Lines)
        {
            int retryCnt=0;

            // Clears any 1 left over from a force stop, which would otherwise be taken for a
            // successful start.
            resStatus = 0;//強制停止の人のへんじ用ステータスもクリアしなきゃ
            do{

                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();
                if (print16Lines)
                {
                    await SendCmd(CommandCode.P06, "2");
                }
                else
                {
                    await SendCmd(CommandCode.P06, "1");
                }
                WaitRevCmdP06.Wait();
                WaitRevCmdP06.Reset();

                if (resStatus != 1)
                {
                    await SendCmd(CommandCode.P04);
                    WaitRevCmdP04.Wait();
                    WaitRevCmdP04.Reset();
                    await SendCmd(CommandCode.P11);
                    WaitRevCmdP11.Wait();
                    WaitRevCmdP11.Reset();
                    await ResetPrintProcess();
                    // エラーが発生したら再送信
                    await UIErrorFile.OutputText("Printer Start NAK: " + ResPrinter.Status + " " + ResPrinter.RaPrinterStep);
                    await Task.Delay(100);
                }
                else//印刷中スタート抜ける
                {
                    break;
                }
            }while(++retryCnt < 10);

            // The break leaves retryCnt below 10, so this is reached only when all ten tries were
            // rejected. A start accepted on the third try leaves retryCnt at 2.
            if( retryCnt >= 10)
            {
                ResPrinter.SetSystemError(true);
                await UIErrorFile.OutputText("Printer StartError: " + ResPrinter.Status + " " + ResPrinter.RaPrinterStep);
            }
        }

        /// <summary>
        /// Returns 0 once printing is confirmed and -1 otherwise. The two phases share cnt, so
        /// about 100 polls at 50 ms cover both together.
        /// </summary>
        private async Task<int>WaitPrinting()
        {
            int cnt=0;
            //印刷中着たら抜ける
            while (true)
            {
                await SendCmd(CommandCode.P04);
                    //最初の応答を待つ
                WaitRevCmdP04.Wait();
                WaitRevCmdP04.Reset();

                // Steps 2 or 3 move on to the second phase. Steps 4 or 5 return -1 without
                // flagging an error.
                if (ResPrinter.RaPrinterStep == 2 || ResPrinter.RaPrinterStep == 3)
                {
                    break;
                }
                else if (ResPrinter.RaPrinterStep == 4 || ResPrinter.RaPrinterStep == 5)
                {//レコード終了or異常終了したら抜ける
                    return -1;
                }
                if (++cnt > 100)
                {
                    await ErrorProc("Printer SystemError: RAPrinter PrintStepTimeOutError.", true);
                    return -1;
                }
                await Task.Delay(50);
                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();
            }

            //有効になってから16ライン出力の終了を待つ
            while (true)
            {
                await SendCmd(CommandCode.P11);
                WaitRevCmdP11.Wait();
                WaitRevCmdP11.Reset();
                // A true RecordStatus from the P11 reply is the only way this method returns 0.
                if (ResPrinter.RecordStatus)
                {
                    return 0;
                }
                if (++cnt > 100)
                {
                    await ErrorProc("Printer SystemError: PrinterFPGA NotPrinting.", true);
                    return -1;
                }
                await Task.Delay(50);
                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Sends lineCount lines from a zero-filled buffer in frames sized to the printer's free
        /// buffer space. Each frame is preceded by a P04 query and followed by a 100 ms pause.
        /// </summary>
        public async Task EmitteringData(int lineCount)
        {
            if (lineCount > 0)
            {
                //インクの吐出を直前に送ったインク滴を吐出し終えるまで中断する
                int ii = 0;
                byte[] FDmessageData = new byte[LINESIZE * lineCount];
                do
                {
                    WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();

                    await SendCmd(CommandCode.P04);

                    WaitRevCmdP04.Wait();    //最初の応答を待つ
                    WaitRevCmdP04.Reset();

                    // The number of lines that fit is the free space divided by the bytes per
                    // line, capped by the lines still to send. With 4000 free and a width of 800
                    // (100 per line), 40 lines go out. A result of 0 sends nothing, and the loop
                    // retries after the pause.
                    int sendFrameSize = Math.Min(ResPrinter.AppBufferFreeSpaceSub / (Constant.PrintYTChartWidth / 8), lineCount - ii);

                    WaitSendData.Reset();
                    SendData(FDmessageData, sendFrameSize);
                    // Waits up to PrintDataRevWaitTimeout for the send, then continues either way.
                    WaitSendData.Wait(Constant.PrintDataRevWaitTimeout);

                    WaitSendData.Reset();
                    ii += sendFrameSize;
                    if (ii >= lineCount) { break; }
                    await Task.Delay(100);

                }while (true);

                FDmessageData = null;
            }
        }

        /// <summary>
        /// Callers are serialized by polling seqflg every 100 ms, and the finally block releases
        /// the flag even if sending throws.
        /// </summary>
        public async Task AddDataSequential(int lineCount)
        {
            try
            {
                while (seqflg)
                {
                    await Task.Delay(100);
                }
                seqflg = true;

                byte[] FDmessageData = new byte[lineCount * LINESIZE];

                //データ(テスト用、出力回路の動作確認用の順次データを作成)
                for (int l = 0; l < lineCount; l++)
                {
                    // The line's phase is (l + sendRowNo) mod 16. Phase 0 gets 0x55, phase 8 gets
                    // 0xAA and every other phase gets 0x00.
                    if ((l + sendRowNo) % 16 == 0)
                    {
                        for (int i = 0; i < LINESIZE; i++)
                        {
                            FDmessageData[(l * LINESIZE) + i] = 0x55;
                        }
                    }
                    else if ((l + sendRowNo) % 16 == 8)
                    {
                        for (int i = 0; i < LINESIZE; i++)
                        {
                            FDmessageData[(l * LINESIZE) + i] = 0xAA;
                        }
                    }
                    else    //それ以外は全部に吐出
                    {
                        for (int i = 0; i < LINESIZE; i++)
                        {
                            FDmessageData[(l * LINESIZE) + i] = 0x00;
                        }
                    }
                }
                // Carries the phase into the next call. With sendRowNo 0 and 20 lines, sendRowNo
                // becomes 4, so the next call writes 0xAA at l=4 and 0x55 at l=12.
                sendRowNo = (sendRowNo + lineCount) % 16;

                WaitSendData.Reset();
                SendData(FDmessageData, lineCount);
                WaitSendData.Wait(Constant.PrintDataRevWaitTimeout);
                WaitSendData.Reset();
            }
            finally
            {
                seqflg = false;
            }
        }
    }
}
