using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        public UctlSettingSheetDet()
        {
            this.InitializeComponent();
        }
    }
}
