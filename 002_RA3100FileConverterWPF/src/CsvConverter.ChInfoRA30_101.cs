/*
 * Builds the CSV rows that describe each channel of one RA30_101 slot and fills the matching
 * per-channel arrays of setInfo. Eight slot-wide parameters are read first from the module
 * parameter INI file. Then, for channels 1 and 2 only, the name, conversion type, gain, offset and
 * wave inversion are read from the GUI parameter INI file. Channels 3 and 4 get empty placeholder
 * rows. The rows, the active-channel value as updated by GetConvert2IntToOnOff, and setInfo are
 * returned together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    partial class CsvConverter
    {
        /// <summary>
        /// Returns four rows, one per channel, in channel order. Any Int32.Parse or Double.Parse
        /// below throws on empty or non-numeric INI values, and an out-of-range index into the
        /// label or range arrays throws, so a bad file aborts the whole call.
        /// </summary>
        private static async Task<(string[], int, SettingInfo)> GetChConfigInfoforRA30_101(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            List<string> listElements = new List<string>();
            string strOutStr = string.Empty;
            bool bolWaveINV = false;
            // intActiveChVal and setInfo are passed by ref, so changes made here are what the
            // tuple returns. Entries 0 and 1 of the result supply the On/Off column for channels 1
            // and 2.
            string[] astrConvert2IntToOnOff = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            string strChNgnParame1 = string.Empty;
            string strChNgnParame2 = string.Empty;
            string strChNgnParame3 = string.Empty;
            string strChNgnParame4 = string.Empty;
            string strChNgnParame5 = string.Empty;
            string strChNgnParame6 = string.Empty;
            string strChNgnParame7 = string.Empty;
            string strChNgnParame8 = string.Empty;
            string strChNgnParame9 = string.Empty;
            string strChNgnParame10 = string.Empty;
            string strChNgnParame11 = string.Empty;
            string strChNgnParame12 = string.Empty;
            string strChNgnParame13 = string.Empty;

            // strUseFile is a class field set to the file about to be read. It is reassigned to
            // the GUI file inside the loop, so after the call it names the GUI file unless every
            // pass is a placeholder.
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // The module file uses the slot number as given in its section name, "Slot3" for slot
            // 3. It is read as UTF-8 without a byte order mark, while the GUI file below is read
            // with one.
            strChNgnParame1 = await Utility.GetIniValueString(
                    System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                    "Slot" + intSlotNum.ToString(), "Parameter1", new UTF8Encoding(false)
                    );

            strChNgnParame2 = await Utility.GetIniValueString(
                    System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                    "Slot" + intSlotNum.ToString(), "Parameter2", new UTF8Encoding(false)
                    );

            strChNgnParame3 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + intSlotNum.ToString(), "Parameter3", new UTF8Encoding(false)
                );

            strChNgnParame4 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + intSlotNum.ToString(), "Parameter4", new UTF8Encoding(false)
                );

            strChNgnParame5 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + intSlotNum.ToString(), "Parameter5", new UTF8Encoding(false)
                );

            strChNgnParame6 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + intSlotNum.ToString(), "Parameter6", new UTF8Encoding(false)
                );

            strChNgnParame7 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + intSlotNum.ToString(), "Parameter7", new UTF8Encoding(false)
                );

            strChNgnParame8 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + intSlotNum.ToString(), "Parameter8", new UTF8Encoding(false)
                );

            // The loop runs for four channels. Only channels 1 and 2 carry data. Channels 3 and 4
            // emit placeholders so that every slot yields the same row count.
            for (int intLoopCount = 1; intLoopCount <= 4; intLoopCount++)
            {
                if (3 <= intLoopCount && intLoopCount <= 4)
                {
                    // The item name plus four commas gives five columns. This matches the full
                    // rows, which hold item name, module type, channel name, On/Off and the
                    // bracketed details.
                    listElements.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intLoopCount.ToString()) + ",,,,");
                    continue;
                }

                strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;

                // The GUI file is zero-based for both section and key. Slot 3, channel 2 reads
                // section "Slot2", key "Name1".
                strChNgnParame13 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + (intSlotNum - 1).ToString(), "Name" + (intLoopCount - 1).ToString(), new UTF8Encoding(true)
                );

                strChNgnParame12 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (intLoopCount - 1).ToString(), new UTF8Encoding(true)
                );
                strChNgnParame11 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (intLoopCount - 1).ToString(), new UTF8Encoding(true)
                );
                strChNgnParame10 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (intLoopCount - 1).ToString(), new UTF8Encoding(true)
                );

                strChNgnParame9 = await Utility.GetIniValueString(
                System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (intLoopCount - 1).ToString(), new UTF8Encoding(true)
                );

                // The name is stored after the same SetSpecialStringReplace used for the row text,
                // so the stored name and the CSV name agree.
                setInfo.strChNameAry[intLoopCount - 1] = SetSpecialStringReplace(strChNgnParame13);

                // A missing or unparseable value leaves inversion off. bool.TryParse accepts
                // "True" or "false" in any letter case.
                if (strChNgnParame9 == string.Empty || !bool.TryParse(strChNgnParame9, out bolWaveINV))
                {
                    setInfo.bolChWaveInversionAry[intLoopCount - 1] = false;
                }
                else
                {
                    setInfo.bolChWaveInversionAry[intLoopCount - 1] = bolWaveINV;
                }

                strOutStr = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intLoopCount.ToString()) + ",";
                strOutStr += strModuleType + ",";
                strOutStr += SetSpecialStringReplace(strChNgnParame13) + ",";
                strOutStr += astrConvert2IntToOnOff[intLoopCount - 1] + ",";
                // Only the exact string "0" selects the fixed gain 1 and offset 0, and the file's
                // gain and offset are then ignored. Any other value, including an empty one, takes
                // the else branch and records type 1.
                if (strChNgnParame12 == "0")
                {
                    strOutStr += "[GAIN=1]";
                    strOutStr += " [OFFSET=0]";
                    // Convert.ToInt32 maps false to 0 and true to 1, and that number indexes the
                    // inversion label array.
                    strOutStr += " [WaveINV=" + estrRA30_101WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intLoopCount - 1])] + "]";
                    setInfo.intChTypeAry[intLoopCount - 1] = 0;
                    setInfo.dblChGainAry[intLoopCount - 1] = 1;
                    setInfo.dblChOffsetAry[intLoopCount - 1] = 0;
                }
                else
                {
                    strOutStr += "[GAIN=" + strChNgnParame11 + "]";
                    strOutStr += " [OFFSET=" + strChNgnParame10 + "]";
                    strOutStr += " [WaveINV=" + estrRA30_101WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intLoopCount - 1])] + "]";
                    setInfo.intChTypeAry[intLoopCount - 1] = 1;
                    // Double.Parse uses the current culture, so the decimal separator in the file
                    // must match it.
                    setInfo.dblChGainAry[intLoopCount - 1] = Double.Parse(strChNgnParame11);
                    setInfo.dblChOffsetAry[intLoopCount - 1] = Double.Parse(strChNgnParame10);
                }

                // Slot parameters alternate by channel. Channel 1 uses Parameter1, 3, 5 and 7 for
                // range, coupling, low-pass filter and anti-aliasing filter. Channel 2 uses
                // Parameter2, 4, 6 and 8.
                if (intLoopCount == 1)
                {
                    strOutStr += " [RANGE=" + estrRA30_101RangeInfo[System.Int32.Parse(strChNgnParame1)] + "]";
                    strOutStr += " [COUPLING=" + estrRA30_101InputCouplingInfo[System.Int32.Parse(strChNgnParame3)] + "]";
                    strOutStr += " [L.P.F.=" + estrRA30_101LowPassFilterInfo[System.Int32.Parse(strChNgnParame5)] + "]";
                    strOutStr += " [A.A.F.=" + estrRA30_101AntiAliasingFilterInfo[System.Int32.Parse(strChNgnParame7)] + "]";

                    // The coefficient is the selected range value divided by the full scale. For
                    // example, a range entry of 10 with a full scale of 20000 stores 0.0005. The
                    // physical coefficient is computed the same way from the physical range and
                    // full-scale values.
                    setInfo.dblChCoefAry[intLoopCount - 1] = dblRA30_101RangeAry[System.Int32.Parse(strChNgnParame1)] / dblRA30_101FullScale;
                    setInfo.dblChCoefPhysicalAry[intLoopCount - 1] = dblRA30_101RangePhysicalAry[System.Int32.Parse(strChNgnParame1)] / dblRA30_101FullScalePhysical;

                }
                else
                {
                    // The same four labels and two coefficients are produced for channel 2 from
                    // the even-numbered parameters.
                    strOutStr += " [RANGE=" + estrRA30_101RangeInfo[System.Int32.Parse(strChNgnParame2)] + "]";
                    strOutStr += " [COUPLING=" + estrRA30_101InputCouplingInfo[System.Int32.Parse(strChNgnParame4)] + "]";
                    strOutStr += " [L.P.F.=" + estrRA30_101LowPassFilterInfo[System.Int32.Parse(strChNgnParame6)] + "]";
                    strOutStr += " [A.A.F.=" + estrRA30_101AntiAliasingFilterInfo[System.Int32.Parse(strChNgnParame8)] + "]";

                    setInfo.dblChCoefAry[intLoopCount - 1] = dblRA30_101RangeAry[System.Int32.Parse(strChNgnParame2)] / dblRA30_101FullScale;
                    setInfo.dblChCoefPhysicalAry[intLoopCount - 1] = dblRA30_101RangePhysicalAry[System.Int32.Parse(strChNgnParame2)] / dblRA30_101FullScalePhysical;
                }

                listElements.Add(strOutStr);
            }

            // listElements always holds four entries here, because every pass of the loop adds
            // exactly one row.
            return (listElements.ToArray(), intActiveChVal, setInfo);
        }
    }
}
