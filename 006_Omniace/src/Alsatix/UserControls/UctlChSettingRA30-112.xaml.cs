/*
 * Channel-settings control for one slot: the constructor builds its view model from the main page
 * view model and the slot number, then binds it as mainContainer's data context. Disposing the
 * control also disposes that view model.
 */
using System;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_112 : UserControl, IDisposable
    {
        private bool disposed = false;

        public UctlChSettingRA30_112ViewModel ViewModel;

        public UctlChSettingRA30_112(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();
            mainContainer.DataContext = new UctlChSettingRA30_112ViewModel(mainPageView, slotNo);
            // ViewModel is read back from the data context, so the field and the bindings share
            // one instance.
            ViewModel = mainContainer.DataContext as UctlChSettingRA30_112ViewModel;
            ViewModel.Dispatcher = Dispatcher;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeat Dispose calls return here, so the view model is disposed at most once.
            if (disposed) return;
            if (disposing) ViewModel.Dispose();
            disposed = true;
        }

        private void ComboBox_GettingFocus(UIElement sender, GettingFocusEventArgs args)
        {
        }
    }
}
