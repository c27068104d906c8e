/*
 * User control that builds its view model from the main page view model, slots, slot number and
 * flag passed in, and disposes that view model when the control is disposed.
 */
using System;
using Windows.UI.Xaml;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_112 : IDisposable
    {
        bool disposed = false;

        public UctlSettingChListRA30_112ViewModel ViewModel;

        public UctlSettingChListRA30_112(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            InitializeComponent();
            ViewModel = new UctlSettingChListRA30_112ViewModel(mainPageView, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        void Dispose(bool disposing)
        {
            // Repeat calls return here, so the view model is disposed at most once.
            if (disposed)
            {
                return;
            }

            if (disposing) { ViewModel.Dispose(); }

            disposed = true;
        }
    }
}
