/*
 * Feeds chart series to the FFT analyzers and redraws the charts. Each member runs the analyzer
 * work on a pool thread through Task.Run and awaits it before the next step. Analyzer 1 and Chart1
 * come before analyzer 2 and Chart2, and every redraw uses MakeCt() and MakeMatrx(FftMx).
 */
using Microsoft.Graphics.Canvas;
using Omniace.ViewModels;
using Omniace.Views;
using Prism.Mvvm;
using System;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Graphics.Display;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;

// Members of FFT.DrawingAndCursors.cs that nothing calls, subscribes or wires and that do not compile
// (written against another FFT interface, or calling such members); they stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    public partial class FFT
    {
        public async Task UpdateRecordDataForReplay(string recordFolderPath,uint oneSampleDataSize)
        {
            // The two awaits run in sequence, so Analizer2Saisei starts only after Analizer1Saisei
            // has finished. The path and size arguments are not passed on.
            await Task.Run(async () => await mainVM.FFT.Analizer1Saisei.UpdateDataForReplayBySense());
            await Task.Run(async () => await mainVM.FFT.Analizer2Saisei.UpdateDataForReplayBySense());
        }

        public async Task UpdateRecordDataForRecord(string recordFolderPath)
        {
            // Same order for the monitor analyzers: Analizer2Monitor waits for Analizer1Monitor.
            await Task.Run(async () => await mainVM.FFT.Analizer1Monitor.UpdateDataForRecordBySense());
            await Task.Run(async () => await mainVM.FFT.Analizer2Monitor.UpdateDataForRecordBySense());
        }

        /// <summary>
        /// ポーズ時の再計算
        /// </summary>
        public async Task AnalyzeAtPause()
        {
            // Recalculation at pause happens only in Constant.ModeSaisei, and only for Chart1.
            // Chart2 is left as it is.
            if (Mode == Constant.ModeSaisei)
            {
                // If any of Chart1's four series is null, the method returns without analysing or
                // redrawing.
                if (Chart1.Plots == null)
                {
                    return;
                }

                if (Chart1.Averages == null)
                {
                    return;
                }

                if (Chart1.Peaks == null)
                {
                    return;
                }

                if (Chart1.Sections == null)
                {
                    return;
                }

                // Clone makes separate copies of the float arrays. Float elements are values, so a
                // shallow copy holds all the data.
                float[] plots = Chart1.Plots.Clone() as float[];
                float[] averages = Chart1.Averages.Clone() as float[];
                float[] peaks = Chart1.Peaks.Clone() as float[];
                float[] sections = Chart1.Sections.Clone() as float[];

                await Task.Run(async () => await mainVM.FFT.Analizer1Saisei.UpdateDataForReplayByNonSense(
                    Chart1.Peaks,
                    Chart1.Sections
                ));
                // The redraw waits for the analyzer update to finish, so Chart1 draws the updated
                // state.
                await Chart1.DrawGraph(MakeCt(), MakeMatrx(FftMx), 0);
            }
        }

        public async Task UpdateSaiseiDate()
        {
            // If any Chart1 series is null, the method returns before Chart2 is checked, so Chart2
            // is not refreshed either.
            if (Chart1.Plots == null)
            {
                return;
            }

            if (Chart1.Averages == null)
            {
                return;
            }

            if (Chart1.Peaks == null)
            {
                return;
            }

            if (Chart1.Sections == null)
            {
                return;
            }

            float[] plots = Chart1.Plots.Clone() as float[];
            float[] averages = Chart1.Averages.Clone() as float[];
            float[] peaks = Chart1.Peaks.Clone() as float[];
            float[] sections = Chart1.Sections.Clone() as float[];


            await Task.Run(async () => await mainVM.FFT.Analizer1Saisei.UpdateDataForRecordByNonSense(
                                                Chart1.Peaks,
                                                Chart1.Sections
                                            ));

            await Chart1.DrawGraph(MakeCt(), MakeMatrx(FftMx), 0);

            // Chart1 has already been redrawn at this point. A null Chart2 series leaves only
            // Chart2 stale.
            if (Chart2.Plots == null) return;

            if (Chart2.Averages == null) return;

            if (Chart2.Peaks == null) return;

            if (Chart2.Sections == null) return;

            plots = Chart2.Plots.Clone() as float[];
            averages = Chart2.Averages.Clone() as float[];
            peaks = Chart2.Peaks.Clone() as float[];
            sections = Chart2.Sections.Clone() as float[];

            await Task.Run(async () => await mainVM.FFT.Analizer2Saisei.UpdateDataForRecordByNonSense(
                Chart2.Peaks,
                Chart2.Sections
            ));

            // Chart2 is drawn with the same MakeCt() and MakeMatrx(FftMx) inputs as Chart1.
            await Chart2.DrawGraph(MakeCt(), MakeMatrx(FftMx), 0);

        }
    }
}
