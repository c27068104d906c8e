/*
 * Hosts a settings view model that Initialize wires to this control's dispatcher and to a given
 * main page view model.
 */
using Prism.Commands;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Omniace.ViewModels;

// https://go.microsoft.com/fwlink/?LinkId=234236 上介绍了“用户控件”项模板

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingVer : UserControl
    {
        /// <summary>
        /// The as cast yields null rather than throwing when DataContext is unset or is another
        /// type.
        /// </summary>
        public MainPageViewModel MainViewModel { get => DataContext as MainPageViewModel; }

        public UctlSettingVerViewModel ViewModel = new UctlSettingVerViewModel();

        public UctlSettingVer()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 操作选项界面的一些初始化
        /// </summary>
        /// <param name="mainPageViewModel">主页面的MainPageViewModel</param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            // Assigned before ViewModel.Initialize, so the dispatcher is already set during that
            // call.
            ViewModel.Dispatcher = Dispatcher;
            ViewModel.Initialize(mainPageViewModel);
        }

    }
}
