using System.Globalization;
using Omniace.Modules;
using Omniace.ViewModels;
using Xunit;

namespace Omniace.Tests
{
    // The conversion list's row: a value typed into a cell is parsed and written to the channel's
    // conversion setting.
    public class ChannelConvertValueTests
    {
        [Fact]
        public void ClearedOrPartlyTypedCell_KeepsTheStoredGainAndOffset()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // A setting not linked back to its channel keeps the scale recalculation, which reads
            // the WinRT brushes in Constant, out of the test.
            var channel = new ModuleRA30_104Channel { ConversionSetting = new ConversionSetting() };
            channel.ConversionSetting.ConversionType = ConversionSetting.ConversionTypeEnum.Correnction;
            var row = new ChannelConvertValue { Channel = channel };

            row.Convert1After = "2.5";
            row.Convert2After = "-1";
            row.Convert1After = "";
            row.Convert2After = "-";

            Assert.Equal(2.5f, channel.ConversionSetting.ConversionGain);
            Assert.Equal(-1f, channel.ConversionSetting.ConversionOffset);
        }
    }
}
