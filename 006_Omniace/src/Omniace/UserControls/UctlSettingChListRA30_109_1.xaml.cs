/*
 * A user control that creates its view model from the main page view model, its own dispatcher,
 * the slot array, slot number and flag, then disposes that view model on the first Dispose call.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_109_1 : UserControl, IDisposable
    {
        /// <summary>
        /// Set once disposal has run, so later calls return early.
        /// </summary>
        private bool disposed;
        public UctlSettingChListRA30_109_1ViewModel ViewModel = null;
        public UctlSettingChListRA30_109_1(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            InitializeComponent();
            ViewModel = new UctlSettingChListRA30_109_1ViewModel(mainPageView, this.Dispatcher, slots, slotNo, isSaisei);
        }
        public void Dispose()
        {
            Dispose(disposing: true);
        }
        /// <summary>
        /// Repeated calls dispose the view model only once.
        /// </summary>
        private void Dispose(bool disposing)
        {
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
