/*
 * Turns the stored parameters of one RA30_109 recorder slot into four CSV setting rows, one per
 * channel, and fills the matching per-channel entries of a SettingInfo. It first maps the
 * active-channel value to on/off text. It then reads numbered Parameter keys from the module
 * parameter info file, and channel name, conversion and inversion keys from the GUI module
 * parameter info file. Channels 1 and 2 get a full bracketed setting string plus scale factors and
 * units; channels 3 and 4 get only an empty placeholder row. The shared strUseFile field is set to
 * name whichever info file the reads that follow come from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RA3100FileConverterWPF
{
    /// <summary>
    /// 生波形ファイル名(ASTファイル)をCsv形式のファイル名に変換するクラスです。
    /// </summary>
    internal partial class CsvConverter
    {
        // --- Local routine ---
        private static async System.Threading.Tasks.Task<(string[], int, SettingInfo)> GetCsvDataSetting(string strDataFolderPath, string strModuleType, int intSlotNum, int intActiveCh, int intActiveChVal, SettingInfo setInfo)
        {
            // Returns the four CSV rows, the active-channel value as changed by
            // GetConvert2IntToOnOff, and setInfo with index 0 and 1 of its channel arrays filled.
            // Indices 2 and 3 are left as they were. Any int.Parse, double.Parse or table index on
            // malformed or out-of-range INI text throws, so the method either builds all rows or
            // returns nothing.
            List<string> lstSetting2 = new List<string>();
            // Reused for each channel's row; it is reassigned, not appended to, at the start of
            // each full row, so no text carries over from channel 1 into channel 2.
            string strSetting = string.Empty;
            // Serves only as the out target of bool.TryParse and is read only after a successful
            // parse, so a value left from channel 1 never leaks into channel 2.
            bool bolChWaveInversion = false;

            // Convert 2Int to OnOff
            string[] strActiveCh = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);
            // 使用する情報ファイル名を待避
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;

            // All 24 Parameter keys are read up front, one awaited read after another, from the
            // section "Slot" plus the one-based slot number, so slot 3 reads "Slot3", as UTF-8
            // without BOM. Odd keys feed channel 1 and the next even key feeds channel 2. The
            // pairs are: 1/2 range index, 3/4 COUPLING, 5/6 L.P.F., 9/10 MeasMode, 11/12 Senser,
            // 13/14 Sensitivity, 15/16 ChargeConvGain, 19/20 CalcMode, and 23/24 A.A.F.
            string strParameter1 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter1", new UTF8Encoding(false));
            string strParameter2 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter2", new UTF8Encoding(false));
            string strParameter3 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter3", new UTF8Encoding(false));
            string strParameter4 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter4", new UTF8Encoding(false));
            string strParameter5 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter5", new UTF8Encoding(false));
            string strParameter6 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter6", new UTF8Encoding(false));
            string strParameter7 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter7", new UTF8Encoding(false));
            string strParameter8 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter8", new UTF8Encoding(false));
            string strParameter9 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter9", new UTF8Encoding(false));
            string strParameter10 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter10", new UTF8Encoding(false));
            string strParameter11 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter11", new UTF8Encoding(false));
            string strParameter12 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter12", new UTF8Encoding(false));
            string strParameter13 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter13", new UTF8Encoding(false));
            string strParameter14 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter14", new UTF8Encoding(false));
            string strParameter15 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter15", new UTF8Encoding(false));
            string strParameter16 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter16", new UTF8Encoding(false));
            string strParameter17 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter17", new UTF8Encoding(false));
            string strParameter18 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter18", new UTF8Encoding(false));
            string strParameter19 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter19", new UTF8Encoding(false));
            string strParameter20 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter20", new UTF8Encoding(false));
            string strParameter21 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter21", new UTF8Encoding(false));
            string strParameter22 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter22", new UTF8Encoding(false));
            string strParameter23 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter23", new UTF8Encoding(false));
            string strParameter24 = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum, "Parameter24", new UTF8Encoding(false));
            // Each pass appends exactly one row, so the result always holds four rows in channel
            // order.
            for (int intCNum = 1; intCNum <= 4; intCNum++)
            {
                // Channels 3 and 4 read nothing from the GUI file and leave their SettingInfo
                // entries unchanged.
                if (intCNum == 3 || intCNum == 4)
                {
                    // The four commas give the placeholder the same five columns as a full row:
                    // item name, module type, channel name, on/off text and settings. The last
                    // four are left empty. DEF_CHANNEL_ITEM_NAME is formatted with the slot number
                    // first and the channel number second.
                    lstSetting2.Add(string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intCNum.ToString()) + ",,,,");
                }
                else
                {
                    // Switched before the GUI reads, so strUseFile names the GUI file from here
                    // on, including for channel 2.
                    strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;
                    // The GUI file numbers slots and channels from zero while the loop counts from
                    // one, hence the minus ones. Slot 3, channel 2 reads section "Slot2", key
                    // "Name1". These reads pass UTF8Encoding(true), unlike the Parameter reads.
                    string strChName = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1), "Name" + (intCNum - 1), new UTF8Encoding(true));

                    // Each key is its named constant with the zero-based channel index appended,
                    // in the same section as the name. Channel 1 uses suffix 0 and channel 2 uses
                    // suffix 1.
                    string strConvType = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (intCNum - 1), new UTF8Encoding(true));
                    string strConvGain = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (intCNum - 1), new UTF8Encoding(true));
                    string strConvOffset = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (intCNum - 1), new UTF8Encoding(true));
                    string strWaveInversion = await Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (intCNum - 1), new UTF8Encoding(true));

                    // The name goes through SetSpecialStringReplace both here and when written
                    // into the row, so SettingInfo and the CSV carry the same text.
                    setInfo.strChNameAry[intCNum - 1] = SetSpecialStringReplace(strChName);
                    // An empty or non-boolean value falls back to false. bool.TryParse ignores
                    // letter case, so "TRUE" gives true, while "1" fails the parse and gives
                    // false.
                    if (string.Equals(strWaveInversion, string.Empty) || !bool.TryParse(strWaveInversion, out bolChWaveInversion))
                    {
                        setInfo.bolChWaveInversionAry[intCNum - 1] = false;
                    }
                    else
                    {
                        setInfo.bolChWaveInversionAry[intCNum - 1] = bolChWaveInversion;
                    }
                    // Fields are comma-separated: item name, module type, replaced channel name
                    // and on/off text. These are followed by one field of space-separated
                    // bracketed tags.
                    strSetting = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intCNum.ToString()) + ",";
                    strSetting += strModuleType + ",";
                    strSetting += SetSpecialStringReplace(strChName) + ",";
                    strSetting += strActiveCh[intCNum - 1] + ",";
                    // Only the exact text "0" selects fixed scaling. Any other value, including an
                    // empty one, takes the branch that parses the GUI gain and offset.
                    if (string.Equals(strConvType, "0"))
                    {
                        strSetting += "[GAIN=1]";
                        strSetting += " [OFFSET=0]";
                        // Convert.ToInt32 maps the inversion flag to 0 or 1, and that picks the
                        // label from estrRA30_109WaveInversionInfo.
                        strSetting += " [WaveINV=" + estrRA30_109WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intCNum - 1])] + "]";
                        // Type 0 records gain 1 and offset 0, whatever the GUI file holds for this
                        // channel's gain and offset keys.
                        setInfo.intChTypeAry[intCNum - 1] = 0;
                        setInfo.dblChGainAry[intCNum - 1] = 1;
                        setInfo.dblChOffsetAry[intCNum - 1] = 0;
                    }
                    else
                    {
                        // Gain and offset go into the row as the raw text read.
                        strSetting += "[GAIN=" + strConvGain + "]";
                        strSetting += " [OFFSET=" + strConvOffset + "]";
                        strSetting += " [WaveINV=" + estrRA30_109WaveInversionInfo[Convert.ToInt32(setInfo.bolChWaveInversionAry[intCNum - 1])] + "]";
                        setInfo.intChTypeAry[intCNum - 1] = 1;
                        // double.Parse uses the current culture and throws on empty or non-numeric
                        // text, which ends the whole call.
                        setInfo.dblChGainAry[intCNum - 1] = double.Parse(strConvGain);
                        setInfo.dblChOffsetAry[intCNum - 1] = double.Parse(strConvOffset);
                    }
                    // Channel 1 takes the odd-numbered parameters; the else branch repeats the
                    // same logic for channel 2 with the even-numbered ones.
                    if (intCNum == 1)
                    {
                        // The MeasMode value 0, 1 or 2 selects the Accl, Velo or Disp tables for
                        // range, physical range and unit. Any other value appends no tags from
                        // MeasMode to CalcMode, and leaves this channel's coefficient and unit
                        // entries unchanged.
                        if (int.Parse(strParameter9) == 0)
                        {
                            // 入力カップリングが"Charge"の場合
                            if (int.Parse(strParameter3) != 2)
                            {
                                // A COUPLING index other than 2 shows the mode as "---". Only
                                // index 2 shows the mode name, looked up by the same value that
                                // chose this branch.
                                strSetting += " [MeasMode=---]";
                            }
                            else
                            {
                                strSetting += " [MeasMode=" + estrRA30_109MeasModeInfo[int.Parse(strParameter9)] + "]";
                            }
                            // Parameter1 indexes two parallel tables, the numeric range and its
                            // unit, which are joined with no space, so their entries must line up
                            // position by position. The number is formatted with the current
                            // culture.
                            strSetting += " [RANGE=" + dblRA30_109AcclRangeAry[int.Parse(strParameter1)].ToString() + strRA30_109AcclUnitAry[int.Parse(strParameter1)] + "]";
                            strSetting += " [COUPLING=" + estrRA30_109InputCouplingInfo[int.Parse(strParameter3)] + "]";
                            strSetting += " [L.P.F.=" + estrRA30_109LowPassFilterInfo[int.Parse(strParameter5)] + "]";
                            // The L.P.F. tag and the A.A.F. tag come from different parameters, 5
                            // and 23, each indexing its own label table.
                            strSetting += " [A.A.F.=" + estrRA30_109AntiAliasingFilterInfo[int.Parse(strParameter23)] + "]";
                            strSetting += " [Senser=" + estrRA30_109SenserInfo[int.Parse(strParameter11)] + "]";
                            // Senser index 1 divides the stored sensitivity by the ChargeConvGain
                            // table value times 1000. Any other index divides by 1000 alone and
                            // shows ChargeConvGain as "---". For example, Parameter13 "5000" gives
                            // 5 on the second path, or 0.5 on the first if the gain table entry is
                            // 10.
                            if (int.Parse(strParameter11) == 1)
                            {
                                // The sensitivity unit is indexed by the Senser value, not by the
                                // gain index in Parameter15.
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter13) / (edblRA30_109ChargeConvGainValInfo[int.Parse(strParameter15)] * 1000)).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter11)] + "]";
                                strSetting += " [ChargeConvGain=" + estrRA30_109ChargeConvGainInfo[int.Parse(strParameter15)] + "]";
                            }
                            else
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter13) / 1000).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter11)] + "]";
                                strSetting += " [ChargeConvGain=" + "---" + "]";
                            }
                            strSetting += " [CalcMode=" + estrRA30_109CalcModeInfo[int.Parse(strParameter19)] + "]";
                            // Two scale factors are stored from the same range index. One is the
                            // range table entry over dblRA30_109FullScale; the other is the
                            // physical range entry over dblRA30_109FullScalePhysical. For example,
                            // a range entry of 50 over a full scale of 10000 gives 0.005.
                            setInfo.dblChCoefAry[intCNum - 1] = dblRA30_109AcclRangeAry[int.Parse(strParameter1)] / dblRA30_109FullScale;
                            setInfo.dblChCoefPhysicalAry[intCNum - 1] = dblRA30_109AcclRangePhysicalAry[int.Parse(strParameter1)] / dblRA30_109FullScalePhysical;
                            // With conversion type "0", the unit is taken straight from the table.
                            // Otherwise it goes through SetRangePrefixReplace with the RA30_109
                            // module id.
                            if (strConvType.Equals("0"))
                            {
                                setInfo.strChUnitAry[intCNum - 1] = strRA30_109AcclUnitAry[int.Parse(strParameter1)];
                            }
                            else
                            {
                                setInfo.strChUnitAry[intCNum - 1] = SetRangePrefixReplace(strRA30_109AcclUnitAry[int.Parse(strParameter1)], enumModuleNameID.RA30_109);
                            }
                        }
                        else if (int.Parse(strParameter9) == 1)
                        {
                            // 入力カップリングが"Charge"の場合
                            if (int.Parse(strParameter3) != 2)
                            {
                                // Velo branch: the tag order and the COUPLING rule are as in the
                                // Accl branch, and only the range, physical range and unit tables
                                // differ.
                                strSetting += " [MeasMode=---]";
                            }
                            else
                            {
                                strSetting += " [MeasMode=" + estrRA30_109MeasModeInfo[int.Parse(strParameter9)] + "]";
                            }
                            strSetting += " [RANGE=" + dblRA30_109VeloRangeAry[int.Parse(strParameter1)].ToString() + strRA30_109VeloUnitAry[int.Parse(strParameter1)] + "]";
                            strSetting += " [COUPLING=" + estrRA30_109InputCouplingInfo[int.Parse(strParameter3)] + "]";
                            strSetting += " [L.P.F.=" + estrRA30_109LowPassFilterInfo[int.Parse(strParameter5)] + "]";
                            strSetting += " [A.A.F.=" + estrRA30_109AntiAliasingFilterInfo[int.Parse(strParameter23)] + "]";
                            strSetting += " [Senser=" + estrRA30_109SenserInfo[int.Parse(strParameter11)] + "]";
                            if (int.Parse(strParameter11) == 1)
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter13) / (edblRA30_109ChargeConvGainValInfo[int.Parse(strParameter15)] * 1000)).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter11)] + "]";
                                strSetting += " [ChargeConvGain=" + estrRA30_109ChargeConvGainInfo[int.Parse(strParameter15)] + "]";
                            }
                            else
                            {
                                // Same division as in the Accl branch: for example, "2500" with a
                                // Senser index other than 1 gives 2.5.
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter13) / 1000).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter11)] + "]";
                                strSetting += " [ChargeConvGain=" + "---" + "]";
                            }
                            strSetting += " [CalcMode=" + estrRA30_109CalcModeInfo[int.Parse(strParameter19)] + "]";
                            setInfo.dblChCoefAry[intCNum - 1] = dblRA30_109VeloRangeAry[int.Parse(strParameter1)] / dblRA30_109FullScale;
                            setInfo.dblChCoefPhysicalAry[intCNum - 1] = dblRA30_109VeloRangePhysicalAry[int.Parse(strParameter1)] / dblRA30_109FullScalePhysical;
                            if (strConvType.Equals("0"))
                            {
                                setInfo.strChUnitAry[intCNum - 1] = strRA30_109VeloUnitAry[int.Parse(strParameter1)];
                            }
                            else
                            {
                                setInfo.strChUnitAry[intCNum - 1] = SetRangePrefixReplace(strRA30_109VeloUnitAry[int.Parse(strParameter1)], enumModuleNameID.RA30_109);
                            }
                        }
                        else if (int.Parse(strParameter9) == 2)
                        {
                            // 入力カップリングが"Charge"の場合
                            if (int.Parse(strParameter3) != 2)
                            {
                                // Disp branch: identical to the two above except for the Disp
                                // range, physical range and unit tables.
                                strSetting += " [MeasMode=---]";
                            }
                            else
                            {
                                strSetting += " [MeasMode=" + estrRA30_109MeasModeInfo[int.Parse(strParameter9)] + "]";
                            }
                            strSetting += " [RANGE=" + dblRA30_109DispRangeAry[int.Parse(strParameter1)].ToString() + strRA30_109DispUnitAry[int.Parse(strParameter1)] + "]";
                            strSetting += " [COUPLING=" + estrRA30_109InputCouplingInfo[int.Parse(strParameter3)] + "]";
                            strSetting += " [L.P.F.=" + estrRA30_109LowPassFilterInfo[int.Parse(strParameter5)] + "]";
                            strSetting += " [A.A.F.=" + estrRA30_109AntiAliasingFilterInfo[int.Parse(strParameter23)] + "]";
                            strSetting += " [Senser=" + estrRA30_109SenserInfo[int.Parse(strParameter11)] + "]";
                            if (int.Parse(strParameter11) == 1)
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter13) / (edblRA30_109ChargeConvGainValInfo[int.Parse(strParameter15)] * 1000)).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter11)] + "]";
                                strSetting += " [ChargeConvGain=" + estrRA30_109ChargeConvGainInfo[int.Parse(strParameter15)] + "]";
                            }
                            else
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter13) / 1000).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter11)] + "]";
                                strSetting += " [ChargeConvGain=" + "---" + "]";
                            }
                            strSetting += " [CalcMode=" + estrRA30_109CalcModeInfo[int.Parse(strParameter19)] + "]";
                            // The Disp scale factors use the same full-scale divisors as Accl and
                            // Velo; only the numerator table changes.
                            setInfo.dblChCoefAry[intCNum - 1] = dblRA30_109DispRangeAry[int.Parse(strParameter1)] / dblRA30_109FullScale;
                            setInfo.dblChCoefPhysicalAry[intCNum - 1] = dblRA30_109DispRangePhysicalAry[int.Parse(strParameter1)] / dblRA30_109FullScalePhysical;
                            if (strConvType.Equals("0"))
                            {
                                setInfo.strChUnitAry[intCNum - 1] = strRA30_109DispUnitAry[int.Parse(strParameter1)];
                            }
                            else
                            {
                                setInfo.strChUnitAry[intCNum - 1] = SetRangePrefixReplace(strRA30_109DispUnitAry[int.Parse(strParameter1)], enumModuleNameID.RA30_109);
                            }
                        }
                    }
                    else
                    {
                        // Channel 2 path: parameters 10, 4, 2, 6, 24, 12, 14, 16 and 20 stand in
                        // for 9, 3, 1, 5, 23, 11, 13, 15 and 19. The Accl, Velo or Disp tables are
                        // chosen by the mode value in the same way.
                        if (int.Parse(strParameter10) == 0)
                        {
                            // 入力カップリングが"Charge"の場合
                            if (int.Parse(strParameter4) != 2)
                            {
                                // The "---" rule depends on channel 2's own COUPLING index in
                                // Parameter4, independent of channel 1.
                                strSetting += " [MeasMode=---]";
                            }
                            else
                            {
                                strSetting += " [MeasMode=" + estrRA30_109MeasModeInfo[int.Parse(strParameter10)] + "]";
                            }
                            strSetting += " [RANGE=" + dblRA30_109AcclRangeAry[int.Parse(strParameter2)].ToString() + strRA30_109AcclUnitAry[int.Parse(strParameter2)] + "]";
                            strSetting += " [COUPLING=" + estrRA30_109InputCouplingInfo[int.Parse(strParameter4)] + "]";
                            strSetting += " [L.P.F.=" + estrRA30_109LowPassFilterInfo[int.Parse(strParameter6)] + "]";
                            strSetting += " [A.A.F.=" + estrRA30_109AntiAliasingFilterInfo[int.Parse(strParameter24)] + "]";
                            strSetting += " [Senser=" + estrRA30_109SenserInfo[int.Parse(strParameter12)] + "]";
                            if (int.Parse(strParameter12) == 1)
                            {
                                // Channel 2 sensitivity divides Parameter14 by the gain value at
                                // Parameter16 times 1000 when Parameter12 is 1.
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter14) / (edblRA30_109ChargeConvGainValInfo[int.Parse(strParameter16)] * 1000)).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter12)] + "]";
                                strSetting += " [ChargeConvGain=" + estrRA30_109ChargeConvGainInfo[int.Parse(strParameter16)] + "]";
                            }
                            else
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter14) / 1000).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter12)] + "]";
                                strSetting += " [ChargeConvGain=" + "---" + "]";
                            }
                            strSetting += " [CalcMode=" + estrRA30_109CalcModeInfo[int.Parse(strParameter20)] + "]";
                            // Results go to index 1 of the coefficient arrays, computed from
                            // channel 2's range index in Parameter2.
                            setInfo.dblChCoefAry[intCNum - 1] = dblRA30_109AcclRangeAry[int.Parse(strParameter2)] / dblRA30_109FullScale;
                            setInfo.dblChCoefPhysicalAry[intCNum - 1] = dblRA30_109AcclRangePhysicalAry[int.Parse(strParameter2)] / dblRA30_109FullScalePhysical;
                            if (strConvType.Equals("0"))
                            {
                                setInfo.strChUnitAry[intCNum - 1] = strRA30_109AcclUnitAry[int.Parse(strParameter2)];
                            }
                            else
                            {
                                // The prefix replacement is applied only when conversion type is
                                // not "0", the same rule as for channel 1.
                                setInfo.strChUnitAry[intCNum - 1] = SetRangePrefixReplace(strRA30_109AcclUnitAry[int.Parse(strParameter2)], enumModuleNameID.RA30_109);
                            }
                        }
                        else if (int.Parse(strParameter10) == 1)
                        {
                            // 入力カップリングが"Charge"の場合
                            if (int.Parse(strParameter4) != 2)
                            {
                                strSetting += " [MeasMode=---]";
                            }
                            else
                            {
                                strSetting += " [MeasMode=" + estrRA30_109MeasModeInfo[int.Parse(strParameter10)] + "]";
                            }
                            strSetting += " [RANGE=" + dblRA30_109VeloRangeAry[int.Parse(strParameter2)].ToString() + strRA30_109VeloUnitAry[int.Parse(strParameter2)] + "]";
                            strSetting += " [COUPLING=" + estrRA30_109InputCouplingInfo[int.Parse(strParameter4)] + "]";
                            strSetting += " [L.P.F.=" + estrRA30_109LowPassFilterInfo[int.Parse(strParameter6)] + "]";
                            strSetting += " [A.A.F.=" + estrRA30_109AntiAliasingFilterInfo[int.Parse(strParameter24)] + "]";
                            strSetting += " [Senser=" + estrRA30_109SenserInfo[int.Parse(strParameter12)] + "]";
                            if (int.Parse(strParameter12) == 1)
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter14) / (edblRA30_109ChargeConvGainValInfo[int.Parse(strParameter16)] * 1000)).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter12)] + "]";
                                strSetting += " [ChargeConvGain=" + estrRA30_109ChargeConvGainInfo[int.Parse(strParameter16)] + "]";
                            }
                            else
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter14) / 1000).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter12)] + "]";
                                strSetting += " [ChargeConvGain=" + "---" + "]";
                            }
                            strSetting += " [CalcMode=" + estrRA30_109CalcModeInfo[int.Parse(strParameter20)] + "]";
                            setInfo.dblChCoefAry[intCNum - 1] = dblRA30_109VeloRangeAry[int.Parse(strParameter2)] / dblRA30_109FullScale;
                            // Velo scale factors for channel 2, taken from Parameter2's entry in
                            // the Velo tables.
                            setInfo.dblChCoefPhysicalAry[intCNum - 1] = dblRA30_109VeloRangePhysicalAry[int.Parse(strParameter2)] / dblRA30_109FullScalePhysical;
                            if (strConvType.Equals("0"))
                            {
                                setInfo.strChUnitAry[intCNum - 1] = strRA30_109VeloUnitAry[int.Parse(strParameter2)];
                            }
                            else
                            {
                                setInfo.strChUnitAry[intCNum - 1] = SetRangePrefixReplace(strRA30_109VeloUnitAry[int.Parse(strParameter2)], enumModuleNameID.RA30_109);
                            }
                        }
                        else if (int.Parse(strParameter10) == 2)
                        {
                            // 入力カップリングが"Charge"の場合
                            if (int.Parse(strParameter4) != 2)
                            {
                                strSetting += " [MeasMode=---]";
                            }
                            else
                            {
                                strSetting += " [MeasMode=" + estrRA30_109MeasModeInfo[int.Parse(strParameter10)] + "]";
                            }
                            strSetting += " [RANGE=" + dblRA30_109DispRangeAry[int.Parse(strParameter2)].ToString() + strRA30_109DispUnitAry[int.Parse(strParameter2)] + "]";
                            strSetting += " [COUPLING=" + estrRA30_109InputCouplingInfo[int.Parse(strParameter4)] + "]";
                            strSetting += " [L.P.F.=" + estrRA30_109LowPassFilterInfo[int.Parse(strParameter6)] + "]";
                            strSetting += " [A.A.F.=" + estrRA30_109AntiAliasingFilterInfo[int.Parse(strParameter24)] + "]";
                            strSetting += " [Senser=" + estrRA30_109SenserInfo[int.Parse(strParameter12)] + "]";
                            if (int.Parse(strParameter12) == 1)
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter14) / (edblRA30_109ChargeConvGainValInfo[int.Parse(strParameter16)] * 1000)).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter12)] + "]";
                                strSetting += " [ChargeConvGain=" + estrRA30_109ChargeConvGainInfo[int.Parse(strParameter16)] + "]";
                            }
                            else
                            {
                                strSetting += " [Sensitivity=" + (double.Parse(strParameter14) / 1000).ToString() + estrRA30_109SenserSensitivityUnitInfo[int.Parse(strParameter12)] + "]";
                                strSetting += " [ChargeConvGain=" + "---" + "]";
                            }
                            strSetting += " [CalcMode=" + estrRA30_109CalcModeInfo[int.Parse(strParameter20)] + "]";
                            setInfo.dblChCoefAry[intCNum - 1] = dblRA30_109DispRangeAry[int.Parse(strParameter2)] / dblRA30_109FullScale;
                            // Disp scale factors for channel 2, taken from Parameter2's entry in
                            // the Disp tables.
                            setInfo.dblChCoefPhysicalAry[intCNum - 1] = dblRA30_109DispRangePhysicalAry[int.Parse(strParameter2)] / dblRA30_109FullScalePhysical;
                            if (strConvType.Equals("0"))
                            {
                                setInfo.strChUnitAry[intCNum - 1] = strRA30_109DispUnitAry[int.Parse(strParameter2)];
                            }
                            else
                            {
                                setInfo.strChUnitAry[intCNum - 1] = SetRangePrefixReplace(strRA30_109DispUnitAry[int.Parse(strParameter2)], enumModuleNameID.RA30_109);
                            }
                        }
                    }
                    // Only channels 1 and 2 reach this line. The row is added even when the mode
                    // value matched no branch, in which case it ends at the WaveINV tag.
                    lstSetting2.Add(strSetting);
                }
            }
            // setInfo travels back in the tuple with the array, so the caller receives the
            // instance holding the channel names, inversion flags, types, gains, offsets,
            // coefficients and units written above.
            return (lstSetting2.ToArray(), intActiveChVal, setInfo);
        }
    }
}
