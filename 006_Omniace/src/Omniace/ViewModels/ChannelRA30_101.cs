/*
 * Binds one RA30_101 channel's settings to a view in both directions. When the view sets
 * InputRange, Input, LowpassFilter or AntialiasingFilter, the setter raises change notification.
 * It then sends an M01 command for just that field through MainControl.ComRACentral, asks the view
 * to redraw through UpdateView on a NAK, and passes the change on through BatchChenge when
 * IsBatchChange is on. When the attached Channel raises PropertyChanged, the value is copied back
 * with Suspended set, so the copy updates the view without sending a command. Dispatcher and
 * MainControl must be set before either direction is used.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using System;
using Windows.UI.Xaml;
using static Omniace.Models.ComRACentral;
using static Omniace.Modules.ModuleRA30_101Channel;

namespace Omniace.ViewModels
{
    public class ChannelRA30_101 : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Shared guard: while it is true, every *Changed handler returns at once. Values copied in
        /// from the channel are therefore shown without being sent back to the device or written to
        /// the channel.
        /// </summary>
        public bool Suspended { get; set; }

        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        public Omniace.Models.MainControl MainControl { get; set; }

        Omniace.Modules.Channel _Channel;
        /// <summary>
        /// Moves the PropertyChanged subscription from the old channel to the new one, so only the
        /// current channel feeds this object; assigning null just detaches.
        /// </summary>
        public Omniace.Modules.Channel Channel
        {
            get
            {
                return _Channel;
            }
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

        /// <summary>
        /// Detaches from the current channel's events; the Channel reference itself stays set.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }

        /// <summary>
        /// The names matched are this class's own properties, which share names with the channel's,
        /// so each case copies the same-named value. Each of the first four cases casts Channel to
        /// ModuleRA30_101Channel and assigns on the UI dispatcher inside Suspended, so the setter
        /// updates the view without issuing an M01 command.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(InputRange): await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { Suspended = true; InputRange = ((Omniace.Modules.ModuleRA30_101Channel)Channel).InputRange; Suspended = false; }); break;
                case nameof(Input): await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { Suspended = true; Input = ((Omniace.Modules.ModuleRA30_101Channel)Channel).Input; Suspended = false; }); break;
                case nameof(LowpassFilter): await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { Suspended = true; LowpassFilter = ((Omniace.Modules.ModuleRA30_101Channel)Channel).LowpassFilter; Suspended = false; }); break;
                case nameof(AntialiasingFilter): await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { Suspended = true; AntialiasingFilter = ((Omniace.Modules.ModuleRA30_101Channel)Channel).AntialiasingFilter; Suspended = false; }); break;

                // Copied directly on the raising thread, not through the Dispatcher, but still
                // inside Suspended.
                case nameof(IsBatchChange):
                    {
                        Suspended = true;
                        IsBatchChange = Channel.IsBatchChange;
                        Suspended = false;
                        break;
                    }
            }
        }

        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }

        /// <summary>
        /// SlotNoForView and ChNoForView are written verbatim as the first two fields of every M01
        /// command.
        /// </summary>
        public string SlotNoForView { get; set; }
        public string ChNoForView { get; set; }
        public string ChNumberText { get; set; }

        bool _IsBacthChange;
        public bool IsBatchChange
        {
            get
            {
                return _IsBacthChange;
            }
            set
            {
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }

        /// <summary>
        /// Pushes a change made in the view down to the channel; copies coming from the channel are
        /// suppressed, and a missing channel is skipped.
        /// </summary>
        void IsBatchChangeChanged()
        {
            if (Suspended)
            {
                return;
            }

            if (Channel == null)
            {
                return;
            }

            Channel.IsBatchChange = IsBatchChange;
        }

        int _Group;
        public int Group
        {
            get
            {
                return _Group;
            }
            set
            {
                SetProperty(ref _Group, value);
                GroupChanged();
            }
        }

        /// <summary>
        /// Writes a group change made in the view to the channel unless suppressed.
        /// </summary>
        void GroupChanged()
        {
            if (Suspended)
            {
                return;
            }

            Channel.Group = Group;
        }

        public delegate void UpdateViewDelegate();
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_101ViewModel.ColIndex tartget,object value);

        /// <summary>
        /// UpdateView is raised after a NAK so the view can redraw; BatchChenge receives the column
        /// and the new value whenever IsBatchChange is on.
        /// </summary>
        public UpdateViewDelegate UpdateView;
        public BatchChengeDelegate BatchChenge;

        InputRangeEnum _InputRange;
        public InputRangeEnum InputRange
        {
            get
            {
                return _InputRange;
            }
            set
            {
                SetProperty(ref _InputRange, value);
                InputRangeChanged();
            }
        }

        /// <summary>
        /// Sends a seven-field M01 command with only the fourth field filled, set to the enum's
        /// integer value; the third field is always empty. For example, slot "1", channel "2" and a
        /// range whose value is 3 give "1,2,,3,,,".
        /// </summary>
        async void InputRangeChanged()
        {
            if (Suspended)
            {
                return;
            }

            var CmdResult = await MainControl.ComRACentral.SendCmdRet(CommandCode.M01,
                $"{SlotNoForView},{ChNoForView},,{(int)InputRange},,,");
            // NAK means the device refused the setting; UpdateView, if set, lets the view redraw.
            if (CmdResult.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            // Batch forwarding runs after the reply, whatever it was, and uses the value already
            // stored.
            if (IsBatchChange)
            {
                BatchChenge( UctlSettingChListRA30_101ViewModel.ColIndex.InputRange, InputRange);
            }
        }

        InputEnum _Input;
        public InputEnum Input
        {
            get
            {
                return _Input;
            }
            set
            {
                SetProperty(ref _Input, value);
                InputChanged();
            }
        }

        /// <summary>
        /// Same flow as InputRangeChanged, with the input value in the fifth of the seven fields,
        /// e.g. "1,2,,,4,,".
        /// </summary>
        async void InputChanged()
        {
            if (Suspended)
            {
                return;
            }

            var CmdResult = await MainControl.ComRACentral.SendCmdRet(CommandCode.M01,
                $"{SlotNoForView},{ChNoForView},,,{(int)Input},,");
            if (CmdResult.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge( UctlSettingChListRA30_101ViewModel.ColIndex.Input, Input);
            }
        }

        LowpassFilterEnum _LowpassFilter;
        public LowpassFilterEnum LowpassFilter
        {
            get
            {
                return _LowpassFilter;
            }
            set
            {
                SetProperty(ref _LowpassFilter, value);
                LowpassFilterChanged();
            }
        }

        /// <summary>
        /// Same flow, with the lowpass filter value in the sixth field, e.g. "1,2,,,,5,".
        /// </summary>
        async void LowpassFilterChanged()
        {
            if (Suspended)
            {
                return;
            }

            var CmdResult = await MainControl.ComRACentral.SendCmdRet(CommandCode.M01,
                $"{SlotNoForView},{ChNoForView},,,,{(int)LowpassFilter},");
            if (CmdResult.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge( UctlSettingChListRA30_101ViewModel.ColIndex.LowpassFilter, LowpassFilter);
            }
        }

        bool _AntialiasingFilter;
        public bool AntialiasingFilter
        {
            get
            {
                return _AntialiasingFilter;
            }
            set
            {
                SetProperty(ref _AntialiasingFilter, value);
                AntialiasingFilterChanged();
            }
        }

        /// <summary>
        /// Same flow, with the flag in the seventh field as 1 or 0 via Convert.ToInt32; true for
        /// slot "1", channel "2" gives "1,2,,,,,1".
        /// </summary>
        async void AntialiasingFilterChanged()
        {
            if (Suspended)
            {
                return;
            }

            var CmdResult = await MainControl.ComRACentral.SendCmdRet(CommandCode.M01,
                $"{SlotNoForView},{ChNoForView},,,,,{Convert.ToInt32(AntialiasingFilter)}");
            if (CmdResult.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge( UctlSettingChListRA30_101ViewModel.ColIndex.AntialiasingFilter,
                        AntialiasingFilter);
            }
        }
    }
}
