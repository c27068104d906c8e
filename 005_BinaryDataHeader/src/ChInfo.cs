/*
 * Declares the classes that map a channel-information XML document to objects through
 * XmlSerializer, so the attribute names here decide what the XML text looks like. ChInfo holds an
 * array of Slot. Each slot is read as a MeasurementModule, which lists Channel entries, or as a
 * RemortModule, which holds fixed single settings. The xsi:type attribute in the XML decides which
 * class is used. Each Channel carries a ModuleSpecific object whose concrete class is also picked
 * from xsi:type, using the "RA30-1xx" type names declared below. Numeric settings with units are
 * held in the shared ValueType and Range classes.
 */
namespace BinaryDataHeader
{
    /// <summary>
    /// [Serializable] only marks the class for runtime serialization. The XML mapping comes from
    /// the System.Xml.Serialization attributes, and here from their absence, so this class's
    /// element names default to the class and property names.
    /// </summary>
    [System.Serializable]
    public class ChInfo
    {
        /// <summary>
        /// While this field is null, no Slots element is written. When reading, a missing Slots
        /// element leaves the field null, so callers must check for null before looping over it.
        /// </summary>
        private Slot[] slots;

        /// <summary>
        /// Each array item is written as an element named Slot. Items of a derived class also get
        /// an xsi:type attribute, such as xsi:type="MeasurementModule", and reading uses that
        /// attribute to choose the class to create.
        /// </summary>
        public Slot[] Slots
        {
            get { return this.slots; }
            set { this.slots = value; }
        }
    }

    /// <summary>
    /// XmlSerializer only handles a subclass of Slot if it is listed here. Without its XmlInclude,
    /// writing that subclass throws, and reading an xsi:type that names it fails instead of giving
    /// the derived object.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(MeasurementModule))]
    [System.Xml.Serialization.XmlInclude(typeof(RemortModule))]
    [System.Serializable]
    public class Slot
    {
        /// <summary>
        /// The field is an int, unlike Channel's string number. Non-numeric text in the No
        /// attribute makes reading throw, and a missing attribute leaves the value at 0.
        /// </summary>
        private int no;
        private string module;

        /// <summary>
        /// This string is stored as written. The class to create comes only from xsi:type and never
        /// from this value, so the two can disagree without any error.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "Module")]
        public string Module
        {
            get { return this.module; }
            set { this.module = value; }
        }

        /// <summary>
        /// Written as an attribute, so a slot looks like &lt;Slot No="3" Module="..."&gt; with its
        /// settings as child elements.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "No")]
        public int No
        {
            get { return this.no; }
            set { this.no = value; }
        }
    }

    /// <summary>
    /// Same slot attributes as the base class, plus the channels the slot contains.
    /// </summary>
    [System.Serializable]
    public class MeasurementModule : Slot
    {
        private Channel[] channels;

        /// <summary>
        /// There is no XmlElement attribute, so the element is named Channels. Each item inside it
        /// is written as a Channel element.
        /// </summary>
        public Channel[] Channels
        {
            get { return this.channels; }
            set { this.channels = value; }
        }
    }

    /// <summary>
    /// Holds one value for each named setting rather than a channel list. Each property maps to its
    /// own upper-case child element, and these names must match the incoming XML exactly.
    /// </summary>
    [System.Serializable]
    public class RemortModule : Slot
    {
        /// <summary>
        /// The same Speed_3Step type is also used for RA30_106ModuleSpecific.RefreshData.
        /// </summary>
        private Speed_3Step response;
        private TrigExt1 trigExt1;
        private Trig trig;
        /// <summary>
        /// ext1 and ext2 share the Ext type and differ only in their element names, EXT1 and EXT2.
        /// Swapping those names would swap the two values silently.
        /// </summary>
        private Ext ext1;
        private OscExt2 oscExt2;
        private InEx osc;
        private Ext ext2;

        /// <summary>
        /// An absent Response element on read leaves this field at its default, not at any value
        /// from the file.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "Response")]
        public Speed_3Step Response
        {
            get { return this.response; }
            set { this.response = value; }
        }

        /// <summary>
        /// The element name is TRIGEXT1 in upper case. XmlSerializer matches element names
        /// case-sensitively, so "TrigExt1" in a file would not be read.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "TRIGEXT1")]
        public TrigExt1 TrigExt1
        {
            get { return this.trigExt1; }
            set { this.trigExt1 = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "TRIG")]
        public Trig Trig
        {
            get { return this.trig; }
            set { this.trig = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "EXT1")]
        public Ext Ext1
        {
            get { return this.ext1; }
            set { this.ext1 = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "OSCEXT2")]
        public OscExt2 OscExt2
        {
            get { return this.oscExt2; }
            set { this.oscExt2 = value; }
        }

        /// <summary>
        /// The C# name is Osc but the type is InEx. Only the element name OSC links it to the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "OSC")]
        public InEx Osc
        {
            get { return this.osc; }
            set { this.osc = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "EXT2")]
        public Ext Ext2
        {
            get { return this.ext2; }
            set { this.ext2 = value; }
        }
    }

    /// <summary>
    /// One measurement channel: its number as an attribute, then Name, Active, Module-Specific and
    /// BinaryData child elements.
    /// </summary>
    [System.Serializable]
    public class Channel
    {
        /// <summary>
        /// Kept as a string, so any attribute text is accepted. This differs from Slot.No, which
        /// must parse as an int.
        /// </summary>
        private string no;
        private string name;
        /// <summary>
        /// If the Active element is missing, this keeps the default value of the OnOff type.
        /// </summary>
        private OnOff active;
        private ModuleSpecific moduleSpecific;
        private BinaryData binaryData;

        [System.Xml.Serialization.XmlAttribute(AttributeName = "No")]
        public string No
        {
            get { return this.no; }
            set { this.no = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Active")]
        public OnOff Active
        {
            get { return this.active; }
            set { this.active = value; }
        }

        /// <summary>
        /// The hyphenated XML name "Module-Specific" cannot be a C# identifier, so the mapping
        /// lives only in this attribute. The concrete settings class is chosen from the element's
        /// xsi:type, for example xsi:type="RA30-104".
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "Module-Specific")]
        public ModuleSpecific ModuleSpecific
        {
            get { return this.moduleSpecific; }
            set { this.moduleSpecific = value; }
        }

        /// <summary>
        /// A null value writes no BinaryData element, and an absent element on read leaves the
        /// property null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "BinaryData")]
        public BinaryData BinaryData
        {
            get { return this.binaryData; }
            set { this.binaryData = value; }
        }
    }

    /// <summary>
    /// This list is the full set of classes the serializer accepts under Module-Specific. A new
    /// module class needs its own XmlInclude here and its own XmlType name. Without both, reading a
    /// file that uses the new xsi:type fails, and writing an object of the new class throws.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(RA30_101ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_102ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_103ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_104ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_105ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_106ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_107ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_108_InputVoltModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_108_MeasureModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_109ModuleSpecific))]
    [System.Xml.Serialization.XmlInclude(typeof(RA30_113ModuleSpecific))]
    [System.Serializable]
    public class ModuleSpecific
    {
    }

    /// <summary>
    /// "RA30-101" is the xsi:type value used in the XML. It differs from the class name because C#
    /// identifiers cannot contain a hyphen.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-101")]
    [System.Serializable]
    public class RA30_101ModuleSpecific : ModuleSpecific
    {
        /// <summary>
        /// Range and MeasurableRange are both Max/Min pairs. The code does not compare or link
        /// them.
        /// </summary>
        private Range range;
        private Range measurableRange;
        private Coupling coupling;
        /// <summary>
        /// Type is this class's own nested enum, so its allowed text values are specific to this
        /// module.
        /// </summary>
        private RA30_101LowPassFilter lpf;
        /// <summary>
        /// Written as the AAF element. A missing AAF element on read leaves the OnOff default.
        /// </summary>
        private OnOff aaf;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Coupling")]
        public Coupling Coupling
        {
            get { return this.coupling; }
            set { this.coupling = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_101LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "AAF")]
        public OnOff Aaf
        {
            get { return this.aaf; }
            set { this.aaf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        /// <summary>
        /// XmlEnum gives the text written in XML, because names like 3Hz cannot be identifiers. For
        /// example, _30Hz is written and read as "30Hz", and its numeric value 2 never appears in
        /// the file. OFF has no XmlEnum, so its text is "OFF". Reading any other text, such as "30
        /// Hz", throws.
        /// </summary>
        [System.Serializable]
        public enum RA30_101LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "3Hz")]
            _3Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "30Hz")]
            _30Hz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "300Hz")]
            _300Hz = 3,
            [System.Xml.Serialization.XmlEnum(Name = "3kHz")]
            _3kHz = 4,
        }
    }

    /// <summary>
    /// Has the same elements as RA30-101 except AAF, and uses its own filter enum.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "RA30-102")]
    public class RA30_102ModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private Coupling coupling;
        private RA30_102LowPassFilter lpf;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Coupling")]
        public Coupling Coupling
        {
            get { return this.coupling; }
            set { this.coupling = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_102LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        /// <summary>
        /// Has the same texts and numbers as RA30_101LowPassFilter but is a separate type. A value
        /// of one cannot be assigned to the other without a cast, and changing one does not change
        /// the other.
        /// </summary>
        [System.Serializable]
        public enum RA30_102LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "3Hz")]
            _3Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "30Hz")]
            _30Hz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "300Hz")]
            _300Hz = 3,
            [System.Xml.Serialization.XmlEnum(Name = "3kHz")]
            _3kHz = 4,
        }
    }

    /// <summary>
    /// Holds the same seven fields as RA30-101, but with a different set of low-pass filter values.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "RA30-103")]
    public class RA30_103ModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private Coupling coupling;
        private RA30_103LowPassFilter lpf;
        /// <summary>
        /// Only properties are serialized by XmlSerializer, and this field has none, so it never
        /// reaches or comes from XML.
        /// </summary>
        private OnOff aaf;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Coupling")]
        public Coupling Coupling
        {
            get { return this.coupling; }
            set { this.coupling = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_103LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        /// <summary>
        /// The steps here are 5Hz, 50kHz and 500kHz. Text valid for another module, such as "30Hz",
        /// makes reading throw for this type.
        /// </summary>
        [System.Serializable]
        public enum RA30_103LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "5Hz")]
            _5Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "50kHz")]
            _50kHz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "500kHz")]
            _500kHz = 3,
        }
    }

    /// <summary>
    /// Extends the common range, coupling and filter settings with RFINE, CALValue, CAL and BV
    /// elements.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-104")]
    [System.Serializable]
    public class RA30_104ModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private Coupling coupling;
        private RA30_104RFine rFine;
        private RA30_104LowPassFilter lpf;
        private RA30_104CalValue calValue;
        private RA30_104CalAffectedByConversion cal;
        private RA30_104BV bv;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Coupling")]
        public Coupling Coupling
        {
            get { return this.coupling; }
            set { this.coupling = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "RFINE")]
        public RA30_104RFine RFine
        {
            get { return this.rFine; }
            set { this.rFine = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_104LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "CALValue")]
        public RA30_104CalValue CalValue
        {
            get { return this.calValue; }
            set { this.calValue = value; }
        }

        /// <summary>
        /// The element name is CAL, but the type is RA30_104CalAffectedByConversion, not the nested
        /// RA30_104Cal enum below.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "CAL")]
        public RA30_104CalAffectedByConversion Cal
        {
            get { return this.cal; }
            set { this.cal = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "BV")]
        public RA30_104BV BV
        {
            get { return this.bv; }
            set { this.bv = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        /// <summary>
        /// No member has XmlEnum, so the XML text is the member name itself: "OFF", "Plus" or
        /// "Minus".
        /// </summary>
        [System.Serializable]
        public enum RA30_104Cal
        {
            OFF = 0,
            Plus = 1,
            Minus = 2,
        }

        /// <summary>
        /// Numbering starts again at 1 for 10Hz. The same number means different frequencies in
        /// different modules' filter enums, so only the enum type and member identify a setting.
        /// </summary>
        [System.Serializable]
        public enum RA30_104LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "10Hz")]
            _10Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "30Hz")]
            _30Hz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "100Hz")]
            _100Hz = 3,
            [System.Xml.Serialization.XmlEnum(Name = "300Hz")]
            _300Hz = 4,
        }

        /// <summary>
        /// "0.5Vrms" contains a dot and begins with a digit, so the identifier BV0_5Vrms carries
        /// the mapping. BV0_5Vrms is also the default (0) when BV is absent.
        /// </summary>
        [System.Serializable]
        public enum RA30_104BV
        {
            [System.Xml.Serialization.XmlEnum(Name = "0.5Vrms")]
            BV0_5Vrms = 0,
            [System.Xml.Serialization.XmlEnum(Name = "2Vrms")]
            BV2Vrms = 1,
        }
    }

    /// <summary>
    /// Holds only the input kind and threshold, with no Range, MeasurableRange or Conversion.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-105")]
    [System.Serializable]
    public class RA30_105ModuleSpecific : ModuleSpecific
    {
        private RA30_105InputSignal inputSignal;
        private RA30_105Threshold threshold;

        [System.Xml.Serialization.XmlElement(ElementName = "InputSignal")]
        public RA30_105InputSignal InputSignal
        {
            get { return this.inputSignal; }
            set { this.inputSignal = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Threshold")]
        public RA30_105Threshold Threshold
        {
            get { return this.threshold; }
            set { this.threshold = value; }
        }

        /// <summary>
        /// Both members have no XmlEnum, so they read and write as "Volt" and "Contact".
        /// </summary>
        [System.Serializable]
        public enum RA30_105InputSignal
        {
            Volt = 0,
            Contact = 1,
        }

        /// <summary>
        /// Voltage and resistance thresholds share one enum. The XML text must match the XmlEnum
        /// name exactly, character for character, including the Ω sign. Default 0 is "1.4V".
        /// </summary>
        [System.Serializable]
        public enum RA30_105Threshold
        {
            [System.Xml.Serialization.XmlEnum(Name = "1.4V")]
            _1_4V = 0,
            [System.Xml.Serialization.XmlEnum(Name = "2.5V")]
            _2_5V = 1,
            [System.Xml.Serialization.XmlEnum(Name = "4.0V")]
            _4_0V = 2,
            [System.Xml.Serialization.XmlEnum(Name = "2kΩ")]
            _2kOhm = 3,
            [System.Xml.Serialization.XmlEnum(Name = "5kΩ")]
            _5kOhm = 4,
            [System.Xml.Serialization.XmlEnum(Name = "9kΩ")]
            _9kOhm = 5,
        }
    }

    /// <summary>
    /// Max and Min are separate ValueType elements, each with its own Unit. No code here checks
    /// that Min is below Max or that the two units agree.
    /// </summary>
    [System.Serializable]
    public class Range
    {
        private ValueType max;
        private ValueType min;

        [System.Xml.Serialization.XmlElement(ElementName = "Max")]
        public ValueType Max
        {
            get { return this.max; }
            set { this.max = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Min")]
        public ValueType Min
        {
            get { return this.min; }
            set { this.min = value; }
        }
    }

    /// <summary>
    /// Has no Coupling or LPF elements. Instead it has a Sensor element and a RefreshData speed
    /// setting.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-106")]
    [System.Serializable]
    public class RA30_106ModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private Sensor sensor;
        private Speed_3Step refreshData;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        /// <summary>
        /// There is no XmlElement attribute here, so the serializer uses the property name and the
        /// element is still named Sensor.
        /// </summary>
        public Sensor Sensor
        {
            get { return this.sensor; }
            set { this.sensor = value; }
        }

        /// <summary>
        /// Shares the Speed_3Step type with RemortModule.Response.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "RefreshData")]
        public Speed_3Step RefreshData
        {
            get { return this.refreshData; }
            set { this.refreshData = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }
    }

    /// <summary>
    /// Adds a Mode element to the common range, coupling and filter settings. Its LPF enum goes one
    /// step further, up to 30kHz.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-107")]
    [System.Serializable]
    public class RA30_107ModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private Coupling coupling;
        private RA30_107Mode mode;
        private RA30_107LowPassFilter lpf;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Coupling")]
        public Coupling Coupling
        {
            get { return this.coupling; }
            set { this.coupling = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Mode")]
        public RA30_107Mode Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_107LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        [System.Serializable]
        public enum RA30_107LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "3Hz")]
            _3Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "30Hz")]
            _30Hz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "300Hz")]
            _300Hz = 3,
            [System.Xml.Serialization.XmlEnum(Name = "3kHz")]
            _3kHz = 4,
            [System.Xml.Serialization.XmlEnum(Name = "30kHz")]
            _30kHz = 5,
        }

        /// <summary>
        /// Names like "RMS(Fast)" contain parentheses, so they map through XmlEnum to plain
        /// identifiers such as RMSFast.
        /// </summary>
        [System.Serializable]
        public enum RA30_107Mode
        {
            [System.Xml.Serialization.XmlEnum(Name = "DC")]
            DC = 0,
            [System.Xml.Serialization.XmlEnum(Name = "RMS(Fast)")]
            RMSFast = 1,
            [System.Xml.Serialization.XmlEnum(Name = "RMS(Mid)")]
            RMSMid = 2,
            [System.Xml.Serialization.XmlEnum(Name = "RMS(Slow)")]
            RMSSlow = 3,
        }
    }

    /// <summary>
    /// One of two classes for the RA30-108 module. xsi:type "RA30-108_InputVolt" selects this one,
    /// and "RA30-108_Measure" selects the other.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-108_InputVolt")]
    [System.Serializable]
    public class RA30_108_InputVoltModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private Coupling coupling;
        private RA30_108Threshold threshold;
        /// <summary>
        /// A ValueType, so the file gives both a number and a Unit attribute. The element name
        /// "Hysterisys" must be spelled exactly this way in the XML.
        /// </summary>
        private ValueType hysterisys;
        private RA30_108LowPassFilter lpf;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Coupling")]
        public Coupling Coupling
        {
            get { return this.coupling; }
            set { this.coupling = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Threshold")]
        public RA30_108Threshold Threshold
        {
            get { return this.threshold; }
            set { this.threshold = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Hysterisys")]
        public ValueType Hysterisys
        {
            get { return this.hysterisys; }
            set { this.hysterisys = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_108LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        /// <summary>
        /// Here _300Hz is 1, while in RA30_101LowPassFilter it is 3. Only the text "300Hz" is the
        /// same, so code must not compare these enums by number.
        /// </summary>
        [System.Serializable]
        public enum RA30_108LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "300Hz")]
            _300Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "3kHz")]
            _3kHz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "30kHz")]
            _30kHz = 3,
        }
    }

    /// <summary>
    /// Holds range data, a response speed given as a unit value, and a nested Mode-Specific
    /// element. It has no coupling or filter.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-108_Measure")]
    [System.Serializable]
    public class RA30_108_MeasureModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private ValueType responseSpeed;
        /// <summary>
        /// The element is named "Mode-Specific", a different name from the channel's
        /// "Module-Specific".
        /// </summary>
        private RA30_108ModeSpecific modeSpecific;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "ResponseSpeed")]
        public ValueType ResponseSpeed
        {
            get { return this.responseSpeed; }
            set { this.responseSpeed = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Mode-Specific")]
        public RA30_108ModeSpecific ModeSpecific
        {
            get { return this.modeSpecific; }
            set { this.modeSpecific = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }
    }

    /// <summary>
    /// Holds a sensor, a mode, a calculation mode, a low-pass filter and AAF, plus the common range
    /// and conversion settings.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-109")]
    [System.Serializable]
    public class RA30_109ModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private RA30_109Sensor sensor;
        private RA30_109Mode mode;
        private RA30_109CalcMode calcMode;
        private RA30_109LowPassFilter lpf;
        private OnOff aaf;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Sensor")]
        public RA30_109Sensor Sensor
        {
            get { return this.sensor; }
            set { this.sensor = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Mode")]
        public RA30_109Mode Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "CalcMode")]
        public RA30_109CalcMode CalcMode
        {
            get { return this.calcMode; }
            set { this.calcMode = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_109LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "AAF")]
        public OnOff Aaf
        {
            get { return this.aaf; }
            set { this.aaf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        /// <summary>
        /// The text "RMS(Fast)" is also used in RA30_107Mode, but there RMSFast is 1 and here it is
        /// 2, because Envelope sits at 1 in this enum.
        /// </summary>
        [System.Serializable]
        public enum RA30_109CalcMode
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "Envelope")]
            Envelope = 1,
            [System.Xml.Serialization.XmlEnum(Name = "RMS(Fast)")]
            RMSFast = 2,
            [System.Xml.Serialization.XmlEnum(Name = "RMS(Mid)")]
            RMSMid = 3,
            [System.Xml.Serialization.XmlEnum(Name = "RMS(Slow)")]
            RMSSlow = 4,
        }

        [System.Serializable]
        public enum RA30_109LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "20Hz")]
            _20Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "200Hz")]
            _200Hz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "2kHz")]
            _2kHz = 3,
            [System.Xml.Serialization.XmlEnum(Name = "20kHz")]
            _20kHz = 4,
        }

        /// <summary>
        /// OFF is written as "OFF". The other three members use XmlEnum names that equal their
        /// identifiers.
        /// </summary>
        [System.Serializable]
        public enum RA30_109Mode
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "Acceleration")]
            Acceleration = 1,
            [System.Xml.Serialization.XmlEnum(Name = "Velocity")]
            Velocity = 2,
            [System.Xml.Serialization.XmlEnum(Name = "Displacement")]
            Displacement = 3,
        }
    }

    /// <summary>
    /// Holds the same elements as RA30-102: range, measurable range, coupling, LPF, wave inversion
    /// and conversion.
    /// </summary>
    [System.Xml.Serialization.XmlType(TypeName = "RA30-113")]
    [System.Serializable]
    public class RA30_113ModuleSpecific : ModuleSpecific
    {
        private Range range;
        private Range measurableRange;
        private Coupling coupling;
        private RA30_113LowPassFilter lpf;
        private OnOff waveInversion;
        private Conversion conversion;

        [System.Xml.Serialization.XmlElement(ElementName = "Range")]
        public Range Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "MeasurableRange")]
        public Range MeasurableRange
        {
            get { return this.measurableRange; }
            set { this.measurableRange = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Coupling")]
        public Coupling Coupling
        {
            get { return this.coupling; }
            set { this.coupling = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "LPF")]
        public RA30_113LowPassFilter Lpf
        {
            get { return this.lpf; }
            set { this.lpf = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "WaveInversion")]
        public OnOff WaveInversion
        {
            get { return this.waveInversion; }
            set { this.waveInversion = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Conversion")]
        public Conversion Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }

        /// <summary>
        /// Has the same four filter steps as the 101 and 102 modules, but as a separate type that
        /// must be changed on its own.
        /// </summary>
        [System.Serializable]
        public enum RA30_113LowPassFilter
        {
            OFF = 0,
            [System.Xml.Serialization.XmlEnum(Name = "3Hz")]
            _3Hz = 1,
            [System.Xml.Serialization.XmlEnum(Name = "30Hz")]
            _30Hz = 2,
            [System.Xml.Serialization.XmlEnum(Name = "300Hz")]
            _300Hz = 3,
            [System.Xml.Serialization.XmlEnum(Name = "3kHz")]
            _3kHz = 4,
        }
    }

    /// <summary>
    /// A number with its unit, written as &lt;Max Unit="V"&gt;10&lt;/Max&gt;. Reading that element
    /// gives Unit "V" and Value 10.0.
    /// </summary>
    [System.Serializable]
    public class ValueType
    {
        private string unit;
        private double value;

        /// <summary>
        /// A missing Unit attribute on read leaves Unit null, and a null Unit writes no attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "Unit")]
        public string Unit
        {
            get { return this.unit; }
            set { this.unit = value; }
        }

        /// <summary>
        /// The element's text content is read and written as a double using XML number format. A
        /// dot is the decimal separator whatever the machine's culture, so "1.5" is read but "1,5"
        /// makes reading throw.
        /// </summary>
        [System.Xml.Serialization.XmlText()]
        public double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
