/*
 * Shows a channel-list settings control whose view model gets the main page view model, this
 * control's Dispatcher, the slots, a slot number and a flag, and disposes that view model once.
 */
using System;
using Windows.Foundation;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_104 : UserControl, IDisposable
    {
        private bool disposed = false;
        public UctlSettingChListRA30_104ViewModel ViewModel;

        public UctlSettingChListRA30_104(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            InitializeComponent();
            ViewModel = new UctlSettingChListRA30_104ViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the view model is disposed at most once.
            if(disposed)
            {
                return;
            }
            if(disposing)
            {
                ViewModel.Dispose();
            }
            // Set even when disposing is false, which marks the control as finished.
            disposed = true;
        }
    }
}
