using BinaryDataHeader;
using static Omniace.Models.ComRACentral;
using Microsoft.Toolkit.Uwp.UI;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using UwpGBM;
using Windows.Storage.Streams;
using Windows.System.Threading;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;

// Members of FFT.8.cs that nothing calls, subscribes or wires and that do not compile
// (written against another FFT interface, or calling such members); they stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    public partial class FFT
    {


    }
}
