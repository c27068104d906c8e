/*
 * A XAML user control that builds its view model from the main page view model, its own
 * dispatcher, a slot array, a slot number and a flag, and disposes that view model when it is
 * disposed.
 */
namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_103 : global::Windows.UI.Xaml.Controls.UserControl, global::System.IDisposable
    {
        private bool disposed = false;

        public global::Omniace.ViewModels.UctlSettingChListRA30_103ViewModel ViewModel;

        public UctlSettingChListRA30_103(global::Omniace.ViewModels.MainPageViewModel mainPageView, global::Omniace.Models.Slot[] slots, int slotNo, bool isSaisei)
        {
            this.InitializeComponent();
            this.ViewModel = new global::Omniace.ViewModels.UctlSettingChListRA30_103ViewModel(mainPageView, this.Dispatcher, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the view model is disposed at most once.
            if (disposed)
            {
                return;
            }

            // The only caller, the public Dispose, always passes true.
            if (disposing)
            {
                this.ViewModel.Dispose();
            }

            disposed = true;
        }
    }
}
