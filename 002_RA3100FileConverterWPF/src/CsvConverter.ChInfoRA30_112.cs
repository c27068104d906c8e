/*
 * Builds the four per-channel CSV info lines for one RA30_112 slot and fills the matching channel
 * settings. It first reads eight slot parameters from the module parameter INI file. Only channel
 * 1 gets a full line, made of its name from the GUI INI file, its on/off conversion flag and each
 * parameter turned into text through lookup arrays. Channels 2 to 4 get just the item name and
 * empty fields. Async methods cannot take ref parameters, so the channel value and settings that
 * GetConvert2IntToOnOff may change are handed back in the returned tuple along with the lines.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    /// <summary>
    /// CSVファイル変換クラス
    /// </summary>
    internal partial class CsvConverter
    {
        /// <summary>
        /// 形式ファイルパスを受けて、CSV変換して返す関数
        /// </summary>
        /// <param name="intActiveCh">演算入力数</param>
        /// <param name="intActiveChVal">回転数のチャンネル</param>
        /// <param name="setInfo">変換情報</param>
        /// <param name="strDataFolderPath">データフォルダパス</param>
        /// <param name="intSlotNum">スロット番号</param>
        /// <param name="strModuleType">モジュール種別</param>
        internal static async Task<(string[], int, SettingInfo)> CvtFormatFileToCsvAry2(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            List<string> listCsvData = new List<string>();  // 変換データ格納先
            string strInfo = string.Empty;

            // ACT切り替え用演算チャンネル
            var strConvert = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            // strUseFile is a class-level field set before each group of reads, so it names the
            // INI file being read at that step.
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // All eight reads use section Slot{n} with the slot number as passed in, while the
            // channel name below uses Slot{n-1}. For example, slot 3 reads its parameters from
            // Slot3 and its name from Slot2.
            var strParameter1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter1", new UTF8Encoding());
            var strParameter2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter2", new UTF8Encoding());
            var strParameter3 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter3", new UTF8Encoding());
            var strParameter4 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter4", new UTF8Encoding());
            var strParameter5 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter5", new UTF8Encoding());
            var strParameter6 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter6", new UTF8Encoding());
            var strParameter7 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter7", new UTF8Encoding());
            var strParameter8 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter8", new UTF8Encoding());

            // Always adds exactly four lines in channel order, so the index used for the settings
            // arrays is the channel number minus one.
            for (int intChCounter = 1; intChCounter <= 4; intChCounter++)
            {
                // This condition is true only for channel 1, so only key Name0 is ever read.
                if (intChCounter != 2 && intChCounter != 3 && intChCounter != 4)
                {
                    strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                    string guiParam = Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME);
                    string secParam = "Slot" + (intSlotNum - 1).ToString();
                    string keyParam = "Name" + (intChCounter - 1).ToString(); // "Name0", "Name1", "Name2", "Name3"
                    var chNameCfg = new UTF8Encoding(true);
                    var strChName = await Utility.GetIniValueString(guiParam, secParam, keyParam, chNameCfg);
                    setInfo.strChNameAry[intChCounter - 1] = SetSpecialStringReplace(strChName); // "Name"
                    strInfo = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intChCounter.ToString()) + ",";
                    strInfo += strModuleType + ",";
                    strInfo += SetSpecialStringReplace(strChName) + ",";            // CH_NAME
                    strInfo += strConvert[intChCounter - 1] + ",";                    // ACT Conversion or Not
                    // Each parameter is parsed with int.Parse and used as an array index. A
                    // non-numeric value throws FormatException, and a value past an array's bounds
                    // throws IndexOutOfRangeException. For example, Parameter1 "2" selects the
                    // third response-speed entry.
                    strInfo += "[RESP=" + estrRA30_112ResponseSpeedInfo[int.Parse(strParameter1)] + "]";
                    strInfo += " [LIMIT=" + estrRA30_112SamplingLimitInfo[int.Parse(strParameter2)] + "]";
                    strInfo += " [OSC=" + estrRA30_112OSCInfo[int.Parse(strParameter3)] + "]";
                    strInfo += " [TRIG=" + estrRA30_112TRIGInfo[int.Parse(strParameter4)] + "]";
                    strInfo += " [TRIG/EXT.1=" + estrRA30_112TRIGExtInfo[int.Parse(strParameter5)] + "]";
                    strInfo += " [OSC/EXT.2=" + estrRA30_112OSCExtInfo[int.Parse(strParameter6)] + "]";
                    // EXT.1 shows the raw Parameter7 text only when Parameter5 is 1, and any other
                    // value writes ---. EXT.2 follows the same rule with Parameter6 and
                    // Parameter8.
                    if (int.Parse(strParameter5) == 1)
                        strInfo += " [EXT.1=" + strParameter7 + "]";
                    else
                        strInfo += " [EXT.1=---]";
                    if (int.Parse(strParameter6) == 1)
                        strInfo += " [EXT.2=" + strParameter8 + "]";
                    else
                        strInfo += " [EXT.2=---]";

                    // Channel 1 always gets fixed settings: type 0, gain 1, offset 0 and both
                    // coefficients 1, replacing whatever setInfo held at index 0.
                    setInfo.intChTypeAry[intChCounter - 1] = 0; // TYPE
                    setInfo.dblChGainAry[intChCounter - 1] = 1;
                    setInfo.dblChOffsetAry[intChCounter - 1] = 0.000;
                    setInfo.dblChCoefAry[intChCounter - 1] = 1;    // COEF
                    setInfo.dblChCoefPhysicalAry[intChCounter - 1] = 1; // COEF_PHY

                    listCsvData.Add(strInfo);
                }
                else
                {
                    // The item name plus four commas gives the same five-field layout as channel
                    // 1's line. The settings arrays for these channels are left unchanged here.
                    listCsvData.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intChCounter.ToString()) + ",,,,");
                }

            }
            // The returned array always has four elements, one per channel.
            return (listCsvData.ToArray(), intActiveChVal, setInfo);
        }
    }
}
