/*
 * Pairs a calculation mode value with the text shown for it.
 */
using Omniace.Modules;

namespace Omniace.ViewModels
{
    public class CalculationModeRA30_109
    {
        public ModuleRA30_109Channel.CalculationModeEnum CalculationMode { get; set; }
        public string CalculationModeText { get; set; }
    }
}
