/*
 * A user control that builds its view model from the main page view model, its own Dispatcher, the
 * slot array, a slot number and a flag, and disposes that view model once on Dispose.
 */
using System;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Omniace.ViewModels;
using Omniace.Models;

namespace Omniace.UserControls
{
    //▼RA30-102 CH設定一覧ユーザーコントロール
    public sealed partial class UctlSettingChListRA30_102 : UserControl, IDisposable
    {
        public ViewModels.UctlSettingChListRA30_102ViewModel ViewModel;
        bool disposed = false;
        public UctlSettingChListRA30_102(ViewModels.MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            InitializeComponent();

            ViewModel = new UctlSettingChListRA30_102ViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Later calls return here, so ViewModel.Dispose runs at most once.
            if (this.disposed)
            {
                return;
            }

            // Only Dispose() calls this, always with true.
            if (disposing)
            {
                ViewModel.Dispose();
            }
            this.disposed = true;
        }
    }
    //▲RA30-102 CH設定一覧ユーザーコントロール


}
