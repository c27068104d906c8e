/*
 * Checks that INIFile reads the RAUpdater.ini placed beside the test assembly and returns each
 * value as text, which the caller then parses as hex, decimal or boolean. Lookups that find
 * nothing return the default the caller supplied.
 */
using System;
using System.IO;
using RAUpdater;
using Xunit;

namespace RAUpdater.Tests
{
    public class INIFileTests
    {
        [Fact]
        public void ReadsTheUpdatersOwnIni_AnyCase_DefaultWhenMissing()
        {
            // The path is built from AppContext.BaseDirectory, so the ini must be copied to the
            // test output folder for these asserts to pass.
            INIFile ini = new INIFile(Path.Combine(AppContext.BaseDirectory, "RAUpdater.ini"));

            Assert.Equal("C:\\AND\\RA\\", ini.GetValue("Parameter", "RAFolder", "x"));
            // GetValue only returns the string. Parsing it in base 16 with Convert.ToUInt32 is
            // left to the caller, as it is for the base-10 and boolean reads below.
            Assert.Equal(0x1872u, Convert.ToUInt32(ini.GetValue("Parameter", "ANDVenderID", "x"), 16));
            Assert.Equal(9u, Convert.ToUInt32(ini.GetValue("Parameter", "MaxSlot", "x"), 10));
            Assert.Equal(0x0dbc0014u, Convert.ToUInt32(ini.GetValue("TemporaryValue", "PrinterInternalDevID", "x"), 16));
            Assert.True(Convert.ToBoolean(ini.GetValue("UpdateFunction", "UpdatePrinterFPGA", "false")));
            // The key UpdatePrinterFPGA is true in UpdateFunction but false here, so a key's value
            // depends on the section it is read from.
            Assert.False(Convert.ToBoolean(ini.GetValue("ModuleUpdateFunction", "UpdatePrinterFPGA", "x")));
            Assert.True(Convert.ToBoolean(ini.GetValue("ModuleUpdateFunction", "UpdateModuleFPGA", "x")));
            // Names match in any case; a missing key, section or file gives the default.
            Assert.Equal("C:\\AND\\RA\\", ini.GetValue("PARAMETER", "rafolder", "x"));
            Assert.Equal("***", ini.GetValue("Parameter", "NoSuchKey", "***"));
            Assert.Equal("***", ini.GetValue("NoSuchSection", "RAFolder", "***"));
            // Constructing an INIFile on a path that does not exist does not throw; the lookup
            // simply returns the default.
            Assert.Equal("***", new INIFile(Path.Combine(AppContext.BaseDirectory, "none.ini")).GetValue("Parameter", "RAFolder", "***"));
        }
    }
}
