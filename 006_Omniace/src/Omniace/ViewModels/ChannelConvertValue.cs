/*
 * Keeps one channel's conversion settings and the editable fields of one list row in step, in both
 * directions. Setting Channel subscribes to change events on the channel and on its
 * ConversionSetting, and model changes are copied into the row's properties with Suspended set, so
 * the setters don't write them straight back. User edits go through the *Changed methods. Each one
 * checks that the text parses as a float and stores it in the setting field that fits the current
 * conversion type. It then asks the channel to recompute scale/offset or unit text and, when
 * IsBatchChange is on, hands the edit to BatchChenge so the owner can apply it elsewhere.
 */
using static Omniace.Modules.ConversionSetting;
using System;
using System.ComponentModel;

using Prism.Mvvm;

using Omniace.Modules;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Does not implement IDisposable, so callers must call Dispose themselves, or set Channel to
    /// null, to detach the event handlers.
    /// </summary>
    public class ChannelConvertValue : BindableBase
    {
        /// <summary>
        /// Unsubscribes both handlers from the current channel. The Channel setter calls this
        /// before swapping, so a row never listens to two channels at once.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;

                if (Channel.ConversionSetting != null)
                {
                    Channel.ConversionSetting.PropertyChanged -= ConversionSetting_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// While true, every *Changed method returns at once. Values copied in from the model
        /// therefore don't flow back into it or start a batch change.
        /// </summary>
        public bool Suspended { get; set; } = false;

        //画面のチャンネル
        private Channel _Channel;
        public Channel Channel
        {
            get { return _Channel; }
            set
            {
                // Detaches from the previous channel first; without this the old channel's events
                // would keep updating this row.
                Dispose();

                _Channel = value;
                if (_Channel != null)
                {
                    // A channel whose ConversionSetting is null is still followed for
                    // IsBatchChange, but its conversion fields are never mirrored.
                    Channel.PropertyChanged += Channel_PropertyChanged;

                    if (_Channel.ConversionSetting != null)
                    {
                        Channel.ConversionSetting.PropertyChanged += ConversionSetting_PropertyChanged;
                    }
                }
            }
        }
        /// <summary>
        /// SlotIndex, ChIndex and ModuleName are set from outside; nothing in this class reads
        /// them.
        /// </summary>
        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }
        public String ModuleName { get; set; }

        //画面表示用
        public String SlotNoForView { get; set; } //スロット番号
        public String ChNoForView { get; set; } //チャンネル番号
        public String ChNumberText { get; set; } //チャンネル番号表示用
        private bool _IsBacthChange = false;
        /// <summary>
        /// Like the setters below, this runs its Changed method on every set, even when SetProperty
        /// finds the value unchanged, so assigning the same value still writes it to the channel.
        /// </summary>
        public bool IsBatchChange { get { return _IsBacthChange; } set { SetProperty(ref _IsBacthChange, value); IsBatchChangeChanged(); } }

        //変換
        private ConversionTypeEnum _ConversionType;
        public ConversionTypeEnum ConversionType
        {
            get { return _ConversionType; }
            set
            {
                SetProperty(ref _ConversionType, value);
                ConversionTypeChanged();
            }
        }
        /// <summary>
        /// Plain auto-property: changing it raises no PropertyChanged.
        /// </summary>
        public String ConvertArrow
        {
            get;set;
        } = "";

        private String _Convert1Before;
        public String Convert1Before
        {
            get { return _Convert1Before; }
            set
            {
                SetProperty(ref _Convert1Before, value);
                Convert1BeforeChanged();
            }
        }

        private String _Convert1After;
        public String Convert1After
        {
            get { return _Convert1After; }
            set
            {
                SetProperty(ref _Convert1After, value);
                Convert1AfterChanged();
            }
        }

        private String _Convert2Before;
        public String Convert2Before
        {
            get { return _Convert2Before; }
            set
            {
                SetProperty(ref _Convert2Before, value);
                Convert2BeforeChanged();
            }
        }

        private String _Convert2After;
        public String Convert2After
        {
            get { return _Convert2After; }
            set
            {
                SetProperty(ref _Convert2After, value);
                Convert2AfterChanged();
            }
        }

        private int _Unit;
        public int Unit
        {
            get { return _Unit; }
            set
            {
                SetProperty(ref _Unit, value);
                UnitChanged();
            }
        }

        /// <summary>
        /// クリックされたチャンネル変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsBatchChange is mirrored from the channel; changes to its other properties are
            // ignored here.
            switch(e.PropertyName)
            {
                //一括変更
                case "IsBatchChange":
                    Suspended = true;
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended = false;
                    break;
            }
        }

        private void ConversionSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                //単位
                case "ConversionUnitIndex":
                    Suspended = true;
                    Unit = Channel.ConversionSetting.ConversionUnitIndex;
                    Suspended = false;
                    break;
                //customされた
                case "ConversionType":
                    // UpdateView runs while still suspended, so any of this row's properties it
                    // sets are not written back into the model.
                    Suspended = true;
                    ConversionType = Channel.ConversionSetting.ConversionType;
                    UpdateView?.Invoke();
                    Suspended = false;
                    break;
                case "BeforeValue1":
                    Suspended = true;
                    Convert1Before = Channel.ConversionSetting.BeforeValue1.ToString();
                    Suspended = false;
                    break;
                // Gain and offset feed the After columns only in correction mode, and
                // ConversionValue1/2 only in two-point mode, matching where the After setters
                // store them. The check uses the row's ConversionType, so the row must already
                // have received the new type for the right source to show.
                case "ConversionGain":
                    if (ConversionType != ConversionTypeEnum.Correnction)
                    {
                        break;
                    }
                    Suspended = true;
                    Convert1After = Channel.ConversionSetting.ConversionGain.ToString();
                    Suspended = false;
                    break;
                case "ConversionValue1":
                    if (ConversionType != ConversionTypeEnum.Points)
                    {
                        break;
                    }
                    Suspended = true;
                    Convert1After = Channel.ConversionSetting.ConversionValue1.ToString();
                    Suspended = false;
                    break;
                case "BeforeValue2":
                    Suspended = true;
                    Convert2Before = Channel.ConversionSetting.BeforeValue2.ToString();
                    Suspended = false;
                    break;
                case "ConversionOffset":
                    if (ConversionType != ConversionTypeEnum.Correnction)
                    {
                        break;
                    }
                    Suspended = true;
                    Convert2After = Channel.ConversionSetting.ConversionOffset.ToString();
                    Suspended = false;
                    break;
                case "ConversionValue2":
                    if (ConversionType != ConversionTypeEnum.Points)
                    {
                        break;
                    }
                    Suspended = true;
                    Convert2After = Channel.ConversionSetting.ConversionValue2.ToString();
                    Suspended = false;
                    break;
            }
        }

        /// <summary>
        /// Pushes the row's batch flag to the channel, unless the value was itself just copied from
        /// the channel.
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

        private void ConversionTypeChanged()
        {
            if (Suspended)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            if (Channel.ConversionSetting == null)
            {
                return;
            }
            // The type is stored before scale/offset and unit text are recomputed, so both are
            // worked out for the new type.
            Channel.ConversionSetting.ConversionType = ConversionType;
            Channel.UpdateConversionScaleOffset();
            Channel.UpdateUnitText();

            UpdateView?.Invoke();

            if (IsBatchChange)
            {
                // For a type change the new type is sent both as the base type and as the value.
                BatchChenge?.Invoke(ConversionType, UctlSettingChListConvertValueViewModel.ColIndex.ConvertType, ConversionType);
            }
        }

        private void Convert1BeforeChanged()
        {
            if (Suspended)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            if (Channel.ConversionSetting == null)
            {
                return;
            }
            // Text that does not parse is dropped silently: the row keeps showing it, but the
            // model keeps its old value and no batch change is sent.
            if (!IsNumberOrNull(Convert1Before))
            {
                return;
            }
            // Picks the target by the type stored in ConversionSetting, not the row's
            // ConversionType. In correction mode there is no before value to store, yet
            // scale/offset are still recomputed and the batch change is still sent.
            switch (Channel.ConversionSetting.ConversionType)
            {
                case ConversionTypeEnum.Correnction:
                    //なし
                    break;
                case ConversionTypeEnum.Points:
                    //2点
                    Channel.ConversionSetting.BeforeValue1 = Convert.ToSingle(Convert1Before);
                    break;
            }

            Channel.UpdateConversionScaleOffset();

            if (IsBatchChange)
            {
                // Parsed again here; text that is not a number was turned away above, and a null
                // string gives 0.
                BatchChenge?.Invoke(ConversionType, UctlSettingChListConvertValueViewModel.ColIndex.Convert1Before, Convert.ToSingle(Convert1Before));
            }
        }

        private void Convert1AfterChanged()
        {
            if (Suspended)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            if (Channel.ConversionSetting == null)
            {
                return;
            }
            if (!IsNumberOrNull(Convert1After))
            {
                return;
            }
            // One column, two meanings: the gain in correction mode, and the converted value of
            // point 1 in two-point mode. For example, typing "2.5" in correction mode sets
            // ConversionGain to 2.5 and then recomputes scale/offset.
            switch (Channel.ConversionSetting.ConversionType)
            {
                case ConversionTypeEnum.Correnction:
                    //補正近似
                    Channel.ConversionSetting.ConversionGain = Convert.ToSingle(Convert1After);
                    break;
                case ConversionTypeEnum.Points:
                    //2点
                    Channel.ConversionSetting.ConversionValue1 = Convert.ToSingle(Convert1After);
                    break;
            }

            Channel.UpdateConversionScaleOffset();

            if (IsBatchChange)
            {
                BatchChenge?.Invoke(ConversionType, UctlSettingChListConvertValueViewModel.ColIndex.Convert1After, Convert.ToSingle(Convert1After));
            }
        }

        /// <summary>
        /// Same steps as Convert1BeforeChanged, for point 2's before value.
        /// </summary>
        private void Convert2BeforeChanged()
        {
            if (Suspended)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            if (Channel.ConversionSetting == null)
            {
                return;
            }
            if (!IsNumberOrNull(Convert2Before))
            {
                return;
            }
            switch (Channel.ConversionSetting.ConversionType)
            {
                case ConversionTypeEnum.Correnction:
                    //なし
                    break;
                case ConversionTypeEnum.Points:
                    //2点
                    Channel.ConversionSetting.BeforeValue2 = Convert.ToSingle(Convert2Before);
                    break;
            }

            Channel.UpdateConversionScaleOffset();

            if (IsBatchChange)
            {
                BatchChenge?.Invoke(ConversionType, UctlSettingChListConvertValueViewModel.ColIndex.Convert2Before, Convert.ToSingle(Convert2Before));
            }
        }

        private void Convert2AfterChanged()
        {
            if (Suspended)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            if (Channel.ConversionSetting == null)
            {
                return;
            }
            if (!IsNumberOrNull(Convert2After))
            {
                return;
            }
            // The offset in correction mode, the converted value of point 2 in two-point mode.
            switch (Channel.ConversionSetting.ConversionType)
            {
                case ConversionTypeEnum.Correnction:
                    //補正近似
                    Channel.ConversionSetting.ConversionOffset = Convert.ToSingle(Convert2After);
                    break;
                case ConversionTypeEnum.Points:
                    //2点
                    Channel.ConversionSetting.ConversionValue2 = Convert.ToSingle(Convert2After);
                    break;
            }

            Channel.UpdateConversionScaleOffset();

            if (IsBatchChange)
            {
                BatchChenge?.Invoke(ConversionType, UctlSettingChListConvertValueViewModel.ColIndex.Convert2After, Convert.ToSingle(Convert2After));
            }
        }

        private void UnitChanged()
        {
            if (Suspended)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            if (Channel.ConversionSetting == null)
            {
                return;
            }
            // Stored as the index with no range check here; only the unit text is refreshed, not
            // scale/offset.
            Channel.ConversionSetting.ConversionUnitIndex = Unit;
            Channel.UpdateUnitText();

            if (IsBatchChange)
            {
                // Sent as the int index, boxed to Object.
                BatchChenge?.Invoke(ConversionType, UctlSettingChListConvertValueViewModel.ColIndex.Unit, Unit);
            }
        }

        /// <summary>
        /// Accepts null as well as any float text. float.TryParse and the callers' Convert.ToSingle
        /// both parse with the current culture, so text that passes here converts without throwing.
        /// </summary>
        private static bool IsNumberOrNull(String text)
        {
            float parsed;
            return text == null || float.TryParse(text, out parsed);
        }

        public delegate void UpdateViewDelegate();
        /// <summary>
        /// Optional; when null nothing is refreshed. Invoked after the conversion type changes,
        /// whether the row or the model changed it.
        /// </summary>
        public UpdateViewDelegate UpdateView;

        public delegate void BatchChengeDelegate(ConversionTypeEnum baseType, UctlSettingChListConvertValueViewModel.ColIndex tartget, Object value);
        /// <summary>
        /// Optional; set by the owner to apply one row's edit elsewhere. Arguments are the row's
        /// conversion type, the edited column, and the new value: a float for the four value
        /// columns, an int for Unit, the enum for the type.
        /// </summary>
        public BatchChengeDelegate BatchChenge;
    }
}
