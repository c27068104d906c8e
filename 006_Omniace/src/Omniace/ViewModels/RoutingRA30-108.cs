/*
 * Three small classes each pair a setting enum from ModuleRA30_108Channel with a separate string,
 * so a value and its text travel as one object.
 */
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_108Channel;

namespace Omniace.ViewModels
{
    public class InputVoltRA30_108
    {
        public Modules.ModuleRA30_108Channel.InputVoltEnum InputVolt { get; set; }
        /// <summary>
        /// Not derived from InputVolt; whoever sets one must set the other to match.
        /// </summary>
        public string InputVoltText { get; set; }
    }
    public class InputRA30_108
    {
        public Modules.ModuleRA30_108Channel.InputEnum Input { get; set; }
        public string InputText { get; set; }
    }
    public class LowpassFilterRA30_108
    {
        public Modules.ModuleRA30_108Channel.LowpassFilterEnum LowpassFilter { get; set; }
        public string LowpassFilterText { get; set; }
    }
}
