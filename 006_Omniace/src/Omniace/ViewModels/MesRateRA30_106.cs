/*
 * Pairs one MesRateEnum value with a string in two settable properties.
 */
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_106Channel;

namespace Omniace.ViewModels
{
    public class MesRateRA30_106
    {
        public MesRateEnum MesRate { get; set; }
        public string MesRateText { get; set; }
    }
}
