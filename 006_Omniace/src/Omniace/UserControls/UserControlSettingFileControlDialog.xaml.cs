/*
 * Exports every checked file entry to a chosen folder when a record-count property changes, asking
 * the user what to do about name clashes along the way. The change handler queues the export on
 * the control's Dispatcher, where it runs the whole sequence. The sequence sets a
 * file-record-prohibited flag, walks the entries, updates the progress text and the OK, Cancel and
 * choice controls, and writes its outcome (done, interrupted or error) to FileControl.Sequence.
 * The flag is cleared and the destination name list is emptied however the sequence ends.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using static Omniace.Models.Constant.GBMStructure;

namespace Omniace.UserControls
{
	public sealed partial class UctlSettingFileControlDialog : UserControl, IDisposable
	{
		/// <summary>
		/// The handler is async void, so it awaits the export on the control's Dispatcher at normal
		/// priority rather than returning a task.
		/// </summary>
		private async void RecordDataCount_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			await DispatcherTaskExtensions.RunTaskAsync(Dispatcher, async () =>
			{
				await ExportSequence();
			}, CoreDispatcherPriority.Normal);
		}

		private async Task ExportSequence()
		{
			// The flag is set to 1 for the file target before any work; the finally block writes
			// 0, so every return path, including errors and interruptions, clears it.
			MainViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1));
			try
			{
				// Counts the checked entries handled so far for the progress text, e.g. after the
				// second of five it shows 2/5 between the two resource strings.
				uint exeCount = 0;
				// Starts a fresh name list for this run; the finally block clears it again.
				DistinationItemNameList = new List<string>();
				// When the count is more than the entries passed ("select all" passes only the first
				// entry), the full list of the same kind is reloaded before walking checked items. The
				// first element's type decides which loader runs.
				if (ExeCount > RecordDataInfos.Count && RecordDataInfos[0] != null)
				{
					if (RecordDataInfos[0] is SimpleRecordDataInfoForList)
					{
						RecordDataInfos = await MainPageViewModel.GetAllRecordDataInfos(MainViewModel);
					}
					else if (RecordDataInfos[0] is CsvInfo)
					{
						RecordDataInfos = await CsvFileManage.GetAllCsvInfos(MainViewModel);
					}
					else if (RecordDataInfos[0] is PdfInfo)
					{
						RecordDataInfos = await PdfFileManage.GetAllPdfInfos(MainViewModel);
					}
				}

				// 重複確認
				foreach (IFileControlDialogsFileInfo fileInfo in RecordDataInfos)
				{
					if (fileInfo.Checked)
					{
						// The interruption flag is checked only after the existence check, so a
						// stop request takes effect before the entry is exported.
						int result = await ExportCheckExistence(fileInfo);
						// 中断
						if (this.InterruptionFlag)
						{
							FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_Interruption;
							return;
						}

						if (result != 0)
						{
							// When the continue option is set, no prompt is shown and the choice
							// made at an earlier prompt is reused for this entry.
							if (!ViewModel.ExistenceModeContinue)
							{
								ExistenceMode = enExistenceMode.None;
								if (RecordDataInfos[0] is SimpleRecordDataInfoForList)
								{
									SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SameRecordDataExistInExport") + "\r\n" + ExistenceName);
								}
								else
								{
									SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("SameNameDataExistInExport") + "\r\n" + ExistenceName);
								}
								SetExistenceModeVisibility(Visibility.Visible);
								SetOKIsEnabled(false);
								SetCancelIsEnabled(false);
								SetProgressRingIsActive(false);
								// Polls every 100 ms; this method never changes ExistenceMode
								// while waiting, so the loop ends only when something else sets
								// it.
								while (ExistenceMode == enExistenceMode.None)
								{
									await Task.Delay(100);
								}
								// 中止の場合
								if (ExistenceMode == enExistenceMode.Cancel)
								{
									FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_Interruption;
									return;
								}

								// Brings back the progress view once the user has chosen to carry
								// on.
								SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Exporting1") + exeCount + "/" + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Exporting2"));
								SetOKIsEnabled(false);
								SetCancelIsEnabled(true);
								SetMediaComboBoxVisibility(Visibility.Collapsed);
								SetConnectComboBoxVisibility(Visibility.Collapsed);
								SetProgressRingIsActive(true);
								SetExistenceModeVisibility(Visibility.Collapsed);
							}

							// 上書きの場合
							if (ExistenceMode == enExistenceMode.Overwrite)
							{
								var result2 = await fileInfo.Export(MainViewModel, SaveDestination.Folder.Path);
								// 送受信エラーの場合
								if (result2.Ret == CmdResult.Result.NAK)
								{
									// A NAK ends the whole run, so any remaining checked entries
									// are not exported.
									FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_Err;
									return;
								}
							}
						}
						else

						// 新規にエクスポートする場合
						{
							var result2 = await fileInfo.Export(MainViewModel, SaveDestination.Folder.Path);
							// 送受信エラーの場合
							if (result2.Ret == CmdResult.Result.NAK)
							{
								FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_Err;
								return;
							}
						}

						// An entry that was neither overwritten nor cancelled is skipped but still
						// counted, so the text can still reach ExeCount.
						exeCount++;
						SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("Exporting1") + exeCount + "/" + ExeCount + ResourceLoader.GetForViewIndependentUse().GetString("Exporting2"));
					}
				}
				// Done is reached only after the loop has passed every entry without returning
				// early.
				FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_Done;
			}
			finally
			{
				MainViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0));
				Crear_DistinationItemNameList();
			}
		}
	}
}
