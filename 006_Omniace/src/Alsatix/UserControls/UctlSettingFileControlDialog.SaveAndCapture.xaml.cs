/*
 * Runs the save, screenshot print and save, OS report export and settings-file lookup steps of the
 * file control dialog, using the shared MainViewModel, ScreenshotCRT, RecordDataInfos and
 * SaveDestination. Most steps report their outcome by writing a FILE_EXPORT_SEQUENSE,
 * IMAGE_REPORT_SEQUENCE or GET_ERROR_URL_SEQUENCE value into FileControl.Sequence rather than
 * returning it. Save and SaveCore instead run the shutdown procedure first and then send command
 * E04.
 */
namespace Omniace.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Windows.ApplicationModel.Core;
    using Windows.ApplicationModel.Resources;
    using Windows.Media.Editing;
    using Windows.Media.Transcoding;
    using Windows.Storage;
    using Windows.Storage.Search;
    using Windows.System;
    using Windows.UI.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Omniace.Models;
    using static Omniace.Models.ComRACentral;
    using static Omniace.Models.Constant.GBMStructure;
    using Omniace.ViewModels;
    using static ViewModels.MainPageViewModel;
    using Windows.Management.Deployment;
    using static Omniace.ViewModels.SettingFileControlDialogViewModel;
    using Microsoft.Graphics.Canvas;
    using Windows.Graphics.Display.Core;


    public sealed partial class UctlSettingFileControlDialog : Windows.UI.Xaml.Controls.UserControl, IDisposable
    {

        /// <summary>
        /// Shows the progress ring, then runs the shutdown procedure before sending E04, all inside
        /// one dispatcher task. The command result is not inspected, and 0 is returned once that
        /// task completes.
        /// </summary>
        public async Task<int> Save()
        {
            await Dispatcher.RunTaskAsync(async () =>
            {
                ViewModel.ProgressRingIsActive = true;
                await MainViewModel.ShutDownProc();
                await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E04, "1", 300000);
            });
            return 0;
        }

        /// <summary>
        /// Uses the same shutdown-then-E04 order as Save, but runs on the caller's context and
        /// leaves the progress ring untouched.
        /// </summary>
        public async Task SaveCore()
        {

            await MainViewModel.ShutDownProc();
            _ = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E04, "1", 300000);
        }

        private async Task SaveCaptureProc()
        {
            if (ScreenshotCRT != null)
            {
                // Keeps the current print status so it can be restored once printing completes.
                PrintKeyStatusEnum oldPrintKeydStatus = MainViewModel.PrintStatus;
                //印刷LED点灯
                MainViewModel.PrintStatus = PrintKeyStatusEnum.ScreenShotPrinting;
                // The print LED and the Print record-prohibited flag (set to 1) are raised before
                // printing, and the flag is cleared with 0 afterwards.
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.PrintLED, Convert.ToInt64(1));
                //条件チェック
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Print, 1));
                // Get CanvasRenderTarget and print
                await MainViewModel.PrintScreenShot(ScreenshotCRT);
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive, MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Print, 0));
                MainViewModel.PrintStatus = oldPrintKeydStatus;
                FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.SCREENSHOT_PRINT_END;
            }
            else
            {
                // With no canvas, nothing is printed and neither the LED nor the flags are
                // touched.
                FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.SCREENSHOT_PRINT_CANVAS_NULL;
            }
        }

        private async Task CreateImageScreenshotFolder()
        {
            if (ScreenshotCRT != null)
            {
                try
                {
                    // OpenIfExists lets repeated saves reuse the screenshot folder at the root of
                    // D:\ instead of failing on a second call.
                    StorageFolder imageStorageFolder = await (await StorageFolder.GetFolderFromPathAsync("D:\\")).CreateFolderAsyncRetry(App.UIFMode.ScreenshotFolderName, CreationCollisionOption.OpenIfExists);
                    // Requires the first entry of RecordDataInfos to be a ScreenshotInfo, and a
                    // failed cast lands in the catch below.
                    await ((ScreenshotInfo)RecordDataInfos[0]).Save(MainViewModel, ScreenshotCRT, imageStorageFolder.Path);
                }
                catch
                {
                    // Any failure here, whether in folder creation, the cast or the save, is
                    // reported with the same code as a null canvas, and SetCheckRecParam is
                    // skipped.
                    FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.CANVAS_RENDER_TARGET_NULL;
                    return;
                }
                await MainViewModel.SetCheckRecParam();
                FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.IMAGE_SAVE_START;
                return;
            }
            FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.CANVAS_RENDER_TARGET_NULL;
        }

        private async Task CreateCaptureScreenshotFolder()
        {
            try
            {
                if (ScreenshotCRT != null)
                {
                    // Unlike CreateImageScreenshotFolder, the target folder is under the
                    // user-chosen SaveDestination, and SetCheckRecParam is not called.
                    StorageFolder imageStorageFolder = await SaveDestination.Folder.CreateFolderAsyncRetry(Constant.ScreenshotExportFolder, CreationCollisionOption.OpenIfExists);

                    await ((ScreenshotInfo)RecordDataInfos[0]).Save(MainViewModel, ScreenshotCRT, imageStorageFolder.Path);

                    FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.IMAGE_SAVE_START;
                    return;
                }
            }
            catch
            {

            }
            // Reached both when the canvas is null and when the try block threw, since the
            // exception is swallowed.
            FileControl.Sequence = (uint)FILE_EXPORT_SEQUENSE.CANVAS_RENDER_TARGET_NULL;
        }

        public async Task SetReportFolder(bool DetailedReport)
        {
            await MainViewModel.SaveForRyakuteki();
            // The first command field is "1" for a detailed report and "0" otherwise.
            string power = "0";
            if(DetailedReport) power = "1";

            // No separator is inserted, so the destination path must already end with one; for
            // example, "E:\" yields "E:\RA3100_OSInfoReport" and the parameter
            // "1,E:\RA3100_OSInfoReport".
            string strPath = SaveDestination.Folder.Path + "RA3100_OSInfoReport";

            CmdResult Ret = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E26, power + "," + strPath, 600000);
            if (Ret.Ret == CmdResult.Result.ACK)
            {
                FileControl.Sequence = (uint)IMAGE_REPORT_SEQUENCE.REPORT_FOLDER_SUCCESS;
                return;
            }
            // Only a NAK whose parameter starts with "10," counts as a full folder, and every
            // other NAK or result falls through to FAIL.
            if (Ret.Ret == CmdResult.Result.NAK && Ret.Param.StartsWith("10,"))
            {
                FileControl.Sequence = (uint)IMAGE_REPORT_SEQUENCE.REPORT_FOLDER_FULL;
                return;
            }
            FileControl.Sequence = (uint)IMAGE_REPORT_SEQUENCE.REPORT_FOLDER_FAIL;
        }

        public async Task GetIniFile()
        {
            // Makes sure an Env folder exists at the root of D:\ before the query runs.
            StorageFolder envStorageFolder = await (await StorageFolder.GetFolderFromPathAsync("D:\\")).CreateFolderAsyncRetry("Env", CreationCollisionOption.OpenIfExists);
            List<string> fileTypes = new List<string> { ".env" };
            // A shallow query returns only .env files that sit directly in the folder, not in
            // subfolders.
            QueryOptions fileQueryOptions = new QueryOptions(CommonFileQuery.OrderByName, fileTypes) { FolderDepth = FolderDepth.Shallow };

            var fileQuery = (await StorageFolder.GetFolderFromPathAsync(Constant.EnvFolder)).CreateFileQueryWithOptions(fileQueryOptions);
            var files = await fileQuery.GetFilesAsync();

            // Matching trims the entered name and ignores case, so " Setup " finds "setup.ENV".
            var file = files.FirstOrDefault(f => f.Name.ToLower() == (ViewModel.FileNameString.Trim().ToLower() + ".env"));

            if (file != null)
            {
                // When a match is found, Sequence is left unchanged and the user is asked to
                // confirm the overwrite, with name entry hidden and OK and Cancel enabled.
                SetDialogText(ResourceLoader.GetForViewIndependentUse().GetString("FileSameNameExist") + Environment.NewLine + ResourceLoader.GetForViewIndependentUse().GetString("DoYouOverwriteConfigFile") + Environment.NewLine + ResourceLoader.GetForViewIndependentUse().GetString("Name__") + " : " + Path.GetFileNameWithoutExtension(file.Name));
                SetSettingFileNameVisibility(Windows.UI.Xaml.Visibility.Collapsed);
                SetOKIsEnabled(true);
                SetCancelIsEnabled(true);
            }
            else
            {
                // When no file of that name exists, the flow moves straight to the next sequence
                // without prompting.
                FileControl.Sequence = (uint)GET_ERROR_URL_SEQUENCE.START;
            }
        }
    }
}
