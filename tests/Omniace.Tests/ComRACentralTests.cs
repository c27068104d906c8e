using System.Threading.Tasks;
using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // The device commands: SendCmd reports -1 when it cannot reach the recorder.
    public class ComRACentralTests
    {
        [Fact]
        public async Task SendCmd_BeforeConnect_Fails()
        {
            Assert.Equal(-1, await new ComRACentral().SendCmd(ComRACentral.CommandCode.E05, ",,,,0"));
        }
    }
}
