/*
 * A side-menu jump tool panel for the main page; the owner must call Initialize after
 * construction, which passes the main view model and this control's Dispatcher to the panel's view
 * model and sets up the JumpSamplePointTxt input box.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuToolsJump : UserControl
    {
        #region Property

        public ViewModels.MainPageViewModel MainViewModel;
        /// <summary>
        /// Created with the control, but left unconfigured until Initialize runs.
        /// </summary>
        public ViewModels.UctlSideMenuToolsJumpViewModel ViewModel = new ViewModels.UctlSideMenuToolsJumpViewModel();

        #endregion

        #region Initializer

        public UctlSideMenuToolsJump()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Setup

        public void Initialize(ViewModels.MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            ViewModel.Initialize(mainViewModel, Dispatcher);
            // The input box uses the Click jog-dial mode and gets the same main view model.
            JumpSamplePointTxt.Setup(mainViewModel, UserControls.UctlInputValueBox.JogdialMode.Click);
        }

        #endregion
    }
}
