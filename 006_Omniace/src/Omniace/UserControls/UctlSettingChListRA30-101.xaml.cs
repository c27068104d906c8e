/*
 * Hosts a view model built from the main page view model, this control's dispatcher, the slot
 * array, a slot number and a flag, and disposes that view model at most once.
 */
using System;
using Windows.UI.Xaml.Controls;

using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingChListRA30_101 : UserControl, IDisposable
    {
        #region Private field
        private bool disposed = false;
        #endregion

        #region Public Field
        public UctlSettingChListRA30_101ViewModel ViewModel;
        #endregion

        #region Public Method
        public UctlSettingChListRA30_101(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the control's Dispatcher exists when it is handed
            // to the view model.
            ViewModel = new UctlSettingChListRA30_101ViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        /// <param name="disposing">リソースの解放有無</param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so ViewModel.Dispose runs only once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                ViewModel.Dispose();
            }

            // Set even when disposing is false, which blocks any later disposal of the view model.
            disposed = true;
        }
        #endregion
    }
}
