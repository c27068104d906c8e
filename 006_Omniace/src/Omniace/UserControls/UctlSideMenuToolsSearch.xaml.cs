/*
 * Wires up a side-menu panel of search inputs. Create the control first, then call Initialize once
 * with the main view model. Initialize stores that view model, hands it and the UI dispatcher to
 * this control's own view model, and sets up five input boxes in click jogdial mode. After that,
 * each of the three threshold boxes reports its jogdial status to its own active flag on the main
 * view model.
 */
using Omniace.ViewModels;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    /// <summary>
    /// 波形データ[ツール]の[サーチ]タブの部分ビューを表します
    /// </summary>
    public sealed partial class UctlSideMenuToolsSearch : UserControl
    {
        /// <summary>
        /// Assigned only in Initialize, and the handlers that read it are subscribed after the
        /// assignment.
        /// </summary>
        public MainPageViewModel MainViewModel;
        public UctlSideMenuToolsSearchViewModel ViewModel = new UctlSideMenuToolsSearchViewModel();

        public UctlSideMenuToolsSearch()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 初期化を行います
        /// </summary>
        /// <param name="mainViewModel">MainPageのビューモデル</param>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;

            // Passes the dispatcher of this control's UI thread along with the shared main view
            // model.
            ViewModel.Initialize(mainViewModel, this.Dispatcher);

            SearchMaxNumberTxt.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            
            HysteresisTxt.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);

            ThresholdTxt.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            UpperThresholdTxt.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            LowerThresholdTxt.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);

            // Each Initialize call adds another subscription, so Initialize is meant to run once
            // per control.
            ThresholdTxt.JogdialStatusChanged += ThresholdTxt_JogdialStatusChanged;
            UpperThresholdTxt.JogdialStatusChanged += UpperThresholdTxt_JogdialStatusChanged;
            LowerThresholdTxt.JogdialStatusChanged += LowerThresholdTxt_JogdialStatusChanged;
        }

        /// <summary>
        /// JogDialモードの設定に伴いサーチ機能に対しても設定を反映します
        /// </summary>
        private void LowerThresholdTxt_JogdialStatusChanged(object sender, UctlInputValueBox.JodgialStatusChangedEventArgs e)
        {
            // Copies e.Status straight through, so the lower-threshold flag follows this box's
            // jogdial state.
            MainViewModel.SearchLowerThresholdActive = e.Status;
        }

        /// <summary>
        /// JogDialモードの設定に伴いサーチ機能に対しても設定を反映します
        /// </summary>
        private void UpperThresholdTxt_JogdialStatusChanged(object sender, UctlInputValueBox.JodgialStatusChangedEventArgs e)
        {
            MainViewModel.SearchUpperThresholdActive = e.Status;
        }

        /// <summary>
        /// JogDialモードの設定に伴いサーチ機能に対しても設定を反映します
        /// </summary>
        private void ThresholdTxt_JogdialStatusChanged(object sender, UctlInputValueBox.JodgialStatusChangedEventArgs e)
        {
            MainViewModel.SearchThresholdActive = e.Status;
        }

    }
}
