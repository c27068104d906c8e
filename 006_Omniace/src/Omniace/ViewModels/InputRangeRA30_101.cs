/*
 * Pairs an RA30_101 input range value with the text shown for it.
 */
namespace Omniace.ViewModels
{
    public class InputRangeRA30_101
    {
        public Omniace.Modules.ModuleRA30_101Channel.InputRangeEnum InputRange { get; set; }
        public string InputRangeText { get; set; }
    }
}
