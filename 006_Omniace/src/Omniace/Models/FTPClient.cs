/*
 * Lists, inspects and downloads files on a device's FTP server for display. Private listing
 * helpers read the server's name or detail listings into FTPItemInfo entries. The public methods
 * first test the connection, then fill or refresh those entries and sort them, and every request
 * goes through FTPConnect with ConnectParam's address and credentials. FTPDownloadFileAsync copies
 * a file, or a folder recursively, into a local StorageFolder, and FTPDownloadInterruption can
 * abort it through the shared InterruptionFlag and DownloadRes fields. The flag stays set until it
 * is passed false again, so it must be cleared before the next download.
 */
using Prism.Mvvm;
using RA3100FileConverterWPF;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.Models
{
    //FTPクラス
    public class FTPClient
    {
        // 表示用データ クラス
        public class FTPItemInfo
        {
            /// <summary>
            /// Raw entry name as the server lists it. Detail listings leave it "" when a line is 39
            /// characters or shorter.
            /// </summary>
            public string ItemName { get; set; } = "";
            /// <summary>
            /// Set only by the detail listing for some folders and by the Get*Info refresh methods;
            /// a plain name listing leaves it false.
            /// </summary>
            public bool Exist { get; set; }
            /// <summary>
            /// Inferred only from the name: a name with no '.' counts as a directory, so an
            /// extension-less file is also marked as one.
            /// </summary>
            public bool IsDirectory { get; set; }
            /// <summary>
            /// Comes from the detail listing's date and time columns, or from RecordHeader.txt for
            /// record folders; otherwise it stays DateTime.MinValue.
            /// </summary>
            public DateTime DateTime { get; set; }
            /// <summary>
            /// Folder path relative to the server root, used to rebuild the item's full URL for
            /// later requests.
            /// </summary>
            public string CurrentURL { get; set; } = "";
            /// <summary>
            /// Text shown to the user; how it is derived depends on which folder the item was
            /// listed from.
            /// </summary>
            public string DisplayName { get; set; } = "";
        }


        // FTP実行結果
        public enum FTPResultEnum
        {
            Success = 0,        // 成功
            ErrNotConnect = 1,  // ERROR : 未接続
            ErrException = 2,   // ERROR : Exception
            /// <summary>
            /// Shares the number 3 with NGDataNotFound, so the two compare equal and a switch on
            /// the value cannot tell them apart.
            /// </summary>
            Interruption = 3,   // 中断
            // The FTP target check's outcomes, numbered as the dialog's connect step reports them
            // (3: FTP failure, 4: firmware too old, 5: the user declined to start the FTP server).
            NGDataNotFound = 3,
            Mismatch = 4,
            TargetExclusion = 5,
        }

        // ComRACentral.MainUnitSendCmdBusyRetry's first result: -1 when its last attempt threw, else
        // 0 with the reply: NAK BSY when the unit stayed busy through the retries, TimeOut when its
        // port did not open (an unreachable unit) or it did not answer.
        public enum ConnectResultEnum
        {
            Success = 0,
            ErrNotConnect = -1,
        }

        // 接続情報クラス
        public class ViewerConnectParameter : BindableBase
        {
            public System.Net.IPAddress IPAddress { get; set; } = System.Net.IPAddress.Parse("192.168.0.1");
            public string UserName { get; set; } = "";
            public string Password { get; set; } = "";
            public int ItemIndex { get; set; } = 0;//0:Camere1, 1:Camere2
            private string _TargetName = "";
            /// <summary>
            /// The only property here that raises a change notification, through
            /// BindableBase.SetProperty, so bound views update only for this one.
            /// </summary>
            public string TargetName
            {
                get { return _TargetName; }
                set { SetProperty(ref _TargetName, value); }
            }
            public bool Authentication { get; set; }
        }

        /// <summary>
        /// Read at the time of each call, so changing it between calls redirects the next request
        /// without reconnecting.
        /// </summary>
        public ViewerConnectParameter ConnectParam = new ViewerConnectParameter();


        /// <summary>
        /// Shared between FTPDownloadInterruption, which sets it, and FTPDownloadFileAsync, which
        /// checks it before starting and again after the response opens.
        /// </summary>
        public bool InterruptionFlag = false;
        /// <summary>
        /// Holds the response of the file currently being downloaded so that
        /// FTPDownloadInterruption can close it; it is null until the first file download starts.
        /// </summary>
        private FtpWebResponse DownloadRes;



        // Connect
        private async Task<FtpWebResponse> FTPConnect(string url, string id, string pwd, string method, Action<FtpWebRequest> action = null)
        {
            // リクエストビルド
            url = url.Replace("#", "%23");
            // '#' was escaped to %23 first; otherwise Uri would read it as the start of a fragment
            // and cut the path there. KeepAlive is turned off after the caller's action runs, so
            // each call opens and closes its own control connection.
            var request = WebRequest.Create(url) as FtpWebRequest;
            request.UseBinary = true;
            request.Method = method;
            // The caller's action runs after these settings, so it can override Method or
            // Credentials but not KeepAlive.
            request.Credentials = new NetworkCredential(id, pwd);

            // リクエスト付加情報登録
            if (action != null) action(request);   // その他

            // リクエストセッティング
            request.KeepAlive = false;

            // Response取得
            return (await request.GetResponseAsync()) as FtpWebResponse;
        }

        // List取得
        private async Task<int> FTPGetItemNameList(string currentURL, List<FTPItemInfo> itemList)
        {
            // Returns 0 on success and -1 on any failure. Entries read before a failure stay in
            // itemList, because nothing is removed on error.
            int result = 0;

            try
            {
                using (var response = await FTPConnect("ftp://" + ConnectParam.IPAddress.ToString() + "/" + currentURL, ConnectParam.UserName, ConnectParam.Password, WebRequestMethods.Ftp.ListDirectory))
                {
                    using (var list = new StreamReader(response.GetResponseStream()))
                    {
                        while (!list.EndOfStream)
                        {
                            var lineStr = list.ReadLine();
                            var item = new FTPItemInfo { ItemName = lineStr, CurrentURL = currentURL };
                            // For "report.pdf" the split gives ["report", "pdf"]: the length is 2,
                            // so it is a file, and in the PDF folder DisplayName becomes "report".
                            // For "a.b.pdf" it becomes "a".
                            var separatedItem = item.ItemName.Split('.');

                            if (separatedItem.Length <= 1)
                            {
                                item.IsDirectory = true;
                            }
                            if (currentURL == Constant.ScreenshotFolderName)
                            {
                                // Screenshot names are parsed as timestamps by DateTimeToString,
                                // so a name in an unexpected form may throw, which the catch turns
                                // into -1.
                                item.DisplayName = DateTimeToString.GetString(item.ItemName, DateTimeToString.DateTimeStrType.WithHyphen, DateTimeToString.DisplayUpTo.Seconds);
                            }
                            if (currentURL == Constant.EnvFolderName)
                            {
                                item.DisplayName = separatedItem[0];
                            }
                            if (currentURL == Constant.CsvFolderName)
                            {
                                item.DisplayName = item.ItemName;
                            }
                            if (currentURL == Constant.PdfFolderName)
                            {
                                item.DisplayName = separatedItem[0];
                            }
                            itemList.Add(item);
                        }
                    }
                }
            }
            catch
            {
                // Swallows every exception, including a connection failure; callers can only see
                // that the result is -1.
                result = -1;
            }

            return result;
        }

        // Detail List取得
        private async Task<int> FTPGetItemDetaList(string currentURL, List<FTPItemInfo> itemList)
        {
            int result = 0;

            try
            {
                // The detail listing is parsed by fixed positions: the date is in space-token 0,
                // the time in token 2, and the name starts at column 39.
                using (var response = await FTPConnect("ftp://" + ConnectParam.IPAddress.ToString() + "/" + currentURL, ConnectParam.UserName, ConnectParam.Password, WebRequestMethods.Ftp.ListDirectoryDetails))
                {
                    using (var list = new StreamReader(response.GetResponseStream()))
                    {
                        while (!list.EndOfStream)
                        {
                            var lineStr = list.ReadLine();
                            var item = new FTPItemInfo { CurrentURL = currentURL };
                            // Split on single spaces keeps empty tokens, so token 2 is the time
                            // only when exactly two spaces follow the date.
                            var separatedItem = lineStr.Split(' ');

                            // Date/Time(検索しやすいように逆順になおして待避しておく)
                            if ((separatedItem.Length > 3) && (currentURL != Constant.RecordFolderName))
                            {
                                // Date token "MM-dd-yy" and time token "hh:mmtt" are joined
                                // without a separator to match the format. Any other layout makes
                                // ParseExact throw and the whole listing returns -1. Record
                                // folders skip this step because their date comes from
                                // RecordHeader.txt.
                                item.DateTime = DateTime.ParseExact(separatedItem[0] + separatedItem[2], "MM-dd-yyhh:mmtt", CultureInfo.InvariantCulture);
                            }
                            // ItemName
                            if (lineStr.Length > 39)
                            {
                                // A line of 39 characters or fewer leaves ItemName as "". That
                                // splits to one element, so the entry is marked as a directory.
                                item.ItemName = lineStr.Substring(39);
                            }
                            var separatedItem2 = item.ItemName.Split('.');

                            if (separatedItem2.Length <= 1)
                            {
                                item.IsDirectory = true;
                            }

                            if (currentURL == Constant.ScreenshotFolderName)
                            {
                                item.DisplayName = DateTimeToString.GetString(item.ItemName, DateTimeToString.DateTimeStrType.WithHyphen, DateTimeToString.DisplayUpTo.Seconds);
                                // Only screenshot, env and PDF entries are marked as existing
                                // here; record and CSV entries keep Exist false until their
                                // Get*Info method runs.
                                item.Exist = true;
                            }
                            if (currentURL == Constant.EnvFolderName)
                            {
                                item.DisplayName = separatedItem2[0];
                                item.Exist = true;
                            }
                            if (currentURL == Constant.PdfFolderName)
                            {
                                item.DisplayName = separatedItem2[0];
                                item.Exist = true;
                            }
                            itemList.Add(item);
                        }
                    }
                }
            }
            catch
            {
                result = -1;
            }

            return result;
        }


        // Connect チェック
        public async Task<bool> FTPCheckConnect(string currentURL)
        {
            // Any exception, such as an unreachable host, bad credentials or a missing path,
            // becomes false. A null currentURL tests the server root.
            try
            {
                string url = "ftp://" + ConnectParam.IPAddress.ToString();
                if (currentURL != null)
                {
                    url += "/" + currentURL;
                }
                // The response is opened and disposed immediately; only its successful arrival
                // matters.
                using (var response = await FTPConnect(url, ConnectParam.UserName, ConnectParam.Password, WebRequestMethods.Ftp.ListDirectory))
                {
                }
            }
            catch
            {
                return false;
            }

            return true;
        }




        // データ取得(列挙)
        public async Task<FTPResultEnum> FTPGetDataList(string currentURL, List<FTPItemInfo> itemList)
        {
            var result = FTPResultEnum.Success;
            // The list is cleared even when the connection check then fails, so callers see an
            // empty list together with ErrNotConnect.
            itemList.Clear();

            if (await FTPCheckConnect(null) == true)
            {
                // The -1 from the listing is not passed on: a failed listing still returns Success
                // with whatever entries were read before the error.
                await FTPGetItemDetaList(currentURL, itemList);

                // 降順にソートをかける
                if ((currentURL == Constant.RecordFolderName) || (currentURL == Constant.ScreenshotFolderName))
                {
                    // Record and screenshot names sort by name, newest first, because their names
                    // begin with the timestamp.
                    itemList.Sort((a, b) => { return b.ItemName.CompareTo(a.ItemName); }); // ファイル名反転
                }
                else
                {
                    // Other folders sort by the parsed DateTime, newest first. Undated entries
                    // keep MinValue and land last.
                    itemList.Sort((a, b) => { return b.DateTime.CompareTo(a.DateTime); }); // 日付反転
                }
            }
            else
            {
                result = FTPResultEnum.ErrNotConnect;
            }

            return result;
        }

        // CSVオブジェクトのRead専用チェック
        public async Task<FTPResultEnum> FTPGetCSVInfo(FTPItemInfo item)
        {
            var result = FTPResultEnum.Success;

            try
            {
                if (await FTPCheckConnect(null) == true)
                {
                    // Items from any other folder are left untouched, and the method still reports
                    // Success.
                    if (item.CurrentURL == Constant.CsvFolderName)
                    {
                        try
                        {
                            List<FTPItemInfo> tempFtpItemList = new();
                            // Re-lists the whole CSV folder and matches item.ItemName exactly and
                            // case-sensitively.
                            await FTPGetItemNameList(item.CurrentURL, tempFtpItemList);
                            item.DisplayName = "";
                            // The fields are reset before the search, so a file that has
                            // disappeared ends with Exist false and an empty DisplayName while the
                            // result is still Success.
                            item.Exist = false;
                            foreach (var csv in tempFtpItemList)
                            {
                                if (csv.ItemName == item.ItemName)
                                {
                                    // CSV entries show the full file name, extension included,
                                    // unlike PDF entries.
                                    item.DisplayName = item.ItemName;
                                    item.Exist = true;
                                    break;
                                }
                            }
                            tempFtpItemList = null;
                        }
                        catch
                        {
                            result = FTPResultEnum.ErrException;
                        }
                    }
                }
                else
                {
                    result = FTPResultEnum.ErrNotConnect;
                }
            }
            catch
            {
                result = FTPResultEnum.ErrException;
            }

            return result;
        }

        // PDFオブジェクトのRead専用チェック
        public async Task<FTPResultEnum> FTPGetPDFInfo(FTPItemInfo item)
        {
            var result = FTPResultEnum.Success;

            try
            {
                if (await FTPCheckConnect(null) == true)
                {
                    if (item.CurrentURL == Constant.PdfFolderName)
                    {
                        try
                        {
                            List<FTPItemInfo> tempFtpItemList = new();
                            // Same search as the CSV check, but a match copies the listing's
                            // DisplayName, which is the name up to its first '.'.
                            await FTPGetItemNameList(item.CurrentURL, tempFtpItemList);
                            item.DisplayName = "";
                            item.Exist = false;
                            foreach (var csv in tempFtpItemList)
                            {
                                if (csv.ItemName == item.ItemName)
                                {
                                    // For "a.b.pdf" this gives "a", as the name listing derives
                                    // it.
                                    item.DisplayName = csv.DisplayName;
                                    item.Exist = true;
                                    break;
                                }
                            }
                            tempFtpItemList = null;
                        }
                        catch
                        {
                            result = FTPResultEnum.ErrException;
                        }
                    }
                }
                else
                {
                    result = FTPResultEnum.ErrNotConnect;
                }
            }
            catch
            {
                result = FTPResultEnum.ErrException;
            }

            return result;
        }

        // Recordオブジェクトのファイル名の変更
        public async Task<FTPResultEnum> FTPGetRecordInfo(FTPItemInfo item)
        {
            var result = FTPResultEnum.Success;

            try
            {
                if (await FTPCheckConnect(null) == true)
                {
                    if (item.CurrentURL == Constant.RecordFolderName)
                    {
                        // ファイルの中からBeginTimeを取り出す(*は置いて来ていることに注意！)
                        item.Exist = true; // 内部ファイル（*RecordMain.BinもしくはRecordMain.Bin）が削除されている場合がある
                        try
                        {
                            // RecordHeader.txt is read from inside the record's own folder. Only
                            // the first line that starts with "RecStartTime=" is used.
                            using (var response = await FTPConnect("ftp://" + ConnectParam.IPAddress.ToString() + "/" + item.CurrentURL + "/" + item.ItemName + "/RecordHeader.txt", ConnectParam.UserName, ConnectParam.Password, WebRequestMethods.Ftp.DownloadFile))
                            {
                                using (var list = new StreamReader(response.GetResponseStream()))
                                {
                                    while (!list.EndOfStream)
                                    {
                                        var lineStr = list.ReadLine();
                                        if (lineStr.StartsWith("RecStartTime="))
                                        {
                                            // 13 is the length of "RecStartTime=". The rest is
                                            // parsed as a delimited date and time, and a parse
                                            // failure lands in the catch below.
                                            item.DateTime = DateTimeToString.GetDateTimeFromWithDelimiter(lineStr.Substring(13));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            item.Exist = false;
                            result = FTPResultEnum.ErrException;
                        }

                        // ユーザ定義のデータ名を取り出す
                        try
                        {
                            // The second read runs even if the first failed. Its own failure
                            // clears DisplayName as well, and both failures report ErrException.
                            using (var response = await FTPConnect("ftp://" + ConnectParam.IPAddress.ToString() + "/" + item.CurrentURL + "/" + item.ItemName + "/GUISettingKirokuFile.ini", ConnectParam.UserName, ConnectParam.Password, WebRequestMethods.Ftp.DownloadFile))
                            {
                                using (var list = new StreamReader(response.GetResponseStream()))
                                {
                                    var name = "";
                                    var isAuto = false;
                                    uint num = 0;
                                    while (!list.EndOfStream)
                                    {
                                        var lineStr = list.ReadLine();
                                        if (lineStr.StartsWith("Name="))
                                        {
                                            // 5 is the length of "Name=". A later Name= line
                                            // before No= overwrites an earlier one.
                                            var separatedStr = lineStr.Substring(5); // "Name="分スキップ
                                            // Unescapes the file's encodings for '#' and ';'. With
                                            // Name=Run\HSH, Auto=True and No=7, DisplayName
                                            // becomes "Run#7".
                                            separatedStr = separatedStr.Replace("\\HSH", "#");
                                            separatedStr = separatedStr.Replace("\\SMCLN", ";");
                                            name = separatedStr; // Nameは""も有る
                                        }
                                        // Only the exact text "True" after "Auto=" enables
                                        // numbering; "true" does not.
                                        if (lineStr.StartsWith("Auto=") && (lineStr.Substring(5) == "True"))
                                        {
                                            isAuto = true;
                                        }
                                        if (lineStr.StartsWith("No="))
                                        {
                                            // Reading stops at No=, so Name= or Auto= lines after
                                            // it are ignored. Text that is not an unsigned integer
                                            // throws and clears DisplayName. If there is no No=
                                            // line, num stays 0 and an auto name ends in "0".
                                            num = Convert.ToUInt32(lineStr.Substring(3)); // "No="分スキップ
                                            break;
                                        }
                                    }
                                    if (isAuto == true)
                                    {
                                        item.DisplayName = name + num.ToString();
                                    }
                                    else
                                    {
                                        item.DisplayName = name;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            item.DisplayName = "";
                            item.Exist = false;
                            result = FTPResultEnum.ErrException;
                        }
                    }
                }
                else
                {
                    result = FTPResultEnum.ErrNotConnect;
                }
            }
            catch
            {
                result = FTPResultEnum.ErrException;
            }

            return result;
        }

        // 区切り文字や相対指定を含まない単一の名前か
        private static bool IsPlainItemName(string name)
        {
            // Rejects empty names, "." and "..", and names with characters invalid in file names,
            // which on Windows include '\' and '/'. A listed name therefore cannot climb out of,
            // or reach below, the local target folder.
            return !string.IsNullOrEmpty(name)
                && name != "."
                && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        //都度.existファイルチェックから変える
        public static async Task<bool> ExistsAsync(string fullPath)
        {
            // Works through the StorageFolder API rather than File.Exists. It returns true for
            // either a file or a folder with that name.
            if (string.IsNullOrWhiteSpace(fullPath))
            {
                return false;
            }

            // For a root such as "C:\" the file-name part is empty, so the check below returns
            // false.
            string folderPath = Path.GetDirectoryName(fullPath);
            string name = Path.GetFileName(fullPath);
            if ((string.IsNullOrWhiteSpace(folderPath)) || (string.IsNullOrWhiteSpace(name)))
            {
                return false;
            }

            try
            {
                var folder = await StorageFolder.GetFolderFromPathAsync(folderPath);
                // TryGetItemAsync yields null when the name is absent. A missing parent folder or
                // denied access throws instead and ends as false.
                return (await folder.TryGetItemAsync(name) != null);
            }
            catch { }

            return false;
        }

        // FTPダウンロード中断
        public async Task FTPDownloadInterruption(bool interruption)
        {
            // 通信があるのでタスクを生成して投げる
            await Task.Run(async () =>
            {
                // フラグレポート
                InterruptionFlag = interruption;
                // The 1 ms delay yields before the close. Closing DownloadRes makes the running
                // CopyToAsync throw, and the download's catch then reports Interruption because
                // the flag is already set. If no download has started, DownloadRes is null and the
                // exception is swallowed.
                try
                {
                    // とりあえず待つ
                    await Task.Delay(1);
                    // 中断なら強制切断
                    if (interruption)
                    {
                        DownloadRes.Close();
                    }
                }
                catch
                {
                }
            });
        }

        // データ ダウンロード
        public async Task<FTPResultEnum> FTPDownloadFileAsync(string CurrentURL, StorageFolder dataFolder, string createFolder)
        {
            var result = FTPResultEnum.Success;

            // The flag is checked at the start of every file and every recursive folder call, so
            // an interruption stops the rest of a folder tree as well.
            await Task.Delay(1);
            if (InterruptionFlag) return FTPResultEnum.Interruption;

            try
            {
                if (await FTPCheckConnect(null) == true)
                {
                    // A path containing '.' anywhere is treated as a file; everything else is
                    // treated as a folder and listed.
                    if (CurrentURL.Split('.').Length > 1)   // "."が含まれている ⇒ ファイル
                    {
                        // Costs three connections per file: the check above, this download, and a
                        // second check after the stream opens.
                        using (var response = await FTPConnect("ftp://" + ConnectParam.IPAddress.ToString() + "/" + CurrentURL, ConnectParam.UserName, ConnectParam.Password, WebRequestMethods.Ftp.DownloadFile))
                        {
                            // ダウンロード準備完了で代入
                            DownloadRes = response;

                            if (InterruptionFlag)
                            {
                                result = FTPResultEnum.Interruption;
                            }
                            else
                            {
                                using (var httpStream = DownloadRes.GetResponseStream())
                                {
                                    //連続処理中にFTPが切断されていたら…？
                                    if (await FTPCheckConnect(null) == true)
                                    {
                                        // 割り込みまたはExceptionを封じる
                                        try
                                        {
                                            // createFolder is the local file name relative to
                                            // dataFolder, and any existing file is replaced.
                                            // Exceptions during the copy, including the one from
                                            // an interrupting close, end here.
                                            using (var destFileStram = await (await dataFolder.CreateFileAsync(createFolder, CreationCollisionOption.ReplaceExisting)).OpenStreamForWriteAsync())
                                            {
                                                await httpStream.CopyToAsync(destFileStram);
                                            }
                                        }
                                        catch
                                        {
                                            // The flag, not the exception type, decides the
                                            // result, so any copy failure after an interruption
                                            // counts as Interruption.
                                            if (InterruptionFlag)
                                            {
                                                result = FTPResultEnum.Interruption;
                                            }
                                            else
                                            {
                                                result = FTPResultEnum.ErrException;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        result = FTPResultEnum.ErrNotConnect;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Folderの場合は, まずLocalにFolderを作成する
                        if (await FTPClient.ExistsAsync(dataFolder.Path + "\\" + createFolder))
                        {
                            // Folder内のファイルを全てDeleteする
                            await (await StorageFolder.GetFolderFromPathAsync(dataFolder.Path + "\\" + createFolder)).DeleteAsync(StorageDeleteOption.PermanentDelete);
                        }
                        // The existing local folder was deleted permanently above, so this create
                        // never finds a conflict and the download starts from an empty folder.
                        await dataFolder.CreateFolderAsync(createFolder);

                        // FTPのFolderに存在するFile/Folderを1, 1ずつ回す 
                        var tempFtpItemList = new List<FTPItemInfo>();
                        // A failed listing sets ErrException, but any entries it read are still
                        // downloaded. A later successful file then overwrites the result with
                        // Success; with no entries, ErrException is returned.
                        if (await FTPGetItemNameList(CurrentURL, tempFtpItemList) != 0)
                        {
                            result = FTPResultEnum.ErrException;
                        }
                        foreach (var NameItem in tempFtpItemList)
                        {
                            // 一覧の名前はフォルダ直下の単一の名前のみ扱う
                            if (!IsPlainItemName(NameItem.ItemName)) continue;
                            // Recurses with the remote path extended by "/" and the local path by
                            // "\". Subfolders take the folder branch and are recreated the same
                            // way.
                            result = await FTPDownloadFileAsync(NameItem.CurrentURL + "/" + NameItem.ItemName, dataFolder, createFolder + "\\" + NameItem.ItemName);
                            // Stops at the first failure or interruption, leaving the files copied
                            // so far in place.
                            if (result != FTPResultEnum.Success) return result;
                        }
                        tempFtpItemList = null;
                    }
                }
                else
                {
                    result = FTPResultEnum.ErrNotConnect;
                }
            }
            catch
            {
                // Covers failures from the local folder calls and the connection, which the inner
                // handlers do not catch.
                result = FTPResultEnum.ErrException;
            }

            return result;
        }
    }
}
