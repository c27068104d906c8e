/*
 * Pairs a power-frequency input range with its display text; setters raise no change notification.
 */
using Omniace.Modules;
using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public class InputRangePowerFrequencyRA30_108
    {
        public ModuleRA30_108Channel.InputRangeEnum_PowerFrequency InputRange { get; set; }
        public string InputRangeText { get; set; }
    }
}
