/*
 * Pairs an input-mode value with its display text, without change notification.
 */
using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public class InputModeRA30_108
    {
        public Modules.ModuleRA30_108Channel.InputModeUIEnum InputMode { get; set; }
        public string InputModeText { get; set; }
    }
}
