using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// Channel settings for all slots at once: zero cancel, TEDS loading, balance and bridge.
    /// </summary>
    public sealed partial class UctlChSettingSlotAll : UserControl
    {
        public UctlChSettingSlotAllViewModel ViewModel = new UctlChSettingSlotAllViewModel();

        public UctlChSettingSlotAll()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            ViewModel.Initialize(mainPageViewModel, Dispatcher);
        }
    }
}
