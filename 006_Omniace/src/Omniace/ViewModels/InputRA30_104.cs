/*
 * Five classes each pair an enum value from the RA30_104 channel module with a settable text
 * string; instances are built empty and filled by property assignment.
 */
using Prism.Mvvm;
using static Omniace.Modules.ModuleRA30_104Channel;

namespace Omniace.ViewModels
{
    public class InputRA30_104
    {
        public InputEnum Input { get; set; }
        /// <summary>
        /// Nothing links this text to Input; whoever sets one must keep the other in step.
        /// </summary>
        public string InputText { get; set; }

        public InputRA30_104() { }
    }

    public class BVRA30_104
    {
        public BVEnum BV { get; set; }
        public string BVText { get; set; }

        public BVRA30_104() { }
    }

    public class CALRA30_104
    {
        public CALEnum CAL { get; set; }
        public string CALText { get; set; }

        public CALRA30_104() { }
    }

    public class InputRangeRA30_104
    {
        public InputRangeEnum InputRange { get; set; }
        public string InputRangeText { get; set; }

        public InputRangeRA30_104() { }
    }

    public class LowpassFilterRA30_104
    {
        public LowpassFilterEnum LowpassFilter { get; set; }
        public string LowpassFilterText { get; set; }

        /// <summary>
        /// Leaves LowpassFilter at the enum's zero value and its text null until assigned.
        /// </summary>
        public LowpassFilterRA30_104() { }
    }
}
