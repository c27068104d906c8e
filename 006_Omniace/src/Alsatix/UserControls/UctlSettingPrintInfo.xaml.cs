/*
 * Hosts the print settings input boxes and ties this control's view model and its six value boxes
 * to the shared main page view model; Initialize must be called after construction.
 */
using static Omniace.Models.RAPrinter;
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI;
using Windows.Graphics;
using Windows.Graphics.Printing;
using Windows.Graphics.Display;
using Microsoft.Graphics.Canvas;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingPrintInfo : UserControl
    {
        MainPageViewModel mainVM;
        /// <summary>
        /// Created along with the control, but it receives the main page view model only when
        /// Initialize runs, so before that call it has no link to the main page.
        /// </summary>
        public UctlSettingPrintInfoViewModel ViewModel = new UctlSettingPrintInfoViewModel();

        public UctlSettingPrintInfo()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            mainVM = mainPageViewModel;
            ViewModel.Initialize(mainPageViewModel);
            // All six boxes get the same main page view model and the Click jogdial mode.
            DateRecordNamePrintingLocationBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            TriggerMarkPrintingLocationBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            XAxisPrintingLocationBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            DataSpeedPrintingLocationBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            FeedLengthBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            PageNumberPrintingLocationBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
        }
    }
}
