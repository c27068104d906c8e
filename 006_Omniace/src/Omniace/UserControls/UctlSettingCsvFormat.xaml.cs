/*
 * Hosts the CSV format settings panel; the constructor only builds the XAML, so Initialize must
 * follow, passing the main page view model to this control's own view model and to the DeltaXBox
 * input, which gets click jog-dial mode and value limits.
 */
using Omniace.Models;
using Omniace.ViewModels;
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
    public sealed partial class UctlSettingCsvFormat : UserControl
    {
        #region Field

        private UctlSettingCsvFormatViewModel ViewModel = new UctlSettingCsvFormatViewModel();
        private MainPageViewModel MainViewModel;

        #endregion

        #region Initialize

        public UctlSettingCsvFormat()
        {
            this.InitializeComponent();
        }
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            MainViewModel = mainPageViewModel;
            ViewModel.Initialize(mainPageViewModel);
            DeltaXBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            DeltaXBox.InputValueMax = Constant.GainOffsetMaxValue;
            // The tiny positive minimum keeps zero and negative values outside the allowed range.
            DeltaXBox.InputValueMin = 1e-12;
        }


        #endregion

    }
}
