/*
 * Pairs one RA30_103 lowpass filter enum value with the text to display for it.
 */
using Omniace.Models;
using Prism.Mvvm;

namespace Omniace.ViewModels
{
    public class LowpassFilterRA30_103
    {
        public Omniace.Modules.ModuleRA30_103Channel.RA30_103LowpassFilterEnum LowpassFilter { get; set; }
        public string LowpassFilterText { get; set; }
    }
}
