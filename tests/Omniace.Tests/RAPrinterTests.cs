using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // The built-in printer's used paper length (shown as the used length, reset by the 30 m/200 m dialog,
    // remote command E13 and the test print's end).
    public class RAPrinterTests
    {
        [Fact]
        public void ResetPaperLength_ZeroesUsedLengthAndKeepsStatus()
        {
            var printer = new RAPrinter();
            printer.Status = RAPrinter.PrinterFuncStatus.DeviceFound;
            printer.ResPrinter.PaperLength = 1500;

            printer.ResetPaperLength();

            Assert.Equal(0, printer.ResPrinter.PaperLength);
            Assert.Equal(0, printer.PaperUsedLength);
            Assert.Equal(RAPrinter.PrinterFuncStatus.DeviceFound, printer.Status);
        }

        // A finished record close leaves the printer in DeviceFound (the test print's Closeing and the pen
        // record's stop wait for it) and takes the next close. 225050 is the close that sends no command.
        [Fact]
        public void SetPrintClose_ReturnsToDeviceFoundAndTakesTheNextClose()
        {
            var printer = new RAPrinter();
            for (var i = 0; i < 2; i++)
            {
                printer.Status = RAPrinter.PrinterFuncStatus.Recording;

                printer.SetPrintClose(null, 225050);

                Assert.True(System.Threading.SpinWait.SpinUntil(() => printer.Status == RAPrinter.PrinterFuncStatus.DeviceFound, 5000));
            }
        }
    }
}
