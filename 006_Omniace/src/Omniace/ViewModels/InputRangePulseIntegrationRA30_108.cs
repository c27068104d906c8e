/*
 * Pairs a pulse-integration input range with its display text; setters raise no change
 * notification.
 */
using Omniace.Modules;
using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public class InputRangePulseIntegrationRA30_108
    {
        public ModuleRA30_108Channel.InputRangeEnum_PulseIntegration InputRange { get; set; }
        public string InputRangeText { get; set; }
    }
}
