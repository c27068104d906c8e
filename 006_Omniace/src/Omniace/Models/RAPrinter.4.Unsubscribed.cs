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
    }
}
