/*
 * Sets up a per-axis channel-settings panel for one chart. Initialize hands the main page view
 * model to this control's own view model, then copies this control's ChartNo and Axis into nine
 * slot child controls and initializes each one with the same main view model.
 */
using System.Runtime.CompilerServices;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlXyChSettingDet : UserControl
    {
        /// <summary>
        /// Created in the constructor before InitializeComponent, so it is non-null once the
        /// control exists.
        /// </summary>
        public UctlXyChSettingDetViewModel ViewModel;
        /// <summary>
        /// Yields null whenever DataContext is not a MainPageViewModel; it is separate from the
        /// model passed to Initialize.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;
        /// <summary>
        /// Copied to the slots only inside Initialize, so set this and Axis before calling it;
        /// later changes do not reach the slots.
        /// </summary>
        public int ChartNo { get; set; }
        public UctlXyChSettingDetViewModel.AxisType Axis { get; set; }
        public UctlXyChSettingDet()
        {
            ViewModel = new UctlXyChSettingDetViewModel();
            this.InitializeComponent();
        }
        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel.MainViewModel = viewModel;
            ViewModel.Initialize();
            // Every slot receives ChartNo and Axis before any slot's Initialize runs.
            Slot1Chs.ChartNo = ChartNo;
            Slot2Chs.ChartNo = ChartNo;
            Slot3Chs.ChartNo = ChartNo;
            Slot4Chs.ChartNo = ChartNo;
            Slot5Chs.ChartNo = ChartNo;
            Slot6Chs.ChartNo = ChartNo;
            Slot7Chs.ChartNo = ChartNo;
            Slot8Chs.ChartNo = ChartNo;
            Slot9Chs.ChartNo = ChartNo;
            Slot1Chs.Axis = Axis;
            Slot2Chs.Axis = Axis;
            Slot3Chs.Axis = Axis;
            Slot4Chs.Axis = Axis;
            Slot5Chs.Axis = Axis;
            Slot6Chs.Axis = Axis;
            Slot7Chs.Axis = Axis;
            Slot8Chs.Axis = Axis;
            Slot9Chs.Axis = Axis;
            Slot1Chs.Initialize(viewModel);
            Slot2Chs.Initialize(viewModel);
            Slot3Chs.Initialize(viewModel);
            Slot4Chs.Initialize(viewModel);
            Slot5Chs.Initialize(viewModel);
            Slot6Chs.Initialize(viewModel);
            Slot7Chs.Initialize(viewModel);
            Slot8Chs.Initialize(viewModel);
            Slot9Chs.Initialize(viewModel);
        }
    }
}
