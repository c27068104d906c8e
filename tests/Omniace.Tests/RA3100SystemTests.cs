using Omniace.Converters;
using Omniace.Models;
using UwpGBM;
using Xunit;

namespace Omniace.Tests
{
    // ComRACentral's GBM timer hands the device's system words to RA3100System; the connection
    // screen shows the serial settings by their descriptions, and listeners hear only of changes.
    public class RA3100SystemTests
    {
        [Fact]
        public void SystemWords_ReachTheConnectionSettings_AndOnlyAChangeNotifies()
        {
            RA3100System system = new RA3100System();
            int updates = 0;
            system.UpdateEvent += (s, e) => updates++;
            // Words: COM open, baud, data length, parity, stop, flow, delimiter, timeout, buzzer,
            // TRIG key, auto delete.
            GBMSampleDataArray<int> words = new GBMSampleDataArray<int>(1, 11, 1);
            words.dVal[1] = 5;
            words.dVal[2] = 1;
            words.dVal[4] = 1;
            words.dVal[8] = 2;
            words.dVal[9] = 1;

            system.Update(words);
            system.Update(words);

            Assert.Equal(1, updates);
            Assert.Equal("9600", Enum2TextConverter.GetEnumDescription(system.COMParameter.COMBaudRate));
            Assert.Equal("8bit", Enum2TextConverter.GetEnumDescription(system.COMParameter.COMDataLength));
            Assert.Equal("2bit", Enum2TextConverter.GetEnumDescription(system.COMParameter.COMStop));
            Assert.True(system.BuzzerActive);
            Assert.Equal(RA3100System.TrigKeyAssignmentEnum.Feed, system.TrigKeyAssignment);
            Assert.False(system.AutoDelete);

            words.dVal[10] = 1;
            system.Update(words);

            Assert.Equal(2, updates);
            Assert.True(system.AutoDelete);
        }
    }
}
