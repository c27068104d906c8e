/*
 * A UWP user control that builds its view model from the main page view model, its own Dispatcher,
 * the slot array, a slot number and a flag, and releases that view model when disposed.
 */
using System;

using Omniace.ViewModels;
using Omniace.Models;

using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;

using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_107 : UserControl, IDisposable
    {
        /// <summary>
        /// Set once disposal has run, so repeated Dispose calls return early and the view model is
        /// disposed only once.
        /// </summary>
        private bool disposed = false;
        public UctlSettingChListRA30_107ViewModel ViewModel;

        public UctlSettingChListRA30_107
            (MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            this.InitializeComponent();

            ViewModel =
                new UctlSettingChListRA30_107ViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Only the disposing path releases the view model.
                ViewModel.Dispose();
            }

            this.disposed = true;
        }
    }
}
