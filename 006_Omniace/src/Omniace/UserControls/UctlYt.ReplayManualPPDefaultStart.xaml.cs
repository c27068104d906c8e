/*
 * Adds to the partial UctlYt control a shorter replay charting overload that passes every argument
 * unchanged to the fuller overload, with -1L as its extra trailing long argument.
 */
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Input;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// This body only delegates, so any behaviour, validation or failure for these arguments
        /// comes from the fuller overload receiving -1L last.
        /// </summary>
        private void YTChartManualPP_ForReplay(Models.RingBuffer<byte> sampleData, ViewModels.Sheet sheet, int sampleSize, bool monitorMode, bool drawTrg, Models.SamplingTime samplingTime, Models.Slot[] slots, bool rType, int dataXScale, long viewPos, int viewCount, int enableDataStartCount, int enableDataCount) 
            => YTChartManualPP_ForReplay(sampleData, sheet, sampleSize, monitorMode, drawTrg, samplingTime, slots, rType, dataXScale, viewPos, viewCount, enableDataStartCount, enableDataCount, -1L);
    }
}
