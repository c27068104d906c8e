/*
 * Static helpers used across the app: display-number truncation and formatting, a debounce that
 * runs an action once calls stop arriving, grid rounding and alignment checks, finding a setting
 * file in one of two folders with a version read beside it, file and folder name validation,
 * retrying file and folder creation, visual-tree search, and reading sample counts, record file
 * details and cursor positions by record type. The methods don't depend on each other's state. The
 * only shared mutable state is the pair of static fields used by ThinOut.
 */
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Omniace.ViewModels;
using static Omniace.ViewModels.MainPageViewModel;
using static Omniace.ViewModels.MainPageViewModel.RecDataPointRead;

namespace Omniace.Models
{ 
	public static class Utility
	{
		/// <summary>
		/// Truncates before formatting so ToString cannot round up: 1.99 with "F1" becomes 1.9 and
		/// prints "1.9", not "2.0". Formats other than "F1" and "F4" truncate to a whole number
		/// first, so 1.99 with "F2" prints "1.00".
		/// </summary>
		public static string GetDisplayNumText(double num, string format)
		{
			if(format == null || format == string.Empty)
			{
				return Truncate(num, format).ToString();
			}
			return Truncate(num, format).ToString(format);
		}
		/// <summary>
		/// The float widens to double for the double Truncate, then is cast back so ToString prints
		/// at float precision.
		/// </summary>
		public static string GetDisplayNumText(float num, string format)
		{
			if(format == null || format == string.Empty)
			{
				return ((float)Truncate(num, format)).ToString();
			}
			return ((float)Truncate(num, format)).ToString(format);
		}
		public static string GetDisplayNumText(decimal num, string format)
		{
			if(format == null || format == string.Empty)
			{
				return Truncate(num, format).ToString();
			}
			return Truncate(num, format).ToString(format);
		}
		/// <summary>
		/// Empty or null format returns the input unchanged; "F1" scales by 10, "F4" by 10000, and
		/// any other format keeps i = 1, which truncates to an integer. Truncation is toward zero:
		/// -1.27 with "F1" gives -12.7, then -12, then -1.2.
		/// </summary>
		public static double Truncate(double num, string format)
		{
			int i = 1;
            switch (format)
            {
				case "":
				case null:
					return num;
				case "F1":
					i = 10;
					break;
				case "F4":
					i = 10000;
					break;
            }
			// The scaled product is computed in decimal so binary rounding cannot leave it just
			// below a whole number before truncation; the cast to decimal throws OverflowException
			// for NaN, infinity or values outside the decimal range.
			return (double)(Math.Truncate((decimal)num * i) / i);
		}
		/// <summary>
		/// Same format mapping as the double overload. Multiplying by 10000 can throw
		/// OverflowException for values near the decimal limits.
		/// </summary>
		public static decimal Truncate(decimal num, string format)
		{
			int i = 1;
			switch (format)
			{
				case "":
				case null:
					return num;
				case "F1":
					i = 10;
					break;
				case "F4":
					i = 10000;
					break;
			}
			num *= i;
			num = Math.Truncate(num);
			num /= i;
			return num;
		}

		/// <summary>
		/// DateTime tick (100 ns units) at which the current quiet period ends; shared by every
		/// ThinOut call, whatever action it passes.
		/// </summary>
		static long endTicks = 0;
		/// <summary>
		/// Number of ThinOut calls still waiting in their polling loop.
		/// </summary>
		static long count = 0;
		/// <summary>
		/// Debounce: each call moves the deadline to 2,000,000 ticks (0.2 s) after now. Only a call
		/// arriving after the deadline starts a waiting loop, and that call's action is the one
		/// that later runs; earlier-deadline calls just extend the wait and drop their action.
		/// Example: calls at 0, 0.1 and 0.25 s set deadlines 0.2, 0.3 and 0.45 s, and the first
		/// call's action runs at about 0.45–0.5 s. Being async void, exceptions from the action do
		/// not reach the caller.
		/// </summary>
		public static async void ThinOut(Action method)
		{
			long ticks;
			ticks = DateTime.Now.Ticks;
			if (endTicks <= ticks)
			{
				count++;
				endTicks = ticks + 2000000;
            }
			else
			{
				endTicks = ticks + 2000000;
				return;
			}

			// Polls every 50 ms and rereads the clock; a later call that extended endTicks keeps
			// this loop waiting.
			while (ticks < endTicks)
			{
				await Task.Delay(50);
				ticks = DateTime.Now.Ticks;
			}

			count--;

			// Two loops can overlap when a call lands after the deadline but before the first loop
			// wakes; both wait for the latest deadline, the first brings count to 1 and skips, the
			// second reaches 0 and runs, so the action runs once.
			if (count == 0)
			{
				method();
			}
		}

		/// <summary>
		/// グラフ左上数値用文字列取得関数
		/// </summary>
		/// <param name="value">グラフへ表示する値</param>
		/// <param name="plusCount">整数部　考慮桁数</param>
		/// <param name="minusCount">小数部　考慮桁数</param>
		/// <param name="length">表示フォーマット文字数</param>
		/// <returns>変換後文字列</returns>
		public static string GetValueStringWithFixedNumCharacters(double value, int plusCount, int minusCount, int length)
		{
			// Because the argument is already text, the format item acts only as a right-aligned
			// pad to the given width, which keeps Substring inside the string. Example: text
			// "12.3456", plusCount 3, length 6: length becomes 3 and Substring(0, 4) gives "12.3".
			if (plusCount > minusCount)
            {
				if(plusCount + 1 <= length)
                {
					length = plusCount;
				}
				//整数部　考慮桁数が小数部　考慮桁数を超えたら　フォーマットは整数部　考慮桁数に＋
				//小数点1字分も追加
				return string.Format("{0, " + (plusCount + 1) + ":#0.0000;-#0.0000;0.0000}", GetDisplayNumText(value, Constant.MeasuredValueDisplayFormat)).Substring(0, length + 1).TrimStart();
			}
            // Example: text "0.5", minusCount 4, length 8: length becomes 5, padding gives "
            // 0.5", and TrimStart returns "0.5".
            if (minusCount + 1 < length)
            {
                length = minusCount + 1;
            }
            //小数部 + 小数部考慮桁数
            return string.Format("{0, " + (minusCount + 1) + ":#0.0000;-#0.0000;0.0000}", GetDisplayNumText(value, Constant.MeasuredValueDisplayFormat)).Substring(0, length).TrimStart();
		}

		/// <summary>
		/// 小数部下限を求める関数
		/// </summary>
		/// <param name="num">数値</param>
		/// <returns></returns>
		public static int GetDecimalPlace(double num)
		{
			// For a fractional value this counts fraction digits (positive result); for a whole
			// number it returns the negated count of trailing zeros, e.g. 1200 gives -2. Zero
			// gives 0. Binary fractions
			// such as 0.1 may need many passes before the remainder reaches exactly zero.
			int ret = 0;
			double n = (num % 1);
			if (n != 0)
			{
				while (n != 0)
				{
					ret++;
					n %= Math.Pow(10, -ret);
				}
			}
			else
			{
				if (num == 0)
				{
					return 0;
				}
				// Trace for 1200: remainders by 10 and 100 are 0, by 1000 it is 200, leaving ret
				// at -3.
				while(n == 0)
				{
					ret--;
					n = num % Math.Pow(10, -ret);
				}
				// Steps back from the divisor that first left a remainder, so 1200 ends at -2.
				ret++;
			}

			return ret;
		}

		/// <summary>
		/// グリッド描画用のデータ値の丸め込み(数値指定)
		/// </summary>
		/// <param name="value">小数点値</param>
		/// <param name="step">グリッド間の刻み幅</param>
		/// <param name="delta">上下丸め方法(1：切り捨て、-：切り上げ)</param>
		/// <returns></returns>
		public static int RoundADCount(int value, int step, int delta)
		{
			// Negative delta rounds up to a multiple of step, otherwise down; 23 with step 10
			// gives 30 or 20, and -23 gives -20 or -30. Dividing as double avoids integer
			// division, which truncates toward zero.
			if (delta < 0)
			{
				return (int)Math.Ceiling((double)value / step) * step;
			}
			else
			{
				return (int)Math.Floor((double)value / step) * step;
			}
		}

        /// <summary>
        /// グリッド描画用のデータ値の丸め込み(小数点指定)
        /// </summary>
        /// <param name="value">小数点値</param>
        /// <param name="step">グリッド間の刻み幅</param>
        /// <param name="delta">上下丸め方法(1：切り捨て、-：切り上げ)</param>
        /// <returns></returns>
        public static double RoundNum(double value, double step, int delta)
		{			
			// Decimal arithmetic keeps steps such as 0.1 exact, so 0.37 rounded down gives 0.3. A
			// zero step throws DivideByZeroException.
			if (delta < 0)
			{
				return (double)(Math.Ceiling((decimal)value / (decimal)step) * (decimal)step);
			}
			else
			{
				return (double)(Math.Floor((decimal)value / (decimal)step) * (decimal)step);
			}
		}

		/// <summary>
		/// サブフォルダかCabinet共通のファイルを探して開く
		/// </summary>
		/// <param name="fileName">設定ファイル名</param>
		/// <param name="folderPath">優先検索フォルダ</param>
		/// <param name="secondFolderPath">次点検索フォルダ</param>
		/// <returns>(Profile, メジャーバージョン)</returns>
		/// <exception cref="Exception">設定ファイルが無かった時の例外</exception>
		public static async Task<(Profile profile, int version)> OpenSettingFile(string fileName, StorageFolder folderPath, StorageFolder secondFolderPath)
		{
			// A null first folder returns no profile and version 1 without looking at the second
			// folder.
			if (folderPath == null)
			{
				return (null, 1);
			}
			
			Profile cont = new Profile();
			int verMajor = 1;
			int fnfAnalyze = 0;
			// GetFileAsync throws FileNotFoundException for a missing file, so a missing primary
			// file is handled through the catch and the flag. Any FileNotFoundException inside the
			// try, including from Open or LoadFileVersion, also sends the lookup to the second
			// folder.
			try
			{
				if (await folderPath.GetFileAsync(fileName) != null)
				{
					await cont.Open(await folderPath.GetFileAsync(fileName));
					verMajor = await LoadFileVersion(folderPath);
				}
				else
				{
					await cont.Open(await secondFolderPath.GetFileAsync(fileName));
					verMajor = await LoadFileVersion(secondFolderPath);
				}
			}
			catch (FileNotFoundException fnf)
			{
				fnfAnalyze = 1;
			}

			// If the file is missing from the second folder as well, its FileNotFoundException
			// propagates to the caller. The version is always read from the folder that supplied
			// the file.
			if (fnfAnalyze == 1)
			{
				await cont.Open(await secondFolderPath.GetFileAsync(fileName));
				verMajor = await LoadFileVersion(secondFolderPath);
			}

			return (cont, verMajor);
		}
		
		/// <summary>
		/// 各サブフォルダからバージョン情報を取得
		/// </summary>
		/// <param name="folderPath">検索するフォルダ名</param>
		/// <returns>バージョン数値</returns>
		public static async Task<int> LoadFileVersion(StorageFolder folderPath)
		{
			// Version 1 is kept when RASystem.txt is absent or the name refers to a folder, since
			// the pattern match only accepts a StorageFile. 1 is also passed as the default for
			// the Major entry.
			int ret = 1;
			
			if (await folderPath.TryGetItemAsync("RASystem.txt") is StorageFile txtFile)
			{
				Profile txtCont = new Profile();
				await txtCont.Open(txtFile);
				ret = txtCont.GetProfileIntValue("Version", "Major", 1);
				txtCont = null;
			}
			return ret;
		}


		/// <summary>
		/// グラフエリアではない画面で、関数を無理やり動かすための普通の表示コントロール返却関数
		/// </summary>
		/// <returns></returns>
		public static UserControl CreateNotDisplayControl()
		{
			var retControl = new UserControl();
			var text = new TextBlock();
			text.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("NotSupportedByViewer");
			text.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
			text.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
			// The as cast yields null when the resource under that key is not a Style.
			text.Style = Prism.Unity.Windows.PrismUnityApplication.Current.Resources["TextBlockStyle_FontFamily1Normal"] as Style;
			text.Foreground = new SolidColorBrush(Color.FromArgb(255, 214, 214, 214));

			retControl.Content = text;
			return retControl;
		}


		/// <summary>
		/// ファイル名・フォルダ名の利用可能性チェック
		/// 拡張子が空ならフォルダ名としてチェックする
		/// </summary>
		/// <param name="fileName"></param>
		public static async Task<(bool, string)> IsValidFileName(string fileName, string dispPath, string extension)
		{
			// Checks run in order: empty name, characters outside printable ASCII (space to
			// tilde), reserved punctuation including '.' and ',', then reserved device names. An
			// empty extension selects the folder wording for each message.
			if(fileName == string.Empty)
			{
				if (extension == string.Empty)
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SpecifyFolderName"));
				}
				else
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SpecifyFileName"));
				}
			}
			
			// ファイル名の使用可能性チェック
			if (Regex.IsMatch(fileName, @"[^ -~]", RegexOptions.IgnoreCase))
			{
				if (extension == string.Empty)
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FolderNameContainsInvalidCharacters"));
				}
				else
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileNameContainsInvalidCharacters"));
				}
			}
			if (Regex.IsMatch(fileName, @"[<>:""/\\|?*\.,]", RegexOptions.IgnoreCase))
			{
				if (extension == string.Empty)
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FolderNameContainsInvalidCharacters"));
				}
				else
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileNameContainsInvalidCharacters"));
				}
			}
			// Only the whole name is matched, so "CON" is rejected but "CON1" or "CONFIG" pass.
			if (Regex.IsMatch(fileName, "^(CON|PRN|AUX|NUL|COM[0-9]|LPT[0-9])$", RegexOptions.IgnoreCase))
			{
				if (extension == string.Empty)
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FolderNameNotAvailable"));
				}
				else
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileNameNotAvailable"));
				}
			}
			
			// ファイル未設定の場合はルートに設定
			if (dispPath == string.Empty)
			{
				// The path is joined by plain concatenation, so dispPath must end in a separator,
				// as in "d:\data\" + "log" + ".csv".
				dispPath = @"c:\";
			}

			// A probe rather than a create: not found and access denied both count as usable, and
			// an existing item also passes. Only other exceptions mark the name as unusable.
			try
			{
				if (extension == string.Empty)
				{
					//フォルダ使用可能チェック
					await StorageFolder.GetFolderFromPathAsync(dispPath + fileName + extension);
				}
				else
				{
					//ファイル使用可能チェック
					await StorageFile.GetFileFromPathAsync(dispPath + fileName + extension);
				}
			}
			catch (FileNotFoundException)
			{
				//見つからないのは正常
			}
			catch (UnauthorizedAccessException)
			{
				//見つからないのは正常
			}
			catch (Exception)
			{
				//もし、ファイル作成に失敗する場合は、何らかの事情で使用不可
				if (extension == string.Empty)
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FolderNameNotAvailable"));
				}
				else
				{
					return (false, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FileNameNotAvailable"));
				}
			}
			return (true, string.Empty);
		}

		/// <summary>
		/// ファイルの新規作成
		/// </summary>
		/// <param name="folder"></param>
		/// <param name="fileName"></param>
		/// <param name="option"></param>
		/// <returns></returns>
		public static async Task<StorageFile> CreateFileAsyncRetry(this StorageFolder folder, string fileNameWithExtention, CreationCollisionOption option)
		{
			// Up to five attempts with no delay between them. Failures on the first four are
			// swallowed and the fifth rethrows. If every call returns null, null is returned.
			StorageFile file = null;
			for (int i = 0; i < 5; i++)
			{
				try
				{
					file = await folder.CreateFileAsync(fileNameWithExtention, option);
					if (file != null)
					{
						break;
					}
				}
                catch
                {
					if(i >= 5 - 1)
                    {
						throw;
					}
                }
			}
			return file;
		}

		/// <summary>
		/// フォルダの新規作成
		/// </summary>
		/// <param name="baseFolder"></param>
		/// <param name="folderPath"></param>
		/// <param name="option"></param>
		/// <returns></returns>
		public static async Task<StorageFolder> CreateFolderAsyncRetry(this StorageFolder baseFolder, string folderPath, CreationCollisionOption option)
		{
			// Same five-attempt pattern as CreateFileAsyncRetry, applied to folder creation.
			StorageFolder folder = null;
			for (int i = 0; i < 5; i++)
			{
				try
				{
					folder = await baseFolder.CreateFolderAsync(folderPath, option);
					if (folder != null)
					{
						break;
					}
				}
				catch
				{
					if(i >= 5 - 1)
                    {
						throw;
					}
				}
			}
			return folder;
		}

		/// <summary>
		/// ビジュアルツリー上をたどり指定した型の物を探す
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="parent"></param>
		/// <returns></returns>
		public static T FindVisualChild<T>(this DependencyObject parent)
				where T : DependencyObject
		{
			if (parent == null)
			{
					return null;
			}

			// Depth-first: each child is tested, then its whole subtree, before the next sibling.
			// The result is the first match in that order, not the shallowest one, and parent
			// itself is never tested.
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				if (child != null && child is T)
				{
					return (T)child;
				}

				var childOfChild = FindVisualChild<T>(child);
				if (childOfChild != null)
				{
					return childOfChild;
				}
			}

			return null;
		}

		/// <summary>
		/// 記録データの最大サンプル数を取得します。
		/// </summary>
		/// <param name="MainViewModel">メインページビューモデル</param>
		/// <returns>-1:サンプル数の取得に失敗</returns>
		public static long GetSampleCount(MainPageViewModel MainViewModel)
		{
			switch (MainViewModel.SelectedRecordType)
			{
				case RecordType.Printer:
					return MainViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount;
				case RecordType.SSD:
					return MainViewModel.MainControl.RA3100ForSaisei.StorageSampleCount;
				// MemoryBlockViewNo is 1-based; zero or less yields -1, while a number past the
				// array length throws.
				case RecordType.Memory:
					{
						//ブロック表示時のメモリ記録データ数取得
						if (MainViewModel.MemoryBlockViewNo <= 0)
						{
							return -1;
						}
						return MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum;
					}
			}
			// Record types other than the three above yield -1.
			return -1;
		}

		/// <summary>
		/// グラフに表示するデータを取得
		/// </summary>
		/// <param name="recordType"></param>
		/// <param name="rA3100"></param>
		/// <param name="targetStatus"></param>
		/// <param name="memoryBlockNo"></param>
		/// <returns></returns>
		public static (bool, string, string, int, int, DataTypeEnum, long, int, SamplingTime) GetRecordDataInfo(RecordType recordType, RA3100Structure rA3100, bool targetStatus, int memoryBlockNo)
		{
			// When IsRecord ends false, the tuple carries these defaults: base folder name, empty
			// file name, zero counts, Normar, block -1 and null sampling time. A record type
			// outside the three cases keeps IsRecord true with the same defaults.
			bool IsRecord = true;
			string FullFolderName = rA3100.RecordDataFolderName;
			string RecordFileName = string.Empty;
			int FileNum = 0;
			int OneSampleDataSize = 0;
			DataTypeEnum DataType = DataTypeEnum.Normar;
			Int64 DataNum = 0;
			int MemoryBlockNo = -1;
			SamplingTime samplingTime = null;
			switch (recordType)
			{
				//プリンタ記録
				case RecordType.Printer:
					if (rA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 0)
					{
						IsRecord = false;
					}
					else
					{
						FullFolderName += @"\Printer";
						RecordFileName = "P";
						FileNum = rA3100.RA3100Status.PrinterRecordStatus.RecordFileTotalNum;
						OneSampleDataSize = rA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize;
						DataType = DataTypeEnum.PP;
						DataNum = rA3100.PrinterSampleCount;
						samplingTime = rA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
					}
					break;
				case RecordType.SSD:
					if (rA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == 0)
					{
						IsRecord = false;
					}
					else
					{
						FullFolderName += @"\Storage";
						RecordFileName = "S";
						FileNum = rA3100.RA3100Status.SSDRecordStatus.RecordFileTotalNum;
						OneSampleDataSize = rA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;
						// Printer data is fixed to PP, while SSD takes its type from the raw
						// parameter value cast into DataTypeEnum.
						DataType = (DataTypeEnum)rA3100.RA3100RecordParameter.SSDRecordParameter.DataType;
						DataNum = rA3100.StorageSampleCount;
						samplingTime = rA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime;
					}
					break;
				case RecordType.Memory:
					//メモリ記録
					if (rA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 0)
					{
						// Memory data is offered only when recording is active, the target is not
						// recording, and memoryBlockNo is 1..RecordBlock.
						IsRecord = false;
					}
					else if (targetStatus)
					{
						//記録ちゅう
						IsRecord = false;
					}
					else if (memoryBlockNo <= 0 || memoryBlockNo > rA3100.RA3100MemStatus.RecordBlock)
					{
						//範囲外
						IsRecord = false;
					}
					else
					{
						FullFolderName += @"\Memory";
						RecordFileName = "M";
						FileNum = 1;
						OneSampleDataSize = rA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
						DataType = DataTypeEnum.Normar;
						// The block number counts from StartBlockNo and wraps once around
						// BlockNum. Example: StartBlockNo 7, BlockNum 8, memoryBlockNo 3 gives 10,
						// then 2, reading MemoryRecordBlocks[1]. GetSampleCount instead indexes
						// directly by view number.
						MemoryBlockNo = memoryBlockNo + rA3100.RA3100MemStatus.StartBlockNo;
						if (MemoryBlockNo > rA3100.RA3100RecordParameter.MemRecordParameter.BlockNum)
						{
							MemoryBlockNo -= rA3100.RA3100RecordParameter.MemRecordParameter.BlockNum;
						}
						DataNum = rA3100.RA3100MemStatus.MemoryRecordBlocks[MemoryBlockNo - 1].RecordDataSampleNum;
						samplingTime = rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime;
					}
					break;
			}
			return (IsRecord, FullFolderName, RecordFileName, FileNum, OneSampleDataSize,
									DataType, DataNum, MemoryBlockNo, samplingTime);
		}

		public static long GetCursorSamplePos(Search.CursorEnum inCursorEnum, MainPageViewModel MainViewModel)
		{
			// An unknown record type or cursor falls through to -1.
			switch (MainViewModel.SelectedRecordType)
			{
				case RecordType.Printer:
					switch (inCursorEnum)
					{
						case Search.CursorEnum.A:
							return MainViewModel.YtCursorManagerReplay.PrinterCursorA.SamplePos;
						case Search.CursorEnum.B:
							return MainViewModel.YtCursorManagerReplay.PrinterCursorB.SamplePos;
					}
					break;
				case RecordType.SSD:
					switch (inCursorEnum)
					{
						case Search.CursorEnum.A:
							return MainViewModel.YtCursorManagerReplay.SSDCursorA.SamplePos;
						case Search.CursorEnum.B:
							return MainViewModel.YtCursorManagerReplay.SSDCursorB.SamplePos;
					}
					break;
				case RecordType.Memory:
					switch (inCursorEnum)
                    {
						case Search.CursorEnum.A:
							return MainViewModel.YtCursorManagerReplay.MemoryCursorA.SamplePos;
						case Search.CursorEnum.B:
							return MainViewModel.YtCursorManagerReplay.MemoryCursorB.SamplePos;
					}
					break;
			}
			return -1;
		}

        /// <summary>
        /// Decimal multiply; throws OverflowException once |x| exceeds roughly 2.8e14.
        /// </summary>
        public static decimal Pow2(decimal x)
        {
			return x * x;
        }

		/// <summary>
		/// マス目に合わせるかのチェック
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="rowNumber"></param>
		/// <param name="divRow"></param>
		/// <returns></returns>
		public static bool CheckGridAlignment(double pos, int rowNumber, int divRow)
		{
			// True only when pos * rowNumber is within 1e-9 of an integer that is a multiple of
			// divRow. Example: pos 0.25, rowNumber 8 gives 2, so divRow 2 is true and 4 false; pos
			// 0.3 gives 2.4, false.
			if(divRow <= 0)
            {
				return false;
            }

			//判定閾値
			double threshold = 0.000000001;

			if(rowNumber == 0)
            {
				return false;
            }

			double scaling = pos * rowNumber;
			//グリッド
			if(Math.Abs(scaling - Math.Round(scaling)) > threshold)
            {
				return false;
            }
			return (int)Math.Round(scaling) % divRow == 0;
		}
    }
}
