/*
 * Pairs an RA30_101 channel input setting with the text shown for it.
 */
namespace Omniace.ViewModels
{
    public class InputRA30_101
    {
        public Omniace.Modules.ModuleRA30_101Channel.InputEnum Input { get; set; }
        public string InputText { get; set; }
    }
}
