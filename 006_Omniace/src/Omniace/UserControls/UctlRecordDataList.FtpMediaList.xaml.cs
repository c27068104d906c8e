/*
 * Builds one page of the FTP record list for this control, and gathers exported media from a
 * storage device. UpdateFTPMediaList reads entries from MainViewModel.FTPRecordDataList one at a
 * time, fetching each with GetFTPRecordInfo, and swaps the finished page into
 * MediaRecordDataInfos. Overlapping calls share the flags updatingMediaRecordDataInfos,
 * WaitingUpdateMediaRecordDataInfos and StopUpdateMediaRecordDataInfos, so a newer request cancels
 * an older run and takes over its progress mask. OnStartUpdateList raises StartUpdateList and
 * shows that mask. GetAllMediaList is static and does not touch the control's state.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using static Omniace.Models.UIErrorFile;

namespace Omniace.UserControls
{
    public sealed partial class UctlRecordDataList : UserControl
    {
        public async Task UpdateFTPMediaList(int pageNo)
        {
            if (pageNo >= 1)
            {
                var StopFlag = false;
                // A call that arrives while another call is already waiting to take over does
                // nothing, so at most one call waits at a time.
                if (WaitingUpdateMediaRecordDataInfos is false)
                {
                    if (updatingMediaRecordDataInfos)
                    {
                        // UpdateMediaRecordDataInfosが実行されているならば、実行を止める。
                        WaitingUpdateMediaRecordDataInfos = true;
                        // Asks the running call to stop at its next check, then polls every 100 ms
                        // until that call's finally block clears the updating flag. The earlier
                        // run's mask and start event stay in place, so OnStartUpdateList is not
                        // called again on this path.
                        StopUpdateMediaRecordDataInfos = true;
                        while (updatingMediaRecordDataInfos)
                        {
                            await Task.Delay(100);
                        }
                        WaitingUpdateMediaRecordDataInfos = false;
                        updatingMediaRecordDataInfos = true;
                        StopUpdateMediaRecordDataInfos = false;
                    }
                    else
                    {
                        updatingMediaRecordDataInfos = true;
                        OnStartUpdateList();
                        UctlDataGrid_SelectedClear();
                    }
                    try
                    {
                        if (StopUpdateMediaRecordDataInfos) return;
                        MediaRecordDataCount = MainViewModel.FTPRecordDataList.Count;
                        var WorkMediaRecordDataInfo = new ObservableCollection<SimpleRecordDataInfoForList>();
                        // Start index of the page; for example, page 3 gives 200.
                        var no = (pageNo - 1) * 100;
                        while (true)
                        {
                            // A negative start index ends the call without publishing, such as one
                            // caused by int overflow for a huge page number. The finally block
                            // still resets the flags.
                            if (no < 0) return;
                            if (StopUpdateMediaRecordDataInfos) return;
                            // The page ends when it holds Constant.MaxDataCount_OnePage entries or
                            // when the list runs out. A start index past the end yields an empty
                            // page that still replaces the current one.
                            if (WorkMediaRecordDataInfo.Count >= Constant.MaxDataCount_OnePage || no >= MainViewModel.FTPRecordDataList.Count) break;
                            var errorInfo = await GetFTPRecordInfo(no);
                            // Any nonzero result from GetFTPRecordInfo is treated as a lost
                            // connection. The page is still published with the entries read so
                            // far.
                            if (errorInfo != 0)
                            {
                                StopFlag = true;
                                break;
                            }
                            var e = new SimpleRecordDataInfoForList();
                            // A record that does not exist is shown with a blank name and "Not
                            // found" in place of its date. Its folder name and path are still
                            // filled in below.
                            if (MainViewModel.FTPRecordDataList[no].Exist)
                            {
                                e.BaseName = MainViewModel.FTPRecordDataList[no].DisplayName;
                                // The DateTime is first turned into a 14-digit yyyyMMddHHmmss
                                // string, which DateTimeToString then formats down to seconds.
                                e.DateTimeForView = DateTimeToString.GetString(MainViewModel.FTPRecordDataList[no].DateTime.ToString("yyyyMMddHHmmss"), DateTimeToString.DateTimeStrType.NumOnly, DateTimeToString.DisplayUpTo.Seconds);
                            }
                            else
                            {
                                e.BaseName = "";
                                e.DateTimeForView = "Not found";

                            }
                            e.FolderName = MainViewModel.FTPRecordDataList[no].ItemName;
                            e.Path = MainViewModel.FTPRecordDataList[no].CurrentURL;
                            WorkMediaRecordDataInfo.Add(e);
                            no++;
                        }
                        // If a stop was requested during the last fetch, the page is discarded, so
                        // an older run never overwrites the result of the newer one.
                        if (StopUpdateMediaRecordDataInfos) return;
                        MediaRecordDataInfos = WorkMediaRecordDataInfo;
                    }
                    catch (Exception exception)
                    {
                        OutputText(exception.Message);
                    }
                    finally
                    {
                        updatingMediaRecordDataInfos = false;
                        // OnEndUpdateList is skipped when a newer call is waiting, which leaves
                        // the mask up for that call to finish.
                        if (WaitingUpdateMediaRecordDataInfos is false)
                        {
                            OnEndUpdateList();
                        }
                        StopUpdateMediaRecordDataInfos = false;
                    }
                    // This runs after the finally block has reset the flags, so the list is idle
                    // before the page is left. The disconnect dialog opens only after navigating
                    // back.
                    if (StopFlag)
                    {
                        await Task.Delay(100);
                        MainViewModel.NavigateGoBackPage();
                        using var dialogBox = new UctlDialogBox(MainViewModel);
                        await dialogBox.ShowDialogAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("Connection"),
                            ResourceLoader.GetForViewIndependentUse().GetString("Disconnected"),
                            UctlDialogBox.Buttons.OK,
                            true
                        );
                    }
                }
            }
        }
        /// <summary>
        /// Returns each item in the device's Constant.ExportFolder, except the one named
        /// Constant.XyFolderName, as a checked entry. If the export folder is not found, the
        /// collection is empty.
        /// </summary>
        public static async Task<ObservableCollection<IFileControlDialogsFileInfo>> GetAllMediaList(StorageDevice SaveDestination, MainPageViewModel mainViewModel)
        {
            var rdlist = new ObservableCollection<IFileControlDialogsFileInfo>();
            int ListOffset = -100;
            var sd = await StorageFolder.GetFolderFromPathAsync(SaveDestination.Folder.Path);
            var s = await sd.TryGetItemAsync(Constant.ExportFolder);
            if (s is not null)
            {
                var list = await MainPageViewModel.GetRecordDataList(s as StorageFolder, 0, true, ListOffset, mainViewModel.MainControl);
                var item = list.Item1;
                ListOffset = list.Item5;
                foreach (var i in item)
                {
                    if (i.Name != Constant.XyFolderName)
                    {
                        var e = new SimpleRecordDataInfoForList();
                        e.LoadBaseInfo(i);
                        e.Checked = true;
                        rdlist.Add(e);
                    }
                }
            }
            return rdlist;
        }
        /// <summary>
        /// Puts the control into its busy state: the page buttons are refreshed, list updates are
        /// disabled, and a progress-ring message box opens over Mask. That message box is kept in
        /// mdb.
        /// </summary>
        private async void OnStartUpdateList()
        {
            StartUpdateList?.Invoke(this, new EventArgs());
            UpdateEnabledPageBtn();
            MaskVisibility = Visibility.Visible;
            MainViewModel.ListUpdateEnable = false;
            mdb = new UctlMessageDialogBox();
            mdb.Initialize(MainViewModel);
            mdb.OpenDialogCustom(
                Mask,
                ResourceLoader.GetForViewIndependentUse().GetString("RecordDataList"),
                ResourceLoader.GetForViewIndependentUse().GetString("Updating"),
                false,
                UctlMessageDialogBox.enRMessageDialogMode.ProgressRing
            );
        }
    }
}
