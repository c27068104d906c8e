using Omniace.ViewModels;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
  /// <summary>
  /// ブザー音・輝度・日時・タイムゾーン・言語・コンピューター名などの環境設定を行うユーザー コントロール。
  /// </summary>
  public sealed partial class UctlSettingEnvironment : UserControl
  {
    /// <summary>
    /// The inherited DataContext (the page's view model), already set when the markup's compiled
    /// bindings first read it; the date button's text binds through it.
    /// </summary>
    private MainPageViewModel MainViewModel => DataContext as MainPageViewModel;
    private UctlSettingEnvironmentViewModel ViewModel;

    /// <summary>
    /// 新しいインスタンスを初期化します
    /// </summary>
    public UctlSettingEnvironment()
    {
      this.InitializeComponent();
      // Must exist before the control loads, when the markup's compiled bindings first read this
      // field.
      ViewModel = new UctlSettingEnvironmentViewModel();
    }

    /// <summary>
    /// 利用に必要な情報を設定します
    /// </summary>
    /// <param name="viewModel"></param>
    public void Initialize(MainPageViewModel viewModel)
    {
      ViewModel.Initialize(viewModel);
    }
  }
}
