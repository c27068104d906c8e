/*
 * Turns UI clicks into writes on one of the two FFT settings, chosen by index. `Initialize` stores
 * the main view model and index, binds the current setting through `UpdateSetting`, then listens
 * for FFT "Mode" changes to rebind. `UpdateSetting` moves this object's `PropertyChanged` handler
 * from the old setting to the new one, so Analyze changes refresh the two channel sub-labels.
 * Channel choice is a two-step exchange through shared fields on the main view model: a channel
 * button seeds those fields, attaches a self-removing callback and shows the selector, and the
 * callback copies the chosen slot and channel back. Jogdial handlers apply scale-limit changes on
 * the UI thread through `Dispatcher`.
 */
using System;
using System.ComponentModel;
using System.Text;
using Omniace.Models;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Windows.Storage;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public class UctlFftSettingSubViewModel : ViewModelBase
    {
        /// <summary>
        /// 1 binds `FftSetting1`, and any other value binds `FftSetting2`, in `UpdateSetting`.
        /// </summary>
        private int index;

        /// <summary>
        /// Must be assigned before a jogdial handler runs, because both call `RunAsync` on it.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        public MainPageViewModel ViewModel { get; set; }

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

        /// <summary>
        /// Cleared by `ViewModel_ChSelectCallBackEvent1` once the selector reports a choice for
        /// channel 1.
        /// </summary>
        private bool _IsCheckedCh1;
        public bool IsCheckedCh1
        {
            get { return _IsCheckedCh1; }
            set { SetProperty(ref this._IsCheckedCh1, value); }
        }

        private bool _IsCheckedCh2;
        public bool IsCheckedCh2
        {
            get { return _IsCheckedCh2; }
            set { SetProperty(ref this._IsCheckedCh2, value); }
        }

        private string _Ch1SubText;
        public string Ch1SubText
        {
            get { return _Ch1SubText; }
            set { SetProperty(ref this._Ch1SubText, value); }
        }

        private string _Ch2SubText;
        public string Ch2SubText
        {
            get { return _Ch2SubText; }
            set { SetProperty(ref this._Ch2SubText, value); }
        }

        public void Initialize(MainPageViewModel viewModel, int index)
        {
            ViewModel = viewModel;
            
            this.index = index;

            // `ViewModel` and `index` must already be set, because `UpdateSetting` reads both to
            // pick the setting.
            UpdateSetting();

            viewModel.FFT.PropertyChanged += FFT_PropertyChanged;
        }

        /// <summary>
        /// Detaches itself before doing anything else. This keeps it one-shot, so a later selection
        /// made through the same shared event does not overwrite Ch1 again.
        /// </summary>
        private void ViewModel_ChSelectCallBackEvent1(object sender, EventArgs e)
        {
            ViewModel.ChSelectCallBackEvent -= ViewModel_ChSelectCallBackEvent1;

            // The result is read from the main view model's shared `ChSelectSelectedSlotNo` and
            // `ChSelectSelectedCh` fields, which the selector leaves holding the choice.
            Setting.Ch1SlotNo = ViewModel.ChSelectSelectedSlotNo;
            Setting.Ch1 = ViewModel.ChSelectSelectedCh;

            IsCheckedCh1 = false;
        }

        /// <summary>
        /// Mirrors the channel 1 callback but writes `Ch2SlotNo` and `Ch2`, then clears
        /// `IsCheckedCh2`.
        /// </summary>
        private void ViewModel_ChSelectCallBackEvent2(object sender, EventArgs e)
        {
            ViewModel.ChSelectCallBackEvent -= ViewModel_ChSelectCallBackEvent2;

            Setting.Ch2SlotNo = ViewModel.ChSelectSelectedSlotNo;
            Setting.Ch2 = ViewModel.ChSelectSelectedCh;
            IsCheckedCh2 = false;
        }

        /// <summary>
        /// Coarse mode adds the raw delta. Fine mode scales it by 1e-6, so a delta of 3 adds
        /// 0.000003.
        /// </summary>
        private async void RA3100Event_JogdialRotationChanged_ManualScaleUpperLimit(object sender, JogdialRotationChangedEventArgs e)
        {
            // `delta` is computed on the event's thread and captured by the lambda. Only the
            // addition runs on the UI thread, where bound controls observe the change.
            float delta = e.Delta;
            if (e.Mode == JogdialMode.FineAdjustment)
            {
                delta *= 1e-6f;
            }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                Setting.ManualScaleUpperLimit += delta;
            });
        }

        /// <summary>
        /// Scales the same way as the upper-limit handler: a fine-mode delta of -2 lowers
        /// `ManualScaleLowerLimit` by 0.000002, and coarse mode subtracts the full 2.
        /// </summary>
        private async void RA3100Event_JogdialRotationChanged_ManualScaleLowerLimit(object sender, JogdialRotationChangedEventArgs e)
        {
            float delta = e.Delta;
            if (e.Mode == JogdialMode.FineAdjustment)
            {
                delta *= 1e-6f;
            }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                Setting.ManualScaleLowerLimit += delta;
            });
        }

        /// <summary>
        /// Reacts to "Analyze" only, because the sub-labels depend on no other setting field.
        /// </summary>
        private void Setting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Analyze":
                    UpdateChSubText();
                    break;
            }
        }

        /// <summary>
        /// A Mode change can hand the FFT object a different setting instance, so the binding and
        /// the handler hookup are redone.
        /// </summary>
        private void FFT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                    UpdateSetting();
                    break;
            }
        }

        /// <summary>
        /// Each click handler below writes one enum field on the currently bound `Setting`. For
        /// Analyze, the label refresh follows through `Setting_PropertyChanged`, not from these
        /// methods.
        /// </summary>
        public void TimeAxis_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.TimeAxis;
        }

        public void Linear_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.Linear;
        }

        public void RMS_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.RMS;
        }

        public void Power_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.Power;
        }

        public void PowerDensity_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.PowerDensity;
        }

        public void Octave_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.Octave;
        }

        public void OneThirdOctave_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.OneThirdOctave;
        }

        public void CrossPower_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.CrossPower;
        }

        public void TransferFunction_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.TransferFunction;
        }

        public void Choherence_Click(object sender, RoutedEventArgs e)
        {
            Setting.Analyze = FFTSetting.AnalyzeType.Coherence;
        }

        public void Time_Click(object sender, RoutedEventArgs e)
        {
            Setting.XAxis = FFTSetting.XAxisType.Time;
        }

        public void LinearHz_Click(object sender, RoutedEventArgs e)
        {
            Setting.XAxis = FFTSetting.XAxisType.LinearHz;
        }

        public void LogHz_Click(object sender, RoutedEventArgs e)
        {
            Setting.XAxis = FFTSetting.XAxisType.LogHz;
        }

        public void Oct_Click(object sender, RoutedEventArgs e)
        {
            Setting.XAxis = FFTSetting.XAxisType.Oct;
        }

        public void OneThirdOct_Click(object sender, RoutedEventArgs e)
        {
            Setting.XAxis = FFTSetting.XAxisType.OneThirdOct;
        }

        public void LinMag_Click(object sender, RoutedEventArgs e)
        {
            Setting.YAxis = FFTSetting.YAxisType.LinMag;
        }

        public void LinRel_Click(object sender, RoutedEventArgs e)
        {
            Setting.YAxis = FFTSetting.YAxisType.LinRel;
        }

        public void LinImg_Click(object sender, RoutedEventArgs e)
        {
            Setting.YAxis = FFTSetting.YAxisType.LinImg;
        }

        public void LinAmp_Click(object sender, RoutedEventArgs e)
        {
            Setting.YAxis = FFTSetting.YAxisType.LinAmp;
        }

        public void LogAmp_Click(object sender, RoutedEventArgs e)
        {
            Setting.YAxis = FFTSetting.YAxisType.LogAmp;
        }

        public void Phase_Click(object sender, RoutedEventArgs e)
        {
            Setting.YAxis = FFTSetting.YAxisType.Phase;
        }

        /// <summary>
        /// Fills the selector from `RA3100ForSaisei` slots when `SaiseiBtnChecked` is set,
        /// otherwise from `RA3100` slots. The current Ch1 slot and channel are seeded so the
        /// selector opens on the existing choice.
        /// </summary>
        public void ButtonCh1_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.SaiseiBtnChecked)
            {
                ViewModel.ChSelectSlots = ViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                ViewModel.ChSelectSlots = ViewModel.MainControl.RA3100.Slot;
            }
            ViewModel.ChSelectMode = MainPageViewModel.ChSelectModeEnum.Fft;
            ViewModel.ChSelectSelectedCh = Setting.Ch1;
            ViewModel.ChSelectSelectedSlotNo = Setting.Ch1SlotNo;
            // Attached before the selector is made visible, and removed by the handler itself on
            // its first call.
            ViewModel.ChSelectCallBackEvent += ViewModel_ChSelectCallBackEvent1;
            ViewModel.VisibilityChSelect = Visibility.Visible;
        }

        /// <summary>
        /// Same flow as `ButtonCh1_Click`, but it seeds from and writes back to the Ch2 fields
        /// through `ViewModel_ChSelectCallBackEvent2`.
        /// </summary>
        public void ButtonCh2_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.SaiseiBtnChecked)
            {
                ViewModel.ChSelectSlots = ViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                ViewModel.ChSelectSlots = ViewModel.MainControl.RA3100.Slot;
            }
            ViewModel.ChSelectMode = MainPageViewModel.ChSelectModeEnum.Fft;
            ViewModel.ChSelectSelectedCh = Setting.Ch2;
            ViewModel.ChSelectSelectedSlotNo = Setting.Ch2SlotNo;
            ViewModel.ChSelectCallBackEvent += ViewModel_ChSelectCallBackEvent2;
            ViewModel.VisibilityChSelect = Visibility.Visible;
        }

        public void GlobalMaximum_Click(object sender, RoutedEventArgs e)
        {
            Setting.Peak = FFTSetting.PeakType.GlobalMaximum;
        }

        public void LocalMaximum_Click(object sender, RoutedEventArgs e)
        {
            Setting.Peak = FFTSetting.PeakType.LocalMaximum;
        }

        /// <summary>
        /// Single-channel analyses get empty labels. CrossPower marks Ch1/Ch2 as the
        /// "Input"/"Output" resources, and TransferFunction and Coherence use "Basis"/"Comparison",
        /// each wrapped in parentheses. An Analyze value not listed leaves both texts unchanged.
        /// </summary>
        private void UpdateChSubText()
        {
            switch (Setting.Analyze)
            {
                case FFTSetting.AnalyzeType.TimeAxis:
                case FFTSetting.AnalyzeType.Linear:
                case FFTSetting.AnalyzeType.RMS:
                case FFTSetting.AnalyzeType.Power:
                case FFTSetting.AnalyzeType.PowerDensity:
                case FFTSetting.AnalyzeType.Octave:
                case FFTSetting.AnalyzeType.OneThirdOctave:
                    Ch1SubText = string.Empty;
                    Ch2SubText = string.Empty;
                    break;

                case FFTSetting.AnalyzeType.CrossPower:
                    Ch1SubText = "(" + ResourceLoader.GetForViewIndependentUse().GetString("Input") + ")";
                    Ch2SubText = "(" + ResourceLoader.GetForViewIndependentUse().GetString("Output") + ")";
                    break;

                case FFTSetting.AnalyzeType.TransferFunction:
                case FFTSetting.AnalyzeType.Coherence:
                    Ch1SubText = "(" + ResourceLoader.GetForViewIndependentUse().GetString("Basis") + ")";
                    Ch2SubText = "(" + ResourceLoader.GetForViewIndependentUse().GetString("Comparison") + ")";
                    break;
            }
        }

        /// <summary>
        /// The old setting is detached first so it stops calling `Setting_PropertyChanged` after
        /// being replaced. The null checks cover the first call, when `Setting` is still null, and
        /// an FFT setting that is null.
        /// </summary>
        private void UpdateSetting()
        {
            if (Setting != null)
            {
                Setting.PropertyChanged -= Setting_PropertyChanged;
            }

            if (index == 1)
            {
                Setting = ViewModel.FFT.FftSetting1;
            }
            else
            {
                Setting = ViewModel.FFT.FftSetting2;
            }

            if (Setting != null)
            {
                Setting.PropertyChanged += Setting_PropertyChanged;
                // Refreshing right away makes the labels match the new setting's Analyze value
                // without waiting for a change event.
                UpdateChSubText();
            }
        }
    }
}
