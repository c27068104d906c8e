/*
 * Lets the user build an ordered preview list of digital-view items (whole slots, single channels
 * or blanks) from a catalogue list, then saves that order into the main view model's DigitalView.
 * The AllItems list is the catalogue and the PreView list is the result. Entries reach PreView by
 * dragging, by the Add button, or by bulk actions that append all slots or rebuild the list. Each
 * of these paths identifies an entry by the ViewItemInfo held by the child control inside a
 * Viewbox, or for drags by its slot title text parsed in CheckSlotTitle, and hands insertion to
 * the view model. OK copies the PreView order into MainVM.DigitalView.ViewItems. A control-mode
 * change, or the GUI switching to Record, closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Omniace.Models;
using static Omniace.Models.DigitalView;
using Omniace.ViewModels;

#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSelectDigitalViewItems : UserControl
    {
        #region --- Member ---

        /// <remarks>MainPageViewModel</remarks>
        private MainPageViewModel? MainVM;

        /// <remarks>UctlSettingSelectDigitalViewItemsViewModel</remarks>
        private UctlSettingSelectDigitalViewItemsViewModel? ViewModel;

        /// <remarks>ドラッグされたアイテムのインデックス</remarks>
        private int draggedPrevieItemIndex;
        #endregion



        #region --- Initialize ---

        public UctlSettingSelectDigitalViewItems(MainPageViewModel mainPageViewModel)
        {
            // -1 means no preview drag is in progress; PreView_DragItemsCompleted passes this
            // index to RemovePreviewItem, which ignores negative values.
            draggedPrevieItemIndex = -1;
            // Must run before the view model is built, because AllItems and PreView are the XAML
            // elements created here and their Items collections are passed in below.
            this.InitializeComponent ();

            // Stored before the view model and handlers are set up, since both read MainVM
            // straight away.
            MainVM = mainPageViewModel;

            // Initialize DataContext
            ViewModel = new UctlSettingSelectDigitalViewItemsViewModel(
                MainVM,
                Dispatcher,
                MainVM.GUIDisplayState,
                AllItems.Items,
                PreView.Items);

            // Initialize Event handler
            MainVM.PropertyChanged += MainViewModel_PropertyChanged;
            // The recorder's control-mode change closes the dialog; see ControlModeChange.
            MainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            // Any add, remove, move or clear in PreView fires this, so the Add button state stays
            // in step with the preview content.
            PreView.Items.VectorChanged += PreViewItems_VectorChanged;
        }

        /// <summary>
        /// Delegate of ControlModeChangeEvent.
        /// </summary>
        /// <param name="controlMode"></param>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // CloseDialog changes Visibility and the main view model's control list, so it is
            // queued on this control's UI dispatcher rather than run on whatever thread raised the
            // event.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CloseDialog();
            });
        }

        /// <summary>
        /// プレビューアイテム変化ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="event"></param>
        private void PreViewItems_VectorChanged(Windows.Foundation.Collections.IObservableVector<object> sender, Windows.Foundation.Collections.IVectorChangedEventArgs @event)
        {
            // The view model recomputes whether Add is enabled from the current preview items;
            // nothing else in this handler depends on which change happened.
            ViewModel.UpdateAddButtonEnable();
        }

        #endregion



        #region --- Events & Methods ---

        /// <summary>
        /// Opens the dialog.
        /// </summary>
        public void OpenDialog()
        {
            // Registers the control with the main view model before showing it; CloseDialog
            // reverses both steps.
            MainVM.AddControl(this);
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// CloseDialog the dialog.
        /// </summary>
        public void CloseDialog()
        {
            MainVM.RemoveControl(this);
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Draging中や、
        /// Dropやドロップされたあと等に使用される機能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreView_DragOver(
            object sender,
            DragEventArgs e)
        {
            // Once the preview holds Constant.DigitalViewMaxItems entries, drops are refused;
            // PreView_DragEnter and PreView_Drop apply the same limit.
            if(PreView.Items.Count >= Constant.DigitalViewMaxItems)
            {
                e.AcceptedOperation = DataPackageOperation.None;
                return;
            }

            // Only text payloads are accepted, because AllItems_DragItemsStarting sends an entry
            // as its slot title text.
            if(e.DataView.Contains(StandardDataFormats.Text))
            {
                e.AcceptedOperation = DataPackageOperation.Move;
            }
            else
            {
                e.AcceptedOperation = DataPackageOperation.None;
            }
        }

        /// <summary>
        /// ドラッグ開始時に動作するイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllItems_DragItemsStarting(
            object sender,
            DragItemsStartingEventArgs e)
        {
            // e.Items holds the dragged catalogue entries; anything that is not a Viewbox is
            // skipped.
            foreach(var itemObj in e.Items)
            {
                var content = itemObj as Viewbox;
                if(content == null)
                {
                    continue;
                }

                var ctrlObj = content.Child;
                var s = string.Empty;

                // それぞれの表示アイテムから文字列を取得
                if(ctrlObj is UctlChDigitalAnalog2ch UctlChDigitalAnalog2ch)
                {
                    s = UctlChDigitalAnalog2ch.ViewModel.SlotTitle;
                }
                else if(ctrlObj is UctlChDigitalAnalog4ch UctlChDigitalAnalog4ch)
                {
                    s = UctlChDigitalAnalog4ch.ViewModel.SlotTitle;
                }
                else if(ctrlObj is UctlChDigitalLogic UctlChDigitalLogic)
                {
                    s = UctlChDigitalLogic.ViewModel.SlotTitle;
                }
                else if(ctrlObj is UctlChDigitalAnalogChannel UctlChDigitalAnalogChannel)
                {
                    s = UctlChDigitalAnalogChannel.ViewModel.SlotTitle;
                }
                else if(ctrlObj is UctlChDigitalLogicChannel UctlChDigitalLogicChannel)
                {
                    s = UctlChDigitalLogicChannel.ViewModel.SlotTitle;
                }
                else if(ctrlObj is UctlChDigitalNone)
                {
                    // The blank entry has no slot title, so the fixed word that CheckSlotTitle
                    // recognises as a blank is sent instead.
                    s = "Blank";
                }

                // SetText replaces any earlier text, so when several entries are dragged the data
                // carries the title of the last one.
                e.Data.SetText(s);
            }

            // Asks for a move so the preview drop targets, which accept only Move, take the drag.
            e.Data.RequestedOperation = DataPackageOperation.Move;
        }

        /// <summary>
        /// スロット位置情報の取得
        /// </summary>
        /// <param name="s"></param>
        /// <returns>Success or not</returns>
        private bool CheckSlotTitle(string s, out ViewItemInfo itemInfo)
        {
            // reg1 matches a whole-slot title such as "S3"; reg2 matches a channel title such as
            // "S3-CH2" or "S3-CHA". Both are anchored, so one title cannot match both.
            var reg1 = @"^S(\d+)$";
            var reg2 = @"^S(\d+)-CH(.*)$";

            itemInfo = new ViewItemInfo();

            // Example: "Blank" gives Type Blank with SlotNo 0 and ChNo 0 and is accepted.
            if(s == "Blank")
            {
                itemInfo.SlotNo = 0;
                itemInfo.ChNo = 0;
                itemInfo.Type = ItemType.Blank;
                return true;
            }

            var m = Regex.Match(s, reg2);
            if(m.Success)
            {
                int n = -1;
                int ch = -1;
                bool success_n = false;
                bool success_ch = false;
                string nstr = m.Groups[1].Value;
                string chstr = m.Groups[2].Value;

                // Titles count from 1 and the result counts from 0. Example: "S3-CH2" gives n = 2;
                // the slot is kept only if 2 < Constant.SlotNum.
                success_n = int.TryParse (nstr, out n);
                if (success_n)
                {
                    n--;
                    success_n = n >= 0 && n < Constant.SlotNum;
                }

                // Letter channels map straight to indices: "S1-CHA" gives SlotNo 0, ChNo 0, and
                // "S1-CHB" gives SlotNo 0, ChNo 1.
                if (chstr == "A")
                {
                    success_ch = true;
                    ch = 0;
                }
                else if (chstr == "B")
                {
                    success_ch = true;
                    ch = 1;
                }
                else
                {
                    // A numeric channel is shifted to 0-based and must fall below
                    // Constant.MaxChNum. Example: "S2-CH4" gives ChNo 3, and "S2-CH0" is rejected
                    // because ch becomes -1.
                    success_ch = int.TryParse (chstr, out ch);
                    if (success_ch)
                    {
                        ch--;
                        success_ch = ch >= 0 && ch < Constant.MaxChNum;
                    }
                }

                // Both parts must be valid. A well-formed but out-of-range channel title returns
                // false here, without trying reg1.
                if(success_n&success_ch)
                {
                    itemInfo.SlotNo = n;
                    itemInfo.ChNo = ch;
                    itemInfo.Type = ItemType.Channel;
                    return true;
                }
                return false;
            }

            // Slot-only titles set SlotNo and Type; ChNo keeps whatever the new ViewItemInfo was
            // created with. Example: "S5" gives SlotNo 4 if 4 < Constant.SlotNum.
            m = Regex.Match(s, reg1);
            if(m.Success)
            {
                int n = -1;
                if(int.TryParse(m.Groups[1].Value, out n))
                {
                    n--;
                    if(n >= 0 && n < Constant.SlotNum)
                    {
                        itemInfo.SlotNo = n;
                        itemInfo.Type = ItemType.Slot;
                        return true;
                    }
                }
                return false;
            }
            // Any title matching neither pattern and not "Blank" is rejected, and callers then
            // insert nothing.
            return false;
        }

        /// <summary>
        /// ドロップされたとき動作するイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PreView_Drop(
            object sender,
            DragEventArgs e)
        {
            // Same capacity limit as PreView_DragOver; the drop is ignored when the preview is
            // full.
            if(PreView.Items.Count >= Constant.DigitalViewMaxItems)
            {
                return;
            }

            if(e.DataView.Contains(StandardDataFormats.Text))
            {
                // The deferral keeps the drop operation open across the await that reads the text;
                // it is completed at the end of this branch.
                var d = e.GetDeferral();
                var txt = await e.DataView.GetTextAsync();
                var itemInfo = new ViewItemInfo();

                // A title that fails parsing leaves the preview unchanged, but the deferral is
                // still completed below.
                if(CheckSlotTitle(txt, out itemInfo))
                {
                    var lv = sender as ListView;
                    // The drop point is taken relative to the list, so it can be compared with
                    // each row's bounds in that same space.
                    var p = e.GetPosition(lv);
                    int newpos = -1;
                    // Finds the row under the pointer. Rows with no realized container
                    // (ContainerFromIndex returns null) are skipped.
                    for(int i = 0; i < lv.Items.Count; i++)
                    {
                        var itm = lv.ContainerFromIndex(i) as ListViewItem;
                        if(itm != null)
                        {
                            // Maps the row's own rectangle into list coordinates. Example: a row
                            // 40 high whose top sits 80 below the list's top covers y 80 to 120,
                            // so a drop at y 100 gives newpos for that row.
                            var rect = itm.TransformToVisual(lv).TransformBounds(new Rect(0, 0, itm.ActualWidth, itm.ActualHeight));
                            if(rect.Contains(p))
                            {
                                newpos = i;
                                break;
                            }
                        }
                    }

                    // A drop below the last row, or on no row, appends at the end.
                    if(newpos < 0)
                    {
                        newpos = lv.Items.Count;
                    }

                    // The new entry goes in at the row under the pointer, so that row and those
                    // after it shift down by one.
                    await ViewModel.InsertItem2PreViewList (itemInfo, newpos);
                }

                d.Complete();
            }
        }

        /// <summary>
        /// Addボタンクリック時のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Add_Click(
            object sender,
            RoutedEventArgs e)
        {
            var itemInfo = new ViewItemInfo();
            // The selected catalogue entry's info is copied in; with no selection it carries
            // SlotNo -1, which the test below rejects.
            itemInfo.Copy(GetSelectedViewItemInfoFromAllItems());

            // Blank entries report SlotNo 0, so they pass as well as real slots and channels.
            if(itemInfo.SlotNo >= 0)
            {
                // プレビューのアイテム数を取得し、insertするインデックスを算出
                var pos = PreView.SelectedIndex;
                // Inserts just after the selected preview row, or appends when no row is selected.
                // Example: 5 preview rows with row 1 selected gives pos 2; no selection gives pos
                // 5.
                if(pos < 0)
                {
                    pos = PreView.Items.Count;
                }
                else
                {
                    pos++;
                }

                if(itemInfo.SlotNo >= 0)
                {
                    await ViewModel.InsertItem2PreViewList(itemInfo, pos);
                    // Clears the catalogue selection once the entry has been added.
                    AllItems.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// アイテムのスロット番号を取得
        /// </summary>
        /// <returns></returns>
        ViewItemInfo GetSelectedViewItemInfoFromAllItems()
        {
            // Returns SlotNo and ChNo of -1 when nothing is selected; callers use SlotNo >= 0 to
            // tell a real selection.
            var viewItemInfo = new ViewItemInfo();

            if(AllItems.SelectedItems.Count > 0)
            {
                // Expects the selected item to be a ListViewItem whose content is a Viewbox
                // wrapping one of the channel controls.
                var ucct = (AllItems.SelectedItem as ListViewItem).Content as Viewbox;
                var ctrl = ucct.Child;

                if(ctrl is UctlChDigitalAnalog2ch UctlChDigitalAnalog2ch)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalog2ch.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalAnalog4ch UctlChDigitalAnalog4ch)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalog4ch.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalLogic UctlChDigitalLogic)
                {
                    viewItemInfo.Copy(UctlChDigitalLogic.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalAnalogChannel UctlChDigitalAnalogChannel)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalogChannel.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalLogicChannel UctlChDigitalLogicChannel)
                {
                    viewItemInfo.Copy(UctlChDigitalLogicChannel.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalNone)
                {
                    // A blank has no view-model info to copy, so it is given Type Blank with slot
                    // and channel 0, matching CheckSlotTitle's blank result.
                    viewItemInfo.Type = ItemType.Blank;
                    viewItemInfo.SlotNo = 0;
                    viewItemInfo.ChNo = 0;
                }
            }
            else
            {
                viewItemInfo.SlotNo = -1;
                viewItemInfo.ChNo = -1;
            }

            return viewItemInfo;
        }

        /// <summary>
        /// プレビュー内で選択されているアイテムを取得
        /// </summary>
        /// <returns></returns>
        ViewItemInfo GetSelectedViewItemInfoFromPreviewItems()
        {
            // Works like GetSelectedViewItemInfoFromAllItems but reads the PreView selection;
            // RemovePreviewItem depends on it to know what is being removed.
            var viewItemInfo = new ViewItemInfo();

            // With no preview selection, SlotNo -1 tells RemovePreviewItem to remove nothing.
            if(PreView.SelectedItems.Count > 0)
            {
                var ucct = (PreView.SelectedItem as ListViewItem).Content as Viewbox;
                var ctrl = ucct.Child;

                if(ctrl is UctlChDigitalAnalog2ch UctlChDigitalAnalog2ch)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalog2ch.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalAnalog4ch UctlChDigitalAnalog4ch)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalog4ch.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalLogic UctlChDigitalLogic)
                {
                    viewItemInfo.Copy(UctlChDigitalLogic.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalAnalogChannel UctlChDigitalAnalogChannel)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalogChannel.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalLogicChannel UctlChDigitalLogicChannel)
                {
                    viewItemInfo.Copy(UctlChDigitalLogicChannel.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalNone)
                {
                    viewItemInfo.Type = ItemType.Blank;
                    viewItemInfo.SlotNo = 0;
                    viewItemInfo.ChNo = 0;
                }
            }
            else
            {
                viewItemInfo.SlotNo = -1;
                viewItemInfo.ChNo = -1;
            }

            return viewItemInfo;
        }

        /// <summary>
        /// ドラッグ開始時に動作するイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreView_DragItemsStarting(
            object sender,
            DragItemsStartingEventArgs e)
        {
            var item = e.Items.FirstOrDefault();
            // The index is kept for PreView_DragItemsCompleted, which removes the row if it is
            // dropped outside the list.
            draggedPrevieItemIndex = PreView.Items.IndexOf(item);
            if(draggedPrevieItemIndex >= 0)
            {
                // Selecting the dragged row matters because RemovePreviewItem reads the item's
                // info from the current selection, not from its index argument.
                PreView.SelectedIndex = draggedPrevieItemIndex;
            }
            // Requests a move for the drag that leaves the preview list.
            e.Data.RequestedOperation = DataPackageOperation.Move;
        }

        /// <summary>
        /// ドラッグしながらリストに入ったとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PreView_DragEnter(object sender, DragEventArgs e)
        {
            // Refuses entry into a full preview, as the other drop handlers do.
            if(PreView.Items.Count >= Constant.DigitalViewMaxItems)
            {
                e.AcceptedOperation = DataPackageOperation.None;
                return;
            }

            if(e.DataView.Contains(StandardDataFormats.Text))
            {
                // Unlike PreView_DragOver, the title is read and parsed here, so text that
                // CheckSlotTitle rejects is refused as soon as the drag enters the list.
                var d = e.GetDeferral();
                var txt = await e.DataView.GetTextAsync();
                var itemInfo = new ViewItemInfo();

                if(CheckSlotTitle(txt, out itemInfo))
                {
                    e.AcceptedOperation = DataPackageOperation.Move;
                }
                else
                {
                    e.AcceptedOperation = DataPackageOperation.None;
                }

                d.Complete();
            }
            else
            {
                e.AcceptedOperation = DataPackageOperation.None;
            }
        }

        /// <summary>
        /// ドラッグしながらリストの外に出たとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Panel_DragEnter(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// プレビューアイテム削除ボタンハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Remove_Click(
            object sender,
            RoutedEventArgs e)
        {
            // With no selection SelectedIndex is -1, and RemovePreviewItem returns without change.
            RemovePreviewItem(PreView.SelectedIndex);
        }

        /// <summary>
        /// プレビューのアイテムの削除
        /// </summary>
        /// <param name="index"></param>
        private void RemovePreviewItem(int index)
        {
            // Negative index means nothing is selected or no preview drag was recorded.
            if(index < 0)
            {
                return;
            }

            var removeViewItemInfo = new ViewItemInfo();
            // The removed item's identity comes from the PreView selection. Callers keep the
            // selection on the row at index: Remove_Click passes SelectedIndex, and
            // PreView_DragItemsStarting selects the dragged row.
            removeViewItemInfo = GetSelectedViewItemInfoFromPreviewItems();

            // Only acts when a selection gave real info; a blank (SlotNo 0) is removed but matches
            // no catalogue entry below.
            if(removeViewItemInfo.SlotNo >= 0)
            {
                PreView.Items.RemoveAt(index);

                // Searches the catalogue for the entry that matches the removed item and
                // re-enables it, stopping at the first match so only one entry is re-enabled.
                foreach(var itm in AllItems.Items)
                {
                    var item = itm as ListViewItem;
                    if(item == null)
                    {
                        continue;
                    }

                    var viewBox = item.Content as Viewbox;
                    if(viewBox == null)
                    {
                        continue;
                    }

                    var chCtrl = viewBox.Child;

                    // A slot-level item matches a slot control by slot number alone.
                    if(removeViewItemInfo.Type == ItemType.Slot)
                    {
                        if(chCtrl is UctlChDigitalAnalog2ch UctlChDigitalAnalog2ch)
                        {
                            if(removeViewItemInfo.SlotNo != UctlChDigitalAnalog2ch.ViewModel.ItemInfo.SlotNo)
                            {
                                continue;
                            }

                            item.IsEnabled = true;
                            return;
                        }
                        else if(chCtrl is UctlChDigitalAnalog4ch UctlChDigitalAnalog4ch)
                        {
                            if(removeViewItemInfo.SlotNo != UctlChDigitalAnalog4ch.ViewModel.ItemInfo.SlotNo)
                            {
                                continue;
                            }

                            item.IsEnabled = true;
                            return;
                        }
                        else if(chCtrl is UctlChDigitalLogic UctlChDigitalLogic)
                        {
                            if(removeViewItemInfo.SlotNo != UctlChDigitalLogic.ViewModel.ItemInfo.SlotNo)
                            {
                                continue;
                            }

                            item.IsEnabled = true;
                            return;
                        }
                    }
                    else if(removeViewItemInfo.Type == ItemType.Channel)
                    {
                        if(chCtrl is UctlChDigitalAnalogChannel UctlChDigitalAnalogChannel)
                        {
                            if(removeViewItemInfo.SlotNo != UctlChDigitalAnalogChannel.ViewModel.ItemInfo.SlotNo ||
                               removeViewItemInfo.ChNo != UctlChDigitalAnalogChannel.ViewModel.ItemInfo.ChNo)
                            {
                                continue;
                            }

                            item.IsEnabled = true;
                            return;
                        }
                        else if(chCtrl is UctlChDigitalLogicChannel UctlChDigitalLogicChannel)
                        {
                            if(removeViewItemInfo.SlotNo == UctlChDigitalLogicChannel.ViewModel.ItemInfo.SlotNo &&
                               removeViewItemInfo.ChNo == UctlChDigitalLogicChannel.ViewModel.ItemInfo.ChNo)
                            {
                                item.IsEnabled = true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// アイテムを一つ上に移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Up_Click(
            object sender,
            RoutedEventArgs e)
        {
            var index = PreView.SelectedIndex;
            // Index 0 cannot move up and -1 means no selection.
            if(index <= 0)
            {
                return;
            }
            // The item is taken out and put back one place higher. Example: the row at 3 is
            // removed and re-inserted at 2, swapping places with the row that was there.
            var item = PreView.SelectedItem;
            PreView.Items.RemoveAt(index);
            PreView.Items.Insert(index - 1, item);
        }

        /// <summary>
        /// アイテムを一つ下に移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Down_Click(
            object sender,
            RoutedEventArgs e)
        {
            var index = PreView.SelectedIndex;
            // Returns when nothing is selected or the last row is selected. Example: with 5 rows,
            // index 4 stays put and index 2 moves to 3.
            if(index < 0 || index >= PreView.Items.Count - 1)
            {
                return;
            }
            var item = PreView.SelectedItem;
            PreView.Items.RemoveAt(index);
            PreView.Items.Insert(index + 1, item);
        }

        /// <summary>
        /// 全スロット追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ReplaseAllSlots_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Adds the catalogue's entries to the current preview without clearing it first.
            await AddAllSlotsPreview ();
        }

        /// <summary>
        /// プレビューへスロット追加
        /// </summary>
        /// <returns></returns>
        private async Task AddAllSlotsPreview()
        {
            // プレビューのアイテム数を取得し、insertするインデックスを算出
            int pos;
            // Insertion starts just after the selected preview row or at the end, as in Add_Click.
            if (PreView.SelectedIndex < 0)
            {
                pos = PreView.Items.Count;
            }
            else
            {
                pos = PreView.SelectedIndex + 1;
            }

            // pos is incremented after each insert, so the added entries keep catalogue order.
            // Example: with row 1 selected they go to 2, 3, 4 and so on.
            foreach (var itm in AllItems.Items)
            {
                var item = itm as ListViewItem;
                if(item == null)
                {
                    continue;
                }

                // Hidden or disabled catalogue entries are skipped.
                if(item.Visibility != Visibility.Visible || item.IsEnabled == false)
                {
                    continue;
                }

                var viewBox = item.Content as Viewbox;
                if(viewBox == null)
                {
                    continue;
                }

                var ctrl = viewBox.Child;

                // All five channel control types are added; blank entries are not matched by any
                // branch and are never added here.
                if(ctrl is UctlChDigitalAnalog2ch UctlChDigitalAnalog2ch)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalAnalog2ch.ViewModel.ItemInfo,
                        pos++);
                }
                else if(ctrl is UctlChDigitalAnalog4ch UctlChDigitalAnalog4ch)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalAnalog4ch.ViewModel.ItemInfo,
                        pos++);
                }
                else if(ctrl is UctlChDigitalLogic UctlChDigitalLogic)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalLogic.ViewModel.ItemInfo,
                        pos++);
                }
                else if(ctrl is UctlChDigitalAnalogChannel UctlChDigitalAnalogChannel)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalAnalogChannel.ViewModel.ItemInfo,
                        pos++);
                }
                else if(ctrl is UctlChDigitalLogicChannel UctlChDigitalLogicChannel)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalLogicChannel.ViewModel.ItemInfo,
                        pos++);
                }
            }
        }

        /// <summary>
        /// 現在プレビューにあるスロットの置換え
        /// </summary>
        private async void ReplaseAllSlotsPreview()
        {
            // クリア
            ClearPreviewItems();

            // スロット追加
            foreach (var itm in AllItems.Items)
            {
                // Entries are appended at PreView.Items.Count, so they follow catalogue order
                // after the clear above.
                var item = itm as ListViewItem;
                if(item == null)
                {
                    continue;
                }

                // Hidden or disabled catalogue entries are skipped, as in AddAllSlotsPreview.
                if(item.Visibility != Visibility.Visible || item.IsEnabled == false)
                {
                    continue;
                }

                var viewBox = item.Content as Viewbox;
                if(viewBox == null)
                {
                    continue;
                }

                var ctrl = viewBox.Child;

                // Only the three slot-level control types are added; channel and blank entries are
                // left out.
                if(ctrl is UctlChDigitalAnalog2ch UctlChDigitalAnalog2ch)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalAnalog2ch.ViewModel.ItemInfo,
                        PreView.Items.Count);
                }
                else if(ctrl is UctlChDigitalAnalog4ch UctlChDigitalAnalog4ch)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalAnalog4ch.ViewModel.ItemInfo,
                        PreView.Items.Count);
                }
                else if(ctrl is UctlChDigitalLogic UctlChDigitalLogic)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalLogic.ViewModel.ItemInfo,
                        PreView.Items.Count);
                }
            }
        }

        /// <summary>
        /// 全chの追加
        /// </summary>
        private async void ReplaseAllChannelPreview()
        {
            // クリア
            ClearPreviewItems();

            // ch追加
            foreach (var itm in AllItems.Items)
            {
                // Unlike the slot variant, this loop does not check visibility or enabled state
                // before appending.
                var item = itm as ListViewItem;
                if(item == null)
                {
                    continue;
                }

                var viewBox = item.Content as Viewbox;
                if(viewBox == null)
                {
                    continue;
                }

                var ctrl = viewBox.Child;

                // Only the two single-channel control types are appended, each at the current end
                // of the preview.
                if(ctrl is UctlChDigitalAnalogChannel UctlChDigitalAnalogChannel)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalAnalogChannel.ViewModel.ItemInfo,
                        PreView.Items.Count);
                }
                else if(ctrl is UctlChDigitalLogicChannel UctlChDigitalLogicChannel)
                {
                    await ViewModel.InsertItem2PreViewList(
                        UctlChDigitalLogicChannel.ViewModel.ItemInfo,
                        PreView.Items.Count);
                }
            }
        }

        /// <summary>
        /// プレビューのアイテムを全て削除
        /// </summary>
        private void ClearPreviewItems()
        {
            // Empties the preview and then re-enables every catalogue entry, so each one can be
            // chosen again.
            PreView.Items.Clear();
            foreach(var itm in AllItems.Items)
            {
                var item = itm as ListViewItem;
                if(item == null)
                {
                    continue;
                }
                item.IsEnabled = true;
            }
        }

        /// <summary>
        /// Ok押下時の動作メソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(
            object sender,
            RoutedEventArgs e)
        {
            // チャンネル情報を更新する
            MainVM.DigitalView.ViewItems.Clear();
            // Rebuilds the saved list in preview row order; rows that are not a ListViewItem with
            // Viewbox content are skipped.
            foreach(var itm in PreView.Items)
            {
                var item = itm as ListViewItem;
                if(item == null)
                {
                    continue;
                }

                var viewBox = item.Content as Viewbox;
                if(viewBox == null)
                {
                    continue;
                }

                var ctrl = viewBox.Child;
                // A row whose child matches none of the branches still adds a ViewItemInfo, in its
                // freshly constructed state.
                var viewItemInfo = new ViewItemInfo();
                if(ctrl is UctlChDigitalAnalog2ch UctlChDigitalAnalog2ch)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalog2ch.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalAnalog4ch UctlChDigitalAnalog4ch)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalog4ch.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalLogic UctlChDigitalLogic)
                {
                    viewItemInfo.Copy(UctlChDigitalLogic.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalAnalogChannel UctlChDigitalAnalogChannel)
                {
                    viewItemInfo.Copy(UctlChDigitalAnalogChannel.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalLogicChannel UctlChDigitalLogicChannel)
                {
                    viewItemInfo.Copy(UctlChDigitalLogicChannel.ViewModel.ItemInfo);
                }
                else if(ctrl is UctlChDigitalNone UctlChDigitalNone)
                {
                    viewItemInfo.Copy(UctlChDigitalNone.ViewModel.ItemInfo);
                }
                // One entry is appended per usable preview row, so the saved order equals the
                // preview order from top to bottom.
                MainVM.DigitalView.ViewItems.Add(viewItemInfo);
            }

            // Closes the dialog and then tells the main view model that the digital-view items
            // have changed.
            CloseDialog();
            MainVM.OnDigitalViewItemsUpdate ();
        }

        /// <summary>
        /// Cancel押下時の動作メソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Cancel only closes the dialog; MainVM.DigitalView.ViewItems is left unchanged.
            CloseDialog();
        }

        /// <summary>
        /// ドラッグ終了時の動作メソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void PreView_DragItemsCompleted(
            ListViewBase sender,
            DragItemsCompletedEventArgs args)
        {
            // プレビューエリア内に無ければ、削除する
            var screen = CoreWindow.GetForCurrentThread().PointerPosition;
            // The pointer position is in screen terms, and subtracting the window bounds gives a
            // point in the window's own coordinate space.
            var bound = CoreWindow.GetForCurrentThread().Bounds;
            var pos = new Point(screen.X - bound.Left, screen.Y - bound.Top);
            // The top-left corner of PreView in that same window space, used to build the list's
            // rectangle.
            var panelPt = PreView.TransformToVisual(Window.Current.Content).TransformPoint(new Point(0, 0));

            // Example: PreView at (100, 50) sized 300 by 400 covers x 100 to 400 and y 50 to 450;
            // a drag released at (450, 200) falls outside, so the dragged row is removed.
            if(pos.X < panelPt.X || pos.X > panelPt.X + PreView.ActualWidth || pos.Y < panelPt.Y || pos.Y > panelPt.Y + PreView.ActualHeight)
            {
                // Uses the index stored at drag start; if it was -1 nothing is removed.
                RemovePreviewItem(draggedPrevieItemIndex);
            }
        }

        /// <summary>
        /// プレビューをクリアする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllClear_Click(
            object sender,
            RoutedEventArgs e)
        {
            ClearPreviewItems();

        }
        
        /// <summary>
        /// Asks for confirmation with localized title and message before resetting the preview; the
        /// dialog box is disposed when the method ends.
        /// </summary>
        private async void Initialize_Click(object sender, RoutedEventArgs e)
        {
            using UctlDialogBox ucd = new UctlDialogBox(MainVM);
            var result = await ucd.ShowDialogAsync(
                ResourceLoader.GetForViewIndependentUse().GetString("Initialization"),
                ResourceLoader.GetForViewIndependentUse().GetString("DoYouInitializeDigitalDisplay"),
                UctlDialogBox.Buttons.OKCancel,
                true);

            // Any result other than OK leaves the preview unchanged.
            if(result == UctlDialogBox.DialogResult.OK)
            {
                InitializePreview();
            }
        }

        /// <summary>
        /// Resets the preview to one whole-slot item per slot, in slot order, after re-enabling the
        /// full catalogue.
        /// </summary>
        private async void InitializePreview()
        {
            ClearPreviewItems();
            // Slot numbers here are 0-based. For example, if Constant.SlotNum were 4, items for
            // slots 0 to 3 would be appended, shown as S1 to S4.
            for(int i = 0; i < Constant.SlotNum; i++)
            {
                var info = new ViewItemInfo()
                {
                    Type = ItemType.Slot,
                    SlotNo = i,
                    ChNo = 0,
                };
                // Each item is appended at the current end, so the slots keep ascending order.
                await ViewModel.InsertItem2PreViewList(info, PreView.Items.Count);
            }
        }

        /// <summary>
        /// Listens to the main view model and closes this dialog when the GUI changes state.
        /// </summary>
        private void MainViewModel_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "GUIDisplayState":
                    // Switching to Record closes the dialog; any other display state leaves it
                    // open.
                    if(MainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CloseDialog();
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
