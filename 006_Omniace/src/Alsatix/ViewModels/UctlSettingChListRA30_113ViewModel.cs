/*
 * Fills a data grid with one row per channel of a single slot's module, lets those rows edit
 * input, input range and low-pass settings, and sends bulk changes to the device. The constructor
 * subscribes to the main view model, builds the rows from the slot's channel models, then sets
 * which columns are editable. When the main view model reports a visibility or pivot change that
 * brings this list on screen, UpdateView copies the model values back into the rows. Rows call
 * UpdateView and BatchChange through delegates. BatchChange sends one M13 command per checked
 * channel in slots 0 to Constant.SlotNum - 1 and retries while the device answers busy. Each
 * instance is bound to either replay or monitor mode, and Dispose must be called to remove its
 * event subscriptions.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using static Omniace.Modules.ModuleRA30_113Channel;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Each multi-channel row holds the slot's own channel model in Channel, so this view and the
    /// shared Slots array read and write the same objects.
    /// </summary>
    public class UctlSettingChListRA30_113ViewModel : ViewModelBase
    {
        /// <summary>
        /// Not used here except to hand to every multi-channel row.
        /// </summary>
        private CoreDispatcher Dispatcher;
        public MainPageViewModel ViewModel;
        /// <summary>
        /// Shared slot array, indexed by SlotNo for display and by 0 to Constant.SlotNum - 1 in
        /// BatchChange; each slot's Module.Type chooses how rows are built.
        /// </summary>
        private Slot[] Slots;
        /// <summary>
        /// Zero-based slot index; -1 means no slot holds a module, in which case no rows are built
        /// and UpdateView and both batch handlers do nothing.
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// True ties this instance to the replay events and the Replay display state, false to the
        /// monitor events and every other state.
        /// </summary>
        private bool IsSaisei;
        /// <summary>
        /// Set only in MakeDataGridData when the slot holds an RA30_113 module and never reset;
        /// while false, rows keep their default setting values.
        /// </summary>
        private bool Is113;

        #region プロパティ 変更通知
        /// <summary>
        /// Column headers are shown only for the empty grid built when SlotNo is below zero;
        /// otherwise they are hidden.
        /// </summary>
        private DataGridHeadersVisibility _HeaderVisibility;
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { this.SetProperty(ref this._HeaderVisibility, value); }
        }

        private DataGridLength _ChHeaderWidth;
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set { this.SetProperty(ref this._ChHeaderWidth, value); }
        }


        private string _TitleText;
        public string TitleText
        {
            get { return _TitleText; }
            set { this.SetProperty(ref this._TitleText, value); }
        }

        /// <summary>
        /// Replaced as a whole in MakeDataGridData and left null when there is no slot, which is
        /// why Dispose checks for null.
        /// </summary>
        private List<ChannelRA30_113> _Chs;
        public List<ChannelRA30_113> Chs
        {
            get { return _Chs; } //チャンネル数分のパラメータが入ったリスト
            set { this.SetProperty(ref this._Chs, value); }
        }
        
        private bool _InputRangeColIsReadOnly;
        public bool InputRangeColIsReadOnly
        {
            get { return _InputRangeColIsReadOnly; }
            set { this.SetProperty(ref this._InputRangeColIsReadOnly, value); }
        }

        /// <summary>
        /// Starts read-only unlike the other two columns, but the constructor's UpdateIsReadOnly
        /// call sets all three from GUIDisplayState.
        /// </summary>
        private bool _InputColIsReadOnly = true;
        public bool InputColIsReadOnly
        {
            get { return _InputColIsReadOnly; }
            set { this.SetProperty(ref this._InputColIsReadOnly, value); }
        }

        private bool _LowpassFilterColIsReadOnly;
        public bool LowpassFilterColIsReadOnly
        {
            get { return _LowpassFilterColIsReadOnly; }
            set { this.SetProperty(ref this._LowpassFilterColIsReadOnly, value); }
        }

        /// <summary>
        /// 入力レンジリスト
        /// </summary>
        public List<InputRangeRA30_113> InputRangeItems { get; set; } = new List<InputRangeRA30_113>
        {
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM500V, InputRangeText = "500 V"},
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM200V, InputRangeText = "200 V"},
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM100V, InputRangeText = "100 V"},
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM50V, InputRangeText = "50 V"},
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM20V, InputRangeText = "20 V"},
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM10V, InputRangeText = "10 V"},
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM5V, InputRangeText = "5 V"},
            new InputRangeRA30_113(){InputRange = RA30_113InputRangeEnum.PM2V, InputRangeText = "2 V"},
        };
        /// <summary>
        /// 入力リスト
        /// </summary>
        public List<InputRA30_113> InputItems = new List<InputRA30_113>
        {
            new InputRA30_113(){Input = RA30_113InputEnum.GND, InputText = ResourceLoader.GetForViewIndependentUse().GetString("GND")},
            new InputRA30_113(){Input = RA30_113InputEnum.DC, InputText = ResourceLoader.GetForViewIndependentUse().GetString("DC")},
        };
        /// <summary>
        /// ローパスフィルタリスト
        /// </summary>
        public List<LowpassFilterRA30_113> LowpassFilterItems { get; set; } = new List<LowpassFilterRA30_113>
        {
            new LowpassFilterRA30_113(){LowpassFilter = RA30_113LowpassFilterEnum.OFF, LowpassFilterText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new LowpassFilterRA30_113(){LowpassFilter = RA30_113LowpassFilterEnum.F3Hz, LowpassFilterText = "3 Hz"},
            new LowpassFilterRA30_113(){LowpassFilter = RA30_113LowpassFilterEnum.F30Hz, LowpassFilterText = "30 Hz"},
            new LowpassFilterRA30_113(){LowpassFilter = RA30_113LowpassFilterEnum.F300Hz, LowpassFilterText = "300 Hz"},
            new LowpassFilterRA30_113(){LowpassFilter = RA30_113LowpassFilterEnum.F3kHz, LowpassFilterText = "3 kHz"},
        };
        #endregion プロパティ 変更通知

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="dispatcher"></param>
        /// <param name="slots"></param>
        /// <param name="slotNo"></param>
        /// <param name="isSaisei"></param>
        public UctlSettingChListRA30_113ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            // Dispose removes the same handlers by the same IsSaisei test, so the subscriptions
            // here and the removals there must stay in step.
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            if (IsSaisei)
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }

            // Rows are built once here; later refreshes only copy values into the existing rows.
            MakeDataGridData(); //DataGridに表示するデータを作成
            UpdateIsReadOnly(); //ReadOnly状態の更新
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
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
            // Each row gets its own Dispose; null entries are skipped.
            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        /// <summary>
        /// プロパティ変更通知イベントハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 再生中か再生中でないかを、サイセイ・モニタで判断する
            if ((IsSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) ||
                (!IsSaisei && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                // The outer test keeps replay and monitor instances apart: with IsSaisei true and
                // GUIDisplayState Replay the switch runs, while the monitor instance ignores the
                // same event. Each case refreshes only when the channel-list sub-pivot from
                // Constant.Get_SettingChListPivotIndex for RA30_113 in the current mode is the
                // selected one.
                switch (e.PropertyName)
                {
                    case nameof(MainPageViewModel.VisibilitySettingKiroku):
                        // All three must hold: the record settings panel is visible, its pivot is
                        // on the channel list, and the sub-pivot is on this module type.
                        if (ViewModel.VisibilitySettingKiroku == Visibility.Visible &&
                            ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList &&
                            ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_113, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView(); //表示値を更新する
                            UpdateIsReadOnly(); //ReadOnly状態の更新
                        }
                        break;
                    case nameof(MainPageViewModel.KirokuPivotSelectedIndex):
                        if (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList &&
                            ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_113, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView(); //表示値を更新する
                            UpdateIsReadOnly(); //ReadOnly状態の更新
                        }
                        break;
                    // Only the sub-pivot is checked here, not the outer pivot or panel visibility.
                    case nameof(MainPageViewModel.SettingChListPivotSelectedIndex):
                        if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_113, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)))
                        {
                            UpdateView(); //表示値を更新する
                            UpdateIsReadOnly(); //ReadOnly状態の更新
                        }
                        break;
                }
            }
        }
        #region 一括（EventArgs）
        /// <summary>
        /// 一括・指定のチャンネル
        /// </summary>
        public enum ColIndex
        {
            /// <summary>
            /// BatchChange acts on Input, InputRange and LowpassFilter; BundleCheck and Ch reach
            /// its default branch and send nothing.
            /// </summary>
            BundleCheck, Ch, Input, InputRange, LowpassFilter
        }

        /// <summary>
        /// 一括・全て選択ボタンイベントハンドラー（サイセイ／モニタ）
        ///     IsBatchChangeを「true」にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            // Runs only while this module type's channel-list pivot is selected and a slot exists.
            // It sets the flag on the model channels, not on the rows; each row's IsBatchChange is
            // copied from its channel in UpdateView.
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_113, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) && SlotNo != -1)
            {
                Slot target_slot = Slots[SlotNo];
                // Only this view's slot is touched, and only when it holds an RA30_113 module.
                if (target_slot.Module.Type == (int)Constant.ModuleType.RA30_113)
                {
                    foreach (var item in target_slot.Module.Channels)
                    {
                        item.IsBatchChange = true;
                    }
                }
            }
        }

        /// <summary>
        /// 一括・全て解除ボタンイベントハンドラー（サイセイ／モニタ）
        ///     IsBatchChangeを「false」にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // Mirror of the select-all handler that writes false, under the same pivot, slot and
            // type checks.
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_113, (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)) && SlotNo != -1)
            {
                Slot target_slot = Slots[SlotNo];
                if (target_slot.Module.Type == (int)Constant.ModuleType.RA30_113)
                {
                    foreach (var item in target_slot.Module.Channels)
                    {
                        item.IsBatchChange = false;
                    }
                }
            }
        }
        #endregion 一括（EventArgs）

        /// <summary>
        /// 画面表示を更新する
        /// </summary>
        private void UpdateView()
        {
            // With no slot Chs is null, so the method must return before the loop.
            if (SlotNo < 0)
            {
                return;
            }

            // Each row's Channel is cast to the RA30_113 channel type, so the copy runs only when
            // the slot holds that module.
            if (Slots[SlotNo].Module.Type == (int)Constant.ModuleType.RA30_113)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i].Suspended = true; //値が書き変わっている最中にRA3100に再度書き込みに行かないようにするためのフラグ
                    Chs[i].IsBatchChange = ((Modules.ModuleRA30_113Channel)Chs[i].Channel).IsBatchChange;
                    Chs[i].InputRange = ((Modules.ModuleRA30_113Channel)Chs[i].Channel).InputRange;
                    Chs[i].Input = ((Modules.ModuleRA30_113Channel)Chs[i].Channel).Input;
                    Chs[i].LowpassFilter = ((Modules.ModuleRA30_113Channel)Chs[i].Channel).LowpassFilter;
                    // Suspended is cleared only after all four values are copied, so every
                    // assignment in this row happens with the flag set.
                    Chs[i].Suspended = false;
                }
            }
        }

        /// <summary>
        /// DataGridに表示するデータを作成
        /// </summary>
        private void MakeDataGridData()
        {
            // The channel column is 60 wide in every layout, including the empty grid.
            ChHeaderWidth = new DataGridLength(60);

            // SlotNo == -1 -> 全てのスロットが未実装(新規作成後)
            if (SlotNo < 0)
            {
                // Empty grid: headers shown, Chs stays null and TitleText is not set.
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }
            else
            {
                HeadersVisibility = DataGridHeadersVisibility.None;
            }

            int type = Slots[SlotNo].Module.Type;
            if (type == (int)Constant.ModuleType.RA30_113)
            {
                Is113 = true;
            }

            // For example, SlotNo 1 gives a title that starts with "Slot2 " and is followed by the
            // module name.
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;

            var aChs = new List<ChannelRA30_113>();

            // A type 12 module gets a single row numbered 1 that has no Channel, Dispatcher or
            // BatchChenge delegate and no copied setting values; BatchChange also skips type 12
            // slots.
            if (Slots[SlotNo].Module.Type == 12) //1チャンネルのみのモジュールの場合
            {
                var aParam = new ChannelRA30_113
                {
                    UpdateView = new ChannelRA30_113.UpdateViewDelegate(UpdateView), //表示値を更新する
                    Suspended = true, //値が書き変わっている最中にRA3100に再度書き込みに行かないようにするためのフラグ
                    MainControl = ViewModel.MainControl, //パターン名変更等を行うため
                    SlotNoForView = (SlotNo + 1).ToString(), //スロット番号（表示用）
                    SlotIndex = SlotNo,
                    ChNoForView = "1",
                    ChNumberText = Modules.Channel.MakeChNumberText((SlotNo + 1).ToString(), "1"),
                    ChIndex = 0,
                };
                aParam.Suspended = false;
                aChs.Add(aParam);
            }
            else
            {
                // Rows follow the module's channel order; ChIndex is the channel's No, and
                // ChNumberText joins the 1-based slot number with the channel's display number.
                foreach (var item in Slots[SlotNo].Module.Channels)
                {
                    var aParam = new ChannelRA30_113
                    {
                        UpdateView = new ChannelRA30_113.UpdateViewDelegate(UpdateView), //表示値を更新する
                        BatchChenge = new ChannelRA30_113.BatchChengeDelegate(BatchChange), //チェックボックスの一括変更
                        Suspended = true, //値が書き変わっている最中にRA3100に再度書き込みに行かないようにするためのフラグ
                        MainControl = ViewModel.MainControl, //パターン名変更等を行うため
                        Dispatcher = Dispatcher,
                        Channel = item,
                        SlotNoForView = (SlotNo + 1).ToString(), //スロット番号（表示用）
                        SlotIndex = SlotNo,
                        ChNoForView = item.ChNoForView.ToString(),
                        ChNumberText = Modules.Channel.MakeChNumberText((SlotNo + 1).ToString(), item.ChNoForView.ToString()),
                        ChIndex = item.No,
                        IsBatchChange = item.IsBatchChange, //一括チェック／一括未チェック
                        Group = item.Group, //グループ
                    };
                    // Setting values are copied only for an RA30_113 module.
                    if (Is113)
                    {
                        aParam.InputRange = ((Modules.ModuleRA30_113Channel)item).InputRange;
                        aParam.Input = ((Modules.ModuleRA30_113Channel)item).Input;
                        aParam.LowpassFilter = ((Modules.ModuleRA30_113Channel)item).LowpassFilter;
                    }
                    // The flag stays set through the initializer and the value copies and is
                    // cleared only here, so row setup happens entirely under the flag.
                    aParam.Suspended = false;
                    aChs.Add(aParam);
                }
            }
            // Assigned once after every row is built, so the grid receives a single change
            // notification with the full list.
            Chs = aChs;
        }

        /// <summary>
        /// ReadOnly状態更新
        /// </summary>
        private void UpdateIsReadOnly()
        {
            // 停止中以外は変更不可
            InputRangeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop;
            // Called at construction and on each refresh, so the columns follow GUIDisplayState
            // only when one of those paths runs; Record, Replay and any other non-Stop state lock
            // all three.
            InputColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop;
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop;
        }

        /// <summary>
        /// 一括で変更
        /// </summary>
        /// <param name="target"></param>
        /// <param name="value"></param>
        private async void BatchChange(ColIndex target, object value)
        {
            // Record-prohibit for the Setting target is raised before any command and lowered only
            // at the end of the method. An exception ends the batch; the dialog is still closed and
            // the closing write is still made.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));

            // BatchChange is async void, so a row calling it through its delegate gets control
            // back at the first await and cannot see completion or errors. The dialog is created
            // inside try so a failure there still reaches finally; if creation throws,
            // MessageDialog stays null, hence the null-conditional close.
            UctlMessageDialogBox MessageDialog = null;
            try
            {
                MessageDialog = new UctlMessageDialogBox();
                MessageDialog.Initialize(ViewModel);
                MessageDialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                // The batch covers every slot up to Constant.SlotNum, not just SlotNo, so checked
                // channels in other slots receive the same value; type 12 slots are skipped
                // without looking at their channels.
                for (int i = 0; i < Constant.SlotNum; i++)
                {
                    if (Slots[i].Module.Type == 12)
                    {
                        continue;
                    }

                    for (int j = 0; j < Slots[i].Module.Channels.Length; j++)
                    {
                        //チャンネルの一括にチェックが入っていない場合、処理をしない
                        Modules.Channel channel = Slots[i].Module.Channels[j];
                        // Only channels whose own Type is RA30_113 and whose batch box is checked
                        // receive a command; j + 1 is the channel number sent to the device.
                        if (channel.Type != (int)Constant.ModuleType.RA30_113 || !channel.IsBatchChange)
                        {
                            continue;
                        }
                        switch (target)
                        {
                            // 入力をGNDあるいはDCにする
                            case ColIndex.Input:
                                // Retry loop: Record state is checked before every send and stops
                                // the channel. A NAK whose CmdCode is BSY sends again; any other
                                // NAK, a null result or any other reply ends it. There is no retry
                                // limit, so a device that keeps answering busy keeps the loop
                                // running until the state becomes Record.
                                while (true)
                                {
                                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                    {
                                        break;
                                    }
                                    // Each checked channel gets one M13; fields are slot
                                    // and channel (both 1-based), then comma-separated slots where
                                    // only the input field is filled, e.g. slot 2 channel 3 set to
                                    // value 1 gives "2,3,,,1,". The other fields are left empty.
                                    ComRACentral.CmdResult aRet = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M13,
                                                                            (i + 1).ToString() + "," + (j + 1).ToString() + ",,," + ((int)value).ToString() + ",");
                                    // The pause follows every send, busy or not, so commands are
                                    // spaced at least 100 ms apart here and 200 ms in the other
                                    // two cases.
                                    await Task.Delay(100);
                                    if (aRet != null && aRet.Ret == ComRACentral.CmdResult.Result.NAK)
                                    {
                                        if (aRet.CmdCode == ComRACentral.CommandCode.BSY)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    break;
                                }
                                break;

                            // 入力レンジ
                            case ColIndex.InputRange:
                                // Same retry rules as the input case: BSY resends, Record state or
                                // any other reply moves on.
                                while (true)
                                {
                                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                    {
                                        break;
                                    }
                                    // Same command as the input case, but the value goes in the field
                                    // one position earlier, e.g. slot 1 channel 4 set to value 2 gives
                                    // "1,4,,2,,". Moving a comma changes which setting the device
                                    // applies.
                                    ComRACentral.CmdResult aRet = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M13,
                                                                            (i + 1).ToString() + "," + (j + 1).ToString() + ",," + ((int)value).ToString() + ",,");
                                    await Task.Delay(200);
                                    if (aRet != null && aRet.Ret == ComRACentral.CmdResult.Result.NAK)
                                    {
                                        if (aRet.CmdCode == ComRACentral.CommandCode.BSY)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    break;
                                }
                                break;

                            // ローパスフィルタ
                            case ColIndex.LowpassFilter:
								// Same retry rules again; this case differs only in where the
								// value goes in the parameter string and in its 200 ms pause.
								while (true)
                                {
                                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                                    {
                                        break;
                                    }
                                    // The low-pass value goes one field after the input, e.g. slot 1
                                    // channel 1 set to value 3 gives "1,1,,,,3".
                                    ComRACentral.CmdResult aRet = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M13,
                                                                            (i + 1).ToString() + "," + (j + 1).ToString() + ",,,,"
                                                                            + ((int)value).ToString());
                                    await Task.Delay(200);
                                    if (aRet != null && aRet.Ret == ComRACentral.CmdResult.Result.NAK)
                                    {
                                        if (aRet.CmdCode == ComRACentral.CommandCode.BSY)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    break;
                                }
                                break;
                            default:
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
                // Reached after the loops finish, after a Record-state break, or after a swallowed
                // exception; the dialog is closed before record-prohibit is lowered.
                MessageDialog?.CloseDialog();

                // Writes 0 for the Setting target, matching the 1 written before the first
                // command.
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
            }
        }
    }
}
