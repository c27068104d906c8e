/*
 * A user control that creates its view model from the main page view model, its own Dispatcher,
 * the slot array, a slot number and a flag, and disposes that view model when the control is
 * disposed.
 */
using System;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Markup;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_106 : UserControl, IDisposable
    {
        private bool disposed;
        public UctlSettingChListRA30_106ViewModel ViewModel;

        public UctlSettingChListRA30_106(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            InitializeComponent();

            // Runs after InitializeComponent and hands over this control's own Dispatcher.
            ViewModel = new UctlSettingChListRA30_106ViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);

        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // This flag turns repeated Dispose calls into no-ops, so the view model is disposed at
            // most once.
            if (this.disposed)
                return;

            if (disposing)
            {
                this.ViewModel.Dispose();               
            }
            disposed = true;
        }

    }
}
