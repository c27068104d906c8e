/*
 * Shows or hides the two child controls, Connection and DataTransfer, according to the page view
 * model. Initialize must be called with that view model before use: it keeps the model, listens
 * for its property changes, and passes the model on to both children unless the app runs in Viewer
 * mode. After that, each change of SaiseiBtnChecked sets the visibility of both children.
 */
using System.ComponentModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using Omniace.ViewModels;
// http://go.microsoft.com/fwlink/?LinkId=234236 で、ユーザー コントロール項目テンプレートのご説明を確認してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingCommunication : UserControl
    {
        MainPageViewModel MainViewModel;

        public UctlSettingCommunication()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mainPageViewModel"></param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            MainViewModel = mainPageViewModel;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;

            // In Viewer mode the children are never given the view model.
            if (App.UIFMode.Mode != UIFMode.mode.Viewer)
            {
                Connection.Initialize(mainPageViewModel);
                DataTransfer.Initialize(mainPageViewModel);
            }
        }

        /// <summary>
        /// プロパティ変更時に発生するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SaiseiBtnChecked matters here; any other property name reaches the default case
            // and changes nothing.
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.SaiseiBtnChecked):
                    // When SaiseiBtnChecked is true both children are collapsed, and when it is
                    // false both are visible again.
                    Connection.Visibility = MainViewModel.SaiseiBtnChecked ? Visibility.Collapsed : Visibility.Visible;
                    DataTransfer.Visibility = MainViewModel.SaiseiBtnChecked ? Visibility.Collapsed : Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
    }
}
