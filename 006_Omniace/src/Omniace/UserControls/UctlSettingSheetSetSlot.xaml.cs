/*
 * Hosts one sheet's slot settings. The constructor builds a view model tied to this control's
 * Dispatcher; Initialize then links it to the main page and sheet view models and returns it to
 * the caller.
 */
namespace Omniace.UserControls
{
    using static Models.Constant;


    using Omniace.Models;
    using Omniace.ViewModels;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using Windows.Foundation.Collections;

    public sealed partial class UctlSettingSheetSetSlot : UserControl
    {
        public UctlSettingSheetSlotViewModel ViewModel;

        /// <summary>
        /// 内部・外部変数、オブジェクトの初期化を行います。
        /// </summary>
        public UctlSettingSheetSetSlot()
        {
            this.InitializeComponent();

            ViewModel = new UctlSettingSheetSlotViewModel(Dispatcher);
        }

        public UctlSettingSheetSlotViewModel Initialize(MainPageViewModel mainPageViewModel, UctlSheetSettingViewModel uctlSheetVM, int sheetNumber)
        {
            // mainVM is set directly before Initialize, which also receives the same main page
            // view model.
            ViewModel.mainVM = mainPageViewModel;
            ViewModel.Initialize(mainPageViewModel, uctlSheetVM, sheetNumber);
            return ViewModel;
        }
    }
}
