/*
 * Builds the per-channel CSV rows that describe module settings for two module kinds, and fills
 * the matching SettingInfo arrays along the way. Each method first calls GetConvert2IntToOnOff,
 * which updates the active-channel value and setInfo by ref. It then reads slot-level parameters
 * once from the module parameter INI file and loops over four channel positions, reading
 * per-channel values from the GUI module parameter INI file. Channels 3 and 4 always produce blank
 * rows. Each method returns four rows plus the updated active value and setInfo, and sets the
 * shared static strUseFile before each group of INI reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    /// <summary>
    /// CSV変換クラス
    /// </summary>
    internal partial class CsvConverter
    {
        /// <summary>
        /// RA3100モジュール設定情報(MPM-1600AD/DA1600用)を生成する。
        /// </summary>
        /// <param name="intActiveCh">有効状態値</param>
        /// <param name="intActiveChVal">有効状態値(全スロット分)</param>
        /// <param name="setInfo">設定情報</param>
        /// <param name="strDataFolderPath">データフォルダパス</param>
        /// <param name="intSlotNum">スロット番号</param>
        /// <param name="strModuleType">モジュールタイプ</param>
        /// <returns>CSV情報(文字列), 有効状態値(全スロット分), 設定情報</returns>
        public static async Task<(string[] strCsvDataAry, int intActiveChangedVal, SettingInfo setInfo)> GetMpm1600addOutputItemAsync(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            var csvAry = new List<string>();
            string chInfo = string.Empty;
            string strTmp = string.Empty;
            bool valueBool = false;

            // intActiveChVal and setInfo are passed by ref, so whatever GetConvert2IntToOnOff
            // changes in them is what the returned tuple carries. Its ON/OFF text array is indexed
            // by channel (i - 1) when the row is built.
            string[] onoffInfoAry = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            // モジュール設定ファイルからの情報
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // The module file is read without a BOM and keyed by the one-based slot number.
            // Parameter1 and Parameter2 hold indexes into dblRA30_104RangeAry for channel 1 and
            // channel 2, and they also pick the bridge-voltage entry.
            string strRange1 = await Utility.GetIniValueString(
                                            Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                            "Slot" + intSlotNum.ToString(),
                                            "Parameter1",
                                            new UTF8Encoding(false));

            string strRange2 = await Utility.GetIniValueString(
                                                    Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                    "Slot" + intSlotNum.ToString(),
                                                    "Parameter2",
                                                    new UTF8Encoding(false));

            // Parameter3 and Parameter4 are indexes into estrRA30_104LowPassFilterInfo for channel
            // 1 and channel 2.
            string strLowPassFilter1 = await Utility.GetIniValueString(
                                                    Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                    "Slot" + intSlotNum.ToString(),
                                                    "Parameter3",
                                                    new UTF8Encoding(false));

            string strLowPassFilter2 = await Utility.GetIniValueString(
                                                    Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                    "Slot" + intSlotNum.ToString(),
                                                    "Parameter4",
                                                    new UTF8Encoding(false));

            // Parameter5 and Parameter6 are indexes into estrRA30_104InputCouplingInfo for channel
            // 1 and channel 2.
            string strInputCoupling1 = await Utility.GetIniValueString(
                                                    Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                    "Slot" + intSlotNum.ToString(),
                                                    "Parameter5",
                                                    new UTF8Encoding(false));

            string strInputCoupling2 = await Utility.GetIniValueString(
                                                    Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                    "Slot" + intSlotNum.ToString(),
                                                    "Parameter6",
                                                    new UTF8Encoding(false));

            // Parameter9 and Parameter10 are integer values that are divided by 10 before being
            // printed, so for example "25" becomes 2.5.
            string strCalibrationVoltage1 = await Utility.GetIniValueString(
                                                    Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                    "Slot" + intSlotNum.ToString(),
                                                    "Parameter9",
                                                    new UTF8Encoding(false));

            string strCalibrationVoltage2 = await Utility.GetIniValueString(
                                                    Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                    "Slot" + intSlotNum.ToString(),
                                                    "Parameter10",
                                                    new UTF8Encoding(false));

            // The loop always yields exactly four rows: channels 1 and 2 carry data, and channels
            // 3 and 4 are placeholders.
            for (int i = 1; i <= 4; i++)
            {
                // 3ch, 4ch は欠番
                if (i == 3 || i == 4)
                {
                    // A placeholder row is the channel name followed by four commas, which gives
                    // five fields, the same count as a data row (name, type, point, on/off,
                    // details).
                    csvAry.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), i.ToString()) + ",,,,");
                    continue;
                }

                // GUIモジュール設定ファイルからの情報(値の取得前にファイル指定のための変数に設定ファイル格納)
                strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                // The GUI file is read with a BOM-emitting UTF-8 encoding and uses zero-based
                // indexes for both slot and channel. For example, slot 3 channel 2 reads section
                // "Slot2", key "Name1", whereas the module file above uses "Slot3".
                string strMeasuringPoint = await Utility.GetIniValueString(
                                                        Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                                                        "Slot" + (intSlotNum - 1).ToString(),
                                                        "Name" + (i - 1).ToString(),
                                                        new UTF8Encoding(true));

                string strOldConvertType = await Utility.GetIniValueString(
                                                        Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                                                        "Slot" + (intSlotNum - 1).ToString(),
                                                        DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (i - 1).ToString(),
                                                        new UTF8Encoding(true));

                string strCoefGain = await Utility.GetIniValueString(
                                                        Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                                                        "Slot" + (intSlotNum - 1).ToString(),
                                                        DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (i - 1).ToString(),
                                                        new UTF8Encoding(true));

                string strMeasuringOffset = await Utility.GetIniValueString(
                                                        Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                                                        "Slot" + (intSlotNum - 1).ToString(),
                                                        DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (i - 1).ToString(),
                                                        new UTF8Encoding(true));

                // strTmp receives the wave-inversion text for this channel and is reused on every
                // pass through the loop.
                strTmp = await Utility.GetIniValueString(
                                                        Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                                                        "Slot" + (intSlotNum - 1).ToString(),
                                                        DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (i - 1).ToString(),
                                                        new UTF8Encoding(true));

                // バッファから値を設定
                setInfo.strChNameAry[i - 1] = SetSpecialStringReplace(strMeasuringPoint);
                // Empty or non-boolean text falls back to false. Boolean.TryParse accepts "True"
                // or "false" in any letter case.
                if (strTmp.Equals(string.Empty) || !Boolean.TryParse(strTmp, out valueBool))
                {
                    setInfo.bolChWaveInversionAry[i - 1] = false;
                }
                else
                {
                    setInfo.bolChWaveInversionAry[i - 1] = valueBool;
                }

                // CSV形式に
                chInfo = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), i.ToString()) + ",";
                chInfo += strModuleType + ",";                              // モジュールタイプ
                chInfo += SetSpecialStringReplace(strMeasuringPoint) + ",";     // 計測点
                chInfo += onoffInfoAry[i - 1] + ",";                        // 計測設定

                // Only the exact string "0" takes this branch, which writes a fixed gain of 1 and
                // offset of 0 and ignores the stored values. Any other text, including an empty
                // string, takes the else branch.
                if (strOldConvertType.Equals("0")) // 線形
                {
                    chInfo += "[GAIN=1]";
                    chInfo += " [OFFSET=0]";
                    // Convert.ToInt32 turns the inversion flag into 0 or 1, which selects the
                    // entry in the inversion text table.
                    chInfo += " [WaveINV=" + estrRA30_104WaveInversionInfo[System.Convert.ToInt32(setInfo.bolChWaveInversionAry[i - 1])] + "]";

                    // Type 0 with gain 1 and offset 0 is stored in setInfo so that later
                    // processing sees the same values the CSV shows.
                    setInfo.intChTypeAry[i - 1] = 0;
                    setInfo.dblChGainAry[i - 1] = 1;
                    setInfo.dblChOffsetAry[i - 1] = 0;
                }
                else // その他変換方法
                {
                    // The gain and offset strings are written to the CSV exactly as read, while
                    // setInfo gets their parsed numeric values.
                    chInfo += "[GAIN=" + strCoefGain + "]";
                    chInfo += " [OFFSET=" + strMeasuringOffset + "]";
                    chInfo += " [WaveINV=" + estrRA30_104WaveInversionInfo[System.Convert.ToInt32(setInfo.bolChWaveInversionAry[i - 1])] + "]";

                    setInfo.intChTypeAry[i - 1] = 1;
                    // Double.Parse uses the current culture and throws if the stored gain or
                    // offset text is empty or not numeric, so the whole call fails for that slot.
                    setInfo.dblChGainAry[i - 1] = Double.Parse(strCoefGain);
                    setInfo.dblChOffsetAry[i - 1] = Double.Parse(strMeasuringOffset);
                }

                // Channel 1 uses the odd-numbered slot parameters (1, 3, 5, 9) and channel 2 the
                // even ones (2, 4, 6, 10). Both channels use unit entry 0.
                if (i == 1) // 1chの場合
                {
                    chInfo += " [RANGE=" + dblRA30_104RangeAry[int.Parse(strRange1)].ToString() + strRA30_104UnitAry[0] + "]";
                    // The bridge-voltage index is the range index divided by half the range table
                    // length, so the first half of the table maps to entry 0 and the second half
                    // to entry 1. For example, with 8 ranges, index 5 gives 5 / 4 = 1.
                    chInfo += " [B.V.=" + estrRA30_104BridgeVoltInfo[int.Parse(strRange1) / (dblRA30_104RangeAry.Length / 2)] + "]";
                    chInfo += " [COUPLING=" + estrRA30_104InputCouplingInfo[int.Parse(strInputCoupling1)] + "]";
                    chInfo += " [L.P.F.=" + estrRA30_104LowPassFilterInfo[int.Parse(strLowPassFilter1)] + "]";
                    // The integer is cast to double before dividing, so "25" prints as 2.5 rather
                    // than 2.
                    chInfo += " [CAL=" + ((double)int.Parse(strCalibrationVoltage1) / 10).ToString() + strRA30_104UnitAry[0] + "]";

                    // Each coefficient is the selected range divided by its full scale. The
                    // electrical coefficient and the physical coefficient come from separate
                    // tables.
                    setInfo.dblChCoefAry[i - 1] = dblRA30_104RangeAry[int.Parse(strRange1)] / dblRA30_104FullScale;
                    setInfo.dblChCoefPhysicalAry[i - 1] = dblRA30_104RangePhysicalAry[int.Parse(strRange1)] / dblRA30_104FullScalePhysical;
                    setInfo.strChUnitAry[i - 1] = strRA30_104UnitAry[0];
                }
                else // 2chの場合
                {
                    // Same construction as channel 1 but driven by Parameter2, 4, 6 and 10. A
                    // non-numeric or out-of-range index throws here.
                    chInfo += " [RANGE=" + dblRA30_104RangeAry[int.Parse(strRange2)].ToString() + strRA30_104UnitAry[0] + "]";
                    chInfo += " [B.V.=" + estrRA30_104BridgeVoltInfo[int.Parse(strRange2) / (dblRA30_104RangeAry.Length / 2)] + "]";
                    chInfo += " [COUPLING=" + estrRA30_104InputCouplingInfo[int.Parse(strInputCoupling2)] + "]";
                    chInfo += " [L.P.F.=" + estrRA30_104LowPassFilterInfo[int.Parse(strLowPassFilter2)] + "]";
                    chInfo += " [CAL=" + ((double)int.Parse(strCalibrationVoltage2) / 10).ToString() + strRA30_104UnitAry[0] + "]";

                    setInfo.dblChCoefAry[i - 1] = dblRA30_104RangeAry[int.Parse(strRange2)] / dblRA30_104FullScale;
                    setInfo.dblChCoefPhysicalAry[i - 1] = dblRA30_104RangePhysicalAry[int.Parse(strRange2)] / dblRA30_104FullScalePhysical;
                    setInfo.strChUnitAry[i - 1] = strRA30_104UnitAry[0];
                }
                // The completed row is added in channel order, so the output index equals the
                // channel number minus one.
                csvAry.Add(chInfo);
            }
            // The returned intActiveChVal and setInfo are the values updated by
            // GetConvert2IntToOnOff and by this loop.
            return (csvAry.ToArray(), intActiveChVal, setInfo);
        }

        /// <summary>
        /// RA3100モジュール設定情報(DC2ch_A)を生成する。
        /// </summary>
        /// <param name="intActiveCh">有効状態値</param>
        /// <param name="intActiveChVal">有効状態値(全スロット分)</param>
        /// <param name="setInfo">設定情報</param>
        /// <param name="strDataFolderPath">データフォルダパス</param>
        /// <param name="intSlotNum">スロット番号</param>
        /// <param name="strModuleType">モジュールタイプ</param>
        /// <returns>CSV情報(文字列), 有効状態値(全スロット分), 設定情報</returns>
        public static async Task<(string[] csvDataAry, int intActiveChangedVal, SettingInfo setInfo)> GetDC2chAOutputItemAsync(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            var csvAry = new List<string>();
            string chInfo = string.Empty;
            int intTmp = 0;

            // The returned ON/OFF text array is discarded and only the ref updates are kept. For
            // this module, ON/OFF comes from the Parameter1 bitmask instead.
            GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            // モジュール設定ファイルからの情報
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // Parameter1 is a bitmask of measured channels. Parameter2 and Parameter10 are packed
            // format words for channel 1 and channel 2.
            string strMeasureOnOff = await Utility.GetIniValueString(
                                                Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                "Slot" + intSlotNum.ToString(),
                                                "Parameter1",
                                                new UTF8Encoding(false));

            string strCh1Format = await Utility.GetIniValueString(
                                                Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                "Slot" + intSlotNum.ToString(),
                                                "Parameter2",
                                                new UTF8Encoding(false));

            string strCh2Format = await Utility.GetIniValueString(
                                                Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME),
                                                "Slot" + intSlotNum.ToString(),
                                                "Parameter10",
                                                new UTF8Encoding(false));

            for (int i = 1; i <= 4; i++)
            {
                // 3ch, 4ch は欠番
                if (i == 3 || i == 4)
                {
                    csvAry.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), i.ToString()) + ",,,,");
                    continue;
                }

                // GUIモジュール設定ファイルからの情報(値の取得前にファイル指定のための変数に設定ファイル格納)
                strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                // Only the channel name is read from the GUI file for this module, again with
                // zero-based slot and channel indexes.
                string strMeasuringPoint = await Utility.GetIniValueString(
                                                        Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME),
                                                        "Slot" + (intSlotNum - 1).ToString(),
                                                        "Name" + (i - 1).ToString(),
                                                        new UTF8Encoding(true));

                // バッファから値を設定
                setInfo.strChNameAry[i - 1] = SetSpecialStringReplace(strMeasuringPoint);

                // CSV形式に
                chInfo = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), i.ToString()) + ",";
                chInfo += strModuleType + ",";                              // モジュールタイプ
                chInfo += SetSpecialStringReplace(strMeasuringPoint) + ",";     // 計測点

                // Bit (i - 1) of the mask marks the channel as measured. For example, "2" gives
                // channel 1 OFF (bit 0 clear) and channel 2 ON (bit 1 set). Math.Pow returns a
                // double, which is cast back to int for the mask.
                intTmp = int.Parse(strMeasureOnOff);
                if ((intTmp & (int)System.Math.Pow(2, i - 1)) == (int)System.Math.Pow(2, i - 1))
                {
                    chInfo += "ON,";
                }
                else
                {
                    chInfo += "OFF,";
                }

                if (i == 1)
                {
                    // The last character of the binary string is the lowest bit, so this tests the
                    // same thing as value & 1.
                    string tmpTUBuf = System.Convert.ToString(int.Parse(strCh1Format), 2);
                    intTmp = int.Parse(strCh1Format);
                    if (tmpTUBuf.Substring(tmpTUBuf.Length - 1, 1).Equals("1")) // 最下位ビットが「1」の場合は接点
                    {
                        // For contact format, shifting right by 24 keeps the top byte as the
                        // threshold index. For example, 0x03000001 gives index 3 into the contact
                        // threshold table.
                        intTmp >>= 24;
                        chInfo += "[FORM=" + estrRA30_105FormatInfo[1] + "]";
                        chInfo += " [THRESHOLD=" + estrRA30_105ThresholdContactInfo[intTmp] + "]";
                    }
                    else // 最下位ビットが「0」の場合は電圧
                    {
                        // For voltage format, shifting left by 8 drops the top byte and shifting
                        // right by 24 then extracts bits 16 to 23. For example, 0x00050000 becomes
                        // 0x05000000 and then 5.
                        intTmp <<= 8;
                        intTmp >>= 24;
                        chInfo += "[FORM=" + estrRA30_105FormatInfo[0] + "]";
                        chInfo += " [THRESHOLD=" + estrRA30_105ThresholdVoltInfo[intTmp] + "]";
                    }
                }
                else
                {
                    // Channel 2 repeats the same decoding using the Parameter10 word.
                    string tmpTUBuf = System.Convert.ToString(int.Parse(strCh2Format), 2);
                    intTmp = int.Parse(strCh2Format);
                    if (tmpTUBuf.Substring(tmpTUBuf.Length - 1, 1).Equals("1")) // 最下位ビットが「1」の場合は接点
                    {
                        intTmp >>= 24;
                        chInfo += "[FORM=" + estrRA30_105FormatInfo[1] + "]";
                        chInfo += " [THRESHOLD=" + estrRA30_105ThresholdContactInfo[intTmp] + "]";
                    }
                    else // 最下位ビットが「0」の場合は電圧
                    {
                        intTmp <<= 8;
                        intTmp >>= 24;
                        chInfo += "[FORM=" + estrRA30_105FormatInfo[0] + "]";
                        chInfo += " [THRESHOLD=" + estrRA30_105ThresholdVoltInfo[intTmp] + "]";
                    }
                }

                // Type 0, gain 1, offset 0 and both coefficients set to 1 are fixed for every data
                // channel of this module. The unit array is not written here.
                setInfo.intChTypeAry[i - 1] = 0;
                setInfo.dblChGainAry[i - 1] = 1;
                setInfo.dblChOffsetAry[i - 1] = 0;
                setInfo.dblChCoefAry[i - 1] = 1;
                setInfo.dblChCoefPhysicalAry[i - 1] = 1;
                // Rows are added in channel order, with placeholders for channels 3 and 4, so the
                // array always has four entries.
                csvAry.Add(chInfo);
            }
            return (csvAry.ToArray(), intActiveChVal, setInfo);
        }
    }
}
