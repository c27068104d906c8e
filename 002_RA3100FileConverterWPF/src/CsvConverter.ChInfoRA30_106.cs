/*
 * Builds the per-channel setting lines of the CSV output for one module slot, and fills the
 * matching per-channel fields of setInfo that the conversion uses later. The module parameter file
 * is read first: sixteen keys for that slot give the channel 1 and 2 update, input type, range,
 * sensor type, RJC and open-detect codes. Then, for channels 1 and 2 only, the GUI settings file
 * gives the channel name, conversion mode, gain, offset and wave inversion. The shared static
 * strUseFile is set to whichever file is being read at the time. Channels 3 and 4 produce
 * item-name-only lines, so the result always holds four lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace RA3100FileConverterWPF
{
    partial class CsvConverter
    {
        /////////////////////////////////////////////////////////////////////////////////
        // 各パラメータごとの出力設定文字列の取得(パラメータデータエリア)
        // 引数：intActiveCh          [I/-]　有効チャンネル設定値
        //       intActiveChVal       [I/O]　有効チャンネル値
        //       setInfo              [I/O]　保存設定情報一時退避領域
        //       strDataFolderPath    [I/-]　データフォルダパス
        //       intSlotNum           [I/-]　スロット番号
        //       strModuleType        [I/-]　モジュール種別
        // 戻り値：出力データ文字列配列、有効チャンネル値、設定情報構造体
        // 機能説明： 各パラメータごとの出力設定文字列の取得
        /////////////////////////////////////////////////////////////////////////////////
        async static Task<(string[] str, int, SettingInfo)> GetTargetSettingStr2(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            // Collects one output line per channel, from channel 1 to channel 4.
            List<string> makeStrData = new List<string>();
            // Rebuilt from scratch for each of channels 1 and 2 before it is added to makeStrData.
            string strData = string.Empty;
            string strChName;
            string strConversionType;
            string strConversionGain;
            string strConversionOffset;
            string strWaveInversion;
            // Target of bool.TryParse below, which leaves it false when parsing fails.
            bool bolWaveInversion = false;

            // Converts the active-channel setting into display strings. The call may update
            // intActiveChVal and setInfo through ref. The result is indexed by ch - 1 below, so it
            // needs at least two entries.
            string[] strActiveChInfoAry = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            // 計測モジュールパラメータファイル
            CsvConverter.strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // Ch1 データ更新
            string strCh1DataUpdate = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter1", new UTF8Encoding(false));
            // Ch2 データ更新
            string strCh2DataUpdate = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter2", new UTF8Encoding(false));
            // Ch1 入力種別(0:サーモカップル)
            string strCh1InputType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter3", new UTF8Encoding(false));
            // Ch2 入力種別(0:サーモカップル)
            string strCh2InputType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter4", new UTF8Encoding(false));
            // Ch1 サーモカップルのRange
            string strCh1TcRange = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter5", new UTF8Encoding(false));
            // Ch2 サーモカップルのRange
            string strCh2TcRange = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter6", new UTF8Encoding(false));
            // Ch1 サーモカップル種類
            string strCh1TcType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter7", new UTF8Encoding(false));
            // Ch2 サーモカップル種類
            string strCh2TcType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter8", new UTF8Encoding(false));
            // Ch1 REF Junction Compensation
            string strCh1RjcInfo = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter9", new UTF8Encoding(false));
            // Ch2 REF Junction Compensation
            string strCh2RjcInfo = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter10", new UTF8Encoding(false));
            // Ch1 Open Detect情報
            string strCh1OpenDetect = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter11", new UTF8Encoding(false));
            // Ch2 Open Detect情報
            string strCh2OpenDetect = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter12", new UTF8Encoding(false));
            // Ch1 サーモカップル以外のRange
            string strCh1RtdRange = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter13", new UTF8Encoding(false));
            // Ch2 サーモカップル以外のRange
            string strCh2RtdRange = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter14", new UTF8Encoding(false));
            // Ch1 センサータイプ
            string strCh1RtdType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter15", new UTF8Encoding(false));
            // Ch2 センサータイプ
            string strCh2RtdType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter16", new UTF8Encoding(false));

            // ｃｈ数分ループを周り、パラメータの値を出力文字列にする
            for (int ch = 1; ch <= 4; ch++)
            {
                // Ch3, 4 は項目名のみ出力
                if (ch == 3 || ch == 4)
                {
                    // The four commas leave empty fields, so this line has the same five columns
                    // as a full line: item name, module type, channel name, active state and
                    // settings. setInfo entries for indexes 2 and 3 are not touched.
                    makeStrData.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), ch.ToString()) + ",,,,");
                    // Skips all GUI file reads for these channels.
                    continue;
                }

                // 画面のGUI設定値ファイル
                CsvConverter.strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;

                // chの名前
                strChName = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), "Name" + (ch - 1).ToString(), new UTF8Encoding(true));
                // 換算の有無
                strConversionType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (ch - 1).ToString(), new UTF8Encoding(true));
                // 換算のGain
                strConversionGain = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (ch - 1).ToString(), new UTF8Encoding(true));
                // 換算のOffset
                strConversionOffset = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (ch - 1).ToString(), new UTF8Encoding(true));
                // WaveInversion情報
                strWaveInversion = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (ch - 1).ToString(), new UTF8Encoding(true));

                // setInfoに格納する過程で特殊記号を除外
                setInfo.strChNameAry[ch - 1] = CsvConverter.SetSpecialStringReplace(strChName);

                // ChごとにあるWaveInversion情報を書き出す
                if (strWaveInversion.Equals(string.Empty) || !bool.TryParse(strWaveInversion, out bolWaveInversion))
                {
                    // Empty or unparsable text counts as no inversion. bool.TryParse accepts
                    // "True" or "false" in any letter case.
                    setInfo.bolChWaveInversionAry[ch - 1] = false;
                }
                else
                {
                    // Stores the parsed flag. The flag selects the WaveINV text further down.
                    setInfo.bolChWaveInversionAry[ch - 1] = bolWaveInversion;
                }

                // 文字列の組み立て---start---
                strData = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), ch.ToString()) + ",";
                // Second column: the module type string passed in by the caller.
                strData += strModuleType + ",";
                // Writes the same sanitized name that was just stored in setInfo.strChNameAry.
                strData += CsvConverter.SetSpecialStringReplace(strChName) + ",";
                // Active state text for this channel, taken from the array built at the start.
                strData += strActiveChInfoAry[ch - 1] + ",";

                // 換算情報
                if (strConversionType.Equals("0"))
                {
                    // 換算なし
                    strData += "[GAIN=1]";
                    // With conversion off, fixed gain 1 and offset 0 are written, whatever the
                    // file holds for gain and offset.
                    strData += " [OFFSET=0]";
                    // Convert.ToInt32 maps false to 0 and true to 1, so the inversion text array
                    // needs at least two entries.
                    strData += " [WaveINV=" + CsvConverter.estrRA30_106WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[ch - 1])] + "]";
                    // Type 0 marks an unconverted channel. Gain 1 and offset 0 make any scaling by
                    // gain and offset leave values unchanged.
                    setInfo.intChTypeAry[ch - 1] = 0;
                    setInfo.dblChGainAry[ch - 1] = 1d;
                    setInfo.dblChOffsetAry[ch - 1] = 0d;
                }
                else
                {
                    // 換算あり
                    strData += "[GAIN=" + strConversionGain + "]";
                    // Any conversion value other than "0", including an empty string, takes this
                    // branch. The gain and offset text is written to the CSV exactly as read from
                    // the file.
                    strData += " [OFFSET=" + strConversionOffset + "]";
                    strData += " [WaveINV=" + CsvConverter.estrRA30_106WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[ch - 1])] + "]";
                    // Type 1 marks a converted channel.
                    setInfo.intChTypeAry[ch - 1] = 1;
                    // double.Parse uses the current culture and throws FormatException when the
                    // gain or offset text is empty or not numeric. For example, "2.5" gives a gain
                    // of 2.5.
                    setInfo.dblChGainAry[ch - 1] = double.Parse(strConversionGain);
                    setInfo.dblChOffsetAry[ch - 1] = double.Parse(strConversionOffset);
                }

                // Channel 1 reads the odd-numbered parameters (Ch1 values). Channel 2 falls
                // through to the else-if and else branches, which read the Ch2 values. Input type
                // "0" selects the thermocouple layout, and any other value selects the other
                // layout.
                if (ch == 1)
                {
                    // サーモカップルかサーモカップル以外を分ける
                    if (strCh1InputType.Equals("0"))
                    {
                        //サーモカップル
                        strData += " [TYPE=" + CsvConverter.estrRA30_106TypeTcInfo[int.Parse(strCh1TcType)] + "]";
                        // The thermocouple and non-thermocouple branches share one range text
                        // table. Every code is turned into a table index with int.Parse, so an
                        // empty code throws FormatException, and a code past the end of its table
                        // throws IndexOutOfRangeException.
                        strData += " [RANGE=" + CsvConverter.estrRA30_106RangeInfo[int.Parse(strCh1TcRange)] + "]";
                        strData += " [UPDATE=" + CsvConverter.estrRA30_106DataUpdateInfo[int.Parse(strCh1DataUpdate)] + "]";
                        // RJC and OpenDetect are written only for thermocouple inputs.
                        strData += " [RJC=" + CsvConverter.estrRA30_106ReferenceJunctionCompensationInfo[int.Parse(strCh1RjcInfo)] + "]";
                        strData += " [OpenDetect=" + CsvConverter.estrRA30_106OpenDetectInfo[int.Parse(strCh1OpenDetect)] + "]";
                        // The range table holds three entries per sensor type, so the index is
                        // type * 3 + range. For example, type 2 with range 1 reads entry 7. The
                        // coefficient is that range value divided by the thermocouple full scale.
                        setInfo.dblChCoefAry[ch - 1] = CsvConverter.dblRA30_106TcRangeAry[int.Parse(strCh1TcType) * 3 + int.Parse(strCh1TcRange)] / CsvConverter.dblRA30_106TcFullScale;
                        // The physical coefficient is set to the same value as the coefficient.
                        setInfo.dblChCoefPhysicalAry[ch - 1] = CsvConverter.dblRA30_106TcRangeAry[int.Parse(strCh1TcType) * 3 + int.Parse(strCh1TcRange)] / CsvConverter.dblRA30_106TcFullScale;
                    }
                    else
                    {
                        //サーモカップル以外
                        strData += " [TYPE=" + CsvConverter.estrRA30_106TypeRtdInfo[int.Parse(strCh1RtdType)] + "]";
                        // The non-thermocouple layout has no RJC or OpenDetect fields, so its line
                        // ends after UPDATE.
                        strData += " [RANGE=" + CsvConverter.estrRA30_106RangeInfo[int.Parse(strCh1RtdRange)] + "]";
                        strData += " [UPDATE=" + CsvConverter.estrRA30_106DataUpdateInfo[int.Parse(strCh1DataUpdate)] + "]";
                        // Uses the same type * 3 + range indexing, but with the non-thermocouple
                        // range table and full scale.
                        setInfo.dblChCoefAry[ch - 1] = CsvConverter.dblRA30_106RtdRangeAry[int.Parse(strCh1RtdType) * 3 + int.Parse(strCh1RtdRange)] / CsvConverter.dblRA30_106RtdFullScale;
                        setInfo.dblChCoefPhysicalAry[ch - 1] = CsvConverter.dblRA30_106RtdRangeAry[int.Parse(strCh1RtdType) * 3 + int.Parse(strCh1RtdRange)] / CsvConverter.dblRA30_106RtdFullScale;
                    }
                }
                else if (strCh2InputType.Equals("0"))
                {
                    //サーモカップル
                    strData += " [TYPE=" + CsvConverter.estrRA30_106TypeTcInfo[int.Parse(strCh2TcType)] + "]";
                    // Channel 2 thermocouple: the same layout as channel 1, built from the Ch2
                    // codes.
                    strData += " [RANGE=" + CsvConverter.estrRA30_106RangeInfo[int.Parse(strCh2TcRange)] + "]";
                    strData += " [UPDATE=" + CsvConverter.estrRA30_106DataUpdateInfo[int.Parse(strCh2DataUpdate)] + "]";
                    // RJC and OpenDetect are added only in the thermocouple case, as for channel
                    // 1.
                    strData += " [RJC=" + CsvConverter.estrRA30_106ReferenceJunctionCompensationInfo[int.Parse(strCh2RjcInfo)] + "]";
                    strData += " [OpenDetect=" + CsvConverter.estrRA30_106OpenDetectInfo[int.Parse(strCh2OpenDetect)] + "]";
                    // Index is type * 3 + range into the thermocouple table, divided by its full
                    // scale.
                    setInfo.dblChCoefAry[ch - 1] = CsvConverter.dblRA30_106TcRangeAry[int.Parse(strCh2TcType) * 3 + int.Parse(strCh2TcRange)] / CsvConverter.dblRA30_106TcFullScale;
                    // Same value as the coefficient above.
                    setInfo.dblChCoefPhysicalAry[ch - 1] = CsvConverter.dblRA30_106TcRangeAry[int.Parse(strCh2TcType) * 3 + int.Parse(strCh2TcRange)] / CsvConverter.dblRA30_106TcFullScale;
                }
                else
                {
                    //サーモカップル以外
                    strData += " [TYPE=" + CsvConverter.estrRA30_106TypeRtdInfo[int.Parse(strCh2RtdType)] + "]";
                    // Channel 2 non-thermocouple: the same layout as channel 1, built from the Ch2
                    // codes.
                    strData += " [RANGE=" + CsvConverter.estrRA30_106RangeInfo[int.Parse(strCh2RtdRange)] + "]";
                    strData += " [UPDATE=" + CsvConverter.estrRA30_106DataUpdateInfo[int.Parse(strCh2DataUpdate)] + "]";
                    // Index is type * 3 + range into the non-thermocouple table, divided by its
                    // full scale.
                    setInfo.dblChCoefAry[ch - 1] = CsvConverter.dblRA30_106RtdRangeAry[int.Parse(strCh2RtdType) * 3 + int.Parse(strCh2RtdRange)] / CsvConverter.dblRA30_106RtdFullScale;
                    setInfo.dblChCoefPhysicalAry[ch - 1] = CsvConverter.dblRA30_106RtdRangeAry[int.Parse(strCh2RtdType) * 3 + int.Parse(strCh2RtdRange)] / CsvConverter.dblRA30_106RtdFullScale;
                }
                // 文字列の組み立て---end---

                // STRdataに出力文字列を突っ込んでいく。
                makeStrData.Add(strData);
            }

            // The updated intActiveChVal and setInfo are returned in the tuple because an async
            // method cannot take ref or out parameters.
            return (makeStrData.ToArray(), intActiveChVal, setInfo);
        }
    }
}
