using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MathNet.Numerics;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using RA3100FileConverterWPF;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        #region print command

        private async Task PrintText(string printText, int feedLength)
        {
            using (CanvasRenderTarget image = DrawTextForPrint(4f, printText, Constant.PrintHeaderHeight, false))
            {
                if (image != null)
                {
                    await SendPrintImage(image, (int)image.Bounds.Height, true, 4, feedLength);
                }
            }
        }

        #endregion
    }
}
