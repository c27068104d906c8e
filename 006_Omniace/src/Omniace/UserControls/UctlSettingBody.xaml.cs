/*
 * Sets up the settings pivot for the current app mode. Initialize must be called after
 * construction with the main page view model. In Viewer mode it replaces the Environment and
 * Connection tabs with a centered "not supported" message; otherwise it initializes those child
 * controls. The Other tab is initialized in either mode.
 */
namespace Omniace.UserControls
{
    using Omniace.Models;
    using Omniace.ViewModels;
    using Windows.ApplicationModel.Resources;
    using Windows.UI;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;

    public sealed partial class UctlSettingBody : UserControl
    {
        private MainPageViewModel MainViewModel;

        public UctlSettingBody()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            this.MainViewModel = mainPageViewModel;

            // Viewer mode replaces the tab content, so the Environment and Connection controls are
            // never initialized there.
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                // Environment---------------------------------------

                // ここはNotDisplayControlの表示
                ((PivotItem)SettingSheetContainer.Items[Constant.SettingBodyPivotIndex_Environment]).Content = CreateNotDisplayControl();

                ((PivotItem)SettingSheetContainer.Items[Constant.SettingBodyPivotIndex_Connection]).Content = CreateNotDisplayControl();
            }
            else
            {

                // Environment-------------------------------------------
                Environment.Initialize(mainPageViewModel);

                // Connection--------------------------------------------
                Connection.Initialize(mainPageViewModel);
            }
            // Runs in both modes, after the branch.
            Other.Initialize(mainPageViewModel);
        }

        private UserControl CreateNotDisplayControl()
        {
            // Text comes from a localized resource key; the "as" cast leaves Style null if that
            // resource is not a Style. Foreground is opaque light gray.
            var tb = new TextBlock()
            {
                Text = ResourceLoader.GetForViewIndependentUse().GetString("NotSupportedByViewer"),
                HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center,
                VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center,
                Style = Prism.Unity.Windows.PrismUnityApplication.Current.Resources["TextBlockStyle_FontFamily1Normal"] as Style,
                Foreground = new SolidColorBrush(Color.FromArgb(255, 214, 214, 214)),
            };

            // Wrapping the TextBlock gives the UserControl that the method returns.
            var control = new UserControl()
            {
                Content = tb,
            };

            return control;
        }
    }
}
