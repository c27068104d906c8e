/*
 * A channel control that creates its view model from the main page view model, item info, a timer,
 * its own Dispatcher, a view index and a list view, and disposes that view model when the control
 * is disposed.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using static Omniace.Models.DigitalView;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlChDigitalAnalogChannel : UserControl, IDisposable
    {
        public MainPageViewModel mainVM;
        public UctlChDigitalAnalogChannelViewModel ViewModel;

        private bool disposedValue;

        public UctlChDigitalAnalogChannel(MainPageViewModel mainPageViewModel, ViewItemInfo itemInfo, System.Timers.Timer timer, int viewIndex, ListView listView)
        {
            InitializeComponent();
            this.mainVM = mainPageViewModel;
            // InitializeComponent runs first, so this.Dispatcher belongs to the control's UI
            // thread when the view model receives it.
            this.ViewModel = new UctlChDigitalAnalogChannelViewModel (mainVM, itemInfo, timer, this.Dispatcher, viewIndex, listView);
        }


        private void Dispose(bool disposing)
        {
            // The disposedValue flag makes repeated Dispose calls do nothing, so ViewModel.Dispose
            // runs at most once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    ViewModel.Dispose();
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// With no finalizer here, this public method is the only path into Dispose(bool), and it
        /// always passes true.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
