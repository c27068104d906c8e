/*
 * Checks the string parameters of a remote-panel FFT settings command before they are applied, and
 * handles the property-change and response events of the FFT model. UICommandSettingCheck
 * validates the shared fields at indices 0..4. It then calls UICommandSettingAnalizeCheck once per
 * graph, at 5 for graph 1 and at 16 for graph 2, and that method calls
 * UICommandSettingChannelCheck for two slot/channel pairs, at 11/13 and 22/24. Each check returns
 * a success flag, ACK or NAK, an error code, an empty string and the absolute index of the
 * offending parameter, and the first failure ends the walk. An empty entry means "leave
 * unchanged", and a shorter array is accepted once it runs out. The remaining handlers reset
 * analysis buffers, clear charts and redraw them when settings or slots change.
 */
using static Omniace.Models.ComRACentral;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Omniace.Models
{
    public partial class FFT : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// UIからのコマンド「FFT設定」の受付可能チェック（外部インターフェースからのリモートパネル操作）
        /// </summary>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) UICommandSettingCheck(string[] paramArray)
        {
            //測定中または開始待機中または終了待機中はResetできない。
            if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                // A command is refused as Busy while the recorder is in MFG control mode, before
                // any parameter is read; the index -1 marks that no single parameter is at fault.
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.Busy, "", -1);
            }

            //パラメータチェック
            if (paramArray.Length == 0)
            {
                // An empty array names no field and so changes nothing, which is accepted.
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            // Index 0 is the number of graphs, 0 or 1. The value is kept because it later decides
            // whether graph 2's analysis and axis fields are checked at all.
            int numGraphDisplay = -1;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[0] == string.Empty)
            {
                // An empty entry takes the count from the first graph's current monitor setting,
                // so the graph 2 handling below still follows the layout already in use.
                numGraphDisplay = (int)FftSetting1Monitor.NumGraphDisplay;
            }
            else if ((!int.TryParse(paramArray[0], out numGraphDisplay)) || numGraphDisplay < 0 || numGraphDisplay > 1)
            {
                // A value that does not parse or lies outside 0..1 is refused with RangeOver at
                // index 0; for example "2" or "x" fails here.
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", 0);
            }


            // Parameters are positional. Once the array ends, every later field counts as
            // unchanged, so a command of just "1" is accepted.
            if (paramArray.Length <= 1)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            // Index 1, the graph placement, accepts 0..3. An empty entry stays -1 and is not
            // compared with anything afterwards.
            int graphPlacement = -1;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[1] == string.Empty)
            {
                graphPlacement = -1;
            }
            else if ((!int.TryParse(paramArray[1], out graphPlacement)) || graphPlacement < 0 || graphPlacement > 3)
            {
                // The error index is always the position of the rejected entry in the whole array,
                // here 1.
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", 1);
            }


            if (paramArray.Length <= 2)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }


            // Index 2, the analysis selection, accepts 0..2.
            int analyzeSelect = -1;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[2] == string.Empty)
            {
                analyzeSelect = -1;
            }
            else if ((!int.TryParse(paramArray[2], out analyzeSelect)) || analyzeSelect < 0 || analyzeSelect > 2)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", 2);
            }


            if (paramArray.Length <= 3)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            // Index 3, the sampling-points selection, accepts 0..4.
            int samplingPoints = -1;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[3] == string.Empty)
            {
                samplingPoints = -1;
            }
            else if ((!int.TryParse(paramArray[3], out samplingPoints)) || samplingPoints < 0 || samplingPoints > 4)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", 3);
            }

            if (paramArray.Length <= 4)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            // Index 4, the number of additions, is the only shared field with a lower bound of 1,
            // so "0" is refused at index 4.
            int numAdditions = -1;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[4] == string.Empty)
            {
                numAdditions = -1;
            }
            else if ((!int.TryParse(paramArray[4], out numAdditions)) || numAdditions < 1 || numAdditions > 10)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", 4);
            }

            //表示Chの数により、不要なパラメータははじく＞＞正常なChセッティングコマンドを送信してこない対策
            if (numGraphDisplay == 0)
            {
                // With one graph displayed (0), entries 16, 17 and 18 are blanked. These are graph
                // 2's analysis type, X axis and Y axis. The blanking writes into the caller's own
                // array, so those values are ignored rather than rejected, and the caller sees the
                // blanks afterwards.
                if (paramArray.Length > 16)
                {
                    paramArray[16] = string.Empty;
                }

                if (paramArray.Length > 17)
                {
                    paramArray[17] = string.Empty;
                }
                if (paramArray.Length > 18)
                {
                    paramArray[18] = string.Empty;
                }
            }

            //FFTSettingのパラメータ1チェック
            (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) checkResult = UICommandSettingAnalizeCheck(paramArray, 5, numGraphDisplay);
            // Graph 1's block covers indices 5..15. Its result is unpacked and returned unchanged
            // on failure, so the reported index already refers to the whole array.
            bool ret1 = checkResult.Item1;
            ComRACentral.UICommandMode responseMode1 = checkResult.Item2;
            ComRACentral.UICommandErr errCode1 = checkResult.Item3;
            string param1 = checkResult.Item4;
            int errIndex1 = checkResult.Item5;
            if (!ret1)
            {
                return (ret1, responseMode1, errCode1, param1, errIndex1);
            }

            //表示Chの数により、FFTSettingのパラメータ2を確認
            checkResult = UICommandSettingAnalizeCheck(paramArray, 16, numGraphDisplay);
            // Graph 2's block covers indices 16..26. It is checked even when only one graph is
            // displayed; in that case only its analysis type and axes are skipped.
            ret1 = checkResult.Item1;
            responseMode1 = checkResult.Item2;
            errCode1 = checkResult.Item3;
            param1 = checkResult.Item4;
            errIndex1 = checkResult.Item5;
            if (!ret1)
            {
                return (ret1, responseMode1, errCode1, param1, errIndex1);
            }
            // Reached only when both graph blocks pass or end early with ACK.
            return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
        }

        /// <summary>
        /// FFT設定のパラメータ内容分析確認
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="startIndex"></param>
        /// <param name="numGraphDisplayed"></param>
        /// <returns></returns>
        private (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) UICommandSettingAnalizeCheck(string[] paramArray, int startIndex, int numGraphDisplayed)
        {
            // Start index 5 selects the first graph's monitor setting and any other index selects
            // the second. The setting supplies the current analysis type when the command leaves
            // that field empty.
            FFTSetting setting;
            if (startIndex == 5)
            {
                setting = FftSetting1Monitor;
            }
            else
            {
                setting = FftSetting2Monitor;
            }
            // Analysis type and axes are skipped only for graph 2 while one graph is displayed.
            // Graph 1's are checked in every case.
            if (startIndex != 16 || numGraphDisplayed != 0)
            {
                //モード確認
                if (paramArray.Length <= startIndex)
                {
                    // As in the caller, running out of entries accepts the rest of the block as
                    // unchanged.
                    return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
                }
                int analyze = -1;
                //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
                if (paramArray[startIndex] == string.Empty)
                {
                    analyze = -1;
                }
                else if ((!int.TryParse(paramArray[startIndex], out analyze)) || analyze < 0 || analyze > 9)
                {
                    // The analysis type must be 0..9. A failure is reported at the absolute index,
                    // for example 5 for graph 1 or 16 for graph 2.
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex);
                }


                //XAxis確認
                if (paramArray.Length <= startIndex + 1)
                {
                    return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
                }

                int xAxis = -1;
                //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
                if (paramArray[startIndex + 1] == string.Empty)
                {
                    xAxis = -1;
                }
                else if ((!int.TryParse(paramArray[startIndex + 1], out xAxis)) || xAxis < 0 || xAxis > 4)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                }

                // The X axis is cross-checked only when it is supplied. The analysis type used is
                // the new one from this command if given, otherwise the setting's current one. An
                // analysis type sent without an X axis is therefore not compared with the current
                // axis.
                if (xAxis != -1)
                {
                    // A type matching none of the listed cases leaves the switch without any
                    // check.
                    switch ((analyze != -1 ? analyze : (int)setting.Analyze))
                    {
                        case (int)FFTSetting.AnalyzeType.TimeAxis:
                            // The time axis analysis only allows the Time X axis.
                            if (xAxis != (int)FFTSetting.XAxisType.Time)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                            }
                            break;
                        case (int)FFTSetting.AnalyzeType.Linear:
                        case (int)FFTSetting.AnalyzeType.RMS:
                        case (int)FFTSetting.AnalyzeType.Power:
                        case (int)FFTSetting.AnalyzeType.PowerDensity:
                        case (int)FFTSetting.AnalyzeType.CrossPower:
                        case (int)FFTSetting.AnalyzeType.TransferFunction:
                        case (int)FFTSetting.AnalyzeType.Coherence:
                            // Spectral analyses accept only a linear or logarithmic frequency
                            // axis. For example, Linear analysis together with the Time axis is
                            // refused at startIndex + 1.
                            if (xAxis != (int)FFTSetting.XAxisType.LinearHz && xAxis != (int)FFTSetting.XAxisType.LogHz)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                            }
                            break;
                        case (int)FFTSetting.AnalyzeType.Octave:
                            // Octave only allows the octave band X axis.
                            if (xAxis != (int)FFTSetting.XAxisType.Oct)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                            }
                            break;
                        case (int)FFTSetting.AnalyzeType.OneThirdOctave:
                            // 1/3 octave only allows the 1/3 octave band X axis.
                            if (xAxis != (int)FFTSetting.XAxisType.OneThirdOct)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                            }
                            break;
                    }
                }


                //YAxis確認
                if (paramArray.Length <= startIndex + 2)
                {
                    return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
                }
                // The Y axis accepts 0..5 and is then cross-checked against the new or current
                // analysis type, again only when supplied.
                int yAxis = -1;
                //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
                if (paramArray[startIndex + 2] == string.Empty)
                {
                    yAxis = -1;
                }
                else if ((!int.TryParse(paramArray[startIndex + 2], out yAxis)) || yAxis < 0 || yAxis > 5)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 2);
                }

                // In the same way, a new analysis type sent with an empty Y axis is not compared
                // with the stored Y axis.
                if (yAxis != -1)
                {
                    switch ((analyze != -1 ? analyze : (int)setting.Analyze))
                    {
                        case (int)FFTSetting.AnalyzeType.TimeAxis:
                            // The time axis analysis requires LinMag on the Y axis.
                            if (yAxis != (int)FFTSetting.YAxisType.LinMag)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 2);
                            }
                            break;
                        case (int)FFTSetting.AnalyzeType.Linear:
                        case (int)FFTSetting.AnalyzeType.RMS:
                        case (int)FFTSetting.AnalyzeType.CrossPower:
                        case (int)FFTSetting.AnalyzeType.TransferFunction:
                            // These analyses accept any Y axis in range except LinMag.
                            if (yAxis == (int)FFTSetting.YAxisType.LinMag)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 2);
                            }
                            break;
                        case (int)FFTSetting.AnalyzeType.Power:
                        case (int)FFTSetting.AnalyzeType.PowerDensity:
                        case (int)FFTSetting.AnalyzeType.Octave:
                        case (int)FFTSetting.AnalyzeType.OneThirdOctave:
                            // These analyses accept only LinAmp or LogAmp on the Y axis.
                            if (yAxis != (int)FFTSetting.YAxisType.LinAmp && yAxis != (int)FFTSetting.YAxisType.LogAmp)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 2);
                            }
                            break;
                        case (int)FFTSetting.AnalyzeType.Coherence:
                            // Coherence accepts only LinAmp on the Y axis.
                            if (yAxis != (int)FFTSetting.YAxisType.LinAmp)
                            {
                                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 2);
                            }
                            break;
                    }
                }
            }



            //ActiveChannel確認
            if (paramArray.Length <= startIndex + 3)
            {
                // The remaining fields (active channel, display limits, two channels, graph
                // channel) are checked for both graphs whatever the displayed count.
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            // Active channel at startIndex + 3 accepts 0 or 1.
            int activeChannel = -1;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[startIndex + 3] == string.Empty)
            {
                activeChannel = -1;
            }
            else if ((!int.TryParse(paramArray[startIndex + 3], out activeChannel)) || activeChannel < 0 || activeChannel > 1)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 3);
            }

            //MaxDisplay確認
            if (paramArray.Length <= startIndex + 4)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            // The display limits are floats. NaN marks "not supplied", and a parsed value must lie
            // within Constant.FloatMinValue..Constant.FloatMaxValue.
            float maxDisplay = float.NaN;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[startIndex + 4] == string.Empty)
            {
                maxDisplay = float.NaN;
            }
            else if ((!float.TryParse(paramArray[startIndex + 4], out maxDisplay)) || maxDisplay < Constant.FloatMinValue || maxDisplay > Constant.FloatMaxValue)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 4);
            }

            //MinDisplay確認
            if (paramArray.Length <= startIndex + 5)
            {
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            // The minimum is validated on its own, in the same way as the maximum.
            float minDisplay = float.NaN;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[startIndex + 5] == string.Empty)
            {
                minDisplay = float.NaN;
            }
            else if ((!float.TryParse(paramArray[startIndex + 5], out minDisplay)) || minDisplay < Constant.FloatMinValue || minDisplay > Constant.FloatMaxValue)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 5);
            }

            (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) checkResult1 = UICommandSettingChannelCheck(paramArray, startIndex + 6);
            // Two slot/channel pairs follow: startIndex + 6/+7 and + 8/+9. That is 11/12 and 13/14
            // for graph 1, and 22/23 and 24/25 for graph 2. UICommandSettingChannelCheck relies on
            // these exact start indices to pick its setting and channel.
            bool ret1 = checkResult1.Item1;
            ComRACentral.UICommandMode responseMode1 = checkResult1.Item2;
            ComRACentral.UICommandErr errCode1 = checkResult1.Item3;
            string param1 = checkResult1.Item4;
            int errIndex1 = checkResult1.Item5;
            if (!ret1)
            {
                return (ret1, responseMode1, errCode1, param1, errIndex1);
            }

            (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) checkResult2 = UICommandSettingChannelCheck(paramArray, startIndex + 8);
            // The second pair is checked only after the first passes, so only the first failing
            // channel is reported.
            ret1 = checkResult2.Item1;
            responseMode1 = checkResult2.Item2;
            errCode1 = checkResult2.Item3;
            param1 = checkResult2.Item4;
            errIndex1 = checkResult2.Item5;
            if (!ret1)
            {
                return (ret1, responseMode1, errCode1, param1, errIndex1);
            }

            //GraphChannel確認
            if (paramArray.Length <= startIndex + 10)
            {
                // The graph channel is the last field of each block, at startIndex + 10 (15 or
                // 26), and accepts 0 or 1.
                return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
            }

            int graphChannel = -1;
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            if (paramArray[startIndex + 10] == string.Empty)
            {
                graphChannel = -1;
            }
            else if ((!int.TryParse(paramArray[startIndex + 10], out graphChannel)) || graphChannel < 0 || graphChannel > 1)
            {
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 10);
            }

            return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
        }

        /// <summary>
        /// FFT設定のパラメータ内容分析確認
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) UICommandSettingChannelCheck(string[] paramArray, int startIndex)
        {
            // Setting and channel are chosen from the absolute start index. 11 and 13 belong to
            // graph 1 and 22 and 24 to graph 2; 11 and 22 are each graph's first channel, 13 and
            // 24 its second. Any other index falls to graph 2's second channel.
            FFTSetting setting;
            if (startIndex == 11 || startIndex == 13)
            {
                setting = FftSetting1Monitor;
            }
            else
            {
                setting = FftSetting2Monitor;
            }
            Modules.Channel activeChannel;
            if (startIndex == 11 || startIndex == 22)
            {
                activeChannel = setting.Ch1;
            }
            else
            {
                activeChannel = setting.Ch2;
            }
            //SlotNoチェック
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            int slotNo = -1;
            // This method has no early ACK for a short array. A missing slot entry is treated like
            // an empty one, so the channel rules below still run and accept when both entries are
            // absent.
            if (paramArray.Length <= startIndex || paramArray[startIndex] == string.Empty)
            {
                slotNo = -1;
            }
            else if ((!int.TryParse(paramArray[startIndex], out slotNo)) || slotNo < 1 || slotNo > 9)
            {
                // A slot number must be 1..9 and maps to Slot[slotNo - 1]; for example "3" reads
                // Slot[2].
                return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex);
            }
            else
            {
                Slot.SlotStatus status = MainControl.RA3100.Slot[slotNo - 1].Status;
                // The slot must hold a module whose ID and version are supported, and that module
                // must allow FFT charts. Either failure is reported at the slot's index.
                if (status == Slot.SlotStatus.Uninserted || status == Slot.SlotStatus.NotSupportedID || status == Slot.SlotStatus.NotSupportedVer)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex);
                }

                if (MainControl.RA3100.Slot[slotNo - 1].Module.FftChartEnabled == false)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex);
                }
            }

            //ChannelNoチェック
            //アルファベットで表現されている場合はアルファベットを数字に変更する。
            //ユーザ操作に影響ないPropertyは更新せず値が同一であれば何もしない
            int channelNo = -1;
            int detectSlotNo = -1;
            // The channel may be sent as a letter or a number. A missing or empty entry leaves it
            // -1, meaning unchanged.
            if (paramArray.Length <= startIndex + 1 || paramArray[startIndex + 1] == string.Empty)
            {
                channelNo = -1;
            }
            else
            {
                // Letters A..D map to channels 1..4 by exact, case-sensitive match. Numbers 1..4
                // are also accepted, so "b" goes to parsing and is refused.
                if (paramArray[startIndex + 1] == "A")
                {
                    channelNo = 1;
                }
                else if (paramArray[startIndex + 1] == "B")
                {
                    channelNo = 2;
                }
                else if (paramArray[startIndex + 1] == "C")
                {
                    channelNo = 3;
                }
                else if (paramArray[startIndex + 1] == "D")
                {
                    channelNo = 4;
                }
                else if ((!int.TryParse(paramArray[startIndex + 1], out channelNo)) || channelNo < 1 || channelNo > 4)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                }

                // With no slot in the command, the channel is measured against the slot this
                // channel already uses in the setting. If that stored number is outside 1..9, the
                // error points at the slot index, not the channel.
                if (slotNo == -1)
                {
                    if (startIndex == 11 || startIndex == 22)
                    {
                        detectSlotNo = setting.Ch1SlotNo;
                    }
                    else
                    {
                        detectSlotNo = setting.Ch2SlotNo;
                    }
                    if (detectSlotNo < 1 || detectSlotNo > 9)
                    {
                        return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex);
                    }
                }
                else
                {
                    detectSlotNo = slotNo;
                }
                // The channel must exist on that slot's module. For example, "D" (4) on a module
                // whose ChannelNum is 2 is refused at the channel index.
                if (channelNo > MainControl.RA3100.Slot[detectSlotNo - 1].Module.ChannelNum)
                {
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                }
            }

            //SlotNo指定かつChannelNo未指定の場合
            if (slotNo != -1 && channelNo == -1)
            {
                //接続チャンネル確認
                if (activeChannel == null || MainControl.RA3100.Slot[slotNo - 1].Module.ChannelNum <= activeChannel.No)
                {
                    //今付いているチャンネルでは対応できないのでNACK
                    return (false, ComRACentral.UICommandMode.NAK, ComRACentral.UICommandErr.RangeOver, "", startIndex + 1);
                }
            }

            // Reached when both entries are empty or pass. When a slot arrives without a channel,
            // the channel currently assigned must exist and its No must be below the new module's
            // ChannelNum; for example, No 2 with ChannelNum 2 is refused.
            return (true, ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, "", 0);
        }


        /// <summary>
        /// 各チャンネルのPropertyを変更した場合にModel（FFT）に通知を送る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void FFT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ChangeMode runs for every property change before the slot- and channel-specific
            // redraw. Because the handler is async void, exceptions from the awaited draws do not
            // return to whoever raised the event.
            ChangeMode(e);
            //v3.3.0 main2 #16697 から3面グラフでは使用チャンネルが送られてこないように修正を反映
            if (e.PropertyName == "Slot" || e.PropertyName == "ChannelNo")
            {
                // Each slot whose ConnectChannelCheckFlag is set has it cleared and both charts
                // redrawn, so two flagged slots redraw each chart twice. The flag is cleared
                // before the awaits, so a change arriving during drawing skips that slot.
                foreach (Slot slot in MainControl.RA3100.Slot)
                {
                    if (slot.ConnectChannelCheckFlag == true)
                    {
                        slot.ConnectChannelCheckFlag = false;

                        //グラフエリアの描画更新
                        await Chart1.Draw(Mode);
                        await Chart2.Draw(Mode);
                    }
                }
            }
        }





        /// <summary>
        /// Record-closing events take no action here.
        /// </summary>
        private async void RA3100Status_RecordClosingNotRecordEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
        }
        /// <summary>
        /// Property changes of this source take no action here.
        /// </summary>
        private void RA3100ForSaisei_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// ACK受信時、フラグを立てる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComRACentral_ComResR02Recieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            // Only sets the ack flag; this handler never clears it.
            ack = true;
        }

        /// <summary>
        /// Changes to the listed properties of the first setting are passed to
        /// FftSetting1Saisei_PropertyChanged with a null sender, which that handler does not read.
        /// Other property names are ignored.
        /// </summary>
        private void FftSetting1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //FFT設定から各プロパティに記録したファイル情報にデータを渡す処理
            switch (e.PropertyName)
            {
                case "SamplingPoints":
                case "XAxis":
                case "YAxis":
                case "Ch1":
                case "Ch2":
                case "AVG":
                case "Window":
                case "Analyze":
                case "NumAdditions":
                    FftSetting1Saisei_PropertyChanged(null, e);
                    break;
            }
        }
        /// <summary>
        /// The second setting forwards the same property names to the same handler,
        /// FftSetting1Saisei_PropertyChanged, with a null sender.
        /// </summary>
        private void FftSetting2_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SamplingPoints":
                case "XAxis":
                case "YAxis":
                case "Ch1":
                case "Ch2":
                case "AVG":
                case "Window":
                case "Analyze":
                case "NumAdditions":
                    FftSetting1Saisei_PropertyChanged(null, e);
                    break;
            }
        }

        private void FftSetting1Saisei_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //FFT設定から各プロパティに記録したファイル情報にデータを渡す処理
            switch (e.PropertyName)
            {
                // Any of these properties resets the playback analysis range buffer and the
                // averaging ring buffers of both playback analyzers, even when only one graph's
                // setting changed.
                case "SamplingPoints":
                case "XAxis":
                case "YAxis":
                case "Ch1":
                case "Ch2":
                case "AVG":
                case "Window":
                case "Analyze":
                case "NumAdditions":
                    {
                        //Analize用パラメータの初期化
                        InitializeAnalyzeRangeRingBufferSaisei();

                        //Avgの解析タスク高速化
                        Analizer1Saisei.InitializeAVGRingBuffer();
                        Analizer2Saisei.InitializeAVGRingBuffer();
                        break;
                    }
            }

            // This thumbnail step runs for any property name, not just the listed ones. Chart1 is
            // cleared, and while paused the thumbnail sampling count restarts from 0.
            if (Mode == (int)ModeType.Thumbnail)
            {
                Chart1.Clear(Mode);
                if (PauseFlag)
                {
                    PreThumbnailViewSamplingCount = 0;
                }
            }
        }

        /// <summary>
        /// Mirrors FftSetting1Saisei_PropertyChanged but clears Chart2 in thumbnail mode. It resets
        /// the same shared buffers of both analyzers for the listed properties.
        /// </summary>
        private void FftSetting2Saisei_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //FFT設定から各プロパティに記録したファイル情報にデータを渡す処理
            switch (e.PropertyName)
            {
                case "SamplingPoints":
                case "XAxis":
                case "YAxis":
                case "Ch1":
                case "Ch2":
                case "AVG":
                case "Window":
                case "Analyze":
                case "NumAdditions":
                    {
                        //Analize用パラメータの初期化
                        InitializeAnalyzeRangeRingBufferSaisei();

                        //Avgの解析タスク高速化
                        Analizer1Saisei.InitializeAVGRingBuffer();
                        Analizer2Saisei.InitializeAVGRingBuffer();
                        break;
                    }
            }

            if (Mode == (int)ModeType.Thumbnail)
            {
                // In thumbnail mode the chart is cleared for every property change, and a paused
                // view restarts its sampling count at 0.
                Chart2.Clear(Mode);
                if (PauseFlag)
                {
                    PreThumbnailViewSamplingCount = 0;
                }
            }
        }

    }
}
