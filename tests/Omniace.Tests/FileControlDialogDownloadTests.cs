using System;
using System.Reflection;
using System.Text;
using Omniace.UserControls;
using Xunit;

namespace Omniace.Tests
{
    // The download (WindowsFileCopy) dates the downloaded copy through the viewer service's V01
    // command: a PowerShell script whose path is a quoted literal, sent as -EncodedCommand.
    public class FileControlDialogDownloadTests
    {
        private static string Call(string name, string arg) =>
            (string)typeof(UctlSettingFileControlDialog).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { arg });

        [Fact]
        public void TimestampCommand_QuotesThePathAndEncodesTheScript()
        {
            string literal = Call("ToPowerShellLiteral", @"D:\Record\O'Brien $x`");
            Assert.Equal(@"'D:\Record\O''Brien $x`'", literal);

            string script = "(Get-Item -LiteralPath " + literal + ").LastWriteTime = Get-Date '2024-03-05 14:07:09'";
            string line = Call("ToPowerShellCommandLine", script);
            const string prefix = "powershell -NoProfile -EncodedCommand ";
            Assert.StartsWith(prefix, line);
            Assert.Equal(script, Encoding.Unicode.GetString(Convert.FromBase64String(line.Substring(prefix.Length))));
        }
    }
}
