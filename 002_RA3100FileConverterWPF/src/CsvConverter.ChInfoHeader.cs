/*
 * Builds the lines of the "[CH Info]" CSV section by reading a module type ID for each of nine
 * slots from an INI-style parameter file in the data folder and passing each recognised module to
 * its own formatter. Each formatter gets the slot's active-channel key, the running intActiveChVal
 * and the slot's SettingInfo. It returns its lines along with new values for both, which replace
 * the old ones before the next slot, so slots must be handled in order from 1 to 9. A slot whose
 * ID matches no case gets four placeholder channel rows. The finished lines are then localised,
 * first the list separator and then the decimal points, using the class's shared separator and
 * symbol settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {
        #region Method

        /// <summary>
        /// Takes the data folder that holds the module parameter file, a SettingInfo array indexed
        /// by slot minus one that needs at least nine entries, and the starting intActiveChVal. The
        /// array's entries for slots 1 to 9 are overwritten in place and the same array is
        /// returned, together with the formatted lines and the intActiveChVal left after slot 9.
        /// </summary>
        internal async static Task<(string[] arrystrChInfo, int intActiveChVal, SettingInfo[] setInfoAry)> GetChInfoHeaderAsync(string strDataFolderPath, SettingInfo[] setInfoAry, int intActiveChVal)
        {
            // Collects every output line in order: the section header first, then the rows of each
            // slot.
            List<String> lststrInfo = new List<string>();

            int intChModuleType = 0;
            int intActiveCh = 0;

            // Stores the module parameter file name in the shared strUseFile field before any read
            // of that file starts.
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;

            // The header line becomes the first element of the returned array.
            lststrInfo.Add("[CH Info]");

            // Slots are numbered from 1 in the INI section names ("Slot1" to "Slot9") but stored
            // at index slot minus 1 in setInfoAry.
            for (int intSlot = 1; intSlot <= 9; intSlot++)
            {
                intChModuleType = 0;
                intActiveCh = 0;

                // Reads the slot's ID key; if the key is missing or not an integer, TryParse
                // leaves intChModuleType at 0.
                int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ID, new UTF8Encoding(false)), out intChModuleType);


                // The raw ID is recorded for every slot, including slots that end in the default
                // branch.
                setInfoAry[intSlot - 1].intChModuleType = intChModuleType;


                switch (intChModuleType)
                {
                    // Every module case follows the same steps: read the slot's active-channel key
                    // (0 if absent or unparsable), call the module's formatter, adopt the returned
                    // intActiveChVal and SettingInfo, and append the returned lines.
                    case (int)enumModuleNameID.RA30_101:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        // The module name is the enum name with underscores turned into hyphens,
                        // so RA30_101 is passed as "RA30-101".
                        var (ra30_101, intActiveChVal_RA30_101, setInfoAry_RA30_101) = await GetChConfigInfoforRA30_101(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_101.ToString().Replace("_", "-"));

                        // Carrying the returned value forward lets the next slot's formatter
                        // continue from the value this one left, which is why the slot order
                        // matters.
                        intActiveChVal = intActiveChVal_RA30_101;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_101;


                        // Lines are appended in slot order, so slot 1's channel rows always come
                        // before slot 2's.
                        lststrInfo.AddRange(ra30_101);

                        break;

                    case (int)enumModuleNameID.RA30_102:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_102, intActiveChVal_RA30_102, setInfoAry_RA30_102) = await GetChannelInfo_AC_INPUT_RMS_2Ch(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_102.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_102;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_102;


                        lststrInfo.AddRange(ra30_102);

                        break;

                    case (int)enumModuleNameID.RA30_103:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_103, intActiveChVal_RA30_103, setInfoAry_RA30_103) = await GetModuleInfoRA30_103(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_103.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_103;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_103;


                        lststrInfo.AddRange(ra30_103);

                        break;

                    case (int)enumModuleNameID.RA30_104:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_104, intActiveChVal_RA30_104, setInfoAry_RA30_104) = await GetMpm1600addOutputItemAsync(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_104.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_104;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_104;


                        lststrInfo.AddRange(ra30_104);

                        break;

                    case (int)enumModuleNameID.RA30_105:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_105, intActiveChVal_RA30_105, setInfoAry_RA30_105) = await GetDC2chAOutputItemAsync(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_105.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_105;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_105;


                        lststrInfo.AddRange(ra30_105);

                        break;

                    case (int)enumModuleNameID.RA30_106:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_106, intActiveChVal_RA30_106, setInfoAry_RA30_106) = await GetTargetSettingStr2(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_106.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_106;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_106;


                        lststrInfo.AddRange(ra30_106);

                        break;

                    case (int)enumModuleNameID.RA30_107:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_107, intActiveChVal_RA30_107, setInfoAry_RA30_107) = await GetChannelInfoAry(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_107.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_107;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_107;


                        lststrInfo.AddRange(ra30_107);

                        break;

                    case (int)enumModuleNameID.RA30_108:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_108, intActiveChVal_RA30_108, setInfoAry_RA30_108) = await GetSlotPara(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_108.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_108;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_108;


                        lststrInfo.AddRange(ra30_108);

                        break;

                    case (int)enumModuleNameID.RA30_109:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        // This formatter takes its arguments in a different order from the others:
                        // folder, module name, slot, active-channel key, running value, then the
                        // slot's SettingInfo.
                        var (ra30_109, intActiveChVal_RA30_109, setInfoAry_RA30_109) = await GetCsvDataSetting(strDataFolderPath, enumModuleNameID.RA30_109.ToString().Replace("_", "-"), intSlot, intActiveCh, intActiveChVal, setInfoAry[intSlot - 1]);

                        intActiveChVal = intActiveChVal_RA30_109;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_109;


                        lststrInfo.AddRange(ra30_109);

                        break;

                    case (int)enumModuleNameID.RA30_112:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_112, intActiveChVal_RA30_112, setInfoAry_RA30_112) = await CvtFormatFileToCsvAry2(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_112.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_112;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_112;


                        lststrInfo.AddRange(ra30_112);

                        break;

                    case (int)enumModuleNameID.RA30_113:

                        int.TryParse(await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH, new UTF8Encoding(false)), out intActiveCh);
                        var (ra30_113, intActiveChVal_RA30_113, setInfoAry_RA30_113) = await GetConvert4IntToOnOff(intActiveCh, intActiveChVal, setInfoAry[intSlot - 1], strDataFolderPath, intSlot, enumModuleNameID.RA30_113.ToString().Replace("_", "-"));

                        intActiveChVal = intActiveChVal_RA30_113;
                        setInfoAry[intSlot - 1] = setInfoAry_RA30_113;


                        lststrInfo.AddRange(ra30_113);

                        break;

                    // Any ID without a case lands here. This includes the 0 left by a failed
                    // parse, unless some module case uses that value.
                    default:

                        // Writes four rows named by DEF_CHANNEL_ITEM_NAME with the slot number and
                        // channel numbers 1 to 4. Each row is followed by four empty
                        // comma-separated fields, so an empty or unknown slot still yields four
                        // channel rows with the same shape.
                        lststrInfo.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlot.ToString(), "1") + ",,,,");
                        lststrInfo.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlot.ToString(), "2") + ",,,,");
                        lststrInfo.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlot.ToString(), "3") + ",,,,");
                        lststrInfo.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlot.ToString(), "4") + ",,,,");

                        break;
                }
            }


            string[] strDataAry = lststrInfo.ToArray();

            // Swaps every estrListSeparator[0] in each line for the separator chosen at
            // gintListSeparator; with index 0 the lines are unchanged. This runs before the
            // decimal step, so a decimal symbol equal to estrListSeparator[0] is not turned into a
            // separator afterwards. In the decimal step, with "," as the symbol, "0.5" becomes
            // "0,5", while ".5" keeps its dot because no digit comes before it.
            strDataAry = strDataAry.Select(s => s.Replace(estrListSeparator[0], estrListSeparator[gintListSeparator])).ToArray();
            // Only a dot between two digits is a decimal point, so only those take the chosen
            // decimal symbol; the dots of labels such as "L.P.F.", "A.A.F.", "B.V." or "Power freq."
            // stay as they are.
            strDataAry = strDataAry.Select(s => Regex.Replace(s, @"(?<=\d)\.(?=\d)", estrDecimalSymbol[gintDecimalSymbol])).ToArray();

            // The returned array already carries both localisation steps, so callers can write it
            // out as it is.
            return (strDataAry, intActiveChVal, setInfoAry);
        }


        #endregion //Method
    }
}
