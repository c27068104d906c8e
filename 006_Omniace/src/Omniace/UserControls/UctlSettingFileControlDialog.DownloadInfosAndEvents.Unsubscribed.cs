/*
 * Holds the run handlers of a file-control dialog: export, import, recovery, history delete, file
 * update, shutdown, FTP downloads, screenshots and log reports. Most sequence handlers pass the
 * shared FileControl state to FileControlDirectorMethods.FileControlSequenceTransionAll on a
 * worker thread, then turn the returned sequence value, or FileControl.Sequence, into a message
 * dialog on the UI thread. The FTP download helpers list the device items for the concrete type of
 * the info object and resolve an existing target file through the static SkipDialogMethods flags,
 * which persist between calls. They then start the matching record, screenshot, config, CSV or PDF
 * transfer under SaveDestination. SaveDestination and ExeCount are shared inputs that callers must
 * set before these methods run.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.FTPClient;
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.System.Display;
using Windows.Storage.Streams;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.ComponentModel;
using Windows.UI.Core;
using Windows.Graphics.Display;
using Windows.Graphics.Printing;
using System.Diagnostics;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Globalization;
using Omniace.Views;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Graphics.Canvas;
using System.Xml.XPath;

// 空白ページのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl, IDisposable
    {
        /// <summary>
        /// 実行処理 メイン。
        /// </summary>
        /// <returns></returns>
        public async Task<int> ExportTask()
        {
            (FileControlSequence.enFileControlSequence retSequence, string errMsg) = await Task.Run(() =>
            {
                // Runs on a worker thread through Task.Run so the UI stays responsive. The
                // returned tuple of final sequence value and error text decides which branch below
                // runs.
                return FileControlDirectorMethods.FileControlSequenceTransionAll(FileControl, SaveDestination.ToString());
            });
            // Export_Doing and Export_Done both lead to a data refresh with no dialog of their
            // own. Any other sequence value, error or not, ends in a message dialog.
            switch (retSequence)
            {
                case FileControlSequence.enFileControlSequence.Export_Doing:
                case FileControlSequence.enFileControlSequence.Export_Done:
                    {
                        // The refresh task is started without await, so ExportTask goes on and
                        // returns while the refresh and any dialogs it raises may still be
                        // running.
                        RefreshDownDaqDataAsync();
                    }
                    break;

                default:
                    {
                        MessageDialog messageDialog;

                        // Export_Error shows either the generic Existence text, when the message
                        // equals Constant.ErrMsg_Empty, or the error text itself. Any other
                        // unhandled value is reported as a cancel.
                        if (retSequence == FileControlSequence.enFileControlSequence.Export_Error)
                        {
                            if (errMsg == Omniace.Models.Constant.ErrMsg_Empty)
                            {
                                messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.Existence, Omniace.Resources.Resource.OK);
                            }
                            else
                            {
                                messageDialog = new Windows_Helpers.MessageDialogs(errMsg, Omniace.Resources.Resource.OK);
                            }
                        }
                        else
                        {
                            messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.ProcessingHasBeenCanceled, Omniace.Resources.Resource.OK);
                        }

                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
            }
            // Every path returns 0. Callers learn the outcome only through the dialogs shown here
            // and the state left in FileControl.
            return 0;
        }

        /// <summary>
        /// 実行処理 メイン。
        /// </summary>
        /// <returns></returns>
        public async Task<int> ImportTask()
        {
            (FileControlSequence.enFileControlSequence retSequence, string errMsg) = await Task.Run(() =>
            {
                // The text box contents are passed as the import argument, where ExportTask passes
                // the save destination instead.
                return FileControlDirectorMethods.FileControlSequenceTransionAll(FileControl, FileNameTextBox.Text);
            });

            switch (retSequence)
            {
                // A finished import shows the SelectACheckBoxFor text, the same message the
                // recovery and update handlers use for their own done or not-selected states.
                case FileControlSequence.enFileControlSequence.Import_Done:
                    {
                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.SelectACheckBoxFor, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;

                case FileControlSequence.enFileControlSequence.Import_Error:
                    {
                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.Existence, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;

                default:
                    {
                        // The break inside this if leaves the whole switch. While
                        // FileControl.Sequence still reads Import_Doing, the cancel dialog below
                        // is not shown.
                        if (FileControl.Sequence == (uint)FileControlSequence.enFileControlSequence.Import_Doing)
                        {
                            break;
                        }

                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.ProcessingHasBeenCanceled, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Lists the device items for the info's type and builds one zip of them under
        /// ExportResultsFolderName. It asks about overwriting, hands the zip to the external media
        /// drive, and then removes the local copy. The result is Error, IsDuplicated or Success.
        /// </summary>
        public async Task<FTPResultEnum> GetDownloadExistenceName(IFileControlDialogsFileInfo info)
        {
            bool blnResult = false;
            ConcurrentBag<string> cbItemName = new ConcurrentBag<string>();
            // Tests run in this order; any info that is none of the four checked types takes the
            // PDF listing branch.
            if (info is SimpleRecordDataInfoForList)
            {
                (blnResult, cbItemName) = await MainViewModel.RecordManager.GetFTPRecordDataList(MainViewModel);
            }
            else if (info is ScreenshotInfo)
            {
                (blnResult, cbItemName) = await MainViewModel.Image.GetFTPScreenShotList(MainViewModel.Image.FTPScreenshotDataList, MainViewModel.CurrentMainPageVM.SelectedDevice.DAQCommFTP);
            }
            else if (info is ConfigInfo)
            {
                (blnResult, cbItemName) = await MainViewModel.CurrentMainPageVM.Models.Config.GetFTPConfigList(MainViewModel.CurrentMainPageVM.Models.Config.FTPConfigDataList, MainViewModel.CurrentMainPageVM.SelectedDevice.DAQCommFTP);
            }
            else if (info is CsvInfo)
            {
                (blnResult, cbItemName) = await MainViewModel.RecordManager.GetFTPCsvDataList(MainViewModel);
            }
            else
            {
                (blnResult, cbItemName) = await MainViewModel.RecordManager.GetFTPPdfDataList(MainViewModel);
            }

            // A failed listing stops the download before any path is built or file is touched.
            if (blnResult == false)
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.DownloadFailed, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
                return FTPResultEnum.Error;
            }

            object strFileName;
            // For a FolderName of F the zip name is F followed by Constant.ZipFileExtension. The
            // full path becomes SaveDestination, ExportResultsFolderName, a backslash and that
            // name.
            strFileName = info.FolderName + Constant.ZipFileExtension;

            string strFullPath;
            // Whatever IsDebugFolder holds, the path is built from the same parts, so the
            // existence check below looks in one place.
            if (SaveDestination.IsDebugFolder)
            {
                strFullPath = SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + strFileName;
            }
            else
            {
                strFullPath = SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + strFileName;
            }

            //任意のファルダへ画像を保存する
            if (await ExistsAsync(strFullPath))
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.OverwriteSaveFile, Omniace.Resources.Resource.DoesANameFileAlreadyExistWouldYouLikeToReplaceItWithANewOne, Omniace.Resources.Resource.yes, Omniace.Resources.Resource.no);
                // Once BlnExistenceSkipUseDialog is set by an earlier call, no dialog appears and
                // BlnExistenceSkipTF is forced to true, so the download proceeds over the existing
                // file.
                if (SkipDialogMethods.BlnExistenceSkipUseDialog)
                {
                    SkipDialogMethods.BlnExistenceSkipTF = true;
                }
                else
                {
                    Windows.UI.Popups.IUICommand command = await messageDialog.ShowAsyncOpe(this);

                    ExistenceDialog dialog = new ExistenceDialog();

                    // The reply is matched by its command Id against the localized "no" resource
                    // text. Any other reply, including yes, counts as overwrite.
                    if ((string)command.Id == Omniace.Resources.Resource.no)
                    {
                        dialog.IsOverrideFile = false;
                    }
                    else
                    {
                        dialog.IsOverrideFile = true;
                    }

                    // When the skip option is set, the flags remember it for later calls, and
                    // BlnExistenceSkipTF stores whether the reply was anything but "no". Otherwise
                    // only the use flag is cleared, and BlnExistenceSkipTF keeps the value it
                    // already held.
                    if (dialog.IsSkipedDialog == true)
                    {
                        SkipDialogMethods.BlnExistenceSkipUseDialog = true;
                        SkipDialogMethods.BlnExistenceSkipTF = !((string)command.Id == Omniace.Resources.Resource.no);
                    }
                    else
                    {
                        SkipDialogMethods.BlnExistenceSkipUseDialog = false;
                    }
                }

                // A false BlnExistenceSkipTF ends the call with IsDuplicated; nothing is listed
                // again or written.
                if (SkipDialogMethods.BlnExistenceSkipTF == false)
                {
                    return FTPResultEnum.IsDuplicated;
                }
            }

            string strRetMsg = string.Empty;
            bool boolResult;
            if (info is SimpleRecordDataInfoForList)
            {
                // 複数の記録データを取得するので、情報は無視。
                Debug.Assert(ExeCount > 0);
                // Every listed record item goes into one zip, and ExeCount is passed along. The
                // Debug.Assert above checks only in debug builds.
                boolResult = await MainViewModel.RecordManager.StartFTPRecordDataZip(cbItemName, SaveDestination.ToString(),ExeCount);
                if (!boolResult)
                {
                    strRetMsg = Omniace.Resources.Resource.CSVRecordDataMakingError + "\n\n";
                }
            }
            else if (info is ScreenshotInfo)
            {
                boolResult = await MainViewModel.Image.StartFTPScreenShotZip(MainViewModel, cbItemName, SaveDestination.ToString());
                if (!boolResult)
                {
                    strRetMsg = Omniace.Resources.Resource.ScreenshotMakingError + "\n\n";
                }
            }
            else if (info is ConfigInfo)
            {
                boolResult = await MainViewModel.CurrentMainPageVM.Models.Config.StartFTPConfigZip(MainViewModel, cbItemName, SaveDestination.ToString());
                if (!boolResult)
                {
                    strRetMsg = Omniace.Resources.Resource.ConfigFileMakingError + "\n\n";
                }
            }
            else if (info is CsvInfo)
            {
                // Unlike the other branches, the CSV call receives the full zip path rather than
                // the bare save destination.
                boolResult = await MainViewModel.CurrentMainPageVM.Models.CSV.StartFTPCsvDataZip(MainViewModel, cbItemName, SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + info.FolderName + Constant.ZipFileExtension); //保存するパスを変更
                if (!boolResult)
                {
                    strRetMsg = Omniace.Resources.Resource.CSVDataMakingError + "\n\n";
                }
            }
            else
            {
                boolResult = await MainViewModel.CurrentMainPageVM.Models.PDF.StartFTPPdfDataZip(MainViewModel, cbItemName, SaveDestination.ToString());
                if (!boolResult)
                {
                    strRetMsg = Omniace.Resources.Resource.PDFDataCreationError + "\n\n";
                }
            }

            // Each failing branch has set its own error text followed by two line breaks. That
            // text is shown, and the call returns Error before any copy to external media.
            if (!boolResult)
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(strRetMsg, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
                return FTPResultEnum.Error;
            }

            // Copies the zip from LogStorageFolder to the external drive path first. The next line
            // deletes the source, so reversing them would lose the file.
            await MainViewModel.CurrentMainPageVM.Models.PickerControlManage.ExternalMediaDrive.CreateFileAsync(SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + info.FolderName + Constant.ZipFileExtension, await MainViewModel.CurrentMainPageVM.Models.PickerControlManage.LogStorageFolder.GetFileAsync(info.FolderName + Constant.ZipFileExtension)); //保存するパスを変更
            // GetFileAsync is waited on synchronously through Result here, and only DeleteAsync is
            // awaited. The local zip is then gone from LogStorageFolder.
            await MainViewModel.CurrentMainPageVM.Models.PickerControlManage.LogStorageFolder.GetFileAsync(info.FolderName + Constant.ZipFileExtension).AsTask().Result.DeleteAsync();
            return FTPResultEnum.Success;
        }

        /// <summary>
        /// Downloads the single item at info.Path into the outputFolderName subfolder under
        /// ExportResultsFolderName. It shares the overwrite-flag handling with
        /// GetDownloadExistenceName and returns Success, Error or IsDuplicated.
        /// </summary>
        public async Task<FTPResultEnum> FTPDownloadTask(IFileControlDialogsFileInfo info, string outputFolderName)
        {
            bool blnResult = false;
            List<string> cbItemName = new List<string>();

            cbItemName.Add(info.Path);
            //任意のファルダへ画像を保存する
            string strFileName;
            if (info is SimpleRecordDataInfoForList)
            {
                // Record data is named from its timestamp field, so a DateTimeForFileName of A
                // gives A.csv; other kinds keep FolderName as the file name.
                strFileName = ((SimpleRecordDataInfoForList)info).DateTimeForFileName + ".csv";
            }
            else
            {
                strFileName = info.FolderName;
            }

            string strFullPath;
            StorageFile destinationFile;
            if (SaveDestination.IsDebugFolder)
            {
                strFullPath = SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + outputFolderName + @"\" + strFileName;
                // The output subfolder must already exist, since
                // StorageFolder.GetFolderFromPathAsync throws when the path is missing.
                StorageFolder destinationFolder = await StorageFolder.GetFolderFromPathAsync(SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + outputFolderName);
                // OpenIfExists opens an existing file or creates an empty one. Of destinationFile,
                // only its FolderRelativeId is used, in the config branch.
                destinationFile = await destinationFolder.CreateFileAsync(strFileName, CreationCollisionOption.OpenIfExists);
            }
            else
            {
                strFullPath = SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + outputFolderName + @"\" + strFileName;
                StorageFolder destinationFolder = await StorageFolder.GetFolderFromPathAsync(SaveDestination.ToString() + Constant.ExportResultsFolderName + @"\" + outputFolderName);
                destinationFile = await destinationFolder.CreateFileAsync(strFileName, CreationCollisionOption.OpenIfExists);
            }

            if (await ExistsAsync(strFullPath))
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.OverwriteSaveFile, Omniace.Resources.Resource.DoesANameFileAlreadyExistWouldYouLikeToReplaceItWithANewOne, Omniace.Resources.Resource.yes, Omniace.Resources.Resource.no);
                if (SkipDialogMethods.BlnExistenceSkipUseDialog)
                {
                    SkipDialogMethods.BlnExistenceSkipTF = true;
                }
                else
                {
                    Windows.UI.Popups.IUICommand command = await messageDialog.ShowAsyncOpe(this);

                    ExistenceDialog dialog = new ExistenceDialog();

                    // Same "no" test as in GetDownloadExistenceName, here made through ToString on
                    // the command Id instead of a cast.
                    if (command.Id.ToString() == Omniace.Resources.Resource.no)
                    {
                        dialog.IsOverrideFile = false;
                    }
                    else
                    {
                        dialog.IsOverrideFile = true;
                    }

                    if (dialog.IsSkipedDialog == true)
                    {
                        SkipDialogMethods.BlnExistenceSkipUseDialog = true;
                        SkipDialogMethods.BlnExistenceSkipTF = !(command.Id.ToString() == Omniace.Resources.Resource.no);
                    }
                    else
                    {
                        SkipDialogMethods.BlnExistenceSkipUseDialog = false;
                    }
                }

                if (SkipDialogMethods.BlnExistenceSkipTF == false)
                {
                    return FTPResultEnum.IsDuplicated;
                }
            }

            if (info is SimpleRecordDataInfoForList)
            {
                // Record, CSV and PDF items are fetched one by one only when ExeCount is 1. A
                // larger count returns Success without downloading, and the assert fires only in
                // debug builds.
                if (ExeCount == 1)
                {
                    blnResult = await MainViewModel.RecordManager.StartFTPRecordData(cbItemName, SaveDestination.ToString());
                }
                else
                {
                    Debug.Assert(ExeCount <= 1); // 個別の記録データを取得するので、ここに来るはずがない。
                    return FTPResultEnum.Success;
                }
            }
            else if (info is ScreenshotInfo)
            {
                // The screenshot branch shows progress while the transfer runs. The camera bar's
                // maximum is the item count, 1 here since the list holds info.Path alone, and the
                // address bar has a maximum of 2.
                pcbDeviceCamera.IsIndeterminate = false;
                pcbDeviceCamera.Maximum = cbItemName.Count;
                pcbDeviceCamera.Value = 0;
                pcbDeviceCamera.Visibility = Visibility.Visible;

                pcbAddressInfo.IsIndeterminate = false;
                pcbAddressInfo.Maximum = 2;
                pcbAddressInfo.Value = 0;
                pcbAddressInfo.Visibility = Visibility.Visible;

                StackPanelDownLoadInfo.Visibility = Visibility.Visible;
                // The button grid is collapsed during the transfer and restored after it together
                // with the progress elements.
                gdButtonGrid.Visibility = Visibility.Collapsed;
                panel.Visibility = Visibility.Visible;

                blnResult = await MainViewModel.Image.StartFTPScreenShot(MainViewModel, cbItemName, SaveDestination.ToString());
                StackPanelDownLoadInfo.Visibility = Visibility.Collapsed;
                pcbDeviceCamera.Visibility = Visibility.Collapsed;
                pcbAddressInfo.Visibility = Visibility.Collapsed;
                gdButtonGrid.Visibility = Visibility.Visible;
                panel.Visibility = Visibility.Collapsed;
            }
            else if (info is ConfigInfo)
            {
                // The config transfer also receives the FolderRelativeId of the file opened or
                // created above.
                blnResult = await MainViewModel.CurrentMainPageVM.Models.Config.StartFTPConfig(MainViewModel, cbItemName, destinationFile.FolderRelativeId, SaveDestination.ToString());
            }
            else if (info is CsvInfo)
            {
                if (ExeCount == 1)
                {
                    blnResult = await MainViewModel.CurrentMainPageVM.Models.CSV.StartFTPCsvData(MainViewModel, cbItemName, SaveDestination.ToString());
                }
                else
                {
                    Debug.Assert(ExeCount <= 1); // 個別のCSVDataを取得するので、ここに来るはずがない。
                    return FTPResultEnum.Success;
                }
            }
            else
            {
                if (ExeCount == 1)
                {
                    blnResult = await MainViewModel.CurrentMainPageVM.Models.PDF.StartFTPPdfData(MainViewModel, cbItemName, SaveDestination.ToString());
                }
                else
                {
                    Debug.Assert(ExeCount <= 1); // 個別のPdfDataを取得するので、ここに来るはずがない。
                    return FTPResultEnum.Success;
                }
            }

            // Only the result of the chosen transfer decides Success or Error here; the early
            // returns above cover duplicates and counts other than 1.
            return blnResult ? FTPResultEnum.Success : FTPResultEnum.Error;
        }

        /// <summary>
        /// 実行処理 履歴チェック。
        /// </summary>
        /// <returns></returns>
        public async Task<int> RemoveTask()
        {
            // The refresh is started without await, so RefreshDaqInfo_all runs right after it and
            // may overlap its dialogs.
            RefreshDownDaqDataAsync();

            // The boolean from RefreshDaqInfo_all(1) picks between the DeleteProcessingError
            // dialog and the history-deleted dialog.
            bool blnResult = MainViewModel.CurrentMainPageVM.SelectedDevice.RefreshDaqInfo_all(1);

            if (blnResult == false)
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.DeleteProcessingError, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
            }
            else
            {
                // On success cpe runs before the confirmation dialog is shown.
                cpe();
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.TheHistoryHasBeenDeleted, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
            }

            return 0;
        }

        /// <summary>
        /// 実行処理 履歴削除。
        /// </summary>
        /// <returns></returns>
        public async Task<int> AllRemoveTask()
        {
            RefreshDownDaqDataAsync();

            (bool blnResult, string strHDA) = MainViewModel.CurrentMainPageVM.SelectedDevice.DeleteHDALog();

            // DeleteHDALog's success flag alone picks the dialog; the returned text is not shown.
            if (blnResult == false)
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.DeleteProcessingError, Omniace.Resources.Resource.OK); ;
                await messageDialog.ShowAsyncOpe(this);
            }
            else
            {
                // After a successful delete, the cached history data in FileControl.History_DAQ is
                // reset before cpe runs and the confirmation appears.
                FileControl.History_DAQ.Data.Initialize();
                cpe();
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.TheHistoryHasBeenDeleted, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
            }

            return 0;
        }

        /// <summary>
        /// 実行処理 復帰。
        /// </summary>
        /// <returns></returns>
        public async Task<int> RecoveryTask()
        {
            // errMsg is captured by the worker lambda and assigned there, so after the await it
            // holds the message from the transition run.
            string errMsg = string.Empty;

            FileControlSequence.enFileControlSequence retSequence = await Task.Run(() =>
            {
                FileControlSequence.enFileControlSequence enRetSequence;
                (enRetSequence, errMsg) = FileControlDirectorMethods.FileControlSequenceTransionAll(FileControl, FileNameTextBox.Text);
                return enRetSequence;
            });

            switch (retSequence)
            {
                case FileControlSequence.enFileControlSequence.Recovery_Done:
                    {
                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.SelectACheckBoxFor, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
                // Recovery errors arrive as Import_Error. Constant.ErrMsg_Empty maps to the
                // generic Existence text, and any other message is shown as is.
                case FileControlSequence.enFileControlSequence.Import_Error:
                    {
                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(((errMsg == Constant.ErrMsg_Empty) ? Omniace.Resources.Resource.Existence : errMsg), Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;

                default:
                    {
                        // An Export_Doing state ends without a dialog. Recovery_UpdateResults
                        // refreshes device information instead of reporting a cancel.
                        if (FileControl.Sequence == (uint)FileControlSequence.enFileControlSequence.Export_Doing)
                        {
                            break;
                        }
                        else if (FileControl.Sequence == (uint)FileControlSequence.enFileControlSequence.Recovery_UpdateResults)
                        {
                            // 端末情報更新
                            string strRetDeviceInfo = MainViewModel.CurrentMainPageVM.SelectedDevice.DAQCommTCP.SQLDevCommand(MainViewModel.CurrentMainPageVM.SelectedDevice.TCPDeviceInfo);
                            // The UI language chooses the parse culture. A current UI culture of
                            // ja-JP has the two-letter name "ja" and gives ja-JP; de-DE gives
                            // en-US.
                            CultureInfo cultureInfo = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? new CultureInfo("ja-JP") : new CultureInfo("en-US");
                            // Device information read back over TCP is applied with the
                            // RecoverySetting category, then the operation is logged and the TCP
                            // tab selected.
                            MainViewModel.CurrentMainPageVM.SelectedDevice.UpdateDeviceInfoData(strRetDeviceInfo, cultureInfo, DAQGetTCPInfoCategoryFlags.RecoverySetting);

                            // 操作
                            MainViewModel.CurrentMainPageVM.AddUserOperationLogPage3(UserOperationEnum.Recoveres, this.FileNameTextBox.Text);
                            MainViewModel.CurrentMainPageVM.MainViewBasicModel.SelectedTCPCommTab(true);

                            break;
                        }

                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.ProcessingHasBeenCanceled, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// 実行処理 シャットダウン。
        /// </summary>
        /// <returns></returns>
        public async Task ShutdownTask()
        {
            string strRetMsg;
            // FileControl.Sequence is set to Export_Doing before the run, so the transition starts
            // from that state; the log export comes before any shutdown.
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_Doing;
            string TCPDeviceInfo = string.Empty;
            (FileControlSequence.enFileControlSequence retSequence, string strErrMsg) = await Task.Run(() =>
            {
                return FileControlDirectorMethods.FileControlSequenceTransionAll(FileControl, SaveDestination.ToString());
            });

            // When the export fails, the shutdown command is not sent, and the dialog shows
            // CrashErrorLog followed by the error text.
            if (retSequence == FileControlSequence.enFileControlSequence.Export_Error)
            {
                strRetMsg = Omniace.Resources.Resource.CrashErrorLog + strErrMsg;
            }
            else
            {
                TCPDeviceInfo = MainViewModel.CurrentMainPageVM.SelectedDevice.TCPDeviceInfo;
                // The device's reply to SQLDevShutdown is placed between the Shutdown and
                // ThankYouForYourWork texts in the final dialog.
                strRetMsg = MainViewModel.CurrentMainPageVM.SelectedDevice.DAQCommTCP.SQLDevShutdown(TCPDeviceInfo);
                strRetMsg = string.Concat(Omniace.Resources.Resource.Shutdown, strRetMsg, Omniace.Resources.Resource.ThankYouForYourWork);
            }

            MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(strRetMsg, Omniace.Resources.Resource.OK);
            await messageDialog.ShowAsyncOpe(this);
        }

        /// <summary>
        /// 実行処理 アップデートのチェック。
        /// </summary>
        /// <returns></returns>
        public async Task<int> FileUpdateTask()
        {
            // With network configuration selected, the IP address, subnet mask and gateway are
            // checked in that order. Each failing check shows its own dialog, and execution then
            // goes on to the next check and the update run below.
            if (cbxNetworkConfig.IsChecked == true)
            {
                if (CheckIPAddress() == false)
                {
                    MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.IPAddressError, Omniace.Resources.Resource.OK);
                    await messageDialog.ShowAsyncOpe(this);
                }

                if (CheckSubnetMask() == false)
                {
                    MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.SubnetMaskError, Omniace.Resources.Resource.OK);
                    await messageDialog.ShowAsyncOpe(this);
                }

                if (CheckDefaultGateway() == false)
                {
                    MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.NetworkSettingsError, Omniace.Resources.Resource.OK);
                    await messageDialog.ShowAsyncOpe(this);
                }
            }

            (FileControlSequence.enFileControlSequence retSequence, string errMsg) = await Task.Run(() =>
            {
                return FileControlDirectorMethods.FileControlSequenceTransionAll(FileControl, FileNameTextBox.Text);
            });

            switch (retSequence)
            {
                // A completed update clears both stored version strings and logs the file name
                // before telling the user a restart is needed.
                case FileControlSequence.enFileControlSequence.FileUpdateComplete:
                    {
                        MainViewModel.CurrentMainPageVM.FileUpdateGeneralVersion = string.Empty;
                        MainViewModel.CurrentMainPageVM.FileUpdatePatchVersion = string.Empty;
                        MainViewModel.CurrentMainPageVM.AddUserOperationLogPage2(UserOperationEnum.FileUpdate, FileNameTextBox.Text);
                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.RestartRequired, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
                case FileControlSequence.enFileControlSequence.Recovery_NotSelected:
                    {
                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.SelectACheckBoxFor, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
                case FileControlSequence.enFileControlSequence.FileUpdateError:
                    {
                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(errMsg, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
                default:
                    {
                        // While FileControl.Sequence still reads FileUpdate_Doing, the method
                        // returns at once with no cancel dialog.
                        if (FileControl.Sequence == (uint)FileControlSequence.enFileControlSequence.FileUpdate_Doing)
                        {
                            return 0;
                        }

                        MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.ProcessingHasBeenCanceled, Omniace.Resources.Resource.OK);
                        await messageDialog.ShowAsyncOpe(this);
                    }
                    break;
            }
            return 0;
        }

        public async Task ScreenshotPrintTask()
        {
            // Prints the gTarget element. onPrintingCompleted is passed so the end of printing is
            // signalled back.
            PrintHelper printHelper = new PrintHelper(this.gTarget);
            //印刷の終了を知らせるためのonPrintingCompletedを追加
            await printHelper.ShowPrintUIAsyncOpe(onPrintingCompleted);
        }

        public async Task ScreenshotSaveTask()
        {
            // A null Tag means no screenshot is pending, and the method returns without a dialog.
            if (btnSaveScreenshotInDEFAULT.Tag == null)
            {
                return;
            }

            string strMyIPAddress;

            ScreenshotInfo screenshotInf = new ScreenshotInfo();
            (screenshotInf, strMyIPAddress) = (ValueTuple<ScreenshotInfo, string>)btnSaveScreenshotInDEFAULT.Tag;

            // The Tag is cast to a ScreenshotInfo and caller address pair, so any other Tag type
            // throws InvalidCastException. Both parts are passed to the default-folder save.
            SaveScreenshotInDEFAULT(screenshotInf, strMyIPAddress);

            // The dialog shows SaveDestination.Path, SystemFolderName, ScreenshotFolderName, the
            // address from the Tag and Image.FileName, joined with backslashes.
            MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(string.Concat(SaveDestination.Path, Constant.SystemFolderName, @"\", Constant.ScreenshotFolderName, @"\", strMyIPAddress, @"\", MainViewModel.Image.FileName), Omniace.Resources.Resource.OK);
            await messageDialog.ShowAsyncOpe(this);
        }

        /// <summary>
        /// Renders the panel to pixels and encodes them as PNG in memory. It then resizes to at
        /// most 2000 by 2000 and keeps both a Base64 string and the raw bytes on Image before
        /// saving through AddScreenShotFile. Any exception along the way shows ScreenshotSaveNot
        /// instead.
        /// </summary>
        public async Task ScreenshotSaveExternalTask()
        {
            try
            {
                StorageFolder outputFolder;
                RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap();

                // The render target is looked up by the name gTarget and cast to Panel.
                await renderTargetBitmap.RenderAsync(this.gTarget.FindName("gTarget") as Panel);

                MemoryStream memoryStream = new MemoryStream();
                IBuffer pixelBuffer = await renderTargetBitmap.GetPixelsAsync();
                byte[] pixels = pixelBuffer.ToArray();

                BitmapEncoder encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, memoryStream.AsRandomAccessStream());

                // Bgra8 matches the layout GetPixelsAsync returns. Alpha is ignored and the image
                // is tagged at 96 DPI both ways.
                encoder.SetPixelData(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Ignore,
                                     (uint)renderTargetBitmap.PixelWidth,
                                     (uint)renderTargetBitmap.PixelHeight, 96, 96,
                                     pixels);

                await encoder.FlushAsync();
                // The stream must be rewound after encoding, or the decoder would start reading at
                // the end of the PNG data.
                memoryStream.Position = 0;

                // そのままだと画像が見切れるため、最大幅を2000pixcelで再サイズ化
                using (var decodeStream = memoryStream.AsRandomAccessStream())
                {
                    // 画像の情報を取得
                    var decoder = await BitmapDecoder.CreateAsync(decodeStream);

                    // 再サイズ化を1度だけし、複数回Encode出来ないため
                    // スステープ
                    // 1.再サイズ化する
                    // 2.FreeStreamで保存する
                    var reSizeStream = await DecodeHelper.ReSizeImageAsync(decoder, 2000, 2000);
                    // The resize result is flushed before its size is used to allocate the byte
                    // array.
                    await reSizeStream.FlushAsync();

                    // The array is sized to the resized stream, and ReadAsync with Partial fills
                    // it with whatever is available up to that size.
                    byte[] customBase64 = new byte[reSizeStream.Size];
                    await reSizeStream.ReadAsync(customBase64.AsBuffer(), (uint)reSizeStream.Size, InputStreamOptions.Partial);
                    
                    // Base64 turns every 3 bytes into 4 characters, so a 3000-byte PNG becomes a
                    // 4000-character string for the later communication step.
                    string strEncodeBase64 = Convert.ToBase64String(customBase64);

                    // 続く通信部で使うからここでbase64を作っておく。
                    await Task.Run(()=> { MainViewModel.Image.EncodeBase64 = strEncodeBase64; });

                    // メモリストリームを開放する
                    reSizeStream.Dispose();

                    // streamの中からバイト配列(byte[])を参照する
                    MainViewModel.Image.BytesImage = new byte[customBase64.Length];
                    // BytesImage ends up holding the same array as customBase64, the resized PNG
                    // bytes, which AddScreenShotFile then receives.
                    MainViewModel.Image.BytesImage = customBase64;
                }

                // The file name comes from the ScreenShotPng resource; the initial empty
                // folderPath is replaced by the tuple AddScreenShotFile returns.
                string myFilesName = Omniace.Resources.Resource.ScreenShotPng;
                string folderPath = @"";

                (outputFolder, folderPath) = await MainViewModel.AddScreenShotFile(MainViewModel.Image.BytesImage, myFilesName);
                // The success dialog appears only after AddScreenShotFile completes without
                // throwing.
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.ScreenshotSave, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
            }
            catch (Exception e)
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.ScreenshotSaveNot, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
                Debug.WriteLine("Screenshot Failed" + e.Message);
            }
        }

        /// <summary>
        /// The flag only picks the detailed or the plain PDF report. Both get the same
        /// control-device list, data-set and PDF data file names with Reportenum.Log.
        /// </summary>
        public async Task LogExternalTask(bool DetailedReport)
        {
            if (DetailedReport)
            {
                await MainViewModel.DeviceListManager.MakePDFReportInDetail(MainViewModel.CurrentMainPageVM.Models.ControlDevices.ControlDeviceListFileName, MainViewModel.CurrentMainPageVM.Models.ControlDevices.ControlDeviceDataSetFileName, MainViewModel.CurrentMainPageVM.SelectedDevice.PdfInfo.DataFileName, Models.Reportenum.Log);
            }
            else
            {
                await MainViewModel.DeviceListManager.MakePDFReport(MainViewModel.CurrentMainPageVM.Models.ControlDevices.ControlDeviceListFileName, MainViewModel.CurrentMainPageVM.Models.ControlDevices.ControlDeviceDataSetFileName, MainViewModel.CurrentMainPageVM.SelectedDevice.PdfInfo.DataFileName, Models.Reportenum.Log);
            }

            // OutputComplete is shown after either report call has been awaited.
            MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.OutputComplete, Omniace.Resources.Resource.OK);
            await messageDialog.ShowAsyncOpe(this);
        }

        /// <summary>
        /// 上書き処理 実行。
        /// </summary>
        /// <returns></returns>
        private async Task CreateSettingFileOverwriteTask()
        {
            //リセット開始処理
            FileControlSequence.enFileControlSequence retSequence;

            SimpleField data = (SimpleField)FileControl.SetDevDataOverwrite.Data;

            // Advances FileControl by one transition step, unlike the All variant used elsewhere.
            // The parent dialog is then collapsed whatever sequence value came back.
            retSequence = FileControlDirectorMethods.FileControlSequenceTransion(FileControl);

            ((UserControl)ParentDialogs.Dialog).Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 実行処理 設定ファイル作成。
        /// </summary>
        /// <returns></returns>
        private async Task CreateSettingFileTask()
        {
            //作成開始の一連の処理を代理実行
            FileControlSequence.enFileControlSequence retSequence;

            // Same single-step advance as the overwrite handler, followed by collapsing the parent
            // dialog.
            retSequence = FileControlDirectorMethods.FileControlSequenceTransion(FileControl);

            ((UserControl)ParentDialogs.Dialog).Visibility = Visibility.Collapsed;
        }

        private async Task AddCreateSettingFileLogAsync()
        {
            // The downloaded address list of the selected device is cleared before the creation is
            // logged.
            MainViewModel.CurrentMainPageVM.SelectedDevice.DownLoadedIFAddress.Clear();

            // The log text joins the lblByte and Ton resources with the device serial number, the
            // HDA name from uctlSetting and the CreateSettingFile resource.
            MainViewModel.CurrentMainPageVM.AddUserOperationLogDiv(UserOperationEnum.CreateSettingFile, Omniace.Resources.Resource.lblByte + MainViewModel.CurrentMainPageVM.SelectedDevice.SerialNum + Omniace.Resources.Resource.Ton + uctlSetting.TbHDAName.Text + Omniace.Resources.Resource.CreateSettingFile);

            // The dialog tells the user that creation stopped and that the device side may need to
            // be checked by hand.
            MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.CreationStoppedIfStartedOnTheDeviceSidePleaseManuallyCheckTheStatus, Omniace.Resources.Resource.OK);
            await messageDialog.ShowAsyncOpe(this);
        }

        private async Task RefreshDownDaqDataAsync()
        {
            // These asserts check only in debug builds; a release build reaches the null checks
            // below without them.
            Debug.Assert(MainViewModel != null);
            Debug.Assert(FileControl != null);

            // A missing RecordDataPerfVM is reported as an FTP server that is not connected, and
            // nothing is refreshed.
            if (MainViewModel.CurrentMainPageVM.SelectedDevice.RecordDataPerfVM == null)
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.TheFTPServerIsNotConnected, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
                return;
            }

            // A RecordOver status stops the refresh and asks the user to delete data first.
            if (MainViewModel.CurrentMainPageVM.SelectedDevice.RecordDataPerfVM.StatusCategory == CategoryCode.RecordOver)
            {
                MessageDialog messageDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.RecordOverFlow + Omniace.Resources.Resource.NeedDelete, Omniace.Resources.Resource.OK);
                await messageDialog.ShowAsyncOpe(this);
                return;
            }

            // TCPDeviceInfo is read on the UI thread before the worker starts, so the worker gets
            // that string value.
            string TCPDeviceInfo = MainViewModel.CurrentMainPageVM.SelectedDevice.TCPDeviceInfo;

            (bool blnResult, FileControlSequence.enFileControlSequence enResultSeq) = await Task.Run(() =>
            {
                return FileControlDirectorMethods.RefreshDownDaqDataMethods(FileControl, TCPDeviceInfo, MainViewModel.CurrentMainPageVM.SelectedDevice.SelectedDAQType);
            });

            MessageDialog messageDialog2;
            // On success, only Export_Error and Export_NotConnected produce a dialog; other
            // sequence values return silently.
            if (blnResult == true)
            {
                if (enResultSeq == FileControlSequence.enFileControlSequence.Export_Error)
                {
                    messageDialog2 = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.Existence, Omniace.Resources.Resource.OK);
                    await messageDialog2.ShowAsyncOpe(this);
                }
                else if (enResultSeq == FileControlSequence.enFileControlSequence.Export_NotConnected)
                {
                    messageDialog2 = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.TheFTPServerIsNotConnected, Omniace.Resources.Resource.OK);
                    await messageDialog2.ShowAsyncOpe(this);
                }
                return;
            }
            else if (string.IsNullOrEmpty(FileControl.strCurrentRetMsg))
            {
                messageDialog2 = new Windows_Helpers.MessageDialogs(FileControl.strCurrentRetMsg, Omniace.Resources.Resource.OK);
                await messageDialog2.ShowAsyncOpe(this);
                return;
            }

            Windows.UI.Popups.IUICommand command;

            // The continue question offers OK and Cancel. The UpdateErrorMessage dialog that
            // follows is shown whichever button was pressed.
            MessageDialog continueDialog = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.TheLatestInformationCouldNotBeAcquiredIsTheOperationContinued, Omniace.Resources.Resource.OK, Omniace.Resources.Resource.Cancel);
            SkipDialogMethods skipDialogMethods = new SkipDialogMethods();

            skipDialogMethods.blnlatestSkipTF = null;//エラーは無視する
            command = await continueDialog.ShowAsyncOpe(this);

            messageDialog2 = new Windows_Helpers.MessageDialogs(Omniace.Resources.Resource.UpdateErrorMessage, Omniace.Resources.Resource.OK);
            await messageDialog2.ShowAsyncOpe(this);
        }
    }
}
