/*
 * Pairs one TCRangeEnum value with a string in two settable properties.
 */
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_106Channel;

namespace Omniace.ViewModels
{
    public class TCRangeRA30_106
    {
        public TCRangeEnum TCRange { get; set; }
        public string TCRangeText { get; set; }
    }
}
