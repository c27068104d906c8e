/*
 * Shows a popup where the user picks which recorder channels appear on one graph of one sheet,
 * using slot and channel buttons backed by flat per-channel lists in its view model. Initialize
 * must run first: it stores the shared view models and dispatcher, sizes the lists and subscribes
 * to events. OpenDialog fills the lists from the slot view model's module data, centres the panel
 * and registers it with the main view model. Clicks and commands label channels, or all eight bits
 * of 1-bit RA30-105 channels, as "G" plus the graph number. OK pushes the result on, while Cancel
 * or entering record state just closes.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Commands;
using Prism.Mvvm;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        /// <summary>
        /// 메인뷰모델
        /// </summary>
        public MainPageViewModel MainViewModel;

        /// <summary>
        /// 시트슬롯뷰모델
        /// </summary>
        public UctlSettingSheetSlotViewModel SheetSlotViewModel;

        /// <summary>
        /// uctlSheetSetting뷰모델
        /// </summary>
        public UctlSheetSettingViewModel SheetSettingViewModel;

        /// <summary>
        /// Dispatcher
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// GraphRA30_105 유저컨트롤
        /// </summary>
        public UctlSettingGraphRA30_105 GraphRA30_105 = new UctlSettingGraphRA30_105();

        /// <summary>
        /// 실행 방지 플래그
        /// </summary>
        private bool ExeFlag = false;

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="mainViewModel">메인뷰모델</param>
        /// <param name="sheetSlotViewModel">시트슬롯뷰모델</param>
        /// <param name="dispatcher">컨트롤 비동기처리를 위한 Dispatcher</param>
        /// <param name="sheetSettingViewModel">uctlSheetSetting뷰모델</param>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingSheetSlotViewModel sheetSlotViewModel, CoreDispatcher dispatcher, UctlSheetSettingViewModel sheetSettingViewModel)
        {
            // 외부 객체 저장
            this.MainViewModel = mainViewModel;
            // These references are kept for later: SetItem reads SheetSlotViewModel, OK_Click
            // raises the update event through SheetSettingViewModel, and ControlModeChange posts
            // work through Dispatcher.
            this.SheetSlotViewModel = sheetSlotViewModel;
            this.SheetSettingViewModel = sheetSettingViewModel;
            this.Dispatcher = dispatcher;

            // 뷰모델 생성
            this.ViewModel = new UctlSettingSheetDetViewModel();

            // 하위 컨트롤 메시지 처리
            this.GraphRA30_105.Initialize(MainViewModel);

            // 뷰모델 설정
            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                // Per-slot lists get one entry per slot, so SetItem and SelectedSlot can index
                // them directly by slot number without adding items.
                this.ViewModel.SlotText.Add("");
                this.ViewModel.SlotIsEnabled.Add(false);
                this.ViewModel.SlotModuleType.Add(0);
                this.ViewModel.SlotModuleChNum.Add(0);
            }
            // Per-channel lists are flat, with SlotNum * MaxChNum entries; slot s, channel c lives
            // at index s * MaxChNum + c. Every channel of every slot gets an entry, even if the
            // module in that slot has fewer channels.
            for (int i = 0; i < Constant.SlotNum * Constant.MaxChNum; i++)
            {
                // These starting values match the reset values that SetItem writes on each open,
                // so the grid looks the same before and after the first fill.
                this.ViewModel.ChIsChecked.Add(false);
                this.ViewModel.ChIsEnabled.Add(false);
                this.ViewModel.ChText.Add("---");
                this.ViewModel.ChIsVisibility.Add(Visibility.Visible);
                this.ViewModel.ChActive.Add(false);
                this.ViewModel.ChSheetNo.Add(0);
                this.ViewModel.ChUnit.Add(Modules.ModuleRA30_105Channel.SettingUnitEnum._8bit);
                // Each channel gets its own BitItem, holding the eight bit labels and check states
                // that are used when the channel runs in 1-bit units.
                BitItem bitItem = new BitItem();
                this.ViewModel.BitItem.Add(bitItem);
            }

            // 메인뷰모델의 GUIDisplayState의 PropertyChanged 통지를 통지받지 위해 이벤트 핸들러 추가
            this.MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;

            // Control修正関数をデリゲートに登録
            mainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        /// <summary>
        /// 초기설정 다이얼로그 오픈
        /// </summary>
        /// <param name="sheetNumber">시트번호</param>
        /// <param name="graphIndex">그래프번호(0~3)</param>
        public void OpenDialog(int sheetNumber, int graphIndex)
        {
            // 현재 시트, 그래프 번호 설정
            this.ViewModel.SheetNumber = sheetNumber;
            // The graph index is zero-based, so the label shown to the user is GraphIndex + 1.
            // Index 0 appears as "G1".
            this.ViewModel.GraphIndex = graphIndex;

            // This clears the guard set by OK or Cancel, so the dialog's buttons respond again
            // each time it is reopened.
            ExeFlag = false;

            // 설정 초기화
            SetTitle();
            // SetTitle must run after SheetNumber and GraphIndex are set, because both the title
            // and the per-channel check states are built from them.
            SetItem();

            // 초기설정 다이얼로그창 위치설정
            this.Margin = new Thickness(512 - panel.Width / 2, 384 - panel.Height / 2, 0, 0);

            // 메인뷰모델 서브컨트롤에 추가
            this.MainViewModel.AddControl(this);

            // 표시
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 초기설정 다이얼로그 닫기
        /// </summary>
        public void CloseDialog()
        {
            // 메인뷰모델 서브컨트롤에서 제거
            this.MainViewModel.RemoveControl(this);
            // 숨기기
            this.Visibility = Visibility.Collapsed;
        }

        #region ボタンクリックイベント処理

        /// <summary>
        /// OKボタン処理
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The guard lets only the first OK or Cancel click act. Repeated clicks before the
            // dialog hides cannot push the settings or raise the update event twice.
            if (ExeFlag == false)
            {
                ExeFlag = true;
                // The slot view model is updated before the update event is raised, so anything
                // listening to that event sees the new selection.
                UpdateSheetSlotViewModel();
                this.SheetSettingViewModel.UpdateSheetSettingEventCall();

                // Closing comes last, which removes the control from the main view model's
                // sub-controls and collapses it.
                CloseDialog();
            }
        }

        /// <summary>
        /// Cancelボタン処理
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel shares the same guard as OK. It writes nothing back, so any selections made
            // in this dialog's view model are dropped and get rebuilt by SetItem on the next open.
            if (ExeFlag == false)
            {
                ExeFlag = true;

                CloseDialog();
            }
        }

        /// <summary>
        /// Allボタン処理
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void AllOn_Click(object sender, RoutedEventArgs e)
        {
            // Every slot index is visited, whatever its enabled state. SelectedSlot itself limits
            // the work to channels below that slot's module channel count, so empty slots change
            // nothing.
            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                SelectedSlot(slot);
            }
        }

        /// <summary>
        /// slotの全チャンネル選択変更コマンド
        /// </summary>
        public DelegateCommand<string> SlotAllChangeClickCommand
        {
            // The command is created lazily on first access and then cached, so bindings always
            // get the same instance.
            get { return _SlotAllChangeClickCommand ?? (_SlotAllChangeClickCommand = new DelegateCommand<string>(ExecuteSlotAllChangeClickCommand)); }
        }
        private DelegateCommand<string> _SlotAllChangeClickCommand;

        /// <summary>
        /// slotの全チャンネル選択変更コマンド処理
        /// </summary>
        /// <param name="parameter">slot</param>
        private void ExecuteSlotAllChangeClickCommand(string parameter)
        {
            // The binding passes the slot number as a string. A value that does not parse as an
            // integer is ignored.
            if (int.TryParse(parameter, out int slot))
            {
                SelectedSlot(slot);
            }
        }

        /// <summary>
        /// 選択chの選択変更コマンド
        /// </summary>
        public DelegateCommand<string> ChChangeClickCommand
        {
            // The command is created lazily on first access and then cached in the field below.
            get { return _ChChangeClickCommand ?? (_ChChangeClickCommand = new DelegateCommand<string>(ExecuteChChangeClickCommand)); }
        }
        private DelegateCommand<string> _ChChangeClickCommand;

        /// <summary>
        /// 選択chの選択変更コマンド処理
        /// </summary>
        /// <param name="parameter">slot * Constant.MaxChNum + ch</param>
        private void ExecuteChChangeClickCommand(string parameter)
        {
            // The parameter is the flat index, slot * MaxChNum + channel. A value that does not
            // parse as an integer is ignored.
            if (int.TryParse(parameter, out int slotCh))
            {
                // The first click on an unchecked channel only sets its check flag. It does not
                // write the graph label or update the slot view model.
                if (ViewModel.ChIsChecked[slotCh] == false)
                {
                    ViewModel.ChIsChecked[slotCh] = true;
                }
                else
                {
                    // The flat index is split back into slot and channel. For example, if MaxChNum
                    // were 10, index 23 gives slot 2 and channel 3.
                    int slot = slotCh / Constant.MaxChNum;
                    int ch = slotCh - (slot * Constant.MaxChNum);
                    // bitForced is false here, so for a 1-bit channel the individual bits keep
                    // their current state.
                    SelectedCh(slot, ch, false);
                }
            }
        }

        /// <summary>
        /// bit選択のbitの選択変更コマンド
        /// </summary>
        public DelegateCommand<string> BitChangeClickCommand
        {
            // The command is created lazily on first access and then cached in the field below.
            get { return _BitChangeClickCommand ?? (_BitChangeClickCommand = new DelegateCommand<string>(ExecuteBitChangeClickCommand)); }
        }
        private DelegateCommand<string> _BitChangeClickCommand;

        /// <summary>
        /// bit選択のbitの選択変更コマンド処理
        /// </summary>
        private void ExecuteBitChangeClickCommand(string parameter)
        {
            // The parameter is the flat channel index, used to pick that channel's BitItem.
            if (int.TryParse(parameter, out int slotCh))
            {
                // This hands the channel's BitItem to the RA30-105 bit sub-dialog along with the
                // current graph index. The call is not awaited, so this handler returns at once.
                GraphRA30_105.ShowDialogAsync(ViewModel.GraphIndex, ViewModel.BitItem[slotCh]);
            }
        }

        /// <summary>
        /// 選択chの選択変更
        /// </summary>
        /// <param name="slot">スロット番号</param>
        /// <param name="ch">チャンネル番号</param>
        /// <param name="bitForced">bit選択指示</param>
        private async void SelectedCh(int slot, int ch, bool bitForced)
        {
            // 全体の表示設定更新後、変更時コントロール見直し
            UpdateSheetSlotViewModel();

            // 選択表示更新
            SelectedDisp(slot, ch, bitForced);
        }

        /// <summary>
        /// 選択表示更新
        /// </summary>
        /// <param name="slot">スロット番号</param>
        /// <param name="ch">チャンネル番号</param>
        /// <param name="bitForced">bit選択指示</param>
        private void SelectedDisp(int slot, int ch, bool bitForced)
        {
            // ユニット8bitの場合
            if (ViewModel.ChUnit[slot * Constant.MaxChNum + ch] == Modules.ModuleRA30_105Channel.SettingUnitEnum._8bit)
            {
                // 選択表示を更新
                ViewModel.ChIsChecked[slot * Constant.MaxChNum + ch] = true;
                // In 8-bit units the whole channel is labelled with this graph. For example,
                // GraphIndex 2 gives "G3".
                ViewModel.ChText[slot * Constant.MaxChNum + ch] = "G" + (ViewModel.GraphIndex + 1).ToString();
            }

            // ユニット1bitの場合
            else {
                // 選択表示を更新
                ViewModel.ChIsChecked[slot * Constant.MaxChNum + ch] = true;
                // 1-bit channels are always marked checked. Only a forced selection, which comes
                // from SelectedSlot, also assigns all eight bits to this graph and checks them.
                // Otherwise the per-bit state is left for the bit dialog.
                if (bitForced)
                {
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit1Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit2Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit3Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit4Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit5Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit6Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit7Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit8Text = "G" + (ViewModel.GraphIndex + 1).ToString();
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit1IsChecked = true;
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit2IsChecked = true;
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit3IsChecked = true;
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit4IsChecked = true;
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit5IsChecked = true;
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit6IsChecked = true;
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit7IsChecked = true;
                    ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit8IsChecked = true;
                }

            }
        }

        /// <summary>
        /// slotの全チャンネル選択
        /// </summary>
        /// <param name="slot">スロット番号</param>
        private void SelectedSlot(int slot)
        {
            // The loop runs to MaxChNum, but the inner test skips channels beyond the module's
            // actual channel count, which SetItem copies into SlotModuleChNum.
            for (int ch = 0; ch < Constant.MaxChNum; ch++)
            {
                // チャンネル数以内ループ
                if (ch < ViewModel.SlotModuleChNum[slot])
                {
                    // 選択状態取得
                    var checkItem = ViewModel.ChIsChecked[slot * Constant.MaxChNum + ch];
                    // An unchecked channel goes through SelectedCh, which also updates the slot
                    // view model before refreshing the display.
                    if (checkItem == false)
                    {
                        // 非選択状態であれば選択実行
                        SelectedCh(slot, ch, true);
                        // continue skips the SelectedDisp call below, because SelectedCh already
                        // calls it for this channel.
                        continue;
                    }
                    // 選択中の場合
                    SelectedDisp(slot, ch, true);
                }
            }
        }

        #endregion

        /// <summary>
        /// The handler is attached in Initialize. It reacts only to GUIDisplayState and ignores
        /// every other property name.
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Once the main page enters record state, the dialog is closed without writing
                // anything back, just as Cancel does.
                case "GUIDisplayState":
                    // 記録状態に変わったら
                    if (this.MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // ダイアログを閉じる
                        this.CloseDialog();
                    }
                    break;
            }
        }

        /// <summary>
        /// TaskControlModeのUI編集
        /// </summary>
        /// <param name="controlMode">TaskControlModeEnum</param>
        private async Task ControlModeChange(Models.RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Work is posted to the UI dispatcher only while the dialog is shown. When it is
            // hidden, the task completes without dispatching.
            if (this.Visibility == Visibility.Visible)
            {
                // RunAsync queues the handler at normal priority on the stored dispatcher, and the
                // await waits for that handler to finish.
                await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                    new Windows.UI.Core.DispatchedHandler(() =>
                    {
                    }));
            }
        }

        /// <summary>
        /// タイトル設定
        /// </summary>
        private void SetTitle()
        {
            // あえてベタ書き
            this.ViewModel.Title = "";
            // Only sheets 1 to 3 have a localized name. Any other sheet number leaves the title
            // empty before the graph suffix is added.
            switch (this.ViewModel.SheetNumber)
            {
                case 1:
                    this.ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("SHEET1_");
                    break;
                case 2:
                    this.ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("SHEET2_");
                    break;
                case 3:
                    this.ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("SHEET3_");
                    break;
            }
            // The graph suffix is always appended. For example, sheet 2 with GraphIndex 0 gives
            // the "SHEET2_" resource string followed by "  G1".
            this.ViewModel.Title += "  G" + (this.ViewModel.GraphIndex + 1).ToString();
        }

        /// <summary>
        /// 表示設定
        /// </summary>
        private void SetItem()
        {
            // プレビューの選択数を初期化
            ViewModel.SelectedChCount = SheetSlotViewModel.SelectedChCount;
            // The counter text pairs the current count with the chart's wave limit. For example, a
            // count of 5 gives "5 / " followed by YTChartWaveNum and " ch".
            ViewModel.SelectedChCountDisp = ViewModel.SelectedChCount.ToString() + " / " + Constant.YTChartWaveNum + " ch";

            // Slot text, enabled state, module type and channel count are copied from the slot
            // view model. SelectedSlot relies on SlotModuleChNum to bound its loop.
            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                ViewModel.SlotText[slot] = SheetSlotViewModel.SlotText[slot];
                ViewModel.SlotIsEnabled[slot] = SheetSlotViewModel.SlotIsEnabled[slot];
                ViewModel.SlotModuleType[slot] = SheetSlotViewModel.RA3100.Slot[slot].Module.Type;
                ViewModel.SlotModuleChNum[slot] = SheetSlotViewModel.RA3100.Slot[slot].Module.ChannelNum;
            }

            // Every channel cell is first reset to the unselected, disabled "---" state with all
            // bits cleared. This way nothing from a previous open, or another sheet or graph, is
            // left behind.
            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                for (int ch = 0; ch < Constant.MaxChNum; ch++)
                {

                    // 初期化
                    this.ViewModel.ChIsChecked[slot * Constant.MaxChNum + ch] = false;
                    this.ViewModel.ChText[slot * Constant.MaxChNum + ch] = "---";
                    this.ViewModel.ChIsEnabled[slot * Constant.MaxChNum + ch] = false;
                    this.ViewModel.ChIsVisibility[slot * Constant.MaxChNum + ch] = Visibility.Visible;
                    this.ViewModel.ChActive[slot * Constant.MaxChNum + ch] = false;
                    this.ViewModel.ChSheetNo[slot * Constant.MaxChNum + ch] = 0;
                    this.ViewModel.ChUnit[slot * Constant.MaxChNum + ch] = Modules.ModuleRA30_105Channel.SettingUnitEnum._8bit;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit1Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit2Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit3Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit4Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit5Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit6Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit7Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit8Text = "";
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit1IsChecked = false;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit2IsChecked = false;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit3IsChecked = false;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit4IsChecked = false;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit5IsChecked = false;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit6IsChecked = false;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit7IsChecked = false;
                    this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit8IsChecked = false;

                    // 設定対象かどうか
                    if (ch < SheetSlotViewModel.RA3100.Slot[slot].Module.ChannelNum)
                    {
                        // 設定対象
                        if (SheetSlotViewModel.RA3100.Slot[slot].Status == Slot.SlotStatus.Inserted || SheetSlotViewModel.RA3100.Slot[slot].Status == Slot.SlotStatus.NewInserted)
                        {
                            // Active flag and sheet number are stored for every channel in an
                            // occupied slot, even inactive ones.
                            this.ViewModel.ChActive[slot * Constant.MaxChNum + ch] = SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].Active;
                            this.ViewModel.ChSheetNo[slot * Constant.MaxChNum + ch] = SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].SheetNo;
                            if (SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].Active)
                            {
                                // Only RA30-105 modules have a unit setting. Channels on other
                                // modules keep the 8-bit default set during the reset.
                                if (SheetSlotViewModel.RA3100.Slot[slot].Module.Name == "RA30-105")
                                {
                                    Modules.ModuleRA30_105Channel ra30_105 = SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch] as Modules.ModuleRA30_105Channel;
                                    this.ViewModel.ChUnit[slot * Constant.MaxChNum + ch] = ra30_105.SettingUnit;
                                    // For a 1-bit channel, the eight bit labels and checks are
                                    // filled. If the channel belongs to this sheet, its single
                                    // channel button is collapsed, so it is handled bit by bit
                                    // instead.
                                    if (ra30_105.SettingUnit == Modules.ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        SetBitItem(slot, ch, ra30_105);
                                        if (this.ViewModel.SheetNumber == SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].SheetNo)
                                        {
                                            this.ViewModel.ChIsVisibility[slot * Constant.MaxChNum + ch] = Visibility.Collapsed;
                                        }
                                    }
                                }
                                // A channel on this sheet shows its assigned area name and is
                                // checked if that name matches this graph. A channel on another
                                // sheet shows that sheet's header and number.
                                if (this.ViewModel.SheetNumber == SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].SheetNo)
                                {
                                    // このシートで使用
                                    SetChItem(slot, ch, SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].AssignedAreaName.ToString());
                                }
                                else
                                {
                                    // 他のシートで使用
                                    this.ViewModel.ChText[slot * Constant.MaxChNum + ch] = Constant.SheetTitleHeader + (SheetSlotViewModel.RA3100.Slot[slot].Module.Channels[ch].SheetNo).ToString();
                                    // Channels used on another sheet stay enabled, so they can
                                    // still be clicked from this dialog.
                                    this.ViewModel.ChIsEnabled[slot * Constant.MaxChNum + ch] = true;
                                }
                            }
                            else
                            {
                                // 使用無し
                                this.ViewModel.ChText[slot * Constant.MaxChNum + ch] = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unit1bit設定
        /// </summary>
        /// <param name="slot">スロット番号</param>
        /// <param name="ch">チャンネル番号</param>
        private void SetBitItem(int slot, int ch, Modules.ModuleRA30_105Channel ra30_105)
        {
            // ビット部分を初期化
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit1Text = (ra30_105.ChannelCh1AssignedAreaName).ToString();
            // Each bit label is the area name currently assigned to that bit, so the user can see
            // which graph owns each bit.
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit2Text = (ra30_105.ChannelCh2AssignedAreaName).ToString();
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit3Text = (ra30_105.ChannelCh3AssignedAreaName).ToString();
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit4Text = (ra30_105.ChannelCh4AssignedAreaName).ToString();
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit5Text = (ra30_105.ChannelCh5AssignedAreaName).ToString();
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit6Text = (ra30_105.ChannelCh6AssignedAreaName).ToString();
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit7Text = (ra30_105.ChannelCh7AssignedAreaName).ToString();
            this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit8Text = (ra30_105.ChannelCh8AssignedAreaName).ToString();

            // 使用している設定をセットする
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh1AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit1IsChecked = true;
            }
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh2AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit2IsChecked = true;
            }
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh3AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit3IsChecked = true;
            }
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh4AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit4IsChecked = true;
            }
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh5AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit5IsChecked = true;
            }
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh6AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit6IsChecked = true;
            }
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh7AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit7IsChecked = true;
            }
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == (ra30_105.ChannelCh8AssignedAreaName).ToString())
            {
                this.ViewModel.BitItem[slot * Constant.MaxChNum + ch].Bit8IsChecked = true;
            }
        }

        /// <summary>
        /// Unit1bit以外表示設定
        /// </summary>
        /// <param name="slot">スロット番号</param>
        /// <param name="ch">チャンネル番号</param>
        private void SetChItem(int slot, int ch, string areaName)
        {
            // 設定が同じグラフの場合、選択状態にする
            if ("G" + (this.ViewModel.GraphIndex + 1).ToString() == areaName)
            {
                // The channel is checked only when its area name matches this graph's label, such
                // as "G1" for GraphIndex 0. Channels assigned to another graph on the same sheet
                // stay unchecked.
                this.ViewModel.ChIsChecked[slot * Constant.MaxChNum + ch] = true;
            }
            // Whatever the match, the channel shows its assigned area name and is enabled, so it
            // can be clicked to take it over for this graph.
            this.ViewModel.ChText[slot * Constant.MaxChNum + ch] = areaName;
            this.ViewModel.ChIsEnabled[slot * Constant.MaxChNum + ch] = true;
        }
    }
}
