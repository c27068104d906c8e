/*
 * Shows and edits the settings of one channel of an RA30_102 module in a given slot: the input
 * range, the input and the lowpass filter. The bound properties are filled from the module's
 * channel object in ChangeDisplayCh, which also runs once the main control reports that
 * initialization has finished. Each setting follows one pattern: a click in the start state
 * focuses it and attaches a jog dial handler, losing focus detaches it, and a right tap opens a
 * selection popup. Both the dial and the popup end in a SendCmd method that sends command M02 with
 * only that setting's comma-separated field filled. Zero cancel sends command E01 and uses
 * ExecFlag and a temporary E01 response handler so that only one run is active at a time.
 */
using Prism.Commands;
using System;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Shapes;
using Omniace.Models;
using Omniace.UserControls;
using static Omniace.Modules.ModuleRA30_102Channel;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_102ViewModel : UctlChSettingCommonViewModel
    {
        /// <summary>
        /// 入力レンジ
        /// </summary>
        public RA30_102InputRangeEnum InputRange
        {
            get{ return _InputRange; }
            set{ SetProperty(ref _InputRange, value); }
        }
        private RA30_102InputRangeEnum _InputRange;

        public enum SelectedCh
        {
            Ch1,
            Ch2,
            Ch3,
            Ch4
        }

        /// <summary>
        /// 入力レンジ表示切替
        /// </summary>
        /// <returns>表示レンジ</returns>
        public static float ConvertInputRangeValue(int selectedIndex)
        {
            // Maps a range list index to its magnitude, from 200 at index 0 down to 1 at index 7,
            // so index 3 returns 20; any other index, including negative ones, also returns 1.
            switch(selectedIndex)
            {
                case 0: return 200;
                case 1: return 100;
                case 2: return 50;
                case 3: return 20;
                case 4: return 10;
                case 5: return 5;
                case 6: return 2;
                case 7: return 1;
                default: return 1;
            }
        }

        /// <summary>
        /// 入力
        /// </summary>
        public RA30_102InputEnum Input
        {
            get { return _Input; }
            set { SetProperty(ref _Input, value); }
        }
        private RA30_102InputEnum _Input;

        /// <summary>
        /// ローパスフィルタ
        /// </summary>
        public RA30_102LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set 
            {
                // Has the same effect as SetProperty: a change notification is raised only when
                // the value really changes.
                if(value == _LowpassFilter) return;
                _LowpassFilter = value; 
                RaisePropertyChanged();
            }
        }
        private RA30_102LowpassFilterEnum _LowpassFilter;
        /// <summary>
        /// Each border brush has three states: unfocused, pointer-over and focused. The focused
        /// brush is kept through pointer enter and exit, and only the matching LostFocus handler
        /// resets it.
        /// </summary>
        public SolidColorBrush InputRangeBorderBrush { get { return _InputRangeBorderBrush; } set { SetProperty(ref _InputRangeBorderBrush, value); } }
        private SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;

        public SolidColorBrush InputBorderBrush { get { return _InputBorderBrush; } set { SetProperty(ref _InputBorderBrush, value); } }
        private SolidColorBrush _InputBorderBrush = Constant.UnForcusBorderColorBrush;

        public SolidColorBrush FilterBorderBrush { get { return _FilterBorderBrush; } set { SetProperty(ref _FilterBorderBrush, value); } }
        private SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;

        public UctlChSettingRA30_102ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            // Defers the first refresh until the main control has loaded the module data, because
            // ChangeDisplayCh reads that data.
            mainVM.MainControl.FinishedInitialization += MainControl_FinishedInitialization;

            // The view starts on the first channel; SelectedChNo is zero-based, and every command
            // adds 1 to it.
            this.SelectedChNo = 0;
        }

        public override void Dispose()
        {
            // Detaches the initialization handler only when the whole chain down to ComRACentral
            // exists, so disposal does not throw on a partly built main view model.
            if (this.mainVM != null && this.mainVM.MainControl != null && this.mainVM.MainControl.ComRACentral != null)
            {
                this.mainVM.MainControl.FinishedInitialization -= MainControl_FinishedInitialization;
            }

            base.Dispose();
        }

        private async void MainControl_FinishedInitialization(object sender, EventArgs e)
        {
            // The event can arrive from a non-UI thread, so the refresh runs on the dispatcher,
            // because the properties it sets feed bindings.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ChangeDisplayCh();
            });
        }

        protected override void ChangeDisplayCh()
        {
            // Requires the slot to hold a ModuleRA30_102; for another module type the `as` cast
            // yields null and the next line throws.
            Modules.ModuleRA30_102 _RA30_102 = this.RA3100.Slot[slotNo].Module as Modules.ModuleRA30_102;
            Modules.ModuleRA30_102Channel Channel = _RA30_102.Channels[SelectedChNo] as Modules.ModuleRA30_102Channel;
            this.InputRange = Channel.InputRange;
            this.Input = Channel.Input;
            this.LowpassFilter = Channel.LowpassFilter;
            // The base refresh runs after this channel's values have been copied in.
            base.ChangeDisplayCh();
        }

        /// <summary>
        /// モジュールアクティブ信号切り替え指令を送る
        /// </summary>
        public override async void SendCmdActiveChange()
        {
            // The fields are slot, channel, active flag and three empty fields. For example,
            // slotNo 0, SelectedChNo 2 and ActiveSwitch true give "1,3,1,,,".
            Models.ComRACentral.CmdResult result = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M02, $"{slotNo + 1},{SelectedChNo + 1},{Convert.ToInt16(ActiveSwitch)},,,");
            // A reply other than ACK calls ReceivedNakActiveCmd. The base method runs on both
            // paths.
            if(result.Ret != Models.ComRACentral.CmdResult.Result.ACK){
                ReceivedNakActiveCmd();
            }

            base.SendCmdActiveChange();
        }

        /// <summary>
        /// 入力レンジ変更関数
        /// </summary>
        /// <param name="inputRange">入力レンジ</param>
        public async void SendCmdInputRangeChange(RA30_102InputRangeEnum inputRange)
        {
            // Choosing the value already shown sends nothing, so confirming the popup without a
            // change or turning the dial against a clamped end does not reach the device.
            if (InputRange == inputRange) return;
            // Only the fourth field carries the range index. With slotNo 0, SelectedChNo 0 and
            // index 3, the command text is "1,1,,3,,". The property itself is not set here; it
            // changes when ChangeDisplayCh reads the channel again.
            Models.ComRACentral.CmdResult result = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M02, $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputRange},,");

            if (result.Ret != Models.ComRACentral.CmdResult.Result.ACK) return;
        }

        public void InputRange_Click(object sender, RoutedEventArgs e)
        {
            // Outside State0_Start, clicks are ignored and the field neither takes focus nor
            // attaches a dial handler.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.State0_Start) return;
            // While the field is focused, jog dial turns go to InputRange_JogdialRotationChanged
            // until InputRange_LostFocus detaches the handler.
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.InputRange_JogdialRotationChanged);
            this.InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void InputRange_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.State0_Start) return;

            // The using block disposes the popup after its result has been awaited and handled.
            using(UctlChSettingSelectItem popup = new UctlChSettingSelectItem(mainVM))
            {
                // The current enum value preselects the popup's entry, and the chosen SelectIndex
                // is cast straight back to the enum, so the popup's positions are used as enum
                // values.
                var selectedItem = await popup.ShowSelectItemPanelAsync($"{Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_")}",typeof(RA30_102InputRangeEnum), (int)InputRange);
                if(selectedItem.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputRangeChange((RA30_102InputRangeEnum)selectedItem.SelectIndex);
                }
            }
        }

        public void InputRange_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.InputRange_JogdialRotationChanged);
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Compares brush references: the pointer-over brush is applied only when the field
            // does not hold the focus brush.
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
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int _input = (int)InputRange;
                // The dial delta moves the enum value directly. For example, value 2 with delta +3
                // requests 5, and any result past the ends is clamped below.
                _input += e.Delta;
                // The dial delta is clamped between PM200V and PM1V, so a turn past either end
                // keeps the end value instead of wrapping.
                if (_input < (int)RA30_102InputRangeEnum.PM200V)
                {
                    _input = (int)RA30_102InputRangeEnum.PM200V;
                }
                else if (_input > (int)RA30_102InputRangeEnum.PM1V)
                {
                    _input = (int)RA30_102InputRangeEnum.PM1V;
                }
                SendCmdInputRangeChange((RA30_102InputRangeEnum)_input);
            });
        }

        /// <summary>
        /// 入力変更関数
        /// </summary>
        /// <param name="input">入力切替</param>
        public async void SendCmdInputChange(RA30_102InputEnum input)
        {
            if (Input == input) return;
            // Only the fifth field carries the input value, for example "1,2,,,1," for slotNo 0,
            // SelectedChNo 1 and value 1.
            Models.ComRACentral.CmdResult result = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M02, $"{slotNo + 1},{SelectedChNo + 1},,,{(int)input},");
            
            if (result.Ret != Models.ComRACentral.CmdResult.Result.ACK) return;
        }

        public void Input_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.State0_Start) return;
            // Focus routes dial turns to Input_JogdialRotationChanged until Input_LostFocus
            // detaches the handler.
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.Input_JogdialRotationChanged);
            this.InputBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.State0_Start) return;

            using(UctlChSettingSelectItem popup = new UctlChSettingSelectItem(mainVM))
            {
                // Works like the input range popup: the current Input preselects an entry, and the
                // result index is cast back to RA30_102InputEnum.
                var selectedItem = await popup.ShowSelectItemPanelAsync($"{Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ModuleInput_")}",typeof(RA30_102InputEnum), (int)Input);
                if (selectedItem.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputChange((RA30_102InputEnum)selectedItem.SelectIndex);
                }
            }
        }

        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.Input_JogdialRotationChanged);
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
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int _input = (int)Input;
                // For example, value 0 with delta -1 gives -1, which is raised to GND.
                _input += e.Delta;
                // The dial delta is clamped between GND and DC, so a turn past either end
                // keeps the end value.
                if (_input < (int)RA30_102InputEnum.GND)
                {
                    _input = (int)RA30_102InputEnum.GND;
                }
                else if (_input > (int)RA30_102InputEnum.DC)
                {
                    _input = (int)RA30_102InputEnum.DC;
                }
                SendCmdInputChange((RA30_102InputEnum)_input);
            });
        }

        /// <summary>
        /// ローパスフィルタ変更関数
        /// </summary>
        /// <param name="lowpassFilter">ローパスフィルタ設定</param>
        public async void SendCmdLowpassFilterChange(RA30_102LowpassFilterEnum lowpassFilter)
        {
            if (LowpassFilter == lowpassFilter) return;
            // Only the sixth field carries the filter value, for example "1,1,,,,2".
            Models.ComRACentral.CmdResult result = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M02, $"{slotNo + 1},{SelectedChNo + 1},,,,{(int)lowpassFilter}" ?? "");

            if (result.Ret != Models.ComRACentral.CmdResult.Result.ACK) return;
        }

        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.State0_Start) return;
            // While focused, dial turns go to LowpassFilter_JogdialRotationChanged until
            // LowpassFilter_LostFocus detaches it.
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.LowpassFilter_JogdialRotationChanged);
            FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.State0_Start) return;

            using(UctlChSettingSelectItem popup = new UctlChSettingSelectItem(mainVM))
            {
                // Opens the list for RA30_102LowpassFilterEnum with the current filter
                // preselected; the result index is sent as the new filter value.
                var selectedItem = await popup.ShowSelectItemPanelAsync($"{Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("LPF_")}",typeof(RA30_102LowpassFilterEnum), (int)LowpassFilter);
                if(selectedItem.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdLowpassFilterChange((RA30_102LowpassFilterEnum)selectedItem.SelectIndex);
                }
            }
        }

        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.LowpassFilter_JogdialRotationChanged);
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
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                //Reverse order
                int _input = (int)LowpassFilter;
                // Value 0 keeps its position, and values 1 to 4 are mirrored to positions 4 to 1
                // with 5 - value. The dial therefore walks the order 0, 4, 3, 2, 1 instead of the
                // numeric order.
                if (_input != 0)
                {
                    _input = 5 - _input;
                }
                // Example: filter 1 sits at position 4; delta -1 gives position 3, which maps back
                // to filter 2. Filter 0 with delta +1 gives position 1, which maps back to filter
                // 4.
                _input += e.Delta;
                // Positions are clamped to 0..4 before mapping back, so only filter values 0 to 4
                // can come from the dial.
                if (_input < 0)
                {
                    _input = 0;
                }
                else if (_input > 4)
                {
                    _input = 4;
                }

                // Applies the same mirroring again to turn the position back into a filter value;
                // position 0 stays 0.
                if (_input != 0)
                {
                    _input = 5 - _input;
                }
                SendCmdLowpassFilterChange((RA30_102LowpassFilterEnum)_input);
            });
        }

        /// <summary>
        /// This blocks a second zero-cancel while one is running. It is cleared by the E01
        /// response handler, or once the command ends without that event.
        /// </summary>
        bool ExecFlag = false;
        /// <summary>
        /// ゼロキャンセル実行
        /// </summary>
        public async void ExecuteZeroCancel()
        {
            // Ignores the request outside State0_Start or while a zero cancel is already running,
            // so repeated presses send no second E01.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.State0_Start
                || ExecFlag) return;

            ExecFlag = true;
            // Waits for the whole E01 exchange; SendCmdExecZeroCancel passes 300000 as the third
            // argument to SendCmdRet.
            await SendCmdExecZeroCancel();
            // Detaches the response handler in case no E01 response event arrived. The response
            // handler also detaches itself, so this covers the path where that never ran.
            mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            ExecFlag = false;
        }

        /// <summary>
        /// ゼロキャンセルコマンドの送信
        /// </summary>
        /// <returns></returns>
        public async Task SendCmdExecZeroCancel()
        {
            // The handler is attached before the command is sent, so a response that arrives
            // during the await is still delivered.
            mainVM.MainControl.ComRACentral.ComResE01Recieved += ComRACentral_ComResE01Recieved;
            // The fields are the 1-based slot and channel only, for example "2,1" for slotNo 1 and
            // SelectedChNo 0.
            await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.E01, $"{slotNo + 1},{SelectedChNo + 1}", 300000);
        }
        private async void ComRACentral_ComResE01Recieved(object sender, Models.ComRACentral.RecieveCmdResponseEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Detaching on the dispatcher means the handler handles at most one response per
                // run.
                mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            });

            // Only a NAK leads to error reporting; any other result just clears ExecFlag at the
            // end.
            if (Models.ComRACentral.RecieveCmdResponseEventArgs.Result.NAK == e.Ret)
            {
                // Waits 200 ms before reading the module execution result status.
                await Task.Delay(200);
                // A ResultType of 1 is the case that shows the error dialog; a NAK with any other
                // ResultType shows nothing.
                if (1 == mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType)
                {
                    //Show error message
                    UctlModuleExeErrDialogBox dialogBox = null;
                    string strErrMsg = "";

                    // GetStringErrorCH fills strErrMsg through the ref parameter, and the text is
                    // shown as the dialog's detail.
                    mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref strErrMsg);

                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // The dialog is a UI control, so it is built on the dispatcher; the code
                        // then awaits it, shows it and disposes it once it closes.
                        dialogBox = new UctlModuleExeErrDialogBox(mainVM);
                    });

                    await dialogBox.ShowDialogAsync($"{Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_")}", $"{Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Failed")}", strErrMsg);
                    dialogBox.Dispose();
                }
            }

            // Runs on every path through the handler, ACK included, so a new zero cancel can start
            // even before ExecuteZeroCancel resumes.
            ExecFlag = false;
        }
    }
}
