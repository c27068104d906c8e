/*
 * Presents one channel model as a bindable row of an RA30_105 channel settings list and keeps the
 * two in step in both directions. Model changes arrive through Channel_PropertyChanged, which
 * copies them into the row's properties with Suspended set, so the setters do not send them back.
 * User edits go through the setters into the *Changed methods: input, volte and contact mode are
 * sent to the device as an M05 command and rolled back on NAK, while setting unit and display
 * amplitude are written straight to the model. When IsBatchChange is true, each edit is also
 * handed to the BatchChenge callback.
 */
using Omniace.Modules;
using Omniace.Models;
using System;
using Omniace.ViewModels;
using Windows.UI.Core;
using static Omniace.ViewModels.UctlSettingChListRA30_105ViewModel;

namespace Omniace.ViewModels
{
    public class ChannelRA30_105 : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Used to run model-to-row copies on the UI thread; it must be set before the channel
        /// raises InputMode, VolteMode, ContactMode, SettingUnit or DispAmp changes.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; } = null;
        /// <summary>
        /// Supplies ComRACentral, which the mode setters use to send M05 commands.
        /// </summary>
        public MainControl MainControl { get; set; } = null;

        private Channel _Channel = null;
        /// <summary>
        /// The setter moves the PropertyChanged subscription from the previous channel to the new
        /// one, so only the current channel updates this row; assigning null just unsubscribes.
        /// </summary>
        public Channel Channel
        {
            get => _Channel;
            set
            {
                if (_Channel != null) Channel.PropertyChanged -= Channel_PropertyChanged;
                _Channel = value;
                if (_Channel != null) Channel.PropertyChanged += Channel_PropertyChanged;
            }
        }

        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }
        /// <summary>
        /// The text forms of the slot and channel numbers are the first two fields of every M05
        /// command string.
        /// </summary>
        public string SlotNoForView { get; set; }
        public string ChNoForView { get; set; }
        public string ChNumberText { get; set; }

        /// <summary>
        /// Property names not listed here are ignored. IsBatchChange is copied on the thread that
        /// raised the event, and the other cases are queued on Dispatcher.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsBatchChange":
                    Suspended = true;
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended = false;
                    break;
                case "InputMode":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        // The cast throws InvalidCastException unless Channel is a
                        // ModuleRA30_105Channel.
                        InputMode = ((ModuleRA30_105Channel)this.Channel).InputMode;
                        Suspended = false;
                    });
                    break;
                case "VolteMode":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        VolteMode = ((ModuleRA30_105Channel)this.Channel).VolteMode;
                        Suspended = false;
                    });
                    break;
                case "ContactMode":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        ContactMode = ((ModuleRA30_105Channel)this.Channel).ContactMode;
                        Suspended = false;
                    });
                    break;
                case "SettingUnit":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        SettingUnit = ((ModuleRA30_105Channel)this.Channel).SettingUnit;
                        Suspended = false;
                    });
                    break;
                case "DispAmp":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        // The model holds the amplitude as a fraction and the row shows it as a
                        // percentage, so 0.25 becomes 25; DispAmpChanged divides by 100 on the way
                        // back.
                        DispAmp = ((ModuleRA30_105Channel)this.Channel).DispAmp * 100;
                        Suspended = false;
                    });
                    break;
            }
        }

        private bool _IsBacthChange = false;
        public bool IsBatchChange
        {
            get => _IsBacthChange;
            set
            {
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }

        private int _Group = 0;
        public int Group
        {
            get => _Group;
            set
            {
                SetProperty(ref _Group, value);
                GroupChanged();
            }
        }

        private ModuleRA30_105Channel.InputModeEnum _InputMode;
        private ModuleRA30_105Channel.InputModeEnum _OldInputMode;
        public ModuleRA30_105Channel.InputModeEnum InputMode
        {
            get => _InputMode;
            set
            {
                // Keeps the prior value so that InputModeChanged can restore it if the device
                // answers NAK.
                _OldInputMode = _InputMode;
                SetProperty(ref _InputMode, value);
                // This runs even when the value is unchanged, so assigning the same mode sends the
                // command again.
                InputModeChanged();
            }
        }
        private ModuleRA30_105Channel.VolteModeEnum _VolteMode;
        private ModuleRA30_105Channel.VolteModeEnum _OldVolteMode;
        public ModuleRA30_105Channel.VolteModeEnum VolteMode
        {
            get => _VolteMode;
            set
            {
                _OldVolteMode = _VolteMode;
                SetProperty(ref _VolteMode, value);
                VolteModeChanged();
            }
        }
        private ModuleRA30_105Channel.ContactModeEnum _ContactMode;
        private ModuleRA30_105Channel.ContactModeEnum _OldContactMode;
        public ModuleRA30_105Channel.ContactModeEnum ContactMode
        {
            get => _ContactMode;
            set
            {
                _OldContactMode = _ContactMode;
                SetProperty(ref _ContactMode, value);
                ContactModeChanged();
            }
        }
        private ModuleRA30_105Channel.SettingUnitEnum _SettingUnit;
        public ModuleRA30_105Channel.SettingUnitEnum SettingUnit
        {
            get => _SettingUnit;
            set
            {
                SetProperty(ref _SettingUnit, value);
                SettingUnitChanged();
            }
        }

        private double _DispAmp = 0;
        public double DispAmp
        {
            get => _DispAmp;
            set
            {
                SetProperty(ref _DispAmp, value);
                DispAmpChanged();
            }
        }

        /// <summary>
        /// Call this when the row is discarded, so that the channel stops calling into it.
        /// </summary>
        public void Dispose()
        {
            if (Channel is not null) Channel.PropertyChanged -= Channel_PropertyChanged;
        }

        /// <summary>
        /// While this is true, every *Changed method returns at once, so assignments only update
        /// the row; it is set around model copies and NAK rollbacks.
        /// </summary>
        public bool Suspended { get; set; } = false;

        private void IsBatchChangeChanged()
        {
            if (Suspended) return;
            if (Channel is null) return;
            Channel.IsBatchChange = IsBatchChange;
        }

        private void GroupChanged()
        {
            if (Suspended) return;
            Channel.Group = this.Group;
        }

        /// <summary>
        /// Because it is async void, the setter returns before the device answers. The mode goes in
        /// the fourth field as its numeric value: slot "1", channel "2" and mode value 3 give
        /// "1,2,,3,,,,,,".
        /// </summary>
        private async void InputModeChanged()
        {
            if (Suspended) return;

            // The setter has already stored the new value, so old is taken from the previous
            // value the setter kept before storing it.
            var old = _OldInputMode;
            if ((await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05, $"{SlotNoForView},{ChNoForView},,{InputMode:D},,,,,,")).Ret == ComRACentral.CmdResult.Result.NAK)
            {
                // The restore is made with Suspended on, so it is not sent back to the device;
                // UpdateView then lets the owner refresh the display.
                Suspended = true;
                InputMode = old;
                Suspended = false;

                UpdateView?.Invoke();
            }

            // This also runs after a NAK, in which case the restored mode is passed on.
            if (IsBatchChange)
            {
                BatchChenge(ColIndex.InputMode, InputMode);
            }
        }

        private async void VolteModeChanged()
        {
            if (Suspended) return;

            var old = _OldVolteMode;
            // The volte mode goes in the fifth field, for example "1,2,,,4,,,,,".
            if ((await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05, $"{SlotNoForView},{ChNoForView},,,{VolteMode:D},,,,,")).Ret == ComRACentral.CmdResult.Result.NAK)
            {
                Suspended = true;
                VolteMode = old;
                Suspended = false;

                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge(ColIndex.VolteMode, VolteMode);
            }
        }

        private async void ContactModeChanged()
        {
            if (Suspended) return;

            var old = _OldContactMode;
            // The contact mode goes in the sixth field, and the string ends there.
            if ((await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05, $"{SlotNoForView},{ChNoForView},,,,{ContactMode:D}")).Ret == ComRACentral.CmdResult.Result.NAK)
            {
                Suspended = true;
                ContactMode = old;
                Suspended = false;

                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge(ColIndex.ContactMode, ContactMode);
            }
        }

        private void SettingUnitChanged()
        {
            // The setting unit is written straight to the model, and no device command is sent.
            if (Suspended) return;

            ((ModuleRA30_105Channel)this.Channel).SettingUnit = this.SettingUnit;

            if (IsBatchChange)
            {
                BatchChenge(ColIndex.SettingUnit, SettingUnit);
            }
        }

        private void DispAmpChanged()
        {
            if (Suspended) return;

            ((ModuleRA30_105Channel)this.Channel).DispAmp = this.DispAmp / 100;

            if (IsBatchChange)
            {
                // The batch callback gets the model's fraction, not the percentage shown in the
                // row.
                BatchChenge(ColIndex.DispAmp, ((ModuleRA30_105Channel)this.Channel).DispAmp);
            }
        }

        #region delegate CallBack

        /// <summary>
        /// Set by the owner, this receives the edited column and its new value for each edit made
        /// while IsBatchChange is true.
        /// </summary>
        public delegate void BatchChengeDelegate(ColIndex tartget, object value);
        public BatchChengeDelegate BatchChenge = null;

        public delegate void UpdateViewDelegate();
        public UpdateViewDelegate UpdateView = null;

        /// <summary>
        /// On Enter, the typed value is truncated with Constant.DispAmpFormat and written back into
        /// the box; any other result leaves the box as it is.
        /// </summary>
        public void DispAmp_InputValuePanelAfterProc(UserControls.UctlInputValuePanel.Result r, UserControls.UctlInputValueBox box)
        {
            switch (r.ResultType)
            {
                case UserControls.UctlInputValuePanel.Result.ResultTypeEnum.Enter:
                    box.InputValue = Utility.Truncate((double)r.InputValue, Constant.DispAmpFormat);
                    break;

                default:
                    break;
            }
        }

        #endregion delegate CallBack
    }
}
