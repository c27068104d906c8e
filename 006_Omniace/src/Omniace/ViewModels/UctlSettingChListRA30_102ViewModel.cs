/*
 * Backs the channel-list grid for one slot's RA30-102 module, with one row object per module
 * channel. The constructor stores the main view model, dispatcher and slot array. It subscribes to
 * the main view model's property changes and to either the replay or the monitor
 * select-all/release-all events, then builds the rows and sets the column read-only flags. When
 * the main view switches onto this module's list page, the rows are refreshed from the module's
 * channel objects. Each row gets BatchChange as a callback, which sends the chosen value with
 * command M02 to flagged channels. Dispose detaches the handlers and disposes the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using Omniace.Models;
using Microsoft.Toolkit.Uwp.UI.Controls;
using static Omniace.Models.ComRACentral;
using Windows.UI.Xaml;
using Omniace.UserControls;
using Windows.UI.Popups;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Omniace.Modules;
using Prism.Windows.Mvvm;
using Windows.UI.Core;
using static Omniace.Models.Constant;

namespace Omniace.ViewModels
{
    /// <summary>
    /// One instance serves the slot index given to the constructor; a negative index gives a grid
    /// with column headers and no rows.
    /// </summary>
    public class UctlSettingChListRA30_102ViewModel : ViewModelBase
    {
        /// <summary>
        /// Column positions of the grid; BatchChange acts only on Input, InputRange and
        /// LowpassFilter, and sends nothing for BundleCheck or Ch.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck,    // 0
            Ch,             // 1
            Input,          // 2
            InputRange,     // 3
            LowpassFilter,  // 4
        }

        /// <summary>
        /// Handed to every row built from a module channel; the single placeholder row of a type 12
        /// module does not get it.
        /// </summary>
        private CoreDispatcher Dispatcher; // UI を更新するスレッドと実際コントロールを操作するスレッドを一致させるために必要: csdn.net/article/2014-01-07/2818300-Dispatcher-of-Silverlight-controls
        public MainPageViewModel ViewModel;
        /// <summary>
        /// Whole slot array; SlotNo indexes it, and BatchChange walks its first Constant.SlotNum
        /// entries, not only this slot.
        /// </summary>
        private Slot[] Slots;
        /// <summary>
        /// A negative value means no slot: MakeDataGridData builds no rows, Chs stays null and
        /// UpdateView returns at once.
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// Fixed at construction; it chooses which pair of select-all/release-all events is
        /// subscribed and gates ViewModel_PropertyChanged.
        /// </summary>
        private bool IsSaisei; // 再生モードか否か（record以外をfalseとする、replayをfalseにしていたらモニタが機能しなかった）
        /// <summary>
        /// Set in MakeDataGridData when the module type is 2 and never cleared; only then are
        /// input, range and filter copied into new rows.
        /// </summary>
        private bool Is102; // 102かどうか

        #region プロパティ

        private DataGridHeadersVisibility _HeaderVisibility;
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { SetProperty(ref _HeaderVisibility, value); }
        }

        // ヘッダーの幅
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

        /// <summary>
        /// Replaced as a whole at the end of MakeDataGridData, so the grid gets one change
        /// notification for the full list; rows follow module channel order.
        /// </summary>
        private List<ChannelRA30_102> _Chs;
        public List<ChannelRA30_102> Chs
        {
            get { return _Chs; }
            set { SetProperty(ref _Chs, value); }
        }

        #region フォーマット表示条件
        /// <summary>一括列のコンボボックス[レンジ]の表示状態</summary>
        public List<InputRangeRA30_102> InputRangeItems { get; set; } = new List<InputRangeRA30_102>()
        {
            new InputRangeRA30_102(){ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM200V, InputRangeText = "200 V" },
            new InputRangeRA30_102{ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM100V, InputRangeText = "100 V" },
            new InputRangeRA30_102{ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM50V, InputRangeText = "50 V" },
            new InputRangeRA30_102{ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM20V, InputRangeText = "20 V" },
            new InputRangeRA30_102{ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM10V, InputRangeText = "10 V" },
            new InputRangeRA30_102{ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM5V, InputRangeText = "5 V" },
            new InputRangeRA30_102{ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM2V, InputRangeText = "2 V" },
            new InputRangeRA30_102{ InputRange = ModuleRA30_102Channel.RA30_102InputRangeEnum.PM1V, InputRangeText = "1 V" },
        };
        /// <summary>一括列のコンボボックス[入力]の表示状態</summary>
        public List<InputRA30_102> InputItems = new List<InputRA30_102>()
        {
            new InputRA30_102{ Input = ModuleRA30_102Channel.RA30_102InputEnum.GND, InputText = ResourceLoader.GetForViewIndependentUse().GetString("GND") },
            new InputRA30_102{ Input = ModuleRA30_102Channel.RA30_102InputEnum.DC, InputText = ResourceLoader.GetForViewIndependentUse().GetString("DC") },
        };
        /// <summary>一括列のコンボボックス[フィルタ]の表示状態</summary>
        public List<LowpassFilterRA30_102> LowpassFilterItems { get; set; } = new List<LowpassFilterRA30_102>()
        {
            new LowpassFilterRA30_102{ LowpassFilter = ModuleRA30_102Channel.RA30_102LowpassFilterEnum.OFF, LowpassFilterText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_") },
            new LowpassFilterRA30_102{ LowpassFilter = ModuleRA30_102Channel.RA30_102LowpassFilterEnum.F3Hz, LowpassFilterText = "3 Hz" },
            new LowpassFilterRA30_102{ LowpassFilter = ModuleRA30_102Channel.RA30_102LowpassFilterEnum.F30Hz, LowpassFilterText = "30 Hz" },
            new LowpassFilterRA30_102{ LowpassFilter = ModuleRA30_102Channel.RA30_102LowpassFilterEnum.F300Hz, LowpassFilterText = "300 Hz" },
            new LowpassFilterRA30_102{ LowpassFilter = ModuleRA30_102Channel.RA30_102LowpassFilterEnum.F3kHz, LowpassFilterText = "3 kHz" },
        };
        #endregion

        private bool _InputRangeColIsReadOnly;
        /// <summary>列[入力範囲]の編集が読み取り専用か</summary>
        public bool InputRangeColIsReadOnly
        {
            get { return _InputRangeColIsReadOnly; }
            set { SetProperty(ref _InputRangeColIsReadOnly, value); }
        }
        /// <summary>
        /// Starts true while the other two flags start false, but the constructor calls
        /// UpdateIsReadOnly at once, so all three end up equal.
        /// </summary>
        private bool _InputColIsReadOnly = true;
        public bool InputColIsReadOnly
        {
            get { return _InputColIsReadOnly; }
            set { SetProperty(ref _InputColIsReadOnly, value); }
        }
        private bool _LowpassFilterColIsReadOnly;
        /// <summary>列[フィルター]の編集が読み取り専用か</summary>
        public bool LowpassFilterColIsReadOnly
        {
            get { return _LowpassFilterColIsReadOnly; }
            set { SetProperty(ref _LowpassFilterColIsReadOnly, value); }
        }

        #endregion プロパティ

        /// <summary>
        /// The references are stored first because MakeDataGridData reads Slots, SlotNo, Dispatcher
        /// and ViewModel.MainControl while building rows.
        /// </summary>
        public UctlSettingChListRA30_102ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Only one pair of button events is subscribed, chosen by isSaisei, so a click reaches
            // only instances of the matching mode.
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

            // Rows are built before the read-only flags are set.
            MakeDataGridData();
            UpdateIsReadOnly();
        }

        /// <summary>破棄</summary>
        public void Dispose()
        {
            // Both event pairs are detached whichever one was attached; removing a delegate that
            // was never added leaves a C# event unchanged.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            // Chs is null when the slot index was negative, hence the check; null entries in the
            // list are skipped too.
            if (Chs != null)
            {
                for (int ci = 0; ci < Chs.Count; ci++)
                    Chs[ci]?.Dispose();
            }
        }

        /// <summary>
        /// Keeps the rows and read-only flags current when the main view changes pages.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes only when this instance's mode matches the screen: a replay instance reacts
            // in the Replay state, and any other instance reacts in every other state. With
            // IsSaisei false and the state Record, the second half is true.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay && IsSaisei || ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay && !IsSaisei)
            {
                switch (e.PropertyName)
                {
                    case "VisibilitySettingKiroku":               // 設定 - 記録 タブの切り替え
                        // Refreshes only when the record tab is visible with its channel-list page
                        // and this module's list page both selected. The expected list index is
                        // looked up with the replay flag, so it can differ between replay and
                        // other states.
                        if (ViewModel.VisibilitySettingKiroku == Visibility.Visible && ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList && ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_102, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))) // 他の表示ページからRA30-102「チャンネル一覧設定モード」に遷移
                        {
                            UpdateView();
                            UpdateIsReadOnly();
                        }
                        break;
                    case "KirokuPivotSelectedIndex": // ChList
                        // Same check without the visibility test, for when the record pivot moves
                        // onto the channel-list page.
                        if (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList && ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_102, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView();
                            UpdateIsReadOnly();
                        }
                        break;
                    case "SettingChListPivotSelectedIndex": // 102[RA30-102「チャンネル一覧設定モード」（対象は単体の場合は102に限る）]
                        // Only the list pivot is compared here; the record pivot and tab
                        // visibility are not checked.
                        if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_102, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView();
                            UpdateIsReadOnly();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the batch flag on this slot's channel objects, not on the rows; the rows take the
        /// new value the next time UpdateView copies it.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // Ignored unless the selected list page is the RA30-102 one; SlotNo -1 means this
            // instance has no slot.
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_102, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];

                // Modules of any other type keep their flags unchanged.
                if (slot.Module.Type == 2) // RA30-102 G1
                {
                    foreach (Channel ch in slot.Module.Channels)
                        ch.IsBatchChange = false;
                }
            }
        }

        /// <summary>
        /// Counterpart of the release handler: flags every channel of this slot's type 2 module,
        /// which makes those channels targets of the next BatchChange.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_102, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) && SlotNo != -1)
            {
                Slot slot = Slots[SlotNo];

                if (slot.Module.Type == 2) // RA30-102 G1
                {
                    foreach (Channel ch in slot.Module.Channels)
                        ch.IsBatchChange = true;
                }
            }
        }

        //---------------------------------------------------------------------------------
        // 読み込み済みの設定を表示に反映する処理
        //---------------------------------------------------------------------------------
        /// <summary>取得した設定値を反映する</summary>
        private void UpdateView()
        {
            // Copies the channel objects' current values into the rows; it is also handed to each
            // row as its UpdateView callback.
            if (SlotNo < 0)
                return;
            Slot slot = Slots[SlotNo];
            // Rows of a type 2 module were each built from one of its channels, so the casts below
            // have a channel to read; the placeholder row of a type 12 module has none and is
            // never reached.
            if (slot.Module.Type == 2) // RA30-102 G1
            {
                for (int ci = 0; ci < Chs.Count; ci++) // フィールドの値から更新（Y軸のViewも）
                {
                    // Each row is marked Suspended while its four values are written and unmarked
                    // afterwards, the same bracket MakeDataGridData uses when filling a row.
                    Chs[ci].Suspended = true;
                    Chs[ci].IsBatchChange = ((ModuleRA30_102Channel)Chs[ci].Channel).IsBatchChange;
                    Chs[ci].InputRange = ((ModuleRA30_102Channel)Chs[ci].Channel).InputRange;
                    Chs[ci].Input = ((ModuleRA30_102Channel)Chs[ci].Channel).Input;
                    Chs[ci].LowpassFilter = ((ModuleRA30_102Channel)Chs[ci].Channel).LowpassFilter;
                    Chs[ci].Suspended = false;
                }
            }
        }

        //---------------------------------------------------------------------------------
        // 必要変数を初期化し、データグリッドに表示する。（データそのものはこの時点では読み込まない）
        //---------------------------------------------------------------------------------
        /// <summary>すでにチャンネルリストに存在するブロック情報を読み取り、画面にそれを表示する</summary>
        private void MakeDataGridData()
        {
            // With a negative slot only the column headers are shown, and the method returns
            // before any row or title is made.
            ChHeaderWidth = new DataGridLength(60d); // Width="auto"だと主要な列が表示できない
            if (SlotNo < 0)
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }
            HeadersVisibility = DataGridHeadersVisibility.None;
            List<ChannelRA30_102> tempChs;
            var type = Slots[SlotNo].Module.Type;
            if (type == 2) // RA30-102 G1
                Is102 = true;
            // For SlotNo 0 and a module named M the title reads "Slot1 M", since the shown slot
            // number is one-based.
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;
            tempChs = new List<ChannelRA30_102>();
            // A type 12 module gets one placeholder row labelled channel 1, with no channel
            // object, batch callback or dispatcher, so it carries no settings.
            if (Slots[SlotNo].Module.Type == 12)
            {
                var ch = new ChannelRA30_102();

                ch.UpdateView = UpdateView;
                ch.Suspended = true;
                ch.MainControl = ViewModel.MainControl;
                ch.SlotNoForView = (SlotNo + 1).ToString();
                ch.SlotIndex = SlotNo;
                ch.ChNoForView = "1";
                ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                ch.ChIndex = 0;
                ch.Suspended = false;

                tempChs.Add(ch);
            }
            else
            {
                // Otherwise one row per module channel, each linked to its channel object and
                // given both callbacks.
                foreach (Channel item in Slots[SlotNo].Module.Channels)
                {
                    var ch = new ChannelRA30_102();

                    ch.UpdateView = UpdateView;
                    // Gives the row the BatchChange callback, which takes a column and a value.
                    ch.BatchChenge = BatchChange;
                    ch.Suspended = true;
                    ch.MainControl = ViewModel.MainControl;
                    ch.Dispatcher = Dispatcher;

                    ch.Channel = item;
                    ch.SlotNoForView = (SlotNo + 1).ToString();
                    ch.SlotIndex = SlotNo;
                    ch.ChNoForView = item.ChNoForView.ToString();
                    ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                    // ChIndex takes the channel's No, while the shown number comes from
                    // ChNoForView.
                    ch.ChIndex = item.No;
                    ch.IsBatchChange = item.IsBatchChange;
                    ch.Group = item.Group;
                    // Settings are copied only for a type 2 module; for other types the three
                    // properties keep the values a new row starts with.
                    if (Is102)
                    {
                        ch.InputRange = ((ModuleRA30_102Channel)item).InputRange;
                        ch.Input = ((ModuleRA30_102Channel)item).Input;
                        ch.LowpassFilter = ((ModuleRA30_102Channel)item).LowpassFilter;
                    }

                    ch.Suspended = false;
                    tempChs.Add(ch);
                }
            }
            // Assigned only after every row is filled, so bindings never see a partly built list.
            Chs = tempChs;
        }

        /// <summary>編集可否プロパティを更新する</summary>
        private void UpdateIsReadOnly()
        {
            // Each column is editable only in the Setting state; in Replay, Record or any other
            // state all three are read-only.
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            InputColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting;
        }

        /// <summary>一括変更対象のチャンネルに設定値を送信する</summary>
        private async void BatchChange(ColIndex target, object value)
        {
            //-----------------------
            // 記録抑止をONにする
            //-----------------------
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 1));
            // Record prohibition is switched on just above and switched off in finally, so it is
            // cleared after the loop ends, whether normally or through an exception. The method is
            // async void, so the row that calls it cannot await it or see its errors.
            UctlMessageDialogBox uttlBusyDialog = null;
            try
            {
                uttlBusyDialog = new UctlMessageDialogBox();
                uttlBusyDialog.Initialize(ViewModel);
                uttlBusyDialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
                // Walks every slot, so flagged channels in other slots receive the same value as
                // this one; type 12 modules are skipped.
                for (int mi = 0; mi < Constant.SlotNum; mi++)
                {
                    if (Slots[mi].Module.Type != 12)
                    {
                        for (int ci = 0; ci < Slots[mi].Module.Channels.Length; ci++)
                        {
                            Channel ch = Slots[mi].Module.Channels[ci];

                            // Only channels of type 2 with their batch flag set receive the
                            // command.
                            if (ch.Type == 2 && ch.IsBatchChange) // 一括変更
                            {
                                switch (target)
                                {
                                    case ColIndex.Input:
                                        // Sends and repeats while the screen is not in Record;
                                        // entering Record stops the retries, and if already in
                                        // Record nothing is sent for this channel.
                                        while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                        {
                                            // Only the fifth field of M02 is filled, so only the
                                            // input setting changes. For slot index 0, channel index 2
                                            // and value 1 the argument is "1,3,,,1,".
                                            var result1 = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M02, (mi + 1) + "," + (ci + 1) + ",,," + ((int)value).ToString() + ","); // 一部成功して、バツになっても先には進める
                                            // Waits 100 ms after each attempt before deciding
                                            // whether to resend; the range and filter cases wait
                                            // 200 ms.
                                            await Task.Delay(100);
                                            // A null result, a reply other than NAK, or a NAK
                                            // whose code is not BSY all end the loop and move on
                                            // to the next channel.
                                            if (result1 == null || result1.Ret != CmdResult.Result.NAK || result1.CmdCode != CommandCode.BSY) // ビジーの場合のみ再送する
                                                break;
                                        }
                                        break;
                                    case ColIndex.InputRange:
                                        // Same resend rule as the input case.
                                        while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                        {
                                            // The value goes in the fourth field, which is the input
                                            // range. For slot index 0, channel index 2 and value 1 the
                                            // argument is "1,3,,1,,".
                                            var result2 = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M02, (mi + 1) + "," + (ci + 1) + ",," + ((int)value).ToString() + ",,"); // 一部成功して、バツになっても先には進める
                                            await Task.Delay(200);
                                            if (result2 == null || result2.Ret != CmdResult.Result.NAK || result2.CmdCode != CommandCode.BSY) // ビジーの場合のみ再送する
                                                break;
                                        }
                                        break;
                                    case ColIndex.LowpassFilter:
                                        // Same resend rule as the input case, with the value last
                                        // in the argument.
                                        while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                        {
                                            // The value goes in the sixth field, which is the low-pass
                                            // filter. For slot index 0, channel index 2 and value 1
                                            // the argument is "1,3,,,,1".
                                            var result3 = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M02, (mi + 1) + "," + (ci + 1) + ",,,," + ((int)value).ToString()); // 一部成功して、バツになっても先には進める
                                            await Task.Delay(200);
                                            if (result3 == null || result3.Ret != CmdResult.Result.NAK || result3.CmdCode != CommandCode.BSY) // ビジーの場合のみ再送する
                                                break;
                                        }
                                        break;
                                }
                            }
                            else
                                continue;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs whether the loop finished or an exception ended it in the catch above; the
                // dialog reference is null if creating it threw, hence the null-conditional call.
                uttlBusyDialog?.CloseDialog();
                //-----------------------
                // 記録抑止をOFFにする
                //-----------------------
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 0));
            }
        }
    }
}
