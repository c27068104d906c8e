/*
 * Pairs one RA30_103 input enum value with the text shown for it.
 */
using Omniace.Models;
using Prism.Mvvm;

namespace Omniace.ViewModels
{
    public class InputRA30_103
    {
        public Omniace.Modules.ModuleRA30_103Channel.RA30_103InputEnum Input { get; set; }
        public string InputText { get; set; }
    }
}
