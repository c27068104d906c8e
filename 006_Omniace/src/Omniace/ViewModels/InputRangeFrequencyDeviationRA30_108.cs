/*
 * Pairs a frequency-deviation input range with its display text; setters raise no change
 * notification.
 */
using Omniace.Modules;
using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public class InputRangeFrequencyDeviationRA30_108
    {
        public ModuleRA30_108Channel.InputRangeEnum_FrequencyDeviation InputRange { get; set; }
        public string InputRangeText { get; set; }
    }
}
