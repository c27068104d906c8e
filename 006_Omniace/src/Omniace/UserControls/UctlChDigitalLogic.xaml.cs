/*
 * Hosts a XAML view whose view model is built from the constructor's arguments and the control's
 * own dispatcher. Disposing the control disposes that view model.
 */
using System;
using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls;

public sealed partial class UctlChDigitalLogic : UserControl, IDisposable
{
    #region Variables
    public MainPageViewModel mainVM;
    public UctlChDigitalLogicViewModel ViewModel;
    #endregion

    #region Initialization
    public UctlChDigitalLogic(MainPageViewModel mainPageViewModel, Omniace.Models.DigitalView.ViewItemInfo itemInfo, System.Timers.Timer timer, int viewIndex, ListView listView)
    {
        this.InitializeComponent();

        mainVM = mainPageViewModel;
        // The view model is created only after InitializeComponent, so the control's Dispatcher
        // exists when it is handed over.
        ViewModel = new UctlChDigitalLogicViewModel(mainPageViewModel, this.Dispatcher, itemInfo, timer, viewIndex, listView);
        ViewModel.Dispatcher = this.Dispatcher;
    }

    private bool disposedValue;
    private void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls harmless, because the view model is disposed at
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
        Dispose(disposing: true);
    }
    #endregion
}
