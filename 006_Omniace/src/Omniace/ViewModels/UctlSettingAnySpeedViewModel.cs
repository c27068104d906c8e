/*
 * Edits the any-speed setting. It loads the speed value and unit from the printer record
 * parameter's sampling time and sends the edited pair through the main view model. A radio-style
 * boolean and the unit enum mirror each other, and inequality guards stop their setters from
 * looping. OK rebuilds the unit from the boolean before sending.
 */
using Omniace.Models;
using Prism.Commands;
using Prism.Windows.Mvvm;
using System;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public class UctlSettingAnySpeedViewModel : ViewModelBase
    {
        private MainPageViewModel MainVM;
        private CoreDispatcher Dispatcher;

        private int SelectItemIndex;
        private const int EXTERNAL_INDEX = 13;

        private int _SpeedValue;
        public int SpeedValue { get { return _SpeedValue; } set { SetProperty(ref _SpeedValue, value); } }
        private bool _CheckedUnit_mm_s = true;
        /// <summary>
        /// True means mm/s and false means mm/min. Setting false sets SpeedUnit to mm_min, whose
        /// setter writes false back here. That second write matches the current value, so the chain
        /// stops.
        /// </summary>
        public bool CheckedUnit_mm_s
        {
            get { return _CheckedUnit_mm_s; }
            set
            {
                if (_CheckedUnit_mm_s != value)
                {
                    SetProperty(ref _CheckedUnit_mm_s, value);
                    SpeedUnit = value ? AnySpeed.Unit.mm_s : AnySpeed.Unit.mm_min;
                }
            }
        }

        private AnySpeed.Unit _SpeedUnit;
        /// <summary>
        /// Writes the matching boolean back through CheckedUnit_mm_s. The inequality check ends the
        /// round trip after one pass.
        /// </summary>
        public AnySpeed.Unit SpeedUnit
        {
            get { return _SpeedUnit; }
            set
            {
                if (_SpeedUnit != value)
                {
                    SetProperty(ref _SpeedUnit, value);
                    CheckedUnit_mm_s = value == AnySpeed.Unit.mm_s;
                }
            }
        }

        public UctlSettingAnySpeedViewModel(MainPageViewModel mainVM, CoreDispatcher dispatcher)
        {
            MainVM = mainVM;
            Dispatcher = dispatcher;
            Initialize();
        }

        /// <summary>
        /// Reads the stored sampling time from the RA3100 record parameter. Setting SpeedUnit also
        /// updates the unit selection through the mirrored setter.
        /// </summary>
        private void Initialize()
        {
            SamplingTime samplingTime = MainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
            SpeedValue = samplingTime.AnySpeed.SpeedValue;
            SpeedUnit = samplingTime.AnySpeed.SpeedUnit;

        }

        /// <summary>
        /// Creates a new AnySpeed from the current fields rather than changing the stored one, then
        /// awaits SendCmdAnySpeedChange.
        /// </summary>
        public async void OKBtnClick()
        {
            SpeedUnit = CheckedUnit_mm_s ? AnySpeed.Unit.mm_s : AnySpeed.Unit.mm_min;

            AnySpeed anySpeed = new AnySpeed();
            anySpeed.SpeedValue = SpeedValue;
            anySpeed.SpeedUnit = SpeedUnit;

            await MainVM.SendCmdAnySpeedChange(anySpeed);
        }
    }
}
