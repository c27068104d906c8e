using Omniace.ViewModels;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlXyChSettingSubNavi : UserControl
    {
        /// <summary>
        /// Set this before calling Initialize; the value is copied into both axis editors only
        /// there, so later changes do not reach them.
        /// </summary>
        public int ChartNo { get; set; }

        /// <summary>
        /// Null when DataContext is not a MainPageViewModel, so the pivot's axis-tab binding then
        /// has no source.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlXyChSettingSubNavi()
        {
            this.InitializeComponent();
        }

        // 1개 차트 컨트롤 초기화
        /// <summary>
        /// 차트 설정 서브 메뉴 내부의 ChartNo를 보유하는 사용자 컨트롤을 초기화합니다.
        /// </summary>
        /// <param name="viewModel">메인 페이지 뷰모델</param>
        public void Initialize(MainPageViewModel viewModel)
        {
            // 1. X축 항목의 차트 표시 번호 설정 및 viewModel 초기화
            this.DetX.ChartNo = this.ChartNo;
            // The viewModel argument is passed on as given, independent of this control's
            // DataContext.
            this.DetX.Initialize(viewModel);

            // 2. Y축 항목의 차트 표시 번호 설정 및 viewModel 초기화
            this.DetY.ChartNo = this.ChartNo;
            this.DetY.Initialize(viewModel);
        }
    }
}
