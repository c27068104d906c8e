/*
 * Fills nine slot containers with channel-setting panels, one per slot, chosen from the module
 * type code of each slot in the main view model's slot data. Initiarize must run first: it stores
 * the view model, subscribes to its events and, if a host name is already known, builds the panels
 * from the measurement slots. After that, view-model property changes and the end of main-control
 * initialization clear or rebuild the containers. The IsNeedUpdateSideMenu flag is the shared
 * state that ties these together: ClearSideMenu sets it, and a build clears it, so panels are
 * never added twice on top of each other.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Events;
using System;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuCh : UserControl
    {
        /// <summary>
        /// Null until Initiarize assigns it, and every handler reads through it. It is separate
        /// from MainViewModel, which reads DataContext and may be null or a different object.
        /// </summary>
        public MainPageViewModel ViewModel;
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        /// <summary>
        /// True while the containers are empty, or have not yet been built for the current mode or
        /// folder.
        /// </summary>
        private bool IsNeedUpdateSideMenu = true;

        public UctlSideMenuCh()
        {
            InitializeComponent();
        }

        private void MainControl_FinishedInitialization(object sender, EventArgs e)
        {
            UpdateSideMenu();
        }

        /// <summary>
        /// Appends to the container without clearing it, so callers must make sure it is empty. For
        /// example, module type 3 for slot index 2 adds UctlChSettingRA30_103 to Slot3Container.
        /// Type 0 adds nothing, and a type with no case, such as 10, gets the unknown-module panel.
        /// </summary>
        private void SetSideMenu(Panel container, int moduleType, int slotNo)
        {
            switch (moduleType)
            {
                case 0: break;
                case 1: container.Children.Add(new UctlChSettingRA30_101(ViewModel, slotNo)); break;
                case 2: container.Children.Add(new UctlChSettingRA30_102(ViewModel, slotNo)); break;
                case 3: container.Children.Add(new UctlChSettingRA30_103(ViewModel, slotNo)); break;
                case 4: container.Children.Add(new UctlChSettingRA30_104(ViewModel, slotNo)); break;
                case 5: container.Children.Add(new UctlChSettingRA30_105(ViewModel, slotNo)); break;
                case 6: container.Children.Add(new UctlChSettingRA30_106(ViewModel, slotNo)); break;
                case 7: container.Children.Add(new UctlChSettingRA30_107(ViewModel, slotNo)); break;
                case 8: container.Children.Add(new UctlChSettingRA30_108(ViewModel, slotNo)); break;
                case 9: container.Children.Add(new UctlChSettingRA30_109(ViewModel, slotNo)); break;

                case 12: container.Children.Add(new UctlChSettingRA30_112(ViewModel, slotNo)); break;
                case 13: container.Children.Add(new UctlChSettingRA30_113(ViewModel, slotNo)); break;

                case 240: container.Children.Add(new UctlChSettingRA30_240(ViewModel, slotNo)); break;
                case 241: container.Children.Add(new UctlChSettingRA30_241(ViewModel, slotNo)); break;
                case 242: container.Children.Add(new UctlChSettingRA30_242(ViewModel, slotNo)); break;
                case 243: container.Children.Add(new UctlChSettingRA30_243(ViewModel, slotNo)); break;

                default: container.Children.Add(new UctlChSettingUnknown()); break;
            }

            // Runs for every type, including 0, so each rebuild resets the slot's selected channel
            // to the first one.
            ViewModel.SideMenuChSelectedChannel[slotNo] = 0;
        }

        /// <summary>
        /// Must be called once before the control is used. Calling it again would subscribe the
        /// handlers a second time.
        /// </summary>
        public void Initiarize(MainPageViewModel mainPageViewModel)
        {
            ViewModel = mainPageViewModel;
            ViewModel.MainControl.FinishedInitialization += MainControl_FinishedInitialization;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // SlotAll is set up here in every mode, connected or not. Later clears and rebuilds
            // touch just the nine slot containers.
            SlotAll.Initialize(mainPageViewModel);

            // Without a host name the flag stays true, so the first later UpdateSideMenu, after
            // FinishedInitialization or when the panel opens, does the build instead.
            if (mainPageViewModel.MainControl.ComRACentral.HostName != null)
            {
                //SideMenuを更新
                SetSideMenu(Slot1Container, ViewModel.MainControl.RA3100.Slot[0].Module.Type, 0);
                SetSideMenu(Slot2Container, ViewModel.MainControl.RA3100.Slot[1].Module.Type, 1);
                SetSideMenu(Slot3Container, ViewModel.MainControl.RA3100.Slot[2].Module.Type, 2);
                SetSideMenu(Slot4Container, ViewModel.MainControl.RA3100.Slot[3].Module.Type, 3);
                SetSideMenu(Slot5Container, ViewModel.MainControl.RA3100.Slot[4].Module.Type, 4);
                SetSideMenu(Slot6Container, ViewModel.MainControl.RA3100.Slot[5].Module.Type, 5);
                SetSideMenu(Slot7Container, ViewModel.MainControl.RA3100.Slot[6].Module.Type, 6);
                SetSideMenu(Slot8Container, ViewModel.MainControl.RA3100.Slot[7].Module.Type, 7);
                SetSideMenu(Slot9Container, ViewModel.MainControl.RA3100.Slot[8].Module.Type, 8);

                IsNeedUpdateSideMenu = false;
            }
        }

        /// <summary>
        /// The measure toggle's rebuild is marshalled through the control's dispatcher because UI
        /// element children may only be changed on the UI thread. The other two cases change the
        /// containers directly on the thread that raised the event.
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // In playback mode, choosing another recorded folder invalidates the panels. They
                // are rebuilt now only if the panel is open; otherwise the set flag defers the
                // rebuild until it opens.
                case nameof(ViewModel.RecDataSelectedFolderName):
                    if (ViewModel.SaiseiBtnChecked)//再生
                    {
                        ClearSideMenu();

                        if (ViewModel.YtSybPnlOpen)
                        {
                            UpdateSideMenu();
                        }
                    }
                    break;

                case nameof(ViewModel.YtSybPnlOpen):
                    // Opening the panel repeatedly does not duplicate panels, because
                    // UpdateSideMenu returns early once built.
                    if (ViewModel.YtSybPnlOpen)
                    {
                        UpdateSideMenu();
                    }
                    break;

                case nameof(ViewModel.MeasureBtnChecked):
                    await Dispatcher.RunAsync(
                        CoreDispatcherPriority.Normal,
                        new DispatchedHandler(() =>
                        {
                            ClearSideMenu();
                            if (ViewModel.YtSybPnlOpen)
                            {
                                UpdateSideMenu();
                            }
                        }));
                    break;
            }
        }

        private void UpdateSideMenu()
        {
            // Guards against a second build, since SetSideMenu only appends to the containers.
            if (IsNeedUpdateSideMenu == false)
            {
                return;
            }

            Slot[] slots;

            // Picks the slot array for the current mode. Each array must hold at least nine
            // entries, because indexes 0 to 8 are read below.
            if (ViewModel.MeasureBtnChecked == false)
            {
                //再生の場合
                slots = ViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                //計測の場合
                slots = ViewModel.MainControl.RA3100.Slot;
            }

            SetSideMenu(Slot1Container, slots[0].Module.Type, 0);
            SetSideMenu(Slot2Container, slots[1].Module.Type, 1);
            SetSideMenu(Slot3Container, slots[2].Module.Type, 2);
            SetSideMenu(Slot4Container, slots[3].Module.Type, 3);
            SetSideMenu(Slot5Container, slots[4].Module.Type, 4);
            SetSideMenu(Slot6Container, slots[5].Module.Type, 5);
            SetSideMenu(Slot7Container, slots[6].Module.Type, 6);
            SetSideMenu(Slot8Container, slots[7].Module.Type, 7);
            SetSideMenu(Slot9Container, slots[8].Module.Type, 8);

            IsNeedUpdateSideMenu = false;
        }

        /// <summary>
        /// Disposes each child panel before removing it, then re-arms the flag so the next
        /// UpdateSideMenu rebuilds all nine containers.
        /// </summary>
        private void ClearSideMenu()
        {
            foreach (UIElement item in Slot1Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot1Container.Children.Clear();


            foreach (UIElement item in Slot2Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot2Container.Children.Clear();


            foreach (UIElement item in Slot3Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot3Container.Children.Clear();


            foreach (UIElement item in Slot4Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot4Container.Children.Clear();


            foreach (UIElement item in Slot5Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot5Container.Children.Clear();


            foreach (UIElement item in Slot6Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot6Container.Children.Clear();


            foreach (UIElement item in Slot7Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot7Container.Children.Clear();


            foreach (UIElement item in Slot8Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot8Container.Children.Clear();


            foreach (UIElement item in Slot9Container.Children)
            {
                ((IDisposable)item).Dispose();
            }
            Slot9Container.Children.Clear();

            // Without this, UpdateSideMenu would stay a no-op and the containers would remain
            // empty after a mode or folder change.
            IsNeedUpdateSideMenu = true;
        }
    }
}
