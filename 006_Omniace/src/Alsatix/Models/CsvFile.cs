/*
 * Writes a CSV export of either interval statistical results or FFT analysis results for the
 * loaded RA3100 record. Output_Statistical or Output_Fft first checks the stored CSV count. If the
 * check passes, it stores the view model and its inputs in static fields and shows a progress
 * dialog. Execute_Statistical or Execute_Fft then builds the whole file text in a StringBuilder
 * from optional header sections and a [DATA] section, and writes it in one call as UTF-8. The
 * section builders read those static fields rather than parameters, so the matching Output_* call
 * must come before the Execute_* call. The list separator and decimal symbol come from the user's
 * CSV settings and are passed to every builder, which swaps "." for the chosen decimal symbol in
 * numeric text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using Omniace.Modules;
using Omniace.UserControls;
using Omniace.ViewModels;
using RA3100FileConverterWPF;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.ViewManagement;

namespace Omniace.Models
{
	public static class CsvFile
	{

		#region フィールド
		/// <summary>
		/// Data Type value written for printer records, and for SSD records whose data type is not
		/// Normal.
		/// </summary>
		static readonly
			string DEF_PP = "P-P";					//!< PPの列挙型ToString
		/// <summary>
		/// Data Type value written for memory records and for SSD records with the Normal data
		/// type.
		/// </summary>
		static readonly
			string DEF_NORMAL = "Normal";			//!< NormalのenumValue
		/// <summary>
		/// Channel label format; callers pass 1-based numbers, so slot index 0 with channel index 1
		/// becomes "S1-CH2".
		/// </summary>
		static readonly
			string DEF_CHANNEL_FORMAT = "S{0}-CH{1}";	//!< チャンネル:フォーマット
		/// <summary>
		/// Indexed by the integer value of CsvOutput.ListSeparator, so the order of the entries
		/// must match that setting's numbering.
		/// </summary>
		static readonly
			string[] SeparatorAry = new string[] { ",", ";", " ", "\t" };			//!< セパレータ
		/// <summary>
		/// Indexed by the integer value of CsvOutput.DecimalSymbol; builders replace "." in numeric
		/// text with the chosen entry.
		/// </summary>
		static readonly
			string[] DecimalSymbolAry = new string[] { ".", "," };
		/// <summary>
		/// Indexed with Convert.ToInt32 of a channel's Active value, so that value must convert to
		/// 0 or 1.
		/// </summary>
		static readonly
			string[] ActiveAry = new string[] { "OFF", "ON" };
		/// <summary>
		/// Indexed with Convert.ToInt32 of WaveInversion; 0 gives OFF and 1 gives ON.
		/// </summary>
		static readonly
			string[] WaveInversionAry = new string[] { "OFF", "ON" };
		/// <summary>
		/// Indexed with Convert.ToInt32 of AntialiasingFilter, for the RA30_101 and RA30_109 rows
		/// only.
		/// </summary>
		static readonly
			string[] AntiAliasingFilter = new string[] { "OFF", "ON" };
		/// <summary>
		/// RA30_104 range labels used when the channel's BV is BV0_5Vrms, indexed by the integer
		/// value of InputRange.
		/// </summary>
		public static readonly
			string[] RA30_104Range0_5VrmsInfo = new string[] {"2000µε", "4000µε", "8000µε", "20000µε", "40000µε", "80000µε" };
		/// <summary>
		/// RA30_104 range labels for every other BV, indexed like the 0.5 Vrms table; index 2, for
		/// example, gives 2000µε here against 8000µε there.
		/// </summary>
		public static readonly
			string[] RA30_104Range2VrmsInfo = new string[] { "500µε", "1000µε", "2000µε", "5000µε", "10000µε", "20000µε" };
		/// <summary>
		/// RA30_104 COUPLING labels, indexed by the channel's inputMode.
		/// </summary>
		public static readonly
			string[] RA30_104InputCouplingInfo = new string[] { "STRAIN", "VB", "GND" };
		/// <summary>
		/// RA30_105 FORM labels, indexed by the integer value of the channel's InputMode.
		/// </summary>
		public static readonly
			string[] RA30_105FormatInfo = new string[] { "VOLT", "CONTACT" };
		/// <summary>
		/// RA30_105 threshold labels, used only in contact mode and indexed by ContactMode.
		/// </summary>
		public static readonly
			string[] RA30_105ThresholdContactInfo = new string[] { "2kOhm", "5kOhm", "9kOhm" };
		/// <summary>
		/// Shared by the thermocouple and RTD branches of the RA30_106 row, indexed by TCRange or
		/// RTDRange.
		/// </summary>
		public static readonly
			string[] RA30_106RangeInfo = new string[] { "HIGH", "MIDDLE", "LOW" };
		/// <summary>
		/// RA30_106 UPDATE labels, indexed by MesRate in both the TC and RTD branches.
		/// </summary>
		public static readonly
			string[] RA30_106DataUpdateInfo = new string[] { "LOW", "NORMAL", "HIGH" };
		/// <summary>
		/// RA30_106 RJC labels, written only for thermocouple channels and indexed by
		/// TCReferenceType.
		/// </summary>
		public static readonly
			string[] RA30_106ReferenceJunctionCompensationInfo = new string[] { "EXT", "INT" };
		/// <summary>
		/// RA30_106 OpenDetect labels, indexed by TCDisconDict, for thermocouple channels only.
		/// </summary>
		public static readonly
			string[] RA30_106OpenDetectInfo = new string[] { "OFF", "ON" };
		/// <summary>
		/// RA30_107 RMS response labels, indexed by the channel's response and written only outside
		/// DC mode.
		/// </summary>
		public static readonly
			string[] RA30_107ResponseSpeedInfo = new string[] { "SLOW", "MID", "FAST" };
		/// <summary>
		/// RA30_108 MeasMode labels, indexed by the integer value of InputMode; the ten entries
		/// cover InputMode values 0 to 9.
		/// </summary>
		public static readonly
			string[] RA30_108MeasModeInfo = new string[] { "Voltage", "Period", "Frequency", "Rotation speed", "Pulse width", "Duty cycle", "Power freq.", "Freq. deviation", "Pulse count", "Pulse integ." };
		/// <summary>
		/// The FrequencyDeviation mode always prints entry 0 of this table, whatever the channel's
		/// range settings are.
		/// </summary>
		public static readonly
			string[] RA30_108RangeFreqDeviationInfo = new string[] { "50%" };
		/// <summary>
		/// RA30_108 PulseCountRestart labels, indexed by AutoReset in the pulse integration mode.
		/// </summary>
		public static readonly
		string[] RA30_108AutoResetInfo = new string[] { "OFF", "Start", "Over", "Start&Over" };
		/// <summary>
		/// RA30_109 MeasMode labels, indexed by PhysicalQuantity when InputMode is not 0.
		/// </summary>
		public static readonly
		string[] RA30_109MeasModeInfo = new string[] { "ACCL", "VELO", "DISP" };
		/// <summary>
		/// RA30_109 displacement ranges, indexed by InputRange; "." is swapped on output, so
		/// "3.16mm" becomes "3,16mm" when the decimal symbol is ",".
		/// </summary>
		public static readonly
			string[] RA30_109RangeDispInfo = new string[] { "100µm", "200µm", "316µm", "500µm", "1mm", "2mm", "3.16mm", "5mm", "10mm", "20mm", "31.6mm", "50mm", "100mm", "200mm", "316mm", "500mm", "1m", "2m", "3.16m", "5m" };
		/// <summary>
		/// RA30_109 sensor labels, indexed by Sensor; the sensitivity unit table below uses the
		/// same index.
		/// </summary>
		public static readonly
			string[] RA30_109SenserInfo = new string[] { "Preamp", "ChargeConv" };
		/// <summary>
		/// Unit appended to the sensitivity value, and chosen by the same Sensor index as the
		/// sensor label.
		/// </summary>
		public static readonly
			string[] RA30_109SenserSensitivityUnitInfo = new string[] { "mV/(m/s²)", "pC/(m/s²)" };
		/// <summary>
		/// RA30_109 CalcMode labels, indexed by CalculationMode.
		/// </summary>
		public static readonly
			string[] RA30_109CalcModeInfo = new string[] { "OFF", "Envelope", "RMS(FAST)", "RMS(MID)", "RMS(SLOW)" };
		/// <summary>
		/// RA30_112 module-level labels; this table and the next three are read from the module,
		/// not from a channel.
		/// </summary>
		public static readonly
			string[] RA30_112ResponseSpeedInfo = new string[] { "HIGH", "NORMAL", "LOW" };
		public static readonly
			string[] RA30_112SamplingLimitInfo = new string[] { "HIGH", "LOW" };
		public static readonly
			string[] RA30_112OSCInfo = new string[] { "INT", "EXT" };
		public static readonly
			string[] RA30_112TRIGInfo = new string[] { "OFF", "START", "MEMORY" };
		#endregion

		
		#region プロパティ
		/// <summary>
		/// Set by Output_Statistical or Output_Fft and read by every Execute and header method; it
		/// stays null until one of those calls has run.
		/// </summary>
		static MainPageViewModel MainViewModel;
		/// <summary>
		/// Flag set that picks which statistical columns Data_Statistical writes; set only by
		/// Output_Statistical.
		/// </summary>
		static StatisticalCalculation.OperationItemEnum OperationItem;
		/// <summary>
		/// Rows for the [DATA] section of the statistical export; set only by Output_Statistical.
		/// </summary>
		static List<StatisticalCalculation.Result> DataList;
		/// <summary>
		/// FFT settings and analyser results read by the FFT header and data builders; set only by
		/// Output_Fft.
		/// </summary>
		static FFT FftManager;
		#endregion
		


		/// <summary>
		/// Returns without doing anything when CountCheck refuses. Otherwise it stores the inputs
		/// in the static fields, resets the CSV sequence to Wait and awaits the modal dialog. After
		/// the dialog closes, it calls SetCheckRecParam(0). The cancellation token source is
		/// disposed in the finally block even if the dialog throws.
		/// </summary>
		public async static Task Output_Statistical(MainPageViewModel mainViewModel, StatisticalCalculation.OperationItemEnum operationItem, List<StatisticalCalculation.Result> dataList)
		{
			if (await CountCheck(mainViewModel) == true)
			{
				// These fields must be set before the dialog opens, because Execute_Statistical
				// and the builders read them instead of taking parameters.
				MainViewModel = mainViewModel;
				OperationItem = operationItem;
				DataList = dataList;

				// Handed to the dialog so that it can signal cancellation; the finally block below
				// disposes it.
				var cToken = new CancellationTokenSource();


				try
				{

					var _ = cToken.Token;
					// The progress view is given a maximum of 3 as its whole-progress step count.
					var pbvvViewData = new ProgressBarValView
					{
						ProBarWholeMaximum = 3,
					};
					var dlgCsvOutput = new UctlCsvOutputDialog(mainViewModel, pbvvViewData, cToken, CsvOutput.FunctionEnum.Statistical);
					// The sequence is reset to Wait before the dialog is shown, so the dialog
					// starts from that state.
					mainViewModel.CsvOutput.Set_Sequence(CsvOutput.SequenceEnum.Wait);
					await dlgCsvOutput.ShowDialogAsync_Statistical();
				
					// Runs once the dialog has closed, whether or not the export succeeded,
					// because nothing here checks the result.
					await mainViewModel.SetCheckRecParam(0);
					return;
				}
				finally
				{
					// Disposal happens on both the normal return and an exception from the dialog.
					cToken.Dispose();
					cToken = null;
				}
			}
		}
		
		/// <summary>
		/// Builds the full statistical CSV text and writes it to &lt;csv
		/// root&gt;\folderName\folderName.csv; for folderName "abc" the file is abc\abc.csv. Any
		/// exception is caught and returned as a fixed message plus the exception's message and
		/// stack trace. pbvvViewData.Result always ends up holding the same success flag as the
		/// returned tuple.
		/// </summary>
		public async static Task<(bool Result, string ErrorMgs, string ErrorOrgMgs)> Execute_Statistical(string folderName, CancellationToken cToken, ProgressBarValView pbvvViewData)
		{
			var result = false;
			var errorMgs = string.Empty;
			var errorOrgMgs = string.Empty;

			try
			{
				StorageFolder folderCsv = null;
				// In standalone mode the CSV root is the fixed Constant.CsvFolder; in any other
				// mode it is the CsvFolderName folder under the view model's data folder.
				folderCsv = await ((App.UIFMode.Mode == UIFMode.mode.Standalone) ? StorageFolder.GetFolderFromPathAsync(Constant.CsvFolder) : StorageFolder.GetFolderFromPathAsync(MainViewModel.DataFolder.Path + @"\" + Constant.CsvFolderName));
				// OpenIfExists reuses an existing subfolder of the same name instead of failing.
				var folder = await folderCsv.CreateFolderAsync(folderName, CreationCollisionOption.OpenIfExists);
				var sb = new StringBuilder();
				// Both settings are cast to int to index the lookup tables, so a setting outside
				// the table range throws and is reported through the catch block.
				var separator = SeparatorAry[(int)MainViewModel.CsvOutput.ListSeparator];
				var decimalSymbol = DecimalSymbolAry[(int)MainViewModel.CsvOutput.DecimalSymbol];

				// ReplaceExisting overwrites an earlier export with the same folder name.
				var file = await folder.CreateFileAsyncRetry(folderName + ".csv", CreationCollisionOption.ReplaceExisting);
				Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
				// Encoding.UTF8 carries a byte-order mark, which StreamWriter writes at the start
				// of the new file.
				using (var fs = await file.OpenStreamForWriteAsync())
				using (var sw = new StreamWriter(fs, Encoding.UTF8))
				{
					// The record and channel sections are written only when HeaderInfo is set;
					// without them the file starts at [DATA].
					if (MainViewModel.CsvOutput.HeaderInfo)
					{
						sb.Append(Header_RecordInfo(separator, decimalSymbol));
						sb.Append(Header_ChInfo(separator, decimalSymbol));
					}
					sb.Append(Data_Statistical(separator, decimalSymbol));

					// The whole text goes out in one write. Every row already ends in a newline,
					// so WriteLineAsync leaves one extra empty line at the end of the file.
					await sw.WriteLineAsync(sb.ToString());
				}
				// Set only after both using blocks have disposed the writer and stream, so a
				// failure while flushing still lands in the catch block.
				result = true;
			}
			catch (Exception e)
			{
				errorMgs = "An error occurred during CSV output of interval statistical calculations.";
				// The exception's message and stack trace are joined with CRLF into the detail
				// string.
				errorOrgMgs = e.Message + "\r\n" + e.StackTrace;

				result = false;
			}
			finally
			{
				// Runs on success and on failure, so the progress view always gets the final
				// result.
				pbvvViewData.Result = result;
			}

			return (result, errorMgs, errorOrgMgs);
		}



		/// <summary>
		/// Same flow as Output_Statistical, but it stores the view model's FFT manager for the FFT
		/// builders and opens the dialog in its FFT mode.
		/// </summary>
		public async static Task Output_Fft(MainPageViewModel mainViewModel)
		{
			if (await CountCheck(mainViewModel) == true)
			{
				MainViewModel = mainViewModel;
				// Captured here because Header_FftInfo, Header_ChInfoForFft and Data_Fft read
				// FftManager, not the view model.
				FftManager = mainViewModel.FFT;

				var cToken = new CancellationTokenSource();


				try
				{

					var _ = cToken.Token;
					// Three whole-progress steps, as in the statistical export.
					var pbvvViewData = new ProgressBarValView
					{
						ProBarWholeMaximum = 3,
					};
					var dlgCsvOutput = new UctlCsvOutputDialog(mainViewModel, pbvvViewData, cToken, CsvOutput.FunctionEnum.Fft);
					mainViewModel.CsvOutput.Set_Sequence(CsvOutput.SequenceEnum.Wait);
					await dlgCsvOutput.ShowDialogAsync_Fft();
				
					// Runs after the dialog closes, whatever the export outcome was.
					await mainViewModel.SetCheckRecParam(0);
					return;
				}
				finally
				{
					cToken.Dispose();
					cToken = null;
				}
			}
		}
		
		/// <summary>
		/// Same file handling as Execute_Statistical. The header adds the FFT settings, and its
		/// channel section lists only the channels the enabled analyses use; the data comes from
		/// the analysers' plot arrays.
		/// </summary>
		public async static Task<(bool Result, string ErrorMgs, string ErrorOrgMgs)> Execute_Fft(string folderName,CancellationToken cToken , ProgressBarValView pbvvViewData)
		{
			var result = false;
			var errorMgs = string.Empty;
			var errorOrgMgs = string.Empty;

			try
			{
				StorageFolder folderCsv = null;
				// Same CSV root choice as the statistical export: fixed folder in standalone mode,
				// otherwise the data folder's CSV subfolder.
				folderCsv = await ((App.UIFMode.Mode == UIFMode.mode.Standalone) ? StorageFolder.GetFolderFromPathAsync(Constant.CsvFolder) : StorageFolder.GetFolderFromPathAsync(MainViewModel.DataFolder.Path + @"\" + Constant.CsvFolderName));
				var folder = await folderCsv.CreateFolderAsync(folderName, CreationCollisionOption.OpenIfExists);
				var sb = new StringBuilder();
				var separator = SeparatorAry[(int)MainViewModel.CsvOutput.ListSeparator];
				var decimalSymbol = DecimalSymbolAry[(int)MainViewModel.CsvOutput.DecimalSymbol];

				// The FFT export reuses the folder-name.csv naming, so an FFT and a statistical
				// export with the same folder name overwrite each other.
				var file = await folder.CreateFileAsyncRetry(folderName + ".csv", CreationCollisionOption.ReplaceExisting);
				Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
				using (var fs = await file.OpenStreamForWriteAsync())
				using (var sw = new StreamWriter(fs, Encoding.UTF8))
				{
					// The three header sections are in a fixed order: record info, FFT settings,
					// then the used channels.
					if (MainViewModel.CsvOutput.HeaderInfo)
					{
						sb.Append(Header_RecordInfo(separator, decimalSymbol));
						sb.Append(Header_FftInfo(separator, decimalSymbol));
						sb.Append(Header_ChInfoForFft(separator, decimalSymbol));
					}
					sb.Append(Data_Fft(separator, decimalSymbol));

					await sw.WriteLineAsync(sb.ToString());
				}
				// Reached only after the writer has been disposed and flushed.
				result = true;
			}
			catch (Exception e)
			{
				errorMgs = "An error occurred during CSV output of interval statistical calculations.";
				errorOrgMgs = e.Message + "\r\n" + e.StackTrace;

				result = false;
			}
			finally
			{
				// Always copies the final flag to the progress view, also after an exception.
				pbvvViewData.Result = result;
			}

			return (result, errorMgs, errorOrgMgs);
		}



		/// <summary>
		/// Returns true unless the app is in standalone mode and CsvCount has reached
		/// Constant.MaxCsvDataCount. In that case it shows an OK dialog with localized texts and
		/// returns false. Outside standalone mode the count is not checked at all.
		/// </summary>
		async static Task<bool> CountCheck(MainPageViewModel mainViewModel)
		{
			// The limit is inclusive: a count equal to MaxCsvDataCount already blocks the export.
			if(mainViewModel.CsvFileManage.CsvCount >= Constant.MaxCsvDataCount && (int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
			{
				using (var dlg = new UctlDialogBox(mainViewModel))
				{
					// The dialog result is not used; every path through this branch ends with the
					// false return below.
					var rValue = await dlg.ShowDialogAsync(
								ResourceLoader.GetForViewIndependentUse().GetString("CSVOutput__"),
								ResourceLoader.GetForViewIndependentUse().GetString("MoreThan1000CsvFiles"),
								UctlDialogBox.Buttons.OK, true);
				}
			}
			else
			{
				return true;
			}

			return false;
		}



		/// <summary>
		/// Writes the [Record Info] block from the loaded record's info and the record type that is
		/// currently selected. Each line is a key, the separator and a value.
		/// </summary>
		private static StringBuilder Header_RecordInfo(string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			sb.Append("[Record Info]").Append(Environment.NewLine);
			sb.Append("Name" + separator + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.ComputerName).Append(Environment.NewLine);
			sb.Append("S/N" + separator + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.SerialNumber).Append(Environment.NewLine);
			// Beta is appended directly after Revision with no dot, so Major 1, Minor 2, Revision
			// 3 give "1.2.3" followed by Beta's text.
			sb.Append("Version" + separator + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Major + "." + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Minor + "." + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Revision + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Beta).Append(Environment.NewLine);
			sb.Append("Record Title" + separator + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Name).Append(Environment.NewLine);
			sb.Append("Record Time" + separator + MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTimeForView).Append(Environment.NewLine);

			// These three stay empty when the selected record type matches none of the cases, and
			// the lines below are then written with empty values.
			var samplingStr = string.Empty;
			var dataType = string.Empty;
			var triggerdTime = string.Empty;
			// The cases differ in which record parameter block supplies the sampling time, and in
			// how the data type is chosen.
			switch (MainViewModel.SelectedRecordType)
			{
				case MainPageViewModel.RecordType.Printer:
					sb.Append("Record Type" + separator + "PRINTER").Append(Environment.NewLine);
					// samplingTime is declared in this case, but its scope is the whole switch, so
					// the SSD and Memory cases assign it again before they use it.
					var samplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetPeriodForCsv();
					// A Period of -1 means only the unit text is written. Otherwise the period is
					// written with its decimal symbol swapped, so 0.5 with unit "ms" and symbol
					// "," becomes "0,5ms".
					samplingStr = (samplingTime.Period != -1) ? samplingTime.Period.ToString().Replace(".", decimalSymbol) + samplingTime.Unit : samplingTime.Unit;
					dataType = DEF_PP;
					break;
				case MainPageViewModel.RecordType.SSD:
					sb.Append("Record Type" + separator + "SSD").Append(Environment.NewLine);
					samplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetPeriodForCsv();
					samplingStr = (samplingTime.Period != -1) ? samplingTime.Period.ToString().Replace(".", decimalSymbol) + samplingTime.Unit : samplingTime.Unit;
					// SSD records can be either Normal or P-P, depending on the SSD parameter's
					// DataType.
					dataType = (MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.Normal) ? DEF_NORMAL : DEF_PP;
					break;
				case MainPageViewModel.RecordType.Memory:
					sb.Append("Record Type" + separator + "MEMORY").Append(Environment.NewLine);
					samplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.SamplingTime.GetPeriodForCsv();
					samplingStr = (samplingTime.Period != -1) ? samplingTime.Period.ToString().Replace(".", decimalSymbol) + samplingTime.Unit : samplingTime.Unit;
					dataType = DEF_NORMAL;
					// MemoryBlockViewNo is 1-based, hence the -1 on the block index. The time is
					// (TriggerPointFromRecordStart - 1) × Period: a trigger point of 101 with a
					// period of 0.5 and unit "ms" gives "50ms".
					triggerdTime = ((MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].TriggerPointFromRecordStart - 1) * samplingTime.Period) + samplingTime.Unit;
					break;
			}
			sb.Append("Sampling" + separator + samplingStr).Append(Environment.NewLine);
			sb.Append("Data Type" + separator + dataType).Append(Environment.NewLine);
			// Printer and SSD records leave this value empty; only memory records fill it.
			sb.Append("TriggeredTime" + separator + triggerdTime).Append(Environment.NewLine);
			return sb;
		}



		/// <summary>
		/// Writes the [FFTInfo] block, which takes its shared settings from FftSetting1Saisei,
		/// followed by [Analysis1] and [Analysis2]. An analysis whose SettingEnable is false still
		/// gets its block, with AnalysisFunction OFF and empty values, so both forms have the same
		/// six lines.
		/// </summary>
		private static StringBuilder Header_FftInfo(string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			sb.Append("[FFTInfo]").Append(Environment.NewLine);
			sb.Append("SampllingPoints" + separator + FftManager.FftSetting1Saisei.SamplingPoints).Append(Environment.NewLine);
			// The window description is requested for the en-US culture.
			sb.Append("WindowFunction" + separator + Converters.Enum2TextConverter.GetEnumDescription(FftManager.FftSetting1Saisei.Window,"en-US")).Append(Environment.NewLine);
			sb.Append("AVGProcessing" + separator + GetAvgText(FftManager.FftSetting1Saisei.AVG)).Append(Environment.NewLine);
			// The addition count is written only when NumAdditionsEnabled is set; otherwise the
			// value column is empty.
			sb.Append("NumberOfAdditions" + separator + ((FftManager.FftSetting1Saisei.NumAdditionsEnabled) ? FftManager.FftSetting1Saisei.NumAdditions.ToString() : string.Empty)).Append(Environment.NewLine);

			if (FftManager.FftSetting1Saisei.SettingEnable())
			{
				sb.Append("[Analysis1]").Append(Environment.NewLine);
				sb.Append("AnalysisFunction" + separator + GetAnalyzeText(FftManager.FftSetting1Saisei.Analyze)).Append(Environment.NewLine);
				var rangeValue = "FrequencyRange";
				// Time-axis analyses label their range as TimeLength; all others, and the disabled
				// block, use FrequencyRange.
				if (FftManager.FftSetting1Saisei.Analyze == FFTSetting.AnalyzeType.TimeAxis)
				{
					rangeValue = "TimeLength";
				}
				sb.Append(rangeValue + separator + FftManager.FftSetting1Saisei.RangeValueText.Replace(".", decimalSymbol)).Append(Environment.NewLine);
				sb.Append("CH1" + separator + FftManager.FftSetting1Saisei.Ch1NumberText).Append(Environment.NewLine);
				var ch2 = string.Empty;
				// CH2 stays empty unless Ch2Enabled is set for this analysis.
				if (FftManager.FftSetting1Saisei.Ch2Enabled)
				{
					ch2 = FftManager.FftSetting1Saisei.Ch2NumberText;
				}
				sb.Append("CH2" + separator + ch2).Append(Environment.NewLine);
				var dataType = "NormalData";
				// DataType is AverageData when the setting reports that averaging was performed,
				// otherwise NormalData.
				if (FftManager.FftSetting1Saisei.GetIsPerformedAveraging())
				{
					dataType = "AverageData";
				}
				sb.Append("DataType" + separator + dataType).Append(Environment.NewLine);
			}
			else
			{
				sb.Append("[Analysis1]").Append(Environment.NewLine);
				sb.Append("AnalysisFunction" + separator + "OFF").Append(Environment.NewLine);
				sb.Append("FrequencyRange" + separator).Append(Environment.NewLine);
				sb.Append("CH1" + separator).Append(Environment.NewLine);
				sb.Append("CH2" + separator).Append(Environment.NewLine);
				sb.Append("DataType" + separator).Append(Environment.NewLine);
			}

			// Same layout as Analysis1, taken from FftSetting2Saisei.
			if (FftManager.FftSetting2Saisei.SettingEnable())
			{
				sb.Append("[Analysis2]").Append(Environment.NewLine);
				sb.Append("AnalysisFunction" + separator + GetAnalyzeText(FftManager.FftSetting2Saisei.Analyze)).Append(Environment.NewLine);
				var rangeValue = "FrequencyRange";
				if (FftManager.FftSetting2Saisei.Analyze == FFTSetting.AnalyzeType.TimeAxis)
				{
					rangeValue = "TimeLength";
				}
				sb.Append(rangeValue + separator + FftManager.FftSetting2Saisei.RangeValueText.Replace(".", decimalSymbol)).Append(Environment.NewLine);
				sb.Append("CH1" + separator + FftManager.FftSetting2Saisei.Ch1NumberText).Append(Environment.NewLine);
				var ch2 = string.Empty;
				if (FftManager.FftSetting2Saisei.Ch2Enabled)
				{
					ch2 = FftManager.FftSetting2Saisei.Ch2NumberText;
				}
				sb.Append("CH2" + separator + ch2).Append(Environment.NewLine);
				var dataType = "NormalData";
				if (FftManager.FftSetting2Saisei.GetIsPerformedAveraging())
				{
					dataType = "AverageData";
				}
				sb.Append("DataType" + separator + dataType).Append(Environment.NewLine);
			}
			else
			{
				sb.Append("[Analysis2]").Append(Environment.NewLine);
				sb.Append("AnalysisFunction" + separator + "OFF").Append(Environment.NewLine);
				sb.Append("FrequencyRange" + separator).Append(Environment.NewLine);
				sb.Append("CH1" + separator).Append(Environment.NewLine);
				sb.Append("CH2" + separator).Append(Environment.NewLine);
				sb.Append("DataType" + separator).Append(Environment.NewLine);
			}
			return sb;
		}

		/// <summary>
		/// Maps the averaging type to its CSV text; a value not listed here yields an empty string.
		/// </summary>
		private static string GetAvgText(FFTSetting.AVGType avg)
		{
			var avgText = string.Empty;
			switch (avg)
			{
				case FFTSetting.AVGType.None:
					avgText = "None";
					break;
				case FFTSetting.AVGType.TASimpleAverage:
					avgText = "TimeSimpleAvg";
					break;
				case FFTSetting.AVGType.FASimpleAverage:
					avgText = "FreqSimpleAvg";
					break;
				case FFTSetting.AVGType.FAExponentiallyWeightedAverage:
					avgText = "FreqExpWeightAvg";
					break;
				case FFTSetting.AVGType.FAPeakHold:
					avgText = "FreqPeakHold";
					break;
			}
			return avgText;
		}

		/// <summary>
		/// Maps the analysis type to its CSV text; a value not listed yields an empty string.
		/// </summary>
		private static string GetAnalyzeText(FFTSetting.AnalyzeType analyze)
		{
			var analyzeText = string.Empty;
			switch (analyze)
			{
				case FFTSetting.AnalyzeType.TimeAxis:
					analyzeText = "TimeScaleWaveform";
					break;
				case FFTSetting.AnalyzeType.Linear:
					analyzeText = "LinearSpectrum";
					break;
				case FFTSetting.AnalyzeType.RMS:
					analyzeText = "RMSSpectrum";
					break;
				case FFTSetting.AnalyzeType.Power:
					analyzeText = "PowerSpectrum";
					break;
				case FFTSetting.AnalyzeType.PowerDensity:
					analyzeText = "PSD";
					break;
				case FFTSetting.AnalyzeType.Octave:
					analyzeText = "1/1OctaveAnalysis";
					break;
				case FFTSetting.AnalyzeType.OneThirdOctave:
					analyzeText = "1/3OctaveAnalysis";
					break;
				case FFTSetting.AnalyzeType.CrossPower:
					analyzeText = "CrossPowerSpectrum";
					break;
				case FFTSetting.AnalyzeType.TransferFunction:
					analyzeText = "TransferFunction";
					break;
				case FFTSetting.AnalyzeType.Coherence:
					analyzeText = "CoherenceFunction";
					break;
			}
			return analyzeText;
		}



		/// <summary>
		/// Writes one group of rows per slot, from 1 to Constant.SlotNum, dispatching on the module
		/// type installed in that slot. Each module builder writes its own channel rows. A slot
		/// with an unlisted module type gets four placeholder rows.
		/// </summary>
		private static StringBuilder Header_ChInfo(string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			int moduleType = 0;
			sb.Append("[CH Info]").Append(Environment.NewLine);
			for (int i = 1; i <= Constant.SlotNum; i++)
			{
				moduleType = 0;
				// Slot is 0-based while the loop counter is the 1-based slot number passed to the
				// builders.
				moduleType = MainViewModel.MainControl.RA3100ForSaisei.Slot[i - 1].Module.Type;
				switch (moduleType)
				{
					case (int)Constant.ModuleType.RA30_101:
						sb.Append(GetChInfoHeader_Module_RA30_101(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_102:
						sb.Append(GetChInfoHeader_Module_RA30_102(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_103:
						sb.Append(GetChInfoHeader_Module_RA30_103(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_104:
						sb.Append(GetChInfoHeader_Module_RA30_104(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_105:
						sb.Append(GetChInfoHeaderRA30_105(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_106:
						sb.Append(GetChInfoHeader_Module_RA30_106(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_107:
						sb.Append(GetChInfoHeader_Module_RA30_107(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_108:
						sb.Append(GetChInfoHeader_Module_RA30_108(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_109:
						sb.Append(GetChInfoHeaderRA30_109(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_112:
						sb.Append(GetChInfoHeaderRA30_112(i, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_113:
						sb.Append(GetChInfoHeader_Module_RA30_113(i, separator, decimalSymbol));
						break;
					default:
						// A placeholder row is the label plus four separators, so with "," slot 3
						// becomes "S3-CH1,,,," and keeps the column count of a full row.
						sb.Append(string.Format(DEF_CHANNEL_FORMAT, i.ToString(), "1") + separator + separator + separator + separator).Append(Environment.NewLine);
						sb.Append(string.Format(DEF_CHANNEL_FORMAT, i.ToString(), "2") + separator + separator + separator + separator).Append(Environment.NewLine);
						sb.Append(string.Format(DEF_CHANNEL_FORMAT, i.ToString(), "3") + separator + separator + separator + separator).Append(Environment.NewLine);
						sb.Append(string.Format(DEF_CHANNEL_FORMAT, i.ToString(), "4") + separator + separator + separator + separator).Append(Environment.NewLine);
						break;
				}
			}
			return sb;
		}



		/// <summary>
		/// Lists only the channels the enabled FFT analyses read. Ch1 is always added, and Ch2 only
		/// for CrossPower, TransferFunction and Coherence. Contains skips a channel already added
		/// by the other analysis.
		/// </summary>
		private static StringBuilder Header_ChInfoForFft(string separator, string decimalSymbol)
		{
			var useChList = new List<Channel>();
			StringBuilder sb;

			if (FftManager.FftSetting1Saisei.SettingEnable())
			{
				if (!useChList.Contains(FftManager.FftSetting1Saisei.Ch1))
				{
					useChList.Add(FftManager.FftSetting1Saisei.Ch1);
				}
				var analyze = FftManager.FftSetting1Saisei.Analyze;
				if (analyze == FFTSetting.AnalyzeType.CrossPower || analyze == FFTSetting.AnalyzeType.TransferFunction || analyze == FFTSetting.AnalyzeType.Coherence)
				{
					if (!useChList.Contains(FftManager.FftSetting1Saisei.Ch2))
					{
						useChList.Add(FftManager.FftSetting1Saisei.Ch2);
					}
				}
			}

			if (FftManager.FftSetting2Saisei.SettingEnable())
			{
				if (!useChList.Contains(FftManager.FftSetting2Saisei.Ch1))
				{
					useChList.Add(FftManager.FftSetting2Saisei.Ch1);
				}
				var analyze = FftManager.FftSetting2Saisei.Analyze;
				if (analyze == FFTSetting.AnalyzeType.CrossPower || analyze == FFTSetting.AnalyzeType.TransferFunction || analyze == FFTSetting.AnalyzeType.Coherence)
				{
					if (!useChList.Contains(FftManager.FftSetting2Saisei.Ch2))
					{
						useChList.Add(FftManager.FftSetting2Saisei.Ch2);
					}
				}
			}

			// Sorted by slot, then channel. If analysis 1 uses slot index 1 channel 0 and analysis
			// 2 uses slot index 0 channel 1, the rows come out as S1-CH2 and then S2-CH1.
			var sortUseChList = useChList.OrderBy(x => x.SlotNo).ThenBy(x => x.No).ToList();

			sb = new StringBuilder();
			sb.Append("[CH Info]").Append(Environment.NewLine);
			foreach (var channel in sortUseChList)
			{
				// RA30_105 and RA30_112 have no case here, so such channels produce no row in the
				// FFT channel section.
				switch (channel.Type)
				{
					case (int)Constant.ModuleType.RA30_101:
						sb.Append(GetChInfoHeader_Ch_RA30_101(channel as ModuleRA30_101Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_102:
						sb.Append(GetChInfoHeader_Ch_RA30_102(channel as ModuleRA30_102Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_103:
						sb.Append(GetChInfoHeader_Ch_RA30_103(channel as ModuleRA30_103Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_104:
						sb.Append(GetChInfoHeader_Ch_RA30_104(channel as ModuleRA30_104Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_106:
						sb.Append(GetChInfoHeader_Ch_RA30_106(channel as ModuleRA30_106Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_107:
						sb.Append(GetChInfoHeader_Ch_RA30_107(channel as ModuleRA30_107Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_108:
						sb.Append(GetChInfoHeader_Ch_RA30_108(channel as ModuleRA30_108Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_109:
						sb.Append(GetChInfoHeader_Ch_RA30_109(channel as ModuleRA30_109Channel, separator, decimalSymbol));
						break;
					case (int)Constant.ModuleType.RA30_113:
						sb.Append(GetChInfoHeader_Ch_RA30_113(channel as ModuleRA30_113Channel, separator, decimalSymbol));
						break;
				}
			}
			return sb;
		}



		/// <summary>
		/// Writes full rows for the first two channels of an RA30_101 module and placeholder rows
		/// for channels 3 to Constant.MaxChNum.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Module_RA30_101(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i > 2)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
					continue;
				}
				// The as cast yields null if the channel is not an RA30_101 channel, and the row
				// builder then throws on its first member access.
				var channel = module.Channels[i - 1] as ModuleRA30_101Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_101(channel, separator, decimalSymbol));
			}

			return sb;
		}

		/// <summary>
		/// Writes one row: the 1-based label, the module name, the channel name and ON/OFF,
		/// followed by all settings in a single column as space-separated [KEY=value] items.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_101(ModuleRA30_101Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();

			// SlotNo and No are 0-based, hence the +1. The module name is looked up through the
			// channel's own slot, so this builder also works for channels outside the slot loop.
			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]")
			.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange).Replace(" ", "") + "]")
			.Append(" [COUPLING=" + Converters.Enum2TextConverter.GetEnumDescription(channel.Input) + "]")
			.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
			.Append(" [A.A.F.=" + AntiAliasingFilter[Convert.ToInt32(channel.AntialiasingFilter)] + "]")
			.Append(Environment.NewLine);

			return sb;
		}

		/// <summary>
		/// Unlike RA30_101, every channel from 1 to Constant.MaxChNum gets a full RA30_102 row,
		/// with no placeholders.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Module_RA30_102(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;
			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				var channel = module.Channels[i - 1] as ModuleRA30_102Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_102(channel, separator, decimalSymbol));
			}
			return sb;
		}
		/// <summary>
		/// Same layout as the RA30_101 row, but without the A.A.F. item.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_102(ModuleRA30_102Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();

			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]")
			.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange).Replace(" ", "") + "]")
			.Append(" [COUPLING=" + Converters.Enum2TextConverter.GetEnumDescription(channel.Input) + "]")
			.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
			.Append(Environment.NewLine);

			return sb;
		}

		/// <summary>
		/// Only the first two channels get full RA30_103 rows; the rest are placeholders.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Module_RA30_103(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i > 2)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
					continue;
				}

				var channel = module.Channels[i - 1] as ModuleRA30_103Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_103(channel, separator, decimalSymbol));
			}

			return sb;
		}

		/// <summary>
		/// Same items as the RA30_102 row: gain, offset, inversion, range, coupling and filter.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_103(ModuleRA30_103Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();

			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]")
			.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange).Replace(" ", "") + "]")
			.Append(" [COUPLING=" + Converters.Enum2TextConverter.GetEnumDescription(channel.Input) + "]")
			.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
			.Append(Environment.NewLine);

			return sb;
		}



		/// <summary>
		/// Two full RA30_104 rows, then placeholder rows for the remaining channels.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Module_RA30_104(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i > 2)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
					continue;
				}

				var channel = module.Channels[i - 1] as ModuleRA30_104Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_104(channel, separator, decimalSymbol));
			}

			return sb;
		}

		/// <summary>
		/// The RA30_104 row takes its range label from one of two tables picked by BV, its coupling
		/// from a table, and a CAL value in µε.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_104(ModuleRA30_104Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();

			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]");

			var rangeText = string.Empty;
			// BV0_5Vrms selects the 0.5 Vrms table, and every other value selects the 2 Vrms
			// table.
			if (channel.BV == ModuleRA30_104Channel.BVEnum.BV0_5Vrms)
			{
					// The same InputRange index selects a label from the 0.5 Vrms table.
					rangeText = RA30_104Range0_5VrmsInfo[(int)channel.InputRange];
			}
			else
			{
				rangeText = RA30_104Range2VrmsInfo[(int)channel.InputRange];
			}

			sb.Append(" [RANGE=" + rangeText + "]")
			.Append(" [B.V.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.BV).Replace(" ", "").Replace(".", decimalSymbol) + "]")
			.Append(" [COUPLING=" + RA30_104InputCouplingInfo[(int)channel.inputMode] + "]")
			.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
			.Append(" [CAL=" + (channel.calValue / 10.0).ToString() + "µε]")
			.Append(Environment.NewLine);

			return sb;
		}



		/// <summary>
		/// Builds RA30_105 rows inline, with no gain, offset or inversion items. The label comes
		/// from the slot number and loop counter instead of the channel's own numbers; only the
		/// first two channels are full rows.
		/// </summary>
		private static StringBuilder GetChInfoHeaderRA30_105(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i > 2)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
					continue;
				}

				var channel = module.Channels[i - 1] as ModuleRA30_105Channel;

				sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator)
				.Append(module.Name + separator)
				.Append(channel.Name + separator)
				.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
				.Append("[FORM=" + RA30_105FormatInfo[(int)channel.InputMode] + "]");

				// In contact mode the threshold comes from the ContactMode table; in the voltage
				// mode it is VolteMode's description with the decimal symbol swapped.
				if (channel.InputMode == ModuleRA30_105Channel.InputModeEnum.Contact)
				{
					sb.Append(" [THRESHOLD=" + RA30_105ThresholdContactInfo[(int)channel.ContactMode] + "]");
				}
				else
				{
					sb.Append(" [THRESHOLD=" + Converters.Enum2TextConverter.GetEnumDescription(channel.VolteMode).Replace(".", decimalSymbol) + "]");
				}
				sb.Append(Environment.NewLine);
			}

			return sb;
		}



		/// <summary>
		/// Two full RA30_106 rows, then placeholder rows up to Constant.MaxChNum.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Module_RA30_106(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i > 2)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
					continue;
				}

				var channel = module.Channels[i - 1] as ModuleRA30_106Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_106(channel, separator, decimalSymbol));
			}

			return sb;
		}


		/// <summary>
		/// Writes the RA30_106 row; the sensor-specific items depend on whether the channel is set
		/// to thermocouple (TC) or RTD.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_106(ModuleRA30_106Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]");

			// Thermocouple channels add RJC and OpenDetect. RTD channels write only TYPE, RANGE
			// and UPDATE, and their TYPE comes from an enum description.
			if(channel.TCRTD == ModuleRA30_106Channel.TCRTDEnum.TC)
			{
				// TCSensorType is written through its ToString text, without lookup or decimal
				// swapping.
				sb.Append(" [TYPE=" + channel.TCSensorType + "]")
					.Append(" [RANGE=" + RA30_106RangeInfo[(int)channel.TCRange] + "]")
					.Append(" [UPDATE=" + RA30_106DataUpdateInfo[(int)channel.MesRate] + "]")
					.Append(" [RJC=" + RA30_106ReferenceJunctionCompensationInfo[(int)channel.TCReferenceType] + "]")
					.Append(" [OpenDetect=" + RA30_106OpenDetectInfo[(int)channel.TCDisconDict] + "]");

			}
			else
			{
				sb.Append(" [TYPE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.RTDSensorType).Replace(".", decimalSymbol) + "]")
					.Append(" [RANGE=" + RA30_106RangeInfo[(int)channel.RTDRange] + "]")
					.Append(" [UPDATE=" + RA30_106DataUpdateInfo[(int)channel.MesRate] + "]");
			}

			sb.Append(Environment.NewLine);

			return sb;
		}



		/// <summary>
		/// Two full RA30_107 rows, then placeholders.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Module_RA30_107(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i > 2)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
					continue;
				}

				var channel = module.Channels[i - 1] as ModuleRA30_107Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_107(channel, separator, decimalSymbol));
			}

			return sb;
		}

		/// <summary>
		/// Writes the RA30_107 row. Its range text depends on the measurement mode, because the
		/// same InputRange number is read through a different enum in each mode.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_107(ModuleRA30_107Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();

			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]");

			// The DC mode reads InputRange through the V enum, and the other mode through the Vrms
			// enum. The RMS field is "---" in DC mode.
			if (channel.measMode == ModuleRA30_107Channel.MeasModeEnum.DC)
			{
				sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription((ModuleRA30_107Channel.InputRangeVEnum)channel.InputRange).Replace(" ", "") + "]")
			.Append(" [COUPLING=" + Converters.Enum2TextConverter.GetEnumDescription(channel.Input) + "]")
			.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
			.Append(" [MeasMode=" + channel.measMode + "]")
				.Append(" [RMS=---]");
			}
			else
			{
				sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription((ModuleRA30_107Channel.InputRangeVrmsEnum)channel.InputRange).Replace(" ", "") + "]")
				.Append(" [COUPLING=" + Converters.Enum2TextConverter.GetEnumDescription(channel.Input) + "]")
				.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
				.Append(" [MeasMode=" + channel.measMode + "]")
				.Append(" [RMS=" + RA30_107ResponseSpeedInfo[(int)channel.response] + "]");
			}
			sb.Append(Environment.NewLine);

			return sb;
		}



		/// <summary>
		/// Every RA30_108 channel up to Constant.MaxChNum gets a full row.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Module_RA30_108(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				var channel = module.Channels[i - 1] as ModuleRA30_108Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_108(channel, separator, decimalSymbol));
			}

			return sb;
		}

		/// <summary>
		/// Writes the RA30_108 row. Channels 0 and 1 describe pulse measurement settings for their
		/// mode, and channels 2 and 3 describe voltage input settings. A channel with another
		/// number gets only the common items.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_108(ModuleRA30_108Channel channel, string separator, string decimalSymbol)
		{

			var sb = new StringBuilder();

			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator);
			// With no conversion the row prints a fixed GAIN=1 and OFFSET=0 instead of the stored
			// conversion values.
			if (channel.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
			{
				sb.Append("[GAIN=1]")
				.Append(" [OFFSET=0]");
			}
			else
			{
				sb.Append("[GAIN=" + channel.ConversionSetting.ConversionGain.ToString().Replace(".", decimalSymbol) + "]")
				.Append(" [OFFSET=" + channel.ConversionSetting.ConversionOffset.ToString().Replace(".", decimalSymbol) + "]");
			}

			if(channel.No == 0 || channel.No == 1)
			{
				// The MeasMode label is looked up with the same InputMode integer that the switch
				// below uses.
				sb.Append(" [MeasMode=" + RA30_108MeasModeInfo[(int)channel.InputMode] + "]");
				switch (channel.InputMode)
				{
					case ModuleRA30_108Channel.InputModeEnum.Period:
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_Period).Replace(" ", "") + "]");
						// Most pulse modes add smoothing, pulse averaging and RESP through the
						// shared helper; some then add one mode-specific item.
						GetChInfoHeader_ChSub_RA30_108(sb, channel, separator, decimalSymbol);
						break;
					case ModuleRA30_108Channel.InputModeEnum.Frequency:
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_Frequency).Replace(" ", "") + "]");
						GetChInfoHeader_ChSub_RA30_108(sb, channel, separator, decimalSymbol);
						break;
					case ModuleRA30_108Channel.InputModeEnum.RotationSpeed:
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_RotationSpeed).Replace(" ", "") + "]");
						GetChInfoHeader_ChSub_RA30_108(sb, channel, separator, decimalSymbol);
						sb.Append(" [Pulse/rev=" + channel.PulsePerRevolution + "]");
						break;
					case ModuleRA30_108Channel.InputModeEnum.PulseWidth:
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_PulseWidth).Replace(" ", "") + "]");
						GetChInfoHeader_ChSub_RA30_108(sb, channel, separator, decimalSymbol);
						sb.Append(" [PulsePolarity=" + channel.Polarity_PulseWidth + "]");
						break;
					case ModuleRA30_108Channel.InputModeEnum.DutyRatio:
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_DutyRatio).Replace(" ", "") + "]");
						GetChInfoHeader_ChSub_RA30_108(sb, channel, separator, decimalSymbol);
						sb.Append(" [PulsePolarity=" + channel.Polarity_DutyRatio + "]");
						break;
					case ModuleRA30_108Channel.InputModeEnum.PowerFrequency:
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_PowerFrequency).Replace(" ", "") + "]");
						GetChInfoHeader_ChSub_RA30_108(sb, channel, separator, decimalSymbol);
						break;
					case ModuleRA30_108Channel.InputModeEnum.FrequencyDeviation:
						sb.Append(" [RANGE=" + RA30_108RangeFreqDeviationInfo[0] + "]");
						GetChInfoHeader_ChSub_RA30_108(sb, channel, separator, decimalSymbol);
						// Formatted with "0.0", so a centre frequency of 50 is written as
						// "50.0Hz".
						sb.Append(" [CenterFreq=" + channel.CenterFrequency.ToString("0.0") + "Hz]");
						break;
					case ModuleRA30_108Channel.InputModeEnum.PulseCount:
						// The counting modes skip the helper, so they write RESP themselves and
						// have no smoothing or averaging items.
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_PulseCount) + "]");
						sb.Append(" [RESP=" + channel.ChatteringRemoval + "ms]");
						sb.Append(" [PulsePolarity=" + channel.Polarity_PulseCount + "]");
						sb.Append(" [GateTime=" + Converters.Enum2TextConverter.GetEnumDescription(channel.GateTime).Replace(" ", "") + "]");
						break;
					case ModuleRA30_108Channel.InputModeEnum.PulseIntegration:
						sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange_PulseIntegration).Replace(" ", "") + "]");
						sb.Append(" [RESP=" + channel.ChatteringRemoval + "ms]");
						sb.Append(" [PulsePolarity=" + channel.Polarity_PulseIntegration + "]");
						sb.Append(" [PulseCountRestart=" + RA30_108AutoResetInfo[(int)channel.AutoReset].Replace(" ","") + "]");
						break;
				}
			}
			if(channel.No == 2 || channel.No == 3)
			{
			sb.Append(" [MeasMode=" + RA30_108MeasModeInfo[(int)channel.InputMode] + "]")
				.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputVolt).Replace(" ", "") + "]") 
				.Append(" [COUPLING=" + channel.Input + "]")
				.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
				.Append(" [THRESHOLD=" + (channel.Threshold / 100.0 * ModuleRA30_108Channel.InputVoltValue[(int)channel.InputVolt]).ToString() + "V]")
				.Append(" [HYSTERESIS=" + channel.Hysteresis + "%]");
			}
			sb.Append(Environment.NewLine);

			return sb;
		}

		/// <summary>
		/// Appends the smoothing count or OFF, the pulse averaging count or OFF, and the RESP time
		/// in ms to the caller's builder; it returns nothing.
		/// </summary>
		static void GetChInfoHeader_ChSub_RA30_108(StringBuilder sb, ModuleRA30_108Channel channel, string separator, string decimalSymbol)
		{
			if (channel.Smoothing == ModuleRA30_108Channel.AveragingEnum.ON)
			{
				sb.Append(" [Smoothing=" + channel.NumberOfSmoothing + "]");
			}
			else
			{
				sb.Append(" [Smoothing=OFF]");
			}
			if(channel.PulseAverages == ModuleRA30_108Channel.AveragingEnum.ON)
			{
				sb.Append(" [PulseAve=" + channel.NumberOfPulseAverages + "]");
			}
			else
			{
				sb.Append(" [PulseAve=OFF]");
			}
			sb.Append(" [RESP=" + channel.ChatteringRemoval + "ms]");
		}



		/// <summary>
		/// Two full RA30_109 rows, then placeholder rows.
		/// </summary>
		private static StringBuilder GetChInfoHeaderRA30_109(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i > 2)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
					continue;
				}

				var channel = module.Channels[i - 1] as ModuleRA30_109Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_109(channel, separator, decimalSymbol));
			}

			return sb;
		}

		/// <summary>
		/// Writes the RA30_109 row: measurement mode, a range chosen by physical quantity, sensor
		/// and sensitivity items, and the calculation mode.
		/// </summary>
		private static StringBuilder GetChInfoHeader_Ch_RA30_109(ModuleRA30_109Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();

			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
						.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
						.Append(channel.Name + separator)
						.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]");

			// An InputMode of 0 prints MeasMode as "---"; any other value prints the
			// PhysicalQuantity label.
			if (channel.InputMode == 0)
			{
				sb.Append(" [MeasMode=---]");
			}
			else
			{
				sb.Append(" [MeasMode=" + RA30_109MeasModeInfo[(int)channel.PhysicalQuantity] + "]");
			}

			// Acceleration uses InputRange's own enum description, velocity reads the same number
			// through the velocity enum, and displacement uses the string table. Any other
			// quantity writes no RANGE item.
			switch (channel.PhysicalQuantity)
			{
				case ModuleRA30_109Channel.PhysicalQuantityEnum.Acceleration:
					sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange).Replace(" ", "").Replace(".", decimalSymbol) + "]");
					break;
				case ModuleRA30_109Channel.PhysicalQuantityEnum.Velocity:
					sb.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription((ModuleRA30_109Channel.InputRangeVelocityEnum)channel.InputRange).Replace(" ", "").Replace(".", decimalSymbol) + "]");
					break;
				case ModuleRA30_109Channel.PhysicalQuantityEnum.Displacement:
					sb.Append(" [RANGE=" + RA30_109RangeDispInfo[(int)channel.InputRange].Replace(".", decimalSymbol) + "]");
					break;
			}

			sb.Append(" [COUPLING=" + Converters.Enum2TextConverter.GetEnumDescription(channel.input) + "]")
			.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
			.Append(" [A.A.F.=" + AntiAliasingFilter[Convert.ToInt32(channel.AntialiasingFilter)] + "]")
			.Append(" [Senser=" + RA30_109SenserInfo[(int)channel.Sensor] + "]")
			.Append(" [Sensitivity=" + ModuleRA30_109Channel.GetSensorSensitivityForView(channel.Sensor, channel.ChargeConverterGain, channel.SensorSensitivity).ToString().Replace(".", decimalSymbol) + RA30_109SenserSensitivityUnitInfo[(int)channel.Sensor] + "]");
			// The charge converter gain is shown only when the sensor is a charge converter;
			// otherwise it is "---".
			if (channel.Sensor == ModuleRA30_109Channel.SensorEnum.ChargeConverter)
			{
				sb.Append(" [ChargeConvGain=" + Converters.Enum2TextConverter.GetEnumDescription(channel.ChargeConverterGain).Replace(" ", "").Replace(".", decimalSymbol) + "]");
			}
			else
			{
				sb.Append(" [ChargeConvGain=---]");
			}
			sb.Append(" [CalcMode=" + RA30_109CalcModeInfo[(int)channel.CalculationMode] + "]")
			.Append(Environment.NewLine);

			return sb;
		}

		/// <summary>
		/// RA30_112 settings belong to the module, not to a channel. Channel indexes 2, 3 and 4 get
		/// placeholder rows, and every other index from 1 to Constant.MaxChNum gets the full module
		/// row.
		/// </summary>
		private static StringBuilder GetChInfoHeaderRA30_112(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module as ModuleRA30_112;

			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				if (i == 2 || i == 3 || i == 4)
				{
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator + separator + separator + separator).Append(Environment.NewLine);
				}
				else
				{
					// The channel name column is left empty and the active column is always OFF.
					sb.Append(string.Format(DEF_CHANNEL_FORMAT, intSlotNum.ToString(), i.ToString()) + separator)
						.Append(module.Name + separator)
						.Append(separator)
						.Append(ActiveAry[0] + separator) 
						.Append("[RESP=" + RA30_112ResponseSpeedInfo[(int)module.Filter] + "]") 
						.Append(" [LIMIT=" + RA30_112SamplingLimitInfo[(int)module.Limit] + "]") 
						.Append(" [OSC=" + RA30_112OSCInfo[(int)module.ACStrain] + "]") 
						.Append(" [TRIG=" + RA30_112TRIGInfo[(int)module.TriggerInputOutput] + "]")
						.Append(" [TRIG/EXT.1=" + Converters.Enum2TextConverter.GetEnumDescription(module.TRIG_Ext1) + "]")
						.Append(" [OSC/EXT.2=" + Converters.Enum2TextConverter.GetEnumDescription(module.OSC_Ext2) + "]");
					// The EXT.1 pattern is written only when TRIG_Ext1 is set to Ext, and the
					// EXT.2 pattern likewise only for OSC_Ext2.
					if (module.TRIG_Ext1 == ModuleRA30_112.TRIG_Ext1Enum.Ext)
					{
						sb.Append(" [EXT.1=" + module.Ext1Pattern + "]");
					}
					else
					{
						sb.Append(" [EXT.1=---]");
					}
					if (module.OSC_Ext2 == ModuleRA30_112.OSC_Ext2Enum.Ext)
					{
						sb.Append(" [EXT.2=" + module.Ext2Pattern + "]");
					}
					else
					{
						sb.Append(" [EXT.2=---]");
					}
					sb.Append(Environment.NewLine);
				}
			}

			return sb;
		}



		private static StringBuilder GetChInfoHeader_Module_RA30_113(int intSlotNum, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			var module = MainViewModel.MainControl.RA3100ForSaisei.Slot[intSlotNum - 1].Module;
			for (int i = 1; i <= Constant.MaxChNum; i++)
			{
				var channel = module.Channels[i - 1] as ModuleRA30_113Channel;
				sb.Append(GetChInfoHeader_Ch_RA30_113(channel, separator, decimalSymbol));
			}
			return sb;
		}

		private static StringBuilder GetChInfoHeader_Ch_RA30_113(ModuleRA30_113Channel channel, string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();

			sb.Append(string.Format(DEF_CHANNEL_FORMAT, (channel.SlotNo + 1).ToString(), (channel.No + 1).ToString()) + separator)
			.Append(MainViewModel.MainControl.RA3100ForSaisei.Slot[channel.SlotNo].Module.Name + separator)
			.Append(channel.Name + separator)
			.Append(ActiveAry[Convert.ToInt32(channel.Active)] + separator)
			.Append("[GAIN=" + channel.ConversionSetting.GetGain().ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [OFFSET=" + ((float)channel.ConversionSetting.GetOffset()).ToString().Replace(".", decimalSymbol) + "]")
			.Append(" [WaveINV=" + WaveInversionAry[Convert.ToInt32(channel.WaveInversion)] + "]")
			.Append(" [RANGE=" + Converters.Enum2TextConverter.GetEnumDescription(channel.InputRange).Replace(" ", "") + "]")
			.Append(" [COUPLING=" + Converters.Enum2TextConverter.GetEnumDescription(channel.Input) + "]")
			.Append(" [L.P.F.=" + Converters.Enum2TextConverter.GetEnumDescription(channel.LowpassFilter).Replace(" ", "") + "]")
			.Append(Environment.NewLine);

			return sb;
		}



		/// <summary>
		/// Writes the [DATA] section: a CH/UNIT header row with one column for each selected
		/// operation flag in a fixed order, then one row per DataList entry. An empty DataList
		/// leaves only the header rows.
		/// </summary>
		private static StringBuilder Data_Statistical(string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			sb.Append("[DATA]").Append(Environment.NewLine);
			sb.Append("CH" + separator + "UNIT");
			// A flag counts as selected when masking OperationItem with it gives the flag back.
			// Max|RMS, for example, produces the header "CH,UNIT,Max,RMS" with separator ",".
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.Max) == StatisticalCalculation.OperationItemEnum.Max)
			{
				sb.Append(separator + "Max");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.Min) == StatisticalCalculation.OperationItemEnum.Min)
			{
				sb.Append(separator + "Min");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.PP) == StatisticalCalculation.OperationItemEnum.PP)
			{
				sb.Append(separator + "P-P");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.Average) == StatisticalCalculation.OperationItemEnum.Average)
			{
				sb.Append(separator + "Average");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.RMS) == StatisticalCalculation.OperationItemEnum.RMS)
			{
				sb.Append(separator + "RMS");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.RiseFall) == StatisticalCalculation.OperationItemEnum.RiseFall)
			{
				sb.Append(separator + "Rise/Fall");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.AreaAll) == StatisticalCalculation.OperationItemEnum.AreaAll)
			{
				sb.Append(separator + "Area(both)");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.AreaPlus) == StatisticalCalculation.OperationItemEnum.AreaPlus)
			{
				sb.Append(separator + "Area(+)");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.AreaMinus) == StatisticalCalculation.OperationItemEnum.AreaMinus)
			{
				sb.Append(separator + "Area(-)");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.SDn) == StatisticalCalculation.OperationItemEnum.SDn)
			{
				sb.Append(separator + "SD(N)");
			}
			if ((OperationItem & StatisticalCalculation.OperationItemEnum.SDn1) == StatisticalCalculation.OperationItemEnum.SDn1)
			{
				sb.Append(separator + "SD(N-1)");
			}
			sb.Append(Environment.NewLine);
			foreach (var item in DataList)
			{
				// Each data row repeats the header's flag tests in the same order, so the values
				// line up with the column titles.
				sb.Append(item.ChannelName + separator + item.Unit);
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.Max) == StatisticalCalculation.OperationItemEnum.Max)
				{
					sb.Append(separator + item.MaximumValueString.Replace(".", decimalSymbol));
				}
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.Min) == StatisticalCalculation.OperationItemEnum.Min)
				{
					sb.Append(separator + item.MinimumValueString.Replace(".", decimalSymbol));
				}
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.PP) == StatisticalCalculation.OperationItemEnum.PP)
				{
					sb.Append(separator + item.PpValueString.Replace(".", decimalSymbol));
				}
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.Average) == StatisticalCalculation.OperationItemEnum.Average)
				{
					sb.Append(separator + item.AverageValueString.Replace(".", decimalSymbol));
				}
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.RMS) == StatisticalCalculation.OperationItemEnum.RMS)
				{
					sb.Append(separator + item.RmsValueString.Replace(".", decimalSymbol));
				}
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.RiseFall) == StatisticalCalculation.OperationItemEnum.RiseFall)
				{
					// The rise/fall text has its newlines and spaces removed so that it stays in
					// one field; no decimal symbol swap is applied to it.
					sb.Append(separator + item.RiseFallValueString.Replace(Environment.NewLine, "").Replace(" ", ""));
				}
				// One Area value is written when any of the three area flags is set.
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.AreaAll) == StatisticalCalculation.OperationItemEnum.AreaAll || (OperationItem & StatisticalCalculation.OperationItemEnum.AreaPlus) == StatisticalCalculation.OperationItemEnum.AreaPlus || (OperationItem & StatisticalCalculation.OperationItemEnum.AreaMinus) == StatisticalCalculation.OperationItemEnum.AreaMinus)
				{
					sb.Append(separator + item.AreaValueString.Replace(".", decimalSymbol));
				}
				// One SD value is written when either SD flag is set.
				if ((OperationItem & StatisticalCalculation.OperationItemEnum.SDn) == StatisticalCalculation.OperationItemEnum.SDn || (OperationItem & StatisticalCalculation.OperationItemEnum.SDn1) == StatisticalCalculation.OperationItemEnum.SDn1)
				{
					sb.Append(separator + item.SdValueString.Replace(".", decimalSymbol));
				}
				sb.Append(Environment.NewLine);
			}
			return sb;
		}



		/// <summary>
		/// Writes the FFT [DATA] section. When both analyses are enabled and AreXAxisEqual holds,
		/// it writes one three-column table; otherwise each enabled analysis gets its own
		/// two-column table. Each table starts with three title rows: names, axis types and units.
		/// </summary>
		private static StringBuilder Data_Fft(string separator, string decimalSymbol)
		{
			var sb = new StringBuilder();
			sb.Append("[DATA]").Append(Environment.NewLine);

			if (FftManager.FftSetting1Saisei.SettingEnable() && FftManager.FftSetting2Saisei.SettingEnable() && AreXAxisEqual())
			{
				sb.Append("XAxis" + separator + "Analysis1" +separator + "Analysis2").Append(Environment.NewLine);
				// The shared table takes its X axis type and unit from Analysis1 only.
				sb.Append(GetXAxisText(FftManager.FftSetting1Saisei.XAxis) + separator + GetYAxisText(FftManager.FftSetting1Saisei.YAxis) + separator + GetYAxisText(FftManager.FftSetting2Saisei.YAxis)).Append(Environment.NewLine);
				sb.Append(FftManager.FftSetting1Saisei.XAxisUnitString + separator + FftManager.FftSetting1Saisei.YAxisUnitString + separator + FftManager.FftSetting2Saisei.YAxisUnitString).Append(Environment.NewLine);

				// The row count is limited by the shorter plot array, so extra points of the
				// longer analysis are dropped.
				for (int i = 0; i < FftManager.Analizer1Saisei.Plots.Length && i < FftManager.Analizer2Saisei.Plots.Length; i++)
				{
					// For a Time X axis the last plot point is skipped: 1024 points give 1023
					// rows. In the shared table only Analysis1's axis decides this.
					if (FftManager.Analizer1Saisei.FftSetting.XAxis != FFTSetting.XAxisType.Time || i != FftManager.Analizer1Saisei.Plots.Length - 1)
					{
						// Values are formatted with "G" and the decimal symbol is swapped, so with
						// "," the value 0.25 becomes "0,25".
						sb.Append(FftManager.Analizer1Saisei.Plots[i].ValueX.ToString("G").Replace(".", decimalSymbol) + separator + FftManager.Analizer1Saisei.Plots[i].ValueY.ToString("G").Replace(".", decimalSymbol) + separator + FftManager.Analizer2Saisei.Plots[i].ValueY.ToString("G").Replace(".", decimalSymbol)).Append(Environment.NewLine);
					}
				}
			}
			else
			{
				if (FftManager.FftSetting1Saisei.SettingEnable())
				{
					sb.Append("XAxis" + separator + "Analysis1").Append(Environment.NewLine);
					sb.Append(GetXAxisText(FftManager.FftSetting1Saisei.XAxis) + separator + GetYAxisText(FftManager.FftSetting1Saisei.YAxis)).Append(Environment.NewLine);
					sb.Append(FftManager.FftSetting1Saisei.XAxisUnitString + separator + FftManager.FftSetting1Saisei.YAxisUnitString).Append(Environment.NewLine);

					for (int i = 0; i < FftManager.Analizer1Saisei.Plots.Length; i++)
					{
						if (FftManager.Analizer1Saisei.FftSetting.XAxis != FFTSetting.XAxisType.Time || i != FftManager.Analizer1Saisei.Plots.Length - 1)
						{
							sb.Append(FftManager.Analizer1Saisei.Plots[i].ValueX.ToString("G").Replace(".", decimalSymbol) + separator + FftManager.Analizer1Saisei.Plots[i].ValueY.ToString("G").Replace(".", decimalSymbol)).Append(Environment.NewLine);
						}
					}
				}
				if (FftManager.FftSetting2Saisei.SettingEnable())
				{
					// A blank line comes before the Analysis2 table only when Analysis1 is
					// disabled. When both are enabled but their axes differ, Analysis2 follows
					// Analysis1 with no blank line.
					if (!FftManager.FftSetting1Saisei.SettingEnable())
					{
						sb.Append(Environment.NewLine);
					}
					sb.Append("XAxis" + separator + "Analysis2").Append(Environment.NewLine);
					sb.Append(GetXAxisText(FftManager.FftSetting2Saisei.XAxis) + separator + GetYAxisText(FftManager.FftSetting2Saisei.YAxis)).Append(Environment.NewLine);
					sb.Append(FftManager.FftSetting2Saisei.XAxisUnitString + separator + FftManager.FftSetting2Saisei.YAxisUnitString).Append(Environment.NewLine);

					for (int i = 0; i < FftManager.Analizer2Saisei.Plots.Length; i++)
					{
						if (FftManager.Analizer2Saisei.FftSetting.XAxis != FFTSetting.XAxisType.Time || i != FftManager.Analizer2Saisei.Plots.Length - 1)
						{
							sb.Append(FftManager.Analizer2Saisei.Plots[i].ValueX.ToString("G").Replace(".", decimalSymbol) + separator + FftManager.Analizer2Saisei.Plots[i].ValueY.ToString("G").Replace(".", decimalSymbol)).Append(Environment.NewLine);
						}
					}
				}
			}

			return sb;
		}

		/// <summary>
		/// Returns true when both X axis types are the same, or when one is LinearHz and the other
		/// LogHz. A linear-Hz and log-Hz pair therefore shares one table, while Time against either
		/// Hz type does not.
		/// </summary>
		private static bool AreXAxisEqual()
		{
			if (FftManager.FftSetting1Saisei.XAxis == FFTSetting.XAxisType.LinearHz && FftManager.FftSetting2Saisei.XAxis == FFTSetting.XAxisType.LogHz ||
				FftManager.FftSetting1Saisei.XAxis == FFTSetting.XAxisType.LogHz && FftManager.FftSetting2Saisei.XAxis == FFTSetting.XAxisType.LinearHz)
			{
				return true;
			}

			return FftManager.FftSetting1Saisei.XAxis == FftManager.FftSetting2Saisei.XAxis;
		}

		/// <summary>
		/// Any X axis type other than Time is labelled Frequency.
		/// </summary>
		private static string GetXAxisText(FFTSetting.XAxisType xAxis)
		{
			if (xAxis == FFTSetting.XAxisType.Time)
			{
				return "Time";
			}
			else
			{
				return "Frequency";
			}
		}

		/// <summary>
		/// Maps the Y axis type to its CSV label; a type not listed yields an empty string.
		/// </summary>
		private static string GetYAxisText(FFTSetting.YAxisType yAxis)
		{
			var yAxisText = string.Empty;
			switch (yAxis)
			{
				case FFTSetting.YAxisType.LinMag:
					yAxisText = "Linear";
					break;
				case FFTSetting.YAxisType.LinRel:
					yAxisText = "Lin-Rel";
					break;
				case FFTSetting.YAxisType.LinImg:
					yAxisText = "Lin-Img";
					break;
				case FFTSetting.YAxisType.LinAmp:
					yAxisText = "Lin-Amp";
					break;
				case FFTSetting.YAxisType.LogAmp:
					yAxisText = "Log-Amp";
					break;
				case FFTSetting.YAxisType.Phase:
					yAxisText = "Phase";
					break;
			}
			return yAxisText;
		}
	}
}
