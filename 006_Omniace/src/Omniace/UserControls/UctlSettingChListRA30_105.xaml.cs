/*
 * A user control that builds its view model from the main page view model, its own Dispatcher, the
 * slot array, a slot number and a flag, and hands disposal on to that view model.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_105 : UserControl, IDisposable
    {
        private bool disposed;
        public UctlSettingChListRA30_105ViewModel ViewModel;

        public UctlSettingChListRA30_105(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            this.InitializeComponent();
            ViewModel = new UctlSettingChListRA30_105ViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);

        }

        public void Dispose() => Dispose(true);

        private void Dispose(bool disposing)
        {
            // The flag makes a repeated Dispose call do nothing, so the view model is disposed
            // only once.
            if (disposed) return;

            if (disposing)
            {
                ViewModel.Dispose();
            }

            disposed = true;
        }

    }
}
