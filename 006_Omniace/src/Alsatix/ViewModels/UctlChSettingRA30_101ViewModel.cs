/*
 * Holds one channel's input range, input terminal, lowpass filter and antialiasing settings for a
 * module slot's settings panel, and sends changes to the device as M01 commands. Each command has
 * the fields slot, channel, active, range, input, filter and antialiasing, and fills only the one
 * field being changed. The range, input terminal and lowpass filter settings share one path: a
 * click highlights the border and subscribes a jog dial handler, losing focus undoes both, a right
 * tap opens a selection panel, and the dial or panel result goes to a SendCmd method.
 * ChangeDisplayCh copies the selected channel's stored values into the bound properties. Zero
 * cancel sends E01, uses ExecFlag to block a second run while one is pending, and shows an error
 * dialog when the response is NAK.
 */
using System;
using System.Text;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Microsoft.Toolkit.Uwp.UI;
using Omniace.Models;
using System.Timers;
using System.Threading;
using System.Threading.Tasks;
using System.Resources;
using Windows.ApplicationModel.Resources;
using Omniace.UserControls;
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_101Channel;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Channel settings view model for the ModuleRA30_101 module; slot handling, SelectedChNo,
    /// RA3100 and mainVM come from UctlChSettingCommonViewModel.
    /// </summary>
    public class UctlChSettingRA30_101ViewModel : UctlChSettingCommonViewModel
    {
        private InputRangeEnum _InputRange;

        /// <summary>
        /// 測定データ取込レンジ
        /// </summary>
        public InputRangeEnum InputRange
        {
            get { return _InputRange; }
            set
            {
                // Setting the current value again returns early, so no change notification is
                // raised.
                if (value == _InputRange)
                {
                    return;
                }
                _InputRange = value;
                RaisePropertyChanged("InputRange");
            }
        }


        private InputEnum _Input;

        public InputEnum Input
        {
            get { return _Input; }
            set
            {
                // SetProperty stores the value and raises the change notification for the bound
                // input terminal control.
                SetProperty(ref this._Input, value);
            }
        }


        private LowpassFilterEnum _LowpassFilter;

        /// <summary>
        /// 通過帯域幅
        /// </summary>
        public LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set
            {
                // Same early return as InputRange, so an unchanged filter raises no notification.
                if (value == _LowpassFilter)
                {
                    return;
                }
                _LowpassFilter = value;
                RaisePropertyChanged("LowpassFilter");
            }
        }


        private bool _AntialiasingFilter;

        public bool AntialiasingFilter
        {
            get { return _AntialiasingFilter; }
            set
            {
                SetProperty(ref this._AntialiasingFilter, value);

            }
        }


        /// <summary>
        /// Zero-based channel numbers, the same base as SelectedChNo; commands add 1 to get the
        /// device channel number.
        /// </summary>
        public enum SelectedCh
        {
            Ch1 = 0,
            Ch2 = 1
        }

        /// <summary>
        /// 測定データ取込レンジのBorderBrush
        /// </summary>
        public Windows.UI.Xaml.Media.SolidColorBrush InputRangeBorderBrush
        {
            get { return _InputRangeBorderBrush; }
            set
            {
                SetProperty(ref this._InputRangeBorderBrush, value);
            }
        }
        /// <summary>
        /// Starts with the unfocused brush; the handlers below swap it between focus, hover and
        /// unfocused brushes.
        /// </summary>
        private Windows.UI.Xaml.Media.SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;

        /// <summary>
        /// 入力端子のBorderBrush
        /// </summary>
        public Windows.UI.Xaml.Media.SolidColorBrush InputBorderBrush
        {
            get { return _InputBorderBrush; }
            set { SetProperty(ref this._InputBorderBrush, value); }
        }
        private Windows.UI.Xaml.Media.SolidColorBrush _InputBorderBrush = Constant.UnForcusBorderColorBrush;

        /// <summary>
        /// 通過帯域幅のBorderBrush
        /// </summary>
        public Windows.UI.Xaml.Media.SolidColorBrush FilterBorderBrush
        {
            get { return _FilterBorderBrush; }
            set
            {
                SetProperty(ref this._FilterBorderBrush, value);

            }
        }
        private Windows.UI.Xaml.Media.SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;

        /// <summary>
        /// 抗折フィルタのBorderBrush
        /// </summary>
        public Windows.UI.Xaml.Media.SolidColorBrush AntialiasingFilterBorderBrush
        {
            get { return _AntialiasingFilterBorderBrush; }
            set
            {
                SetProperty(ref this._AntialiasingFilterBorderBrush, value);

            }
        }
        private Windows.UI.Xaml.Media.SolidColorBrush _AntialiasingFilterBorderBrush = Constant.UnForcusBorderColorBrush;

        /// <summary>
        /// 更新用のタイマー
        /// </summary>
        private System.Timers.Timer updateTimer = new System.Timers.Timer(Constant.YTFrameUpdateInterval);

        public UctlChSettingRA30_101ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            //このチャンネル設定画面が属するスロットに実装されているモジュールのデータを初期値として使用する
            //チャンネルは先頭を初期値として表示する
            SelectedChNo = 0;
        }

        /// <summary>
        /// 表示チャンネルを切り替え
        /// </summary>
        protected override void ChangeDisplayCh()
        {
            // The cast requires that the slot's module is a ModuleRA30_101; any other module type
            // throws InvalidCastException here.
            ModuleRA30_101 module = (ModuleRA30_101)RA3100.Slot[slotNo].Module;
            ModuleRA30_101Channel ch = module.Channels[SelectedChNo] as ModuleRA30_101Channel;

            // Each assignment raises a change notification, so the panel shows the newly selected
            // channel's values.
            InputRange = ch.InputRange;
            Input = ch.Input;
            LowpassFilter = ch.LowpassFilter;
            AntialiasingFilter = ch.AntialiasingFilter;

            base.ChangeDisplayCh();
        }

        /// <summary>
        /// チャンネルのアクティブ状態設定コマンド送信
        /// </summary>
        public async override void SendCmdActiveChange()
        {
            // Only the active field is filled, as 0 or 1 from the bool. For example, slot 0,
            // channel 1 and ActiveSwitch true give "1,2,1,,,,".
            var rslt = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01,
                $"{slotNo + 1},{SelectedChNo + 1},{Convert.ToInt16(ActiveSwitch).ToString()},,,,");
            // Any reply other than ACK goes to the base class NAK handling. The base
            // SendCmdActiveChange below runs whatever the reply was.
            if (rslt.Ret != ComRACentral.CmdResult.Result.ACK)
            {
                ReceivedNakActiveCmd();
            }
            base.SendCmdActiveChange();

        }

        #region 測定データ取込レンジ設定単体コマンド
        /// <summary>
        /// 測定データレンジ設定コマンド
        /// </summary>
        public async void SendCmdInputRangeChange(InputRangeEnum inputRange)
        {
            // Nothing is sent when the requested range equals the shown one, so a jog dial turned
            // past either end sends no command.
            if (this.InputRange != inputRange)
            {
                // The range index goes in the fourth field; slot 2, channel 0 and range 3 give
                // "3,1,,3,,,".
                ComRACentral.CmdResult rslt = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01,
                    $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputRange},,,");

                var ret = rslt.Ret;
                // After the command completes, RA3100 is set to RA3100ForSaisei or RA3100
                // depending on SaiseiBtnChecked, and the channel's unit text is read from that
                // instance.
                if (mainVM.SaiseiBtnChecked)
                {
                    RA3100 = mainVM.MainControl.RA3100ForSaisei;
                }
                else
                {
                    RA3100 = mainVM.MainControl.RA3100;
                }

                var ch = RA3100.Slot[slotNo].Module.Channels[SelectedChNo];

                // Updates the shown unit from that channel's conversion setting as it stands after
                // the range command.
                BaseUnitText = ch.ConversionSetting.BaseUnitText;
            }
        }

        /// <summary>
        /// 測定データレンジボタンクリック
        /// </summary>
        public void InputRange_Click(object sender, RoutedEventArgs e)
        {
            // Input is accepted only in the Normal display state; in any other state the click
            // does nothing.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            //borderのハイライトを止める事で、ジョグダイヤルでの上下操作を可能とする。
            //borderはFocusを失うと、元に戻る
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(InputRange_JogdialRotationChanged));
            // The focus brush marks that the jog dial now drives this setting. The pointer
            // handlers leave this brush alone until focus is lost.
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }


        /// <summary>
        /// レンジ右クリック
        /// </summary>
        public async void InputRange_RightTapped(object sender, RoutedEventArgs e)
        {
            // Right taps are ignored outside the Normal display state.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            using (var itemSelect = new UctlChSettingSelectItem(mainVM))
            {

                // The current value is passed as the preselected index. Only an OK response sends
                // the chosen index as the new value.
                var result = await itemSelect.ShowSelectItemPanelAsync( ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(InputRangeEnum), (int)InputRange);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    // The selected index is cast straight to the enum, so the panel's item order
                    // must match the InputRangeEnum values.
                    SendCmdInputRangeChange((InputRangeEnum)result.SelectIndex);
                }
            }
            
        }
        /// <summary>
        /// 測定データレンジボタンフォーカスロスト
        /// </summary>
        public void InputRange_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribes the dial handler that the click added, so turning the dial no longer
            // changes the range once focus has moved away.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(InputRange_JogdialRotationChanged));
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// 測定データレンジボタンポインターエンター
        /// </summary>
        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Hover changes the border only when it is not focused, so the focus highlight
            // survives pointer moves.
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputRangeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// 測定データレンジボタンポインターエグジット
        /// </summary>
        public void InputRange_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused brush on exit unless the control is focused.
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// 測定データレンジがジョグダイヤルの回転により変更された時の処理
        /// </summary>
        private async void InputRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The body runs on the UI dispatcher, where it reads the bound InputRange property and
            // starts the command.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {

                // Adds the dial delta to the current index and clamps the result to 0–11, the same
                // index range that ConvertInputRangeValue handles. For example, index 10 with
                // delta +3 gives 11, and index 1 with delta -2 gives 0.
                int index = (int)InputRange;
                index += e.Delta;
                if (index < 0)
                {
                    index = 0;
                }
                else if (index > 11)
                {
                    index = 11;
                }

                SendCmdInputRangeChange((InputRangeEnum)index);
            });
        }
        #endregion

        #region 入力端子設定コマンド
        /// <summary>
        /// 入力端子設定コマンド送信
        /// </summary>
        public async void SendCmdInput(InputEnum input)
        {
            // An unchanged input terminal is not sent.
            if (this.Input != input)
            {
                // The input terminal value goes in the fifth field, e.g. "1,1,,,2,,".
                var rslt = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01,
                    $"{slotNo + 1},{SelectedChNo + 1},,,{(int)input},,");

                var ret = rslt.Ret;
            }
        }

        /// <summary>
        /// 入力端子クリック
        /// </summary>
        public void Input_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored outside the Normal display state; otherwise this subscribes the
            // dial handler and highlights the border.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(Input_JogdialRotationChanged));
            InputBorderBrush = Constant.ForcusBorderColorBrush;
        }


        /// <summary>
        /// 入力端子右クリック
        /// </summary>
        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            using (var itemSelect = new UctlChSettingSelectItem(mainVM))
            {

                // The current input value is preselected, and only an OK result sends the chosen
                // index.
                var result = await itemSelect.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInput_"), typeof(InputEnum),(int)Input);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInput((InputEnum)result.SelectIndex);
                }
            }
        }

        /// <summary>
        /// 入力端子フォーカスロスト
        /// </summary>
        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            // Drops the dial subscription and the highlight when the control loses focus.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(Input_JogdialRotationChanged));
            InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }


        /// <summary>
        /// 入力端子ポインタエンター
        /// </summary>
        public void Input_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Hover does not override the focus highlight.
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// 入力端子ポインターエグジット
        /// </summary>
        public void Input_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// 入力端子がジョグダイヤルの回転により変更された時の処理
        /// </summary>
        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {

                // The dial uses a rotated order in which position (Input+1) mod 3 puts value 2 at
                // position 0, value 0 at position 1 and value 1 at position 2. The delta moves the
                // position, which is clamped to 0–2.
                int index = (int)Input + 1;
                if (index > 2)
                {
                    index = 0;
                }
                index += e.Delta;
                if (index < 0)
                {
                    index = 0;
                }
                else if (index >= 2)
                {
                    index = 2;
                }
                // Undoes the rotation: position 0 becomes value 2, position 1 value 0 and position
                // 2 value 1. For example, Input 0 with delta +1 gives position 2, then value 1.
                // Input 1 with delta +1 stays at position 2, so the value is unchanged and nothing
                // is sent.
                index--;
                if (index < 0)
                {
                    index = 2;
                }

                SendCmdInput((InputEnum)index);
            });
        }
        #endregion

        #region 通過帯域幅設定
        /// <summary>
        /// 通過帯域幅設定コマンド送信
        /// </summary>
        public async void SendCmdLowpassFilterChange(LowpassFilterEnum lowpassFilter)
        {
            // An unchanged filter value is not sent.
            if (LowpassFilter != lowpassFilter)
            {
                // The filter value goes in the sixth field, e.g. "2,1,,,,3,".
                ComRACentral.CmdResult rslt = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01,
                    $"{slotNo + 1},{SelectedChNo + 1},,,,{(int)lowpassFilter},");

                var ret = rslt.Ret;
            }
        }

        /// <summary>
        /// 通過帯域幅クリック
        /// </summary>
        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored outside the Normal display state; otherwise this subscribes the
            // filter dial handler and highlights the border.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(LowpassFilter_JogdialRotationChanged));
            FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// 通過帯域幅右クリック
        /// </summary>
        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            using (var itemSelect = new UctlChSettingSelectItem(mainVM))
            {

                // The current filter value is preselected, and an OK result sends the chosen index
                // as the enum value.
                var result = await itemSelect.ShowSelectItemPanelAsync( ResourceLoader.GetForViewIndependentUse().GetString("LPF_"), typeof(LowpassFilterEnum), (int)LowpassFilter);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdLowpassFilterChange((LowpassFilterEnum)result.SelectIndex);
                }
            }

        }
        /// <summary>
        /// 通過帯域幅フォーカスロスト
        /// </summary>
        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            // Removes the filter dial handler and restores the unfocused border.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(LowpassFilter_JogdialRotationChanged));
            FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 通過帯域幅ポインターエンター
        /// </summary>
        public void LowpassFilter_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Hover leaves the focus highlight as it is.
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                FilterBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// 通過帯域幅ポインタ―イグジット
        /// </summary>
        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                FilterBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// 通過帯域幅がジョグダイヤルの回転により変更された時の処理
        /// </summary>
        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {

                // Value 0 stays at dial position 0, and values 1–4 map to positions 4–1 through 5
                // - v. The dial order is therefore 0, 4, 3, 2, 1.
                int index = (int)LowpassFilter;
                if (index != 0)
                {
                    index = 5 - index;
                }
                // Moves the position by the delta and clamps it to 0–4.
                index += e.Delta;
                if (index < 0)
                {
                    index = 0;
                }
                else if (index > 4)
                {
                    index = 4;
                }
                // The same 5 - v mapping converts back, because it is its own inverse. For
                // example, value 4 is at position 1, and delta +1 gives position 2, which is value
                // 3. Value 1 at position 4 with delta +1 stays at value 1 and sends nothing.
                if (index != 0)
                {
                    index = 5 - index;
                }

                SendCmdLowpassFilterChange((LowpassFilterEnum)index);
            });
        }
        #endregion

        #region 抗折設定
        /// <summary>
        /// 抗折設定コマンド送信
        /// </summary>
        public async void SendCmdAntialiasingFilterChange()
        {

            // There is no equality check, so each call sends the value AntialiasingFilter holds at
            // that moment, as 0 or 1 in the seventh field.
            ComRACentral.CmdResult rslt = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01,
                    $"{slotNo + 1},{SelectedChNo + 1},,,,,{Convert.ToInt32(AntialiasingFilter).ToString()}");

            var ret = rslt.Ret;
            // Any reply other than ACK flips the property back, returning the check box to its
            // state before the click.
            if (ret != ComRACentral.CmdResult.Result.ACK)
            {
                AntialiasingFilter = !AntialiasingFilter;
            }

        }

        /// <summary>
        /// 抗折CheckBoxクリック
        /// </summary>
        public void AntialiasingFilter_Click(object sender, RoutedEventArgs e)
        {
            // Sends the antialiasing state on each check box click.
            SendCmdAntialiasingFilterChange();
        }
        #endregion

        #region ゼロキャンセル実行	
        /// <summary>
        /// ゼロキャンセル送信メソッド
        /// </summary>
        public async void ExecuteZeroCancel()
        {
            // Zero cancel runs only in the Normal display state.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            // This flag stops a second zero cancel from starting while one is pending. It is
            // cleared by the E01 response handler, or once the command ends without a response.
            if (ExecFlag)
                return;
            // The flag is set before awaiting so that a call arriving during the send returns
            // early.
            ExecFlag = true;
            // ゼロキャンセル送信
            await SendCmdExecZeroCancel();
            // Removes the E01 handler once the send has finished, in case no response event ran.
            // If the handler has already removed itself, removing it again from the event does
            // nothing.
            mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            ExecFlag = false;
        }

        private bool ExecFlag;

        /// <summary>
        /// ゼロキャンセル実行コマンド送信
        /// </summary>
        public async Task SendCmdExecZeroCancel()
        {
            // コマンド受信結果ハンドリング追加
            mainVM.MainControl.ComRACentral.ComResE01Recieved += ComRACentral_ComResE01Recieved;
            //  #1 モジュールスロット番号（1～9）
            //  #2 チャンネル番号（1～2）
            //        12     ゼロキャンセル実行	モジュール本体でのゼロキャンセル実行と同じ動作です。
            var rslt = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.E01, $"{slotNo + 1}" + "," + $"{SelectedChNo + 1}", timeout: 300000);
        }

        /// <summary>
        /// zero cancel 受信通知の受信
        /// </summary>
        private async void ComRACentral_ComResE01Recieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            // コマンド受信結果ハンドリング削除
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // The handler unsubscribes itself on the UI dispatcher when the first response
                // arrives, so later E01 responses do not run it again.
                mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            });

            // 結果がNAKだった場合

            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                // 指定時間結果待ち
                await Task.Delay(200);

                // エラーがあるか判断
                if (mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == 1)
                    // ゼロキャンセル失敗ダイアログ表示
                {
                    // GetStringErrorCH fills errInfo through the ref parameter with the error text
                    // for the dialog.
                    string errInfo = "";
                    mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref errInfo);

                    // The dialog is a UI control, so it is created on the dispatcher and shown
                    // after creation has completed.
                    UctlModuleExeErrDialogBox dialogBox = null;
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(mainVM);
                    });

                    // 元画面は操作ロック
                    await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_"), ResourceLoader.GetForViewIndependentUse().GetString("Failed"), errInfo);
                    // The dialog is disposed only after ShowDialogAsync returns, that is, once the
                    // dialog is closed.
                    dialogBox.Dispose();
                    errInfo = null;
                }

            }

            // Cleared after both ACK and NAK responses, so a new zero cancel can start once the
            // response has been handled.
            ExecFlag = false;
        }
        #endregion

        /// <summary>
        /// 測定データ取込レンジの選択インデックスをレンジ値に変換
        /// </summary>
        public static float ConvertInputRangeValue(int selectedIndex, ConversionSetting.ConversionTypeEnum conversionType)
        {
            // Indexes 0–8 step down from 500 to 1 in a 5, 2, 1 pattern. Indexes 9–11 give 0.5, 0.2
            // and 0.1, but give 500, 200 and 100 when the conversion type is None. For example,
            // index 10 gives 200 with None and 0.2 with any other type.
            switch (selectedIndex)
            {
                case 0:
                    return 500f;
                case 1:
                    return 200f;
                case 2:
                    return 100f;
                case 3:
                    return 50f;
                case 4:
                    return 20f;
                case 5:
                    return 10f;
                case 6:
                    return 5f;
                case 7:
                    return 2f;
                case 8:
                    return 1f;
                case 9:
                    if (conversionType == ConversionSetting.ConversionTypeEnum.None)
                    {
                        return 500f;
                    }
                    return 0.5f;
                case 10:
                    if (conversionType == ConversionSetting.ConversionTypeEnum.None)
                    {
                        return 200f;
                    }
                    return 0.2f;
                case 11:
                    if (conversionType == ConversionSetting.ConversionTypeEnum.None)
                    {
                        return 100f;
                    }
                    return 0.1f;
                // Any index outside 0–11 returns 1.
                default:
                    return 1f;
            }
        }

    }
}
