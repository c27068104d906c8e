/*
 * Hosts the sensor settings view for one slot and channel: Initialize builds a view model from the
 * main page view model, binds it to mainContainer and hands it this control's dispatcher, and
 * Dispose releases that view model once. The close button only raises Closed, so removing the
 * control is left to whoever subscribes.
 */
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_109;
using static Omniace.Modules.ModuleRA30_109Channel;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using UwpGBM;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Core;
using BinaryDataHeader;
using Prism.Commands;
using Windows.Storage.Pickers;
using ICSharpCode.SharpZipLib.Zip;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_109Sensor : Windows.UI.Xaml.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Set after the first disposal so that later Dispose calls return at once.
        /// </summary>
        private bool disposed = false;

        public UctlChSettingRA30_109Sensor()
        {
            InitializeComponent();
        }
        public void Dispose()
        {
            Dispose(true);
        }

        public void Initialize(MainPageViewModel mainPageView, int slotNo, int chNo)
        {
            InitializeComponent();

            mainContainer.DataContext = new UctlChSettingRA30_109SensorViewModel(mainPageView, slotNo, chNo);
            // Read back from DataContext so that ViewModel and the bound context are the same
            // instance.
            ViewModel = mainContainer.DataContext as UctlChSettingRA30_109SensorViewModel;
            ViewModel.Dispatcher = this.Dispatcher;
        }

        public UctlChSettingRA30_109SensorViewModel ViewModel;

        public event EventHandler Closed;
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            Closed?.Invoke(sender, new EventArgs());
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // The view model is released only on an explicit Dispose call, and at most once.
            if (disposing)
            {
                ViewModel.Dispose();
            }

            disposed = true;
        }
    }
}
