/*
 * Saves the connection-target list to an INI-style text file and restores it from that file, and
 * writes the full set of monitor settings files into SettingFolder. SaveBandFilesAsync writes a
 * [SelectTarget] section holding the selected index, then one [TargetN] section per list entry,
 * numbered from 1. Restore reads back the same section and key names into the existing entries and
 * then reselects the target. SaveGUIMonitorFileAsync first writes zero to RecordStatus, then
 * awaits each settings save in turn, and finally sends an F03 command for each UiError temporary
 * file in the log folder.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using System.Net;
using static Omniace.Models.FTPClient;
using Omniace.Converters;
using Windows.UI.Notifications;
using static Omniace.Models.Constant.GBMStructure;
using Windows.Storage.Search;
using System.Linq;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Any exception, including one from creating or opening the file, is swallowed, so a
        /// failed save gives the caller no sign.
        /// </summary>
        private async Task SaveBandFilesAsync(StorageFolder folderPath)
        {
            try
            {
                StringBuilder strbld = new StringBuilder();

                strbld.Append($"[SelectTarget]\n");
                strbld.Append($"SelectIndex={ConnectionTarget.ItemIndex}\n");

                for (int i = 0; i < ConnectionTargetList.Count; i++)
                {
                    // Section numbers are offset by one, so list index 0 is written as [Target1];
                    // Restore reads using the same numbering.
                    strbld.Append($"[Target{i + 1}]\n");
                    strbld.Append($"TargetName={ConnectionTargetList[i].TargetName}\n");
                    strbld.Append($"IPAddress={ConnectionTargetList[i].IPAddress.ToString()}\n");
                    strbld.Append($"Authentication={ConnectionTargetList[i].Authentication}\n");
                    strbld.Append($"UserName={ConnectionTargetList[i].UserName}\n");
                    strbld.Append($"Password={ConnectionTargetList[i].Password}\n");
                }

                // ReplaceExisting overwrites the whole file, so if an earlier save had a longer
                // list, none of its extra sections are left behind.
                var file = await folderPath.CreateFileAsyncRetry("GUISettingViewer.ini", CreationCollisionOption.ReplaceExisting);

                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

                using (var stream = await file.OpenStreamForWriteAsync())
                {
                    using (StreamWriter sw = new StreamWriter(stream, System.Text.Encoding.UTF8))
                    {
                        // WriteLineAsync adds a newline after text that already ends in "\n", so
                        // the file ends with an empty line.
                        await sw.WriteLineAsync(strbld.ToString());
                    }
                }
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// Only entries already in ConnectionTargetList are overwritten; none are added or removed.
        /// If no setting file is returned, nothing changes.
        /// </summary>
        public async Task Restore(StorageFolder folderPath, StorageFolder secondFolderPath)
        {
            try
            {
                // GUISettingViewerファイルを開く
                var (setting, res) = await Utility.OpenSettingFile("GUISettingViewer.ini", folderPath, secondFolderPath);
                if (setting != null)
                {
                    for (int i = 0; i < ConnectionTargetList.Count; i++)
                    {
                        // A missing key falls back to a default, for example "Target 2" when i is
                        // 1.
                        ConnectionTargetList[i].TargetName = setting.GetProfileStringValue($"Target{i + 1}", "TargetName", $"Target {i + 1}");
                        // IPAddress.Parse throws on a malformed stored address. The catch below
                        // then ends the loop early, so earlier entries keep their restored values
                        // while later entries and the selection stay as they were.
                        ConnectionTargetList[i].IPAddress = IPAddress.Parse(setting.GetProfileStringValue($"Target{i + 1}", "IPAddress", "192.168.0.1"));
                        ConnectionTargetList[i].Authentication = setting.GetProfileBoolValue($"Target{i + 1}", "Authentication", false);
                        ConnectionTargetList[i].UserName = setting.GetProfileStringValue($"Target{i + 1}", "UserName", "");
                        ConnectionTargetList[i].Password = setting.GetProfileStringValue($"Target{i + 1}", "Password", "");
                    }
                    // The stored index is used directly as the list position, and it defaults to
                    // 0, which selects Target1.
                    ConnectionTarget = ConnectionTargetList[setting.GetProfileIntValue($"SelectTarget", "SelectIndex", 0)];
                }

            }
            catch
            {
                // 何もしない
            }
        }

        public async Task SaveGUIMonitorFileAsync()
        {
            // RecordStatus is set to zero before any settings file is written.
            MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordStatus, (long)0);

            await SaveGUIMonitorFile();

            await SaveGUISettingPrintFile(SettingFolder, 1);

            await SaveGUISettingDisplayFile(SettingFolder);

            // SaveGUISettingKiroku is checked for null and is only invoked when it has been set.
            if (SaveGUISettingKiroku != null)
            {
                await SaveGUISettingKiroku(SettingFolder, 1);
            }

            // These three saves each have their own catch, so a failure in one does not stop the
            // saves that follow. The other saves are not wrapped, so an exception from any of them
            // ends the method before the UiError step.
            try
            {
                await MainControl.RA3100.SaveGUIModuleParameterFile(SettingFolder);
            }
            catch
            {
                // 何もしない
            }

            try
            {
                await XyBase.SaveSettingFile(SettingFolder, 1);
            }
            catch
            {
                // 何もしない
            }

            try
            {
                await FFT.SaveSettingFile(SettingFolder, 1);
            }
            catch
            {
                // 何もしない
            }

            await GraphSetting_Monitor.SaveSettingFile(SettingFolder);
            await ScaleSetting_Monitor.SaveSettingFile(SettingFolder);

            await MainControl.RA3100.RA3100Server.SaveSettingFile(SettingFolder);

            await SaveGUISettingOtherFile(SettingFolder, 1);

            await SaveGUISettingCommunicationFile(SettingFolder);

            await SaveGUIUnitOterFile(SettingFolder);

            await DigitalView_Monitor.SaveSettingFile(SettingFolder);

            // UiErrorファイルの削除依頼
            StorageFolder rootFolder = await StorageFolder.GetFolderFromPathAsync("C:\\Vendor\\RA\\Log");
            // The query keeps only files with a .TMP extension, ordered by name.
            IReadOnlyList<StorageFile> files = await rootFolder.CreateFileQueryWithOptions(new QueryOptions(CommonFileQuery.OrderByName, new[] { ".TMP" })).GetFilesAsync();

            foreach (StorageFile file in files)
            {
                if (file.Name.StartsWith("UiError"))
                {
                    // Each matching file's full path is sent one at a time, and each send is
                    // awaited before the next.
                    int iRet = await MainControl.ComRACentral.SendCmd(CommandCode.F03, file.Path);
                }
            }

        }
    }
}
