/*
 * Pairs one TCRTDEnum value with a string in two settable properties.
 */
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_106Channel;

namespace Omniace.ViewModels
{
    public class TCRTDRA30_106
    {
        public TCRTDEnum TCRTD { get; set; }
        public string TCRTDText { get; set; }
    }
}
