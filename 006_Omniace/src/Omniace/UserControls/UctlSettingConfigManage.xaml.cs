/*
 * Connects the config-management settings panel to its own view model and to the main page view
 * model through Prism pub/sub events. When those events fire, it refreshes the config list and the
 * media list, which comes from either a local drive or FTP. Initialize must run once, after
 * DataContext holds a MainPageViewModel, because the handlers read the main view model through
 * DataContext.
 */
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
    public sealed partial class UctlSettingConfigManage : UserControl
    {
        public UctlSettingConfigManage()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Yields null when DataContext is not a MainPageViewModel, and the media handlers and
        /// Initialize dereference it.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlSettingConfigManageViewModel ViewModel = new UctlSettingConfigManageViewModel();

        private async void UpdateConfigList()
        {
            await ViewModel.UpdateConfigInfos();
        }
        /// <summary>
        /// Chooses the media source: LocalDrive lists the CopyDestination folder, and every other
        /// select type falls through to the FTP list.
        /// </summary>
        private async void UpdateMediaConfigList()
        {
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.LocalDrive)
            {
                await ConfigList.UpdateMediaList(MainViewModel.CopyDestination);
            }
            else
            {
                await ConfigList.UpdateFTPMediaList();
            }
        }
        /// <summary>
        /// Refreshes the media list before setting the copy mode and navigating, so the copy page
        /// opens with a current destination list.
        /// </summary>
        private async void SetCopyModeEvent()
        {
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.LocalDrive)
            {
                await ConfigList.UpdateMediaList(MainViewModel.CopyDestination);
            }
            else
            {
                await ConfigList.UpdateFTPMediaList();
            }

            MainViewModel.SetCopyMode(MainPageViewModel.MediaCopyModeEnum.Config);
            MainViewModel.NavigateSettingFileManagementPage_ConfigCopy();
        }
        /// <summary>
        /// Only the ViewerFTP source reacts; any other selection ignores this event.
        /// </summary>
        private async void ListUpdateEvent()
        {
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.ViewerFTP)
            {
                await ConfigList.UpdateFTPMediaList();
            }
        }
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            this.ConfigList.Initialize(mainPageViewModel, ViewModel);

            // Passing true keeps strong references to the handlers, so the event aggregators keep
            // this control alive while it is subscribed.
            this.ViewModel.UpdateConfigList.GetEvent<Prism.Events.PubSubEvent>().Subscribe(UpdateConfigList, true);
            this.ViewModel.UpdateMediaConfigList.GetEvent<Prism.Events.PubSubEvent>().Subscribe(UpdateMediaConfigList, true);
            this.ViewModel.SetCopyMode.GetEvent<Prism.Events.PubSubEvent>().Subscribe(SetCopyModeEvent, true);

            this.MainViewModel.UpdateDataListEvent.GetEvent<Prism.Events.PubSubEvent>().Subscribe(UpdateConfigList, true); //アプリ起動時に転送先を取得したらコンフィグリストの更新

            // Assigned before ViewModel.Initialize runs, so the dispatcher is already in place
            // during that call.
            ViewModel.Dispatcher = this.Dispatcher;
            this.ViewModel.Initialize(mainPageViewModel);
            this.MainViewModel.FTPListUpdateEvent.GetEvent<Prism.Events.PubSubEvent>().Subscribe(ListUpdateEvent, true);
        }
    }
}
