using Microsoft.Graphics.Canvas;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using Omniace.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Windows.UI.Popups;

// Members of FFT.7.cs that nothing calls, subscribes or wires and that do not compile
// (written against another FFT interface, or calling such members); they stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    public partial class FFT
    {
        public async void ChangeMode(PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                    // Each chart is pointed at the analyser set of the current mode, so replay and
                    // monitor results are never mixed.
                    if (Mode == (int)FFTModel.Replay)
                    {
                        Chart1.Analyzer = Analizer1Saisei;
                        Chart2.Analyzer = Analizer2Saisei;
                    }
                    else
                    {
                        Chart1.Analyzer = Analizer1Monitor;
                        Chart2.Analyzer = Analizer2Monitor;
                    }
                    break;
                case "MeasureActive":
                    if (MeasureActive)
                    {
                        // Restarting measurement resets the thumbnail baseline so the first
                        // elapsed-count reads from zero.
                        PreThumbnailViewSamplingCount = 0;
                    }
                    else
                    {
                        ClearData();
                    }
                    break;
                case "MeasureActiveMonitor":
                    await ChangeR02Command();
                    break;
                default:
                    break;
            }
        }


    }
}
