/*
 * Models one channel of an RA30_105 module, shown as A or B, along with its decoded input mode and
 * thresholds, a display amplitude, a setting unit, and eight sub-channels. Each sub-channel
 * carries an assigned graph area, an area name and a visibility flag. UpdateChParameterFromGBM
 * unpacks hardware words from a sample array into these properties and ends by calling UpdateView,
 * which turns the channel's area and every sub-channel area into view and print scales and zero
 * positions. Three static methods serve text commands: UIGetCommandSetting builds a
 * comma-separated reply, UICommandSettingCheck validates a set request field by field, and
 * UICommandSettingRA30_105 repeats that parsing on the UI dispatcher and writes the values. The
 * applying method reports no errors and reads the first two fields without a length check, so a
 * request is expected to pass the check first. GetSignalVisibilityForYT and SetChannelVisibility
 * read and write the per-sub-channel visibility flags.
 */
using Omniace.Models;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Core.Preview;
using Windows.UI.Popups;

namespace Omniace.Modules
{
    /// <summary>
    /// Derives from Channel, which supplies No, Active, AssignedArea, ViewRange, ViewPosition,
    /// IsBatchChange and the channel-level scale fields used below. The command methods reach
    /// instances through an as cast on the slot module's Channels list, so every channel of an
    /// RA30_105 slot is expected to be this type.
    /// </summary>
    [Serializable()]
    public class ModuleRA30_105Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 5;
        // --- begin enum ---
        public enum InputModeEnum
        {
            // VolteMode選択 
            [Description("RA30-105InputModeEnum_VolteMode")]
            Voltage,
            // ContactMode選択
            [Description("RA30-105InputModeEnum_ContactMode")]
            Contact,

        };

        /// <summary>
        /// Decoded from bits 16 to 23 of the input-mode word. The byte is cast straight to the
        /// enum, so a value above 2 becomes an unnamed enum value rather than an error.
        /// </summary>
        public enum VolteModeEnum
        {
            // 1.4ｖ
            [Description("1.4V")]
            V1_4V,
            // 2.5v
            [Description("2.5V")]
            V2_5V,
            // 4.0v
            [Description("4.0V")]
            V4_0V,

        };

        /// <summary>
        /// Taken from bits 24 to 31 of the same input-mode word that holds the input mode and
        /// voltage range, so all three are refreshed together on every decode. As with the voltage
        /// range, any byte value can land here.
        /// </summary>
        public enum ContactModeEnum
        {
            // 2.0Kぉーむ
            [Description("2kΩ")]
            R2k,
            // 5.0kぉーむ
            [Description("5kΩ")]
            R5k,
            // 9.0kぉーむ
            [Description("9kΩ")]
            R9k,

        };

        /// <summary>
        /// The set command parses 0 or 1 and casts it directly to this enum, so _8bit has to stay 0
        /// and _1bit has to stay 1. With _8bit, GetSignalVisibilityForYT judges all eight
        /// sub-channels by the channel's own area. With _1bit, each sub-channel is judged by its
        /// own area.
        /// </summary>
        public enum SettingUnitEnum
        {
            // 8チャンネルずつ
            [Description("8 ch")]
            _8bit,
            // 1チャンネルずつ
            [Description("1 ch")]
            _1bit,
        }
        // --- end enum ---


        private InputModeEnum _InputMode;
        /// <summary>
        /// Backing field for VolteMode; it only matters to a reader when InputMode is Voltage, but
        /// it is decoded and stored in both modes.
        /// </summary>
        private VolteModeEnum _VolteMode;
        private ContactModeEnum _ContactMode;

        /// <summary>
        /// Amplitude kept as a fraction. UIGetCommandSetting reports it times 100 and the set
        /// command stores percent times 0.01, so the default 0.5 is reported as 50 percent.
        /// </summary>
        private double _DispAmp = 0.5;

        /// <summary>
        /// Starts at the enum's first value, _8bit, until a set command or other code changes it.
        /// </summary>
        private SettingUnitEnum _SettingUnit;

        /// <summary>
        /// One area per sub-channel, starting null. A null area makes the Calc helpers return scale
        /// 1 and zero position 0.5, and in 1 ch mode it makes GetSignalVisibilityForYT hide that
        /// sub-channel.
        /// </summary>
        private Area _ChannelCh1AssignedArea = null;
        private Area _ChannelCh2AssignedArea = null;
        private Area _ChannelCh3AssignedArea = null;
        private Area _ChannelCh4AssignedArea = null;
        private Area _ChannelCh5AssignedArea = null;
        private Area _ChannelCh6AssignedArea = null;
        private Area _ChannelCh7AssignedArea = null;
        private Area _ChannelCh8AssignedArea = null;

        /// <summary>
        /// Sub-channels start visible. The flag alone does not show a trace, because
        /// GetSignalVisibilityForYT also requires a convertible area name, a graph inside the
        /// division count and a non-null area.
        /// </summary>
        private bool _ChannelCh1Visibility = true;
        private bool _ChannelCh2Visibility = true;
        private bool _ChannelCh3Visibility = true;
        private bool _ChannelCh4Visibility = true;
        private bool _ChannelCh5Visibility = true;
        private bool _ChannelCh6Visibility = true;
        private bool _ChannelCh7Visibility = true;
        private bool _ChannelCh8Visibility = true;

        /// <summary>
        /// Names paired with the Area objects above. UIGetCommandSetting reports them with the
        /// first character cut off, and GetSignalVisibilityForYT converts them to graph names in 1
        /// ch mode. SetChannelAssignedAreaName writes a name and its area together, which keeps the
        /// two in step.
        /// </summary>
        private GraphSetting.AreaName _ChannelCh1AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用
        private GraphSetting.AreaName _ChanneCh2AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用
        private GraphSetting.AreaName _ChannelCh3AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用
        private GraphSetting.AreaName _ChannelCh4AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用
        private GraphSetting.AreaName _ChannelCh5AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用
        private GraphSetting.AreaName _ChannelCh6AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用
        private GraphSetting.AreaName _ChannelCh7AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用
        private GraphSetting.AreaName _ChannelCh8AssignedAreaName = GraphSetting.AreaName.G1; // ArrangementChannel設定確認時用

        //Prism.Mvvm
        #region Properties

        public bool ModuleActive
        {
            // Filled from bit 0 of the module-wide active word. Channels A and B read the same
            // element at the same offset, so both hold the same value after a decode, independent
            // of each channel's own Active bit.
            get;
            set;
        }

        public InputModeEnum InputMode
        {
            get { return _InputMode; }
            // SetProperty is what raises the PropertyChanged notifications. InputMode comes from
            // bit 0 of the input-mode word, so 0 gives Voltage and 1 gives Contact.
            set { SetProperty(ref _InputMode, value); }
        }

        public VolteModeEnum VolteMode
        {
            get { return _VolteMode; }
            // Changes here do not call UpdateView; only the area setters and the decode do.
            set { SetProperty(ref _VolteMode, value); }
        }

        public ContactModeEnum ContactMode
        {
            get { return _ContactMode; }
            set { SetProperty(ref _ContactMode, value); }
        }

        public long ThresholdVoltHigh
        {
            // Holds the raw upper 16 bits of the voltage threshold word, 0 to 65535, with no unit
            // conversion. Like the other three thresholds it is a plain auto-property that raises
            // no notification, so bound views are not told when a decode changes it.
            get;
            set;
        }

        public long ThresholdVoltLow
        {
            // Raw lower 16 bits of the voltage threshold word, from the same element as
            // ThresholdVoltHigh.
            get;
            set;
        }

        public long ThresholdResHigh
        {
            // Upper 16 bits of the resistance threshold word, paired with ThresholdResLow from its
            // lower 16 bits. For example, a word of 0x00C80032 gives 200 here and 50 for the low
            // value.
            get;
            set;
        }

        public long ThresholdResLow
        {
            get;
            set;
        }

        public SettingUnitEnum SettingUnit
        {
            // The set command can change this for one channel, for every channel of a slot, or for
            // every RA30_105 slot, depending on the slot and channel fields.
            get { return _SettingUnit; }
            set { SetProperty(ref _SettingUnit, value); }
        }

        // 表示幅
        public double DispAmp
        {
            get { return _DispAmp; }
            // No range check here. The set command only writes values from 0 to 1, rounded to
            // three decimals, and the decode leaves this value alone.
            set { SetProperty(ref _DispAmp, value); }
        }

        // 波形表示
        public bool ChannelCh1Visibility
        {
            get { return _ChannelCh1Visibility; }
            // The eight visibility properties map to indexes 0 to 7 in SetChannelVisibility and in
            // the array returned by GetSignalVisibilityForYT, so sub-channel n uses index n minus
            // 1.
            set { SetProperty(ref _ChannelCh1Visibility, value); }
        }
        public bool ChannelCh2Visibility
        {
            get { return _ChannelCh2Visibility; }
            set { SetProperty(ref _ChannelCh2Visibility, value); }
        }
        public bool ChannelCh3Visibility
        {
            get { return _ChannelCh3Visibility; }
            set { SetProperty(ref _ChannelCh3Visibility, value); }
        }
        public bool ChannelCh4Visibility
        {
            get { return _ChannelCh4Visibility; }
            set { SetProperty(ref _ChannelCh4Visibility, value); }
        }
        public bool ChannelCh5Visibility
        {
            get { return _ChannelCh5Visibility; }
            set { SetProperty(ref _ChannelCh5Visibility, value); }
        }
        public bool ChannelCh6Visibility
        {
            get { return _ChannelCh6Visibility; }
            set { SetProperty(ref _ChannelCh6Visibility, value); }
        }
        public bool ChannelCh7Visibility
        {
            get { return _ChannelCh7Visibility; }
            set { SetProperty(ref _ChannelCh7Visibility, value); }
        }
        public bool ChannelCh8Visibility
        {
            get { return _ChannelCh8Visibility; }
            set { SetProperty(ref _ChannelCh8Visibility, value); }
        }

        // ArrangementChannel設定確認用
        public GraphSetting.AreaName ChannelCh1AssignedAreaName
        {
            get { return _ChannelCh1AssignedAreaName; }
            // Changing a name alone does not recompute any scale; only the Area properties below
            // call UpdateView.
            set { SetProperty(ref _ChannelCh1AssignedAreaName, value); }
        }
        public GraphSetting.AreaName ChannelCh2AssignedAreaName
        {
            get { return _ChanneCh2AssignedAreaName; }
            set { SetProperty(ref _ChanneCh2AssignedAreaName, value); }
        }
        public GraphSetting.AreaName ChannelCh3AssignedAreaName
        {
            get { return _ChannelCh3AssignedAreaName; }
            set { SetProperty(ref _ChannelCh3AssignedAreaName, value); }
        }
        public GraphSetting.AreaName ChannelCh4AssignedAreaName
        {
            get { return _ChannelCh4AssignedAreaName; }
            set { SetProperty(ref _ChannelCh4AssignedAreaName, value); }
        }
        public GraphSetting.AreaName ChannelCh5AssignedAreaName
        {
            get { return _ChannelCh5AssignedAreaName; }
            set { SetProperty(ref _ChannelCh5AssignedAreaName, value); }
        }
        public GraphSetting.AreaName ChannelCh6AssignedAreaName
        {
            get { return _ChannelCh6AssignedAreaName; }
            set { SetProperty(ref _ChannelCh6AssignedAreaName, value); }
        }
        public GraphSetting.AreaName ChannelCh7AssignedAreaName
        {
            get { return _ChannelCh7AssignedAreaName; }
            set { SetProperty(ref _ChannelCh7AssignedAreaName, value); }
        }
        public GraphSetting.AreaName ChannelCh8AssignedAreaName
        {
            get { return _ChannelCh8AssignedAreaName; }
            set { SetProperty(ref _ChannelCh8AssignedAreaName, value); }
        }

        public Area ChannelCh1AssignedArea
        {
            get { return _ChannelCh1AssignedArea; }
            // Each area setter calls UpdateView after storing the value, so assigning one
            // sub-channel's area recomputes every scale and zero position of this channel, not
            // just the one for that sub-channel.
            set { SetProperty(ref _ChannelCh1AssignedArea, value); UpdateView(); }
        }
        public Area ChannelCh2AssignedArea
        {
            get { return _ChannelCh2AssignedArea; }
            set { SetProperty(ref _ChannelCh2AssignedArea, value); UpdateView(); }
        }
        public Area ChannelCh3AssignedArea
        {
            get { return _ChannelCh3AssignedArea; }
            set { SetProperty(ref _ChannelCh3AssignedArea, value); UpdateView(); }
        }
        public Area ChannelCh4AssignedArea
        {
            get { return _ChannelCh4AssignedArea; }
            set { SetProperty(ref _ChannelCh4AssignedArea, value); UpdateView(); }
        }
        public Area ChannelCh5AssignedArea
        {
            get { return _ChannelCh5AssignedArea; }
            set { SetProperty(ref _ChannelCh5AssignedArea, value); UpdateView(); }
        }
        public Area ChannelCh6AssignedArea
        {
            get { return _ChannelCh6AssignedArea; }
            set { SetProperty(ref _ChannelCh6AssignedArea, value); UpdateView(); }
        }
        public Area ChannelCh7AssignedArea
        {
            get { return _ChannelCh7AssignedArea; }
            set { SetProperty(ref _ChannelCh7AssignedArea, value); UpdateView(); }
        }
        public Area ChannelCh8AssignedArea
        {
            get { return _ChannelCh8AssignedArea; }
            set { SetProperty(ref _ChannelCh8AssignedArea, value); UpdateView(); }
        }

        public bool ChannelCh1IsBatchChange
        {
            // The eight batch flags feed the inherited IsBatchChange through the handler the
            // four-argument constructor attaches. Instances built with the parameterless
            // constructor have no such handler, so there the flags and IsBatchChange are
            // independent.
            get { return _ChannelCh1IsBatchChange; }
            set { SetProperty(ref _ChannelCh1IsBatchChange, value); }
        }
        public bool ChannelCh2IsBatchChange
        {
            get { return _ChannelCh2IsBatchChange; }
            set { SetProperty(ref _ChannelCh2IsBatchChange, value); }
        }
        public bool ChannelCh3IsBatchChange
        {
            get { return _ChannelCh3IsBatchChange; }
            set { SetProperty(ref _ChannelCh3IsBatchChange, value); }
        }
        public bool ChannelCh4IsBatchChange
        {
            get { return _ChannelCh4IsBatchChange; }
            set { SetProperty(ref _ChannelCh4IsBatchChange, value); }
        }
        public bool ChannelCh5IsBatchChange
        {
            get { return _ChannelCh5IsBatchChange; }
            set { SetProperty(ref _ChannelCh5IsBatchChange, value); }
        }
        public bool ChannelCh6IsBatchChange
        {
            get { return _ChannelCh6IsBatchChange; }
            set { SetProperty(ref _ChannelCh6IsBatchChange, value); }
        }
        public bool ChannelCh7IsBatchChange
        {
            get { return _ChannelCh7IsBatchChange; }
            set { SetProperty(ref _ChannelCh7IsBatchChange, value); }
        }
        public bool ChannelCh8IsBatchChange
        {
            get { return _ChannelCh8IsBatchChange; }
            set { SetProperty(ref _ChannelCh8IsBatchChange, value); }
        }

        /// <summary>
        /// Four eight-element arrays indexed 0 to 7 for sub-channels 1 to 8. UpdateView overwrites
        /// every element on each full pass, so the arrays must keep at least eight elements.
        /// </summary>
        public float[] ChannelPrintZeropos { get; set; } = new float[8];
        public float[] ChannelPrintScale { get; set; } = new float[8];
        public float[] ChannelViewZeropos { get; set; } = new float[8];
        public float[] ChannelViewScale { get; set; } = new float[8];


        private bool _ChannelCh1IsBatchChange = false;
        private bool _ChannelCh2IsBatchChange = false;
        private bool _ChannelCh3IsBatchChange = false;
        private bool _ChannelCh4IsBatchChange = false;
        private bool _ChannelCh5IsBatchChange = false;
        private bool _ChannelCh6IsBatchChange = false;
        private bool _ChannelCh7IsBatchChange = false;
        private bool _ChannelCh8IsBatchChange = false;
        /// <summary>
        /// Raised while the handler copies IsBatchChange into all eight flags, so the notifications
        /// those eight assignments raise do not recompute IsBatchChange halfway through.
        /// </summary>
        private bool isBatchChangeChanging = false;

        #endregion Properties

        /// <summary>
        /// Leaves UnitText and ChNoForView unset and attaches no batch-change handler; only the
        /// four-argument constructor does these.
        /// </summary>
        public ModuleRA30_105Channel()
        {
        }

        /// <summary>
        /// Passes the number, byte width, type and slot through to Channel unchanged before setting
        /// up names and the handler.
        /// </summary>
        public ModuleRA30_105Channel(int no, int byteWidht, int type, int slotNo)
            : base(no, byteWidht, type, slotNo)
        {
            // Readings from this module carry an empty unit text.
            UnitText = "";
            // チャンネル名を"A"/"B"とする
            ChNoForView = no == 0 ? "A" : "B";
            // Subscribes to its own notifications so the per-sub-channel batch flags and
            // IsBatchChange stay in step; the handler is attached once per instance here.
            PropertyChanged += ModuleRA30_105Channel_PropertyChanged;
        }

        /// <summary>
        /// Keeps two views of batch change consistent. IsBatchChange follows the OR of the eight
        /// sub-channel flags, and setting IsBatchChange itself fans out to all eight, except when
        /// it has just been turned on by one of them.
        /// </summary>
        private void ModuleRA30_105Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // 一括変更
                case nameof(ChannelCh1IsBatchChange):
                case nameof(ChannelCh2IsBatchChange):
                case nameof(ChannelCh3IsBatchChange):
                case nameof(ChannelCh4IsBatchChange):
                case nameof(ChannelCh5IsBatchChange):
                case nameof(ChannelCh6IsBatchChange):
                case nameof(ChannelCh7IsBatchChange):
                case nameof(ChannelCh8IsBatchChange):
                    // While the fan-out below is running, the eight flag changes it causes are
                    // ignored here, so IsBatchChange cannot flip in the middle of the copy.
                    if (isBatchChangeChanging)
                    {
                        return;
                    }
                    // For example, turning on ChannelCh3IsBatchChange makes the OR true, so
                    // IsBatchChange becomes true. Turning off the last flag that was on makes it
                    // false, which then clears all eight, already false.
                    IsBatchChange = ChannelCh1IsBatchChange || ChannelCh2IsBatchChange || ChannelCh3IsBatchChange || ChannelCh4IsBatchChange || ChannelCh5IsBatchChange || ChannelCh6IsBatchChange || ChannelCh7IsBatchChange || ChannelCh8IsBatchChange;
                    break;
                case nameof(IsBatchChange):
                    // When IsBatchChange turns on because one flag went on, the other seven must
                    // not be forced on, so the handler stops if any flag is already set. If
                    // IsBatchChange is set true from outside with all eight off, every flag is
                    // turned on. If it becomes false, all eight are cleared.
                    if (IsBatchChange && (ChannelCh1IsBatchChange || ChannelCh2IsBatchChange || ChannelCh3IsBatchChange || ChannelCh4IsBatchChange || ChannelCh5IsBatchChange || ChannelCh6IsBatchChange || ChannelCh7IsBatchChange || ChannelCh8IsBatchChange))
                    {
                        return;
                    }
                    // The guard has to be raised before the first assignment, because each
                    // assignment re-enters this handler through PropertyChanged.
                    isBatchChangeChanging = true;
                    ChannelCh1IsBatchChange = IsBatchChange;
                    ChannelCh2IsBatchChange = IsBatchChange;
                    ChannelCh3IsBatchChange = IsBatchChange;
                    ChannelCh4IsBatchChange = IsBatchChange;
                    ChannelCh5IsBatchChange = IsBatchChange;
                    ChannelCh6IsBatchChange = IsBatchChange;
                    ChannelCh7IsBatchChange = IsBatchChange;
                    ChannelCh8IsBatchChange = IsBatchChange;
                    isBatchChangeChanging = false;
                    break;
            }
        }

        /// <summary>
        /// This channel reports no analog input range, so this method and every other range getter
        /// in the class return 0 for both bounds.
        /// </summary>
        public override float GetInputRangeValueMax()
        {
            return 0f;
        }

        public override float GetInputRangeValueMin()
        {
            return 0f;
        }

        /// <summary>
        /// Decodes this channel's settings from one slot's block of the sample array. Each index is
        /// a field position from ModuleRA30_105.Constant.GBMStructure plus this slot's offset.
        /// </summary>
        public override void UpdateChParameterFromGBM<T>(UwpGBM.GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // Each slot occupies iNumberChannelElements consecutive values. For example, with 64
            // elements per slot, slot 2 starts at element 128.
            int offset = gBMSampleData.iNumberChannelElements * slotNo;
            // The (int)(object) casts unbox the element, so they only succeed when T is int. The
            // Convert.ToInt64 calls below accept any convertible numeric T.
            ModuleActive = ((int)(object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.Active + offset] & 1) == 1;
            // i stays 0, so channel A reads entry 0 and channel B reads entry 8 of the InputMode,
            // ThresholdVolt and ThresholdRes index tables.
            int i = 0;
            // Only channel numbers 0 and 1 are decoded. Any other number leaves the properties as
            // they were, but UpdateView still runs afterwards.
            switch (No)
            {
                case 0:
                    // Channel A's active bit is bit 0 of the shared channel-active word and
                    // channel B's is bit 8. A word of 0x0101 makes both active; 0x0100 makes only
                    // B active.
                    Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ChannelActive + offset] & 0x00000001) == 0x00000001;    // Channel A
                    InputMode = (InputModeEnum)(Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.InputMode[i] + offset]) & 0x000000001);
                    // Trace with an input-mode word of 0x01010001: bit 0 is 1, so Contact; bits 16
                    // to 23 are 1, so V2_5V; bits 24 to 31 are 1, so R5k. All three are read from
                    // the same array element.
                    VolteMode = (VolteModeEnum)((Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.InputMode[i] + offset]) & 0x000000FF0000) >> 16);
                    ContactMode = (ContactModeEnum)((Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.InputMode[i] + offset]) & 0x00000FF000000) >> 24);
                    // Low and high voltage thresholds share one element. A word of 0x03E80064
                    // gives 100 for the low value and 1000 for the high value.
                    ThresholdVoltLow = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdVolt[i] + offset]) & 0x00000000FFFF);
                    ThresholdVoltHigh = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdVolt[i] + offset]) & 0x0000FFFF0000) >> 16;
                    ThresholdResLow = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdRes[i] + offset]) & 0x00000000FFFF);
                    ThresholdResHigh = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdRes[i] + offset]) & 0x0000FFFF0000) >> 16;
                    break;
                case 1:
                    // Same layout as channel A, but the active bit moves to 0x100 and every index
                    // table is read at entry 8.
                    Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ChannelActive + offset] & 0x00000100) == 0x00000100;    // Channel B
                    InputMode = (InputModeEnum)(Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.InputMode[i + 8] + offset]) & 0x000000001);
                    VolteMode = (VolteModeEnum)((Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.InputMode[i + 8] + offset]) & 0x000000FF0000) >> 16);
                    ContactMode = (ContactModeEnum)((Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.InputMode[i + 8] + offset]) & 0x00000FF000000) >> 24);
                    ThresholdVoltLow = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdVolt[i + 8] + offset]) & 0x00000000FFFF);
                    ThresholdVoltHigh = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdVolt[i + 8] + offset]) & 0x0000FFFF0000) >> 16;
                    ThresholdResLow = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdRes[i + 8] + offset]) & 0x00000000FFFF);
                    ThresholdResHigh = (Convert.ToInt64((object)gBMSampleData.dVal[ModuleRA30_105.Constant.GBMStructure.ThresholdRes[i + 8] + offset]) & 0x0000FFFF0000) >> 16;
                    break;
            }
            // Refreshes scales and zero positions from the current areas and view settings after
            // the decode.
            UpdateView();
        }

        /// <summary>
        /// Computes the scale and zero position for the channel as a whole, then for each of its
        /// eight sub-channels. A zero position is the share of rows after the area's last row, plus
        /// a shift from the view position scaled by the area's share of the rows.
        /// </summary>
        public override void UpdateView()
        {
            // Without a main view model, the channel-level defaults are written and the method
            // returns before the sub-channel arrays, so those arrays keep whatever values they
            // already had.
            if (MainViewModel == null)
            {
                ViewScale = 1f;
                PrintScale = 1f;
                ViewZeropos = 0.5f;
                PrintZeropos = 0.5f;
                return;
            }
            // 表示画面からprint物理量画面への変換時のスケールとzero位置の計算
            if (AssignedArea == null)
            {
                ViewScale = 1f;
                PrintScale = 1f;
                ViewZeropos = 0.5f;
                PrintZeropos = 0.5f;
            }
            else
            {
                // With YTDispTSPBPSEnable true, the view spans all print rows. Otherwise the TSP
                // and BSP rows are removed from the total, and the area's end row is moved up by
                // the TSP row count.
                int totalRowNum = Constant.PrintTextLineCount;
                int assignedAreaRowRangeOffset = AssignedArea.RowRangeOffset + AssignedArea.RowNumber;
                if (!Graph.YTDispTSPBPSEnable)
                {
                    totalRowNum = Constant.PrintTextLineCount - Graph.GetArea(GraphSetting.AreaName.TSP).RowNumber -
                    Graph.GetArea(GraphSetting.AreaName.BSP).RowNumber;
                    assignedAreaRowRangeOffset = AssignedArea.RowRangeOffset + AssignedArea.RowNumber -
                    Graph.GetArea(GraphSetting.AreaName.TSP).RowNumber;
                }
                // Example, taking PrintTextLineCount as 100, TSP and BSP as 10 rows each and
                // disabled, an area at offset 20 with 40 rows, ViewRange 1 and ViewPosition 0.5:
                // the total is 80, the end row is 50, ViewScale is 40/80 = 0.5, and ViewZeropos is
                // (80 - 50)/80 + 0 = 0.375.
                ViewScale = ViewRange * ((float)AssignedArea.RowNumber / totalRowNum);
                // Print scale and zero always use the full PrintTextLineCount, whatever the TSP
                // and BSP setting. With the same numbers, PrintScale is 40/100 = 0.4 and
                // PrintZeropos is (100 - 60)/100 = 0.4.
                PrintScale = ViewRange * ((float)AssignedArea.RowNumber / Constant.PrintTextLineCount);
                // The term (ViewPosition - ViewRange / 2) is zero only when ViewPosition equals
                // half of ViewRange. Any other position shifts the zero by that difference times
                // the area's share of the rows.
                ViewZeropos = (float)(totalRowNum - assignedAreaRowRangeOffset) / totalRowNum + (ViewPosition - ViewRange / 2) * ((float)AssignedArea.RowNumber / totalRowNum);
                PrintZeropos = (float)(Constant.PrintTextLineCount - (AssignedArea.RowRangeOffset + AssignedArea.RowNumber)) / Constant.PrintTextLineCount +
                    (ViewPosition - ViewRange / 2) * ((float)AssignedArea.RowNumber / Constant.PrintTextLineCount);
            }
            // The sub-channel values use the same formulas through the Calc helpers, but with each
            // sub-channel's own area. They are computed even when the channel's own area is null.
            ChannelPrintScale[0] = CalcPrintScale(ChannelCh1AssignedArea);
            ChannelPrintScale[1] = CalcPrintScale(ChannelCh2AssignedArea);
            ChannelPrintScale[2] = CalcPrintScale(ChannelCh3AssignedArea);
            ChannelPrintScale[3] = CalcPrintScale(ChannelCh4AssignedArea);
            ChannelPrintScale[4] = CalcPrintScale(ChannelCh5AssignedArea);
            ChannelPrintScale[5] = CalcPrintScale(ChannelCh6AssignedArea);
            ChannelPrintScale[6] = CalcPrintScale(ChannelCh7AssignedArea);
            ChannelPrintScale[7] = CalcPrintScale(ChannelCh8AssignedArea);

            ChannelPrintZeropos[0] = CalcPrintZeropos(ChannelCh1AssignedArea);
            ChannelPrintZeropos[1] = CalcPrintZeropos(ChannelCh2AssignedArea);
            ChannelPrintZeropos[2] = CalcPrintZeropos(ChannelCh3AssignedArea);
            ChannelPrintZeropos[3] = CalcPrintZeropos(ChannelCh4AssignedArea);
            ChannelPrintZeropos[4] = CalcPrintZeropos(ChannelCh5AssignedArea);
            ChannelPrintZeropos[5] = CalcPrintZeropos(ChannelCh6AssignedArea);
            ChannelPrintZeropos[6] = CalcPrintZeropos(ChannelCh7AssignedArea);
            ChannelPrintZeropos[7] = CalcPrintZeropos(ChannelCh8AssignedArea);

            // View scales for sub-channels depend on YTDispTSPBPSEnable just as ViewScale does, so
            // toggling it needs another UpdateView to take effect here.
            ChannelViewScale[0] = CalcViewScale(ChannelCh1AssignedArea);
            ChannelViewScale[1] = CalcViewScale(ChannelCh2AssignedArea);
            ChannelViewScale[2] = CalcViewScale(ChannelCh3AssignedArea);
            ChannelViewScale[3] = CalcViewScale(ChannelCh4AssignedArea);
            ChannelViewScale[4] = CalcViewScale(ChannelCh5AssignedArea);
            ChannelViewScale[5] = CalcViewScale(ChannelCh6AssignedArea);
            ChannelViewScale[6] = CalcViewScale(ChannelCh7AssignedArea);
            ChannelViewScale[7] = CalcViewScale(ChannelCh8AssignedArea);

            ChannelViewZeropos[0] = CalcViewZeropos(ChannelCh1AssignedArea);
            ChannelViewZeropos[1] = CalcViewZeropos(ChannelCh2AssignedArea);
            ChannelViewZeropos[2] = CalcViewZeropos(ChannelCh3AssignedArea);
            ChannelViewZeropos[3] = CalcViewZeropos(ChannelCh4AssignedArea);
            ChannelViewZeropos[4] = CalcViewZeropos(ChannelCh5AssignedArea);
            ChannelViewZeropos[5] = CalcViewZeropos(ChannelCh6AssignedArea);
            ChannelViewZeropos[6] = CalcViewZeropos(ChannelCh7AssignedArea);
            ChannelViewZeropos[7] = CalcViewZeropos(ChannelCh8AssignedArea);
        }

        /// <summary>
        /// bitNo counts sub-channels from 1 to 8; any other value resolves the area but stores
        /// nothing. The Area is stored first, which triggers UpdateView, and the name is stored
        /// second.
        /// </summary>
        public void SetChannelAssignedAreaName(int bitNo, GraphSetting.AreaName areaName, GraphSetting graphSetting)
        {
            // Whatever GetArea returns is stored as is. A null result makes the Calc helpers fall
            // back to their defaults for that sub-channel.
            Area area = graphSetting.GetArea(areaName);
            switch (bitNo)
            {
                case 1:
                    ChannelCh1AssignedArea = area;
                    ChannelCh1AssignedAreaName = areaName;
                    break;
                case 2:
                    ChannelCh2AssignedArea = area;
                    ChannelCh2AssignedAreaName = areaName;
                    break;
                case 3:
                    ChannelCh3AssignedArea = area;
                    ChannelCh3AssignedAreaName = areaName;
                    break;
                case 4:
                    ChannelCh4AssignedArea = area;
                    ChannelCh4AssignedAreaName = areaName;
                    break;
                case 5:
                    ChannelCh5AssignedArea = area;
                    ChannelCh5AssignedAreaName = areaName;
                    break;
                case 6:
                    ChannelCh6AssignedArea = area;
                    ChannelCh6AssignedAreaName = areaName;
                    break;
                case 7:
                    ChannelCh7AssignedArea = area;
                    ChannelCh7AssignedAreaName = areaName;
                    break;
                case 8:
                    ChannelCh8AssignedArea = area;
                    ChannelCh8AssignedAreaName = areaName;
                    break;
            }
        }

        /// <summary>
        /// Print zero position for one sub-channel area, using the same formula as PrintZeropos in
        /// UpdateView.
        /// </summary>
        private float CalcPrintZeropos(Area area)
        {
            if (area == null)
            {
                // 表示エリア未割当(999)のとき
                return 0.5f;
            }
            // With 100 print rows, an area at offset 10 with 20 rows and no view shift gives (100
            // - 10 - 20)/100 = 0.7.
            return (float)(Constant.PrintTextLineCount - area.RowRangeOffset - area.RowNumber) / Constant.PrintTextLineCount + (ViewPosition - ViewRange / 2) * ((float)area.RowNumber / Constant.PrintTextLineCount);
        }

        /// <summary>
        /// Print scale is the area's share of all print rows times ViewRange.
        /// </summary>
        private float CalcPrintScale(Area area)
        {
            if (area == null)
            {
                // 表示エリア未割当(999)のとき
                return 1f;
            }
            // For example, 25 of 100 rows with ViewRange 2 gives 0.5.
            return ViewRange * ((float)area.RowNumber / Constant.PrintTextLineCount);
        }

        /// <summary>
        /// View scale divides by the visible row count, which leaves out the TSP and BSP rows when
        /// they are disabled.
        /// </summary>
        private float CalcViewScale(Area area)
        {
            if (area == null)
            {
                // 表示エリア未割当(999)のとき
                return 1f;
            }
            int totalRowNum = Constant.PrintTextLineCount;
            if (!Graph.YTDispTSPBPSEnable)
            {
                totalRowNum = Constant.PrintTextLineCount - Graph.GetArea(GraphSetting.AreaName.TSP).RowNumber -
                Graph.GetArea(GraphSetting.AreaName.BSP).RowNumber;
            }
            // For example, 20 rows out of 80 visible with ViewRange 1 gives 0.25, while the print
            // scale for the same area over 100 rows would be 0.2.
            return ViewRange * ((float)area.RowNumber / totalRowNum);
        }

        /// <summary>
        /// Same computation as ViewZeropos in UpdateView, applied to a given sub-channel area.
        /// </summary>
        private float CalcViewZeropos(Area area)
        {
            if (area == null)
            {
                // 表示エリア未割当(999)のとき
                return 0.5f;
            }
            int totalRowNum = Constant.PrintTextLineCount;
            int assignedAreaRowRangeOffset = area.RowRangeOffset + area.RowNumber;
            // When TSP and BSP are disabled, the area's end row is also shifted up by the TSP
            // rows, so it is measured within the visible part rather than the full print.
            if (!Graph.YTDispTSPBPSEnable)
            {
                totalRowNum = Constant.PrintTextLineCount - Graph.GetArea(GraphSetting.AreaName.TSP).RowNumber -
                Graph.GetArea(GraphSetting.AreaName.BSP).RowNumber;
                assignedAreaRowRangeOffset = area.RowRangeOffset + area.RowNumber -
                Graph.GetArea(GraphSetting.AreaName.TSP).RowNumber;
            }
            return (float)(totalRowNum - assignedAreaRowRangeOffset) / totalRowNum + (ViewPosition - ViewRange / 2) * ((float)area.RowNumber / totalRowNum);
        }

        /// <summary>
        /// Builds the reply to a settings query. The tuple holds ACK or NAK, an error code, the
        /// reply text, and the index of the offending parameter, with -1 on success.
        /// </summary>
        public static (ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) UIGetCommandSetting(string[] paramArray, RA3100Structure rA3100)
        {
            int slotNo, channelNo;

            // Slot番
            int i = 0;
            // A missing or empty slot field is ParamDefect at index 0. A non-number or a slot
            // outside 1 to 9 is RangeOver.
            if (paramArray.Length <= i || paramArray[i] == string.Empty)
            {
                return (ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, "", i);
            }

            if (!int.TryParse(paramArray[i], out slotNo) || (slotNo < 1 || 9 < slotNo))
            {
                return (ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
            }
            else
            {
                // The slot must be Inserted or NewInserted and hold an RA30_105 module, otherwise
                // the result is UnknownDev. Later steps index that module's Channels list.
                if (rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted
                    && rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted)
                {
                    return (ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.UnknownDev, "", i);
                }
                if (rA3100.Slot[slotNo - 1].Module.Type != (int)Models.Constant.ModuleType.RA30_105)
                {
                    return (ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.UnknownDev, "", i);
                }
            }

            // チャンネル番号
            i = 1;
            // A missing or empty channel field is ParamDefect at index 1.
            if (paramArray.Length <= i || paramArray[i] == string.Empty)
            {
                return (ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, "", i);
            }
            // Unlike the check and set methods, a query also accepts a plain channel number from 1
            // to the module's ChannelNum. The letters A and B map to 1 and 2.
            if (paramArray[i] == "A" || paramArray[i] == "B")
            {
                // フロントパネル送信時はA/Bで送信される。
                channelNo = (paramArray[i] == "A") ? 1 : 2;
            }

            else
            {
                int moduleNoChNum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
                if (!int.TryParse(paramArray[i], out channelNo) || (channelNo < 1 || moduleNoChNum < channelNo))
                {
                    return (ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
            }

            // Channel numbers count from 1, so channel 1 is Channels[0].
            var ra30_105Channel = (rA3100.Slot[slotNo - 1].Module.Channels[channelNo - 1] as ModuleRA30_105Channel);
            // 表示振幅
            double modChAmp = (double)((decimal)ra30_105Channel.DispAmp * 100);
            // The setting unit is sent as its enum number: 0 for 8 ch, 1 for 1 ch.
            int settingUnit = (int)ra30_105Channel.SettingUnit;

            //表示幅
            var graphArea = new string[8];
            //表示フラグ
            var graphVisibility = new int[8];

            // The area name is sent without its first character, so an enum name of G1 becomes
            // "1". This matches the numeric area values the set command takes.
            graphArea[0] = ra30_105Channel.ChannelCh1AssignedAreaName.ToString().Substring(1);
            // Convert.ToInt32 turns the visibility flag into 1 or 0.
            graphVisibility[0] = Convert.ToInt32(ra30_105Channel.ChannelCh1Visibility);
            graphArea[1] = ra30_105Channel.ChannelCh2AssignedAreaName.ToString().Substring(1);
            graphVisibility[1] = Convert.ToInt32(ra30_105Channel.ChannelCh2Visibility);
            graphArea[2] = ra30_105Channel.ChannelCh3AssignedAreaName.ToString().Substring(1);
            graphVisibility[2] = Convert.ToInt32(ra30_105Channel.ChannelCh3Visibility);
            graphArea[3] = ra30_105Channel.ChannelCh4AssignedAreaName.ToString().Substring(1);
            graphVisibility[3] = Convert.ToInt32(ra30_105Channel.ChannelCh4Visibility);
            graphArea[4] = ra30_105Channel.ChannelCh5AssignedAreaName.ToString().Substring(1);
            graphVisibility[4] = Convert.ToInt32(ra30_105Channel.ChannelCh5Visibility);
            graphArea[5] = ra30_105Channel.ChannelCh6AssignedAreaName.ToString().Substring(1);
            graphVisibility[5] = Convert.ToInt32(ra30_105Channel.ChannelCh6Visibility);
            graphArea[6] = ra30_105Channel.ChannelCh7AssignedAreaName.ToString().Substring(1);
            graphVisibility[6] = Convert.ToInt32(ra30_105Channel.ChannelCh7Visibility);
            graphArea[7] = ra30_105Channel.ChannelCh8AssignedAreaName.ToString().Substring(1);
            graphVisibility[7] = Convert.ToInt32(ra30_105Channel.ChannelCh8Visibility);

            // The first two fields echo the request as sent, so a query for channel "A" is
            // answered with "A". Then come the amplitude in percent in scientific notation, the
            // setting unit, and eight area and flag pairs: 20 comma-separated fields, in the order
            // the set command reads them.
            string commandStr = paramArray[0] + "," + paramArray[1] + "," + modChAmp.ToString("0.0#E+0#") + "," + settingUnit + ","
                + graphArea[0] + "," + graphVisibility[0] + ","
                + graphArea[1] + "," + graphVisibility[1] + ","
                + graphArea[2] + "," + graphVisibility[2] + ","
                + graphArea[3] + "," + graphVisibility[3] + ","
                + graphArea[4] + "," + graphVisibility[4] + ","
                + graphArea[5] + "," + graphVisibility[5] + ","
                + graphArea[6] + "," + graphVisibility[6] + ","
                + graphArea[7] + "," + graphVisibility[7];

            // Success carries -1 as the index, since no parameter was at fault.
            return (ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, commandStr, -1);
        }

        /// <summary>
        /// Checks a set request in the same field order UICommandSettingRA30_105 applies it. The
        /// first bad field decides the result and its index. A request that ends at any field from
        /// index 2 on is accepted, and an empty field is skipped.
        /// </summary>
        public static (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) UICommandSettingCheck(string[] paramArray, RA3100Structure rA3100, Omniace.ViewModels.MainPageViewModel viewModel)
        {
            int slotNo, channelNo;
            double modChAmp;
            int settingUnit;

            int[] areaNo = new int[8];
            int[] graphVisibility = new int[8];


            // Slot番
            int i = 0;
            if (paramArray.Length <= i || paramArray[i] == string.Empty)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, "", i);
            }

            // "F" in the slot field selects every slot and is kept as -1.
            if (paramArray[i] != "F")
            {
                if (!int.TryParse(paramArray[i], out slotNo) || (slotNo < 1 || 9 < slotNo))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                else
                {
                    if ((rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted && rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted) && (rA3100.Slot[slotNo - 1].Module.Type != (int)Models.Constant.ModuleType.RA30_105))
                    {
                        return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                    }
                    // Any slot whose module type is not RA30_105 fails with FailExe here, whereas
                    // the query method reports UnknownDev.
                    if (rA3100.Slot[slotNo - 1].Module.Type != (int)Models.Constant.ModuleType.RA30_105)
                    {
                        return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                    }
                }
            }
            else
            {
                slotNo = -1;
            }

            // チャンネル番号
            i = 1;
            if (paramArray.Length <= i || paramArray[i] == string.Empty)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.ParamDefect, "", i);
            }
            // Only "F" (all channels, -1), "A" (1) and "B" (2) are accepted. A numeric channel,
            // which the query method would take, is RangeOver here.
            switch (paramArray[i])
            {
                case "F":
                    channelNo = -1;
                    break;
                case "A":
                    // フロントパネル送信時はA/Bで送信される
                    channelNo = 1;
                    break;
                case "B":
                    channelNo = 2;
                    break;
                default:
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
            }

            // 表示振幅
            i = 2;
            // Running out of fields at this or any later position ends the check with success. The
            // index returned then is 0, not the -1 used in the query reply.
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // The amplitude is a percentage from 0 to 100 inclusive, parsed as a double.
                if (!double.TryParse(paramArray[i], out modChAmp) || (modChAmp < 0 || 100 < modChAmp))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
            }

            //変更単位
            i = 3;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Only 0 and 1 pass, the two SettingUnitEnum values.
                if (!int.TryParse(paramArray[i], out settingUnit) || (settingUnit < 0 || 1 < settingUnit))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
            }

            //アサインエリア　CH1
            i = 4;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Area numbers run from 1 to Constant.MAX_GRAPH_DIVISION. Index 4 is sub-channel
                // 1's area, and each later sub-channel takes the next pair of indexes.
                if (!int.TryParse(paramArray[i], out areaNo[0]) || (areaNo[0] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[0]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                // A well-formed value still fails with FailExe at this index when
                // CheckRecordActive returns false for the chosen slot and channel, either of which
                // may be -1 for "F".
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH1
            i = 5;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Visibility flags accept only 0 and 1, and like the areas they also go through
                // CheckRecordActive.
                if (!int.TryParse(paramArray[i], out graphVisibility[0]) || (graphVisibility[0] < 0 || 1 < graphVisibility[0]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //アサインエリア　CH2
            i = 6;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Index 6 is sub-channel 2's area, under the same range rule.
                if (!int.TryParse(paramArray[i], out areaNo[1]) || (areaNo[1] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[1]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH2
            i = 7;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Index 7 is sub-channel 2's visibility flag.
                if (!int.TryParse(paramArray[i], out graphVisibility[1]) || (graphVisibility[1] < 0 || 1 < graphVisibility[1]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //アサインエリア　CH3
            i = 8;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out areaNo[2]) || (areaNo[2] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[2]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH3
            i = 9;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out graphVisibility[2]) || (graphVisibility[2] < 0 || 1 < graphVisibility[2]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //アサインエリア　CH4
            i = 10;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Index 10 is sub-channel 4's area.
                if (!int.TryParse(paramArray[i], out areaNo[3]) || (areaNo[3] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[3]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH4
            i = 11;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out graphVisibility[3]) || (graphVisibility[3] < 0 || 1 < graphVisibility[3]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //アサインエリア　CH5
            i = 12;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out areaNo[4]) || (areaNo[4] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[4]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH5
            i = 13;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out graphVisibility[4]) || (graphVisibility[4] < 0 || 1 < graphVisibility[4]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //アサインエリア　CH6
            i = 14;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Index 14 is sub-channel 6's area.
                if (!int.TryParse(paramArray[i], out areaNo[5]) || (areaNo[5] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[5]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH6
            i = 15;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out graphVisibility[5]) || (graphVisibility[5] < 0 || 1 < graphVisibility[5]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //アサインエリア　CH7
            i = 16;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out areaNo[6]) || (areaNo[6] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[6]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH7
            i = 17;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out graphVisibility[6]) || (graphVisibility[6] < 0 || 1 < graphVisibility[6]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //アサインエリア　CH8
            i = 18;
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                // Index 18 is the last area field, for sub-channel 8.
                if (!int.TryParse(paramArray[i], out areaNo[7]) || (areaNo[7] < 1 || Constant.MAX_GRAPH_DIVISION < areaNo[7]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }
            //表示フラグ　CH8
            i = 19;
            // Index 19 is the last field read; anything after it is ignored.
            if (paramArray.Length <= i) { return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0); }
            if (paramArray[i] != string.Empty)
            {
                if (!int.TryParse(paramArray[i], out graphVisibility[7]) || (graphVisibility[7] < 0 || 1 < graphVisibility[7]))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", i);
                }
                if (!CheckRecordActive(slotNo, channelNo, rA3100))
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.FailExe, "", i);
                }
            }

            // Reaching this point means all twenty fields were present and each was either empty
            // or valid.
            return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
        }

        // モジュールに変更
        public static async Task UICommandSettingRA30_105(string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, Omniace.ViewModels.MainPageViewModel viewModel)
        {
            // The whole update runs inside one dispatcher callback, so every property change and
            // the notifications it raises happen on the UI thread. Errors are not reported: a bad
            // field just returns, and fields handled before it stay applied.
            await dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                int modSlotNo, modChNo;
                double modChAmp;
                int settingUnit;

                int[] graphArea = new int[8];
                int[] graphVisibility = new int[8];

                // Slot
                int i = 0;
                // The first two fields are read without a length check, so this method depends on
                // UICommandSettingCheck having passed first.
                if (paramArray[i] != "F")
                {
                    if (!int.TryParse(paramArray[i], out modSlotNo) || (modSlotNo < 1 || 9 < modSlotNo))
                    {
                        return;
                    }
                    else
                    {
                        if ((rA3100.Slot[modSlotNo - 1].Status != Slot.SlotStatus.Inserted && rA3100.Slot[modSlotNo - 1].Status != Slot.SlotStatus.NewInserted) && (rA3100.Slot[modSlotNo - 1].Module.Type != (int)Models.Constant.ModuleType.RA30_105))
                        {
                            return;
                        }
                        // A slot whose module is not RA30_105 ends the update before anything
                        // changes.
                        if (rA3100.Slot[modSlotNo - 1].Module.Type != (int)Models.Constant.ModuleType.RA30_105)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    modSlotNo = -1;
                }

                // Channel Number
                i = 1;
                // Same mapping as the check: F is -1 for all channels, A is 1, B is 2. Anything
                // else ends the update with no changes.
                switch (paramArray[i])
                {
                    case "F":
                        modChNo = -1;
                        break;
                    case "A":
                        // フロントパネル送信時はA/Bで送信される。
                        modChNo = 1;
                        break;
                    case "B":
                        modChNo = 2;
                        break;
                    default:
                        return;
                }

                // 表示振幅
                i = 2;
                // The amplitude is applied as soon as it is parsed, before the setting unit is
                // read, so a bad later field leaves the new amplitude in place.
                if (paramArray.Length > i)
                {
                    if (paramArray[i] != string.Empty)
                    {
                        if (!double.TryParse(paramArray[i], out modChAmp) || (modChAmp < 0 || 100 < modChAmp))
                        {
                            return;
                        }
                        // A positive modSlotNo targets one slot, whose status and type are tested
                        // again before writing; -1 walks every slot.
                        if (modSlotNo > 0)
                        {
                            if ((rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.NewInserted) && rA3100.Slot[modSlotNo - 1].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                            {
                                if (modChNo > 0)
                                {
                                    // The try swallows any exception. A channel number beyond the
                                    // Channels list, or a channel of another type whose cast gives
                                    // null, is skipped without notice.
                                    try
                                    {
                                        var ra30_105Ch = (rA3100.Slot[modSlotNo - 1].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                        // Converts percent to a fraction rounded to three
                                        // decimals, with midpoints away from zero. For example, 50
                                        // becomes 0.5 and 33.33 becomes 0.333.
                                        ra30_105Ch.DispAmp = Math.Round(modChAmp * 0.01, 3, MidpointRounding.AwayFromZero);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else if (modChNo == -1)
                                {
                                    // With channel "F", the value goes to every channel of the
                                    // slot, from 0 up to ChannelNum - 1.
                                    for (int j = 0; j < rA3100.Slot[modSlotNo - 1].Module.ChannelNum; j++)
                                    {
                                        try
                                        {
                                            var slotModule = rA3100.Slot[modSlotNo - 1].Module;
                                            var ra30_105Ch = (slotModule.Channels[j] as ModuleRA30_105Channel);
                                            ra30_105Ch.DispAmp = Math.Round(modChAmp * 0.01, 3, MidpointRounding.AwayFromZero);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        else if (modSlotNo == -1)
                        {
                            // When all slots are selected, only inserted RA30_105 modules change.
                            for (int SlotIndx = 0; SlotIndx < Constant.SlotNum; SlotIndx++)
                            {
                                if (rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.Inserted || rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.NewInserted)
                                {
                                    if (rA3100.Slot[SlotIndx].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                                    {
                                        if (modChNo > 0)
                                        {
                                            // A specific channel is checked against each module's
                                            // ChannelNum here, so a module with fewer channels is
                                            // passed over rather than reaching the catch.
                                            if (modChNo <= rA3100.Slot[SlotIndx].Module.ChannelNum)
                                            {
                                                try
                                                {
                                                    var ra30_105Ch = (rA3100.Slot[SlotIndx].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                                    ra30_105Ch.DispAmp = Math.Round(modChAmp * 0.01, 3, MidpointRounding.AwayFromZero);
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                        else if (modChNo == -1)
                                        {
                                            for (int j = 0; j < rA3100.Slot[SlotIndx].Module.ChannelNum; j++)
                                            {
                                                try
                                                {
                                                    var slotModule = rA3100.Slot[SlotIndx].Module;
                                                    var ra30_105Ch = (slotModule.Channels[j] as ModuleRA30_105Channel);
                                                    ra30_105Ch.DispAmp = Math.Round(modChAmp * 0.01, 3, MidpointRounding.AwayFromZero);
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Setting Unit
                i = 3;
                if (paramArray.Length > i)
                {
                    if (paramArray[i] != string.Empty)
                    {
                        // Same 0 or 1 rule as the check. If an amplitude was given, it has already
                        // been written by now.
                        if (!int.TryParse(paramArray[i], out settingUnit) || (settingUnit < 0 || 1 < settingUnit))
                        {
                            return;
                        }
                        if (modSlotNo > 0)
                        {
                            if ((rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.NewInserted) && rA3100.Slot[modSlotNo - 1].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                            {
                                if (modChNo > 0)
                                {
                                    try
                                    {
                                        var ra30_105Ch = (rA3100.Slot[modSlotNo - 1].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                        // The integer is cast directly, so 0 is _8bit and 1 is
                                        // _1bit.
                                        ra30_105Ch.SettingUnit = (ModuleRA30_105Channel.SettingUnitEnum)settingUnit;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else if (modChNo == -1)
                                {

                                    for (int j = 0; j < rA3100.Slot[modSlotNo - 1].Module.ChannelNum; j++)
                                    {
                                        try
                                        {
                                            var slotModule = rA3100.Slot[modSlotNo - 1].Module;
                                            var ra30_105Ch = (slotModule.Channels[j] as ModuleRA30_105Channel);
                                            ra30_105Ch.SettingUnit = (ModuleRA30_105Channel.SettingUnitEnum)settingUnit;
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        else if (modSlotNo == -1)
                        {
                            // The same slot walk as for the amplitude, writing the setting unit to
                            // every matching channel.
                            for (int SlotIndx = 0; SlotIndx < Constant.SlotNum; SlotIndx++)
                            {
                                if (rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.Inserted || rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.NewInserted)
                                {
                                    if (rA3100.Slot[SlotIndx].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                                    {
                                        if (modChNo > 0)
                                        {
                                            if (modChNo <= rA3100.Slot[SlotIndx].Module.ChannelNum)
                                            {
                                                try
                                                {
                                                    var ra30_105Ch = (rA3100.Slot[SlotIndx].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                                    ra30_105Ch.SettingUnit = (ModuleRA30_105Channel.SettingUnitEnum)settingUnit;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                        else if (modChNo == -1)
                                        {
                                            for (int j = 0; j < rA3100.Slot[SlotIndx].Module.ChannelNum; j++)
                                            {
                                                try
                                                {
                                                    var slotModule = rA3100.Slot[SlotIndx].Module;
                                                    var ra30_105Ch = (slotModule.Channels[j] as ModuleRA30_105Channel);
                                                    ra30_105Ch.SettingUnit = (ModuleRA30_105Channel.SettingUnitEnum)settingUnit;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // All eight area fields are handled before any visibility flag, so a bad flag at
                // index 5 still leaves every new area assigned. Area field j is at index 2j + 4;
                // for example, j = 2 reads index 8 for sub-channel 3.
                for (int j = 0; j < 8; j++)
                {
                    //アサインエリア
                    i = (j * 2) + 4;
                    if (paramArray.Length > i)
                    {
                        if (paramArray[i] != string.Empty)
                        {
                            // A bad area number stops the update at this sub-channel. Areas of
                            // earlier sub-channels are already set; later areas and all flags are
                            // not.
                            if (!int.TryParse(paramArray[i], out graphArea[j]) || (graphArea[j] < 1 || Constant.MAX_GRAPH_DIVISION < graphArea[j]))
                            {
                                return;
                            }
                            if (modSlotNo > 0)
                            {
                                if ((rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.NewInserted) && rA3100.Slot[modSlotNo - 1].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                                {
                                    if (modChNo > 0)
                                    {
                                        try
                                        {
                                            // Inactive channels are skipped, so an area is only
                                            // assigned to a channel whose Active bit is set.
                                            if (rA3100.Slot[modSlotNo - 1].Module.Channels[modChNo - 1].Active == true)
                                            {
                                                var ra30_105Ch = (rA3100.Slot[modSlotNo - 1].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                                // The numeric area is turned into a G-type area
                                                // name. The Area object is then resolved from the
                                                // view model's monitor graph settings.
                                                var areanum = GraphSetting.GetAreaName(GraphSetting.AreaType.G, graphArea[j]);
                                                // j + 1 because SetChannelAssignedAreaName counts
                                                // sub-channels from 1. Each call also reruns
                                                // UpdateView for that channel.
                                                ra30_105Ch.SetChannelAssignedAreaName(j + 1, areanum, viewModel.GraphSetting_Monitor);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    else if (modChNo == -1)
                                    {
                                        // With channel "F", every active channel of the slot gets
                                        // the same area for this sub-channel.
                                        for (int chIndx = 0; chIndx < rA3100.Slot[modSlotNo - 1].Module.ChannelNum; chIndx++)
                                        {
                                            try
                                            {
                                                if (rA3100.Slot[modSlotNo - 1].Module.Channels[chIndx].Active == true)
                                                {
                                                    var ra30_105Ch = (rA3100.Slot[modSlotNo - 1].Module.Channels[chIndx] as ModuleRA30_105Channel);
                                                    var areanum = GraphSetting.GetAreaName(GraphSetting.AreaType.G, graphArea[j]);
                                                    ra30_105Ch.SetChannelAssignedAreaName(j + 1, areanum, viewModel.GraphSetting_Monitor);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                            else if (modSlotNo == -1)
                            {
                                // Slot "F" applies the same channel rules to each inserted
                                // RA30_105 slot, with the channel number also checked against that
                                // module's ChannelNum.
                                for (int SlotIndx = 0; SlotIndx < Constant.SlotNum; SlotIndx++)
                                {
                                    if (rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.Inserted || rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.NewInserted)
                                    {
                                        if (rA3100.Slot[SlotIndx].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                                        {
                                            if (modChNo > 0)
                                            {
                                                if (modChNo <= rA3100.Slot[SlotIndx].Module.ChannelNum)
                                                {
                                                    try
                                                    {
                                                        if (rA3100.Slot[SlotIndx].Module.Channels[modChNo - 1].Active == true)
                                                        {
                                                            var ra30_105Ch = (rA3100.Slot[SlotIndx].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                                            var areanum = GraphSetting.GetAreaName(GraphSetting.AreaType.G, graphArea[j]);
                                                            ra30_105Ch.SetChannelAssignedAreaName(j + 1, areanum, viewModel.GraphSetting_Monitor);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                            else if (modChNo == -1)
                                            {
                                                for (int chIndx = 0; chIndx < rA3100.Slot[SlotIndx].Module.ChannelNum; chIndx++)
                                                {
                                                    try
                                                    {
                                                        if (rA3100.Slot[SlotIndx].Module.Channels[chIndx].Active == true)
                                                        {
                                                            var ra30_105Ch = (rA3100.Slot[SlotIndx].Module.Channels[chIndx] as ModuleRA30_105Channel);
                                                            var areanum = GraphSetting.GetAreaName(GraphSetting.AreaType.G, graphArea[j]);
                                                            ra30_105Ch.SetChannelAssignedAreaName(j + 1, areanum, viewModel.GraphSetting_Monitor);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Visibility field j is at index 2j + 5, so sub-channel 1's flag is at index 5 and
                // sub-channel 8's is at index 19.
                for (int j = 0; j < 8; j++)
                {
                    //表示フラグ
                    i = (j * 2) + 5;
                    if (paramArray.Length > i)
                    {
                        if (paramArray[i] != string.Empty)
                        {
                            // A bad flag stops the update here. Flags of earlier sub-channels and
                            // every area are already applied.
                            if (!int.TryParse(paramArray[i], out graphVisibility[j]) || (graphVisibility[j] < 0 || 1 < graphVisibility[j]))
                            {
                                return;
                            }
                            if (modSlotNo > 0)
                            {
                                if ((rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[modSlotNo - 1].Status == Slot.SlotStatus.NewInserted) && rA3100.Slot[modSlotNo - 1].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                                {
                                    if (modChNo > 0)
                                    {
                                        try
                                        {
                                            if (rA3100.Slot[modSlotNo - 1].Module.Channels[modChNo - 1].Active == true)
                                            {
                                                var ra30_105Ch = (rA3100.Slot[modSlotNo - 1].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                                // SetChannelVisibility takes the 0-based j directly,
                                                // unlike the area setter, which counts from 1.
                                                SetChannelVisibility(j, Convert.ToBoolean(graphVisibility[j]), ref ra30_105Ch);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    else if (modChNo == -1)
                                    {
                                        for (int chIndx = 0; chIndx < rA3100.Slot[modSlotNo - 1].Module.ChannelNum; chIndx++)
                                        {
                                            try
                                            {
                                                if (rA3100.Slot[modSlotNo - 1].Module.Channels[chIndx].Active == true)
                                                {
                                                    var ra30_105Ch = (rA3100.Slot[modSlotNo - 1].Module.Channels[chIndx] as ModuleRA30_105Channel);
                                                    SetChannelVisibility(j, Convert.ToBoolean(graphVisibility[j]), ref ra30_105Ch);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                            else if (modSlotNo == -1)
                            {
                                for (int SlotIndx = 0; SlotIndx < Constant.SlotNum; SlotIndx++)
                                {
                                    // Only inserted RA30_105 slots are touched, and only their
                                    // active channels.
                                    if (rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.Inserted || rA3100.Slot[SlotIndx].Status == Slot.SlotStatus.NewInserted)
                                    {
                                        if (rA3100.Slot[SlotIndx].Module.Type == (int)Models.Constant.ModuleType.RA30_105)
                                        {
                                            if (modChNo > 0)
                                            {
                                                if (modChNo <= rA3100.Slot[SlotIndx].Module.ChannelNum)
                                                {
                                                    try
                                                    {
                                                        if (rA3100.Slot[SlotIndx].Module.Channels[modChNo - 1].Active == true)
                                                        {
                                                            var ra30_105Ch = (rA3100.Slot[SlotIndx].Module.Channels[modChNo - 1] as ModuleRA30_105Channel);
                                                            SetChannelVisibility(j, Convert.ToBoolean(graphVisibility[j]), ref ra30_105Ch);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                            else if (modChNo == -1)
                                            {
                                                for (int chIndx = 0; chIndx < rA3100.Slot[SlotIndx].Module.ChannelNum; chIndx++)
                                                {
                                                    try
                                                    {
                                                        if (rA3100.Slot[SlotIndx].Module.Channels[chIndx].Active == true)
                                                        {
                                                            var ra30_105Ch = (rA3100.Slot[SlotIndx].Module.Channels[chIndx] as ModuleRA30_105Channel);
                                                            SetChannelVisibility(j, Convert.ToBoolean(graphVisibility[j]), ref ra30_105Ch);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Returning ends the dispatcher callback; the awaiting caller gets no result or
                // error either way.
                return;
            });
        }

        /// <summary>
        /// Reports 0, like the other range getters in this class.
        /// </summary>
        public override float GetOriginalInputRangeValueMax()
        {
            return 0f;
        }

        public override float GetOriginalInputRangeValueMin()
        {
            return 0f;
        }

        /// <summary>
        /// Reports 0, like the other range getters in this class.
        /// </summary>
        public override float GetNonSIPrefixInputRangeValueMax()
        {
            return 0f;
        }

        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return 0f;
        }

        /// <summary>
        /// One array is kept and returned by every call of GetSignalVisibilityForYT, so a caller
        /// that holds on to it will see the next call overwrite it.
        /// </summary>
        private bool[] signalVisibility = new bool[8];

        /// <summary>
        /// Decides which of the eight sub-channel traces can be drawn. A trace needs its visibility
        /// flag, a graph name whose number is below Graph.DivisionNumber, and a non-null area.
        /// </summary>
        public bool[] GetSignalVisibilityForYT()
        {
            GraphSetting.GraphName graphName;
            // In 8 ch mode, every sub-channel is judged against the channel's own AssignedAreaName
            // and AssignedArea.
            if ((int)SettingUnit == (int)(ModuleRA30_105Channel.SettingUnitEnum._8bit))
            {
                // An area name that does not convert to a graph name hides all eight traces.
                if (!GraphSetting.ConvertAreaName2GraphName(AssignedAreaName, out graphName))
                {
                    for (int i = 0; i < signalVisibility.Length; i++)
                    {
                        signalVisibility[i] = false;
                    }
                }
                else
                {
                    // Example: with DivisionNumber 4, a graph name whose value is 3 passes and one
                    // whose value is 4 does not, so areas past the current division count stay
                    // hidden.
                    signalVisibility[0] =
                        ChannelCh1Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                    signalVisibility[1] =
                        ChannelCh2Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                    signalVisibility[2] =
                        ChannelCh3Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                    signalVisibility[3] =
                        ChannelCh4Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                    signalVisibility[4] =
                        ChannelCh5Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                    signalVisibility[5] =
                        ChannelCh6Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                    signalVisibility[6] =
                        ChannelCh7Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                    signalVisibility[7] =
                        ChannelCh8Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (AssignedArea != null);
                }
            }
            else
            {
                // In 1 ch mode, each sub-channel uses its own area name and area, so one name that
                // does not convert hides only that sub-channel.
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh1AssignedAreaName, out graphName))
                {
                    signalVisibility[0] = false;
                }
                else
                {
                    signalVisibility[0] =
                        ChannelCh1Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh1AssignedArea != null);
                }
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh2AssignedAreaName, out graphName))
                {
                    signalVisibility[1] = false;
                }
                else
                {
                    signalVisibility[1] =
                        ChannelCh2Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh2AssignedArea != null);
                }
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh3AssignedAreaName, out graphName))
                {
                    signalVisibility[2] = false;
                }
                else
                {
                    signalVisibility[2] =
                        ChannelCh3Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh3AssignedArea != null);
                }
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh4AssignedAreaName, out graphName))
                {
                    signalVisibility[3] = false;
                }
                else
                {
                    signalVisibility[3] =
                        ChannelCh4Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh4AssignedArea != null);
                }
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh5AssignedAreaName, out graphName))
                {
                    signalVisibility[4] = false;
                }
                else
                {
                    signalVisibility[4] =
                        ChannelCh5Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh5AssignedArea != null);
                }
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh6AssignedAreaName, out graphName))
                {
                    signalVisibility[5] = false;
                }
                else
                {
                    signalVisibility[5] =
                        ChannelCh6Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh6AssignedArea != null);
                }
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh7AssignedAreaName, out graphName))
                {
                    signalVisibility[6] = false;
                }
                else
                {
                    signalVisibility[6] =
                        ChannelCh7Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh7AssignedArea != null);
                }
                if (!GraphSetting.ConvertAreaName2GraphName(ChannelCh8AssignedAreaName, out graphName))
                {
                    signalVisibility[7] = false;
                }
                else
                {
                    signalVisibility[7] =
                        ChannelCh8Visibility &&
                        (Graph.DivisionNumber > (int)graphName) &&
                        (ChannelCh8AssignedArea != null);
                }
            }
            // The array returned is the shared field, not a copy.
            return signalVisibility;
        }

        /// <summary>
        /// Sets one visibility flag by 0-based index, from 0 for sub-channel 1 to 7 for sub-channel
        /// 8. Any other index changes nothing.
        /// </summary>
        internal static void SetChannelVisibility(int index, bool visibility, ref ModuleRA30_105Channel channel)
        {
            switch (index)
            {
                case 0:
                    channel.ChannelCh1Visibility = visibility;
                    break;
                case 1:
                    channel.ChannelCh2Visibility = visibility;
                    break;
                case 2:
                    channel.ChannelCh3Visibility = visibility;
                    break;
                case 3:
                    channel.ChannelCh4Visibility = visibility;
                    break;
                case 4:
                    channel.ChannelCh5Visibility = visibility;
                    break;
                case 5:
                    channel.ChannelCh6Visibility = visibility;
                    break;
                case 6:
                    channel.ChannelCh7Visibility = visibility;
                    break;
                case 7:
                    channel.ChannelCh8Visibility = visibility;
                    break;
            }
        }
    }
}
