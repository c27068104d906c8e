using System;
using System.IO;
using RAUpdater;
using Xunit;

namespace RAUpdater.Tests
{
    public class INIFileTests
    {
        [Fact]
        public void ReadsTheUpdatersOwnIni()
        {
            INIFile ini = new INIFile(Path.Combine(AppContext.BaseDirectory, "RAUpdater.ini"));

            Assert.Equal("C:\\AND\\RA\\", ini.GetValue("Parameter", "RAFolder", "x"));
            Assert.Equal(0x1872u, Convert.ToUInt32(ini.GetValue("Parameter", "ANDVenderID", "x"), 16));
            Assert.Equal(9u, Convert.ToUInt32(ini.GetValue("Parameter", "MaxSlot", "x"), 10));
            Assert.Equal(0x0dbc0014u, Convert.ToUInt32(ini.GetValue("TemporaryValue", "PrinterInternalDevID", "x"), 16));
            Assert.True(Convert.ToBoolean(ini.GetValue("UpdateFunction", "UpdatePrinterFPGA", "false")));
            Assert.False(Convert.ToBoolean(ini.GetValue("ModuleUpdateFunction", "UpdatePrinterFPGA", "x")));
            Assert.True(Convert.ToBoolean(ini.GetValue("ModuleUpdateFunction", "UpdateModuleFPGA", "x")));
        }

        [Fact]
        public void MatchesAnyCase_AndGivesTheDefaultForMissingKeySectionOrFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "; RAPrinter.ini\r\n[SOCKET]\r\nCMD_SOCKET_PORT_NUMBER = 6000 \r\n[Printer]\r\nDEVICE_ID_INTERNAL=0dbc0014\r\n");
            try
            {
                INIFile ini = new INIFile(path);

                Assert.Equal("6000", ini.GetValue("Socket", "cmd_socket_port_number", "***"));
                Assert.Equal("0dbc0014", ini.GetValue("PRINTER", "DEVICE_ID_INTERNAL", "***"));
                Assert.Equal("***", ini.GetValue("PRINTER", "CMD_SOCKET_PORT_NUMBER", "***"));
                Assert.Equal("***", ini.GetValue("Version", "Major", "***"));
                Assert.Equal("***", new INIFile(path + ".none").GetValue("Socket", "CntPortNumber", "***"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
