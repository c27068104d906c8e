/*
 * Drives the printer through a command-and-reply protocol in which every SendCmd here is followed
 * by waiting on and then resetting the matching WaitRevCmd signal, so commands go out one at a
 * time. AutoShot feeds paper and polls until both buffers report empty. The two test-pattern
 * methods run only while Status is DeviceFound, hold seqflg for their whole sequence and leave
 * Status as Recording. PrintYTChart groups visible channels by graph and prints one Y-axis image
 * per row. ResetPrintProcess forces recording to stop, and a timer handler turns a process-check
 * timeout into a system error.
 */
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.System;
using Windows.UI.Popups;
using Microsoft.Graphics.Canvas;
using Windows.UI.Xaml;
using static Omniace.Models.Constant;
using static System.Math;
using System.Runtime.CompilerServices;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        #region プリンタ側との通信関連メソッド

        /// <summary>
        /// プリンタ自動節送り
        /// </summary>
        /// <returns></returns>
        public async Task AutoShot()
        {
            await Task.Delay(100);

            SendList.Clear();

            if (ResPrinter.RecordStatus)
            {
                //現在走査中ならば……一時OFF
                await SendCmd(CommandCode.P06, "0");
                // Wait blocks this thread until the reply for P06 is signalled; Reset re-arms the
                // signal so the next P06 wait does not pass on the old reply.
                WaitRevCmdP06.Wait();
                WaitRevCmdP06.Reset();
            }

            //調整期間
            await Task.Delay(100);

            //P06@1→P06@0
            await SendCmd(CommandCode.P06, "1");
            WaitRevCmdP06.Wait();
            WaitRevCmdP06.Reset();

            await Task.Delay(100);

            await SendCmd(CommandCode.P06, "0");
            WaitRevCmdP06.Wait();
            WaitRevCmdP06.Reset();

            // Polls P04 every 100 ms until AppBufferUsageSize is 0; there is no timeout, so the
            // loop keeps running for as long as the printer reports data in use.
            while (true)
            {
                await SendCmd(CommandCode.P04, "");
                WaitRevCmdP04.Wait();
                WaitRevCmdP04.Reset();

                if (ResPrinter.AppBufferUsageSize != 0)
                {
                    //受取権限がまだ存在する
                    await Task.Delay(100);
                }
                else
                {
                    break;
                }
            }

            //以前の情報を送りきるまで待つ
            while (true)
            {
                //RAの空き容量を確認する
                await SendCmd(CommandCode.P11, "");

                WaitRevCmdP11.Wait();
                WaitRevCmdP11.Reset();

                // When free space equals the total size, the buffer is empty and the feed is done.
                if (ResPrinter.FPGABufferSize != ResPrinter.FPGABufferFreeSpace)
                {
                    //以前のバッファがまだ残っている
                    await Task.Delay(100);
                }
                else
                {
                    //以前のバッファは全て送り終わった
                    break;
                }
            }

            // Puts Status back to DeviceFound, the state the test-pattern methods check before
            // they will run.
            Status = PrinterFuncStatus.DeviceFound;
        }

        /// <summary>
        /// テストパターン印刷
        /// </summary>
        /// <param name="headerText"></param>
        /// <returns></returns>
        public async Task PrintTestPattern(string headerText)
        {
            // Returns without doing anything unless the printer is idle; this return sits outside
            // the try, so Status and seqflg are left unchanged.
            if (Status != PrinterFuncStatus.DeviceFound)
            {
                return;
            }
            try
            {
                // Waits for any other sequence that holds seqflg to finish before taking the flag
                // itself.
                while (seqflg is true)
                {
                    //並列して走行しているのを止める
                    await Task.Delay(100);
                }

                seqflg = true;
                Status = PrinterFuncStatus.DeviceFound;

                //テストパターン印字は、1200dpiに設定する
                await SendCmd(CommandCode.P09, "1,1,0,0");
                WaitRevCmdP09.Wait();
                WaitRevCmdP09.Reset();

                await SendCmd(CommandCode.P03, "3,1200");
                WaitRevCmdP03.Wait();
                WaitRevCmdP03.Reset();

                await StartRecord(false);

                PrintTestPrintHeader(8, headerText);

                //全て送り終わるのを待つ(ラストテンポ分待つ)
                await Task.Delay(100);
            }
            finally
            {
                // The finally runs even if a command throws, so Status ends as Recording and
                // seqflg is released; the exception still reaches the caller.
                Status = PrinterFuncStatus.Recording;
                seqflg = false;
            }
        }

        /// <summary>
        /// テストパターン印刷(ロータリーエンコーダ)
        /// </summary>
        /// <returns></returns>
        public async Task PrintTestPattern_Rotary(bool enableBuf)
        {
            if (Status != PrinterFuncStatus.DeviceFound)
            {
                return;
            }
            try
            {
                while (seqflg is true)
                {
                    //並列して走行しているのを止める
                    await Task.Delay(100);
                }

                seqflg = true;
                Status = PrinterFuncStatus.DeviceFound;

                await SendCmd(CommandCode.P09, "1,1,0,0");
                WaitRevCmdP09.Wait();
                WaitRevCmdP09.Reset();

                // Sends "2,3000" here, where PrintTestPattern sends "3,1200".
                await SendCmd(CommandCode.P03, "2,3000");
                WaitRevCmdP03.Wait();
                WaitRevCmdP03.Reset();

                // Inverts the flag before converting it: enableBuf true gives "0" and false gives
                // "1".
                await SendCmd(CommandCode.P05, Convert.ToInt32(!enableBuf).ToString());//0:enable, 1:disable
                WaitRevCmdP05.Wait();
                WaitRevCmdP05.Reset();

                await StartRecord(false);
            }
            finally
            {
                Status = PrinterFuncStatus.Recording;
                seqflg = false;
            }
        }

        #endregion

        #region その他

        /// <summary>
        /// Y軸チャートを1行ずつ印刷する
        /// </summary>
        /// <param name="sheet">原反</param>
        /// <returns></returns>
        public async Task PrintYTChart(Sheet sheet)
        {
            if (sheet == null)
            {
                return;
            }

            var channelSet = MakeChannelSetForGraph(sheet);
            var graphs = channelSet.Item1;
            var maxCount = channelSet.Item2;
            if (graphs == null)
            {
                return;
            }

            // Replaces whatever lists MakeChannelSetForGraph returned with empty ones, while
            // maxCount keeps its returned starting value.
            for (int i = 0; i < graphs.Length; i++)
            {
                graphs[i] = new List<Channel>();
            }

            for (int i = 0; i < sheet.ChannelCount; i++)
            {
                var ch = sheet.DisplayChannels[i];
                // A channel is printed only if its Type is neither 5 nor 12, it is active and
                // visible, and it has an assigned area.
                if (ch.Type != 5 && ch.Type != 12 && ch.Active && ch.ChannelVisibility && ch.AssignedArea != null)
                {
                    int graphNo = 0;
                    // The integer value of the graph enum is used as the array index; channels
                    // whose area name does not convert, or whose index is past the end of the
                    // array, are dropped.
                    if (GraphSetting.ConvertAreaName2GraphName(GraphSetting.GetAreaName(ch.AssignedArea.Name, GraphSetting.AreaName.G1), out GraphSetting.GraphName graphName))
                    {
                        graphNo = (int)graphName;
                        if (graphNo < graphs.Length)
                        {
                            graphs[graphNo].Add(ch);
                            if (maxCount < graphs[graphNo].Count)
                            {
                                maxCount = graphs[graphNo].Count;
                            }
                        }
                    }
                }
            }

            var rowChannels = new List<Channel>();
            // Example: if graph 0 has 3 channels and graph 1 has 1, maxCount is 3; row 0 prints
            // one channel from each graph, and rows 1 and 2 print only graph 0's channels.
            for (int row = 0; row < maxCount; row++)
            {
                // Cancellation is checked once per row, so a cancel stops printing between rows by
                // throwing OperationCanceledException.
                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();

                rowChannels.Clear();
                for (int i = 0; i < graphs.Length; i++)
                {
                    if (graphs[i].Count > row)
                    {
                        rowChannels.Add(graphs[i][row]);
                    }
                }

                var rt = DrawYAxisForOneRow(4f, rowChannels, Constant.PrintYTChartHeight, false);
                await PrintImage(rt, (int)rt.Bounds.Height);
                rt?.Dispose();
            }
        }

        /// <summary>
        /// 明示的な印刷中断処理・・・
        /// </summary>
        /// <returns></returns>
        public async Task ResetPrintProcess()
        {
            // A second call made while a reset is already running returns at once.
            if (ResetStatus) { return; }

            try
            {
                ResetStatus = true;
                try
                {
                    await StopRecordForce();
                    // Status returns to DeviceFound only if StopRecordForce succeeds; any
                    // exception is written to the error file and not rethrown.
                    Status = PrinterFuncStatus.DeviceFound;
                }
                catch (Exception e)
                {
                    await UIErrorFile.OutputText("ResetPrintProcessで例外発生: " + e);
                }
            }
            finally
            {
                //リセットしたよーフラグ解除
                ResetStatus = false;
            }
        }

        #endregion

        #region プリンタタイマー

        /// <summary>
        /// プロセスチェックのタイムアウト時にシステムエラーとする
        /// </summary>
        private async void ProcCheckTimer_Elapsed(object sender, object e)
        {
            // As an async void handler, the timer callback does not wait for ErrorProc to finish.
            await ErrorProc("Printer SystemError: ProcCheckTimer_Elapsed", true);
        }

        #endregion
    }
}
