/*
 * Represents one saved CSV output folder in the file control dialog, and deletes, exports or
 * imports it. Load(folder) records the StorageFolder, its path and its name; Load() must come
 * after it, because it reads Folder to fill Created. Remove, Export and Import all go through
 * SetFolderRemove and SetFolderCopy. In Standalone mode those two send a command through central
 * and poll the shared status object's FileControlStatus until it leaves 1 through 4. Export and
 * Import delete the destination copy when the copy ends in NAK.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.Models
{
    /// <summary>
    /// CSVファイル情報クラス
    /// </summary>
    public class CsvInfo : ViewModelBase, IFileControlDialogsFileInfo
    {
        /// <summary>
        /// フルパス取得/設定
        /// </summary>
        public String Path { get; set; }

        /// <summary>
        /// フォルダ名取得/設定
        /// </summary>
        public String FolderName { get; set; }

        /// <summary>
        /// The name the file control dialog shows: a CSV output is a folder, named by its folder.
        /// </summary>
        public String Name => FolderName;

        /// <summary>
        /// チェックボックスON/OFF
        /// </summary>
        private bool _Checked;
        /// <summary>
        /// Bound check-box state; Prism's SetProperty raises PropertyChanged only when the new
        /// value differs from _Checked.
        /// </summary>
        public bool Checked
        {
            get => _Checked;
            set => SetProperty(ref _Checked, value);
        }
        
        /// <summary>
        /// 保存日時取得/設定
        /// </summary>
        public String Created { get; set; }

        /// <summary>
        /// StorageFolder取得/設定
        /// </summary>
        public StorageFolder Folder { get; set; }

        /// <summary>
        /// データ読込み
        /// </summary>
        /// <param name="folder">StorageFolder</param>
        /// <returns></returns>
        public async Task Load(StorageFolder folder)
        {
            // Nothing here is awaited, so this finishes synchronously and raises no change
            // notification; Load() relies on Folder being set here first.
            Folder = folder;
            Path = folder.Path;
            FolderName = Folder.Name;
        }

        /// <summary>
        /// データ読込み(非同期)
        /// </summary>
        /// <returns></returns>
        public async Task Load()
        {
            // フォルダ名
            FolderName = Folder.Name;
            // Load(folder) raises no notifications, so views bound to FolderName update only from
            // this call.
            RaisePropertyChanged("FolderName");

            // プロパティ読込み
            List<string> propertiesToRetrieve = new List<string>() { "System.DateModified" };
            // Only System.DateModified is requested, so Created shows the last-modified time. The
            // value is cast to DateTimeOffset, and its DateTime is taken, dropping the offset,
            // before it is formatted to seconds.
            var properties = await Folder.Properties.RetrievePropertiesAsync(propertiesToRetrieve);

            // 保存日時
            Created = DateTimeToString.GetString(((DateTimeOffset)properties["System.DateModified"]).DateTime, DateTimeToString.DisplayUpTo.Seconds);
            RaisePropertyChanged("Created");
        }

        /// <summary>
        ///  フォルダ削除(ローカル＆RA3100)
        /// </summary>
        /// <param name="mainViewModel"  >メインwindowView</param>
        /// <returns>CmdResult</returns>
        public async Task<ComRACentral.CmdResult> Remove(MainPageViewModel mainViewModel)
        {
            // Deletes this entry's own Path, so in Viewer mode the already loaded Folder is
            // deleted rather than looked up again.
            return await SetFolderRemove(mainViewModel.MainControl.ComRACentral,
                                         mainViewModel.MainControl.RA3100.RA3100Status,
                                         Path);
        }

        /// <summary>
        /// フォルダをエクスポートする
        /// </summary>
        /// <param name="mainViewModel">MainWindowViewModel</param>
        /// <returns>CmdResult</returns>
        public async Task<ComRACentral.CmdResult> Export(MainPageViewModel mainViewModel, String destinationFolderPath)
        {
            ComRACentral.CmdResult cmdResult;

            // エクスポート先フォルダの取得(なければ作成する)
            StorageFolder DestinationFolder;
            DestinationFolder = await StorageFolder.GetFolderFromPathAsync(destinationFolderPath);
            // Opens the export subfolder under the destination, or creates it if it is missing, so
            // the copy below has a parent folder.
            DestinationFolder = await Utility.CreateFolderAsyncRetry(DestinationFolder, Constant.CsvExportFolder, CreationCollisionOption.OpenIfExists);

            // 同名フォルダの存在チェック
            if (await DestinationFolder.TryGetItemAsync(FolderName) != null)
            {
                // The string joins destinationFolderPath and Constant.CsvExportFolder with no
                // separator of its own, so one of them must supply it for this path to match the
                // folder opened above.
                cmdResult = await SetFolderRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, destinationFolderPath + Constant.CsvExportFolder + "\\" + FolderName);
                // Stops before copying when the old same-named folder could not be removed, so an
                // existing export is not mixed with the new one.
                if (cmdResult.Ret == ComRACentral.CmdResult.Result.NAK)
                {
                    return cmdResult;
                }
            }
            cmdResult = await SetFolderCopy(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, Path, destinationFolderPath + Constant.CsvExportFolder + "\\" + FolderName);
            if(cmdResult.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                // Removes whatever part of the copy was written; the result of this cleanup is
                // ignored, and the copy's NAK is what the caller gets.
                await SetFolderRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, destinationFolderPath + Constant.CsvExportFolder + "\\" + FolderName);
            }
            return cmdResult;
        }

        /// <summary>
        /// フォルダをインポートする
        /// </summary>
        /// <param name="mainViewModel">MainWindowViewModel</param>
        /// <returns>CmdResult</returns>
        public async Task<ComRACentral.CmdResult> Import(MainPageViewModel mainViewModel, String destinationFolderPath)
        {
            // Import targets Constant.CsvFolderName instead of the export folder and does not
            // first remove an existing folder of the same name.
            ComRACentral.CmdResult cmdResult = await SetFolderCopy(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, Path, destinationFolderPath + Constant.CsvFolderName + "\\" + FolderName);
            if (cmdResult.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                await SetFolderRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, destinationFolderPath + Constant.CsvFolderName + "\\" + FolderName);
            }

            return cmdResult;
        }

        /// <summary>
        /// フォルダをRA3100から削除する
        /// </summary>
        /// <param name="central">ComRACentral</param>
        /// <param name="status">RA3100状態</param>
        /// <param name="path">フォルダパス</param>
        /// <returns>CmdResult</returns>
        private async Task<ComRACentral.CmdResult> SetFolderRemove(ComRACentral central, RA3100Status status, string path)
        {
            ComRACentral.CmdResult cmdResult = null;

            // In Standalone mode the deletion is done through central, not through StorageFolder.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // RA3100がビジー中であれば待つ
                while (status.FileControlStatus == 1 ||  // ビジー中かどうか?
                       status.FileControlStatus == 2 ||
                       status.FileControlStatus == 3 ||
                       status.FileControlStatus == 4)
                {
                    // 次の定周期まで待つ
                    await Task.Delay(30);
                }
                // Sends F04 with the path as its argument once the status is no longer 1 through
                // 4; a fixed 200 ms pause follows before the recovery poll.
                cmdResult = await central.SendCmdRet(ComRACentral.CommandCode.F04, path);
                await Task.Delay(200);

                // RA3100の状態が回復するまで待つ
                while (status.FileControlStatus == 1 ||  // ビジー中かどうか?
                       status.FileControlStatus == 2 ||
                       status.FileControlStatus == 3 ||
                       status.FileControlStatus == 4)
                {
                    await Task.Delay(30);
                }
                // If the status settles at 5, the reply from central is replaced by a NAK for F04.
                if (status.FileControlStatus == 5)
                {
                    cmdResult = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.F04);
                }
            }

            // In Viewer mode the folder is deleted directly through the Windows storage API.
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                try
                {
                    // When Folder is null, nothing is deleted and cmdResult stays null, even if
                    // path names some other folder.
                    if (Folder != null)
                    {
                        // In Viewer mode the folder at the given path is deleted (the loaded Folder
                        // when the path is its own).
                        await (path == Path ? Folder : await StorageFolder.GetFolderFromPathAsync(path)).DeleteAsync();
                        cmdResult = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.ACK, ComRACentral.CommandCode.NON);
                    }
                }
                catch (Exception)
                {
                    // Any failure to find or delete the folder becomes a NAK with command code NON
                    // instead of an exception.
                    cmdResult = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.NON);
                }
            }
            // Returns null when the mode is neither Standalone nor Viewer, or in Viewer mode when
            // Folder is null.
            return cmdResult;
        }

        /// <summary>
        /// フォルダを指定フォルダにコピーする(同名フォルダ上書き)
        /// </summary>
        /// <param name="central">ComRACentral</param>
        /// <param name="status">RA3100Status</param>
        /// <param name="FromPath">コピー元フォルダパス</param>
        /// <param name="ToPath">コピー先フォルダパス</param>
        /// <returns></returns>
        internal static async Task<ComRACentral.CmdResult> SetFolderCopy(ComRACentral central, RA3100Status status, string FromPath, string ToPath)
        {
            // Static and independent of UIFMode, so Export and Import send F02 through central in
            // every mode.
            ComRACentral.CmdResult cmdResult = null;

            // RA3100がビジー中であれば待つ
            while (status.FileControlStatus == 1 ||  // ビジー中かどうか?
                   status.FileControlStatus == 2 ||
                   status.FileControlStatus == 3 ||
                   status.FileControlStatus == 4)
            {
                // 次の定周期まで待つ
                await Task.Delay(30);
            }
            // The source and target are sent as one comma-joined argument, "FromPath,ToPath"; the
            // three numeric arguments are passed unchanged to SendCmdRetRetry.
            cmdResult = await central.SendCmdRetRetry(ComRACentral.CommandCode.F02, FromPath + "," + ToPath, 60000, 5, 50);
            await Task.Delay(200);

            // RA3100の状態が回復するまで待つ
            while (status.FileControlStatus == 1 ||  // ビジー中かどうか?
                   status.FileControlStatus == 2 ||
                   status.FileControlStatus == 3 ||
                   status.FileControlStatus == 4)
            {
                await Task.Delay(30);
            }
            // As in SetFolderRemove, a final status of 5 overrides the reply with a NAK, here for
            // F02.
            if (status.FileControlStatus == 5)
            {
                cmdResult = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.F02);
            }
            return cmdResult; 
        }
    }
}
