/*
 * Hosts four XY chart setting panels behind pivot buttons and highlights the header of the
 * selected panel. Clicking a pivot button writes a chart index into the shared MainPageViewModel.
 * The control listens to that view model's PropertyChanged and, when the index changes, recolors
 * the four header brushes held in its nested view model. Initialize needs DataContext to already
 * be a MainPageViewModel, because it subscribes through MainViewModel and then selects XY1.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlXyChSetting : UserControl
    {
        /// <summary>
        /// Null when DataContext is not a MainPageViewModel; the handlers below dereference it
        /// without a check.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlXyChSettingViewModel ViewModel = new UctlXyChSettingViewModel();

        public UctlXyChSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The argument goes only to the four Navi children, while the subscription and the initial
        /// index use MainViewModel from DataContext.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            // Subscribing before the index assignment below lets that assignment recolor the
            // headers if it raises PropertyChanged.
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            Navi1.Initialize(viewModel);
            Navi2.Initialize(viewModel);
            Navi3.Initialize(viewModel);
            Navi4.Initialize(viewModel);
            MainViewModel.XyChSettingCurrentChartIndex = Constant.XyChSettingPivotIndex_XY1;
        }

        private void UpdatePivotHeaderTextColor()
        {
            // Each header gets a new brush: highlight when its index matches the current one,
            // common color otherwise. For example, index XY3 highlights XY3 and leaves the other
            // three common; an index matching none leaves all four common.
            ViewModel.XY1TextColor = MainViewModel.XyChSettingCurrentChartIndex == Constant.XyChSettingPivotIndex_XY1 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            ViewModel.XY2TextColor = MainViewModel.XyChSettingCurrentChartIndex == Constant.XyChSettingPivotIndex_XY2 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            ViewModel.XY3TextColor = MainViewModel.XyChSettingCurrentChartIndex == Constant.XyChSettingPivotIndex_XY3 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            ViewModel.XY4TextColor = MainViewModel.XyChSettingCurrentChartIndex == Constant.XyChSettingPivotIndex_XY4 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
        }

        /// <summary>
        /// The click handlers only set the shared index; recoloring happens in the PropertyChanged
        /// handler, so any other code that changes the index also updates the headers.
        /// </summary>
        private void PivotButton_XY1Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.XyChSettingCurrentChartIndex = Constant.XyChSettingPivotIndex_XY1;
        }

        private void PivotButton_XY2Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.XyChSettingCurrentChartIndex = Constant.XyChSettingPivotIndex_XY2;
        }

        private void PivotButton_XY3Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.XyChSettingCurrentChartIndex = Constant.XyChSettingPivotIndex_XY3;
        }

        private void PivotButton_XY4Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.XyChSettingCurrentChartIndex = Constant.XyChSettingPivotIndex_XY4;
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a chart index change triggers work; all other property names are ignored.
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.XyChSettingCurrentChartIndex):
                    UpdatePivotHeaderTextColor();
                    break;
            }
        }

        /// <summary>
        /// Holds one header brush per chart for binding. Each brush starts at the common color
        /// until the first recolor.
        /// </summary>
        public class UctlXyChSettingViewModel : Prism.Windows.Validation.ValidatableBindableBase
        {
            private SolidColorBrush _XY1TextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush XY1TextColor { get => _XY1TextColor; set => SetProperty(ref _XY1TextColor, value); }

            private SolidColorBrush _XY2TextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush XY2TextColor { get => _XY2TextColor; set => SetProperty(ref _XY2TextColor, value); }

            private SolidColorBrush _XY3TextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush XY3TextColor { get => _XY3TextColor; set => SetProperty(ref _XY3TextColor, value); }

            private SolidColorBrush _XY4TextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush XY4TextColor { get => _XY4TextColor; set => SetProperty(ref _XY4TextColor, value); }
        }
    }
}
