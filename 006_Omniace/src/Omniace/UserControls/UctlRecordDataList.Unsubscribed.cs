/*
 * Fills the record page's lists from an FTP source. OnStartUpdateList resets the list background,
 * then starts either a local update or an FTP loop of up to ten passes that rebinds ListDataGrid
 * to the main view model's record list and stops early on the cancel flags. GetFTPRecordInfoTask
 * awaits paired per-item tasks, publishes progress and queues background reloads of each
 * downloaded record into IListStart, then awaits them. UpdateFTPMediaList and UpdateMediaList
 * build the media list from the FTP file list, the former sorting it newest first. The task lists
 * IListQueue, IListStart and IList2Queue on the main view model are shared by these methods.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
	// Moved unchanged from UctlRecordDataList.xaml.cs. Each of these four stands a second time in
	// this class, written with this program's own members, and the callers now reach that copy:
	// UpdateMediaList (was UpdateMediaRecordDataInfos, .MediaList), GetFTPRecordInfoTask (GetFTPRecordInfo,
	// .MediaList), UpdateFTPMediaList (was OpenMessageDialogBox, .FtpMediaList), GetAllMediaList (was
	// GetMoveDestinationLists, .FtpMediaList). These copies use an FTP client and members this program does
	// not hold (FtpClient, GigaMediaFileInfo, IListQueue …). The file is left out of the build.
	// OnStartUpdateList below (moved unchanged from UctlRecordDataList.xaml.cs) is the FTP-polling copy;
	// the copy written with this program's members (the first commit's copy, in UctlRecordDataList.FtpMediaList) is the built one.
	public sealed partial class UctlRecordDataList : UserControl
	{
		/// <summary>
		/// メディア取り込み後リストを更新
		/// </summary>
		/// <param name="SaveDestination"></param>
		/// <returns></returns>
		public async Task UpdateMediaList(StorageDevice SaveDestination, bool readTotalCount)
		{
			// Nothing happens unless an update has been requested; the flag is cleared at the end,
			// so a second call before a new request returns at once.
			if (!WaitingUpdateMediaRecordDataInfos)
			{
				return;
			}

			MainViewModel.FolderListSaved.Clear();
			// The count comes from the CopyDestination folder's subfolders, not from
			// SaveDestination.
			MediaRecordDataCount = await MediaListDataGrid.GetTotalRowCount(MainViewModel.CopyDestination);

			// OfType drops any entry from GetAllMediaList that is not a
			// SimpleRecordDataInfoForList.
			MediaRecordDataInfos = new ObservableCollection<SimpleRecordDataInfoForList>((await UctlRecordDataList.GetAllMediaList(SaveDestination, MainViewModel)).OfType<SimpleRecordDataInfoForList>());
			// Assigning the list to the grid makes it rebuild its rows.
			MediaListDataGrid.MediaRecordDataInfos = MediaRecordDataInfos;

			WaitingUpdateMediaRecordDataInfos = false;
		}

		/// <summary>
		/// FTPで取得したレコードデータ情報を読み込む
		/// </summary>
		/// <param name="itemIndex"></param>
		/// <returns></returns>
		public async Task<int> GetFTPRecordInfoTask(int itemIndex)
		{
			// The two task lists are paired by position: one yields an item number, the other
			// whether that item succeeded.
			var (taskInfos, taskSuccessesInfos) = await MainViewModel.FtpClient.GetFTPRecordInfo(MainViewModel.RecordDataInfos, itemIndex);

			int no;
			bool result;
			// The shared counter is reset so that progress starts at zero.
			Constant.processCounter = 0;

			int taskCount = taskInfos.Count;
			int taskSuccesseCount = taskSuccessesInfos.Count;
			int taskMin = 0;
			// taskMin becomes the smaller count only when the counts differ. For example, 5 and 3
			// give 3, while 4 and 4 leave it at 0, so the first loop is skipped and the else loop
			// below runs from 0 to 3.
			if (taskCount > taskSuccesseCount)
			{
				taskMin = taskSuccesseCount;
			}
			if (taskCount < taskSuccesseCount)
			{
				taskMin = taskCount;
			}
			// The grid's row count at the start is the progress denominator and the return value.
			int itemCount = ListDataGrid.RowCount;

			for (int i = 0; i < taskMin; i++)
			{
				if (StopUpdateMediaRecordDataInfos)
				{
					// Stopping returns the row count, not the number of items processed.
					return itemCount;
				}

				no = await taskInfos[i];
				result = await taskSuccessesInfos[i];
				if (result == false)
				{
					continue;
				}
				Constant.processCounter++;
				// 進捗を更新
				var prog = ((double)Constant.processCounter / (double)(itemCount)) * 100;
				MainViewModel.FTPBackGroundEvent.Publish(prog);
				// The number is copied into a fresh local, so each queued reload captures its own
				// index.
				var index = no;
				// The reload runs on a pool thread and replaces the record at that index; when
				// IListStart is null, nothing is queued.
				MainViewModel.IListStart?.Add(Task.Factory.StartNew(() =>
				{
					ListDataGrid.RecordDataInfos[index] = RecordDataInfoController.GetRecordInGroupByFileKind_SimpleRecordDataInfoForList_BD(MainViewModel.FtpClient.TempPath + "/" + ListDataGrid.RecordDataInfos[index].Path, Path.GetFileNameWithoutExtension(MainViewModel.FtpClient.TempPath + "/" + ListDataGrid.RecordDataInfos[index].Path));
					MainViewModel.FTPBackGroundEvent.Publish(prog);
				}));
			}

			// With more success flags than item tasks, the remaining flags are awaited only up to
			// the first true one.
			if (taskCount < taskSuccesseCount)
			{
				for (int i = taskCount; i < taskSuccesseCount; i++)
				{
					// 読み込み途中で中断したら
					if (StopUpdateMediaRecordDataInfos)
					{
						break;
					}

					result = await taskSuccessesInfos[i];

					if (result)
					{
						// 全部成功した場合はここに大量に来る
						break;
					}
				}
			}
			else
			{
				// Awaits each pair in turn and queues a reload for each success, exactly as the
				// first loop does.
				for (int i = taskCount - taskMin; i < taskCount; i++)
				{
					// 読み込み途中で中断したら
					if (StopUpdateMediaRecordDataInfos)
					{
						break;
					}

					no = await taskInfos[i];
					result = await taskSuccessesInfos[i];

					if (result == false)
					{
						continue;
					}
					Constant.processCounter++;
					// 進捗を更新
					var prog = ((double)Constant.processCounter / (double)(itemCount)) * 100;
					MainViewModel.FTPBackGroundEvent.Publish(prog);

					var index = no;
					MainViewModel.IListStart?.Add(Task.Factory.StartNew(() =>
					{
						ListDataGrid.RecordDataInfos[index] = RecordDataInfoController.GetRecordInGroupByFileKind_SimpleRecordDataInfoForList_BD(MainViewModel.FtpClient.TempPath + "/" + ListDataGrid.RecordDataInfos[index].Path, Path.GetFileNameWithoutExtension(MainViewModel.FtpClient.TempPath + "/" + ListDataGrid.RecordDataInfos[index].Path));
						MainViewModel.FTPBackGroundEvent.Publish(prog);
					}));
				}
			}
			// Also waits for any tasks other callers placed in the shared IListStart.
			await Task.WhenAll(MainViewModel.IListStart);
			return itemCount;
		}


		/// <summary>
		/// メディア読み込みリスト更新
		/// </summary>
		/// <param name="pageNo"></param>
		/// <returns></returns>
		public async Task UpdateFTPMediaList(int pageNo)
		{
			var MediaRecordDataInfos2 = new ObservableCollection<SimpleRecordDataInfoForList>();
			var TempPath = MainViewModel.FtpClient.TempPath;
			// A null file list is treated as empty.
			var FileList = MainViewModel.FtpClient.GetFTPFileList();
			if (FileList == null)
			{
				FileList = new List<GigaMediaFileInfo>();
			}
			var originalItem = FileList;
			foreach (var item in originalItem)
			{
				// Path of the local temporary copy; Directory.Exists decides whether the entry is
				// a folder.
				var f = TempPath + "\\" + item.FileName;
				if (Directory.Exists(f))
				{
					// フォルダの場合は基本的には除外
					if (MainViewModel.FolderListSaved.Contains(item.FileName))
					{
						// WaybillLogInfoに保存されてる場合のみ表示する
						if (item.FileName.Contains(Constant.RecordDataDefaultPrefix) ||
							item.FileName.Contains(Constant.RecordDataPrintPrefix))
						{
							MainViewModel.IListQueue?.Add(Task.Factory.StartNew(() =>
							{
								MediaRecordDataInfos2.Add(RecordDataInfoController.GetRecordInGroupByFileKind_SimpleRecordDataInfoForList_BD(f, item.FileName));
							}));
						}
					}
				}
				else
				{
					// ファイルの場合
					// ファイル名が"_waybill_log_info"の場合
					if (item.FileName == Constant.RecordDataWaybillLogInfoFileName)
					{
						// 帳票作成履歴情報の読込と一時ファイルの削除
						MainViewModel.IList2Queue?.Add(Task.Factory.StartNew(() =>
						{
							MainViewModel.GetWaybillLogInfoListAndDeleteTempFile(true);
						}));
						continue;
					}
				}
			}

			// 並べ替えとフィルタリングするため一旦リストに保持する
			foreach (var item in MediaRecordDataInfos2.ToList())
			{
				// The loaded records are copied into RecordDataInfosTemp, and the collection is
				// cleared so it can be refilled in sorted order.
				RecordDataInfosTemp.Add(item);
			}
			MediaRecordDataInfos2.Clear();
			// Both shared lists are awaited and then emptied, so later awaits do not see finished
			// tasks again.
			await Task.WhenAll(MainViewModel.IListStart);
			MainViewModel.IListStart.Clear();

			await Task.WhenAll(MainViewModel.IList2Queue);
			MainViewModel.IList2Queue.Clear();

			// Each path is split on '_'. With four or more parts, parts 2 and 3 are parsed
			// together as "yyyyMMdd_HHmmss"; otherwise part 2 goes through DateTime.Parse. OrderBy
			// followed by Reverse lists the newest first. A path with fewer than three parts, or
			// an unparsable date, throws.
			foreach (var item in RecordDataInfosTemp.ToList()
				.Select(a => (a, a.Path.Split('_')))
				.Select(a => (a.a, a.Item2.Length >= 4 ? DateTime.ParseExact((string.Join("_", a.Item2[2], a.Item2[3])), "yyyyMMdd_HHmmss", null) : DateTime.Parse(a.Item2[2])))
				.OrderBy(a => a.Item2)
				.Reverse()
				.Select(a => a.Item1))
			{
				MediaRecordDataInfos2.Add(item);
			}

			// The sorted collection replaces the page's media list in one assignment.
			MediaRecordDataInfos = MediaRecordDataInfos2;
			RecordDataInfosTemp.Clear();
			return;
		}

		/// <summary>
		/// ＦＴＰ通信から全体のメディアデータの取得
		/// </summary>
		/// <returns></returns>
		public static async Task<ObservableCollection<IFileControlDialogsFileInfo>> GetAllMediaList(StorageDevice SaveDestination, MainPageViewModel mainViewModel)
		{
			// The MediaList update event is published before the file list is read.
			mainViewModel.FTPUpdateEvent.Publish(Constant.FTPUpdateViewList.MediaList);
			var FileList = mainViewModel.FtpClient.GetFTPFileList();
			if (FileList == null)
			{
				FileList = new List<GigaMediaFileInfo>();
			}

			ObservableCollection<IFileControlDialogsFileInfo> mdList = IFileControlDialogsFileInfo.MockObservable(FileList);
			return mdList;
		}

		/// <summary>
		/// レコードデータ取得処理を開始
		/// </summary>
		private async void OnStartUpdateList()
		{
			// The background image and its visibility are cleared so a status from an earlier run
			// does not stay on screen.
			MainViewModel.ListBackgroundImage = null;
			MainViewModel.ListBackgroundVisibility = Visibility.Collapsed;

			CheckBoxColVisibility = Visibility.Visible;

			// Without FTP, StartUpdateList is raised when the URI list is null or non-empty; with
			// FTP, ListUpdateEvent runs instead.
			if (MainViewModel.FTPisUse == false)
			{
				if (MainViewModel.UpdateRecordDataInfoURIs == null || MainViewModel.UpdateRecordDataInfoURIs.Count() != 0)
				{
					StartUpdateList?.Invoke(this, new EventArgs());
				}
			}
			else
			{
				ListUpdateEvent();
			}

			ListDataGrid.PageNo = MainViewModel.RecordDataPageNo;
			ListDataGrid.ItemTotalCount = MainViewModel.RecordDataCount;

			// ProgressRingを非表示
			MainViewModel.ProgressRingIsActive = false;

			// IList and IListStart are also placed on the view model, so tasks queued by other
			// methods land in lists this method can reach; IListQueue starts as a local list.
			var IList = new List<Task>();
			MainViewModel.IListQueue = IList;
			var IListStart = new List<Task>();
			MainViewModel.IListStart = IListStart;
			var IListQueue = new List<Task>();

			if (MainViewModel.FTPisUse)
			{
				int i = 0;
				UpdateEnabledPageBtn();
				// At most ten passes, with about a second between them.
				while (i < 10)
				{
					MainViewModel.FolderListSaved = RecordDataInfoController.GetWaybillLogInfoList();

					bool pingResult = MainViewModel.FtpClient.Check();
					bool pingResult2 = MainViewModel.FtpClient.CheckListAsync(0);

					// ProgressRingを非表示
					MainViewModel.ProgressRingIsActive = false;

					if (i == 0)
					{
						MainViewModel.ListBackgroundImage = null;
					}
					// A failed Check shows the no-connection image and marks the login as failed,
					// but the pass goes on.
					if (!pingResult)
					{
						// ダメでしたので
						MainViewModel.ListBackgroundImage = AppCommon.IconImageNoConnect;
						MainViewModel.ListBackgroundVisibility = Visibility.Visible;
						MainViewModel.IsLoginSuccessed = false;
					}
					// Polls once a second with no limit until CheckListAsync(0) succeeds.
					while (!pingResult2)
					{
						pingResult = MainViewModel.FtpClient.CheckPingAsync();
						pingResult2 = MainViewModel.FtpClient.CheckListAsync(0);
						await Task.Delay(1000);
					}

					if (pingResult && pingResult2)
					{
						// On even passes (0, 2, 4 and so on), if the URI list is null or non-empty
						// and not cancelled, the update starts on the pool without being awaited
						// and three grid properties are rebound to the view model; other passes
						// publish FTPStart instead.
						if ((MainViewModel.UpdateRecordDataInfoURIs == null || MainViewModel.UpdateRecordDataInfoURIs.Count() != 0) && (MainViewModel.ListUpdateCancel != true) && i % 2 == 0)
						{
							Task.Run(() => MainViewModel.UpdateRecordDataInfos(MainViewModel.UpdateRecordDataInfoURIs));
							BindingOperations.SetBinding(ListDataGrid, UctlDataGrid.RecordDataInfosProperty, new Binding() { Path = new PropertyPath("RecordDataInfos"), Source = MainViewModel });
							BindingOperations.SetBinding(ListDataGrid, UctlDataGrid.RecordDataInfosReadPathProperty, new Binding() { Path = new PropertyPath("RecordDataInfosReadPath"), Source = MainViewModel });
							BindingOperations.SetBinding(ListDataGrid, UctlDataGrid.RecordDataInfosReadIndexProperty, new Binding() { Path = new PropertyPath("RecordDataInfosReadIndex"), Source = MainViewModel });
						}
						else
						{
							if ((MainViewModel.UpdateRecordDataInfoURIs == null || MainViewModel.UpdateRecordDataInfoURIs.Count() != 0) && (MainViewModel.ListUpCancel == false))
							{
								MainViewModel.FTPUpdateEvent.Publish(Constant.FTPUpdateViewList.FTPStart);
							}
						}
					}
					else
					{
						break;
					}

					if (MainViewModel.ListUpdateCancel == true)
					{
						// ForEach with async lambdas starts the awaits but does not wait for them
						// before the break.
						IList.ForEach(async (item) => await item);
						IListStart.ForEach(async (item) => await item);
						break;
					}

					if (MainViewModel.ListUpCancel == true)
					{
						IListQueue.ForEach(async (item) => await item);
						MainViewModel.IListQueue.ForEach(async (item) => await item);
						i = 0;
						break;
					}

					// Takes the view model's current IListQueue, so a later ListUpCancel also
					// covers tasks queued there.
					IListQueue = MainViewModel.IListQueue;
					i++;
					progress = 1; // 見栄え用
					// A RecordCount update is published on every completed pass.
					MainViewModel.FTPUpdateEvent.Publish(Constant.FTPUpdateViewList.RecordCount);

					await Task.Delay(1000);
				}
			}
			else
			{
				if ((MainViewModel.UpdateRecordDataInfoURIs == null || MainViewModel.UpdateRecordDataInfoURIs.Count() != 0) && (MainViewModel.ListUpdateCancel != true))
				{
					// Without FTP, the update is awaited once instead of being polled.
					await Task.Run(() => MainViewModel.UpdateRecordDataInfos(MainViewModel.UpdateRecordDataInfoURIs));
				}
				else
				{
					if ((MainViewModel.UpdateRecordDataInfoURIs == null || MainViewModel.UpdateRecordDataInfoURIs.Count() != 0) && !MainViewModel.ListCancle)
					{
						MainViewModel.FTPUpdateEvent.Publish(Constant.FTPUpdateViewList.FTPStart);
					}
				}
			}
		}
	}
}
