/*
 * Builds a view model for this control from the main page view model, a shared timer, a view
 * index, a list view and the control's own dispatcher, and disposes that view model when the
 * control is disposed.
 */
using static Omniace.Models.DigitalView;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChDigitalAnalog2ch : UserControl, IDisposable
    {
        public MainPageViewModel mainVM = null!;
        public UctlChDigitalAnalog2chViewModel ViewModel = null!;

        /// <summary>
        /// Set by the first Dispose call, so any repeated call skips disposing the view model
        /// again.
        /// </summary>
        private bool disposedValue;

        public UctlChDigitalAnalog2ch(MainPageViewModel mainPageViewModel, ViewItemInfo itemInfo, System.Timers.Timer timer, int viewIndex, ListView listView)
        {
            this.InitializeComponent();
            mainVM = mainPageViewModel;
            ViewModel = new UctlChDigitalAnalog2chViewModel(mainPageViewModel, itemInfo, timer, this.Dispatcher, viewIndex, listView);
        }

        /// <summary>
        /// The view model is released only when disposing is true; either way the flag is set, so
        /// later calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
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
            Dispose(disposing: true);
        }
    }
}
