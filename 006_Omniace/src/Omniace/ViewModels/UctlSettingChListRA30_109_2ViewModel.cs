/*
 * Shows the channels of one slot as ChannelRA30_109_2 data grid rows and sends batch edits to the
 * device. The constructor subscribes to the main view model's select-all and clear-all events,
 * choosing the pair by isSaisei. It then builds the rows from the slot's model channels and sets
 * the column read-only flags from the display state. Dispose detaches those handlers and disposes
 * the rows; until it runs, the main view model keeps calling into this instance. Each row gets
 * UpdateView and BatchChange as callbacks: UpdateView copies model channel values back into the
 * rows, and BatchChange sends one M09 command for each flagged channel in every slot.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using System;
using System.Collections.Generic;
using System.Text;
using Windows.UI.Core;
using static Omniace.ViewModels.MainPageViewModel;
using Windows.UI.Xaml.Controls;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Prism.Windows.Mvvm;
using Omniace.Models;
using static Omniace.Models.ComRACentral;

namespace Omniace.ViewModels
{
    public class UctlSettingChListRA30_109_2ViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed to every row built in MakeDataGridData.
        /// </summary>
        private CoreDispatcher Dispatcher;
        public MainPageViewModel ViewModel;
        /// <summary>
        /// Slots is indexed by SlotNo for display. BatchChange instead walks the first
        /// Constant.SlotNum entries, so it assumes the array holds at least that many slots.
        /// </summary>
        Models.Slot[] Slots;
        /// <summary>
        /// A negative value (the handlers test for -1) means no slot is selected; every method
        /// checks this before indexing Slots.
        /// </summary>
        int SlotNo;
        /// <summary>
        /// Set only in the constructor, so Dispose removes handlers from the same event pair that
        /// the constructor subscribed to.
        /// </summary>
        bool IsSaisei;

        #region プロパティ
        #region プロパティ定義
        /// <summary>
        /// 列ヘッダの表示状態
        /// </summary>
        DataGridHeadersVisibility _HeaderVisibility;
        /// <summary>
        /// Column when no slot is selected, None once rows are built.
        /// </summary>
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { SetProperty(ref _HeaderVisibility, value); }
        }

        /// <summary>
        /// チャンネル列のヘッダ幅
        /// </summary>
        DataGridLength _ChHeaderWidth;
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set { SetProperty(ref _ChHeaderWidth, value); }
        }

        /// <summary>
        /// タイトル表示テキスト
        /// </summary>
        string _TitleText;
        public string TitleText
        {
            get { return _TitleText; }
            set { SetProperty(ref _TitleText, value); }
        }

        /// <summary>
        /// データグリッド行のデータ
        /// </summary>
        List<ViewModels.ChannelRA30_109_2> _Chs;
        /// <summary>
        /// Stays null when no slot is selected. It is replaced as a whole list, so change
        /// notification fires only on replacement and not on edits inside a row.
        /// </summary>
        public List<ViewModels.ChannelRA30_109_2> Chs
        {
            get { return _Chs; }
            set { SetProperty(ref _Chs, value); }
        }

        /// <summary>
        /// 演算モード列表示テキスト
        /// </summary>
        public List<CalculationModeRA30_109> CalculationModeItems = new List<CalculationModeRA30_109>()
        {
            new CalculationModeRA30_109(){CalculationMode = Modules.ModuleRA30_109Channel.CalculationModeEnum.AC, CalculationModeText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new CalculationModeRA30_109(){CalculationMode = Modules.ModuleRA30_109Channel.CalculationModeEnum.Envelope, CalculationModeText = "Envelope"},
            new CalculationModeRA30_109(){CalculationMode = Modules.ModuleRA30_109Channel.CalculationModeEnum.RMSFast, CalculationModeText = "RMS(Fast)"},
            new CalculationModeRA30_109(){CalculationMode = Modules.ModuleRA30_109Channel.CalculationModeEnum.RMSMid, CalculationModeText = "RMS(Mid)"},
            new CalculationModeRA30_109(){CalculationMode = Modules.ModuleRA30_109Channel.CalculationModeEnum.RMSSlow, CalculationModeText = "RMS(Slow)"},
        };

        /// <summary>
        /// 演算モード列ReadOnly
        /// </summary>
        bool _CalculationModeColIsReadOnly;
        public bool CalculationModeColIsReadOnly
        {
            get { return _CalculationModeColIsReadOnly; }
            set { SetProperty(ref _CalculationModeColIsReadOnly, value); }
        }

        /// <summary>
        /// ローパスフィルター列表示テキスト
        /// </summary>
        public List<LowpassFilterRA30_109> LowpassFilterItems { get; set; } = new List<LowpassFilterRA30_109>()
        {
            new LowpassFilterRA30_109(){LowpassFilter = Modules.ModuleRA30_109Channel.LowpassFilterEnum.OFF, LowpassFilterText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new LowpassFilterRA30_109(){LowpassFilter = Modules.ModuleRA30_109Channel.LowpassFilterEnum.F20Hz, LowpassFilterText = "20 Hz"},
            new LowpassFilterRA30_109(){LowpassFilter = Modules.ModuleRA30_109Channel.LowpassFilterEnum.F200Hz, LowpassFilterText = "200 Hz"},
            new LowpassFilterRA30_109(){LowpassFilter = Modules.ModuleRA30_109Channel.LowpassFilterEnum.F2kHz, LowpassFilterText = "2 kHz"},
            new LowpassFilterRA30_109(){LowpassFilter = Modules.ModuleRA30_109Channel.LowpassFilterEnum.F20kHz, LowpassFilterText = "20 kHz"},
        };

        /// <summary>
        /// ローパスフィルター列ReadOnly
        /// </summary>
        bool _LowpassFilterColIsReadOnly;
        public bool LowpassFilterColIsReadOnly
        {
            get { return _LowpassFilterColIsReadOnly; }
            set { SetProperty(ref _LowpassFilterColIsReadOnly, value); }
        }

        /// <summary>
        /// アンチエイリアシング列表示テキスト
        /// </summary>
        public List<AntialiasingFilterRA30_109> AntialiasingFilterItems { get; set; } = new List<AntialiasingFilterRA30_109>()
        {
            new AntialiasingFilterRA30_109(){AntialiasingFilter = false, AntialiasingFilterText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_")},
            new AntialiasingFilterRA30_109(){AntialiasingFilter = true, AntialiasingFilterText = ResourceLoader.GetForViewIndependentUse().GetString("ON_")},
        };

        /// <summary>
        /// アンチエイリアシング列ReadOnly
        /// </summary>
        bool _AntialiasingFilterColIsReadOnly;
        public bool AntialiasingFilterColIsReadOnly
        {
            get { return _AntialiasingFilterColIsReadOnly; }
            set { SetProperty(ref _AntialiasingFilterColIsReadOnly, value); }
        }
        #endregion
        #endregion

        /// <summary>
        /// 画面表示列インデックス
        /// </summary>
        public enum ColIndex
        {
            /// <summary>
            /// Values run 0 to 4 in display column order. BatchChange acts only on CalculationMode,
            /// LowpassFilter and AntialiasingFilter; the other members reach its default branch and
            /// send nothing.
            /// </summary>
            BundleCheck = 0,
            Ch,
            CalculationMode,
            LowpassFilter,
            AntialiasingFilter
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="dispatcher"></param>
        /// <param name="slots"></param>
        /// <param name="slotNo"></param>
        /// <param name="isSaisei">表示対象(true:記録, false:収録)</param>
        public UctlSettingChListRA30_109_2ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Models.Slot[] slots, int slotNo, bool isSaisei)
        {
            // クラスメンバ初期化
            this.ViewModel = viewModel;
            // These fields are never reassigned, so the slot and the event pair stay fixed for
            // this instance's lifetime.
            this.Dispatcher = dispatcher;
            this.Slots = slots;
            this.SlotNo = slotNo;
            this.IsSaisei = isSaisei;

            // ViewModel変更通知登録
            viewModel.PropertyChanged += ViewModel_PropertyChanged;

            // ViewModelの全選択/全解除ボタンクリック通知登録
            if (isSaisei)
            {   // 記録設定
                // Both handlers go to one pair only, so a click meant for the other list does not
                // reach this instance.
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {   // 収録設定
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }

            // データグリッド初期化
            MakeDataGridData();

            // IsReadOnly初期化
            UpdateIsReadOnly();
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            // The branch below must pick the same pair as the constructor; removing a handler from
            // the other pair would leave this instance subscribed.
            if (ViewModel != null)
            {
                // ViewModel変更通知解除
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

                // ViewModelの全選択/全解除ボタンクリック通知解除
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

            // データグリッド終了処理
            if (Chs != null)
            {
                // Rows are disposed one by one, and a null entry is skipped.
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        /// <summary>
        /// ViewModelの変更通知処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// ViewModelの全解除ボタンクリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // The clear only applies while the pivot shows this list. The index is looked up with
            // the flag set to true in Replay state and false otherwise.
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(92, ViewModel.GUIDisplayState == GUIDisplayStateEnum.Replay))
            {   // RA30_109列が表示されている場合
                if (SlotNo != -1)
                {   // スロットが選択されている場合
                    // Only the displayed slot is changed, whereas BatchChange later sends commands
                    // for flagged channels in every slot.
                    Models.Slot slot = Slots[SlotNo];
                    if (slot.Module.Type == 9)
                    {   // RA30_109が設定されている場合
                        // データグリッドの選択状態を更新
                        foreach (var ch in slot.Module.Channels)
                        {
                            // The flag is cleared on the model channels, not on the rows; the rows
                            // show it only after UpdateView copies it across.
                            ch.IsBatchChange = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ViewModelの全選択ボタンクリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            // Same guards as the clear-all handler, so selecting all only affects the slot
            // currently shown.
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(92, ViewModel.GUIDisplayState == GUIDisplayStateEnum.Replay))
            {   // RA30_109列が表示されている場合
                if (SlotNo != -1)
                {   // スロットが選択されている場合
                    Models.Slot slot = Slots[SlotNo];
                    if (slot.Module.Type == 9)
                    {   // RA30_109が設定されている場合
                        // データグリッドの選択状態を更新
                        foreach (var ch in slot.Module.Channels)
                        {
                            // For example, with a module of type 9 holding four channels, all four
                            // model channels are flagged and every one of them is included in the
                            // next BatchChange.
                            ch.IsBatchChange = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 画面表示更新
        /// </summary>
        private void UpdateView()
        {
            // Also protects the Chs access below, because MakeDataGridData leaves Chs null when no
            // slot is selected.
            if (SlotNo < 0)
            {   // スロットが選択されていない場合
                return;
            }

            // If the slot's module type is not 9, the rows are left unchanged.
            if (Slots[SlotNo].Module.Type == 9)
            {
                // データグリッド行設定
                for (int index = 0; index < Chs.Count; index++)
                {
                    // Suspended is set around the copy and cleared afterwards, so the row holds
                    // this flag while its values are being overwritten from the model channel.
                    Chs[index].Suspended = true;

                    // 一括変更
                    Chs[index].IsBatchChange = ((Modules.ModuleRA30_109Channel)Chs[index].Channel).IsBatchChange;

                    // 演算モード
                    Chs[index].CalculationMode = ((Modules.ModuleRA30_109Channel)Chs[index].Channel).CalculationMode;

                    // ローパスフィルター
                    Chs[index].LowpassFilter = ((Modules.ModuleRA30_109Channel)Chs[index].Channel).LowpassFilter;

                    // アンチエイリアシングフィルター
                    Chs[index].AntialiasingFilter = ((Modules.ModuleRA30_109Channel)Chs[index].Channel).AntialiasingFilter;

                    // Cleared only after all four values are copied. An exception in a cast above
                    // would leave the row suspended.
                    Chs[index].Suspended = false;
                }
            }

        }

        /// <summary>
        /// データグリッドデータの生成
        /// </summary>
        private void MakeDataGridData()
        {
            // チャンネル列ヘッダの幅
            ChHeaderWidth = new DataGridLength(60.0d);

            // With no slot selected, the grid keeps its column headers but gets no rows and no
            // title.
            if (SlotNo < 0)
            {   // スロットが選択されていない場合
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }
            // With a slot selected, the headers are hidden.
            HeadersVisibility = DataGridHeadersVisibility.None;

            // For example, SlotNo 0 with a module named X gives "Slot1 X".
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;

            // データグリッド行設定
            List<ChannelRA30_109_2> chs = new List<ChannelRA30_109_2>();
            // Every channel of the selected slot must be a ModuleRA30_109Channel, because each one
            // is cast directly below.
            foreach (var ch in Slots[SlotNo].Module.Channels)
            {
                var item = new ChannelRA30_109_2();

                // These delegates let a row ask this view model to resync the grid, or to run a
                // batch command for one column and value.
                item.UpdateView = UpdateView;
                item.BatchChenge = BatchChange;
                // Suspended is set while the row is filled and cleared once all its fields are
                // set.
                item.Suspended = true;
                item.MainControl = ViewModel.MainControl;
                item.Dispatcher = Dispatcher;
                item.Channel = ch;
                // Slot and channel numbers are shown counting from 1, while SlotIndex and ChIndex
                // keep the raw values.
                item.SlotNoForView = (SlotNo + 1).ToString();
                item.SlotIndex = SlotNo;
                item.ChNoForView = ch.ChNoForView.ToString();
                item.ChNumberText = Modules.Channel.MakeChNumberText(item.SlotNoForView, item.ChNoForView);
                item.ChIndex = ch.No;
                // 一括変更
                item.IsBatchChange = ch.IsBatchChange;
                // グループ
                item.Group = ch.Group;

                // 演算モード
                item.CalculationMode = ((Modules.ModuleRA30_109Channel)ch).CalculationMode;
                // ローパスフィルター
                item.LowpassFilter = ((Modules.ModuleRA30_109Channel)ch).LowpassFilter;
                // アンチエイリアシングフィルター
                item.AntialiasingFilter = ((Modules.ModuleRA30_109Channel)ch).AntialiasingFilter;

                // The row is added only after it is unsuspended.
                item.Suspended = false;
                chs.Add(item);
            }
            // The list is built fully before it is assigned, so one change notification delivers
            // all rows at once.
            Chs = chs;
        }

        /// <summary>
        /// IsReadOnly状態の更新
        /// </summary>
        private void UpdateIsReadOnly()
        {
            // 演算モード
            CalculationModeColIsReadOnly = ViewModel.GUIDisplayState != GUIDisplayStateEnum.Monitor;
            // ローパスフィルター
            LowpassFilterColIsReadOnly = ViewModel.GUIDisplayState != GUIDisplayStateEnum.Monitor;
            // アンチエイリアシング
            AntialiasingFilterColIsReadOnly = ViewModel.GUIDisplayState != GUIDisplayStateEnum.Monitor;
        }

        /// <summary>
        /// 一括変更処理
        /// </summary>
        /// <param name="target"></param>
        /// <param name="value"></param>
        private async void BatchChange(ColIndex target, object value)
        {
            // RecordProhibitedActive is raised for the Setting target before any command is sent.
            // The finally block lowers it with 0, even if an exception ends the loop.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Models.Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));

            // The dialog is declared outside the try, so finally can close it even when opening it
            // throws.
            UserControls.UctlMessageDialogBox CommunicationMessageDialogBox = null;
            try
            {
                CommunicationMessageDialogBox = new UserControls.UctlMessageDialogBox();
                CommunicationMessageDialogBox.Initialize(ViewModel);
                CommunicationMessageDialogBox.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"),
                    ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"), false, UserControls.UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                // Covers every slot, not only the one shown, so channels flagged in other slots
                // are changed too.
                for (int i = 0; i < Constant.SlotNum; i++)
                {
                    // Slots whose module type is 12 are skipped entirely.
                    if (Slots[i].Module.Type == 12)
                        continue;
                    for (int j = 0; j < Slots[i].Module.Channels.Length; j++)
                    {
                        var ch = Slots[i].Module.Channels[j];

                        // Only channels of type 9 with IsBatchChange set are sent a command.
                        if ((ch.Type != 9) || (ch.IsBatchChange == false))
                            continue;

                        // Each case sends M09 with 11 comma-separated fields: the 1-based slot,
                        // the 1-based channel, then the new value in its own position with the
                        // other fields left empty.
                        switch (target)
                        {
                            case ColIndex.CalculationMode: // 演算モード
                                {
                                    // This break leaves only the switch, so in Record state the
                                    // loop still runs but sends nothing.
                                    if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Record)   // 記録状態の場合
                                        break;
                                    CmdResult cmdResult;
                                    do
                                    {
                                        // The value goes in field 11. For example, slot index 0,
                                        // channel index 2 and value 4 give "1,3,,,,,,,,,4".
                                        cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M09, (i + 1).ToString() + "," + (j + 1).ToString() + ",,,,,,,,," + ((int)value).ToString());
                                        // The 200 ms wait follows every send, including a
                                        // successful one, so the batch takes at least 200 ms per
                                        // channel.
                                        await Task.Delay(200);
                                    } while ((cmdResult != null) && (cmdResult.Ret == CmdResult.Result.NAK) && (cmdResult.CmdCode == ComRACentral.CommandCode.BSY));
                                }
                                break;
                            case ColIndex.LowpassFilter: // ローパスフィルター
                                {
                                    if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Record)   // 記録状態の場合
                                        break;
                                    CmdResult cmdResult;
                                    do
                                    {
                                        // The value goes in field 6. For example, slot index 1,
                                        // channel index 0 and value 2 give "2,1,,,,2,,,,,".
                                        cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M09, (i + 1).ToString() + "," + (j + 1).ToString() + ",,,," + ((int)value).ToString() + ",,,,,");
                                        await Task.Delay(200);
                                    } while ((cmdResult != null) && (cmdResult.Ret == CmdResult.Result.NAK) && (cmdResult.CmdCode == ComRACentral.CommandCode.BSY));
                                }
                                break;
     
                            case ColIndex.AntialiasingFilter: // アンチエイリアシングフィルター
                                {
                                    if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Record)   // 記録状態の場合
                                        break;
                                    CmdResult cmdResult;
                                    do
                                    {
                                        // The value is a bool, and Convert.ToInt32 turns true into
                                        // 1 and false into 0. For example, slot index 0, channel
                                        // index 0 and true give "1,1,,,,,1,,,,".
                                        cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M09, (i + 1).ToString() + "," + (j + 1).ToString() + ",,,,," + Convert.ToInt32(value).ToString() + ",,,,");
                                        await Task.Delay(200);
                                    } while ((cmdResult != null) && (cmdResult.Ret == CmdResult.Result.NAK) && (cmdResult.CmdCode == ComRACentral.CommandCode.BSY));
                                }
                                break;
                      
                            // Includes BundleCheck and Ch, which have no device command.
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
                // An exception inside the try ends the batch at that channel and is discarded. The
                // dialog is closed whether the loop finished or not.
                CommunicationMessageDialogBox?.CloseDialog();

                // Lowers the flag raised at the start by passing 0 for the same Setting target.
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Models.Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                    ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
            }
        }
    }
}
