/*
 * Applies FFT settings sent from the UI to FftSetting1, and in the two-graph layout to FftSetting2
 * as well, and reacts to recording state changes reported by RA3100Status. UICommandSetting reads
 * a positional string array whose field map depends on the graph count it has just set. If any
 * analysis-range field changed, it reinitialises both charts once at the end, and it picks a
 * fallback slot and channel when none is sent. The control-mode and record handlers toggle
 * MainControl.RA3100.IsTransmitting, move the control mode to Idle_Freq and derive Mode from
 * NumGraphDisplay. Closing runs the analysis and scale tasks for the current Analyze value on
 * Chart1 together, and standby prepares recording through RecordPreProc.
 */
using static Omniace.Models.ComRACentral;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

// Members of FFT.CommandCheckAndChangeHandlers.cs that nothing calls, subscribes or wires; they are written against
// another FFT interface and stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    public partial class FFT
    {
        /// <summary>
        /// UIからのコマンド「FFT設定」の受付
        /// </summary>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public async Task UICommandSetting(string[] paramArray)
        {
            //グラフ表示数に対する計算が重くならないように、後から表示数を変更する。

            if (paramArray.Length == 0)
            {
                // An empty array changes nothing. Otherwise fields are read by position: up to
                // index 24 in the one-graph layout and up to index 37 in the two-graph layout. A
                // sender therefore passes an empty string for each field it wants unchanged
                // instead of shortening the array. A shorter array makes the indexing throw
                // IndexOutOfRangeException partway through, after earlier fields have already been
                // applied.
                return;
            }

            // This is set only when a change affects the analysis range. It triggers one chart
            // reinitialisation after all fields have been applied, not one per field.
            bool rangeChangeFlag = false;

            // Every field below follows the same rule: an empty string keeps the current value,
            // and only text that Enum.TryParse accepts is written. Index 0 is the graph count and
            // is read first, because the layout branch chosen further down depends on it.
            if (paramArray[0] != string.Empty)
            {
                // Enum.TryParse also accepts enum names as well as numbers. Text that does not
                // parse is ignored silently rather than rejected.
                if (Enum.TryParse(paramArray[0], out FFTSetting.NumGraphDisplayEnum numGraphDisplay))
                {
                    // This is written before the layout branch, so a command that changes the
                    // graph count is decoded with the field map of the new count. For example, a
                    // command with field 0 set to One while Two is displayed is read with the
                    // one-graph map.
                    FftSetting1.NumGraphDisplay = numGraphDisplay;
                }
            }

            if (paramArray[1] != string.Empty)
            {
                if (Enum.TryParse(paramArray[1], out FFTSetting.GraphPlacementEnum graphPlacement))
                {
                    // GraphPlacement is set here for either layout. The layout branches read index
                    // 1 again, and the two-graph branch also copies it to FftSetting2.
                    FftSetting1.GraphPlacement = graphPlacement;
                }
            }

            if (paramArray[2] != string.Empty)
            {
                if (Enum.TryParse(paramArray[2], out FFTSetting.AnalyzeSelectEnum analyzeSelect))
                {
                    // AnalyzeSelect is written without a change check and does not set
                    // rangeChangeFlag, so changing it alone does not reinitialise the charts.
                    FftSetting1.AnalyzeSelect = analyzeSelect;
                }
            }

            if (paramArray[3] != string.Empty)
            {
                if (Enum.TryParse(paramArray[3], out FFTSetting.SamplingPointsEnum samplingPoints))
                {
                    // Sampling points only flag a range change when the value actually differs.
                    if (FftSetting1.SamplingPoints != samplingPoints)
                    {
                        FftSetting1.SamplingPoints = samplingPoints;
                        // Setting the flag here only records the change. The graph count and the
                        // remaining fields are applied first, so InitializeGraph at the end sees
                        // the final settings.
                        rangeChangeFlag = true;
                    }
                }
            }

            if (paramArray[4] != string.Empty)
            {
                if (Enum.TryParse(paramArray[4], out FFTSetting.NumAdditionsEnum numAdditions))
                {
                    // The number of additions is stored without a change check and does not count
                    // as a range change.
                    FftSetting1.NumAdditions = numAdditions;
                }
            }

            // This branches on the number of graphs after the update above, so a command that
            // switches layout applies the field positions of the new layout.
            if (FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayEnum.One)
            {
                if (paramArray[1] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[1], out FFTSetting.GraphPlacementEnum graphPlacement))
                    {
                        FftSetting1.GraphPlacement = graphPlacement;
                    }
                }

                // In this layout the analysis type sits at index 5. For example, switching from
                // Spectrum to Cepstrum sets rangeChangeFlag, while resending Spectrum when
                // Spectrum is already active writes nothing and leaves the flag as it was.
                if (paramArray[5] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[5], out FFTSetting.AnalyzeEnum analyze1))
                    {
                        if (FftSetting1.Analyze != analyze1)
                        {
                            FftSetting1.Analyze = analyze1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                // In the one-graph layout, the view selection comes from index 14.
                if (paramArray[14] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[14], out FFTSetting.ViewSelectEnum viewSelect1))
                    {
                        FftSetting1.ViewSelect = viewSelect1;
                    }
                }

                // Window, X axis, Y axis and phase (indices 6, 7, 8 and 20) use the same
                // compare-then-flag pattern as the analysis type. Any one of them can therefore
                // trigger the single chart reinitialisation below.
                if (paramArray[6] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[6], out FFTSetting.WindowEnum window))
                    {
                        if (FftSetting1.Window != window)
                        {
                            FftSetting1.Window = window;
                            rangeChangeFlag = true;
                        }
                    }
                }

                if (paramArray[7] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[7], out FFTSetting.XAxisEnum xAxis1))
                    {
                        if (FftSetting1.XAxis != xAxis1)
                        {
                            FftSetting1.XAxis = xAxis1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                if (paramArray[8] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[8], out FFTSetting.YAxisEnum yAxis1))
                    {
                        if (FftSetting1.YAxis != yAxis1)
                        {
                            FftSetting1.YAxis = yAxis1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                // Index 20 is read here as the phase.
                if (paramArray[20] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[20], out FFTSetting.PhaseEnum phase1))
                    {
                        if (FftSetting1.Phase != phase1)
                        {
                            FftSetting1.Phase = phase1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                // The OVLL fields at indices 9 to 13 are copied whenever they parse, with no
                // change check, and none of them sets rangeChangeFlag.
                if (paramArray[9] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[9], out FFTSetting.OVLLModeEnum OVLLMode1))
                    {
                        FftSetting1.OVLLMode = OVLLMode1;
                    }
                }

                if (paramArray[10] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[10], out FFTSetting.OVLLReloadEnum OVLLReload1))
                    {
                        FftSetting1.OVLLReload = OVLLReload1;
                    }
                }

                if (paramArray[11] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[11], out FFTSetting.OVLLJudgeEnum OVLLJudge1))
                    {
                        FftSetting1.OVLLJudge = OVLLJudge1;
                    }
                }

                if (paramArray[12] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[12], out OVLLAlarmTypeEnum OVLLAlarmType1))
                    {
                        FftSetting1.OVLLAlarmType = OVLLAlarmType1;
                    }
                }

                if (paramArray[13] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[13], out FFTSetting.ResultOVLLJudgeEnum resultOVLLJudge1))
                    {
                        FftSetting1.ResultOVLLJudge = resultOVLLJudge1;
                    }
                }
                // The activeChannelNo variables collect the slot and channel used below to choose
                // a fallback channel when none is sent.
                UInt16 activeChannelNo1 = 0;
                // An empty slot field takes the slot already stored for Ch1 and turns it into a
                // 1-based number for the fallback check; stored slot 0 gives 1. If the slot field
                // is present but does not parse, activeChannelNo1 stays 0. The fallback below
                // cannot run in that case, because it requires index 15 to be empty.
                if (paramArray[15] == string.Empty)
                {
                    activeChannelNo1 = (UInt16)(FftSetting1.Ch1.SlotNo + 1);

                }
                else if (Enum.TryParse(paramArray[15], out FFTSetting.SlotNoEnum ch1Slot1))
                {
                    FftSetting1.Ch1.SlotNo = (UInt16)ch1Slot1;
                    // The stored slot is zero-based, and one is added to get the 1-based number
                    // used below. For example, stored slot 2 gives 3, which indexes Slot[2].
                    activeChannelNo1 = (UInt16)(FftSetting1.Ch1SlotNo + 1);
                }
                UInt16 activeChannelNo2 = 0;
                if (paramArray[16] == string.Empty)
                {
                    // With no channel given for Ch1, channel 1 is assumed for the fallback check.
                    activeChannelNo2 = 1;
                }
                else if (Enum.TryParse(paramArray[16], out FFTSetting.ChannelNoEnum ch1Channel))
                {
                    // The channel is stored as the enum's numeric value and kept for the fallback
                    // test, which compares it with the module's ChannelNum.
                    FftSetting1.Ch1.ChannelNo = (UInt16)ch1Channel;
                    activeChannelNo2 = (UInt16)ch1Channel;
                }
                // In the one-graph layout, absolute/relative is applied from index 21 whatever the
                // analysis type is. The two-graph layout restricts this to four analysis types.
                if (paramArray[21] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[21], out FFTSetting.AbsoluteRelativeEnum absoluteRelative))
                    {
                        FftSetting1.AbsoluteRelative = absoluteRelative;
                    }
                }
                // The maximum limit accepts a FloatNaNEnum name or a number. Text that is neither
                // makes Convert.ToSingle throw FormatException, which leaves the earlier fields
                // applied and the later ones untouched. A number outside FloatMinValue to
                // FloatMaxValue is skipped without error.
                if (paramArray[17] != string.Empty)
                {
                    // A display limit can be sent either as one of the named FloatNaNEnum values,
                    // which are converted by ConvertToFloatMaxValue, or as a number.
                    if (Enum.TryParse(paramArray[17], out Constant.FloatNaNEnum maxDisplay))
                    {
                        FftSetting1.Ch1.MaxDisplay = FftSetting1.ConvertToFloatMaxValue(maxDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[17]) && Convert.ToSingle(paramArray[17]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch1.MaxDisplay = Convert.ToSingle(paramArray[17]);
                    }
                }

                // The minimum limit at index 18 follows the same rules as the maximum, including
                // the FormatException for unreadable text and the silent skip for out-of-range
                // numbers.
                if (paramArray[18] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[18], out Constant.FloatNaNEnum minDisplay))
                    {
                        FftSetting1.Ch1.MinDisplay = FftSetting1.ConvertToFloatMaxValue(minDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[18]) && Convert.ToSingle(paramArray[18]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch1.MinDisplay = Convert.ToSingle(paramArray[18]);
                    }
                }

                UInt16 activeChannelNo3 = 0;
                if (paramArray[19] == string.Empty)
                {
                    // For Ch2, an empty slot field uses the stored Ch2 slot plus one, the same way
                    // Ch1 does above.
                    activeChannelNo3 = (UInt16)(FftSetting1.Ch2.SlotNo + 1);
                }
                else if (Enum.TryParse(paramArray[19], out FFTSetting.SlotNoEnum ch2Slot1))
                {
                    FftSetting1.Ch2.SlotNo = (UInt16)ch2Slot1;
                    // The 1-based slot number is derived directly from the parsed enum value. For
                    // example, 0 gives 1.
                    activeChannelNo3 = (UInt16)((UInt16)ch2Slot1 + 1);
                }
                UInt16 activeChannelNo4 = 0;
                // An empty Ch2 channel field keeps the stored Ch2 channel for the fallback check.
                // An empty Ch1 channel field above assumes channel 1 instead.
                if (paramArray[20] == string.Empty)
                {
                    activeChannelNo4 = FftSetting1.Ch2.ChannelNo;
                }
                else if (Enum.TryParse(paramArray[20], out FFTSetting.ChannelNoEnum ch2Channel))
                {
                    FftSetting1.Ch2.ChannelNo = (UInt16)ch2Channel;
                    activeChannelNo4 = (UInt16)ch2Channel;
                }
                // The Ch2 display limits at indices 22 and 23 follow the same name-or-number rules
                // as the Ch1 limits, including the FormatException on unreadable text.
                if (paramArray[22] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[22], out Constant.FloatNaNEnum maxDisplay))
                    {
                        FftSetting1.Ch2.MaxDisplay = FftSetting1.ConvertToFloatMaxValue(maxDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[22]) && Convert.ToSingle(paramArray[22]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch2.MaxDisplay = Convert.ToSingle(paramArray[22]);
                    }
                }

                if (paramArray[23] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[23], out Constant.FloatNaNEnum minDisplay))
                    {
                        FftSetting1.Ch2.MinDisplay = FftSetting1.ConvertToFloatMaxValue(minDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[23]) && Convert.ToSingle(paramArray[23]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch2.MinDisplay = Convert.ToSingle(paramArray[23]);
                    }
                }

                // Graph channel uses index 24 in the one-graph layout.
                if (paramArray[24] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[24], out FFTSetting.GraphChannelEnum graphChannel))
                    {
                        FftSetting1.GraphChannel = graphChannel;
                    }
                }

                //RangeChangeチェック
                if (rangeChangeFlag == true)
                {
                    //グラフエリアの描画更新
                    await Chart1.InitializeGraph(Mode);
                    // Both charts are reinitialised even in the one-graph layout.
                    await Chart2.InitializeGraph(Mode);

                    //再生停止中は波形1面グラフを描画してAnalyzeをリセットする
                    if (PauseFlag == true)
                    {
                        // The thumbnail count reset and the clear run only while paused, and only
                        // after both charts have been reinitialised, so the clear follows the
                        // reinitialisation with the new settings.
                        PreThumbnailViewSamplingCount = 0;
                        Chart1.Clear(Mode);
                    }
                }

                //使用するチャンネルが未定で、また引数指定でもない場合は使用するチャンネルを決める
                if (paramArray[15] == string.Empty && paramArray[19] == string.Empty)
                {
                    // The fallback runs only when neither slot field (index 15 or 19) was sent.
                    // Channel fields may still have been sent, and then they take part in the
                    // test. The 1-based slot numbers are turned back into Slot array indexes by
                    // subtracting one.
                    UInt16 slotNo;
                    UInt16 channelNo;
                    // Ch1 is kept if its module has enough channels. Otherwise Ch2 is used, unless
                    // its module has the listed MAC address. Failing both, the first connected
                    // channel is used.
                    if (MainControl.RA3100.Slot[activeChannelNo1 - 1].Module.ChannelNum >= activeChannelNo2)
                    {
                        // activeChannelNo1 is 1-based, so one is subtracted to store the
                        // zero-based slot.
                        slotNo = (UInt16)(activeChannelNo1 - 1);
                        // Worked example: stored Ch1 slot 2 gives activeChannelNo1 = 3. With
                        // channel 2, a Slot[2].Module.ChannelNum of 4 passes (4 >= 2), so Ch1
                        // becomes slot 2, channel 2. A ChannelNum of 1 fails, and the Ch2 test is
                        // tried next.
                        channelNo = activeChannelNo2;
                    }
                    //中継BOXについている子BOXがChannelNum=4のものに対応していないので修正
                    else if (MainControl.RA3100.Slot[activeChannelNo3 - 1].Module.ChannelNum >= activeChannelNo4 && MainControl.RA3100.Slot[activeChannelNo3 - 1].Module.MacAddress != 0x000000001B00u)
                    {
                        // The Ch2 slot and channel are chosen here and then written into Ch1
                        // below. FftSetting1.Ch2 itself is not changed by this block.
                        slotNo = (UInt16)(activeChannelNo3 - 1);
                        channelNo = activeChannelNo4;
                    }
                    else
                    {
                        (UInt16 slotNo, UInt16 channelNo) slotInfo = MainControl.RA3100.FindFirstConnectedCh();
                        // FindFirstConnectedCh returns a named (slotNo, channelNo) tuple. Its
                        // fields are copied out so that the single assignment below serves all
                        // three cases.
                        slotNo = slotInfo.slotNo;
                        channelNo = slotInfo.channelNo;
                    }
                    // The chosen slot and channel always end up in Ch1.
                    FftSetting1.Ch1.SlotNo = slotNo;
                    FftSetting1.Ch1.ChannelNo = channelNo;
                }
            }
            else if (FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayEnum.Two)
            {
                // In the two-graph layout, most settings below are written to both FftSetting1 and
                // FftSetting2, so the two graphs share the same placement, axes, window and
                // limits.
                if (paramArray[1] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[1], out FFTSetting.GraphPlacementEnum graphPlacement))
                    {
                        FftSetting1.GraphPlacement = graphPlacement;
                        FftSetting2.GraphPlacement = graphPlacement;
                    }
                }

                // The two-graph layout uses a different field map: analysis at 17, window at 18, X
                // axis at 19, Y axis at 20, view select at 26, phase at 32.
                if (paramArray[17] != string.Empty)
                {
                    // The analysis type read from index 17 also decides, further down, whether the
                    // absolute/relative field at index 31 is honoured.
                    if (Enum.TryParse(paramArray[17], out FFTSetting.AnalyzeEnum analyze1))
                    {
                        if (FftSetting1.Analyze != analyze1)
                        {
                            FftSetting1.Analyze = analyze1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                // View select sits at index 26 in this layout and is copied to both settings
                // without a change check.
                if (paramArray[26] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[26], out FFTSetting.ViewSelectEnum viewSelect1))
                    {
                        FftSetting1.ViewSelect = viewSelect1;
                        FftSetting2.ViewSelect = viewSelect1;
                    }
                }

                if (paramArray[18] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[18], out FFTSetting.WindowEnum window))
                    {
                        // Change detection compares only against FftSetting1. FftSetting2 is
                        // overwritten together with it.
                        if (FftSetting1.Window != window)
                        {
                            FftSetting1.Window = window;
                            FftSetting2.Window = window;
                            rangeChangeFlag = true;
                        }
                    }
                }

                // X axis, Y axis and phase follow the same rule as the window: each is compared
                // against FftSetting1 only, copied to both settings, and flagged as a range
                // change.
                if (paramArray[19] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[19], out FFTSetting.XAxisEnum xAxis1))
                    {
                        if (FftSetting1.XAxis != xAxis1)
                        {
                            FftSetting1.XAxis = xAxis1;
                            FftSetting2.XAxis = xAxis1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                if (paramArray[20] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[20], out FFTSetting.YAxisEnum yAxis1))
                    {
                        if (FftSetting1.YAxis != yAxis1)
                        {
                            FftSetting1.YAxis = yAxis1;
                            FftSetting2.YAxis = yAxis1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                if (paramArray[32] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[32], out FFTSetting.PhaseEnum phase1))
                    {
                        if (FftSetting1.Phase != phase1)
                        {
                            FftSetting1.Phase = phase1;
                            FftSetting2.Phase = phase1;
                            rangeChangeFlag = true;
                        }
                    }
                }

                // The OVLL fields move to indices 21 to 25 in this layout. They are copied to both
                // settings without setting rangeChangeFlag.
                if (paramArray[21] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[21], out FFTSetting.OVLLModeEnum OVLLMode1))
                    {
                        FftSetting1.OVLLMode = OVLLMode1;
                        FftSetting2.OVLLMode = OVLLMode1;
                    }
                }

                if (paramArray[22] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[22], out FFTSetting.OVLLReloadEnum OVLLReload1))
                    {
                        FftSetting1.OVLLReload = OVLLReload1;
                        FftSetting2.OVLLReload = OVLLReload1;
                    }
                }

                if (paramArray[23] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[23], out FFTSetting.OVLLJudgeEnum OVLLJudge1))
                    {
                        FftSetting1.OVLLJudge = OVLLJudge1;
                        FftSetting2.OVLLJudge = OVLLJudge1;
                    }
                }

                if (paramArray[24] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[24], out OVLLAlarmTypeEnum OVLLAlarmType1))
                    {
                        FftSetting1.OVLLAlarmType = OVLLAlarmType1;
                        FftSetting2.OVLLAlarmType = OVLLAlarmType1;
                    }
                }

                if (paramArray[25] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[25], out FFTSetting.ResultOVLLJudgeEnum resultOVLLJudge1))
                    {
                        FftSetting1.ResultOVLLJudge = resultOVLLJudge1;
                        FftSetting2.ResultOVLLJudge = resultOVLLJudge1;
                    }
                }

                // Slot and channel fields for this layout are at 27 to 30, and display limits are
                // at 33 to 36.
                UInt16 activeChannelNo1 = 0;
                // As in the one-graph layout, an empty slot field yields the stored slot plus one
                // for the fallback test. The explicit slot and channel fields are stored in
                // FftSetting1 only. FftSetting2 receives a Ch1 slot and channel only through the
                // fallback block at the end.
                if (paramArray[27] == string.Empty)
                {
                    activeChannelNo1 = (UInt16)(FftSetting1.Ch1.SlotNo + 1);
                }
                else if (Enum.TryParse(paramArray[27], out FFTSetting.SlotNoEnum ch1Slot1))
                {
                    FftSetting1.Ch1.SlotNo = (UInt16)ch1Slot1;
                    activeChannelNo1 = (UInt16)(FftSetting1.Ch1SlotNo + 1);
                }
                UInt16 activeChannelNo2 = 0;
                if (paramArray[28] == string.Empty)
                {
                    // Here an empty Ch1 channel field uses the stored Ch1 channel, not the assumed
                    // channel 1 of the one-graph layout.
                    activeChannelNo2 = FftSetting1.Ch1.ChannelNo;
                }
                else if (Enum.TryParse(paramArray[28], out FFTSetting.ChannelNoEnum ch1Channel))
                {
                    FftSetting1.Ch1.ChannelNo = (UInt16)ch1Channel;
                    activeChannelNo2 = (UInt16)ch1Channel;
                }
                UInt16 activeChannelNo3 = 0;
                if (paramArray[29] == string.Empty)
                {
                    activeChannelNo3 = (UInt16)(FftSetting1.Ch2.SlotNo + 1);
                }
                else if (Enum.TryParse(paramArray[29], out FFTSetting.SlotNoEnum ch2Slot1))
                {
                    FftSetting1.Ch2.SlotNo = (UInt16)ch2Slot1;
                    activeChannelNo3 = (UInt16)((UInt16)ch2Slot1 + 1);
                }
                UInt16 activeChannelNo4 = 0;
                if (paramArray[30] == string.Empty)
                {
                    activeChannelNo4 = FftSetting1.Ch2.ChannelNo;
                }
                else if (Enum.TryParse(paramArray[30], out FFTSetting.ChannelNoEnum ch2Channel))
                {
                    FftSetting1.Ch2.ChannelNo = (UInt16)ch2Channel;
                    activeChannelNo4 = (UInt16)ch2Channel;
                }
                //Ch1-2を一度に設定できるのはView1面のみ
                if (FftSetting1.Analyze == FFTSetting.AnalyzeEnum.Spectrum || FftSetting1.Analyze == FFTSetting.AnalyzeEnum.Octave
                    || FftSetting1.Analyze == FFTSetting.AnalyzeEnum.OneThird || FftSetting1.Analyze == FFTSetting.AnalyzeEnum.Cepstrum)
                {
                    // Field 31 counts only for Spectrum, Octave, OneThird and Cepstrum, using the
                    // Analyze value that may have just been updated from index 17. For example,
                    // with TransferFunction active, a field 31 asking for relative is ignored and
                    // both settings become Absolute.
                    if (paramArray[31] != string.Empty)
                    {
                        if (Enum.TryParse(paramArray[31], out FFTSetting.AbsoluteRelativeEnum absoluteRelative))
                        {
                            FftSetting1.AbsoluteRelative = absoluteRelative;
                            FftSetting2.AbsoluteRelative = absoluteRelative;
                        }
                    }
                }
                else
                {
                    // This runs even when field 31 is empty. Any analysis outside the four listed
                    // therefore forces both settings back to Absolute on every call.
                    FftSetting1.AbsoluteRelative = FFTSetting.AbsoluteRelativeEnum.Absolute;
                    FftSetting2.AbsoluteRelative = FFTSetting.AbsoluteRelativeEnum.Absolute;
                }

                if (paramArray[33] != string.Empty)
                {
                    // Both settings receive the same converted limit.
                    if (Enum.TryParse(paramArray[33], out Constant.FloatNaNEnum maxDisplay))
                    {
                        FftSetting1.Ch1.MaxDisplay = FftSetting1.ConvertToFloatMaxValue(maxDisplay);
                        FftSetting2.Ch1.MaxDisplay = FftSetting1.ConvertToFloatMaxValue(maxDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[33]) && Convert.ToSingle(paramArray[33]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch1.MaxDisplay = Convert.ToSingle(paramArray[33]);
                        FftSetting2.Ch1.MaxDisplay = Convert.ToSingle(paramArray[33]);
                    }
                }

                // The Ch1 minimum and the Ch2 limits at indices 35 and 36 follow the same
                // name-or-number rules as index 33. This includes the FormatException for
                // unreadable text, and each accepted value is copied to both settings.
                if (paramArray[34] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[34], out Constant.FloatNaNEnum minDisplay))
                    {
                        FftSetting1.Ch1.MinDisplay = FftSetting1.ConvertToFloatMaxValue(minDisplay);
                        FftSetting2.Ch1.MinDisplay = FftSetting1.ConvertToFloatMaxValue(minDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[34]) && Convert.ToSingle(paramArray[34]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch1.MinDisplay = Convert.ToSingle(paramArray[34]);
                        FftSetting2.Ch1.MinDisplay = Convert.ToSingle(paramArray[34]);
                    }
                }

                if (paramArray[35] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[35], out Constant.FloatNaNEnum maxDisplay))
                    {
                        FftSetting1.Ch2.MaxDisplay = FftSetting1.ConvertToFloatMaxValue(maxDisplay);
                        FftSetting2.Ch2.MaxDisplay = FftSetting1.ConvertToFloatMaxValue(maxDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[35]) && Convert.ToSingle(paramArray[35]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch2.MaxDisplay = Convert.ToSingle(paramArray[35]);
                        FftSetting2.Ch2.MaxDisplay = Convert.ToSingle(paramArray[35]);
                    }
                }

                if (paramArray[36] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[36], out Constant.FloatNaNEnum minDisplay))
                    {
                        FftSetting1.Ch2.MinDisplay = FftSetting1.ConvertToFloatMaxValue(minDisplay);
                        FftSetting2.Ch2.MinDisplay = FftSetting1.ConvertToFloatMaxValue(minDisplay);
                    }
                    else if (Constant.FloatMinValue <= Convert.ToSingle(paramArray[36]) && Convert.ToSingle(paramArray[36]) <= Constant.FloatMaxValue)
                    {
                        FftSetting1.Ch2.MinDisplay = Convert.ToSingle(paramArray[36]);
                        FftSetting2.Ch2.MinDisplay = Convert.ToSingle(paramArray[36]);
                    }
                }

                // Graph channel uses index 37 in the two-graph layout.
                if (paramArray[37] != string.Empty)
                {
                    if (Enum.TryParse(paramArray[37], out FFTSetting.GraphChannelEnum graphChannel))
                    {
                        FftSetting1.GraphChannel = graphChannel;
                        FftSetting2.GraphChannel = graphChannel;
                    }
                }

                //RangeChangeチェック
                if (rangeChangeFlag == true)
                {
                    //グラフエリアの描画更新
                    await Chart1.InitializeGraph(Mode);
                    // Both charts are reinitialised once, however many fields changed, because the
                    // flag collects every compared field before this point.
                    await Chart2.InitializeGraph(Mode);

                    //再生停止中は波形1面グラフを描画してAnalyzeをリセットする
                    if (PauseFlag == true)
                    {
                        PreThumbnailViewSamplingCount = 0;
                        Chart1.Clear(Mode);
                    }
                }

                //使用するチャンネルが未定で、また引数指定でもない場合は使用するチャンネルを決める
                if (paramArray[27] == string.Empty && paramArray[28] == string.Empty && paramArray[29] == string.Empty && paramArray[30] == string.Empty)
                {
                    // The fallback here needs all four slot and channel fields (27 to 30) to be
                    // empty. This is stricter than the one-graph layout, which checks only its two
                    // slot fields.
                    UInt16 slotNo;
                    UInt16 channelNo;
                    // The choice is the same as in the one-graph layout: Ch1 if its module has at
                    // least that many channels; otherwise Ch2, unless its module's MacAddress
                    // equals the value tested; failing both, the first connected channel.
                    if (MainControl.RA3100.Slot[activeChannelNo1 - 1].Module.ChannelNum >= activeChannelNo2)
                    {
                        slotNo = (UInt16)(activeChannelNo1 - 1);
                        channelNo = activeChannelNo2;
                    }
                    //中継BOXについている子BOXがChannelNum=4のものに対応していないので修正
                    else if (MainControl.RA3100.Slot[activeChannelNo3 - 1].Module.ChannelNum >= activeChannelNo4 && MainControl.RA3100.Slot[activeChannelNo3 - 1].Module.MacAddress != 0x000000001B00u)
                    {
                        slotNo = (UInt16)(activeChannelNo3 - 1);
                        channelNo = activeChannelNo4;
                    }
                    else
                    {
                        (UInt16 slotNo, UInt16 channelNo) slotInfo = MainControl.RA3100.FindFirstConnectedCh();
                        slotNo = slotInfo.slotNo;
                        channelNo = slotInfo.channelNo;
                    }
                    // The chosen channel is written to Ch1 of both settings.
                    FftSetting1.Ch1.SlotNo = slotNo;
                    FftSetting1.Ch1.ChannelNo = channelNo;
                    FftSetting2.Ch1.SlotNo = slotNo;
                    FftSetting2.Ch1.ChannelNo = channelNo;
                }
            }
        }

        /// <summary>
        /// コントロールモード変更時の動作
        /// </summary>
        /// <param name="controlMode"></param>
        /// <returns></returns>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Control-mode states not listed here do nothing.
            switch (controlMode)
            {
                //計測開始時
                case RA3100RecordParameter.ControlModeEnum.Measure_Freq:
                    {
                        //計測一時停止解除⇒UDPバッファ情報の取得⇒Statusで計測記録のクリア⇒検出開始条件に合致時に解析データ記録
                        MainControl.RA3100.IsTransmitting = true;
                        // Starting a frequency measurement only resumes transmission. No chart,
                        // view mode or record setting is touched in this case.
                        break;
                    }
                //Measure後の通常に戻す
                case RA3100RecordParameter.ControlModeEnum.Idle_Freq:
                    {
                        // Returning to idle resumes transmission before either display path runs,
                        // so data flows whichever view is chosen below.
                        MainControl.RA3100.IsTransmitting = true;

                        //Viewタイプによって、描画物を変更する
                        if (MainControl.RA3100.RA3100Status.ViewType == 1 || (MainControl.RA3100.RA3100Status.ViewType == 2 && PauseFlag))
                        {
                            //２面（計測後のデジタルビュー＝Freq.analysisで表示したい）はデジタルビューを表示
                            await MainControl.View.FrameBuffer2Measure();
                        }
                        else
                        {
                            //Graph表示数の確認（v3.3.0で3面は変えられなくなり、Graph表示数と一致していない可能性がある）
                            Constant.SignalViewMode signalViewMode2 = Constant.SignalViewMode.Time2x2;
                            // Only One and Two are mapped. Any other graph count keeps the Time2x2
                            // default, which then becomes Mode.
                            switch (FftSetting1.NumGraphDisplay)
                            {
                                case FFTSetting.NumGraphDisplayEnum.One:
                                    {
                                        //フレームバッファにサムネイル表示を準備して表示する
                                        //グラフ描画用一括変数を計算
                                        FftSetting1.SignalViewMode = Constant.SignalViewMode.Fft1x1;
                                        // FftSetting1.SignalViewMode and the local copy are set
                                        // together. Only the local value is compared with Mode
                                        // below.
                                        signalViewMode2 = Constant.SignalViewMode.Fft1x1;
                                        break;
                                    }
                                case FFTSetting.NumGraphDisplayEnum.Two:
                                    {
                                        //フレームバッファにサムネイル表示を準備して表示する
                                        //グラフ描画用一括変数を計算
                                        FftSetting1.SignalViewMode = Constant.SignalViewMode.Fft2x2;
                                        signalViewMode2 = Constant.SignalViewMode.Fft2x2;
                                        break;
                                    }
                            }

                            // Mode is assigned only when it differs, so an unchanged mode is not
                            // written again.
                            if (signalViewMode2 != Mode)
                            {
                                Mode = signalViewMode2;
                            }

                            // The control mode is set to Idle_Freq only on the graph path.
                            MainControl.RA3100.RA3100RecordParameter.ControlMode = RA3100RecordParameter.ControlModeEnum.Idle_Freq;
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// When recording ends, transmission is paused. It resumes only through an explicit unpause
        /// or a mode change.
        /// </summary>
        private void RA3100Status_RecordEndEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            //計測終了命令があった時は、測定記録終了処理が開始するので、測定記録終了を一時停止する（一時停止解除かモード変更の操作が必要）
            MainControl.RA3100.IsTransmitting = false;
        }

        /// <summary>
        /// Because this is async void, it returns to the event raiser at its first incomplete
        /// await. The raiser cannot wait for the analysis, and an exception thrown after that point
        /// is not passed back to it.
        /// </summary>
        private async void RA3100Status_RecordClosingEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("RA3100Status_RecordEndEvent: " + e.RecordFolderPath);

            // The mode before this handler runs is kept to label the result graph, because Mode
            // may be changed below.
            Constant.SignalViewMode previousMode = Mode;

            // Both tasks start as null and are assigned only by the cases that serve analysis
            // data. phaseTask is used only with the Phase Y axis.
            Task<bool> fftAnalyzeTask = null;
            Task<bool> phaseTask = null;


            // The raw long seek points are kept for UpdateSavedDataSeekPoint after the analysis.
            // The tuple values are cast to UInt16 for the Serve calls.
            long seekPoint1 = e.SeekPoint1;
            long seekPoint2 = e.SeekPoint2;
            (long, long) seekPoints = e.SeekPoints;

            // Chart 1 is cleared before new scaling and analysis tasks start, so they do not mix
            // with old data.
            Chart1.Clear(Mode);
            //UpdateScaling変更取り込み
            Task updateScalingTask = Chart1.UpdateScaling(Mode);
            // Each case starts its analysis and scale tasks without awaiting them one by one, then
            // awaits them together with updateScalingTask through Task.WhenAll. Analysis types
            // that have no case, such as Octave, start nothing more and go straight on to the
            // seek-point update.
            switch (MainControl.RA3100.FftSetting1.Analyze)
            {
                case FFTSetting.AnalyzeEnum.TimeWaveform:
                    {
                        // TimeWaveform serves no analysis data here. Only the scale is set, using
                        // the SignalLevel Y axis.
                        Task<bool> FFTScaleTask = Chart1.SetTimeWaveformScaleNew(Mode, FFTSetting.YAxisEnum.SignalLevel);
                        // Only the scaling tasks are awaited, and no cursor is shown afterwards,
                        // unlike the other cases.
                        await Task.WhenAll(updateScalingTask, FFTScaleTask);
                        break;
                    }
                case FFTSetting.AnalyzeEnum.Oscilloscope:
                case FFTSetting.AnalyzeEnum.FFTNoAVG:
                    {
                        // Oscilloscope and FFTNoAVG share the same scale and cursor handling. They
                        // differ only in the number of points passed to ServeCh.
                        if (FftSetting1.Analyze == FFTSetting.AnalyzeEnum.FFTNoAVG)
                        {
                            // FFTNoAVG serves Constant.WindowMax + 1 points.
                            fftAnalyzeTask = Chart1.ServeCh((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2, Constant.WindowMax + 1, FFTSetting.AnalyzeEnum.FFTNoAVG);
                        }
                        else
                        {
                            // Oscilloscope serves a quarter of the maximum sampling points for the
                            // large setting and an eighth otherwise, plus one.
                            if (FftSetting1.SamplingPoints == FFTSetting.SamplingPointsEnum.large)
                            {
                                // The integer division happens before the one is added. For
                                // instance, if SamplingPointsMax were 1000, large would serve 251
                                // points and the other setting 126.
                                fftAnalyzeTask = Chart1.ServeCh((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2, Constant.SamplingPointsMax / 4 + 1, FFTSetting.AnalyzeEnum.Oscilloscope);
                            }
                            else
                            {
                                fftAnalyzeTask = Chart1.ServeCh((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2, Constant.SamplingPointsMax / 8 + 1, FFTSetting.AnalyzeEnum.Oscilloscope);
                            }
                        }

                        // Both Oscilloscope and FFTNoAVG scale with RMS, independent of the
                        // configured Y axis.
                        Task<bool> FFTScaleTask = Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.RMS);
                        await Task.WhenAll(updateScalingTask, fftAnalyzeTask, FFTScaleTask);
                        // The cursor is shown only after the analysis and scaling have completed.
                        Chart1.ShowCursorHideBar();
                        break;
                    }
                case FFTSetting.AnalyzeEnum.Spectrum:
                    {
                        // Spectrum, SPLFreqWeighting and OneThird follow the same sequence:
                        // ServeSpectrum, SetWindowLength, the LeveldB scale, and then the cursor
                        // once all three tasks finish.
                        fftAnalyzeTask = Chart1.ServeSpectrum((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);

                        // The window length is set after the analysis task has started but before
                        // the scale task is created.
                        Chart1.SetWindowLength();

                        // Unlike the transfer-function case, Spectrum uses the LeveldB scale
                        // whatever FftSetting1.YAxis holds.
                        Task<bool> FFTScaleTask = Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.LeveldB);
                        await Task.WhenAll(updateScalingTask, fftAnalyzeTask, FFTScaleTask);
                        Chart1.ShowCursorHideBar();
                        break;
                    }
                case FFTSetting.AnalyzeEnum.Cepstrum:
                    {
                        // Cepstrum is served by ServeCepstrum but scaled like a time waveform,
                        // using the SignalLevel Y axis.
                        fftAnalyzeTask = Chart1.ServeCepstrum((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);

                        Chart1.SetWindowLength();
                        Task<bool> FFTScaleTask = Chart1.SetTimeWaveformScaleNew(Mode, FFTSetting.YAxisEnum.SignalLevel);
                        await Task.WhenAll(updateScalingTask, fftAnalyzeTask, FFTScaleTask);
                        Chart1.ShowCursorHideBar();
                        break;
                    }
                case FFTSetting.AnalyzeEnum.SPLFreqWeighting:
                    {
                        fftAnalyzeTask = Chart1.ServeSpectrum((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);

                        Chart1.SetWindowLength();

                        Task<bool> FFTScaleTask = Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.LeveldB);
                        await Task.WhenAll(updateScalingTask, fftAnalyzeTask, FFTScaleTask);
                        Chart1.ShowCursorHideBar();
                        break;
                    }
                case FFTSetting.AnalyzeEnum.OneThird:
                    {
                        fftAnalyzeTask = Chart1.ServeSpectrum((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);

                        Chart1.SetWindowLength();

                        Task<bool> FFTScaleTask = Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.LeveldB);
                        await Task.WhenAll(updateScalingTask, fftAnalyzeTask, FFTScaleTask);
                        Chart1.ShowCursorHideBar();
                        break;
                    }
                case FFTSetting.AnalyzeEnum.TransferFunction:
                    {
                        // With the Phase Y axis, a separate phase task runs alongside the
                        // transfer-function task and uses the TF scale.
                        if (FftSetting1.YAxis == FFTSetting.YAxisEnum.Phase)
                        {
                            // Four tasks run together here: the scaling update, the transfer
                            // function, the phase and the TF scale on the Phase axis. The cursor
                            // is shown only after all four have completed.
                            fftAnalyzeTask = Chart1.ServeTF((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);
                            phaseTask = Chart1.ServePhase((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2, FFTSetting.AnalyzeEnum.TransferFunction);

                            Chart1.SetWindowLength();
                            Task<bool> FFTScaleTask = Chart1.SetTFScale(Mode, FFTSetting.YAxisEnum.Phase);
                            await Task.WhenAll(updateScalingTask, fftAnalyzeTask, phaseTask, FFTScaleTask);
                            Chart1.ShowCursorHideBar();
                        }
                        else
                        {
                            fftAnalyzeTask = Chart1.ServeTF((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);

                            Chart1.SetWindowLength();

                            // PowerSpectrum maps to the Power scale. Any other Y axis maps to the
                            // LeveldB scale.
                            Task<bool> FFTScaleTask = FftSetting1.YAxis == FFTSetting.YAxisEnum.PowerSpectrum
                                ? Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.Power)
                                : Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.LeveldB);
                            await Task.WhenAll(updateScalingTask, fftAnalyzeTask, FFTScaleTask);
                            Chart1.ShowCursorHideBar();
                        }
                        break;
                    }
                case FFTSetting.AnalyzeEnum.FreqResponce:
                    {
                        if (FftSetting1.YAxis == FFTSetting.YAxisEnum.Phase)
                        {
                            // Frequency response mirrors the transfer-function case, with
                            // ServeFreqResp in place of ServeTF and the same phase and scale
                            // choices.
                            fftAnalyzeTask = Chart1.ServeFreqResp((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);
                            phaseTask = Chart1.ServePhase((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2, FFTSetting.AnalyzeEnum.FreqResponce);

                            Chart1.SetWindowLength();
                            Task<bool> FFTScaleTask = Chart1.SetTFScale(Mode, FFTSetting.YAxisEnum.Phase);
                            await Task.WhenAll(updateScalingTask, fftAnalyzeTask, phaseTask, FFTScaleTask);
                            Chart1.ShowCursorHideBar();
                        }
                        else
                        {
                            fftAnalyzeTask = Chart1.ServeFreqResp((UInt16)seekPoints.Item1, (UInt16)seekPoints.Item2);

                            Chart1.SetWindowLength();

                            Task<bool> FFTScaleTask = FftSetting1.YAxis == FFTSetting.YAxisEnum.PowerSpectrum
                                ? Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.Power)
                                : Chart1.SetFftScaleNew(Mode, FFTSetting.YAxisEnum.LeveldB);
                            await Task.WhenAll(updateScalingTask, fftAnalyzeTask, FFTScaleTask);
                            Chart1.ShowCursorHideBar();
                        }
                        break;
                    }
            }

            //記録ファイルのシークポイントを更新する
            MainControl.RA3100.RA3100Status.UpdateSavedDataSeekPoint(seekPoint1, seekPoint2);

            //Graph表示数の確認（v3.3.0で3面は変えられなくなり、Graph表示数と一致していない可能性がある）
            Constant.SignalViewMode signalViewMode1 = Constant.SignalViewMode.Time2x2;
            // The graph count decides the FFT view mode here as well.
            switch (FftSetting1.NumGraphDisplay)
            {
                case FFTSetting.NumGraphDisplayEnum.One:
                    {
                        //フレームバッファにサムネイル表示を準備して表示する
                        //グラフ描画用一括変数を計算
                        FftSetting1.SignalViewMode = Constant.SignalViewMode.Fft1x1;
                        signalViewMode1 = Constant.SignalViewMode.Fft1x1;
                        break;
                    }
                case FFTSetting.NumGraphDisplayEnum.Two:
                    {
                        //フレームバッファにサムネイル表示を準備して表示する
                        //グラフ描画用一括変数を計算
                        FftSetting1.SignalViewMode = Constant.SignalViewMode.Fft2x2;
                        signalViewMode1 = Constant.SignalViewMode.Fft2x2;
                        break;
                    }
            }

            // Mode is replaced here by the FFT view mode. previousMode, captured before the
            // analysis, is therefore the only record of the mode that was active when closing
            // began.
            if (signalViewMode1 != Mode)
            {
                Mode = signalViewMode1;
            }

            // Only an Idle or MFG state moves to Idle_Freq and gets a new record folder name.
            if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.Idle || MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                // From any other state, such as Measure_Freq or Idle_Freq, neither the folder name
                // nor the result graph changes in this handler.
                MainControl.RA3100.RA3100RecordParameter.ControlMode = RA3100RecordParameter.ControlModeEnum.Idle_Freq;

                // UtcNow.ToLocalTime gives the local wall-clock time that the folder name uses.
                DateTime now = DateTime.UtcNow.ToLocalTime();
                // Folder names use local time down to hundredths of a second, in the format
                // Record_yyyy-MM-dd_HH-mm-ss_ff.
                string timestampStr = now.ToString("yyyy-MM-dd_HH-mm-ss_ff");
                // The ff specifier keeps only hundredths of a second, so two closings within the
                // same hundredth would produce the same folder name.
                MainControl.RA3100.RA3100Status.RecordFolderPath = "Record_" + timestampStr;

                //表示の更新
                string pmode = "";
                // The label comes from the mode before the switch. Modes not listed give an empty
                // label.
                switch (previousMode)
                {
                    case Constant.SignalViewMode.Oscilloscope1x1:
                        pmode = "Oscilloscope";
                        break;
                    case Constant.SignalViewMode.Time1x3:
                    case Constant.SignalViewMode.Time2x2:
                        pmode = "Time";
                        break;
                    case Constant.SignalViewMode.Fft1x1:
                    case Constant.SignalViewMode.Fft2x2:
                        pmode = "Frequency";
                        break;
                }

                // The result graph is labelled with the mode that was active when closing began,
                // although Mode has already been switched to the FFT view.
                await MainControl.View.DrawResultGraph(1, pmode, Mode == Constant.SignalViewMode.Thumbnail);
            }
        }


        /// <summary>
        /// Like the closing handler, this is async void, so the raiser does not wait for the range
        /// reset or the result graph. The state test uses the control mode read once here, while
        /// the MFG checks below read ControlMode again after InitializeAnalyzeRange may have been
        /// awaited.
        /// </summary>
        private async void RA3100Status_RecordClosedEvent(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            RA3100RecordParameter.ControlModeEnum controlMode = MainControl.RA3100.RA3100RecordParameter.ControlMode;
            // Only these control states react to the recording closing. Any other state leaves
            // everything unchanged.
            if (controlMode == RA3100RecordParameter.ControlModeEnum.Idle || 
                controlMode == RA3100RecordParameter.ControlModeEnum.Idle_Freq || 
                controlMode == RA3100RecordParameter.ControlModeEnum.MFG || 
                controlMode == RA3100RecordParameter.ControlModeEnum.PreRecord_MFG || 
                controlMode == RA3100RecordParameter.ControlModeEnum.Measure_Freq) 
            {
                //計測終了ファイル操作中の時は、明示的な操作か計測開始操作が必要
                MainControl.RA3100.IsTransmitting = false;

                if (FftSetting1.Analyze != FFTSetting.AnalyzeEnum.FFTNoAVG)
                {
                    // FFTNoAVG skips the analysis-range reset.
                    await Chart1.InitializeAnalyzeRange(PauseFlag, Constant.WindowMax + 1);
                }

                //TimeWaveformは飛ばしてAnalize計算
                if (FftSetting1.Analyze == FFTSetting.AnalyzeEnum.FFTNoAVG)
                {
                    // MFG and PreRecord_MFG keep their control mode and do not redraw the result.
                    if (MainControl.RA3100.RA3100RecordParameter.ControlMode != RA3100RecordParameter.ControlModeEnum.MFG && MainControl.RA3100.RA3100RecordParameter.ControlMode != RA3100RecordParameter.ControlModeEnum.PreRecord_MFG)
                    {
                        // DrawResultGraph receives 0 here, while the closing handler passes 1. The
                        // label for FFTNoAVG is fixed to Frequency.
                        MainControl.RA3100.RA3100RecordParameter.ControlMode = RA3100RecordParameter.ControlModeEnum.Idle_Freq;
                        await MainControl.View.DrawResultGraph(0, "Frequency", false);
                    }

                    // The second analyzer is saved only when both channels A and B are graphed.
                    Analizer1Saisei.Save2RootCh((UInt16)Analizer1Saisei.SeekPoint1, (UInt16)Analizer1Saisei.SeekPoint2, Constant.WindowMax + 1,
                           FFTSetting.AnalyzeEnum.FFTNoAVG);
                    if (FftSetting1.GraphChannel == FFTSetting.GraphChannelEnum.ChanelAB)
                    {
                        Analizer2Saisei.Save2RootCh((UInt16)Analizer2Saisei.SeekPoint1, (UInt16)Analizer2Saisei.SeekPoint2, Constant.WindowMax + 1,
                               FFTSetting.AnalyzeEnum.FFTNoAVG);
                    }
                }
                else
                {
                    // This branch has the same MFG exception as the FFTNoAVG branch: those states
                    // keep their control mode and no Time graph is drawn. The display limits below
                    // are still reset in every state that reaches this point.
                    if (MainControl.RA3100.RA3100RecordParameter.ControlMode != RA3100RecordParameter.ControlModeEnum.MFG && MainControl.RA3100.RA3100RecordParameter.ControlMode != RA3100RecordParameter.ControlModeEnum.PreRecord_MFG)
                    {
                        MainControl.RA3100.RA3100RecordParameter.ControlMode = RA3100RecordParameter.ControlModeEnum.Idle_Freq;
                        // Analyses other than FFTNoAVG are labelled Time here, whatever Analyze
                        // value is active.
                        await MainControl.View.DrawResultGraph(0, "Time", false);
                    }

                    // Other analyses reset the display range to the defaults for the current
                    // analysis, window and Y axis.
                    FftSetting1.Ch1.MaxDisplay = FftSetting1.DefaultMax[(int)FftSetting1.Analyze, (int)FftSetting1.Window, (int)FftSetting1.YAxis];
                    // The default tables are indexed by the numeric enum values; for example,
                    // Analyze 2, Window 1 and YAxis 0 read DefaultMax[2, 1, 0]. The Ch2 limits are
                    // reset only when both channels A and B are graphed. Otherwise Ch2 keeps its
                    // current limits.
                    FftSetting1.Ch1.MinDisplay = FftSetting1.DefaultMin[(int)FftSetting1.Analyze, (int)FftSetting1.Window, (int)FftSetting1.YAxis];
                    if (FftSetting1.GraphChannel == FFTSetting.GraphChannelEnum.ChanelAB)
                    {
                        FftSetting1.Ch2.MaxDisplay = FftSetting1.DefaultMax[(int)FftSetting1.Analyze, (int)FftSetting1.Window, (int)FftSetting1.YAxis];
                        FftSetting1.Ch2.MinDisplay = FftSetting1.DefaultMin[(int)FftSetting1.Analyze, (int)FftSetting1.Window, (int)FftSetting1.YAxis];
                    }
                }
            }
        }

        /// <summary>
        /// This async void handler returns to the raiser at its first incomplete await, so
        /// RecordPreProc can finish after the standby event call has returned.
        /// </summary>
        private async void RA3100Status_RecordStadbyEvent(object sender, RA3100Status.RecordStandbyEventArgs e)
        {
            // Standby is handled only while measuring in frequency mode.
            if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.Measure_Freq)
            {
                //AutoSave解除　そもそもオートセーブ機能全く実装されていない。
                bool autoSaveFlag = e.AutoSaveFlag;

                //記録ファイルパスが設定されていなかったら、設定  
                string recordFolderPath;
                // A Ch1 slot number of 254 selects the second folder-path method.
                if (FftSetting1.Ch1.SlotNo != 254)
                {
                    // The chosen path goes straight into RecordPreProc, which prepares recording
                    // under it before any display change.
                    recordFolderPath = MainControl.RA3100.RA3100Status.SetRecordFolderPath();
                }
                else
                {
                    recordFolderPath = MainControl.RA3100.RA3100Status.SetRecordFolderPath2();
                }

                //計測記録時の事前準備
                await RecordPreProc(recordFolderPath);
            }
        }

        /// <summary>
        /// 記録処理前に、記録ファイルパスの指定、Viewの表示変更、未補正FFT解析準備
        /// </summary>
        /// <param name="recordFolderPath"></param>
        /// <returns></returns>
        private async Task RecordPreProc(string recordFolderPath)
        {
            //合成用データ記録準備
            await MainControl.RA3100.DataAnalyze.PrepareToRecord(recordFolderPath);

            //未補正FFT解析準備
            MainControl.RA3100.FftAnalyze.ClearNomalFFT();

            //表示の更新
            if (MainControl.RA3100.RA3100Status.Mode == (int)Constant.ModeEnum.Fft1x1 || MainControl.RA3100.RA3100Status.Mode == (int)Constant.ModeEnum.Fft2x2)
            {
                // PrepareToRecord is awaited before ClearNomalFFT and before any drawing, so the
                // record status is drawn only after preparation completes. Outside the FFT display
                // modes, or without a running Measure_Freq, nothing is drawn.
                if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.Measure_Freq)
                {
                    await MainControl.View.Draw1x1Disp(LongCmdMode.Common.RecordStatusEnum.Record, 0, 0);
                    // With record mode 1, the record status is drawn on panels 1 to 3 as well.
                    if (MainControl.View.DataOutput.RecMode==1)
                    {
                        // The three extra panels are awaited one after another, not concurrently,
                        // so they are drawn in the order 1, 2, 3.
                        await MainControl.View.Draw1x1Disp(LongCmdMode.Common.RecordStatusEnum.Record, 1, 0);
                        await MainControl.View.Draw1x1Disp(LongCmdMode.Common.RecordStatusEnum.Record, 2, 0);
                        await MainControl.View.Draw1x1Disp(LongCmdMode.Common.RecordStatusEnum.Record, 3, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 記録処理を終了するのに際しての準備
        /// </summary>
        /// <returns></returns>
        private async Task RecordEndProc()
        {
            //中間ファイルのcloseと合成波形ファイルのheader作成
            await MainControl.RA3100.DataAnalyze.WaveformDataIntegrateSrv();
            //解析データファイルのclose
            MainControl.RA3100.DataAnalyze.RecordEnd();
            //未補正FFT解析ファイルのclose
            await MainControl.RA3100.FftAnalyze.RecordEnd();
        }
    }
}
