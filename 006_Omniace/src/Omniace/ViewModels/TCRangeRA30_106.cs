using Omniace.Modules;
using Omniace.Modules.ModuleRA30_106Channel;
using Omniace.Properties;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Pairs a thermocouple temperature range with its display text.
    /// </summary>
    public class TCRangeRA30_106
    {
        public TCRangeEnum TCRange { get; set; }
        public string TCRangeText { get; set; }
    }
}
