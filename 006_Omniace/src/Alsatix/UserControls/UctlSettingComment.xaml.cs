/*
 * A XAML user control whose code-behind only exposes its DataContext as the main page view model.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingComment : UserControl
    {
        /// <summary>
        /// Null when DataContext is unset or holds another type, because the cast uses "as"; it is
        /// re-read on each access.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;
        public UctlSettingComment()
        {
            InitializeComponent();
        }
    }
}
