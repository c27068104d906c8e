/*
 * Footer control that turns pointer events on a feed button into calls on the MainPageViewModel
 * found in its DataContext. A shared pressed flag pairs the calls: FeedBtnClicked runs once per
 * press, and FeedBtnPointerExited runs once afterwards, on release or exit.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlFooterCustom : UserControl
    {
        /// <summary>
        /// Recomputed from DataContext on each access; yields null when DataContext is another
        /// type.
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;

        private bool pressed;

        public UctlFooterCunstoViewModel FooterCustomViewModel = new UctlFooterCunstoViewModel();
        public UctlFooterCustom()
        {
            this.InitializeComponent();

        }

        private void Button_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // Repeated pressed events are ignored until release or exit clears the flag.
            if (!pressed)
            {
                pressed = true;
                ViewModel.FeedBtnClicked();
            }
        }

        private void Button_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Release and exit share this reset: whichever comes first notifies the view model,
            // and the other then finds pressed false and does nothing.
            if (pressed)
            {
                ViewModel.FeedBtnPointerExited();
                pressed = false;
            }
        }

        private void FeedBtn_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            if (pressed)
            {
                ViewModel.FeedBtnPointerExited();
                pressed = false;
            }
        }
    }
}
