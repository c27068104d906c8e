using BinaryDataHeader;
using static Omniace.Models.ComRACentral;
using Microsoft.Toolkit.Uwp.UI;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using UwpGBM;
using Windows.Storage.Streams;
using Windows.System.Threading;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;

// Members of FFT.8.cs that nothing calls, subscribes or wires and that do not compile
// (written against another FFT interface, or calling such members); they stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    public partial class FFT
    {


        private async Task Redraw_to_Timer(FFTSetting fftSetting1, long samplingTimeNs, FftAnalyzer analizer1, FFTSetting fftSetting2, FftAnalyzer analizer2, bool updateDraw, int mode, bool updateAnalyzeRangeRingBuffer, AddAnalyzeRangeRingBufferDelegate addAnalyzeRangeRingBuffer)
        {
            try
            {
                // The sampling time is set before Analize so each analyzer uses the current value.
                // Analysis runs on the UI dispatcher.
                await Dispatcher.RunAsync(
                    CoreDispatcherPriority.Normal,
                    () =>
                    {
                        fftSetting1.SamplingTimeNs = samplingTimeNs;
                        analizer1.SamplingTimeNs = samplingTimeNs;
                        analizer1.Analize(samplingData);
                        fftSetting2.SamplingTimeNs = samplingTimeNs;
                        analizer2.SamplingTimeNs = samplingTimeNs;
                        analizer2.Analize(samplingData);
                    });

                // && binds tighter than ||. Drawing happens when updateDraw is true and either
                // mode is neither 1 nor 2, or the display is not paused.
                if (updateDraw == true && (mode != 1 && mode != 2 || PauseFlag == false))
                {
                    await Dispatcher.RunAsync(
                        CoreDispatcherPriority.Normal,
                        () =>
                        {
                            // The analyzer is assigned on the dispatcher, and Draw is awaited
                            // outside it afterwards.
                            Chart1.Analyzer = analizer1;
                        });

                    await Chart1.Draw(mode);

                    await Dispatcher.RunAsync(
                        CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Chart2.Analyzer = analizer2;
                        });

                    await Chart2.Draw(mode);
                }

                if (updateAnalyzeRangeRingBuffer == true)
                {
                    FFTAnalyzeRange ar = new();
                    // Mode 0 takes the replay sampling count; every other mode takes the record
                    // count.
                    if (mode == 0)
                    {
                        ar.EndSamplingCount = _TmpThumbnailCurrentSamplingCountForReplay;
                    }
                    else
                    {
                        ar.EndSamplingCount = _TmpThumbnailCurrentSamplingCountForRecord;
                    }
                    // The range stores only the first setting's point count.
                    ar.SamplingPoints = fftSetting1.SamplingPoints;
                    addAnalyzeRangeRingBuffer(ar);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
