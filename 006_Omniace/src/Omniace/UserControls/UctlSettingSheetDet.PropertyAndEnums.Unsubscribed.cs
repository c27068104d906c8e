/*
 * Builds the sheet detail settings control from a dynamically typed parameter model. The XAML
 * content is loaded first, then the model is passed unchanged to a new view model, so any member
 * lookups on it happen only at run time.
 */
using RA3100FileConverterWPF;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        public UctlSettingSheetDet(dynamic paramModel)
        {
            this.InitializeComponent();
            this.ViewModel = new UctlSettingSheetDetViewModel(paramModel);
        }
    }
}
