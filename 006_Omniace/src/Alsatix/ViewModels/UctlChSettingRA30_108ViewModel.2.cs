using Omniace.Models;
using Omniace.Modules;
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Modules.ModuleRA30_108Channel;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        #region 入力電圧
        /// <summary>
        /// Dial handler for input voltage: each detent moves the displayed value by RotationSpeed
        /// times TOUCH_SETTING_NUM. For example, Counter 2 with a speed of 1 and a step of 5 adds
        /// 10.
        /// </summary>
        private async void InputVolt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            //表示値を更新してセル値を変更する
            int targetValue = channel.GetDrawingVoltDecValue() + (int)(e.Counter * mainVM.CurrentGUIFormat.GUIChannelSetting.RotationSpeed * (int)TOUCH_SETTING_NUM);

            //表示範囲内のチェック
            if (targetValue > Constant.chVoltMax)
            {
                // Clamped to the voltage limits rather than rejected, so turning past either end
                // holds the value at that end.
                targetValue = Constant.chVoltMax;
            }
            else if (targetValue < Constant.chVoltMin)
            {
                targetValue = Constant.chVoltMin;
            }

            //セル値を変更し、表示値を更新
            ResultCode result = await this.ControlDrawingVoltDecValueChange(targetValue);
        }
        #endregion

        #region 閾値

        /// <summary>
        /// Ignored unless the GUI is in the Normal state, so dial events are only subscribed while
        /// editing is allowed.
        /// </summary>
        public void Threshold_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Threshold_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            ThresholdBorderBrush = Constant.ForcusBorderColorBrush;

            // Threshold is the only field that also flags its selection on the main view model;
            // LostFocus clears the flag.
            this.mainVM.SelectedRA108Threshold = true;
        }
        public void Threshold_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Threshold_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            ThresholdBorderBrush = Constant.UnForcusBorderColorBrush;

            this.mainVM.SelectedRA108Threshold = false;
        }
        public void Threshold_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Hover colours never replace the focus colour, so a focused field keeps its focus
            // border while the pointer passes over it.
            if (ThresholdBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                ThresholdBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void Threshold_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ThresholdBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                ThresholdBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Same dial arithmetic as voltage, but clamped to the shared decimal-value limits
        /// chDecValueMin..chDecValueMax.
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

            // The same clamped value is passed as both arguments of the change call.
            ResultCode result = await this.ControlDrawingThresholdDecValueChange(targetValueDecValue, targetValueDecValue);
        }

        public async void Threshold_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // The default still goes through the clamp, so a default outside the decimal-value
            // limits is pulled back to the nearest limit.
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
        #endregion

        #region ヒステリシス

        public void Hysteresis_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Hysteresis_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            HysteresisBorderBrush = Constant.ForcusBorderColorBrush;
        }
        public void Hysteresis_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Hysteresis_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            HysteresisBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void Hysteresis_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (HysteresisBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                HysteresisBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void Hysteresis_PointerExited(object sender, RoutedEventArgs e)
        {
            if (HysteresisBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                HysteresisBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Hysteresis uses the same decimal-value limits as threshold, not separate limits of its
        /// own.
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

        public async void Hysteresis_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // The reset default is clamped exactly like a dial value before it is sent.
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
        #endregion

        #region ローパスフィルタ

        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // Right-tap resets the filter to off, the bottom of the dial sequence.
            LowpassFilterEnum targetValue = LowpassFilterEnum._off;

            try
            {
                ResultCode result = await this.ControlFilterChange(targetValue);
                // Both branches redraw, so the display follows the channel's actual filter even
                // when the change is rejected.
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
                // Only the exception is logged; the handler returns without redrawing.
                MessageErr.OtherErr("LowpassFilter_RightTapped()_err:" + err.ToString(), "UctlChSettingRA30_108ViewModel.cs", err);
            }
        }
        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void LowpassFilter_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                FilterBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                FilterBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Steps one filter setting per event regardless of how far the dial turned: off, 1 Hz, 10
        /// Hz, 100 Hz, 1 kHz, 10 kHz, 100 kHz.
        /// </summary>
        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Starts at 100 kHz so that turning up from 100 kHz, the top case with no assignment,
            // stays at 100 kHz.
            LowpassFilterEnum lf = LowpassFilterEnum._100khz;

            // A zero counter counts as an upward turn.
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
                    // Upper end of the sequence; lf keeps its 100 kHz starting value.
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
                    // Turning down from off, or from any value not listed, lands on off, so the
                    // sequence never goes below off.
                    default:
                        lf = LowpassFilterEnum._off;
                        break;
                }
            }

            // Unlike the right-tap handler, the display is only redrawn on success; a failed
            // change leaves the shown value as it was.
            ResultCode result = await ControlFilterChange(lf);
            if (result == ResultCode.Success)
            {
                //表示更新
                this.ConvertCStoDrawingLowpassFilter();
            }
        }
        #endregion

        #region 入力モード

        public void InputMode_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputMode_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            InputModeBorderBrush = Constant.ForcusBorderColorBrush;
        }
        public async void InputMode_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // Right-tap resets to dcrms_coa, the same value an upward dial turn selects.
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
        public void InputMode_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputMode_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void InputMode_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                InputModeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void InputMode_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Only the direction matters: a negative turn selects cw_cw and any other turn selects
        /// dcrms_coa, so the dial switches between these two modes.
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
        #endregion

        #region チャタリング除去

        public void ChatteringRemoval_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ChatteringRemoval_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            ChatteringRemovalBorderBrush = Constant.ForcusBorderColorBrush;
        }
        public void ChatteringRemoval_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ChatteringRemoval_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            ChatteringRemovalBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void ChatteringRemoval_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ChatteringRemovalBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                ChatteringRemovalBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void ChatteringRemoval_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ChatteringRemovalBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                ChatteringRemovalBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Chatter removal has its own limits, chtRmvMin..chtRmvMax, rather than the shared
        /// decimal-value limits.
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

        public async void ChatteringRemoval_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // The default is clamped to the chatter-removal limits before it is sent.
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
        #endregion

        #region 入力レンジ
        /// <summary>
        /// All input-range variants share InputRangeBorderBrush, so hovering uses one border for
        /// whichever range field is shown.
        /// </summary>
        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                InputRangeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void InputRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        #endregion

        #region 入力レンジ(周期)

        /// <summary>
        /// Click, LostFocus and dial handling differ per variant only in which enum type is used;
        /// the border brush is shared.
        /// </summary>
        public void InputRangePeriod_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangePeriod_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }
        public async void InputRangePeriod_RightTapped(object sender, RoutedEventArgs e)
        {
            //状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            InputRangeEnum_Period targetValue = InputRangeEnum_Period.low;

            // All four input-range variants pass their target to ControlInputModeChange, so the
            // range is applied through the same call used for input mode.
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
        public void InputRangePeriod_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangePeriod_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Any non-negative turn selects high and any negative turn selects low, whatever the
        /// current range, so the dial toggles between the two and never wraps.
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

            // The display is redrawn from channel.InputRange whether or not the change succeeded,
            // so a failed send shows the range the channel still holds.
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
        #endregion

        #region 入力レンジ(周波数)

        public void InputRangeFrequency_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangeFrequency_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }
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
        public void InputRangeFrequency_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangeFrequency_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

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
        #endregion

        #region 入力レンジ(回転数)

        public void InputRangeRotationSpeed_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangeRotationSpeed_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }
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
        public void InputRangeRotationSpeed_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangeRotationSpeed_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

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
        #endregion

        #region 入力レンジ(パルス幅)

        public void InputRangePulseWidth_Click(object sender, RoutedEventArgs e)
        {
            ////状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            //回転検知イベント通知を登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangePulseWidth_JogdialRotationChanged);

            //フォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }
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
        public void InputRangePulseWidth_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangePulseWidth_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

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
        #endregion

        #region 入力レンジ(duty比)
        #endregion
    }
}
