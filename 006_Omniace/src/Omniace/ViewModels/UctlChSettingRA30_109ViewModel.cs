/*
 * Backs the per-channel settings panel for a two-channel module: it shows the selected channel's
 * input mode, input range, calculation mode, low-pass filter and antialiasing setting, and turns
 * user edits into M09 commands to the device. ChangeDisplayCh copies the channel's model values
 * into the bound properties. Each setting can be edited three ways: a right tap opens a selection
 * panel, a click subscribes a jog-dial handler, and lost focus unsubscribes it. Both routes end in
 * a SendCmd method. The SendCmd methods never write the bound property themselves, except when the
 * antialiasing value is reverted; displayed values change only when ChangeDisplayCh reads the
 * model again.
 */
using System;
using System.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Animation;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Windows.UI.Xaml.Media;
using Windows.ApplicationModel.Resources;
using Omniace.UserControls;
using Omniace.Converters;
using static Omniace.Modules.ModuleRA30_109Channel;
using Windows.UI.Core;
using System.Reflection;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_109ViewModel : UctlChSettingCommonViewModel
    {
        #region 宣告與定義

        /// <summary>
        /// Cast to int and used directly as SelectedChNo, so Ch1 is channel index 0 and Ch2 is
        /// index 1.
        /// </summary>
        public enum SelectedCh { Ch1, Ch2 };

        private CalculationModeEnum _CalculationMode;
        public CalculationModeEnum CalculationMode
        {
            get => _CalculationMode;
            set => SetProperty(ref _CalculationMode, value);
        }

        private InputRangeEnum _InputRange;
        public InputRangeEnum InputRange
        {
            get => _InputRange;
            set => SetProperty(ref _InputRange, value);
        }

        private string _InputRangeString;
        public string InputRangeString
        {
            get => _InputRangeString;
            set => SetProperty(ref _InputRangeString, value);
        }

        private InputModeEnum _InputMode;
        public InputModeEnum InputMode
        {
            get => _InputMode;
            set => SetProperty(ref _InputMode, value);
        }

        private LowpassFilterEnum _LowpassFilter;
        public LowpassFilterEnum LowpassFilter
        {
            get => _LowpassFilter;
            set
            {
                // Raises PropertyChanged only when the value actually differs, like the
                // SetProperty setters around it.
                if (value == _LowpassFilter)
                    return;
                _LowpassFilter = value;
                RaisePropertyChanged();
            }
        }

        private bool _AntialiasingFilter;
        public bool AntialiasingFilter
        {
            get => _AntialiasingFilter;
            set => SetProperty(ref _AntialiasingFilter, value);
        }

        /// <summary>
        /// Border brushes have three states, unfocused, pointer-over and focused; the pointer
        /// handlers never replace the focused brush, so hovering cannot hide which field the jog
        /// dial is driving.
        /// </summary>
        private SolidColorBrush _InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputModeBorderBrush
        {
            get => _InputModeBorderBrush;
            set => SetProperty(ref _InputModeBorderBrush, value);
        }

        private SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputRangeBorderBrush
        {
            get => _InputRangeBorderBrush;
            set => SetProperty(ref _InputRangeBorderBrush, value);
        }

        private SolidColorBrush _CalculationModeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CalculationModeBorderBrush
        {
            get => _CalculationModeBorderBrush;
            set => SetProperty(ref _CalculationModeBorderBrush, value);
        }

        private SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush FilterBorderBrush
        {
            get => _FilterBorderBrush;
            set => SetProperty(ref _FilterBorderBrush, value);
        }

        /// <summary>
        /// Visibility of the sensor property panel for each channel; Sensor_Click shows the panel
        /// for the selected channel and the matching Close method hides it.
        /// </summary>
        private Visibility _SensorPropatyCh1Visibility = Visibility.Collapsed;
        public Visibility SensorPropatyCh1Visibility
        {
            get => _SensorPropatyCh1Visibility;
            set => SetProperty(ref _SensorPropatyCh1Visibility, value);
        }

        private Visibility _SensorPropatyCh2Visibility = Visibility.Collapsed;
        public Visibility SensorPropatyCh2Visibility
        {
            get => _SensorPropatyCh2Visibility;
            set => SetProperty(ref _SensorPropatyCh2Visibility, value);
        }

        #endregion

        #region 通用功能

        public UctlChSettingRA30_109ViewModel(MainPageViewModel mainPageViewModel, int slotNo)
            : base(mainPageViewModel, slotNo)
        {
            // The panel starts on the first channel; SelectedChNo indexes the module's Channels
            // list everywhere below.
            SelectedChNo = (int)SelectedCh.Ch1;
        }

        protected override void ChangeDisplayCh()
        {
            // Reads the live channel model for this slot and the selected channel; the casts
            // assume the slot holds a ModuleRA30_109 with that channel type.
            var curCh = (RA3100.Slot[slotNo].Module as Omniace.Modules.ModuleRA30_109).Channels[SelectedChNo] as Omniace.Modules.ModuleRA30_109Channel;
          
            InputMode = curCh.InputMode;
            InputRange = curCh.InputRange;
            // The stored InputRange is only an integer position; it is re-cast to the range enum
            // that matches the channel's physical quantity so the shown description fits that
            // quantity. For example, the same value 3 can give different text for different
            // physical quantities.
            InputRangeString = Enum2TextConverter.GetEnumDescription(
                    (Enum)Enum.ToObject(GetInputRangeEnum_CorrespondingToPhysicalQuantity(curCh.PhysicalQuantity), (int)InputRange));
            CalculationMode = curCh.CalculationMode;
            LowpassFilter = curCh.LowpassFilter;
            AntialiasingFilter = curCh.AntialiasingFilter;

            // The base refresh runs after the channel-specific fields are set.
            base.ChangeDisplayCh();
        }

        public override async void SendCmdActiveChange()
        {
            // M09 takes eleven comma-separated fields: a 1-based slot, a 1-based channel, then
            // setting fields. Here only field 3, the active switch sent as 0 or 1, is filled. Any
            // reply other than ACK goes to ReceivedNakActiveCmd. The base implementation runs
            // afterwards whatever the reply was.
            if ((await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, $"{slotNo + 1},{SelectedChNo + 1}," +
                $"{Convert.ToInt32(ActiveSwitch)},,,,,,,,")).Ret != CmdResult.Result.ACK)
                ReceivedNakActiveCmd();

            base.SendCmdActiveChange();
        }

        #endregion

        #region Input Mode

        public async void SendCmdInputMode(InputModeEnum inputMode)
        {
            // Skips the command when the requested mode equals the displayed one, so a jog-dial
            // step that clamps at a limit sends nothing.
            if (InputMode != inputMode)
            {
                // Input mode goes in field 5 of the M09 field list; the other setting fields are
                // left empty.
                if ((await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, $"{slotNo + 1},{SelectedChNo + 1},,," +
                    $"{(int)inputMode},,,,,,")).Ret != CmdResult.Result.ACK)
                {
                }
            }
        }

        public void InputMode_Click(object sender, RoutedEventArgs e)
        {
            // Focus and jog-dial control are only taken while the GUI is in its Normal display
            // state.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            // Subscribing here is paired with the removal in InputMode_LostFocus; the dial keeps
            // driving this field until focus leaves it.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputMode_JogdialRotationChanged);
            InputModeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void InputMode_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                UctlChSettingSelectItem.Result selectItemPanelResult;
                // The panel is disposed before its result is acted on; only an OK result sends a
                // command, and its SelectIndex is used directly as the enum value.
                using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
                {
                    selectItemPanelResult = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputMode_"),
                        typeof(InputModeEnum),
                        (int)InputMode);
                }
                if (selectItemPanelResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputMode((InputModeEnum)selectItemPanelResult.SelectIndex);
                }
            }
        }

        public void InputMode_LostFocus(object sender, RoutedEventArgs e)
        {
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

        private async void InputMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Runs on the Dispatcher at Normal priority, so the bound property is read and the
            // command is started there rather than on the thread that raised the event.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    // Steps the current mode by the dial delta and clamps it to 0..3. Example:
                    // mode 2 with delta +3 gives 5, which is clamped to 3.
                    int selectIndex = (int)InputMode;
                    selectIndex += e.Delta;
                    if (selectIndex < 0)
                        selectIndex = 0;
                    else if (selectIndex >= 3)
                        selectIndex = 3;

                    SendCmdInputMode((InputModeEnum)selectIndex);
                });
        }

        #endregion

        #region Sensor

		public void Sensor_Click()
		{
			// Shows the sensor property panel for whichever channel is selected; the two channels
			// have separate panels.
			if (SelectedChNo == (int)SelectedCh.Ch1)
				SensorPropatyCh1Visibility = Visibility.Visible;
			else
				SensorPropatyCh2Visibility = Visibility.Visible;
        }

		public void SensorCh1_Close()
		{
			SensorPropatyCh1Visibility = Visibility.Collapsed;
            // Refreshes every displayed value after the panel closes, because sensor settings feed
            // the physical quantity and sensitivity that the range text and range window depend
            // on.
            ChangeDisplayCh();
        }


		public void SensorCh2_Close()
		{
			SensorPropatyCh2Visibility = Visibility.Collapsed;
            ChangeDisplayCh();
        }

		#endregion

		#region Input Range

		public async void SendCmdInputRange(InputRangeEnum inputRange)
        {
            if (InputRange != inputRange)
            {
                // Input range goes in field 4 of the M09 field list. As with the other settings,
                // nothing is sent when the value is unchanged.
                if ((await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputRange},,,,,,,")).Ret != CmdResult.Result.ACK)
                {
                }
            }
        }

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

        public void InputRange_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRange_JogdialRotationChanged);
            InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void InputRange_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                // Sensor sensitivity sets the first usable range index; the panel and the jog dial
                // both work on a window of nine ranges starting there.
                int indexMinLimit = GetInputRangeStartIndex(((Omniace.Modules.ModuleRA30_109Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).SensorSensitivity);

                UctlChSettingSelectItem.Result selectItemPanelResult;
                using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
                {
                    Type inputRangeType = GetInputRangeEnum_CorrespondingToPhysicalQuantity(((Omniace.Modules.ModuleRA30_109Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).PhysicalQuantity);
                    // Item names are filled from the range enum that matches the physical
                    // quantity, starting at indexMinLimit. Example: with a minimum of 3, items
                    // 0..8 show ranges 3..11.
                    for (int i = 0; i < 9; i++)
                        uctlChSettingSelectItem.SetItemName(i, Enum2TextConverter.GetEnumDescription((Enum)Enum.ToObject(inputRangeType, indexMinLimit + i)));

                    // The preselected item is the current range minus the window start, so with a
                    // minimum of 3 and a current range of 5 item 2 is highlighted; the chosen
                    // index gets the minimum added back before sending.
                    selectItemPanelResult = await uctlChSettingSelectItem.Open(
                        ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                        (int)InputRange - indexMinLimit);
                }
                if (selectItemPanelResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputRange((InputRangeEnum)(selectItemPanelResult.SelectIndex + indexMinLimit));
                }
            }
        }

        public void InputRange_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRange_JogdialRotationChanged);
            InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        private async void InputRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The window is computed before the Dispatcher call, from the channel model as it is
            // now; its upper bound is the ninth entry.
            int indexMinLimit = GetInputRangeStartIndex(((Omniace.Modules.ModuleRA30_109Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).SensorSensitivity);
            int indexMaxLimit = indexMinLimit + 8;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    int selectIndex = (int)InputRange;
                    // The delta is negated for this field, so the dial moves the range index the
                    // opposite way to the other fields. Example: with a window of 2..10, range 5
                    // and delta +4 give 1, which is clamped to 2.
                    selectIndex += -e.Delta;
                    if (selectIndex < indexMinLimit)
                        selectIndex = indexMinLimit;
                    else if (selectIndex > indexMaxLimit)
                        selectIndex = indexMaxLimit;

                    SendCmdInputRange((InputRangeEnum)selectIndex);
                });
        }
        #endregion

        #region Calculation Mode

        public async void SendCmdCalculationMode(CalculationModeEnum calculationMode)
        {
            if (CalculationMode != calculationMode)
            {
                // Calculation mode goes in field 11, the last field of the M09 field list.
                if ((await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, $"{slotNo + 1},{SelectedChNo + 1},,,,,,,,,{(int)calculationMode}")).Ret != CmdResult.Result.ACK)
                {
                }
            }
        }

        public void CalculationMode_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(CalculationMode_JogdialRotationChanged);
            CalculationModeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void CalculationMode_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                UctlChSettingSelectItem.Result selectItemPanelResult;
                using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
                {
                    selectItemPanelResult = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("CalculationMode_"),
                        typeof(CalculationModeEnum),
                        (int)CalculationMode);
                }
                if (selectItemPanelResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdCalculationMode((CalculationModeEnum)selectItemPanelResult.SelectIndex);
                }
            }
        }

        public void CalculationMode_LostFocus(object sender, RoutedEventArgs e)
        { 
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(CalculationMode_JogdialRotationChanged);
            CalculationModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void CalculationMode_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (CalculationModeBorderBrush != Constant.ForcusBorderColorBrush)
                CalculationModeBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void CalculationMode_PointerExited(object sender, RoutedEventArgs e)
        {
            if (CalculationModeBorderBrush != Constant.ForcusBorderColorBrush)
                CalculationModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        private async void CalculationMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    // Steps the current mode by the dial delta and clamps it to 0..4. Example:
                    // mode 1 with delta -3 gives -2, which is clamped to 0.
                    int selectIndex = (int)CalculationMode;
                    selectIndex += e.Delta;
                    if (selectIndex < 0)
                        selectIndex = 0;
                    else if (selectIndex >= 4)
                        selectIndex = 4;
                    SendCmdCalculationMode((CalculationModeEnum)selectIndex);
                });
        }

        #endregion

        #region Lowpass Filter

        public async void SendCmdLowpassFilterChange(LowpassFilterEnum lowpassFilter)
        {
            if (LowpassFilter != lowpassFilter)
            {
                // Low-pass filter goes in field 6 of the M09 field list.
                if ((await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, $"{slotNo + 1},{SelectedChNo + 1},,,,{(int)lowpassFilter},,,,,")).Ret != CmdResult.Result.ACK)
                {
                }
            }
        }

        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);
            FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                UctlChSettingSelectItem.Result selectItemPanelResult;
                using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
                {
                    selectItemPanelResult = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("LPF_"),
                        typeof(LowpassFilterEnum),
                        (int)LowpassFilter);
                }
                if (selectItemPanelResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdLowpassFilterChange((LowpassFilterEnum)selectItemPanelResult.SelectIndex);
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
                FilterBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
                FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    // Converts the filter value to a dial position. Value 0 stays at position 0,
                    // and values 1..4 map to 5 minus the value, which reverses their order. The
                    // same mapping is applied again after clamping and is its own inverse.
                    // Example: filter 4 is position 1; delta +1 gives position 2, which is sent as
                    // filter 3. From filter 0, delta +1 gives position 1, which is sent as filter
                    // 4.
                    int selectIndex = (int)LowpassFilter;
                    if (selectIndex != 0)
                        selectIndex = 5 - selectIndex;
                    selectIndex += e.Delta;
                    // Positions are clamped to 0..4 before they are mapped back to a filter value.
                    if (selectIndex < 0)
                        selectIndex = 0;
                    else if (selectIndex > 4)
                        selectIndex = 4;
                    if (selectIndex != 0)
                        selectIndex = 5 - selectIndex;

                    SendCmdLowpassFilterChange((LowpassFilterEnum)selectIndex);
                });
        }
        #endregion

        #region Antialiasing Filter

        public async void SendCmdAntialiasingFilterChange()
        {
            // Sends the current AntialiasingFilter value as 0 or 1 in field 7. Any reply other
            // than ACK inverts the property again, so the display returns to the opposite value.
            // Unlike the other senders, this one has no check for an unchanged value.
            if ((await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M09, $"{slotNo + 1},{SelectedChNo + 1},,,,,{Convert.ToInt32(AntialiasingFilter)},,,,")).Ret != CmdResult.Result.ACK)
                AntialiasingFilter = !AntialiasingFilter;
        }

        public void AntialiasingFilter_Click(object sender, RoutedEventArgs e)
        {
            // Sends the property as it stands when the click arrives; no focus or display-state
            // check applies to this field.
            SendCmdAntialiasingFilterChange();
        }
        #endregion
    }
}
