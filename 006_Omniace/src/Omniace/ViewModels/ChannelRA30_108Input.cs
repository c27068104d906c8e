/*
 * Presents one input channel of an RA30_108 module as a bindable row for a settings list, and
 * keeps its fields in step with a Channel model in both directions. When the UI changes a field,
 * the matching *Changed method sends one M08 command through MainControl.ComRACentral. It asks the
 * view to redraw if the reply is NAK, and passes the value to BatchChenge when batch mode is on.
 * When the model raises PropertyChanged, the value is copied back with Suspended set, so the
 * *Changed methods return early and nothing is echoed to the device. Dispatcher, MainControl and
 * Channel must be set before either path runs.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public class ChannelRA30_108Input : BindableBase
    {

        /// <summary>
        /// Invoked, when assigned, after the device answers NAK to a setting command, so the owner
        /// can redraw the row.
        /// </summary>
        public delegate void UpdateViewDelegate();
        public UpdateViewDelegate UpdateView;

        /// <summary>
        /// Called for every field edit made while IsBatchChange is true, with the column and the
        /// new value. It is invoked without a null check, so it must be assigned before batch mode
        /// can be switched on.
        /// </summary>
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_108InputViewModel.ColIndex tartget, object value);
        public BatchChengeDelegate BatchChenge;

        /// <summary>
        /// Detaches from the current Channel so the model no longer calls into this row; the
        /// Channel reference itself is kept.
        /// </summary>
        public void Dispose()
        {
            if (null != Channel)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }

        /// <summary>
        /// While true, the *Changed methods return before sending anything. It is raised only
        /// around copies from the model, so those copies are not sent back to the device.
        /// </summary>
        public bool Suspended { get; set; } = false;

        public CoreDispatcher Dispatcher { get; set; } = null;
        public MainControl MainControl { get; set; } = null;

        Channel _Channel = null;

        public Channel Channel
        {
            get { return _Channel; }
            // Moves the PropertyChanged subscription from the old channel to the new one, so only
            // one channel feeds this row at a time; assigning null just unsubscribes.
            set
            {
                if (null != _Channel)
                {
                    _Channel.PropertyChanged -= Channel_PropertyChanged;
                }

                _Channel = value;

                if (null != _Channel)
                {
                    _Channel.PropertyChanged += Channel_PropertyChanged;
                }
            }
        }

        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }
        /// <summary>
        /// Slot and channel numbers as text, used as the first two fields of every M08 command.
        /// </summary>
        public string SlotNoForView { get; set; }
        public string ChNoForView { get; set; }

        // さまざまなサイズにする必要があるため、string型でUIにバインド（SettingWindowのgridの幅が変更されない動作を回避するため）
        public string ChNumberText { get; set; }

        bool _IsBacthChange;

        public bool IsBatchChange
        {
            get { return _IsBacthChange; }
            // The *Changed method runs even when SetProperty finds the value unchanged, so
            // assigning the same value again still sends a command.
            set { SetProperty(ref _IsBacthChange, value); IsBatchChangeChanged(); }
        }

        int _Group;

        public int Group
        {
            get { return _Group; }
            set { SetProperty(ref _Group, value); GroupChanged(); }
        }

        ModuleRA30_108Channel.InputEnum _Input;

        public ModuleRA30_108Channel.InputEnum Input
        {
            get { return _Input; }
            set { SetProperty(ref _Input, value); InputChanged(); }
        }

        ModuleRA30_108Channel.InputVoltEnum _InputVolt;

        public ModuleRA30_108Channel.InputVoltEnum InputVolt
        {
            get { return _InputVolt; }
            set { SetProperty(ref _InputVolt, value); InputVoltChanged(); }
        }

        /// <summary>
        /// Threshold is a percentage of Channel.Max, and the jog dial clamps it to -40..40. The
        /// double fields hold the same value and its limits in converted channel units.
        /// </summary>
        int _Threshold;

        double _ThresholdForView, _ThresholdMax, _ThresholdMin;
        string _ThresholdUnit = string.Empty;

        public int Threshold
        {
            get { return _Threshold; }
            // UpdateThresholdForView runs before ThresholdChanged, so the displayed value is
            // current even when Suspended skips the command.
            set { SetProperty(ref _Threshold, value); UpdateThresholdForView(); ThresholdChanged(); }
        }

        public double ThresholdForView
        {
            get { return _ThresholdForView; }
            set { SetProperty(ref _ThresholdForView, value); }
        }

        public double ThresholdMax
        {
            get { return _ThresholdMax; }
            set { SetProperty(ref _ThresholdMax, value); }
        }

        public double ThresholdMin
        {
            get { return _ThresholdMin; }
            set { SetProperty(ref _ThresholdMin, value); }
        }

        public string ThresholdUnit
        {
            get { return _ThresholdUnit; }
            set { SetProperty(ref _ThresholdUnit, value); }
        }

        int _Hysteresis;

        public int Hysteresis
        {
            get { return _Hysteresis; }
            set { SetProperty(ref _Hysteresis, value); HysteresisChanged(); }
        }

        ModuleRA30_108Channel.LowpassFilterEnum _LowpassFilter;

        public ModuleRA30_108Channel.LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set { SetProperty(ref _LowpassFilter, value); LowpassFilterChanged(); }
        }

        /// <summary>
        /// Steps Threshold by the dial delta, times 10 in coarse mode, and clamps the result to
        /// -40..40. For example, Threshold 35 with a coarse delta of +1 gives 45, which is clamped
        /// to 40.
        /// </summary>
        public async void Threshold_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int delta = Threshold;
                int m = 1;

                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    m = 10;
                }

                delta += e.Delta * m;

                if (delta < -40)
                {
                    delta = -40;
                }
                else if (delta > 40)
                {
                    delta = +40;
                }

                // Goes through the setter, so the new value is shown and also sent to the device.
                Threshold = delta;
                return;
            });
        }

        /// <summary>
        /// Converts an entered value in channel units back into the percentage, reversing
        /// UpdateThresholdForView. With Offset 0, Scale 1 and Max 10, entering 2.05 gives 20.5,
        /// which the int cast truncates to 20. Results other than Enter are ignored.
        /// </summary>
        public void Threshold_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (UctlInputValuePanel.Result.ResultTypeEnum.Enter == r.ResultType)
            {
                Threshold = (int)(((decimal)(double)r.InputValue - (decimal)Channel.ConversionOffset) / (decimal)Channel.ConversionScale / (decimal)Channel.Max * 100);
            }
        }

        #region Handlers for Channel

        async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each model change is copied into the matching property on the Dispatcher with
            // Suspended set, so the setter updates the binding without calling back to the device.
            switch (e.PropertyName)
            {
                case nameof(ModuleRA30_108Channel.InputVolt):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        // Channel must be a ModuleRA30_108Channel for these cases; otherwise the
                        // cast throws.
                        InputVolt = ((ModuleRA30_108Channel)Channel).InputVolt;
                        Suspended = false;
                        return;
                    });
                    break;

                case nameof(ModuleRA30_108Channel.Threshold):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        Threshold = ((ModuleRA30_108Channel)Channel).Threshold;
                        Suspended = false;
                        return;
                    });
                    break;

                case nameof(ModuleRA30_108Channel.Hysteresis):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        Hysteresis = ((ModuleRA30_108Channel)Channel).Hysteresis;
                        Suspended = false;
                        return;
                    });
                    break;

                case nameof(ModuleRA30_108Channel.LowpassFilter):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        LowpassFilter = ((ModuleRA30_108Channel)Channel).LowpassFilter;
                        Suspended = false;
                        return;
                    });
                    break;

                case nameof(Channel.ConversionScale):
                case nameof(Channel.ConversionOffset):
                    // Only the converted display values depend on scale and offset, so Threshold
                    // itself is left alone and nothing is sent.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        UpdateThresholdForView();
                        return;
                    });
                    break;

                case nameof(Channel.IsBatchChange):
                    // Unlike the other cases, this copy runs directly on the thread that raised
                    // the event, not through Dispatcher.
                    Suspended = true;
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended = false;
                    break;

                case nameof(ModuleRA30_108Channel.Input):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        Input = ((ModuleRA30_108Channel)Channel).Input;
                        Suspended = false;
                        return;
                    });
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Pushes the UI's batch flag down to the model; a null Channel is skipped.
        /// </summary>
        void IsBatchChangeChanged()
        {
            if (Suspended)
            {
                return;
            }

            if (null == Channel)
            {
                return;
            }

            Channel.IsBatchChange = IsBatchChange;
        }

        /// <summary>
        /// Writes the group only to the model; no device command is sent for it.
        /// </summary>
        void GroupChanged()
        {
            if (Suspended)
            {
                return;
            }

            Channel.Group = Group;
        }

        /// <summary>
        /// Suspended is checked before the first await, so the guard still holds for the
        /// synchronous setter call made in Channel_PropertyChanged, even though this method is
        /// async.
        /// </summary>
        async void InputChanged()
        {
            if (Suspended)
            {
                return;
            }

            // The command carries nine comma-separated fields: slot, channel, then seven
            // positional fields with only one filled. Input is the fifth field here, and every
            // other field is left empty.
            if (Models.ComRACentral.CmdResult.Result.NAK == (await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",,,"+ (int)Input+",,,,")).Ret)
            {
                UpdateView?.Invoke();
            }

            // Batch forwarding happens whatever the device answered.
            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_108InputViewModel.ColIndex.Input, Input);
            }
        }

        async void InputVoltChanged()
        {
            if (Suspended)
            {
                return;
            }

            // InputVolt goes in the fourth of the nine fields.
            if (Models.ComRACentral.CmdResult.Result.NAK == (await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",,"+ (int)InputVolt + ",,,,,")).Ret)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_108InputViewModel.ColIndex.InputVolt, InputVolt);
            }
        }

        async void ThresholdChanged()
        {
            if (Suspended)
            {
                return;
            }

            // Threshold goes in the seventh of the nine fields.
            if (Models.ComRACentral.CmdResult.Result.NAK == (await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",,,,," + Threshold + " ,,")).Ret)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_108InputViewModel.ColIndex.Threshold, Threshold);
            }
        }

        async void HysteresisChanged()
        {
            if (Suspended)
            {
                return;
            }

            // Hysteresis goes in the eighth of the nine fields.
            if (Models.ComRACentral.CmdResult.Result.NAK == (await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",,,,,," + Hysteresis + ",")).Ret)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_108InputViewModel.ColIndex.Hysteresis, Hysteresis);
            }
        }

        async void LowpassFilterChanged()
        {
            if (Suspended)
            {
                return;
            }

            // LowpassFilter goes in the sixth of the nine fields.
            if (Models.ComRACentral.CmdResult.Result.NAK == (await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",,,,"+ (int)LowpassFilter + ",,,")).Ret)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_108InputViewModel.ColIndex.LowpassFilter, LowpassFilter);
            }
        }

        /// <summary>
        /// Derives display values in channel units and needs a non-null Channel. For example, Max
        /// 10, Scale 1, Offset 0 and Threshold 20 give ThresholdForView 2.0. The limits use 0.4,
        /// matching the dial's limit of 40, so Max 10 gives ThresholdMax 4.0 and Min -10 gives
        /// ThresholdMin -4.0.
        /// </summary>
        void UpdateThresholdForView()
        {
            ThresholdForView = (double)((decimal)Channel.Max * (decimal)Channel.ConversionScale * Threshold / 100 + (decimal)Channel.ConversionOffset);
            ThresholdMax = (double)((decimal)Channel.Max * (decimal)Channel.ConversionScale * 0.4m + (decimal)Channel.ConversionOffset);
            ThresholdMin = (double)((decimal)Channel.Min * (decimal)Channel.ConversionScale * 0.4m + (decimal)Channel.ConversionOffset);
            ThresholdUnit = Channel.UnitText;
        }
    }
}
