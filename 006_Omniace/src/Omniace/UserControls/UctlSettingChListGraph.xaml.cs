/*
 * Builds a view model from the main page view model, this control's dispatcher, a slot array, slot
 * number and flag, and disposes it with the control.
 */
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml.Controls;
using Omniace.Models;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListGraph : UserControl, IDisposable
    {
        private bool disposed = false;
        public UctlSettingChListGraphViewModel ViewModel;


        public UctlSettingChListGraph(
            MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            this.InitializeComponent();
            // The view model gets the control's own Dispatcher, tying it to this control's UI
            // thread.
            this.ViewModel = new UctlSettingChListGraphViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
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

            if (disposing)
            {
                ViewModel.Dispose();
            }

            disposed = true;
        }
    }
}
