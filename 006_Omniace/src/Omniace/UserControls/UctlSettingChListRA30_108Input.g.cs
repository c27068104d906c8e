using Microsoft.Toolkit.Uwp.UI;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Shapes;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_108Input : UserControl, IDisposable
    {
        private bool disposed = false;
        public UctlSettingChListRA30_108InputViewModel ViewModel;
        public UctlSettingChListRA30_108Input(Omniace.ViewModels.MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            this.InitializeComponent();
            ViewModel = new UctlSettingChListRA30_108InputViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                ViewModel.Dispose();
            }
            disposed = true;
        }
    }
}
