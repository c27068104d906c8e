/*
 * Builds the channel-information rows for one recorder slot and fills the matching per-channel
 * fields of the settings object. Ten slot-wide parameters are read first from the module parameter
 * INI file, in section "Slot" plus the slot number. Then channels 1 to 4 are visited in order.
 * Channels 1 and 2 read their name, conversion, gain, offset and wave-inversion keys from the GUI
 * parameter INI file, whose section is numbered one lower and whose keys use the channel index
 * minus one. Each channel yields one comma-separated row. The class field strUseFile is set just
 * before each group of reads, so it names the file currently being read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {
        /// <summary>
        /// Returns the rows, the active-channel value as changed by GetConvert2IntToOnOff through
        /// its ref parameter, and setInfo with its channel arrays filled at indexes 0 and 1.
        /// </summary>
        private static async Task<(string[], int, SettingInfo)> GetChannelInfoAry(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            List<string> lstChannelInfo = new List<string>();
            string strLine = string.Empty;
            // Reused across loop passes; TryParse overwrites it on every call, success or not.
            bool blWaveInv = false;
            // The result is indexed with i - 1 for channels 1 and 2, so it must hold at least two
            // entries.
            var strActiveCh = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // Parameters come in pairs: odd keys (1, 3, 5, 7, 9) belong to channel 1 and even keys
            // to channel 2. This file is read as UTF-8 without a byte-order mark, while the GUI
            // file below is read with one.
            var strRange1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter1", new UTF8Encoding(false));
            var strRange2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter2", new UTF8Encoding(false));
            var strChCoup1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter3", new UTF8Encoding(false));
            var strChCoup2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter4", new UTF8Encoding(false));
            var strLPF1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter5", new UTF8Encoding(false));
            var strLPF2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter6", new UTF8Encoding(false));
            var strAcDc1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter7", new UTF8Encoding(false));
            var strAcDc2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter8", new UTF8Encoding(false));
            var strResSpeed1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter9", new UTF8Encoding(false));
            var strResSpeed2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter10", new UTF8Encoding(false));

            // Only channels 1 and 2 carry settings; 3 and 4 still get a row, so every slot gives
            // four rows.
            for (int i = 1; i <= 4; i++)
            {
                if (i == 3 || i == 4)
                {
                    // The four empty fields keep the column count equal to a full row: item name,
                    // module type, channel name, on/off and settings text.
                    lstChannelInfo.Add(String.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), i.ToString()) + ",,,,");
                    continue;
                }
                strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                // Example: for slot 3, channel 2, this reads section "Slot2" and key "Name1".
                var strChName = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), "Name" + (i - 1).ToString(), new UTF8Encoding(true));
                var strChType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (i - 1).ToString(), new UTF8Encoding(true));
                var strChGain = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (i - 1).ToString(), new UTF8Encoding(true));
                var strChConv = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (i - 1).ToString(), new UTF8Encoding(true));
                var strChWaveInv = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (i - 1).ToString(), new UTF8Encoding(true));

                // The same replaced name is written into the row below, so the settings and the
                // CSV agree.
                setInfo.strChNameAry[i - 1] = SetSpecialStringReplace(strChName);

                // An empty or unparsable value counts as not inverted. TryParse accepts only
                // "true" or "false" in any letter case, so "1" also gives false.
                if (strChWaveInv.Equals(string.Empty) || (bool.TryParse(strChWaveInv, out blWaveInv) == false))
                {
                    setInfo.bolChWaveInversionAry[i - 1] = false;
                }
                else
                {
                    setInfo.bolChWaveInversionAry[i - 1] = blWaveInv;
                }

                strLine = String.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), i.ToString()) + ",";
                strLine = strLine + strModuleType + ",";
                strLine = strLine + SetSpecialStringReplace(strChName) + ",";
                strLine = strLine + strActiveCh[i - 1] + ",";

                // Type "0" forces gain 1 and offset 0 whatever is stored. Any other text, empty
                // included, takes the else path, where double.Parse throws unless gain and offset
                // are numeric.
                if (strChType.Equals("0"))
                {
                    strLine = strLine + "[GAIN=1]";
                    strLine = strLine + " [OFFSET=0]";
                    // Convert.ToInt32 maps false to 0 and true to 1, which selects the inversion
                    // label.
                    strLine = strLine + " [WaveINV=" + estrRA30_107WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[i - 1])] + "]";
                    setInfo.intChTypeAry[i - 1] = 0;
                    setInfo.dblChGainAry[i - 1] = 1;
                    setInfo.dblChOffsetAry[i - 1] = 0;
                }
                else
                {
                    strLine = strLine + "[GAIN=" + strChGain + "]";
                    strLine = strLine + " [OFFSET=" + strChConv + "]";
                    strLine = strLine + " [WaveINV=" + estrRA30_107WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[i - 1])] + "]";
                    setInfo.intChTypeAry[i - 1] = 1;
                    setInfo.dblChGainAry[i - 1] = double.Parse(strChGain);
                    setInfo.dblChOffsetAry[i - 1] = double.Parse(strChConv);
                }

                // Channel 1 uses the odd-numbered slot parameters and channel 2 the even-numbered
                // ones. The bodies are otherwise identical.
                if (i == 1)
                {
                    // Measurement mode 0 uses the DC range tables and 1 uses the RMS tables. Any
                    // other value adds no range text and leaves this channel's coefficient and
                    // unit entries in setInfo as they were. The same mode value also indexes the
                    // unit and mode-label arrays.
                    if (int.Parse(strAcDc1) == 0)
                    {
                        // The range number is formatted with the current culture and followed
                        // directly by the unit, with no space between them.
                        strLine = strLine + " [RANGE=" + dblRA30_107DcRangeAry[int.Parse(strRange1)].ToString() + strRA30_107UnitAry[int.Parse(strAcDc1)] + "]";
                        strLine = strLine + " [COUPLING=" + estrRA30_107InputCouplingInfo[int.Parse(strChCoup1)] + "]";
                        strLine = strLine + " [L.P.F.=" + estrRA30_107LowPassFilterInfo[int.Parse(strLPF1)] + "]";
                        strLine = strLine + " [MeasMode=" + estrRA30_107MeasModeInfo[int.Parse(strAcDc1)] + "]";
                        // DC mode has no response speed, so a fixed placeholder keeps the field
                        // present.
                        strLine = strLine + " [RMS=---]";
                        // The coefficient is the selected range divided by the full-scale
                        // constant. For example, a range entry of 10 and a full scale of 20000
                        // give 0.0005. The physical coefficient is built the same way from its own
                        // tables.
                        setInfo.dblChCoefAry[i - 1] = dblRA30_107DcRangeAry[int.Parse(strRange1)] / dblRA30_107FullScale;
                        setInfo.dblChCoefPhysicalAry[i - 1] = dblRA30_107DcRangePhysicalAry[int.Parse(strRange1)] / dblRA30_107FullScalePhysical;
                        setInfo.strChUnitAry[i - 1] = strRA30_107UnitAry[int.Parse(strAcDc1)];
                    }
                    else if (int.Parse(strAcDc1) == 1)
                    {
                        strLine = strLine + " [RANGE=" + dblRA30_107RmsRangeAry[int.Parse(strRange1)].ToString() + strRA30_107UnitAry[int.Parse(strAcDc1)] + "]";
                        strLine = strLine + " [COUPLING=" + estrRA30_107InputCouplingInfo[int.Parse(strChCoup1)] + "]";
                        strLine = strLine + " [L.P.F.=" + estrRA30_107LowPassFilterInfo[int.Parse(strLPF1)] + "]";
                        strLine = strLine + " [MeasMode=" + estrRA30_107MeasModeInfo[int.Parse(strAcDc1)] + "]";
                        // Only RMS mode adds the response-speed label, taken from parameter 9 for
                        // channel 1.
                        strLine = strLine + " [RMS=" + estrRA30_107ResponseSpeedInfo[int.Parse(strResSpeed1)] + "]";
                        setInfo.dblChCoefAry[i - 1] = dblRA30_107RmsRangeAry[int.Parse(strRange1)] / dblRA30_107FullScale;
                        setInfo.dblChCoefPhysicalAry[i - 1] = dblRA30_107RmsRangePhysicalAry[int.Parse(strRange1)] / dblRA30_107FullScalePhysical;
                        setInfo.strChUnitAry[i - 1] = strRA30_107UnitAry[int.Parse(strAcDc1)];
                    }
                }
                else
                {
                    // Channel 2 repeats the channel 1 logic with parameters 2, 4, 6, 8 and 10.
                    if (int.Parse(strAcDc2) == 0)
                    {
                        strLine = strLine + " [RANGE=" + dblRA30_107DcRangeAry[int.Parse(strRange2)].ToString() + strRA30_107UnitAry[int.Parse(strAcDc2)] + "]";
                        strLine = strLine + " [COUPLING=" + estrRA30_107InputCouplingInfo[int.Parse(strChCoup2)] + "]";
                        strLine = strLine + " [L.P.F.=" + estrRA30_107LowPassFilterInfo[int.Parse(strLPF2)] + "]";
                        strLine = strLine + " [MeasMode=" + estrRA30_107MeasModeInfo[int.Parse(strAcDc2)] + "]";
                        strLine = strLine + " [RMS=---]";
                        setInfo.dblChCoefAry[i - 1] = dblRA30_107DcRangeAry[int.Parse(strRange2)] / dblRA30_107FullScale;
                        setInfo.dblChCoefPhysicalAry[i - 1] = dblRA30_107DcRangePhysicalAry[int.Parse(strRange2)] / dblRA30_107FullScalePhysical;
                        setInfo.strChUnitAry[i - 1] = strRA30_107UnitAry[int.Parse(strAcDc2)];
                    }
                    else if (int.Parse(strAcDc2) == 1)
                    {
                        strLine = strLine + " [RANGE=" + dblRA30_107RmsRangeAry[int.Parse(strRange2)].ToString() + strRA30_107UnitAry[int.Parse(strAcDc2)] + "]";
                        strLine = strLine + " [COUPLING=" + estrRA30_107InputCouplingInfo[int.Parse(strChCoup2)] + "]";
                        strLine = strLine + " [L.P.F.=" + estrRA30_107LowPassFilterInfo[int.Parse(strLPF2)] + "]";
                        strLine = strLine + " [MeasMode=" + estrRA30_107MeasModeInfo[int.Parse(strAcDc2)] + "]";
                        // The response speed for channel 2 comes from parameter 10.
                        strLine = strLine + " [RMS=" + estrRA30_107ResponseSpeedInfo[int.Parse(strResSpeed2)] + "]";
                        setInfo.dblChCoefAry[i - 1] = dblRA30_107RmsRangeAry[int.Parse(strRange2)] / dblRA30_107FullScale;
                        setInfo.dblChCoefPhysicalAry[i - 1] = dblRA30_107RmsRangePhysicalAry[int.Parse(strRange2)] / dblRA30_107FullScalePhysical;
                        setInfo.strChUnitAry[i - 1] = strRA30_107UnitAry[int.Parse(strAcDc2)];
                    }
                }
                // The row is added only after every part is appended. An exception from a parse or
                // index step above ends the method before the row is added.
                lstChannelInfo.Add(strLine);
            }

            // ToArray gives rows in channel order 1 to 4.
            return (lstChannelInfo.ToArray(), intActiveChVal, setInfo);
        }
    }
}
