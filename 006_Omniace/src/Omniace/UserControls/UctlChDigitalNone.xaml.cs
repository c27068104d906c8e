using static Omniace.Models.DigitalView;
using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// Digital view item for a blank place or a slot/channel without a logic module: it shows only its title.
    /// </summary>
    public sealed partial class UctlChDigitalNone : UserControl
    {
        public UctlChDigitalNoneViewModel ViewModel;

        public UctlChDigitalNone(ViewItemInfo itemInfo)
        {
            ViewModel = new UctlChDigitalNoneViewModel(itemInfo);
            this.InitializeComponent();
        }
    }
}
