using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// Channel settings panel for a slot whose module type is not known.
    /// </summary>
    public sealed partial class UctlChSettingUnknown : UserControl
    {
        public UctlChSettingUnknown()
        {
            this.InitializeComponent();
        }
    }
}
