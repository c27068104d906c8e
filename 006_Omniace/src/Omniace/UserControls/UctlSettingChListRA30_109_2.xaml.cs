/*
 * Hosts a channel-list settings view whose view model is built from the main page view model, this
 * control's dispatcher, the slot array, the slot number and a flag, and disposes that view model
 * when the control is disposed.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml.Controls;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_109_2 : UserControl, IDisposable
    {
        public UctlSettingChListRA30_109_2ViewModel ViewModel;
        bool disposed;

        public UctlSettingChListRA30_109_2(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            InitializeComponent();
            ViewModel = new UctlSettingChListRA30_109_2ViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the view model is disposed at most once.
            if (disposed) { return; }
            if (disposing)
            {
                ViewModel.Dispose();
            }
            disposed = true;
        }
    }
}
