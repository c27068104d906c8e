/*
 * User control that loads its XAML on construction and exposes its DataContext typed as the main
 * page view model.
 */
using Omniace.ViewModels;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlFooterMenu : UserControl
    {
        /// <summary>
        /// Re-read on every access; the "as" cast yields null whenever DataContext is unset or
        /// another type.
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;

        public UctlFooterMenu()
        {
            this.InitializeComponent();
        }
    }
}
