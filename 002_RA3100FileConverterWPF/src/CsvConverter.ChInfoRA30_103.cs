/*
 * Builds the per-channel rows of a CSV header for an RA30/103 module in a given slot and records
 * each channel's settings in the passed SettingInfo. Range, coupling and low-pass filter indexes
 * come from the module parameter INI file, keyed by the one-based slot number. Name, conversion
 * type, gain, offset and wave inversion come from the GUI parameter INI file, keyed by the
 * zero-based slot and channel. The shared strUseFile field is set to each file's name before that
 * file is read. Channels 1 and 2 get full rows; channels 3 and 4 get empty placeholder rows.
 */
using System;
using System.IO;
using System.Text;

namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {
        /// <summary>
        /// モジュール情報取得処理(RA30/103用)
        /// </summary>
        private static async System.Threading.Tasks.Task<(string[], int, SettingInfo)> GetModuleInfoRA30_103(
            int intActiveCh,
            int intActiveChVal,
            SettingInfo setInfo,
            string strDataFolderPath,
            int intSlotNum,
            string strModuleType
            )
        {
            // One row per channel number 1 to 4 is collected here, so the returned array always
            // holds four rows.
            System.Collections.Generic.List<string> strLineList = new System.Collections.Generic.List<string>();
            string strWaveInversion = string.Empty;

            //Boolean設定
            bool bolWaveInversion = false;

            // アクティブチャネル情報を0:Off/1:Onの配列に変換
            string[] strArrayActiveCh = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            // 情報取得
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;
            // The six module parameters are read once, before the loop: odd parameter numbers
            // belong to channel 1 and even ones to channel 2.
            string strRA30_103Range_C1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter1", new UTF8Encoding(false));
            string strRA30_103Range_C2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter2", new UTF8Encoding(false));
            string strRA30_103InputCoupling_C1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter3", new UTF8Encoding(false));
            string strRA30_103InputCoupling_C2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter4", new UTF8Encoding(false));
            string strRA30_103LowPassFilter_C1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter5", new UTF8Encoding(false));
            string strRA30_103LowPassFilter_C2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter6", new UTF8Encoding(false));

            // Only indexes 0 and 1 of the setInfo channel arrays are written by this loop, because
            // channels 3 and 4 skip all setting updates.
            for (int intMod = 1; intMod <= 4; ++intMod)
            {
                if (intMod == 3 || intMod == 4)
                {
                    // The four trailing commas leave the remaining columns blank, so placeholder
                    // rows have the same column count as the filled rows.
                    strLineList.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intMod.ToString()) + ",,,,");
                    continue;
                }

                // チャンネル名取得
                strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                // The GUI file is addressed zero-based, so slot 2, channel 1 reads section
                // "Slot1", key "Name0".
                string strChName = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), "Name" + (intMod - 1).ToString(), new UTF8Encoding(true));
                // タイプ取得
                string strType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (intMod - 1).ToString(), new UTF8Encoding(true));
                // 係数1取得
                string strCoef1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (intMod - 1).ToString(), new UTF8Encoding(true));
                // 係数2取得
                string strCoef2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (intMod - 1).ToString(), new UTF8Encoding(true));
                // 波形反転
                string strWaveINV = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (intMod - 1).ToString(), new UTF8Encoding(true));

                strWaveInversion = strWaveINV;

                // The name is stored with the same special-character replacement that is used in
                // the CSV row below.
                setInfo.strChNameAry[intMod - 1] = SetSpecialStringReplace(strChName);

                // 波形反転情報を取得
                if (strWaveInversion.Equals(string.Empty) || !bool.TryParse(strWaveInversion, out bolWaveInversion))
                {
                    // 取得できなかったらFalse(standard)
                    setInfo.bolChWaveInversionAry[intMod - 1] = false;
                }
                else
                {
                    // bool.TryParse accepts only "True" or "False" in any letter case; a value
                    // such as "1" fails and leaves the channel non-inverted.
                    setInfo.bolChWaveInversionAry[intMod - 1] = bolWaveInversion;
                }


                //--------------------------------------------------------------------
                // 必要項目を文字列に変換しListへ追加
                //--------------------------------------------------------------------

                //// 表形式で記録しているCSVデータ用にデータを変換する
                //// チャンネル情報
                string strPipeline = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intMod.ToString()) + ",";
                // モジュール種別
                strPipeline += strModuleType + ",";
                // チャンネル名
                strPipeline += SetSpecialStringReplace(strChName) + ",";
                // 取込み
                strPipeline += strArrayActiveCh[intMod - 1] + ",";
                // タイプ
                if (strType.Equals("0"))
                {
                    // Type "0" ignores the stored coefficients and uses a fixed gain of 1 and
                    // offset of 0 in both the row text and setInfo.
                    strPipeline += "[GAIN=1]";
                    strPipeline += " [OFFSET=0]";
                    // Convert.ToInt32 maps false to 0 and true to 1, so the inversion flag picks
                    // element 0 or 1 of the label table.
                    strPipeline += " [WaveINV=" + estrRA30_103WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intMod - 1])] + "]";

                    setInfo.intChTypeAry[intMod - 1] = 0;
                    setInfo.dblChGainAry[intMod - 1] = 1d;
                    setInfo.dblChOffsetAry[intMod - 1] = 0d;
                }
                else
                {
                    // Any type other than "0", including an empty value, is treated as a user
                    // conversion and takes the raw gain and offset text.
                    strPipeline += "[GAIN=" + strCoef1 + "]";
                    strPipeline += " [OFFSET=" + strCoef2 + "]";
                    strPipeline += " [WaveINV=" + estrRA30_103WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intMod - 1])] + "]";

                    setInfo.intChTypeAry[intMod - 1] = 1;
                    // double.Parse throws on empty or non-numeric text, so a user conversion type
                    // without valid coefficients stops the whole method.
                    setInfo.dblChGainAry[intMod - 1] = double.Parse(strCoef1);
                    setInfo.dblChOffsetAry[intMod - 1] = double.Parse(strCoef2);
                }
                // Channel 1 uses the odd parameters (1, 3, 5) and channel 2 the even ones (2, 4,
                // 6); each value is an index into the matching label table, so a Parameter1 of "2"
                // selects element 2 of the range tables.
                if (intMod == 1)
                {
                    // レンジ
                    strPipeline += " [RANGE=" + estrRA30_103RangeInfo[int.Parse(strRA30_103Range_C1)] + "]";
                    // 入力結合方式
                    strPipeline += " [COUPLING=" + estrRA30_103InputCouplingInfo[int.Parse(strRA30_103InputCoupling_C1)] + "]";
                    // LPF
                    strPipeline += " [L.P.F.=" + estrRA30_103LowPassFilterInfo[int.Parse(strRA30_103LowPassFilter_C1)] + "]";
                    // 物理単位変換係数

                    setInfo.dblChCoefAry[intMod - 1] = dblRA30_103RangeAry[int.Parse(strRA30_103Range_C1)] / Convert.ToDouble(dblRA30_103FullScale);
                    // Both coefficients divide the range table entry picked by the same range
                    // index by the matching full-scale value: one gives the plain conversion
                    // coefficient, the other the physical-unit coefficient.
                    setInfo.dblChCoefPhysicalAry[intMod - 1] = dblRA30_103RangePhysicalAry[int.Parse(strRA30_103Range_C1)] / Convert.ToDouble(dblRA30_103FullScalePhysical);
                }
                else
                {
                    // レンジ
                    strPipeline += " [RANGE=" + estrRA30_103RangeInfo[int.Parse(strRA30_103Range_C2)] + "]";
                    // 入力結合方式
                    strPipeline += " [COUPLING=" + estrRA30_103InputCouplingInfo[int.Parse(strRA30_103InputCoupling_C2)] + "]";
                    // LPF
                    strPipeline += " [L.P.F.=" + estrRA30_103LowPassFilterInfo[int.Parse(strRA30_103LowPassFilter_C2)] + "]";
                    // 物理単位変換係数
                    setInfo.dblChCoefAry[intMod - 1] = dblRA30_103RangeAry[int.Parse(strRA30_103Range_C2)] / Convert.ToDouble(dblRA30_103FullScale);
                    setInfo.dblChCoefPhysicalAry[intMod - 1] = dblRA30_103RangePhysicalAry[int.Parse(strRA30_103Range_C2)] / Convert.ToDouble(dblRA30_103FullScalePhysical);
                }
                // The finished row has the label, module type, name and capture flag, followed by
                // one field of bracketed settings joined by spaces.
                strLineList.Add(strPipeline);
            }

            // intActiveChVal and setInfo are returned alongside the rows so the caller gets the
            // values updated by the active-channel conversion and the loop.
            return (strLineList.ToArray(), intActiveChVal, setInfo);
        }
    }
}
