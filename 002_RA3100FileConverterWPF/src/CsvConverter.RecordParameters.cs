/*
 * Builds the CSV column-header lines for a recording folder and decides whether status columns and
 * min/max pairs are written. The folder kind sets the status and peak flags, and for the storage
 * folder the peak flag is read from the recording parameter INI file. The first column is the time
 * or external-sampling axis, and each active channel of nine slots then adds its named columns,
 * with a unit read from the GUI or module parameter INI files. After Trigger and Mark are
 * optionally added, SetSpecialStringReplace is applied to the header row and to each entry of
 * lstM4NameUnit, the list separator is swapped, and the flags are returned with
 * intM4OneSampleBytes, intM4BitCountMaster, lstM4BitCount and lstM4ChCommentNum unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Text.RegularExpressions;

namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {
        /// <summary>csvファイル収録パラメータ設定</summary>
        internal static async Task<(string[], bool, bool, int, int, List<int>, List<string[]>, List<int[]>)> RecParamSortCsvConverter(string strDataFolderKey,
                                                                                                                            bool bolStatusFlag,
                                                                                                                            bool bolPPFlag,
                                                                                                                            string strDataFolderPath,
                                                                                                                            int intSamplingCycle,
                                                                                                                            string strSamplingUnit,
                                                                                                                            SettingInfo[] setInfoAry,
                                                                                                                            List<string[]> lstM4NameUnit,
                                                                                                                            int intM4OneSampleBytes,
                                                                                                                            int intM4BitCountMaster,
                                                                                                                            List<int> lstM4BitCount,
                                                                                                                            List<int[]> lstM4ChCommentNum)
        {
            // 収録パラメータ設定
            List<string> strList = new List<string>();
            // strCh builds up the whole header row: it starts as the axis column, and each channel
            // appends ",name..." pieces, so every column after the first is led by a comma.
            string     strCh = string.Empty;
            // Holds the bracketed unit of the current channel; every branch taken for an active
            // channel reassigns it before use, so a unit from the previous channel is never
            // carried into the next header.
            string     strChUnit = string.Empty;

            // 使用ファイル名を初期化して変数を保存
            strUseFile = DEF_REC_PARAM_FILE_NAME;
            // The bolStatusFlag and bolPPFlag arguments are overwritten in every branch of this
            // switch, including default, so the values the caller passes in never change the
            // result; only the returned flags carry the decision.
            switch (strDataFolderKey)
            {
                // Memory folders and unknown folder keys get neither status nor min/max columns,
                // printer folders always get both, and storage folders always get status with
                // min/max decided by the INI value below.
                case DEF_REC_DATA_FOLDER_NAME_MEMORY:  // Tiny Recorder
                {
                    bolStatusFlag = false;
                    bolPPFlag     = false;
                    break;
                }
                case DEF_REC_DATA_FOLDER_NAME_PRINTER: // AUTO_PRINT
                {
                    bolStatusFlag = true;
                    bolPPFlag     = true;
                    break;
                }
                case DEF_REC_DATA_FOLDER_NAME_STORAGE: // STORAGE_RECORDER
                {
                    bolStatusFlag = true;
                    // The value under DEF_REC_PARAM_KEY_DATATYPE is compared as text: "1" turns on
                    // the min/max pair columns, while "0" and any other value leave them off. The
                    // INI file is read again for the "1" test.
                    if ((await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_STORAGEPARAMETERS, DEF_REC_PARAM_KEY_DATATYPE, new UTF8Encoding(false))).Equals("0"))
                    {
                        bolPPFlag = false;
                    }
                    else if ((await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_STORAGEPARAMETERS, DEF_REC_PARAM_KEY_DATATYPE, new UTF8Encoding(false))).Equals("1"))
                    {
                        bolPPFlag = true;
                    }
                    else
                    {
                        bolPPFlag = false;
                    }
                    break;
                }
                default:
                {
                    bolStatusFlag = false;
                    bolPPFlag     = false;
                    break;
                }
            }

            // 出力データ先頭に [DATA] を出力
            if (gbolHeaderOutput == true)
            {
                // Added as its own line before the header row, so the returned array holds two
                // lines when gbolHeaderOutput is true and one line otherwise.
                strList.Add("[DATA]");
            }

            // 外部サンプリングなら外部信号名、それ以外は「TIME[単位]」。
            if (intSamplingCycle == 63)
            {
                // Index 0 of estrExtSamplingSignalName is written without a unit; any other
                // gintExtSamplingType gets strSamplingUnit in brackets appended, so unit "mm"
                // gives "name[mm]".
                if (gintExtSamplingType == 0) // 時間
                {
                    strCh = estrExtSamplingSignalName[gintExtSamplingType];
                }
                else
                {
                    strCh = estrExtSamplingSignalName[gintExtSamplingType] + "[" + strSamplingUnit + "]";
                }
            }
            else
            {
                // With strSamplingUnit "ms" the first column reads "TIME[ms]".
                strCh = "TIME[" + strSamplingUnit + "]";
            }

            // Slots are scanned from 0 to 8 and channels within each slot in order, so header
            // column order follows slot, then channel; inactive channels add nothing.
            for (int intSlot = 0; intSlot < 9; intSlot++)
            {
                for (int intCh = 0; intCh < DEF_REC_MODULE_CH_COUNT; intCh++)
                {
                    // type stays 0 when the INI value is missing or not an integer, because
                    // int.TryParse writes 0 on failure, and that sends the channel to the
                    // module-type unit lookup below.
                    int type = 0;
                    if (setInfoAry[intSlot].bolChActiveFlagAry[intCh])
                    {
                        // Set before the GUI file is read below; if the custom-unit branch is not
                        // taken, it is switched again to the module parameter file.
                        strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                        // This GUI file uses a 0-based section name ("Slot0" for the first slot),
                        // while the module parameter file below uses intSlot + 1; the key is the
                        // conversion-unit key with the channel index appended.
                        int.TryParse(await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlot.ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONUNITINDEX + intCh.ToString(), new UTF8Encoding(true)), out type);
                        // A custom unit is used only when a conversion index is set and the
                        // channel type is 1. The stored index is 1-based, so type 3 reads the unit
                        // key ending in 2 from the custom-units section.
                        if ((type > 0) && (setInfoAry[intSlot].intChTypeAry[intCh] == 1))
                        {
                            strChUnit = "[" + await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), DEF_REC_GUI_MODULE_PARAM_INFO_SECSION_CONVERSIONUNITSCUSTOM, DEF_REC_GUI_MODULE_PARAM_INFO_KEY_UNIT + (type - 1).ToString(), new UTF8Encoding(true)) + "]";
                        }
                        else
                        {
                            // 使用ファイル名を初期化して変数を保存
                            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
                            // For module types 1 and 3, the slot's Parameter1 (channel 0) or
                            // Parameter2 (any other channel) is parsed as an index into a range
                            // table, and every digit is removed from that entry, so an entry such
                            // as "500mV" becomes "[mV]". int.Parse throws if the stored text is
                            // not an integer, and an index outside the table throws as well.
                            if (setInfoAry[intSlot].intChModuleType == 1) // RA30-101
                            {
                                if (intCh == 0)                                                  // CH1
                                {
                                    strChUnit = "[" + Regex.Replace(estrRA30_101RangeInfo[int.Parse(await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlot + 1).ToString(), "Parameter1", new UTF8Encoding(false)))], @"\d", "") + "]";
                                }
                                else                                                             // CH2
                                {
                                    strChUnit = "[" + Regex.Replace(estrRA30_101RangeInfo[int.Parse(await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlot + 1).ToString(), "Parameter2", new UTF8Encoding(false)))], @"\d", "") + "]";
                                }
                            }
                            else if (setInfoAry[intSlot].intChModuleType == 3)                 // RA30-103
                            {
                                if (intCh == 0)                                                  // CH1
                                {
                                    strChUnit = "[" + Regex.Replace(estrRA30_103RangeInfo[int.Parse(await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlot + 1).ToString(), "Parameter1", new UTF8Encoding(false)))], @"\d", "") + "]";
                                }
                                else                                                             // CH2
                                {
                                    strChUnit = "[" + Regex.Replace(estrRA30_103RangeInfo[int.Parse(await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlot + 1).ToString(), "Parameter2", new UTF8Encoding(false)))], @"\d", "") + "]";
                                }
                            }
                            else if (setInfoAry[intSlot].intChModuleType == 4)                 // RA30-104
                            {
                                // Types 4, 7, 8 and 9 take the unit already held for the channel
                                // in strChUnitAry, type 6 is fixed to °C, and any other type falls
                                // back to volts.
                                strChUnit = "[" + setInfoAry[intSlot].strChUnitAry[intCh] + "]";
                            }
                            else if (setInfoAry[intSlot].intChModuleType == 6)                 // RA30-106
                            {
                                strChUnit = "[°C]";
                            }
                            else if (setInfoAry[intSlot].intChModuleType == 7)                 // RA30-107
                            {
                                strChUnit = "[" + setInfoAry[intSlot].strChUnitAry[intCh] + "]";
                            }
                            else if (setInfoAry[intSlot].intChModuleType == 8)                 // RA30-108
                            {
                                strChUnit = "[" + setInfoAry[intSlot].strChUnitAry[intCh] + "]";
                            }
                            else if (setInfoAry[intSlot].intChModuleType == 9)                 // RA30-109
                            {
                                strChUnit = "[" + setInfoAry[intSlot].strChUnitAry[intCh] + "]";
                            }
                            else                                                               // それ以外はデフォルト
                            {
                                strChUnit = "[V]";
                            }
                        }
                        // csv用文字配列へ設定名を登録
                        switch (setInfoAry[intSlot].intChModuleType)
                        {
                            // Only the module types listed in this switch produce columns; an
                            // active channel of any other type still gets a unit but adds nothing
                            // to the header.
                            case (int)CModuleType.M107:
                            case (int)CModuleType.M103:
                            case (int)CModuleType.M101:
                            case (int)CModuleType.M104:
                            case (int)CModuleType.M106:
                            case (int)CModuleType.M108:
                            case (int)CModuleType.M109:
                            case (int)CModuleType.M107C:
                            case (int)CModuleType.M113:
                            {
                                // With peak data each channel yields two columns: channel "CH1"
                                // with unit "[V]" gives ",CH1-Min[V],CH1-Max[V]". Without it, the
                                // channel yields one column, ",CH1[V]".
                                if (bolPPFlag == true)  // ピークホールド
                                {
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "-Min" + strChUnit;
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "-Max" + strChUnit;
                                }
                                else
                                {
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + strChUnit;
                                }
                                break;
                            }
                            // This type writes no unit. Each active channel emits eight A columns
                            // named from channel intCh and eight B columns named from channel
                            // intCh + 1, which is 16 columns in all, or 32 when peak data adds an
                            // A-Flag or B-Flag after each value. intCh + 1 must be a valid index
                            // into strChNameAry.
                            case (int)CModuleType.M105:
                            {
                                if (bolPPFlag == true)  // ピークホールド
                                {
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[1]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[1]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[2]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[2]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[3]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[3]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[4]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[4]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[5]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[5]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[6]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[6]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[7]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[7]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[8]" + "," + setInfoAry[intSlot].strChNameAry[intCh] + "A-Flag[8]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[1]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[1]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[2]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[2]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[3]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[3]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[4]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[4]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[5]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[5]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[6]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[6]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[7]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[7]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[8]" + "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B-Flag[8]";
                                }
                                else
                                {
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[1]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[2]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[3]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[4]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[5]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[6]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[7]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh] + "A[8]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[1]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[2]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[3]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[4]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[5]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[6]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[7]";
                                    strCh += "," + setInfoAry[intSlot].strChNameAry[intCh + 1] + "B[8]";
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // DIのトリガ・マークは収録パラメータでステータス情報を取得
            if (bolStatusFlag == true)
            {
                // Trigger and Mark always come last, after every channel column, and only when the
                // folder kind set bolStatusFlag.
                strCh += ",Trigger,Mark";
            }
            // Runs on the finished row after all names and units are in place, so it covers
            // channel names, units and fixed column names alike.
            strCh = SetSpecialStringReplace(strCh);

            for(int intCountParam = 0; intCountParam < lstM4NameUnit.Count; intCountParam++)
            {
                // Each entry is replaced inside the caller's list, and the same list object is
                // returned, so the caller sees the changed names through either reference.
                lstM4NameUnit[intCountParam] = SetSpecialStringReplace(lstM4NameUnit[intCountParam]);
            }

            strList.Add(strCh);
            // Every line, including "[DATA]", has each occurrence of estrListSeparator[0] replaced
            // by the entry selected by gintListSeparator; when gintListSeparator is 0 the text is
            // left as it is.
            return (strList.Select(s => s.Replace(estrListSeparator[0], estrListSeparator[gintListSeparator])).ToArray(),
                    bolStatusFlag,
                    bolPPFlag,
                    intM4OneSampleBytes,
                    intM4BitCountMaster,
                    lstM4BitCount,
                    lstM4NameUnit,
                    lstM4ChCommentNum);
        }
    }
}
