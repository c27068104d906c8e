using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Text;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Omniace.Modules;
using System;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Networking.Sockets;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Text;
using Omniace.ViewModels;
using static Omniace.Models.Constant;
using static System.Math;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Prints lineCount rows of image, reading one pixel row per printed line. imgData holds
        /// LINESIZE*2 pixels at 4 bytes each, so width must fit in it.
        /// </summary>
        private async Task PrintImage(CanvasRenderTarget image, int lineCount)
        {
            const int barcodeAreaControlWidth = 32; //Normal printer 32dot    0.07952mm
            const int contentWidth = PrintYTChartWidth;           //84mm 

            var height = -1;
            var width = image.SizeInPixels.Width;

            byte[] line = new byte[LINESIZE];
            byte[] imgData = new byte[LINESIZE * 8];

            //画像サイズを縦横で決定する。アルファチャネルがあるので500x=4000
            height = image.SizeInPixels.Height;

            //画像のデータを取得する。lineCountは印字するライン数。これを一度ずつInvokeする。
            for (int i = 0; i < lineCount; i++)
            {
                //LF毎に画像のデータを取得する。こうしないとグリッド間隔が、CreateGridPatternBrushに指定した数値の整数倍とならない。
                image.GetPixelBytes(imgData.AsBuffer(), 0, i, width, 1);
                Array.Clear(line, 0, LINESIZE);

                //センターラインの印刷チェック
                for (int j = 0; j < barcodeAreaControlWidth; j++)
                {
                    int bindex = j / 8;
                    int hindex = j % 8;
                    line[bindex] += (byte)(0x80 >> hindex);
                }
				//バーコードエリアがない印刷設定への比率調整はバーコードエリアの性質上片側部から行う
                for (int j = 0; j < barcodeAreaControlWidth; j++)
                {
                    int bindex = (contentWidth + barcodeAreaControlWidth + j) / 8;
                    int hindex = (contentWidth + barcodeAreaControlWidth + j) % 8;
                    line[bindex] += (byte)(0x80 >> hindex);
                }

                for (int j = 0; j < LINESIZE; j++)
                {
                    for (int b = 0; b < 8; b++)
                    {
                        int index = (barcodeAreaControlWidth + j * 8 + b) / 8;
                        int hindex = (barcodeAreaControlWidth + j * 8 + b) % 8;

                        // ピクセルバイトデータから対象ピクセルにかかる情報を切り出し、シフトして左に集める。
                        // RGBチャネルあるので、単純にドット位置(index)を4で乗じて4バイト毎になるように対応する。
                        byte szdot = (byte)((imgData[index * 4] << hindex) & 0x80);
                        line[j] = (byte)((line[j] & (~(0x80 >> hindex))) + (szdot >> hindex));
                    }
                }


                int rowCount = 1;

                if (DataAccessController.CurrentDataAccess != null)
                {
                    if (DataAccessController.CurrentDataAccess.GetType() == typeof(OffLineDataAccess))
                    {
                        // Each sent line is repeated PrintHigh / PrintLineHeight times, or once
                        // when no data access is set. The offline value is truncated to an int.
                        rowCount = (int)(((OffLineDataAccess)DataAccessController.CurrentDataAccess).PrintContent.PrintHigh/ PrintLineHeight);
                    }
                    else
                    {
                        rowCount = RAViewModel.Instance.MainPageViewModel.OnLineRecStatus.PrintContent.PrintHigh / PrintLineHeight;
                    }
                }



                WaitSendData.Reset();
                SendData(line, 1, rowCount);

                // Same 300-row handshake as the other print loops.
                if ((i + 1) % 300 == 0)
                {
                    WaitSendData.Wait(Constant.PrintDataRevWaitTimeout);
                    WaitSendData.Reset(300);
                }
            }
            SendEndOfPrint();
        }

    }
}
