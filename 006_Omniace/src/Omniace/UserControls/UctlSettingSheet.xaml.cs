/*
 * Builds the setting-sheet area: Initialize creates a shared sheet view model bound to this
 * control's dispatcher, links it to the main page view model, then fills three slot controls and
 * the graph.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheet : UserControl
    {
        public MainPageViewModel mainVM;

        public UctlSheetSettingViewModel ViewModel;

        UctlSettingSheetSlotViewModel[] sheetArray = new UctlSettingSheetSlotViewModel[Constant.SheetCount];

        public UctlSettingSheet()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be called before anything reads ViewModel or mainVM, since both stay null until it
        /// runs.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            ViewModel = new UctlSheetSettingViewModel(Dispatcher);
            mainVM = mainPageViewModel;
            ViewModel.mainVM = mainVM;

            // Each slot gets a 1-based number but is stored at the 0-based index one lower, so
            // slot 1 lands in sheetArray[0].
            sheetArray[0] = SettingSheet1.Initialize(mainPageViewModel, ViewModel,1);
            sheetArray[1] = SettingSheet2.Initialize(mainPageViewModel, ViewModel,2);
            sheetArray[2] = SettingSheet3.Initialize(mainPageViewModel, ViewModel,3);

            // Runs only after the three slots are stored, so the sheet view model receives the
            // filled array.
            ViewModel.Initialize(mainVM, sheetArray);

            SettingGraph.Initialize(mainPageViewModel);


        }
    }
}
