/*
 * Declares four plain data classes, each pairing a value of an enum nested in
 * Modules.ModuleRA30_107Channel with a settable text string; none holds logic.
 */
using Omniace.ViewModels;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using System.IO.Ports;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra.Double.Solvers;
using MathNet.Numerics.LinearAlgebra.Double.Factorization;
using Omniace.Views;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Both properties are independent auto-properties, so setting InputRange leaves InputRangeText
    /// unchanged and the two can disagree.
    /// </summary>
    public class InputRangeRA30_107
    {
        public Modules.ModuleRA30_107Channel.InputRangeEnum InputRange { get; set; }
        public string InputRangeText { get; set; }
    }
    public class InputModeRA30_107
    {
        public Modules.ModuleRA30_107Channel.InputModeEnum InputMode { get; set; }
        public string InputModeText { get; set; }
    }

    public class InputRA30_107
    {
        public Modules.ModuleRA30_107Channel.InputEnum Input { get; set; }
        public string InputText { get; set; }
    }


    /// <summary>
    /// As with the other three classes, the text starts as null until it is assigned.
    /// </summary>
    public class LowpassFilterRA30_107
    {
        public Modules.ModuleRA30_107Channel.LowpassFilterEnum LowpassFilter { get; set; }
        public string LowpassFilterText { get; set; }
    }

}
