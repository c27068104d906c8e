/*
 * Represents one PDF file in a list and carries out remove, export and import on it. Export and
 * Import send an F01 copy command through the ComRACentral taken from the main view model, and on
 * a NAK they issue a removal of the destination path. Remove sends a removal for the item's own
 * Path. Each device command waits while the shared RA3100Status reports one of four busy states,
 * sends, pauses, waits again, and turns a final Retry status into NAK. Load(StorageFile) must run
 * before FileName, Name or Load() are used, because they read File.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;
using Windows.Storage;
using Windows.Foundation;
using Prism.Windows.Mvvm;

namespace Omniace.Models
{
    public class PdfInfo : ViewModelBase, IFileControlDialogsFileInfo
    {
        public string Path { get; set; }
        public string FolderName { get; set; }

        /// <summary>
        /// Backing field for Checked. SetProperty raises PropertyChanged only when the value
        /// actually changes, so bound list items refresh on each toggle.
        /// </summary>
        private bool _Checked;
        public bool Checked
        {
            get { return _Checked; }
            set { SetProperty(ref _Checked, value); }
        }

        /// <summary>
        /// Removes the file at this item's Path. The result is null when the app mode is neither
        /// Standalone nor Viewer.
        /// </summary>
        public async Task<ComRACentral.CmdResult> Remove(ViewModels.MainPageViewModel mainViewModel)
        {
            var ret = await SetFileRemove(mainViewModel.MainControl.ComRACentral,
                                          mainViewModel.MainControl.RA3100.RA3100Status,
                                          Path);
            return ret;
        }
        public async Task<ComRACentral.CmdResult> Export(ViewModels.MainPageViewModel mainViewModel,
                                                         string destinationFolderPath)
        {
            StorageFolder destinationFolder = await StorageFolder.GetFolderFromPathAsync(destinationFolderPath);
            // OpenIfExists lets repeated exports reuse the same subfolder instead of failing.
            StorageFolder exportFolder = await destinationFolder.CreateFolderAsyncRetry(Constant.PdfExportFolder, CreationCollisionOption.OpenIfExists);
            // The target is built by plain concatenation, so destinationFolderPath must end in a
            // separator. With folder constant F, "C:\out\" + F + "\" + "a.pdf" gives
            // "C:\out\F\a.pdf".
            var ret = await SetFileCopy(mainViewModel.MainControl.ComRACentral,
                                        mainViewModel.MainControl.RA3100.RA3100Status,
                                        Path,
                                        destinationFolderPath + Constant.PdfExportFolder + "\\" + FileName);
            // On NAK a removal of the possibly partial copy at the target is issued. Its result is
            // discarded, so the caller still sees the copy's NAK.
            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                await SetFileRemove(mainViewModel.MainControl.ComRACentral,
                                    mainViewModel.MainControl.RA3100.RA3100Status,
                                    destinationFolderPath + Constant.PdfExportFolder + "\\" + FileName);
            }
            return ret;
        }
        public async Task<ComRACentral.CmdResult> Import(ViewModels.MainPageViewModel mainViewModel,
                                                         string destinationFolderPath)
        {
            // Same copy sequence as Export, but into the folder named by Constant.PdfFolderName.
            var ret = await SetFileCopy(mainViewModel.MainControl.ComRACentral,
                                        mainViewModel.MainControl.RA3100.RA3100Status,
                                        Path,
                                        destinationFolderPath + Constant.PdfFolderName + "\\" + FileName);
            if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                //ローカルにコピーができなかったらフォルダを削除したいが、
                //Windowsの設定でインターネットアクセスを有効にしていないとサンドボックスの中になってしまう
                await SetFileRemove(mainViewModel.MainControl.ComRACentral,
                                    mainViewModel.MainControl.RA3100.RA3100Status,
                                    destinationFolderPath + Constant.PdfFolderName + "\\" + FileName);
            }
            return ret;
        }

        /// <summary>
        /// Standalone mode asks the device to delete the file through F03, while Viewer mode
        /// deletes the local file directly. In any other mode nothing runs and null is returned.
        /// </summary>
        private async Task<ComRACentral.CmdResult> SetFileRemove(ComRACentral central, RA3100Status status, string path)
        {
            ComRACentral.CmdResult ret = null;
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                //F03送信できる状態になるのを待つ
                while (status.FileControlStatus == RA3100Status.FileControlRet.Colored ||
                       status.FileControlStatus == RA3100Status.FileControlRet.Dotted ||
                       status.FileControlStatus == RA3100Status.FileControlRet.Monocolor ||
                       status.FileControlStatus == RA3100Status.FileControlRet.Generic)
                {
                    // Polls every 30 ms until the status leaves all four busy values.
                    await Task.Delay(30);
                }
                ret = await central.SendCmdRet(ComRACentral.CommandCode.F03, path);
                //実行進捗はレポジトリ経由なので、実行進捗が更新される前にレポジトリの状態が更新されるのを防止するため少し待つ
                await Task.Delay(200);
                //ビジー状態なら待つ
                while (status.FileControlStatus == RA3100Status.FileControlRet.Colored ||
                       status.FileControlStatus == RA3100Status.FileControlRet.Dotted ||
                       status.FileControlStatus == RA3100Status.FileControlRet.Monocolor ||
                       status.FileControlStatus == RA3100Status.FileControlRet.Generic)
                {
                    await Task.Delay(30);
                }
                //ビジー状態が解除された時にRetryだったとしてもエラーはエラーにする
                if (status.FileControlStatus == RA3100Status.FileControlRet.Retry)
                {
                    ret = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.F03);
                }
            }

            //ローカルファイルのファイル削除も試行する
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                try
                {
                    // When path equals this item's Path, the already loaded File is reused instead
                    // of looking the file up again by path.
                    StorageFile target = path == Path ? File : await StorageFile.GetFileFromPathAsync(path);
                    // If target is null the result stays null, because the Standalone branch did
                    // not run in Viewer mode.
                    if (target != null)
                    {
                        await target.DeleteAsync();
                        ret = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.ACK, ComRACentral.CommandCode.NON);
                    }
                }
                catch (Exception e)
                {
                    // Any failure, such as no file existing at the given path, becomes a NAK with
                    // command NON rather than an exception reaching the caller.
                    ret = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.NON);
                }
            }

            return ret;
        }

        /// <summary>
        /// Runs in every mode, unlike SetFileRemove. Both paths are sent as one comma-joined
        /// argument, for example "a.pdf,b.pdf". The numeric arguments are passed through to
        /// SendCmdRetRetry unchanged.
        /// </summary>
        private async Task<ComRACentral.CmdResult> SetFileCopy(ComRACentral central,
                                                               RA3100Status status,
                                                               string FromPath,
                                                               string ToPath)
        {
            ComRACentral.CmdResult ret = null;
            //F01送信できる状態になるのを待つ
            while (status.FileControlStatus == RA3100Status.FileControlRet.Colored ||
                   status.FileControlStatus == RA3100Status.FileControlRet.Dotted ||
                   status.FileControlStatus == RA3100Status.FileControlRet.Monocolor ||
                   status.FileControlStatus == RA3100Status.FileControlRet.Generic)
            {
                // The same four-state busy wait as in SetFileRemove, so a copy never starts while
                // another file operation is still reported as running.
                await Task.Delay(30);
            }
            ret = await central.SendCmdRetRetry(ComRACentral.CommandCode.F01, FromPath + "," + ToPath, 60000, 5, 50);
            //実行進捗はレポジトリ経由なので、実行進捗が更新される前にレポジトリの状態が更新されるのを防止するため少し待つ
            await Task.Delay(200);
            //ビジー状態なら待つ
            while (status.FileControlStatus == RA3100Status.FileControlRet.Colored ||
                   status.FileControlStatus == RA3100Status.FileControlRet.Dotted ||
                   status.FileControlStatus == RA3100Status.FileControlRet.Monocolor ||
                   status.FileControlStatus == RA3100Status.FileControlRet.Generic)
            {
                await Task.Delay(30);
            }
            //ビジー状態が解除された時にRetryだったとしてもエラーはエラーにする
            if (status.FileControlStatus == RA3100Status.FileControlRet.Retry)
            {
                ret = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.F01);
            }
            return ret;
        }

        /// <summary>
        /// Set only by Load(StorageFile). FileName, the non-FTP Name and Load() dereference it and
        /// throw if it is still null.
        /// </summary>
        public StorageFile File { get; private set; }
        public string FileName { get { return File.Name; } }
        public bool FTP { get; set; } = false;
        public string FTPFileName { get; set; } = "";
        /// <summary>
        /// When FTP is set, FTPFileName is returned as is. Otherwise the extension is stripped, for
        /// example "report.pdf" gives "report".
        /// </summary>
        public string Name
        {
            get
            {
                if (FTP)
                {
                    return FTPFileName;
                }
                else
                {
                    return System.IO.Path.GetFileNameWithoutExtension(File.Name);
                }
            }
        }
        public bool PdfListUpdateFlag { get; set; } = true;
        public string Created { get; set; }

        /// <summary>
        /// Contains no await, so it completes synchronously and raises no property change. Bound
        /// views see FolderName only after Load() notifies.
        /// </summary>
        public async Task Load(StorageFile file)
        {
            File = file;
            Path = file.Path;
            FolderName = System.IO.Path.GetDirectoryName(Path);
        }
        public async Task Load()
        {
            // Recomputed from Path, which may have been assigned directly rather than through
            // Load(StorageFile).
            FolderName = System.IO.Path.GetDirectoryName(Path);
            RaisePropertyChanged("FolderName");
            List<string> properties = new List<string>();
            properties.Add("System.DateModified");
            var info = await File.Properties.RetrievePropertiesAsync(properties);
            // Despite the property name, the stored value is the modification time, formatted down
            // to seconds. .DateTime drops the offset.
            Created = DateTimeToString.GetString(((DateTimeOffset)info["System.DateModified"]).DateTime, DateTimeToString.DisplayUpTo.Seconds);
            RaisePropertyChanged("Created");
        }
    }
}
