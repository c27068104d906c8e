/*
 * Manages UI events for the RA30_108 channel settings fields: threshold, hysteresis, lowpass
 * filter, input mode, chattering removal and the input range variants. Each field's click handler
 * does nothing unless mainVM.GUIDisplayState is Normal; otherwise it subscribes that field's
 * handler to the RA3100 jog dial rotation event and gives the field the focus border. The matching
 * LostFocus handler removes that subscription and restores the unfocused border, so Click and
 * LostFocus are meant to come in pairs. Pointer enter and exit only swap between the pointer-over
 * and unfocused brushes while the field is not focused. Right-tap opens a panel or runs a command
 * for the field, and each rotation callback hands off to value-changing methods in other parts of
 * this partial class.
 */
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
        /// Jog dial callback for the input voltage field; it passes on only the event args and
        /// drops the sender. Nothing is awaited here, so the handler returns as soon as the called
        /// method hands control back.
        /// </summary>
        private void InputVolt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            InputVolt_OnJogdialRotationChangedAsync(e);
        }
        #endregion

        #region 閾値

        /// <summary>
        /// Starts editing the threshold. While the display state is anything other than Normal, the
        /// click is ignored: no rotation subscription and no highlight.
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

            // Marks on the shared main view model that the threshold is the field being edited.
            // Only the threshold region sets this flag, and Threshold_LostFocus clears it.
            this.mainVM.SelectedRA108Threshold = true;
        }
        /// <summary>
        /// Reverses Threshold_Click: unsubscribes the rotation handler, restores the unfocused
        /// border and clears the selection flag. It has no display-state check, so it runs even if
        /// the click before it was ignored.
        /// </summary>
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
            // Reference comparison with the focus brush. After a click, hovering leaves
            // ForcusBorderColorBrush in place; only an unfocused field turns to the pointer-over
            // colour.
            if (ThresholdBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                ThresholdBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// When the pointer leaves, an unfocused field goes back from pointer-over to unfocused. A
        /// focused field is left for LostFocus to reset.
        /// </summary>
        public void Threshold_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ThresholdBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                ThresholdBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Subscribed only between Threshold_Click and Threshold_LostFocus. It forwards just the
        /// event args to the threshold rotation logic and does not await it.
        /// </summary>
        private void Threshold_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            Threshold_OnJogdialRotationChangedAsync(e);
        }

        /// <summary>
        /// Right-tap passes the same display-state check as the click, then opens the threshold
        /// panel. It neither subscribes to the jog dial nor changes the border.
        /// </summary>
        public void Threshold_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            ShowThresholdPanel();
        }
        #endregion

        #region ヒステリシス

        /// <summary>
        /// Same flow as Threshold_Click for hysteresis, using HysteresisBorderBrush. No selection
        /// flag is set on the main view model.
        /// </summary>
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
        /// <summary>
        /// Undoes Hysteresis_Click by removing the same handler and restoring the unfocused border.
        /// It runs without a display-state check.
        /// </summary>
        public void Hysteresis_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Hysteresis_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            HysteresisBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// Shows the pointer-over colour only when the hysteresis field is not focused.
        /// </summary>
        public void Hysteresis_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (HysteresisBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                HysteresisBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// Restores the unfocused colour on exit unless the field is focused.
        /// </summary>
        public void Hysteresis_PointerExited(object sender, RoutedEventArgs e)
        {
            if (HysteresisBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                HysteresisBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Subscribed only while the hysteresis field is focused. It forwards the event args to the
        /// hysteresis rotation logic without awaiting it.
        /// </summary>
        private void Hysteresis_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            Hysteresis_OnJogdialRotationChangedAsync(e);
        }

        /// <summary>
        /// Opens the hysteresis panel, but only in the Normal display state.
        /// </summary>
        public void Hysteresis_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            ShowHysteresisPanel();
        }
        #endregion

        #region ローパスフィルタ

        /// <summary>
        /// Lowpass filter version of the focus flow. Its border state lives in FilterBorderBrush,
        /// which this region's pointer handlers also test.
        /// </summary>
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

        /// <summary>
        /// In the Normal display state, opens a selection panel for the filter rather than a
        /// value-entry panel.
        /// </summary>
        public void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            ShowLowpassFilterSelectionPanel();
        }
        /// <summary>
        /// Removes the handler added in LowpassFilter_Click and clears the focus border, so a later
        /// hover can change the colour again.
        /// </summary>
        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// Pointer-over colour only while the filter field is not focused.
        /// </summary>
        public void LowpassFilter_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                FilterBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// Reverts to the unfocused colour unless the filter field is focused.
        /// </summary>
        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                FilterBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Unlike the threshold and hysteresis callbacks, this one passes both sender and args on
        /// to the filter's rotation logic.
        /// </summary>
        private void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogdialRotatedAt_LowpassFilter(sender, e);
        }
        #endregion

        #region 入力モード

        /// <summary>
        /// Input mode version of the focus flow. The state check, subscription and border change
        /// follow the same order as the other fields.
        /// </summary>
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
        /// <summary>
        /// In the Normal display state, opens the selection panel for the input mode.
        /// </summary>
        public void InputMode_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            ShowSelectItemPanel_InputMode();
        }
        /// <summary>
        /// Pairs with InputMode_Click: unsubscribes the input mode handler and resets its border.
        /// </summary>
        public void InputMode_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputMode_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// Pointer-over colour only while the input mode field is not focused.
        /// </summary>
        public void InputMode_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                InputModeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// Reverts to the unfocused colour unless the input mode field is focused.
        /// </summary>
        public void InputMode_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Forwards sender and args to the input mode rotation logic while the field is focused.
        /// </summary>
        private void InputMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogdialRotatedAt_InputMode(sender, e);
        }
        #endregion

        #region チャタリング除去

        /// <summary>
        /// Chattering removal version of the focus flow, using ChatteringRemovalBorderBrush.
        /// </summary>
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
        /// <summary>
        /// Pairs with ChatteringRemoval_Click: removes the rotation handler and restores the
        /// unfocused border.
        /// </summary>
        public void ChatteringRemoval_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ChatteringRemoval_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            ChatteringRemovalBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// Pointer-over colour only while the chattering removal field is not focused.
        /// </summary>
        public void ChatteringRemoval_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ChatteringRemovalBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                ChatteringRemovalBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// Reverts to the unfocused colour unless the chattering removal field is focused.
        /// </summary>
        public void ChatteringRemoval_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ChatteringRemovalBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //アンフォーカスボーダー色へ変更
                ChatteringRemovalBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Forwards sender and args to the chattering removal rotation logic.
        /// </summary>
        private void ChatteringRemoval_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogdialRotatedAt_ChatteringRemoval(sender, e);
        }

        /// <summary>
        /// In the Normal display state, opens a value-input panel for chattering removal.
        /// </summary>
        public void ChatteringRemoval_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            ShowInputValuePanel_ChatteringRemoval();
        }
        #endregion

        #region 入力レンジ
        /// <summary>
        /// InputRangeBorderBrush is shared by the period, frequency, rotation speed and pulse width
        /// variants below. This single hover pair therefore serves all of them, and focusing any
        /// one variant blocks the hover colour for the shared border.
        /// </summary>
        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //PointerOverボーダー色へ変更
                InputRangeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// Reverts the shared input range border to unfocused unless some variant currently holds
        /// the focus brush.
        /// </summary>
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
        /// Period variant of the input range. It highlights the shared InputRangeBorderBrush, so
        /// the same border shows focus whichever variant was clicked.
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
        /// <summary>
        /// In the Normal display state, opens a selection panel for the period input range.
        /// </summary>
        public void InputRangePeriod_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            ShowSelectItemPanel_InputRangePeriod();
        }
        /// <summary>
        /// Resets the shared border to unfocused. The border would also be reset if another
        /// variant's LostFocus ran, because all the variants write the same property.
        /// </summary>
        public void InputRangePeriod_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangePeriod_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Forwards sender and args to the period range rotation logic.
        /// </summary>
        private void InputRangePeriod_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogdialRotatedAt_InputRangePeriod(sender, e);
        }
        #endregion

        #region 入力レンジ(周波数)

        /// <summary>
        /// Frequency variant of the input range. It subscribes its own rotation handler but shares
        /// the input range border.
        /// </summary>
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
        /// <summary>
        /// Unlike the period variant, right-tap here calls Cmd_InputRangeFrequency directly instead
        /// of a Show panel method.
        /// </summary>
        public void InputRangeFrequency_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            Cmd_InputRangeFrequency();
        }
        /// <summary>
        /// Removes the frequency handler and resets the shared input range border.
        /// </summary>
        public void InputRangeFrequency_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangeFrequency_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Forwards only the event args to the frequency range rotation logic.
        /// </summary>
        private void InputRangeFrequency_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogDial_InputRangeFrequency(e);
        }
        #endregion

        #region 入力レンジ(回転数)

        /// <summary>
        /// Rotation speed variant of the input range, following the same state check, subscription
        /// and shared border.
        /// </summary>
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
        /// <summary>
        /// In the Normal display state, runs Cmd_InputRangeRotationSpeed directly.
        /// </summary>
        public void InputRangeRotationSpeed_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            Cmd_InputRangeRotationSpeed();
        }
        /// <summary>
        /// Removes the rotation speed handler and resets the shared input range border.
        /// </summary>
        public void InputRangeRotationSpeed_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangeRotationSpeed_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Passes only the event args on to the rotation speed range logic.
        /// </summary>
        private void InputRangeRotationSpeed_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogDial_InputRangeRotationSpeed(e);
        }
        #endregion

        #region 入力レンジ(パルス幅)

        /// <summary>
        /// Pulse width variant of the input range, with the same guard, subscription and shared
        /// border as its siblings.
        /// </summary>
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
        /// <summary>
        /// In the Normal display state, runs Cmd_InputRangePulseWidth directly.
        /// </summary>
        public void InputRangePulseWidth_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            Cmd_InputRangePulseWidth();
        }
        /// <summary>
        /// Removes the pulse width handler and resets the shared input range border.
        /// </summary>
        public void InputRangePulseWidth_LostFocus(object sender, RoutedEventArgs e)
        {
            //回転検知イベント通知を削除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangePulseWidth_JogdialRotationChanged);

            //アンフォーカスボーダー色へ変更
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Passes only the event args on to the pulse width range logic.
        /// </summary>
        private void InputRangePulseWidth_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogDial_InputRangePulseWidth(e);
        }
        #endregion

        #region 入力レンジ(duty比)
        #endregion
    }
}
