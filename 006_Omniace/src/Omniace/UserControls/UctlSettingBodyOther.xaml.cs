/*
 * Code-behind for a settings panel whose constructor builds the panel's own view model. Initialize
 * must be called afterwards with the main view model. It stores that view model, sets up
 * FeedLengthBox for click-mode jog-dial input, and then hands the main view model and this
 * control's Dispatcher on to the panel's view model.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingBodyOther : UserControl
    {
        #region  ユーザーコントロールで使用する変数
        private MainPageViewModel MainViewModel;
        private UctlSettingBodyOtherViewModel ViewModel;
        #endregion

        #region  コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlSettingBodyOther()
        {
            this.InitializeComponent();
            // Created here so the view model already exists when Initialize forwards the main view
            // model to it.
            ViewModel = new UctlSettingBodyOtherViewModel();
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// UserControlを初期化を行う
        /// </summary>
        /// <param name="viewModel">メインのViewModel</param>
        public void Initialize(MainPageViewModel viewModel)
        {
            // 引数で渡されたViewModelを保存しておく(以降での処理で使うため)
            this.MainViewModel = viewModel;

            // Relies on MainViewModel having been assigned on the line above.
            FeedLengthBox.Setup(MainViewModel, UctlInputValueBox.JogdialMode.Click);
            // このユーザーコントロールのViewModelにMainのViewModelを渡す
            this.ViewModel.Initialize(viewModel, Dispatcher);
        }
        #endregion
    }
}
