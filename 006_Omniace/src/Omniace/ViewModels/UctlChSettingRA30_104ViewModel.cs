/*
 * Presents the settings of one channel of the module in this slot as bindable properties, chosen
 * by SelectedChNo. The constructor picks the RA3100 object to read from. It also sets
 * Error_112NotInserted unless slot 8 holds a module of Type 12. ChangeDisplayCh copies the
 * selected channel's input, BV, input ranges, CAL, RFine and lowpass filter into the properties,
 * then lets the base class refresh its part. The CAL panels are opened per channel by CAL_Click,
 * and closing one calls ChangeDisplayCh again to re-read the channel. SendCmdActiveChange sends
 * the channel's active switch to the device as an M04 command.
 */
using System;
using System.Text;
using static Omniace.Models.Slot;
using static Omniace.Models.ComRACentral;
using Windows.UI.Xaml;
using Windows.ApplicationModel.Resources;
using static Omniace.Modules.ModuleRA30_104Channel;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_104ViewModel : UctlChSettingCommonViewModel
    {
        private InputEnum _Input;
        private BVEnum _BV;
        private InputRange0_5VrmsEnum _InputRange0_5Vrms;
        private InputRange2VrmsEnum _InputRange2Vrms;
        private string _CALString;
        private string _CALValue;
        private CALEnum _CAL;
        private string _RFine;
        private LowpassFilterEnum _LowpassFilter;
        // Property
        
        public InputEnum Input
        {
            set
            {
                SetProperty(ref _Input, value);
            }
            get
            {
                return _Input;
            }
        }

        public BVEnum BV
        {
            set
            {
                SetProperty(ref _BV, value);
                // Compares the property after SetProperty has stored the new value, so
                // InputRangeIs2Vrms is true only when BV is BV2Vrms and false for every other BV.
                InputRangeIs2Vrms = (BV == BVEnum.BV2Vrms);
            }
            get
            {
                return _BV;
            }
        }

        public InputRange0_5VrmsEnum InputRange0_5Vrms
        {
            set
            {
                // Assigning the current value returns early and raises no change notification.
                if(value == _InputRange0_5Vrms)
                {
                    return;
                }
                _InputRange0_5Vrms = value;
                RaisePropertyChanged(nameof(InputRange0_5Vrms));
            }
            get
            {
                return _InputRange0_5Vrms;
            }
        }

        public InputRange2VrmsEnum InputRange2Vrms
        {
            set
            {
                if (value == _InputRange2Vrms)
                {
                    return;
                }
                _InputRange2Vrms = value;
                RaisePropertyChanged(nameof(InputRange2Vrms));
            }
            get
            {
                return _InputRange2Vrms;
            }
        }

        public string CALString
        {
            set
            {
                SetProperty(ref _CALString, value);
            }
            get
            {
                return _CALString;
            }
        }

        public string CALValue
        {
            set
            {
                SetProperty(ref _CALValue, value);
            }
            get
            {
                return _CALValue;
            }
        }

        public CALEnum CAL
        {
            set
            {
                SetProperty(ref _CAL, value);
            }
            get
            {
                return _CAL;
            }
        }

        public string RFine
        {
            set
            {
                SetProperty(ref _RFine, value);
            }
            get
            {
                return _RFine;
            }
        }

        public LowpassFilterEnum LowpassFilter
        {
            set
            {
                if (value == _LowpassFilter)
                {
                    return;
                }
                _LowpassFilter = value;
                RaisePropertyChanged(nameof(LowpassFilter));
            }
            get
            {
                return _LowpassFilter;
            }
        }

        public Visibility CALPropatyCh1Visibility
        {
            set
            {
                SetProperty(ref _CALPropatyCh1Visibility, value);
            }
            get
            {
                return _CALPropatyCh1Visibility;
            }
        }
        /// <summary>
        /// The CAL panels start hidden until CAL_Click shows one.
        /// </summary>
        private Visibility _CALPropatyCh1Visibility = Visibility.Collapsed;
        public Visibility CALPropatyCh2Visibility
        {
            set
            {
                SetProperty(ref _CALPropatyCh2Visibility, value);
            }
            get
            {
                return _CALPropatyCh2Visibility;
            }
        }
        private Visibility _CALPropatyCh2Visibility = Visibility.Collapsed;

        public enum SelectedCh
        {
            Ch1,
            Ch2
        }

        public bool InputRangeIs2Vrms
        {
            set => SetProperty(ref _InputRangeIs2Vrms, value);
            get => _InputRangeIs2Vrms;
        }
        /// <summary>
        /// Starts true and holds that until BV is first assigned.
        /// </summary>
        private bool _InputRangeIs2Vrms = true;

        public bool Error_112NotInserted
        {
            set { SetProperty(ref _Error_112NotInserted, value); }
            get { return _Error_112NotInserted; }
        }
        private bool _Error_112NotInserted = false;

        // Method

        public UctlChSettingRA30_104ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            // A new view model starts on the first channel, index 0.
            SelectedChNo = 0;

            // When SaiseiBtnChecked is set, all reads come from RA3100ForSaisei instead of RA3100.
            if (mainVM.SaiseiBtnChecked)
            {
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
            }
            // Checks the fixed slot 8, whatever slotNo is. The error is set if that slot's status
            // is neither Inserted nor NewInserted, or if its module Type is not 12. The
            // short-circuit reads Module only for an inserted slot.
            if (!((RA3100.Slot[8].Status == SlotStatus.Inserted || RA3100.Slot[8].Status == SlotStatus.NewInserted) && RA3100.Slot[8].Module.Type == 12))
            {
                Error_112NotInserted = true;
            }
        }

        protected override void ChangeDisplayCh()
        {
            // Expects the module in slotNo to be a ModuleRA30_104. With any other module, the
            // as-cast yields null and the Channels access throws.
            Modules.ModuleRA30_104Channel selectedCh = (RA3100.Slot[slotNo].Module as Modules.ModuleRA30_104).Channels[SelectedChNo] as Modules.ModuleRA30_104Channel;

            Input = selectedCh.Input;

            // BV is set before the ranges, so InputRangeIs2Vrms is already updated when they
            // change.
            BV = selectedCh.BV;

            // Both range properties receive the same raw InputRange value, each cast into its own
            // enum type.
            InputRange0_5Vrms = (InputRange0_5VrmsEnum)selectedCh.InputRange;

            InputRange2Vrms = (InputRange2VrmsEnum)selectedCh.InputRange;

            CALValue = selectedCh.GetCALValueString();

            CAL = selectedCh.GetCalOnWaveInversion();

            // Plus and Minus prefix the sign to CALValue, so CALValue 5 with Plus gives "+ 5". Any
            // other result shows the localized "OFF_" resource string.
            switch (selectedCh.GetCalOnWaveInversion())
            {
                case CALEnum.Plus:
                    CALString = "+ " + selectedCh.CALValue.ToString();
                    break;

                case CALEnum.Minus:
                    CALString = "- " + selectedCh.CALValue.ToString();
                    break;

                default:
                    CALString = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                    break;
            }

            RFine = selectedCh.GetRFineString();

            LowpassFilter = selectedCh.LowpassFilter;

            // Runs after all channel fields are copied, so the base refresh sees the new values.
            base.ChangeDisplayCh();
        }
        public override async void SendCmdActiveChange()
        {
            // The arguments give the 1-based slot and channel, the active switch as 0 or 1, and
            // then seven empty fields. For example, slotNo 2, channel index 0 and switch on give
            // "3,1,1,,,,,,,". Any reply other than ACK goes to ReceivedNakActiveCmd.
            if ((await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, slotNo + 1 + "," + (SelectedChNo + 1) + "," + Convert.ToInt32(ActiveSwitch) + ",,,,,,,")).Ret != CmdResult.Result.ACK)
            {
                ReceivedNakActiveCmd();
            }
            // Runs after the awaited reply, whether or not the command was acknowledged.
            base.SendCmdActiveChange();
        }
        public void CAL_Click()
        {
            // Ch1 equals 0, so any other SelectedChNo opens the Ch2 panel.
            if(SelectedChNo==(int)SelectedCh.Ch1)
            {
                CALPropatyCh1Visibility = Visibility.Visible;
            }
            else
            {
                CALPropatyCh2Visibility = Visibility.Visible;
            }
        }

        public void CALCh1_Close()
        {
            CALPropatyCh1Visibility = Visibility.Collapsed;
            // Re-reads the channel after the panel closes, so the display shows any CAL change
            // made there.
            ChangeDisplayCh();
        }

        public void CALCh2_Close()
        {
            CALPropatyCh2Visibility = Visibility.Collapsed;
            ChangeDisplayCh();
        }
    }
}
