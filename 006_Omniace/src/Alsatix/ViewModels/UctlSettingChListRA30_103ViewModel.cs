/*
 * Backs a settings grid that lists one slot's channels with their input range, input coupling and
 * low-pass filter. It builds one ChannelRA30_103 row per model channel and copies the model values
 * into each row while its Suspended flag is set. The main view model drives the grid. Its
 * PropertyChanged refreshes the rows and read-only flags when this page's pivots become selected,
 * and its select-all and release-all events set IsBatchChange on the slot's model channels. Rows
 * call back through BatchChange, which sends an M03 command for each batch-marked channel of every
 * type-3 slot while a progress dialog is shown and the record-prohibited flag is raised. Dispose
 * detaches the handlers from the main view model.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using static Omniace.Models.Constant;
using static Omniace.Models.ComRACentral;
using static Omniace.Modules.ModuleRA30_103Channel;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.ViewModels
{
    /// <summary>
    /// One instance serves one slot, in either the replay variant (IsSaisei true) or the monitor
    /// variant of the channel-list pivot. The two variants subscribe to different event pairs and
    /// react to opposite display states.
    /// </summary>
    public class UctlSettingChListRA30_103ViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed on to every row built from a model channel; the single row made for module type
        /// 12 does not get it.
        /// </summary>
        public CoreDispatcher Dispatcher;
        /// <summary>
        /// Source of the display state, the pivot indexes and MainControl; its events are
        /// subscribed in the constructor and released in Dispose.
        /// </summary>
        public MainPageViewModel ViewModel;

        /// <summary>
        /// Slot array shared with the caller; read at index SlotNo for this grid, and walked from 0
        /// up to SlotNum by BatchChange.
        /// </summary>
        Slot[] Slots;
        /// <summary>
        /// Zero-based slot index. A negative value means no slot: Chs stays null, and the update
        /// and select-all handlers return early (they check for -1 or below 0).
        /// </summary>
        int SlotNo;
        /// <summary>
        /// True for the replay instance; decides which event pair is subscribed and in which
        /// display states property changes are acted on.
        /// </summary>
        bool IsSaisei;

        /// <summary>
        /// 見出し表示の有無
        /// </summary>
        DataGridHeadersVisibility _HeaderVisibility;
        /// <summary>
        /// Column when there is no slot, None once rows are built.
        /// </summary>
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { SetProperty(ref _HeaderVisibility, value); }
        }

        /// <summary>
        /// チャンネル列幅
        /// </summary>
        DataGridLength _ChHeaderWidth;
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set { SetProperty(ref _ChHeaderWidth, value); }
        }

        /// <summary>
        /// タイトルテキスト
        /// </summary>
        string _TitleText;
        /// <summary>
        /// Built as "Slot", the 1-based slot number, a space and the module name; for example
        /// SlotNo 1 gives "Slot2 " followed by the name.
        /// </summary>
        public string TitleText
        {
            get { return _TitleText; }
            set { SetProperty(ref _TitleText, value); }
        }

        /// <summary>
        /// Set true only when the slot's module type is 3. It gates copying InputRange, Input and
        /// LowpassFilter into new rows, so for other types those row properties keep their
        /// defaults.
        /// </summary>
        bool Is103;

        List<ChannelRA30_103> _Chs;
        /// <summary>
        /// Rows bound to the grid; replaced as a whole in MakeDataGridData, then updated in place
        /// by UpdateView.
        /// </summary>
        public List<ChannelRA30_103> Chs
        {
            get { return _Chs; }
            set { SetProperty(ref _Chs, value); }
        }

        /// <summary>
        /// Choices for the range column: twelve entries from 500 V down to 100 mV, each pairing an
        /// enum value with a fixed label.
        /// </summary>
        public List<InputRangeRA30_103> InputRangeItems { get; set; } = new List<InputRangeRA30_103>
        {new InputRangeRA30_103 {InputRange=RA30_103InputRangeEnum.PM500V, InputRangeText="500 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM200V, InputRangeText="200 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM100V, InputRangeText="100 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM50V, InputRangeText="50 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM20V, InputRangeText="20 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM10V, InputRangeText="10 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM5V, InputRangeText="5 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM2V, InputRangeText="2 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM1V, InputRangeText="1 V" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM0_5V, InputRangeText="500 mV" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM0_2V, InputRangeText="200 mV" },
            new InputRangeRA30_103 { InputRange=RA30_103InputRangeEnum.PM0_1V, InputRangeText="100 mV" },
        };
        /// <summary>
        /// Coupling choices GND, DC and AC, with labels read from the resource strings when the
        /// instance is created.
        /// </summary>
        public List<InputRA30_103> InputItems = new List<InputRA30_103>
        {new InputRA30_103 { Input=RA30_103InputEnum.GND, InputText=ResourceLoader.GetForViewIndependentUse().GetString("GND") },
            new InputRA30_103 { Input=RA30_103InputEnum.DC, InputText=ResourceLoader.GetForViewIndependentUse().GetString("DC") },
            new InputRA30_103 { Input=RA30_103InputEnum.AC, InputText=ResourceLoader.GetForViewIndependentUse().GetString("AC") },
        };
        /// <summary>
        /// Low-pass choices: OFF with a localized label, then 5 Hz, 50 kHz and 500 kHz with fixed
        /// labels.
        /// </summary>
        public List<LowpassFilterRA30_103> LowpassFilterItems { get; set; } = new List<LowpassFilterRA30_103>
        {
            new LowpassFilterRA30_103 { LowpassFilter=RA30_103LowpassFilterEnum.OFF, LowpassFilterText=ResourceLoader.GetForViewIndependentUse().GetString("OFF_") },
            new LowpassFilterRA30_103 { LowpassFilter=RA30_103LowpassFilterEnum.F5Hz, LowpassFilterText="5 Hz" },
            new LowpassFilterRA30_103 { LowpassFilter=RA30_103LowpassFilterEnum.F50kHz, LowpassFilterText="50 kHz" },
            new LowpassFilterRA30_103 { LowpassFilter=RA30_103LowpassFilterEnum.F500kHz, LowpassFilterText="500 kHz" },
        };

        /// <summary>
        /// Starts read-only; UpdateIsReadOnly sets the real value right after construction.
        /// </summary>
        bool _InputRangeColIsReadOnly = true;
        public bool InputRangeColIsReadOnly
        {
            get { return _InputRangeColIsReadOnly; }
            set { SetProperty(ref _InputRangeColIsReadOnly, value); }
        }
        bool _InputColIsReadOnly = true;
        public bool InputColIsReadOnly
        {
            get { return _InputColIsReadOnly; }
            set { SetProperty(ref _InputColIsReadOnly, value); }
        }
       bool _LowpassFilterColIsReadOnly = true;
        public bool LowpassFilterColIsReadOnly
        {
            get { return _LowpassFilterColIsReadOnly; }
            set { SetProperty(ref _LowpassFilterColIsReadOnly, value); }
        }

        /// <summary>
        /// Grid column order. BatchChange sends commands only for Input, InputRange and
        /// LowpassFilter, and does nothing for BundleCheck or Ch.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck,
            Ch,
            Input,
            InputRange,
            LowpassFilter,
        }

        /// <summary>
        /// Subscribes before building rows, then calls UpdateIsReadOnly after MakeDataGridData so
        /// the column flags match the display state at creation.
        /// </summary>
        public UctlSettingChListRA30_103ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Same handlers, different event pair: the replay instance listens to the _Saisei
            // events and the monitor instance to the _Monitor events, so each button reaches only
            // its own grid.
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
            MakeDataGridData();
            UpdateIsReadOnly();
        }

        /// <summary>
        /// Detaches from both event pairs whatever IsSaisei was; removing a handler that was never
        /// added leaves a standard event unchanged. Then disposes each row, skipping the loop when
        /// Chs was never built.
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
                // Despite its name, the index runs over rows, not slots.
                for (int slotNo = 0; slotNo < Chs.Count; slotNo++)
                {
                    Chs[slotNo]?.Dispose();
                }
            }
        }
        /// <summary>
        /// Refreshes the rows and column flags when the user lands on this grid, so values changed
        /// in the model since the last refresh show up.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The replay instance reacts only in Replay state and the monitor instance only
            // outside it, so only the grid for the current mode refreshes.
            if ((IsSaisei && (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) ||
                (!IsSaisei && (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)))
            {
                if (e.PropertyName == "VisibilitySettingKiroku")
                {
                    // A refresh needs the whole chain visible: the recording settings panel shown,
                    // its pivot on the channel list, and the channel-list pivot on the index that
                    // Get_SettingChListPivotIndex returns for 3 in the current replay state.
                    if ((ViewModel.VisibilitySettingKiroku == Windows.UI.Xaml.Visibility.Visible) &&
                        (ViewModel.KirokuPivotSelectedIndex == SettingKirokuPivotIndex_ChList) &&
                        (ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(3, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                    {
                        UpdateView();
                        UpdateIsReadOnly();
                    }
                }
                else if (e.PropertyName == "KirokuPivotSelectedIndex")
                {
                    // Panel visibility is not checked again here, only the two pivot selections.
                    if ((ViewModel.KirokuPivotSelectedIndex == SettingKirokuPivotIndex_ChList) &&
                        (ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(3, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                    {
                        UpdateView();
                        UpdateIsReadOnly();
                    }
                }
                else if (e.PropertyName == "SettingChListPivotSelectedIndex")
                {
                    // Only the innermost pivot selection is checked when it changes.
                    if (ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(3, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                    {
                        UpdateView();
                        UpdateIsReadOnly();
                    }
                }
            }
        }

        /// <summary>
        /// Clears IsBatchChange on the model channels only; the grid rows keep their old value
        /// until UpdateView copies it over.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // Acts only when this grid's pivot is selected and a slot exists, and then only if the
            // slot's module is type 3.
            if ((ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(3, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) &&
                (SlotNo != -1))
            {
                Slot slot = Slots[SlotNo];
                if (slot.Module.Type == 3)
                {
                    foreach (Modules.Channel ch in slot.Module.Channels)
                    {
                        ch.IsBatchChange = false;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the release handler: marks every channel of the slot for batch change in the
        /// model.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if ((ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(3, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) &&
                (SlotNo != -1))
            {
                Slot slot = Slots[SlotNo];
                if (slot.Module.Type == 3)
                {
                    foreach (Modules.Channel ch in slot.Module.Channels)
                    {
                        ch.IsBatchChange = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies IsBatchChange, InputRange, Input and LowpassFilter from each model channel into
        /// its row. It does nothing unless a slot exists and its module is type 3.
        /// </summary>
        private void UpdateView()
        {
            if (SlotNo < 0)
            {
                return;
            }
            Slot slot = Slots[SlotNo];
            if (slot.Module.Type == 3)
            {
                for (int ChIndex = 0; ChIndex < Chs.Count; ChIndex++)
                {
                    // Suspended stays true while the four properties are copied and is cleared
                    // afterwards, the same bracketing MakeDataGridData uses when it fills a new
                    // row.
                    Chs[ChIndex].Suspended = true;
                    Chs[ChIndex].IsBatchChange = ((ModuleRA30_103Channel)Chs[ChIndex].Channel).IsBatchChange;
                    Chs[ChIndex].InputRange = ((ModuleRA30_103Channel)Chs[ChIndex].Channel).InputRange;
                    Chs[ChIndex].Input = ((ModuleRA30_103Channel)Chs[ChIndex].Channel).Input;
                    Chs[ChIndex].LowpassFilter = ((ModuleRA30_103Channel)Chs[ChIndex].Channel).LowpassFilter;
                    Chs[ChIndex].Suspended = false;
                }
            }
        }

        /// <summary>
        /// データグリッドのデータを作る
        /// </summary>
        private void MakeDataGridData()
        {
            // チャンネル列の幅
            ChHeaderWidth = new DataGridLength(60);

            // No slot: column headers are shown and Chs is left unset, so the grid is empty.
            if (SlotNo < 0)
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }

            // ヘッダー表示
            HeadersVisibility = DataGridHeadersVisibility.None;

            // モジュールの種別
            int type = Slots[SlotNo].Module.Type;

            // RA30-103
            if (type == 3)
            {
                Is103 = true;
            }

            // タイトルテキスト
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;

            // チャンネルリスト
            List<ChannelRA30_103> chs = new List<ChannelRA30_103>();
            // Type 12 gets a single row numbered channel 1 with index 0. That row is built without
            // Channel, Dispatcher, BatchChenge or setting values.
            if (Slots[SlotNo].Module.Type == 12)
            {
                ChannelRA30_103 ch = new ChannelRA30_103();
                ch.UpdateView = UpdateView;
                ch.Suspended = true;
                ch.MainControl = ViewModel.MainControl;
                ch.SlotNoForView = (SlotNo + 1).ToString();
                ch.SlotIndex = SlotNo;
                ch.ChNoForView = "1";
                ch.ChNumberText = Modules.Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                ch.ChIndex = 0;
                ch.Suspended = false;
                chs.Add(ch);
            }
            else
            {
                // Every other type gets one row per model channel, numbered from the channel's own
                // ChNoForView and No.
                foreach (Modules.Channel module in Slots[SlotNo].Module.Channels)
                {
                    ChannelRA30_103 ch = new ChannelRA30_103();
                    // Row callbacks: UpdateView resyncs all rows from the model, and BatchChenge
                    // leads to BatchChange, which pushes a column value to every batch-marked
                    // channel.
                    ch.UpdateView = UpdateView;
                    ch.BatchChenge = BatchChange;
                    ch.Suspended = true;
                    ch.MainControl = ViewModel.MainControl;
                    ch.Dispatcher = Dispatcher;
                    ch.Channel = module;
                    ch.SlotNoForView = (SlotNo + 1).ToString();
                    ch.SlotIndex = SlotNo;
                    ch.ChNoForView = module.ChNoForView.ToString();
                    ch.ChNumberText = Modules.Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                    ch.ChIndex = module.No;
                    ch.IsBatchChange = module.IsBatchChange;
                    ch.Group = module.Group;
                    // The casts to ModuleRA30_103Channel run only when the slot's module is type
                    // 3.
                    if (Is103)
                    {
                        ch.InputRange = ((ModuleRA30_103Channel)module).InputRange;
                        ch.Input = ((ModuleRA30_103Channel)module).Input;
                        ch.LowpassFilter = ((ModuleRA30_103Channel)module).LowpassFilter;
                    }
                    ch.Suspended = false;
                    chs.Add(ch);
                }
            }
            // Assigned once, after the list is complete, so the grid gets a single change
            // notification for the full set of rows.
            Chs = chs;
        }
        /// <summary>
        /// 読取専用フラグを確認
        /// </summary>
        private void UpdateIsReadOnly()
        {
            // Each of the three setting columns is editable only in Stop state; in any other
            // state, including Record and Replay, it is read-only.
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Stop ? false : true;
            InputColIsReadOnly = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Stop ? false : true;
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Stop ? false : true;
        }

        /// <summary>
        /// Applies value to the target column on every batch-marked channel of every type-3 slot,
        /// not only this grid's slot. It is async void, so callers cannot await it or see its
        /// errors. Any exception ends the batch and is swallowed, while finally still closes the
        /// dialog and clears the flag.
        /// </summary>
        private async void BatchChange(ColIndex target, object value)
        {
            // Sets the Setting part of the record-prohibited state to 1 before the first command;
            // finally writes 0 back.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 1));

            UctlMessageDialogBox udb = null;
            try
            {
                udb = new UctlMessageDialogBox();
                udb.Initialize(ViewModel);
                // The progress-ring dialog, opened with false, stays up until finally closes it.
                udb.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                // SlotNum bounds the walk, so Slots must hold at least that many entries.
                for (int slotNo = 0; slotNo < SlotNum; slotNo++)
                {
                    // RA30_103
                    if (Slots[slotNo].Module.Type == 3)
                    {
                        for (int chNo = 0; chNo < Slots[slotNo].Module.Channels.Length; chNo++)
                        {
                            // 一括変更対象
                            if (Slots[slotNo].Module.Channels[chNo].IsBatchChange)
                            {
                                CmdResult cr = null;
                                switch (target)
                                {
                                    case ColIndex.InputRange:
                                        // Retry loop: it sends, waits, and repeats only while the
                                        // reply is NAK with code BSY. Any other reply, or a null
                                        // reply, moves on to the next channel.
                                        while (true)
                                        {
                                            // Entering Record state stops the retries. Later
                                            // channels are skipped at once as well, because each
                                            // one checks the state again before sending.
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                break;
                                            }
                                            // Fields are slot, channel, then the setting columns. Slot
                                            // and channel go from 0-based indexes to 1-based numbers,
                                            // and the range value fills the fourth field. For example,
                                            // slotNo 0, chNo 2 and value 5 give "1,3,,5,,".
                                            cr = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M03, (slotNo + 1) + "," + (chNo + 1) + ",," + ((int)value).ToString() + ",,");
                                            // Pauses after every send, retried or not, so commands
                                            // are spaced 200 ms apart for range and low-pass and
                                            // 100 ms apart for coupling.
                                            await Task.Delay(200);
                                            if (!((cr != null) &&
                                                   (cr.Ret == CmdResult.Result.NAK) && (cr.CmdCode == CommandCode.BSY)))
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    case ColIndex.Input:
                                        while (true)
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                break;
                                            }
                                            // Same format with the coupling value in the fifth field.
                                            // For example, slotNo 0, chNo 2 and value 1 give
                                            // "1,3,,,1,".
                                            cr = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M03, (slotNo + 1) + "," + (chNo + 1) + ",,," + ((int)value).ToString() + ",");
                                            await Task.Delay(100);
                                            if (!((cr != null) &&
                                               (cr.Ret == CmdResult.Result.NAK) && (cr.CmdCode == CommandCode.BSY)))
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    case ColIndex.LowpassFilter:
                                        while (true)
                                        {
                                            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                break;
                                            }
                                            // Same format with the low-pass value in the sixth field.
                                            // For example, slotNo 0, chNo 2 and value 3 give
                                            // "1,3,,,,3".
                                            cr = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M03, (slotNo + 1) + "," + (chNo + 1) + ",,,," + ((int)value).ToString());
                                            await Task.Delay(200);
                                            if (!((cr != null) &&
                                               (cr.Ret == CmdResult.Result.NAK) && (cr.CmdCode == CommandCode.BSY)))
                                            {
                                                break;
                                            }
                                        }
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
                // udb is still null if construction threw, which is why the call is
                // null-conditional.
                udb?.CloseDialog();

                // Clears the Setting part raised at the start, even after an exception.
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 0));
            }
        }

    }
}
