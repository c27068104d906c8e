namespace Omniace.UserControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO.Compression;
    using System.Linq;
    using Windows.ApplicationModel;
    using Windows.Foundation;
    using Windows.UI.Popups;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using global::UwpGBM;
    using Omniace.Models;
    using Omniace.ViewModels;
    using Windows.Storage;
    using Windows.Storage.FileProperties;
    using Windows.Storage.Pickers;

    public sealed partial class UctlRecordDataList : UserControl
    {

        /// <summary>
        /// Has no default. Every handler that uses it assumes it was set before the user can click.
        /// </summary>
        public static readonly DependencyProperty MainViewModelProperty =
            DependencyProperty.Register(
                "MainViewModel",
                typeof(MainPageViewModel),
                typeof(UctlRecordDataList),
                new PropertyMetadata(null));

        public static readonly DependencyProperty PageNoProperty =
            DependencyProperty.Register("PageNo", typeof(int), typeof(UctlRecordDataList), new PropertyMetadata(0));

        public static readonly DependencyProperty MediaPageNoProperty =
            DependencyProperty.Register("MediaPageNo", typeof(int), typeof(UctlRecordDataList), new PropertyMetadata(0));

        /// <summary>
        /// Folder of the media archives: the export folder on the medium chosen as copy
        /// destination (MainPageViewModel.CopyDestination, the folder UpdateMediaList lists);
        /// empty while no medium is chosen.
        /// </summary>
        private string MediaPath =>
            this.MainViewModel.CopyDestination == null ? string.Empty : System.IO.Path.Combine(this.MainViewModel.CopyDestination.Folder.Path, Constant.ExportFolder);

        /// <summary>
        /// 데이터 폴더 리스트
        /// </summary>
        private void CatRecordData()
        {
            // Clearing first makes each call a full rebuild from disk. Rows are never merged with
            // earlier ones, so earlier Select and Comment values on rows are dropped.
            this.RecordDataInfos.Clear();
            foreach (string dataPath in System.IO.Directory.EnumerateDirectories(this.MainViewModel.RecordFolder.Path))
            {
                // The folder path is split on backslashes. The last segment becomes Saved and the
                // one before it becomes SavedPath, so every enumerated path must contain at least
                // one backslash. A path with a single segment would make the index below negative
                // and throw.
                string[] dPaths = dataPath.Split('\\');
                this.RecordDataInfos.Add(
                    new RecordDataInfo
                    {
                        Saved = dPaths.Last(),
                        SavedPath = dPaths[dPaths.Length - 2],
                        Edit = "-",
                        Call = "저장됨",
                        Trigger = "-",
                        Comment = "-"
                    });
            }

            // An empty folder still gets one placeholder row of dashes, so the grid never shows
            // zero rows. The height calculation then treats it as one row.
            if (this.RecordDataInfos.Count == 0)
            {
                this.RecordDataInfos.Add(
                    new RecordDataInfo
                    {
                        Saved = "-",
                        SavedPath = "-",
                        Edit = "-",
                        Call = "저장됨",
                        Trigger = "-",
                        Comment = "-"
                    });
            }

            // Passes false so the height follows RecordDataInfos rather than the media list.
            this.ListHeightSetting(false);
        }

        /// <summary>
        /// 데이터 폴더 리스트
        /// </summary>
        private void CatMediaData()
        {
            // Rebuilt from scratch on every call. Only files with the zip extension under
            // MediaPath are listed, and unlike the record list, no placeholder row is added when
            // none are found.
            this.MediaRecordDataInfos.Clear();
            foreach (string dataPath in System.IO.Directory.EnumerateFiles(this.MediaPath, "*.zip"))
            {
                // Saved holds the file name and SavedPath the containing directory. Other handlers
                // rebuild the full path from MediaPath and Saved, not from SavedPath.
                this.MediaRecordDataInfos.Add(
                    new RecordDataInfo
                    {
                        Saved = System.IO.Path.GetFileName(dataPath),
                        SavedPath = System.IO.Path.GetDirectoryName(dataPath),
                        Edit = "-",
                        Call = "저장됨",
                        Trigger = "-",
                        Comment = "-"
                    });
            }

            // Passes true so the height follows MediaRecordDataInfos.
            this.ListHeightSetting(true);
        }

        private void EditData(object sender, RoutedEventArgs e)
        {
            if (this.RecordDataInfos.Count > 0)
            {
                // Only the first checked row is used, even when several rows or the select-all box
                // are checked.
                RecordDataInfo selRdi =
                    this.RecordDataInfos.FirstOrDefault(o => o.Checked) as RecordDataInfo;

                if (selRdi != null)
                {
                    // The popup edits the selected RecordDataInfo instance itself. Changes to its
                    // Comment are visible in the list before RecordDataSave writes them to disk.
                    this.PopuprRecordDataDesc.IsOpen = true;
                    this.UctlEditRecordData.DataContext = selRdi;
                }
            }
        }

        private void ListHeightSetting(bool mediaList)
        {
            if (mediaList)
            {
                // The list height is capped at ten rows of 60 each, plus 7. For example, 3
                // archives give 3 * 60 + 7 = 187, and 25 archives give 10 * 60 + 7 = 607.
                this.ScrollHeight = ((this.MediaRecordDataInfos.Count < 10 ? this.MediaRecordDataInfos.Count : 10) * 60) + 7;
            }
            else
            {
                // Same formula as the media list. The placeholder row counts, so an empty record
                // folder still yields 60 + 7 = 67.
                this.ScrollHeight = ((this.RecordDataInfos.Count < 10 ? this.RecordDataInfos.Count : 10) * 60) + 7;
            }
        }

        private void PopupClose(object sender, RoutedEventArgs e)
        {
            this.PopuprRecordDataDesc.IsOpen = false;
        }

        private async void RecordDataSave(object sender, RoutedEventArgs e)
        {
            if (this.RecordDataInfos.Count > 0)
            {
                // The edited Comment already stands in the checked row (the popup edits that row
                // itself). Another product wrote it here into a metadata file of the data folder,
                // only when that file existed; this program's record folders hold no such file, so
                // the comment stays in memory until the next CatRecordData rebuilds the rows.

                // The popup closes whenever the list has rows, whether or not a row was selected
                // or anything was saved.
                this.PopuprRecordDataDesc.IsOpen = false;
            }
        }

        private async void RefreshMediaData(object sender, RoutedEventArgs e)
        {
            // Reloads the media list as UctlSettingKirokuManage.UpdateMediaRecordDataList does. An
            // empty media path leaves the existing rows untouched.
            if (this.MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.LocalDrive)
            {
                if (this.MediaPath.Length > 0)
                {
                    await this.UpdateMediaList(this.MainViewModel.CopyDestination, true);
                }
            }
            else
            {
                await this.UpdateFTPMediaList(1);
            }
        }

        private async void UploadDataButton(object sender, RoutedEventArgs e)
        {
            FileOpenPicker openPicker = new FileOpenPicker();
            openPicker.ViewMode = PickerViewMode.List;
            // The picker only starts in the computer folder; the user can still browse elsewhere.
            openPicker.SuggestedStartLocation = PickerLocationId.ComputerFolder;
            // Only zip files can be picked, matching the extension CatMediaData lists.
            openPicker.FileTypeFilter.Add(".zip");
            // A null result means the user cancelled, and nothing is copied.
            StorageFile file = await openPicker.PickSingleFileAsync();

            if (file != null)
            {
                // The target folder is the media folder. An archive with the same name in that
                // folder is overwritten without a prompt.
                StorageFile copiedFile = await file.CopyAsync(
                                             await StorageFolder.GetFolderFromPathAsync(
                                                 this.MediaPath), file.Name,
                                             NameCollisionOption.ReplaceExisting);
                this.MediaRecordDataInfos.Clear();
                // The list is re-read from disk so the copied archive appears.
                this.CatMediaData();
            }
        }

        private async void SaveUploadData(object sender, RoutedEventArgs e)
        {
            // Only the first checked record row is packed, even when several are checked.
            RecordDataInfo selRisFirstOrDefault =
                this.RecordDataInfos.FirstOrDefault(o => o.Checked) as RecordDataInfo;

            if (selRisFirstOrDefault != null)
            {
                // The data folder is DataFolder\SavedPath\Saved, SavedPath being the record folder's
                // name as CatRecordData splits it.
                string savedDataPath =
                    $@"{this.MainViewModel.DataFolder.Path}\{selRisFirstOrDefault.SavedPath}\{selRisFirstOrDefault.Saved}";
                // The archive is named after the data folder with ".zip" appended and is placed in
                // the media folder, replacing one of the same name.
                StorageFile file = await (await StorageFolder.GetFolderFromPathAsync(this.MediaPath)).CreateFileAsyncRetry(
                                       selRisFirstOrDefault.Saved + ".zip",
                                       CreationCollisionOption.ReplaceExisting);
                // The whole data folder goes into the archive. This call blocks the UI thread until
                // compression finishes.
                ZipFile.CreateFromDirectory(savedDataPath, file.Path);
                this.MediaRecordDataInfos.Clear();
                // Re-reading the media folder makes the new archive visible in the lower list.
                this.CatMediaData();
            }

            // The popup closes even when no row was checked and nothing was packed.
            this.PopuprUploadCheck.IsOpen = false;
        }

        private async void SaveZipData(object sender, RoutedEventArgs e)
        {
            // The mask is hidden before any work, so it is already gone while the save picker is
            // shown.
            this.MaskVisibility = Visibility.Collapsed;

            if (this.MediaRecordDataInfos.Count > 0)
            {
                RecordDataInfo selRisFirstOrDefault =
                    this.MediaRecordDataInfos.FirstOrDefault(o => o.Checked) as RecordDataInfo;

                if (selRisFirstOrDefault != null)
                {
                    // The source is built from the media path and the archive file name.
                    string dataPath = $@"{this.MediaPath}\{selRisFirstOrDefault.Saved}";
                    // If the archive was removed after the list was loaded, the handler does
                    // nothing and gives no message.
                    if (System.IO.File.Exists(dataPath))
                    {
                        FileSavePicker savePicker = new FileSavePicker();
                        // Suggesting the source file pre-fills the picker with the archive's own
                        // name.
                        savePicker.SuggestedSaveFile = await StorageFile.GetFileFromPathAsync(dataPath);
                        // Only the zip file type is offered, so the saved copy keeps the zip
                        // extension.
                        savePicker.FileTypeChoices.Add("zip", new List<string> {".zip"});
                        StorageFile file = await savePicker.PickSaveFileAsync();
                        if (file != null)
                        {
                            // Runs only when the user confirms a destination; cancelling leaves
                            // everything unchanged.
                            await (await StorageFile.GetFileFromPathAsync(dataPath)).CopyAndReplaceAsync(file);
                        }
                    }
                }
            }
        }

        private async void ShareData(object sender, RoutedEventArgs e)
        {
            // Another product sent the checked archive here to the peers connected on its
            // message ports (MessageCenter, NetServer) and confirmed it with the archive's size;
            // this program has no such ports, so only the prompt for a missing choice stays.
            if (this.MediaRecordDataInfos.Count > 0)
            {
                RecordDataInfo selRisFirstOrDefault =
                    this.MediaRecordDataInfos.FirstOrDefault(o => o.Checked) as RecordDataInfo;

                if (selRisFirstOrDefault == null)
                {
                    // This prompt is shown only when archives are listed but none is checked.
                    // An empty list produces no message.
                    var messageDialog =
                        new MessageDialog(
                            $"전송할 파일을 선택 후 리퀘스트 해주십시오.",
                            "확인");
                    var ignore = messageDialog.ShowAsync();
                }
            }

            this.MaskVisibility = Visibility.Collapsed;
        }

        private void UploadCheckButton(object sender, RoutedEventArgs e)
        {
            // The mask is shown together with the popup. SaveZipData and ShareData hide it, but
            // closing the popup through SaveUploadData or PopupClose does not.
            this.MaskVisibility = Visibility.Visible;
            this.PopuprUploadCheck.IsOpen = true;

            // The popup's left edge lines up with the clicked button's left edge in window
            // coordinates, shifted 7.4 to the left. For a button at X = 300, the offset is 292.6.
            this.PopuprUploadCheck.HorizontalOffset = (sender as Button).TransformToVisual(Window.Current.Content)
                                                          .TransformPoint(new Point(0, 0)).X - 7.4;

            // The popup's top lines up with the top of the details panel, not with the button.
            this.PopuprUploadCheck.VerticalOffset =
                this.StackSelectData1.TransformToVisual(Window.Current.Content)
                    .TransformPoint(new Point(0, 0)).Y;
        }
    }
}
