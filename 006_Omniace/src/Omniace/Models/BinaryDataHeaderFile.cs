/*
 * Builds an XML description of a finished recording from the in-memory device configuration and
 * the header files written into the recording folder, then saves it as RecordingInfo.xml in that
 * folder. DataConstraction fills the shared xmlRoot Record one section at a time: record metadata,
 * per-slot channel settings with byte offsets, the status word, the printer, SSD and memory
 * recording sections (each only when that recording was active), and the memory trigger setup. It
 * first computes the byte size of one sample of active channel data, which the status, printer,
 * SSD and memory sections all build on. OutputFile serializes whatever DataConstraction left in
 * xmlRoot, so it must run afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using static Omniace.Modules.ModuleRA30_105Channel;
using static Omniace.Modules.ModuleRA30_106Channel;
using static Omniace.Modules.ModuleRA30_108Channel;
using static Omniace.Modules.ModuleRA30_109Channel;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.Models
{
    using BinaryDataHeader = global::BinaryDataHeader;  // Omniace.BinaryDataHeader (ModuleCode) would hide it here

    /// <summary>
    /// Keeps the Record tree and the computed sample size in fields between calls, so one instance
    /// carries state from DataConstraction into OutputFile.
    /// </summary>
    public class BinaryDataHeaderFile
    {
        /// <summary>
        /// Bytes of active channel data in one Normal sample, without the two-byte status word.
        /// DataConstraction sets it and the status, printer, SSD and memory builders read it. For
        /// example, one channel of ByteWidth 2 plus two of ByteWidth 4 give 10.
        /// </summary>
        private int oneSampleSize_withoutStatus_Normal;

        /// <summary>
        /// Reads RecordHeader.txt and GUISettingKirokuFile.ini from the recording folder.
        /// GetFileAsync fails if either file is absent, so nothing is built unless both exist.
        /// </summary>
        public async Task DataConstraction(string directoryPath, RA3100Structure ra3100)
        {
            StorageFolder recordRootFolder = await StorageFolder.GetFolderFromPathAsync(directoryPath);
            Profile recordHeaderFile = new Profile();
            StorageFile rfile = await recordRootFolder.GetFileAsync("RecordHeader.txt");
            await recordHeaderFile.Open(rfile);
            Profile guiSettingKirokuFile = new Profile();
            StorageFile gfile = await recordRootFolder.GetFileAsync("GUISettingKirokuFile.ini");
            await guiSettingKirokuFile.Open(gfile);

            // Must run before the status, printer, SSD and memory steps, because they all read
            // oneSampleSize_withoutStatus_Normal.
            oneSampleSize_withoutStatus_Normal = CalcSamplingDataSizeWithoutStatus(ra3100);

            // Each step assigns its own property of xmlRoot. The two profiles are used only for
            // the record metadata.
            RecordInfoConstraction(xmlRoot, ra3100, recordHeaderFile, guiSettingKirokuFile);
            ChInfoConstaraction(xmlRoot, ra3100);
            StatusInfoConstaraction(xmlRoot, ra3100);
            // The printer, SSD and memory steps each open a Header.txt in their own subfolder
            // (Printer, Storage, Memory), so they are awaited.
            await PrinterInfoConstaraction(xmlRoot, ra3100, directoryPath);
            await SSDInfoConstaraction(xmlRoot, ra3100, directoryPath);
            await MemoryInfoConstaraction(xmlRoot, ra3100, directoryPath);
            TriggerInfoConstaraction(xmlRoot, ra3100);
        }

        /// <summary>
        /// Writes to the app's LocalFolder first and only then moves the result into the recording
        /// folder, so the target folder never holds a half-written RecordingInfo.xml from this
        /// call.
        /// </summary>
        public async Task OutputFile(string directoryPath)
        {
            // OpenIfExists reuses a leftover local file of the same name. Opening the StreamWriter
            // with append set to false then truncates it, so old content does not survive.
            var file = await Utility.CreateFileAsyncRetry(ApplicationData.Current.LocalFolder, "RecordingInfo.xml", CreationCollisionOption.OpenIfExists);

            // Passing a namespace set that holds only the xsi prefix stops XmlSerializer from
            // declaring its default xsd prefix on the root element.
            var s = new System.Xml.Serialization.XmlSerializer(typeof(BinaryDataHeader.Record));
            var ns = new System.Xml.Serialization.XmlSerializerNamespaces();
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // Writes through the file's path with ordinary .NET file I/O rather than the
            // StorageFile stream API.
            using (var sw = new StreamWriter(file.Path, false, new UTF8Encoding(false)))     // BOM無しUTF-8
            {
                // Serializes the Record tree that DataConstraction built. If DataConstraction was
                // never called, an empty Record is written.
                s.Serialize(sw, xmlRoot, ns);
                sw.Flush();
            }

            // The StorageFolder lookup fails if directoryPath does not exist, after the local file
            // has already been written.
            StorageFolder storageFolder = await StorageFolder.GetFolderFromPathAsync(directoryPath);
            // TryGetItemAsync returns null when nothing of that name exists. Any existing copy is
            // deleted because MoveAsync without a collision option does not replace an existing
            // file.
            var tempFile = await storageFolder.TryGetItemAsync("RecordingInfo.xml") as StorageFile;
            if (tempFile != null)
            {
                await tempFile.DeleteAsync();
            }
            // Moves rather than copies, so the local copy is gone after a successful call and the
            // next call starts fresh.
            await file.MoveAsync(storageFolder);
        }

        /// <summary>
        /// Fills computer name and serial number from RecordHeader.txt, the version from App, and
        /// the title from the GUI settings file. When GetRecordName reports an index, it is
        /// appended to the preset, so preset "Rec" with index 3 gives "Rec3".
        /// </summary>
        private void RecordInfoConstraction(BinaryDataHeader.Record xmlRoot, RA3100Structure ra3100, Profile recordHeaderFile, Profile guiSettingKirokuFile)
        {
            BinaryDataHeader.RecordInfo recordInfo = new BinaryDataHeader.RecordInfo();
            recordInfo.PCName = RecordDataInfo.GetComputerName(recordHeaderFile);
            recordInfo.SerialNumber = RecordDataInfo.GetSerialNumber(recordHeaderFile);
            recordInfo.Version = App.UIFSystemVer;
            var (recordNamePreset, existsIndex, index) = RecordDataInfo.GetRecordName(guiSettingKirokuFile);
            recordInfo.RecordTitle = existsIndex ? recordNamePreset + index.ToString() : recordNamePreset;
            BinaryDataHeader.RecordTime recordTime = new BinaryDataHeader.RecordTime();
            // Window recording mode is tagged AfterTrig and every other mode BeforeTrig. Both
            // branches take the same start-time text from RecordHeader.txt and turn each '/' into
            // '-'.
            if (ra3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
            {
                recordTime.DateTime = RecordDataInfo.GetRecStartTime(recordHeaderFile).Replace('/', '-');
                recordTime.When = BinaryDataHeader.RecordTimeWhen.AfterTrig;
            }
            else
            {
                recordTime.DateTime = RecordDataInfo.GetRecStartTime(recordHeaderFile).Replace('/', '-');
                recordTime.When = BinaryDataHeader.RecordTimeWhen.BeforeTrig;
            }
            recordInfo.RecordTime = recordTime;
            xmlRoot.RecordInfo = recordInfo;
        }

        /// <summary>
        /// Walks every slot but emits only slots whose Status is Inserted or NewInserted. RA30-112
        /// becomes a RemortModule carrying its I/O settings, and any other module becomes a
        /// MeasurementModule with per-channel entries.
        /// </summary>
        private void ChInfoConstaraction(BinaryDataHeader.Record xmlRoot, RA3100Structure ra3100)
        {
            List<BinaryDataHeader.Slot> slotList = new List<BinaryDataHeader.Slot>();
            foreach (Slot slot in ra3100.Slot)
            {
                if (slot.Status == Slot.SlotStatus.Inserted ||
                    slot.Status == Slot.SlotStatus.NewInserted)
                {
                    BinaryDataHeader.Slot slotConst;
                    switch (slot.Module.Name)
                    {
                        case "RA30-112":
                            // Each Ext pattern is a bit field: bit 0 is SystemError, bit 1 is
                            // PrinterError and bit 2 is Overrange. Each bit is masked and shifted
                            // down to 0 or 1 before the cast to OnOff. For example, pattern 0x05
                            // yields 1, 0, 1. OSC_Ext2 goes through Convert.ToInt16 before its
                            // enum cast.
                            slotConst = new BinaryDataHeader.RemortModule()
                            {
                                Response = (BinaryDataHeader.Speed_3Step)((Modules.ModuleRA30_112)slot.Module).Filter,
                                TrigExt1 = (BinaryDataHeader.TrigExt1)((Modules.ModuleRA30_112)slot.Module).TRIG_Ext1,
                                Trig = (BinaryDataHeader.Trig)((Modules.ModuleRA30_112)slot.Module).TriggerInputOutput,
                                Ext1 = new BinaryDataHeader.Ext()
                                {
                                    SystemError = (BinaryDataHeader.OnOff)(((Modules.ModuleRA30_112)slot.Module).Ext1Pattern & 0x01),
                                    PrinterError = (BinaryDataHeader.OnOff)((((Modules.ModuleRA30_112)slot.Module).Ext1Pattern & 0x02) >> 1),
                                    Overrange = (BinaryDataHeader.OnOff)((((Modules.ModuleRA30_112)slot.Module).Ext1Pattern & 0x04) >> 2)
                                },
                                OscExt2 = (BinaryDataHeader.OscExt2)Convert.ToInt16(((Modules.ModuleRA30_112)slot.Module).OSC_Ext2),
                                Osc = (BinaryDataHeader.InEx)((Modules.ModuleRA30_112)slot.Module).ACStrain,
                                Ext2 = new BinaryDataHeader.Ext()
                                {
                                    SystemError = (BinaryDataHeader.OnOff)(((Modules.ModuleRA30_112)slot.Module).Ext2Pattern & 0x01),
                                    PrinterError = (BinaryDataHeader.OnOff)((((Modules.ModuleRA30_112)slot.Module).Ext2Pattern & 0x02) >> 1),
                                    Overrange = (BinaryDataHeader.OnOff)((((Modules.ModuleRA30_112)slot.Module).Ext2Pattern & 0x04) >> 2)
                                }
                            };
                            break;
                        // Every module name other than RA30-112 lands here, including models that
                        // ChannelsConstaraction handles with no module-specific block.
                        default:
                            slotConst = new BinaryDataHeader.MeasurementModule()
                            {
                                Channels = ChannelsConstaraction(slot.Module),
                            };
                            break;
                    }
                    // The XML slot number is slot.No plus one, so model slot 0 is written as 1.
                    // The same one-based form is used for SlotNo in trigger references and in
                    // MakeOneSampleFormat.
                    slotConst.No = slot.No + 1;
                    slotConst.Module = slot.Module.Name;
                    slotList.Add(slotConst);
                }
            }
            // With no inserted module, ChInfo is not assigned at all rather than written as an
            // empty list.
            if (slotList.Count > 0)
            {
                BinaryDataHeader.ChInfo chInfo = new BinaryDataHeader.ChInfo();
                chInfo.Slots = slotList.ToArray();
                xmlRoot.ChInfo = chInfo;
            }
        }

        /// <summary>
        /// Emits an entry for every channel of the module, active or not. No, Name and Active are
        /// always filled. The module-specific block depends on the model name, and BinaryData is
        /// attached only when the channel carries data in the sample.
        /// </summary>
        private BinaryDataHeader.Channel[] ChannelsConstaraction(Modules.Module module)
        {
            List<BinaryDataHeader.Channel> channelsList = new List<BinaryDataHeader.Channel>();

            foreach (Modules.Channel channel in module.Channels)
            {
                BinaryDataHeader.Channel channels = new BinaryDataHeader.Channel();
                channels.No = channel.ChNoForView;
                channels.Name = channel.Name;
                // Convert.ToInt16 on a bool gives 1 for true and 0 for false, and that number is
                // cast to OnOff.
                channels.Active = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.Active);
                // Each named case casts the channel to that model's channel class. A channel
                // object that does not match its module's Name throws InvalidCastException here.
                switch (module.Name)
                {
                    case "RA30-101":
                        channels.ModuleSpecific = RA30_101ModuleSpecificConstaraction((Modules.ModuleRA30_101Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-102":
                        channels.ModuleSpecific = RA30_102ModuleSpecificConstaraction((Modules.ModuleRA30_102Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-103":
                        channels.ModuleSpecific = RA30_103ModuleSpecificConstaraction((Modules.ModuleRA30_103Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-104":
                        channels.ModuleSpecific = RA30_104ModuleSpecificConstaraction((Modules.ModuleRA30_104Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-105":
                        channels.ModuleSpecific = RA30_105ModuleSpecificConstaraction((Modules.ModuleRA30_105Channel)channel);
                        // Both channels of an RA30-105 get BinaryData when either of its first two
                        // channels is active, even if this channel itself is off. This matches
                        // CalcSamplingDataSizeWithoutStatus and MakeOneSampleFormat, which count
                        // and list both channels under the same condition.
                        if (module.Channels[0].Active || module.Channels[1].Active)
                        {
                            // This is the one case that uses the Logic data type with Logic
                            // offsets, so the entry holds only a size and no scaling.
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Logic, typeof(BinaryDataHeader.BinaryDataOffsetLogic));
                        }
                        break;

                    case "RA30-106":
                        channels.ModuleSpecific = RA30_106ModuleSpecificConstaraction((Modules.ModuleRA30_106Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-107":
                        channels.ModuleSpecific = RA30_107ModuleSpecificConstaraction((Modules.ModuleRA30_107Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-108":
                        channels.ModuleSpecific = RA30_108ModuleSpecificConstaraction((Modules.ModuleRA30_108Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-109":
                        channels.ModuleSpecific = RA30_109ModuleSpecificConstaraction((Modules.ModuleRA30_109Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    case "RA30-113":
                        channels.ModuleSpecific = RA30_113ModuleSpecificConstaraction((Modules.ModuleRA30_113Channel)channel);
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;

                    // RA30-242 gets no ModuleSpecific block, and its data is described as 32-bit
                    // Integer while still using the analog offset layout.
                    case "RA30-242":
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Integer, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;
                    // Any other model, for example RA30-240, gets no ModuleSpecific block and is
                    // described as 16-bit analog data.
                    default:
                        if (channel.Active)
                        {
                            channels.BinaryData = BinaryDataConstaraction(channel, BinaryDataHeader.DataType.Analog, typeof(BinaryDataHeader.BinaryDataOffsetAnalog));
                        }
                        break;
                }
                channelsList.Add(channels);
            }

            return channelsList.ToArray();
        }

        /// <summary>
        /// Combines the shared range and conversion data with RA30-101 settings. The enum casts
        /// rely on the model enums and the header enums sharing numeric values.
        /// </summary>
        private BinaryDataHeader.RA30_101ModuleSpecific RA30_101ModuleSpecificConstaraction(Modules.ModuleRA30_101Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            return new BinaryDataHeader.RA30_101ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Coupling = (BinaryDataHeader.Coupling)channel.Input,
                Lpf = (BinaryDataHeader.RA30_101ModuleSpecific.RA30_101LowPassFilter)channel.LowpassFilter,
                Aaf = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.AntialiasingFilter),
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Same layout as RA30-101 but without an anti-aliasing filter entry.
        /// </summary>
        private BinaryDataHeader.RA30_102ModuleSpecific RA30_102ModuleSpecificConstaraction(Modules.ModuleRA30_102Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            return new BinaryDataHeader.RA30_102ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Coupling = (BinaryDataHeader.Coupling)channel.Input,
                Lpf = (BinaryDataHeader.RA30_102ModuleSpecific.RA30_102LowPassFilter)channel.LowpassFilter,
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Same layout as RA30-102, with the RA30-103 low-pass filter enum.
        /// </summary>
        private BinaryDataHeader.RA30_103ModuleSpecific RA30_103ModuleSpecificConstaraction(Modules.ModuleRA30_103Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            return new BinaryDataHeader.RA30_103ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Coupling = (BinaryDataHeader.Coupling)channel.Input,
                Lpf = (BinaryDataHeader.RA30_103ModuleSpecific.RA30_103LowPassFilter)channel.LowpassFilter,
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Writes each of RFine, CAL value and CAL twice: in electrical form and in physical form
        /// after conversion. The electrical CAL value comes from GetCALValue with conversion None
        /// and is truncated to int.
        /// </summary>
        private BinaryDataHeader.RA30_104ModuleSpecific RA30_104ModuleSpecificConstaraction(Modules.ModuleRA30_104Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            BinaryDataHeader.RA30_104RFine rFine = new BinaryDataHeader.RA30_104RFine()
            {
                Electrisity = channel.GetRFine(Modules.ConversionSetting.ValueTypeEnum.Electricity),
                Physical = channel.GetRFine()
            };
            BinaryDataHeader.RA30_104CalValue calValue = new BinaryDataHeader.RA30_104CalValue()
            {
                Electrisity = (int)channel.GetCALValue(Modules.ConversionSetting.ConversionTypeEnum.None),
                Physical = Convert.ToDouble(channel.GetCALValue())
            };
            BinaryDataHeader.RA30_104CalAffectedByConversion cal = new BinaryDataHeader.RA30_104CalAffectedByConversion()
            {
                Electrisity = (BinaryDataHeader.RA30_104ModuleSpecific.RA30_104Cal)channel.GetCAL(Modules.ConversionSetting.ValueTypeEnum.Electricity),
                Physical = (BinaryDataHeader.RA30_104ModuleSpecific.RA30_104Cal)channel.GetCAL()
            };
            // Coupling is the Input value times three, so Input 0 maps to Coupling 0 and Input 1
            // to Coupling 3. The other header values in between are not produced for this model.
            return new BinaryDataHeader.RA30_104ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Coupling = (BinaryDataHeader.Coupling)((int)channel.Input * 3),
                RFine = rFine,
                Lpf = (BinaryDataHeader.RA30_104ModuleSpecific.RA30_104LowPassFilter)channel.LowpassFilter,
                CalValue = calValue,
                Cal = cal,
                BV = (BinaryDataHeader.RA30_104ModuleSpecific.RA30_104BV)channel.BV,
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Carries no range or conversion, only the input signal and a threshold. For Voltage the
        /// threshold is VolteMode as-is. For Contact it is ContactMode plus 3, so contact
        /// thresholds occupy header values from 3 upward, for example ContactMode 1 becomes 4. Any
        /// other InputMode leaves Threshold at its default.
        /// </summary>
        private BinaryDataHeader.RA30_105ModuleSpecific RA30_105ModuleSpecificConstaraction(Modules.ModuleRA30_105Channel channel)
        {
            BinaryDataHeader.RA30_105ModuleSpecific ra30_105ModuleSpecific = new BinaryDataHeader.RA30_105ModuleSpecific();
            ra30_105ModuleSpecific.InputSignal = (BinaryDataHeader.RA30_105ModuleSpecific.RA30_105InputSignal)channel.InputMode;
            switch (channel.InputMode)
            {
                case Modules.ModuleRA30_105Channel.InputModeEnum.Voltage:
                    ra30_105ModuleSpecific.Threshold = (BinaryDataHeader.RA30_105ModuleSpecific.RA30_105Threshold)channel.VolteMode;
                    break;
                case Modules.ModuleRA30_105Channel.InputModeEnum.Contact:
                    ra30_105ModuleSpecific.Threshold = (BinaryDataHeader.RA30_105ModuleSpecific.RA30_105Threshold)((int)channel.ContactMode + 3);
                    break;
            }
            return ra30_105ModuleSpecific;
        }

        /// <summary>
        /// Sensor is a TC block (type, reference junction, Lfd) or an RTD block (type), chosen by
        /// TCRTD. It stays null for any other TCRTD value. The reference junction is Inter only for
        /// InternalPT100 and Exter for every other reference type.
        /// </summary>
        private BinaryDataHeader.RA30_106ModuleSpecific RA30_106ModuleSpecificConstaraction(Modules.ModuleRA30_106Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);

            BinaryDataHeader.Sensor sensor = null;
            switch (channel.TCRTD)
            {
                case Modules.ModuleRA30_106Channel.TCRTDEnum.TC:
                    sensor = new BinaryDataHeader.TC()
                    {
                        Type = (BinaryDataHeader.TC.TcType)channel.TCSensorType,
                        Rjc = channel.TCReferenceType == Modules.ModuleRA30_106Channel.TCReferenceTypeEnum.InternalPT100 ? BinaryDataHeader.InEx.Inter : BinaryDataHeader.InEx.Exter,
                        Lfd = (BinaryDataHeader.OnOff)channel.TCDisconDict
                    };
                    break;
                case Modules.ModuleRA30_106Channel.TCRTDEnum.RTD:
                    sensor = new BinaryDataHeader.RTD()
                    {
                        Type = (BinaryDataHeader.RTD.RtdType)channel.RTDSensorType
                    };
                    break;
            }

            // RefreshData reverses the order of MesRate: 0 becomes 2, 1 stays 1 and 2 becomes 0.
            return new BinaryDataHeader.RA30_106ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                RefreshData = (BinaryDataHeader.Speed_3Step)(2 - (int)channel.MesRate),
                Sensor = sensor,
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Same shape as RA30-101 without the anti-aliasing filter, plus the input Mode taken from
        /// InputMode.
        /// </summary>
        private BinaryDataHeader.RA30_107ModuleSpecific RA30_107ModuleSpecificConstaraction(Modules.ModuleRA30_107Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            return new BinaryDataHeader.RA30_107ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Coupling = (BinaryDataHeader.Coupling)channel.Input,
                Lpf = (BinaryDataHeader.RA30_107ModuleSpecific.RA30_107LowPassFilter)channel.LowpassFilter,
                Mode = (BinaryDataHeader.RA30_107ModuleSpecific.RA30_107Mode)channel.InputMode,
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Only the AD input mode produces the voltage-input layout. Every other mode, including
        /// any added later, produces the measurement layout.
        /// </summary>
        private BinaryDataHeader.ModuleSpecific RA30_108ModuleSpecificConstaraction(Modules.ModuleRA30_108Channel channel)
        {
            BinaryDataHeader.ModuleSpecific ra30_108ModuleSpecific = null;
            switch (channel.InputMode)
            {
                case Omniace.Modules.ModuleRA30_108Channel.InputModeEnum.AD:
                    ra30_108ModuleSpecific = RA30_108_InputVoltModuleSpecificConstaraction(channel);
                    break;
                default:
                    ra30_108ModuleSpecific = RA30_108_MeasureModuleSpecificConstaraction(channel);
                    break;
            }
            return ra30_108ModuleSpecific;
        }

        /// <summary>
        /// The threshold appears both unconverted (conversion None) and converted (Correnction).
        /// Hysteresis is written as a percentage.
        /// </summary>
        private BinaryDataHeader.RA30_108_InputVoltModuleSpecific RA30_108_InputVoltModuleSpecificConstaraction(Modules.ModuleRA30_108Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            BinaryDataHeader.RA30_108Threshold threshold = new BinaryDataHeader.RA30_108Threshold()
            {
                Electrisity = channel.GetThreshold(Modules.ConversionSetting.ConversionTypeEnum.None),
                Physical = channel.GetThreshold(Modules.ConversionSetting.ConversionTypeEnum.Correnction)
            };
            BinaryDataHeader.ValueType hysterisys = new BinaryDataHeader.ValueType()
            {
                Value = channel.Hysteresis,
                Unit = "%"
            };
            return new BinaryDataHeader.RA30_108_InputVoltModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Coupling = (BinaryDataHeader.Coupling)channel.Input,
                Threshold = threshold,
                Hysterisys = hysterisys,
                Lpf = (BinaryDataHeader.RA30_108_InputVoltModuleSpecific.RA30_108LowPassFilter)channel.LowpassFilter,

                Conversion = conversion
            };
        }

        /// <summary>
        /// ChatteringRemoval is reported as the response speed in milliseconds, and the
        /// mode-dependent details come from RA30_108ModeSpecificConstaraction.
        /// </summary>
        private BinaryDataHeader.RA30_108_MeasureModuleSpecific RA30_108_MeasureModuleSpecificConstaraction(Modules.ModuleRA30_108Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            BinaryDataHeader.ValueType responseSpeed = new BinaryDataHeader.ValueType()
            {
                Value = channel.ChatteringRemoval,
                Unit = "ms"
            };
            return new BinaryDataHeader.RA30_108_MeasureModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                ResponseSpeed = responseSpeed,
                ModeSpecific = RA30_108ModeSpecificConstaraction(channel),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Works in three passes over InputMode: create the mode object, add smoothing and pulse
        /// averaging for the modes that carry them, then set the fields only one mode has. Period
        /// and DutyRatio get no averaging. A mode absent from the first switch returns null, and AD
        /// is never routed here.
        /// </summary>
        private BinaryDataHeader.RA30_108ModeSpecific RA30_108ModeSpecificConstaraction(Modules.ModuleRA30_108Channel channel)
        {
            BinaryDataHeader.RA30_108ModeSpecific ra30_108ModeSpecific = null;

            switch (channel.InputMode)
            {
                case Modules.ModuleRA30_108Channel.InputModeEnum.Period:
                    ra30_108ModeSpecific = new BinaryDataHeader.Period();
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.Frequency:
                    ra30_108ModeSpecific = new BinaryDataHeader.Frequency();
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.RotationSpeed:
                    ra30_108ModeSpecific = new BinaryDataHeader.RotationSpeed();
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.DutyRatio:
                    ra30_108ModeSpecific = new BinaryDataHeader.DutyCycle();
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.PulseWidth:
                    ra30_108ModeSpecific = new BinaryDataHeader.PulseWidth();
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.PowerFrequency:
                    ra30_108ModeSpecific = new BinaryDataHeader.PowerFrequency();
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.FrequencyDeviation:
                    ra30_108ModeSpecific = new BinaryDataHeader.FrequencyDeviation();
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.PulseCount:
                    ra30_108ModeSpecific = new BinaryDataHeader.PulseCount()
                    {
                        PulsePolarity = (BinaryDataHeader.RA30_108ModeSpecific.RA30_108PulsePolarity)channel.Polarity_PulseCount,
                        GateTime = (BinaryDataHeader.PulseCount.RA30_108GateTime)channel.GateTime
                    };
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.PulseIntegration:
                    ra30_108ModeSpecific = new BinaryDataHeader.PulseIntegration()
                    {
                        PulsePolarity = (BinaryDataHeader.RA30_108ModeSpecific.RA30_108PulsePolarity)channel.Polarity_PulseIntegration,
                        AutoReset = (BinaryDataHeader.PulseIntegration.RA30_108AutoReset)channel.AutoReset
                    };
                    break;
            }

            // The casts assume each listed mode's header class derives from
            // RA30_108ModeSpecificWithAveraging. Adding a mode to this list without that base
            // class throws InvalidCastException.
            switch (channel.InputMode)
            {
                case Modules.ModuleRA30_108Channel.InputModeEnum.Frequency:
                case Modules.ModuleRA30_108Channel.InputModeEnum.RotationSpeed:
                case Modules.ModuleRA30_108Channel.InputModeEnum.PulseWidth:
                case Modules.ModuleRA30_108Channel.InputModeEnum.PowerFrequency:
                case Modules.ModuleRA30_108Channel.InputModeEnum.FrequencyDeviation:
                case Modules.ModuleRA30_108Channel.InputModeEnum.PulseCount:
                case Modules.ModuleRA30_108Channel.InputModeEnum.PulseIntegration:
                    ((BinaryDataHeader.RA30_108ModeSpecificWithAveraging)ra30_108ModeSpecific).Smoothing = new BinaryDataHeader.Averaging()
                    {
                        Active = (BinaryDataHeader.OnOff)channel.Smoothing,
                        Num = channel.NumberOfSmoothing
                    };
                    ((BinaryDataHeader.RA30_108ModeSpecificWithAveraging)ra30_108ModeSpecific).PulseAVG = new BinaryDataHeader.Averaging()
                    {
                        Active = (BinaryDataHeader.OnOff)channel.PulseAverages,
                        Num = channel.NumberOfPulseAverages
                    };
                    break;
            }

            // Fills the one-mode extras: pulses per revolution, DutyRatio or PulseWidth polarity,
            // and the FrequencyDeviation center frequency in Hz.
            switch (channel.InputMode)
            {
                case Modules.ModuleRA30_108Channel.InputModeEnum.RotationSpeed:
                    ((BinaryDataHeader.RotationSpeed)ra30_108ModeSpecific).PulsePerRev = channel.PulsePerRevolution;
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.DutyRatio:
                    ((BinaryDataHeader.DutyCycle)ra30_108ModeSpecific).PulsePolarity = (BinaryDataHeader.RA30_108ModeSpecific.RA30_108PulsePolarity)channel.Polarity_DutyRatio;
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.PulseWidth:
                    ((BinaryDataHeader.PulseWidth)ra30_108ModeSpecific).PulsePolarity = (BinaryDataHeader.RA30_108ModeSpecific.RA30_108PulsePolarity)channel.Polarity_PulseWidth;
                    break;
                case Modules.ModuleRA30_108Channel.InputModeEnum.FrequencyDeviation:
                    ((BinaryDataHeader.FrequencyDeviation)ra30_108ModeSpecific).CenterFrequency = new BinaryDataHeader.ValueType()
                    {
                        Value = channel.CenterFrequency,
                        Unit = "Hz"
                    };
                    break;
            }

            return ra30_108ModeSpecific;
        }

        /// <summary>
        /// The sensor block depends on the sensor kind. Preamp sensitivity is in mV/(m/s²), and
        /// ChargeConverter sensitivity is in pC/(m/s²) with its gain. Both values come from
        /// GetSensorSensitivityForView, which also takes the gain. Any other sensor kind leaves
        /// Sensor null.
        /// </summary>
        private BinaryDataHeader.RA30_109ModuleSpecific RA30_109ModuleSpecificConstaraction(Omniace.Modules.ModuleRA30_109Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            BinaryDataHeader.RA30_109Sensor sensor = null;
            switch (channel.Sensor)
            {
                case Omniace.Modules.ModuleRA30_109Channel.SensorEnum.Preamp:
                    BinaryDataHeader.ValueType preampSensitivity = new BinaryDataHeader.ValueType()
                    {
                        Value = Omniace.Modules.ModuleRA30_109Channel.GetSensorSensitivityForView(channel.Sensor, channel.ChargeConverterGain, channel.SensorSensitivity),
                        Unit = "mV/(m/s²)",
                    };
                    sensor = new BinaryDataHeader.Preamp { Sensitivity = preampSensitivity };
                    break;
                case Omniace.Modules.ModuleRA30_109Channel.SensorEnum.ChargeConverter:
                    BinaryDataHeader.ValueType chargeConvSensitivity = new BinaryDataHeader.ValueType()
                    {
                        Value = Omniace.Modules.ModuleRA30_109Channel.GetSensorSensitivityForView(channel.Sensor, channel.ChargeConverterGain, channel.SensorSensitivity),
                        Unit = "pC/(m/s²)",
                    };
                    sensor = new BinaryDataHeader.ChargeConv
                    {
                        Sensitivity = chargeConvSensitivity,
                        Gain = (BinaryDataHeader.ChargeConv.GainType)channel.ChargeConverterGain
                    };
                    break;
            }
            return new BinaryDataHeader.RA30_109ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Sensor = sensor,
                Mode = (BinaryDataHeader.RA30_109ModuleSpecific.RA30_109Mode)channel.InputMode,
                CalcMode = (BinaryDataHeader.RA30_109ModuleSpecific.RA30_109CalcMode)channel.CalculationMode,
                Lpf = (BinaryDataHeader.RA30_109ModuleSpecific.RA30_109LowPassFilter)channel.LowpassFilter,
                Aaf = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.AntialiasingFilter),
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Same layout as RA30-102, with the RA30-113 low-pass filter enum.
        /// </summary>
        private BinaryDataHeader.RA30_113ModuleSpecific RA30_113ModuleSpecificConstaraction(Modules.ModuleRA30_113Channel channel)
        {
            var (range, measurableRange, conversion) = MeasurementModuleAnalogCommonConstaraction(channel);
            return new BinaryDataHeader.RA30_113ModuleSpecific()
            {
                Range = range,
                MeasurableRange = measurableRange,
                Coupling = (BinaryDataHeader.Coupling)channel.Input,
                Lpf = (BinaryDataHeader.RA30_113ModuleSpecific.RA30_113LowPassFilter)channel.LowpassFilter,
                WaveInversion = (BinaryDataHeader.OnOff)Convert.ToInt16(channel.WaveInversion),
                Conversion = conversion
            };
        }

        /// <summary>
        /// Builds the three blocks that every analog-style module shares. The input range is in the
        /// base unit, the measurable range carries its own units per end, and the conversion comes
        /// from the channel's ConversionSetting.
        /// </summary>
        private (BinaryDataHeader.Range, BinaryDataHeader.Range, BinaryDataHeader.Conversion) MeasurementModuleAnalogCommonConstaraction(Modules.Channel channel)
        {
            // The range values are turned into text and parsed back as double. Both steps use the
            // current culture, so the round trip keeps the same number.
            BinaryDataHeader.ValueType maxValue = new BinaryDataHeader.ValueType()
            {
                Value = double.Parse(channel.GetOriginalInputRangeValueMax().ToString()),
                Unit = channel.ConversionSetting.BaseUnitText
            };
            BinaryDataHeader.ValueType minValue = new BinaryDataHeader.ValueType()
            {
                Value = double.Parse(channel.GetOriginalInputRangeValueMin().ToString()),
                Unit = channel.ConversionSetting.BaseUnitText
            };
            BinaryDataHeader.Range range = new BinaryDataHeader.Range()
            {
                Max = maxValue,
                Min = minValue
            };
            // The measurable range can carry different units at its two ends, so value and unit
            // come from separate getters.
            var (measurableRangeMax, measurableRangeMin) = channel.GetMeasurableRangeValeu();
            var (measurableRangeMaxUnit, measurableRangeMinUnit) = channel.GetMeasurableRangeUnit();
            BinaryDataHeader.ValueType measurableRangeMaxView = new BinaryDataHeader.ValueType()
            {
                Value = double.Parse(measurableRangeMax.ToString()),
                Unit = measurableRangeMaxUnit
            };
            BinaryDataHeader.ValueType measurableRangeMinView = new BinaryDataHeader.ValueType()
            {
                Value = double.Parse(measurableRangeMin.ToString()),
                Unit = measurableRangeMinUnit
            };
            BinaryDataHeader.Range measurableRange = new BinaryDataHeader.Range()
            {
                Max = measurableRangeMaxView,
                Min = measurableRangeMinView
            };
            // Offset is forced to 0 when ConversionType is None, whatever ConversionOffset holds.
            // Gain is always taken from GetGain.
            BinaryDataHeader.Conversion conversion = new BinaryDataHeader.Conversion()
            {
                Gain = float.Parse(channel.ConversionSetting.GetGain().ToString()),
                Offset = channel.ConversionSetting.ConversionType == Modules.ConversionSetting.ConversionTypeEnum.None ? 0 : (float)channel.ConversionSetting.ConversionOffset,
                Unit = channel.ConversionSetting.GetUnitText()
            };

            return (range, measurableRange, conversion);
        }

        /// <summary>
        /// Describes where and how a channel's value sits in a sample. Analog data is 16-bit and
        /// Integer data is 32-bit, each with electrical and physical scaling. Logic data is a
        /// bit-flag field with only a size. The offsets come from the channel's packet positions
        /// and depend on offsetType.
        /// </summary>
        private BinaryDataHeader.BinaryData BinaryDataConstaraction(Modules.Channel channel, BinaryDataHeader.DataType dataType, Type offsetType)
        {
            BinaryDataHeader.BinaryData binaryData = null;

            switch (dataType)
            {
                case BinaryDataHeader.DataType.Analog:
                    // RA30-240 channels get an identity electrical scaling (gain 1, offset 0). Any
                    // other analog channel takes its electrical gain and offset from
                    // ConversionSetting. The physical scaling always uses the default GetScale and
                    // GetOffset.
                    binaryData = new BinaryDataHeader.BinaryDataInt16()
                    {
                        Size = channel.ByteWidth,
                        ToElectricity = (channel as Omniace.Modules.ModuleRA30_240Channel) != null ? new BinaryDataHeader.ADCountToElectricity()
                        {
                            Gain = 1,
                            Offset = 0,
                            Unit = channel.ConversionSetting.BaseUnitText
                        } : new BinaryDataHeader.ADCountToElectricity()
                        {
                            Gain = channel.ConversionSetting.GetScale(Omniace.Modules.ConversionSetting.ValueTypeEnum.Electricity),
                            Offset = channel.ConversionSetting.GetOffset(Omniace.Modules.ConversionSetting.ConversionTypeEnum.None),
                            Unit = channel.ConversionSetting.BaseUnitText
                        },
                        ToPhysical = new BinaryDataHeader.ADCountToPhysical()
                        {
                            Gain = channel.ConversionSetting.GetScale(),
                            Offset = channel.ConversionSetting.GetOffset(),
                            Unit = channel.ConversionSetting.GetUnitText()
                        }
                    };
                    break;
                case BinaryDataHeader.DataType.Integer:
                    // Same structure as the analog case, but the identity electrical scaling is
                    // for RA30-242 channels.
                    binaryData = new BinaryDataHeader.BinaryDataInt32()
                    {
                        Size = channel.ByteWidth,
                        ToElectricity = (channel as Omniace.Modules.ModuleRA30_242Channel) != null ? new BinaryDataHeader.ADCountToElectricity()
                        {
                            Gain = 1,
                            Offset = 0,
                            Unit = ((Omniace.Modules.ModuleRA30_242Channel)channel).ConversionSetting.BaseUnitText
                        } : new BinaryDataHeader.ADCountToElectricity()
                        {
                            Gain = channel.ConversionSetting.GetScale(Omniace.Modules.ConversionSetting.ValueTypeEnum.Electricity),
                            Offset = channel.ConversionSetting.GetOffset(Omniace.Modules.ConversionSetting.ConversionTypeEnum.None),
                            Unit = channel.ConversionSetting.BaseUnitText
                        },
                        ToPhysical = new BinaryDataHeader.ADCountToPhysical()
                        {
                            Gain = channel.ConversionSetting.GetScale(),
                            Offset = channel.ConversionSetting.GetOffset(),
                            Unit = channel.ConversionSetting.GetUnitText()
                        }
                    };
                    break;
                case BinaryDataHeader.DataType.Logic:
                    // Logic data carries no scaling, only its byte width.
                    binaryData = new BinaryDataHeader.BinaryDataBitFlag()
                    {
                        Size = channel.ByteWidth
                    };
                    break;
            }

            // offsetType is matched by exact Type identity, so a derived or unlisted type gets no
            // Offset.
            if (offsetType == typeof(BinaryDataHeader.BinaryDataOffsetAnalog))
            {
                // In PP data each channel holds two values back to back. Pp2 follows Pp1 by one
                // ByteWidth, so PacketPosPP 8 with width 2 gives Pp1 8 and Pp2 10.
                BinaryDataHeader.BinaryDataOffsetAnalog binaryDataOffset = new BinaryDataHeader.BinaryDataOffsetAnalog()
                {
                    Normal = channel.PacketPosNormal,
                    Pp1 = channel.PacketPosPP,
                    Pp2 = channel.PacketPosPP + channel.ByteWidth
                };
                binaryData.Offset = binaryDataOffset;
            }
            else if (offsetType == typeof(BinaryDataHeader.BinaryDataOffsetLogic))
            {
                // For logic data the second PP value is always 2 bytes after the first, whatever
                // the channel's ByteWidth.
                BinaryDataHeader.BinaryDataOffsetLogic binaryDataOffset = new BinaryDataHeader.BinaryDataOffsetLogic()
                {
                    Normal = channel.PacketPosNormal,
                    Pp1 = channel.PacketPosPP,
                    Pp2 = channel.PacketPosPP + 2
                };
                binaryData.Offset = binaryDataOffset;
            }
            else if (offsetType == typeof(BinaryDataHeader.BinaryDataOffsetStatus))
            {
                // A status offset built here has no positions set. The real status positions are
                // set in StatusInfoConstaraction.
                BinaryDataHeader.BinaryDataOffsetStatus binaryDataOffset = new BinaryDataHeader.BinaryDataOffsetStatus();
                binaryData.Offset = binaryDataOffset;
            }
            return binaryData;
        }

        /// <summary>
        /// The status word is 2 bytes and follows the channel data. In a Normal sample it sits at
        /// offset N, where N is oneSampleSize_withoutStatus_Normal. In a PP sample the data is
        /// doubled, so it sits at 2N. For example, N = 12 gives offsets 12 and 24.
        /// </summary>
        private void StatusInfoConstaraction(BinaryDataHeader.Record xmlRoot, RA3100Structure ra3100)
        {
            BinaryDataHeader.BinaryDataBitFlag binaryData = new BinaryDataHeader.BinaryDataBitFlag()
            {
                Size = 0x02
            };
            BinaryDataHeader.BinaryDataOffsetStatus binaryDataOffset = new BinaryDataHeader.BinaryDataOffsetStatus()
            {
                Normal = oneSampleSize_withoutStatus_Normal,
                Pp1 = oneSampleSize_withoutStatus_Normal * 2
            };
            binaryData.Offset = binaryDataOffset;
            BinaryDataHeader.StatusInfo statusInfo = new BinaryDataHeader.StatusInfo();
            statusInfo.BinaryData = binaryData;
            xmlRoot.StatusInfo = statusInfo;
        }

        /// <summary>
        /// Skipped entirely when printer recording was off. A printer sample is always NormalAndPP
        /// with a status word, so its size is 2N+2, for example 26 bytes when N is 12.
        /// </summary>
        private async Task PrinterInfoConstaraction(BinaryDataHeader.Record xmlRoot, RA3100Structure ra3100, string directoryPath)
        {
            if (ra3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive != 0)
            {
                BinaryDataHeader.PrinterInfo printerInfo = new BinaryDataHeader.PrinterInfo()
                {
                    SamplingCycle = GetSamplingCycle(ra3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime),
                    RecordDataType = BinaryDataHeader.RecordDataType.NormalAndPP,
                    OneSampleSize = oneSampleSize_withoutStatus_Normal * 2 + 2
                };

                // The sample count comes from Printer\Header.txt, section PrinterRecordHeader, and
                // defaults to 0 if the key is absent. A missing folder or file makes the lookup
                // fail.
                StorageFolder printerFolder = await StorageFolder.GetFolderFromPathAsync(directoryPath + @"\Printer");
                Profile headerFile = new Profile();
                StorageFile file = await printerFolder.GetFileAsync("Header.txt");
                await headerFile.Open(file);

                printerInfo.SampleCount = headerFile.GetProfileULongValue("PrinterRecordHeader", "SampleCount", 0);

                BinaryDataHeader.BinaryInfo binaryInfo = new BinaryDataHeader.BinaryInfo()
                {
                    OneSampleFormat = MakeOneSampleFormat(ra3100, RecordType.Printer)
                };
                printerInfo.BinaryInfo = binaryInfo;

                xmlRoot.PrinterInfo = printerInfo;
            }
        }

        /// <summary>
        /// Skipped when SSD recording was off. The SSD data type decides the sample size: Normal
        /// gives N+2, and any other type is treated as doubled data, 2N+2. For example, N = 12
        /// gives 14 or 26.
        /// </summary>
        private async Task SSDInfoConstaraction(BinaryDataHeader.Record xmlRoot, RA3100Structure ra3100, string directoryPath)
        {
            if (ra3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0)
            {
                BinaryDataHeader.SSDInfo ssdInfo = new BinaryDataHeader.SSDInfo()
                {
                    SamplingCycle = GetSamplingCycle(ra3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime),
                    RecordDataType = (BinaryDataHeader.RecordDataType)ra3100.RA3100RecordParameter.SSDRecordParameter.DataType,
                    OneSampleSize = (BinaryDataHeader.RecordDataType)ra3100.RA3100RecordParameter.SSDRecordParameter.DataType == BinaryDataHeader.RecordDataType.Normal
                                    ? oneSampleSize_withoutStatus_Normal + 0x02
                                    : oneSampleSize_withoutStatus_Normal * 2 + 0x02
                };

                // Reads Storage\Header.txt, section StorageRecordHeader. SampleCount defaults to 0
                // when the key is absent.
                StorageFolder storageFolder = await StorageFolder.GetFolderFromPathAsync(directoryPath + @"\Storage");
                Profile headerFile = new Profile();
                StorageFile file = await storageFolder.GetFileAsync("Header.txt");
                await headerFile.Open(file);

                ssdInfo.SampleCount = headerFile.GetProfileULongValue("StorageRecordHeader", "SampleCount", 0);

                BinaryDataHeader.BinaryInfo binaryInfo = new BinaryDataHeader.BinaryInfo()
                {
                    OneSampleFormat = MakeOneSampleFormat(ra3100, RecordType.SSD)
                };
                ssdInfo.BinaryInfo = binaryInfo;

                xmlRoot.SSDInfo = ssdInfo;
            }
        }

        /// <summary>
        /// Skipped when memory recording was off. Memory samples are Normal data with no status
        /// word, so OneSampleSize is just N.
        /// </summary>
        private async Task MemoryInfoConstaraction(BinaryDataHeader.Record xmlRoot, RA3100Structure ra3100, string directoryPath)
        {
            if (ra3100.RA3100RecordParameter.MemRecordParameter.RecordActive != 0)
            {
                BinaryDataHeader.MemoryInfo memoryInfo = new BinaryDataHeader.MemoryInfo()
                {
                    SamplingCycle = GetSamplingCycle(ra3100.RA3100RecordParameter.MemRecordParameter.SamplingTime),
                    RecordDataType = BinaryDataHeader.RecordDataType.Normal,
                    OneSampleSize = oneSampleSize_withoutStatus_Normal,
                    NumOfBlocks = ra3100.RA3100RecordParameter.MemRecordParameter.BlockNum,
                    BlockSamplePoints = (BinaryDataHeader.MemoryBlockSamplePoints)ra3100.RA3100RecordParameter.MemRecordParameter.BlockSampleSize,
                    // RecordActive 2 is the endless memory recording, which reuses the blocks in turn (RA3100MemStatus).
                    EndlessMode = ra3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2 ? BinaryDataHeader.OnOff.ON : BinaryDataHeader.OnOff.OFF
                };

                // PreTriggerPosition is truncated to an int and written as a percentage.
                BinaryDataHeader.ValueType preTriggerPosition = new BinaryDataHeader.ValueType()
                {
                    Unit = "%",
                    Value = (int)ra3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition
                };
                memoryInfo.PreTriggerPosition = preTriggerPosition;

                // RecordedBlocks is null when Header.txt lists no blocks, and FirstBlockNo is then
                // 0.
                var (recordedBlock, firstBlockNo) = await MemoryBolocksConstaraction(ra3100, directoryPath);
                memoryInfo.RecordedBlocks = recordedBlock;
                memoryInfo.FirstBlockNo = firstBlockNo;

                BinaryDataHeader.BinaryInfo binaryInfo = new BinaryDataHeader.BinaryInfo()
                {
                    OneSampleFormat = MakeOneSampleFormat(ra3100, RecordType.Memory)
                };
                memoryInfo.BinaryInfo = binaryInfo;

                xmlRoot.MemoryInfo = memoryInfo;
            }
        }

        /// <summary>
        /// Reads Memory\Header.txt and returns one entry per recorded block plus the one-based
        /// number of the block with the smallest TotalSampleCountAtTriggerPoint. That block is
        /// taken as the first.
        /// </summary>
        private async Task<(BinaryDataHeader.Block[], int)> MemoryBolocksConstaraction(RA3100Structure ra3100, string directoryPath)
        {
            StorageFolder memoryFolder = await StorageFolder.GetFolderFromPathAsync(directoryPath + @"\Memory");
            Profile headerFile = new Profile();
            StorageFile file = await memoryFolder.GetFileAsync("Header.txt");
            await headerFile.Open(file);

            // RecordBlockNumber defaults to 0, in which case the loop never runs and (null, 0) is
            // returned.
            int recordBlockNumber = headerFile.GetProfileIntValue("MemoryRecordHeader", "RecordBlockNumber", 0);

            List<BinaryDataHeader.Block> blockList = new List<BinaryDataHeader.Block>();
            int firstBlockNo = 0;
            int firstBlockIndex = 0;
            // Scans sections Block0 up to Block{RecordBlockNumber}, one more index than the
            // expected count, so a single missing section can be skipped. It stops as soon as
            // RecordBlockNumber blocks have been found.
            for (int i = 0; blockList.Count < recordBlockNumber && i < recordBlockNumber + 1; i++)
            {
                if (headerFile.CheckContainsSection("Block" + i))
                {
                    BinaryDataHeader.Block info = new BinaryDataHeader.Block();
                    // Block numbers are the section index plus one, so Block0 is written as block
                    // 1. Gaps in the section numbering remain as gaps.
                    info.No = i + 1;
                    info.SampleCount = headerFile.GetProfileULongValue("Block" + i, "SamplingCount", 0);
                    info.TriggerPoint = headerFile.GetProfileULongValue("Block" + i, "TriggerPoint", 0);
                    info.TotalSampleCountAtTriggerPoint = headerFile.GetProfileULongValue("Block" + i, "TotalSampleCountAtTriggerPoint", 0);
                    blockList.Add(info);
                    // Keeps the block with the smallest trigger-time total sample count. Ties keep
                    // the earlier one. For example, totals of 500, 100 and 300 in Block0 to Block2
                    // give firstBlockNo 2.
                    if (blockList.Count == 1 || blockList[blockList.Count - 1].TotalSampleCountAtTriggerPoint < blockList[firstBlockIndex].TotalSampleCountAtTriggerPoint)
                    {
                        firstBlockNo = info.No;
                        firstBlockIndex = blockList.Count - 1;
                    }
                }
            }

            if (blockList.Count == 0)
            {
                return (null, 0);
            }
            return (blockList.ToArray(), firstBlockNo);
        }

        /// <summary>
        /// Picks the data type and status flag for each recording type so the column list matches
        /// that type's OneSampleSize: Printer is NormalAndPP with status, SSD uses its configured
        /// type with status, and Memory is Normal without status. Any other type gives an empty
        /// string.
        /// </summary>
        private string MakeOneSampleFormat(RA3100Structure ra3100, RecordType recordType)
        {
            switch (recordType)
            {
                case RecordType.Printer:
                    return MakeOneSampleFormat(ra3100, BinaryDataHeader.RecordDataType.NormalAndPP, true);
                case RecordType.SSD:
                    return MakeOneSampleFormat(ra3100, (BinaryDataHeader.RecordDataType)ra3100.RA3100RecordParameter.SSDRecordParameter.DataType, true);
                case RecordType.Memory:
                    return MakeOneSampleFormat(ra3100, BinaryDataHeader.RecordDataType.Normal, false);
            }
            return string.Empty;
        }

        /// <summary>
        /// Lists the sample's columns in slot order as bracketed labels built by MakeChNumberText
        /// from the one-based slot number and the view channel number. Only Inserted and
        /// NewInserted slots contribute. When addStatus is set, "[Status]" is appended last.
        /// </summary>
        private string MakeOneSampleFormat(RA3100Structure ra3100, BinaryDataHeader.RecordDataType dataType, bool addStatus)
        {
            StringBuilder sb = new StringBuilder(30);

            foreach (Slot slot in ra3100.Slot)
            {
                if (slot.Status == Slot.SlotStatus.Inserted ||
                    slot.Status == Slot.SlotStatus.NewInserted)
                {
                    switch (slot.Module.Name)
                    {
                        case "RA30-105":
                            // RA30-105 lists its first two channels together when either is
                            // active. In NormalAndPP data it then adds a " Flag" column for each,
                            // giving ch1, ch2, ch1 Flag, ch2 Flag.
                            var ra30_105_Ch1 = slot.Module.Channels[0];
                            var ra30_105_Ch2 = slot.Module.Channels[1];
                            if (ra30_105_Ch1.Active || ra30_105_Ch2.Active)
                            {
                                sb.Append("[");
                                sb.Append(Modules.Channel.MakeChNumberText((ra30_105_Ch1.SlotNo + 1).ToString(), ra30_105_Ch1.ChNoForView)).Append("]");

                                sb.Append("[");
                                sb.Append(Modules.Channel.MakeChNumberText((ra30_105_Ch2.SlotNo + 1).ToString(), ra30_105_Ch2.ChNoForView)).Append("]");
                            }

                            if (dataType == BinaryDataHeader.RecordDataType.NormalAndPP && (ra30_105_Ch1.Active || ra30_105_Ch2.Active))
                            {
                                sb.Append("[");
                                sb.Append(Modules.Channel.MakeChNumberText((ra30_105_Ch1.SlotNo + 1).ToString(), ra30_105_Ch1.ChNoForView)).Append(" Flag]");

                                sb.Append("[");
                                sb.Append(Modules.Channel.MakeChNumberText((ra30_105_Ch2.SlotNo + 1).ToString(), ra30_105_Ch2.ChNoForView)).Append(" Flag]");
                            }
                            break;
                        // RA30-112 adds no columns.
                        case "RA30-112":
                            break;
                        default:
                            // Each active channel gives "[T]" in Normal data, or "[T Min][T Max]"
                            // in NormalAndPP data, where T is its label. Inactive channels add
                            // nothing.
                            foreach (Modules.Channel ch in slot.Module.Channels)
                            {
                                if (ch.Active)
                                {
                                    var text = Modules.Channel.MakeChNumberText((ch.SlotNo + 1).ToString(), ch.ChNoForView);
                                    if (dataType == BinaryDataHeader.RecordDataType.NormalAndPP)
                                    {
                                        sb.Append("[").Append(text).Append(" Min][").Append(text).Append(" Max]");
                                    }
                                    else
                                    {
                                        sb.Append("[").Append(text).Append("]");
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            if (addStatus)
            {
                sb.Append("[Status]");
            }
            return sb.ToString();
        }

        /// <summary>
        /// MemoryTrigger is always written, even when the mode is Off. The individual triggers are
        /// listed only when the mode is something other than Off.
        /// </summary>
        private void TriggerInfoConstaraction(BinaryDataHeader.Record xmlRoot, RA3100Structure ra3100)
        {
            BinaryDataHeader.TriggerSetting triggerSetting = new BinaryDataHeader.TriggerSetting();
            BinaryDataHeader.MemoryTrigger memoryTrigger = new BinaryDataHeader.MemoryTrigger();
            triggerSetting.MemoryTrigger = memoryTrigger;
            memoryTrigger.MemoryTriggerMode = (BinaryDataHeader.MemoryTriggerMode)ra3100.RA3100TriggerParameter.MemoryTrigger.Mode;
            if (memoryTrigger.MemoryTriggerMode != BinaryDataHeader.MemoryTriggerMode.Off)
            {
                memoryTrigger.Triggers = MemoryTriggersConstaraction(ra3100);
            }
            xmlRoot.TriggerSetting = triggerSetting;
        }

        /// <summary>
        /// Trigger numbers follow the entry's position in MemoryTriggerChes plus one, so skipped
        /// entries leave gaps. For example, active entries at indexes 0 and 2 become triggers 1 and
        /// 3.
        /// </summary>
        private BinaryDataHeader.Trigger[] MemoryTriggersConstaraction(RA3100Structure ra3100)
        {
            List<BinaryDataHeader.Trigger> triggerList = new List<BinaryDataHeader.Trigger>();
            MemoryTrigger memoryTrigger = ra3100.RA3100TriggerParameter.MemoryTrigger;
            for (int i = 0; i < memoryTrigger.MemoryTriggerChes.Length; i++)
            {
                BinaryDataHeader.Trigger trigger = MemoryTriggerConstaraction(ra3100.Slot, memoryTrigger.MemoryTriggerChes[i], i + 1);
                if (trigger != null)
                {
                    triggerList.Add(trigger);
                }
            }
            return triggerList.ToArray();
        }

        /// <summary>
        /// Returns null when the entry is inactive or its slot is not Inserted or NewInserted, and
        /// the caller drops it. AnalogSolot indexes the slot array for both logic and analog
        /// triggers.
        /// </summary>
        private BinaryDataHeader.Trigger MemoryTriggerConstaraction(Slot[] slots, MemoryTriggerCh memoryTriggerCh, int no)
        {
            BinaryDataHeader.Trigger trigger = null;
            if (memoryTriggerCh.Active)
            {
                int slotNo = memoryTriggerCh.AnalogSolot;
                switch (slots[slotNo].Status)
                {
                    case Slot.SlotStatus.Inserted:
                    case Slot.SlotStatus.NewInserted:
                        trigger = new BinaryDataHeader.Trigger();
                        trigger.No = no;
                        BinaryDataHeader.ChannelRef channelRef = new BinaryDataHeader.ChannelRef();
                        trigger.ChannelRef = channelRef;
                        channelRef.SlotNo = (slotNo + 1).ToString();
                        // A Type 5 module picks its channel by LogicChannel and writes a detection
                        // mode plus an 8-bit pattern. Every other module type picks its channel by
                        // AnalogChannel and writes thresholds.
                        switch (slots[slotNo].Module.Type)
                        {
                            case 5:
                                Modules.Channel logicCh = slots[slotNo].Module.Channels[memoryTriggerCh.LogicChannel];
                                channelRef.ChNo = logicCh.ChNoForView;
                                channelRef.Name = logicCh.Name;
                                BinaryDataHeader.ModuleTypeSpecificLogic modelSpecific = new BinaryDataHeader.ModuleTypeSpecificLogic();
                                trigger.ModuleTypeSpecific = modelSpecific;
                                modelSpecific.Detection = (BinaryDataHeader.TriggerLogicDetection)memoryTriggerCh.LogicMode;
                                modelSpecific.BitPattern = BitPatternConstaraction(memoryTriggerCh.LogicBitActive, memoryTriggerCh.LogicBitPattern);
                                break;
                            default:
                                Modules.Channel analogCh = slots[slotNo].Module.Channels[memoryTriggerCh.AnalogChannel];
                                channelRef.ChNo = analogCh.ChNoForView;
                                channelRef.Name = analogCh.Name;
                                BinaryDataHeader.ModuleTypeSpecificAnalog analogModelSpecific = new BinaryDataHeader.ModuleTypeSpecificAnalog();
                                trigger.ModuleTypeSpecific = analogModelSpecific;
                                // On a channel with WaveInversion set, Up and Down detection are
                                // swapped by GetMemoryTriggerChAnalogType.
                                analogModelSpecific.Detection = (BinaryDataHeader.TriggerAnalogDetection)GetMemoryTriggerChAnalogType(memoryTriggerCh, analogCh);
                                // Threshold AD counts are converted into the channel's analog
                                // value and written with its UnitText.
                                BinaryDataHeader.Threshold threshold = new BinaryDataHeader.Threshold()
                                {
                                    Unit = analogCh.UnitText,
                                    Value = CalConvertedValue(memoryTriggerCh.AnalogLowerThreshold, analogCh)
                                };
                                analogModelSpecific.LowerThreshold = threshold;
                                // Up and Down detection use a single level, so the same Threshold
                                // object fills both Lower and Upper. Any other detection reads
                                // AnalogUpperThreshold as well.
                                switch (analogModelSpecific.Detection)
                                {
                                    case BinaryDataHeader.TriggerAnalogDetection.Up:
                                    case BinaryDataHeader.TriggerAnalogDetection.Down:
                                        analogModelSpecific.UpperThreshold = threshold;
                                        break;
                                    default:
                                        threshold = new BinaryDataHeader.Threshold()
                                        {
                                            Unit = analogCh.UnitText,
                                            Value = CalConvertedValue(memoryTriggerCh.AnalogUpperThreshold, analogCh)
                                        };
                                        analogModelSpecific.UpperThreshold = threshold;
                                        // With WaveInversion set, the two levels trade places, so
                                        // Lower holds the value read from AnalogUpperThreshold and
                                        // Upper the one from AnalogLowerThreshold.
                                        if (analogCh.WaveInversion)
                                        {
                                            analogModelSpecific.UpperThreshold = analogModelSpecific.LowerThreshold;
                                            analogModelSpecific.LowerThreshold = threshold;
                                        }
                                        break;
                                }
                                break;
                        }
                        // FilterTime is written in microseconds for every trigger that is emitted.
                        BinaryDataHeader.ValueType filter = new BinaryDataHeader.ValueType();
                        filter.Value = memoryTriggerCh.FilterTime;
                        filter.Unit = "μs";
                        trigger.Filter = filter;
                        break;
                }
            }
            return trigger;
        }

        /// <summary>
        /// Maps exactly eight bits to CH1 through CH8. Both arrays need at least eight elements, or
        /// indexing throws.
        /// </summary>
        private BinaryDataHeader.BitPattern BitPatternConstaraction(bool[] bitActive, bool[] bitPattern)
        {
            return new BinaryDataHeader.BitPattern()
            {
                CH1 = GetBitPatternState(bitActive[0], bitPattern[0]),
                CH2 = GetBitPatternState(bitActive[1], bitPattern[1]),
                CH3 = GetBitPatternState(bitActive[2], bitPattern[2]),
                CH4 = GetBitPatternState(bitActive[3], bitPattern[3]),
                CH5 = GetBitPatternState(bitActive[4], bitPattern[4]),
                CH6 = GetBitPatternState(bitActive[5], bitPattern[5]),
                CH7 = GetBitPatternState(bitActive[6], bitPattern[6]),
                CH8 = GetBitPatternState(bitActive[7], bitPattern[7]),
            };
        }

        /// <summary>
        /// Sums ByteWidth over every slot in ra3100.Slot, whatever its Status. Type 5 modules count
        /// all their channels when channel 0 or 1 is active. Other modules count only active
        /// channels. For example, a Type 5 module with two 2-byte channels and channel 0 on, plus
        /// four 2-byte analog channels with three on, gives 4 + 6 = 10.
        /// </summary>
        private int CalcSamplingDataSizeWithoutStatus(RA3100Structure ra3100)
        {
            int sampleSize = 0;
            for (int slotNo = 0; slotNo < ra3100.Slot.Length; slotNo++)
            {
                for (int chNo = 0; chNo < ra3100.Slot[slotNo].Module.ChannelNum; chNo++)
                {
                    if (ra3100.Slot[slotNo].Module.Type == 5)
                    {
                        if (ra3100.Slot[slotNo].Module.Channels[0].Active || ra3100.Slot[slotNo].Module.Channels[1].Active)
                        {
                            sampleSize += ra3100.Slot[slotNo].Module.Channels[chNo].ByteWidth;
                        }
                    }
                    else if (ra3100.Slot[slotNo].Module.Channels[chNo].Active)
                    {
                        sampleSize += ra3100.Slot[slotNo].Module.Channels[chNo].ByteWidth;
                    }
                }
            }
            return sampleSize;
        }

        /// <summary>
        /// An inactive bit is Don whatever its pattern. An active bit is High when its pattern is
        /// true and Low when false.
        /// </summary>
        private BinaryDataHeader.BitPatternState GetBitPatternState(bool active, bool pattern)
        {
            return active ? pattern ? BinaryDataHeader.BitPatternState.High : BinaryDataHeader.BitPatternState.Low : BinaryDataHeader.BitPatternState.Don;
        }

        /// <summary>
        /// Turns a raw AD count into the channel's analog value through ADCountToAnalog, so trigger
        /// levels match the channel's scaling.
        /// </summary>
        private double CalConvertedValue(int adCount, Modules.Channel channel)
        {
            return channel.ADCountToAnalog(adCount);
        }

        /// <summary>
        /// Only Up and Down are affected by inversion. Every other analog trigger type passes
        /// through unchanged.
        /// </summary>
        private MemoryTriggerCh.AnalogTypeEnum GetMemoryTriggerChAnalogType(MemoryTriggerCh triggerCh, Modules.Channel channel)
        {
            if (channel.WaveInversion)
            {
                switch (triggerCh.AnalogType)
                {
                    case MemoryTriggerCh.AnalogTypeEnum.Up: return MemoryTriggerCh.AnalogTypeEnum.Down;
                    case MemoryTriggerCh.AnalogTypeEnum.Down: return MemoryTriggerCh.AnalogTypeEnum.Up;
                    default: return triggerCh.AnalogType;
                }
            }
            return triggerCh.AnalogType;
        }

        /// <summary>
        /// A user-defined sampling time is written as its UserSamplingTime followed by "ns", for
        /// example 500 gives "500ns".
        /// </summary>
        private string GetSamplingCycle(SamplingTime samplingTime)
        {
            if (samplingTime.Value == SamplingTime.SamplingTimeSelect.USER)
            {
                return samplingTime.UserSamplingTime.ToString() + "ns";
            }

            // Every other choice is cast to SamplingCycle by its number, and the XmlEnum name of
            // that member is returned. Each reachable value must be a named member carrying an
            // XmlEnumAttribute, or the [0] indexing throws.
            BinaryDataHeader.SamplingCycle samplingCycle = (BinaryDataHeader.SamplingCycle)samplingTime.Value;
            var info = typeof(BinaryDataHeader.SamplingCycle).GetMember(samplingCycle.ToString());
            var attributes = info[0].GetCustomAttributes(typeof(System.Xml.Serialization.XmlEnumAttribute), false);
            var att = (System.Xml.Serialization.XmlEnumAttribute)attributes[0];
            return att.Name;
        }

        /// <summary>
        /// The single Record this instance builds. DataConstraction fills it and OutputFile
        /// serializes it.
        /// </summary>
        private BinaryDataHeader.Record xmlRoot = new BinaryDataHeader.Record();
    }
}
