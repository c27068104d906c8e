/*
 * Hosts a record data list and passes setup from the main page view model, plus the list's
 * after-loaded event, to its own view model.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlRecordDataSelect : UserControl
    {
        /// <summary>
        /// Null whenever DataContext is not a MainPageViewModel; it is separate from the view model
        /// passed to Initialize.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;
        public UctlRecordDataSelectViewModel ViewModel;
        public UctlRecordDataSelect()
        {
            ViewModel = new UctlRecordDataSelectViewModel();
            InitializeComponent();
        }

        /// <summary>
        /// The main view model and Dispatcher are assigned before ViewModel.Initialize runs, and
        /// RecordDataList receives the same main view model.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel.ViewModel = viewModel;
            ViewModel.Dispatcher = Dispatcher;
            ViewModel.Initialize();
            RecordDataList.Initialize(viewModel);
        }

        private async Task RecordDataList_AfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
        {
            await ViewModel.RecordDataList_AfterLoaded(sender, e);
        }

    }
}
