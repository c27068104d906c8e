using Prism.Mvvm;

namespace Omniace.Models
{
    /// <summary>
    /// A freely chosen paper speed for the printer: a whole number and its unit, as the recorder
    /// holds them (PrinterRecordAnySpeedValue / PrinterRecordAnySpeedUnit) and the printer's
    /// speed table expects them (unit index added to 100).
    /// </summary>
    public class AnySpeed : BindableBase
    {
        public enum Unit
        {
            mm_min,
            mm_s,
        }

        private int _SpeedValue;
        public int SpeedValue
        {
            get => _SpeedValue;
            set => SetProperty(ref _SpeedValue, value);
        }

        private Unit _SpeedUnit;
        public Unit SpeedUnit
        {
            get => _SpeedUnit;
            set => SetProperty(ref _SpeedUnit, value);
        }

        public string GetUnitString()
        {
            return SpeedUnit == Unit.mm_s ? "mm/s" : "mm/min";
        }

        /// <summary>
        /// The speed as shown on screen and on paper: value, separator, unit, e.g. "25 mm/s".
        /// </summary>
        public string ToString(string separator)
        {
            return SpeedValue.ToString() + separator + GetUnitString();
        }

        public override string ToString()
        {
            return ToString(" ");
        }
    }
}
