/*
 * Builds the four channel-description lines for one RA30_113 module slot and fills the matching
 * per-channel fields of a SettingInfo. GetConvert2IntToOnOff first turns the active-channel value
 * into one on/off string per channel. Per-slot range, coupling and filter indices are then read
 * from the module parameter INI file, and each channel's name, conversion type, gain, offset and
 * wave inversion from the GUI parameter INI file. Each index picks a label from the RA30_113 text
 * tables for the output line and a value from the range table for the scaling coefficient. The
 * enums at the top name the numeric codes for module IDs, output format, trigger info option, list
 * separator, decimal symbol and invalid-character handling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Windows.Storage;

namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {
        /// <summary>
        /// Values are set explicitly and skip 10 and 11, so module IDs cannot be treated as a
        /// contiguous index starting at 1.
        /// </summary>
        public enum enumModuleNameID
        {
            RA30_101 = 1,
            RA30_102 = 2,
            RA30_103 = 3,
            RA30_104 = 4,
            RA30_105 = 5,
            RA30_106 = 6,
            RA30_107 = 7,
            RA30_108 = 8,
            RA30_109 = 9,
            RA30_112 = 12,
            RA30_113 = 13
        }

        public enum enumOutputFileFormat
        {
            CSV = 0,
            MDF4 = 1
        }

        public enum enumTriggerInfoOpt
        {
            OptionM = 0,
            OptionPS = 1,
            /// <summary>
            /// OptionNone is -1, outside the 0-based range used by the other two options.
            /// </summary>
            OptionNone = -1
        }

        public enum enumListSeparator
        {
            Comma = 0,
            Semicolon = 1,
            Space = 2,
            Tab = 3
        }

        public enum enumDecimalSymbol
        {
            Period = 0,
            Comma = 1
        }

        public enum enumInvalidCharsMode
        {
            FullWidth = 0,
            Space = 1,
            Delete = 2
        }

        /// <summary>
        /// Async methods cannot take ref parameters, so the channel-active value and setInfo, which
        /// GetConvert2IntToOnOff updates by ref, come back in the tuple with the four channel
        /// lines. Callers must take the returned intActiveChVal, because their own int argument is
        /// passed by value and is not changed.
        /// </summary>
        private static async System.Threading.Tasks.Task<(string[] s, int intActiveChVal, SettingInfo setInfo)> GetConvert4IntToOnOff(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            List<string> lstChannel = new List<string>();
            var chName = string.Empty;
            var bolWaveInv = false;

            // strInfoArray is indexed with channel number minus one below, so indexing channel 4
            // throws if fewer than four entries come back.
            string[] strInfoArray = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);
            // strUseFile is a shared member holding the name of the file about to be read. It is
            // switched to the GUI file inside the loop, so it names the GUI file when the method
            // returns.
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;

            // The module parameter file uses the 1-based slot number as its section name and is
            // read as UTF-8 without BOM. Parameter1-4 feed the range tables, 5-8 the coupling
            // table and 9-12 the low-pass-filter table, in channel order.
            string Range1st = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter1", new System.Text.UTF8Encoding(false));
            string Range2nd = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter2", new System.Text.UTF8Encoding(false));
            string Range3rd = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter3", new System.Text.UTF8Encoding(false));
            string Range4th = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter4", new System.Text.UTF8Encoding(false));

            string Coupling1st = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter5", new System.Text.UTF8Encoding(false));
            string Coupling2nd = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter6", new System.Text.UTF8Encoding(false));
            string Coupling3rd = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter7", new System.Text.UTF8Encoding(false));
            string Coupling4th = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter8", new System.Text.UTF8Encoding(false));

            string FilterOn1st = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter9", new System.Text.UTF8Encoding(false));
            string FilterOn2nd = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter10", new System.Text.UTF8Encoding(false));
            string FilterOn3rd = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter11", new System.Text.UTF8Encoding(false));
            string FilterOn4th = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter12", new System.Text.UTF8Encoding(false));

            for (int intIndex = 1; intIndex <= 4; intIndex++)
            {
                strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                // The GUI parameter file uses a section one lower than the module file, plus
                // 0-based key suffixes. For example, with intSlotNum 3 and channel 1, Name0 is
                // read from section Slot2, while that channel's range came from section Slot3.
                chName = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), "Name" + (intIndex - 1).ToString(), new System.Text.UTF8Encoding(true));

                string ConversionType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (intIndex - 1).ToString(), new System.Text.UTF8Encoding(true));

                string ConversionGain = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (intIndex - 1).ToString(), new System.Text.UTF8Encoding(true));

                string ConversionOffset = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (intIndex - 1).ToString(), new System.Text.UTF8Encoding(true));

                string sWaveInversion = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (intIndex - 1).ToString(), new System.Text.UTF8Encoding(true));

                // The name is stored after SetSpecialStringReplace, the same form that is written
                // into the output line below.
                setInfo.strChNameAry[intIndex - 1] = SetSpecialStringReplace(chName);
                // An empty or unparseable value leaves inversion off; bool.TryParse accepts only
                // True or False, in any letter case.
                if (sWaveInversion.Equals(string.Empty) || bool.TryParse(sWaveInversion, out bolWaveInv) == false)
                {
                    setInfo.bolChWaveInversionAry[intIndex - 1] = false;
                }
                else
                {
                    setInfo.bolChWaveInversionAry[intIndex - 1] = bolWaveInv;
                }

                // The line is comma-separated: the formatted item name, module type, channel name
                // and on/off info, followed by a space-separated run of bracketed tags.
                string strOutputChDataInfo = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intIndex.ToString()) + ",";
                strOutputChDataInfo += strModuleType + ",";
                strOutputChDataInfo += SetSpecialStringReplace(chName) + ",";
                strOutputChDataInfo += strInfoArray[intIndex - 1] + ",";

                // Only the exact string "0" means off. Any other value, including an empty one,
                // takes the else branch and parses gain and offset.
                if (ConversionType.Equals("0")) //Conversion Type - Off
                {
                    strOutputChDataInfo += "[GAIN=1]";
                    strOutputChDataInfo += " [OFFSET=0]";
                    // Convert.ToInt32 turns false into 0 and true into 1, which selects the
                    // inversion label.
                    strOutputChDataInfo += " [WaveINV=" + estrRA30_113WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intIndex - 1])] + "]";

                    // Gain 1 and offset 0 form the identity pair, whatever the INI file holds for
                    // this channel's gain and offset.
                    setInfo.intChTypeAry[intIndex - 1] = 0;
                    setInfo.dblChGainAry[intIndex - 1] = 1;
                    setInfo.dblChOffsetAry[intIndex - 1] = 0;
                }
                else
                {
                    strOutputChDataInfo += "[GAIN=" + ConversionGain + "]";
                    strOutputChDataInfo += " [OFFSET=" + ConversionOffset + "]";
                    strOutputChDataInfo += " [WaveINV=" + estrRA30_113WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intIndex - 1])] + "]";

                    setInfo.intChTypeAry[intIndex - 1] = 1;
                    // double.Parse uses the current culture and throws FormatException on an empty
                    // or non-numeric entry, so a missing gain or offset on an enabled conversion
                    // aborts the whole method.
                    setInfo.dblChGainAry[intIndex - 1] = double.Parse(ConversionGain);
                    setInfo.dblChOffsetAry[intIndex - 1] = double.Parse(ConversionOffset);
                }

                // Each channel uses its own range, coupling and filter index, read before the
                // loop. int.Parse throws on empty text, and an index past the end of a table
                // throws IndexOutOfRangeException.
                if (intIndex == 1)
                {
                    strOutputChDataInfo += " [RANGE=" + estrRA30_113RangeInfo[int.Parse(Range1st)] + "]";
                    strOutputChDataInfo += " [COUPLING=" + estrRA30_113InputCouplingInfo[int.Parse(Coupling1st)] + "]";
                    strOutputChDataInfo += " [L.P.F.=" + estrRA30_113LowPassFilterInfo[int.Parse(FilterOn1st)] + "]";

                    // The coefficient is the selected range value divided by the full-scale
                    // constant; for example, with Range1st "2" it is dblRA30_113RangeAry[2] /
                    // dblRA30_113FullScale. The physical coefficient gets the same value for this
                    // module.
                    setInfo.dblChCoefAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range1st)] / dblRA30_113FullScale;
                    setInfo.dblChCoefPhysicalAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range1st)] / dblRA30_113FullScale;
                }
                else if (intIndex == 2)
                {
                    strOutputChDataInfo += " [RANGE=" + estrRA30_113RangeInfo[int.Parse(Range2nd)] + "]";
                    strOutputChDataInfo += " [COUPLING=" + estrRA30_113InputCouplingInfo[int.Parse(Coupling2nd)] + "]";
                    strOutputChDataInfo += " [L.P.F.=" + estrRA30_113LowPassFilterInfo[int.Parse(FilterOn2nd)] + "]";

                    setInfo.dblChCoefAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range2nd)] / dblRA30_113FullScale;
                    setInfo.dblChCoefPhysicalAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range2nd)] / dblRA30_113FullScale;
                }
                else if (intIndex == 3)
                {
                    strOutputChDataInfo += " [RANGE=" + estrRA30_113RangeInfo[int.Parse(Range3rd)] + "]";
                    strOutputChDataInfo += " [COUPLING=" + estrRA30_113InputCouplingInfo[int.Parse(Coupling3rd)] + "]";
                    strOutputChDataInfo += " [L.P.F.=" + estrRA30_113LowPassFilterInfo[int.Parse(FilterOn3rd)] + "]";

                    setInfo.dblChCoefAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range3rd)] / dblRA30_113FullScale;
                    setInfo.dblChCoefPhysicalAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range3rd)] / dblRA30_113FullScale;
                }
                else
                {
                    // This branch serves channel 4, the only value left within the loop bounds.
                    strOutputChDataInfo += " [RANGE=" + estrRA30_113RangeInfo[int.Parse(Range4th)] + "]";
                    strOutputChDataInfo += " [COUPLING=" + estrRA30_113InputCouplingInfo[int.Parse(Coupling4th)] + "]";
                    strOutputChDataInfo += " [L.P.F.=" + estrRA30_113LowPassFilterInfo[int.Parse(FilterOn4th)] + "]";

                    setInfo.dblChCoefAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range4th)] / dblRA30_113FullScale;
                    setInfo.dblChCoefPhysicalAry[intIndex - 1] = dblRA30_113RangeAry[int.Parse(Range4th)] / dblRA30_113FullScale;
                }

                lstChannel.Add(strOutputChDataInfo);
            }

            // The list always holds exactly four lines, one per channel in channel order.
            return (lstChannel.ToArray(), intActiveChVal, setInfo);
        }
    }
}
