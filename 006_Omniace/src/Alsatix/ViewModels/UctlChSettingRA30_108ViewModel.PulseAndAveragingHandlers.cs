/*
 * Wires the RA30-108 channel settings view model to pointer, tap and jog-dial input for the
 * input-range, averaging, pulse-per-revolution, polarity and center-frequency items. Most items
 * follow one pattern: Click, when GUIDisplayState is Normal, subscribes an item-specific rotation
 * handler on the RA3100 event source and paints the focus border, and LostFocus removes that same
 * handler and restores the unfocused border. Click and LostFocus therefore have to be kept in
 * pairs, or rotation input keeps reaching an item that no longer has focus. Right-tap jumps
 * straight to a selection or value panel. Smoothing and pulse averages instead open an averaging
 * dialog seeded from the selected channel's model.
 */
using System;
using System.Threading.Tasks;
using Windows.Devices.Input;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Foundation.Metadata;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    /// <summary>
    /// RA30-108モジュールのチャンネル設定コントロールのビューモデルです。
    /// </summary>
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        #region Matrix interaction method

        /// <summary>
        /// Makes the duty-ratio input range the jog-dial target; rotation is routed through
        /// InputRangeDutyRatio_JogdialRotationChanged until LostFocus unhooks it.
        /// </summary>
        public void InputRangeDutyRatio_Click(object sender, RoutedEventArgs e)
        {
            // Any display state other than Normal leaves both the jog subscription and the border
            // unchanged.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //アイテムのロストフォーカスイベントは、回転ソフトキー操作でも反応するので、フォーカスイベントでは対応しない。
            //ロストフォーカスイベントとイベントハンドラを紐づける。
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangeDutyRatio_JogdialRotationChanged);

            //フォーカスを示すボーダーの色に更新する。
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Unlike Click, this does not check GUIDisplayState before running the duty-ratio command.
        /// </summary>
        public void InputRangeDutyRatio_RightTapped(object sender, RoutedEventArgs e)
        {
            Cmd_InputRangeDutyRatio();
        }

        /// <summary>
        /// InputRangeBorderBrush is shared by every input-range item here, so losing focus on any
        /// of them clears the highlight for all.
        /// </summary>
        public void InputRangeDutyRatio_LostFocus(object sender, RoutedEventArgs e)
        {
            //ジョグダイアルのコールバックを解除する。
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangeDutyRatio_JogdialRotationChanged);

            //フォーカスを示すボーダーの色を解除する。
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        #endregion


        #region Jogdial interaction method

        /// <summary>
        /// Passes only the rotation arguments on; the sender is dropped.
        /// </summary>
        private void InputRangeDutyRatio_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            JogDial_InputRangeDutyRatio(e);
        }
        #endregion


        #region Processing module function call method


        /// <summary>
        /// Same focus pattern as the duty-ratio item, but its rotation handler goes to the
        /// power-frequency routine.
        /// </summary>
        public void InputRangePowerFrequency_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //アイテムのロストフォーカスイベントは、回転ソフトキー操作でも反応するので、フォーカスイベントでは対応しない。
            //ロストフォーカスイベントとイベントハンドラを紐づける。
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangePowerFrequency_JogdialRotationChanged);

            //フォーカスを示すボーダーの色に更新する。
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the power-frequency selection directly, with no display-state check.
        /// </summary>
        public void InputRangePowerFrequency_RightTapped(object sender, RoutedEventArgs e)
        {
            OnClickInputRangeSelectPowerFrequency();
        }

        /// <summary>
        /// Must remove exactly the delegate added in InputRangePowerFrequency_Click so later
        /// rotations stop changing the power frequency.
        /// </summary>
        public void InputRangePowerFrequency_LostFocus(object sender, RoutedEventArgs e)
        {
            //ジョグダイアルのコールバックを解除する。
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangePowerFrequency_JogdialRotationChanged);

            //フォーカスを示すボーダーの色を解除する。
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        #endregion


        #region Jogdial interaction method

        /// <summary>
        /// Forwards both sender and arguments, unlike the duty-ratio handler.
        /// </summary>
        private void InputRangePowerFrequency_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            OnjogChangePowerFrequency(sender, e);
        }
        #endregion


        #region Matrix interaction method

        /// <summary>
        /// No jog-dial handler is subscribed for frequency deviation, so focusing it only changes
        /// the border and rotation has no effect through this item.
        /// </summary>
        public void InputRangeFrequencyDeviation_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //フォーカスを示すボーダーの色に更新する。
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Right-tap is the only route shown here to change the frequency deviation.
        /// </summary>
        public void InputRangeFrequencyDeviation_RightTapped(object sender, RoutedEventArgs e)
        {
            OnClickInputRangeSelectFrequencyDeviation();
        }

        /// <summary>
        /// Nothing to unsubscribe here because Click added no rotation handler.
        /// </summary>
        public void InputRangeFrequencyDeviation_LostFocus(object sender, RoutedEventArgs e)
        {
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        #endregion


        #region Processing module function call method



        /// <summary>
        /// Routes jog rotation to the pulse-integration routine while the item has focus.
        /// </summary>
        public void InputRangePulseIntegration_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //アイテムのロストフォーカスイベントは、回転ソフトキー操作でも反応するので、フォーカスイベントでは対応しない。
            //ロストフォーカスイベントとイベントハンドラを紐づける。
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangePulseIntegration_JogdialRotationChanged);

            //フォーカスを示すボーダーの色に更新する。
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the pulse-integration selection without a display-state check.
        /// </summary>
        public void InputRangePulseIntegration_RightTapped(object sender, RoutedEventArgs e)
        {
            OnClickInputRangeSelectPulseIntegration();
        }

        /// <summary>
        /// Unhooks the pulse-integration rotation handler and clears the shared input-range border.
        /// </summary>
        public void InputRangePulseIntegration_LostFocus(object sender, RoutedEventArgs e)
        {
            //ジョグダイアルのコールバックを解除する。
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangePulseIntegration_JogdialRotationChanged);

            //フォーカスを示すボーダーの色を解除する。
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        #endregion


        #region Jogdial interaction method

        /// <summary>
        /// Forwards sender and arguments to the pulse-integration jog routine.
        /// </summary>
        private void InputRangePulseIntegration_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            OnjogChangePulseIntegration(sender, e);
        }
        #endregion


        #region Matrix interaction method

        /// <summary>
        /// Like frequency deviation, pulse count gets a focus border but no jog-dial subscription.
        /// </summary>
        public void InputRangePulseCount_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //フォーカスを示すボーダーの色に更新する。
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;

        }

        /// <summary>
        /// Right-tap is the only edit path for pulse count in this file.
        /// </summary>
        public void InputRangePulseCount_RightTapped(object sender, RoutedEventArgs e)
        {
            OnClickInputRangeSelectPulseCount();
        }

        /// <summary>
        /// Only the shared border is reset; there is no handler to remove.
        /// </summary>
        public void InputRangePulseCount_LostFocus(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色を解除する。
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        #endregion


        #region Processing module function call method



        /// <summary>
        /// Unlike the focus handlers, this does not return when the display state is not Normal;
        /// the dialog still opens and receives the permission flag as its last argument.
        /// </summary>
        public void Smoothing_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されているかを判定する。
            bool flagGuiOperation = false;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            { flagGuiOperation = true; }

            // The channel is looked up by slotNo and SelectedChNo and cast with as, so the result
            // is null if that channel is not a ModuleRA30_108Channel.
            ModuleRA30_108Channel setting = RA3100.Slot[slotNo].Module.Channels[SelectedChNo] as ModuleRA30_108Channel;
            // This view model is passed as the third argument, matching its implementation of
            // IRA30_108AveragesSetting, together with the Smoothing mode so the dialog knows which
            // averaging it edits.
            UctlChSettingRA30_108Averaging dialog = new UctlChSettingRA30_108Averaging(mainVM, UctlChSettingRA30_108Averaging.AveragingModeEnum.Smoothing, this);

            //編集コントロールを表示し、値を編集する。
            dialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("Smoothing_"), setting.Smoothing == ModuleRA30_108Channel.AveragingEnum.ON, setting.NumberOfSmoothing, flagGuiOperation);
        }
        /// <summary>
        /// The arguments are cast with as, so this assumes a RightTappedRoutedEventArgs is
        /// supplied.
        /// </summary>
        public void Smoothing_RightTapped(object sender, RoutedEventArgs e)
        {
            RightTappedRoutedEventArgs args = e as RightTappedRoutedEventArgs;

            // Only a mouse right-click reopens the dialog; touch or pen right-taps do nothing
            // here.
            if (args.PointerDeviceType == PointerDeviceType.Mouse)
            {
                Smoothing_Click(sender, e);
            }
        }

        /// <summary>
        /// Resets the border shared by the smoothing and pulse-averages items; nothing in this file
        /// sets it to the focus colour.
        /// </summary>
        public void Averaging_LostFocus(object sender, RoutedEventArgs e)
        {
            AveragingBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// The hover colour is applied only when the border is not already showing focus, so a
        /// pointer pass never hides the focus state.
        /// </summary>
        public void Smoothing_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            { AveragingBorderBrush = Constant.PointerOverBorderColorBrush; }
        }

        /// <summary>
        /// Restores the unfocused colour on exit, again leaving a focus border untouched.
        /// </summary>
        public void Smoothing_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            { AveragingBorderBrush = Constant.UnForcusBorderColorBrush; }
        }
        #endregion

        #region Processing module function call method



        /// <summary>
        /// Mirrors Smoothing_Click for pulse averages: it opens the dialog in every display state
        /// and passes whether editing is allowed.
        /// </summary>
        public void PulseAverages_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されているかを判定する。
            bool flagGuiOperation = false;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            { flagGuiOperation = true; }

            // Same channel lookup as smoothing; a non-RA30-108 channel yields null here.
            ModuleRA30_108Channel setting = RA3100.Slot[slotNo].Module.Channels[SelectedChNo] as ModuleRA30_108Channel;
            // The PulseAverages mode selects what the shared averaging dialog edits; the title key
            // is "PulseAverages_", the switch state is true only when PulseAverages is ON, and the
            // count is NumberOfPulseAverages.
            UctlChSettingRA30_108Averaging dialog = new UctlChSettingRA30_108Averaging(mainVM, UctlChSettingRA30_108Averaging.AveragingModeEnum.PulseAverages, this);

            //編集コントロールを表示し、値を編集する。
            dialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("PulseAverages_"), setting.PulseAverages == ModuleRA30_108Channel.AveragingEnum.ON, setting.NumberOfPulseAverages, flagGuiOperation);
        }
        /// <summary>
        /// Handles only mouse right-clicks, which reuse the Click path.
        /// </summary>
        public void PulseAverages_RightTapped(object sender, RoutedEventArgs e)
        {
            RightTappedRoutedEventArgs args = e as RightTappedRoutedEventArgs;

            // Touch and pen right-taps fall through without action.
            if (args.PointerDeviceType == PointerDeviceType.Mouse)
            {
                PulseAverages_Click(sender, e);
            }
        }

        /// <summary>
        /// Shares AveragingBorderBrush with the smoothing item, so hovering either one highlights
        /// the same border.
        /// </summary>
        public void PulseAverages_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            { AveragingBorderBrush = Constant.PointerOverBorderColorBrush; }
        }

        /// <summary>
        /// Leaves the border alone if it currently shows focus.
        /// </summary>
        public void PulseAverages_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            { AveragingBorderBrush = Constant.UnForcusBorderColorBrush; }
        }


        #region Processing module function call method



        /// <summary>
        /// Makes pulse-per-revolution the jog target and highlights its own border, separate from
        /// the input-range border.
        /// </summary>
        public void PulsePerRevolution_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //アイテムのロストフォーカスイベントは、回転ソフトキー操作でも反応するので、フォーカスイベントでは対応しない。
            //ロストフォーカスイベントとイベントハンドラを紐づける。
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(PulsePerRevolution_JogdialRotationChanged);

            //フォーカスを示すボーダーの色に更新する。
            PulsePerRevolutionBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the numeric input panel for pulses per revolution, with no display-state check.
        /// </summary>
        public void PulsePerRevolution_RightTapped(object sender, RoutedEventArgs e)
        {
            ShowInputValuePanelPulsePerRevolution();
        }

        /// <summary>
        /// Removes the handler added by PulsePerRevolution_Click; without this, rotation would keep
        /// changing the value after focus moves.
        /// </summary>
        public void PulsePerRevolution_LostFocus(object sender, RoutedEventArgs e)
        {
            //ジョグダイアルのコールバックを解除する。
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(PulsePerRevolution_JogdialRotationChanged);

            //フォーカスを示すボーダーの色を解除する。
            PulsePerRevolutionBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Hover highlight is suppressed while the item is focused.
        /// </summary>
        public void PulsePerRevolution_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (PulsePerRevolutionBorderBrush != Constant.ForcusBorderColorBrush)
            { PulsePerRevolutionBorderBrush = Constant.PointerOverBorderColorBrush; }
        }

        /// <summary>
        /// Exit restores the unfocused colour unless focus is showing.
        /// </summary>
        public void PulsePerRevolution_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (PulsePerRevolutionBorderBrush != Constant.ForcusBorderColorBrush)
            { PulsePerRevolutionBorderBrush = Constant.UnForcusBorderColorBrush; }
        }

        #endregion
        #endregion


        #region Jogdial interaction method

        /// <summary>
        /// Rotation goes to PulsePerRevolution_Decline with the rotation arguments.
        /// </summary>
        private void PulsePerRevolution_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            PulsePerRevolution_Decline(e);
        }
        #endregion


        #region Matrix interaction method

        #region Processing module function call method



        /// <summary>
        /// Pulse-width polarity focus uses PulsePolarityBorderBrush, which the duty-ratio polarity
        /// item also uses.
        /// </summary>
        public void PolarityPulseWidth_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //アイテムのロストフォーカスイベントは、回転ソフトキー操作でも反応するので、フォーカスイベントでは対応しない。
            //ロストフォーカスイベントとイベントハンドラを紐づける。
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(PolarityPulseWidth_JogdialRotationChanged);

            //フォーカスを示すボーダーの色に更新する。
            PulsePolarityBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the polarity selection panel for pulse width directly.
        /// </summary>
        public void PolarityPulseWidth_RightTapped(object sender, RoutedEventArgs e)
        {
            ShowSelelectItemPanelPolarityPulseWidth();
        }

        /// <summary>
        /// Clearing PulsePolarityBorderBrush here also clears the highlight seen by the duty-ratio
        /// polarity item.
        /// </summary>
        public void PolarityPulseWidth_LostFocus(object sender, RoutedEventArgs e)
        {
            //ジョグダイアルのコールバックを解除する。
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(PolarityPulseWidth_JogdialRotationChanged);

            //フォーカスを示すボーダーの色を解除する。
            PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush;



        }

        /// <summary>
        /// Hover changes the shared polarity border only when it is not focused.
        /// </summary>
        public void PolarityPulseWidth_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (PulsePolarityBorderBrush != Constant.ForcusBorderColorBrush)
            { PulsePolarityBorderBrush = Constant.PointerOverBorderColorBrush; }
        }

        /// <summary>
        /// Exit restores the unfocused colour unless focus is showing.
        /// </summary>
        public void PolarityPulseWidth_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (PulsePolarityBorderBrush != Constant.ForcusBorderColorBrush)
            { PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush; }
        }
        #endregion


        #region Jogdial interaction method

        /// <summary>
        /// Rotation goes to PolarityPulseWidth_Decline.
        /// </summary>
        private void PolarityPulseWidth_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            PolarityPulseWidth_Decline(e);
        }
        #endregion

        #endregion


        #region Matrix interaction method

        #region Processing module function call method


        /// <summary>
        /// Same pattern as pulse-width polarity, but rotation is sent to the duty-ratio polarity
        /// routine.
        /// </summary>
        public void PolarityDutyRatio_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }

            //アイテムのロストフォーカスイベントは、回転ソフトキー操作でも反応するので、フォーカスイベントでは対応しない。
            //ロストフォーカスイベントとイベントハンドラを紐づける。
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(PolarityDutyRatio_JogdialRotationChanged);

            //フォーカスを示すボーダーの色に更新する。
            PulsePolarityBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the duty-ratio polarity selection panel.
        /// </summary>
        public void PolarityDutyRatio_RightTapped(object sender, RoutedEventArgs e)
        {
            ShowSelelectItemPanelPolarityDutyRatio();
        }

        /// <summary>
        /// Must remove the duty-ratio polarity handler rather than the pulse-width one, since each
        /// Click subscribes a different delegate.
        /// </summary>
        public void PolarityDutyRatio_LostFocus(object sender, RoutedEventArgs e)
        {
            //ジョグダイアルのコールバックを解除する。
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(PolarityDutyRatio_JogdialRotationChanged);

            //フォーカスを示すボーダーの色を解除する。
            PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Hover highlight applies only when the shared polarity border is not focused.
        /// </summary>
        public void PolarityDutyRatio_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (PulsePolarityBorderBrush != Constant.ForcusBorderColorBrush)
            { PulsePolarityBorderBrush = Constant.PointerOverBorderColorBrush; }
        }

        /// <summary>
        /// Exit restores the unfocused colour unless focus is showing.
        /// </summary>
        public void PolarityDutyRatio_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (PulsePolarityBorderBrush != Constant.ForcusBorderColorBrush)
            { PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush; }
        }
        #endregion


        #region Jogdial interaction method

        /// <summary>
        /// Rotation goes to PolarityDutyRatio_Decline.
        /// </summary>
        private void PolarityDutyRatio_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            PolarityDutyRatio_Decline(e);
        }
        #endregion

        #endregion



        #region Processing module function call method



        /// <summary>
        /// Makes center frequency the jog target and highlights its own border.
        /// </summary>
        public void CenterFrequency_Click(object sender, RoutedEventArgs e)
        {
            //GUIの操作が許可されていない場合は処理しない。
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            { return; }
            
            //アイテムのロストフォーカスイベントは、回転ソフトキー操作でも反応するので、フォーカスイベントでは対応しない。
            //ロストフォーカスイベントとイベントハンドラを紐づける。
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(CenterFrequency_JogdialRotationChanged);

            //フォーカスを示すボーダーの色に更新する。
            CenterFrequencyBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the numeric input panel for center frequency.
        /// </summary>
        public void CenterFrequency_RightTapped(object sender, RoutedEventArgs e)
        {
            ShowInputValuePanelCenterFrequency();
        }

        /// <summary>
        /// Unhooks the center-frequency rotation handler and clears its border.
        /// </summary>
        public void CenterFrequency_LostFocus(object sender, RoutedEventArgs e)
        {
            //ジョグダイアルのコールバックを解除する。
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(CenterFrequency_JogdialRotationChanged);

            //フォーカスを示すボーダーの色を解除する。
            CenterFrequencyBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Hover highlight applies only when the item is not focused.
        /// </summary>
        public void CenterFrequency_PointerEntered(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (CenterFrequencyBorderBrush != Constant.ForcusBorderColorBrush)
            { CenterFrequencyBorderBrush = Constant.PointerOverBorderColorBrush; }
        }

        /// <summary>
        /// Exit restores the unfocused colour unless focus is showing.
        /// </summary>
        public void CenterFrequency_PointerExited(object sender, RoutedEventArgs e)
        {
            //フォーカスを示すボーダーの色、以外であれば
            if (CenterFrequencyBorderBrush != Constant.ForcusBorderColorBrush)
            { CenterFrequencyBorderBrush = Constant.UnForcusBorderColorBrush; }
        }
        #endregion


        #region Jogdial interaction method

        /// <summary>
        /// Unlike the other items, rotation is passed to the general ReceiveJogdialRotationChanged
        /// with both sender and arguments.
        /// </summary>
        private void CenterFrequency_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            ReceiveJogdialRotationChanged(sender, e);
        }
        #endregion


        #region Processing module function call method

        #endregion

    }
}
