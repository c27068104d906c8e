/*
 * Builds this UserControl by loading the layout defined in its XAML.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        public UctlSettingSheetDet()
        {
            // Named XAML elements stay null until InitializeComponent has run.
            this.InitializeComponent();
        }
    }
}
