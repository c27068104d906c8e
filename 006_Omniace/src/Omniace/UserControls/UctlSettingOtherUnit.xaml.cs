/*
 * Groups the CSV format and other settings sub-controls, and Initialize stores the main view model
 * and forwards it to both of them, CsvFormat first and then Other.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingOtherUnit : UserControl
    {
        public UctlSettingOtherUnit()
        {
            this.InitializeComponent();
        }

        private MainPageViewModel MainViewModel;

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            this.MainViewModel = mainPageViewModel;
            this.CsvFormat.Initialize(mainPageViewModel);
            this.Other.Initialize(mainPageViewModel);
        }
    }
}
