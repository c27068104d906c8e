/*
 * Hosts the FTP server settings panel and hands its setup to a view model created in the
 * constructor. Callers must call Initialize after construction to pass in the main and connection
 * view models. Initialize also centres the control on a fixed 1024x768 area using the panel's
 * size. For example, a 600x400 panel gets a left margin of 512-300=212 and a top margin of
 * 384-200=184.
 */
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    /// <summary>
    /// 設定-FTPサーバー UserControl
    /// </summary>
    public sealed partial class UctlSettingFtpServer : Windows.UI.Xaml.Controls.UserControl
    {
        #region パブリック フィールド

        /// <summary>
        /// メイン画面 ViewModel
        /// </summary>
        public MainPageViewModel MainViewModel;

        /// <summary>
        /// 設定-FTPサーバー ViewModel
        /// </summary>
        public UctlSettingFtpServerViewModel ViewModel;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlSettingFtpServer()
        {
            // Loads the XAML, which creates the named panel whose Width and Height Initialize
            // reads.
            this.InitializeComponent();

            // The view model stays uninitialized until Initialize runs.
            ViewModel = new UctlSettingFtpServerViewModel();
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="mainViewModel">メイン画面 ViewModel</param>
        /// <param name="ConnectionViewModel">設定 接続 ViewModel</param>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel ConnectionViewModel)
        {
            this.MainViewModel = mainViewModel;
            // The view model also receives this control and its Dispatcher.
            this.ViewModel.Initialize(mainViewModel, ConnectionViewModel, this, this.Dispatcher);

            // 位置を調整する
            this.Margin = new Thickness { Left = 1024 / 2 - this.panel.Width / 2, Top = 768 / 2 - this.panel.Height / 2 };
        }

        #endregion
    }
}
