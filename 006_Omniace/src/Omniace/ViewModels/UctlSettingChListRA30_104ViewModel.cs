/*
 * Builds and maintains the channel-list grid data for one RA30_104 module slot, and writes setting
 * changes for many channels at once to the device. The constructor copies each model channel of
 * Slots[SlotNo] into a ChannelRA30_104 row. It gives every row the UpdateView and BatchChange
 * callbacks, then sets the column read-only flags from the main view model's display state. Grid
 * events wire each row's value boxes and keep the input-range combo box list matched to the row's
 * BV. The select-all and release-all events set IsBatchChange on the model channels, and
 * BatchChange sends an M04 command to each flagged RA30_104 channel in every slot, retrying while
 * the device answers busy.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.RA3100Event;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// An instance serves one slot of Slots. A negative SlotNo gives a grid with column headers and
    /// no rows, and every member that indexes Slots by SlotNo checks for that case first.
    /// </summary>
    public class UctlSettingChListRA30_104ViewModel : ViewModelBase
    {
        /// <summary>
        /// Column positions of the channel grid in display order, so BundleCheck is 0 and
        /// LowpassFilter is 8. DataGrid104_LoadedRow reads cells 6 and 7 by number, which are
        /// CALValue and RFine here. BatchChange takes a member of this enum to choose which field
        /// of the M04 command it fills, so reordering the members changes both.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck,
            Ch,
            Input,
            BV,
            InputRange,
            CAL,
            CALValue,
            RFine,
            LowpassFilter
        }

        /// <summary>
        /// Handed to every row built in MakeDataGridData.
        /// </summary>
        private CoreDispatcher Dispatcher;

        public MainPageViewModel ViewModel;

        /// <summary>
        /// Indexed by zero-based slot number. BatchChange walks all Constant.SlotNum entries; the
        /// other members use only Slots[SlotNo].
        /// </summary>
        private Slot[] Slots;

        /// <summary>
        /// Zero-based slot this grid shows; -1 or any other negative value means no slot. The title
        /// and the channel numbers shown to the user add one.
        /// </summary>
        private int SlotNo;

        private bool IsSaisei;

        /// <summary>
        /// Each entry pairs an enum value with its display text. Texts that are not written
        /// literally are loaded from the app resources when the instance is built.
        /// </summary>
        public List<InputRA30_104> InputItems { get; set; } = new List<InputRA30_104>
        {
            new InputRA30_104() {Input = ModuleRA30_104Channel.InputEnum.GND, InputText = "GND"},
            new InputRA30_104() {Input = ModuleRA30_104Channel.InputEnum.STRAIN, InputText = ResourceLoader.GetForViewIndependentUse().GetString("Strain")}
        };

        /// <summary>
        /// The BV chosen here decides which range list UpdateInputRangeItem gives the row's combo
        /// box.
        /// </summary>
        public List<BVRA30_104> BVItems { get; set; } = new List<BVRA30_104>
        {
            new BVRA30_104() {BV = ModuleRA30_104Channel.BVEnum.BV0_5Vrms, BVText = "0.5 Vrms"},
            new BVRA30_104() {BV = ModuleRA30_104Channel.BVEnum.BV2Vrms, BVText = "2 Vrms"}
        };

        /// <summary>
        /// Plus and Minus are the two values that BatchChange swaps for channels with WaveInversion
        /// set.
        /// </summary>
        public List<CALRA30_104> CALItems { get; set; } = new List<CALRA30_104>
        {
            new CALRA30_104() { CAL = ModuleRA30_104Channel.CALEnum.OFF, CALText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new CALRA30_104() { CAL = ModuleRA30_104Channel.CALEnum.Plus, CALText = "+"},
            new CALRA30_104() { CAL = ModuleRA30_104Channel.CALEnum.Minus, CALText = "-"}
        };

        /// <summary>
        /// Range choices offered when BV is 0.5 Vrms. The enum values match InputRange2VrmsItems
        /// and only the labels differ, by a factor of four: G2000_500 reads "2000 με" here and "500
        /// με" there. These list instances are shared by every row and set as combo box ItemsSource
        /// in UpdateInputRangeItem.
        /// </summary>
        public List<InputRangeRA30_104> InputRange0_5VrmsItems = new List<InputRangeRA30_104>
        {
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G2000_500, InputRangeText = "2000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G4000_1000, InputRangeText = "4000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G8000_2000, InputRangeText = "8000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G20000_5000, InputRangeText = "20000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G40000_10000, InputRangeText = "40000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G80000_20000, InputRangeText = "80000 με"}
        };

        /// <summary>
        /// Range labels for BV 2 Vrms, in the same order and with the same enum values as the 0.5
        /// Vrms list.
        /// </summary>
        public List<InputRangeRA30_104> InputRange2VrmsItems = new List<InputRangeRA30_104>
        {
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G2000_500, InputRangeText = "500 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G4000_1000, InputRangeText = "1000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G8000_2000, InputRangeText = "2000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G20000_5000, InputRangeText = "5000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G40000_10000, InputRangeText = "10000 με"},
            new InputRangeRA30_104() {InputRange = ModuleRA30_104Channel.InputRangeEnum.G80000_20000, InputRangeText = "20000 με"}
        };

        public List<LowpassFilterRA30_104> LowpassFilterItems { get; set; } = new List<LowpassFilterRA30_104>
        {
            new LowpassFilterRA30_104() {LowpassFilter = ModuleRA30_104Channel.LowpassFilterEnum.OFF, LowpassFilterText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_") },
            new LowpassFilterRA30_104() {LowpassFilter = ModuleRA30_104Channel.LowpassFilterEnum.F10Hz, LowpassFilterText = "10 Hz"},
            new LowpassFilterRA30_104() {LowpassFilter = ModuleRA30_104Channel.LowpassFilterEnum.F30Hz, LowpassFilterText = "30 Hz"},
            new LowpassFilterRA30_104() {LowpassFilter = ModuleRA30_104Channel.LowpassFilterEnum.F100Hz, LowpassFilterText = "100 Hz"},
            new LowpassFilterRA30_104() {LowpassFilter = ModuleRA30_104Channel.LowpassFilterEnum.F300Hz, LowpassFilterText = "300 Hz"}
        };

        /// <summary>
        /// Set in MakeDataGridData, so column headers show only on the empty grid that has no slot.
        /// </summary>
        private DataGridHeadersVisibility _HeaderVisibility;
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set => SetProperty(ref _HeaderVisibility, value);
        }

        private DataGridLength _ChHeaderWidth;
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set => SetProperty(ref _ChHeaderWidth, value);
        }

        private string _TitleText;
        public string TitleText
        {
            get { return _TitleText; }
            set => SetProperty(ref _TitleText, value);
        }

        /// <summary>
        /// Row objects in the same order as the grid rows, since the handlers index it with a
        /// cell's RowIndex. It stays null when SlotNo is negative.
        /// </summary>
        private List<ChannelRA30_104> _Chs;
        public List<ChannelRA30_104> Chs
        {
            get { return _Chs; }
            set => SetProperty(ref _Chs, value);
        }

        #region 一括変更可・不可

        /// <summary>
        /// UpdateIsReadOnly sets each of these flags to the same value: true unless the display
        /// state is Setting.
        /// </summary>
        private bool _InputColIsReadOnly;
        public bool InputColIsReadOnly
        {
            get => _InputColIsReadOnly;
            set => SetProperty(ref _InputColIsReadOnly, value);
        }

        private bool _BVColIsReadOnly;
        public bool BVColIsReadOnly
        {
            get => _BVColIsReadOnly;
            set => SetProperty(ref _BVColIsReadOnly, value);
        }

        private bool _CALColIsReadOnly;
        public bool CALColIsReadOnly
        {
            get => _CALColIsReadOnly;
            set => SetProperty(ref _CALColIsReadOnly, value);
        }

        private bool _CALValueColIsReadOnly;
        public bool CALValueColIsReadOnly
        {
            get => _CALValueColIsReadOnly;
            set => SetProperty(ref _CALValueColIsReadOnly, value);
        }

        private bool _InputRangeColIsReadOnly;
        public bool InputRangeColIsReadOnly
        {
            get => _InputRangeColIsReadOnly;
            set => SetProperty(ref _InputRangeColIsReadOnly, value);
        }

        private bool _LowpassFilterColIsReadOnly;
        public bool LowpassFilterColIsReadOnly
        {
            get => _LowpassFilterColIsReadOnly;
            set => SetProperty(ref _LowpassFilterColIsReadOnly, value);
        }

        private bool _RFineColIsReadOnly;
        public bool RFineColIsReadOnly
        {
            get => _RFineColIsReadOnly;
            set => SetProperty(ref _RFineColIsReadOnly, value);
        }

        #endregion

        /// <summary>
        /// isSaisei picks which pair of select-all and release-all events to subscribe to: the
        /// _Saisei pair or the _Monitor pair. Rows are built before the read-only flags are set,
        /// and the flags are set once here from the current display state.
        /// </summary>
        public UctlSettingChListRA30_104ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            ViewModel = viewModel;

            Dispatcher = dispatcher;

            Slots = slots;

            SlotNo = slotNo;

            IsSaisei = isSaisei;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            if (isSaisei)
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;

                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;

                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }

            // MakeDataGridData reads Slots[SlotNo], so Slots and SlotNo must already be stored.
            MakeDataGridData();

            UpdateIsReadOnly();
        }

        /// <summary>
        /// Removes the handlers from both the _Saisei and _Monitor event pairs, because the
        /// constructor added them to only one pair, chosen by isSaisei. It then disposes every row
        /// object, skipping null entries.
        /// </summary>
        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

                ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;

                ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;

                ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;

                ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        #region event

        /// <summary>
        /// Runs as each grid row loads. The value boxes in the CALValue cell (6) and the RFine cell
        /// (7) are the first child of each cell's panel. Their jog-dial and after-input handlers
        /// are bound to the ChannelRA30_104 at the row's index, so Chs order must match row order.
        /// </summary>
        public void DataGrid104_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            ((UctlInputValueBox)((Panel)e.Row.Cells[7]).Children[0]).JogdialRotationChangedHandler = new JogdialRotationChangedHandler(Chs[e.Row.Cells[0].RowIndex].RFine_JogdialRotationChanged);

            ((UctlInputValueBox)((Panel)e.Row.Cells[7]).Children[0]).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(Chs[e.Row.Cells[0].RowIndex].RFine_InputValuePanelAfterProc);

            ((UctlInputValueBox)((Panel)e.Row.Cells[6]).Children[0]).JogdialRotationChangedHandler = new JogdialRotationChangedHandler(Chs[e.Row.Cells[0].RowIndex].CALValue_JogdialRotationChanged);

            ((UctlInputValueBox)((Panel)e.Row.Cells[6]).Children[0]).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(Chs[e.Row.Cells[0].RowIndex].CALValue_InputValuePanelAfterProc);

            // Fills the new row's range combo box with the list for that channel's BV, so the
            // labels match the BV from the first display.
            UpdateInputRangeItem(e.Row, Chs[e.Row.Cells[0].RowIndex].BV);
        }

        /// <summary>
        /// Only a BV edit made in the Setting display state has an effect: it swaps the row's range
        /// combo box list to match the new BV. Edits to other columns, edits in other states and a
        /// grid whose Rows is null return with no effect.
        /// </summary>
        public void DataGrid104_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting)
            {
                return;
            }

            if (((UctlDataGrid)sender).Rows == null)
            {
                return;
            }

            // BVを変更した場合
            if (e.Cell.ColumnIndex == (int)ColIndex.BV)
            {
                // The row is found by the edited cell's RowIndex, and the BV is read from the row
                // object at that same index.
                UpdateInputRangeItem(((UctlDataGrid)sender).Rows[e.Cell.RowIndex], Chs[e.Cell.RowIndex].BV);
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Clears IsBatchChange on every model channel of this slot. It does so only when the
        /// selected pivot page is the RA30_104 page for the current mode (Replay or not), the
        /// instance has a slot and that slot holds an RA30_104 module. The check does not involve
        /// the slot number, so any instance that has a slot reacts when that page is selected. The
        /// rows get the new flag when UpdateView next copies it.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_104, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && !(SlotNo is -1))
            {
                Slot slot = Slots[SlotNo];

                if (slot.Module.Type == (int)Constant.ModuleType.RA30_104)
                {
                    foreach (Modules.Channel channel in slot.Module.Channels)
                    {
                        channel.IsBatchChange = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as the release handler, but sets IsBatchChange to true, which marks every
        /// channel of this slot for the next BatchChange.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_104, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && !(SlotNo is -1))
            {
                Slot slot = Slots[SlotNo];

                if (slot.Module.Type == (int)Constant.ModuleType.RA30_104)
                {
                    foreach (Modules.Channel channel in slot.Module.Channels)
                    {
                        channel.IsBatchChange = true;
                    }
                }
            }
        }

        #endregion

        #region スレッドセーフでない関数

        /// <summary>
        /// The Suspended entry added here and removed at the end brackets the combo box swap for
        /// the row's channel. RemoveAt(0) takes off a single entry, so nested brackets stay
        /// balanced. A BV value outside the two cases leaves the list unchanged.
        /// </summary>
        private void UpdateInputRangeItem(UctlDataGridRow row, ModuleRA30_104Channel.BVEnum bv)
        {
            Chs[row.Cells[0].RowIndex].Suspended.Add(true);

            switch (bv)
            {
                case ModuleRA30_104Channel.BVEnum.BV0_5Vrms:
                    foreach (UIElement child in ((Panel)row.Cells[(int)ColIndex.InputRange]).Children)
                    {
                        if (child is ComboBox)
                        {
                            // Assigning a new ItemsSource can clear the combo box selection and
                            // push that change through its binding, so the range is read first and
                            // written back afterward. Both lists hold the same enum values, so the
                            // stored range survives a BV change and only its label changes; for
                            // example, G4000_1000 goes from "4000 με" to "1000 με".
                            ModuleRA30_104Channel.InputRangeEnum temp = Chs[row.Cells[0].RowIndex].InputRange;

                            ((ComboBox)child).ItemsSource = InputRange0_5VrmsItems;

                            Chs[row.Cells[0].RowIndex].InputRange = temp;
                        }
                    }
                    break;

                case ModuleRA30_104Channel.BVEnum.BV2Vrms:
                    foreach (UIElement child in ((Panel)row.Cells[(int)ColIndex.InputRange]).Children)
                    {
                        if (child is ComboBox)
                        {
                            // Same save-and-restore as in the 0.5 Vrms case.
                            ModuleRA30_104Channel.InputRangeEnum temp = Chs[row.Cells[0].RowIndex].InputRange;

                            ((ComboBox)child).ItemsSource = InputRange2VrmsItems;

                            Chs[row.Cells[0].RowIndex].InputRange = temp;
                        }
                    }
                    break;
            }

            Chs[row.Cells[0].RowIndex].Suspended.RemoveAt(0);
        }

        /// <summary>
        /// Copies the current state of every model channel in this slot back into its row object,
        /// with a Suspended entry around each row. Rows call it through the UpdateView delegate set
        /// in MakeDataGridData. It does nothing when there is no slot or when the slot's module is
        /// not an RA30_104, and that check also guards the casts below.
        /// </summary>
        private void UpdateView()
        {
            if (SlotNo < 0)
            {
                return;
            }

            if (Slots[SlotNo].Module.Type == (int)Constant.ModuleType.RA30_104)
            {
                for (int ch = 0; ch < Chs.Count; ch++)
                {
                    Chs[ch].Suspended.Add(true);

                    // IsBatchChange is copied here too, so select-all and release-all changes made
                    // on the model channels reach the rows.
                    Chs[ch].IsBatchChange = ((ModuleRA30_104Channel)Chs[ch].Channel).IsBatchChange;

                    Chs[ch].Input = ((ModuleRA30_104Channel)Chs[ch].Channel).Input;

                    Chs[ch].BV = ((ModuleRA30_104Channel)Chs[ch].Channel).BV;

                    // The CAL shown comes from GetCalOnWaveInversion rather than a plain field.
                    // BatchChange, going the other way, swaps Plus and Minus for channels whose
                    // WaveInversion is set.
                    Chs[ch].CAL = ((ModuleRA30_104Channel)Chs[ch].Channel).GetCalOnWaveInversion();

                    // The row holds CALValue as a double, so the model's value is converted on the
                    // way in.
                    Chs[ch].CALValue = Convert.ToDouble(((ModuleRA30_104Channel)Chs[ch].Channel).GetCALValue());

                    Chs[ch].CALValueLowerLimit = ((ModuleRA30_104Channel)Chs[ch].Channel).CalValueLowerLimit;

                    Chs[ch].CALValueUpperLimit = ((ModuleRA30_104Channel)Chs[ch].Channel).CalValueUpperLimit;

                    // The CAL value shows 4 decimals as a double; the format, type and decimal place
                    // must agree. (Another model's mV/V conversion showed it as a whole number; this
                    // model's ConversionTypeEnum has only None, Correnction and Points.)
                    Chs[ch].CALValueFormat = "F4";

                    Chs[ch].CALValueType = UctlInputValueBox.InputValueTypeEnum.Double;

                    Chs[ch].CALValueDecimalPlace = 4;

                    // Both value boxes take the channel's SI prefixes, and the row takes the
                    // channel's unit text.
                    Chs[ch].CALValueSIPrefixes = Chs[ch].Channel.ValueSIPrefixes;

                    Chs[ch].InputRange = ((ModuleRA30_104Channel)Chs[ch].Channel).InputRange;

                    Chs[ch].LowpassFilter = ((ModuleRA30_104Channel)Chs[ch].Channel).LowpassFilter;

                    Chs[ch].RFine = ((ModuleRA30_104Channel)Chs[ch].Channel).GetRFine();

                    Chs[ch].RFineLowerLimit = ((ModuleRA30_104Channel)Chs[ch].Channel).RFineLowerLimit;

                    Chs[ch].RFineUpperLimit = ((ModuleRA30_104Channel)Chs[ch].Channel).RFineUpperLimit;

                    // Fine balance shows 4 decimals (1 decimal only under another model's mV/V
                    // conversion, which this model does not have).
                    Chs[ch].RFineFormat = "F4";

                    Chs[ch].RFineDecimalPlace = 4;

                    Chs[ch].RFineSIPrefixes = Chs[ch].Channel.ValueSIPrefixes;

                    Chs[ch].Unit = Chs[ch].Channel.UnitText;

                    Chs[ch].Suspended.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Builds one row object per channel of Slots[SlotNo] and assigns the whole list to Chs in
        /// one step at the end, so the grid gets a single change notification with every row
        /// filled. Without a slot it only sets the Ch column width and shows column headers,
        /// leaving TitleText and Chs unset.
        /// </summary>
        private void MakeDataGridData()
        {
            // CH列の最小幅設定
            ChHeaderWidth = new DataGridLength(60);

            if (SlotNo < 0)
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;

                return;
            }

            // Headers are hidden once a slot exists. The title below reads, for example, "Slot3 N"
            // for SlotNo 2 and module name N.
            HeadersVisibility = DataGridHeadersVisibility.None;

            // スロット番号とモジュール名表示
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;

            List<ChannelRA30_104> chs = new List<ChannelRA30_104>();

            foreach (Modules.Channel channel in Slots[SlotNo].Module.Channels)
            {
                ChannelRA30_104 ch = new ChannelRA30_104();

                // Each row keeps two callbacks into this instance: UpdateView refreshes it from
                // the model, and BatchChenge runs a batch write for one column.
                ch.UpdateView = UpdateView;
                ch.BatchChenge = BatchChange;

                // This Suspended entry spans the property assignments below and is removed just
                // before the row is added, so a finished row ends with the same Suspended count it
                // started with.
                ch.Suspended.Add(true);

                ch.MainControl = ViewModel.MainControl;

                ch.Dispatcher = Dispatcher;

                ch.Channel = channel;

                ch.SlotNoForView = (SlotNo + 1).ToString();

                ch.SlotIndex = SlotNo;

                ch.ChNoForView = channel.ChNoForView.ToString();

                ch.ChNumberText = Modules.Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);

                // ChIndex takes the model channel's No, while row order follows the order of
                // Module.Channels.
                ch.ChIndex = channel.No;

                ch.IsBatchChange = channel.IsBatchChange;

                ch.Group = channel.Group;

                ch.Input = ((ModuleRA30_104Channel)channel).Input;

                // Both range lists are handed to the row; the combo box itself gets one of them in
                // UpdateInputRangeItem.
                ch.InputRange0_5VrmsItems = InputRange0_5VrmsItems;

                ch.InputRange2VrmsItems = InputRange2VrmsItems;

                ch.BV = ((ModuleRA30_104Channel)channel).BV;

                ch.CAL = ((ModuleRA30_104Channel)channel).GetCalOnWaveInversion();

                ch.CALValue = Convert.ToDouble(((ModuleRA30_104Channel)channel).GetCALValue());

                ch.CALValueLowerLimit = ((ModuleRA30_104Channel)channel).CalValueLowerLimit;

                ch.CALValueUpperLimit = ((ModuleRA30_104Channel)channel).CalValueUpperLimit;

                // These format values match the ones UpdateView writes, so a refresh keeps the
                // same four-decimal display.
                ch.CALValueFormat = "F4";

                ch.CALValueType = UctlInputValueBox.InputValueTypeEnum.Double;

                ch.CALValueDecimalPlace = 4;

                ch.CALValueSIPrefixes = channel.ValueSIPrefixes;

                ch.InputRange = ((ModuleRA30_104Channel)channel).InputRange;

                ch.LowpassFilter = ((ModuleRA30_104Channel)channel).LowpassFilter;

                ch.RFine = ((ModuleRA30_104Channel)channel).GetRFine();

                ch.RFineLowerLimit = ((ModuleRA30_104Channel)channel).RFineLowerLimit;

                ch.RFineUpperLimit = ((ModuleRA30_104Channel)channel).RFineUpperLimit;

                ch.RFineFormat = "F4";

                ch.RFineDecimalPlace = 4;

                ch.RFineSIPrefixes = channel.ValueSIPrefixes;

                ch.Unit = channel.UnitText;

                ch.Suspended.RemoveAt(0);

                chs.Add(ch);
            }

            Chs = chs;
        }

        /// <summary>
        /// All seven edit columns follow one rule: editable only while the display state is
        /// Setting, and read-only in any other state, such as Record or Replay. The rule is applied
        /// only when this runs, and the constructor calls it once.
        /// </summary>
        private void UpdateIsReadOnly()
        {
            InputColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            BVColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            CALColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            CALValueColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            RFineColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
        }

        #endregion

        #region スレッドセーフなメソッド

        /// <summary>
        /// Writes one column value to every RA30_104 channel marked IsBatchChange in all slots, not
        /// only this grid's slot. The Setting target of the record-prohibited flag is raised to 1
        /// before the try and lowered to 0 in the finally. A progress dialog shows while the
        /// channels are sent one at a time. The method is async void, so the row that calls it
        /// through BatchChenge cannot await it.
        /// </summary>
        private async void BatchChange(ColIndex target, object value)
        {
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));

            UctlMessageDialogBox message = null;
            try
            {
                message = new UctlMessageDialogBox();
                message.Initialize(ViewModel);

                message.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                // Slots whose module Type is 12 are skipped as a whole. In the other slots, each
                // channel's own Type must be RA30_104 and its IsBatchChange must be true.
                for (int slotNo = 0; slotNo < Constant.SlotNum; slotNo++)
                {
                    if (Slots[slotNo].Module.Type != 12)
                    {
                        for (int chNo = 0; chNo < Slots[slotNo].Module.Channels.Length; chNo++)
                        {
                            Modules.Channel channel = Slots[slotNo].Module.Channels[chNo];

                            if ((channel.Type == (int)Constant.ModuleType.RA30_104) && (channel.IsBatchChange == true))
                            {
                                ComRACentral.CmdResult cmdResult;

                                // Every case sends command M04 with ten comma-separated fields:
                                // the slot number and channel number, both one-based, then one
                                // value in a fixed position, with the other fields empty. The
                                // positions are InputRange 4, Input 5, LowpassFilter 6, CAL 7,
                                // CALValue 8, RFine 9 and BV 10; field 3 is never filled here. For
                                // slot index 0, channel index 2 and value 1, Input sends
                                // "1,3,,,1,,,,,".
                                switch (target)
                                {
                                    case ColIndex.Input:
                                        // The send repeats while the device answers NAK with code
                                        // BSY, waiting 100 ms after each try. Any other answer, or
                                        // a null result, moves on to the next channel. If the
                                        // display state is Record, the break leaves this do loop
                                        // before sending, so the channel is skipped with no retry.
                                        do
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                                break;
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, ((slotNo + 1) + "," + (chNo + 1) + ",,," + ((int)value) + ",,,,,"));
                                            await Task.Delay(100);
                                        }
                                        while (cmdResult != null && cmdResult.Ret == ComRACentral.CmdResult.Result.NAK && cmdResult.CmdCode == ComRACentral.CommandCode.BSY);
                                        break;

                                    case ColIndex.BV:
                                        do
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                                break;
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, ((slotNo + 1) + "," + (chNo + 1) + ",,,,,,,," + ((int)value)));
                                            await Task.Delay(100);
                                        }
                                        while (cmdResult != null && cmdResult.Ret == ComRACentral.CmdResult.Result.NAK && cmdResult.CmdCode == ComRACentral.CommandCode.BSY);
                                        break;

                                    case ColIndex.InputRange:
                                        do
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                                break;
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, ((slotNo + 1) + "," + (chNo + 1) + ",," + ((int)value) + ",,,,,,"));
                                            // The InputRange, CAL, CALValue, RFine and
                                            // LowpassFilter writes wait 200 ms between tries,
                                            // twice the wait used for Input and BV.
                                            await Task.Delay(200);
                                        }
                                        while (cmdResult != null && cmdResult.Ret == ComRACentral.CmdResult.Result.NAK && cmdResult.CmdCode == ComRACentral.CommandCode.BSY);
                                        break;

                                    case ColIndex.CAL:
                                        do
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                                break;
                                            // For channels with WaveInversion set, Plus and Minus
                                            // are swapped before sending; OFF is sent unchanged.
                                            ModuleRA30_104Channel.CALEnum calEnum = (ModuleRA30_104Channel.CALEnum)value;

                                            if (Slots[slotNo].Module.Channels[chNo].WaveInversion == true)
                                            {
                                                if (calEnum == ModuleRA30_104Channel.CALEnum.Minus)
                                                {
                                                    calEnum = ModuleRA30_104Channel.CALEnum.Plus;
                                                }
                                                else if (calEnum == ModuleRA30_104Channel.CALEnum.Plus)
                                                {
                                                    calEnum = ModuleRA30_104Channel.CALEnum.Minus;
                                                }
                                            }

                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, ((slotNo + 1) + "," + (chNo + 1) + ",,,,," + ((int)calEnum) + ",,,"));
                                            await Task.Delay(200);
                                        }
                                        while (cmdResult != null && cmdResult.Ret == ComRACentral.CmdResult.Result.NAK && cmdResult.CmdCode == ComRACentral.CommandCode.BSY);
                                        break;

                                    case ColIndex.CALValue:
                                        do
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                                break;
                                            // The shown value is divided by the channel's
                                            // conversion gain in decimal arithmetic, cut toward
                                            // zero to a whole number and then clamped. For value
                                            // 1.5 and gain 0.001 this gives 1500. A gain of zero
                                            // makes the decimal division throw, and the exception
                                            // lands in the catch below.
                                            double calValueValue = Convert.ToDouble(((decimal)((double)value) / (decimal)Slots[slotNo].Module.Channels[chNo].ConversionSetting.GetGain()));

                                            calValueValue = Math.Truncate(calValueValue);

                                            // Clamping uses the static Base limits, not the
                                            // per-channel CalValueLowerLimit and
                                            // CalValueUpperLimit that the row shows.
                                            if (calValueValue > ModuleRA30_104Channel.BaseCalValueUpperLimit)
                                            {
                                                calValueValue = ModuleRA30_104Channel.BaseCalValueUpperLimit;
                                            }
                                            else if (ModuleRA30_104Channel.BaseCalValueLowerLimit > calValueValue)
                                            {
                                                calValueValue = ModuleRA30_104Channel.BaseCalValueLowerLimit;
                                            }

                                            // After truncation calValueValue is a whole number, so
                                            // the text written has no fractional part.
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, ((slotNo + 1) + "," + (chNo + 1) + ",,,,,," + calValueValue.ToString() + ",,"));
                                            await Task.Delay(200);
                                        }
                                        while (cmdResult != null && cmdResult.Ret == ComRACentral.CmdResult.Result.NAK && cmdResult.CmdCode == ComRACentral.CommandCode.BSY);
                                        break;

                                    case ColIndex.RFine:
                                        do
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                                break;
                                            // Uses the same gain division as CALValue, flips the
                                            // sign for inverted channels, truncates toward zero to
                                            // one decimal and clamps to the Base RFine limits. For
                                            // 0.1257 with gain 0.01 and WaveInversion set, the
                                            // steps give 12.57, then -12.57, then
                                            // Math.Truncate(-125.7) / 10 = -12.5. InvariantCulture
                                            // keeps the decimal separator a period whatever the UI
                                            // culture.
                                            double rfineValue = Convert.ToDouble((decimal)((double)value) / (decimal)Slots[slotNo].Module.Channels[chNo].ConversionSetting.GetGain()) * (Slots[slotNo].Module.Channels[chNo].WaveInversion ? -1 : 1);

                                            rfineValue = Math.Truncate(rfineValue * 10) / 10;

                                            if (rfineValue > ModuleRA30_104Channel.BaseRFineUpperLimit)
                                            {
                                                rfineValue = ModuleRA30_104Channel.BaseRFineUpperLimit;
                                            }
                                            else if (rfineValue < ModuleRA30_104Channel.BaseRFineLowerLimit)
                                            {
                                                rfineValue = ModuleRA30_104Channel.BaseRFineLowerLimit;
                                            }

                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, ((slotNo + 1) + "," + (chNo + 1) + ",,,,,,," + rfineValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","));
                                            await Task.Delay(200);
                                        }
                                        while (cmdResult != null && cmdResult.Ret == ComRACentral.CmdResult.Result.NAK && cmdResult.CmdCode == ComRACentral.CommandCode.BSY);
                                        break;

                                    case ColIndex.LowpassFilter:
                                        do
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                                break;
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, ((slotNo + 1) + "," + (chNo + 1) + ",,,," + ((int)value) + ",,,,"));
                                            await Task.Delay(200);
                                        }
                                        while (cmdResult != null && cmdResult.Ret == ComRACentral.CmdResult.Result.NAK && cmdResult.CmdCode == ComRACentral.CommandCode.BSY);
                                        break;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // The dialog is closed and the flag released when the loops finish. An exception ends
                // the batch; the dialog is still closed and the closing write is still made.
                message?.CloseDialog();

                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
            }
        }

        #endregion
    }
}
