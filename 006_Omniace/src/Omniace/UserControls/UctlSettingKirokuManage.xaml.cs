/*
 * A settings user control that keeps record-data lists current by subscribing to pub/sub events
 * from its own view model and the main page view model. Each event either reloads records from
 * folders, refreshes the media list from a local drive or FTP, or refreshes it and then switches
 * into record copy mode and navigates to the copy page. Initialize must run after DataContext
 * holds a MainPageViewModel.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingKirokuManage : UserControl
    {
        /// <summary>
        /// Read from DataContext on every access and null when DataContext is not a
        /// MainPageViewModel, which Initialize and every handler dereference.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlSettingKirokuManageViewModel ViewModel = new UctlSettingKirokuManageViewModel();

        public UctlSettingKirokuManage()
        {
            this.InitializeComponent();
        }


        private async void UpdateRecordDataList()
        {
            // The flag is set before the folder reload starts, which passes false.
            MainViewModel.folderchanged = true;
            await MainViewModel.UpdateRecordDataFromFolders(false);
        }

        private async void UpdateMediaRecordDataList()
        {
            // The selected media type picks the source: a local drive uses the copy destination,
            // and any other type goes to the FTP list.
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.LocalDrive)
            {
                await RecordDataList.UpdateMediaList(MainViewModel.CopyDestination,true);
            }
            else
            {
                await RecordDataList.UpdateFTPMediaList(1);

            }
        }

        private async void SetCopyModeEvent()
        {
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.LocalDrive)
            {
                await RecordDataList.UpdateMediaList(MainViewModel.CopyDestination, true);
            }
            else
            {
                await RecordDataList.UpdateFTPMediaList(1);
            }
            // The copy mode and navigation happen only after the media list refresh has been
            // awaited.
            MainViewModel.SetCopyMode(MainPageViewModel.MediaCopyModeEnum.Record);
            MainViewModel.NavigateSettingFileManagementPage_RecordDataCopy();
        }

        public void Initialize( MainPageViewModel mainPageViewModel)
        {
            RecordDataList.Initialize(mainPageViewModel);

            // Prism's true argument keeps strong references to these handlers, and each Initialize
            // call adds another subscription.
            ViewModel.UpdateRecordDataList.GetEvent<Prism.Events.PubSubEvent>().Subscribe(UpdateRecordDataList, true);
            ViewModel.UpdateMediaRecordDataList.GetEvent<Prism.Events.PubSubEvent>().Subscribe(UpdateMediaRecordDataList, true);
            ViewModel.SetCopyMode.GetEvent<Prism.Events.PubSubEvent>().Subscribe(SetCopyModeEvent, true);

            MainViewModel.UpdateDataListEvent.GetEvent<Prism.Events.PubSubEvent>().Subscribe(UpdateRecordDataList, true);

            ViewModel.Dispatcher = Dispatcher; //スレッド移動用ディスパッチャ

            ViewModel.Initialize(mainPageViewModel);

            // Initialize ends by resetting the copy mode to None.
            MainViewModel.SetCopyMode(MainPageViewModel.MediaCopyModeEnum.None);
        }
    }
}
