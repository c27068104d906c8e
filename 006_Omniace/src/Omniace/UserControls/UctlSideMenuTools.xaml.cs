// UctlSideMenuTools.xaml.cs
//
// メインページ左側，「各種ツール」コンテンツでのユーザー コントロール
//
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
	/// <seealso cref="Windows.UI.Xaml.Controls.UserControl" />
	/// <seealso cref="Windows.UI.Xaml.Markup.IComponentConnector" />
	/// <seealso cref="Windows.UI.Xaml.Markup.IComponentConnector2" />
	public sealed partial class UctlSideMenuTools : UserControl
	{
		/// <summary>
		/// メインページのビューモデル
		/// </summary>
		public MainPageViewModel ViewModel => base.DataContext as MainPageViewModel;



		/// <summary>
		/// 構築
		/// </summary>
		public UctlSideMenuTools()
		{
			// Creates the named tool controls declared in the XAML; Initialize must not run before
			// this, or the Search, Jump, CSV, Statistical and PDF fields are null.
			this.InitializeComponent();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="viewModel"></param>
		public void Initialize(MainPageViewModel viewModel)
		{
			// Every tool gets the same view model passed in here, not the DataContext-based
			// ViewModel property, so a null argument reaches all five tools.
			this.Search.Initialize(viewModel);
			this.Jump.Initialize(viewModel);
			this.CSV.Initialize(viewModel);
			this.Statistical.Initialize(viewModel);
			this.PDF.Initialize(viewModel);
		}

	}
}
