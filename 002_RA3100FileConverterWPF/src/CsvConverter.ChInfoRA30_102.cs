/*
 * Builds the per-channel description lines that go into the CSV output for one module slot, and
 * fills the matching per-channel arrays of a SettingInfo (name, wave inversion, conversion type,
 * gain, offset, scale coefficients). Each method first reads the slot-wide parameters from the
 * module parameter INI under section "Slot{slot}", then loops over the channels and reads the
 * per-channel GUI settings from the GUI parameter INI under section "Slot{slot-1}" with keys
 * suffixed by the 0-based channel index. Before each group of reads the static strUseFile is set
 * to the name of the file being read. That field is shared by every call. The updated
 * active-channel value and SettingInfo come back in the returned tuple, because async methods
 * cannot take ref parameters.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {

        /// <summary>
        /// Produces four channel entries (the loop runs from 1 to 4), so setInfo's per-channel
        /// arrays and the state array from GetConvert2IntToOnOff must each hold at least four
        /// elements. Channel n takes its range, coupling and L.P.F. from Parameter n, n+4 and n+8
        /// of the slot section.
        /// </summary>
        private static async Task<(string[] strChannelAry, int intActiveChVal, SettingInfo setInfo)> GetChannelInfo_AC_INPUT_RMS_2Ch(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            List<string> strChannelAry = new List<string>();

            string strItemName = string.Empty;
            bool bolTmp = false;

            // Called before any INI read and given intActiveChVal and setInfo by ref, so any
            // change it makes is carried into the returned tuple. Its result is indexed by channel
            // number minus one when each line is built.
            string[] strStateAry = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            // Names the module parameter file as the one in use for the reads that follow. The
            // loop sets it again to the GUI file, so it always matches the file currently being
            // read.
            CsvConverter.strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // The slot section here uses the slot number as given, while the GUI file below uses
            // the slot number minus one. For example, slot 3 reads "Slot3" here and "Slot2" there.
            // This file is read with a UTF8Encoding built without the BOM flag, and the GUI file
            // with one built with it.
            string strRange1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter1", new UTF8Encoding(false));
            string strRange2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter2", new UTF8Encoding(false));
            string strRange3 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter3", new UTF8Encoding(false));
            string strRange4 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter4", new UTF8Encoding(false));
            string strCoupling1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter5", new UTF8Encoding(false));
            string strCoupling2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter6", new UTF8Encoding(false));
            string strCoupling3 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter7", new UTF8Encoding(false));
            string strCoupling4 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter8", new UTF8Encoding(false));
            string strLPF1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter9", new UTF8Encoding(false));
            string strLPF2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter10", new UTF8Encoding(false));
            string strLPF3 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter11", new UTF8Encoding(false));
            string strLPF4 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter12", new UTF8Encoding(false));

            string strChName = string.Empty;
            string strConversionType = string.Empty;
            string strConversionGain = string.Empty;
            string strConversionOffset = string.Empty;

            // The channel number runs from 1 upward, but INI keys and SettingInfo array slots use
            // a 0-based index. Channel 1 therefore reads "Name0" and writes element 0.
            for (int intCount = 1; intCount <= 4; intCount++)
            {
                CsvConverter.strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                strChName = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"Name{(intCount - 1).ToString()}", new UTF8Encoding(true));
                strConversionType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE}{(intCount - 1).ToString()}", new UTF8Encoding(true));
                strConversionGain = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN}{(intCount - 1).ToString()}", new UTF8Encoding(true));
                strConversionOffset = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET}{(intCount - 1).ToString()}", new UTF8Encoding(true));
                string strChannelWaveInversion = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION}{(intCount - 1).ToString()}", new UTF8Encoding(true));

                // The name is passed through SetSpecialStringReplace both when it is stored here
                // and when it is written into the item line, so the two always hold the same text.
                setInfo.strChNameAry[intCount - 1] = CsvConverter.SetSpecialStringReplace(strChName);
                // An empty value, or any text that bool.TryParse rejects, leaves inversion off.
                // TryParse accepts only "True"/"False" in any letter case, so a value such as "1"
                // also ends up false.
                if( strChannelWaveInversion.Equals(string.Empty) || !(bool.TryParse(strChannelWaveInversion, out bolTmp)) )
                    { setInfo.bolChWaveInversionAry[intCount - 1] = false; }
                else
                    { setInfo.bolChWaveInversionAry[intCount - 1] = bolTmp; }

                // The line is comma-separated: the label formatted from DEF_CHANNEL_ITEM_NAME with
                // the slot and channel numbers, the module type, the channel name, the on/off
                // state, and finally one field of space-separated bracketed settings.
                strItemName = $"{string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intCount.ToString())},";
                strItemName += $"{strModuleType},";
                strItemName += $"{CsvConverter.SetSpecialStringReplace(strChName)},";
                strItemName += $"{strStateAry[intCount - 1]},";


                // CONVERSIONTYPE : 0-off 1-GAINOFFSET 2-SENSOR
                if (strConversionType.Equals("0"))
                {
                    // Only the exact text "0" takes this branch. It writes a fixed gain of 1 and
                    // offset of 0 and stores conversion type 0, without reading the gain and
                    // offset keys.
                    strItemName += "[GAIN=1]";
                    strItemName += " [OFFSET=0]";
                    // Convert.ToInt32 turns false into 0 and true into 1, so the inversion label
                    // table needs at least two entries.
                    strItemName += $" [WaveINV={estrRA30_102WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intCount - 1])]}]";
                    setInfo.intChTypeAry[intCount - 1] = 0;
                    setInfo.dblChGainAry[intCount - 1] = 1d;
                    setInfo.dblChOffsetAry[intCount - 1] = 0d;
                    }
                else
                {
                    // Every other conversion type, including "2" and an empty value, lands here
                    // and is stored as type 1. The gain and offset text goes into the line exactly
                    // as read, and double.Parse uses the current culture, throwing a
                    // FormatException if either value is empty or not a number.
                    strItemName += $"[GAIN={strConversionGain}]";
                    strItemName += $" [OFFSET={strConversionOffset}]";
                    strItemName += $" [WaveINV={estrRA30_102WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intCount - 1])]}]";
                    setInfo.intChTypeAry[intCount - 1] = 1;
                    setInfo.dblChGainAry[intCount - 1] = double.Parse(strConversionGain);
                        setInfo.dblChOffsetAry[intCount - 1] = double.Parse(strConversionOffset);
                    }

                // Picks this channel's own range, coupling and L.P.F. values. Each is parsed with
                // int.Parse and used as an index into a label table, so an empty or non-numeric
                // value throws a FormatException, and an index past the end of a table throws an
                // IndexOutOfRangeException.
                if (intCount == 1)
                {
                    strItemName += $" [RANGE={estrRA30_102RangeInfo[int.Parse(strRange1)]}]";
                    strItemName += $" [COUPLING={estrRA30_102InputCouplingInfo[int.Parse(strCoupling1)]}]";
                    strItemName += $" [L.P.F.={estrRA30_102LowPassFilterInfo[int.Parse(strLPF1)]}]";
                    // The coefficient is the range table entry divided by the full-scale value. If
                    // the entry were 10 and the full scale 20000, the coefficient would be 0.0005.
                    // The same value is written to both coefficient arrays.
                    setInfo.dblChCoefAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange1)] / dblRA30_102FullScale;
                    setInfo.dblChCoefPhysicalAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange1)] / dblRA30_102FullScale;
                }
                else if (intCount == 2)
                {
                    strItemName += $" [RANGE={estrRA30_102RangeInfo[int.Parse(strRange2)]}]";
                    strItemName += $" [COUPLING={estrRA30_102InputCouplingInfo[int.Parse(strCoupling2)]}]";
                    strItemName += $" [L.P.F.={estrRA30_102LowPassFilterInfo[int.Parse(strLPF2)]}]";
                    setInfo.dblChCoefAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange2)] / dblRA30_102FullScale;
                    setInfo.dblChCoefPhysicalAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange2)] / dblRA30_102FullScale;
                }
                else if (intCount == 3)
                {
                    strItemName += $" [RANGE={estrRA30_102RangeInfo[int.Parse(strRange3)]}]";
                    strItemName += $" [COUPLING={estrRA30_102InputCouplingInfo[int.Parse(strCoupling3)]}]";
                    strItemName += $" [L.P.F.={estrRA30_102LowPassFilterInfo[int.Parse(strLPF3)]}]";
                    setInfo.dblChCoefAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange3)] / dblRA30_102FullScale;
                    setInfo.dblChCoefPhysicalAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange3)] / dblRA30_102FullScale;
                }
                else
                {
                    strItemName += $" [RANGE={estrRA30_102RangeInfo[int.Parse(strRange4)]}]";
                    strItemName += $" [COUPLING={estrRA30_102InputCouplingInfo[int.Parse(strCoupling4)]}]";
                    strItemName += $" [L.P.F.={estrRA30_102LowPassFilterInfo[int.Parse(strLPF4)]}]";
                    setInfo.dblChCoefAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange4)] / dblRA30_102FullScale;
                    setInfo.dblChCoefPhysicalAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange4)] / dblRA30_102FullScale;
                }
                // One entry is added per pass, so the result lists the channels in order 1 to 4.
                strChannelAry.Add(strItemName);
            }

            // The tuple hands back the values GetConvert2IntToOnOff changed through ref, together
            // with the per-channel settings filled in by the loop.
            return (strChannelAry.ToArray(), intActiveChVal, setInfo);
        }

        /// <summary>
        /// Produces two channel entries and needs setInfo's per-channel arrays and the state array
        /// to hold at least two elements. Channel 1 and channel 2 draw their range, coupling and
        /// L.P.F. fields from different slot parameters, chosen in the branch at the end of the
        /// loop.
        /// </summary>
        private async Task<(string[] strChannelAry, int intActiveChVal, SettingInfo setInfo)> GetChannelInfo_DC_INPUT_2Ch(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            List<string> strChannelAry = new List<string>();

            string strItemName = string.Empty;
            bool bolTmp = false;

            string[] strStateAry = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            CsvConverter.strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // Each of these ten values is read once for the whole slot, not once per channel, and
            // is reused by whichever channel branch refers to it.
            string strRange = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter1", new UTF8Encoding(false));
            string strCoupling = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter2", new UTF8Encoding(false));
            string strLPF = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter3", new UTF8Encoding(false));
            string strSamplingRate = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter4", new UTF8Encoding(false));
            string strEvaAvgWaveForm = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter5", new UTF8Encoding(false));
            string strEvaAvgWindow = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter6", new UTF8Encoding(false));
            string strEvaAvgCategory = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter7", new UTF8Encoding(false));
            string strHiPassFilterHz = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter8", new UTF8Encoding(false));
            string strRefDec = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter9", new UTF8Encoding(false));
            string strRefRange = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), $"Slot{intSlotNum.ToString()}", "Parameter10", new UTF8Encoding(false));

            string strChName = string.Empty;
            string strConversionType = string.Empty;
            string strConversionGain = string.Empty;
            string strConversionOffset = string.Empty;

            // Loops over channels 1 and 2 only. The keys and array indexes use 0 and 1.
            for (int intCount = 1; intCount <= 2; intCount++)
            {
                CsvConverter.strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                // The channel name key is built from the CHANNELNAME key constant plus the 0-based
                // channel index.
                strChName = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CHANNELNAME}{(intCount - 1).ToString()}", new UTF8Encoding(true));
                strConversionType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE}{(intCount - 1).ToString()}", new UTF8Encoding(true));
                strConversionGain = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN}{(intCount - 1).ToString()}", new UTF8Encoding(true));
                strConversionOffset = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET}{(intCount - 1).ToString()}", new UTF8Encoding(true));
                string strChannelWaveInversion = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), $"Slot{(intSlotNum - 1).ToString()}", $"{DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION}{(intCount - 1).ToString()}", new UTF8Encoding(true));

                setInfo.strChNameAry[intCount - 1] = CsvConverter.SetSpecialStringReplace(strChName);
                if( strChannelWaveInversion.Equals(string.Empty) || !(bool.TryParse(strChannelWaveInversion, out bolTmp)) )
                    { setInfo.bolChWaveInversionAry[intCount - 1] = false; }
                else
                    { setInfo.bolChWaveInversionAry[intCount - 1] = bolTmp; }

                strItemName = $"{string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intCount.ToString())},";
                strItemName += $"{strModuleType},";
                strItemName += $"{CsvConverter.SetSpecialStringReplace(strChName)},";
                strItemName += $"{strStateAry[intCount - 1]},";


                // CONVERSIONTYPE : 0-off 1-GAINOFFSET 2-SENSOR
                if (strConversionType.Equals("0"))
                {
                    // Here the default gain and offset come from constants. The same constants are
                    // written into the line and parsed into the stored values, so the text and the
                    // numbers agree, but both constants must parse as doubles in the current
                    // culture.
                    strItemName += $"[GAIN={DEF_CHANNEL_ITEM_CONVERSIONTYPE_GAIN_DEF}]";
                    strItemName += $" [OFFSET={DEF_CHANNEL_ITEM_CONVERSIONTYPE_OFFSET_DEF}]";
                    strItemName += $" [WaveINV={estrRA30_102WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intCount - 1])]}]";
                    setInfo.intChTypeAry[intCount - 1] = 0;
                    setInfo.dblChGainAry[intCount - 1] = double.Parse(DEF_CHANNEL_ITEM_CONVERSIONTYPE_GAIN_DEF);
                    setInfo.dblChOffsetAry[intCount - 1] = double.Parse(DEF_CHANNEL_ITEM_CONVERSIONTYPE_OFFSET_DEF);
                    }
                else
                {
                    strItemName += $"[GAIN={strConversionGain}]";
                    strItemName += $" [OFFSET={strConversionOffset}]";
                    strItemName += $" [WaveINV={estrRA30_102WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intCount - 1])]}]";
                    // Any conversion type other than "0" is stored as 1. The gain and offset must
                    // parse as doubles, otherwise double.Parse throws.
                    setInfo.intChTypeAry[intCount - 1] = 1;
                    setInfo.dblChGainAry[intCount - 1] = double.Parse(strConversionGain);
                        setInfo.dblChOffsetAry[intCount - 1] = double.Parse(strConversionOffset);
                    }

                // Channel 1 uses Parameter1, Parameter2 and Parameter3 as the indexes for its
                // range, coupling and L.P.F. labels, and its range entry gives the coefficient.
                if (intCount == 1)
                {
                    strItemName += $" [RANGE={estrRA30_102RangeInfo[int.Parse(strRange)]}]";
                    strItemName += $" [COUPLING={estrRA30_102InputCouplingInfo[int.Parse(strCoupling)]}]";
                    strItemName += $" [L.P.F.={estrRA30_102LowPassFilterInfo[int.Parse(strLPF)]}]";
                    setInfo.dblChCoefAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange)] / dblRA30_102FullScale;
                    setInfo.dblChCoefPhysicalAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRange)] / dblRA30_102FullScale;
                }
                else
                {
                    // Channel 2 fills the RANGE, COUPLING and L.P.F. fields from Parameter10,
                    // Parameter9 and Parameter8, in that order. Its coefficient comes from the
                    // range table entry picked by Parameter10. The same int.Parse and table-bounds
                    // exceptions apply as for channel 1.
                    strItemName += $" [RANGE={estrRA30_102RangeInfo[int.Parse(strRefRange)]}]";
                    strItemName += $" [COUPLING={estrRA30_102InputCouplingInfo[int.Parse(strRefDec)]}]";
                    strItemName += $" [L.P.F.={estrRA30_102LowPassFilterInfo[int.Parse(strHiPassFilterHz)]}]";
                    setInfo.dblChCoefAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRefRange)] / dblRA30_102FullScale;
                    setInfo.dblChCoefPhysicalAry[intCount - 1] = dblRA30_102RangeAry[int.Parse(strRefRange)] / dblRA30_102FullScale;
                }
                    // Each pass adds one entry, so the result always holds channel 1 followed by
                    // channel 2.
                    strChannelAry.Add(strItemName);
            }

            // Returns the two lines with the ref-updated active-channel value and the SettingInfo
            // filled in for elements 0 and 1.
            return (strChannelAry.ToArray(), intActiveChVal, setInfo);
        }

    }
    }
