/*
 * Pairs an antialiasing on/off flag with its display text.
 */
using Omniace.Modules;

namespace Omniace.ViewModels
{
    public class AntialiasingFilterRA30_109
    {
        public bool AntialiasingFilter { get; set; }
        public string AntialiasingFilterText { get; set; }
    }
}
