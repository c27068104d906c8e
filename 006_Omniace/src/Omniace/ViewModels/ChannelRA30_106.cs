/*
 * Holds the editable settings of one RA30_106 channel row and keeps them in step in both
 * directions. When the view sets a property, it is stored with SetProperty and then its matching
 * handler runs. That handler sends an M06 command through MainControl.ComRACentral with the slot,
 * the channel and that one value, calls UpdateView on a NAK reply, and forwards the value through
 * BatchChenge while batch change is on. When the bound Channel raises PropertyChanged, the new
 * value is copied into the same property on the Dispatcher thread with Suspended set, so the
 * handler returns at once and nothing is sent back. Dispatcher, MainControl and Channel must be
 * assigned before either path runs.
 */
using System;
using Prism.Mvvm;
using Windows.UI.Core;
using Omniace.Modules;
using Omniace.Models;
using System.ComponentModel;
using Windows.UI.Xaml;
using System.Security.Cryptography;


namespace Omniace.ViewModels
{
    public class ChannelRA30_106 : BindableBase
    {
        /// <summary>
        /// Called after the device answers NAK to a setting command, so the owner can redraw the
        /// row from current values; it may be left null, since it is called with ?.Invoke.
        /// </summary>
        public delegate void UpdateViewDelegate();
        public UpdateViewDelegate UpdateView;

        /// <summary>
        /// Receives the column and the new value after a setting is sent while IsBatchChange is
        /// true; it is invoked directly, not with ?.Invoke, so it must be assigned before any
        /// setting changes with batch change on.
        /// </summary>
        public delegate void BatchChengeDelegate(
            UctlSettingChListRA30_106ViewModel.ColIndex tartget,
            Object value);
        public BatchChengeDelegate BatchChenge;

        /// <summary>
        /// Backing store for Channel; change it only through the property so the PropertyChanged
        /// subscription moves with it.
        /// </summary>
        private Modules.Channel _Channel = null;

        //UctlChListRA30_106ViewModelより
        private bool _IsBacthChange = false;
        /// <summary>
        /// Backing values for the bound settings; they change only through the properties below,
        /// which also start the send path.
        /// </summary>
        private int _Group = 0;
        private ModuleRA30_106Channel.MesRateEnum _MesRate;
        private ModuleRA30_106Channel.TCRTDEnum _TCRTD;
        private ModuleRA30_106Channel.TCRangeEnum _TCRange;
        private ModuleRA30_106Channel.TCSensorTypeEnum _TCSensorType;
        private ModuleRA30_106Channel.TCReferenceTypeEnum _TCReferenceType;
        private ModuleRA30_106Channel.TCDisconDictEnum _TCDisconDict;
        private ModuleRA30_106Channel.RTDRangeEnum _RTDRange;
        private ModuleRA30_106Channel.RTDSensorTypeEnum _RTDSensorType;


        /// <summary>
        /// Detaches from the current Channel so the model no longer calls into this row; the
        /// Channel reference itself is kept.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }

        /// <summary>
        /// While true, every *Changed handler returns at once; Channel_PropertyChanged sets it
        /// around its own assignments so values coming from the model are not sent back to the
        /// device. It is a plain flag, not a count.
        /// </summary>
        public bool Suspended { get; set; }

        /// <summary>
        /// Used to run model-driven updates on the UI thread; it must be set before Channel raises
        /// any of the property changes that are marshalled through it.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }
        public MainControl MainControl { get; set; }

        public Modules.Channel Channel
        {
            get { return _Channel; }
            // Unsubscribes from the previous model before subscribing to the new one, so at most
            // one model drives this row, and assigning null only detaches.
            set 
            {
                if (_Channel != null)
                {
                    Channel.PropertyChanged -= Channel_PropertyChanged;
                }
                _Channel = value;
                if(_Channel != null)
                {
                    Channel.PropertyChanged += Channel_PropertyChanged;
                }
            } 
        }

        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }

        /// <summary>
        /// Sent as text, exactly as stored, as the first field of every M06 command.
        /// </summary>
        public string SlotNoForView { get; set; }

        /// <summary>
        /// Sent as the second field of every M06 command.
        /// </summary>
        public string ChNoForView { get; set; }

        public string ChNumberText { get; set; }

        //UctlChListRA30_106ViewModelより===
        public bool IsBatchChange
        {
            get => _IsBacthChange;
            set
            {
                // The handler runs whatever SetProperty returns, so assigning the value already
                // held still triggers its work; the same holds for every setting property below.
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

        public ModuleRA30_106Channel.MesRateEnum MesRate
        {
            get { return _MesRate; }
            set
            {
                SetProperty(ref _MesRate, value);
                MesRateChanged();
            }
        }

        public ModuleRA30_106Channel.TCRTDEnum TCRTD
        {
            get { return _TCRTD; }
            set
            {
                SetProperty(ref _TCRTD, value);
                TCRTDChanged();

            }
        }

        public ModuleRA30_106Channel.TCRangeEnum TCRange
        {
            get { return _TCRange; }
            set
            {
                SetProperty(ref _TCRange, value);
                TCRangeChanged();
            }
        }

        public ModuleRA30_106Channel.TCSensorTypeEnum TCSensorType
        {
            get { return _TCSensorType; }
            set
            {
                SetProperty(ref _TCSensorType, value);
                TCSensorTypeChanged();
            }
        }

        public ModuleRA30_106Channel.TCReferenceTypeEnum TCReferenceType
        {
            get { return _TCReferenceType; }
            set
            {
                SetProperty(ref _TCReferenceType, value);
                TCReferenceTypeChanged();
            }
        }

        public ModuleRA30_106Channel.TCDisconDictEnum TCDisconDict
        {
            get { return _TCDisconDict; }
            set
            {
                SetProperty(ref _TCDisconDict, value);
                TCDisconDictChanged();
            }
        }

        public ModuleRA30_106Channel.RTDRangeEnum RTDRange
        {
            get { return _RTDRange; }
            set
            {
                SetProperty(ref _RTDRange, value);
                RTDRangeChanged();
            }
        }

        public ModuleRA30_106Channel.RTDSensorTypeEnum RTDSensorType
        {
            get { return _RTDSensorType; }
            set
            {
                SetProperty(ref _RTDSensorType, value);
                RTDSensorTypeChanged();
            }
        }

        /// <summary>
        /// Mirrors model changes into the row. Each case reads the value from Channel, which must
        /// be a ModuleRA30_106Channel or the cast throws, and assigns it with Suspended on, so the
        /// property notifies the view while its handler sends nothing. Property names not listed
        /// here, such as Group, are ignored.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ModuleRA30_106Channel.TCSensorType):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            // Suspended is set and cleared inside the UI-thread delegate, so it is
                            // on only while this one assignment runs.
                            Suspended = true;
                            TCSensorType = ((ModuleRA30_106Channel)Channel).TCSensorType;
                            Suspended = false;
                        });
                    break;
                case nameof(ModuleRA30_106Channel.TCRange):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Suspended = true;
                            TCRange = ((ModuleRA30_106Channel)Channel).TCRange;
                            Suspended = false;
                        });
                    break;
                case nameof(ModuleRA30_106Channel.TCReferenceType):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Suspended = true;
                            TCReferenceType = ((ModuleRA30_106Channel)Channel).TCReferenceType;
                            Suspended = false;
                        });
                    break;
                case nameof(ModuleRA30_106Channel.TCDisconDict):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Suspended = true;
                            TCDisconDict = ((ModuleRA30_106Channel)Channel).TCDisconDict;
                            Suspended = false;
                        });
                    break;
                case nameof(ModuleRA30_106Channel.RTDSensorType):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Suspended = true;
                            RTDSensorType = ((ModuleRA30_106Channel)Channel).RTDSensorType;
                            Suspended = false;
                        });
                    break;
                case nameof(ModuleRA30_106Channel.RTDRange):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Suspended = true;
                            RTDRange = ((ModuleRA30_106Channel)Channel).RTDRange;
                            Suspended = false;
                        });
                    break;
                case nameof(ModuleRA30_106Channel.MesRate):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Suspended = true;
                            MesRate = ((ModuleRA30_106Channel)Channel).MesRate;
                            Suspended = false;
                        });
                    break;
                // Unlike the other cases, this one runs on the thread that raised the event,
                // without the Dispatcher, and reads IsBatchChange from the base Channel type, so
                // no cast is needed.
                case nameof(ModuleRA30_106Channel.IsBatchChange):
                    Suspended = true;
                        IsBatchChange = Channel.IsBatchChange;
                    Suspended = false;
                    break;
                case nameof(ModuleRA30_106Channel.TCRTD):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Suspended = true;
                            TCRTD = ((ModuleRA30_106Channel)Channel).TCRTD;
                            Suspended = false;
                        });
                    break;
            }
        }

        //一括変更
        private void IsBatchChangeChanged()
        {
            // Skipped when the value came from the model, so the flag is not written straight back
            // to its source.
            if (Suspended) { return; }

            //リフレッシュ時に一部の項目で発生する
            if (Channel == null) { return; }
            // Pushes the flag into the model; if the model then raises PropertyChanged,
            // Channel_PropertyChanged assigns it back under Suspended, which ends the round trip
            // here.
            Channel.IsBatchChange = IsBatchChange;

        }

        /// <summary>
        /// Stores the group only in the model, and no device command is sent for it; Channel must
        /// be set here, as it is dereferenced without a check.
        /// </summary>
        private void GroupChanged()
        {
            if (Suspended) { return; }

            Channel.Group = Group;
        }

        /// <summary>
        /// Each of the eight setting handlers follows the same order: return if Suspended, send M06
        /// and await the reply, call UpdateView on NAK, then forward to BatchChenge if batch change
        /// is on. The batch forward happens whatever the reply was.
        /// </summary>
        private async void MesRateChanged()
        {
            if (Suspended) { return; }

            // The parameter text always has eleven comma-separated fields: slot, channel, an empty
            // third field, then eight setting positions of which only the one being changed is
            // filled. MesRate sits in the fourth field, so with slot "1", channel "2" and MesRate
            // cast to 3 the text is "1,2,,3,,,,,,,".
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + "," + "," +
                ((int)MesRate) + "," + "," + "," + "," + "," + "," + "," + "");

            // Only a NAK result calls UpdateView; any other result is not examined further.
            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            // IsBatchChange is read after the await, so its value when the reply arrives decides
            // whether the change is forwarded.
            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.MesRate,
                    MesRate);
            }
        }

        private async void TCRTDChanged()
        {
            if (Suspended) { return; }

            // TCRTD goes in the fifth field, after two empty ones.
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + "," + "," + "," +
                ((int)TCRTD) + "," + "," + "," + "," + "," + "," + "");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.TCRTD,
                    TCRTD);
            }
        }

        private async void TCRangeChanged()
        {
            if (Suspended) { return; }

            // TCRange goes in the sixth field; with slot "1", channel "2" and TCRange cast to 4
            // the text is "1,2,,,,4,,,,,".
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + "," + "," + "," + "," +
                ((int)TCRange) + "," + "," + "," + "," + "," + "");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.TCRange,
                    TCRange);
            }
        }

        private async void TCSensorTypeChanged()
        {
            if (Suspended) { return; }

            // TCSensorType goes in the seventh field, followed by four empty ones.
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + "," + "," + "," + "," + "," +
                ((int)TCSensorType) + "," + "," + "," + "," + "");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.TCSensorType,
                    TCSensorType);
            }
        }

        private async void TCReferenceTypeChanged()
        {
            if (Suspended) { return; }

            // The ",," literal plus four single commas place TCReferenceType in the eighth field,
            // matching the layout of the other handlers.
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + ",," + "," + "," + "," + "," +
                ((int)TCReferenceType) + "," + "," + "," + "");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.TCReferenceType,
                    TCReferenceType);
            }
        }

        private async void TCDisconDictChanged()
        {
            if (Suspended) { return; }

            // TCDisconDict goes in the ninth field, followed by two empty fields.
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + "," + "," + ","
                + "," + "," + "," + "," +
                ((int)TCDisconDict) + "," + "," + "");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.TCDisconDict,
                    TCDisconDict);
            }
        }

        private async void RTDRangeChanged()
        {
            if (Suspended) { return; }

            // RTDRange goes in the tenth field; the trailing comma leaves the eleventh field
            // empty.
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + "," + "," + "," + "," + "," + "," + "," + "," +
                ((int)RTDRange) + ",");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.RTDRange,
                    RTDRange);
            }
        }

        private async void RTDSensorTypeChanged()
        {
            if (Suspended) { return; }

            // RTDSensorType fills the eleventh and last field, so the text ends with its number
            // and no comma.
            var ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
                SlotNoForView + "," +
                ChNoForView + "," + "," + "," + "," + "," + "," + "," + "," + "," +
                ((int)RTDSensorType) + "");

            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge.Invoke(
                    UctlSettingChListRA30_106ViewModel.ColIndex.RTDSensorType,
                    RTDSensorType);
            }
        }
        //UctlChListRA30_106ViewModelより===
    }
}
