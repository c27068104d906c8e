using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Omniace.Models;
using Omniace.ViewModels;
using Xunit;
using static Omniace.Models.ComRACentral;

namespace Omniace.Tests
{
    // The remote controller's set commands: UICmdReceiveCallback splits the parameters and answers
    // NAK with the failing column when a check refuses them.
    public class UICommandCheckTests
    {
        [Fact]
        public void FeedSetting_AcceptsZeroToHundredOrBlank()
        {
            Assert.True(MainPageViewModel.UICommandFeedSettingCheck(new[] { "100" }).check);
            Assert.True(MainPageViewModel.UICommandFeedSettingCheck(new[] { "" }).check);
            Assert.Equal((false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0), MainPageViewModel.UICommandFeedSettingCheck(new[] { "101" }));
            Assert.Equal((false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0), MainPageViewModel.UICommandFeedSettingCheck(new[] { "x" }));
        }

        [Fact]
        public void FtpServerSetting_NamesTheColumnOutOfRange()
        {
            Assert.True(MainPageViewModel.UICommandFtpServerSettingCheck(new[] { "1", "" }).boolResult);
            Assert.Equal((false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1), MainPageViewModel.UICommandFtpServerSettingCheck(new[] { "0", "2" }));
        }

        [Fact]
        public void ChangedDataFormat_WantsAllThreeParameters()
        {
            Assert.Equal((false, UICommandMode.NAK, UICommandErr.ParamNumOver, "", -1), MainPageViewModel.UICommandChangedDataFormatCheck(new[] { "1", "0" }));
            Assert.True(MainPageViewModel.UICommandChangedDataFormatCheck(new[] { "1", "", "0" }).boolResult);
        }

        [Fact]
        public async Task PrintSetting_SetsEveryGridPatternTheCheckAccepts()
        {
            var viewModel = (MainPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MainPageViewModel));

            // S36 ,,,N: from 4 down to 0, so each pattern differs from the one before it.
            for (int pattern = 4; pattern >= 0; pattern--)
            {
                var param = new[] { "", "", "", pattern.ToString() };
                Assert.True(MainPageViewModel.UICommandPrintSettingCheck(param, null).check);
                await MainPageViewModel.UICommandPrintSetting(param, null, null, viewModel);
                Assert.Equal((RAPrinter.GridPatterTypeEnum)pattern, viewModel.PrintGridPatternMonitor);
                Assert.Equal(pattern.ToString(), MainPageViewModel.UIGetCommandPrintSetting(new string[0], null, viewModel).res.Split(',')[3]);
            }
        }

        [Fact]
        public void ChannelChecks_RefuseAllSlotsWithALetteredChannel()
        {
            // S30/S32 F,A: "F" (every slot) has no single module to hold channel A.
            Assert.Equal((false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1), Omniace.Modules.Channel.UICommandChDisplaySettingCheck(new[] { "F", "A" }, null, null));
            Assert.Equal((false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 1), Omniace.Modules.Channel.UICommandChConversionSettingCheck(new[] { "F", "C" }, null));
        }

        [Fact]
        public void RecordProhibited_HoldsWhileAnyScreenHoldsIt()
        {
            ComRACentral central = new ComRACentral();

            Assert.Equal(1, central.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 1));
            Assert.Equal(1, central.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.PDF, 1));
            Assert.Equal(1, central.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 0));
            Assert.Equal(0, central.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.PDF, 0));
        }
    }
}
