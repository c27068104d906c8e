using System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_108 : UserControl, IDisposable
    {
        private bool disposed;

        public UctlChSettingRA30_108ViewModel ViewModel;

        public UctlChSettingRA30_108(MainPageViewModel mainPageView, int slotNo)
        {
            InitializeComponent();

            ViewModel = new UctlChSettingRA30_108ViewModel(mainPageView, slotNo);
            DataContext = ViewModel;
            ViewModel.Dispatcher = Dispatcher;
        }

        public void Dispose()
        {
            if (disposed) return;
            ViewModel.Dispose();
            disposed = true;
        }
    }
}
