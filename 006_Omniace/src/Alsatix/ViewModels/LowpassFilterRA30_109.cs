/*
 * Pairs a lowpass filter setting with the text shown for it.
 */
using Omniace.Modules;

namespace Omniace.ViewModels
{
    public class LowpassFilterRA30_109
    {
        public ModuleRA30_109Channel.LowpassFilterEnum LowpassFilter { get; set; }
        public string LowpassFilterText { get; set; }
    }
}
