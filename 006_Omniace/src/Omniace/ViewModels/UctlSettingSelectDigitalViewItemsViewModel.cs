/*
 * Builds the two lists behind a digital-view item picker: a catalogue of every slot and channel in
 * the current unit structure, and a preview of the items already chosen in
 * mainVM.DigitalView.ViewItems. Each entry is a ListViewItem wrapping a Viewbox that holds one
 * display control. Catalogue entries bind their Visibility to SlotItemVisibility or
 * ChannelItemVisibility, so flipping SelectSlotMode swaps which kind is shown. The constructor
 * starts Initialize, which fills the catalogue first and then the preview, because
 * InsertItem2PreViewList looks up catalogue entries to copy live values from and disables them
 * once copied.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Omniace.Models;
using static Omniace.Models.DigitalView;
using Omniace.UserControls;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace Omniace.ViewModels
{
    /// <summary>
    /// View model for the picker. It never owns the two ItemCollections; it only adds to, inserts
    /// into and clears the collections the caller hands in, so the caller's ListViews show every
    /// change directly.
    /// </summary>
    internal class UctlSettingSelectDigitalViewItemsViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Supplies MainControl (the unit structures), DigitalView.ViewItems (the saved selection)
        /// and is passed into every display control this class creates.
        /// </summary>
        private MainPageViewModel mainVM;
        private CoreDispatcher Dispatcher;
        /// <summary>
        /// Catalogue collection filled by Initialize; InsertItem2PreViewList searches it for the
        /// entry matching a requested item.
        /// </summary>
        private ItemCollection allItems;
        /// <summary>
        /// Preview collection; cleared and rebuilt by Initialize, inserted into by
        /// InsertItem2PreViewList, and its Count drives AddButtonEnable.
        /// </summary>
        private ItemCollection previewItems;
        /// <summary>
        /// Chooses the structure: Replay reads MainControl.RA3100ForSaisei, any other state reads
        /// MainControl.RA3100.
        /// </summary>
        private MainPageViewModel.GUIDisplayStateEnum gUIDisplayState;

        /// <summary>
        /// No initializer, so it starts at default(Visibility), which is Visible; that matches
        /// SelectSlotMode starting true, so slot entries show and channel entries stay collapsed
        /// before the setter ever runs.
        /// </summary>
        private Visibility _SlotItemVisibility;
        /// <summary>
        /// Bound one-way by every slot-level catalogue entry made in Initialize.
        /// </summary>
        public Visibility SlotItemVisibility
        {
            get => _SlotItemVisibility;
            set => SetProperty(ref _SlotItemVisibility, value);
        }

        private Visibility _ChannelItemVisibility = Visibility.Collapsed;
        /// <summary>
        /// Bound one-way by every channel-level catalogue entry; always the opposite of
        /// SlotItemVisibility once SelectSlotMode has been set.
        /// </summary>
        public Visibility ChannelItemVisibility
        {
            get => _ChannelItemVisibility;
            set => SetProperty(ref _ChannelItemVisibility, value);
        }

        private bool _SelectSlotMode = true;
        /// <summary>
        /// Switches the catalogue between slot entries and channel entries. The blank entry added
        /// at the end of Initialize has no binding and stays visible in both modes.
        /// </summary>
        public bool SelectSlotMode
        {
            get => _SelectSlotMode;
            set
            {
                // Both visibilities are written before the flag itself, and on every set, even
                // when the value is unchanged; SetProperty only raises change notifications when a
                // value actually differs.
                if( value)
                {
                    SlotItemVisibility = Visibility.Visible;
                    ChannelItemVisibility = Visibility.Collapsed;
                }
                else
                {
                    SlotItemVisibility = Visibility.Collapsed;
                    ChannelItemVisibility = Visibility.Visible;
                }

                SetProperty(ref _SelectSlotMode, value);
            }
        }

        /// <summary>
        /// Starts true and changes only through UpdateAddButtonEnable; nothing here recomputes it
        /// on its own when previewItems changes.
        /// </summary>
        private bool _AddButtonEnable = true;
        public bool AddButtonEnable
        {
            get => _AddButtonEnable;
            set => SetProperty(ref _AddButtonEnable, value);
        }

        /// <summary>
        /// Initialize is async void and not awaited. Everything up to its first real await,
        /// including the whole catalogue, is built before the constructor returns, but preview
        /// entries that must wait on a catalogue value can be inserted after construction has
        /// finished.
        /// </summary>
        public UctlSettingSelectDigitalViewItemsViewModel( MainPageViewModel mainVM, CoreDispatcher dispatcher, MainPageViewModel.GUIDisplayStateEnum guiDisplayState, ItemCollection allItemView, ItemCollection preView )
        {
            this.mainVM = mainVM;
            this.Dispatcher = dispatcher;
            this.gUIDisplayState = guiDisplayState;
            allItems = allItemView;
            previewItems = preView;

            Initialize();
        }

        /// <summary>
        /// Creates a new display control for itemInfo and inserts it into previewItems at index.
        /// Which control is made depends on itemInfo.Type, then on the module Type in the addressed
        /// slot, then on the channel count. For slot and channel items it copies the current
        /// reading from the matching catalogue entry and disables that entry. Invalid slots, empty
        /// slots or out-of-range channels return without inserting anything.
        /// </summary>
        public async Task InsertItem2PreViewList( ViewItemInfo itemInfo, int index )
        {
            // A negative index inserts nothing and completes without error.
            if(index<0)
            {
                return;
            }

            // Uses the same structure selection as Initialize, so the module looked up here
            // matches the one the catalogue was built from.
            Models.RA3100Structure RA3100;
            if ( gUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay )
            {
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
            }

            switch( itemInfo.Type)
            {
                // Blank items need no module and do no catalogue search, so the same blank can be
                // added any number of times; the source entry is never disabled.
                case ItemType.Blank:
                    {
                        ListViewItem listViewItem = new ListViewItem();
                        Viewbox viewBox = new Viewbox();
                        UctlChDigitalNone uctlNone = new UctlChDigitalNone( itemInfo );
                        viewBox.Child = uctlNone;
                        listViewItem.Content = viewBox;
                        previewItems.Insert(index, listViewItem);
                    }
                    break;
                case ItemType.Slot:
                    // Guards the RA3100.Slot index; a SlotNo of -1 or Constant.SlotNum breaks out
                    // and nothing is inserted.
                    if(itemInfo.SlotNo<0 || itemInfo.SlotNo>=Constant.SlotNum)
                    {
                        break;
                    }
                    // Declared here in the Slot case but, by switch-section scoping, it is also
                    // the variable reused in the Channel case below.
                    Modules.Module module =  RA3100.Slot[itemInfo.SlotNo].Module;
                    if(module==null)
                    {
                        break;
                    }

                    switch( module.Type )
                    {
                        // Types 0 and 12 get a placeholder control in the preview, although
                        // Initialize creates no catalogue entry for them, so there is nothing to
                        // copy from or disable.
                        case 0:
                        case 12:
                            {
                                ListViewItem listViewItem = new ListViewItem();
                                Viewbox viewBox = new Viewbox();
                                UctlChDigitalNone uctlNone = new UctlChDigitalNone( itemInfo );
                                viewBox.Child = uctlNone;
                                listViewItem.Content = viewBox;
                                previewItems.Insert(index, listViewItem);
                            }
                            break;
                        case 5:
                            {
                                ListViewItem listViewItem = new ListViewItem();
                                Viewbox viewBox = new Viewbox();
                                // The new control gets its preview position (index), whereas
                                // catalogue controls get their position in allItems.
                                UctlChDigitalLogic uctlLogic = new UctlChDigitalLogic(mainVM,
                                    itemInfo, null, index, null);

                                // Linear scan of the catalogue for an entry of the same control
                                // class with the same Type and SlotNo; only the first match is
                                // used.
                                foreach (object targetItem in allItems)
                                {
                                    if (targetItem is ListViewItem targetListViewItem && targetListViewItem.Content is Viewbox targetVB)
                                    {
                                        if (targetVB.Child is UctlChDigitalLogic)
                                        {
                                            UctlChDigitalLogic targetUctl = targetVB.Child as UctlChDigitalLogic;
                                            ViewItemInfo targetItemInfo = targetUctl.ViewModel.ItemInfo;
                                            if (itemInfo.Type == targetItemInfo.Type &&
                                                itemInfo.SlotNo == targetItemInfo.SlotNo)
                                            {
                                                // Waits up to about 10 seconds for the catalogue
                                                // control to report its first value: limitCount runs
                                                // 0..101, the check happens after each 100 ms delay,
                                                // and the loop leaves at limitCount 101, giving 102
                                                // delays. If UpdatedValue is already true it does
                                                // not wait at all; on timeout it copies whatever
                                                // values are present.
                                                for( int limitCount = 0; targetUctl.ViewModel.UpdatedValue == false; limitCount++)
                                                {
                                                    // 更新待ち
                                                    await Task.Delay(100);

                                                    if( limitCount > 100)
                                                    {
                                                        break;
                                                    }
                                                }

                                                // 値の反映を待つ
                                                {
                                                    // Copies the displayed text and colour rather than
                                                    // reading the module again, so the preview entry
                                                    // shows the same reading as the catalogue entry it
                                                    // came from.
                                                    await uctlLogic.ViewModel.UpdateValue(
                                                    targetUctl.ViewModel.ValueText, targetUctl.ViewModel.ValueColor);
                                                }
                                                {
                                                    // A disabled ListViewItem cannot be selected, so a
                                                    // slot already in the preview cannot be picked again
                                                    // from the catalogue.
                                                    targetListViewItem.IsEnabled = false;   // 既存側のUIは無効にする
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }

                                // The new control is inserted whether or not a catalogue match was
                                // found; with no match it keeps whatever value it was constructed
                                // with.
                                viewBox.Child = uctlLogic;
                                listViewItem.Content = viewBox;
                                previewItems.Insert(index, listViewItem);
                            }
                            break;
                        default:
                            {
                                // A module with exactly 2 channels gets the 2-channel control; any
                                // other count, including 1 or more than 4, falls to the 4-channel
                                // control. Initialize makes the same split, so the catalogue
                                // search below finds the same class.
                                if( module.ChannelNum==2)
                                {
                                    ListViewItem listViewItem = new ListViewItem();
                                    Viewbox viewBox = new Viewbox();
                                    UctlChDigitalAnalog2ch uctlAna = new UctlChDigitalAnalog2ch(mainVM,
                                    itemInfo, null, index, null);

                                    foreach (object targetItem in allItems)
                                    {
                                        if (targetItem is ListViewItem targetListViewItem && targetListViewItem.Content is Viewbox targetVB)
                                        {
                                            if (targetVB.Child is UctlChDigitalAnalog2ch)
                                            {
                                                UctlChDigitalAnalog2ch targetUctl = targetVB.Child as UctlChDigitalAnalog2ch;
                                                ViewItemInfo targetItemInfo = targetUctl.ViewModel.ItemInfo;
                                                if (itemInfo.Type == targetItemInfo.Type &&
                                                    itemInfo.SlotNo == targetItemInfo.SlotNo)
                                                {
                                                    for( int limitCount = 0; targetUctl.ViewModel.UpdatedValue == false; limitCount++)
                                                    {
                                                        // 更新待ち
                                                        await Task.Delay(100);

                                                        if( limitCount > 100)
                                                        {
                                                            break;
                                                        }
                                                    }

                                                    // 値の反映を待つ
                                                    {
                                                        // Analog controls carry value text, unit text and
                                                        // over-range visibility instead of a colour.
                                                        await uctlAna.ViewModel.UpdateValue(targetUctl.ViewModel.ValueText,
                                                            targetUctl.ViewModel.UnitText,
                                                            targetUctl.ViewModel.OverRangeVisibility);
                                                    }
                                                    {
                                                        targetListViewItem.IsEnabled = false;   // 既存側のUIは無効にする
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    viewBox.Child = uctlAna;
                                    listViewItem.Content = viewBox;
                                    previewItems.Insert(index, listViewItem);
                                    // Clearing the local does not remove the control; it stays
                                    // alive as the Viewbox child inside previewItems.
                                    uctlAna = null;
                                }
                                else
                                {
                                    ListViewItem listViewItem = new ListViewItem();
                                    Viewbox viewBox = new Viewbox();
                                    UctlChDigitalAnalog4ch uctlAna = new UctlChDigitalAnalog4ch(mainVM,
                                    itemInfo, null, index, null);

                                    foreach (object targetItem in allItems)
                                    {
                                        if (targetItem is ListViewItem targetListViewItem && targetListViewItem.Content is Viewbox targetVB)
                                        {
                                            if (targetVB.Child is UctlChDigitalAnalog4ch)
                                            {
                                                UctlChDigitalAnalog4ch targetUctl = targetVB.Child as UctlChDigitalAnalog4ch;
                                                ViewItemInfo targetItemInfo = targetUctl.ViewModel.ItemInfo;
                                                if (itemInfo.Type == targetItemInfo.Type &&
                                                    itemInfo.SlotNo == targetItemInfo.SlotNo)
                                                {
                                                    for( int limitCount = 0; targetUctl.ViewModel.UpdatedValue == false; limitCount++)
                                                    {
                                                        // 更新待ち
                                                        await Task.Delay(100);

                                                        if( limitCount > 100)
                                                        {
                                                            break;
                                                        }
                                                    }

                                                    // 値の反映を待つ
                                                    {
                                                        await uctlAna.ViewModel.UpdateValue(targetUctl.ViewModel.ValueText,
                                                            targetUctl.ViewModel.UnitText,
                                                            targetUctl.ViewModel.OverRangeVisibility);
                                                    }
                                                    {
                                                        targetListViewItem.IsEnabled = false;   // 既存側のUIは無効にする
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    viewBox.Child = uctlAna;
                                    listViewItem.Content = viewBox;
                                    previewItems.Insert(index, listViewItem);
                                    uctlAna = null;
                                }
                            }
                            break;
                    }
                    break;

                // Channel items repeat the slot checks and additionally validate ChNo against the
                // module's ChannelNum.
                case ItemType.Channel:
                    if (itemInfo.SlotNo < 0 || itemInfo.SlotNo >= Constant.SlotNum)
                    {
                        break;
                    }
                    module = RA3100.Slot[itemInfo.SlotNo].Module;
                    if (module == null)
                    {
                        break;
                    }
                    // Unlike the Slot case, types 0 and 12 are checked before ChNo, so their
                    // placeholder is inserted even for a channel number the module does not have.
                    switch (module.Type)
                    {
                        case 0:
                        case 12:
                            {
                                ListViewItem listViewItem = new ListViewItem();
                                Viewbox viewBox = new Viewbox();
                                UctlChDigitalNone uctlNone = new UctlChDigitalNone( itemInfo );
                                viewBox.Child = uctlNone;
                                listViewItem.Content = viewBox;
                                previewItems.Insert(index, listViewItem);
                            }
                            break;
                        case 5:
                            {
                                // With ChannelNum 4, ChNo 0..3 passes and ChNo 4 breaks out with
                                // nothing inserted.
                                if( itemInfo.ChNo < 0 || itemInfo.ChNo >= module.ChannelNum )
                                {
                                    break;
                                }
                                ListViewItem listViewItem = new ListViewItem();
                                Viewbox viewBox = new Viewbox();
                                UctlChDigitalLogicChannel uctlLogic = new UctlChDigitalLogicChannel(mainVM,
                                    itemInfo, null, index, null);

                                foreach (object targetItem in allItems)
                                {
                                    if (targetItem is ListViewItem targetListViewItem && targetListViewItem.Content is Viewbox targetVB)
                                    {
                                        if (targetVB.Child is UctlChDigitalLogicChannel)
                                        {
                                            UctlChDigitalLogicChannel targetUctl = targetVB.Child as UctlChDigitalLogicChannel;
                                            ViewItemInfo targetItemInfo = targetUctl.ViewModel.ItemInfo;
                                            // Channel matching also compares ChNo, so two channels
                                            // of one slot map to two separate catalogue entries
                                            // and can be disabled independently.
                                            if (itemInfo.Type == targetItemInfo.Type &&
                                                itemInfo.SlotNo == targetItemInfo.SlotNo &&
                                                itemInfo.ChNo == targetItemInfo.ChNo)
                                            {
                                                for( int limitCount = 0; targetUctl.ViewModel.UpdatedValue == false; limitCount++)
                                                {
                                                    // 更新待ち
                                                    await Task.Delay(100);

                                                    if( limitCount > 100)
                                                    {
                                                        break;
                                                    }
                                                }

                                                // 値の反映を待つ
                                                {
                                                    await uctlLogic.ViewModel.UpdateValue(
                                                    targetUctl.ViewModel.ValueText, targetUctl.ViewModel.ValueColor);
                                                }
                                                {
                                                    targetListViewItem.IsEnabled = false;   // 既存側のUIは無効にする
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }

                                viewBox.Child = uctlLogic;
                                listViewItem.Content = viewBox;
                                previewItems.Insert(index, listViewItem);
                            }
                            break;
                        // Every module type other than 0, 12 and 5 uses the single analog-channel
                        // control regardless of channel count, unlike the slot-level 2ch/4ch
                        // split.
                        default:
                            {
                                if( itemInfo.ChNo < 0 || itemInfo.ChNo >= module.ChannelNum )
                                {
                                    break;
                                }
                                ListViewItem listViewItem = new ListViewItem();
                                Viewbox viewBox = new Viewbox();
                                UctlChDigitalAnalogChannel uctlAna= new UctlChDigitalAnalogChannel(mainVM,
                                    itemInfo, null, index, null);

                                foreach (object targetItem in allItems)
                                {
                                    if (targetItem is ListViewItem targetListViewItem && targetListViewItem.Content is Viewbox targetVB)
                                    {
                                        if (targetVB.Child is UctlChDigitalAnalogChannel)
                                        {
                                            UctlChDigitalAnalogChannel targetUctl = targetVB.Child as UctlChDigitalAnalogChannel;
                                            ViewItemInfo targetItemInfo = targetUctl.ViewModel.ItemInfo;
                                            if (itemInfo.Type == targetItemInfo.Type &&
                                                itemInfo.SlotNo == targetItemInfo.SlotNo &&
                                                itemInfo.ChNo == targetItemInfo.ChNo)
                                            {
                                                for( int limitCount = 0; targetUctl.ViewModel.UpdatedValue == false; limitCount++)
                                                {
                                                    // 更新待ち
                                                    await Task.Delay(100);

                                                    if( limitCount > 100)
                                                    {
                                                        break;
                                                    }
                                                }

                                                // 値の反映を待つ
                                                {
                                                    // Copies the same three values as the slot-level
                                                    // analog case, taken from the channel-level
                                                    // catalogue control.
                                                    await uctlAna.ViewModel.UpdateValue(targetUctl.ViewModel.ValueText, targetUctl.ViewModel.UnitText,
                                                        targetUctl.ViewModel.OverRangeVisibility);
                                                }

                                                {
                                                    targetListViewItem.IsEnabled = false;   // 既存側のUIは無効にする
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }

                                viewBox.Child = uctlAna;
                                listViewItem.Content = viewBox;
                                previewItems.Insert(index, listViewItem);
                                uctlAna = null;
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Callers must invoke this after changing previewItems. When Count equals
        /// Constant.DigitalViewMaxItems the button turns off; removing one item and calling again
        /// turns it back on.
        /// </summary>
        public void UpdateAddButtonEnable()
        {
            AddButtonEnable = previewItems.Count < Constant.DigitalViewMaxItems;
        }

        /// <summary>
        /// Fills allItems from the selected structure, then rebuilds previewItems from the saved
        /// selection, then appends a blank entry to allItems. The catalogue must be complete first
        /// because each preview insert searches it.
        /// </summary>
        private async void Initialize()
        {
            // データビューアイテムを会しくアイテムに展開
            {
                Models.RA3100Structure RA3100;
                if ( gUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay )
                {
                    RA3100 = mainVM.MainControl.RA3100ForSaisei;
                }
                else
                {
                    RA3100 = mainVM.MainControl.RA3100;
                }

                // Catalogue order is slot-major: each occupied slot adds its slot entry followed
                // by its channel entries, giving slot 0, its channels, slot 1, its channels, and
                // so on. Visibility bindings hide one of the two kinds.
                for( int slotIndex = 0; slotIndex < Constant.SlotNum; slotIndex++)
                {
                    Modules.Module module = RA3100.Slot[slotIndex].Module;

                    // Slot-level entries always use ChNo 0; InsertItem2PreViewList ignores ChNo
                    // when matching Slot items.
                    ViewItemInfo itemInfo = new ViewItemInfo();
                    itemInfo.Type = ItemType.Slot;
                    itemInfo.SlotNo = slotIndex;
                    itemInfo.ChNo = 0;

                    // Empty slots add nothing at either level.
                    if( module!=null)
                    {

                        switch( module.Type)
                        {
                            case 5:
                                {
                                    ListViewItem listViewItem = new ListViewItem();
                                    Viewbox viewBox = new Viewbox();
                                    // allItems.Count read before the Add is the index this entry
                                    // will occupy, e.g. 0 for the first entry and 5 after five
                                    // entries.
                                    viewBox.Child = new UctlChDigitalLogic(mainVM, itemInfo, null, allItems.Count , null);
                                    listViewItem.Content = viewBox;

                                    // One-way binding to this view model, so each SetProperty on
                                    // SlotItemVisibility updates every slot entry without touching
                                    // the items directly.
                                    Binding visibilityBinding = new Binding();
                                    visibilityBinding.Path = new PropertyPath("SlotItemVisibility");
                                    visibilityBinding.Source = this;
                                    visibilityBinding.Mode = BindingMode.OneWay;
                                    listViewItem.SetBinding(ListViewItem.VisibilityProperty, visibilityBinding);

                                    allItems.Add( listViewItem );
                                }
                                break;

                            // Types 0 and 12 add no slot entry; their channel loop below also adds
                            // nothing.
                            case 0:
                            case 12:
                                break;  // 描画なし

                            default:
                                // Same 2-channel vs other split as the Slot case in
                                // InsertItem2PreViewList, so both sides create the same control
                                // class for a given module.
                                if( module.ChannelNum == 2)
                                {
                                    ListViewItem listViewItem = new ListViewItem();
                                    Viewbox viewBox = new Viewbox();
                                    viewBox.Child = new UctlChDigitalAnalog2ch(mainVM, itemInfo, null, allItems.Count, null);
                                    listViewItem.Content = viewBox;
                                    Binding visibilityBinding = new Binding();
                                    visibilityBinding.Path = new PropertyPath("SlotItemVisibility");
                                    visibilityBinding.Source = this;
                                    visibilityBinding.Mode = BindingMode.OneWay;
                                    listViewItem.SetBinding(ListViewItem.VisibilityProperty, visibilityBinding);
                                    allItems.Add( listViewItem );
                                }
                                else
                                {
                                    ListViewItem listViewItem = new ListViewItem();
                                    Viewbox viewBox = new Viewbox();
                                    viewBox.Child = new UctlChDigitalAnalog4ch(mainVM, itemInfo, null, allItems.Count, null);
                                    listViewItem.Content = viewBox;
                                    Binding visibilityBinding = new Binding();
                                    visibilityBinding.Path = new PropertyPath("SlotItemVisibility");
                                    visibilityBinding.Source = this;
                                    visibilityBinding.Mode = BindingMode.OneWay;
                                    listViewItem.SetBinding(ListViewItem.VisibilityProperty, visibilityBinding);
                                    allItems.Add( listViewItem );
                                }
                                break;
                        }
                        // Runs ChannelNum times per occupied slot; a module with 4 channels adds 4
                        // channel entries after its slot entry.
                        for( int chNo = 0; chNo < module.ChannelNum; chNo++)
                        {
                            itemInfo = new ViewItemInfo();
                            itemInfo.Type = ItemType.Channel;
                            itemInfo.SlotNo = slotIndex;
                            itemInfo.ChNo = chNo;

                            _ = module.Channels[ chNo ];

                            switch( module.Type )
                            {
                                case 0:
                                case 12:
                                    break;  // 描画なし
                                case 5:
                                    {
                                        ListViewItem listViewItem = new ListViewItem();
                                        Viewbox viewBox = new Viewbox();
                                        // Channel-level entries bind to ChannelItemVisibility, so
                                        // they start collapsed while SelectSlotMode is true.
                                        viewBox.Child = new UctlChDigitalLogicChannel(mainVM, itemInfo, null, allItems.Count, null);
                                        listViewItem.Content = viewBox;
                                        Binding visibilityBinding = new Binding();
                                        visibilityBinding.Path = new PropertyPath("ChannelItemVisibility");
                                        visibilityBinding.Source = this;
                                        visibilityBinding.Mode = BindingMode.OneWay;
                                        listViewItem.SetBinding(ListViewItem.VisibilityProperty, visibilityBinding);
                                        allItems.Add( listViewItem );
                                    }
                                    break;
                                default:
                                    {
                                        ListViewItem listViewItem = new ListViewItem();
                                        Viewbox viewBox = new Viewbox();
                                        viewBox.Child = new UctlChDigitalAnalogChannel(mainVM, itemInfo, null, allItems.Count, null);
                                        listViewItem.Content = viewBox;
                                        Binding visibilityBinding = new Binding();
                                        visibilityBinding.Path = new PropertyPath("ChannelItemVisibility");
                                        visibilityBinding.Source = this;
                                        visibilityBinding.Mode = BindingMode.OneWay;
                                        listViewItem.SetBinding(ListViewItem.VisibilityProperty, visibilityBinding);
                                        allItems.Add( listViewItem );
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Only the preview is cleared; allItems is appended to without being cleared
                // first.
                previewItems.Clear();

                // Items are awaited one at a time and appended at the current Count, so the
                // preview keeps the saved order; null entries are skipped, and entries rejected by
                // InsertItem2PreViewList simply leave gaps out of the result.
                foreach( ViewItemInfo info in mainVM.DigitalView.ViewItems)
                {
                    if( info==null)
                    {
                        continue;
                    }

                    // Because each insert may wait up to about 10 seconds on a catalogue value,
                    // filling the preview can take a while and continues after the constructor has
                    // returned.
                    await InsertItem2PreViewList(info,previewItems.Count);
                }

                // 空白
                {
                    // Blank entry used to add empty spaces to the preview; SlotNo and ChNo are set
                    // to 0 but are not checked for Blank items.
                    ViewItemInfo itemInfo = new ViewItemInfo();
                    itemInfo.Type = ItemType.Blank;
                    itemInfo.SlotNo = 0;
                    itemInfo.ChNo = 0;

                    // Added after the preview loop, so it is always the last catalogue entry. It
                    // has no visibility binding, so it shows in both slot and channel mode.
                    ListViewItem listViewItem = new ListViewItem();
                    Viewbox viewBox = new Viewbox();
                    viewBox.Child = new UctlChDigitalNone(itemInfo);
                    listViewItem.Content = viewBox;
                    allItems.Add(listViewItem);
                }
            }
        }
    }
}
