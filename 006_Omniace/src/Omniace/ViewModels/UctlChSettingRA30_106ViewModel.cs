/*
 * Shows one channel's settings for the module in slot slotNo and sends changes for that channel to
 * the device. ChangeDisplayCh copies the stored settings of the channel at SelectedChNo into the
 * bindable properties and builds the Range text. Each of the eight settings has the same set of
 * handlers. A click hooks a jog-dial handler and marks the field focused, losing focus unhooks it,
 * and pointer enter and exit set a hover border. A right tap opens a selection panel, and both the
 * dial and the panel end in a SendCmd method that builds an M06 command string. Apart from
 * ChangeDisplayCh, no code here writes the bindable setting properties, so a sent change appears
 * only when the channel is read again. Zero-cancel is a separate flow: it sends E01, listens once
 * for the response event and shows an error dialog when the result reports a failure.
 */
using Omniace.Models;
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_106Channel;
using Omniace.UserControls;
using System;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_106ViewModel : UctlChSettingCommonViewModel
    {
        /// <summary>
        /// Ch1 and Ch2 take the default values 0 and 1. This is the same zero-based numbering that
        /// SelectedChNo uses and that the commands turn into channel numbers 1 and 2.
        /// </summary>
        public enum SelectedCh
        {
            Ch1,
            Ch2
        }

        /// <summary>
        /// Backing fields hold the last values copied from the channel model by ChangeDisplayCh,
        /// not the values most recently sent to the device.
        /// </summary>
        private Modules.ModuleRA30_106Channel.MesRateEnum _MesRate;
        private Modules.ModuleRA30_106Channel.TCRTDEnum _TCRTD;
        private Modules.ModuleRA30_106Channel.TCRangeEnum _TCRange;
        private Modules.ModuleRA30_106Channel.TCSensorTypeEnum _TCSensorType;
        private Modules.ModuleRA30_106Channel.TCReferenceTypeEnum _TCReferenceType;
        private Modules.ModuleRA30_106Channel.TCDisconDictEnum _TCDisconDict;
        private Modules.ModuleRA30_106Channel.RTDRangeEnum _RTDRange;
        private Modules.ModuleRA30_106Channel.RTDSensorTypeEnum _RTDSensorType;
        /// <summary>
        /// Holds display text, not a number: the channel's maximum input range value followed by "
        /// ℃".
        /// </summary>
        private string _Range;
        /// <summary>
        /// Each field's border moves between three Constant brushes: unfocused, pointer-over and
        /// focused. While a field is focused, hover changes are ignored.
        /// </summary>
        private SolidColorBrush _MesRateBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _TcRtdBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _TcRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _RtdRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _TcSensorBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _RtdSensorBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _TcReferenceBorderBrush = Constant.UnForcusBorderColorBrush;
        private SolidColorBrush _TcDisconDictBorderBrush = Constant.UnForcusBorderColorBrush;

        /// <summary>
        /// Set while a zero-cancel is running so ExecuteZeroCancel ignores repeated requests. Both
        /// ExecuteZeroCancel and the E01 response handler clear it.
        /// </summary>
        private bool ExecFlag;

        /// <summary>
        /// Starts on the first channel. Index 0 is sent as channel number 1 in every command.
        /// </summary>
        public UctlChSettingRA30_106ViewModel(MainPageViewModel mainPageViewModel, int slotNo) : base(mainPageViewModel, slotNo)
        {
            SelectedChNo = 0;
        }

        public MesRateEnum MesRate
        {
            get { return _MesRate; }
            set
            {
                // Assigning the current value returns early, so bindings are notified only on a
                // real change; TCRange's setter below behaves the same way.
                if (value == _MesRate)
                    return;

                _MesRate = value;

                RaisePropertyChanged("MesRate");
            }
        }

        public TCRTDEnum TCRTD
        {
            get { return _TCRTD; }
            set { SetProperty(ref _TCRTD, value, "TCRTD"); }
        }

        public TCRangeEnum TCRange
        {
            get { return _TCRange; }
            set
            {
                if (value == _TCRange)
                    return;

                _TCRange = value;

                RaisePropertyChanged("TCRange");
            }
        }
        public TCSensorTypeEnum TCSensorType
        {
            get { return _TCSensorType; }
            set { SetProperty(ref _TCSensorType, value, "TCSensorType"); }
        }
        public TCReferenceTypeEnum TCReferenceType
        {
            get { return _TCReferenceType; }
            set { SetProperty(ref _TCReferenceType, value, "TCReferenceType"); }
        }
        public TCDisconDictEnum TCDisconDict
        {
            get { return _TCDisconDict; }
            set { SetProperty(ref _TCDisconDict, value, "TCDisconDict"); }
        }
        public RTDRangeEnum RTDRange
        {
            get { return _RTDRange; }
            set { SetProperty(ref _RTDRange, value, "RTDRange"); }
        }

        public RTDSensorTypeEnum RTDSensorType
        {
            get { return _RTDSensorType; }
            set { SetProperty(ref _RTDSensorType, value, "RTDSensorType"); }
        }

        public string Range
        {
            get { return _Range; }
            set { SetProperty(ref _Range, value, "Range"); }
        }

        /// <summary>
        /// These brushes are bound to each field's frame. The handlers compare them by reference
        /// against the Constant brushes to tell whether a field is focused.
        /// </summary>
        public SolidColorBrush MesRateBorderBrush
        {
            get { return _MesRateBorderBrush; }
            set { SetProperty(ref _MesRateBorderBrush, value, "MesRateBorderBrush"); }
        }

        public SolidColorBrush TcRtdBorderBrush
        {
            get { return _TcRtdBorderBrush; }
            set { SetProperty(ref _TcRtdBorderBrush, value, "TcRtdBorderBrush"); }
        }

        public SolidColorBrush TcRangeBorderBrush
        {
            get { return _TcRangeBorderBrush; }
            set { SetProperty(ref _TcRangeBorderBrush, value, "TcRangeBorderBrush"); }
        }

        public SolidColorBrush RtdRangeBorderBrush
        {
            get { return _RtdRangeBorderBrush; }
            set { SetProperty(ref _RtdRangeBorderBrush, value, "RtdRangeBorderBrush"); }
        }

        public SolidColorBrush TcSensorBorderBrush
        {
            get { return _TcSensorBorderBrush; }
            set { SetProperty(ref _TcSensorBorderBrush, value, "TcSensorBorderBrush"); }
        }

        public SolidColorBrush RtdSensorBorderBrush
        {
            get { return _RtdSensorBorderBrush; }
            set { SetProperty(ref _RtdSensorBorderBrush, value, "RtdSensorBorderBrush"); }
        }

        public SolidColorBrush TcReferenceBorderBrush
        {
            get { return _TcReferenceBorderBrush; }
            set { SetProperty(ref _TcReferenceBorderBrush, value, "TcReferenceBorderBrush"); }
        }

        public SolidColorBrush TcDisconDictBorderBrush
        {
            get { return _TcDisconDictBorderBrush; }
            set { SetProperty(ref _TcDisconDictBorderBrush, value, "TcDisconDictBorderBrush"); }
        }

        /// <summary>
        /// Expects slot slotNo to hold a ModuleRA30_106 whose channel at SelectedChNo is a
        /// ModuleRA30_106Channel; otherwise an as-cast gives null and a later member access throws.
        /// All eight settings and the Range text are refreshed before the base implementation is
        /// called.
        /// </summary>
        protected override void ChangeDisplayCh()
        {

            ModuleRA30_106Channel channel = (RA3100.Slot[slotNo].Module as ModuleRA30_106).Channels[SelectedChNo] as ModuleRA30_106Channel;

            MesRate = channel.MesRate;
            TCRTD = channel.TCRTD;
            TCRange = channel.TCRange;
            TCSensorType = channel.TCSensorType;
            TCReferenceType = channel.TCReferenceType;
            TCDisconDict = channel.TCDisconDict;
            RTDRange = channel.RTDRange;
            RTDSensorType = channel.RTDSensorType;
            // For example, a maximum of 1370 becomes the text "1370 ℃".
            Range = channel.GetInputRangeValueMax().ToString() + " ℃";

            base.ChangeDisplayCh();
        }

        //* NAK応答受信時にワーニング編集モード解除とするためオーバライド
        public async override void SendCmdActiveChange()
        {
            // After the 1-based slot and channel, M06 carries nine setting fields. Only the first,
            // the active switch as 0 or 1 from Convert.ToInt16, is filled here. Example: slotNo 0,
            // SelectedChNo 1 and ActiveSwitch true give "1,2,1,,,,,,,,".
            Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                      (SelectedChNo + 1).ToString() + "," +
                                                      Convert.ToInt16(ActiveSwitch).ToString() + ",,,,,,,,");

            // On any result other than ACK, ReceivedNakActiveCmd is called before the base handler
            // runs.
            if (ret.Ret != Models.ComRACentral.CmdResult.Result.ACK)
                ReceivedNakActiveCmd();

            base.SendCmdActiveChange();
        }

        /// <summary>
        /// Sends only when the requested rate differs from the displayed one. Re-selecting the
        /// current item, or a jog step clamped at either end, therefore sends nothing. The rate is
        /// the second setting field, after an empty active-switch field.
        /// </summary>
        public async void SendCmdMesRateChange(MesRateEnum mesRate)
        {
            if (MesRate != mesRate)
            {
                // Example: rate value 1 with slot index 0 and channel index 0 gives
                // "1,1,,1,,,,,,,".
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                              (SelectedChNo + 1).ToString() + "," +
                                                              "," + ((int)mesRate).ToString() +
                                                              ",,,,,,,");

                // The result is read and discarded. MesRate is not changed here, so the field
                // keeps its old value until ChangeDisplayCh runs again.
                _ = ret.Ret;
            }
        }

        #region フィールドにマウス乗った
        /// <summary>
        /// Clicks do nothing unless the GUI is in its Normal state. Hooking the dial here ties
        /// jog-dial steps to this field until MesRate_LostFocus unhooks it.
        /// </summary>
        public void MesRate_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(MesRate_JogdialRotationChanged);
            MesRateBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Builds the list from MesRateEnum with the current value preselected. The chosen index is
        /// cast straight back to the enum, so list position n has to equal enum value n. A result
        /// other than OK sends nothing.
        /// </summary>
        public async void MesRate_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            // The panel is disposed when the using block ends, after the awaited result is stored;
            // ret is declared outside the block so it is still available afterwards.
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                ret = await sel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleDataUpdating_"), typeof(MesRateEnum), (int)MesRate);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdMesRateChange((MesRateEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial and drops the focus border. Within this class, this is the only handler
        /// that takes the rate field out of the focused state.
        /// </summary>
        public void MesRate_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(MesRate_JogdialRotationChanged);
            MesRateBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Hover only recolours the border when the field is not focused, so a focused field keeps
        /// its focus colour under the pointer.
        /// </summary>
        public void MesRate_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (MesRateBorderBrush != Constant.ForcusBorderColorBrush)
                MesRateBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        /// <summary>
        /// Leaving restores the unfocused brush only if the field was not focused; a focused field
        /// stays focused.
        /// </summary>
        public void MesRate_PointerExited(object sender, RoutedEventArgs e)
        {
            if (MesRateBorderBrush != Constant.ForcusBorderColorBrush)
                MesRateBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Each dial step runs on the dispatcher: the current rate plus Delta, clamped to 0..2.
        /// Example: rate 2 with Delta +1 gives 3, which is clamped to 2 and equals the current
        /// value, so nothing is sent.
        /// </summary>
        private async void MesRate_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int mesRate = (int)MesRate;

                mesRate += e.Delta;

                if (mesRate < 0)
                    mesRate = 0;
                else if (mesRate > 2)
                    mesRate = 2;

                SendCmdMesRateChange((MesRateEnum)mesRate);
            });
        }
        #endregion


        /// <summary>
        /// The TC/RTD choice is the third setting field, with the same guard that skips a value
        /// equal to the displayed one. Example: value 1 with slot index 1 and channel index 0 gives
        /// "2,1,,,1,,,,,,".
        /// </summary>
        public async void SendCmdTCRTDChange(TCRTDEnum tcRtd)
        {
            if (TCRTD != tcRtd)
            {
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                              (SelectedChNo + 1).ToString() + "," +
                                                              ",," + ((int)tcRtd).ToString() +
                                                              ",,,,,,");

                // The outcome is not acted on, and TCRTD keeps its displayed value until the
                // channel is read again.
                _ = ret.Ret;
            }
        }


        #region フィールドにマウス乗った
        /// <summary>
        /// Same Normal-state rule as the other fields. While focused, this field receives the dial
        /// steps.
        /// </summary>
        public void TcRtd_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(TcRtd_JogdialRotationChanged);
            TcRtdBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// The list items are the TCRTDEnum members, and the chosen index is cast back to TCRTDEnum
        /// before sending.
        /// </summary>
        public async void TcRtd_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                ret = await sel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Sensor_"), typeof(TCRTDEnum), (int)TCRTD);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdTCRTDChange((TCRTDEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial from this field and returns its border to the unfocused brush.
        /// </summary>
        public void TcRtd_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(TcRtd_JogdialRotationChanged);
            TcRtdBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Hover colour applies only while the field is not focused.
        /// </summary>
        public void TcRtd_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (TcRtdBorderBrush != Constant.ForcusBorderColorBrush)
                TcRtdBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void TcRtd_PointerExited(object sender, RoutedEventArgs e)
        {
            if (TcRtdBorderBrush != Constant.ForcusBorderColorBrush)
                TcRtdBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Clamped to 0..1, so the dial can only switch between the two choices. From 0, a Delta of
        /// +3 still gives 1.
        /// </summary>
        private async void TcRtd_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int tcRtd = (int)TCRTD;

                tcRtd += e.Delta;

                if (tcRtd < 0)
                    tcRtd = 0;
                else if (tcRtd > 1)
                    tcRtd = 1;

                SendCmdTCRTDChange((TCRTDEnum)tcRtd);
            });
        }
        #endregion

        /// <summary>
        /// The TC range is the fourth setting field. Example: value 2 with slot index 0 and channel
        /// index 0 gives "1,1,,,,2,,,,,".
        /// </summary>
        public async void SendCmdTCRangeChange(TCRangeEnum tcRange)
        {
            if (TCRange != tcRange)
            {
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                              (SelectedChNo + 1).ToString() + "," +
                                                              ",,," + ((int)tcRange).ToString() +
                                                              ",,,,,");

                _ = ret.Ret;
            }
        }

        #region フィールドにマウス乗った
        /// <summary>
        /// Hooks the dial to the TC range field while it has focus, under the same Normal-state
        /// rule.
        /// </summary>
        public void TcRange_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(TcRange_JogdialRotationChanged);
            TcRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Unlike the enum-driven panels, this list is labelled with temperatures for the current
        /// TC sensor type, so its items read differently for each sensor.
        /// </summary>
        public async void TcRange_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                // Items 0, 1 and 2 are High, Middle and Low, and the chosen index is cast back to
                // TCRangeEnum, so these positions must match its values. For type K the labels
                // read "200 ℃", "600 ℃" and "1370 ℃".
                sel.SetItemName(0, GetTCInputRangeValue(TCSensorType, TCRangeEnum.High).ToString() + " ℃");
                sel.SetItemName(1, GetTCInputRangeValue(TCSensorType, TCRangeEnum.Middle).ToString() + " ℃");
                sel.SetItemName(2, GetTCInputRangeValue(TCSensorType, TCRangeEnum.Low).ToString() + " ℃");

                ret = await sel.Open(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), (int)TCRange);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdTCRangeChange((TCRangeEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial from the TC range field and clears its focus border.
        /// </summary>
        public void TcRange_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(TcRange_JogdialRotationChanged);
            TcRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void TcRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (TcRangeBorderBrush != Constant.ForcusBorderColorBrush)
                TcRangeBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void TcRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (TcRangeBorderBrush != Constant.ForcusBorderColorBrush)
                TcRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// This dial runs opposite to most others: Delta is subtracted, then the result is clamped
        /// to 0..2. Example: index 1 with Delta +1 gives 0, the item labelled with the High value.
        /// </summary>
        private async void TcRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int tcRange = (int)TCRange;

                tcRange -= e.Delta;

                if (tcRange < 0)
                    tcRange = 0;
                else if (tcRange > 2)
                    tcRange = 2;

                SendCmdTCRangeChange((TCRangeEnum)tcRange);
            });
        }
        #endregion

        /// <summary>
        /// The RTD range is the eighth setting field, and one empty field follows it. Example:
        /// value 2 with slot index 0 and channel index 1 gives "1,2,,,,,,,,2,".
        /// </summary>
        public async void SendCmdRTDRangeChange(RTDRangeEnum rtdRange)
        {
            if (RTDRange != rtdRange)
            {
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                              (SelectedChNo + 1).ToString() + "," +
                                                              ",,,,,,," + ((int)rtdRange).ToString() + ",");

                _ = ret.Ret;
            }
        }

        #region フィールドにマウス乗った
        /// <summary>
        /// Hooks the dial to the RTD range field while it has focus.
        /// </summary>
        public void RtdRange_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(RtdRange_JogdialRotationChanged);
            RtdRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Labels come from GetRTDInputRangeValue for the current RTD sensor type. For the three
        /// sensor types it handles, they read 200, 400 and 850 ℃.
        /// </summary>
        public async void RtdRange_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                sel.SetItemName(0, GetRTDInputRangeValue(RTDSensorType, RTDRangeEnum.High).ToString() + " ℃");
                sel.SetItemName(1, GetRTDInputRangeValue(RTDSensorType, RTDRangeEnum.Middle).ToString() + " ℃");
                sel.SetItemName(2, GetRTDInputRangeValue(RTDSensorType, RTDRangeEnum.Low).ToString() + " ℃");

                ret = await sel.Open(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), (int)RTDRange);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdRTDRangeChange((RTDRangeEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial from the RTD range field and clears its focus border.
        /// </summary>
        public void RtdRange_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(RtdRange_JogdialRotationChanged);
            RtdRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void RtdRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (RtdRangeBorderBrush != Constant.ForcusBorderColorBrush)
                RtdRangeBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void RtdRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (RtdRangeBorderBrush != Constant.ForcusBorderColorBrush)
                RtdRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Like the TC range dial, this subtracts Delta and clamps to 0..2, so a positive step
        /// moves toward index 0.
        /// </summary>
        private async void RtdRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int rtdRange = (int)RTDRange;

                rtdRange -= e.Delta;

                if (rtdRange < 0)
                    rtdRange = 0;
                else if (rtdRange > 2)
                    rtdRange = 2;

                SendCmdRTDRangeChange((RTDRangeEnum)rtdRange);
            });
        }
        #endregion

        /// <summary>
        /// The TC sensor type is the fifth setting field. Example: value 8 with slot index 0 and
        /// channel index 0 gives "1,1,,,,,8,,,,".
        /// </summary>
        public async void SendCmdTCSensorTypeChange(TCSensorTypeEnum tcSensorType)
        {
            if (TCSensorType != tcSensorType)
            {
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                              (SelectedChNo + 1).ToString() + "," +
                                                              ",,,," + ((int)tcSensorType).ToString() +
                                                              ",,,,");

                _ = ret.Ret;
            }
        }

        #region フィールドにマウス乗った
        /// <summary>
        /// Hooks the dial to the TC sensor field while it has focus.
        /// </summary>
        public void TcSensor_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(TcSensor_JogdialRotationChanged);
            TcSensorBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// The list items are the TCSensorTypeEnum members. Changing the type also changes the
        /// temperatures shown in the TC range panel.
        /// </summary>
        public async void TcSensor_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                ret = await sel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Type_"), typeof(TCSensorTypeEnum), (int)TCSensorType);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdTCSensorTypeChange((TCSensorTypeEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial from the TC sensor field and clears its focus border.
        /// </summary>
        public void TcSensor_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(TcSensor_JogdialRotationChanged);
            TcSensorBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void TcSensor_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (TcSensorBorderBrush != Constant.ForcusBorderColorBrush)
                TcSensorBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void TcSensor_PointerExited(object sender, RoutedEventArgs e)
        {
            if (TcSensorBorderBrush != Constant.ForcusBorderColorBrush)
                TcSensorBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Clamped to 0..8, nine positions. Example: index 7 with Delta +5 gives 12, which is cut
        /// back to 8.
        /// </summary>
        private async void TcSensor_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int tcSensorType = (int)TCSensorType;

                tcSensorType += e.Delta;

                if (tcSensorType < 0)
                    tcSensorType = 0;
                else if (tcSensorType > 8)
                    tcSensorType = 8;

                SendCmdTCSensorTypeChange((TCSensorTypeEnum)tcSensorType);
            });
        }
        #endregion

        /// <summary>
        /// The RTD sensor type is the ninth and last setting field, so nothing follows the value.
        /// Example: value 1 with slot index 0 and channel index 0 gives "1,1" followed by nine
        /// commas and then "1".
        /// </summary>
        public async void SendCmdRTDSensorTypeChange(RTDSensorTypeEnum rtdSensorType)
        {
            if (RTDSensorType != rtdSensorType)
            {
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                              (SelectedChNo + 1).ToString() + "," +
                                                              ",,,,,,,," + ((int)rtdSensorType).ToString());

                _ = ret.Ret;
            }
        }

        #region フィールドにマウス乗った
        /// <summary>
        /// Hooks the dial to the RTD sensor field while it has focus.
        /// </summary>
        public void RtdSensor_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(RtdSensor_JogdialRotationChanged);
            RtdSensorBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// The list items are the RTDSensorTypeEnum members, and the chosen index is cast back to
        /// that enum.
        /// </summary>
        public async void RtdSensor_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                ret = await sel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Type_"), typeof(RTDSensorTypeEnum), (int)RTDSensorType);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdRTDSensorTypeChange((RTDSensorTypeEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial from the RTD sensor field and clears its focus border.
        /// </summary>
        public void RtdSensor_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(RtdSensor_JogdialRotationChanged);
            RtdSensorBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void RtdSensor_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (RtdSensorBorderBrush != Constant.ForcusBorderColorBrush)
                RtdSensorBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void RtdSensor_PointerExited(object sender, RoutedEventArgs e)
        {
            if (RtdSensorBorderBrush != Constant.ForcusBorderColorBrush)
                RtdSensorBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Adds Delta and clamps to 0..2. Example: index 0 with Delta -1 stays 0, so no command is
        /// sent.
        /// </summary>
        private async void RtdSensor_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int rtdSensorType = (int)RTDSensorType;

                rtdSensorType += e.Delta;

                if (rtdSensorType < 0)
                    rtdSensorType = 0;
                else if (rtdSensorType > 2)
                    rtdSensorType = 2;

                SendCmdRTDSensorTypeChange((RTDSensorTypeEnum)rtdSensorType);
            });
        }
        #endregion

        /// <summary>
        /// The TC reference type is the sixth setting field. Example: value 1 with slot index 0 and
        /// channel index 0 gives "1,1,,,,,,1,,,".
        /// </summary>
        public async void SendCmdTCReferenceTypeChange(TCReferenceTypeEnum tcReferenceType)
        {
            if (TCReferenceType != tcReferenceType)
            {
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                                  (SelectedChNo + 1).ToString() + "," +
                                                                  ",,,,," + ((int)tcReferenceType).ToString() +
                                                                  ",,,");

                _ = ret.Ret;
            }
        }


        #region フィールドにマウス乗った
        /// <summary>
        /// Hooks the dial to the TC reference field while it has focus.
        /// </summary>
        public void TcReference_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(TcReference_JogdialRotationChanged);
            TcReferenceBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// The list items are the TCReferenceTypeEnum members, and a result other than OK sends
        /// nothing.
        /// </summary>
        public async void TcReference_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                ret = await sel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ReferenceContact_"), typeof(TCReferenceTypeEnum), (int)TCReferenceType);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdTCReferenceTypeChange((TCReferenceTypeEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial from the TC reference field and clears its focus border.
        /// </summary>
        public void TcReference_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(TcReference_JogdialRotationChanged);
            TcReferenceBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void TcReference_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (TcReferenceBorderBrush != Constant.ForcusBorderColorBrush)
                TcReferenceBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void TcReference_PointerExited(object sender, RoutedEventArgs e)
        {
            if (TcReferenceBorderBrush != Constant.ForcusBorderColorBrush)
                TcReferenceBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Clamped to 0..1, so any positive step selects 1 and any negative step selects 0.
        /// </summary>
        private async void TcReference_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int tcReferenceType = (int)TCReferenceType;

                tcReferenceType += e.Delta;

                if (tcReferenceType < 0)
                    tcReferenceType = 0;
                else if (tcReferenceType > 1)
                    tcReferenceType = 1;

                SendCmdTCReferenceTypeChange((TCReferenceTypeEnum)tcReferenceType);
            });
        }
        #endregion


        /// <summary>
        /// TCDisconDict is the seventh setting field, followed by two empty fields. Example: value
        /// 1 with slot index 0 and channel index 0 gives "1,1,,,,,,,1,,".
        /// </summary>
        public async void SendCmdTCDisconDictChange(TCDisconDictEnum tcDisconDict)
        {
            if (TCDisconDict != tcDisconDict)
            {
                Models.ComRACentral.CmdResult ret = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M06, (slotNo + 1).ToString() + "," +
                                                              (SelectedChNo + 1).ToString() + "," +
                                                              ",,,,,," + ((int)tcDisconDict).ToString() +
                                                              ",,");

                _ = ret.Ret;
            }
        }

        #region フィールドにマウス乗った
        /// <summary>
        /// Hooks the dial to the TCDisconDict field while it has focus.
        /// </summary>
        public void TcDisconDict_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(TcDisconDict_JogdialRotationChanged);
            TcDisconDictBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// The list items are the TCDisconDictEnum members, with the current value preselected.
        /// </summary>
        public async void TcDisconDict_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;

            UctlChSettingSelectItem.Result ret;
            using (UctlChSettingSelectItem sel = new UctlChSettingSelectItem(mainVM))
            {
                ret = await sel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("DisconnectionDetection_"), typeof(TCDisconDictEnum), (int)TCDisconDict);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdTCDisconDictChange((TCDisconDictEnum)ret.SelectIndex);
            }
        }

        /// <summary>
        /// Unhooks the dial from the TCDisconDict field and clears its focus border.
        /// </summary>
        public void TcDisconDict_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(TcDisconDict_JogdialRotationChanged);
            TcDisconDictBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void TcDisconDict_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (TcDisconDictBorderBrush != Constant.ForcusBorderColorBrush)
                TcDisconDictBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void TcDisconDict_PointerExited(object sender, RoutedEventArgs e)
        {
            if (TcDisconDictBorderBrush != Constant.ForcusBorderColorBrush)
                TcDisconDictBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Clamped to 0..1, the same two-position behaviour as the TC/RTD and reference dials.
        /// </summary>
        private async void TcDisconDict_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int tcDisconDict = (int)TCDisconDict;

                tcDisconDict += e.Delta;

                if (tcDisconDict < 0)
                    tcDisconDict = 0;
                else if (tcDisconDict > 1)
                    tcDisconDict = 1;

                SendCmdTCDisconDictChange((TCDisconDictEnum)tcDisconDict);
            });
        }
        #endregion


        /// <summary>
        /// Maps a list index to a value in a descending 1-2-5 sequence from 500 down to 0.1.
        /// Example: index 4 gives 20 and index 9 gives 0.5. Any index outside 0..11, including
        /// negatives, falls back to 1, the same value as index 8.
        /// </summary>
        public static float ConvertInputRangeValue(int selectedIndex)
        {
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
                    return 0.5f;
                case 10:
                    return 0.2f;
                case 11:
                    return 0.1f;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Looks up the temperature the TC range panel labels in ℃ for a thermocouple type and
        /// range. For each type, High is the smallest of the three values; type C, for example,
        /// gives 600, 1200 and 2300. A type or range with no case leaves the value at 0.
        /// </summary>
        private float GetTCInputRangeValue(TCSensorTypeEnum inSensorType, TCRangeEnum inRange)
        {
            float value = 0;

            switch (inSensorType)
            {
                case TCSensorTypeEnum.K: // K型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 200;
                            break;
                        case TCRangeEnum.Middle:
                            value = 600;
                            break;
                        case TCRangeEnum.Low:
                            value = 1370;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.J: // J型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 200;
                            break;
                        case TCRangeEnum.Middle:
                            value = 400;
                            break;
                        case TCRangeEnum.Low:
                            value = 1100;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.E: // E型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 200;
                            break;
                        case TCRangeEnum.Middle:
                            value = 600;
                            break;
                        case TCRangeEnum.Low:
                            value = 1000;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.T: // T型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 100;
                            break;
                        case TCRangeEnum.Middle:
                            value = 200;
                            break;
                        case TCRangeEnum.Low:
                            value = 400;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.N: // N型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 200;
                            break;
                        case TCRangeEnum.Middle:
                            value = 600;
                            break;
                        case TCRangeEnum.Low:
                            value = 1300;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.R: // R型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 200;
                            break;
                        case TCRangeEnum.Middle:
                            value = 1000;
                            break;
                        case TCRangeEnum.Low:
                            value = 1760;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.S: // S型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 200;
                            break;
                        case TCRangeEnum.Middle:
                            value = 1000;
                            break;
                        case TCRangeEnum.Low:
                            value = 1700;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.B: // B型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 600;
                            break;
                        case TCRangeEnum.Middle:
                            value = 1000;
                            break;
                        case TCRangeEnum.Low:
                            value = 1800;
                            break;
                    }
                    break;
                case TCSensorTypeEnum.C: // C型
                    switch (inRange)
                    {
                        case TCRangeEnum.High:
                            value = 600;
                            break;
                        case TCRangeEnum.Middle:
                            value = 1200;
                            break;
                        case TCRangeEnum.Low:
                            value = 2300;
                            break;
                    }
                    break;
            }

            return value;
        }

        /// <summary>
        /// Returns the RTD upper limit in ℃. The three sensor types share one table. Any
        /// other type returns 0.
        /// </summary>
        private float GetRTDInputRangeValue(RTDSensorTypeEnum inSensorType, RTDRangeEnum inRange)
        {
            float value = 0;

            switch (inSensorType)
            {
                case RTDSensorTypeEnum.Pt100_05mA:
                case RTDSensorTypeEnum.Pt100_1mA:
                case RTDSensorTypeEnum.Pt1000_01mA:
                    // High, Middle and Low give 200, 400 and 850. A range value with no case also
                    // leaves the result at 0.
                    switch (inRange)
                    {
                        case RTDRangeEnum.High:
                            value = 200;
                            break;
                        case RTDRangeEnum.Middle:
                            value = 400;
                            break;
                        case RTDRangeEnum.Low:
                            value = 850;
                            break;
                    }
                    break;
            }

            return value;
        }

        /// <summary>
        /// Starts a zero-cancel for the selected slot and channel. ExecFlag blocks a second run
        /// until the E01 response handler clears it or the command ends without a response.
        /// </summary>
        public async void ExecuteZeroCancel()
        {
            // Ignored outside the Normal GUI state, or while a previous run is still flagged.
            if ((mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal) || (ExecFlag))
                return;

            ExecFlag = true;

            // When the send returns, the E01 handler is removed in case no response event arrived
            // to remove it, and then the flag is cleared.
            await SendCmdExecZeroCancel();
            mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            ExecFlag = false;
        }

        /// <summary>
        /// Hooks the E01 handler before sending, so a response that arrives while the send is still
        /// being awaited is not missed. The argument is the 1-based slot and channel; slot index 2
        /// and channel index 0 give "3,1". When this is called on its own, the handler stays hooked
        /// until a response removes it.
        /// </summary>
        public async Task SendCmdExecZeroCancel()
        {
            mainVM.MainControl.ComRACentral.ComResE01Recieved += ComRACentral_ComResE01Recieved;

            await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.E01, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString(), 300000);
        }

        /// <summary>
        /// Runs once per request because it first unhooks itself on the dispatcher. On NAK it waits
        /// 200 ms and then reads the module execution result status. Only when ResultType is 1 does
        /// it show the channel error text in a dialog; an ACK or any other result shows nothing.
        /// </summary>
        private async void ComRACentral_ComResE01Recieved(object sender, Models.ComRACentral.RecieveCmdResponseEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                mainVM.MainControl.ComRACentral.ComResE01Recieved -= ComRACentral_ComResE01Recieved;
            });

            if (e.Ret == Models.ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                await Task.Delay(200);
                if (mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == 1)
                {
                    string errContent = "";
                    // GetStringErrorCH writes the error text into errContent through the ref
                    // parameter.
                    mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref errContent);
                    UctlModuleExeErrDialogBox dialogBox = null;
                    // The dialog is built inside the dispatcher call. The await on RunAsync
                    // finishes only after the lambda has run, so dialogBox is set before
                    // ShowDialogAsync is called.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(mainVM);
                    });

                    // Title and status text come from resource keys. Execution resumes only after
                    // the dialog closes, and then the box is disposed.
                    await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ZeroCancel_"), ResourceLoader.GetForViewIndependentUse().GetString("Failed"),
                                                      errContent);

                    dialogBox.Dispose();
                    errContent = null;

                }
            }
            // Reached on both ACK and NAK.
            ExecFlag = false;
        }
    }
}
