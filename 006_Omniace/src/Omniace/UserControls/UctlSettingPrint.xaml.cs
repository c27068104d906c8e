/*
 * Sets up a print settings panel by connecting its child sections to one shared main page view
 * model. Initialize passes that view model to the header, annotation and footer sections, each
 * tagged with the part it edits, and stores each section's ViewModel back on the main view model
 * before initializing the info and copy sections.
 */
using Omniace.ViewModels;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingPrint : UserControl
    {
        public MainPageViewModel MainVM ;
        public UctlSettingPrint()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Relies on the child controls created by InitializeComponent; each section's ViewModel is
        /// copied to mainVM only after that section's Initialize call.
        /// </summary>
        public void Initialize(MainPageViewModel mainVM)
        {
            this.MainVM = mainVM;

            PrintHeader.Initialize(mainVM, UctlSettingPrintDet.enPrintSelect.Header);
            mainVM.PrintHeaderViewModel = PrintHeader.ViewModel;

            PrintAnnotation.Initialize(mainVM, UctlSettingPrintDet.enPrintSelect.Annotation);
            mainVM.PrintAnnotationViewModel = PrintAnnotation.ViewModel;

            PrintFooter.Initialize(mainVM, UctlSettingPrintDet.enPrintSelect.Footer);
            mainVM.PrintFooterViewModel = PrintFooter.ViewModel;

            PrintInfo.Initialize(mainVM);
            PrintCopy.Initialize(mainVM);
        }
    }
}
