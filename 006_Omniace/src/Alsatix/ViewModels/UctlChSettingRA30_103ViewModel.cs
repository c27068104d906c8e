/*
 * Backs the channel-settings panel for an RA30_103 module slot, showing and changing the input
 * range, input and lowpass filter of the selected channel (Ch1 or Ch2). ChangeDisplayCh copies
 * those values from the module's channel object into the bound properties. Each setting can be
 * changed by click-then-jog-dial, by right tap with a selection panel, or by jog rotation alone;
 * all of these paths end in a SendCmd method that sends an M03 command with the slot, the channel
 * and one filled positional field. The border brushes track unfocused, pointer-over and focused
 * states for each field. ExecuteZeroCancel sends E01 with a long timeout, and an E01 response
 * handler shows an error dialog on NAK, with ExecFlag blocking overlapping runs.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using static Omniace.Modules.ConversionSetting;
using static Omniace.Modules.ModuleRA30_103Channel;
using Omniace.UserControls;
using Omniace.Views;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Channel selection is held in the base class's SelectedChNo as a zero-based index, and the
    /// constructor starts on Ch1; commands send it plus one.
    /// </summary>
    public class UctlChSettingRA30_103ViewModel : UctlChSettingCommonViewModel
    {
        // 選択したチャンネル番号
        public enum SelectedCh { Ch1, Ch2 }

        // 入力レンジ
        private RA30_103InputRangeEnum _InputRange;
        /// <summary>
        /// The setter checks for equality itself, so PropertyChanged is raised only when the value
        /// actually differs; the other properties get the same behaviour through SetProperty.
        /// </summary>
        public RA30_103InputRangeEnum InputRange {
            get {
                return this._InputRange;
            }
            set {
                if (value == this._InputRange) return;
                this._InputRange = value;
                this.RaisePropertyChanged();
            }
        }

        // 入力
        private RA30_103InputEnum _Input;
        /// <summary>
        /// Updated from the channel in ChangeDisplayCh; SendCmdInput compares against this value to
        /// decide whether a command is needed.
        /// </summary>
        public RA30_103InputEnum Input {
            get {
                return this._Input;
            }
            set {
                this.SetProperty(ref this._Input, value);
            }
        }

        // ローパスフィルタ
        private RA30_103LowpassFilterEnum _LowpassFilter;
        /// <summary>
        /// The jog handler reads this value and converts it to a list position before it moves it,
        /// so it must hold one of the filter enum's defined values.
        /// </summary>
        public RA30_103LowpassFilterEnum LowpassFilter {
            get {
                return this._LowpassFilter;
            }
            set {
                if (value == this._LowpassFilter) return;
                this._LowpassFilter = value;
                this.RaisePropertyChanged();
            }
        }

        // アンチエリアシングフィルタ
        private int _AntialiasingFilter;
        /// <summary>
        /// Plain bound integer, set only through SetProperty; ChangeDisplayCh does not load it from
        /// the channel.
        /// </summary>
        public int AntialiasingFilter {
            get {
                return this._AntialiasingFilter;
            }
            set {
                this.SetProperty(ref this._AntialiasingFilter, value);
            }
        }

        // InputRange BorderBrush
        private SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// Each field's border uses three brushes: UnForcus at rest, PointerOver while hovered, and
        /// Forcus from click until LostFocus.
        /// </summary>
        public SolidColorBrush InputRangeBorderBrush {
            get {
                return this._InputRangeBorderBrush;
            }
            set {
                this.SetProperty(ref this._InputRangeBorderBrush, value);
            }
        }

        // Input BorderBrush
        private SolidColorBrush _InputBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// Same state handling as InputRangeBorderBrush, driven by the Input_ handlers.
        /// </summary>
        public SolidColorBrush InputBorderBrush {
            get {
                return this._InputBorderBrush;
            }
            set {
                this.SetProperty(ref this._InputBorderBrush, value);
            }
        }

        // LowpassFilter BorderBrush
        private SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// Same state handling as InputRangeBorderBrush, driven by the LowpassFilter_ handlers.
        /// </summary>
        public SolidColorBrush FilterBorderBrush {
            get {
                return this._FilterBorderBrush;
            }
            set {
                this.SetProperty(ref this._FilterBorderBrush, value);
            }
        }

        /// <summary>
        /// Set while a zero cancel is running, so that a repeated ExecuteZeroCancel call returns at
        /// once; the E01 handler and the finally block in ExecuteZeroCancel both clear it.
        /// </summary>
        private bool ExecFlag;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainPageViewModel"></param>
        /// <param name="slotNo"></param>
        public UctlChSettingRA30_103ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            // フィールド初期化
            this.SelectedChNo = (int)SelectedCh.Ch1;
        }

        /// <summary>
        /// 表示チャンネルを切り替え
        /// </summary>
        protected override void ChangeDisplayCh()
        {
            // 画面に値を反映
            ModuleRA30_103Channel Channel = (this.RA3100.Slot[this.slotNo].Module as ModuleRA30_103).Channels[this.SelectedChNo] as ModuleRA30_103Channel;
            // The channel values are copied before the base call, which then runs the shared
            // Active/Passive handling.
            this.InputRange = Channel.InputRange;
            this.Input = Channel.Input;
            this.LowpassFilter = Channel.LowpassFilter;

            // Active/Passive共通処理
            base.ChangeDisplayCh();
        }

        /// <summary>
        /// Active/Passiveの切り替えを送信
        /// </summary>
        public override async void SendCmdActiveChange()
        {
            // 送信
            CmdResult result = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M03, $"{this.slotNo + 1},{this.SelectedChNo + 1},{Convert.ToInt16(this.ActiveSwitch)},,,");

            // 失敗時は元の値に戻す
            if (result.Ret != CmdResult.Result.ACK)
            {
                // On a failed M03 the displayed switch is restored, but the base Active/Passive
                // handling still runs afterwards in both cases.
                this.ReceivedNakActiveCmd();
            }

            // Active/Passive共通処理
            base.SendCmdActiveChange();
        }

        /// <summary>
        /// InputRangeを変更
        /// </summary>
        /// <param name="inputRange"></param>
        public async void SendCmdInputRangeChange(RA30_103InputRangeEnum inputRange)
        {
            // No command is sent when the requested range equals the shown one; for example, a jog
            // past the top clamps back to 11, and if 11 is already selected nothing goes out.
            if (this.InputRange != inputRange)
            {
                // The M03 argument list is slot, channel, active, input range, input, filter, with
                // unused fields left empty; slot index 0, channel index 1 and range 3 give
                // "1,2,,3,,". The InputRange property is not set here.
                CmdResult a = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M03, $"{this.slotNo + 1},{this.SelectedChNo + 1},,{(int)inputRange},,");
                CmdResult.Result b = a.Ret;

                // After the command, RA3100 is re-read from the main control so that the right
                // data source is used: RA3100ForSaisei while SaiseiBtnChecked is on, otherwise the
                // live RA3100.
                if (this.mainVM.SaiseiBtnChecked)
                {
                    this.RA3100 = this.mainVM.MainControl.RA3100ForSaisei;
                }
                else
                {
                    this.RA3100 = this.mainVM.MainControl.RA3100;
                }
                // 画面更新
                Channel c = this.RA3100.Slot[this.slotNo].Module.Channels[this.SelectedChNo];
                // BaseUnitText is refreshed from the selected channel's conversion setting once
                // the range command has completed.
                this.BaseUnitText = c.ConversionSetting.BaseUnitText;
            }
        }

        /// <summary>
        /// InputRange クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRange_Click(object sender, RoutedEventArgs e)
        {
            // モニタモード時は操作対象外
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting) return;

            // ロータリーイベント発生処理に追加
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.InputRange_JogdialRotationChanged);

            // 枠表示色を変更
            this.InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// InputRange 右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void InputRange_RightTapped(object sender, RoutedEventArgs e)
        {
            // モニタモードの場合は何もしない
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting) return;

            // 項目選択パネル表示
            UctlChSettingSelectItem.Result r;
            // The selection panel is disposed when the using block exits, after the awaited result
            // has been stored in r.
            using (UctlChSettingSelectItem SelectItemPanel = new UctlChSettingSelectItem(this.mainVM))
            {
                // The current enum value is passed as the initial index and SelectIndex is cast
                // back to the enum, so the panel's item order must match the enum's numeric
                // values.
                r = await SelectItemPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(RA30_103InputRangeEnum), (int)this.InputRange);
            }

            // 選択結果を判定
            if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // 値を送信
                this.SendCmdInputRangeChange((RA30_103InputRangeEnum)r.SelectIndex);
            }
        }

        /// <summary>
        /// InputRange ロストフォーカス
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRange_LostFocus(object sender, RoutedEventArgs e)
        {
            // 他タブ移動までした場合やFocusEngaged/PreviewibnFocusEngagedのイベント処理で自身のTextBoxから対象外のTextBoxにフォーカス変更が行われたときにイベント停止(処理を抜けたときに送信処理が走ってしまうため)
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.InputRange_JogdialRotationChanged);

            // 枠表示色を変更
            this.InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// InputRange のポインターがコントロール領域内に置かれたとき。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            // すでにフォーカス状態のとき
            if (this.InputRangeBorderBrush == Constant.ForcusBorderColorBrush) return;

            // 枠表示色を変更
            this.InputRangeBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        /// <summary>
        /// InputRange のポインターがコントロール領域から離れたとき。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRange_PointerExited(object sender, RoutedEventArgs e)
        {
            // A focused border stays focused when the pointer leaves; only LostFocus returns it to
            // the unfocused brush.
            if (this.InputRangeBorderBrush == Constant.ForcusBorderColorBrush) return;

            // 枠表示色を変更
            this.InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// InputRange ロータリーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void InputRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // タスク分岐(UIリソースでの処理を強制的に同一スレッドで処理する)
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                // 値を取得
                int rangeIndex = (int)this.InputRange;

                // ロータリーの回転方向に従って、選択リスト内の値を前後に移動
                rangeIndex = rangeIndex + e.Delta;

                // 下限判定
                if (rangeIndex < 0) rangeIndex = 0;
                // 上限判定
                if (rangeIndex > 11) rangeIndex = 11;

                // 値を送信
                this.SendCmdInputRangeChange((RA30_103InputRangeEnum)rangeIndex);
            });
        }

        /// <summary>
        /// 入力を送信
        /// </summary>
        /// <param name="input"></param>
        public async void SendCmdInput(RA30_103InputEnum input)
        {
            // 値に変更があったら、コマンドを送信
            if (this.Input != input)
            {
                // Input goes in the fifth M03 field; for example, slot index 0, channel index 0
                // and input 2 give "1,1,,,2,". The Input property is not updated here.
                CmdResult a = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M03, $"{this.slotNo + 1},{this.SelectedChNo + 1},,,{(int)input},");
                CmdResult.Result b = a.Ret;
            }
        }

        /// <summary>
        /// 入力クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Input_Click(object sender, RoutedEventArgs e)
        {
            // モニタモード時は操作対象外
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting) return;

            // ロータリーイベント発生処理に追加
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.Input_JogdialRotationChanged);

            // 枠表示色を変更
            this.InputBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// 入力右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            // モニタモードの場合は何もしない
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting) return;

            // 項目選択パネル表示
            UctlChSettingSelectItem.Result r;
            // Same selection-panel flow as InputRange_RightTapped, listing the input enum.
            using (UctlChSettingSelectItem SelectItemPanel = new UctlChSettingSelectItem(this.mainVM))
            {
                // The title comes from the "ModuleInput_" resource, and the current Input value is
                // the preselected index.
                r = await SelectItemPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInput_"), typeof(RA30_103InputEnum), (int)this.Input);
            }

            // 選択結果を判定
            if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // 値を送信
                this.SendCmdInput((RA30_103InputEnum)r.SelectIndex);
            }
        }

        /// <summary>
        /// 入力ロストフォーカス
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            // 他タブ移動までした場合やFocusEngaged/PreviewibnFocusEngagedのイベント処理で自身のTextBoxから対象外のTextBoxにフォーカス変更が行われたときにイベント停止(処理を抜けたときに送信処理が走ってしまうため)
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.Input_JogdialRotationChanged);

            // 枠表示色を変更
            this.InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 入力 のポインターがコントロール領域内に置かれたとき。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Input_PointerEntered(object sender, RoutedEventArgs e)
        {
            // すでにフォーカス状態のとき
            if (this.InputBorderBrush == Constant.ForcusBorderColorBrush) return;

            // 枠表示色を変更
            this.InputBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        /// <summary>
        /// 入力 のポインターがコントロール領域内から離れたとき。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Input_PointerExited(object sender, RoutedEventArgs e)
        {
            // Leaves the focused border in place so that hovering out does not hide the active jog
            // target.
            if (this.InputBorderBrush == Constant.ForcusBorderColorBrush) return;

            // 枠表示色を変更
            this.InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 入力ロータリーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // タスク分岐(UIリソースでの処理を強制的に同一スレッドで処理する)
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                // 値を取得
                int rangeIndex = (int)this.Input;

                // ロータリーの回転方向に従って、選択リスト内の値を前後に移動
                rangeIndex = rangeIndex + 1;
                // Converts the enum value v to a list position (v+1) mod 3, so values 0, 1, 2 sit
                // at positions 1, 2, 0 and the dial steps through the values in the order 2, 0, 1.
                if (rangeIndex > 2) rangeIndex = 0;
                // The delta is applied to the position, not to the raw enum value, and the result
                // is then clamped to positions 0..2.
                rangeIndex = rangeIndex + e.Delta;

                // 下限判定
                if (rangeIndex < 0) rangeIndex = 0;
                // 上限判定
                if (rangeIndex >= 2) rangeIndex = 2;

                // 値の順番を戻す
                rangeIndex = rangeIndex - 1;
                // Converts the position back with p-1, mapping -1 to 2. For example, Input 2 is at
                // position 0; a delta of +1 gives position 1 and value 0. Input 1 is at position
                // 2; a delta of +1 clamps to 2 and stays at 1, so SendCmdInput sends nothing.
                if (rangeIndex < 0) rangeIndex = 2;

                // 値を送信
                this.SendCmdInput((RA30_103InputEnum)rangeIndex);
            });
        }

        /// <summary>
        /// Lowpass Filterを送信
        /// </summary>
        /// <param name="lowpassFilter"></param>
        public async void SendCmdLowpassFilterChange(RA30_103LowpassFilterEnum lowpassFilter)
        {
            // 値に変更があったら、コマンドを送信
            if (this.LowpassFilter != lowpassFilter)
            {
                // The filter goes in the sixth M03 field; for example, slot index 2, channel index
                // 1 and filter 3 give "3,2,,,,3".
                CmdResult a = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M03, $"{this.slotNo + 1},{this.SelectedChNo + 1},,,,{(int)lowpassFilter}");
                CmdResult.Result b = a.Ret;
            }
        }

        /// <summary>
        /// Lowpass Filter クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            // モニタモード時は操作対象外
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting) return;

            // ロータリーイベント発生処理に追加
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.LowpassFilter_JogdialRotationChanged);

            // 枠表示色を変更
            this.FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Lowpass Filter 右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            // モニタモードの場合は何もしない
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting) return;

            // 項目選択パネル表示
            UctlChSettingSelectItem.Result r;
            // Same selection-panel flow as the other fields, listing the lowpass filter enum under
            // the "LPF_" resource title.
            using (UctlChSettingSelectItem SelectItemPanel = new UctlChSettingSelectItem(this.mainVM))
            {
                // The preselected index is the raw enum value, unlike the jog handler, which
                // reorders the values into positions first.
                r = await SelectItemPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("LPF_"), typeof(RA30_103LowpassFilterEnum), (int)this.LowpassFilter);
            }

            // 選択結果を判定
            if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // 値を送信
                this.SendCmdLowpassFilterChange((RA30_103LowpassFilterEnum)r.SelectIndex);
            }
        }

        /// <summary>
        /// Lowpass Filter ロストフォーカス
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            // 他タブ移動までした場合やFocusEngaged/PreviewibnFocusEngagedのイベント処理で自身のTextBoxから対象外のTextBoxにフォーカス変更が行われたときにイベント停止(処理を抜けたときに送信処理が走ってしまうため)
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.LowpassFilter_JogdialRotationChanged);

            // 枠表示色を変更
            this.FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Lowpass Filter のポインターがコントロール領域内に置かれたとき。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LowpassFilter_PointerEntered(object sender, RoutedEventArgs e)
        {
            // すでにフォーカス状態のとき
            if (this.FilterBorderBrush == Constant.ForcusBorderColorBrush) return;

            // 枠表示色を変更
            this.FilterBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        /// <summary>
        /// Lowpass Filter のポインターがコントロール領域外に置かれたとき。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            // Keeps the focused border when the pointer leaves, as for the other fields.
            if (this.FilterBorderBrush == Constant.ForcusBorderColorBrush) return;

            // 枠表示色を変更
            this.FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Lowpass Filter ロータリーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // タスク分岐(UIリソースでの処理を強制的に同一スレッドで処理する)
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                // 値を取得
                int rangeIndex = (int)this.LowpassFilter;
                // Value 0 keeps position 0, while values 1..3 are reversed to positions 3..1 by 4
                // - v, so the dial walks the values in the order 0, 3, 2, 1.
                if (rangeIndex != 0)
                {
                    // For example, filter 1 becomes position 3; a delta of -1 then gives position
                    // 2, which maps back to value 2.
                    rangeIndex = 4 - rangeIndex;
                }
                
                // ロータリーの回転方向に従って、選択リスト内の値を前後に移動
                
                rangeIndex = rangeIndex + e.Delta;

                // 下限判定
                if (rangeIndex < 0) rangeIndex = 0;
                // 上限判定
                if (rangeIndex > 3) rangeIndex = 3;

                // Applies the same 4 - v reversal to turn the clamped position 0..3 back into an
                // enum value; 0 stays 0.
                if (rangeIndex != 0)
                {
                    // For example, a clamped position of 3 becomes value 1, and position 1 becomes
                    // value 3.
                    rangeIndex = 4 - rangeIndex;
                }

                // 値を送信
                this.SendCmdLowpassFilterChange((RA30_103LowpassFilterEnum)rangeIndex);
            });
        }

        /// <summary>
        /// ゼロキャンセルの送信
        /// </summary>
        public async void ExecuteZeroCancel()
        {
            // Zero cancel is allowed only in the Setting display state.
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting) return;

            // ExecFlag blocks a second zero cancel until the E01 response handler clears it, or
            // until the command finishes without a response event.
            if (ExecFlag) return;
            // The flag is set before the first await, so a second call made while the E01 command
            // is pending returns early.
            ExecFlag = true;

            // The finally block runs whether the send completes or throws, so the flag is cleared
            // and the response handler is detached in both cases.
            try
            {
                // SendCmdExecZeroCancel subscribes the E01 response handler before sending, so a
                // response that arrives during this await is still handled.
                await this.SendCmdExecZeroCancel();
            }
            finally
            {
                // Detaches the E01 handler here as well, in case no response event arrived to
                // detach it.
                this.mainVM.MainControl.ComRACentral.ComResE01Recieved -= this.ComRACentral_ComResE01Recieved;
                // Frees the guard for the next zero cancel once the command has finished or
                // failed.
                ExecFlag = false;
            }
        }

        /// <summary>
        /// ゼロキャンセルの送信
        /// </summary>
        public async Task SendCmdExecZeroCancel()
        {
            // ComRACentralイベント受信処理に追加
            this.mainVM.MainControl.ComRACentral.ComResE01Recieved += this.ComRACentral_ComResE01Recieved;

            // コマンド応答待ち時間を300秒に変更
            await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.E01, $"{this.slotNo + 1},{this.SelectedChNo + 1}", 300000);
        }

        /// <summary>
        /// Zeroコマンド送信時に応答を受信した
        /// </summary>
        /// <param name="e"></param>
        private async void ComRACentral_ComResE01Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // 他の受信処理と動作が重ならないよう、UIスレッドに処理を投げる
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // CmdForRA3100計測結果通知受信イベント受信処理を削除
                this.mainVM.MainControl.ComRACentral.ComResE01Recieved -= this.ComRACentral_ComResE01Recieved;
            });

            // --- コマンド応答判定 ---
            // NAKの場合
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                // 200ms待機
                await Task.Delay(200);

                // モジュール制御結果ステータスがエラーの場合
                if (this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == (int)ModuleExecutionResultStatus.ResultTypeEnum.ZeroCancel)
                {
                    // エラー要因を取得
                    string errReson = "";
                    // Fills errReson through the ref argument with the module's per-channel error
                    // description.
                    this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref errReson);

                    // APAコマンド発行失敗ダイアログ表示
                    UctlModuleExeErrDialogBox dialogBox = null;
                    // The dialog is built inside a Dispatcher call so that the control is created
                    // on the UI thread; it is shown after that call returns.
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(this.mainVM);
                    });
                    // The title comes from the ZeroCancel_ and Failed resources, and the message
                    // is the channel error text collected above.
                    await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_"), ResourceLoader.GetForViewIndependentUse().GetString("Failed"), errReson);
                    // Disposed only after the dialog's awaited show has completed.
                    dialogBox.Dispose();
                    dialogBox = null;
                    errReson = null;
                }
            }
            // Cleared on both ACK and NAK; ExecuteZeroCancel's finally also clears it when the
            // command returns.
            this.ExecFlag = false;
        }

        /// <summary>
        /// 入力レンジの選択番号をレンジ値に変換
        /// </summary>
        /// <param name="selectedIndex"></param>
        /// <param name="conversionType"></param>
        /// <returns></returns>
        public static float ConvertInputRangeValue(int selectedIndex, ConversionTypeEnum conversionType)
        {
            // Maps a 12-entry range index to a range value; the jog handler's 0..11 clamp matches
            // this count.
            switch (selectedIndex)
            {
                // Indexes 0..8 step down in a 1-2-5 series: 500, 200, 100, 50, 20, 10, 5, 2, 1.
                case 0: return 500f;
                case 1: return 200f;
                case 2: return 100f;
                case 3: return 50f;
                case 4: return 20f;
                case 5: return 10f;
                case 6: return 5f;
                case 7: return 2f;
                case 8: return 1f;
                // Indexes 9..11 continue the series at 0.5, 0.2 and 0.1, unless conversionType is
                // None, in which case they repeat 500, 200 and 100.
                case 9:
                    if (conversionType == ConversionTypeEnum.None) return 500f;
                    return 0.5f;
                case 10:
                    // For example, index 10 returns 200 with ConversionTypeEnum.None and 0.2 with
                    // any other conversion type.
                    if (conversionType == ConversionTypeEnum.None) return 200f;
                    return 0.2f;
                case 11:
                    if (conversionType == ConversionTypeEnum.None) return 100f;
                    return 0.1f;
                // Any index outside 0..11, including negative ones, falls back to 1.
                default:
                    return 1f;
            }
        }
    }
}
