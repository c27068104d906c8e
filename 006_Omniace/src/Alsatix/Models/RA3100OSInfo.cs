/*
 * Decodes one sampled byte buffer into a snapshot of an operating system's settings and status:
 * edition and version text, computer name, time zone, display and language codes, IPv4 network
 * settings, disk health values and a serial number. Update reads every value from the dVal array
 * at offsets held in Constant.GBMStructure.GBMOSInfo, so the properties reflect only the buffer
 * from the last call and keep their defaults before the first one. Single bytes are widened to
 * integers, four-byte addresses are reversed before becoming IPAddress values, and 64-byte fields
 * are read as ASCII. Three nested enums attach Description strings to numeric brightness, language
 * and display-timeout codes.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.ComponentModel;
using UwpGBM;
using System.Linq;
using System.Net;
using System.Text;
using System.Resources;

namespace Omniace.Models
{
    public class RA3100OSInfo
    {

        /// <summary>
        /// All setters are private, so Update is the only way these values change.
        /// </summary>
        public int OSReStartStatus { get; private set; }
        public string OSEdition { get; private set; }
        public string OSVer { get; private set; }
        public string OSBuild { get; private set; }
        public string ComputerName { get; private set; }
        public string TimeZone { get; private set; }
        public int DaylightSavingTime { get; private set; }
        public int Language { get; private set; }
        public int Brightness { get; private set; }
        public int TurnOffDisplay { get; private set; }
        public int IPAddressDHCP { get; private set; }
        public IPAddress IPAddress { get; private set; }
        public IPAddress SubNetMask { get; private set; }
        public IPAddress DefaultGateway { get; private set; }
        public int DNSDHCP { get; private set; }
        public IPAddress PrferredDNSAddr { get; private set; }
        public IPAddress AlternateDNSAddr { get; private set; }
        public int COMNumber { get; private set; }
        public uint OSDiskHealth { get; private set; }
        public uint OSDiskWearout { get; private set; }
        public uint DataDiskHealth { get; private set; }
        public uint DataDiskWearout { get; private set; }
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Nothing is validated: a single-byte offset past the end of dVal throws, while Skip and
        /// Take quietly return fewer bytes. Properties assigned before an exception keep their new
        /// values, so a failed call can leave a mix of old and new data.
        /// </summary>
        public void Update(GBMSampleDataArray<byte> gBMSampleData)
        {
            OSReStartStatus = Convert.ToInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.OSReStartStatus]);
            // These three strings keep all 64 characters, including any trailing NUL padding. The
            // fields below are cut at the first NUL instead.
            OSEdition = Encoding.ASCII.GetString(gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.OSEdition).Take(64).ToArray());
            OSVer = Encoding.ASCII.GetString(gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.OSVer).Take(64).ToArray());
            OSBuild = Encoding.ASCII.GetString(gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.OSBuild).Take(64).ToArray());


            // Each ToArray call makes a new array, so the in-place reversals below never change
            // dVal.
            byte[] tmpByteArray;
            var strtmp01 = Encoding.ASCII.GetString(gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.ComputerName).Take(64).ToArray());
            // The text is cut at the first NUL, so "PC01\0\0..." becomes "PC01". If the 64 bytes
            // contain no NUL, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
            ComputerName = strtmp01.Substring(0, strtmp01.IndexOf('\0'));

            var tmpstr02 = Encoding.ASCII.GetString(gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.TimeZone).Take(64).ToArray());
            TimeZone = tmpstr02.Substring(0, tmpstr02.IndexOf('\0'));
            // Each of these is a single byte, so it is always between 0 and 255.
            DaylightSavingTime = Convert.ToInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.DaylightSavingTime]);
            Language = Convert.ToInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.Language]);
            Brightness = Convert.ToInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.Brightness]);
            // This is the only four-byte integer here. BitConverter uses the machine's byte order
            // and throws if fewer than four bytes remain after the offset.
            TurnOffDisplay = BitConverter.ToInt32(gBMSampleData.dVal, Constant.GBMStructure.GBMOSInfo.TurnOffDisplay);
            IPAddressDHCP = Convert.ToInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.IPAddressDHCP]);
            // The buffer holds the least significant byte first, and IPAddress expects network
            // order. For example, bytes 01 00 A8 C0 reverse to C0 A8 00 01, which gives
            // 192.168.0.1. If fewer than four bytes are taken, the IPAddress constructor throws.
            tmpByteArray = gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.IPAddress).Take(sizeof(uint)).ToArray();
            Array.Reverse(tmpByteArray);
            IPAddress = new IPAddress(tmpByteArray);
            tmpByteArray = gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.SubNetMask).Take(sizeof(uint)).ToArray();
            Array.Reverse(tmpByteArray);
            SubNetMask = new IPAddress(tmpByteArray);
            tmpByteArray = gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.DefaultGateway).Take(sizeof(uint)).ToArray();
            Array.Reverse(tmpByteArray);
            DefaultGateway = new IPAddress(tmpByteArray);
            DNSDHCP = Convert.ToInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.DNSDHCP]);
            tmpByteArray = gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.PrferredDNSAddr).Take(sizeof(uint)).ToArray();
            Array.Reverse(tmpByteArray);
            PrferredDNSAddr = new IPAddress(tmpByteArray);
            tmpByteArray = gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.AlternateDNSAddr).Take(sizeof(uint)).ToArray();
            Array.Reverse(tmpByteArray);
            AlternateDNSAddr = new IPAddress(tmpByteArray);
            COMNumber = Convert.ToInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.COMNumber]);
            // The disk values are single bytes widened to uint, so they range from 0 to 255.
            OSDiskHealth = Convert.ToUInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.OSDiskHealth]);
            OSDiskWearout = Convert.ToUInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.OSDiskWearout]);
            DataDiskHealth = Convert.ToUInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.DataDiskHealth]);
            DataDiskWearout = Convert.ToUInt32(gBMSampleData.dVal[Constant.GBMStructure.GBMOSInfo.DataDiskWearout]);
            var tmpstr03 = Encoding.ASCII.GetString(gBMSampleData.dVal.Skip(Constant.GBMStructure.GBMOSInfo.SerialNumber).Take(64).ToArray());
            SerialNumber = tmpstr03.Substring(0, tmpstr03.IndexOf('\0'));
        }

        /// <summary>
        /// Each Description is one more than the member's value: Brightness_50 is 4 and carries
        /// "5".
        /// </summary>
        public enum BrightnessEnum
        {
            [Description("1")]
            Brightness_10 = 0,
            [Description("2")]
            Brightness_20 = 1,
            [Description("3")]
            Brightness_30 = 2,
            [Description("4")]
            Brightness_40 = 3,
            [Description("5")]
            Brightness_50 = 4,
            [Description("6")]
            Brightness_60 = 5,
            [Description("7")]
            Brightness_70 = 6,
            [Description("8")]
            Brightness_80 = 7,
            [Description("9")]
            Brightness_90 = 8,
            [Description("10")]
            Brightness_100 = 9,
        }
        /// <summary>
        /// The values run from 0 to 4. The Description strings are prefixed keys, not culture names
        /// that can be used directly.
        /// </summary>
        public enum LanguageEnum
        {
            [Description("LanguageEnum_ja-JP")]
            ja_JP = 0,
            [Description("LanguageEnum_en-US")]
            en_US = 1,
            [Description("LanguageEnum_ko-KR")]
            ko_KR = 2,
            [Description("LanguageEnum_zh-CH")]
            zh_CN = 3,
            [Description("LanguageEnum_zh-TW")]
            zh_TW = 4,
        }
        /// <summary>
        /// The values are ordinal codes, not minutes: min_10 is 3 and min_60 is 5.
        /// </summary>
        public enum TurnOffDisplayEnum
        {
            [Description("TurnOffDisplayEnum_OFF")]
            OFF = 0,
            [Description("TurnOffDisplayEnum_1min")]
            min_1 = 1,
            [Description("TurnOffDisplayEnum_5min")]
            min_5 = 2,
            [Description("TurnOffDisplayEnum_10min")]
            min_10 = 3,
            [Description("TurnOffDisplayEnum_30min")]
            min_30 = 4,
            [Description("TurnOffDisplayEnum_60min")]
            min_60 = 5,
        }
    }
}
