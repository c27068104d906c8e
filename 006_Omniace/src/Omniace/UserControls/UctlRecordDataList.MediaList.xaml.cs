/*
 * Rebuilds the media record list from the export folder of a storage device, reusing existing list
 * entries whose folder path matches and creating new ones for the rest, and reads FTP record info
 * for one list item. Overlapping refreshes are coordinated through three flags: a call arriving
 * mid-update asks the running one to stop, waits for it, then takes over. A third call arriving
 * while one is already waiting returns at once. OnStartUpdateList and OnEndUpdateList bracket the
 * whole refresh, and the end notification is withheld during a handoff.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Interop;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlRecordDataList : UserControl
    {

        public async Task UpdateMediaList(StorageDevice SaveDestination, bool readTotalCount)
        {
            // A refresh is already queued behind the running one, so this call is dropped; at most
            // one call ever waits.
            if (WaitingUpdateMediaRecordDataInfos)
            {
                return;
            }
            if (updatingMediaRecordDataInfos)
            {
                WaitingUpdateMediaRecordDataInfos = true;
                // The running call checks the stop flag at its next check and returns; its finally
                // block clears the updating flag, which ends the polling loop below.
                StopUpdateMediaRecordDataInfos = true;
                while (updatingMediaRecordDataInfos)
                {
                    await Task.Delay(100);
                }
                // This call takes ownership directly, so no start notification or selection clear
                // is repeated; the earlier run skipped OnEndUpdateList because the waiting flag
                // was set.
                WaitingUpdateMediaRecordDataInfos = false;
                updatingMediaRecordDataInfos = true;
                StopUpdateMediaRecordDataInfos = false;
            }
            else
            {
                // Only an uncontested call raises the start notification and clears the grid
                // selection.
                updatingMediaRecordDataInfos = true;
                OnStartUpdateList();
                UctlDataGrid_SelectedClear();
            }

            try
            {
                ObservableCollection<SimpleRecordDataInfoForList> MediaRecordDataInfos_tmp = new ObservableCollection<SimpleRecordDataInfoForList>();
                StorageFolder folderMedia = await StorageFolder.GetFolderFromPathAsync(SaveDestination.Folder.Path);
                IStorageItem item = await folderMedia.TryGetItemAsync(Constant.ExportFolder);
                if (item != null)
                {
                    folderMedia = item as StorageFolder;
                    // Returning early leaves MediaRecordDataInfos as it was; the finally block
                    // still resets the flags.
                    if (StopUpdateMediaRecordDataInfos)
                    {
                        return;
                    }
                    (List<StorageFolder> records, _, int MediaRecordDataCount_new, _, _) = await MainPageViewModel.GetRecordDataList(folderMedia, MediaRecordDataCount, readTotalCount, MediaListDataGrid.PageNo, MainViewModel.MainControl);
                    MediaRecordDataCount = MediaRecordDataCount_new;
                    foreach (var record in records)
                    {
                        if (StopUpdateMediaRecordDataInfos)
                        {
                            return;
                        }
                        if (record.Name != Constant.XyFolderName)
                        {
                            // A matching old entry is moved into the new collection instead of
                            // being rebuilt. For example, old [A, B] with records [B, C] gives new
                            // [B, fresh C] and leaves old [A].
                            if (MediaRecordDataInfos != null && MediaRecordDataInfos.Count > 0)
                            {
                                bool find = false;
                                for (int i = 0; i < MediaRecordDataInfos.Count; i++)
                                {
                                    if (MediaRecordDataInfos[i].Path == record.Path)
                                    {
                                        find = true;
                                        MediaRecordDataInfos_tmp.Add(MediaRecordDataInfos[i]);
                                        MediaRecordDataInfos.Remove(MediaRecordDataInfos[i]);
                                        break;
                                    }
                                }
                                if (find)
                                {
                                    continue;
                                }
                            }
                            SimpleRecordDataInfoForList parentItem = new SimpleRecordDataInfoForList();
                            parentItem.LoadBaseInfo(record);
                            MediaRecordDataInfos_tmp.Add(parentItem);
                        }
                    }
                }
                else
                {
                    // No export folder means an empty list and a zero count.
                    MediaRecordDataCount = 0;
                }
                {
                    MediaRecordDataInfos = MediaRecordDataInfos_tmp;
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the finally block still releases the update flags.
                UIErrorFile.OutputText(e.Message);
            }
            finally
            {
                updatingMediaRecordDataInfos = false;
                if (!WaitingUpdateMediaRecordDataInfos)
                {
                    // Skipped when another call is waiting, because that call continues the same
                    // refresh.
                    OnEndUpdateList();
                }
                StopUpdateMediaRecordDataInfos = false;
            }
        }

        /// <summary>
        /// Returns -1 when FTPGetRecordInfo reports ErrNotConnect for the item at itemIndex in
        /// FTPRecordDataList, and 0 for any other result.
        /// </summary>
        private async Task<int> GetFTPRecordInfo(int itemIndex)
        {
            int result = 0;
            if (await MainViewModel.FTPClient.FTPGetRecordInfo(MainViewModel.FTPRecordDataList[itemIndex]) == FTPClient.FTPResultEnum.ErrNotConnect)
            {
                result = -1;
            }
            return result;
        }
    }
}
