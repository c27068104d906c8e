/*
 * Handles the UI events and device commands for several channel settings of a RA30_108 module
 * screen: pulse slope in pulse-count and pulse-integration modes, auto reset, execute switch off
 * and gate time. Each setting follows one pattern. A click, ignored unless the main view model's
 * GUI display state is Normal, subscribes a handler to the RA3100 jog dial and gives the field the
 * focus border brush. Losing focus unsubscribes that handler and restores the unfocused brush,
 * while pointer enter and exit recolor the border only when it is not focused. Value changes reach
 * the device as M08 commands through ComRACentral, addressed by 1-based slot and channel numbers,
 * and private helpers derive the averaging text colors and the visible panel from the current
 * state.
 */
using System;
using Omniace.Modules;
using Omniace.Models;
using Omniace.UserControls;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Unity;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;

namespace Omniace.ViewModels
{
    /// <summary>
    /// RA30-108の設定画面用ViewModelクラス
    /// </summary>
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        #region コマンド

        #region パルス傾斜コマンド

        /// <summary>
        /// パルス傾斜GotFocusイベントのコマンド
        /// </summary>
        public void SlopePulseCount_Click(object sender, RoutedEventArgs e)
        {
            //操作禁止状態なら抜ける
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                // While input is blocked the dial handler is not registered and the border keeps
                // its color, so the jog dial cannot change this value.
                return;
            }

            //状態変化イベントがあったときのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(SlopePulseCount_JogdialRotationChanged);

            //外枠を有効化にする
            SlopeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// パルス傾斜のRightTappedのコマンド
        /// </summary>
        public void SlopePulseCount_RightTapped(object sender, RoutedEventArgs e)
        {
            // A right tap goes to the shared pulse-polarity selection routine for the pulse-count
            // case; the integration field uses its own variant.
            ButtonClickAveragesPolarityPulseSelectItem(sender, e);
        }

        /// <summary>
        /// パルス傾斜のLostFocusのコマンド
        /// </summary>
        public void SlopePulseCount_LostFocus(object sender, RoutedEventArgs e)
        {
            //状態変化イベントがあったときのイベントを削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(SlopePulseCount_JogdialRotationChanged);

            //色に応じてブラシを切り替える
            SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// パルス傾斜でマウスカーソルが上に来た時発生する
        /// </summary>
        public void SlopePulseCount_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (SlopeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // Focus is recorded only by which brush is assigned, so this check keeps a hover
                // from overwriting the focus highlight. Both slope fields write SlopeBorderBrush,
                // so focus on either one blocks the hover color for both.
                SlopeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// パルス傾斜でマウスカーソルが外れた時発生する
        /// </summary>
        public void SlopePulseCount_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (SlopeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // The unfocused color is restored only when the field is not focused; a focused
                // field keeps its highlight after the pointer leaves.
                SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// パルス傾斜で状態が変化した時発生
        /// </summary>
        private void SlopePulseCount_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Dial turns made while this field is focused go to the M08 receive routine, the same
            // command code used to send the polarity.
            ReceiveJogdialRotationChanged_M08(sender, e);
        }

        /// <summary>
        /// パルス積算・パルスカウントで入力対象を変更するコマンド
        /// </summary>
        public async void SendCmdSlopePulseIntegration(ModuleRA30_108Channel.PulsePolarityEnum polarity)
        {
            // The command is sent only when InputMode is pulse integration or pulse count. For every
            // other mode nothing is sent.
            if (InputMode == ModuleRA30_108Channel.InputModeEnum.PulseIntegration || InputMode == ModuleRA30_108Channel.InputModeEnum.PulseCount)
            {
                //入力対象がパルス積算・パルスカウントならコマンド送信
                var ret = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,,,,,,,,,{(int)polarity}");
                // The parameters are positional and comma separated: slot and channel are sent
                // 1-based, every field between them and the polarity is left empty, and the
                // polarity goes last as its enum integer. For example, slotNo 0 and SelectedChNo 2
                // give a string that starts with "1,3,".
                if (ret.Ret != ComRACentral.CmdResult.Result.ACK)
                {
                    // Whether the reply is ACK or not, the method ends here; it does not update
                    // any displayed value itself.
                    return;
                }
            }
        }

        #endregion パルス傾斜コマンド

        #region パルスインテグレーション時間コマンド

        /// <summary>
        /// パルスインテグレーション時間GetFocusイベントのコマンド
        /// </summary>
        public void SlopePulseIntegration_Click(object sender, RoutedEventArgs e)
        {
            //操作禁止状態なら抜ける
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                // Same guard as the pulse-count field: while the GUI is not in its Normal state
                // there is no dial subscription and no focus border.
                return;
            }

            //状態変化イベントがあったときのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(SlopePulseIntegration_JogdialRotationChanged);

            //外枠を有効化にする
            SlopeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// パルスインテグレーション時間のRightTappedのコマンド
        /// </summary>
        public void SlopePulseIntegration_RightTapped(object sender, RoutedEventArgs e)
        {
            // A right tap uses the integration variant of the polarity selection routine.
            ButtonClickAveragesPolarityIntegrationSelectItem(sender, e);
        }

        /// <summary>
        /// パルスインテグレーション時間のLostFocusのコマンド
        /// </summary>
        public void SlopePulseIntegration_LostFocus(object sender, RoutedEventArgs e)
        {
            //状態変化イベントがあったときのイベントを削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(SlopePulseIntegration_JogdialRotationChanged);

            //色に応じてブラシを切り替える
            SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// パルスインテグレーション時間でマウスカーソルが上に来た時発生する
        /// </summary>
        public void SlopePulseIntegration_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (SlopeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // This field shares SlopeBorderBrush with the pulse-count field, so hovering over
                // either one changes the same border state.
                SlopeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// パルスインテグレーション時間でマウスカーソルが外れた時発生する
        /// </summary>
        public void SlopePulseIntegration_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (SlopeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // Leaving the pointer never clears a focus highlight, whichever of the two slope
                // fields set it.
                SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// パルスインテグレーション時間で状態が変化した時発生
        /// </summary>
        private void SlopePulseIntegration_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Dial turns here go to the M09 receive routine, unlike the pulse-count field, which
            // uses M08.
            ReceiveJogdialRotationChanged_M09(sender, e);
        }

        #endregion パルスインテグレーション時間コマンド

        #region インテグレーション時間リセットコマンド

        /// <summary>
        /// オートリセット設定のコマンド
        /// </summary>
        public async void SendCmdAutoReset(ModuleRA30_108Channel.AutoResetEnum autoReset)
        {
            //コマンド送信
            var ret = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,,,,,,,,,,{(int)autoReset}");
            // Unlike the slope command, this one has no input-mode check. The auto reset value
            // sits one field further right than the slope polarity, every earlier field is left
            // empty, and the value is sent as its enum integer.
            if (ret.Ret != ComRACentral.CmdResult.Result.ACK)
            {
                // A rejected reply only ends the method; no state is changed here on either
                // outcome.
                return;
            }
        }

        /// <summary>
        /// オートリセットGotFocusイベントのコマンド
        /// </summary>
        public void AutoReset_Click(object sender, RoutedEventArgs e)
        {
            //操作禁止状態なら抜ける
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                // Blocked GUI state: the dial handler is not added and AutoResetBorderBrush keeps
                // its current color.
                return;
            }

            //状態変化イベントがあったときのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(AutoReset_JogdialRotationChanged);

            //外枠を有効化にする
            AutoResetBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// オートリセットのRightTappedのコマンド
        /// </summary>
        public void AutoReset_RightTapped(object sender, RoutedEventArgs e)
        {
            // A right tap goes to the shared auto reset selection routine rather than being
            // handled here.
            ButtonClickAveragesAutoResetSelectItem(sender, e);
        }

        /// <summary>
        /// オートリセットのLostFocusのコマンド
        /// </summary>
        public void AutoReset_LostFocus(object sender, RoutedEventArgs e)
        {
            //状態変化イベントがあったときのイベントを削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(AutoReset_JogdialRotationChanged);

            //色に応じてブラシを切り替える
            AutoResetBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// オートリセットでマウスカーソルが上に来た時発生する
        /// </summary>
        public void AutoReset_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (AutoResetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // AutoResetBorderBrush holds only this field's border state, so only its own focus
                // brush blocks the hover color.
                AutoResetBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// オートリセットでマウスカーソルが外れた時発生する
        /// </summary>
        public void AutoReset_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (AutoResetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // A focused auto reset field keeps its highlight when the pointer leaves.
                AutoResetBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// オートリセットで状態が変化した時発生
        /// </summary>
        private void AutoReset_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Dial turns are forwarded to the auto reset receive routine while this field has
            // focus.
            ReceiveJogdialRotationChanged_AutoReset(sender, e);
        }

        #endregion インテグレーション時間リセットコマンド

        #region 実行スイッチオフコマンド

        /// <summary>
        /// 実行スイッチオフを実行
        /// </summary>
        public async void ExecuteReset()
        {
            //コマンド送信
            var ret = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,,,,,,,,,,,0");
        }

        /// <summary>
        /// 実行スイッチオフを実行
        /// </summary>
        public async Task SendCmdExecReset()
        {
            //コマンド送信
            var ret = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,,,,,,,,,,,0");
        }

        #endregion 実行スイッチオフコマンド

        #region ゲートタイムコマンド

        /// <summary>
        /// ゲートタイムを変更するコマンド
        /// </summary>
        /// <param name="gateTime">ゲートタイム設定</param>
        public async void SendCmdGateTime(ModuleRA30_108Channel.GateTimeEnum gateTime)
        {
            //CIBにコマンド送信
            var ret = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,,,,,,,,,,,,{(int)gateTime}");
            // The gate time goes one field further right than the execute-switch-off field, which
            // itself follows auto reset. All other fields are empty, and the value is sent as its
            // enum integer.
            if (ret.Ret != ComRACentral.CmdResult.Result.ACK)
            {
                // A non-ACK reply ends the method without any further handling.
                return;
            }
        }

        /// <summary>
        /// ゲートタイムGotFocusイベントのコマンド
        /// </summary>
        public void GateTime_Click(object sender, RoutedEventArgs e)
        {
            //操作禁止状態なら抜ける
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                // Same guard as the other settings: nothing is subscribed or highlighted unless
                // the display state is Normal.
                return;
            }

            //状態変化イベントがあったときのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(GateTime_JogdialRotationChanged);

            //外枠を有効化にする
            GateTimeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// ゲートタイムのRightTappedのコマンド
        /// </summary>
        public void GateTime_RightTapped(object sender, RoutedEventArgs e)
        {
            // Unlike the other settings, a right tap calls ChangeGT directly instead of a
            // select-item routine and ignores sender and event args.
            ChangeGT();
        }

        /// <summary>
        /// ゲートタイムのLostFocusのコマンド
        /// </summary>
        public void GateTime_LostFocus(object sender, RoutedEventArgs e)
        {
            //状態変化イベントがあったときのイベントを削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(GateTime_JogdialRotationChanged);

            //色に応じてブラシを切り替える
            GateTimeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// ゲートタイムでマウスカーソルが上に来た時発生する
        /// </summary>
        public void GateTime_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (GateTimeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // The gate time border has its own brush property, independent of the slope and
                // auto reset borders.
                GateTimeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// ゲートタイムでマウスカーソルが外れた時発生する
        /// </summary>
        public void GateTime_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスされていなければ外枠の色を変更
            if (GateTimeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                // The focus highlight survives the pointer leaving; only LostFocus clears it.
                GateTimeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// ゲートタイムで状態が変化した時発生
        /// </summary>
        private void GateTime_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Gate time dial turns go to MovingUpByJogdial with only the event args; the sender is
            // not passed on.
            MovingUpByJogdial(e);
        }

        #endregion ゲートタイムコマンド

        #endregion コマンド

        #region private

        /// <summary>
        /// アベレージ回数のテキストの背景色と文字列色を更新
        /// </summary>
        private void UpdateEnabled_Uniqe()
        {
            //アベレージ回数
            NumberOfAveragesTitleForeground = PulseAverages == ModuleRA30_108Channel.AveragingEnum.OFF ? Constant.DisabledTitleTextColor : Constant.ActiveTitleTextColor;
            // When PulseAverages is OFF, the title and the value both use disabled colors; any
            // other averaging value uses the active colors.
            NumberOfAveragesForeground = PulseAverages == ModuleRA30_108Channel.AveragingEnum.OFF ? Constant.DisabledTextColor : Constant.ActiveTextColor;
        }

        /// <summary>
        /// 入力対象波形によって表示を切り替える
        /// </summary>
        private void UpdateVisibility()
        {
            // Maps the current input mode to the panel to show. An input mode with no matching
            // case leaves VisibilitySwitch unchanged.
            switch(InputMode)
            {
                // The AD mode is the one case whose panel name differs from its mode name; it
                // shows the input monitor panel.
                case ModuleRA30_108Channel.InputModeEnum.AD:
                    VisibilitySwitch = VisibilitySwitchEnum.InputMonitor;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.Period:
                    VisibilitySwitch = VisibilitySwitchEnum.Period;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.Frequency:
                    VisibilitySwitch = VisibilitySwitchEnum.Frequency;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.RotationSpeed:
                    VisibilitySwitch = VisibilitySwitchEnum.RotationSpeed;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.PulseWidth:
                    VisibilitySwitch = VisibilitySwitchEnum.PulseWidth;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.DutyRatio:
                    VisibilitySwitch = VisibilitySwitchEnum.DutyRatio;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.PowerFrequency:
                    VisibilitySwitch = VisibilitySwitchEnum.PowerFrequency;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.FrequencyDeviation:
                    VisibilitySwitch = VisibilitySwitchEnum.FrequencyDeviation;
                    break;
                // PulseIntegration and PulseCount are also the only two modes in which
                // SendCmdSlopePulseIntegration sends its command.
                case ModuleRA30_108Channel.InputModeEnum.PulseIntegration:
                    VisibilitySwitch = VisibilitySwitchEnum.PulseIntegration;
                    break;
                case ModuleRA30_108Channel.InputModeEnum.PulseCount:
                    VisibilitySwitch = VisibilitySwitchEnum.PulseCount;
                    break;
            }
        }

        #endregion private
    }
}
