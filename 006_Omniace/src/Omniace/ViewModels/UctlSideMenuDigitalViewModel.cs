/*
 * Fills the digital side menu ListView with one control per DigitalView entry, choosing each
 * control from its slot's module in the live or the replay device structure. The list is rebuilt
 * after device initialization, after settings recovery, on an item update request and on some
 * property changes of the main view model, and ClearSideMenu disposes the old controls first. The
 * value controls receive the shared timer, the main view model, the list and their own position in
 * it.
 */
using Omniace.Models;
using Omniace.UserControls;
using System;
using System.ComponentModel;
using System.Linq;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    public class UctlSideMenuDigitalViewModel
    {
        private MainPageViewModel mainVM;
        /// <summary>
        /// This is the ListView's own Items collection, so adding or clearing here changes what the
        /// list shows.
        /// </summary>
        private ItemCollection DigitalItems;
        private System.Timers.Timer updateTimer;
        private CoreDispatcher dispatcher;
        private ListView listView;

        /// <summary>
        /// Subscribes to four events of the main view model, and each handler can rebuild the list.
        /// </summary>
        public UctlSideMenuDigitalViewModel(MainPageViewModel mainPageViewModel,
            ListView listView, System.Timers.Timer timer, CoreDispatcher coreDispatcher)
        {
            this.mainVM = mainPageViewModel;
            this.listView = listView;
            DigitalItems = listView.Items;
            updateTimer = timer;
            dispatcher = coreDispatcher;

            mainVM.RA3100FinishedInitialization += MainVM_RA3100FinishedInitialization;
            mainVM.PropertyChanged += MainVM_PropertyChanged;

            mainVM.DigitalViewItemsUpdate += MainVM_DigitalViewItemsUpdate;

            mainVM.RecoveredSettings += MainVM_RecoveredSettings;
        }

        /// <summary>
        /// Disposes the current controls before UpdateView makes new ones; the item update and
        /// initialization handlers run the same pair.
        /// </summary>
        private void MainVM_RecoveredSettings(object sender, EventArgs e)
        {
            ClearSideMenu();
            UpdateView();
        }

        private void MainVM_DigitalViewItemsUpdate(object sender, EventArgs e)
        {
            ClearSideMenu();
            UpdateView();
        }

        /// <summary>
        /// Only the MeasureBtnChecked case is posted to the UI dispatcher and awaited; the other
        /// cases touch the list on the thread that raised PropertyChanged.
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.MeasureBtnChecked):
                    await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        ClearSideMenu();
                        if (mainVM.YtSybPnlOpen)
                            UpdateView();
                    });
                    break;
                // Closing the panel leaves the items in place; they are rebuilt only when the
                // panel opens.
                case nameof(MainPageViewModel.YtSybPnlOpen):
                    if (mainVM.YtSybPnlOpen)
                    {
                        ClearSideMenu();
                        UpdateView();
                    }
                    break;
                // A folder change counts only while SaiseiBtnChecked is set. The old controls are
                // disposed even when the panel is closed, which leaves the list empty until it
                // next opens.
                case nameof(MainPageViewModel.RecDataSelectedFolderName):
                    if (mainVM.SaiseiBtnChecked)
                    {
                        ClearSideMenu();
                        if (mainVM.YtSybPnlOpen)
                            UpdateView();
                    }
                    break;
                default:
                    break;
            }
        }

        private void MainVM_RA3100FinishedInitialization(object sender, MainPageViewModel.RA3100FinishedInitializationEventArgs e)
        {
            ClearSideMenu();
            UpdateView();
        }

        /// <summary>
        /// Controls are added in DigitalView order, and the DigitalItems.Count passed to each
        /// control is the index it will take. Example: a Blank entry followed by a Slot entry with
        /// a two-channel module gives a None control at 0 and an Analog2ch control built with index
        /// 1.
        /// </summary>
        public void UpdateView()
        {
            RA3100Structure RA3100;
            DigitalView DigitalView = mainVM.DigitalView;

            // This clear leaves the old controls undisposed. Callers that replace live controls
            // run ClearSideMenu first.
            DigitalItems.Clear();

            // In the Replay state the controls are built against RA3100ForSaisei, otherwise
            // against the live RA3100.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
            }

            for (int i = 0; i < DigitalView.ViewItems.Count; i++)
            {
                DigitalView.ViewItemInfo info = DigitalView.ViewItems[i];
                // A null entry still gets a placeholder, built with a new ViewItemInfo, so later
                // entries keep their positions.
                if (info == null)
                {
                    DigitalItems.Add(new UctlChDigitalNone(new DigitalView.ViewItemInfo()));
                    continue;
                }

                // Entry types other than Blank, Slot and Channel add no control.
                switch (info.Type)
                {
                    case DigitalView.ItemType.Blank:
                        DigitalItems.Add(new UctlChDigitalNone(info));
                        break;

                    case DigitalView.ItemType.Slot:
                        {
                            // An out-of-range slot adds no control at all, so every later control
                            // moves up one position and is built with a smaller index.
                            if (info.SlotNo < 0 || info.SlotNo >= Constant.SlotNum)
                                break;

                            var Module = RA3100.Slot[info.SlotNo].Module;

                            switch (Module.Type)
                            {
                                case 0:
                                case 12:
                                    DigitalItems.Add(new UctlChDigitalNone(info));
                                    break;

                                case 5:
                                    DigitalItems.Add(new UctlChDigitalLogic(mainVM, info, updateTimer, DigitalItems.Count, listView));
                                    break;

                                default:
                                    // Only a channel count of exactly 2 selects the two-channel
                                    // control; any other count, such as 1 or 8, gets the
                                    // four-channel one.
                                    if (Module.ChannelNum == 2)
                                    {
                                        DigitalItems.Add(new UctlChDigitalAnalog2ch(mainVM, info, updateTimer, DigitalItems.Count, listView));
                                    }
                                    else
                                    {
                                        DigitalItems.Add(new UctlChDigitalAnalog4ch(mainVM, info, updateTimer, DigitalItems.Count, listView));
                                    }
                                    break;


                            }
                            break;
                        }

                    // An out-of-range slot adds nothing here, as in the Slot case, but an in-range
                    // slot with an out-of-range ChNo adds a placeholder.
                    case DigitalView.ItemType.Channel:
                        {
                            if (info.SlotNo >= 0 && info.SlotNo < Constant.SlotNum)
                            {
                                var Module = RA3100.Slot[info.SlotNo].Module;
                                if (info.ChNo >= 0 && info.ChNo < Module.ChannelNum)
                                {
                                    var Ch = Module.Channels[info.ChNo];

                                    switch (Module.Type)
                                    {
                                        case 0:
                                        case 12:
                                            DigitalItems.Add(new UctlChDigitalNone(info));
                                            break;

                                        case 5:
                                            DigitalItems.Add(new UctlChDigitalLogicChannel(mainVM, info, updateTimer, DigitalItems.Count, listView));
                                            break;

                                        default:
                                            DigitalItems.Add(new UctlChDigitalAnalogChannel(mainVM, info, updateTimer, DigitalItems.Count, listView));
                                            break;
                                    }
                                }
                                else
                                {
                                    DigitalItems.Add(new UctlChDigitalNone(info));
                                }
                            }
                            break;
                        }
                }
            }
        }
  
        /// <summary>
        /// Disposes the five control kinds that are built with the timer and the main view model,
        /// then clears the list; UctlChDigitalNone placeholders are removed without disposal.
        /// </summary>
        private void ClearSideMenu()
        {
            for (int i = 0; i < DigitalItems.Count; i++)
            {
                if (DigitalItems[i] is UctlChDigitalAnalog2ch)
                {
                    (DigitalItems[i] as UctlChDigitalAnalog2ch).Dispose();
                }
                else if (DigitalItems[i] is UctlChDigitalAnalog4ch)
                {
                    (DigitalItems[i] as UctlChDigitalAnalog4ch).Dispose();
                }
                else if (DigitalItems[i] is UctlChDigitalAnalogChannel)
                {
                    (DigitalItems[i] as UctlChDigitalAnalogChannel).Dispose();
                }
                else if (DigitalItems[i] is UctlChDigitalLogic)
                {
                    (DigitalItems[i] as UctlChDigitalLogic).Dispose();
                }
                else if (DigitalItems[i] is UctlChDigitalLogicChannel)
                {
                    (DigitalItems[i] as UctlChDigitalLogicChannel).Dispose();
                }
            }
            DigitalItems.Clear();
        }
    }
}
