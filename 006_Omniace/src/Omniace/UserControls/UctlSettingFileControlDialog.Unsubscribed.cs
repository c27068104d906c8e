/*
 * Runs the steps of this dialog's file operations (export, import, setting-file creation,
 * screenshots, recovery, record-data removal) as a state machine held in FileControl.Sequence.
 * OK_Click reads the current sequence value and writes the next one, and several helpers also set
 * it, for example to Export_Overwrite or System_Revision_AlertAll, after which the revision checks
 * poll it until it changes. The existence checks return enUserResponse values cast to int, and
 * ExistenceMode, the user's overwrite or skip choice, decides how an existing name is handled.
 * SaveDestination, SaveDestinationList, RecordDataInfos and InterruptionFlag are the state these
 * methods share.
 */
using Microsoft.Graphics.Canvas;
using Omniace.Models;
using static Omniace.Models.FTPClient;
using Omniace.ViewModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl , IDisposable
    {
        /// <summary>
        /// フォルダに含まれている全てのファイルの合計サイズを求める
        /// </summary>
        public async Task<ulong> GetFolderSize(StorageFolder folder)
        {
            // Adds up the sizes of the files that sit directly in each subfolder of folder's
            // "RecordData" folder. Files placed in "RecordData" itself, and anything nested more
            // deeply, are not counted.
            ulong size = 0;
            //folderを保存先にして、ファイルを作成
            StorageFolder rootFolder = await folder.GetFolderAsync("RecordData");
            StorageFolder subFolder;
            // The loop visits subfolders in the order GetFoldersAsync returns them. A missing
            // "RecordData" folder makes the GetFolderAsync call above fail before the loop starts.
            foreach (StorageFolder eachFolder in await rootFolder.GetFoldersAsync())
            {
                // The flag is tested once before each subfolder, so a cancel takes effect between
                // subfolders rather than partway through one. The total gathered so far is still
                // returned.
                if (InterruptionFlag == true)
                {
                    // The cancel alert is raised only when the main display is in the Record
                    // state. In any other state the loop simply stops.
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.OperationCancelAlert;
                    }
                    break;
                }
                // With RestorItemsEnum.All the enumerated folder is used as it is. Any other
                // choice looks the same folder up again by name under rootFolder.
                switch (RestorItems)
                {
                    case UctlRestorSelectionDialog.RestorItemsEnum.All:
                        subFolder = eachFolder;
                        break;
                    default:
                        subFolder = await rootFolder.GetFolderAsync(eachFolder.Name);
                        break;
                }
                // Only files at this level are read; the code does not descend into deeper
                // folders.
                foreach (StorageFile eachFile in await subFolder.GetFilesAsync())
                {
                    // The result is the plain sum of whatever Utl3100Wav.GetStorageFileSize
                    // reports, in the same unit.
                    size += await Utl3100Wav.GetStorageFileSize(eachFile);
                    // The progress text is built from ExeCount and MainUnitListCount, for example
                    // "3 / 10". Neither counter changes in this method, so the same text is
                    // written again for each file.
                    SetDialogSubText(ExeCount.ToString() + " / " + MainUnitListCount.ToString());
                }
            }
            return size;
        }

        /// <summary>
        /// 保管先リスト作成
        /// </summary>
        private async Task MakeDestinationList()
        {
            // In the Record display state the method returns at once, so SaveDestinationList keeps
            // its previous contents.
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // The list is rebuilt from scratch on every call, in a fixed order: external drives
            // first, then network entries, then USB media.
            SaveDestinationList.Clear();
            StorageDevice item;

            //外付けディスク
            foreach (DriveInformation driveInfo in MainViewModel.ExternalDriveInfo.driveInfo)
            {
                // Each external drive becomes an HDD entry named by its drive letter, with total
                // and free size copied from the drive information.
                item = new StorageDevice();
                item.Name = driveInfo.DriveLetter;
                item.Capacity = driveInfo.TotalSize;
                item.FreeSpace = driveInfo.FreeSpace;
                item.Type = enStorageDeviceType.HDD;
                // The folder and directory are resolved as a destination, not a source.
                item.StorageFolder = MainViewModel.ExternalDriveInfo.GetStorageFolder(item, enSourceOrDestination.Destination);
                item.Directory = MainViewModel.ExternalDriveInfo.GetDirectory(item, enSourceOrDestination.Destination);
                SaveDestinationList.Add(item);
            }
            //Network
            foreach (var network in MainViewModel.NetWorkList)
            {
                // Network entries are given no Capacity or FreeSpace here, so those keep their
                // default values.
                item = new StorageDevice();
                item.Host = network.HostName;
                item.Name = network.Name;
                item.Type = enStorageDeviceType.Network;
                item.StorageFolder = MainViewModel.NetWorkList.GetStorageFolder(item, enSourceOrDestination.Destination);
                item.Directory = MainViewModel.NetWorkList.GetDirectory(item, enSourceOrDestination.Destination);
                SaveDestinationList.Add(item);
            }
            //USB
            char drivename = 'D';       //ドライブ名を配置する文字コードのための変数
            // USB entries are named with consecutive letters starting at 'D', in enumeration
            // order. The letter comes from the entry's position in the list, not from the medium
            // itself.
            foreach (StorageFolder usbFolder in MainViewModel.USBFolderQueryResult)
            {
                item = new StorageDevice();
                item.Name = drivename.ToString();
                item.Type = enStorageDeviceType.USB;
                // The capacity lookup uses the item whose Name was just set. Its two values are
                // cast to ulong.
                var size = await UtlHardDiskSpace.GetTotalSize(item);
                item.Capacity = (ulong)size.Capacity;
                item.FreeSpace = (ulong)size.FreeSpace;

                item.StorageFolder = usbFolder;
                item.Directory = MainViewModel.USBFolderQueryResult.GetDirectory(item, enSourceOrDestination.Destination);
                // The letter is advanced before the record-mode folder test below. A USB folder
                // that is left out therefore still uses up a letter: if the first one is skipped,
                // the next one listed is named 'E'.
                drivename++;
                StorageFolder sf = await usbFolder.GetFolderAsync(MainParams.ProgramTRecModeLocalSaveDir);
                // A USB medium is added only when its MainParams.ProgramTRecModeLocalSaveDir
                // folder lookup gives a non-null result.
                if (sf != null)
                {//記録モードフォルダが存在
                    SaveDestinationList.Add(item);
                }
            }

            // The method finishes only after MainViewModel.WaitWhileTwoColumnsAsync has completed.
            await MainViewModel.WaitWhileTwoColumnsAsync();
        }

        /// <summary>
        /// Enables Cancel and closes this dialog before the local media select dialog opens. On a
        /// true result, the destination picked there becomes SaveDestination and OK is returned.
        /// Any other result returns Cancel and leaves SaveDestination as it was.
        /// </summary>
        public async Task<int> MediaSelectTask()
        {
            SetCancelIsEnabled(true);

            CloseDialog();

            var ret = await MainViewModel.MediaSelectDialog.OpenLocalDialog();
            if (ret == true)
            {
                SaveDestination = MainViewModel.MediaSelectDialog.SaveDestination;
            }
            else
            {
                return (int)enUserResponse.Cancel;
            }
            return (int)enUserResponse.OK;
        }

        /// <summary>
        /// Shows the FTP list confirmation for type and itemList, then maps its true or false
        /// result to OK or Cancel.
        /// </summary>
        public async Task<int> FTPDataExclusion(string type, List<FTPItemInfo> itemList)
        {
            bool ret = await MainViewModel.MediaSelectDialog.OpenExternalFTPListConfirmationDialog(type, itemList);
            if (ret == true)
            {
                return (int)enUserResponse.OK;
            }
            else
            {
                return (int)enUserResponse.Cancel;
            }
        }

        public async Task<int> FTPConnectTask()
        {
            ConnectType connectType;
            // Index 2 selects FTP. Any other index, including 0, 1 or -1 when nothing is selected,
            // falls back to SMB. OK_Click's Copy_ViewerConnectTypeSelect step sets index 2 for
            // network drives.
            switch (ConnectComboBox.SelectedIndex)
            {
                case 2: connectType = ConnectType.FTP; break;
                default: connectType = ConnectType.SMB; break;
            }
            var ret = await MainViewModel.MediaSelectDialog.FTPConnectCheck(connectType);
            if (ret == true)
            {
                return (int)enUserResponse.OK;
            }
            return (int)enUserResponse.Cancel;
        }

        /// <summary>
        /// Decides whether the item would collide with an existing name at SaveDestination. The
        /// method builds the path the item would have there, lists the destination's contents and
        /// compares the two by exact string.
        /// </summary>
        private async Task<int> ExportCheckExistenceTask(string exportItemName, string exportFolder)
        {
            int ret = (int)enUserResponse.OK;
            MediaSelectFolder msf = null;
            // A destination type not listed here leaves msf null, and the method then returns OK
            // without checking anything.
            switch (SaveDestination.Type)
            {
                case enStorageDeviceType.HDD:
                    msf = new MediaSelectHDDFolder();
                    break;
                case enStorageDeviceType.Network:
                    msf = new MediaSelectNetworkFolder();
                    break;
                case enStorageDeviceType.USB:
                    msf = new MediaSelectUSBFolder();
                    break;
            }

            if (msf != null)
            {
                // The sequence marks the contents check before the destination is listed.
                FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_ContentsExistence;

                msf.Device = SaveDestination;
                // The device's contents are listed first. When a folder is given, they are listed
                // again for that folder further down.
                await msf.SetContentsAsync();

                string[] nameList;
                string item;
                // One trailing '/' is removed, so "rec/0012/" becomes "rec/0012".
                if (exportItemName.LastIndexOf("/") + 1 == exportItemName.Length)
                {
                    exportItemName = exportItemName.Remove(exportItemName.Length - 1);
                }
                // With a folder, the folder is placed between the parent path and the last
                // segment. For example, "rec/0012" with exportFolder "Top/12_A" gives parent
                // "rec/" and item "rec/Top/12_A/0012". A name with no '/' gives index -1 and an
                // empty parent, so the item becomes "Top/12_A/0012".
                if (exportFolder != String.Empty)
                {
                    int index = exportItemName.LastIndexOf('/');
                    var parent = exportItemName.Substring(0, index + 1);
                    await msf.SetContentsAsync(exportFolder);
                    item = parent + exportFolder + "/" + exportItemName.Substring(exportItemName.LastIndexOf('/') + 1);
                }
                else
                {
                    // Without a folder, a Network destination has the FTP InitialDirectory added
                    // to msf.PathList, and the item name is used as given.
                    switch (SaveDestination.Type)
                    {
                        case enStorageDeviceType.Network:
                            msf.PathList.Add(MainViewModel.FtpWriteParam.InitialDirectory);
                            break;
                    }
                    item = exportItemName;
                }
                // フォルダの場合には、最後の更新日時を比較に使用
                if (SaveDestination.Type == enStorageDeviceType.HDD && Directory.Exists(item))
                    item += "/" + Directory.GetLastWriteTime(item).ToString("yyyyMMdd-HHmmss");
                else if (SaveDestination.Type == enStorageDeviceType.Network)
                {
                    // A Network destination looks for a Directory entry whose Name equals the
                    // item's last segment and, if it finds one, appends that entry's LastUpdate.
                    // The HDD branch above does the same with the local write time in
                    // yyyyMMdd-HHmmss form. The exact match against nameList then needs that
                    // time-stamped form.
                    var dir = msf.Contents.Where(c => c.Type == enExportImportObjectType.Directory && c.Name == Path.GetFileName(item)).FirstOrDefault();
                    if ( dir != null)
                        item += "/" + dir.LastUpdate;
                }

                // wavFlag is set only for a Network destination whose FTP transmit type is
                // DiskAndWav. It changes nothing except the wording of ExistenceName when several
                // items are exported.
                var wavFlag = false;
                if ( (SaveDestination.Type == enStorageDeviceType.Network) && MainViewModel.MediaSelectDialog.FTPTransmitType == MediaSelectDialogSaveParameterEnum.DiskAndWav)
                {
                    wavFlag = true;
                }

                // Contains below compares whole strings exactly, with case counting.
                nameList = msf.GetItemNames();

                if (nameList.Contains(item) == true)
                {
                    //同名ファイルある
                    if (ExistenceMode == enExistenceMode.SkipAll || ExistenceMode == enExistenceMode.Skip)
                    {
                        // Under Skip or SkipAll the item is skipped quietly; no prompt is shown.
                        ret = (int)enUserResponse.Item_Skip;
                    }
                    else if (ExistenceMode != enExistenceMode.OverwriteAll && ExistenceMode != enExistenceMode.Overwrite)
                    {
                        // Only modes other than Skip, SkipAll, Overwrite and OverwriteAll reach
                        // this prompt. It shows the name, enables Cancel, plays the confirmation
                        // sound and moves to Export_Overwrite, while ret stays OK. Overwrite and
                        // OverwriteAll return OK without any prompt.
                        SetExistenceModeVisibility(Visibility.Visible);
                        // With a single record the full trimmed item name is shown. With several
                        // records only its last segment is shown, or, when wavFlag is set, a list
                        // built from the matching names.
                        if (RecordDataInfos.Count == 1)
                        {
                            ExistenceName = exportItemName;
                        }
                        else
                        {
                            if (wavFlag == true)
                            {
                                // Every listed name that contains exportItemName is reduced to a
                                // file name, passed through the extension expression, and joined
                                // with commas into the "( Wav in folder:...)" text.
                                var ids = nameList.Where(a => a.IndexOf(exportItemName) >= 0).Select(a => Path.GetFileName(a)).Select(a => Path.GetExtension(a).ToLower().Substring(1, a.Length - 5));
                                ExistenceName = String.Join(',', ids);
                                ExistenceName = exportItemName + " ( Wav in folder:" + ExistenceName + ")";
                            }
                            else
                                ExistenceName = Path.GetFileName(exportItemName);
                        }
                        SetDialogText(ExistenceName);
                        SetCancelIsEnabled(true);
                        MainViewModel.PlaySoundFileRequest(MainViewModel.ConfirmationSound);
                        FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_Overwrite;
                    }
                    if (ExistenceMode == enExistenceMode.SkipAll || ExistenceMode == enExistenceMode.OverwriteAll)
                    {
                        if (nameList != null)
                        {
                            nameList = null;
                        }
                    }
                }
                else
                {
                    //同名ファイルない
                    if (RecordDataInfos.Count == 1)
                    {
                        // When nothing collides and there is one record, ExistenceName takes the
                        // composed item, including any folder and time stamp, rather than
                        // exportItemName.
                        ExistenceName = item;
                    }
                    else
                    {
                        if (wavFlag == true)
                        {
                            var ids = nameList.Where(a => a.IndexOf(exportItemName) >= 0).Select(a => Path.GetFileName(a)).Select(a => Path.GetExtension(a).ToLower().Substring(1, a.Length - 5));
                            ExistenceName = String.Join(',', ids);
                            ExistenceName = exportItemName + " ( Wav in folder:" + ExistenceName + ")";
                        }
                        else
                            ExistenceName = Path.GetFileName(exportItemName);
                    }
                }
                // The folder listing is released once both comparisons are finished.
                msf.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Task.Yield hands back an incomplete task to the caller before any of the checking work
        /// runs.
        /// </summary>
        public async Task<int> ExportCheckExistenceTask(IFileControlDialogsFileInfo info)
        {
            await Task.Yield();

            var ret = (int)enUserResponse.OK;
            // dir stays empty unless the info is a SiRecordFileInfo and an FTP InitialDirectory is
            // set. In that case the inner check composes no folder.
            var dir = String.Empty;

            // The do/while(false) runs its body exactly once.
            do
            {
                // Only SiRecordFileInfo items get a derived folder. The derivation is the same in
                // all three branches below; only the first one appends the '_' suffix.
                if (info is SiRecordFileInfo)
                {
                    if (MainViewModel.FtpWriteParam.InitialDirectory != String.Empty)
                    {
                        // The suffix branch needs InitialDirCorrespondencePositionHundreds to be
                        // true and AddFolderNameTimeStamp to be non-empty. The same flag with an
                        // empty time stamp, or the flag cleared, both use the derivation without a
                        // suffix.
                        if (MainViewModel.FtpWriteParam.InitialDirCorrespondencePositionHundreds)
                        {
                            if (MainViewModel.FtpWriteParam.AddFolderNameTimeStamp != String.Empty)
                            {
                                //初期フォルダ指定あり  
                                dir = MainViewModel.FtpWriteParam.InitialDirectory + '/';
                                //接続先リモートフォルダの右端の１の位から６桁をトレースする
                                int revision = info.FolderName.Length - ((info.FolderName.Length / 100) * 100);
                                // revision is FolderName.Length % 100, so a name shorter than 100
                                // characters is appended whole. For example, InitialDirectory "ab"
                                // and FolderName "1234_X.dat" give "ab/1234_X.dat", which is 13
                                // characters.
                                dir = dir + info.FolderName.Substring(info.FolderName.Length - revision, revision);
                                //拡張子有無に関係なく、接続先リモートフォルダの上３桁を削除する
                                dir = dir.Substring(3);
                                //上位３桁目を１の位とみなして１０の位を削除して２桁目を取り出す
                                int revision2 = dir.Length - ((dir.Length / 10) * 10);
                                // revision2 is dir.Length % 10, and dir keeps its first character
                                // plus its last revision2 characters. Continuing the example,
                                // Substring(3) left "1234_X.dat" (10 characters), revision2 is 0,
                                // and dir becomes "1".
                                dir = dir.Substring(0, 1) + dir.Substring(dir.Length - revision2);
                                //.walか.s1kならば、ディレクトリを１段上げ、上位３桁を１の位とみなして更に２０の位を削除して２桁目の取り出し処理を行うので、拡張子チェックが必要
                                switch (info.ExtensionName)
                                {
                                    // For .wav and .s1k, a '/' is inserted after the first two
                                    // characters and the same reduction runs again. For example,
                                    // "1abc" becomes "1a/bc" (5 characters), revision2 is 5, and
                                    // the result is "11a/bc".
                                    case ".wav":
                                    case ".s1k":
                                        dir = dir.Substring(0, 2) + '/' + dir.Substring(2);
                                        //２０の位を削除する
                                        revision2 = dir.Length - ((dir.Length / 10) * 10);
                                        dir = dir.Substring(0, 1) + dir.Substring(dir.Length - revision2);
                                        break;
                                    default:
                                        break;
                                }

                                // The suffix is the part of FolderName after its first '_', up to
                                // but not including its last three characters. For "1234_X.dat"
                                // that is start 5, length 10-3-1-4 = 2, giving "_X.".
                                dir = dir + '_' + info.FolderName.Substring(info.FolderName.IndexOf("_") + 1, info.FolderName.Length - 3 - 1 - info.FolderName.IndexOf("_"));
                            }
                            else
                            {
                                //初期フォルダ指定あり  
                                dir = MainViewModel.FtpWriteParam.InitialDirectory + '/';
                                //接続先リモートフォルダの右端の１の位から６桁をトレースする
                                int revision = info.FolderName.Length - ((info.FolderName.Length / 100) * 100);
                                // The derivation matches the time-stamp branch, with no '_'
                                // suffix.
                                dir = dir + info.FolderName.Substring(info.FolderName.Length - revision, revision);
                                //拡張子有無に関係なく、接続先リモートフォルダの上３桁を削除する
                                dir = dir.Substring(3);
                                //上位３桁目を１の位とみなして１０の位を削除して２桁目を取り出す
                                int revision2 = dir.Length - ((dir.Length / 10) * 10);
                                dir = dir.Substring(0, 1) + dir.Substring(dir.Length - revision2);
                                //.walか.s1kならば、ディレクトリを１段上げ、上位３桁を１の位とみなして更に２０の位を削除して２桁目の取り出し処理を行うので、拡張子チェックが必要
                                switch (info.ExtensionName)
                                {
                                    case ".wav":
                                    case ".s1k":
                                        dir = dir.Substring(0, 2) + '/' + dir.Substring(2);
                                        //２０の位を削除する
                                        revision2 = dir.Length - ((dir.Length / 10) * 10);
                                        dir = dir.Substring(0, 1) + dir.Substring(dir.Length - revision2);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            //初期フォルダ指定あり  
                            dir = MainViewModel.FtpWriteParam.InitialDirectory + '/';
                            //接続先リモートフォルダの右端の１の位から６桁をトレースする
                            int revision = info.FolderName.Length - ((info.FolderName.Length / 100) * 100);
                            // With the hundreds flag cleared, the same derivation runs regardless
                            // of AddFolderNameTimeStamp.
                            dir = dir + info.FolderName.Substring(info.FolderName.Length - revision, revision);
                            //拡張子有無に関係なく、接続先リモートフォルダの上３桁を削除する
                            dir = dir.Substring(3);
                            //上位３桁目を１の位とみなして１０の位を削除して２桁目を取り出す
                            int revision2 = dir.Length - ((dir.Length / 10) * 10);
                            dir = dir.Substring(0, 1) + dir.Substring(dir.Length - revision2);
                            //.walか.s1kならば、ディレクトリを１段上げ、上位３桁を１の位とみなして更に２０の位を削除して２桁目の取り出し処理を行うので、拡張子チェックが必要
                            switch (info.ExtensionName)
                            {
                                case ".wav":
                                case ".s1k":
                                    dir = dir.Substring(0, 2) + '/' + dir.Substring(2);
                                    //２０の位を削除する
                                    revision2 = dir.Length - ((dir.Length / 10) * 10);
                                    dir = dir.Substring(0, 1) + dir.Substring(dir.Length - revision2);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        //初期フォルダ指定ない
                    }
                }

                // The derived folder, or an empty one, goes to the name-based check together with
                // the write file name.
                ret = await ExportCheckExistenceTask(info.WriteFileName, dir);
                if (ret == (int)enUserResponse.OK)
                {
                    // The revision check runs only when the name check returned OK, ArchiveFlag is
                    // set, RevisionFlag is clear, and the info is a SiRecordFileInfo.
                    if (ArchiveFlag == true && RevisionFlag == false)
                    {
                        //リビジョンチェック
                        var size = info as SiRecordFileInfo;
                        if (size != null)
                        {
                            // Any exception from the folder lookup or the revision check is
                            // swallowed. ret then keeps the value it last held.
                            try
                            {
                                MediaSelectFolder msf = GetMediaSelectTargetFolder();
                                if (msf != null)
                                {
                                    // The check's result replaces ret as an int. A result other
                                    // than Higher is returned unchanged in place of OK.
                                    ret = await msf.RevisionValidateCheckTask(dir, info.WriteFileName);
                                    if (ret == (int)MediaSelectFolder.RevisionValidateCheckResult.Higher)
                                    {
                                        //書き込み対象フォルダーが上位リビジョン
                                        FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.System_Revision_AlertAll;
                                        // The method polls every 20 ms until the sequence leaves
                                        // System_Revision_AlertAll or InterruptionFlag is set. The
                                        // item is then skipped, whichever way the alert was
                                        // answered.
                                        while (FileControl.Sequence == (uint)FileControlSequence.enFileControlSequence.System_Revision_AlertAll && InterruptionFlag == false)
                                        {
                                            await Task.Delay(20);
                                        }
                                        ret = (int)enUserResponse.Item_Skip;
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
                else if (ExistenceMode == enExistenceMode.SkipAll || ExistenceMode == enExistenceMode.OverwriteAll)
                {
                    // When the name check did not return OK, the All modes still turn the result
                    // into OK. For SkipAll this replaces the Item_Skip that the name check
                    // returned.
                    ret = (int)enUserResponse.OK;
                }
            } while (false);

            return ret;
        }

        /// <summary>
        /// Mirrors the export check: the name check runs with an empty folder, and the revision
        /// check follows. Here the revision check also requires Import copy mode and has no
        /// exception handling.
        /// </summary>
        public async Task<int> ImportCheckExistenceTask(IFileControlDialogsFileInfo info)
        {
            await Task.Yield();

            int ret = (int)enUserResponse.OK;
            ret = await ImportCheckExistenceTask(info.WriteFileName, String.Empty);
            if (ret == (int)enUserResponse.OK)
            {
                if (ArchiveFlag == true && RevisionFlag == false)
                {
                    //リビジョンチェック
                    var size = info as SiRecordFileInfo;
                    if (size != null)
                    {
                        if (MainViewModel.MediaCopyMode == MainPageViewModel.enMediaCopyMode.Import)
                        {
                            MediaSelectFolder msf = GetMediaSelectTargetFolder();
                            if (msf != null)
                            {
                                if (RevisionFlag == false)
                                {
                                    // The revision is checked against the target folder's root,
                                    // since an empty folder is passed.
                                    ret = await msf.RevisionValidateCheckTask(String.Empty, info.WriteFileName);
                                    if (ret == (int)MediaSelectFolder.RevisionValidateCheckResult.Higher)
                                    {
                                        //書き込み対象フォルダーが上位リビジョン
                                        FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.System_Revision_AlertAll;
                                        // This is the same 20 ms poll as in the export check. Once
                                        // it ends, the item is skipped.
                                        while (FileControl.Sequence == (uint)FileControlSequence.enFileControlSequence.System_Revision_AlertAll && InterruptionFlag == false)
                                        {
                                            await Task.Delay(20);
                                        }
                                        ret = (int)enUserResponse.Item_Skip;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (ExistenceMode == enExistenceMode.SkipAll || ExistenceMode == enExistenceMode.OverwriteAll)
            {
                // Under SkipAll or OverwriteAll, a result other than OK becomes OK, as in the
                // export check.
                ret = (int)enUserResponse.OK;
            }
            return ret;
        }

        internal async Task<int> DictionaryCreateAsync()
        {
            // Runs through the dispatcher, builds the dictionary name list on a thread-pool task,
            // and afterwards stops PauseRing and re-enables the UI. ContinueWith runs whether
            // Create completes or throws. The method always returns 0.
            await Dispatcher.RunTaskAsync(
                async () =>
                { await Task.Run(() => GammaDictionaryTableNameList.Create()).ContinueWith((task) => { PauseRing.IsActive = false; ChangeUI(true); }); },
                CoreDispatcherPriority.Normal
            );
            return 0;
        }
        internal async Task<int> PreferencesCreateAsync()
        {
            // Follows the same pattern as DictionaryCreateAsync, for the preferences name list.
            await Dispatcher.RunTaskAsync(
                async () =>
                { await Task.Run(() => PreferencesNameList.Create()).ContinueWith((task) => { PauseRing.IsActive = false; ChangeUI(true); }); },
                CoreDispatcherPriority.Normal
            );
            return 0;
        }

        private async Task<int> UpdateRecordInfoList()
        {
            // The whole rebuild runs inside the dispatcher call, so RecordDataInfos is cleared and
            // refilled there.
            await Dispatcher.RunTaskAsync(async () =>
            {
                RecordDataInfos.Clear();
                // The list comes only from files directly inside the "カスタムサービス" folder under
                // DataFolder.
                var Folder = await (await StorageFolder.GetFolderFromPathAsync(MainViewModel.DataFolder.Path)).GetFolderAsync("カスタムサービス");
                var Files = await Folder.GetFilesAsync();
                List<string> files = new List<string>();
                foreach (var file in Files)
                {
                    files.Add(file.Path);
                }
                // Paths are sorted ascending. The loop below walks them from last to first and
                // inserts each result at index 0, so the list ends up in ascending path order:
                // with [a, b, c] the inserts go c, b, a, giving [a, b, c].
                files.Sort();

                // 結果を列挙し、リストに格納する
                for (int i = files.Count - 1; i >= 0; i--)
                {
                    var result = await DirInfos.FileInfoConVertTemp(files[i]);
                    // Files that FileInfoConVertTemp cannot convert return null and are left out.
                    if (result != null)
                    {
                        // The value must match yyyyMMddHHmmss exactly or ParseExact throws. It is
                        // then replaced with Unix seconds as a string, and the unspecified-kind
                        // DateTime is treated as local time by DateTimeOffset.
                        DateTime dateTime = DateTime.ParseExact(result.DateTimeForSortOrder, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
                        string UnixTime = new DateTimeOffset(dateTime).ToUnixTimeSeconds().ToString();
                        result.DateTimeForSortOrder = UnixTime;
                        // A 10 ms pause comes before and after each insert.
                        await Task.Delay(10);
                        RecordDataInfos.Insert(0, result);
                        await Task.Delay(10);
                    }
                }
            });
            return 0;
        }

		private async Task WaitCommunication()
		{
			// While the sequence is Export, Overwrite or Destination, the destination list is
			// rebuilt every 100 ms. In the Record display state each rebuild returns without
			// changes.
			while (FileControl.Sequence == eFileControlSequence.Export || FileControl.Sequence == eFileControlSequence.Overwrite || FileControl.Sequence == eFileControlSequence.Destination)
			{
				await MakeDestinationList();
				await Task.Delay(100);
			}
		}

        /// <summary>
        /// Moves the sequence one step on from its current value. Values not listed leave it
        /// unchanged. As an async void handler, its awaits let further UI events run before it
        /// finishes.
        /// </summary>
        private async void OK_Click(object sender, RoutedEventArgs e)
        {
            switch (FileControl.Sequence)
            {
                case (uint)FileControlSequence.enFileControlSequence.Export_FileName:
                    // The first OK of an export moves from entering the file name to choosing the
                    // destination.
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_SelectSaveDestination;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Export_SelectSaveDestination:
                    // In Image copy mode one event is published per record, with the full Name and
                    // its extension. In other modes only the first record is published, with the
                    // extension removed from FileName. When SaveDestination is null nothing is
                    // published, and the sequence is not changed in either mode.
                    if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image)
                    {   //フォルダ指定
                        if (SaveDestination != null)
                        {
                            // For example, three records publish three events sharing the same
                            // Text and StorageDevice.
                            for (int i = 0; i < RecordDataInfos.Count; i++)
                            {
                                EventMessageParameters para = new EventMessageParameters();
                                para.FileName = RecordDataInfos[i].Name;
                                para.Text = ViewModel.FileNameString;
                                para.StorageDevice = SaveDestination;
                                para.Extension = Path.GetExtension(RecordDataInfos[i].Name);
                                Event.GetEvent<PubSubEvent<EventMessageParameters>>().Publish(para);
                            }
                        }
                    }
                    else
                    {   //Fileまで指定
                        if (SaveDestination != null)
                        {
                            EventMessageParameters para = new EventMessageParameters();
                            // This branch reads RecordDataInfos[0], so the list must hold at least
                            // one record.
                            para.FileName = Path.GetFileNameWithoutExtension(RecordDataInfos[0].Name);
                            para.Text = ViewModel.FileNameString;
                            para.StorageDevice = SaveDestination;
                            para.Extension = Path.GetExtension(RecordDataInfos[0].Name);
                            Event.GetEvent<PubSubEvent<EventMessageParameters>>().Publish(para);
                        }
                    }
                    break;
                // Cancelling takes two OKs: the alert leads to Operation_Cancel, and the next OK
                // leads to Close.
                case (uint)FileControlSequence.enFileControlSequence.OperationCancelAlert:     //動作キャンセル確認
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Operation_Cancel;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Operation_Cancel:     //キャンセル実行
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Import_StoreConfirmation:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Import_SourceFolderDelete_Confirmation;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Sound_Import_StoreConfirmation:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Sound_Import_SourceFolderDelete_Confirmation;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Sound_Import_DestinationFolder_Confirmation:
                case (uint)FileControlSequence.enFileControlSequence.Import_SourceFolderDelete_Confirmation:
                case (uint)FileControlSequence.enFileControlSequence.Import_DestinationFolder_Confirmation:
                case (uint)FileControlSequence.enFileControlSequence.Export_Confirmation:
                    // The sequence passes through BeforeProcessing before it settles on
                    // Processing.
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.BeforeProcessing;
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Processing;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.HardDiskSpaceShortage:
                    switch(ExistenceMode)
                    {
                        // Under Cancel the shortage alert moves on to Processing; any other mode
                        // closes the dialog.
                        case enExistenceMode.Cancel:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Processing;
                            break;
                        default:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Screenshot_Save_Complete:
                    switch (ExistenceMode)
                    {
                        // Continue goes back to choosing another screenshot save; any other mode
                        // closes.
                        case enExistenceMode.Continue:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Screenshot_Save_Select;
                            break;
                        default:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Screenshot_External_Save_Complete:
                    switch (ExistenceMode)
                    {
                        case enExistenceMode.Continue:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Screenshot_External_Save_Select;
                            break;
                        default:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Screenshot_External_Save_Select:
                    // Saves the screenshot into the image export folder of the chosen destination.
                    await CreateCaptureScreenshotFolder();
                    // Close is set only after the screenshot folder step has finished.
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Import_DestinationFolder_Complete:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Sound_Import_Complete_ImportNeedConfirmation:
                    // The sequence passes through WavConvert to WavConvert_Wait.
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Sound_Import_WavConvert;
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Sound_Import_WavConvert_Wait;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Sound_Import_Complete_Close:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Copy_NoMedia:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Copy_AutherClose;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Copy_ViewerConnectTypeSelect:
                    // The destination's drive type picks the connection entry: Network gives index
                    // 2 (FTP in FTPConnectTask), Fixed gives 1, and anything else gives 0; both of
                    // those map to SMB. SaveDestination must be set. The drop-down is then opened.
                    switch (SaveDestination.DriveType)
                    {
                        case DriveType.Network:
                            ConnectComboBox.SelectedIndex = 2;
                            break;
                        case DriveType.Fixed:
                            ConnectComboBox.SelectedIndex = 1;
                            break;
                        default:
                            ConnectComboBox.SelectedIndex = 0;
                            break;
                    }
                    ConnectComboBox.IsDropDownOpen = true;
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Copy_FTPListConfirmation;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Copy_FTPListConfirmation:
                    // The step advances only when this dialog's Event is the media-mode initialize
                    // event; otherwise OK does nothing here.
                    if (Event == MainViewModel.MediaModeToInitializeEvent)
                    {
                        FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Copy_MediaModeToInitialize_PermanentCollectionRecordDataCheck;
                        FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Copy_MediaModeToInitialize_PermanentCollectionRecordDataCheck_Wait;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Copy_MediaModeToInitialize_NoCopyClose:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Copy_AutherClose;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.PrintScreenshot_CheckStorageSpace:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Import_DestinationFolder_Overwrite:
                    //転送先オーバーライト選択
                    switch (ExistenceMode)
                    {
                        // Overwrite and Skip continue to the confirmation wait. Any other mode,
                        // including the All modes, closes.
                        case enExistenceMode.Overwrite:
                        case enExistenceMode.Skip:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Import_DestinationFolder_Confirmation_Wait;
                            break;
                        default:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Sound_Import_DestinationFolder_Overwrite:
                    //転送先オーバーライト選択
                    switch (ExistenceMode)
                    {
                        case enExistenceMode.Overwrite:
                        case enExistenceMode.Skip:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Sound_Import_DestinationFolder_Confirmation_Wait;
                            break;
                        default:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.RecordDataRemoveConfiramtion:   //記録データ削除開始
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.RecordDataRemoveProcessing;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.RecordDataRemovesComplete:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.CreateRecoveryFileFailure:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.PrintScreenshot_WaitProcessing:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Recovery_CreateRecoveryFile_Confirmation:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Recovery_CreateRecoveryFile_Processing;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Recovery_CreateRecoveryFile_Complete:
                    // From the Init display state the dialog closes. In other states, Cancel ends
                    // the replay and any other mode returns to record selection.
                    switch (MainViewModel.GUIDisplayState)
                    {
                        case MainPageViewModel.GUIDisplayStateEnum.Init:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                            break;
                        default:    //記録モード画面では続けて選択
                            if (ExistenceMode == enExistenceMode.Cancel)
                            {
                                FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Recovery_ReplayComplete;
                            }
                            else
                            {
                                FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Recovery_ReplayRecordDataSelect;
                            }
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Recovery_CreateRecoveryFile_Failure:
                    // After a failure, the Init state closes and other states return to record
                    // selection.
                    switch (MainViewModel.GUIDisplayState)
                    {
                        case MainPageViewModel.GUIDisplayStateEnum.Init:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                            break;
                        default:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Recovery_ReplayRecordDataSelect;    //記録モード画面では続けて選択
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Recovery_ReplayPossibilityFailure:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.RecordDataSelectAlert:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Recovery_ReplayComplete;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.FileUpdate_Confirmation:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.FileUpdate;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.FileUpdate_ImportComplete:
                    // All four overwrite or skip modes lead to the file-name transfer
                    // confirmation; any other mode finishes the update.
                    switch (ExistenceMode)
                    {
                        case enExistenceMode.OverwriteAll:
                        case enExistenceMode.SkipAll:
                        case enExistenceMode.Overwrite:
                        case enExistenceMode.Skip:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.FilenameTransferConfirmation;
                            break;
                        default:
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.FileUpdate_UpdateCompleteSequence;
                            break;
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.FileUpdate_UpdateComplete:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Download_Confirmation_Complete:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Download_Confirmation_Wait;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Complete:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Close;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Close:
                    // In the Close state the dialog is closed directly instead of moving to
                    // another state.
                    CloseDialog();
                    break;
                case (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_FimeNameEnter:
                    //入力チェック
                    var (_, errMsg) = await Utility.IsValidFileName(SettingFileNameTextBox.Text.Trim(), "d:\\Env\\", ".env");
                    if (errMsg == string.Empty)
                    {
                        // OK is disabled in both branches.
                        SetOKIsEnabled(false);
                        TextBlock_Under_SettingFileNameString.Visibility = Visibility.Collapsed;

                        var inputName = SettingFileNameTextBox.Text;
                        string inputDir = inputName + "/";
                        var existenceFileNameList = (await MainViewModel.ConfigFileManage.UpdateConfigInfos()).ToList();
                        // A configuration entry named either exactly the entered text or the text
                        // followed by "/" counts as a duplicate.
                        var isExistence = (existenceFileNameList.Find(v => v.Name == inputName) != null) || (existenceFileNameList.Find(v => v.Name == inputDir) != null);
                        if (isExistence)
                        {   //重複あり
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Overwrite;
                        }
                        else
                        {
                            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Archive;
                        }
                    }
                    else
                    {
                        //OKボタン押下抑止
                        SetOKIsEnabled(false);

                        //エラーメッセージ表示
                        TextBlock_Under_SettingFileNameString.Text = errMsg;
                        // The error text is set first, then hidden for 150 ms and shown again, so
                        // a repeated error visibly reappears.
                        await UtilMethod.DelayVisible(TextBlock_Under_SettingFileNameString, 150);
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Overwrite_Close:
                    // The destination list is emptied before closing, here and when closing
                    // without creating a file.
                    SaveDestinationList.Clear();
                    CloseDialog();
                    break;
                case (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Overwrite:
                    // Confirming the overwrite leads to the same archive step as a new name.
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Archive;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Archive_NoCreate_Close:
                    SaveDestinationList.Clear();
                    CloseDialog();
                    break;
                case (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_CreateComplete:
                    // The next OK in CreateSettingFile_Complete then closes the dialog.
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Complete;
                    break;
            }
        }
    }
}
