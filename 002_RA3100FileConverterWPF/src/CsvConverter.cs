/*
 * Turns one binary sample record into CSV text fields and provides helpers for channel flags and
 * label strings. SetAdConvertData walks every module and channel in a fixed order and reads 16-bit
 * values from the record with a running byte cursor. It scales those values with each channel's
 * SettingInfo factors and appends formatted strings to the shared row list, then adds optional
 * status or trigger columns at the end. GetConvert2IntToOnOff sets the channel-active flags that
 * those loops test. The other methods do ordered string replacements on names and labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using static RA3100FileConverterWPF.MDF4WriterAPI;


namespace RA3100FileConverterWPF
{
	partial class CsvConverter
	{
		/// <summary>
		/// 指定ユニットのチャネル有効ビット情報をハイ×紙の配列に変換
		/// </summary>
		/// <param name="intActiveCh"> モジュールにおける有効なチャネルのビット情報 </param>
		/// <returns>
		/// ON/OFFの配列（左から1,2,3,4chの有効・無効）
		/// </returns>
		private static string[] GetConvert2IntToOnOff( int intActiveCh, ref int intActiveChVal, ref SettingInfo setInfo)
		{
			// All four channels start as "OFF" and only set bits turn a channel on, so the flags
			// in setInfo are only ever set here and never cleared.
			string[] strChActiveFlagAry = { "OFF", "OFF", "OFF", "OFF" };
			string strChActiveFlag = string.Empty;
			int intChTemp = 0;

			// The binary text puts the most significant bit first, so the lowest channel is the
			// last character; for example, 5 becomes "101".
			strChActiveFlag = Convert.ToString(intActiveCh, 2);

			// The loop walks the string from its end so that bit 0 maps to channel index 0; for 5
			// this gives ON, OFF, ON, OFF and adds 2 to intActiveChVal.
			for (int intLoopCnt = strChActiveFlag.Length; 0 < intLoopCnt; intLoopCnt--)
			{
				if (strChActiveFlag.Substring(intLoopCnt - 1, 1).Equals("1"))
				{
					strChActiveFlagAry[intChTemp] = "ON";
					// intActiveChVal is added to rather than reset, so the caller's starting value
					// carries into the count.
					intActiveChVal += 1;
					setInfo.bolChActiveFlagAry[intChTemp] = true;
				}

				// The index also advances for clear bits, which keeps each bit tied to its own
				// channel position.
				intChTemp++;
			}

			return strChActiveFlagAry;
		}

		/// <summary>
		/// Converts one sample record in bytData into CSV fields appended to lstData, reading 2
		/// bytes per value from the start of the array in module order and then channel order.
		/// </summary>
		internal static void SetAdConvertData(string strDataFolderPath, string strDataFolderKey, int intActiveChVal, 
											 SettingInfo[] setInfoAry, bool bolStatusFlag, bool bolPPFlag,
											 byte[] bytData, ref List<string> lstData, int intTriggerInfoOpt, 
											 bool bolMemoryMergeFlag, int intMemoryTriggerVal, ref List<byte> lstM4Data,
											 ref stChannelInfo[] stM4ChInfo)
		{
			// Byte cursor into bytData. Each branch that reads a value moves it on by 2, so a
			// channel type that reads nothing leaves the cursor where it is for the next channel.
			int intDataCnt = 0;

			double dblChConvertData = 0.0, dblChConvertDataPos = 0.0, dblChConvertDataNeg = 0.0;
			short shtStatus = 0,shtSegmentNoPos = 0, shtSegmentNoNeg = 0;

			//サンプリングデータ書き出し
			for (int intLoopModule = 0; intLoopModule < (int)SettingInfo.enumAppModuleNumber.DEF_MAX; intLoopModule++)
			{
				for (int intLoopCh = 0; intLoopCh < (int)SettingInfo.enumAppChNumber.DEF_MAX; intLoopCh++)
				{
					// Inactive channels consume no bytes and produce no columns.
					if (setInfoAry[intLoopModule].bolChActiveFlagAry[intLoopCh])
					{
						// For the analog types a value is (raw + parameter 1) × coefficient +
						// parameter 2, negated if the channel is inverted, and non-calibration
						// channels are then multiplied by gain and have the offset added. For
						// example, raw 100 with parameters 0, coefficient 0.001, inversion, gain 2
						// and offset 0.5 gives -0.1 × 2 + 0.5 = 0.3, written as "3.00000E-01".
						switch (setInfoAry[intLoopModule].intChModuleType)
						{
							//AD変換1
							case 1://RA30_108 V01Hz 
							case 2://RA30_108 V1Hz-30k
							case 6://RA30_110
							case 9://RA30_113 LowAccel
							//AD変換2
							case 3://RA30_109
							case 4://RA30_111
							case 7://RA30_114
							case 8://RA30_115
							//AD変換(2B)
							case 13://RA30_119
									// PP mode produces two columns per channel, while the non-PP
									// path produces one.
									if (bolPPFlag)
									{
										//PPモード
										if (bolMemoryMergeFlag)
										{
											//MSモードマージ
											if (setInfoAry[intLoopModule].intChTypeAry[intLoopCh] != (int)SettingInfo.enumAppType.DEF_CAL)
											{
												//波形データ
												dblChConvertData = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
												setInfoAry[intLoopModule].dblChCoefPhysicalAry[intLoopCh] +
												setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
												// BitConverter reads the 16-bit signed value in the
												// machine's byte order.
												intDataCnt += 2;


												if (setInfoAry[intLoopModule].bolChWaveInversionAry[intLoopCh])
												{
													dblChConvertData *= -1;
												}

												//レンジ係数、オフセット
												dblChConvertData = dblChConvertData *
													setInfoAry[intLoopModule].dblChGainAry[intLoopCh] + setInfoAry[intLoopModule].dblChOffsetAry[intLoopCh];
											}
											else
											{
												//キャリブレーションデータ
												dblChConvertData = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
													setInfoAry[intLoopModule].dblChCoefAry[intLoopCh] +
													setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
												// Calibration values use the plain coefficient and
												// skip the gain and offset step.
												intDataCnt += 2;


												if (setInfoAry[intLoopModule].bolChWaveInversionAry[intLoopCh])
												{
													dblChConvertData *= -1;
												}
											}
											// In merged PP mode a single sample is read but
											// written twice, so the row keeps the two-column PP
											// layout.
											lstData.Add(dblChConvertData.ToString("0.00000E+00"));
											lstData.Add(dblChConvertData.ToString("0.00000E+00"));
										}
										else
										{
											//113は、低/高にて波発生補正係数を保有しているため
											//MSモード単独では正常にグラフ化は不可能
											if (setInfoAry[intLoopModule].intChTypeAry[intLoopCh] != (int)SettingInfo.enumAppType.DEF_CAL)
											{
												//波形データ
												dblChConvertDataPos = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
													setInfoAry[intLoopModule].dblChCoefPhysicalAry[intLoopCh] +
													setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
												intDataCnt += 2;

												// The negative value follows the positive one 2
												// bytes later in the record.
												dblChConvertDataNeg = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
													setInfoAry[intLoopModule].dblChCoefPhysicalAry[intLoopCh] +
													setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
												intDataCnt += 2;


												if (setInfoAry[intLoopModule].bolChWaveInversionAry[intLoopCh])
												{
													dblChConvertDataPos *= -1;
													dblChConvertDataNeg *= -1;
												}

												//レンジ係数、オフセット

												dblChConvertDataPos = dblChConvertDataPos *
													setInfoAry[intLoopModule].dblChGainAry[intLoopCh] + setInfoAry[intLoopModule].dblChOffsetAry[intLoopCh];
												dblChConvertDataNeg = dblChConvertDataNeg *
													setInfoAry[intLoopModule].dblChGainAry[intLoopCh] + setInfoAry[intLoopModule].dblChOffsetAry[intLoopCh];
											}
											else
											{
												//キャリブレーションデータ
												dblChConvertDataPos = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
													setInfoAry[intLoopModule].dblChCoefAry[intLoopCh] +
													setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
												intDataCnt += 2;
												dblChConvertDataNeg = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
													setInfoAry[intLoopModule].dblChCoefAry[intLoopCh] +
													setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
												intDataCnt += 2;


												if (setInfoAry[intLoopModule].bolChWaveInversionAry[intLoopCh])
												{
													dblChConvertDataPos *= -1;
													dblChConvertDataNeg *= -1;
												}
											}

											// The positive and negative results are written as a
											// pair, in that order.
											lstData.Add(dblChConvertDataPos.ToString("0.00000E+00"));
											lstData.Add(dblChConvertDataNeg.ToString("0.00000E+00"));
										}
									}
									else
									{
										if (setInfoAry[intLoopModule].intChTypeAry[intLoopCh] != (int)SettingInfo.enumAppType.DEF_CAL)
										{
											//波形データ
											dblChConvertData = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
												setInfoAry[intLoopModule].dblChCoefPhysicalAry[intLoopCh] +
												setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
											intDataCnt += 2;


											if (setInfoAry[intLoopModule].bolChWaveInversionAry[intLoopCh])
											{
												dblChConvertData *= -1;
											}

											//レンジ係数、オフセット

											dblChConvertData = dblChConvertData *
												setInfoAry[intLoopModule].dblChGainAry[intLoopCh] + setInfoAry[intLoopModule].dblChOffsetAry[intLoopCh];
										}
										else
										{
											//キャリブレーションデータ
											dblChConvertData = ((BitConverter.ToInt16(bytData, intDataCnt) + setInfoAry[intLoopModule].dblCalcParameter1Ary[intLoopCh]) *
												setInfoAry[intLoopModule].dblChCoefAry[intLoopCh] +
												setInfoAry[intLoopModule].dblCalcParameter2Ary[intLoopCh]);
											intDataCnt += 2;


											if (setInfoAry[intLoopModule].bolChWaveInversionAry[intLoopCh])
											{
												dblChConvertData *= -1;
											}
										}

										// Non-PP rows get a single column per analog channel.
										lstData.Add(dblChConvertData.ToString("0.00000E+00"));
									}
									break;
							//F特AD変換
							case 5://RA30_112
									// This module type packs 16 on/off states into one 16-bit
									// value, which is expanded bit 0 first into "1" or "0"
									// columns.
									if (bolPPFlag)
									{
										//PPモード
										if (bolMemoryMergeFlag)
										{
											//MSモードマージ
											shtSegmentNoPos = BitConverter.ToInt16(bytData, intDataCnt);
											intDataCnt += 2;


											for (int intLoopTemp = 0; intLoopTemp < 16; intLoopTemp++)
											{
												// The short is widened to int with sign extension,
												// so bit 15 still matches 32768 when the value is
												// negative.
												if ((shtSegmentNoPos & (int)Math.Pow(2, intLoopTemp)) == (int)Math.Pow(2, intLoopTemp))
												{
													//オンのとき
													lstData.Add("1");
												}
												else
												{
													//オフのとき
													lstData.Add("0");
												}

												// Merged mode reads one value but pads each bit with
												// "-1", keeping two columns per bit.
												lstData.Add("-1");
											}
										}
										else
										{
											//単独モード
											shtSegmentNoPos = BitConverter.ToInt16(bytData, intDataCnt);
											intDataCnt += 2;


											shtSegmentNoNeg = BitConverter.ToInt16(bytData, intDataCnt);
											intDataCnt += 2;


											for (int intLoopTemp = 0; intLoopTemp < 16; intLoopTemp++)
											{
												if ((shtSegmentNoPos & (int)Math.Pow(2, intLoopTemp)) == (int)Math.Pow(2, intLoopTemp))
												{
													//オンのとき
													lstData.Add("1");
												}
												else
												{
													//オフのとき
													lstData.Add("0");
												}

												// Bits from the positive and negative values are
												// interleaved, giving 32 columns in total.
												if ((shtSegmentNoNeg & (int)Math.Pow(2, intLoopTemp)) == (int)Math.Pow(2, intLoopTemp))
												{
													//オンのとき
													lstData.Add("1");
												}
												else
												{
													//オフのとき
													lstData.Add("0");
												}
											}
										}
									}
									else
									{
										//非PPモード
										shtSegmentNoPos = BitConverter.ToInt16(bytData, intDataCnt);
										intDataCnt += 2;


										// Non-PP mode gives 16 columns, one per bit.
										for (int intLoopTemp = 0; intLoopTemp < 16; intLoopTemp++)
										{
											if ((shtSegmentNoPos & (int)Math.Pow(2, intLoopTemp)) == (int)Math.Pow(2, intLoopTemp))
											{
												//オンのとき
												lstData.Add("1");
											}
											else
											{
												//オフのとき
												lstData.Add("0");
											}
										}
									}
									break;


							//RA30_102 LTO
							//RA30_103 PWS
							//RA30_104 RECT
							//RA30_105 RPMTR
							//RA30_106 TEMP
							//RA30_107 SPD
							//RA30_112 DISP
							//RA30_113 HighAccel
							default:
									// Other module types read no bytes and append nothing.
									break;
						}
					}
				}
			}

			// The status value is read at the cursor position left after all channels, and the
			// cursor is not moved past it.
			if (bolStatusFlag)
			{
				// Option -1 writes bits 0 and 1 of the status as two columns.
				if (intTriggerInfoOpt == -1)
				{
					shtStatus = BitConverter.ToInt16(bytData, intDataCnt);

					if ((shtStatus & 1) == 1)
					{
						lstData.Add("1");
					}
					else
					{
						lstData.Add("0");
					}

					if ((shtStatus & 2) == 2)
					{
						lstData.Add("1");
					}
					else
					{
						lstData.Add("0");
					}
				}
				else
				{
					// Option values other than -1, 0 and 1 add no status columns.
					if (intTriggerInfoOpt == 0)
					{
						// Merged mode reads nothing here and writes intMemoryTriggerVal, with "-1"
						// as its pair.
						if (bolMemoryMergeFlag)
						{
							//トリガ波形が仮想的に0となる部分に書き込む
							lstData.Add(intMemoryTriggerVal.ToString());
							lstData.Add("-1");
						}
						else
						{
							//通常
							shtStatus = BitConverter.ToInt16(bytData, intDataCnt);

							// Option 0 forces the first status column to "0" and keeps only bit 1
							// from the data.
							lstData.Add("0");

							if ((shtStatus & 2) == 2)
							{
								lstData.Add("1");
							}
							else
							{
								lstData.Add("0");
							}
						}
					}
					else if (intTriggerInfoOpt == 1)
					{
						if (bolMemoryMergeFlag)
						{
							// Merged option 1 writes a fixed "0" with "-1" and reads no status.
							lstData.Add("0");
							lstData.Add("-1");
						}
						else
						{
							// Unmerged option 1 writes both status bits, the same as option -1.
							shtStatus = BitConverter.ToInt16(bytData, intDataCnt);

							if ((shtStatus & 1) == 1)
							{
								lstData.Add("1");
							}
							else
							{
								lstData.Add("0");
							}

							if ((shtStatus & 2) == 2)
							{
								lstData.Add("1");
							}
							else
							{
								lstData.Add("0");
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Restores ";" and "#" from their placeholder constants, replacing the semicolon
		/// placeholder first.
		/// </summary>
		private static string SetSpecialStringReplace(string strText)
		{
			return strText.Replace(CsvConverter.DEF_SPCE_SMCLN_REPLACE_BEFORE, ";").Replace(CsvConverter.DEF_SPCE_HSH_REPLACE_BEFORE, "#");
		}

		/// <summary>
		/// This array overload changes the given array in place and returns that same array.
		/// </summary>
		private static string[] SetSpecialStringReplace(string[] strText)
		{
			for (int intLoopNum = 0; intLoopNum < strText.Length; intLoopNum++)
			{
				strText[intLoopNum] = strText[intLoopNum].Replace(CsvConverter.DEF_SPCE_SMCLN_REPLACE_BEFORE, ";").Replace(CsvConverter.DEF_SPCE_HSH_REPLACE_BEFORE, "#");
			}

			return strText;
		}

		/// <summary>
		/// Replaces each character in DEF_INVALID_CHARS_REPLACE_BEFORE according to the mode: mode
		/// 0 uses the string at the same index in DEF_INVALID_CHARS_REPLACE_AFTER, mode 1 uses a
		/// space and mode 2 removes it. Any other mode returns the text unchanged.
		/// </summary>
		private static string SetInvalidCharsReplace(string strText, int intMode)
		{
			string strTemp = string.Empty;
			char[] cahrInvalidFileChars = Path.GetInvalidFileNameChars();

			strTemp = strText;

			for (int intLoopNum = 0; intLoopNum < CsvConverter.DEF_INVALID_CHARS_REPLACE_BEFORE.Length; intLoopNum++)
			{
				if (intMode == 0)
				{
					// The AFTER array is indexed with the BEFORE array's positions, so it needs at
					// least as many entries.
					strTemp = strTemp.Replace(CsvConverter.DEF_INVALID_CHARS_REPLACE_BEFORE[intLoopNum].ToString()
										   , CsvConverter.DEF_INVALID_CHARS_REPLACE_AFTER[intLoopNum]);
				}
				else if (intMode == 1)
				{
					strTemp = strTemp.Replace(CsvConverter.DEF_INVALID_CHARS_REPLACE_BEFORE[intLoopNum].ToString()
										   , " ");
				}
				else if (intMode == 2)
				{
					strTemp = strTemp.Replace(CsvConverter.DEF_INVALID_CHARS_REPLACE_BEFORE[intLoopNum].ToString()
										   , string.Empty);
					
				}
			}

			return strTemp;
		}

		/// <summary>
		/// Applies the module's pairwise prefix replacements in array order, so a later entry can
		/// match text produced by an earlier one. Modules other than RA30_108 and RA30_109 get the
		/// text back unchanged.
		/// </summary>
		private static string SetRangePrefixReplace(string strText, enumModuleNameID enumModule)
		{
			string strTemp = string.Empty;

			strTemp = strText;

			if (enumModule == enumModuleNameID.RA30_108)
			{
				for (int intLoopNum = 0; intLoopNum < CsvConverter.DEF_RA30_108_RANGE_PREFIX_REPLACE_BEFORE.Length; intLoopNum++)
				{
					strTemp = strTemp.Replace(CsvConverter.DEF_RA30_108_RANGE_PREFIX_REPLACE_BEFORE[intLoopNum]
										   , CsvConverter.DEF_RA30_108_RANGE_PREFIX_REPLACE_AFTER[intLoopNum]);
				}
			}
			else if (enumModule == enumModuleNameID.RA30_109)
			{
				for (int intLoopNum = 0; intLoopNum < CsvConverter.DEF_RA30_109_RANGE_PREFIX_REPLACE_BEFORE.Length; intLoopNum++)
				{
					strTemp = strTemp.Replace(CsvConverter.DEF_RA30_109_RANGE_PREFIX_REPLACE_BEFORE[intLoopNum]
										   , CsvConverter.DEF_RA30_109_RANGE_PREFIX_REPLACE_AFTER[intLoopNum]);
				}
			}

			return strTemp;
		}
	}
}
