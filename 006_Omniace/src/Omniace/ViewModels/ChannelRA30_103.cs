/*
 * Keeps one RA30_103 channel's settings in two-way step between a Channel model and bound view
 * properties. When the attached channel raises PropertyChanged, the matching value is copied into
 * this object with Suspended set, so the setters skip sending it back. When a setter runs with
 * Suspended false, IsBatchChange and Group are written straight to the channel. InputRange, Input
 * and LowpassFilter are instead sent as an M03 command through MainControl, and the UpdateView and
 * BatchChenge callbacks are raised afterwards. Dispatcher, MainControl and the slot and channel
 * text must be set before a change arrives, and Dispose detaches from the channel.
 */
using System;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Prism.Commands;
using Prism.Mvvm;
using System.ComponentModel;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public class ChannelRA30_103 : BindableBase
    {
        /// <summary>
        /// Invoked after an M03 command gets a NAK reply; when null, nothing is called.
        /// </summary>
        public UpdateViewDelegate UpdateView;
        /// <summary>
        /// Receives the column id and the new value whenever InputRange, Input or LowpassFilter is
        /// changed while IsBatchChange is true.
        /// </summary>
        public BatchChengeDelegate BatchChenge;
        #region フィールド
        private Omniace.Modules.Channel _Channel;
        #endregion
        #region デストラクタ
        /// <summary>
        /// Removes the PropertyChanged handler so the channel stops calling into this object; does
        /// nothing when no channel is attached.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// While true, the setters store and notify but send nothing to the channel or device, so a
        /// value copied in from the channel is not echoed back.
        /// </summary>
        public bool Suspended { get; set; } = false;
        public CoreDispatcher? Dispatcher { get; set; }
        public Models.MainControl? MainControl { get; set; }
        /// <summary>
        /// Reassigning moves the PropertyChanged subscription from the old channel to the new one;
        /// assigning the same instance unsubscribes and then resubscribes, which leaves a single
        /// handler.
        /// </summary>
        public Modules.Channel? Channel
        {
            get { return _Channel; }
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
        public int SlotIndex { get; set; } = 0;
        public int ChIndex { get; set; } = 0;
        /// <summary>
        /// Slot and channel text become the first two comma-separated fields of every M03 command.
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
                // The change hook runs on every set, even when SetProperty found the value
                // unchanged and raised no notification.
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
        /// <summary>
        /// Calling new on an enum type yields its zero value, so each setting starts at the enum
        /// value 0.
        /// </summary>
        private Omniace.Modules.ModuleRA30_103Channel.RA30_103InputRangeEnum _InputRange = new Omniace.Modules.ModuleRA30_103Channel.RA30_103InputRangeEnum();
        public Omniace.Modules.ModuleRA30_103Channel.RA30_103InputRangeEnum InputRange
        {
            get { return _InputRange; }
            set
            {
                SetProperty(ref _InputRange, value);
                InputRangeChanged();
            }
        }
        private Omniace.Modules.ModuleRA30_103Channel.RA30_103InputEnum _Input = new Omniace.Modules.ModuleRA30_103Channel.RA30_103InputEnum();
        public Omniace.Modules.ModuleRA30_103Channel.RA30_103InputEnum Input
        {
            get { return _Input; }
            set
            {
                SetProperty(ref _Input, value);
                InputChanged();
            }
        }
        private Omniace.Modules.ModuleRA30_103Channel.RA30_103LowpassFilterEnum _LowpassFilter = new Omniace.Modules.ModuleRA30_103Channel.RA30_103LowpassFilterEnum();
        public Omniace.Modules.ModuleRA30_103Channel.RA30_103LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set
            {
                SetProperty(ref _LowpassFilter, value);
                LowpassFilterChanged();
            }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// InputRange, Input and LowpassFilter are copied on the Dispatcher and read through a
        /// ModuleRA30_103Channel cast, while IsBatchChange is copied on the thread that raised the
        /// event; any other property name, Group included, is ignored.
        /// </summary>
        private async void Channel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "InputRange":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        InputRange = ((ModuleRA30_103Channel)Channel).InputRange;
                        Suspended = false;
                    });
                    break;
                case "LowpassFilter":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        LowpassFilter = ((ModuleRA30_103Channel)Channel).LowpassFilter;
                        Suspended = false;
                    });
                    break;
                case "IsBatchChange":
                    Suspended = true;
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended = false;
                    break;
                case "Input":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        Input = ((ModuleRA30_103Channel)Channel).Input;
                        Suspended = false;
                    });
                    break;
                default: break;
            }
        }
        /// <summary>
        /// Pushes the flag to the channel unless the change came from the channel itself or no
        /// channel is attached.
        /// </summary>
        private void IsBatchChangeChanged()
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
        /// <summary>
        /// There is no null check here, so a channel must be attached before Group is set while
        /// Suspended is false.
        /// </summary>
        private void GroupChanged()
        {
            if (Suspended)
            {
                return;
            }
            Channel.Group = Group;
        }
        /// <summary>
        /// Only the range field is filled and the other setting fields stay empty: slot "1",
        /// channel "2" and range value 3 give "1,2,,3,,". Only a NAK reply triggers UpdateView, and
        /// the batch callback runs whatever the reply was.
        /// </summary>
        private async void InputRangeChanged()
        {
            if (Suspended)
            {
                return;
            }
            CmdResult ret = await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M03, SlotNoForView + "," + ChNoForView + ",,"
                + (int)InputRange + ",,");
            if (ret.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_103ViewModel.ColIndex.InputRange, InputRange);
            }
        }
        /// <summary>
        /// The input value goes in the fifth field: slot "1", channel "2" and input 3 give
        /// "1,2,,,3,".
        /// </summary>
        private async void InputChanged()
        {
            if (Suspended)
            {
                return;
            }
            CmdResult ret = await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M03, SlotNoForView + "," + ChNoForView + ",,,"
                + (int)Input + ",");
            if (ret.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_103ViewModel.ColIndex.Input, Input);
            }
        }
        /// <summary>
        /// The filter value goes in the sixth and last field: slot "1", channel "2" and filter 3
        /// give "1,2,,,,3".
        /// </summary>
        private async void LowpassFilterChanged()
        {
            if (Suspended)
            {
                return;
            }
            CmdResult ret = await MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M03, SlotNoForView + "," + ChNoForView + ",,,," + (int)LowpassFilter);
            if (ret.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                BatchChenge(UctlSettingChListRA30_103ViewModel.ColIndex.LowpassFilter, LowpassFilter);
            }
        }
        public delegate void UpdateViewDelegate();
        /// <summary>
        /// The target column comes first, and the value is boxed as object so one callback serves
        /// all three enum types.
        /// </summary>
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_103ViewModel.ColIndex tartget, object value);
        #endregion
    }
}
