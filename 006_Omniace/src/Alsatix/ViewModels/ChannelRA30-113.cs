/*
 * View model for one channel of an RA30_113 module, linking a model channel with the editable
 * values bound in a settings list. When the model raises PropertyChanged, the matching local
 * property is refreshed while Suspended is set, so the refresh does not flow back out. When the
 * user edits a value, the setter either writes it to the model (IsBatchChange, Group) or sends an
 * M13 command through MainControl.ComRACentral (InputRange, Input, LowpassFilter). After a
 * command, a NAK reply fires UpdateView, and batch mode passes the new value to BatchChenge so the
 * owner can apply it to other rows.
 */
using System;
using Windows.System;
using Prism.Commands;
using Prism.Mvvm;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public class ChannelRA30_113 : BindableBase
    {
        /// <summary>
        /// Invoked only when the device answers an M13 command with NAK, so the owner can redraw
        /// the view.
        /// </summary>
        public delegate void UpdateViewDelegate();
        public UpdateViewDelegate UpdateView;
        /// <summary>
        /// Receives the column and the new value whenever a setting is edited while IsBatchChange
        /// is true; it is invoked without a null check, so it must be assigned before batch mode is
        /// used.
        /// </summary>
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_113ViewModel.ColIndex tartget, object value);
        public BatchChengeDelegate BatchChenge;

        private Modules.Channel _Channel = null;

        private bool _IsBacthChange = false;
        private int _Group;
        private Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum _InputRange;
        private Modules.ModuleRA30_113Channel.RA30_113InputEnum _Input;
        private Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum _LowpassFilter;

        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }

        /// <summary>
        /// True while values are being copied in from the model; every change handler returns early
        /// while it is set, so model-driven updates are not echoed back as commands.
        /// </summary>
        public bool Suspended { get; set; } = false;

        /// <summary>
        /// Used to run model notifications for the three enum settings on the UI thread.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }

        public Models.MainControl MainControl { get; set; }
        public Modules.Channel Channel 
        {
            get { return _Channel; }
            // The handler is detached from the previous channel before the new one is stored, so
            // only the current channel updates this object; Dispose detaches it as well.
            set
            {
                if (_Channel != null)
                {
                    Channel.PropertyChanged -= Channel_PropertyChanged;
                }
                _Channel = value;
                if (_Channel != null)
                {
                    Channel.PropertyChanged += Channel_PropertyChanged;
                }

            }
        }

        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }


        /// <summary>
        /// These strings become the first two comma-separated fields of every M13 payload.
        /// </summary>
        public string SlotNoForView { get; set; }
        public string ChNoForView { get; set; }
        public string ChNumberText { get; set; }

        public bool IsBatchChange
        {
            get { return _IsBacthChange; }
            set
            {
                // The change handler runs even when SetProperty finds the value unchanged.
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }
        public int Group
        {
            get { return _Group; }
            set
            {
                SetProperty(ref _Group, value);
                GroupChanged();
            }
        }
        public Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum InputRange
        {
            get { return _InputRange; }
            set
            {
                SetProperty(ref _InputRange, value);
                InputRangeChanged();
            }
        }
        public Modules.ModuleRA30_113Channel.RA30_113InputEnum Input
        {
            get { return _Input; }
            set
            {
                SetProperty(ref _Input, value);
                InputChanged();
            }
        }
        public Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set
            {
                SetProperty(ref _LowpassFilter, value);
                LowpassFilterChanged();
            }
        }

        /// <summary>
        /// The three enum cases cast Channel to ModuleRA30_113Channel, so Channel must be that type
        /// whenever those properties change. IsBatchChange, by contrast, is copied on the raising
        /// thread without the dispatcher.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "InputRange":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // Suspended brackets the assignment so the setter's change handler skips
                        // sending.
                        Suspended = true;
                        InputRange = ((Modules.ModuleRA30_113Channel)Channel).InputRange;
                        Suspended = false;
                    });
                    break;
                case nameof(Channel.IsBatchChange):
                    Suspended = true;
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended = false;
                    break;
                case "Input":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        Input = ((Modules.ModuleRA30_113Channel)Channel).Input;
                        Suspended = false;
                    });
                    break;
                case "LowpassFilter":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        LowpassFilter = ((Modules.ModuleRA30_113Channel)Channel).LowpassFilter;
                        Suspended = false;
                    });
                    break;
                default:
                    break;
            }
        }

        private void IsBatchChangeChanged()
        {
            if (Suspended)
                return;
            if (Channel == null)
                return;

            // The model is updated directly here; no device command is sent for batch mode.
            Channel.IsBatchChange = IsBatchChange;
        }
        private void GroupChanged()
        {
            if (Suspended)
                return;

            Channel.Group = Group;
        }

        private async void InputRangeChanged()
        {
            if (Suspended)
                return;

            // The payload has six fields, and only the input range field is filled. For example,
            // slot "1", channel "2" and a range whose int value is 3 give "1,2,,3,,".
            var ret = await MainControl.ComRACentral.SendCmdRet(
                Models.ComRACentral.CommandCode.M13,
                $"{SlotNoForView},{ChNoForView},,{((int)InputRange).ToString()},,");

            // The local value is not rolled back on NAK; UpdateView is left to refresh the
            // display.
            if (ret.Ret == Models.ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            // Batch forwarding happens whatever the command result was.
            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_113ViewModel.ColIndex.InputRange, InputRange);
            }
        }

        private async void InputChanged()
        {
            if (Suspended)
                return;

            // Input goes in the fifth field. For slot "1", channel "2" and Input 0, the payload is
            // "1,2,,,0,".
            var ret = await MainControl.ComRACentral.SendCmdRet(
                Models.ComRACentral.CommandCode.M13,
                $"{SlotNoForView},{ChNoForView},,,{((int)Input).ToString()},");
            
            if (ret.Ret == Models.ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_113ViewModel.ColIndex.Input, Input);
            }

        }

        private async void LowpassFilterChanged()
        {
            if (Suspended)
                return;

            // The low-pass filter is the sixth and last field, so there is no trailing comma. For
            // example, value 1 gives "1,2,,,,1".
            var ret = await MainControl.ComRACentral.SendCmdRet(
                Models.ComRACentral.CommandCode.M13,
                $"{SlotNoForView},{ChNoForView},,,,{((int)LowpassFilter).ToString()}");

            if (ret.Ret == Models.ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_113ViewModel.ColIndex.LowpassFilter, LowpassFilter);
            }

        }

    }

    /// <summary>
    /// Pairs an input range value with its display text.
    /// </summary>
    public class InputRangeRA30_113
    {
        public Modules.ModuleRA30_113Channel.RA30_113InputRangeEnum InputRange { get; set; }
        public string InputRangeText { get; set; }
    }

    /// <summary>
    /// Pairs an input value with its display text.
    /// </summary>
    public class InputRA30_113
    {
        public Modules.ModuleRA30_113Channel.RA30_113InputEnum Input { get; set; }
        public string InputText { get; set; }
    }

    /// <summary>
    /// Pairs a low-pass filter value with its display text.
    /// </summary>
    public class LowpassFilterRA30_113
    {
        public Modules.ModuleRA30_113Channel.RA30_113LowpassFilterEnum LowpassFilter { get; set; }
        public string LowpassFilterText { get; set; }
    }

}
