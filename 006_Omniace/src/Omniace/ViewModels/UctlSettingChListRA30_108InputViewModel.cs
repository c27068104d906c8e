/*
 * Shows the RA30_108 channels of one slot that are in AD input mode as grid rows, and sends edits
 * made in batch mode to the device. The constructor subscribes to the main view model's events,
 * builds the row list once from the slot's channel models, and sets the column read-only flags.
 * Each row gets two callbacks: UpdateView, which copies model values back into every row, and
 * BatchChange, which sends one column value to every batch-marked RA30_108 channel in every slot.
 * The select-all and release-all handlers change the IsBatchChange flag on the channel models, not
 * on the rows. Dispose detaches the handlers and disposes each row.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;


namespace Omniace.ViewModels
{
    /// <summary>
    /// チャンネルリスト(RA30-108入力)の設定 ビューモデルです。
    /// </summary>
    public class UctlSettingChListRA30_108InputViewModel : ViewModelBase
    {

        #region DataGrid表示用プロパティ

        /// <summary>
        /// Set only by MakeDataGridData: Column when no slot is given (SlotNo negative), None when
        /// a slot's rows are shown.
        /// </summary>
        private DataGridHeadersVisibility _HeaderVisibility;
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { SetProperty(ref _HeaderVisibility, value); }
        }

        /// <summary>
        /// MakeDataGridData sets this to a fixed width of 60 each time it runs, before the SlotNo
        /// check, so it applies even when no rows are built.
        /// </summary>
        private DataGridLength _ChHeaderWidth;
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set { SetProperty(ref _ChHeaderWidth, value); }
        }

        /// <summary>
        /// Left unset when SlotNo is negative; otherwise built from the 1-based slot number and
        /// module name, e.g. SlotNo 2 gives "Slot3 " followed by the name.
        /// </summary>
        private string _TitleText;
        public string TitleText
        {
            get { return _TitleText; }
            set { SetProperty(ref _TitleText, value); }
        }

        #endregion

        #region DataGrid データソース

        /// <summary>
        /// The row source is replaced whole at the end of MakeDataGridData, so the grid gets a
        /// single change notification. It stays null when SlotNo is negative, which Dispose checks
        /// for.
        /// </summary>
        private System.Collections.Generic.List<ChannelRA30_108Input> _Chs;
        public System.Collections.Generic.List<ChannelRA30_108Input> Chs
        {
            get { return _Chs; }
            set { SetProperty(ref _Chs, value); }
        }
        #endregion

        #region DataGrid IsReadOnly

        /// <summary>
        /// The five read-only flags are all set together by UpdateIsReadOnly and always hold the
        /// same value.
        /// </summary>
        private bool _InputColIsReadOnly;
        public bool InputColIsReadOnly
        {
            get { return _InputColIsReadOnly; }
            set { SetProperty(ref _InputColIsReadOnly, value); }
        }

        private bool _InputVoltColIsReadOnly;
        public bool InputVoltColIsReadOnly
        {
            get { return _InputVoltColIsReadOnly; }
            set { SetProperty(ref _InputVoltColIsReadOnly, value); }
        }

        private bool _ThresholdColIsReadOnly;
        public bool ThresholdColIsReadOnly
        {
            get { return _ThresholdColIsReadOnly; }
            set { SetProperty(ref _ThresholdColIsReadOnly, value); }
        }

        private bool _HysteresisColIsReadOnly;
        public bool HysteresisColIsReadOnly
        {
            get { return _HysteresisColIsReadOnly; }
            set { SetProperty(ref _HysteresisColIsReadOnly, value); }
        }

        private bool _LowpassFilterColIsReadOnly;
        public bool LowpassFilterColIsReadOnly
        {
            get { return _LowpassFilterColIsReadOnly; }
            set { SetProperty(ref _LowpassFilterColIsReadOnly, value); }
        }

        #endregion

        #region DataGrid コンボボックスアイテム

        /// <summary>
        ///  入力電圧 コンボボックスアイテム
        /// </summary>
        public System.Collections.Generic.List<InputVoltRA30_108> InputVoltItems = new System.Collections.Generic.List<InputVoltRA30_108>()
        {
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM500V,InputVoltText="500 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM200V,InputVoltText="200 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM100V,InputVoltText="100 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM50V,InputVoltText="50 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM20V,InputVoltText="20 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM10V,InputVoltText="10 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM5V,InputVoltText="5 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM2V,InputVoltText="2 V"},
            new InputVoltRA30_108(){InputVolt=ModuleRA30_108Channel.InputVoltEnum.PM1V,InputVoltText="1 V"}
         };

        /// <summary>
        ///  入力 コンボボックスアイテム
        /// </summary>
        public System.Collections.Generic.List<InputRA30_108> InputItems = new System.Collections.Generic.List<InputRA30_108>()
        {
            new InputRA30_108(){Input=ModuleRA30_108Channel.InputEnum.GND,InputText=ResourceLoader.GetForViewIndependentUse().GetString("GND")},
            new InputRA30_108(){Input=ModuleRA30_108Channel.InputEnum.DC,InputText=ResourceLoader.GetForViewIndependentUse().GetString("DC")},
            new InputRA30_108(){Input=ModuleRA30_108Channel.InputEnum.AC,InputText=ResourceLoader.GetForViewIndependentUse().GetString("AC")}
        };

        /// <summary>
        ///  ローパスフィルタ コンボボックスアイテム
        /// </summary>
        public System.Collections.Generic.List<LowpassFilterRA30_108> LowpassFilterItems { get; set; } = new System.Collections.Generic.List<LowpassFilterRA30_108>()
        {
            new LowpassFilterRA30_108(){LowpassFilter=ModuleRA30_108Channel.LowpassFilterEnum.OFF,LowpassFilterText=ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new LowpassFilterRA30_108(){LowpassFilter=ModuleRA30_108Channel.LowpassFilterEnum.F300Hz,LowpassFilterText="300 Hz"},
            new LowpassFilterRA30_108(){LowpassFilter=ModuleRA30_108Channel.LowpassFilterEnum.F3kHz,LowpassFilterText="3 kHz"},
            new LowpassFilterRA30_108(){LowpassFilter=ModuleRA30_108Channel.LowpassFilterEnum.F30kHz,LowpassFilterText="30 kHz"}
        };
        #endregion

        /// <summary>
        /// Handed to every row in MakeDataGridData; this class does not use it directly.
        /// </summary>
        private CoreDispatcher Dispatcher;
        /// <summary>
        /// Supplies the events subscribed in the constructor, the display state read by
        /// UpdateIsReadOnly and BatchChange, and MainControl, which gives access to ComRACentral.
        /// </summary>
        public MainPageViewModel ViewModel;
        /// <summary>
        /// Shared slot array. SlotNo selects the one slot shown, but BatchChange walks indices 0 to
        /// Constant.SlotNum - 1 of it.
        /// </summary>
        private Slot[] Slots;
        /// <summary>
        /// A negative value means no slot: no rows are built, UpdateView returns at once, and both
        /// button handlers test for -1 and do nothing.
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// Chooses whether the constructor attaches to the _Saisei or the _Monitor pair of
        /// select-all and release-all events.
        /// </summary>
        private bool IsSaisei;

        /// <summary>
        /// The order matters: handlers are attached first, then the rows are built, then the
        /// read-only flags are set. The flags read GUIDisplayState only here, and
        /// ViewModel_PropertyChanged is empty, so the flags keep the values they had when the
        /// object was built.
        /// </summary>
        public UctlSettingChListRA30_108InputViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            this.ViewModel = viewModel;
            this.Dispatcher = dispatcher;
            this.Slots = slots;
            this.SlotNo = slotNo;
            this.IsSaisei = isSaisei;

            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Only one event pair is attached, so select-all and release-all clicks meant for the
            // other mode do not reach this instance.
            if (isSaisei == true)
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
        /// Handlers are removed from both the _Saisei and the _Monitor pairs, whichever was
        /// attached. For ordinary C# events, removing a handler that was never added leaves the
        /// event unchanged.
        /// </summary>
        public void Dispose()
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                this.ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                this.ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                this.ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                this.ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
            }

            // Chs is null when the view model was built with a negative SlotNo, and each row is
            // null-checked before Dispose is called.
            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        /// <summary>
        /// DataGrid の Row が読み込まれた時に実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataGrid108Input_LoadedRow(object sender, UserControls.UctlDataGridRowEventArgs e)
        {
            ((UserControls.UctlInputValueBox)(e.Row.Cells[4].Children[0])).JogdialRotationChangedHandler = new Models.RA3100Event.JogdialRotationChangedHandler(Chs[e.Row.Cells[0].RowIndex].Threshold_JogdialRotationChanged);
            ((UserControls.UctlInputValueBox)(e.Row.Cells[4].Children[0])).InputValuePanelAfterProc = new UserControls.UctlInputValueBox.InputValuePanelAfterProcHandler(Chs[e.Row.Cells[0].RowIndex].Threshold_InputValuePanelAfterProc);
        }

        /// <summary>
        /// Does nothing, but it stays attached to the main view model until Dispose is called.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Clears IsBatchChange on the channel models of the shown slot. It acts only when the
        /// selected pivot index equals the index Constant.Get_SettingChListPivotIndex returns for
        /// 82 and the current replay state. Rows see the change only through their own bindings or
        /// a later UpdateView.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // SlotNo is checked against -1 here, after the pivot comparison. Slots is not indexed
            // until both checks pass.
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(82, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];
                // The module type is checked so that a slot holding another module type is left
                // alone.
                if (slot.Module.Type == (int)Constant.ModuleType.RA30_108)
                {
                    foreach (Channel chItem in slot.Module.Channels)
                    {
                        // Integer division leaves out channel numbers 0 and 1 (0/2 and 1/2 are 0),
                        // while 2 and above are changed (e.g. 3/2 = 1). BatchChange uses the same
                        // rule.
                        if ((chItem.No / 2) != 0)
                        {
                            chItem.IsBatchChange = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reverse of the release handler: the same pivot, slot and type checks, but it sets
        /// IsBatchChange to true on channels numbered 2 and above.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(82, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];
                if (slot.Module.Type == (int)Constant.ModuleType.RA30_108)
                {
                    foreach (Channel chItem in slot.Module.Channels)
                    {
                        if ((chItem.No / 2) != 0)
                        {
                            chItem.IsBatchChange = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Row callback that copies the current values of each row's channel model back into the
        /// row. Each row's Suspended flag is raised while its properties are overwritten and
        /// lowered again afterwards, as in MakeDataGridData.
        /// </summary>
        private void UpdateView()
        {
            // With no slot, Chs is null, so this return must come before the loop.
            if (SlotNo < 0)
            {
                return;
            }

            // Every row's Channel is cast to ModuleRA30_108Channel below, so the copy runs only
            // when the shown slot's module is that type.
            if (Slots[SlotNo].Module.Type == (int)Constant.ModuleType.RA30_108)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i].Suspended = true;
                    Chs[i].IsBatchChange = (((ModuleRA30_108Channel)(Chs[i].Channel)).IsBatchChange);
                    Chs[i].Input = ((ModuleRA30_108Channel)(Chs[i].Channel)).Input;
                    Chs[i].InputVolt = ((ModuleRA30_108Channel)(Chs[i].Channel)).InputVolt;
                    Chs[i].Threshold = ((ModuleRA30_108Channel)(Chs[i].Channel)).Threshold;
                    Chs[i].Hysteresis = ((ModuleRA30_108Channel)(Chs[i].Channel)).Hysteresis;
                    Chs[i].LowpassFilter = ((ModuleRA30_108Channel)(Chs[i].Channel)).LowpassFilter;
                    Chs[i].Suspended = false;
                }
            }
        }

        /// <summary>
        /// Builds the title, header settings and row list for the shown slot. It is called once,
        /// from the constructor.
        /// </summary>
        private void MakeDataGridData()
        {
            // Width 60 is applied before the SlotNo check, so the empty, header-only grid uses it
            // too.
            ChHeaderWidth = new DataGridLength(60);

            if (SlotNo < 0)
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }

            HeadersVisibility = DataGridHeadersVisibility.None;
            // SlotNo is 0-based, so 1 is added for the title; SlotNoForView below follows the same
            // rule.
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;

            System.Collections.Generic.List<ChannelRA30_108Input> chs = new System.Collections.Generic.List<ChannelRA30_108Input>();

            // Only channels in plain input (AD) mode become rows. A row's position in Chs can
            // therefore differ from its channel number, which is kept separately in ChIndex.
            foreach (Channel channel in Slots[SlotNo].Module.Channels)
            {
                if (((ModuleRA30_108Channel)(channel)).InputMode == ModuleRA30_108Channel.InputModeEnum.AD)
                {
                    ChannelRA30_108Input newChannel = new ChannelRA30_108Input();

                    //各種プロパティ値の設定
                    newChannel.UpdateView = UpdateView;
                    // These two delegates link each row back to this view model: the row can ask
                    // for all rows to be refreshed, or for a column value to be sent to the
                    // batch-marked channels.
                    newChannel.BatchChenge = BatchChange;
                    // Suspended stays true until every value below is copied, and goes back to
                    // false just before the row is added to the list.
                    newChannel.Suspended = true;
                    newChannel.MainControl = ViewModel.MainControl;
                    newChannel.Dispatcher = Dispatcher;
                    newChannel.Channel = channel;
                    newChannel.SlotNoForView = (SlotNo + 1).ToString();
                    newChannel.SlotIndex = SlotNo;
                    newChannel.ChNoForView = channel.ChNoForView.ToString();
                    // The row's channel label comes from Channel.MakeChNumberText, using the
                    // 1-based slot text and the channel's own display number.
                    newChannel.ChNumberText = Channel.MakeChNumberText(newChannel.SlotNoForView, newChannel.ChNoForView);
                    newChannel.ChIndex = channel.No;
                    newChannel.IsBatchChange = channel.IsBatchChange;
                    newChannel.Group = channel.Group;
                    newChannel.Input = ((ModuleRA30_108Channel)(channel)).Input;
                    newChannel.InputVolt = ((ModuleRA30_108Channel)(channel)).InputVolt;
                    newChannel.Threshold = ((ModuleRA30_108Channel)(channel)).Threshold;
                    newChannel.Hysteresis = ((ModuleRA30_108Channel)(channel)).Hysteresis;
                    newChannel.LowpassFilter = ((ModuleRA30_108Channel)(channel)).LowpassFilter;
                    newChannel.Suspended = false;

                    chs.Add(newChannel);
                }
            }
            // Rows are collected in a local list and assigned once, so a half-built list is never
            // exposed through Chs.
            Chs = chs;
        }

        /// <summary>
        /// A column is editable only in the Monitor display state; in any other state, such as
        /// Record or Replay, all five columns are read-only.
        /// </summary>
        private void UpdateIsReadOnly()
        {
            InputColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            InputVoltColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            ThresholdColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            HysteresisColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        /// <summary>
        /// Sends one column value to every RA30_108 channel numbered 2 or above whose IsBatchChange
        /// is set, across all slots, while a progress dialog is shown. The record-prohibited-active
        /// parameter is set to 1 for the Setting target before the work and back to 0 in finally.
        /// Exceptions are caught and discarded, so the caller is never told that a send failed.
        /// </summary>
        private async void BatchChange(ColIndex target, object value)
        {
            //レコード禁止アクティブ -> アクティブ
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));

            // Declared outside try, so finally can close the dialog if it was created. The
            // null-conditional call there covers a failure before creation.
            UserControls.UctlMessageDialogBox form = null;
            try
            {
                //一括処理中を表示
                form = new UserControls.UctlMessageDialogBox();
                form.Initialize(ViewModel);
                form.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UserControls.UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
                // Covers every slot, not only the shown one, so batch-marked channels in other
                // slots are changed too.
                for (int s = 0; s < Constant.SlotNum; s++)
                {
                    // Slots whose module type is None are skipped.
                    if (Slots[s].Module.Type != (int)Constant.ModuleType.None)
                    {
                        for (int c = 0; c < Slots[s].Module.Channels.Length; c++)
                        {
                            Channel channel = Slots[s].Module.Channels[c];
                            // Type and number are checked per channel, so only RA30_108 channels
                            // numbered 2 or above are sent a command (e.g. No 1 gives 1/2 = 0 and
                            // is skipped).
                            if ((channel.Type == (int)Constant.ModuleType.RA30_108) && ((channel.No / 2) != 0))
                            {
                                //一括変更対象チャンネル
                                if (channel.IsBatchChange == true)
                                {
                                    switch (target)
                                    {
                                        //入力
                                        case ColIndex.Input:
                                            // No command is sent in the Record state. The same
                                            // test also ends the retry loop if recording starts
                                            // while it is waiting.
                                            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                ComRACentral.CmdResult result = null;
                                                // Each case resends its command every 100 ms as long
                                                // as the reply is a NAK carrying the BSY code and
                                                // the state is not Record. A null reply or any other
                                                // reply ends the loop.
                                                do
                                                {
                                                    // The M08 arguments are nine comma-separated fields:
                                                    // 1-based slot, 1-based channel, then the settings;
                                                    // an input value goes in field 5. For example, slot
                                                    // index 0, channel index 2 and value 1 give
                                                    // "1,3,,,1,,,,".
                                                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (s + 1) + "," + (c + 1) + ",,," + ((int)value).ToString() + ",,,,");
                                                    // The 100 ms wait follows every send, successful or
                                                    // not, so each channel takes at least that long.
                                                    await Task.Delay(100);
                                                } while ((result != null) && (result.Ret == ComRACentral.CmdResult.Result.NAK) && (result.CmdCode == ComRACentral.CommandCode.BSY) && (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record));
                                                result = null;
                                            }
                                            break;
                                        //入力電圧
                                        case ColIndex.InputVolt:
                                            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                ComRACentral.CmdResult result = null;
                                                do
                                                {
                                                    // Input voltage goes in field 4, e.g. "1,3,,2,,,,,"
                                                    // for value 2.
                                                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (s + 1) + "," + (c + 1) + ",," + ((int)value).ToString() + ",,,,,");
                                                    await Task.Delay(100);
                                                } while ((result != null) && (result.Ret == ComRACentral.CmdResult.Result.NAK) && (result.CmdCode == ComRACentral.CommandCode.BSY) && (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record));
                                                result = null;
                                            }
                                            break;
                                        //しきい値
                                        case ColIndex.Threshold:
                                            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                ComRACentral.CmdResult result = null;
                                                do
                                                {
                                                    // Threshold goes in field 7 of the same nine-field
                                                    // layout.
                                                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (s + 1) + "," + (c + 1) + ",,,,," + ((int)value).ToString() + ",,");
                                                    await Task.Delay(100);
                                                } while ((result != null) && (result.Ret == ComRACentral.CmdResult.Result.NAK) && (result.CmdCode == ComRACentral.CommandCode.BSY) && (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record));
                                                result = null;
                                            }
                                            break;
                                        //ヒステリシス
                                        case ColIndex.Hysteresis:
                                            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                ComRACentral.CmdResult result = null;
                                                do
                                                {
                                                    // Hysteresis goes in field 8, the last one before
                                                    // the empty trailing field.
                                                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (s + 1) + "," + (c + 1) + ",,,,,," + ((int)value).ToString() + ",");
                                                    await Task.Delay(100);
                                                } while ((result != null) && (result.Ret == ComRACentral.CmdResult.Result.NAK) && (result.CmdCode == ComRACentral.CommandCode.BSY) && (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record));
                                                result = null;
                                            }
                                            break;
                                        //ローパスフィルタ
                                        case ColIndex.LowpassFilter:
                                            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                ComRACentral.CmdResult result = null;
                                                do
                                                {
                                                    // The low-pass filter value goes in field 6.
                                                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (s + 1) + "," + (c + 1) + ",,,," + ((int)value).ToString() + ",,,");
                                                    await Task.Delay(100);
                                                } while ((result != null) && (result.Ret == ComRACentral.CmdResult.Result.NAK) && (result.CmdCode == ComRACentral.CommandCode.BSY) && (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record));
                                                result = null;
                                            }
                                            break;
                                        // BundleCheck and Ch, the two columns that are not
                                        // settings, send nothing.
                                        default:
                                            break;
                                    }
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
                // Runs after success or a caught exception: the dialog is closed and the parameter
                // set to 1 at the start is reset to 0.
                form?.CloseDialog();
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
            }
        }

        /// <summary>
        /// The values follow the grid's column positions 0 to 6. Threshold is 4, the same cell
        /// index DataGrid108Input_LoadedRow uses for the threshold input box.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck = 0,
            Ch,
            Input,
            InputVolt,
            Threshold,
            Hysteresis,
            LowpassFilter
        }
    }
}
