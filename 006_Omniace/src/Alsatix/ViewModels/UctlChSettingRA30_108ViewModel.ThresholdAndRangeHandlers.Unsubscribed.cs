// Left out of the build (see README): the first commit's bodies of the RA30-108 view's dial, right-tap and input
// handlers, written against another product's cell/SCPI layer (ControlDrawing…ValueChange, SCPI buffering,
// ShowMessageDialog …), moved here unchanged from UctlChSettingRA30_108ViewModel.ThresholdAndRangeHandlers.cs/.Input.cs; the built copies of
// these members call this program's senders and panels.
using Omniace.Models;
using Omniace.Modules;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Media;
using System.Windows;
using System;
using Windows.ApplicationModel.Resources;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml;
using Windows.UI;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel
    {
        /// <summary>
        /// Dial handler for the input voltage. The new value is the drawn decimal value plus
        /// Counter × RotationSpeed × TOUCH_SETTING_NUM, cast to int and then clamped to
        /// chVoltMin..chVoltMax before ControlDrawingVoltDecValueChange applies it. For example, if
        /// the drawn value were 100, Counter -3, RotationSpeed 2 and TOUCH_SETTING_NUM 1, the
        /// target would be 100 + (-6) = 94. The sign of Counter sets the direction of the change.
        /// </summary>
        private async void InputVolt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            //表示値を更新してセル値を変更する
            int targetValue = channel.GetDrawingVoltDecValue() + (int)(e.Counter * mainVM.CurrentGUIFormat.GUIChannelSetting.RotationSpeed * (int)TOUCH_SETTING_NUM);

            //表示範囲内のチェック
            if (targetValue > Constant.chVoltMax)
            {
                // Clamping to the limit rather than rejecting the value means an overshooting turn
                // stops at the end of the range instead of being ignored.
                targetValue = Constant.chVoltMax;
            }
            else if (targetValue < Constant.chVoltMin)
            {
                targetValue = Constant.chVoltMin;
            }

            //セル値を変更し、表示値を更新
            ResultCode result = await this.ControlDrawingVoltDecValueChange(targetValue);
        }

        /// <summary>
        /// This uses the same step rule as the voltage dial, but on the threshold's drawn decimal
        /// value and within chDecValueMin..chDecValueMax. The clamped value is passed as both
        /// arguments of ControlDrawingThresholdDecValueChange.
        /// </summary>
        private async void Threshold_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            //表示値を更新してセル値を変更する
            int targetValueDecValue = channel.GetDrawingThresholdDecValue() + (int)(e.Counter * mainVM.CurrentGUIFormat.GUIChannelSetting.RotationSpeed * (int)TOUCH_SETTING_NUM);

            //表示範囲内のチェック
            if (targetValueDecValue > Constant.chDecValueMax)
            {
                targetValueDecValue = Constant.chDecValueMax;
            }
            else if (targetValueDecValue < Constant.chDecValueMin)
            {
                targetValueDecValue = Constant.chDecValueMin;
            }

            ResultCode result = await this.ControlDrawingThresholdDecValueChange(targetValueDecValue, targetValueDecValue);
        }

        /// <summary>
        /// Right-tap resets the threshold to DEFAULT_DEC_VALUE_THRESHOLD, but only while the
        /// display state is Normal. In any other state the tap does nothing.
        /// </summary>
        public async void Threshold_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // The default still goes through the same clamp as the dial, so a default outside
            // chDecValueMin..chDecValueMax is pulled to the nearest limit before it is applied.
            int targetValue = Constant.DEFAULT_DEC_VALUE_THRESHOLD;

            //表示範囲内のチェック
            if (targetValue > Constant.chDecValueMax)
            {
                targetValue = Constant.chDecValueMax;
            }
            else if (targetValue < Constant.chDecValueMin)
            {
                targetValue = Constant.chDecValueMin;
            }

            ResultCode result = await this.ControlDrawingThresholdDecValueChange(targetValue, targetValue);
        }

        /// <summary>
        /// The hysteresis dial follows the same rule as the threshold dial. It starts from the
        /// drawn hysteresis value, shares the chDecValueMin..chDecValueMax range and passes the
        /// clamped value twice.
        /// </summary>
        private async void Hysteresis_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            //表示値を更新してセル値を変更する
            int targetValueDecValue = channel.GetDrawingHysteresisDecValue() + (int)(e.Counter * mainVM.CurrentGUIFormat.GUIChannelSetting.RotationSpeed * (int)TOUCH_SETTING_NUM);

            //表示範囲内のチェック
            if (targetValueDecValue > Constant.chDecValueMax)
            {
                targetValueDecValue = Constant.chDecValueMax;
            }
            else if (targetValueDecValue < Constant.chDecValueMin)
            {
                targetValueDecValue = Constant.chDecValueMin;
            }

            ResultCode result = await this.ControlDrawingHysteresisDecValueChange(targetValueDecValue, targetValueDecValue);
        }

        /// <summary>
        /// Right-tap restores DEFAULT_DEC_VALUE_HYSTERESIS, clamped to the same range, and is
        /// ignored unless the display state is Normal.
        /// </summary>
        public async void Hysteresis_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            int targetValue = Constant.DEFAULT_DEC_VALUE_HYSTERESIS;

            //表示範囲内のチェック
            if (targetValue > Constant.chDecValueMax)
            {
                targetValue = Constant.chDecValueMax;
            }
            else if (targetValue < Constant.chDecValueMin)
            {
                targetValue = Constant.chDecValueMin;
            }

            ResultCode result = await this.ControlDrawingHysteresisDecValueChange(targetValue, targetValue);
        }

        /// <summary>
        /// Right-tap turns the lowpass filter off. The display is redrawn from the channel state
        /// whether or not ControlFilterChange reports Success, so a rejected change shows the
        /// setting that actually remains. Any exception is reported through MessageErr.OtherErr
        /// with the method and file name.
        /// </summary>
        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            LowpassFilterEnum targetValue = LowpassFilterEnum._off;

            try
            {
                ResultCode result = await this.ControlFilterChange(targetValue);
                if (result == ResultCode.Success)
                {
                    //表示更新
                    this.ConvertCStoDrawingLowpassFilter();
                }
                else
                {
                    //表示更新
                    this.ConvertCStoDrawingLowpassFilter();
                }
            }
            catch (Exception err)
            {
                MessageErr.OtherErr("LowpassFilter_RightTapped()_err:" + err.ToString(), "UctlChSettingRA30_108ViewModel.cs", err);
            }
        }

        /// <summary>
        /// This dial handler moves the filter at most one step along off, 1 Hz, 10 Hz, 100 Hz, 1
        /// kHz, 10 kHz, 100 kHz, however large Counter is. Only the sign of Counter matters, and
        /// zero counts as an upward turn. For example, _1khz with Counter 3 becomes _10khz, and
        /// _1khz with Counter -5 becomes _100hz.
        /// </summary>
        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // _100khz is the starting value, so an upward turn at _100khz, or from a value no case
            // lists, leaves the target at _100khz.
            LowpassFilterEnum lf = LowpassFilterEnum._100khz;

            if (e.Counter >= 0)
            {
                switch (this.channel.LowpassFilter)
                {
                    case LowpassFilterEnum._off:
                        lf = LowpassFilterEnum._1hz;
                        break;
                    case LowpassFilterEnum._1hz:
                        lf = LowpassFilterEnum._10hz;
                        break;
                    case LowpassFilterEnum._10hz:
                        lf = LowpassFilterEnum._100hz;
                        break;
                    case LowpassFilterEnum._100hz:
                        lf = LowpassFilterEnum._1khz;
                        break;
                    case LowpassFilterEnum._1khz:
                        lf = LowpassFilterEnum._10khz;
                        break;
                    case LowpassFilterEnum._10khz:
                        lf = LowpassFilterEnum._100khz;
                        break;
                    // The filter is already at the top here. The case leaves lf at its initial
                    // _100khz, so the filter stays there.
                    case LowpassFilterEnum._100khz:
                        break;
                }
            }
            else
            {
                switch (this.channel.LowpassFilter)
                {
                    case LowpassFilterEnum._1hz:
                        lf = LowpassFilterEnum._off;
                        break;
                    case LowpassFilterEnum._10hz:
                        lf = LowpassFilterEnum._1hz;
                        break;
                    case LowpassFilterEnum._100hz:
                        lf = LowpassFilterEnum._10hz;
                        break;
                    case LowpassFilterEnum._1khz:
                        lf = LowpassFilterEnum._100hz;
                        break;
                    case LowpassFilterEnum._10khz:
                        lf = LowpassFilterEnum._1khz;
                        break;
                    case LowpassFilterEnum._100khz:
                        lf = LowpassFilterEnum._10khz;
                        break;
                    // A downward turn from _off, or from any value not listed, gives _off as the
                    // target, which is the bottom of the sequence.
                    default:
                        lf = LowpassFilterEnum._off;
                        break;
                }
            }

            // Here the display is refreshed only when ControlFilterChange returns Success, unlike
            // the right-tap handler.
            ResultCode result = await ControlFilterChange(lf);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingLowpassFilter();
            }
        }

        /// <summary>
        /// Right-tap sets the input mode to dcrms_coa while the display state is Normal. The
        /// waveform type is redrawn from the channel on success and on failure alike, and
        /// exceptions go to MessageErr.OtherErr.
        /// </summary>
        public async void InputMode_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            InputModeEnum targetValue = InputModeEnum.dcrms_coa;

            try
            {
                ResultCode result = await this.ControlInputModeChange(targetValue);
                if (result == ResultCode.Success)
                {
                    //表示更新
                    this.ConvertCStoDrawingWaveFormType();
                }
                else
                {
                    //表示更新
                    this.ConvertCStoDrawingWaveFormType();
                }
            }
            catch (Exception err)
            {
                MessageErr.OtherErr("InputMode_RightTapped()_err:" + err.ToString(), "UctlChSettingRA30_108ViewModel.cs", err);
            }
        }

        /// <summary>
        /// The dial chooses between two modes by the sign of Counter alone. A negative Counter
        /// selects cw_cw and zero or positive selects dcrms_coa, so further turns in the same
        /// direction resend the same mode.
        /// </summary>
        private async void InputMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            InputModeEnum targetValue;
            if (e.Counter < 0)
            {
                targetValue = InputModeEnum.cw_cw;
            }
            else
            {
                targetValue = InputModeEnum.dcrms_coa;
            }

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingWaveFormType();
            }
        }

        /// <summary>
        /// The chattering-removal dial uses the same step rule as the other numeric dials. It is
        /// clamped to chtRmvMin..chtRmvMax, a range of its own, rather than
        /// chDecValueMin..chDecValueMax.
        /// </summary>
        private async void ChatteringRemoval_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            //表示値を更新してセル値を変更する
            int targetValue = channel.GetDrawingChatteringRemovalDecValue() + (int)(e.Counter * mainVM.CurrentGUIFormat.GUIChannelSetting.RotationSpeed * (int)TOUCH_SETTING_NUM);

            //表示範囲内のチェック
            if (targetValue > Constant.chtRmvMax)
            {
                targetValue = Constant.chtRmvMax;
            }
            else if (targetValue < Constant.chtRmvMin)
            {
                targetValue = Constant.chtRmvMin;
            }

            ResultCode result = await this.ControlDrawingChatteringRemovalDecValueChange(targetValue, targetValue);
        }

        /// <summary>
        /// Right-tap restores DEFAULT_DEC_VALUE_CHATTERINGREMOVAL, clamped to chtRmvMin..chtRmvMax,
        /// and does nothing unless the display state is Normal.
        /// </summary>
        public async void ChatteringRemoval_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            int targetValue = Constant.DEFAULT_DEC_VALUE_CHATTERINGREMOVAL;

            //表示範囲内のチェック
            if (targetValue > Constant.chtRmvMax)
            {
                targetValue = Constant.chtRmvMax;
            }
            else if (targetValue < Constant.chtRmvMin)
            {
                targetValue = Constant.chtRmvMin;
            }

            ResultCode result = await this.ControlDrawingChatteringRemovalDecValueChange(targetValue, targetValue);
        }

        /// <summary>
        /// Right-tap sets the period input range to low through ControlInputModeChange. The range
        /// is redrawn from channel.InputRange on either outcome, so the display follows whatever
        /// range the channel holds afterwards.
        /// </summary>
        public async void InputRangePeriod_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            InputRangeEnum_Period targetValue = InputRangeEnum_Period.low;

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// In each branch both switch arms choose the same value, so the target depends only on the
        /// sign of Counter: zero or positive gives high and negative gives low, whatever the
        /// current range is. For example, Counter 0 on a high range still sends high.
        /// </summary>
        private async void InputRangePeriod_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            InputRangeEnum_Period targetValue;

            if (e.Counter >= 0)
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_Period.low:
                        targetValue = InputRangeEnum_Period.high;
                        break;
                    default:
                        targetValue = InputRangeEnum_Period.high;
                        break;
                }
            }
            else
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_Period.high:
                        targetValue = InputRangeEnum_Period.low;
                        break;
                    default:
                        targetValue = InputRangeEnum_Period.low;
                        break;
                }
            }

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// This is the period right-tap again, for the frequency range. Low is requested when the
        /// display state is Normal, and the range is redrawn afterwards either way.
        /// </summary>
        public async void InputRangeFrequency_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            InputRangeEnum_Frequency targetValue = InputRangeEnum_Frequency.low;

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// The frequency-range dial works like the period-range dial. A non-negative Counter
        /// requests high, a negative one requests low, and the range is redrawn whatever the
        /// result.
        /// </summary>
        private async void InputRangeFrequency_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            InputRangeEnum_Frequency targetValue;

            if (e.Counter >= 0)
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_Frequency.low:
                        targetValue = InputRangeEnum_Frequency.high;
                        break;
                    default:
                        targetValue = InputRangeEnum_Frequency.high;
                        break;
                }
            }
            else
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_Frequency.high:
                        targetValue = InputRangeEnum_Frequency.low;
                        break;
                    default:
                        targetValue = InputRangeEnum_Frequency.low;
                        break;
                }
            }

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// Right-tap on the rotation-speed range requests low while the display state is Normal and
        /// redraws from channel.InputRange afterwards.
        /// </summary>
        public async void InputRangeRotationSpeed_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            InputRangeEnum_RotationSpeed targetValue = InputRangeEnum_RotationSpeed.low;

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// On the rotation-speed range dial, a non-negative Counter requests high and a negative
        /// one requests low. The current range does not affect the choice.
        /// </summary>
        private async void InputRangeRotationSpeed_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            InputRangeEnum_RotationSpeed targetValue;

            if (e.Counter >= 0)
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_RotationSpeed.low:
                        targetValue = InputRangeEnum_RotationSpeed.high;
                        break;
                    default:
                        targetValue = InputRangeEnum_RotationSpeed.high;
                        break;
                }
            }
            else
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_RotationSpeed.high:
                        targetValue = InputRangeEnum_RotationSpeed.low;
                        break;
                    default:
                        targetValue = InputRangeEnum_RotationSpeed.low;
                        break;
                }
            }

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// Right-tap on the pulse-width range requests low while the display state is Normal and
        /// redraws the range on success and failure alike.
        /// </summary>
        public async void InputRangePulseWidth_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            InputRangeEnum_PulseWidth targetValue = InputRangeEnum_PulseWidth.low;

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// On the pulse-width range dial, the sign of Counter alone picks high (zero or above) or
        /// low (below zero), and then the range is redrawn.
        /// </summary>
        private async void InputRangePulseWidth_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            InputRangeEnum_PulseWidth targetValue;

            if (e.Counter >= 0)
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_PulseWidth.low:
                        targetValue = InputRangeEnum_PulseWidth.high;
                        break;
                    default:
                        targetValue = InputRangeEnum_PulseWidth.high;
                        break;
                }
            }
            else
            {
                switch (this.channel.InputRange)
                {
                    case InputRangeEnum_PulseWidth.high:
                        targetValue = InputRangeEnum_PulseWidth.low;
                        break;
                    default:
                        targetValue = InputRangeEnum_PulseWidth.low;
                        break;
                }
            }

            ResultCode result = await this.ControlInputModeChange(targetValue);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
            else
            {
                //表示更新
                this.ConvertCStoDrawingInRange(channel.InputRange);
            }
        }

        /// <summary>
        /// Before activating, a channel whose Smoothing is OFF asks for confirmation. Choosing
        /// Cancel collapses ActiveVisibility and returns without calling the base method, so
        /// nothing is sent. Any other answer, or a channel that is not being activated, goes on to
        /// base.SendCmdActiveChange. Because this method is async void, the base call runs only
        /// after the dialog is answered, and the caller is not made to wait.
        /// </summary>
        public override async void SendCmdActiveChange()
        {
            if (Active)
            {
                if (Smoothing == ModuleRA30_108Channel.AveragingEnum.OFF)
                {
                    var result = await mainVM.MainControl.ShowDialog(ResourceLoader.GetForViewIndependentUse().GetString("SmoothingIsOFFChangeIsDisabled"), ResourceLoader.GetForViewIndependentUse().GetString("ControlSelect"), CustomMessageIcon.Warning);
                    if (result == CustomMessageBoxResult.Cancel)
                    {
                        ActiveVisibility = Visibility.Collapsed;
                        return;
                    }
                }
            }
            base.SendCmdActiveChange();
        }

        /// <summary>
        /// Sends a new measurement input to the module and stores it in Input once the module
        /// echoes it back. The set and query commands go out together, are retried if the whole
        /// batch returns null and are checked entry by entry; the query reply is then parsed into
        /// InputEnum. On failure an error dialog is shown. On success, switching into certain input
        /// groups also resends smoothing or pulse averaging, which is why prevInput is captured
        /// before anything changes.
        /// </summary>
        public async void SendCmdInput(ModuleRA30_108Channel.InputEnum input)
        {
            //--変更前の値保持
            var prevInput = Input;


            //--排他制御用
            this.Busy = true;

            //--コマンドリトライ回数の設定
            this.ErrRetryCount = (Constant.MaxCommandRerty + 1);

            //--対象モジュールチャンネル変数
            var ch = RA3100.Slot[slotNo].Module as ModuleRA30_108;

            //--コマンド実行中はコントロールへの変更処理をさせない
            updatable = false;

            //--現在の設定値で、モジュール側の値をチャンネルとコントロールにセット
            ch.SetInput(Input, (int)chNo);
            // The module channel is first set to the current Input and the controls are refreshed,
            // so the view matches the module before the new value is requested.
            RefreshRA30_108ControlChannel(slotNo);

            //--バッファリング用の設定コマンドリスト
            List<string> cmdBufferList = new List<string>();
            // The enum is sent as its integer value, not its name, so an input whose underlying
            // value is 3 produces "SENS 3". The query that follows makes result[1] the module's
            // reply.
            cmdBufferList.Add($":INPUT#{chNo}:SENS {(int)input}");
            cmdBufferList.Add($":INPUT#{chNo}:SENS?");

            //--バッファに積んだコマンドを実行
            var result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
            // At most two more sends follow the first. A null result ends the loop early when
            // ErrRetryCount is nonzero or retryCount has reached MaxCommandRerty - 1, so a second
            // retry happens only if ErrRetryCount has been brought to zero in the meantime and
            // MaxCommandRerty is at least 2. Any non-null result stops the loop at once.
            if (result == null)
            {
                //--誰もリトライ処理しなければ、リトライする
                for (int retryCount = 0; retryCount < 2; retryCount++)
                {
                    //--コマンド実行
                    result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
                    if (result == null)
                    {
                        //--リトライ回数が0以上かつ、最大回数までリトライしたか
                        if (ErrRetryCount != 0 || retryCount >= (Constant.MaxCommandRerty - 1))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }


            // A null batch after all attempts means no reply at all. updatable and Busy are
            // released so the controls can be used again before the error dialog is shown.
            if (result == null)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }
            bool error = false;
            // A batch can arrive with single null entries, and one null in either position is
            // treated the same as a failed batch.
            foreach (var r in result)
            {
                if (r == null)
                {
                    error = true;
                    break;
                }
            }
            if (error)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--受け取ったデータが正しいか
            ModuleRA30_108Channel.InputEnum i = Input;
            // After trimming, Enum.TryParse accepts a member name or a numeric string, so a reply
            // of "3" maps to the value 3. Anything else is rejected with the invalid-message
            // dialog.
            if (result[1] != null)
            {
                //--レスポンスより取得
                bool ret = Enum.TryParse(result[1].Trim(), out i);
                if (!ret)
                {
                    //--レスポンス取得失敗エラー表示
                    mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRcvdMsgInvalid"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                    return;
                }
            }
            else
            {
                //--レスポンス取得失敗エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRspNull"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--正常に実行完了
            Input = i;
            // At this point Input holds the module's echoed value rather than the requested one,
            // so the view shows what the module applied. SetCmdOpeEvent runs before updatable is
            // released.
            SetCmdOpeEvent();
            updatable = true;


            //--アベレージセット処理を行うかどうか
            if (Input == ModuleRA30_108Channel.InputEnum.PulseWidth ||
                Input == ModuleRA30_108Channel.InputEnum.PulseInterval ||
                Input == ModuleRA30_108Channel.InputEnum.DutyRatio ||
                Input == ModuleRA30_108Channel.InputEnum.Frequency ||
                Input == ModuleRA30_108Channel.InputEnum.PowerFrequency
                )
            {
                //--変更前の値がパルス幅、間隔、Duty、周波数、電源周波数のいずれだったかをチェック
                if (prevInput == ModuleRA30_108Channel.InputEnum.PulseWidth ||
                    prevInput == ModuleRA30_108Channel.InputEnum.PulseInterval ||
                    prevInput == ModuleRA30_108Channel.InputEnum.DutyRatio ||
                    prevInput == ModuleRA30_108Channel.InputEnum.Frequency ||
                    prevInput == ModuleRA30_108Channel.InputEnum.PowerFrequency
                    )
                {
                    //--パルス幅、間隔、Duty、周波数、電源周波数の変更であれば処理不要
                }
                else
                {
                    //--それ以外からの変更であればアベレージセット
                    await SendCmdSmoothingSet(Smoothing);
                }
            }

            //--回転数、回転速度、周波数偏差、積算であれば、プレアベレージセット
            if (Input == ModuleRA30_108Channel.InputEnum.RotationSpeed ||
                    Input == ModuleRA30_108Channel.InputEnum.RotationCount ||
                    Input == ModuleRA30_108Channel.InputEnum.FrequencyDeviation ||
                    Input == ModuleRA30_108Channel.InputEnum.PulseCount
                    )
            {
                //--変更前の値がパルス幅、間隔、Duty、周波数、電源周波数及び回転数、回転速度、周波数偏差、積算以外かチェック
                if (prevInput != ModuleRA30_108Channel.InputEnum.PulseWidth &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PulseInterval &&
                    prevInput != ModuleRA30_108Channel.InputEnum.DutyRatio &&
                    prevInput != ModuleRA30_108Channel.InputEnum.Frequency &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PowerFrequency &&
                    prevInput != ModuleRA30_108Channel.InputEnum.RotationSpeed &&
                    prevInput != ModuleRA30_108Channel.InputEnum.RotationCount &&
                    prevInput != ModuleRA30_108Channel.InputEnum.FrequencyDeviation &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PulseCount
                    )
                {
                    // Smoothing is resent above only when Input enters the pulse-width, interval,
                    // duty, frequency and power-frequency group from outside it, so PulseWidth to
                    // DutyRatio sends nothing. Pulse averaging is resent here only when Input
                    // moves into rotation speed, rotation count, frequency deviation or pulse
                    // count from an input outside all nine listed values, so Frequency to
                    // RotationSpeed sends neither.
                    await SendCmdPulseAveragesSet(PulseAverages);
                }
            }
        }

        /// <summary>
        /// A click gives the input item the dial focus, but only while GUIDisplayState equals
        /// eGUIDisplayState.Stopped. It subscribes Input_JogdialRotationChanged to the RA3100 jog
        /// dial and marks the border as focused. The subscription lasts until
        /// RemoveJogdialRotationChanged is called for the same handler.
        /// </summary>
        public void Input_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Input_JogdialRotationChanged);
            //--枠色の設定
            InputBorderBrush = Constant.ForcusBorderColorBrush;

        }

        /// <summary>
        /// Right-tap shows the operation explanation for the current Input. The text is looked up
        /// in a fresh ModuleRA30_108Channel's ExplanationOfOperation at index (int)Input and passed
        /// through GetValueFromEnumDescription. If it is shorter than 5 characters once spaces are
        /// removed, ShowMessageDialog is used, otherwise ShowDuplicateMessageDialog. For example,
        /// "A B C" becomes "ABC", length 3, so ShowMessageDialog is used.
        /// </summary>
        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;
            //--ポップアップメッセージで、メッセージを表示
            ModuleRA30_108Channel ch = new ModuleRA30_108Channel();
            if (Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]).Replace(" ","").Length < 5)
            {
                await mainVM.MainControl.ShowMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }
            else
            {
                await mainVM.MainControl.ShowDuplicateMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }

        }

        /// <summary>
        /// Each dial event moves Input one step, whatever the size of the turn. Counter-clockwise
        /// goes down and wraps from below 0 to FrequencyDeviation; clockwise goes up and wraps from
        /// past FrequencyDeviation to Frequency. When the item is not enabled, the alert sound
        /// plays instead of any command being sent.
        /// </summary>
        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (Enabled[(int)UpdatedItemEnum.Input])
            {
                //--切り替わるセクション
                ModuleRA30_108Channel.InputEnum input;
                if (e.JogDialRotation == JogdialRotationEnum.CounterClockwise)
                {
                    // Subtracting 1 works on the enum's underlying integer, so the result can fall
                    // below 0 and needs the wrap on the next line.
                    input = Input - 1;
                    if (input < 0) input = ModuleRA30_108Channel.InputEnum.FrequencyDeviation;
                }
                else
                {
                    input = Input + 1;
                    if (input > ModuleRA30_108Channel.InputEnum.FrequencyDeviation) input = ModuleRA30_108Channel.InputEnum.Frequency;
                }

                // FrequencyDeviation is skipped while CenterFrequency is 0: the target becomes one
                // below the current Input instead, with the same wrap. For example, a clockwise
                // step from the member just below FrequencyDeviation then lands one below where it
                // started rather than on FrequencyDeviation.
                if(input == ModuleRA30_108Channel.InputEnum.FrequencyDeviation && CenterFrequency == 0) {
                    input = Input - 1;
                    if (input < 0) input = ModuleRA30_108Channel.InputEnum.FrequencyDeviation;
                }

                //--測定入力コマンド送信
                SendCmdInput(input);

            }
            else
            {
                //--他のモジュールが使用中であれば、アラートを鳴らす
                RA3100.RA3100AlertSoundPlay();
            }


        }

        /// <summary>
        /// This follows the same send, retry, check and parse sequence as SendCmdInput, for the
        /// input voltage level. On success InputVolt takes the module's reply, and no smoothing or
        /// averaging follows. Before sending, the current Input, not the voltage, is written to the
        /// module channel and the controls are refreshed.
        /// </summary>
        public async void SendCmdInputVolt(ModuleRA30_108Channel.InputVoltEnum inputVolt)
        {
            //--排他制御用
            this.Busy = true;

            //--コマンドリトライ回数の設定
            this.ErrRetryCount = (Constant.MaxCommandRerty + 1);

            //--対象モジュールチャンネル変数
            var ch = RA3100.Slot[slotNo].Module as ModuleRA30_108;

            //--コマンド実行中はコントロールへの変更処理をさせない
            updatable = false;

            //--現在の設定値で、モジュール側の値をチャンネルとコントロールにセット
            ch.SetInput(Input, (int)chNo);
            RefreshRA30_108ControlChannel(slotNo);

            //--バッファリング用の設定コマンドリスト
            List<string> cmdBufferList = new List<string>();
            // The level is sent one above the enum value: an inputVolt whose underlying value is 0
            // goes out as "LEVEL 1", and 2 goes out as "LEVEL 3".
            cmdBufferList.Add($":INPUT#{chNo}:LEVEL {(int)inputVolt + 1}");
            cmdBufferList.Add($":INPUT#{chNo}:LEVEL?");

            //--バッファに積んだコマンドを実行
            var result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
            // As in SendCmdInput, at most two retries follow a null batch, and a null retry stops
            // the loop unless ErrRetryCount has reached zero.
            if (result == null)
            {
                //--誰もリトライ処理しなければ、リトライする
                for (int retryCount = 0; retryCount < 2; retryCount++)
                {
                    //--コマンド実行
                    result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
                    if (result == null)
                    {
                        //--リトライ回数が0以上かつ、最大回数までリトライしたか
                        if (ErrRetryCount != 0 || retryCount >= (Constant.MaxCommandRerty - 1))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }


            if (result == null)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }
            bool error = false;
            // A null entry anywhere in the batch, for the set command or the query, is handled as
            // a command error, with the controls released first.
            foreach (var r in result)
            {
                if (r == null)
                {
                    error = true;
                    break;
                }
            }
            if (error)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--受け取ったデータが正しいか
            ModuleRA30_108Channel.InputVoltEnum i = (ModuleRA30_108Channel.InputVoltEnum)inputVolt;
            // The query reply is parsed as it arrives. Enum.TryParse takes a member name or a
            // number, and a number maps straight to that InputVoltEnum value.
            if (result[1] != null)
            {
                //--レスポンスより取得
                bool ret = Enum.TryParse(result[1].Trim(), out i);
                if (!ret)
                {
                    //--レスポンス取得失敗エラー表示
                    mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRcvdMsgInvalid"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                    return;
                }
            }
            else
            {
                //--レスポンス取得失敗エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRspNull"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--正常に実行完了
            InputVolt = i;
            // InputVolt has just been set from the reply. SetCmdOpeEvent is then raised, and the
            // controls are made updatable again.
            SetCmdOpeEvent();
            updatable = true;


        }

        /// <summary>
        /// A click subscribes InputVolt_JogdialRotationChanged to the jog dial and marks the
        /// voltage border as focused, only when GUIDisplayState is eGUIDisplayState.Stopped.
        /// </summary>
        public void InputVolt_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputVolt_JogdialRotationChanged);
            //--枠色の設定
            InputVoltBorderBrush = Constant.ForcusBorderColorBrush;

        }

        /// <summary>
        /// Voltage explanations sit after the input explanations in ExplanationOfOperation, so the
        /// index is (int)InputVolt + (int)FrequencyDeviation + 1. If FrequencyDeviation had the
        /// value 6, InputVolt 0 would read entry 7. The same under-5-characters test used for Input
        /// chooses between the two dialog methods.
        /// </summary>
        public async void InputVolt_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;
            //--ポップアップメッセージで、メッセージを表示
            ModuleRA30_108Channel ch = new ModuleRA30_108Channel();
            if (Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]).Replace(" ", "").Length < 5)
            {
                await mainVM.MainControl.ShowMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }
            else
            {
                await mainVM.MainControl.ShowDuplicateMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }

        }
    }
}
