/*
 * Backs a grid of per-channel settings for one slot of an RA30_101 module, in either replay or
 * monitor mode. The constructor builds one row object per model channel from the shared slot array
 * and hooks handlers onto the main page view model. When that view model reports that this grid's
 * pivot tab has become current, the rows are refreshed from the channel models and the column
 * read-only flags are reset. The select-all and release-all events mark or unmark this slot's
 * channels for batch change. Rows call back into UpdateView and BatchChange, which sends one
 * column's value to every marked RA30_101 channel in all slots. Dispose must be called to detach
 * the handlers and dispose the rows.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Holds one RA30_101 slot's grid. Built once per slot and mode, and kept in step with
    /// MainPageViewModel through its PropertyChanged event.
    /// </summary>
    public class UctlSettingChListRA30_101ViewModel : ViewModelBase
    {
        /// <summary>
        /// Grid columns in display order. BatchChange switches on this value to pick which field of
        /// the M01 command to fill; BundleCheck and Ch have no case there, so they send nothing.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck,
            Ch,
            Input,
            InputRange,
            LowpassFilter,
            AntialiasingFilter,
        }
        /// <summary>
        /// Not used by this class itself; it is only handed to each row in MakeDataGridData.
        /// </summary>
        CoreDispatcher Dispatcher;

        public MainPageViewModel ViewModel;

        /// <summary>
        /// Array of all slots shared with the caller. BatchChange reads it from index 0 up to
        /// Constant.SlotNum, so it must hold at least that many entries.
        /// </summary>
        private Slot[] Slots;
        /// <summary>
        /// Index of the slot this grid shows, or a negative value for none; every method that
        /// indexes Slots with it checks for that first.
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// True for the replay instance and false for the monitor instance. It picks which pair of
        /// main page events is subscribed and which display states the property handler reacts to.
        /// </summary>
        private bool IsSaisei;
        /// <summary>
        /// Set only in MakeDataGridData, and only when the slot holds an RA30_101; the range, input
        /// and filter fields are copied into rows only when it is true.
        /// </summary>
        private bool Is101;

        private DataGridHeadersVisibility _HeaderVisibility;
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { SetProperty(ref _HeaderVisibility, value); }
        }

        private DataGridLength _ChHeaderWidth;
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set { SetProperty(ref _ChHeaderWidth, value); }
        }

        private string _TitleText;
        public string TitleText
        {
            get { return _TitleText; }
            set { SetProperty(ref _TitleText, value); }
        }

        private List<ChannelRA30_101> _Chs;
        public List<ChannelRA30_101> Chs
        {
            get { return _Chs; }
            set { SetProperty(ref _Chs, value); }
        }


        /// <summary>
        /// Entries 9 to 11 (500 mV, 200 mV, 100 mV) are relabelled when NumberFormat changes, so
        /// the order of this list must not change.
        /// </summary>
        public List<InputRangeRA30_101> InputRangeItems { get; set; } = new List<InputRangeRA30_101>()
        {
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM500V, InputRangeText = "500 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM200V, InputRangeText = "200 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM100V, InputRangeText = "100 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM50V, InputRangeText = "50 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM20V, InputRangeText = "20 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM10V, InputRangeText = "10 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM5V, InputRangeText = "5 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM2V, InputRangeText = "2 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM1V, InputRangeText = "1 V"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM0_5V, InputRangeText = "500 mV"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM0_2V, InputRangeText = "200 mV"},
            new InputRangeRA30_101{InputRange = ModuleRA30_101Channel.InputRangeEnum.PM0_1V, InputRangeText = "100 mV"},
        };

        public List<InputRA30_101> InputItems =new List<InputRA30_101>()
        {
            new InputRA30_101{Input = ModuleRA30_101Channel.InputEnum.GND, InputText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("GND")},
            new InputRA30_101{Input = ModuleRA30_101Channel.InputEnum.DC, InputText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("DC")},
            new InputRA30_101{Input = ModuleRA30_101Channel.InputEnum.AC, InputText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("AC")},
        };

        public List<LowpassFilterRA30_101> LowpassFilterItems { get; set; } = new List<LowpassFilterRA30_101>()
        {
            new LowpassFilterRA30_101{LowpassFilter = ModuleRA30_101Channel.LowpassFilterEnum.OFF, LowpassFilterText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new LowpassFilterRA30_101{LowpassFilter = ModuleRA30_101Channel.LowpassFilterEnum.F3Hz, LowpassFilterText = "3 Hz"},
            new LowpassFilterRA30_101{LowpassFilter = ModuleRA30_101Channel.LowpassFilterEnum.F30Hz, LowpassFilterText = "30 Hz"},
            new LowpassFilterRA30_101{LowpassFilter = ModuleRA30_101Channel.LowpassFilterEnum.F300Hz, LowpassFilterText = "300 Hz"},
            new LowpassFilterRA30_101{LowpassFilter = ModuleRA30_101Channel.LowpassFilterEnum.F3kHz, LowpassFilterText = "3 kHz"}
        };

        /// <summary>
        /// Unlike the other item lists, the value here is a bool. That is why the antialiasing case
        /// in BatchChange converts it with Convert.ToInt32 rather than casting it.
        /// </summary>
        public List<AntialiasingFilterRA30_101> AntialiasingFilterItems { get; set; } = new List<AntialiasingFilterRA30_101>()
        {
            new AntialiasingFilterRA30_101{AntialiasingFilter = false, AntialiasingFilterText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new AntialiasingFilterRA30_101{AntialiasingFilter = true, AntialiasingFilterText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ON_")},
        };

        /// <summary>
        /// The four read-only flags are always set together by UpdateIsReadOnly, from the same
        /// display-state test.
        /// </summary>
        private bool _InputRangeColIsReadOnly;
        public bool InputRangeColIsReadOnly
        {
            get { return _InputRangeColIsReadOnly; }
            set { SetProperty(ref _InputRangeColIsReadOnly, value); }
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
        private bool _AntialiasingFilterColIsReadOnly;
        public bool AntialiasingFilterColIsReadOnly
        {
            get { return _AntialiasingFilterColIsReadOnly; }
            set { SetProperty(ref _AntialiasingFilterColIsReadOnly, value); }
        }

        /// <summary>
        /// slotNo may be negative for an empty grid. The view model's handlers are attached here
        /// and stay attached until Dispose.
        /// </summary>
        public UctlSettingChListRA30_101ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // Replay and monitor each have their own select-all and release-all events, so each
            // instance only answers the buttons of its own mode.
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

            // Rows must exist before UpdateView can run, because UpdateView indexes Chs. The
            // constructor itself does not call UpdateView, since MakeDataGridData already copies
            // the current values into the rows.
            MakeDataGridData();
            UpdateIsReadOnly();
        }
        /// <summary>
        /// Detaches from the view model and disposes the rows. If slotNo was negative, Chs was
        /// never assigned, which is why it is null-checked.
        /// </summary>
        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                // Both the replay and monitor pairs are removed, although the constructor attached
                // only one pair, chosen by isSaisei.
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

        /// <summary>
        /// Refreshes the grid whenever a change leaves this module's channel-list tab showing. It
        /// also relabels the millivolt ranges when the number format changes.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A replay instance reacts only while the state is Replay, and a monitor instance only
            // while it is not. This keeps the two grids of the same slot from both refreshing on
            // one change.
            if (IsSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                || !IsSaisei && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.VisibilitySettingKiroku):
                        // Refreshes only when the settings panel is visible, the outer pivot is on
                        // the channel list, and the inner pivot is on the RA30_101 tab for the
                        // current mode. The two cases below check progressively fewer of these
                        // conditions.
                        if (ViewModel.VisibilitySettingKiroku == Visibility.Visible
                            && ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList
                            && ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_101, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView();
                            UpdateIsReadOnly();
                        }
                        break;
                    case nameof(ViewModel.KirokuPivotSelectedIndex):
                        if (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList
                            && ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_101, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView();
                            UpdateIsReadOnly();
                        }
                        break;
                    case nameof(ViewModel.SettingChListPivotSelectedIndex):
                        if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_101, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView();
                            UpdateIsReadOnly();
                        }
                        break;

                    case nameof(ViewModel.NumberFormat):
                        // The label is built from the number 0.5 and the format rather than from
                        // the enum name. For example, the format "0.0" under a culture with a
                        // period as decimal separator gives "0.5V", with no space before the unit,
                        // unlike the initial "500 V".
                        InputRangeItems[9].InputRangeText = 0.5.ToString(ViewModel.NumberFormat) + "V";
                        InputRangeItems[10].InputRangeText = 0.2.ToString(ViewModel.NumberFormat) + "V";
                        InputRangeItems[11].InputRangeText = 0.1.ToString(ViewModel.NumberFormat) + "V";
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the batch flag on every model channel of this slot, but only when this module's
        /// tab is current and a slot is assigned. The rows pick up the new flags on the next
        /// UpdateView.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_101, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];

                // Guards the cast-free loop against a slot whose module is not an RA30_101. A slot
                // whose module type is None is skipped here as well.
                if (slot.Module.Type == (int)Constant.ModuleType.RA30_101)
                {
                    foreach (Channel item in slot.Module.Channels)
                    {
                        item.IsBatchChange = false;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the release handler: it sets the batch flag on every model channel of this
        /// slot under the same tab and slot conditions.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_101, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];

                if (slot.Module.Type == (int)Constant.ModuleType.RA30_101)
                {
                    foreach (Channel item in slot.Module.Channels)
                    {
                        item.IsBatchChange = true;
                    }
                }
            }
        }



        /// <summary>
        /// Copies the current model values back into the existing rows without rebuilding them.
        /// Rows receive this method as their UpdateView callback, so they can trigger it
        /// themselves.
        /// </summary>
        private void UpdateView()
        {
            if (SlotNo < 0) { return; }

            // The casts below rely on Chs having been built from this same slot's channels. A None
            // slot's placeholder row has no Channel and is skipped by this test.
            if (Slots[SlotNo].Module.Type == (int)Constant.ModuleType.RA30_101)
            {
                for (int RAch = 0; RAch < Chs.Count; RAch++)
                {
                    // Suspended is raised before the row's fields are overwritten and lowered
                    // after, the same bracketing used when rows are created.
                    Chs[RAch].Suspended = true;
                    Chs[RAch].IsBatchChange = ((ModuleRA30_101Channel)Chs[RAch].Channel).IsBatchChange;
                    Chs[RAch].InputRange = ((ModuleRA30_101Channel)Chs[RAch].Channel).InputRange;
                    Chs[RAch].Input = ((ModuleRA30_101Channel)Chs[RAch].Channel).Input;
                    Chs[RAch].LowpassFilter = ((ModuleRA30_101Channel)Chs[RAch].Channel).LowpassFilter;
                    Chs[RAch].AntialiasingFilter = ((ModuleRA30_101Channel)Chs[RAch].Channel).AntialiasingFilter;
                    Chs[RAch].Suspended = false;
                }
            }
        }

        /// <summary>
        /// Builds the row list once from the slot's model channels. If the slot index is negative,
        /// it only shows column headers and leaves Chs null.
        /// </summary>
        private void MakeDataGridData()
        {
            ChHeaderWidth = new DataGridLength(60);

            // With no slot the column headers are shown; with a slot they are hidden.
            if (SlotNo < 0) { HeadersVisibility = DataGridHeadersVisibility.Column; return; }
            HeadersVisibility = DataGridHeadersVisibility.None;

            int moduleType = Slots[SlotNo].Module.Type;
            if (moduleType == (int)Constant.ModuleType.RA30_101) { Is101 = true; }
            // Uses the one-based slot number; for example, SlotNo 2 with module name X gives
            // "Slot3 X".
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;

            List<ChannelRA30_101> chs = new List<ChannelRA30_101>();

            // An empty slot still gets one placeholder row numbered 1 with ChIndex 0. That row has
            // no Channel, no Dispatcher and no batch callback, so it cannot start a batch.
            if (Slots[SlotNo].Module.Type == (int)Constant.ModuleType.None)
            {
                ChannelRA30_101 ch = new ChannelRA30_101();
                ch.UpdateView = this.UpdateView;
                ch.Suspended = true;
                ch.MainControl = ViewModel.MainControl;
                ch.SlotNoForView = (SlotNo + 1).ToString();
                ch.SlotIndex = SlotNo;
                ch.ChNoForView = "1";
                ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                ch.ChIndex = 0;
                ch.Suspended = false;
                chs.Add(ch);
            }
            else
            {
                foreach (Channel item in Slots[SlotNo].Module.Channels)
                {
                    ChannelRA30_101 ch = new ChannelRA30_101();
                    ch.UpdateView = this.UpdateView;
                    // Each real row gets BatchChange so that an edit in one row can be applied to
                    // all marked channels.
                    ch.BatchChenge = this.BatchChange;
                    ch.Suspended = true;
                    ch.MainControl = ViewModel.MainControl;
                    ch.Dispatcher = Dispatcher;
                    ch.Channel = item;
                    ch.SlotNoForView = (SlotNo + 1).ToString();
                    ch.SlotIndex = SlotNo;
                    // The displayed channel number comes from the model's ChNoForView, while
                    // ChIndex takes the model's No, so the two may differ.
                    ch.ChNoForView = item.ChNoForView.ToString();
                    ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                    ch.ChIndex = item.No;
                    ch.IsBatchChange = item.IsBatchChange;
                    ch.Group = item.Group;
                    // Channels of a slot whose type is not RA30_101 get only the common fields;
                    // their range, input and filter values are left at the row's defaults.
                    if (Is101)
                    {
                        ch.InputRange = ((ModuleRA30_101Channel)item).InputRange;
                        ch.Input = ((ModuleRA30_101Channel)item).Input;
                        ch.LowpassFilter = ((ModuleRA30_101Channel)item).LowpassFilter;
                        ch.AntialiasingFilter = ((ModuleRA30_101Channel)item).AntialiasingFilter;
                    }
                    ch.Suspended = false;
                    chs.Add(ch);
                }
            }
            // Assigned once, after all rows are filled, so the grid receives a single
            // property-change notification for the whole list.
            Chs = chs;
        }

        /// <summary>
        /// Every settings column is editable only in the Ready state. Replay, Record and any other
        /// state make all four read-only.
        /// </summary>
        private void UpdateIsReadOnly()
        {
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Ready;
            InputColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Ready;
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Ready;
            AntialiasingFilterColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Ready;
        }

        /// <summary>
        /// Writes one column's value to every channel of type RA30_101 whose IsBatchChange flag is
        /// set, in every slot up to Constant.SlotNum, not just the slot this view shows. The
        /// record-prohibited flag is set to 1 before the first command and back to 0 after the
        /// last, so the device is kept from recording while the batch runs. An exception ends the
        /// batch; the dialog is still closed and the closing write is still made.
        /// </summary>
        private async void BatchChange(ColIndex target, object value)
        {
            // Starts as null so that, if the opening WriteUIFParameter throws before the dialog is
            // created, the finally block skips CloseDialog.
            UctlMessageDialogBox uctlMessageDialogBox = null;
            try
            {
                // レコード禁止状態 書き込み（開始）
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));


                // The progress dialog stays open for the whole batch, so the user cannot edit
                // while commands are being sent. It is closed even if an exception is thrown.
                uctlMessageDialogBox = new UctlMessageDialogBox();
                uctlMessageDialogBox.Initialize(ViewModel);
                uctlMessageDialogBox.OpenDialog(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);


                // Walks every slot rather than only SlotNo, so channels marked in other RA30_101
                // slots are changed too. Commands are awaited one at a time, in slot and channel
                // order.
                for (int slotNo = 0; slotNo < Constant.SlotNum; slotNo++)
                {
                    if (Slots[slotNo].Module.Type == (int)Constant.ModuleType.None) { continue; }

                    for (int RAch = 0; RAch < Slots[slotNo].Module.Channels.Length; RAch++)
                    {
                        Channel ch = Slots[slotNo].Module.Channels[RAch];
                        // The type is checked per channel, and channels of other module types are
                        // passed over even if their batch flag is set.
                        if (ch.Type == (int)Constant.ModuleType.RA30_101 && ch.IsBatchChange == true)
                        {
                            switch (target)
                            {
                                case ColIndex.Input:
                                    // Each case sends the command, waits, and sends it again only
                                    // when the reply is a NAK whose code is BSY. A null reply, any
                                    // reply other than NAK, or a NAK with any other code ends the
                                    // attempts for that channel.
                                    for (int i = 0; true; i++)
                                    {
                                        // Checked before every send, so entering the Record state
                                        // stops further attempts for this channel. The outer loops
                                        // still move on to the next marked channel.
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { break; }

                                        // 機器に送る
                                        var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01, (slotNo + 1) + "," + (RAch + 1) + ",,," + ((int)value).ToString() + ",,");
                                        // For example, slot index 0, channel index 2 and value 1
                                        // send "1,3,,,1,,", which puts the input in the fifth
                                        // field. The third field is left empty in every case.
                                        await Task.Delay(100);
                                        if (ret != null && ret.Ret == ComRACentral.CmdResult.Result.NAK)
                                        {
                                            if (ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                        }
                                        else { break; }
                                    }
                                    break;

                                case ColIndex.InputRange:
                                    for (int i = 0; true; i++)
                                    {
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { break; }

                                        // 機器に送る
                                        var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01, (slotNo + 1) + "," + (RAch + 1) + ",," + ((int)value).ToString() + ",,,");
                                        // The range goes in the fourth field; for example, slot
                                        // index 1, channel index 0 and value 4 give "2,1,,4,,,".
                                        // The pause after this command is 200 ms, while the input
                                        // case waits 100 ms.
                                        await Task.Delay(200);
                                        if (ret != null && ret.Ret == ComRACentral.CmdResult.Result.NAK)
                                        {
                                            if (ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                        }
                                        else { break; }
                                    }
                                    break;

                                // The lowpass filter value goes in the sixth field, with one
                                // trailing empty field after it.
                                case ColIndex.LowpassFilter:
                                    for (int i = 0; true; i++)
                                    {
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { break; }

                                        // 機器に送る
                                        var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01, (slotNo + 1) + "," + (RAch + 1) + ",,,," + ((int)value).ToString() + ",");
                                        await Task.Delay(200);
                                        if (ret != null && ret.Ret == ComRACentral.CmdResult.Result.NAK)
                                        {
                                            if (ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                        }
                                        else { break; }
                                    }
                                    break;

                                case ColIndex.AntialiasingFilter:
                                    for (int i = 0; true; i++)
                                    {
                                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { break; }

                                        // 機器に送る
                                        int tmpChanged = Convert.ToInt32(value);
                                        // The antialiasing value is the seventh and last field.
                                        // Convert.ToInt32 turns true into 1 and false into 0, so
                                        // switching the filter on for slot index 0, channel index
                                        // 0 sends "1,1,,,,,1".
                                        var ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01, (slotNo + 1) + "," + (RAch + 1) + ",,,,," + tmpChanged.ToString());
                                        await Task.Delay(200);
                                        if (ret != null && ret.Ret == ComRACentral.CmdResult.Result.NAK)
                                        {
                                            if (ret.CmdCode != ComRACentral.CommandCode.BSY) { break; }
                                        }
                                        else { break; }
                                    }
                                    break;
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
                // Runs after both normal completion and an exception, before the record-prohibited
                // flag is written back to 0.
                uctlMessageDialogBox?.CloseDialog();

                // レコード禁止状態 書き込み（終了）
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
            }
        }
    }
}
