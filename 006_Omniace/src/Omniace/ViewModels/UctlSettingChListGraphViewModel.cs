/*
 * Builds and refreshes the rows of a data grid where each channel of one slot is given a sheet, a
 * graph area, waveform display and waveform inversion, for either monitor or replay (IsSaisei)
 * settings. The constructor stores the slot array and index, picks the matching GraphSetting from
 * MainPageViewModel, subscribes to that view model's change and select-all/release-all events, and
 * builds one ChannelGraph per grid row with MakeDataGridData. UpdateView re-reads the rows from
 * the channel models whenever the main view model reports that the graph page of the channel list
 * has come into view in the matching display mode. The grid view calls LoadedRow and
 * SelectedCellChanged, and each row calls BatchChange to copy an edited value to every
 * batch-flagged channel across all slots. Dispose detaches the view model handlers and disposes
 * the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Mvvm;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;

namespace Omniace.ViewModels
{
    /// <summary>
    /// 線設定・グラフ割り当て設定 Contents用
    /// </summary>
    public class UctlSettingChListGraphViewModel : ViewModelBase
    {
        /// <summary>
        /// MainPageViewModel
        /// </summary>
        private MainPageViewModel ViewModel;
        /// <summary>
        /// UIスレッド
        /// </summary>
        private CoreDispatcher Dispatcher;
        /// <summary>
        /// スロット
        /// </summary>
        private Slot[] Slots;
        /// <summary>
        /// スロット番号
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// 再生時設定かどうか
        /// </summary>
        private bool IsSaisei;
        /// <summary>
        /// グラフ設定
        /// </summary>
        private GraphSetting GraphSetting;

        /// <summary>
        /// データグリッド用ビューモデル
        /// </summary>
        private List<ChannelGraph> _Chs;
        /// <summary>
        /// データグリッド用ビューモデル
        /// </summary>
        public List<ChannelGraph> Chs
        {
            // Replaced as a whole by MakeDataGridData; it stays null when SlotNo is negative,
            // because no rows are built then.
            get { return this._Chs; }
            // SetProperty raises the change notification, so the grid rebinds when a new list is
            // assigned.
            set{ this.SetProperty(ref this._Chs, value);}
        }

        /// <summary>
        /// ヘッダー表示
        /// </summary>
        private DataGridHeadersVisibility _HeaderVisibility;
        /// <summary>
        /// ヘッダー表示
        /// </summary>
        public DataGridHeadersVisibility HeadersVisibility
        {
            // Column headers are shown only when there is no slot (SlotNo < 0); when rows are
            // present, MakeDataGridData hides them.
            get { return this._HeaderVisibility; }
            set { this.SetProperty(ref this._HeaderVisibility, value); }
        }

        /// <summary>
        /// ボード行IterRowSpan
        /// </summary>
        private string _ModuleRowSpan = "1";
        /// <summary>
        /// ボード行IterRowSpan
        /// </summary>
        public string ModuleRowSpan
        {
            // Row span of the board-name cell: the module's channel count for ordinary modules, or
            // 16 when RA30_105 channels expand into eight bit rows each.
            get { return _ModuleRowSpan; }
            set { this.SetProperty(ref this._ModuleRowSpan, value); }
        }
        /// <summary>
        /// シート行IterRowSpan
        /// </summary>
        private string _SheetRowSpan = "1";
        /// <summary>
        /// シート行IterRowSpan
        /// </summary>
        public string SheetRowSpan
        {
            // Row span of the sheet cell: set to 8 for RA30_105, so one sheet cell covers the
            // eight bit rows of a channel, and left at 1 otherwise.
            get { return _SheetRowSpan; }
            set { this.SetProperty(ref this._SheetRowSpan, value); }
        }
        /// <summary>
        /// グラフ行IterRowSpan
        /// </summary>
        private string _GraphRowSpan = "1";
        /// <summary>
        /// グラフ行IterRowSpan
        /// </summary>
        public string GraphRowSpan
        {
            // Row span of the graph cell, either as a single value or as a comma-separated list,
            // computed by UpdateGraphRowSpanString from the setting units of the first two
            // RA30_105 channels.
            get { return _GraphRowSpan; }
            set { this.SetProperty(ref this._GraphRowSpan, value); }
        }


        /// <summary>
        /// 波形表示項目リスト
        /// </summary>
        public List<WaveDispItem> WaveDispItems { get; set; } = new List<WaveDispItem>()
        {
            new WaveDispItem() { WaveDisp = 0, WaveDispText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("OFF_"), },
            new WaveDispItem() { WaveDisp = 1, WaveDispText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ON_"), },
        };
        /// <summary>
        /// 波形反転項目リスト
        /// </summary>
        public List<WaveInversionItem> WaveInversionItems { get; set; } = new List<WaveInversionItem>()
        {
            new WaveInversionItem() { WaveInversion = 0, WaveInversionText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("OFF_"), },
            new WaveInversionItem() { WaveInversion = 1, WaveInversionText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ON_"), },
        };
        /// <summary>
        /// グラフ項目リスト
        /// </summary>
        public List<GraphItem> GraphItems { get; set; } = new List<GraphItem>()
        {
            new GraphItem() { GraphNo = GraphSetting.AreaName.G1, GraphNoText = "G1", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G2, GraphNoText = "G2", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G3, GraphNoText = "G3", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G4, GraphNoText = "G4", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G5, GraphNoText = "G5", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G6, GraphNoText = "G6", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G7, GraphNoText = "G7", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G8, GraphNoText = "G8", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G9, GraphNoText = "G9", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G10, GraphNoText = "G10", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G11, GraphNoText = "G11", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G12, GraphNoText = "G12", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G13, GraphNoText = "G13", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G14, GraphNoText = "G14", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G15, GraphNoText = "G15", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G16, GraphNoText = "G16", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G17, GraphNoText = "G17", },
            new GraphItem() { GraphNo = GraphSetting.AreaName.G18, GraphNoText = "G18", },
        };


        /// <summary>
        /// データグリッド1カラムインデックス
        /// </summary>
        public enum ColIndex
        {
            /// <summary>
            /// Column positions in a grid row; LoadedRow and SelectedCellChanged index row cells by
            /// these values, so this order must match the column layout of the view.
            /// </summary>
            BundleCheck = 0,
            Ch,
            Module,
            Sheet,
            Graph,
            WaveDisp,
            WaveInversion,
        }


        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="viewModel">MainPageViewModel</param>
        /// <param name="dispatcher">UIスレッド</param>
        /// <param name="slots">スロット</param>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="isSaisei">再生時設定かどうか</param>
        public UctlSettingChListGraphViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            // Kept for the instance's lifetime; the event handlers and UpdateView read the slot
            // array and index afresh on each call.
            this.ViewModel = viewModel;
            this.Dispatcher = dispatcher;
            this.Slots = slots;
            this.SlotNo = slotNo;
            this.IsSaisei = isSaisei;

            // The change handler is attached in both modes, because it filters by GUIDisplayState
            // itself.
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            // Replay instances bind to the replay graph setting and replay button events, and
            // monitor instances to the monitor ones, so a grid reacts only to the select-all and
            // release-all clicks of its own mode.
            if (isSaisei)
            {
                this.GraphSetting = viewModel.GraphSetting_Saisei;
                this.ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei += this.ViewModel_SettingChListAllChoiceButtonClickEvent;
                this.ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei += this.ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                this.GraphSetting = viewModel.GraphSetting_Monitor;
                this.ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor += this.ViewModel_SettingChListAllChoiceButtonClickEvent;
                this.ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor += this.ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            // Rows are built only here; later refreshes through UpdateView change existing rows
            // and never add or remove any.
            this.MakeDataGridData();
        }

        /// <summary>
        /// ViewModelPropertyChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">引数</param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A replay instance reacts only while the display state is Replay, and a monitor
            // instance only while it is anything else, so only the grid of the active mode
            // refreshes.
            if ((this.IsSaisei && this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                || (this.IsSaisei == false && this.ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                switch (e.PropertyName)
                {
                    // The recording settings panel changed visibility: refresh only if it is now
                    // visible and both pivots already sit on the channel list and its graph page.
                    case nameof(this.ViewModel.VisibilitySettingKiroku):
                        if (this.ViewModel.VisibilitySettingKiroku == Visibility.Visible
                            && this.ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList
                            && this.ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Graph)
                        {
                            this.UpdateView();
                        }
                        break;
                    // The outer pivot moved: refresh when it lands on the channel list while the
                    // inner pivot already shows the graph page.
                    case nameof(this.ViewModel.KirokuPivotSelectedIndex):
                        if (this.ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList
                            && this.ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Graph)
                        {
                            this.UpdateView();
                        }
                        break;
                    // The inner pivot moved to the graph page; the outer pivot is not checked in
                    // this case.
                    case nameof(this.ViewModel.SettingChListPivotSelectedIndex):
                        if (this.ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Graph)
                        {
                            this.UpdateView();
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// 一括解除クリックで発生するViewModelイベント受信
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">引数</param>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // Returns early when the graph page is not shown, when there is no slot (-1) or when
            // the slot holds the test module.
            if (this.ViewModel.SettingChListPivotSelectedIndex != Constant.SettingChListPivotIndex_Graph) return;
            if (this.SlotNo == -1) return;
            Slot slot = this.Slots[this.SlotNo];
            if (slot.Module.Type == ModuleTestModule.TypeID) return;

            // Clears the channel-level batch flag of each channel in this slot; channels of other
            // slots keep their flags.
            foreach (Channel ch in slot.Module.Channels)
            {
                ch.IsBatchChange = false;
            }
        }
        /// <summary>
        /// 一括設定クリックで発生するViewModelイベント受信
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">引数</param>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            // Uses the same guards as the release handler: the graph page must be shown, a slot
            // must be selected, and the slot must not hold the test module.
            if (this.ViewModel.SettingChListPivotSelectedIndex != Constant.SettingChListPivotIndex_Graph) return;
            if (this.SlotNo == -1) return;
            Slot slot = this.Slots[this.SlotNo];
            if (slot.Module.Type == ModuleTestModule.TypeID) return;

            // Flags each channel of this slot for batch change. RA30_105 channels also get all
            // eight per-bit flags set, because BatchChange reads those per-bit flags to decide
            // which bits receive a graph area or a visibility value.
            foreach (Channel ch in slot.Module.Channels)
            {
                ch.IsBatchChange = true;
                if (ch.Type == ModuleRA30_105.TypeID)
                {
                    ModuleRA30_105Channel c = (ModuleRA30_105Channel)ch;
                    c.ChannelCh1IsBatchChange = true;
                    c.ChannelCh2IsBatchChange = true;
                    c.ChannelCh3IsBatchChange = true;
                    c.ChannelCh4IsBatchChange = true;
                    c.ChannelCh5IsBatchChange = true;
                    c.ChannelCh6IsBatchChange = true;
                    c.ChannelCh7IsBatchChange = true;
                    c.ChannelCh8IsBatchChange = true;
                }
            }
        }

        /// <summary>
        /// SelectedCellChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">引数</param>
        public void UctlDataGrid_SelectedCellChanged(object sender, UserControls.UctlDataGridCellEventArgs e)
        {
            // Selecting a cell in the sheet column refreshes that row's sheet combo items just
            // before the user picks from them.
            if (e.Cell.ColumnIndex == (int)ColIndex.Sheet)
            {
                this.Chs[e.Cell.RowIndex].UpdateSheetComboItem();
            }
        }
        /// <summary>
        /// LoadedRow
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">引数</param>
        public void UctlDataGrid_LoadedRow(object sender, UserControls.UctlDataGridRowEventArgs e)
        {
            // Relies on SlotNo indexing a slot; the grid only has rows after MakeDataGridData ran
            // with SlotNo >= 0.
            int type = this.Slots[this.SlotNo].Module.Type;

            // The test module's single row is read-only: every cell except the Ch (1) and Module
            // (2) columns loses its content and is painted with the disabled colour.
            if (type == ModuleTestModule.TypeID)
            {
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    if (i != 1 && i != 2)
                    {
                        e.Row.Cells[i].Children.Clear();
                        e.Row.Cells[i].Background = Constant.DataGridDisableCelColor;
                    }
                }
                return;
            }

            // Cells[0].RowIndex maps the grid row to its ChannelGraph. The first child of each
            // editable cell is cast to ComboBox, and the cast throws if the cell template puts
            // another element first.
            this.Chs[e.Row.Cells[0].RowIndex].SheetComboBox = (ComboBox)e.Row.Cells[(int)ColIndex.Sheet].Children[0];
            this.Chs[e.Row.Cells[0].RowIndex].GraphComboBox = (ComboBox)e.Row.Cells[(int)ColIndex.Graph].Children[0];
            this.Chs[e.Row.Cells[0].RowIndex].WaveDispComboBox = (ComboBox)e.Row.Cells[(int)ColIndex.WaveDisp].Children[0];
            this.Chs[e.Row.Cells[0].RowIndex].WaveInversionComboBox = (ComboBox)e.Row.Cells[(int)ColIndex.WaveInversion].Children[0];
            // Once the combo boxes are attached, the sheet items are filled in for the freshly
            // loaded row.
            this.Chs[e.Row.Cells[0].RowIndex].UpdateSheetComboItem();
        }
        /// <summary>
        /// Chプロパティ変更通知
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">引数</param>
        private void Ch_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
                // Only a change of a channel's SettingUnit matters here, because it changes how
                // many rows the graph cells span.
                switch (e.PropertyName)
                {
                    case nameof(ModuleRA30_105Channel.SettingUnit):
                        this.UpdateGraphRowSpanString();
                        break;
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public void Dispose()
        {
            // All four button events are detached, whichever mode the instance was built for.
            if (this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
                this.ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= this.ViewModel_SettingChListAllChoiceButtonClickEvent;
                this.ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= this.ViewModel_SettingChListAllReleaceButtonClickEvent;
                this.ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= this.ViewModel_SettingChListAllChoiceButtonClickEvent;
                this.ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= this.ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            // Chs is null when no slot was selected, hence the check; each row is disposed
            // individually.
            if (this.Chs != null)
            {
                for (int i = 0; i < this.Chs.Count; i++)
                {
                    this.Chs[i]?.Dispose();
                }
            }
        }


        /// <summary>
        /// 表示更新
        /// </summary>
        private void UpdateView()
        {
            // No slot means no rows were built, so there is nothing to refresh.
            if (this.SlotNo < 0) return;

            int interval;
            int chGraphIndex;

            for (int i = 0; i < this.Chs.Count; i++)
            {
                // The test module's row holds no per-channel values and is left untouched.
                if (this.Slots[this.SlotNo].Module.Type != ModuleTestModule.TypeID)
                {
                    // RA30_105 channels own eight consecutive rows and other channels own one, so
                    // dividing the row index by this interval finds the channel. For example, row
                    // 11 with interval 8 gives channel 1 (11 / 8), and that row's BitIndex of 3
                    // picks the bit.
                    if (this.Slots[this.SlotNo].Module.Type == ModuleRA30_105.TypeID)
                    {
                        interval = 8;
                    }
                    else
                    {
                        interval = 1;
                    }
                    chGraphIndex = (i / interval);

                    // Suspended is raised before the row's fields are overwritten from the model
                    // and lowered afterwards, the same bracket that is used when rows are first
                    // built.
                    this.Chs[i].Suspended = true;

                    //一括選択
                    this.Chs[i].IsBatchChange = ChannelGraph.GetIsBatchChange(this.Slots[this.SlotNo].Module.Channels[chGraphIndex], this.Chs[i].BitIndex);
                    //有効
                    this.Chs[i].Active = Convert.ToInt32(this.Slots[this.SlotNo].Module.Channels[chGraphIndex].Active);
                    //シート番号
                    this.Chs[i].UpdateSheetComboItem();
                    // The sheet combo items are refreshed before SheetNo is assigned, so the
                    // selection is set against the updated item list.
                    this.Chs[i].SheetNo = this.Slots[this.SlotNo].Module.Channels[chGraphIndex].SheetNo;
                    //グラフ割り当て
                    this.Chs[i].Graph = ChannelGraph.GetGraphNo(this.Slots[this.SlotNo].Module.Channels[chGraphIndex], this.Chs[i].BitIndex);
                    // Position of the assigned area in GraphItems; FindIndex yields -1 when the
                    // area is none of G1 to G18.
                    this.Chs[i].GraphNoIndex = this.GraphItems.FindIndex(n => n.GraphNo == this.Chs[i].Graph);
                    //波形表示
                    this.Chs[i].WaveDisp = ChannelGraph.GetWaveDisp(this.Slots[this.SlotNo].Module.Channels[chGraphIndex], this.Chs[i].BitIndex);
                    //波形反転
                    this.Chs[i].WaveInversion = ChannelGraph.GetWaveInversion(this.Slots[this.SlotNo].Module.Channels[chGraphIndex]);

                    this.Chs[i].Suspended = false;
                }
            }
            // Row spans are recomputed once, after all rows are updated; the call returns at once
            // for modules other than RA30_105.
            this.UpdateGraphRowSpanString();
        }

        /// <summary>
        /// データグリッド用データ作成
        /// </summary>
        private void MakeDataGridData()
        {
            // With no slot selected, the grid stays empty and shows only column headers, and Chs
            // is left unassigned.
            if (this.SlotNo < 0)
            {
                this.HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }
            this.HeadersVisibility = DataGridHeadersVisibility.None;

            List<ChannelGraph> listDatas = new List<ChannelGraph>();

            // The test module gets exactly one row, with the fixed Ch text "1", no Channel, no
            // Dispatcher and no batch callback.
            if (this.Slots[this.SlotNo].Module.Type == ModuleTestModule.TypeID)
            {
                //変更できない
                ChannelGraph chGraph = new ChannelGraph();
                chGraph.Suspended = true;
                chGraph.MainViewModel = this.ViewModel;
                chGraph.GraphSetting = this.GraphSetting;
                //ボード名
                chGraph.ModuleName = this.Slots[SlotNo].Module.Name;
                //スロット
                chGraph.SlotNoForView = (SlotNo + 1).ToString();
                //ch
                chGraph.ChNoForView = "1";
                chGraph.ChNumberText = Channel.MakeChNumberText(chGraph.SlotNoForView, chGraph.ChNoForView);
                chGraph.SlotIndex = this.SlotNo;
                chGraph.ChIndex = 0;

                chGraph.Suspended = false;
                listDatas.Add(chGraph);
            }
            else
            {
                //ch設定取得
                foreach (Channel ch in this.Slots[SlotNo].Module.Channels)
                {
                    // span is the number of grid rows this channel produces: 8 bit rows for
                    // RA30_105, otherwise 1.
                    int span = 1;
                    if (ch.Type == ModuleRA30_105.TypeID)
                    {
                        //ビットの場合、ビット数の行を設定する
                        span = 8;
                        // These spans are written once for every RA30_105 channel, always with the
                        // same values; 16 covers two channels of eight bit rows each, the two that
                        // UpdateGraphRowSpanString reads.
                        this.ModuleRowSpan = "16";
                        this.SheetRowSpan = "8";
                        this.UpdateGraphRowSpanString();
                        // Removing the handler before adding it keeps a single Ch_PropertyChanged
                        // subscription per channel, even if rows are built again for the same
                        // channel.
                        ch.PropertyChanged -= this.Ch_PropertyChanged;
                        ch.PropertyChanged += this.Ch_PropertyChanged;
                    }
                    else
                    {
                        // For ordinary modules, the board cell spans one row per channel.
                        ModuleRowSpan = this.Slots[this.SlotNo].Module.ChannelNum.ToString();
                    }


                    for (int iCh = 0; iCh < span; iCh++)
                    {
                        ChannelGraph chGraph = new ChannelGraph();
                        // Each row gets BatchChange as its callback, so an edit in one row can
                        // spread to every batch-flagged channel of all slots.
                        chGraph.BatchChenge = BatchChange;

                        // Suspended stays true while the row is filled from the model and is
                        // cleared just before the row is added to the list.
                        chGraph.Suspended = true;
                        chGraph.MainViewModel = this.ViewModel;
                        chGraph.GraphSetting = this.GraphSetting;
                        chGraph.Dispatcher = this.Dispatcher;
                        chGraph.Channel = ch;

                        //ボード名
                        chGraph.ModuleName = this.Slots[SlotNo].Module.Name;
                        //スロット
                        chGraph.SlotNoForView = (SlotNo + 1).ToString();
                        //ch
                        chGraph.ChNoForView = ch.ChNoForView;
                        // Bit rows show bit numbers 1 to 8 (iCh + 1); other rows have an empty bit
                        // text.
                        chGraph.BitNoForView = (ch.Type == ModuleRA30_105.TypeID) ? (iCh + 1).ToString() : string.Empty;
                        chGraph.ChNumberText = Channel.MakeChNumberText(chGraph.SlotNoForView, chGraph.ChNoForView, chGraph.BitNoForView);
                        chGraph.SlotIndex = this.SlotNo;
                        // ChIndex is the channel's own No, not its loop position. BitIndex is 0
                        // for non-bit channels and 0 to 7 for bit rows.
                        chGraph.ChIndex = ch.No;
                        chGraph.BitIndex = iCh;

                        //一括選択
                        chGraph.IsBatchChange = ChannelGraph.GetIsBatchChange(ch, iCh);
                        //有効
                        chGraph.Active = Convert.ToInt32(ch.Active);
                        //シート番号
                        chGraph.SheetNo = ch.SheetNo;
                        //グラフ割り当て
                        chGraph.Graph = ChannelGraph.GetGraphNo(ch, iCh);
                        // Index of the assigned area in GraphItems, or -1 when it is none of G1 to
                        // G18.
                        chGraph.GraphNoIndex = this.GraphItems.FindIndex(n => n.GraphNo == chGraph.Graph);
                        //波形表示
                        chGraph.WaveDisp = ChannelGraph.GetWaveDisp(ch, iCh);
                        //波形反転
                        chGraph.WaveInversion = ChannelGraph.GetWaveInversion(ch);

                        chGraph.Suspended = false;
                        listDatas.Add(chGraph);
                    }
                }
            }


            // The finished list is assigned once, so the grid gets a single change notification
            // for the whole set of rows.
            this.Chs = listDatas;
        }

        /// <summary>
        /// グラフ行RowSpan文字列更新
        /// </summary>
        private void UpdateGraphRowSpanString()
        {
            // Only RA30_105 modules use variable graph spans. Channels 0 and 1 are read and cast,
            // so such a module needs at least two RA30_105 channels.
            if (this.Slots[SlotNo].Module.Type != ModuleRA30_105.TypeID) return;

            ModuleRA30_105Channel.SettingUnitEnum ch1Unit
                = ((ModuleRA30_105Channel)this.Slots[SlotNo].Module.Channels[0]).SettingUnit;
            ModuleRA30_105Channel.SettingUnitEnum ch2Unit
                = ((ModuleRA30_105Channel)this.Slots[SlotNo].Module.Channels[1]).SettingUnit;

            // Each channel is either one 8-bit value, where a graph cell spans its 8 rows, or 8
            // separate bits, where each row has its own graph cell.
            if (ch1Unit == ch2Unit)
            {
                // Both channels in 8-bit mode give a single span of 8 for every graph cell; both
                // in another mode give a span of 1 per row.
                if (ch1Unit == ModuleRA30_105Channel.SettingUnitEnum._8bit)
                {
                    this.GraphRowSpan = "8";
                }
                else
                {
                    this.GraphRowSpan = "1";
                }
            }
            else
            {
                // Mixed modes list the spans cell by cell. With channel 0 in 8-bit mode, one span
                // of 8 is followed by eight spans of 1 (8 + 8 = 16 rows); otherwise channel 0's
                // eight single rows come first and channel 1's span of 8 comes last.
                if (ch1Unit == ModuleRA30_105Channel.SettingUnitEnum._8bit)
                {
                    this.GraphRowSpan = "8,1,1,1,1,1,1,1,1";
                }
                else
                {
                    this.GraphRowSpan = "1,1,1,1,1,1,1,1,8";
                }
            }

        }


        /// <summary>
        /// データグリッドRowの一括変更用のコンボボックス変更時処理
        /// </summary>
        /// <param name="target">変更カラム</param>
        /// <param name="value">変更後の値</param>
        private async void BatchChange(ColIndex target, object value)
        {
            // Runs over every slot, not only this grid's slot, and changes each channel whose
            // batch flag is set; slots holding the test module are skipped.
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                if (this.Slots[i].Module.Type != ModuleTestModule.TypeID)
                {
                    for (int c = 0; c < this.Slots[i].Module.Channels.Length; c++)
                    {
                        Channel ch = this.Slots[i].Module.Channels[c];
                        if (ch.IsBatchChange)
                        {
                            switch (target)
                            {
                                //シート
                                case ColIndex.Sheet:
                                    // Inactive channels are left unchanged; continue moves on to
                                    // the next channel.
                                    if (ch.Active == false) continue;

                                    ObservableCollection<Sheet> table;
                                    // The sheet table follows the current display state, not this
                                    // instance's IsSaisei flag.
                                    if (this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                                    {
                                        table = this.ViewModel.SheetSettingArrayReplay;
                                    }
                                    else
                                    {
                                        table = this.ViewModel.SheetSettingArray;
                                    }
                                    // waveCount is the number of waveforms the channel adds to a
                                    // sheet: 8 for RA30_105, 1 otherwise.
                                    int waveCount = 0;
                                    if (ch.Type == ModuleRA30_105.TypeID)
                                    {
                                        waveCount = 8;
                                    }
                                    else
                                    {
                                        waveCount = 1;
                                    }
                                    // value is a 1-based sheet number, so sheet n is table[n - 1].
                                    // The channel moves only if that sheet still has room, meaning
                                    // WaveCount + waveCount <= YTChartWaveNum; for example, an
                                    // RA30_105 channel fits only when WaveCount is at most
                                    // YTChartWaveNum - 8. A full sheet or a negative value leaves
                                    // SheetNo unchanged.
                                    if ((int)value > 0 && table[(int)value - 1].WaveCount <= (Constant.YTChartWaveNum - waveCount))
                                    {
                                        ch.SheetNo = (int)value;
                                    }
                                    else if ((int)value == 0)
                                    {
                                        // A value of 0 removes the channel from any sheet, with no
                                        // capacity check.
                                        ch.SheetNo = 0;
                                    }
                                    break;
                                //グラフ割り当て
                                case ColIndex.Graph:
                                    if (ch.Active == false) continue;

                                    // An RA30_105 channel in 1-bit mode is assigned bit by bit
                                    // (bit numbers 1 to 8), and only for bits whose own batch flag
                                    // is set. Any other channel, including RA30_105 in 8-bit mode,
                                    // gets one area for the whole channel.
                                    if (ch.Type == ModuleRA30_105.TypeID && ((ModuleRA30_105Channel)ch).SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        ModuleRA30_105Channel md = (ModuleRA30_105Channel)ch;
                                        if (md.ChannelCh1IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(1, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                        if (md.ChannelCh2IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(2, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                        if (md.ChannelCh3IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(3, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                        if (md.ChannelCh4IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(4, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                        if (md.ChannelCh5IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(5, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                        if (md.ChannelCh6IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(6, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                        if (md.ChannelCh7IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(7, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                        if (md.ChannelCh8IsBatchChange)
                                        {
                                            md.SetChannelAssignedAreaName(8, (GraphSetting.AreaName)value, this.GraphSetting);
                                        }
                                    }
                                    else
                                    {
                                        ch.SetAssignedAreaName((GraphSetting.AreaName)value, this.GraphSetting);
                                    }
                                    break;
                                //波形表示
                                case ColIndex.WaveDisp:
                                    if (ch.Active == false) continue;
                                    
                                    // For RA30_105, visibility is set on each flagged bit; for
                                    // other channels it is set on the channel as a whole. In both
                                    // cases ch.UpdateView follows.
                                    if (ch.Type == ModuleRA30_105.TypeID)
                                    {
                                        ModuleRA30_105Channel md = (ModuleRA30_105Channel)ch;
                                        if (md.ChannelCh1IsBatchChange) { md.ChannelCh1Visibility = (bool)value; }
                                        if (md.ChannelCh2IsBatchChange) { md.ChannelCh2Visibility = (bool)value; }
                                        if (md.ChannelCh3IsBatchChange) { md.ChannelCh3Visibility = (bool)value; }
                                        if (md.ChannelCh4IsBatchChange) { md.ChannelCh4Visibility = (bool)value; }
                                        if (md.ChannelCh5IsBatchChange) { md.ChannelCh5Visibility = (bool)value; }
                                        if (md.ChannelCh6IsBatchChange) { md.ChannelCh6Visibility = (bool)value; }
                                        if (md.ChannelCh7IsBatchChange) { md.ChannelCh7Visibility = (bool)value; }
                                        if (md.ChannelCh8IsBatchChange) { md.ChannelCh8Visibility = (bool)value; }
                                    }
                                    else
                                    {
                                        ch.ChannelVisibility = (bool)value;
                                    }
                                    ch.UpdateView();
                                    break;
                                //波形反転
                                case ColIndex.WaveInversion:
                                    if (ch.Active == false) continue;

                                    // Inversion is written only for channels that are not
                                    // RA30_105, not type 8 and not the test module; for all others
                                    // the value is ignored.
                                    if (ch.Type != ModuleRA30_105.TypeID && ch.Type != 8 && ch.Type != ModuleTestModule.TypeID)
                                    {
                                        ch.WaveInversion = (bool)value;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

        }

    }
    /// <summary>
    /// シート
    /// </summary>
    public class SheetItem
    {
        /// <summary>
        /// A sheet number paired with its display text.
        /// </summary>
        public int SheetNo { get; set; }
        public string SheetNoText { get; set; }
    }
    /// <summary>
    /// 波形表示
    /// </summary>
    public class WaveDispItem
    {
        /// <summary>
        /// WaveDisp is 0 for off and 1 for on, as listed in WaveDispItems.
        /// </summary>
        public int WaveDisp { get; set; }
        public string WaveDispText { get; set; }
    }
    /// <summary>
    /// 波形反転
    /// </summary>
    public class WaveInversionItem
    {
        /// <summary>
        /// WaveInversion is 0 for off and 1 for on, as listed in WaveInversionItems.
        /// </summary>
        public int WaveInversion { get; set; }
        public string WaveInversionText { get; set; }
    }
    /// <summary>
    /// グラフ割り当て
    /// </summary>
    public class GraphItem
    {
        /// <summary>
        /// A graph area paired with its label, as listed in GraphItems.
        /// </summary>
        public GraphSetting.AreaName GraphNo { get; set; }
        public string GraphNoText { get; set; }
    }
}
