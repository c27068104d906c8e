using System.IO;
using System.Xml.Serialization;
using BinaryDataHeader;
using Xunit;

namespace BinaryDataHeader.Tests
{
    public class RecordXmlTests
    {
        static Record RoundTrip(Record record)
        {
            var serializer = new XmlSerializer(typeof(Record));
            using var stream = new MemoryStream();
            serializer.Serialize(stream, record);
            stream.Position = 0;
            return (Record)serializer.Deserialize(stream);
        }

        [Fact]
        public void RecordWithOneSlotAndChannelReadsBackAsWritten()
        {
            var record = new Record
            {
                RecordInfo = new RecordInfo { SerialNumber = "SN-0001", RecordTitle = "title" },
                ChInfo = new ChInfo
                {
                    Slots = new Slot[]
                    {
                        new MeasurementModule
                        {
                            No = 3, Module = "RA30-101",
                            Channels = new[] { new Channel { No = "1", Name = "CH1", Active = OnOff.ON } },
                        },
                    },
                },
            };

            var read = RoundTrip(record);

            Assert.Equal("SN-0001", read.RecordInfo.SerialNumber);
            Assert.Equal("title", read.RecordInfo.RecordTitle);
            var slot = Assert.IsType<MeasurementModule>(Assert.Single(read.ChInfo.Slots));
            Assert.Equal(3, slot.No);
            Assert.Equal("RA30-101", slot.Module);
            var channel = Assert.Single(slot.Channels);
            Assert.Equal("1", channel.No);
            Assert.Equal("CH1", channel.Name);
            Assert.Equal(OnOff.ON, channel.Active);
        }
    }
}
