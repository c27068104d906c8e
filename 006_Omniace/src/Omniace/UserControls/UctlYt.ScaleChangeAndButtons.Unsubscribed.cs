/*
 * Applies a new horizontal display rate through ChangeDisplayRateX, passing the current
 * noChangeViewPos value once and then clearing it. It then empties the valid range of the selected
 * record type's replay chart, which defaults to the Printer chart. It clears the pending
 * re-initialization rate and copies newPrtPos, newSSDPos and newMemPos into the view model's
 * thumbnail sampling counts.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Input;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        private async Task asyncChangeDisplayRateX_Pririnor(int newRateDen, int newRateNum)
        {
            await ChangeDisplayRateX(newRateDen, newRateNum, noChangeViewPos);
            noChangeViewPos = false;

            ReplayYTChartData repYT = prtReplayYTChart;
            switch (ViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    repYT = prtReplayYTChart;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    repYT = ssdReplayYTChart;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    repYT = memReplayYTChart;
                    break;
            }
            repYT.EnableDataCount = 0;
            repYT.EnableDataStartCount = 0;
            // A zero denominator makes YTDataReducingForSaiseiAsync skip InitReplayYTChart on its
            // next run.
            nextInitReplayYTChartDen = 0;
            nextInitReplayYTChartNum = 0;
            ViewModel.ThumbnailPrtViewSamplingCount = newPrtPos;
            ViewModel.ThumbnailSSDViewSamplingCount = newSSDPos;
            ViewModel.ThumbnailMemViewSamplingCount = newMemPos;
        }
    }
}
