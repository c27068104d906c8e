/*
 * Copies a file or folder from an FTP location into the local data folder, and checks beforehand
 * that the source item exists. checkFileExistence picks a branch by the type of the first entry in
 * RecordDataInfos. For records, CSV and PDF entries it queries the FTP client, and it leaves a
 * localized description in ExistenceName. WindowsFileCopy downloads the item, then asks a command
 * service on the loopback address to run an encoded PowerShell script. That script resets the
 * copy's write time to the date carried by the item, and the partial copy is deleted on any
 * failure. The static helpers build that command line, and checkDir tests whether a local path
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.System;
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Omniace.Models;
using static Omniace.Models.FTPClient;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Graphics.Imaging;
using Windows.ApplicationModel.Resources;
using static Omniace.Models.ComRACentral;
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Reflection.Metadata;

// https://go.microsoft.com/fwlink/?LinkId=234236 を参照して、ユーザー コントロールのアイテム テンプレートについて説明してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl
    {
        /// <summary>
        /// 対象フォルダxファイルが存在するか
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public async Task<FTPResultEnum> checkFileExistence(IFileControlDialogsFileInfo info)
        {
            // Starts as Success so that screenshot and config entries, which need no server query,
            // fall through and return Success.
            FTPResultEnum result = FTPResultEnum.Success;
            //ダウンロード元にファイルが存在しているか確認、存在する場合はファイル名を取得する
            if (RecordDataInfos[0] is SimpleRecordDataInfoForList)
            {
                // The query item is built from the entry's Path and FolderName; on success the FTP
                // call fills DisplayName, and DateTime for records.
                FTPItemInfo info2 = new FTPItemInfo();
                info2.CurrentURL = info.Path;
                info2.ItemName = info.FolderName;
                result = await MainViewModel.FTPClient.FTPGetRecordInfo(info2);
                switch (result)
                {
                    case FTPResultEnum.Success:
                        // The record time becomes a 14-digit yyyyMMddHHmmss string, which
                        // DateTimeToString renders up to seconds; each line starts with a
                        // full-width space.
                        ExistenceName =
                            $"　{ResourceLoader.GetForViewIndependentUse().GetString("RecordDataName__") + " : " + info2.DisplayName}\r\n" +
                            $"　{ResourceLoader.GetForViewIndependentUse().GetString("RecordDataDateTime_") + " : " + DateTimeToString.GetString(info2.DateTime.ToString("yyyyMMddHHmmss"), DateTimeToString.DateTimeStrType.NumOnly, DateTimeToString.DisplayUpTo.Seconds) + " "}";
                        break;
                    default:
                        // Any failure is returned at once and leaves ExistenceName unchanged.
                        return result;
                }
            }
            // The branch is chosen by the type of RecordDataInfos[0] but the cast is applied to
            // info, so both must be the same kind of entry.
            if (RecordDataInfos[0] is ScreenshotInfo)
            {
                ScreenshotInfo info3 = (ScreenshotInfo)info;
                ExistenceName =
                    $"　{ResourceLoader.GetForViewIndependentUse().GetString("Date_") + " : " + info3.Name}";
            }
            if (RecordDataInfos[0] is ConfigInfo)
            {
                ConfigInfo info4 = (ConfigInfo)info;
                ExistenceName =
                    $"　{ResourceLoader.GetForViewIndependentUse().GetString("File_") + " : " + info4.Name}";
            }
            // CSV entries are looked up with FTPGetCSVInfo and labelled as a folder.
            if (RecordDataInfos[0] is CsvInfo)
            {
                FTPItemInfo info2 = new FTPItemInfo();
                info2.CurrentURL = info.Path;
                info2.ItemName = info.FolderName;
                result = await MainViewModel.FTPClient.FTPGetCSVInfo(info2);
                switch (result)
                {
                    case FTPResultEnum.Success:
                        ExistenceName =
                           $"　{ResourceLoader.GetForViewIndependentUse().GetString("FolderName_") + " : " + info2.DisplayName}";
                        break;
                    default:
                        return result;
                }
            }
            // PDF entries use the same query shape with FTPGetPDFInfo and the File_ label.
            if (RecordDataInfos[0] is PdfInfo)
            {
                FTPItemInfo info2 = new FTPItemInfo();
                info2.CurrentURL = info.Path;
                info2.ItemName = info.FolderName;
                result = await MainViewModel.FTPClient.FTPGetPDFInfo(info2);
                switch (result)
                {
                    case FTPResultEnum.Success:
                        ExistenceName =
                            $"　{ResourceLoader.GetForViewIndependentUse().GetString("File_") + " : " + info2.DisplayName}";
                        break;
                    default:
                        return result;
                }
            }
            return result;
        }

        /// <summary>
        /// data → local
        /// </summary>
        /// <param name="info"></param>
        /// <param name="outputFolderName"></param>
        /// <returns></returns>
        public async Task<FTPResultEnum> WindowsFileCopy(IFileControlDialogsFileInfo info, string outputFolderName)
        {
            // Set whenever the local copy must be removed: a failed download, a command not
            // answered with ACK, or an exception.
            bool isPerformFileCopy = false;
            FTPResultEnum result;
            //LocalFileからDataFolderへ同名のファイル・フォルダがあるか確認する。
            if (await MainViewModel.FTPClient.FTPCheckConnect(info.Path + "/" + info.FolderName))
            {
                //ダウンロード行う   info.pathはLocalFile
                result = await MainViewModel.FTPClient.FTPDownloadFileAsync(info.Path + "/" + info.FolderName, MainViewModel.DataFolder, outputFolderName + "\\" + info.FolderName);
                switch (result)
                {
                    case FTPResultEnum.Success:
                        try
                        {
                            // Placeholder that is replaced by the reply of each command sent
                            // below.
                            CmdResult cmd = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);
                            // Commands go to a service on this machine (loopback) on the viewer
                            // command port.
                            byte[] localhostIp = { 127, 0, 0, 1 };
                            IPAddress ipaddress = new IPAddress(localhostIp);
                            // Stays at default(DateTime) unless a type branch below fills it;
                            // records and screenshots are parsed to seconds, config, CSV and PDF
                            // entries only to minutes.
                            DateTime StartDate = new DateTime();
                            if (info is SimpleRecordDataInfoForList)
                            {
                                var record = info as SimpleRecordDataInfoForList;
                                StartDate = DateTimeToString.StringtoDateTime(record.DateTimeForView, DateTimeToString.DisplayUpTo.Seconds);
                            }
                            if (info is ScreenshotInfo)
                            {
                                var screen = info as ScreenshotInfo;
                                StartDate = DateTimeToString.StringtoDateTime(screen.Name, DateTimeToString.DisplayUpTo.Seconds);
                            }
                            if (info is ConfigInfo)
                            {
                                var color = info as ConfigInfo;
                                StartDate = DateTimeToString.StringtoDateTime(color.Created, DateTimeToString.DisplayUpTo.Minutes);
                            }
                            if (info is CsvInfo)
                            {
                                var csv = info as CsvInfo;
                                StartDate = DateTimeToString.StringtoDateTime(csv.Created, DateTimeToString.DisplayUpTo.Minutes);
                            }
                            if (info is PdfInfo)
                            {
                                var pdf = info as PdfInfo;
                                StartDate = DateTimeToString.StringtoDateTime(pdf.Created, DateTimeToString.DisplayUpTo.Minutes);
                            }
                            // Comparing against the default value's text skips stamping when no
                            // date was obtained, so such an item keeps the download's write time.
                            if (StartDate.ToString("yyyy-MM-dd HH:mm:ss") != "0001-01-01 00:00:00")
                            {
                                // Quoted as a PowerShell single-quoted literal so spaces and quote
                                // characters in the path survive, e.g. C:\d\it's becomes
                                // 'C:\d\it''s'.
                                string targetPath = ToPowerShellLiteral($@"{MainViewModel.DataFolder.Path}\{outputFolderName}\{info.FolderName}");
                                // Sets LastWriteTime on the downloaded item itself; Item2 of the
                                // returned tuple is the command result, and only ACK counts as
                                // success.
                                cmd = (await MainViewModel.MainControl.ComRACentral.MainUnitSendCmdBusyRetry(Omniace.Models.Constant.ViewerCmdPortNumber, ipaddress, CommandCode.V01, ToPowerShellCommandLine($"(Get-Item -LiteralPath {targetPath}).LastWriteTime = Get-Date '{StartDate.ToString("yyyy-MM-dd HH:mm:ss")}'"))).Item2;
                                if (cmd.Ret != CmdResult.Result.ACK)
                                {
                                    isPerformFileCopy = true;
                                    result = FTPResultEnum.ErrException;
                                }
                                else
                                {
                                    // A name with no dot ("logs" splits into one part) is treated
                                    // as a folder, so every item inside is stamped too; "a.pdf"
                                    // splits into two parts and counts as a file.
                                    if (info.FolderName.Split(".").Length <= 1)
                                    {
                                        // Braces are doubled because this is an interpolated C#
                                        // string; PowerShell receives a single-braced script
                                        // block.
                                        cmd = (await MainViewModel.MainControl.ComRACentral.MainUnitSendCmdBusyRetry(Omniace.Models.Constant.ViewerCmdPortNumber, ipaddress, CommandCode.V01, ToPowerShellCommandLine($"Get-ChildItem -LiteralPath {targetPath} -Recurse | ForEach-Object {{ $_.LastWriteTime = '{StartDate.ToString("yyyy-MM-dd HH:mm:ss")}' }}"))).Item2;
                                        if (cmd.Ret != CmdResult.Result.ACK)
                                        {
                                            isPerformFileCopy = true;
                                            result = FTPResultEnum.ErrException;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Any exception while parsing or sending is reported as ErrException
                            // and triggers removal of the copy.
                            isPerformFileCopy = true;
                            result = FTPResultEnum.ErrException;
                        }
                        break;
                    default:
                        // The download failed; its own result is returned after the cleanup below.
                        isPerformFileCopy = true;
                        break;
                }
            }
            else
            {
                // Without a connection nothing was downloaded, so nothing needs removing.
                return FTPResultEnum.ErrNotConnect;
            }
            if (isPerformFileCopy)
            {
                //失敗したら作成したものを削除する
                try
                {
                    // The same dot rule decides whether a folder or a file is deleted.
                    if (info.FolderName.Split(".").Length <= 1)
                    {
                        // PermanentDelete bypasses the recycle bin.
                        var Folder = await StorageFolder.GetFolderFromPathAsync(MainViewModel.DataFolder.Path + "\\" + outputFolderName + "\\" + info.FolderName);
                        await Folder.DeleteAsync(StorageDeleteOption.PermanentDelete);
                    }
                    else
                    {
                        var File = await StorageFile.GetFileFromPathAsync(MainViewModel.DataFolder.Path + "\\" + outputFolderName + "\\" + info.FolderName);
                        await File.DeleteAsync(StorageDeleteOption.PermanentDelete);
                    }
                }
                catch
                {
                }
                // Errors from the delete itself are ignored, e.g. when the download left nothing
                // behind, and the earlier failure code is returned.
                return result;
            }
            return FTPResultEnum.Success;
        }

        /// <summary>
        /// Wraps the value in single quotes and doubles each single-quote character, including the
        /// curly variants PowerShell also treats as quotes. Doubling is the only escape inside a
        /// single-quoted PowerShell string.
        /// </summary>
        private static string ToPowerShellLiteral(string value)
        {
            var sb = new System.Text.StringBuilder("'");
            foreach (char c in value)
            {
                if (c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B')
                {
                    sb.Append(c);
                }
                sb.Append(c);
            }
            return sb.Append('\'').ToString();
        }

        private static string ToPowerShellCommandLine(string script)
        {
            // -EncodedCommand expects Base64 of UTF-16LE text, which Encoding.Unicode produces, so
            // the script needs no quoting on the command line.
            return "powershell -NoProfile -EncodedCommand " + Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(script));
        }

        /// <summary>
        /// Returns true only when the item named by the last path part exists in its parent folder.
        /// </summary>
        private async Task<bool> checkDir(string fullPath)
        {
            if (string.IsNullOrWhiteSpace(fullPath)) return false;
            var folder = Path.GetDirectoryName(fullPath);
            var file = Path.GetFileName(fullPath);
            // A path with no parent or no name part, such as a drive root, yields false before any
            // storage call.
            if (string.IsNullOrWhiteSpace(folder) || string.IsNullOrWhiteSpace(file)) return false;

            try
            {
                var stFolder = await StorageFolder.GetFolderFromPathAsync(folder);
                // TryGetItemAsync returns null for a missing item instead of throwing; other
                // storage errors land in the catch and also yield false.
                var info = await stFolder.TryGetItemAsync(file);
                return info != null;
            }
            catch
            {
                return false;
            }
        }
    }
}
