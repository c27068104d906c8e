/*
 * Hosts the data transfer settings panel: the constructor only builds the XAML, and Initialize
 * must be called afterwards to connect the page. Initialize keeps the main page view model and
 * passes it on to the control's own view model and to the ThinningOutBox input.
 */
using Omniace.ViewModels;
using System.Runtime.InteropServices.WindowsRuntime;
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
    /// <summary>
    /// データ転送設定 UserControlクラス
    /// </summary>
    public sealed partial class UctlSettingDataTransfer : UserControl
    {
        #region "フィールド"
        /// <summary>
        /// データ転送設定  ビューモデル
        /// </summary>
        private UctlSettingDataTransferViewModel ViewModel = new UctlSettingDataTransferViewModel();
        /// <summary>
        /// メイン ビューモデル
        /// </summary>
        private MainPageViewModel MainViewModel;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// 初期化処理
        /// </summary>
        public UctlSettingDataTransfer()
        {
            // Creates the XAML elements, including ThinningOutBox, so Initialize fails if called
            // before construction finishes.
            this.InitializeComponent();
        }
        #endregion

        #region "メソッド"
        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="mainPageViewModel">メインページビューモデル</param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            this.MainViewModel = mainPageViewModel;
            // Hands over this control's UI-thread Dispatcher along with the main page view model.
            this.ViewModel.Initialize(mainPageViewModel, this.Dispatcher);
            // Sets ThinningOutBox to Click jog dial mode.
            this.ThinningOutBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
        }
        #endregion
    }
}
