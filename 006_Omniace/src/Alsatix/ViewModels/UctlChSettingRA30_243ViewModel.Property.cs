/*
 * Bindable state of the channel settings view. Most setters raise PropertyChanged only when the
 * value actually changes, so restoring an unchanged value after a NAK produces no notification.
 * The two switches also drive their display enums, and SelectedChNo reloads the view from the
 * chosen channel. SheetNo writes every assignment through to the channel model.
 */
using Omniace.Models;
using Prism.Mvvm;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_243ViewModel
    {
        private SelectedCh _SelectedChNo;
        /// <summary>
        /// Changing channel reloads all displayed values from the model, stores the choice per slot
        /// in mainVM.SideMenuChSelectedChannel, and recomputes enabled state. Assigning the current
        /// channel does nothing.
        /// </summary>
        public SelectedCh SelectedChNo
        {
            get { return _SelectedChNo; }
            set
            {
                if (value == _SelectedChNo)
                {
                    return;
                }
                _SelectedChNo = value;
                RaisePropertyChanged();
                ChangeDisplayCh();
                mainVM.SideMenuChSelectedChannel[slotNo] = (int)value;
                UpdateEnabled();
            }
        }

        private bool _ActiveSwitch;
        /// <summary>
        /// ActiveText is set before the equality check, so even assigning the current value keeps
        /// the text matched to the switch. Only a real change raises PropertyChanged for
        /// ActiveSwitch.
        /// </summary>
        public bool ActiveSwitch
        {
            get { return _ActiveSwitch; }
            set
            {
                if (value == true)
                {
                    ActiveText = Active.ON;
                }
                else
                {
                    ActiveText = Active.OFF;
                }
                if (value == _ActiveSwitch)
                {
                    return;
                }
                _ActiveSwitch = value;
                RaisePropertyChanged();
            }
        }

        private Active _ActiveText;
        public Active ActiveText
        {
            get { return _ActiveText; }
            set
            {
                if (value == _ActiveText)
                {
                    return;
                }
                _ActiveText = value;
                RaisePropertyChanged();
            }
        }

        private bool _WaveTypeSwitch;
        /// <summary>
        /// Same pattern as ActiveSwitch: true maps to WaveType.DC and false to Saw, matching the
        /// value SendCmdWaveTypeChange sends.
        /// </summary>
        public bool WaveTypeSwitch
        {
            get { return _WaveTypeSwitch; }
            set
            {
                if (value == true)
                {
                    WaveTypeText = WaveType.DC;
                }
                else
                {
                    WaveTypeText = WaveType.Saw;
                }
                if (value == _WaveTypeSwitch)
                {
                    return;
                }
                _WaveTypeSwitch = value;
                RaisePropertyChanged();
            }
        }

        private WaveType _WaveTypeText;
        public WaveType WaveTypeText
        {
            get { return _WaveTypeText; }
            set
            {
                if (value == _WaveTypeText)
                {
                    return;
                }
                _WaveTypeText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// DCValue, Step, Amp, Max and Min hold the values being edited, while the matching pre
        /// fields hold the last value the module accepted.
        /// </summary>
        private int _DCValue;
        public int DCValue
        {
            get { return _DCValue; }
            set
            {
                if(value == _DCValue)
                {
                    return;
                }
                _DCValue = value;
                RaisePropertyChanged();
            }
        }


        private int _Step;
        public int Step
        {
            get { return _Step; }
            set
            {
                if (value == _Step)
                {
                    return;
                }
                _Step = value;
                RaisePropertyChanged();
            }
        }

        private int _Amp;
        public int Amp
        {
            get { return _Amp; }
            set
            {
                if (value == _Amp)
                {
                    return;
                }
                _Amp = value;
                RaisePropertyChanged();
            }
        }

        private int _Max;
        public int Max
        {
            get { return _Max; }
            set
            {
                if (value == _Max)
                {
                    return;
                }
                _Max = value;
                RaisePropertyChanged();
            }
        }

        private int _Min;
        public int Min
        {
            get { return _Min; }
            set
            {
                if (value == _Min)
                {
                    return;
                }
                _Min = value;
                RaisePropertyChanged();
            }
        }

        private MainPageViewModel.SheetEnum _SheetNo;
        /// <summary>
        /// SetProperty notifies only on a change, but the model write runs on every assignment.
        /// This includes ChangeDisplayCh copying the model's own value back.
        /// </summary>
        public MainPageViewModel.SheetEnum SheetNo
        {
            get { return _SheetNo; }
            set
            {
                SetProperty(ref _SheetNo, value);
                // Writes to the channel in the RA3100 field, which is RA3100ForSaisei when the
                // view was created with SaiseiBtnChecked.
                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = (int)value;
            }
        }

        private bool _Enabled;
        public bool Enabled
        {
            get { return _Enabled; }
            set { SetProperty(ref _Enabled, value); }
        }

        private bool _SheetNoEnabled;
        public bool SheetNoEnabled
        {
            get { return _SheetNoEnabled; }
            set { SetProperty(ref _SheetNoEnabled, value); }
        }

        /// <summary>
        /// Starts unfocused; Sheet_Click and Sheet_LostFocus switch between the focus and unfocus
        /// brushes.
        /// </summary>
        private SolidColorBrush _SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SheetBorderBrush
        {
            get { return _SheetBorderBrush; }
            set { SetProperty(ref _SheetBorderBrush, value); }
        }

        private SolidColorBrush _SheetNoTitleForeground = Constant.ActiveTitleTextColor;
        public SolidColorBrush SheetNoTitleForeground
        {
            get { return _SheetNoTitleForeground; }
            set { SetProperty(ref _SheetNoTitleForeground, value); }
        }

        private SolidColorBrush _SheetNoForeground = Constant.ActiveTextColor;
        public SolidColorBrush SheetNoForeground
        {
            get { return _SheetNoForeground; }
            set { SetProperty(ref _SheetNoForeground, value); }
        }
        /// <summary>
        /// Set in the constructor: true only for an Inserted or NewInserted slot, otherwise false
        /// with NotSupportedText giving the reason.
        /// </summary>
        private bool _SettingEnable;
        public bool SettingEnable
        {
            get { return _SettingEnable; }
            set { SetProperty(ref _SettingEnable, value); }
        }

        private string _NotSupportedText = "";
        public string NotSupportedText
        {
            get { return _NotSupportedText; }
            set { SetProperty(ref _NotSupportedText, value); }
        }
    }
}
