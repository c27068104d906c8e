/*
 * Exports the current settings to a .env file on drive D: by sending two commands to the
 * controller. The result goes to FileControl.Sequence: 51 on success, and 52 on a non-ACK reply or
 * an exception. Record-prohibited for the File target is set to 1 before the commands. The finally
 * block awaits SetCheckRecParam and then sets the flag back to 0.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Models.Constant;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl
    {
        public async Task LoadFileNameAsync()
        {
            try
            {
                // Set first so the flag covers both commands; the finally block clears it even on
                // an early return.
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter
                    (GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                    MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 1));
                CmdResult cmdResult;
                MainViewModel.ConfigFileManage.ConfigListUpdateFlag = true;
                // E30 waits up to 60 s, and a non-ACK reply stops the export before any file work.
                cmdResult = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E30, string.Empty, 60 * 1000);
                if (cmdResult.Ret != CmdResult.Result.ACK)//若接收失敗
                {
                    FileControl.Sequence = 52;
                    return;
                }
                var rootFolder = await StorageFolder.GetFolderFromPathAsync("D:");
                var envFolder = await rootFolder.CreateFolderAsyncRetry(EnvFolderName, Windows.Storage.CreationCollisionOption.OpenIfExists);
                try
                {
                    // Deletes any existing file with the same trimmed name; a missing file throws,
                    // and the empty catch ignores it.
                    var file = await envFolder.GetFileAsync(ViewModel.FileNameString.Trim() + ".env");  // 取得檔案
                    await file.DeleteAsync();
                }
                catch
                { }

                string folderName = ViewModel.FileNameString.Trim();
                // Carets are doubled before the other replacements so that the carets they insert
                // are not doubled again, e.g. a&b^ becomes a^&b^^.
                folderName = folderName.Replace("^", "^^");
                folderName = folderName.Replace("&", "^&");
                folderName = folderName.Replace("`", "``");
                // The target path is the env folder plus the escaped name, and the command waits
                // up to five minutes.
                cmdResult = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E31, "0," + SettingFolder + "," + envFolder.Path + "\\" + folderName + ".env", 5 * 60 * 1000);
                if (cmdResult.Ret != CmdResult.Result.ACK)//若接收失敗
                {
                    FileControl.Sequence = 52;
                    return;
                }

                FileControl.Sequence = 51;
            }
            catch (Exception)
            {
                FileControl.Sequence = 52;
                return;
            }
            finally
            {
                await MainViewModel.SetCheckRecParam();
                MainViewModel.MainControl.ComRACentral.WriteUIFParameter
                    (GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                    MainViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.File, 0));
            }
        }
    }
}
