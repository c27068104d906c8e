/*
 * Binds one pivot item to one of the two FFT chart and setting pairs held by the main page view
 * model's FFT object. `Initialize` must run first: it stores the index and main view model,
 * subscribes to FFT property changes, and picks the pair. When the FFT object reports a "Mode"
 * change, only `Setting` is re-read for the same index, so a replaced setting object reaches the
 * view while `Chart` stays as first assigned.
 */
using System.ComponentModel;
using Omniace.Models;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public class UctlFftPivotItem1ViewModel : ViewModelBase
    {
        /// <summary>
        /// Selects the pair: 1 means `Chart1`/`FftSetting1`, and any other value (0, 2, -1) means
        /// `Chart2`/`FftSetting2`.
        /// </summary>
        private int index;

        public MainPageViewModel ViewModel { get; set; }
        private FftChart _Chart;
        public FftChart Chart
        {
            get
            {
                return _Chart;
            }
            set
            {
                SetProperty(ref _Chart, value);
            }
        }

        private FFTSetting _Setting;
        public FFTSetting Setting
        {
            get
            {
                return _Setting;
            }
            set
            {
                SetProperty(ref _Setting, value);
            }
        }

        public void Initialize(MainPageViewModel viewModel, int index)
        {
            this.index = index;

            ViewModel = viewModel;

            // Subscribed before the pair is assigned, so a later Mode change on the FFT object
            // refreshes `Setting` through `FFT_PropertyChanged`.
            ViewModel.FFT.PropertyChanged += FFT_PropertyChanged;

            if (index == 1)
            {
                Chart = viewModel.FFT.Chart1;
                Setting = ViewModel.FFT.FftSetting1;
            }
            else
            {
                Chart = viewModel.FFT.Chart2;
                Setting = ViewModel.FFT.FftSetting2;
            }
        }

        /// <summary>
        /// Acts only on "Mode"; all other FFT property names are ignored, and `Chart` is not
        /// re-read here.
        /// </summary>
        private void FFT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                    if (index == 1)
                    {
                        Setting = ViewModel.FFT.FftSetting1;
                    }
                    else
                    {
                        Setting = ViewModel.FFT.FftSetting2;
                    }
                    break;
            }
        }
    }
}
