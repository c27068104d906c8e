/*
 * Represents one screenshot file entry and carries out remove, export, import and save for it.
 * Copy and remove send file-control commands through the central connection, waiting while the
 * status's FileControlStatus is 1 to 4 both before sending and after a 200 ms pause. A final
 * status of 5 turns the result into NAK. In Viewer mode, remove deletes the file directly through
 * StorageFile instead. Export and Import build the destination from folder, subfolder, a backslash
 * and FileName, and on NAK send a remove for that same destination. Save writes under Name, so
 * UpdateName should run first.
 */
using Microsoft.Graphics.Canvas;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Prism.Windows.Mvvm;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Storage;

namespace Omniace.ViewModels
{
    public class ScreenshotInfo : ViewModelBase , IFileControlDialogsFileInfo
    {
        /// <summary>
        /// Backing field for Checked; the setter goes through SetProperty so bound views are
        /// notified of changes.
        /// </summary>
        private bool _Checked;
        public string Path { get; set; }
        public string FolderPath { get; set; }
        public string FolderName { get; set; }
        public string FileName { get; set; }
        public string Name { get; set; }
        public bool Checked { get { return _Checked; } set { SetProperty(ref _Checked, value); } }

        public StorageFile File { get; set; }

        public void UpdateName()
        {
            // A hyphen anywhere but at index 0 selects date formatting, so "-x" keeps the raw
            // FileName; a null FileName throws here.
            if (this.FileName.IndexOf('-') > 0)
            {
                this.Name = DateTimeToString.GetString(FileName, DateTimeToString.DateTimeStrType.WithHyphen, DateTimeToString.DisplayUpTo.Seconds);
            }
            else
            {
                this.Name = FileName;
            }
        }

        public async Task<CmdResult> Remove(MainPageViewModel mainViewModel)
        {
            // Removes the source file at Path, not an exported or imported copy.
            var cmdResult = await this.SetFileRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, this.Path);
            return cmdResult;
        }

        public async Task<CmdResult> Export(MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            var cmdResult = await this.SetFileCopy(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, this.Path, destinationFolderPath + Constant.ScreenshotExportFolder + @"\" + this.FileName);
            // A failed copy is followed by a remove of the destination path; the remove's own
            // result is discarded and the copy's NAK is returned.
            if (cmdResult.Ret == CmdResult.Result.NAK)
            {
                await this.SetFileRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, destinationFolderPath + Constant.ScreenshotExportFolder + @"\" + this.FileName);
            }

            return cmdResult;
        }

        public async Task<CmdResult> Import(MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            // Unlike Export, the subfolder comes from the current UI mode's ScreenshotFolderName
            // rather than a constant.
            var cmdResult = await this.SetFileCopy(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, this.Path, destinationFolderPath + App.UIFMode.ScreenshotFolderName + @"\" + this.FileName);
            if (cmdResult.Ret == CmdResult.Result.NAK)
            {
                await this.SetFileRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, destinationFolderPath + App.UIFMode.ScreenshotFolderName + @"\" + this.FileName);
            }

            return cmdResult;
        }

        public async Task Save(MainPageViewModel mainViewModel, CanvasRenderTarget screenshot, string destinationFolderPath)
        {
            await mainViewModel.SaveImageToFolder(destinationFolderPath, this.Name, screenshot);
        }

        private async Task<CmdResult> SetFileRemove(ComRACentral central, RA3100Status status, string path)
        {
            CmdResult cmdResult = null;

            // The command path runs only when Mode is the enum's zero value; if Mode is neither
            // that nor Viewer, null is returned.
            if (App.UIFMode.Mode == default(UIFMode.mode))
            {
                while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
                {
                    await Task.Delay(30);
                }

                cmdResult = await central.SendCmdRet(CommandCode.F03, path);
                await Task.Delay(200);
                while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
                {
                    await Task.Delay(30);
                }
                // A final status of 5 overrides whatever SendCmdRet returned, even an ACK.
                if (status.FileControlStatus == 5)
                {
                    cmdResult = new CmdResult(CmdResult.Result.NAK, CommandCode.F03);
                }
            }

            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                try
                {
                    // When the path is this entry's own Path, the held File is reused; if File is
                    // null, nothing is deleted and null is returned.
                    StorageFile target = path == this.Path ? this.File : await StorageFile.GetFileFromPathAsync(path);
                    if (target != null)
                    {
                        await target.DeleteAsync();
                        cmdResult = new CmdResult(CmdResult.Result.ACK, CommandCode.NON);
                    }
                }
                catch (Exception)
                {
                    // Any failure in lookup or deletion is reported as NAK with command code NON.
                    cmdResult = new CmdResult(CmdResult.Result.NAK, CommandCode.NON);
                }
            }

            return cmdResult;
        }

        /// <summary>
        /// Has no mode check, so export and import always go through the device command, even in
        /// Viewer mode.
        /// </summary>
        private async Task<CmdResult> SetFileCopy(ComRACentral central, RA3100Status status, string FromPath, string ToPath)
        {
            CmdResult cmdResult = null;

            while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
            {
                await Task.Delay(30);
            }
            // Source and destination travel as one comma-joined string, e.g. "a.png,b\a.png".
            cmdResult = await central.SendCmdRetRetry(CommandCode.F01, FromPath + "," + ToPath,
                                                        60000, 5, 50);
            await Task.Delay(200);
            while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
            {
                await Task.Delay(30);
            }
            if (status.FileControlStatus == 5)
            {
                cmdResult = new CmdResult(CmdResult.Result.NAK, CommandCode.F01);
            }

            return cmdResult;
        }
    }
}
