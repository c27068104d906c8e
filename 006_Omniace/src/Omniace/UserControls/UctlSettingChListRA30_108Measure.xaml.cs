/*
 * A settings user control that builds its view model from the main page view model, its own
 * Dispatcher, the slot array, a slot number and a flag, and disposes that view model when it is
 * disposed.
 */
using System;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Unity.Windows;
using Windows.UI.Xaml.Controls;
namespace Omniace.UserControls {
    public sealed partial class UctlSettingChListRA30_108Measure : UserControl, IDisposable {
        private bool disposed = false;
        public UctlSettingChListRA30_108MeasureViewModel ViewModel;
        public UctlSettingChListRA30_108Measure(MainPageViewModel mainPageView, Slot[] slots, int slotNo, bool isSaisei) { // CH一覧表設定画面
            InitializeComponent();
            ViewModel = new UctlSettingChListRA30_108MeasureViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }
        public void Dispose() { Dispose(true); }
        private void Dispose(bool disposing) {
            // The flag makes repeated Dispose calls do nothing, so the view model is disposed at
            // most once.
            if (!this.disposed) {
                if (disposing) {
                    ViewModel.Dispose();
                }
                this.disposed = true;
            }
        }
    }
}
