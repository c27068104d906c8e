/*
 * Pairs one RA30_103 input range enum value with the text shown for it.
 */
using Omniace.Models;
using Prism.Mvvm;

namespace Omniace.ViewModels
{
    public class InputRangeRA30_103
    {
        public Omniace.Modules.ModuleRA30_103Channel.RA30_103InputRangeEnum InputRange { get; set; }
        public string InputRangeText { get; set; }
    }
}
