/*
 * Shows the channel settings of one module slot as data-grid rows and sends batch setting changes
 * to the device. The constructor copies each model channel in Slots[SlotNo] into a ChannelRA30_107
 * row, sets the column read-only flags from the GUI state, and subscribes to the all-check and
 * all-release events for replay or monitor mode. When a grid row is drawn, DataGrid107_LoadedRow
 * attaches its input-range combo box and fills it, and UpdateView later refreshes every row from
 * its model channel. BatchChange sends one M07 command per checked RA30_107 channel in every slot
 * and retries while the reply is a busy NAK. Dispose must be called to unsubscribe from
 * MainPageViewModel and dispose the rows.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    public class UctlSettingChListRA30_107ViewModel : ViewModelBase
    {

        #region 変数など

        /// <summary>
        /// Handed to every row item in MakeDataGridData; it is not used directly here.
        /// </summary>
        private CoreDispatcher Dispatcher;                                      // GUIスレッドのもの

        /// <summary>
        /// Source of the GUI state, the pivot index, MainControl and the all-check and all-release
        /// events; Dispose also checks it for null before unsubscribing.
        /// </summary>
        public MainPageViewModel ViewModel;         // MainPageViewModel

        /// <summary>
        /// Indexed by SlotNo for the grid, and walked from 0 to Constant.SlotNum in BatchChange, so
        /// it must hold at least that many slots.
        /// </summary>
        private Slot[] Slots = null;
        /// <summary>
        /// -1 means no module is selected: MakeDataGridData then builds no rows, UpdateView returns
        /// at once, and both event handlers do nothing.
        /// </summary>
        private int SlotNo = -1;                            // モジュールの位置

        /// <summary>
        /// Chooses the Saisei or the Monitor event pair in the constructor; Dispose reads it again
        /// to remove the same pair, so it must not change after construction.
        /// </summary>
        private bool IsSaisei;                          // 再生状態か
        /// <summary>
        /// The values are used directly as cell positions, as in Cells[(int)ColIndex.InputRange]
        /// which is cell 4, so their order must match the grid's column order. BatchChange also
        /// uses them as the target of a batch change.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck = 0,                            // チェック
            Ch,                                                 // CH No.
            Input,
            InputMode,                                      // 入力モード
            InputRange,                                 // INPUTレンジ
            LowpassFilter                                   // ローパスフィルタ
        }									// カラムのインデックス



        #endregion


        #region バインドプロパティ

        // バインドするプロパティ群

        // Header
        private DataGridHeadersVisibility _HeaderVisibility;
        /// <summary>
        /// MakeDataGridData sets this to Column when no slot is selected and to None otherwise.
        /// </summary>
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { SetProperty(ref _HeaderVisibility, value); }
        }                            // ヘッダーの表示方法

        private DataGridLength _ChHeaderWidth;
        /// <summary>
        /// Reset to 60 each time MakeDataGridData runs.
        /// </summary>
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set { SetProperty(ref _ChHeaderWidth, value); }
        }                                  // Ｃｈヘッダーの幅

        /// <summary>
        /// Built only when a slot is selected; for example SlotNo 0 gives "Slot1 " followed by the
        /// module name.
        /// </summary>
        private string _TitleText;                      // グリッドのタイトル文字
        public string TitleText
        {
            get { return _TitleText; }
            set { SetProperty(ref _TitleText, value); }
        }


        // CHリスト
        private List<ChannelRA30_107> _Chs;
        /// <summary>
        /// Replaced as a whole list in MakeDataGridData, one item per model channel in order. Grid
        /// row indexes are used as indexes into it, so rows and items must line up. It stays null
        /// when no slot is selected.
        /// </summary>
        public List<ChannelRA30_107> Chs                                       // チャネル数分回す
        {
            get { return _Chs; }
            set { SetProperty(ref _Chs, value); }
        }



        private bool _InputRangeColIsReadOnly;
        /// <summary>
        /// This and the three flags below are all set from the same test in UpdateIsReadOnly, which
        /// only the constructor calls.
        /// </summary>
        public bool InputRangeColIsReadOnly
        {
            get { return _InputRangeColIsReadOnly; }
            set { SetProperty(ref _InputRangeColIsReadOnly, value); }
        }
        private bool _InputModeColIsReadOnly;
        public bool InputModeColIsReadOnly
        {
            get { return _InputModeColIsReadOnly; }
            set { SetProperty(ref _InputModeColIsReadOnly, value); }
        }
        private bool _InputColIsReadOnly;
        public bool InputColIsReadOnly
        {
            get { return _InputColIsReadOnly; }
            set { SetProperty(ref _InputColIsReadOnly, value); }
        }
        private bool _LowpassFilterColIsReadOnly;
        public bool LowpassFilterColIsReadOnly
        {
            get { return _LowpassFilterColIsReadOnly; }
            set { SetProperty(ref _LowpassFilterColIsReadOnly, value); }
        }

        /// <summary>
        /// UpdateInputRangeItem overwrites this with the list it built for the last DC-mode row, so
        /// it holds only that row's items.
        /// </summary>
        public List<InputRangeRA30_107> InputRangeItems { get; set; }
        /// <summary>
        /// Same as InputRangeItems, but written for rows in one of the RMS modes.
        /// </summary>
        public List<InputRangeRA30_107> InputRangeRMSItems { get; set; }
        /// <summary>
        /// Four input modes: the DC text comes from the resources, and the RMS texts are fixed
        /// strings.
        /// </summary>
        public List<InputModeRA30_107> InputModeItems = new List<InputModeRA30_107>
        {
            new InputModeRA30_107(){ InputMode=ModuleRA30_107Channel.InputModeEnum.DC, InputModeText=ResourceLoader.GetForViewIndependentUse().GetString("DC") },
            new InputModeRA30_107(){ InputMode=ModuleRA30_107Channel.InputModeEnum.RMSFast, InputModeText="RMS(Fast)" },
            new InputModeRA30_107(){ InputMode=ModuleRA30_107Channel.InputModeEnum.RMSMid, InputModeText="RMS(Mid)" },
            new InputModeRA30_107(){ InputMode=ModuleRA30_107Channel.InputModeEnum.RMSSlow, InputModeText="RMS(Slow)" }        
        };
		
        /// <summary>
        /// Three input choices; all texts come from the resources.
        /// </summary>
        public List<InputRA30_107> InputItems = new List<InputRA30_107>
        {
            new InputRA30_107(){ Input=ModuleRA30_107Channel.InputEnum.GND, InputText=ResourceLoader.GetForViewIndependentUse().GetString("GND")},
            new InputRA30_107(){ Input=ModuleRA30_107Channel.InputEnum.DC, InputText=ResourceLoader.GetForViewIndependentUse().GetString("DC")} ,
            new InputRA30_107(){ Input=ModuleRA30_107Channel.InputEnum.AC, InputText=ResourceLoader.GetForViewIndependentUse().GetString("AC")} 
        };
        /// <summary>
        /// Six filter choices, from OFF (whose text comes from the resources) up to 30 kHz.
        /// </summary>
        public List<LowpassFilterRA30_107> LowpassFilterItems { get; set; } = new List<LowpassFilterRA30_107>
        {
            new LowpassFilterRA30_107(){ LowpassFilter=ModuleRA30_107Channel.LowpassFilterEnum.OFF, LowpassFilterText=ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new LowpassFilterRA30_107(){ LowpassFilter=ModuleRA30_107Channel.LowpassFilterEnum.F3Hz, LowpassFilterText="3 Hz"},
            new LowpassFilterRA30_107(){ LowpassFilter=ModuleRA30_107Channel.LowpassFilterEnum.F30Hz, LowpassFilterText="30 Hz"},
            new LowpassFilterRA30_107(){ LowpassFilter=ModuleRA30_107Channel.LowpassFilterEnum.F300Hz, LowpassFilterText="300 Hz"},
            new LowpassFilterRA30_107(){ LowpassFilter=ModuleRA30_107Channel.LowpassFilterEnum.F3kHz, LowpassFilterText="3 kHz"},
            new LowpassFilterRA30_107(){ LowpassFilter=ModuleRA30_107Channel.LowpassFilterEnum.F30kHz, LowpassFilterText="30 kHz"}            
        };
        #endregion



        // コンストラクタ
        public UctlSettingChListRA30_107ViewModel( MainPageViewModel viewModel , CoreDispatcher dispatcher , Slot[] slots, int slotNo, bool isSaisei )
        {
            // Stored first, because UpdateIsReadOnly and the row setup both read it.
            ViewModel = viewModel;

            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            // Kept so Dispose removes the same event pair that is added below.
            IsSaisei = isSaisei;

            // 各種イベント登録
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;                                    // moduleSettingListPage.xaml.cs

            // Replay and monitor use separate event pairs, and only the pair for this instance's
            // mode is hooked, so each list reacts only to its own buttons.
            if (isSaisei)
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;     // 全chチェック  
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;   // 全ch解除
            }
            else
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;     // 全chチェック  
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;   // 全ch解除
            }


            // Chリスト　生成
            MakeDataGridData();

            // 変更可能かを更新
            UpdateIsReadOnly();
        }



        /********************************************************/
        // 外部から呼ばれる関数
        /********************************************************/

        // Disposeで呼ぶ	​
        public void Dispose()
        {
            // When ViewModel is null, unsubscribing is skipped and only the rows are disposed.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;								// moduleSettingListPage.xaml.cs

                // CH一括
                if (IsSaisei)
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
                else
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
            }


            // Chs is null when no slot was selected, because MakeDataGridData returns before
            // assigning it.
            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    // Null entries are skipped.
                    Chs[i]?.Dispose();
                }
            }
        }

        // 行描画イベント
        public void DataGrid107_LoadedRow(object sender , UctlDataGridRowEventArgs e)
        {
            // Finds the combo box in the input-range cell and keeps it on the matching row item,
            // so UpdateView can later replace its items. The row index is taken from cell 0.
            foreach ( var ui in e.Row.Cells[(int)ColIndex.InputRange].Children)
            {
                if (ui is ComboBox)
                {
                    Chs[e.Row.Cells[0].RowIndex].InputRangeCombo = (ComboBox)ui;
                }
            }
            // Fills the combo for this row's current input mode and range as soon as the row is
            // drawn.
            UpdateInputRangeItem(e.Row, Chs[e.Row.Cells[0].RowIndex].InputMode, Chs[e.Row.Cells[0].RowIndex].InputRange);
        }
        // セルの値変更イベント
        public void DataGrid107_CellValueChanged(object sender , UctlDataGridCellEventArgs e)
        {
            // Value changes are handled only in the edit state.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Edit) { return; }

            var grid = (UctlDataGrid)sender;
            var rows = grid.Rows;
        }



        /*******************************************************/
        // イベントハンドラ
        /*******************************************************/

        // 設定値に変更があったとき
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        // 全ch解除
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // リストがRA30-107のリストなら
            if(ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_107, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                // Only reached when the pivot shows the RA30_107 list for the current replay or
                // non-replay state and a slot is selected. The module type is checked again
                // because the slot may hold another module.
                Slot slot = Slots[SlotNo];
                if (slot.Module.Type != (int)Constant.ModuleType.RA30_107) { return; }

                // チャネルチェックを解除
                foreach (var ch in slot.Module.Channels)
                {
                    // Clears the flag on the model channels, not on the rows; UpdateView copies it
                    // into each row's IsBatchChange.
                    ch.IsBatchChange = false;
                }
            }
        }

        // 全ch選択
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            // リストがRA30-107のリストなら
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_107, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                // Same guards as the release handler.
                Slot slot = Slots[SlotNo];
                if (slot.Module.Type != (int)Constant.ModuleType.RA30_107) { return; }

                // チャネルをチェック
                foreach (var ch in slot.Module.Channels)
                {
                    // Sets the flag on every model channel of the slot; BatchChange only sends
                    // commands to channels that have it set.
                    ch.IsBatchChange = true;
                }
            }
        }



        #region 各種更新関数

        // 入力モードコンボの項目を更新する
        private void UpdateInputRangeItem( UctlDataGridRow row,  ModuleRA30_107Channel.InputModeEnum inputMode, ModuleRA30_107Channel.InputRangeEnum inputRange)
        {
            // The Add here and the RemoveAt(0) at the end keep the Suspended list the same length
            // before and after these writes.
            Chs[row.Cells[0].RowIndex].Suspended.Add(true);
            // DC rebuilds InputRangeItems and the three RMS modes rebuild InputRangeRMSItems. Both
            // branches run the same steps, and any other mode leaves the combo unchanged.
            switch (inputMode)
            {
                case ModuleRA30_107Channel.InputModeEnum.DC:
                    foreach (var ui in row.Cells[(int)ColIndex.InputRange].Children)
                    {
                        if (ui is ComboBox)
                        {
                            InputRangeItems = Chs[row.Cells[0].RowIndex].MakeInputRangeItems(inputMode, inputRange);
                            ((ComboBox)ui).ItemsSource = InputRangeItems;
                            Chs[row.Cells[0].RowIndex].InputRangeItems = InputRangeItems;
                            // The selected index comes from the model channel's InputRange, not
                            // from the inputRange argument.
                            Chs[row.Cells[0].RowIndex].UpdateInputRangeSelectedIndex( ((ModuleRA30_107Channel)Chs[row.Cells[0].RowIndex].Channel).InputRange);
                        }
                    }
                    break;
                case ModuleRA30_107Channel.InputModeEnum.RMSFast:
                case ModuleRA30_107Channel.InputModeEnum.RMSMid:
                case ModuleRA30_107Channel.InputModeEnum.RMSSlow:
                    foreach (var ui in row.Cells[(int)ColIndex.InputRange].Children)
                    {
                        if (ui is ComboBox)
                        {
                            InputRangeRMSItems = Chs[row.Cells[0].RowIndex].MakeInputRangeItems(inputMode, inputRange);
                            ((ComboBox)ui).ItemsSource = InputRangeRMSItems;
                            Chs[row.Cells[0].RowIndex].InputRangeItems = InputRangeRMSItems;
                            // As in the DC branch, the selection follows the model channel's
                            // range.
                            Chs[row.Cells[0].RowIndex].UpdateInputRangeSelectedIndex( ((ModuleRA30_107Channel)Chs[row.Cells[0].RowIndex].Channel).InputRange);
                        }
                    }
                    break;
            }
            // Removes the entry added at the start of this method.
            Chs[row.Cells[0].RowIndex].Suspended.RemoveAt(0);
        }


        // ビューを更新	
        private void UpdateView()
        {
            // No slot is selected, so Chs is null and nothing is refreshed.
            if (SlotNo < 0) { return; }

            // Refreshes only while the selected slot still holds an RA30_107 module.
            if (Slots[SlotNo].Module.Type == (int)Constant.ModuleType.RA30_107)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    // Brackets all writes to this row, like in UpdateInputRangeItem; it is removed
                    // at the end of the loop body.
                    Chs[i].Suspended.Add(true);

                    // Picks up the check state that the all-check and all-release handlers wrote
                    // to the model channel.
                    Chs[i].IsBatchChange = Chs[i].Channel.IsBatchChange;

                    Chs[i].Input = ((ModuleRA30_107Channel)Chs[i].Channel).Input;
                    Chs[i].InputMode = ((ModuleRA30_107Channel)Chs[i].Channel).InputMode;
                    // Mode and range are copied before the combo items are rebuilt, because the
                    // items depend on both.
                    Chs[i].InputRange = ((ModuleRA30_107Channel)Chs[i].Channel).InputRange;
                    // The combo is null until DataGrid107_LoadedRow has run for this row; until
                    // then only the values and the selected index are updated.
                    if (Chs[i].InputRangeCombo != null)
                    {
                        Chs[i].InputRangeItems = Chs[i].MakeInputRangeItems(Chs[i].InputMode, Chs[i].InputRange);
                        Chs[i].InputRangeCombo.ItemsSource = Chs[i].InputRangeItems;
                    }
                    // Runs even without a combo, so the stored index matches the new range.
                    Chs[i].UpdateInputRangeSelectedIndex(Chs[i].InputRange);

                    // The filter is copied last, still inside the Suspended bracket.
                    Chs[i].LowpassFilter = ((ModuleRA30_107Channel)Chs[i].Channel).LowpassFilter;

                    // Restores the Suspended list to its length before this row was refreshed.
                    Chs[i].Suspended.RemoveAt(0);
                }
            }
        }

        ///=========================================================
        /// DataGridでの表現用データの作成
        ///=========================================================
        private void MakeDataGridData()
        {
            #region データを作成
            // 幅を初期化
            ChHeaderWidth = new DataGridLength(60);

            // Chモジュール未選択時
            if (SlotNo < 0)
            {
                // With no module selected, only the column headers are shown and Chs stays null.
                HeadersVisibility = DataGridHeadersVisibility.Column;                   // 列ヘッダーのみ表示
                // Returns before TitleText and the rows are set, because Slots[-1] cannot be read.
                return;
            }

            // With a module selected, the headers are hidden and TitleText names the slot instead.
            HeadersVisibility = DataGridHeadersVisibility.None;                   // ヘッダー表示しない

            // SlotNo is zero-based, so 1 is added for display.
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;         // タイトル

            List<ChannelRA30_107> items = new List<ChannelRA30_107>();                                                  // DataGridに入れるデータをVMのメンバに

            // ChNo,GIDは設定用CHリストを生成
            foreach (var ch in Slots[SlotNo].Module.Channels)
            {
                var item = new ChannelRA30_107();
                // Rows call back into this view model to refresh all rows and to start a batch
                // change.
                item.UpdateView = UpdateView;                   // ViewModelのメンバから移動したので、渡す関数も書き換えただけ
                item.BatchChenge = BatchChange;                 // 一括適用は保持している値が違うので、別で実装
                // Kept until the initial values below are set, and removed just before the item is
                // added to the list.
                item.Suspended.Add(true);
                item.MainControl = ViewModel.MainControl;
                item.Dispatcher = Dispatcher;
                item.Channel = ch;
                item.SlotNoForView = (SlotNo + 1).ToString();
                item.SlotIndex = SlotNo;
                item.ChNoForView = ch.ChNoForView.ToString();
                // Builds the displayed channel number from the one-based slot text and the channel
                // text.
                item.ChNumberText = Channel.MakeChNumberText(item.SlotNoForView, item.ChNoForView);
                // ChIndex keeps the model channel's No, while the grid position is given by the
                // list order.
                item.ChIndex = ch.No;
                item.IsBatchChange = ch.IsBatchChange;
                item.Group = ch.Group;

                // The cast expects every channel of this slot to be a ModuleRA30_107Channel.
                item.Input = ((ModuleRA30_107Channel)ch).Input;
                // CHからINPUTコンボの項目を作成
                item.InputMode = ((ModuleRA30_107Channel)ch).InputMode;
                item.InputRange = ((ModuleRA30_107Channel)ch).InputRange;
                // DataGrid107_LoadedRow attaches the combo and fills it once the row is drawn.
                if (item.InputRangeCombo != null)
                {
                    item.InputRangeItems = item.MakeInputRangeItems(item.InputMode, item.InputRange);
                    item.InputRangeCombo.ItemsSource = item.InputRangeItems;
                }
                // Sets the stored index from the range even when no combo is attached yet.
                item.UpdateInputRangeSelectedIndex(item.InputRange);

                item.LowpassFilter = ((ModuleRA30_107Channel)ch).LowpassFilter;
                item.Suspended.RemoveAt(0);

                items.Add(item);
            }
            // Assigned once after the loop, so the grid receives the complete list in one change
            // notification.
            Chs = items;
            #endregion

        }



        /// <summary>
		/// 変更可能か更新
		/// </summary>
		private void UpdateIsReadOnly()
        {
            // 編集可能部品以外はReadOnlyに
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Edit;
            // Every editable column is read-only in any state except Edit.
            InputModeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Edit;
            InputColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Edit;
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Edit;
        }

        #endregion

        /// <summary>
        /// Called by the rows through their BatchChenge delegate with the changed column and its
        /// new value. It is async void, so callers do not wait for it to finish.
        /// </summary>
        private async void BatchChange ( ColIndex target , object value )
        {
            // Sets the record-prohibited Setting flag to 1 before any command is sent; the finally
            // block sets it back to 0.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));
            UctlMessageDialogBox busy = null;
            try
            {
                // 一括のメッセージボックス表示
#pragma warning disable CS0618 // 型またはメンバーが旧型です
                busy = new UctlMessageDialogBox();
#pragma warning restore CS0618 // 型またはメンバーが旧型です
                // The progress dialog is opened before the loop and closed in the finally block,
                // even after an exception.
                busy.Initialize(ViewModel);
                busy.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                // Walks every slot, not only SlotNo, so all checked RA30_107 channels in all slots
                // receive the change.
                for (int s = 0; s < Constant.SlotNum; s++)
                {
                    // Empty slots are skipped.
                    if (Slots[s].Module.Type == (int)Constant.ModuleType.None) { continue; }

                    // 全chに対して設定
                    for (int c = 0; c < Slots[s].Module.Channels.Length; c++)
                    {
                        // Slot s and channel c are zero-based and are sent one-based: s=0 and c=2
                        // give "1,3".
                        var ch = Slots[s].Module.Channels[c];
                        // Each channel is tested on its own type, so other channels in the same
                        // slot are left alone.
                        if (ch.Type != (int)Constant.ModuleType.RA30_107) { continue; }
                        // Only channels checked for batch change are sent.
                        if (!ch.IsBatchChange) { continue; }

                        switch (target)
                        {
                            case ColIndex.Input:
                                // The loop stops when the GUI enters the Record state. Otherwise
                                // it sends, waits, and sends again only when the reply is a NAK
                                // with the BSY code; a null reply or any other reply ends the
                                // retries.
                                while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    // Each M07 argument has seven comma-separated fields: slot,
                                    // channel, then the settings. The input goes in field 5, so
                                    // with value 1 this sends "1,3,,,1,,".
                                    var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M07, (s + 1).ToString() + "," + (c + 1).ToString()
                                    + ",,,"
                                    + ((int)value).ToString() + ",,"
                                    );
                                    // Waits 100 ms after each input command, whether or not it is
                                    // sent again.
                                    await System.Threading.Tasks.Task.Delay(100);

                                    // 再送処理
                                    if (ret == null || ret.Ret != Models.ComRACentral.CmdResult.Result.NAK || ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                }
                                break;
                            case ColIndex.InputMode:
                                while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    // The range index is computed from the new mode, so the device
                                    // receives a range that suits the mode in the same command.
                                    int inputRangeCmdIndex = ((ModuleRA30_107Channel)ch).GetInputRangeCmdIndex( (ModuleRA30_107Channel.InputModeEnum)value);
                                    // The range index goes in field 4 and the mode in field 7, for
                                    // example "1,3,,idx,,,2".
                                    var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M07, (s + 1).ToString() + "," + (c + 1).ToString()
                                    + ",," + inputRangeCmdIndex + ",,,"
                                    + ((int)value).ToString()
                                    );
                                    await System.Threading.Tasks.Task.Delay(100);

                                    // 再送処理
                                    if (ret == null || ret.Ret != Models.ComRACentral.CmdResult.Result.NAK || ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                }
                                break;
                            case ColIndex.InputRange:
                                while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    // The range value goes in field 4, for example "1,3,,5,,,".
                                    var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M07, (s + 1).ToString() + "," + (c + 1).ToString()
                                    + ",,"
                                    + ((int)value).ToString() + ",,,"
                                    );
                                    // Range and filter commands wait 200 ms after each send, not
                                    // 100 ms.
                                    await System.Threading.Tasks.Task.Delay(200);

                                    // 再送処理
                                    if (ret == null || ret.Ret != Models.ComRACentral.CmdResult.Result.NAK || ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                }
                                break;
                            case ColIndex.LowpassFilter:
                                while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                {
                                    // The filter value goes in field 6, for example "1,3,,,,2,".
                                    var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M07, (s + 1).ToString() + "," + (c + 1).ToString()
                                    + ",,,,"
                                    + ((int)value).ToString() + ","
                                    );
                                    await System.Threading.Tasks.Task.Delay(200);

                                    // 再送処理
                                    if (ret == null || ret.Ret != Models.ComRACentral.CmdResult.Result.NAK || ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                }
                                // This break leaves only the switch; the loop then goes on to the
                                // next channel.
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // 一括用のメッセージボックスを閉じる
                busy?.CloseDialog();
                // Runs even if the loop threw an exception. The exception itself is caught and
                // dropped, so the remaining channels are not sent.
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
            }
        }

    }
}
