using Microsoft.Graphics.Canvas;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Collections.Concurrent;
using Timer = System.Timers.Timer;
using Prism.Mvvm;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Omniace.ViewModels;
using Omniace.Modules;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        private async Task RecordStart()
        {
            await SendCmd(CommandCode.RV, "1");
        }

        public void ResetPaperLength()
        {
            Status = PrinterFuncStatus.RecordClosing;
            // This runs in the background and is not awaited. Status is set to RecordClosing at
            // once, but the commands go out over about 1.5 s with pauses between them.
            Task.Run(async () =>
            {
                Thread.Sleep(500);

                //// A - PO印字原点の設定（0:Nomal,1:Reverse）
                await SendCmd(CommandCode.PO, string.Empty);

                await SendCmd(CommandCode.LPL, "0");

                //// ST印刷設定（0:ストップモードでStandby ON、1:Sliceモードで高速CHARTモードON」
                await SendCmd(CommandCode.ST, "0");

                Thread.Sleep(500);

                //// RV印刷スイッチのオン／オフ（0:OFF、1:ON）
                await SendCmd(CommandCode.RV, "0");

                //// EN(0～31:イネーブル項目・0:ALLOFF　1:DataEmpty　2:DataOverflow　4:CMDError)
                await SendCmd(CommandCode.EN, "7");

                Thread.Sleep(500);

                //// A – IUリボン巻取り同期の設定（0:巻き取りOFF  1:巻き取りON)
                await SendCmd(CommandCode.IU, "0");
            });
        }

        public async Task TestPrintStart(string headerText)
        {
            await ResetPrinter();

            // AP internal buffer flush
            await SendCmd(CommandCode.BF, "");

            await SendCmd(CommandCode.MODE, "1");

            //// PH パラメータ格納
            await SendCmd(CommandCode.SC, "0");
            await SendCmd(CommandCode.SC, "17");
            await SendCmd(CommandCode.SC, "1");
            await SendCmd(CommandCode.SC, "0");

            //// PH パラメータ格納有効化
            await SendCmd(CommandCode.PH, "");

            //// 印刷原点座標のセット
            await SendCmd(CommandCode.PO, "0,0");

            //// 進退エンコーダのパルス幅
            await SendCmd(CommandCode.AS, "0");

            Thread.Sleep(100);
            //// RV印刷スイッチのオン／オフ
            await SendCmd(CommandCode.RV, "1");

            //// NL印字長さの設定
            await SendCmd(CommandCode.NL, "16");

            //// 印刷モード
            await SendCmd(CommandCode.ST, "0");
        }



        public async Task FeedStart(bool enableBuf)
        {
            await ResetPrinter();

            if (enableBuf)
            {
                // AP internal buffer flush
                await SendCmd(CommandCode.BF, "");
            }

            //// PH パラメータ格納
            await SendCmd(CommandCode.SC, "0");
            await SendCmd(CommandCode.SC, "17");
            await SendCmd(CommandCode.SC, "0");
            await SendCmd(CommandCode.SC, "0");

            //// PH パラメータ格納有効化
            await SendCmd(CommandCode.PH, "");

            await SendCmd(CommandCode.IU, "1");

            //// 印刷原点座標のセット
            await SendCmd(CommandCode.PO, "0,0");

            //// 進退エンコーダのパルス幅
            await SendCmd(CommandCode.AS, "0");

            //// RV印刷スイッチのオン／オフ
            await SendCmd(CommandCode.RV, "1");

            //// NL印字長さの設定
            await SendCmd(CommandCode.NL, "100");

            //// スピード設定
            await SendCmd(CommandCode.ST, "2");

            //// スキップ時間
            await SendCmd(CommandCode.SKIP, "0");
        }

        public async Task FeedStop()
        {
            // RV印刷スイッチのオン／オフ
            await SendCmd(CommandCode.RV, "0");
        }

        private async Task PrintYAxsisForGraph(Sheet sheet)
        {
           
            var list = MakeChannelSetForGraph(sheet);
            var channels = list.channelSet;
            var maxCount = list.channelCount;

            await SendCmd(CommandCode.NS, "");
            await SendCmd(CommandCode.NL, Constant.PrintYaxisLength.ToString());
            await SendCmd(CommandCode.OW, "30");

            Thread.Sleep(500);

            var items = new List<PrintChNameItem>();
            for (int i = 1; i < channels.Length; i++)
            {
                // Channel groups are read from the end of the array backwards, and
                // VerticalValue[i-1] gives the scale for each group in turn.
                var ch = channels[(Constant.MAX_GRAPH_DIVISION - 1)-i];
                foreach (var item in ch)
                {
                    if (item == null)
                        continue;

                    var sensorET = item.SensorConfiguration.DeviceType;
                    if (sensorET == SensorE.NV2000W || sensorET == SensorE.NV2000MHOS || sensorET == SensorE.NV1000WAS || sensorET == SensorE.NV1000WAID)
                    {
                        if (item.SensorConfiguration.MeasuringRangeMax == 1 &&
                            item.SensorConfiguration.MeasuringRangeMin == -1)
                        {
                            // For these sensor types, the default division value is widened once,
                            // when the range is ±1 or ±0.1. Because this changes the shared
                            // Constant.VerticalValue array, the change stays in place for later
                            // prints.
                            if (Constant.VerticalValue[0] == 0.5f)
                            {
                                Constant.VerticalValue[0] = 2.5f;
                            }
                        }
                        else if (item.SensorConfiguration.MeasuringRangeMax == 0.1 &&
                                 item.SensorConfiguration.MeasuringRangeMin == -0.1)
                        {
                            if (Constant.VerticalValue[1] == 0.05f)
                            {
                                Constant.VerticalValue[1] = 0.25f;
                            }
                        }
                    }

                    if (sensorET == SensorE.NV8000 || sensorET == SensorE.FD3300)
                    {
                        Constant.VerticalValue[0] = 1;
                    }

                    // Start and end are the channel range, offset by CalculatorMax and expressed
                    // in vertical divisions.
                    var start = (item.SensorConfiguration.MeasuringRangeMin - CalculatorMax(item))  / Constant.VerticalValue[i-1];
                    var end = (item.SensorConfiguration.MeasuringRangeMax - CalculatorMax(item))  / Constant.VerticalValue[i - 1];
                    var name = item.Name.Value;
                    items.Add(new PrintChNameItem((float)start, (float)end, name));
                }

                int lineCount = 0;
                // Labels are only drawn for the first group. After that, items is cleared so the
                // next group starts empty.
                if (i - 1 == 0)
                {
                    int preLineCount = 0;
                    foreach (var item in items)
                    {
                        var name = item.Name.Split(new[] { "{w:" }, StringSplitOptions.None);

                        int lineBottom = (int)-item.Start;
                        int lineUp = 0;
                        lineCount = lineCount + lineBottom - lineUp;

                        await SendCmd(CommandCode.LENGTH, lineCount.ToString());

                        int inPrintLineCount = GetPrintLineToVolt(item.Start, lineCount, Constant.VerticalValue[0]);
                        int outPrintLineCount = GetPrintLineToVolt(item.End, lineCount, Constant.VerticalValue[0]);
                        
                        preLineCount = await SendYAxisImage(null, preLineCount, 0, lineCount);

                        var length = await DrawData(name[0], lineCount);

                        // The column tone work is started and not awaited, so it can still be
                        // running while the printer is reset below.
                        new Task(() =>
                        {
                            for (int j = 0; j <= length; j++)
                            {
                                Parallel.Invoke(
                                    () => RAPrinter_ChartColoumTone(0, inPrintLineCount - j, sheet, 0),
                                    () => RAPrinter_ChartColoumTone(0, outPrintLineCount - j, sheet, 0)
                                );
                            }
                        }).Start();
                    }

                    // This assumes items is not empty. When the first group has no channels,
                    // items[items.Count - 1] throws.
                    lineCount = lineCount + (int)items[items.Count-1].End;

                    await SendCmd(CommandCode.LENGTH, lineCount.ToString());
                    preLineCount = await SendYAxisImage(null, preLineCount, 1, lineCount);
                                        
                    preLineCount = 0;
                    items.Clear();
                }


                // After the axis labels, the printer is reset and set up again for graph printing,
                // using the sheet's speed and the print resolution.
                await ResetPrinter();
                await Task.Run(() => Thread.Sleep(500));
                await SendCmd(CommandCode.LENGTH, Constant.PrintYaxisLength.ToString());
                await Task.Run(() => Thread.Sleep(500));

                await ResetPrinter();
                Thread.Sleep(500);

                //// A - SC パラメータ格納
                await SendCmd(CommandCode.SC, "0"); // A - 080
                await SendCmd(CommandCode.SC, "17"); // A - 017
                await SendCmd(CommandCode.SC, "1");
                await SendCmd(CommandCode.SC, "0");

                //// A - PH パラメータ格納有効化
                await SendCmd(CommandCode.PH, "");

                //// A - インクジェットヘッドのドライブ周波数の上昇キャパシタ
                await SendCmd(CommandCode.PW, "0");

                //// A – スピードモードの切り替え
                await SendCmd(CommandCode.ST, GraphSetting.ChangeWave(sheet.CycleOfGraph));

                //// A – 印字解像度の設定（0:400dpi、1:200cpi）
                await SendCmd(CommandCode.LPL, GetPrintResolution().ToString());

                //// A – AS印字位置の原点移動用のパルス発振器（進退エンコーダ）の設定（0:進退オシレータ、1:進退エンコーダ）
                await SendCmd(CommandCode.AS, "1");

                //// A – PO印字原点の設定（0:Nomal,1:Reverse）
                await SendCmd(CommandCode.PO, "0,0");

                // A - MODE印字ビット深度の設定（0:1bit）非対応:1ビット多値印字
                if (Program_RA3100.Util.Convert.ConvertLinearityColor2DotMap == true)
                {
                    await SendCmd(CommandCode.MODE, "3");
                }
                else
                {
                    await SendCmd(CommandCode.MODE, "2");
                }
                
                //// A – RV印刷スイッチのオン／オフ（0:OFF、1:ON）
                await SendCmd(CommandCode.RV, "1");

                //// A - EN(0～31:イネーブル項目・0:ALLOFF　1:DataEmpty　2:DataOverflow　4:CMDError)
                await SendCmd(CommandCode.EN, "7");

                //// A - IU紙巻取り同期の設定（0:巻取り OFF 1:巻取り ON）
                await SendCmd(CommandCode.IU, "1");
            }
        }

        public async Task SendPrintImage(CanvasRenderTarget image, int lineCount, bool enableMargin, int scale, int feedLength)
        {
           sendDataStatus = SendDataStatus.SendApp;

            UIErrorFile.OutputText("1---SendPrintImage");
            // This resets the printer and sends the whole parameter set. The parameters are in
            // place before NS, NL and LENGTH are sent for this image.
            await ReadySendPrintImage(scale);

            ResPrinter.DataEmpty = false;
            PrintingAddLine = 0;

            int lengthCorrection = 0;

            if(enableMargin)
            {
                if(scale == 0 || scale == 3)
                {
                    // Scales 0 and 3 add a fixed correction constant, with 0 treated as factor 1.
                    // Other scales use the coefficient times the scale when a margin is used, and
                    // no correction without one.
                    lengthCorrection = (int)((Constant.RAPrintCoefficient * ((scale == 0) ? 1.0 : (double)scale)) + Constant.RAPrintLengthCorrectionConstant);
                }
                else
                {
                    lengthCorrection = (int)(Constant.RAPrintCoefficient * (double)scale);
                }
            }
            else
            {
                
                if (scale == 0 || scale == 3)
                {
                    lengthCorrection = (int)((Constant.RAPrintCoefficient * ((scale == 0) ? 1.0 : (double)scale)) + Constant.RAPrintLengthCorrectionConstant);
                }
                else
                {
                    lengthCorrection = 0;
                }
            }

            // NS, NL and OW are only sent when there are lines to print. With a zero total the
            // printer would be asked for an empty length.
            if(lineCount + lengthCorrection != 0)
            {
                await SendCmd(CommandCode.NS, "");
                await SendCmd(CommandCode.NL, (lineCount + lengthCorrection).ToString());
                await SendCmd(CommandCode.OW, Constant.PrintTimeout.ToString());
            }

            var token = new CancellationTokenSource();

            if (Constant.PrintTimeout != 0)
            {
                // This waits for the printer timeout that was just sent with OW before the paper
                // length is read. The token is never cancelled, so the wait always runs in full.
                await Task.Run(() => Thread.Sleep(Constant.PrintTimeout * 1000), token.Token);
            }

            if (paperLength == 0)
            {
                ErrorProc("paperLength==0 ", true);
                WaitSendData.Reset();
                return;
            }
            // A mismatch here means the paper count changed between two receive callbacks, so the
            // length figures cannot be trusted for this print.
            if ((paperLength + AddPaperLength) != PaperUsedLength)
            {
                ErrorProc("not paperLength+AddPaperLength==PaperUsedLength", true);
                WaitSendData.Reset();
                return;
            }

            //// LENGTH印字長さの設定（0-65535）
            bool newInc = true;
            int inc = 1;
            
            if(lineCount + lengthCorrection > 0)
            {
                if (newInc == true)
                {
                    // LENGTH takes values from 0 to 65535, so the step is chosen to keep the line
                    // count within that range. For example, 70000 lines gives ceil(70000 / 65535)
                    // = 2.
                    inc = (int)Math.Ceiling((double)(lineCount+lengthCorrection) / (double)65535);
                }
            }

            int pixCount = 0;
            
            await SendCmd(CommandCode.LENGTH, (lineCount + lengthCorrection).ToString());

            int position = 0;


            bool existsImgData = false;

            if (enableMargin)
            {
                for (int i = position; i < Constant.RAPrintInitialFeedLength; i++)
                {
                    pixCount = await SendImageLine(null, pixCount, 0, ++position, Constant.RAPrintInitialFeedLength, inc);
                    if(lineCount + lengthCorrection != 0)
                        existsImgData = true;
                }
                UIErrorFile.OutputText("2---SendPrintImage");
            }

            if (image != null)
            {

                //// print data
                if (lineCount + lengthCorrection != 0)
                    existsImgData = true;


                for (int i = 0; i < lineCount + lengthCorrection; i++)
                {

                    pixCount = await SendImageLine(image, pixCount, i, ++position, lineCount + lengthCorrection, inc);
                }
                UIErrorFile.OutputText("3---SendPrintImage");
            }

            if (enableMargin)
            {
                // The end feed starts at position when fewer than 96 lines have gone out so far,
                // and at 0 otherwise. This lets a short print reuse the lines already sent toward
                // the end feed length.
                for (int i = (position < 96 ? position : 0); i < Constant.RAPrintEndFeedLength; i++)
                {
                    pixCount = await SendImageLine(null, pixCount, 0, ++position, Constant.RAPrintEndFeedLength, inc);
                    if (lineCount + lengthCorrection != 0)
                        existsImgData = true;
                }
            }
            UIErrorFile.OutputText("4---SendPrintImage");
            // The job counts as having data if any margin or image lines were sent for a nonzero
            // length. If none were, the print process is reset without marking a system error.
            if(existsImgData == false)
            {
                ErrorProc("Not exitst print data.", false);
                return;
            }
            UIErrorFile.OutputText("5---SendPrintImage");

            // This blocks until the receive callback signals that the printer has taken the data
            // or has reported a buffer error. A timeout is treated as a system error.
            if (WaitSendData.Wait(Constant.WaitSendDataTimeout) == false)
            {
                ErrorProc("WaitSendData.WaitOne(Constant.WaitSendDataTimeout) == false", true);

                return;
            }
            UIErrorFile.OutputText("6---SendPrintImage");
            // On overflow the print process is reset and the method returns before the paper
            // checks that follow.
            if (ResPrinter.DataOverflow == true)
            {
                ErrorProc("ResPrinter.DataOverflow == true. no use  error", false);
                return;
            }

            // The paper checks are run again under Lock, because the receive callback updates
            // paperLength and AddPaperLength on another thread while the image is being sent.
            lock (Lock)
            {
                if (paperLength == 0)
                {
                    ErrorProc("Lock---> paperLength==0 ", true);
                    WaitSendData.Reset();
                    return;
                }
                if ((paperLength + AddPaperLength) != PaperUsedLength)
                {
                    ErrorProc("Lock---> not paperLength+AddPaperLength==PaperUsedLength", true);
                    WaitSendData.Reset();
                    return;
                }
            }
        }

        private async Task ReadySendPrintImage(int scale)
        {

            // These counters are cleared before the reset so that counts left over from the last
            // job cannot release WaitSendData early.
            NextPhyLength = 0;
            RevSendLength = 0;

            await ResetPrinter();



            UIErrorFile.OutputText("----------SendCmd Sttart--------");
            // AP internal buffer flush
            await SendCmd(CommandCode.BF, "");

            //// PH パラメータ格納
            await SendCmd(CommandCode.SC, "0");
            await SendCmd(CommandCode.SC, "17");
            await SendCmd(CommandCode.SC, "1");
            await SendCmd(CommandCode.SC, "0");

            //// PH パラメータ格納有効化
            await SendCmd(CommandCode.PH, "");

            //// Print Origin
            await SendCmd(CommandCode.PO, string.Empty); // 製品版 

         
            //// Print Scale
            await SendCmd(CommandCode.PR, scale.ToString() + ",1000");

            //// Printaxisscale (0, 1)
            await SendCmd(CommandCode.AS, "1");
            ////

            //// Print Settings
            await SendCmd(CommandCode.ST, "0");


            //// RecordStatus (0, 1)
            await SendCmd(CommandCode.RV, "0");

            //// EnableDataEmpty
            await SendCmd(CommandCode.EN, "7");

            await SendCmd(CommandCode.IU, "1");

            UIErrorFile.OutputText("----------End--------");
            // A-MODE印字ビット深度の設定（0:1bit,非対応:1 ビット多値印字 変更済み;
            if (Program_RA3100.Util.Convert.ConvertLinearityColor2DotMap)
            {
                await SendCmd(CommandCode.MODE, "3");
            }
            else
            {
                await SendCmd(CommandCode.MODE, "2");
            }
        }

        /// <summary>
        /// The check timer is stopped first so it cannot start a second reset while this one runs.
        /// Recording is then switched off, the stream is stopped and the status is reset, waiting
        /// for the print process to end both before and after.
        /// </summary>
        public async Task ResetPrintProcess()
        {
            procCheckTimer.Stop();
            ResetPrintProcessStatus(Constant.ResetPrintProcessTimeout);
            var startProcTime = DateTime.Now;


            UIErrorFile.OutputText("1");
            bufferAnalysisCount = 0;

            await WaitPrintProcEnd(Constant.MaxWaitPrintProcTime * 1000, startProcTime);

            await SendCmd(CommandCode.RV, "0");

            await SendCmd(CommandCode.NS, "");

            // F-STステータスリセット
            await SendCmd(CommandCode.RESET, "");

            await WaitPrintProcEnd(5000, startProcTime);

            await ResetPrintProcReturnToNormal();
            // The constructor makes the one check timer and later sequences restart it, so it is
            // only stopped here (disposing it would make every later Start throw).
            procCheckTimer.Stop();

            UIErrorFile.OutputText("ResetPrintProcess-End");
        }

        public async Task ResetPrinter()
        {
            await SendCmd(CommandCode.RESET, "");
        }
    }
}
