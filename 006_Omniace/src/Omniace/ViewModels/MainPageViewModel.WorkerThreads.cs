/*
 * Static worker routines for the main page view model: deleting recorded or CSV data, setting the
 * manual data-transfer switch, and saving through SaveForRyakuteki. Each takes its arguments as a
 * string array plus the view model, since it is static and has no instance of its own. Any work
 * that touches dialogs or bound properties is run on the UI dispatcher. After a delete, the shared
 * view-model state is refreshed before the progress dialog closes.
 */
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using Windows.Storage.Pickers;
using Windows.Storage;
using Omniace.UserControls;
using Omniace.Models;
using Windows.Storage.AccessCache;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Media.Capture;
using Windows.Media.MediaProperties;
using Windows.UI.Xaml;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using static Omniace.Models.ComRACentral;
using Windows.UI.Core;
using static Omniace.Models.RecordDataInfo;
using static Omniace.Models.CsvInfo;
using System.Collections.Concurrent;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.Networking.Sockets;
using Windows.Networking;
using Windows.System;
using Windows.Storage.Search;
using Windows.Storage.FileProperties;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Index 0 is the delete kind (0 means recorded data, anything else means CSV), index 1 is
        /// the target count (0 means the whole folder), and index 2 onward holds an optional folder
        /// name.
        /// </summary>
        public static async Task ThreadRecDel(MainPageViewModel viewModel, params string[] paramArray)
        {
            int deleteFlag = 0;
            int targetCount = 0;
            string folderName = string.Empty;
            CmdResult result;

            // With fewer than two parameters the method returns and nothing is deleted. An empty
            // string leaves that value at its default of 0.
            int idxArray = 0;
            if (paramArray.Length <= idxArray)
            {
                return;
            }
            if (paramArray[idxArray] != string.Empty)
            {
                deleteFlag = int.Parse(paramArray[idxArray]);
            }

            idxArray = 1;
            if (paramArray.Length <= idxArray)
            {
                return;
            }
            if (paramArray[idxArray] != string.Empty)
            {
                targetCount = int.Parse(paramArray[idxArray]);
            }

            // If index 2 is absent or empty, folderName stays empty, so a non-zero target count
            // removes the base folder path itself.
            idxArray = 2;
            if (paramArray.Length > idxArray && paramArray[idxArray] != string.Empty)
            {
                // フォルダ名は STX ～ ETX で囲まれている
                if (paramArray[idxArray][0] != '\x02')
                {
                    return;
                }
                bool found = false;
                // The name may contain commas that split it across several array elements, so the
                // elements are joined back up until the ETX character. For example, "\x02ab" and
                // "cd\x03" rebuild to "\x02ab,cd\x03".
                for (int i = idxArray; i < paramArray.Length; i++)
                {
                    for (int j = 0; j < paramArray[i].Length; j++)
                    {
                        folderName = folderName + paramArray[i][j].ToString();
                        if (paramArray[i][j] == '\x03')
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                    // The comma is re-added only between elements. It is skipped once ETX is
                    // found, and any characters after ETX in that element are dropped.
                    folderName = folderName + ",";
                }
                if (!found)
                {
                    return;
                }
                // This strips the leading STX and trailing ETX, which turns "\x02ab,cd\x03" into
                // "ab,cd".
                folderName = folderName.Substring(1, folderName.Length - 2);
            }

            // Both branches run on the UI thread so the progress dialog can be opened and closed
            // around the asynchronous delete and refresh.
            if (deleteFlag == 0)
            {
                await viewModel.Dispatcher.RunTaskAsync(async () =>
                {
                    UctlMessageDialogBox messageDialogBox = new UctlMessageDialogBox();
                    messageDialogBox.Initialize(viewModel);
                    messageDialogBox.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("RecordedData"), ResourceLoader.GetForViewIndependentUse().GetString("Deleting"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                    if (targetCount == 0)
                    {
                        // SelectedFolderがルート意外の場合、ルートへ変更する
                        if (viewModel.RecDataSelectedFolderName != string.Empty)
                        {
                            await viewModel.SetRecDataSelectedFolderName(string.Empty, false);
                        }
                        var info = new RecordDataInfo();
                        info.Path = "D:\\Record";
                        result = await info.Remove(viewModel);    // ファイル削除

                        // This is done only in MFG control mode. E28 is sent with the arguments
                        // 60000, 10 and 1000, and any result other than ACK is only written to the
                        // error file.
                        if (viewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == Models.RA3100RecordParameter.ControlModeEnum.MFG)
                        {
                            var commandCode = CommandCode.E28;
                            // N462181:フォルダが作れない障害対策 レスポンス返ってこない場合は10回ほどResendする
                            result = await viewModel.MainControl.ComRACentral.SendCmdRetRetry(commandCode, "", 60000, 10, 1000);
                            if (result.Ret != CmdResult.Result.ACK)
                            {
                                await UIErrorFile.OutputText("Failed to make record folder.");
                            }
                        }
                    }
                    else
                    {
                        var info = new RecordDataInfo();
                        info.Path = Constant.RecordFolder + folderName;
                        result = await info.Remove(viewModel);    // ファイル削除
                    }

                    // Setting this flag before UpdateRecordDataInfos marks the folder contents as
                    // changed, so the refresh reflects the deletion.
                    viewModel.folderchanged = true;
                    await viewModel.UpdateRecordDataInfos(true);
                    await viewModel.SetCheckRecParam();
                    messageDialogBox.CloseDialog();
                }, CoreDispatcherPriority.Normal);
            }
            else
            {
                await viewModel.Dispatcher.RunTaskAsync(async () =>
                {
                    UctlMessageDialogBox messageDialogBox = new UctlMessageDialogBox();
                    messageDialogBox.Initialize(viewModel);
                    messageDialogBox.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("CsvData"), ResourceLoader.GetForViewIndependentUse().GetString("Deleting"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                    var info = new CsvInfo();
                    // As with recorded data, a target count of 0 removes the whole CSV folder, and
                    // otherwise only the named subfolder.
                    if (targetCount == 0)
                    {
                        info.Path = Constant.CsvFolder;
                    }
                    else
                    {
                        info.Path = Constant.CsvFolder + folderName;
                    }

                    result = await info.Remove(viewModel);    // ファイル削除
                    // If the CSV management view model exists, its list is refreshed now.
                    // Otherwise the flag marks the list for a later update.
                    if (viewModel.CsvFileManage.csvManageViewModel != null)
                    {
                        await viewModel.CsvFileManage.csvManageViewModel.UpdateCsvInfos(true);
                    }
                    else
                    {
                        viewModel.CsvFileManage.CsvListUpdateFlag = true;
                    }
                    await viewModel.SetCheckRecParam();
                    messageDialogBox.CloseDialog();
                }, CoreDispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Index 0 is parsed as an integer, where 0 gives false and any other value gives true, so
        /// "2" turns manual control on. The property is set on the dispatcher thread.
        /// </summary>
        public static async Task ThreadDataTransferManualControl(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            if (paramArray.Length < 1)
            {
                return;
            }
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int arrayNo = 0;
                if (paramArray.Length <= arrayNo)
                {
                    return;
                }
                // An empty first parameter leaves DataTransferManualControl unchanged.
                if (paramArray[arrayNo] != string.Empty)
                {
                    viewModel.DataTransferManualControl = Convert.ToBoolean(int.Parse(paramArray[arrayNo]));
                }
            });
        }

        /// <summary>
        /// Awaits the view model's SaveForRyakuteki so the caller can sequence this routine the
        /// same way as the other worker routines.
        /// </summary>
        public static async Task ThreadSaveFileToSettingFolder(MainPageViewModel viewModel)
        {
            await viewModel.SaveForRyakuteki();
        }
    }
}
