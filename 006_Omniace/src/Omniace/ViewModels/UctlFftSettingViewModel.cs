/*
 * Backs the shared FFT settings panel: every radio-button and jogdial handler here writes to
 * `FftSetting1`, whichever setting the sub-panels show. `Initialize` stores the main view model
 * and watches its property changes. When "GUIDisplayState" changes while `RA3100` reports RandD
 * control mode, `Enabled` is recomputed on the UI thread through `Dispatcher`: false in Record
 * state, true otherwise. `Dispatcher` must be assigned before those events or jogdial rotations
 * arrive.
 */
using System;
using System.ComponentModel;
using Omniace.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Windows.Mvvm;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public class UctlFftSettingViewModel : ViewModelBase
    {
        public CoreDispatcher Dispatcher { get; set; }

        public MainPageViewModel ViewModel { get; set; }

        /// <summary>
        /// Starts true, so the panel stays usable until a GUIDisplayState change in RandD mode
        /// recomputes it.
        /// </summary>
        private bool _Enabled = true;
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                SetProperty(ref _Enabled, value);
            }
        }

        /// <summary>
        /// Created once in the constructor and get-only, so every reader gets the same aggregator
        /// for this object's lifetime.
        /// </summary>
        public EventAggregator NumAdditionsTextBoxUpdateTargetRequest { get; }

        public UctlFftSettingViewModel()
        {
            NumAdditionsTextBoxUpdateTargetRequest = new EventAggregator();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// The `await` only queues `UpdateEnabled` on the UI thread; this handler returns without
        /// waiting for the recomputation to finish.
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // The lock state is only recalculated while the device is in R&D control
                    // mode. In any other mode, Enabled keeps its last value.
                    if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.RandD)
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            UpdateEnabled();
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// The integer delta is added on the UI thread. For example, a delta of -3 with
        /// `NumAdditions` at 10 writes 7 to the property.
        /// </summary>
        private async void RA3100Event_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int delta = e.Delta;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ViewModel.FFT.FftSetting1.NumAdditions += delta;
            });
        }

        /// <summary>
        /// Sets `FftSetting1` even when it is the second graph being configured, since this panel
        /// holds no index.
        /// </summary>
        public void NumGraphDisplayOneRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.NumGraphDisplay = FFTSetting.NumGraphDisplayed.One;
        }

        public void NumGraphDisplayTwoRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.NumGraphDisplay = FFTSetting.NumGraphDisplayed.Two;
        }

        /// <summary>
        /// These four handlers give `SamplingPoints` only the values 1000, 2000, 5000 or 10000.
        /// </summary>
        public void SamplingPoints1000RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.SamplingPoints = 1000;
        }

        public void SamplingPoints2000RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.SamplingPoints = 2000;
        }

        public void SamplingPoints5000RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.SamplingPoints = 5000;
        }

        public void SamplingPoints10000RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.SamplingPoints = 10000;
        }

        public void WindowHanningRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.Window = FFTSetting.WindowType.Hanning;
        }

        public void WindowHammingRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.Window = FFTSetting.WindowType.Hamming;
        }

        public void WindowNoneRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.Window = FFTSetting.WindowType.None;
        }

        public void AVGTASimpleAverageRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.AVG = FFTSetting.AVGType.TASimpleAverage;
        }

        public void AVGFASimpleAverageRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.AVG = FFTSetting.AVGType.FASimpleAverage;
        }

        public void AVGFAExponentiallyWeightedAverageRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.AVG = FFTSetting.AVGType.FAExponentiallyWeightedAverage;
        }

        public void AVGFAPeakHoldRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.AVG = FFTSetting.AVGType.FAPeakHold;
        }

        public void AVGNoneRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.FFT.FftSetting1.AVG = FFTSetting.AVGType.None;
        }

        /// <summary>
        /// Record state gives false, and any other state gives true, so leaving Record while in
        /// RandD mode re-enables the panel.
        /// </summary>
        private void UpdateEnabled()
        {
            Enabled = !(ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record);
        }
    }
}
