/*
 * Pairs an RA30_101 lowpass filter setting with the text shown for it.
 */
namespace Omniace.ViewModels
{
    public class LowpassFilterRA30_101
    {
        public Omniace.Modules.ModuleRA30_101Channel.LowpassFilterEnum LowpassFilter { get; set; }
        public string LowpassFilterText { get; set; }
    }
}
