/*
 * Estimates how much space a record folder takes and moves the record data list between pages.
 * Folders named Memory, Printer or Storage are sized from numbers in their Header.txt profile. Any
 * other folder is sized by adding up the allocation sizes of its files and recursing into its
 * subfolders. SetPaging stores the page number in the view model before it reloads the record
 * infos. NextPage refreshes the media list from the local drive or from FTP, depending on the
 * selected media type.
 */
using Omniace.Models;
using Microsoft.Toolkit.Uwp.UI;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Automation.Provider;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlRecordDataList : UserControl
    {
		private async Task<ulong> GetFlderSize(StorageFolder folder)
		{
			ulong FolderSize = 0;
			// If any step throws, the exception is swallowed and the total gathered so far is
			// returned, which may be 0.
			try
			{
				if (folder.DisplayName == "Memory")
				{
					Profile prof = new();
					var Task = await folder.GetFileAsync("Header.txt");
					await prof.Open(Task);
					ulong BlockCount = prof.GetProfileULongValue("MemoryRecordHeader", "RecordBlockNumber", 0);
					// Computed as blocks × samples × sample size, plus 4096 per block, plus 4096;
					// for example 3 × 1000 × 8 + 3 × 4096 + 4096 = 40384.
					FolderSize = BlockCount *
								 prof.GetProfileULongValue("Block0", "SamplingCount", 0) *
								 prof.GetProfileULongValue("Block0", "OneSampleSize", 0) +
								 BlockCount * 4096 + 4096;
				}
				else if (folder.DisplayName == "Printer")
				{
					Profile prof = new();
					var Task = await folder.GetFileAsync("Header.txt");
					await prof.Open(Task);
					ulong RecordSaveApprovalSize = prof.GetProfileULongValue("PrinterRecordHeader", "OneSampleSize", 0) *
												   prof.GetProfileULongValue("PrinterRecordHeader", "SampleCount", 0);
					// Adds 4096 for each full 1073741824 bytes, plus 4096; for example 2147483648
					// bytes gives 2147483648 + 8192 + 4096.
					FolderSize = RecordSaveApprovalSize + RecordSaveApprovalSize / 1073741824 * 4096 + 4096;
				}
				else if (folder.DisplayName == "Storage")
				{
					Profile prof = new();
					var Task = await folder.GetFileAsync("Header.txt");
					await prof.Open(Task);
					ulong RecordSaveApprovalSize = prof.GetProfileULongValue("StorageRecordHeader", "OneSampleSize", 0) *
												   prof.GetProfileULongValue("StorageRecordHeader", "SampleCount", 0);
					FolderSize = RecordSaveApprovalSize + RecordSaveApprovalSize / 1073741824 * 4096 + 4096;
				}
				else
				{
					IReadOnlyList<StorageFile> Fileobj = await folder.GetFilesAsync();
					foreach (StorageFile file in Fileobj)
					{
						List<string> props = new List<string>();

						props.Add("System.FileAllocationSize");

						var sizeProp = await file.Properties.RetrievePropertiesAsync(props);

						// Uses the allocated size on disk, not the logical length of the file.
						FolderSize += (ulong)sizeProp["System.FileAllocationSize"];
					}

					IReadOnlyList<StorageFolder> lsFolder = await folder.GetFoldersAsync();
					foreach (StorageFolder fol in lsFolder)
					{
						ulong FileSize = FolderSize;
						// Each subfolder is handled by the same rules, so a subfolder named
						// Memory, Printer or Storage is sized from its header.
						ulong FolderSize2 = await GetFlderSize(fol);
						FolderSize = FileSize + FolderSize2;
					}
				}
			}
			catch { }

			return FolderSize;
		}
		public async void SetPaging(int pageNo)
		{
			// The page number must be set before the update, which reads it.
			MainViewModel.RecordDataPageNo = pageNo;
			await MainViewModel.UpdateRecordDataInfos(true, false);
		}

		public async void NextPage(int pageNo)
		{
			// pageNo is passed only to the FTP path; the local path reloads from CopyDestination.
			if (MainViewModel.MediaSelectType == ViewModels.MainPageViewModel.SelectMediaTypeEnum.LocalDrive)
			{
				await UpdateMediaList(MainViewModel.CopyDestination, false);
			}
			else
			{
				await UpdateFTPMediaList(pageNo);
			}
		}
	}
}
