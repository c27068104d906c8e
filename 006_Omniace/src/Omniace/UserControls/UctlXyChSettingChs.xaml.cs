/*
 * Sets up a user control that builds its own view model and, when Initialize is called, hands it
 * the main view model, the chart number, axis, slot number and the ch1 element, then runs its
 * Initialize.
 */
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
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlXyChSettingChs : UserControl
    {
        public UctlXyChSettingChsViewModel ViewModel;
        public MainPageViewModel MainViewModel
        {
            get
            { 
                // Yields null when DataContext is unset or holds another type.
                return this.DataContext as MainPageViewModel; 
            }
        }
        public int ChartNo { get; set; }
        public UctlXyChSettingDetViewModel.AxisType Axis { get; set; }
        public int SlotNo { get; set; }

        public UctlXyChSettingChs()
        {
            ViewModel = new UctlXyChSettingChsViewModel();
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel.MainViewModel = viewModel;
            // These are copied once, so set ChartNo, Axis and SlotNo before calling Initialize;
            // later changes don't reach the view model.
            ViewModel.ChartNo = this.ChartNo;
            ViewModel.Axis = this.Axis;
            ViewModel.SlotNo = this.SlotNo;
            ViewModel.ChControl = ch1;
            ViewModel.Initialize();
        }
    }
}
