/*
 * A user control that builds its own view model on construction, then is initialized by a caller
 * that passes in the main page view model and a playback flag, which it forwards to its own view
 * model.
 */
using Omniace.Converters;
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
using Omniace.ViewModels;

// ユーザー コントロールのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChList : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlSettingChListViewModel ViewModel;

        public UctlSettingChList()
        {
            this.InitializeComponent();

            ViewModel = new UctlSettingChListViewModel();
            // The view model gets this control's dispatcher at construction, so it already holds
            // it before Initialize is called.
            ViewModel.Dispatcher = this.Dispatcher;
        }

        /// <param name="isSaisei">True:サンプリング+再生付き</param>
        public void Initialize(MainPageViewModel viewModel, bool isSaisei)
        {

            // Call only after construction; MainViewModel stays null until this method runs, and
            // is stored after the child view model is initialized.
            ViewModel.Initialize(viewModel, isSaisei);
            MainViewModel = viewModel;
        }
    }
}
