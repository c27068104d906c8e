using System.IO;
using System.Text;
using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // Settings and record header files are read and edited through Profile.
    public class ProfileTests
    {
        public class Version
        {
            public int Major { get; set; } = -1;
            public long Minor { get; set; } = -1;
            public double Rate { get; set; }
            public string Beta { get; set; }
        }

        private static Profile Open(string text)
        {
            Profile profile = new Profile();
            profile.Open(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text))));
            return profile;
        }

        [Fact]
        public void RecordHeader_IsReadBySectionAndKey()
        {
            Profile header = Open("Orphan=1\r\n[Version]\r\nMajor=3\r\nMinor=12 ; build\r\n# comment\r\n; comment\r\nBeta=b\\HSH1\r\n\r\n" +
                                  "[Record]\r\nWindowRec=1\r\n[CommomParameters]\r\nControlMode=2\r\n[Memory]\r\nIsEndlessModeUI=True\r\n");

            Assert.True(RecordDataInfo.GetIsWindowRec(header));
            Assert.Equal((RA3100RecordParameter.ControlModeEnum)2, RecordDataInfo.GetControlMode(header));
            Assert.True(RecordDataInfo.GetMemoryIsEndlessModeUI(header));
            Assert.Equal("b#1", header.GetProfileStringValue("Version", "Beta", ""));
            Assert.False(header.CheckContainsKey("Version", "Orphan"));

            Version version = header.Get<Version>();
            Assert.Equal(3, version.Major);
            Assert.Equal(12L, version.Minor);
            Assert.Equal(0.0, version.Rate); // no key: the constructed value stays
            Assert.Equal("b#1", version.Beta);
        }

        [Fact]
        public void UnreadableValues_FallBackToTheDefault()
        {
            Profile profile = Open("[S]\nInt=x\nBool=1\nEmpty=\nUInt=-1\n");

            Assert.Equal(7, profile.GetProfileIntValue("S", "Int", 7));
            Assert.True(profile.GetProfileBoolValue("S", "Bool", true));
            Assert.Equal(5, profile.GetProfileLongValue("S", "Empty", 5));
            Assert.Equal(9u, profile.GetProfileUIntValue("S", "UInt", 9));
            Assert.Equal("d", profile.GetProfileStringValue("Missing", "Int", "d"));
        }

        [Fact]
        public void SetProfileValue_AddsAndReplaces_AndKeepsCommentCharacters()
        {
            Profile profile = Open("[A]\r\nKey=1\r\n");

            profile.SetProfileValue("A", "Key", "2;#");
            profile.SetProfileValue("A", "New", "3");
            profile.SetProfileValue("B", "Other", "4");

            Assert.Equal("2;#", profile.GetProfileStringValue("A", "Key", ""));
            Assert.Equal(3, profile.GetProfileIntValue("A", "New", 0));
            Assert.Equal(4, profile.GetProfileIntValue("B", "Other", 0));
        }

        [Fact]
        public void SpacedKeys_AreFound_AndAKeyOnAnUnterminatedLastLineIsUpdated()
        {
            Profile profile = Open("[A]\r\nKey = 5\r\nLast=1");

            Assert.Equal(5, profile.GetProfileIntValue("A", "Key", 0));

            profile.SetProfileValue("A", "Last", "2");
            Assert.Equal(2, profile.GetProfileIntValue("A", "Last", 0));
        }
    }
}
