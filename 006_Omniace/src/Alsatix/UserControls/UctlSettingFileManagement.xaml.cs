/*
 * A settings panel control that takes the main page view model once and passes the same instance
 * to each of its five management sections.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls {
    public sealed partial class UctlSettingFileManagement : UserControl {
        public UctlSettingFileManagement() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Stays null until Initialize is called.
        /// </summary>
        private MainPageViewModel MainViewModel;

        /// <summary>
        /// Call after construction; until then, none of the five sections has been given the view
        /// model.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel) {
            MainViewModel = mainPageViewModel;

            KirokuManage.Initialize(mainPageViewModel);
            ScreenshotManage.Initialize(mainPageViewModel);
            ConfigManage.Initialize(mainPageViewModel);
            CsvManage.Initialize(mainPageViewModel);
            PdfManage.Initialize(mainPageViewModel);
        }
    }
}
