/*
 * Reads one slot's RA30_108 settings from two INI files in the data folder and turns them into
 * four comma-separated text lines, one per channel. Along the way it fills the per-channel name,
 * unit, coefficient and MDF scaling arrays of the SettingInfo it was given. GetSlotPara first
 * reads Parameter1 to Parameter56 from the slot's section of the module parameter file. It then
 * loops over channels 1 to 4, reading each channel's label and conversion settings from the GUI
 * parameter file. Channels 1 and 2 branch on a measurement-mode number, while channels 3 and 4
 * always use the voltage tables. The lines, the active-channel value and the SettingInfo come back
 * together as one tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.IO;

namespace RA3100FileConverterWPF
{
    partial class CsvConverter
    {
        /// <summary>
        /// Slot分のモジュールパラメータを変換
        /// </summary>
        static public async Task<(string[] dataReleaseFile, int intActiveChVal, SettingInfo setInfo)> GetSlotPara(int intActiveCh, int intActiveChVal, SettingInfo setInfo, string strDataFolderPath, int intSlotNum, string strModuleType)
        {
            // Each loop pass adds exactly one entry, after all of that channel's branches, so the
            // returned array holds four lines in channel order 1 to 4.
            List<string> strOutputBuf = new List<string>(); // My150同様に、実際のファイルに出力するバッファ

            // The variable is reused across loop passes, but each pass starts it again by
            // assigning the formatted item name, so no text carries over from the previous
            // channel.
            string strTemp;
            // intActiveChVal and setInfo go in by ref, so the tuple returns whatever the helper
            // leaves in them. The returned array is read at indexes 0 to 3, one on/off text per
            // channel, so it must have at least four entries.
            var strActiveChAry = GetConvert2IntToOnOff(intActiveCh, ref intActiveChVal, ref setInfo);

            //------------- Slot パラメータ -------------
            strUseFile = DEF_REC_MODULE_PARAM_INFO_FILE_NAME;   // 使用ファイル名
            // strUseFile was just set to the module parameter file name, and each loop pass
            // switches it to the GUI file name. This file's section is named with the slot number
            // as given, so slot 3 reads "Slot3", while the GUI reads below use intSlotNum - 1.
            // Every value stays a string until a branch parses it, so a malformed value fails only
            // when its channel and mode reach it. Parameter1 and Parameter2 are the voltage range
            // indexes for channels 3 and 4.
            string strModuleParam1 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter1", new System.Text.UTF8Encoding(false));
            // Parameter3 and Parameter4 index the coupling label table for channels 3 and 4, and
            // Parameter5 and Parameter6 index the low-pass filter label table for the same two
            // channels.
            string strModuleParam2 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter2", new System.Text.UTF8Encoding(false));
            string strModuleParam3 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter3", new System.Text.UTF8Encoding(false));
            string strModuleParam4 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter4", new System.Text.UTF8Encoding(false));
            string strModuleParam5 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter5", new System.Text.UTF8Encoding(false));
            string strModuleParam6 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter6", new System.Text.UTF8Encoding(false));
            // Parameter7 and Parameter8 supply the response-time text for channels 1 and 2. From
            // here on, the odd-numbered parameter of each pair feeds channel 1 and the
            // even-numbered one feeds channel 2.
            string strModuleParam7 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter7", new System.Text.UTF8Encoding(false));
            string strModuleParam8 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter8", new System.Text.UTF8Encoding(false));
            // Parameters 9 to 20 are range indexes in pairs: 9/10 period, 11/12 frequency, 13/14
            // rpm, 15/16 pulse width, 17/18 duty label and 19/20 power frequency. Parameters 23/24
            // select the pulse-integration range.
            string strModuleParam9 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter9", new System.Text.UTF8Encoding(false));
            string strModuleParam10 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter10", new System.Text.UTF8Encoding(false));
            string strModuleParam11 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter11", new System.Text.UTF8Encoding(false));
            string strModuleParam12 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter12", new System.Text.UTF8Encoding(false));
            string strModuleParam13 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter13", new System.Text.UTF8Encoding(false));
            string strModuleParam14 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter14", new System.Text.UTF8Encoding(false));
            string strModuleParam15 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter15", new System.Text.UTF8Encoding(false));
            string strModuleParam16 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter16", new System.Text.UTF8Encoding(false));
            string strModuleParam17 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter17", new System.Text.UTF8Encoding(false));
            string strModuleParam18 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter18", new System.Text.UTF8Encoding(false));
            string strModuleParam19 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter19", new System.Text.UTF8Encoding(false));
            string strModuleParam20 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter20", new System.Text.UTF8Encoding(false));
            string strModuleParam21 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter21", new System.Text.UTF8Encoding(false));
            string strModuleParam22 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter22", new System.Text.UTF8Encoding(false));
            string strModuleParam23 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter23", new System.Text.UTF8Encoding(false));
            string strModuleParam24 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter24", new System.Text.UTF8Encoding(false));
            // Parameters 25 to 36 hold pulse options in channel pairs: pulses per revolution
            // (25/26), pulse-width polarity (27/28), duty polarity (29/30), count polarity
            // (31/32), integration polarity (33/34) and count-restart selection (35/36).
            string strModuleParam25 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter25", new System.Text.UTF8Encoding(false));
            string strModuleParam26 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter26", new System.Text.UTF8Encoding(false));
            string strModuleParam27 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter27", new System.Text.UTF8Encoding(false));
            string strModuleParam28 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter28", new System.Text.UTF8Encoding(false));
            string strModuleParam29 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter29", new System.Text.UTF8Encoding(false));
            string strModuleParam30 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter30", new System.Text.UTF8Encoding(false));
            string strModuleParam31 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter31", new System.Text.UTF8Encoding(false));
            string strModuleParam32 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter32", new System.Text.UTF8Encoding(false));
            string strModuleParam33 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter33", new System.Text.UTF8Encoding(false));
            string strModuleParam34 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter34", new System.Text.UTF8Encoding(false));
            string strModuleParam35 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter35", new System.Text.UTF8Encoding(false));
            string strModuleParam36 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter36", new System.Text.UTF8Encoding(false));
            // Parameters 37 to 44 form selector/value pairs: 37/38 choose smoothing and 39/40 hold
            // the smoothing value, while 41/42 choose pulse averaging and 43/44 hold the averaging
            // count.
            string strModuleParam37 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter37", new System.Text.UTF8Encoding(false));
            string strModuleParam38 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter38", new System.Text.UTF8Encoding(false));
            string strModuleParam39 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter39", new System.Text.UTF8Encoding(false));
            string strModuleParam40 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter40", new System.Text.UTF8Encoding(false));
            string strModuleParam41 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter41", new System.Text.UTF8Encoding(false));
            string strModuleParam42 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter42", new System.Text.UTF8Encoding(false));
            string strModuleParam43 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter43", new System.Text.UTF8Encoding(false));
            string strModuleParam44 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter44", new System.Text.UTF8Encoding(false));
            // Parameters 45/46 are the threshold percentages and 47/48 the hysteresis text for the
            // voltage channels 3 and 4.
            string strModuleParam45 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter45", new System.Text.UTF8Encoding(false));
            string strModuleParam46 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter46", new System.Text.UTF8Encoding(false));
            string strModuleParam47 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter47", new System.Text.UTF8Encoding(false));
            string strModuleParam48 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter48", new System.Text.UTF8Encoding(false));
            // Parameters 49 to 52 are the measurement-mode numbers for channels 1 to 4. Only the
            // first two drive a switch, and the last two only pick a label.
            string strModuleParam49 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter49", new System.Text.UTF8Encoding(false));
            string strModuleParam50 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter50", new System.Text.UTF8Encoding(false));
            string strModuleParam51 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter51", new System.Text.UTF8Encoding(false));
            string strModuleParam52 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter52", new System.Text.UTF8Encoding(false));
            // Parameters 53/54 index the gate-time label table for pulse counting, and 55/56 hold
            // the center-frequency text for the frequency-deviation mode.
            string strModuleParam53 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter53", new System.Text.UTF8Encoding(false));
            string strModuleParam54 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter54", new System.Text.UTF8Encoding(false));
            string strModuleParam55 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter55", new System.Text.UTF8Encoding(false));
            string strModuleParam56 = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_MODULE_PARAM_INFO_FILE_NAME), "Slot" + intSlotNum.ToString(), "Parameter56", new System.Text.UTF8Encoding(false));

            // intCh runs from 1 to 4. The one-based value goes into the item name and picks the
            // channel branch. intCh - 1 indexes every SettingInfo array and forms the GUI key
            // suffixes 0 to 3, so those arrays must hold at least four entries.
            for (int intCh = 1; intCh <= 4; intCh++)
            {
                //------------- Slot GUIパラメータ -------------
                strUseFile = DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME;   // 使用ファイル名
                // The GUI file's sections are zero-based: slot 1 with channel 2 reads section
                // "Slot0", key "Name1". These reads pass true to UTF8Encoding, unlike the false
                // used for the module parameter file.
                string strGuiModuleDataLabel = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), "Name" + (intCh - 1).ToString(), new System.Text.UTF8Encoding(true));
                string strGuiModuleDataConversionType = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE + (intCh - 1).ToString(), new System.Text.UTF8Encoding(true));
                string strGuiModuleDataConversionGain = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN + (intCh - 1).ToString(), new System.Text.UTF8Encoding(true));
                string strGuiModuleDataConversionOffset = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET + (intCh - 1).ToString(), new System.Text.UTF8Encoding(true));
                string strGuiModuleDataWaveInversion = await Utility.GetIniValueString(System.IO.Path.Combine(strDataFolderPath, DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME), "Slot" + (intSlotNum - 1).ToString(), DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION + (intCh - 1).ToString(), new System.Text.UTF8Encoding(true));

                // The cleaned label is stored by channel index and also written into the third
                // field of the line. SetSpecialStringReplace gets the same input both times, so
                // the stored name and the printed name come from one rule.
                setInfo.strChNameAry[(intCh - 1)] = SetSpecialStringReplace(strGuiModuleDataLabel);
                // The line starts with four comma-terminated fields: the item name formatted from
                // the one-based slot and channel numbers, the module type, the label and the
                // on/off text. All remaining settings go into one last field of bracketed tokens
                // separated by spaces.
                strTemp = string.Format(DEF_CHANNEL_ITEM_NAME, intSlotNum.ToString(), intCh.ToString()) + ",";
                strTemp += strModuleType + ",";
                strTemp += SetSpecialStringReplace(strGuiModuleDataLabel) + ",";
                // The on/off array is zero-based, so channel 1 takes index 0.
                strTemp += strActiveChAry[(intCh - 1)] + ",";
                // Only the exact string "0" selects the raw branch. Any other value, including an
                // empty one, takes the conversion branch, where double.Parse uses the current
                // culture and throws if the gain or offset text is not a number. The same test
                // recurs inside every mode branch below to pick the unit and the MDF scaling.
                if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                {
                    // The raw branch writes the neutral pair, gain 1 and offset 0, both into the
                    // text and into the channel's stored type, gain and offset, so the printed and
                    // stored values agree.
                    strTemp += "[GAIN=1]";
                    strTemp += " [OFFSET=0]";
                    setInfo.intChTypeAry[(intCh - 1)] = 0;
                    setInfo.dblChGainAry[(intCh - 1)] = 1.0;
                    setInfo.dblChOffsetAry[(intCh - 1)] = 0.0;
                }
                else                                            // 物理値変換
                {
                    // The gain and offset text is copied into the line exactly as read, and the
                    // stored values are its parsed doubles. For example, gain "2.5" and offset
                    // "-1" print "[GAIN=2.5] [OFFSET=-1]" and store 2.5 and -1.0, with type 1.
                    strTemp += "[GAIN=" + strGuiModuleDataConversionGain + "]";
                    strTemp += " [OFFSET=" + strGuiModuleDataConversionOffset + "]";
                    setInfo.intChTypeAry[(intCh - 1)] = 1;
                    setInfo.dblChGainAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionGain);
                    setInfo.dblChOffsetAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionOffset);
                }
                // Channel 1 uses Parameter49 as its mode number together with the odd-numbered
                // mode parameters. The mode label is appended before the switch. A mode number
                // with no case still gets a MeasMode token, but then this channel's coefficient,
                // unit and MDF entries are not written and keep whatever setInfo already held.
                if (intCh == 1)
                {
                    // The parsed Parameter49 serves both as the label-table index and as the
                    // switch value, so mode 3 reads label entry 3. int.Parse throws on text that
                    // is not an integer, and the label table must have an entry at every mode
                    // number that occurs.
                    strTemp += " [MeasMode=" + estrRA30_108MeasModeInfo[int.Parse(strModuleParam49)] + "]";
                    switch (int.Parse(strModuleParam49))
                    {
                        case 1:   // Period
                            // Parameter9 selects the number and the unit from two parallel tables
                            // at the same index, so those tables must line up. The double is
                            // turned into text with default formatting, which follows the current
                            // culture.
                            strTemp += " [RANGE=" + dblRA30_108PeriodRangeAry[int.Parse(strModuleParam9)] + strRA30_108PeriodUnitAry[int.Parse(strModuleParam9)] + "]";
                            // Smoothing selector 1 prints the numeric value from Parameter39. Any
                            // other selector is used as an index into the smoothing label table,
                            // so selector 0 prints entry 0 of that table.
                            if (int.Parse(strModuleParam37) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam39 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam37)] + "]";
                            }
                            // Pulse averaging follows the same rule: selector Parameter41 equal to
                            // 1 prints the count from Parameter43, and other selectors print the
                            // label at that index.
                            if (int.Parse(strModuleParam41) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam43 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam41)] + "]";
                            }
                            // The response time is printed as the raw Parameter7 text with a fixed
                            // ms suffix. It is never parsed, so any text passes through unchanged.
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";

                            // The count scale is the range divided by 64000, and CalcParameter1 is
                            // set to 32000. A range of 100 gives 100 / 64000 = 0.0015625 per
                            // count, and 32000 counts of that equal 50, half the range.
                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108PeriodRangeAry[int.Parse(strModuleParam9)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108PeriodRangePhysicalAry[int.Parse(strModuleParam9)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                // The raw branch stores the unit from the table as is. The
                                // conversion branch passes it through SetRangePrefixReplace with
                                // the module ID, so the stored unit can differ from the unit
                                // printed in the RANGE token.
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PeriodUnitAry[int.Parse(strModuleParam9)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PeriodUnitAry[int.Parse(strModuleParam9)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                // The MDF gain equals the coefficient, and the MDF offset is range
                                // / 2, which is that gain times 32000. With a range of 100 this
                                // gives 0.0015625 and 50.
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PeriodRangeAry[int.Parse(strModuleParam9)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PeriodRangeAry[int.Parse(strModuleParam9)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                // The physical range table replaces the raw one, and the user gain
                                // scales both terms before the user offset is added. Physical
                                // range 100, gain 2 and offset 1 give 100 / 64000 * 2 = 0.003125
                                // and 100 / 2 * 2 + 1 = 101, which again equals the new gain times
                                // 32000 plus the offset.
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PeriodRangePhysicalAry[int.Parse(strModuleParam9)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PeriodRangePhysicalAry[int.Parse(strModuleParam9)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // This case has the same layout as the period case, with Parameter11 as
                        // the index into the frequency range and unit tables.
                        case 2:   // Freq
                            strTemp += " [RANGE=" + dblRA30_108FreqRangeAry[int.Parse(strModuleParam11)] + strRA30_108FreqUnitAry[int.Parse(strModuleParam11)] + "]";
                            if (int.Parse(strModuleParam37) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam39 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam37)] + "]";
                            }
                            if (int.Parse(strModuleParam41) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam43 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam41)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";

                            // Frequency uses the same 64000 divisor and 32000 midpoint as period,
                            // taken from the frequency range tables. A physical-table entry that
                            // differs from the raw one changes only the physical coefficient and
                            // the conversion-branch MDF values.
                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108FreqRangeAry[int.Parse(strModuleParam11)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108FreqRangePhysicalAry[int.Parse(strModuleParam11)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108FreqUnitAry[int.Parse(strModuleParam11)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108FreqUnitAry[int.Parse(strModuleParam11)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqRangeAry[int.Parse(strModuleParam11)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108FreqRangeAry[int.Parse(strModuleParam11)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqRangePhysicalAry[int.Parse(strModuleParam11)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108FreqRangePhysicalAry[int.Parse(strModuleParam11)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // The rpm case adds a Pulse/rev token but otherwise repeats the period
                        // scaling, with Parameter13 selecting the rpm range and unit.
                        case 3:   // Rpm
                            strTemp += " [RANGE=" + dblRA30_108RpmRangeAry[int.Parse(strModuleParam13)] + strRA30_108RpmUnitAry[int.Parse(strModuleParam13)] + "]";
                            if (int.Parse(strModuleParam37) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam39 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam37)] + "]";
                            }
                            if (int.Parse(strModuleParam41) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam43 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam41)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";
                            // Pulses per revolution, from Parameter25, is only printed. It does
                            // not enter the coefficient or MDF values computed below.
                            strTemp += " [Pulse/rev=" + strModuleParam25 + "]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108RpmRangeAry[int.Parse(strModuleParam13)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108RpmRangePhysicalAry[int.Parse(strModuleParam13)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108RpmUnitAry[int.Parse(strModuleParam13)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108RpmUnitAry[int.Parse(strModuleParam13)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108RpmRangeAry[int.Parse(strModuleParam13)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108RpmRangeAry[int.Parse(strModuleParam13)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108RpmRangePhysicalAry[int.Parse(strModuleParam13)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108RpmRangePhysicalAry[int.Parse(strModuleParam13)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // For pulse width, Parameter15 selects the range and Parameter27 indexes
                        // the pulse-polarity label table. The scaling is the same range / 64000
                        // arithmetic as period.
                        case 4:   // PulseWidth
                            strTemp += " [RANGE=" + dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam15)] + strRA30_108PulseWidthUnitAry[int.Parse(strModuleParam15)] + "]";
                            if (int.Parse(strModuleParam37) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam39 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam37)] + "]";
                            }
                            if (int.Parse(strModuleParam41) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam43 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam41)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";
                            strTemp += " [PulsePolarity=" + estrRA30_108PulsePolarityInfo[int.Parse(strModuleParam27)] + "]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam15)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108PulseWidthRangePhysicalAry[int.Parse(strModuleParam15)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PulseWidthUnitAry[int.Parse(strModuleParam15)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PulseWidthUnitAry[int.Parse(strModuleParam15)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam15)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam15)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangePhysicalAry[int.Parse(strModuleParam15)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangePhysicalAry[int.Parse(strModuleParam15)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // The RANGE token comes from a label table indexed by Parameter17. The
                        // coefficient, unit and MDF values below always use entry 0 of the duty
                        // tables, whatever Parameter17 holds.
                        case 5:   // Duty
                            strTemp += " [RANGE=" + strRA30_108DutyLabelAry[int.Parse(strModuleParam17)] + "]";
                            if (int.Parse(strModuleParam37) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam39 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam37)] + "]";
                            }
                            if (int.Parse(strModuleParam41) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam43 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam41)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";
                            // Duty polarity reads its own label table through Parameter29,
                            // separate from the pulse-width polarity table.
                            strTemp += " [PulsePolarity=" + estrRA30_108DutyPolarityInfo[int.Parse(strModuleParam29)] + "]";

                            // Because entry 0 is fixed, duty scaling does not change with the
                            // selected label. If entry 0 were 100, the gain would be 0.0015625 and
                            // the raw MDF offset 50.
                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108DutyRangeAry[0] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108DutyRangePhysicalAry[0] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108DutyUnitAry[0];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108DutyUnitAry[0], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108DutyRangeAry[0] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108DutyRangeAry[0] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108DutyRangePhysicalAry[0] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108DutyRangePhysicalAry[0] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // Power frequency scales differently from the other pulse modes. Its
                        // coefficient is a deviation value, parsed from a string table at index
                        // Parameter19 and divided by 32000, and the range itself goes to
                        // CalcParameter2 instead of CalcParameter1.
                        case 6:   // PowerFreq
                            strTemp += " [RANGE=" + dblRA30_108PowerFreqRangeAry[int.Parse(strModuleParam19)] + strRA30_108PowerFreqUnitAry[int.Parse(strModuleParam19)] + "]";
                            if (int.Parse(strModuleParam37) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam39 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam37)] + "]";
                            }
                            if (int.Parse(strModuleParam41) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam43 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam41)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";

                            // Both coefficient entries parse the same deviation string, so the raw
                            // and physical coefficients are equal in this mode. double.Parse
                            // throws if that table entry is not a number in the current culture.
                            setInfo.dblChCoefAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam19)])) / 32000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam19)])) / 32000;   // 物理値演算係数
                            // CalcParameter1 is not written in this case, so this channel's entry
                            // keeps any earlier value.
                            setInfo.dblCalcParameter2Ary[(intCh - 1)] = dblRA30_108PowerFreqRangeAry[int.Parse(strModuleParam19)];
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PowerFreqUnitAry[int.Parse(strModuleParam19)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PowerFreqUnitAry[int.Parse(strModuleParam19)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                // In the raw branch the MDF offset is the whole range, not half of
                                // it. A deviation entry of "5" and a range of 50 would give a gain
                                // of 5 / 32000 = 0.00015625 and an offset of 50.
                                setInfo.dblChGainMDFAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam19)])) / 32000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PowerFreqRangeAry[int.Parse(strModuleParam19)];
                            }
                            else                                            // 物理値変換
                            {
                                // The conversion branch multiplies the deviation gain by the user
                                // gain. Its offset comes from the physical range table, scaled by
                                // the user gain and shifted by the user offset, so physical range
                                // 50, gain 2 and offset 1 give 101.
                                setInfo.dblChGainMDFAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam19)])) / 32000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PowerFreqRangePhysicalAry[int.Parse(strModuleParam19)] * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // Frequency deviation uses the fixed entry 0 for both its RANGE label and
                        // its scaling, and it adds a center-frequency token from Parameter55.
                        case 7:   // FreqDeviation
                            strTemp += " [RANGE=" + strRA30_108FreqDeviationLabelAry[0] + "]";
                            if (int.Parse(strModuleParam37) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam39 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam37)] + "]";
                            }
                            if (int.Parse(strModuleParam41) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam43 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam41)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";
                            // The center-frequency text is truncated toward zero, divided by 10
                            // and formatted with one decimal place. For example "500.7" becomes
                            // 500, then 50.0, printed as "50.0Hz" with the current culture's
                            // decimal separator.
                            strTemp += " [CenterFreq=" + (Math.Truncate(double.Parse(strModuleParam55)) / 10).ToString("0.0") + "Hz]";

                            // Neither CalcParameter entry is set in this mode. The raw MDF offset
                            // is 0, and with conversion it is only the user offset, so no
                            // 32000-based term enters the offset here, unlike period or frequency.
                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108FreqDeviationRangeAry[0] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108FreqDeviationRangePhysicalAry[0] / 64000;   // 物理値演算係数
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108FreqDeviationUnitAry[0];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108FreqDeviationUnitAry[0], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqDeviationRangeAry[0] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqDeviationRangePhysicalAry[0] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // Pulse counting prints no smoothing or pulse-average tokens. RANGE uses
                        // entry 0 of the count tables, Parameter31 picks the polarity label and
                        // Parameter53 picks the gate-time label.
                        case 8:   // PulseCount
                            strTemp += " [RANGE=" + dblRA30_108PulseCountRangeAry[0] + strRA30_108PulseCountUnitAry[0] + "]";
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";
                            strTemp += " [PulsePolarity=" + estrRA30_108PulseCountPolarityInfo[int.Parse(strModuleParam31)] + "]";
                            strTemp += " [GateTime=" + estrRA30_108GateTimeInfo[int.Parse(strModuleParam53)] + "]";

                            // Both coefficients are 1, so counts are not rescaled. The raw MDF
                            // offset is a fixed 32000, and with conversion it becomes 32000 * gain
                            // + offset, so gain 0.5 and offset 10 give 16010.
                            setInfo.dblChCoefAry[(intCh - 1)] = 1;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = 1;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PulseCountUnitAry[0];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PulseCountUnitAry[0], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = 1;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 32000;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 32000 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // Pulse integration divides by 50000 instead of 64000 but still stores
                        // 32000 in CalcParameter1. Parameter23 selects the range, Parameter33 the
                        // polarity label and Parameter35 the count-restart label.
                        case 9:   // PulseInteg
                            strTemp += " [RANGE=" + dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam23)] + strRA30_108PulseIntegUnitAry[int.Parse(strModuleParam23)] + "]";
                            strTemp += " [RESP=" + strModuleParam7 + "ms]";
                            strTemp += " [PulsePolarity=" + estrRA30_108PulseIntegPolarityInfo[int.Parse(strModuleParam33)] + "]";
                            strTemp += " [PulseCountRestart=" + estrRA30_108PulseCountRestartPolarityInfo[int.Parse(strModuleParam35)] + "]";

                            // With a range of 1000 the coefficient is 1000 / 50000 = 0.02 per
                            // count. The physical coefficient uses the physical table at the same
                            // index.
                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam23)] / 50000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108PulseIntegRangePhysicalAry[int.Parse(strModuleParam23)] / 50000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PulseIntegUnitAry[int.Parse(strModuleParam23)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PulseIntegUnitAry[int.Parse(strModuleParam23)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam23)] / 50000;
                                // The factor 0.64 equals 32000 / 50000, so the offset is again the
                                // MDF gain times 32000. A range of 1000 gives a gain of 0.02 and
                                // an offset of 640.
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0.64 * dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam23)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseIntegRangePhysicalAry[int.Parse(strModuleParam23)] / 50000 * double.Parse(strGuiModuleDataConversionGain);
                                // With conversion, physical range 1000, gain 2 and offset 1 give a
                                // gain of 0.04 and an offset of 0.64 * 1000 * 2 + 1 = 1281.
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0.64 * dblRA30_108PulseIntegRangePhysicalAry[int.Parse(strModuleParam23)] * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                    }
                }

                // Channel 2 repeats the channel 1 branches with the even-numbered parameters: 50
                // for mode, 8 for response, 10 to 20 and 24 for ranges, 26 to 36 for pulse
                // options, 38 to 44 for smoothing and averaging, 54 for gate time and 56 for
                // center frequency. A change to either channel's formulas needs the same change in
                // the other for the two to stay alike.
                if (intCh == 2)
                {
                    strTemp += " [MeasMode=" + estrRA30_108MeasModeInfo[int.Parse(strModuleParam50)] + "]";
                    switch (int.Parse(strModuleParam50))
                    {
                        // The period range is selected by Parameter10. The scaling is range /
                        // 64000 with a 32000 midpoint, as for channel 1.
                        case 1:   // Period
                            strTemp += " [RANGE=" + dblRA30_108PeriodRangeAry[int.Parse(strModuleParam10)] + strRA30_108PeriodUnitAry[int.Parse(strModuleParam10)] + "]";
                            // Parameter38 is the smoothing selector: 1 prints the value from
                            // Parameter40, and any other number indexes the smoothing label table.
                            if (int.Parse(strModuleParam38) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam40 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam38)] + "]";
                            }
                            if (int.Parse(strModuleParam42) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam44 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam42)] + "]";
                            }
                            // The response time comes from Parameter8, printed as raw text with an
                            // ms suffix.
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108PeriodRangeAry[int.Parse(strModuleParam10)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108PeriodRangePhysicalAry[int.Parse(strModuleParam10)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PeriodUnitAry[int.Parse(strModuleParam10)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PeriodUnitAry[int.Parse(strModuleParam10)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PeriodRangeAry[int.Parse(strModuleParam10)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PeriodRangeAry[int.Parse(strModuleParam10)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PeriodRangePhysicalAry[int.Parse(strModuleParam10)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PeriodRangePhysicalAry[int.Parse(strModuleParam10)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // The frequency range is selected by Parameter12, with the same scaling as
                        // channel 1's frequency case.
                        case 2:   // Freq
                            strTemp += " [RANGE=" + dblRA30_108FreqRangeAry[int.Parse(strModuleParam12)] + strRA30_108FreqUnitAry[int.Parse(strModuleParam12)] + "]";
                            if (int.Parse(strModuleParam38) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam40 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam38)] + "]";
                            }
                            if (int.Parse(strModuleParam42) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam44 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam42)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108FreqRangeAry[int.Parse(strModuleParam12)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108FreqRangePhysicalAry[int.Parse(strModuleParam12)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108FreqUnitAry[int.Parse(strModuleParam12)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108FreqUnitAry[int.Parse(strModuleParam12)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqRangeAry[int.Parse(strModuleParam12)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108FreqRangeAry[int.Parse(strModuleParam12)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqRangePhysicalAry[int.Parse(strModuleParam12)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108FreqRangePhysicalAry[int.Parse(strModuleParam12)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // For rpm, the range comes from Parameter13's partner Parameter14, and the
                        // Pulse/rev text from Parameter26.
                        case 3:   // Rpm
                            strTemp += " [RANGE=" + dblRA30_108RpmRangeAry[int.Parse(strModuleParam14)] + strRA30_108RpmUnitAry[int.Parse(strModuleParam14)] + "]";
                            if (int.Parse(strModuleParam38) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam40 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam38)] + "]";
                            }
                            if (int.Parse(strModuleParam42) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam44 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam42)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";
                            strTemp += " [Pulse/rev=" + strModuleParam26 + "]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108RpmRangeAry[int.Parse(strModuleParam14)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108RpmRangePhysicalAry[int.Parse(strModuleParam14)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108RpmUnitAry[int.Parse(strModuleParam14)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108RpmUnitAry[int.Parse(strModuleParam14)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108RpmRangeAry[int.Parse(strModuleParam14)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108RpmRangeAry[int.Parse(strModuleParam14)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108RpmRangePhysicalAry[int.Parse(strModuleParam14)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108RpmRangePhysicalAry[int.Parse(strModuleParam14)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // For pulse width, Parameter16 selects the range and Parameter28 the
                        // polarity label.
                        case 4:   // PulseWidth
                            strTemp += " [RANGE=" + dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam16)] + strRA30_108PulseWidthUnitAry[int.Parse(strModuleParam16)] + "]";
                            if (int.Parse(strModuleParam38) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam40 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam38)] + "]";
                            }
                            if (int.Parse(strModuleParam42) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam44 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam42)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";
                            strTemp += " [PulsePolarity=" + estrRA30_108PulsePolarityInfo[int.Parse(strModuleParam28)] + "]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam16)] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108PulseWidthRangePhysicalAry[int.Parse(strModuleParam16)] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PulseWidthUnitAry[int.Parse(strModuleParam16)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PulseWidthUnitAry[int.Parse(strModuleParam16)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam16)] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangeAry[int.Parse(strModuleParam16)] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangePhysicalAry[int.Parse(strModuleParam16)] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PulseWidthRangePhysicalAry[int.Parse(strModuleParam16)] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // The duty label comes from Parameter18 and the duty polarity from
                        // Parameter30. The scaling again uses entry 0 of the duty tables.
                        case 5:   // Duty
                            strTemp += " [RANGE=" + strRA30_108DutyLabelAry[int.Parse(strModuleParam18)] + "]";
                            if (int.Parse(strModuleParam38) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam40 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam38)] + "]";
                            }
                            if (int.Parse(strModuleParam42) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam44 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam42)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";
                            strTemp += " [PulsePolarity=" + estrRA30_108DutyPolarityInfo[int.Parse(strModuleParam30)] + "]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108DutyRangeAry[0] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108DutyRangePhysicalAry[0] / 64000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108DutyUnitAry[0];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108DutyUnitAry[0], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108DutyRangeAry[0] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108DutyRangeAry[0] / 2;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108DutyRangePhysicalAry[0] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108DutyRangePhysicalAry[0] / 2 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // For power frequency, Parameter20 indexes both the deviation string and
                        // the range. The range goes to CalcParameter2, and CalcParameter1 is left
                        // untouched.
                        case 6:   // PowerFreq
                            strTemp += " [RANGE=" + dblRA30_108PowerFreqRangeAry[int.Parse(strModuleParam20)] + strRA30_108PowerFreqUnitAry[int.Parse(strModuleParam20)] + "]";
                            if (int.Parse(strModuleParam38) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam40 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam38)] + "]";
                            }
                            if (int.Parse(strModuleParam42) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam44 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam42)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";

                            setInfo.dblChCoefAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam20)])) / 32000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam20)])) / 32000;   // 物理値演算係数
                            setInfo.dblCalcParameter2Ary[(intCh - 1)] = dblRA30_108PowerFreqRangeAry[int.Parse(strModuleParam20)];
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PowerFreqUnitAry[int.Parse(strModuleParam20)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PowerFreqUnitAry[int.Parse(strModuleParam20)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam20)])) / 32000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PowerFreqRangeAry[int.Parse(strModuleParam20)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = (double.Parse(strRA30_108PowerFreqDeviationAry[int.Parse(strModuleParam20)])) / 32000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = dblRA30_108PowerFreqRangePhysicalAry[int.Parse(strModuleParam20)] * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // Frequency deviation uses fixed entry 0, with no CalcParameter written
                        // and a zero or user-only MDF offset, as for channel 1.
                        case 7:   // FreqDeviation
                            strTemp += " [RANGE=" + strRA30_108FreqDeviationLabelAry[0] + "]";
                            if (int.Parse(strModuleParam38) == 1)
                            {
                                strTemp += " [Smoothing=" + strModuleParam40 + "]";
                            }
                            else
                            {
                                strTemp += " [Smoothing=" + estrRA30_108SmoothingInfo[int.Parse(strModuleParam38)] + "]";
                            }
                            if (int.Parse(strModuleParam42) == 1)
                            {
                                strTemp += " [PulseAve=" + strModuleParam44 + "]";
                            }
                            else
                            {
                                strTemp += " [PulseAve=" + estrRA30_108PulseAveInfo[int.Parse(strModuleParam42)] + "]";
                            }
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";
                            // The center frequency comes from Parameter56: it is truncated,
                            // divided by 10 and printed with one decimal, so "600" prints
                            // "60.0Hz".
                            strTemp += " [CenterFreq=" + (Math.Truncate(double.Parse(strModuleParam56)) / 10).ToString("0.0") + "Hz]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108FreqDeviationRangeAry[0] / 64000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108FreqDeviationRangePhysicalAry[0] / 64000;   // 物理値演算係数
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108FreqDeviationUnitAry[0];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108FreqDeviationUnitAry[0], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqDeviationRangeAry[0] / 64000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108FreqDeviationRangePhysicalAry[0] / 64000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // For pulse counting, Parameter32 picks the polarity label and Parameter54
                        // the gate time. The coefficients are 1 and the MDF offset starts from
                        // 32000.
                        case 8:   // PulseCount
                            strTemp += " [RANGE=" + dblRA30_108PulseCountRangeAry[0] + strRA30_108PulseCountUnitAry[0] + "]";
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";
                            strTemp += " [PulsePolarity=" + estrRA30_108PulseCountPolarityInfo[int.Parse(strModuleParam32)] + "]";
                            strTemp += " [GateTime=" + estrRA30_108GateTimeInfo[int.Parse(strModuleParam54)] + "]";

                            setInfo.dblChCoefAry[(intCh - 1)] = 1;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = 1;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PulseCountUnitAry[0];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PulseCountUnitAry[0], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = 1;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 32000;
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 32000 * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                        // For pulse integration, Parameter24 selects the range, Parameter34 the
                        // polarity label and Parameter36 the restart label. The scale is range /
                        // 50000 and the offset 0.64 * range.
                        case 9:   // PulseInteg
                            strTemp += " [RANGE=" + dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam24)] + strRA30_108PulseIntegUnitAry[int.Parse(strModuleParam24)] + "]";
                            strTemp += " [RESP=" + strModuleParam8 + "ms]";
                            strTemp += " [PulsePolarity=" + estrRA30_108PulseIntegPolarityInfo[int.Parse(strModuleParam34)] + "]";
                            strTemp += " [PulseCountRestart=" + estrRA30_108PulseCountRestartPolarityInfo[int.Parse(strModuleParam36)] + "]";

                            setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam24)] / 50000;   // 演算係数
                            setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108PulseIntegRangePhysicalAry[int.Parse(strModuleParam24)] / 50000;   // 物理値演算係数
                            setInfo.dblCalcParameter1Ary[(intCh - 1)] = 32000;
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = strRA30_108PulseIntegUnitAry[int.Parse(strModuleParam24)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108PulseIntegUnitAry[int.Parse(strModuleParam24)], enumModuleNameID.RA30_108);
                            }
                            if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam24)] / 50000;
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0.64 * dblRA30_108PulseIntegRangeAry[int.Parse(strModuleParam24)];
                            }
                            else                                            // 物理値変換
                            {
                                setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108PulseIntegRangePhysicalAry[int.Parse(strModuleParam24)] / 50000 * double.Parse(strGuiModuleDataConversionGain);
                                setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0.64 * dblRA30_108PulseIntegRangePhysicalAry[int.Parse(strModuleParam24)] * double.Parse(strGuiModuleDataConversionGain) + double.Parse(strGuiModuleDataConversionOffset);
                            }
                            break;
                    }
                }

                // Channel 3 has no mode switch. The MeasMode label from Parameter51 is printed,
                // but the range, coupling, filter, threshold and hysteresis always come from the
                // voltage parameters 1, 3, 5, 45 and 47.
                if (intCh == 3)
                {
                    strTemp += " [MeasMode=" + estrRA30_108MeasModeInfo[int.Parse(strModuleParam51)] + "]";
                    strTemp += " [RANGE=" + dblRA30_108VoltRangeAry[int.Parse(strModuleParam1)] + strRA30_108VoltUnitAry[int.Parse(strModuleParam1)] + "]";
                    strTemp += " [COUPLING=" + estrRA30_108InputCouplingInfo[int.Parse(strModuleParam3)] + "]";
                    strTemp += " [L.P.F.=" + estrRA30_108LowPassFilterInfo[int.Parse(strModuleParam5)] + "]";
                    // Parameter45 is read as a percentage of the selected voltage range, so 25
                    // with a range of 10 gives 25 / 100 * 10 = 2.5, printed with the range's unit.
                    // Hysteresis, by contrast, is printed as raw Parameter47 text with a percent
                    // sign.
                    strTemp += " [THRESHOLD=" + (double.Parse(strModuleParam45) / 100 * dblRA30_108VoltRangeAry[int.Parse(strModuleParam1)]).ToString() + strRA30_108VoltUnitAry[int.Parse(strModuleParam1)] + "]";
                    strTemp += " [HYSTERESIS=" + strModuleParam47 + "%]";

                    // Voltage divides by 32000 and sets no CalcParameter, so a range of 10 gives
                    // 10 / 32000 = 0.0003125 per count. The MDF offset is 0 in raw mode and only
                    // the user offset with conversion, so no range-based term is added, unlike
                    // most pulse modes.
                    setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108VoltRangeAry[int.Parse(strModuleParam1)] / 32000;   // 演算係数
                    setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108VoltRangePhysicalAry[int.Parse(strModuleParam1)] / 32000;   // 物理値演算係数
                    if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                    {
                        setInfo.strChUnitAry[(intCh - 1)] = strRA30_108VoltUnitAry[int.Parse(strModuleParam1)];
                    }
                    else                                            // 物理値変換
                    {
                        setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108VoltUnitAry[int.Parse(strModuleParam1)], enumModuleNameID.RA30_108);
                    }
                    if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                    {
                        setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108VoltRangeAry[int.Parse(strModuleParam1)] / 32000;
                        setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0;
                    }
                    else                                            // 物理値変換
                    {
                        // With conversion, physical range 10 and gain 2 give 10 / 32000 * 2 =
                        // 0.000625. The offset is the parsed user offset as is.
                        setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108VoltRangePhysicalAry[int.Parse(strModuleParam1)] / 32000 * double.Parse(strGuiModuleDataConversionGain);
                        setInfo.dblChOffsetMDFAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionOffset);
                    }
                }

                // Channel 4 mirrors channel 3 with the even-numbered parameters: 52 for the mode
                // label, 2 for the range, 4 for coupling, 6 for the filter, 46 for the threshold
                // and 48 for hysteresis.
                if (intCh == 4)
                {
                    strTemp += " [MeasMode=" + estrRA30_108MeasModeInfo[int.Parse(strModuleParam52)] + "]";
                    strTemp += " [RANGE=" + dblRA30_108VoltRangeAry[int.Parse(strModuleParam2)] + strRA30_108VoltUnitAry[int.Parse(strModuleParam2)] + "]";
                    strTemp += " [COUPLING=" + estrRA30_108InputCouplingInfo[int.Parse(strModuleParam4)] + "]";
                    strTemp += " [L.P.F.=" + estrRA30_108LowPassFilterInfo[int.Parse(strModuleParam6)] + "]";
                    // The threshold is again a percentage of the range: Parameter46 of 50 with a
                    // range of 5 prints 2.5 followed by the unit at index Parameter2.
                    strTemp += " [THRESHOLD=" + (double.Parse(strModuleParam46) / 100 * dblRA30_108VoltRangeAry[int.Parse(strModuleParam2)]).ToString() + strRA30_108VoltUnitAry[int.Parse(strModuleParam2)] + "]";
                    strTemp += " [HYSTERESIS=" + strModuleParam48 + "%]";

                    // The scaling matches channel 3: range / 32000 for both coefficients, with the
                    // physical table used for the physical coefficient.
                    setInfo.dblChCoefAry[(intCh - 1)] = dblRA30_108VoltRangeAry[int.Parse(strModuleParam2)] / 32000;   // 演算係数
                    setInfo.dblChCoefPhysicalAry[(intCh - 1)] = dblRA30_108VoltRangePhysicalAry[int.Parse(strModuleParam2)] / 32000;   // 物理値演算係数
                    if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                    {
                        setInfo.strChUnitAry[(intCh - 1)] = strRA30_108VoltUnitAry[int.Parse(strModuleParam2)];
                    }
                    else                                            // 物理値変換
                    {
                        setInfo.strChUnitAry[(intCh - 1)] = SetRangePrefixReplace(strRA30_108VoltUnitAry[int.Parse(strModuleParam2)], enumModuleNameID.RA30_108);
                    }
                    if (strGuiModuleDataConversionType.Equals("0"))      // 物理値
                    {
                        setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108VoltRangeAry[int.Parse(strModuleParam2)] / 32000;
                        setInfo.dblChOffsetMDFAry[(intCh - 1)] = 0;
                    }
                    else                                            // 物理値変換
                    {
                        setInfo.dblChGainMDFAry[(intCh - 1)] = dblRA30_108VoltRangePhysicalAry[int.Parse(strModuleParam2)] / 32000 * double.Parse(strGuiModuleDataConversionGain);
                        setInfo.dblChOffsetMDFAry[(intCh - 1)] = double.Parse(strGuiModuleDataConversionOffset);
                    }
                }
                // The line is added after all branches, so a channel whose mode number has no case
                // still contributes a line with its common fields, GAIN and OFFSET tokens, and
                // MeasMode token.
                strOutputBuf.Add(strTemp);
            }

            // ToArray copies the buffer into a new array. intActiveChVal and setInfo are returned
            // as left by the ref call and the loop, so the caller receives the updated values
            // together with the four lines.
            return (strOutputBuf.ToArray(), intActiveChVal, setInfo);
        }
    }
}
