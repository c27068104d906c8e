/*
 * Drives a channel-settings grid for one slot of the Slots array. It builds one ChannelRA30_109_1
 * row object per channel of that slot's module and keeps each row's combo boxes and cell states in
 * step with the row's sensor, gain and sensitivity. The constructor subscribes to the shared
 * MainPageViewModel's events, builds Chs and sets the column read-only flags; Dispose undoes the
 * subscriptions and disposes the rows. The grid calls back into DataGrid109_1_LoadedRow and
 * DataGrid109_1_CellValueChanged, and both rebuild a row's nine input-range choices through
 * UpdateInputRangeItem. Each row also receives UpdateView and BatchChange as delegates, so an edit
 * can be pushed as M09 commands to every marked channel in all slots.
 */
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Omniace.ViewModels
{
    public class UctlSettingChListRA30_109_1ViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed on to each row in MakeDataGridData and not used directly in this class.
        /// </summary>
        CoreDispatcher Dispatcher;
        /// <summary>
        /// Shared main view model. Its events are subscribed in the constructor and detached in
        /// Dispose, and its GUIDisplayState decides both which columns are editable and whether
        /// batch commands are sent.
        /// </summary>
        public MainPageViewModel ViewModel;
        /// <summary>
        /// Indexed by SlotNo here and by every index from 0 to Constant.SlotNum - 1 in BatchChange,
        /// so it must hold at least Constant.SlotNum entries.
        /// </summary>
        Slot[] Slots;
        /// <summary>
        /// Zero-based slot index. A negative value means no slot (the handlers test for -1); in
        /// that case MakeDataGridData builds only the header row and leaves Chs null.
        /// </summary>
        int SlotNo;
        /// <summary>
        /// Chooses whether the all-choice and all-release handlers attach to the _Saisei or the
        /// _Monitor events; Dispose reads it again to detach from the same pair.
        /// </summary>
        bool IsSaisei;

        // コントロールと接続するプロパティ
        private DataGridHeadersVisibility _HeaderVisibility; public DataGridHeadersVisibility HeadersVisibility { get => _HeaderVisibility; set => SetProperty(ref _HeaderVisibility, value); }
        private DataGridLength _ChHeaderWidth; public DataGridLength ChHeaderWidth { get => _ChHeaderWidth; set => SetProperty(ref _ChHeaderWidth, value); }
        private string _TitleText; public string TitleText { get => _TitleText; set => SetProperty(ref _TitleText, value); }
        /// <summary>
        /// Row handlers index this list by the grid's row index, so its order must match the order
        /// of the grid rows.
        /// </summary>
        private List<ChannelRA30_109_1> _Chs; public List<ChannelRA30_109_1> Chs { get => _Chs; set => SetProperty(ref _Chs, value); }
        /// <summary>
        /// These five read-only flags are always set together by UpdateIsReadOnly and always hold
        /// the same value.
        /// </summary>
        private bool _InputModeColIsReadOnly; public bool InputModeColIsReadOnly { get => _InputModeColIsReadOnly; set => SetProperty(ref _InputModeColIsReadOnly, value); }
        private bool _SensorColIsReadOnly; public bool SensorColIsReadOnly { get => _SensorColIsReadOnly; set => SetProperty(ref _SensorColIsReadOnly, value); }
        private bool _ChargeConverterGainColIsReadOnly; public bool ChargeConverterGainColIsReadOnly { get => _ChargeConverterGainColIsReadOnly; set => SetProperty(ref _ChargeConverterGainColIsReadOnly, value); }
        private bool _SensorSensitivityColIsReadOnly; public bool SensorSensitivityColIsReadOnly { get => _SensorSensitivityColIsReadOnly; set => SetProperty(ref _SensorSensitivityColIsReadOnly, value); }
        private bool _InputRangeColIsReadOnly; public bool InputRangeColIsReadOnly { get => _InputRangeColIsReadOnly; set => SetProperty(ref _InputRangeColIsReadOnly, value); }

        /// <summary>
        /// CellValueChanged turns a non-OFF InputMode into a PhysicalQuantityEnum by subtracting
        /// one from its underlying value, so any mode added here needs a matching physical quantity
        /// one step below it.
        /// </summary>
        public List<InputModeRA30_109> InputModeItems { get; set; } = new List<InputModeRA30_109>
        {
            new InputModeRA30_109{ InputMode = ModuleRA30_109Channel.InputModeEnum.OFF, InputModeText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_") },
            new InputModeRA30_109{ InputMode = ModuleRA30_109Channel.InputModeEnum.Acceleration, InputModeText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-109PhysicalQuantityEnum_Acceleration") },
            new InputModeRA30_109{ InputMode = ModuleRA30_109Channel.InputModeEnum.Velocity, InputModeText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-109PhysicalQuantityEnum_Velocity") },
            new InputModeRA30_109{ InputMode = ModuleRA30_109Channel.InputModeEnum.Displacement, InputModeText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-109PhysicalQuantityEnum_Displacement") },
        };
        /// <summary>
        /// UpdateCell and UpdateInputRangeItem branch only on these two sensor values. Any other
        /// value leaves the gain cell unchanged and uses a range multiplier of 1.
        /// </summary>
        public List<SensorRA30_109> SensorItems { get; set; } = new List<SensorRA30_109>
        {
            new SensorRA30_109{ Sensor = ModuleRA30_109Channel.SensorEnum.Preamp, SensorText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-109SensorEnum_Preamp") },
            new SensorRA30_109{ Sensor = ModuleRA30_109Channel.SensorEnum.ChargeConverter, SensorText = "Charge Conv." },
        };
        /// <summary>
        /// UpdateInputRangeItem maps these three gains to range multipliers of 100, 1000 and 10000,
        /// in the same order as listed here.
        /// </summary>
        public List<ChargeConverterGainRA30_109> ChargeConverterGainItems = new List<ChargeConverterGainRA30_109>
        {
            new ChargeConverterGainRA30_109{ ChargeConverterGain = ModuleRA30_109Channel.ChargeConverterGainEnum.G0_1mVpC, ChargeConverterGainText = "0.1 mV/pC" },
            new ChargeConverterGainRA30_109{ ChargeConverterGain = ModuleRA30_109Channel.ChargeConverterGainEnum.G1mVpC, ChargeConverterGainText = "1 mV/pC" },
            new ChargeConverterGainRA30_109{ ChargeConverterGain = ModuleRA30_109Channel.ChargeConverterGainEnum.G10mVpC, ChargeConverterGainText = "10 mV/pC" },
        };

        /// <summary>
        /// Handlers are attached before the grid data is built. UpdateIsReadOnly reads
        /// GUIDisplayState only here, so the read-only flags reflect the state at the moment of
        /// construction.
        /// </summary>
        public UctlSettingChListRA30_109_1ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Only one event pair is attached, so all-choice and all-release clicks raised for the
            // other mode never reach this instance.
            if (isSaisei)
            {
                ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei += new EventHandler(ViewModel_SettingChListAllChoiceButtonClickEvent);
                ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei += new EventHandler(ViewModel_SettingChListAllReleaceButtonClickEvent);
            }
            else
            {
                ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor += new EventHandler(ViewModel_SettingChListAllChoiceButtonClickEvent);
                ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor += new EventHandler(ViewModel_SettingChListAllReleaceButtonClickEvent);
            }

            MakeDataGridData();

            UpdateIsReadOnly();
        }
        /// <summary>
        /// Removing a freshly created EventHandler works because delegate equality compares target
        /// and method, so it matches the instance added in the constructor. Chs is null when SlotNo
        /// was negative, which is why it is checked before the rows are disposed.
        /// </summary>
        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                if (IsSaisei)
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= new EventHandler(ViewModel_SettingChListAllChoiceButtonClickEvent);
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= new EventHandler(ViewModel_SettingChListAllReleaceButtonClickEvent);
                }
                else
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= new EventHandler(ViewModel_SettingChListAllChoiceButtonClickEvent);
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= new EventHandler(ViewModel_SettingChListAllReleaceButtonClickEvent);
                }
            }
            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    if (Chs[i] != null)
                        Chs[i].Dispose();
                }
            }
        }
        /// <summary>
        /// Runs as each grid row is realized, and finds the row object through Cells[0].RowIndex.
        /// Cell 5 is the SensorSensitivity column; its first child is cast to UctlInputValueBox and
        /// given the row's after-edit callback. The range list built here uses the model channel's
        /// stored PhysicalQuantity and the row's view sensitivity, so it shows the saved state
        /// rather than an unsaved edit.
        /// </summary>
        public void DataGrid109_1_LoadedRow(Object sender, UctlDataGridRowEventArgs e)
        {
            ((UctlInputValueBox)e.Row.Cells[5].Children[0]).InputValuePanelAfterProc = Chs[e.Row.Cells[0].RowIndex].SensorSensitivity_InputValuePanelAfterProc;
            UpdateCell((UctlDataGrid)sender, e.Row, Chs[e.Row.Cells[0].RowIndex].Sensor);
            UpdateInputRangeItem(e.Row, ((ModuleRA30_109Channel)Chs[e.Row.Cells[0].RowIndex].Channel).PhysicalQuantity, Chs[e.Row.Cells[0].RowIndex].Sensor, Chs[e.Row.Cells[0].RowIndex].SensorSensitivityForView);
        }
        public void DataGrid109_1_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // Edits are handled only in Monitor state, which matches UpdateIsReadOnly making the
            // columns writable only there.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return; 

            if (((UctlDataGrid)sender).Rows == null) return;

            // An InputMode change rebuilds the range list for the physical quantity the new mode
            // implies. OFF keeps the channel's stored quantity; any other mode is cast after
            // subtracting one, so an underlying InputMode value of 2 gives PhysicalQuantityEnum
            // value 1.
            if (e.Cell.ColumnIndex == (int)ColIndex.InputMode)
            {
                ModuleRA30_109Channel.PhysicalQuantityEnum physicalQuantity;
                if (Chs[e.Cell.RowIndex].InputMode == ModuleRA30_109Channel.InputModeEnum.OFF)
                    physicalQuantity = ((ModuleRA30_109Channel)Chs[e.Cell.RowIndex].Channel).PhysicalQuantity;
                else
                    physicalQuantity = (ModuleRA30_109Channel.PhysicalQuantityEnum)((Chs[e.Cell.RowIndex].InputMode) - 1);
                UpdateInputRangeItem(((UctlDataGrid)sender).Rows[e.Cell.RowIndex], physicalQuantity, Chs[e.Cell.RowIndex].Sensor, Chs[e.Cell.RowIndex].SensorSensitivityForView);
            }
            else if (e.Cell.ColumnIndex == (int)ColIndex.Sensor)
            {
                UpdateCell((UctlDataGrid)sender, ((UctlDataGrid)sender).Rows[e.Cell.RowIndex], Chs[e.Cell.RowIndex].Sensor);
                UpdateInputRangeItem(((UctlDataGrid)sender).Rows[e.Cell.RowIndex], ((ModuleRA30_109Channel)Chs[e.Cell.RowIndex].Channel).PhysicalQuantity, Chs[e.Cell.RowIndex].Sensor, Chs[e.Cell.RowIndex].SensorSensitivityForView);
            }
            else if (e.Cell.ColumnIndex == (int)ColIndex.SensorSensitivity)
            {
                UpdateInputRangeItem(((UctlDataGrid)sender).Rows[e.Cell.RowIndex], ((ModuleRA30_109Channel)Chs[e.Cell.RowIndex].Channel).PhysicalQuantity, Chs[e.Cell.RowIndex].Sensor, (double)((UctlInputValueBox)e.EditingElement).InputValue);
            }
        }
        #region ViewModelイベント
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Acts only when the pivot shows the tab that Constant.Get_SettingChListPivotIndex returns
        /// for 91 in the current Replay or non-Replay state, and only for a real slot holding a
        /// module of Type 9. It clears IsBatchChange on the model channels, not on the Chs rows;
        /// the rows get the flag when UpdateView copies it.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(91, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];
                if (slot.Module.Type == 9)
                {
                    foreach (Channel channel in slot.Module.Channels)
                        channel.IsBatchChange = false;
                }
            }
        }
        /// <summary>
        /// Mirror of the release handler under the same pivot, slot and type checks, setting
        /// IsBatchChange to true on every channel of this slot's module.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(91, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];
                if (slot.Module.Type == 9)
                {
                    foreach (Channel channel in slot.Module.Channels)
                        channel.IsBatchChange = true;
                }
            }
        }
        #endregion

        #region privateメソッド
        /// <summary>
        /// Sensorに応じてセルの表示を更新
        /// </summary>
        private void UpdateCell(UctlDataGrid dataGrid, UctlDataGridRow row, ModuleRA30_109Channel.SensorEnum sensor)
        {
            // Only the ChargeConverterGain cell changes. With Preamp it is shaded with
            // Constant.DataGridDisableCelColor, its combo box is collapsed and hit testing is
            // switched off; any sensor value other than these two leaves the cell as it was.
            switch (sensor)
            {
                case ModuleRA30_109Channel.SensorEnum.Preamp:
                    row.Cells[(int)ColIndex.ChargeConverterGain].Background = Constant.DataGridDisableCelColor;
                    foreach (UIElement el in row.Cells[(int)ColIndex.ChargeConverterGain].Children)
                    {
                        if (el is ComboBox)
                        {
                            ((ComboBox)el).Visibility = Visibility.Collapsed;
                        }
                    }
                    row.Cells[(int)ColIndex.ChargeConverterGain].IsHitTestVisible = false;
                    break;
                case ModuleRA30_109Channel.SensorEnum.ChargeConverter:
                    // Alpha 0 makes the background fully transparent, undoing the disabled
                    // shading.
                    row.Cells[(int)ColIndex.ChargeConverterGain].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                    foreach (UIElement el in row.Cells[(int)ColIndex.ChargeConverterGain].Children)
                    {
                        if (el is ComboBox)
                        {
                            ((ComboBox)el).Visibility = Visibility.Visible;
                        }
                    }
                    row.Cells[(int)ColIndex.ChargeConverterGain].IsHitTestVisible = true;
                    break;
            }
        }
        /// <summary>
        /// 入力レンジの選択肢を更新
        /// </summary>
        private void UpdateInputRangeItem(UctlDataGridRow row, ModuleRA30_109Channel.PhysicalQuantityEnum physicalQuantity, ModuleRA30_109Channel.SensorEnum sensor, double sensorSensitivity)
        {
            // Adds an entry to the row's Suspended list for the whole update and removes one entry
            // at the end, so InputRangeItems and the selected index are set while the entry is
            // present. The Add and RemoveAt calls must stay paired.
            Chs[row.Cells[0].RowIndex].Suspended.Add(true);

            // The multiplier scales the sensitivity into the integer that GetInputRangeStartIndex
            // takes. Preamp uses 1000, and ChargeConverter uses 100, 1000 or 10000 for 0.1, 1 or
            // 10 mV/pC; any other case keeps 1.
            int multiple = 1;
            switch (sensor)
            {
                case ModuleRA30_109Channel.SensorEnum.Preamp:
                    {
                        multiple = 1000;
                    }
                    break;
                case ModuleRA30_109Channel.SensorEnum.ChargeConverter:
                    {
                        switch (Chs[row.Cells[0].RowIndex].ChargeConverterGain)
                        {
                            case ModuleRA30_109Channel.ChargeConverterGainEnum.G0_1mVpC:
                                {
                                    multiple = 100;
                                }
                                break;
                            case ModuleRA30_109Channel.ChargeConverterGainEnum.G1mVpC:
                                {
                                    multiple = 1000;
                                }
                                break;
                            case ModuleRA30_109Channel.ChargeConverterGainEnum.G10mVpC:
                                {
                                    multiple = 10000;
                                }
                                break;
                        }
                    }
                    break;
            }
            // The double is converted to decimal before scaling. A double-to-decimal conversion
            // keeps at most 15 significant digits, so 0.29 becomes exactly 0.29 and 0.29 × 100
            // gives 29. The same product in double is 28.999999999999996, which would truncate to
            // 28. The int cast then drops any remaining fraction.
            int mainIntValue = ModuleRA30_109Channel.GetInputRangeStartIndex((int)((decimal)sensorSensitivity * multiple));

            // Builds nine consecutive entries starting at mainIntValue. Each value is stored as
            // the shared InputRangeEnum, while its text is the description of the same number in
            // the enum type for the physical quantity.
            List<InputRangeRA30_109> inputRangeItem = new List<InputRangeRA30_109>();
            Type enumType = ModuleRA30_109Channel.GetInputRangeEnum_CorrespondingToPhysicalQuantity(physicalQuantity);
            for (int i = 0; i < 9; i++)
            {
                inputRangeItem.Add(new InputRangeRA30_109 { InputRange = (ModuleRA30_109Channel.InputRangeEnum)(mainIntValue + i), InputRangeText = Converters.Enum2TextConverter.GetEnumDescription((Enum)Enum.ToObject(enumType, (mainIntValue + i))) });
            }
            // The same list becomes both the combo box source and the row's InputRangeItems. The
            // selection comes from the model channel's InputRange, clamped to the nine-entry
            // window. With mainIntValue 10, a range of 13 is selected through
            // UpdateInputRangeSelectedIndex, a range of 7 selects index 0 and a range of 20
            // selects index 8.
            foreach (UIElement el in row.Cells[(int)ColIndex.InputRange].Children)
            {
                if (el is ComboBox)
                {
                    ((ComboBox)el).ItemsSource = inputRangeItem;
                    Chs[row.Cells[0].RowIndex].InputRangeItems = inputRangeItem;
                    if ((mainIntValue <= (int)((ModuleRA30_109Channel)Chs[row.Cells[0].RowIndex].Channel).InputRange) && ((int)((ModuleRA30_109Channel)Chs[row.Cells[0].RowIndex].Channel).InputRange <= mainIntValue + 8))
                        Chs[row.Cells[0].RowIndex].UpdateInputRangeSelectedIndex(((ModuleRA30_109Channel)Chs[row.Cells[0].RowIndex].Channel).InputRange);
                    else if ((int)((ModuleRA30_109Channel)Chs[row.Cells[0].RowIndex].Channel).InputRange < mainIntValue)
                        Chs[row.Cells[0].RowIndex].InputRangeSelectedIndex = 0;
                    else
                        Chs[row.Cells[0].RowIndex].InputRangeSelectedIndex = 8;
                }
            }
            Chs[row.Cells[0].RowIndex].Suspended.RemoveAt(0);
        }
        /// <summary>
        /// 表示を更新
        /// </summary>
        private void UpdateView()
        {
            // Copies the model channel's values back into every row, each under a Suspended entry;
            // rows call it through the delegate set in MakeDataGridData. A negative SlotNo means
            // Chs is null, so this guard is required.
            if (SlotNo < 0)
                return;

            if (Slots[SlotNo].Module.Type == 9)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i].Suspended.Add(true);
                    Chs[i].IsBatchChange = ((ModuleRA30_109Channel)Chs[i].Channel).IsBatchChange;
                    Chs[i].InputMode = ((ModuleRA30_109Channel)Chs[i].Channel).InputMode;
                    Chs[i].Sensor = ((ModuleRA30_109Channel)Chs[i].Channel).Sensor;
                    Chs[i].ChargeConverterGain = ((ModuleRA30_109Channel)Chs[i].Channel).ChargeConverterGain;
                    Chs[i].SensorSensitivity = ((ModuleRA30_109Channel)Chs[i].Channel).SensorSensitivity;
                    Chs[i].InputRange = ((ModuleRA30_109Channel)Chs[i].Channel).InputRange;
                    Chs[i].Suspended.RemoveAt(0);
                }
            }
        }
        /// <summary>
        /// データグリッドのデータ作成
        /// </summary>
        private void MakeDataGridData()
        {
            // Set before the slot check, so the header-only grid also gets a Ch column 60 wide.
            ChHeaderWidth = new DataGridLength(60d);

            // With no slot, only the column headers are shown and Chs stays null; Dispose and
            // UpdateView both rely on that.
            if (SlotNo < 0)
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }

            HeadersVisibility = DataGridHeadersVisibility.None;
            // SlotNo is zero-based and the title is one-based, so SlotNo 2 gives "Slot3 " followed
            // by the module name.
            TitleText = "Slot" + (SlotNo + 1).ToString() + " " + Slots[SlotNo].Module.Name;

            List<ChannelRA30_109_1> chs = new List<ChannelRA30_109_1>();
            // Every channel of the slot is cast to ModuleRA30_109Channel, so the slot must hold
            // only such channels or the cast throws InvalidCastException.
            foreach (Channel channel in Slots[SlotNo].Module.Channels)
            {
                ChannelRA30_109_1 chInfo = new ChannelRA30_109_1();

                // These delegates let a row ask this view model to refresh all rows or to run
                // BatchChange.
                chInfo.UpdateView = UpdateView;
                chInfo.BatchChenge = BatchChange;

                // All values are copied while a Suspended entry is present, and the entry is
                // removed before the row joins the list.
                chInfo.Suspended.Add(true);
                chInfo.MainControl = ViewModel.MainControl;
                chInfo.Dispatcher = Dispatcher;
                chInfo.Channel = channel;
                chInfo.SlotNoForView = (SlotNo + 1).ToString();
                chInfo.SlotIndex = SlotNo;
                chInfo.ChNoForView = channel.ChNoForView.ToString();
                chInfo.ChNumberText = Channel.MakeChNumberText(chInfo.SlotNoForView, chInfo.ChNoForView);
                chInfo.ChIndex = channel.No;
                chInfo.IsBatchChange = channel.IsBatchChange;
                chInfo.Group = channel.Group;
                chInfo.InputMode = ((ModuleRA30_109Channel)channel).InputMode;
                chInfo.Sensor = ((ModuleRA30_109Channel)channel).Sensor;
                chInfo.ChargeConverterGain = ((ModuleRA30_109Channel)channel).ChargeConverterGain;
                chInfo.SensorSensitivity = ((ModuleRA30_109Channel)channel).SensorSensitivity;
                chInfo.InputRange = ((ModuleRA30_109Channel)channel).InputRange;

                chInfo.Suspended.RemoveAt(0);

                chs.Add(chInfo);
            }
            // Assigned once after the loop, so the grid receives one complete list through a
            // single property change.
            Chs = chs;
        }
        private void UpdateIsReadOnly()
        {
            // Every editable column is writable only in Monitor state.
            InputModeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            SensorColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            ChargeConverterGainColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            SensorSensitivityColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        /// <summary>
        /// Sets the Setting record-prohibited flag to 1 and shows a progress dialog for the whole
        /// run, then resets the flag to 0 at the end. Being async void, it gives its caller no Task
        /// to await, so control returns to the caller at the first await.
        /// </summary>
        async private void BatchChange(ColIndex target, object value)
        {
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 1));

            UctlMessageDialogBox uctlMessageDialogBox = new UctlMessageDialogBox();
            uctlMessageDialogBox.Initialize(this.ViewModel);
            uctlMessageDialogBox.OpenDialog(
                ResourceLoader.GetForViewIndependentUse().GetString("ChannelList")
                , ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing")
                , false
                , UctlMessageDialogBox.enRMessageDialogMode.ProgressRing
                );

            // Walks every slot, not only SlotNo, skipping modules of Type 12 and acting only on
            // channels of Type 9 marked IsBatchChange. Each command is awaited in turn, so
            // channels are updated one at a time.
            for (int slotNo = 0; slotNo < Constant.SlotNum; slotNo++)
            {
                if (Slots[slotNo].Module.Type != 12)
                {
                    for (int chNo = 0; chNo < Slots[slotNo].Module.Channels.Length; chNo++)
                    {
                        Channel channel = Slots[slotNo].Module.Channels[chNo];
                        if (channel.Type == 9 && channel.IsBatchChange)
                        {
                            switch (target)
                            {
                                case ColIndex.InputMode:
                                    {
                                        // This break leaves the switch, so in Record state the
                                        // channel is skipped while the loop, the dialog and the
                                        // flag still run.
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            break;
                                        // Each send is followed by a 100 ms pause. The loop
                                        // repeats only while the reply is NAK with code BSY, and
                                        // keeps repeating for as long as that reply comes back; a
                                        // null result or any other reply ends it.
                                        CmdResult cmdResult;
                                        do
                                        {
                                            // The M09 list here is: one-based slot, one-based
                                            // channel, two empty fields, the input mode value,
                                            // then six empty fields. For example, slot index 0,
                                            // channel index 2 and value 1 give "1,3,,,1,,,,,,".
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, (slotNo + 1).ToString() + "," + (chNo + 1).ToString() + ",,," + (int)value + ",,,,,,");
                                            await Task.Delay(100);
                                            if (cmdResult == null)
                                                break;
                                            if (cmdResult.Ret == CmdResult.Result.NAK && cmdResult.CmdCode == CommandCode.BSY)
                                                continue;
                                            else
                                                break;
                                        }
                                        while (true);
                                    }
                                    break;
                                case ColIndex.Sensor:
                                    {
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            break;
                                        // The sensitivity is recomputed for the new sensor using
                                        // the channel's current gain and stored sensitivity. The
                                        // current InputRange goes in the fourth field, the sensor
                                        // in the eighth and the sensitivity in the tenth.
                                        double sensorSensitivity = (double)ModuleRA30_109Channel.GetSensorSensitivityForView((ModuleRA30_109Channel.SensorEnum)value, ((ModuleRA30_109Channel)channel).ChargeConverterGain, ((ModuleRA30_109Channel)channel).SensorSensitivity);
                                        CmdResult cmdResult;
                                        do
                                        {
                                            // The double is formatted with the invariant culture,
                                            // so a decimal comma never adds an extra field
                                            // separator to the list.
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, (slotNo + 1).ToString() + "," + (chNo + 1).ToString() + ",," + (int)((ModuleRA30_109Channel)channel).InputRange + ",,,," + (int)value + ",," + sensorSensitivity.ToString(CultureInfo.InvariantCulture) + ",");
                                            await Task.Delay(100);
                                            if (cmdResult == null)
                                                break;
                                            if (cmdResult.Ret == CmdResult.Result.NAK && cmdResult.CmdCode == CommandCode.BSY)
                                                continue;
                                            else
                                                break;
                                        }
                                        while (true);
                                    }
                                    break;
                                case ColIndex.ChargeConverterGain:
                                    {
                                        // Only channels already set to the charge converter
                                        // receive a gain change. The new gain goes in the ninth
                                        // field, the current InputRange in the fourth and the
                                        // recomputed sensitivity in the tenth.
                                        if (((ModuleRA30_109Channel)channel).Sensor != ModuleRA30_109Channel.SensorEnum.ChargeConverter)
                                            break;
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            break;
                                        double sensorSensitivity = (double)ModuleRA30_109Channel.GetSensorSensitivityForView(((ModuleRA30_109Channel)channel).Sensor, (ModuleRA30_109Channel.ChargeConverterGainEnum)value, ((ModuleRA30_109Channel)channel).SensorSensitivity);
                                        CmdResult cmdResult;
                                        do
                                        {
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, (slotNo + 1).ToString() + "," + (chNo + 1).ToString() + ",," + (int)((ModuleRA30_109Channel)channel).InputRange + ",,,,," + (int)value + "," + sensorSensitivity.ToString(CultureInfo.InvariantCulture) + ",");
                                            await Task.Delay(100);
                                            if (cmdResult == null)
                                                break;
                                            if (cmdResult.Ret == CmdResult.Result.NAK && cmdResult.CmdCode == CommandCode.BSY)
                                                continue;
                                            else
                                                break;
                                        }
                                        while (true);
                                    }
                                    break;
                                case ColIndex.SensorSensitivity:
                                    {
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            break;
                                        // The value is read as an int and the range comes from
                                        // GetInputRangeWith. The sent sensitivity scales
                                        // SensorSensitivityMin by value / 100 in floating point,
                                        // so value 150 with a minimum of 0.1 sends about 0.15. The
                                        // range goes in the fourth field and this sensitivity in
                                        // the tenth.
                                        ModuleRA30_109Channel.InputRangeEnum inputRange = ((ModuleRA30_109Channel)channel).GetInputRangeWith((int)value);
                                        double sensorSensitivityMin = (double)(int)value / 100 * ((ModuleRA30_109Channel)channel).SensorSensitivityMin;
                                        CmdResult cmdResult;
                                        do
                                        {
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, (slotNo + 1).ToString() + "," + (chNo + 1).ToString() + ",," + (int)inputRange + ",,,,,," + sensorSensitivityMin.ToString(CultureInfo.InvariantCulture) + ",");
                                            await Task.Delay(100);
                                            if (cmdResult == null)
                                                break;
                                            if (cmdResult.Ret == CmdResult.Result.NAK && cmdResult.CmdCode == CommandCode.BSY)
                                                continue;
                                            else
                                                break;
                                        }
                                        while (true);
                                    }
                                    break;
                                case ColIndex.InputRange:
                                    {
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            break;
                                        CmdResult cmdResult;
                                        do
                                        {
                                            // Only the fourth field carries the new InputRange
                                            // value. For example, slot index 1, channel index 0
                                            // and value 5 give "2,1,,5,,,,,,,".
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, (slotNo + 1).ToString() + "," + (chNo + 1).ToString() + ",," + (int)value + ",,,,,,,");
                                            await Task.Delay(100);
                                            if (cmdResult == null)
                                                break;
                                            if (cmdResult.Ret == CmdResult.Result.NAK && cmdResult.CmdCode == CommandCode.BSY)
                                                continue;
                                            else
                                                break;
                                        }
                                        while (true);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            // Runs after every slot has been visited, including when no channel matched or the
            // state was Record.
            uctlMessageDialogBox.CloseDialog();
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 0));
        }
        #endregion

        /// <summary>
        /// Column positions in the grid. CellValueChanged compares ColumnIndex against these
        /// values, the literal 5 in LoadedRow equals SensorSensitivity, and BatchChange receives
        /// one of them as its target.
        /// </summary>
        public enum ColIndex : int
        {
            BundleCheck = 0,
            Ch = 1,
            InputMode = 2,
            Sensor = 3,
            ChargeConverterGain = 4,
            SensorSensitivity = 5,
            InputRange = 6,
        }
    }
}
