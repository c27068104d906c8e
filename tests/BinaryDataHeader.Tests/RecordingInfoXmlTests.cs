/*
 * Round-trips a fully populated Record through XmlSerializer. The first test builds a recording
 * with one slot per module type. It writes the recording to bytes the way the header file is
 * written, then inspects the raw XML with LINQ to XML for the BOM, the xsi:type discriminators and
 * the enum text. Finally it deserializes the same bytes and checks the typed values. The second
 * test round-trips each remaining BinaryData subclass on its own and also reads a hand-written
 * Int8 document. Write and Read are the shared pair every check goes through, and Analog, Ch and
 * Val keep the fixture compact.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;

namespace BinaryDataHeader.Tests
{
    /// <summary>
    /// RecordingInfo.xml as 006 (Omniace/Models/BinaryDataHeaderFile.cs) fills and writes it.
    /// </summary>
    public class RecordingInfoXmlTests
    {
        /// <summary>
        /// XmlSerializer marks derived objects with an xsi:type attribute in this namespace, and
        /// the assertions read those attributes to see which subclass was written.
        /// </summary>
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        // Written the way BinaryDataHeaderFile.OutputFile writes it: "xsi" prefix, UTF-8 without BOM.
        static byte[] Write(Record record)
        {
            // Passing an explicit namespace set replaces the serializer's default xsi and xsd
            // declarations, so only the xsi prefix is declared on the root.
            var ns = new XmlSerializerNamespaces();
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            using var stream = new MemoryStream();
            // UTF8Encoding(false) suppresses the byte order mark, which the first test checks. The
            // writer is disposed in its own block so its buffered text is flushed before ToArray
            // reads the stream. The leaveOpen argument leaves the stream to the outer using.
            using (var sw = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            {
                new XmlSerializer(typeof(Record)).Serialize(sw, record, ns);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Deserializes the bytes; the cast assumes the root element is a Record, as Write always
        /// produces.
        /// </summary>
        static Record Read(byte[] xml) => (Record)new XmlSerializer(typeof(Record)).Deserialize(new MemoryStream(xml));

        /// <summary>
        /// Builds an Int16 data block with both conversions set; Pp2 is always pp + 2, so Analog(4,
        /// 8) gives Normal 4, Pp1 8, Pp2 10, the value read back for the second RA30-108 channel.
        /// </summary>
        static BinaryDataInt16 Analog(int normal, int pp) => new BinaryDataInt16
        {
            Size = 2,
            Offset = new BinaryDataOffsetAnalog { Normal = normal, Pp1 = pp, Pp2 = pp + 2 },
            ToElectricity = new ADCountToElectricity { Gain = 0.001, Offset = 0, Unit = "V" },
            ToPhysical = new ADCountToPhysical { Gain = 0.002, Offset = 1, Unit = "mV" },
        };

        /// <summary>
        /// The channel's Active flag follows the data argument: null gives OFF and no BinaryData
        /// element, and the read-back check expects BinaryData to stay null. The name is "CH" plus
        /// the number, so "1" gives "CH1".
        /// </summary>
        static Channel Ch(string no, ModuleSpecific specific, BinaryData data) =>
            new Channel { No = no, Name = "CH" + no, Active = data == null ? OnOff.OFF : OnOff.ON, ModuleSpecific = specific, BinaryData = data };

        /// <summary>
        /// A value paired with its unit text, used for hysteresis, response speed, sensitivity,
        /// filter and pretrigger settings.
        /// </summary>
        static ValueType Val(double value, string unit) => new ValueType { Value = value, Unit = unit };

        // One slot per module type whose parts live in BinaryData-ModuleSpecific.cs (RA30-106
        // sensors, RA30-108 modes, RA30-109 sensors), then status, targets and memory trigger.
        static Record Recording() => new Record
        {
            RecordInfo = new RecordInfo
            {
                PCName = "PC1", SerialNumber = "SN-0001", Version = "1.2.3", RecordTitle = "rec7",
                RecordTime = new RecordTime { When = RecordTimeWhen.AfterTrig, DateTime = "2024-01-02 03:04:05" },
            },
            ChInfo = new ChInfo
            {
                Slots = new Slot[]
                {
                    new MeasurementModule
                    {
                        // All three slots are MeasurementModule, so each Slot element carries that
                        // xsi:type. The module-specific objects differ per channel and give the
                        // eight Module-Specific types checked in document order.
                        No = 1, Module = "RA30-106",
                        Channels = new[]
                        {
                            Ch("1", new RA30_106ModuleSpecific
                            {
                                Sensor = new TC { Type = TC.TcType.K, Rjc = InEx.Inter, Lfd = OnOff.ON },
                                RefreshData = Speed_3Step.LowSpeed,
                            }, Analog(0, 0)),
                            Ch("2", new RA30_106ModuleSpecific { Sensor = new RTD { Type = RTD.RtdType.PT100_1mA } }, null),
                        },
                    },
                    new MeasurementModule
                    {
                        No = 2, Module = "RA30-108",
                        Channels = new[]
                        {
                            Ch("1", new RA30_108_InputVoltModuleSpecific
                            {
                                Threshold = new RA30_108Threshold { Electrisity = 2.5, Physical = 25 },
                                Hysterisys = Val(5, "%"),
                            }, Analog(2, 4)),
                            Ch("2", new RA30_108_MeasureModuleSpecific
                            {
                                ResponseSpeed = Val(10, "ms"),
                                ModeSpecific = new PulseCount
                                {
                                    PulsePolarity = RA30_108ModeSpecific.RA30_108PulsePolarity.Negative,
                                    GateTime = PulseCount.RA30_108GateTime.PM2s,
                                    Smoothing = new Averaging { Active = OnOff.ON, Num = 4 },
                                },
                            }, Analog(4, 8)),
                            Ch("3", new RA30_108_MeasureModuleSpecific
                            {
                                ModeSpecific = new FrequencyDeviation
                                {
                                    CenterFrequency = Val(50, "Hz"),
                                    PulseAVG = new Averaging { Active = OnOff.OFF, Num = 8 },
                                },
                            }, Analog(6, 12)),
                            Ch("4", new RA30_108_MeasureModuleSpecific
                            {
                                ModeSpecific = new PulseIntegration { AutoReset = PulseIntegration.RA30_108AutoReset.StartAndOver },
                            }, null),
                        },
                    },
                    new MeasurementModule
                    {
                        No = 3, Module = "RA30-109",
                        Channels = new[]
                        {
                            Ch("1", new RA30_109ModuleSpecific
                            {
                                Sensor = new Preamp { Sensitivity = Val(10, "mV/(m/s²)") },
                                Mode = RA30_109ModuleSpecific.RA30_109Mode.Velocity,
                                CalcMode = RA30_109ModuleSpecific.RA30_109CalcMode.RMSMid,
                            }, Analog(8, 16)),
                            Ch("2", new RA30_109ModuleSpecific
                            {
                                Sensor = new ChargeConv { Sensitivity = Val(3.2, "pC/(m/s²)"), Gain = ChargeConv.GainType.G1mVpC },
                            }, null),
                        },
                    },
                },
            },
            StatusInfo = new StatusInfo
            {
                BinaryData = new BinaryDataBitFlag { Size = 2, Offset = new BinaryDataOffsetStatus { Normal = 10, Pp1 = 20 } },
            },
            PrinterInfo = new PrinterInfo { SamplingCycle = "1ms", RecordDataType = RecordDataType.NormalAndPP, OneSampleSize = 22, SampleCount = 500 },
            SSDInfo = new SSDInfo { SamplingCycle = "250ns", RecordDataType = RecordDataType.Normal, OneSampleSize = 12, SampleCount = 1000 },
            MemoryInfo = new MemoryInfo
            {
                SamplingCycle = "10μs", RecordDataType = RecordDataType.Normal, OneSampleSize = 10,
                NumOfBlocks = 2, BlockSamplePoints = MemoryBlockSamplePoints._10k, EndlessMode = OnOff.ON,
                PreTriggerPosition = Val(20, "%"), FirstBlockNo = 2,
                RecordedBlocks = new[]
                {
                    new Block { No = 1, SampleCount = 10000, TriggerPoint = 2000, TotalSampleCountAtTriggerPoint = 52000 },
                    new Block { No = 2, SampleCount = 10000, TriggerPoint = 2000, TotalSampleCountAtTriggerPoint = 12000 },
                },
            },
            TriggerSetting = new TriggerSetting
            {
                MemoryTrigger = new MemoryTrigger
                {
                    MemoryTriggerMode = MemoryTriggerMode.OR,
                    Triggers = new[]
                    {
                        new Trigger
                        {
                            // Trigger numbers 1 and 3 leave a gap. The logic trigger points at
                            // slot "5", which ChInfo does not contain, and it is still expected to
                            // read back as "5". Its BitPattern sets only CH1 to CH3, yet the test
                            // expects the unset CH4 and CH8 as "-" and Don.
                            No = 1, Filter = Val(100, "μs"),
                            ChannelRef = new ChannelRef { SlotNo = "2", ChNo = "1", Name = "CH1" },
                            ModuleTypeSpecific = new ModuleTypeSpecificAnalog
                            {
                                Detection = TriggerAnalogDetection.Up,
                                LowerThreshold = new Threshold { Unit = "V", Value = 1.5 },
                                UpperThreshold = new Threshold { Unit = "V", Value = 1.5 },
                            },
                        },
                        new Trigger
                        {
                            No = 3, Filter = Val(0, "μs"),
                            ChannelRef = new ChannelRef { SlotNo = "5", ChNo = "1", Name = "LOGIC" },
                            ModuleTypeSpecific = new ModuleTypeSpecificLogic
                            {
                                Detection = TriggerLogicDetection.BitAnd,
                                BitPattern = new BitPattern { CH1 = BitPatternState.High, CH2 = BitPatternState.Low, CH3 = BitPatternState.Don },
                            },
                        },
                    },
                },
            },
        };

        [Fact]
        public void RecordingInfoAsOmniaceFillsItIsWrittenAndReadBack()
        {
            var xml = Write(Recording());

            // The first three bytes must not be EF BB BF, the UTF-8 byte order mark.
            Assert.False(xml.Take(3).SequenceEqual(new byte[] { 0xEF, 0xBB, 0xBF }));
            var doc = XDocument.Load(new MemoryStream(xml));
            // The assertions use the header's XML names, not the C# property names: ChInfo is
            // written as CHInfo, TriggerSetting as TriggerSettingMemo and the thermocouple's Rjc
            // as RJC.
            var slots = doc.Root.Element("CHInfo").Element("Slots").Elements("Slot").ToList();
            Assert.Equal(new[] { "MeasurementModule", "MeasurementModule", "MeasurementModule" }, slots.Select(s => (string)s.Attribute(Xsi + "type")));
            // Descendants yields elements in document order, so the list runs slot by slot and
            // channel by channel: two RA30-106, one InputVolt and three Measure for RA30-108, then
            // two RA30-109, eight in all.
            var specifics = slots.SelectMany(s => s.Descendants("Module-Specific")).Select(m => (string)m.Attribute(Xsi + "type"));
            Assert.Equal(new[] { "RA30-106", "RA30-106", "RA30-108_InputVolt", "RA30-108_Measure", "RA30-108_Measure", "RA30-108_Measure", "RA30-109", "RA30-109" }, specifics);
            // The enum members renamed to 006's names keep the header's XML text; RecordTimeWhen is written under its new names.
            Assert.Equal("AfterTrig", (string)doc.Root.Element("RecordInfo").Element("RecordTime").Attribute("When"));
            // InEx.Inter must be written as "Internal", NormalAndPP as "P-P" and StartAndOver as
            // "Start&Over". The last one is escaped in the file, but LINQ to XML returns the
            // unescaped text.
            Assert.Equal("Internal", (string)doc.Descendants("RJC").Single());
            Assert.Equal("P-P", (string)doc.Root.Element("PrinterInfo").Element("DataFormat"));
            Assert.Equal("Normal", (string)doc.Root.Element("SSDInfo").Element("DataFormat"));
            Assert.Equal("Start&Over", (string)doc.Descendants("AutoReset").Single());
            var memoryTrigger = doc.Root.Element("TriggerSettingMemo").Element("MemoryTrigger");
            Assert.Equal("OR", (string)memoryTrigger.Element("Mode"));
            // Up is written as "UP" and BitAnd as "BIT AND", the header's spellings with the
            // space.
            Assert.Equal(new[] { "UP", "BIT AND" }, memoryTrigger.Descendants("Detection").Select(d => (string)d));
            // Only the first four pattern elements are compared: H, L, Don written as "-", and
            // CH4, which was never set, also "-".
            Assert.Equal(new[] { "H", "L", "-", "-" }, memoryTrigger.Descendants("BitPattern").Elements().Take(4).Select(e => (string)e));
            // The status block's offset object must be tagged "Status", the discriminator for
            // BinaryDataOffsetStatus.
            Assert.Equal("Status", (string)doc.Root.Element("StatusInfo").Element("BinaryData").Element("Offset").Attribute(Xsi + "type"));

            // Reads back the very bytes inspected above, so a mismatch points at the reader rather
            // than at a different write.
            var read = Read(xml);

            Assert.Equal(RecordTimeWhen.AfterTrig, read.RecordInfo.RecordTime.When);
            Assert.Equal("2024-01-02 03:04:05", read.RecordInfo.RecordTime.DateTime);
            // Assert.IsType returns the object cast to the asserted type, which lets each line
            // walk further down the read-back graph.
            var tcSlot = Assert.IsType<MeasurementModule>(read.ChInfo.Slots[0]);
            var tc = Assert.IsType<TC>(Assert.IsType<RA30_106ModuleSpecific>(tcSlot.Channels[0].ModuleSpecific).Sensor);
            Assert.Equal(InEx.Inter, tc.Rjc);
            var data = Assert.IsType<BinaryDataInt16>(tcSlot.Channels[0].BinaryData);
            Assert.Equal(0.002, data.ToPhysical.Gain);
            Assert.IsType<RTD>(Assert.IsType<RA30_106ModuleSpecific>(tcSlot.Channels[1].ModuleSpecific).Sensor);
            Assert.Null(tcSlot.Channels[1].BinaryData);
            var ra108 = ((MeasurementModule)read.ChInfo.Slots[1]).Channels;
            Assert.Equal(25, Assert.IsType<RA30_108_InputVoltModuleSpecific>(ra108[0].ModuleSpecific).Threshold.Physical);
            // Pp2 comes from Analog(4, 8): 8 + 2 = 10.
            Assert.Equal(10, Assert.IsType<BinaryDataOffsetAnalog>(ra108[1].BinaryData.Offset).Pp2);
            var count = Assert.IsType<PulseCount>(((RA30_108_MeasureModuleSpecific)ra108[1].ModuleSpecific).ModeSpecific);
            Assert.Equal(PulseCount.RA30_108GateTime.PM2s, count.GateTime);
            Assert.Equal(4, count.Smoothing.Num);
            var deviation = Assert.IsType<FrequencyDeviation>(((RA30_108_MeasureModuleSpecific)ra108[2].ModuleSpecific).ModeSpecific);
            Assert.Equal(50, deviation.CenterFrequency.Value);
            Assert.IsType<PulseIntegration>(((RA30_108_MeasureModuleSpecific)ra108[3].ModuleSpecific).ModeSpecific);
            var ra109 = ((MeasurementModule)read.ChInfo.Slots[2]).Channels;
            Assert.IsType<Preamp>(((RA30_109ModuleSpecific)ra109[0].ModuleSpecific).Sensor);
            Assert.Equal(ChargeConv.GainType.G1mVpC, Assert.IsType<ChargeConv>(((RA30_109ModuleSpecific)ra109[1].ModuleSpecific).Sensor).Gain);
            var status = Assert.IsType<BinaryDataOffsetStatus>(Assert.IsType<BinaryDataBitFlag>(read.StatusInfo.BinaryData).Offset);
            // Status offsets are compared as one tuple, Normal 10 and Pp1 20.
            Assert.Equal((10, 20), (status.Normal, status.Pp1));
            Assert.Equal(RecordDataType.NormalAndPP, read.PrinterInfo.RecordDataType);
            // SampleCount reads back as an unsigned 64-bit value, hence the 1000UL literal.
            Assert.Equal(1000UL, read.SSDInfo.SampleCount);
            // Blocks keep their written order even though the first has the larger trigger count,
            // 52000 before 12000.
            Assert.Equal(new[] { 52000UL, 12000UL }, read.MemoryInfo.RecordedBlocks.Select(b => b.TotalSampleCountAtTriggerPoint));
            Assert.Equal(MemoryBlockSamplePoints._10k, read.MemoryInfo.BlockSamplePoints);
            var triggers = read.TriggerSetting.MemoryTrigger.Triggers;
            Assert.Equal(TriggerAnalogDetection.Up, Assert.IsType<ModuleTypeSpecificAnalog>(triggers[0].ModuleTypeSpecific).Detection);
            var logic = Assert.IsType<ModuleTypeSpecificLogic>(triggers[1].ModuleTypeSpecific);
            Assert.Equal(TriggerLogicDetection.BitAnd, logic.Detection);
            // CH8 was never assigned in the fixture, yet the read-back value is expected to be
            // Don.
            Assert.Equal(BitPatternState.Don, logic.BitPattern.CH8);
            Assert.Equal("5", triggers[1].ChannelRef.SlotNo);
        }

        /// <summary>
        /// Second test: the BinaryData subclasses not used by the first test, each alone in an
        /// otherwise empty Record.
        /// </summary>
        [Fact]
        public void BinaryDataTypesOutsideInt16Int32BitFlagAreWrittenAndRead()
        {
            // Every other section of the record stays null, so only StatusInfo and its data block
            // are written.
            foreach (var other in new BinaryData[] { new BinaryDataInt8(), new BinaryDataInt64(), new BinaryDataUInt8(), new BinaryDataUInt16(), new BinaryDataUInt32(), new BinaryDataUInt64() })
            {
                var record = new Record { StatusInfo = new StatusInfo { BinaryData = other } };
                // This overload demands the exact runtime type, so a read that fell back to a base
                // or sibling class would fail.
                Assert.IsType(other.GetType(), Read(Write(record)).StatusInfo.BinaryData);
            }

            // A hand-written document tagged "Int8" checks that the reader maps this discriminator
            // to BinaryDataInt8 and fills Size from its element.
            var int8 = Encoding.UTF8.GetBytes(
                "<Record xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><StatusInfo><BinaryData xsi:type=\"Int8\"><Size>1</Size></BinaryData></StatusInfo></Record>");
            Assert.Equal(1, Assert.IsType<BinaryDataInt8>(Read(int8).StatusInfo.BinaryData).Size);
        }
    }
}
