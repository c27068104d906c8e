/*
 * Creates its view model from the page view model, this control's dispatcher, the slot array, slot
 * number and flag, and disposes that view model no more than once.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_113 : UserControl
    {
        private bool disposed = false;
        
        /// <summary>
        /// A public field, not a property, assigned only in the constructor.
        /// </summary>
        public UctlSettingChListRA30_113ViewModel ViewModel;
        public UctlSettingChListRA30_113(MainPageViewModel mainPageView, Models.Slot[] slots,
            int slotNo, bool isSaisei)
        {
            this.InitializeComponent();
            this.ViewModel = new UctlSettingChListRA30_113ViewModel(mainPageView, this.Dispatcher,
                slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            // Later calls return here, so the view model is disposed only on the first call.
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                this.ViewModel.Dispose();
            }
            disposed = true;
        }
    }
}
