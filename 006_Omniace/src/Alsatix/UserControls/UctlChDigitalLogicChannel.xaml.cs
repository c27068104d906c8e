/*
 * Hosts a digital logic channel as a UWP control: the constructor builds a view model from the
 * main page view model, item info, timer, view index and list view, adding this control's
 * Dispatcher. Disposing the control disposes that view model.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using static Omniace.Models.DigitalView;
using Omniace.ViewModels;
using System;
using System.Timers;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChDigitalLogicChannel : UserControl, IDisposable
    {
        public MainPageViewModel mainVM;
        public UctlChDigitalLogicChannelViewModel ViewModel;

        private bool disposedValue;

        public UctlChDigitalLogicChannel(MainPageViewModel mainPageViewModel, ViewItemInfo itemInfo, Timer timer, int viewIndex, ListView listView)
        {
            this.InitializeComponent();
            mainVM = mainPageViewModel;
            // The view model gets this control's own Dispatcher next to the timer passed in.
            ViewModel = new UctlChDigitalLogicChannelViewModel(mainVM, itemInfo, timer, Dispatcher, viewIndex, listView);
        }

        private void Dispose(bool disposing)
        {
            // The disposedValue flag turns repeat calls into no-ops, so ViewModel.Dispose runs at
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
            // 不要更改此代码。请将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: true);
        }
    }
}
