/*
 * Backs the channel settings panel for an RA30_107 module slot. It copies the selected channel's
 * input mode, input range, input and low-pass filter into bindable properties, and turns clicks,
 * right-taps and jog dial turns into M07 setting commands sent through ComRACentral.
 * ChangeDisplayCh pulls the values from the RA3100 slot model. The handlers only compare against
 * these properties and send commands; they never write them. Every setting follows one cycle:
 * Click, allowed only in the Stop display state, subscribes a jog dial handler and marks the
 * border focused; LostFocus undoes both; RightTapped opens a selection panel instead. Zero cancel
 * sends E01, listens for its response, and uses ExecFlag to block overlapping runs.
 */
using Unity;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Prism.Windows.Mvvm;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.Storage.Pickers;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml.Media.Imaging;
using System.Xml.Serialization;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Shares SelectedChNo, slotNo, mainVM, the Dispatcher and the active-switch handling with
    /// UctlChSettingCommonViewModel. SelectedChNo is zero-based here and is sent to the device as
    /// SelectedChNo + 1.
    /// </summary>
    public class UctlChSettingRA30_107ViewModel : UctlChSettingCommonViewModel
    {
        /// <summary>
        /// Starts on the first channel, because SelectedCh.Ch1 is 0. The property values stay at
        /// their defaults until ChangeDisplayCh copies them from the module model.
        /// </summary>
        public UctlChSettingRA30_107ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            SelectedChNo = (int)SelectedCh.Ch1;
        }

        #region フィールド

        /// <summary>
        /// Display copies of the selected channel's settings. They are filled by ChangeDisplayCh
        /// and read by the Send methods to decide whether a command is needed.
        /// </summary>
        private ModuleRA30_107Channel.InputModeEnum _InputMode;
        private ModuleRA30_107Channel.InputRangeVEnum _InputRangeV;
        private ModuleRA30_107Channel.InputRangeVrmsEnum _InputRangeVrms;
        private ModuleRA30_107Channel.InputEnum _Input;
        private ModuleRA30_107Channel.LowpassFilterEnum _LowpassFilter;

        /// <summary>
        /// ゼロキャンセル実行中フラグ
        /// </summary>
        private bool ExecFlag;

        /// <summary>
        /// Each border brush moves between three values. The unfocused value is the start. Pointer
        /// enter sets the hover value. Click sets the focused value, and the hover handlers leave
        /// the focused value alone until LostFocus resets it.
        /// </summary>
        private SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _InputBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// Starts true, matching the V range list. The InputMode setter recomputes it whenever a
        /// mode is assigned.
        /// </summary>
        private bool _InputRangeIsV = true;

        private System.Timers.Timer updateTimer = new System.Timers.Timer(Constant.YTFrameUpdateInterval);

        #endregion

        #region プロパティ

        /// <summary>
        /// 入力モード
        /// </summary>
        public ModuleRA30_107Channel.InputModeEnum InputMode
        {
            get { return _InputMode; }
            set
            {
                SetProperty(ref _InputMode, value, "InputMode");
                // Runs on every assignment, even when SetProperty found no change. DC selects the
                // V range list and any other mode selects the Vrms list.
                // InputRange_PointerEntered/Exited share one border, so only one of the two lists
                // is expected to be active at a time.
                InputRangeIsV = InputMode == ModuleRA30_107Channel.InputModeEnum.DC;
            }
        }

        /// <summary>
        /// 入力レンジ(V)
        /// </summary>
        public ModuleRA30_107Channel.InputRangeVEnum InputRangeV
        {
            get { return _InputRangeV; }
            set
            {
                // Returns early so an unchanged value raises no PropertyChanged, which is the same
                // effect SetProperty gives the other properties.
                if (value == _InputRangeV) return;
                _InputRangeV = value;
                RaisePropertyChanged("InputRangeV");
            }
        }

        /// <summary>
        /// 入力レンジ(Vrms)
        /// </summary>
        public ModuleRA30_107Channel.InputRangeVrmsEnum InputRangeVrms
        {
            get { return _InputRangeVrms; }
            set
            {
                if (value == _InputRangeVrms) return;
                _InputRangeVrms = value;
                RaisePropertyChanged("InputRangeVrms");
            }
        }

        /// <summary>
        /// 入力
        /// </summary>
        public ModuleRA30_107Channel.InputEnum Input
        {
            get { return _Input; }
            // SetProperty stores the value and raises PropertyChanged under the given name only
            // when it differs.
            set { SetProperty(ref _Input, value, "Input"); }
        }

        /// <summary>
        /// ローパスフィルタ
        /// </summary>
        public ModuleRA30_107Channel.LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set
            {
                if (value == _LowpassFilter) return;
                _LowpassFilter = value;
                RaisePropertyChanged("LowpassFilter");
            }
        }

        /// <summary>
        /// Bound to the range control's border. Both the V and the Vrms handlers write to this one
        /// brush.
        /// </summary>
        public SolidColorBrush InputRangeBorderBrush
        {
            get { return _InputRangeBorderBrush; }
            set { SetProperty(ref _InputRangeBorderBrush, value, "InputRangeBorderBrush"); }
        }

        public SolidColorBrush InputBorderBrush
        {
            get { return _InputBorderBrush; }
            set { SetProperty(ref _InputBorderBrush, value, "InputBorderBrush"); }
        }

        public SolidColorBrush InputModeBorderBrush
        {
            get { return _InputModeBorderBrush; }
            set { SetProperty(ref _InputModeBorderBrush, value, "InputModeBorderBrush"); }
        }

        public SolidColorBrush FilterBorderBrush
        {
            get { return _FilterBorderBrush; }
            set { SetProperty(ref _FilterBorderBrush, value, "FilterBorderBrush"); }
        }

        /// <summary>
        /// 入力レンジがV表示か
        /// </summary>
        public bool InputRangeIsV
        {
            // Drives which range list the view shows. Only the InputMode setter assigns it in this
            // class.
            get { return _InputRangeIsV; }
            set { SetProperty(ref _InputRangeIsV, value, "InputRangeIsV"); }
        }

        #endregion

        /// <summary>
        /// 表示CHの切替
        /// </summary>
        protected override void ChangeDisplayCh()
        {
            // Assumes the slot holds a ModuleRA30_107. Any other module type makes the cast yield
            // null and the access throw.
            ModuleRA30_107Channel channel = (RA3100.Slot[slotNo].Module as ModuleRA30_107).Channels[SelectedChNo] as ModuleRA30_107Channel;
            // InputMode is assigned first so InputRangeIsV is already correct when the range
            // values change below.
            InputMode = channel.InputMode;
            // The model keeps a single range value. The same number is cast into both the V and
            // the Vrms enums, and the view shows whichever InputRangeIsV selects. For example, a
            // stored 3 becomes InputRangeV 3 and InputRangeVrms 3.
            InputRangeV = (ModuleRA30_107Channel.InputRangeVEnum)channel.InputRange;
            InputRangeVrms = (ModuleRA30_107Channel.InputRangeVrmsEnum)channel.InputRange;
            Input = channel.Input;
            LowpassFilter = channel.LowpassFilter;
            // The base refresh runs after this class's own values are in place.
            base.ChangeDisplayCh();
        }

        #region ラジオボタン

        #region アクティブラジオボタン

        /// <summary>
        /// RA3100へ CH設定コマンド送信
        /// </summary>
        public override async void SendCmdActiveChange()
        {
            // M07 arguments are comma separated: slot, channel, active, range, input, filter,
            // mode. Slot and channel are sent one-based, so slot 0, channel 1 and an active switch
            // give "1,2,1,,,,". Only the active field is filled here.
            var result = await mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M07, (this.slotNo + 1).ToString() + "," + (this.SelectedChNo + 1).ToString() + "," + Convert.ToInt32(ActiveSwitch).ToString() + ",,,,");
            // Any reply other than ACK, including a failed send that still returns a result, marks
            // the active control as NAK.
            if (result.Ret != Models.ComRACentral.CmdResult.Result.ACK)
            {
                // NAKステータスにする
                ReceivedNakActiveCmd();
            }
            // Called whether or not the device acknowledged, after any NAK marking.
            base.SendCmdActiveChange();
        }

        #endregion

        #region 入力ラジオボタン

        /// <summary>
        /// 入力設定 タップイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Input_Click(object sender, RoutedEventArgs e)
        {
            // Outside the Stop display state the click does nothing, so no jog handler is attached
            // and the border keeps its colour.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // Jogdial設定
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Input_JogdialRotationChanged);

            // The focused brush also stops the pointer handlers from overwriting the colour until
            // LostFocus.
            InputBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // The panel is disposed as soon as it returns, so its result is kept here and acted on
            // after the using block.
            UctlChSettingSelectItem.Result result;

            // 選択パネルを取得
            using (UctlChSettingSelectItem selectedItem = new UctlChSettingSelectItem(mainVM))
            {
                // 項目選択パネルを表示し、ユーザー選択結果を取得
                result = await selectedItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInput_"), typeof(ModuleRA30_101Channel.InputEnum), (int)Input);
            }

            // OKボタンが押された場合
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // 入力コマンド送信
                SendCmdInput((ModuleRA30_107Channel.InputEnum)result.SelectIndex);
            }
        }

        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            // Detaches the handler attached by Input_Click, so dial turns stop changing the input
            // once focus moves away.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Input_JogdialRotationChanged);

            InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Input_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Hover colouring applies only while the control is not focused.
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
                InputBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void Input_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
                InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }


        /// <summary>
        /// 入力設定JogDial回転ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // UIスレッドで非同期実行
            // Jogdial回転方向処理
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // inputの値を進める
                int value = (int)Input + 1;
                // Maps the input value to a dial position: 0 becomes 1, 1 becomes 2 and 2 wraps to
                // 0, so the dial order is 2, 0, 1.
                if (value > 2)
                {
                    value = 0;
                }

                // 進める数をdeltaで決める
                value += e.Delta;

                // 上・下リミットを設ける
                if (value < 0)
                {
                    value = 0;
                }
                else if (value >= 2)
                {
                    value = 2;
                }

                // コマンドに合わせるために-1する
                value--;
                // The value is clamped to 0–2 above, and the decrement here turns it back into an
                // input value, with position 0 wrapping to 2. Example: Input 0 with delta +1 gives
                // position 1, then 2, then input 1. Input 0 with delta −1 gives position 1, then
                // 0, then input 2.
                if(value < 0)
                {
                    value = 2;
                }
                // At the ends of the dial order the result equals the current input, for example
                // input 1 with delta +1, and SendCmdInput then sends nothing.
                SendCmdInput((ModuleRA30_107Channel.InputEnum)value);
            });
        }

        public async void SendCmdInput(ModuleRA30_107Channel.InputEnum input)
        {
            // Compares with the displayed Input, not the model, and does not assign Input. The
            // displayed value changes only when ChangeDisplayCh refreshes it.
            if (Input != input)
            {
                // Fills only the fifth M07 field, the input, for example "1,1,,,2,,".
                await mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M07, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",,,"+ (int)input +",,");
            }
        }

        #endregion

        #region Input Mode

        public void InputMode_Click(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // Jogdial設定
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputMode_JogdialRotationChanged);

            // Marks the mode control as focused so later pointer events keep this colour.
            InputModeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void InputMode_RightTapped(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // The panel lists InputModeEnum and starts on the current mode. The chosen index is
            // cast straight back to that enum.
            UctlChSettingSelectItem.Result result;

            // 選択パネルを取得
            using (UctlChSettingSelectItem selectedItem = new UctlChSettingSelectItem(mainVM))
            {
                // 項目選択パネルを表示し、ユーザー選択結果を取得
                result = await selectedItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputMode_"), typeof(ModuleRA30_107Channel.InputModeEnum), (int)InputMode);
            }

            // OKボタンが押された場合
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // InputModeコマンド送信
                SendCmdInputMode((ModuleRA30_107Channel.InputModeEnum)result.SelectIndex);
            }
        }

        public void InputMode_LostFocus(object sender, RoutedEventArgs e)
        {
            // Detaches the mode jog handler attached by InputMode_Click.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputMode_JogdialRotationChanged);

            InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void InputMode_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
                InputModeBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void InputMode_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
                InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 入力モードJogDial回転ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void InputMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // UIスレッドで非同期実行
            // Jogdial回転方向処理
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // inputModeの値を進める
                int value = (int)InputMode;

                // 進める数をdeltaで決める
                value += e.Delta;

                // 上・下リミットを設ける
                if (value < 0)
                {
                    // The new mode is the current mode plus the dial delta, held within 0–3. For
                    // example, mode 2 with delta +5 becomes 3.
                    value = 0;
                }
                else if (value >= 3)
                {
                    value = 3;
                }

                // Turning past either end gives the current mode back, and SendCmdInputMode then
                // skips the send.
                SendCmdInputMode((ModuleRA30_107Channel.InputModeEnum)value);
            });
        }

        /// <summary>
        /// 入力モード送信
        /// </summary>
        /// <param name="inputMode"></param>
        public async void SendCmdInputMode(ModuleRA30_107Channel.InputModeEnum inputMode)
        {
            // 入力モードが違っていることを確認
            if (InputMode != inputMode)
            {
                // 入力レンジのIndexを受け取って送信
                int InputModeIndex = ((ModuleRA30_107Channel)RA3100.Slot[this.slotNo].Module.Channels[SelectedChNo]).GetInputRangeCmdIndex(inputMode);

                // The range and the mode go in one command, in the fourth and seventh fields. The
                // range index comes from the channel model's GetInputRangeCmdIndex for the new
                // mode, so the range the device gets depends on the mode being set.
                await this.mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M07, (this.slotNo + 1) + "," + (this.SelectedChNo + 1) + ",," + InputModeIndex + ",,," + (int)inputMode);
            }
        }

        #endregion

        #region Input Range

        /// <summary>
        /// Shared by the V and Vrms range controls, which use the same border brush.
        /// </summary>
        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
                InputRangeBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void InputRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
                InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 入力レンジ(V)クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRangeV_Click(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // Jogdial設定
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangeV_JogdialRotationChanged);

            // Focus colour for the range border. InputRangeV_LostFocus resets it.
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void InputRangeV_RightTapped(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            UctlChSettingSelectItem.Result result;

            // 選択パネルを取得
            using (UctlChSettingSelectItem selectedItem = new UctlChSettingSelectItem(mainVM))
            {
                // The V selection list is one behind the range enum. Range 0 and range 1 both
                // preselect item 0, and range 3 preselects item 2.
                int valueV = ((int)InputRangeV == 0) ? 0 : (int)InputRangeV - 1;

                // 項目選択パネルを表示し、ユーザー選択結果を取得
                result = await selectedItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(ModuleRA30_107Channel.InputRangeVSelectionEnum), valueV);
            }

            // OKボタンが押された場合
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // 入力レンジコマンド送信
                SendCmdInputRange((ModuleRA30_107Channel.InputRangeEnum)(result.SelectIndex+1));
            }
        }

        /// <summary>
        /// 入力レンジ(V)クリック アウト
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRangeV_LostFocus(object sender, RoutedEventArgs e)
        {
            // Detaches the V range jog handler and clears the shared range border.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangeV_JogdialRotationChanged);

            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 入力レンジ(V)JogDial回転ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void InputRangeV_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // UIスレッドで非同期実行
            // Jogdial回転方向処理
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // inputRangeの値を進める
                int indexMinLimit = 1;
                // V range values are kept within 1–9. A current value of 0 is treated as 1 before
                // the delta is added, so range 0 with delta +2 gives 3.
                int indexMaxLimit = 9;
                int value = (int)InputRangeV;
                if (value == 0)
                {
                    value = 1;
                }

                // 進める数をdeltaで決める
                value += e.Delta;

                // 上・下リミットを設ける
                if (value < indexMinLimit)
                {
                    value = indexMinLimit;
                }
                else if (value > indexMaxLimit)
                {
                    value = indexMaxLimit;
                }

                // The clamped value is passed as an InputRangeEnum, and SendCmdInputRange applies
                // the DC offset when it builds the command.
                SendCmdInputRange((ModuleRA30_107Channel.InputRangeEnum)value);
            });
        }

        /// <summary>
        /// 入力レンジ(Vrms)クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRangeVrms_Click(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // Jogdial設定
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRangeVrms_JogdialRotationChanged);

            // 色変更
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Unlike the V list, the Vrms list index equals the range value, so no offset is applied
        /// in either direction.
        /// </summary>
        public async void InputRangeVrms_RightTapped(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            UctlChSettingSelectItem.Result result;

            // 選択パネルを取得
            using (UctlChSettingSelectItem selectedItem = new UctlChSettingSelectItem(mainVM))
            {
                // 項目選択パネルを表示し、ユーザー選択結果を取得
                result = await selectedItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(ModuleRA30_107Channel.InputRangeVrmsSelectionEnum), (int)InputRangeVrms);
            }

            // OKボタンが押された場合
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // 入力レンジコマンド送信
                SendCmdInputRange((ModuleRA30_107Channel.InputRangeEnum)result.SelectIndex);
            }
        }

        /// <summary>
        /// 入力レンジ(Vrms)クリック アウト
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void InputRangeVrms_LostFocus(object sender, RoutedEventArgs e)
        {
            // Detaches the Vrms range jog handler and clears the shared range border.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRangeVrms_JogdialRotationChanged);

            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 入力レンジ(Vrms)JogDial回転ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void InputRangeVrms_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // UIスレッドで非同期実行
            // Jogdial回転方向処理
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // inputRangeの値を進める
                int indexMinLimit = 0;
                // Vrms range values are kept within 0–8, with no special case for 0. For example,
                // range 7 with delta +3 gives 8.
                int indexMaxLimit = 8;
                int value = (int)InputRangeVrms;

                // 進める数をdeltaで決める
                value += e.Delta;

                // 上・下リミットを設ける
                if (value < indexMinLimit)
                {
                    value = indexMinLimit;
                }
                else if (value > indexMaxLimit)
                {
                    value = indexMaxLimit;
                }

                // Passed on unchanged. Outside DC, SendCmdInputRange also sends the value
                // unchanged.
                SendCmdInputRange((ModuleRA30_107Channel.InputRangeEnum)value);
            });
        }

        /// <summary>
        /// 入力レンジSelect
        /// </summary>
        /// <param name="inputRange"></param>
        public async void SendCmdInputRange(ModuleRA30_107Channel.InputRangeEnum inputRange)
        {
            // Reads the channel straight from the slot model, so the comparison below uses the
            // stored range rather than the displayed one.
            ModuleRA30_107Channel channel = (ModuleRA30_107Channel)RA3100.Slot[this.slotNo].Module.Channels[SelectedChNo];

            // 入力レンジが違っていることを確認
            if (channel.InputRange == inputRange) return;
            // In DC mode, a request for PM1000V500Vrms while the stored range is 0 is dropped with
            // no command sent.
            if (InputMode == ModuleRA30_107Channel.InputModeEnum.DC && inputRange == ModuleRA30_107Channel.InputRangeEnum.PM1000V500Vrms && (int)channel.InputRange == 0) return;

            // DCの時はコマンドに合わせるために-1する
            int inputRangeIndex = (int)(InputMode == ModuleRA30_107Channel.InputModeEnum.DC ? (ModuleRA30_107Channel.InputRangeEnum)((int)inputRange - 1) : inputRange);

            // The index is the range value minus one in DC and the value itself otherwise; for
            // example, range 5 sends 4 in DC and 5 in other modes. Only the fourth field is
            // filled, for example "1,1,,4,,,".
            await this.mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M07, (this.slotNo + 1) + "," + (this.SelectedChNo + 1) + ",," + inputRangeIndex + ",,,");
        }

        #endregion

        #region LPF

        /// <summary>
        /// ローパスフィルタ送信処理
        /// </summary>
        /// <param name="lowpassFilter"></param>
        public async void SendCmdLowpassFilterChange(ModuleRA30_107Channel.LowpassFilterEnum lowpassFilter)
        {
            // ローパスフィルタが違っているかを判断
            if (LowpassFilter != lowpassFilter)
            {
                // Fills only the sixth M07 field, the filter, for example "2,1,,,,3,". The
                // comparison is against the displayed LowpassFilter.
                await mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M07, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",,,," + (int)lowpassFilter +",");
            }
        }

        /// <summary>
        /// ローパスフィルタクリックハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // Jogdial設定
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);

            // Focus colour for the filter border until LowpassFilter_LostFocus.
            FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// ローパスフィルタ右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            // モード確認
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // The panel lists LowpassFilterEnum in enum order, starting on the current filter.
            UctlChSettingSelectItem.Result result;

            // 選択パネルを取得
            using (UctlChSettingSelectItem selectedItem = new UctlChSettingSelectItem(mainVM))
            {
                // 項目選択パネルを表示し、ユーザー選択結果を取得
                result = await selectedItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("LPF_"), typeof(ModuleRA30_107Channel.LowpassFilterEnum), (int)LowpassFilter);
            }

            // OKボタンが押された場合
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // 指定したローパスフィルタコマンド送信
                SendCmdLowpassFilterChange((ModuleRA30_107Channel.LowpassFilterEnum)result.SelectIndex);
            }
        }

        /// <summary>
        /// ローパスフィルタLostFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            // Detaches the filter jog handler attached by LowpassFilter_Click.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);

            FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void LowpassFilter_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
                FilterBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
                FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// ローパスフィルタJogDial回転ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // UIスレッドで非同期実行
            // Jogdial回転方向処理
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // ローパスフィルタの値を進める
                int value = (int)LowpassFilter;

                // Values 1–5 are mirrored into dial positions by 6 − value, and 0 stays 0, so the
                // dial order is 0, 5, 4, 3, 2, 1.
                if (value != 0)
                {
                    value = 6 - value;
                }

                // The delta moves along the dial positions, which are then held to 0–5.
                value += e.Delta;

                // 下限
                if (value < 0)
                {
                    value = 0;
                }
                // 上限
                else if (value > 5)
                {
                    value = 5;
                }

                // Mirrors the position back to a filter value. Example: filter 5 is position 1;
                // delta +1 gives position 2, which is filter 4. Filter 1 is position 5; delta +1
                // is held at 5 and gives filter 1 again, so nothing is sent.
                if (value != 0)
                {
                    value = 6 - value;
                }

                SendCmdLowpassFilterChange((ModuleRA30_107Channel.LowpassFilterEnum)value);
            });
        }

        #endregion


        /// <summary>
        /// ゼロキャンセル処理
        /// </summary>
        /// <returns></returns>
        public async void ExecuteZeroCancel()
        {
            // 画面表示状態チェック
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Stop) return;

            // ゼロキャンセル実行中チェック
            if (ExecFlag) return;

            // 実行フラグを立てる
            ExecFlag = true;

            // ゼロキャンセル実行送信
            await SendCmdExecZeroCancel();
            // Removes the response handler after the E01 call returns, covering the case where no
            // E01 response event ran its own removal.
            mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            // Cleared after the command finishes, so a new zero cancel can start even if the
            // response handler never ran.
            ExecFlag = false;
        }

        /// <summary>
        /// ゼロキャンセル送信
        /// </summary>
        /// <returns></returns>
        public async Task SendCmdExecZeroCancel()
        {
            // E01受信ハンドラに追加
            mainVM.MainControl.ComRACentral.ComResE01Recieved += ComRACentral_ComResE01Recieved;

            // ゼロキャンセルE01送信
            await mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.E01, (this.slotNo + 1).ToString() + "," + (this.SelectedChNo + 1).ToString(), 300000);
        }

        #region 受信ハンドラ

        /// <summary>
        /// ゼロキャンセルE01受信ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ComRACentral_ComResE01Recieved(object sender, Omniace.Models.ComRACentral.RecieveCmdResponseEventArgs e)
        {
            // UIスレッドで非同期実行
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // ゼロキャンセルE01受信ハンドラ解除
                mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            });

            // On ACK the handler only unsubscribes and clears the flag. On NAK it may also show an
            // error dialog.
            if (e.Ret == Models.ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                // ゼロキャンセル失敗
                // NG表示切替完了を待つ
                await Task.Delay(200);

                // The dialog appears only when ModuleExeResultStatus.ResultType equals 1 after the
                // delay. Otherwise the NAK passes without a message.
                if (mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == 1)
                {
                    // NG表示
                    UctlModuleExeErrDialogBox dialogBox = null;
                    // GetStringErrorCH fills this string by reference, and the string becomes the
                    // dialog's detail text.
                    string errMsg = "";
                    mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref errMsg);
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        // The dialog is a UI element, so it is built on the UI thread. The
                        // dialogBox variable is read only after this await finishes.
                        dialogBox = new UctlModuleExeErrDialogBox(mainVM);
                    });

                    await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_"), ResourceLoader.GetForViewIndependentUse().GetString("Failed"), errMsg);

                    // The dialog is disposed only after ShowDialogAsync returns, that is, once the
                    // dialog has closed.
                    dialogBox.Dispose();
                    dialogBox = null;
                    errMsg = null;
                }
            }
            // Reached on both ACK and NAK, after any error dialog has closed. ExecuteZeroCancel
            // also clears the flag once the command ends, so a missing response blocks nothing.
            ExecFlag = false;
        }

        #endregion

        #endregion

        #region 列挙

        /// <summary>
        /// 選択CH
        /// </summary>
        public enum SelectedCh
        {
            /// <summary>
            /// Ch1 is 0 and Ch2 is 1, matching the zero-based SelectedChNo and the Channels index
            /// used throughout.
            /// </summary>
            Ch1,
            Ch2,
        }

        #endregion
    }
}
