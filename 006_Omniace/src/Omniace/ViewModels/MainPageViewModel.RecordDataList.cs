/*
 * Builds the paged list of record-data folders kept under the record folder of DataFolder and
 * hands it to the main page and to the DATA SEL and record-management view models.
 * GetRecordDataList does the core work: it queries the folders by name, takes one page counted
 * from the end or every folder, drops the folder the device is recording into, and returns the
 * rest in descending name order with total and page counts. UpdateRecordDataInfos wraps it with
 * flags shared between calls, so a new request stops a running one and waits for it, reuses
 * entries already loaded by path, and publishes the result on the UI thread. GetAllRecordDataInfos
 * and GetDisplayRecordFolders read every folder and tick each entry.
 */
using System.IO;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO.Compression;
using System;
using System.Collections.Generic;
using Windows.Storage;
using Windows.UI.Xaml;
using Unity;
using Prism.Windows.Mvvm;
using Omniace.Models;
using ICSharpCode.SharpZipLib.Zip;
using Prism.Commands;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Reloads the list when needed, or otherwise pushes the cached list to view models that
        /// have not received it yet; readTotalCount makes the folder query count the folders
        /// instead of trusting a stored count.
        /// </summary>
        public async Task UpdateRecordDataInfos(bool forceExe = false, bool readTotalCount = false)
        {
            // Reloads when forced, or when the list was never built or the folder changed and
            // either DATA SEL is visible or the settings page is on the file-management pivot at
            // sub-index 0.
            if (forceExe || !((firstUpdatedRecordDataInfos && !folderchanged) || (VisibilityRecordDataSelect != Visibility.Visible && (VisibilitySettingOthers != Visibility.Visible || SettingOthersPivotSelectedIndex != Constant.SettingOthersPivotIndex_FileManagement || SettingFileManagementPivotSelectedIndex != 0))))
            {
                // A caller is already queued behind the running reload, so this call is dropped
                // and the queued one produces the fresh list.
                if (WaitingUpdateRecordDataInfos)
                {
                    return;
                }
                else if (updatingRecordDataInfos)
                {
                    // Asks the running reload to return at its next stop check, then polls every
                    // 100 ms until its finally block clears updatingRecordDataInfos.
                    WaitingUpdateRecordDataInfos = true;
                    StopUpdateRecordDataInfos = true;

                    while (updatingRecordDataInfos)
                    {
                        await Task.Delay(100);
                    }
                    WaitingUpdateRecordDataInfos = false;
                    // Takes over without calling OnStartUpdateList again, because the stopped call
                    // skips OnEndUpdateList while a waiter exists; one start/end pair thus spans
                    // both calls.
                    updatingRecordDataInfos = true;
                    StopUpdateRecordDataInfos = false;
                }
                else
                {
                    updatingRecordDataInfos = true;
                    OnStartUpdateList();
                }
                firstUpdatedRecordDataInfos = true;
                folderchanged = false;

                try
                {
                    var infos = new ObservableCollection<SimpleRecordDataInfoForList>();
                    var pageNo = 1;

                    // If the record folder is missing, the count becomes 0 and an empty list is
                    // published.
                    var saveFolder = await DataFolder.TryGetItemAsync(Constant.RecordFolderName);
                    if (saveFolder != null)
                    {
                        // Each early return still runs the finally block, which resets the busy
                        // and stop flags.
                        if (StopUpdateRecordDataInfos)
                        {
                            return;
                        }
                        // In Standalone mode the total comes from the device status; otherwise the
                        // previous RecordDataCount is used unless readTotalCount asks the query to
                        // count.
                        var (folders, processedFolderCount, totalCount, pageCount, readPageNo) = await GetRecordDataList(saveFolder as StorageFolder,
                                    App.UIFMode.Mode == UIFMode.mode.Standalone ? MainControl.RA3100.RA3100Status.RecordFolderCount : RecordDataCount, readTotalCount, RecordDataPageNo, MainControl);
                        RecordDataCount = totalCount;
                        RecordDataPageCount = pageCount;
                        // GetRecordDataList may clamp the requested page, so the page it actually
                        // read is the one stored.
                        pageNo = readPageNo;

                        foreach (var folder in folders)
                        {
                            if (StopUpdateRecordDataInfos)
                            {
                                return;
                            }
                            // An entry whose Path matches is moved into the new list instead of
                            // being reloaded through LoadBaseInfo.
                            if (RecordDataInfos != null && RecordDataInfos.Count > 0)
                            {
                                var skip = false;
                                for (var j = 0; j < RecordDataInfos.Count; j++)
                                {
                                    if (RecordDataInfos[j].Path == folder.Path)
                                    {
                                        skip = true;
                                        infos.Add(RecordDataInfos[j]);
                                        // Removing the match shortens the search for later
                                        // folders; entries never matched are dropped when the list
                                        // is replaced.
                                        RecordDataInfos.Remove(RecordDataInfos[j]);
                                        break;
                                    }
                                }
                                if (skip)
                                {
                                    continue;
                                }
                            }

                            var info = new SimpleRecordDataInfoForList();
                            info.LoadBaseInfo(folder);

                            infos.Add(info);
                        }
                    }
                    else
                    {
                        RecordDataCount = 0;
                    }

                    if (StopUpdateRecordDataInfos)
                    {
                        return;
                    }
                    // Collections bound to the UI are replaced on the dispatcher thread.
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        RecordDataInfos = infos;
                        RecordDataPageNo = pageNo;
                        // An open DATA SEL panel or record-management page gets the new list now;
                        // a closed one on its next open.
                        kirokuManageUpdated = kirokuManageViewModel != null;
                        if (kirokuManageUpdated)
                        {
                            kirokuManageViewModel.RecordDataInfos = infos;
                        }
                        recordDataSelectUpdated = RecordDataSelectViewModel != null;
                        if (recordDataSelectUpdated)
                        {
                            RecordDataSelectViewModel.RecordDataInfos = infos;
                        }
                    });
                }
                catch (Exception ex)
                {
                    // On failure the error text and stack trace are written out and the previous
                    // list stays in place.
                    await UIErrorFile.OutputText(ex.Message + Environment.NewLine + ex.StackTrace);
                }
                finally
                {
                    updatingRecordDataInfos = false;
                    // When another call is waiting, it owns the pending OnEndUpdateList.
                    if (!WaitingUpdateRecordDataInfos)
                    {
                        OnEndUpdateList();
                    }
                    StopUpdateRecordDataInfos = false;
                }
            }
            else
            {
                // No reload was needed, but an open view model may still lack the current list; it
                // receives it between start and end notifications with a 500 ms wait.
                if (kirokuManageViewModel != null && !kirokuManageUpdated)
                {
                    OnStartUpdateList();
                    await Task.Delay(500);
                    kirokuManageViewModel.RecordDataInfos = RecordDataInfos;
                    kirokuManageUpdated = true;
                    OnEndUpdateList();
                }
                if (RecordDataSelectViewModel != null && !recordDataSelectUpdated)
                {
                    OnStartUpdateList();
                    await Task.Delay(500);
                    RecordDataSelectViewModel.RecordDataInfos = RecordDataInfos;
                    recordDataSelectUpdated = true;
                    OnEndUpdateList();
                }
            }
        }

        private async Task UpdateRecordData()
        {
            // Only refreshes counts and page number; the folder query recounts only in Viewer
            // mode.
            var (_, _, totalCount, pageCount, readPageNo) = await GetRecordDataList(RecordFolder, App.UIFMode.Mode == UIFMode.mode.Standalone ? MainControl.RA3100.RA3100Status.RecordFolderCount : RecordDataCount, App.UIFMode.Mode == UIFMode.mode.Viewer, RecordDataPageNo, MainControl);
            RecordDataCount = totalCount;
            RecordDataPageCount = pageCount;
            RecordDataPageNo = readPageNo;
        }

        /// <summary>
        /// Every record folder, each entry ticked, for the file control dialog when the count is
        /// more than the entries passed, as "select all" passes only the first (as
        /// CsvFileManage.GetAllCsvInfos does for CSV).
        /// </summary>
        public static async Task<ObservableCollection<IFileControlDialogsFileInfo>> GetAllRecordDataInfos(MainPageViewModel viewModel)
        {
            var infos = new ObservableCollection<IFileControlDialogsFileInfo>();
            var item = await viewModel.DataFolder.TryGetItemAsync(Constant.RecordFolderName);
            if (item != null)
            {
                // -100 reads every folder instead of one page.
                var (folders, count, totalCount, pageCount, pageNo) = await GetRecordDataList(item as StorageFolder, 0, true, -100, viewModel.MainControl);
                foreach (var folder in folders)
                {
                    var info = new SimpleRecordDataInfoForList();
                    info.LoadBaseInfo(folder);
                    info.Checked = true;
                    infos.Add(info);
                }
            }
            return infos;
        }

        /// <summary>
        /// Returns the kept folders, how many were kept, the total folder count, the page count and
        /// the page actually read; pageNo -100 reads all folders.
        /// </summary>
        public static async Task<(List<StorageFolder>, int, int, int, int)> GetRecordDataList(StorageFolder sourceFolder, int totalCount, bool readTotalCount, int pageNo, MainControl mainControl)
        {
            var folders = new List<StorageFolder>();

            // Shallow, name-ordered folder query; paging below depends on this order.
            var queryOption = new Windows.Storage.Search.QueryOptions(Windows.Storage.Search.CommonFileQuery.OrderByName, new List<string>() { "*" });
            queryOption.FolderDepth = Windows.Storage.Search.FolderDepth.Shallow;
            var query = sourceFolder.CreateFolderQueryWithOptions(queryOption);
            uint i = 0;
            uint processedCount = 0;
            uint maxCountOnePage = Constant.MaxDataCount_OnePage;

            uint count;
            if (readTotalCount)
            {
                count = await query.GetItemCountAsync();
            }
            else
            {
                count = (uint)totalCount;
            }
            // Example with a page size of 50 and 120 folders: 120 / 50 = 2.4, so there are 3
            // pages. With 0 folders there are 0 pages.
            var pageCount = (int)Math.Ceiling((double)count / maxCountOnePage);

            IReadOnlyList<StorageFolder> source;
            if (pageNo == -100)
            {
                source = await query.GetFoldersAsync();
            }
            else
            {
                if (pageNo > pageCount)
                {
                    // A page past the end becomes the last page, or page 1 when there are no
                    // pages.
                    pageNo = pageCount <= 0 ? 1 : pageCount;
                }
                // Pages count from the end of the name order. With 120 folders and a page size of
                // 50, page 1 skips 70 and takes 50. Page 3 gives a skip of -30, so it takes 20
                // starting at 0. With 0 folders, page 1 takes 0.
                var skipCount = (int)(count - (maxCountOnePage * pageNo));
                if (skipCount < 0)
                {
                    maxCountOnePage = (uint)(maxCountOnePage + skipCount);
                    skipCount = 0;
                }

                source = await query.GetFoldersAsync((uint)skipCount, maxCountOnePage);
            }

            for (var j = 0; j < source.Count; j++)
            {
                ++i;
                // The device's current record folder is left out under MFG control mode, and also
                // while the device status shows recording or waiting to record.
                if (source[j].Name == mainControl.RA3100.RA3100Status.RecordFolderName)
                {
                    if (mainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
                    {
                        continue;
                    }
                    var status = mainControl.RA3100.RA3100Status.RecordStatus;

                    switch (status)
                    {
                        case RA3100Status.Status.RecordTimeWait:
                        case RA3100Status.Status.RecortTriggerWait:
                        case RA3100Status.Status.RecordStundby:
                        case RA3100Status.Status.Record:
                        case RA3100Status.Status.RecordClosing:
                        case RA3100Status.Status.WaitRecordProhibite:
                            continue;
                        default:
                            break;
                    }
                }

                folders.Add(source[j]);
                processedCount++;
            }

            // Reversing puts the page in descending name order.
            folders.Reverse();

            // The total is the folder count before exclusions; processedCount is the number
            // actually returned.
            return (folders, (int)processedCount, (int)count, pageCount, pageNo);
        }

        /// <summary>
        /// Same as GetAllRecordDataInfos, as an instance method: every record folder, each entry
        /// ticked.
        /// </summary>
        public async Task<ObservableCollection<IFileControlDialogsFileInfo>> GetDisplayRecordFolders()
        {
            var datas = new ObservableCollection<IFileControlDialogsFileInfo>();

            var saveFolder = await DataFolder.TryGetItemAsync(Constant.RecordFolderName);
            if (saveFolder != null)
            {
                var dummy = -100;
                var (folders, _, _, _, readPageNo) = await GetRecordDataList(saveFolder as StorageFolder, 0, true, dummy, MainControl);
                dummy = readPageNo;

                foreach (var folder in folders)
                {
                    var info = new SimpleRecordDataInfoForList();
                    info.LoadBaseInfo(folder);
                    info.Checked = true;

                    datas.Add(info);
                }
            }

            return datas;
        }
    }

}
