/*
 * Backs the settings panel for one channel of an RA30_113 module in a given slot. It mirrors the
 * channel's input range, input and lowpass filter into bindable properties, and it sends an M13
 * command when the user picks a new value. Each setting can be changed from a right-tap selection
 * panel or from the jog dial, which is hooked up on click and unhooked on lost focus. Within this
 * class the displayed values are set only in ChangeDisplayCh, from the channel model, so sending a
 * command does not change them here. A separate path sends E01 for the selected channel and shows
 * an error dialog if the response is a zero-cancel failure.
 */
#define TRACE
#define DEBUG
#define TRACE
using Unity;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using Omniace.Views;
using System;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_113ViewModel : UctlChSettingCommonViewModel
    {
        /// <summary>
        /// Zero-based channel indexes; SelectedChNo holds one of these as an int, and commands add
        /// 1 to it.
        /// </summary>
        public enum SelectedCh
        {
            Ch1,
            Ch2,
            Ch3,
            Ch4,
        }

        /// <summary>
        /// Guards ExecuteZeroCancel so that only one E01 request is in flight; it is cleared by the
        /// response handler or after the send returns.
        /// </summary>
        private bool ExecFlag;

        /// <summary>
        /// Bound to the view; it is set from the channel model in ChangeDisplayCh, not by
        /// SendCmdInputRangeChange.
        /// </summary>
        private Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum _InputRange;
        public Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum InputRange
        {
            get { return _InputRange; }
            set { SetProperty(ref _InputRange, value); }
        }

        private Modules.ModuleRA30_113Channel.RA30_113InputEnum _Input;
        public Modules.ModuleRA30_113Channel.RA30_113InputEnum Input
        {
            get { return _Input; }
            set { SetProperty(ref _Input, value); }
        }

        /// <summary>
        /// The setter compares by hand and raises the change only when the value differs, which
        /// matches what SetProperty does for the other settings.
        /// </summary>
        private Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum _LowpassFilter;
        public Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum LowpassFilter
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
        /// Each border brush moves between the unfocused, pointer-over and focused brushes through
        /// the Click, LostFocus and Pointer handlers of its own setting.
        /// </summary>
        private SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputRangeBorderBrush
        {
            get { return _InputRangeBorderBrush; }
            set { SetProperty(ref _InputRangeBorderBrush, value); }
        }
        private SolidColorBrush _InputBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputBorderBrush
        {
            get { return _InputBorderBrush; }
            set { SetProperty(ref _InputBorderBrush, value); }
        }
        private SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush FilterBorderBrush
        {
            get { return _FilterBorderBrush; }
            set { SetProperty(ref _FilterBorderBrush, value); }
        }

        /// <summary>
        /// Display refresh waits for the main control's FinishedInitialization event, because
        /// ChangeDisplayCh reads module state from RA3100. The panel starts on Ch1, which is index
        /// 0.
        /// </summary>
        public UctlChSettingRA30_113ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            mainVM.MainControl.FinishedInitialization += MainControl_FinishedInitialization;
            SelectedChNo = (int)SelectedCh.Ch1;
        }
        public override void Dispose()
        {
            // The handler is removed only when the main control chain is still present, so
            // teardown after it is gone does not throw a null reference.
            if (mainVM != null && mainVM.MainControl != null && mainVM.MainControl.ComRACentral != null)
            {
                mainVM.MainControl.FinishedInitialization -= MainControl_FinishedInitialization;
            }
            base.Dispose();
        }
        private async void MainControl_FinishedInitialization(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, and the refresh sets bound properties, so
            // it runs through the dispatcher.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                ChangeDisplayCh();
            });
        }

        protected override void ChangeDisplayCh()
        {
            // Casts the slot's module to ModuleRA30_113 and takes the channel at the zero-based
            // SelectedChNo. This assumes the slot holds that module type.
            ModuleRA30_113Channel channel = (RA3100.Slot[slotNo].Module as Modules.ModuleRA30_113).Channels[SelectedChNo] as ModuleRA30_113Channel;
            
            this.InputRange = channel.InputRange;
            this.Input = channel.Input;
            this.LowpassFilter = channel.LowpassFilter;

            // The base refresh runs after the three module-specific settings are copied.
            base.ChangeDisplayCh();
        }
        public override async void SendCmdActiveChange()
        {
            // M13 takes the fields slot, channel, active, range, input and filter; this call fills
            // only the active field. Convert.ToInt16 turns the bool into 1 or 0, so slot 0, Ch1
            // and active give "1,1,1,,,".
            CmdResult cmdRes = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M13, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString()
                                                           + "," + Convert.ToInt16(ActiveSwitch) + ",,,");
            // Only a non-ACK reply triggers ReceivedNakActiveCmd; the base method is called in
            // either case.
            if (cmdRes.Ret != CmdResult.Result.ACK)
            {
                ReceivedNakActiveCmd();
            }
            base.SendCmdActiveChange();
        }
        public async void SendCmdInputRangeChange(Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum inputRange)
        {
            // Skips the send when the requested range equals the displayed one. That covers a jog
            // step that clamps at either end, and a panel OK with no change.
            if (this.InputRange == inputRange) return;

            // Fills only the fourth field. For example, slot 0, Ch2 and range index 3 give
            // "1,2,,3,,".
            CmdResult cmdRes = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M13, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",," + ((int)inputRange).ToString() + ",,");
            if (cmdRes.Ret != CmdResult.Result.ACK)
            {
            }
        }
        /// <summary>
        /// Clicks are ignored unless the GUI is in the Normal state. The jog subscription made here
        /// lasts until InputRange_LostFocus removes it.
        /// </summary>
        public void InputRange_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRange_JogdialRotationChanged);
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }
        public async void InputRange_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // The selection panel is built from the enum type and opened at the current index; the
            // using block disposes it once the user closes it.
            using (UctlChSettingSelectItem ctl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result result = await ctl.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum), (int)InputRange);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    // SelectIndex is cast straight to the enum, so the panel's index order must
                    // match the enum values.
                    SendCmdInputRangeChange((Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum)result.SelectIndex);
                }
            }
        }
        public void InputRange_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRange_JogdialRotationChanged);
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            // The hover brush is applied only while the field is unfocused, so the focus brush
            // stays until LostFocus resets it.
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputRangeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void InputRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        private async void InputRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // Each step starts from the displayed InputRange, which does not change until
                // ChangeDisplayCh runs again. It adds the dial delta and clamps to 0..7, the same
                // indexes ConvertInputRangeValue handles. For example, index 6 with delta +3 gives
                // 9, which is clamped to 7.
                int tmp = (int)InputRange;
                tmp += e.Delta;
                if (tmp < 0) tmp = 0;
                if (tmp > 7) tmp = 7;
                SendCmdInputRangeChange((Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum)tmp);
            });
        }

        /// <summary>
        /// Maps a range index to its full-scale magnitude; a larger index gives a smaller range.
        /// Any index outside 0..7 falls back to 2, the same as index 7.
        /// </summary>
        public static float ConvertInputRangeValue(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case 0: return 500;     //"±500V";
                case 1: return 200;     //"±200V";
                case 2: return 100;     //"±100V";
                case 3: return 50;      //"±50V";
                case 4: return 20;      //"±20V";
                case 5: return 10;      //"±10V";
                case 6: return 5;       //"±5V";
                case 7: return 2;       //"±2V";
                default: return 2;
            }
        }

        public async void SendCmdInputChange(Modules.ModuleRA30_113Channel.RA30_113InputEnum input)
        {
            // As with the range, an unchanged value is not sent.
            if (this.Input == input) return;

            // Fills only the fifth field. For example, slot 1, Ch1 and input 1 give "2,1,,,1,".
            CmdResult cmdRes = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M13, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",,,"
                                                            + ((int)input).ToString() + ",");
            if (cmdRes.Ret != CmdResult.Result.ACK)
            {
            }
        }
        public void Input_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            // The jog subscription lasts until Input_LostFocus removes it.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Input_JogdialRotationChanged);
            InputBorderBrush = Constant.ForcusBorderColorBrush;
        }
        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            using (UctlChSettingSelectItem ctl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result result = await ctl.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInput_"), typeof(Modules.ModuleRA30_113Channel.RA30_113InputEnum), (int)Input);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputChange((Modules.ModuleRA30_113Channel.RA30_113InputEnum)result.SelectIndex);
                }
            }
        }
        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Input_JogdialRotationChanged);
            InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void Input_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void Input_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // Input has just two positions, so the sum of the current value and the delta is
                // clamped to 0..1.
                int tmp = (int)Input;
                tmp += e.Delta;
                if (tmp < 0) tmp = 0;
                if (tmp > 1) tmp = 1;
                SendCmdInputChange((Modules.ModuleRA30_113Channel.RA30_113InputEnum)tmp);
            });
        }

        public async void SendCmdLowpassFilterChange(Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum lowpassFilter)
        {
            if (this.LowpassFilter == lowpassFilter) return;

            // Fills only the last field. For example, slot 0, Ch3 and filter 2 give "1,3,,,,2".
            CmdResult cmdRes = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M13, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",,,,"
                                                            + ((int)lowpassFilter).ToString() ?? "");
            if (cmdRes.Ret != CmdResult.Result.ACK)
            {
            }
        }
        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            // The jog subscription lasts until LowpassFilter_LostFocus removes it.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);
            FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }
        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            using (UctlChSettingSelectItem ctl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result result = await ctl.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("LPF_"), typeof(Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum), (int)LowpassFilter);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdLowpassFilterChange((Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum)result.SelectIndex);
                }
            }
        }
        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);
            FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void LowpassFilter_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                FilterBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                FilterBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // The dial works on a reversed order in which 0 stays at 0 and values 1..4 map to
                // 5 minus the value. After the delta is added and the result clamped to 0..4, it
                // maps back the same way. For example, filter 1 becomes 4; a delta of -1 gives 3,
                // which maps back to 2. Filter 1 with a delta of +1 gives 5, which is clamped to 4
                // and maps back to 1.
                int tmp = (int)LowpassFilter;
                if (tmp != 0)
                {
                    tmp = 5 - tmp;
                }
                tmp += e.Delta;
                if (tmp < 0) tmp = 0;
                if (tmp > 4) tmp = 4;
                if (tmp != 0)
                {
                    tmp = 5 - tmp;
                }
                SendCmdLowpassFilterChange((Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum)tmp);
            });
        }

        /// <summary>
        /// ゼロ点調整コマンドを送信する
        /// </summary>
        public async void ExecuteZeroCancel()
        {
            // Zero cancel is refused unless the GUI is in the Normal state.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // ExecFlag stays set until the E01 response handler clears it, or the command ends
            // without a response. A second request made while the first is still waiting is
            // dropped, so only one response handler is registered at a time.
            if (ExecFlag) return;
            ExecFlag = true;

            await SendCmdExecZeroCancel();
            // Once the send returns, the handler is removed and the flag is cleared here as well.
            // This covers the case where no E01 response arrived to do so.
            mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            ExecFlag = false;
        }
        /// <summary>
        /// 各チャンネルのゼロ点調整を送信する
        /// </summary>
        public async Task SendCmdExecZeroCancel()
        {
            // The handler is added before sending so that a fast response is not missed. Slot and
            // channel are sent one-based, so slot 2 and Ch4 give "3,4".
            mainVM.MainControl.ComRACentral.ComResE01Recieved += ComRACentral_ComResE01Recieved;
            await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.E01, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString(), 300000);
        }
        private async void ComRACentral_ComResE01Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // The handler removes itself on the UI thread, so at most one response is handled
                // per request.
                mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            });
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                //０点調整・リセット後、ユニットの状態が通信周期２秒より長い場合があるので０点調整・リセットのエラー判定を遅らせる。
                await Task.Delay(3000);
                // The dialog is shown only when the latest module execution result is a zero
                // cancel. Any other result type, or an ACK, ends the handler without showing
                // anything.
                if (mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == (int)ModuleExecutionResultStatus.ResultTypeEnum.ZeroCancel)
                {
                    string status = "";
                    // GetStringErrorCH fills status by reference; status starts as an empty string
                    // so that the call has an initialized value to write into.
                    mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref status);

                    UctlModuleExeErrDialogBox dialogBox = null;
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        // The dialog is a UI control, so it is constructed on the dispatcher, then
                        // awaited and disposed after it closes.
                        dialogBox = new UctlModuleExeErrDialogBox(mainVM);
                    });

                    await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_"), ResourceLoader.GetForViewIndependentUse().GetString("Failed"), status);
                    dialogBox.Dispose();
                }
            }
            // The flag is cleared for both ACK and NAK responses. On the NAK path this happens
            // only after the delay and any dialog have finished.
            ExecFlag = false;
        }
    }
}
