/*
 * A user control that creates its view model from the main page view model, item info, timer, view
 * index, list view and its own Dispatcher, and disposes that view model when it is disposed.
 */
using System;
using Windows.UI.Xaml.Controls;
namespace Omniace.UserControls
{
    public sealed partial class UctlChDigitalAnalog4ch : UserControl, IDisposable
    {
        public Omniace.ViewModels.MainPageViewModel mainVM;
        public Omniace.ViewModels.UctlChDigitalAnalog4chViewModel ViewModel;
        public UctlChDigitalAnalog4ch(Omniace.ViewModels.MainPageViewModel mainPageViewModel, Omniace.Models.DigitalView.ViewItemInfo itemInfo, System.Timers.Timer timer, int viewIndex, Windows.UI.Xaml.Controls.ListView listView)
        {
            this.InitializeComponent();
            mainVM = mainPageViewModel;
            // The view model receives this control's Dispatcher, which is bound to the thread that
            // created the control.
            ViewModel = new Omniace.ViewModels.UctlChDigitalAnalog4chViewModel(mainPageViewModel, itemInfo, timer, this.Dispatcher, viewIndex, listView);
        }
        private bool disposedValue;
        private void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls do nothing, so ViewModel.Dispose runs at
            // most once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    ViewModel.Dispose();
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
