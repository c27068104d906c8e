/*
 * Keeps the UI-bound settings of one RA30_104 channel in step with its Modules.Channel model and
 * sends user edits to the device. Each bindable setter stores the value and then calls a matching
 * *Changed method. That method builds an M04 command from SlotNoForView, ChNoForView and one
 * filled field, sends it through MainControl.ComRACentral, refreshes the view on a NAK reply, and
 * forwards the value through BatchChenge when batch change is on. Changes raised by the model and
 * its ConversionSetting flow the other way: they are copied into these properties on the
 * Dispatcher while Suspended holds an entry, which makes the *Changed methods return before
 * sending. Jogdial and input-panel handlers divide RFine and CALValue by the conversion gain,
 * adjust or truncate in those base units, and multiply back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using static Omniace.Modules.ModuleRA30_104Channel;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Dispatcher and MainControl are used without null checks by the model handlers and the
    /// *Changed methods, so both must be set before Channel raises events or a bound property is
    /// edited.
    /// </summary>
    public class ChannelRA30_104 : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Called after a NAK reply and on a WaveInversion change so the owner can redraw from the
        /// model; the *Changed methods skip it when it is unset.
        /// </summary>
        public delegate void UpdateViewDelegate();
        /// <summary>
        /// Receives the column and the new value so the owner can apply the same edit to other
        /// channels; the *Changed methods call it after sending, whatever the reply was.
        /// </summary>
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_104ViewModel.ColIndex tartget, object value);

        /// <summary>
        /// Returns InputRange2VrmsItems when BV is BV2Vrms and InputRange0_5VrmsItems for any other
        /// BV. It is typed object, so callers cast it to List&lt;InputRangeRA30_104&gt;, as
        /// UpdateInputRange does.
        /// </summary>
        public object InputRangeItems
        {
            get
            {
                if (BV == BVEnum.BV2Vrms)
                    return InputRange2VrmsItems;
                else
                    return InputRange0_5VrmsItems;
            }
        }
        public List<InputRangeRA30_104> InputRange0_5VrmsItems { get; set; }
        public List<InputRangeRA30_104> InputRange2VrmsItems { get; set; }

        /// <summary>
        /// Detaches both handlers so the model's events no longer reach this view model; the
        /// Channel reference itself stays set.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
                if (Channel.ConversionSetting != null)
                    Channel.ConversionSetting.PropertyChanged -= ConversionSetting_PropertyChanged;
            }
        }

        /// <summary>
        /// Model-driven updates and jogdial adjustments run their work through this dispatcher, so
        /// the property writes happen on its thread.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        public MainControl MainControl { get; set; }

        private Modules.Channel _Channel;

        public Modules.Channel Channel
        {
            get { return _Channel; }
            set
            {
                // The old model and its ConversionSetting are unsubscribed before replacement, so
                // events from a previous channel stop updating this view model.
                if (_Channel != null)
                {
                    Channel.PropertyChanged -= Channel_PropertyChanged;
                    if (Channel.ConversionSetting != null)
                        Channel.ConversionSetting.PropertyChanged -= ConversionSetting_PropertyChanged;
                }

                _Channel = value;

                if (_Channel != null)
                {
                    // Only the ConversionSetting present at assignment time is subscribed; its
                    // ConversionType and ConversionGain events drive the format and value refresh
                    // below.
                    Channel.PropertyChanged += Channel_PropertyChanged;
                    if (Channel.ConversionSetting != null)
                        Channel.ConversionSetting.PropertyChanged += ConversionSetting_PropertyChanged;
                }
            }
        }


        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }
        /// <summary>
        /// These two texts form the first two comma-separated fields of every M04 command sent
        /// here.
        /// </summary>
        public string SlotNoForView { get; set; }
        public string ChNoForView { get; set; }
        public string ChNumberText { get; set; }

        private bool _IsBacthChange;

        public bool IsBatchChange
        {
            get { return _IsBacthChange; }
            set
            {
                // The *Changed call runs even when SetProperty reports no change, so assigning the
                // same value still acts unless Suspended holds an entry. The same holds for every
                // setter below that calls a *Changed method.
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }

        private int _Group;

        public int Group
        {
            get { return _Group; }
            set
            {
                SetProperty(ref _Group, value);
                GroupChanged();
            }
        }

        private InputEnum _Input;

        public InputEnum Input
        {
            get { return _Input; }
            set
            {
                SetProperty(ref _Input, value);
                InputChanged();
            }
        }

        /// <summary>
        /// Starts at BV2Vrms, so InputRangeItems yields the 2 Vrms list until the model reports its
        /// BV.
        /// </summary>
        private BVEnum _BV = BVEnum.BV2Vrms;

        public BVEnum BV
        {
            get { return _BV; }
            set
            {
                SetProperty(ref _BV, value);
                BVChanged();
            }
        }

        private CALEnum _CAL;

        public CALEnum CAL
        {
            get { return _CAL; }
            set
            {
                SetProperty(ref _CAL, value);
                CALChanged();
            }
        }


        /// <summary>
        /// Default of 1000 matches the Int32 input type that CALValueType starts with.
        /// </summary>
        private double _CALValue = 1000;

        public double CALValue
        {
            get { return _CALValue; }
            set
            {
                SetProperty(ref _CALValue, value);
                CALValueChanged();
            }
        }

        /// <summary>
        /// Typed object because it receives an int when no conversion is set and a double
        /// otherwise.
        /// </summary>
        private object _CALValueUpperLimit;

        public object CALValueUpperLimit
        {
            get { return _CALValueUpperLimit; }
            set { SetProperty(ref _CALValueUpperLimit, value); }
        }

        private object _CALValueLowerLimit;

        public object CALValueLowerLimit
        {
            get { return _CALValueLowerLimit; }
            set { SetProperty(ref _CALValueLowerLimit, value); }
        }

        private string _CALValueFormat;

        public string CALValueFormat
        {
            get { return _CALValueFormat; }
            set { SetProperty(ref _CALValueFormat, value); }
        }

        private UctlInputValueBox.InputValueTypeEnum _CALValueType = UctlInputValueBox.InputValueTypeEnum.Int32;

        public UctlInputValueBox.InputValueTypeEnum CALValueType
        {
            get { return _CALValueType; }
            set { SetProperty(ref _CALValueType, value); }
        }

        private int _CALValueDecimalPlace;

        public int CALValueDecimalPlace
        {
            get { return _CALValueDecimalPlace; }
            set { SetProperty(ref _CALValueDecimalPlace, value); }
        }

        private UctlInputValuePanel.SIPrefixesEnum _CALValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.μ;

        public UctlInputValuePanel.SIPrefixesEnum CALValueSIPrefixes
        {
            get { return _CALValueSIPrefixes; }
            set { SetProperty(ref _CALValueSIPrefixes, value); }
        }

        /// <summary>
        /// Starting range; once it changes, InputRangeChanged keeps InputRangeSelectedIndex
        /// pointing at its list position.
        /// </summary>
        private InputRangeEnum _InputRange = InputRangeEnum.G80000_20000;

        public InputRangeEnum InputRange
        {
            get { return _InputRange; }
            set
            {
                SetProperty(ref _InputRange, value);
                InputRangeChanged();
            }
        }


        /// <summary>
        /// Starting position in whichever list InputRangeItems returns.
        /// </summary>
        private int _InputRangeSelectedIndex = 5; 

        public int InputRangeSelectedIndex
        {
            get { return _InputRangeSelectedIndex; }
            set
            {
                SetProperty(ref _InputRangeSelectedIndex, value);
                // When the UI picks an entry, InputRangeSelectedIndexChanged sets InputRange from
                // the list, and that setter sends the range command.
                InputRangeSelectedIndexChanged();
            }
        }

        private LowpassFilterEnum _LowpassFilter;

        public LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set
            {
                SetProperty(ref _LowpassFilter, value);
                LowpassFilterChanged();
            }
        }

        private double _RFine;

        public double RFine
        {
            get { return _RFine; }
            set
            {
                SetProperty(ref _RFine, value);
                RFineChanged();
            }
        }

        private double _RFineUpperLimit;

        public double RFineUpperLimit
        {
            get { return _RFineUpperLimit; }
            set { SetProperty(ref _RFineUpperLimit, value); }
        }

        private double _RFineLowerLimit;

        public double RFineLowerLimit
        {
            get { return _RFineLowerLimit; }
            set { SetProperty(ref _RFineLowerLimit, value); }
        }

        private string _RFineFormat;

        public string RFineFormat
        {
            get { return _RFineFormat; }
            set { SetProperty(ref _RFineFormat, value); }
        }

        /// <summary>
        /// Starts at one decimal place, the same value a ConversionType change picks when there is
        /// no conversion.
        /// </summary>
        private int _RFineDecimalPlace = 1;

        public int RFineDecimalPlace
        {
            get { return _RFineDecimalPlace; }
            set { SetProperty(ref _RFineDecimalPlace, value); }
        }

        private UctlInputValuePanel.SIPrefixesEnum _RFineSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.μ;

        public UctlInputValuePanel.SIPrefixesEnum RFineSIPrefixes
        {
            get { return _RFineSIPrefixes; }
            set { SetProperty(ref _RFineSIPrefixes, value); }
        }


        private string _Unit;

        public string Unit
        {
            get { return _Unit; }
            set { SetProperty(ref _Unit, value); }
        }

        /// <summary>
        /// Used as a nesting counter, not for its values. Each model-driven update adds an entry
        /// and then removes one, and while Count is above zero the *Changed methods return without
        /// sending. All entries are true, so RemoveAt(0) removing the first rather than the last
        /// one makes no difference.
        /// </summary>
        public List<bool> Suspended { get; set; } = new List<bool>();
        public UpdateViewDelegate UpdateView;
        public BatchChengeDelegate BatchChenge;

        #region イベントハンドラー
        /// <summary>
        /// The work runs through the Dispatcher, so RFine is read and written on the dispatcher's
        /// thread.
        /// </summary>
        public async void RFine_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // RFine is kept in display units; dividing by the gain gives the base value the
                // step table and limits apply to, and decimal is used for the division.
                var p = (double)((decimal)RFine / (decimal)Channel.ConversionSetting.GetGain());

                // デルタ値の計算
                var delta = Modules.ModuleRA30_104Channel.RFineOneStepValue[(int)((ModuleRA30_104Channel)Channel).InputRange + ((int)BV * 6)];

                // The table holds six entries per BV value and is indexed by the model's
                // InputRange plus BV times 6; for example, range 2 with BV 1 reads entry 8. Steps
                // smaller than 0.1 are raised to 0.1.
                if (delta < 0.1)
                    delta = 0.1;

                // Coarse mode moves 100 steps per detent: with a step of 0.1 and e.Delta of 3, p
                // moves by 30.
                var unit = delta;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                    unit *= 100.0;

                p += e.Delta * unit;

                // 上下限値の補正
                if (p < Modules.ModuleRA30_104Channel.BaseRFineLowerLimit)
                    p = Modules.ModuleRA30_104Channel.BaseRFineLowerLimit;
                else if (p > Modules.ModuleRA30_104Channel.BaseRFineUpperLimit)
                    p = Modules.ModuleRA30_104Channel.BaseRFineUpperLimit;

                // The value is clamped before RoundNum receives it together with the step and the
                // turn direction.
                p = Utility.RoundNum(p, delta, e.Delta);
                // Multiplying by the gain returns to display units; setting RFine calls
                // RFineChanged, which sends the value.
                RFine = (double)((decimal)p * (decimal)Channel.ConversionSetting.GetGain());
            });
        }


        /// <summary>
        /// Only an Enter result changes RFine. The base value is truncated to one decimal place:
        /// with gain 2 and input 7.37, the base 3.685 times 10 is 36.85, truncated to 36, then 3.6,
        /// and times 2 gives 7.2. Truncation goes toward zero, so -3.685 becomes -3.6.
        /// </summary>
        public void RFine_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                RFine = (double)(Math.Truncate((decimal)(double)r.InputValue / (decimal)Channel.ConversionSetting.GetGain() * 10) / 10 * (decimal)Channel.ConversionSetting.GetGain());
        }

        /// <summary>
        /// Unlike RFine, the step is a fixed 1 base unit (100 in coarse mode), the value is clamped
        /// to the BaseCalValue limits, and no rounding is applied.
        /// </summary>
        public async void CALValue_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                var p = (double)((decimal)CALValue / (decimal)Channel.ConversionSetting.GetGain());

                // デルタ値の計算
                var delta = 1.0;

                var unit = delta;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                    unit *= 100.0;

                p += e.Delta * unit;

                // 上下限値の補正
                if (p < Modules.ModuleRA30_104Channel.BaseCalValueLowerLimit)
                    p = Modules.ModuleRA30_104Channel.BaseCalValueLowerLimit;
                else if (p > Modules.ModuleRA30_104Channel.BaseCalValueUpperLimit)
                    p = Modules.ModuleRA30_104Channel.BaseCalValueUpperLimit;

                // Back in display units; the setter calls CALValueChanged, which sends the value.
                CALValue = (double)((decimal)p * (decimal)Channel.ConversionSetting.GetGain());
            });
        }

        /// <summary>
        /// Only an Enter result changes CALValue. An Int32 box stores the value as entered, without
        /// the gain. A Double box truncates the base value to a whole number: with gain 0.5 and
        /// input 12.3, the base 24.6 becomes 24, and 24 times 0.5 gives 12.
        /// </summary>
        public void CALValue_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                if (box.InputValueType == UctlInputValueBox.InputValueTypeEnum.Int32)
                    CALValue = (int)r.InputValue;
                else if (box.InputValueType == UctlInputValueBox.InputValueTypeEnum.Double)
                    CALValue = (double)(Math.Truncate((decimal)(double)r.InputValue / (decimal)Channel.ConversionSetting.GetGain()) * (decimal)Channel.ConversionSetting.GetGain());
            }
        }
        #endregion

        #region チャネル情報イベントハンドラー
        /// <summary>
        /// チャネル情報をUIへ反映
        /// </summary>

        async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each case copies one model value into the matching property inside a Dispatcher call
            // and wraps it in a Suspended entry, so the setter's *Changed method does not send it
            // back. Property names are compared as strings, and names not listed are ignored.
            switch (e.PropertyName)
            {
                case "BV":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        BV = ((ModuleRA30_104Channel)Channel).BV;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "CAL":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        // CAL is read through GetCalOnWaveInversion. CALChanged swaps Plus and
                        // Minus when WaveInversion is set, so this property holds the shown side
                        // and the device receives the swapped one.
                        CAL = ((ModuleRA30_104Channel)Channel).GetCalOnWaveInversion();
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "CALValue":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        CALValue = Convert.ToDouble(((ModuleRA30_104Channel)Channel).GetCALValue());
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "CalValueUpperLimit":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        // With no conversion (None) the limits are integers, to match the Int32 input
                        // box. Other conversion types keep them as doubles.
                        if(Channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
                            CALValueUpperLimit = (int)((ModuleRA30_104Channel)Channel).CalValueUpperLimit;
                        else
                            CALValueUpperLimit = (double)((ModuleRA30_104Channel)Channel).CalValueUpperLimit;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "CalValueLowerLimit":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        if (Channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
                            CALValueLowerLimit = (int)((ModuleRA30_104Channel)Channel).CalValueLowerLimit;
                        else
                            CALValueLowerLimit = (double)((ModuleRA30_104Channel)Channel).CalValueLowerLimit;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "InputRange":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        // The InputRange setter also moves InputRangeSelectedIndex, because
                        // InputRangeChanged does that before it checks Suspended.
                        InputRange = ((ModuleRA30_104Channel)Channel).InputRange;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "LowpassFilter":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        LowpassFilter = ((ModuleRA30_104Channel)Channel).LowpassFilter;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "RFine":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        RFine = ((ModuleRA30_104Channel)Channel).GetRFine();
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "RFineUpperLimit":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        RFineUpperLimit = ((ModuleRA30_104Channel)Channel).RFineUpperLimit;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "RFineLowerLimit":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        RFineLowerLimit = ((ModuleRA30_104Channel)Channel).RFineLowerLimit;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "UnitText":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        // A unit change also refreshes the SI prefix of both the CAL and RFine
                        // inputs from the model.
                        Unit = ((ModuleRA30_104Channel)Channel).UnitText;
                        CALValueSIPrefixes = Channel.ValueSIPrefixes;
                        RFineSIPrefixes = Channel.ValueSIPrefixes;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "WaveInversion":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        // A WaveInversion change only asks the owner to redraw; RFine and CAL are
                        // not re-read here.
                        UpdateView();
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "IsBatchChange":
                    // Unlike the other cases, this one runs on the thread that raised the event,
                    // without going through the Dispatcher.
                    Suspended.Add(true);
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended.RemoveAt(0);
                    break;
                case "Input":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        Input = ((ModuleRA30_104Channel)Channel).Input;
                        Suspended.RemoveAt(0);
                    });
                    break;
            }
        }
        /// <summary>
        /// 換算情報をUIへ反映
        /// </summary>

        async void ConversionSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both cases re-read RFine and CALValue from the model, since the shown values depend
            // on the conversion; a ConversionGain change keeps the formats and input type.
            switch (e.PropertyName)
            {
                case "ConversionType":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);

                        // No conversion uses one decimal place for RFine and a whole number for CAL;
                        // other conversion types use four. The values are read again afterwards so
                        // they are shown in the new format.
                        RFineFormat = (Channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None ? "F1" : "F4");
                        RFineDecimalPlace = (Channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None ? 1 : 4);
                        RFine = ((ModuleRA30_104Channel)Channel).GetRFine();

                        CALValueType = Channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None ? UctlInputValueBox.InputValueTypeEnum.Int32 : UctlInputValueBox.InputValueTypeEnum.Double;
                        CALValueFormat = (Channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None ? "F0" : "F4");
                        CALValueDecimalPlace = (Channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None ? 0 : 4);
                        CALValue = Convert.ToDouble(((ModuleRA30_104Channel)Channel).GetCALValue());

                        Suspended.RemoveAt(0);
                    });
                    break;
                case "ConversionGain":
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        // Re-reading under suspension updates the display for the new gain without
                        // sending anything to the device.
                        RFine = ((ModuleRA30_104Channel)Channel).GetRFine();
                        CALValue = Convert.ToDouble(((ModuleRA30_104Channel)Channel).GetCALValue());
                        Suspended.RemoveAt(0);
                    });
                    break;
            }
        }
        #endregion

        #region ViewModelに加えられた変更情報をHARMONIE側に反映
        /// <summary>
        /// M04 carries ten comma-separated fields, counted here from 1: slot, channel, an unused
        /// third, then range 4, input 5, filter 6, CAL 7, CAL value 8, RFine 9 and BV 10. Each
        /// *Changed method fills only its own field and leaves the rest empty. This method fills
        /// field 5 with the Input enum value.
        /// </summary>
        async void InputChanged()
        {
            if (Suspended.Count > 0)
                return;

            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, SlotNoForView + "," + ChNoForView + ",,,"
                + (int)Input + ",,,,,");

            // On NAK the view model keeps the rejected value until UpdateView lets the owner
            // redraw from the model.
            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
                UpdateView?.Invoke();

            // Forwarding to other channels happens whatever the reply was.
            if (IsBatchChange)
                BatchChenge(UctlSettingChListRA30_104ViewModel.ColIndex.Input, Input);
        }

        /// <summary>
        /// BV goes in the tenth field.
        /// </summary>
        async void BVChanged()
        {
            if (Suspended.Count > 0)
                return;

            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, SlotNoForView + "," + ChNoForView + ",,,,,,,," + (int)BV);

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
                UpdateView?.Invoke();

            if (IsBatchChange)
                BatchChenge(UctlSettingChListRA30_104ViewModel.ColIndex.BV, BV);
        }

        /// <summary>
        /// CAL goes in the seventh field. With WaveInversion set, Plus and Minus are swapped before
        /// sending, and any other value passes through unchanged.
        /// </summary>
        async void CALChanged()
        {
            if (Suspended.Count > 0)
                return;
            
            var cal = CAL;

            if (Channel.WaveInversion)
            {
                if (CAL == CALEnum.Minus)
                    cal = CALEnum.Plus;
                else if (CAL == CALEnum.Plus)
                    cal = CALEnum.Minus;
            }

            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, SlotNoForView + "," + ChNoForView + ",,,,," + (int)cal + ",,,");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
                UpdateView?.Invoke();

            // The unswapped view value is forwarded, so other channels receive what the user
            // selected.
            if (IsBatchChange)
                BatchChenge(UctlSettingChListRA30_104ViewModel.ColIndex.CAL, CAL);

        }

        /// <summary>
        /// The CAL value is divided by the gain and written with the invariant culture, so the
        /// eighth field always uses a dot as the decimal separator. The lambda reads CALValue when
        /// it runs, so the value current at that time is sent.
        /// </summary>
        async void CALValueChanged()
        {
            if (Suspended.Count > 0)
                return;

            //スレッドを間引く
            Utility.ThinOut(async () =>
            {
                var p = (double)((decimal)CALValue / (decimal)Channel.ConversionSetting.GetGain());

                var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, SlotNoForView + "," + ChNoForView + ",,,,,,"
                    + p.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",,");

                if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
                    UpdateView?.Invoke();

                if (IsBatchChange)
                    BatchChenge(UctlSettingChListRA30_104ViewModel.ColIndex.CALValue, CALValue);
            });
        }

        /// <summary>
        /// The list position is synced first and even while suspended, so a model-driven range
        /// change still moves the selection. InputRange then goes in the fourth field.
        /// </summary>
        async void InputRangeChanged()
        {
            UpdateInputRangeSelectedIndex(InputRange);

            if (Suspended.Count > 0)
                return;

            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, SlotNoForView + "," + ChNoForView + ",,"
                + (int)InputRange + ",,,,,,");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
                UpdateView?.Invoke();

            if (IsBatchChange)
                BatchChenge(UctlSettingChListRA30_104ViewModel.ColIndex.InputRange, InputRange);
        }

        /// <summary>
        /// Reached when the UI selects an entry; UpdateInputRange turns it into an InputRange
        /// change, which sends the command.
        /// </summary>
        void InputRangeSelectedIndexChanged()
        {
            if (Suspended.Count > 0)
                return;

            UpdateInputRange();
        }

        /// <summary>
        /// The filter enum value goes in the sixth field.
        /// </summary>
        async void LowpassFilterChanged()
        {
            if (Suspended.Count > 0)
                return;

            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, SlotNoForView + "," + ChNoForView + ",,,,"
                + (int)LowpassFilter + ",,,,");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
                UpdateView?.Invoke();

            if (IsBatchChange)
                BatchChenge(UctlSettingChListRA30_104ViewModel.ColIndex.LowpassFilter, LowpassFilter);
        }

        /// <summary>
        /// The base value goes in the ninth field, and its sign is flipped when WaveInversion is
        /// set, while RFine itself and the batch value keep the shown sign. The lambda reads RFine
        /// when it runs.
        /// </summary>
        async void RFineChanged()
        {
            if (Suspended.Count > 0)
                return;

            //スレッドを間引く
            Utility.ThinOut(async () =>
            {
                var p = (double)((decimal)RFine / (decimal)Channel.ConversionSetting.GetGain()) * (Channel.WaveInversion ? -1 : 1);

                var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, SlotNoForView + "," + ChNoForView + ",,,,,,,"
                    + p.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",");

                if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
                    UpdateView?.Invoke();

                if (IsBatchChange)
                    BatchChenge(UctlSettingChListRA30_104ViewModel.ColIndex.RFine, RFine);
            });
        }
        #endregion

        #region コントロール別処理
        /// <summary>
        /// Writing the model makes it raise IsBatchChange, which lands back here under suspension,
        /// so the round trip stops after one pass.
        /// </summary>
        void IsBatchChangeChanged()
        {
            if (Suspended.Count > 0)
                return;

            if (Channel == null)
                return;

            Channel.IsBatchChange = IsBatchChange;
        }

        /// <summary>
        /// Group only updates the model; no command is sent.
        /// </summary>
        void GroupChanged()
        {
            if (Suspended.Count > 0)
                return;

            Channel.Group = Group;
        }
        #endregion

        #region 入力範囲
        /// <summary>
        /// Picks the range at the selected position in the current list; the index must lie within
        /// that list.
        /// </summary>
        private void UpdateInputRange()
        {
            InputRange = ((List<InputRangeRA30_104>)InputRangeItems)[InputRangeSelectedIndex].InputRange;
        }


        /// <summary>
        /// A range that is not in the list selects position 0, and a null or empty list leaves the
        /// index unchanged. Suspending stops the index setter from calling UpdateInputRange, which
        /// would set InputRange again and send a second command.
        /// </summary>
        private void UpdateInputRangeSelectedIndex(InputRangeEnum inputRange)
        {
            if (InputRangeItems == null || ((List<InputRangeRA30_104>)InputRangeItems).Count == 0)
                return;

            int i = ((List<InputRangeRA30_104>)InputRangeItems).FindIndex(n => n.InputRange == inputRange);

            Suspended.Add(true);

            InputRangeSelectedIndex = (i < 0 ? 0 : i);
            Suspended.RemoveAt(0);
        }
        #endregion
    }
}
