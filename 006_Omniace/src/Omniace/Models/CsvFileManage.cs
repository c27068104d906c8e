/*
 * Keeps paged lists of CSV registration entries from three sources: subfolders of the CSV folder
 * under the view model's data folder, subfolders of an export folder on a storage device, and the
 * view model's FTP CSV data list. Each refresh gets a total count, derives the page count,
 * corrects the page number, builds up to one page of CsvInfo objects, carries over Checked flags
 * from the previous list, and then stores the new page number and list. The count and page-number
 * setters rebuild a "first - last" range string for the page on screen. Refreshes poll the stop
 * flags between awaits and return null when one is set. GetCsvList is the shared static folder
 * query, and GetAllCsvInfos uses its -100 page sentinel to read every folder at once.
 */
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Search;

namespace Omniace.Models
{
    #region # CSV登録情報管理
    /// <summary>
    /// CSV登録情報管理
    /// </summary>
    public class CsvFileManage
    {
        #region " メンバ変数 "

        /// <summary> ページ番号 </summary>
        private int _PageNo = 1;

        /// <summary> CSV登録情報一覧に表示された対象ページ内容 </summary>
        private string _LoadedCsvRange = string.Empty;

        /// <summary> メディアCSV登録情報一覧に表示された対象ページ番号 </summary>
        private int _MediaPageNo = 1;

        /// <summary> メディアCSV登録情報一覧に表示された対象ページ内容 </summary>
        private string _LoadedMediaCsvRange = string.Empty;
        #endregion

        /// <summary>
        /// Supplies DataFolder, FTPClient, FTPCSVDataList and MainControl to the methods below.
        /// </summary>
        MainPageViewModel ViewModel;

        public CsvFileManage(MainPageViewModel viewModel)
        {
            this.ViewModel = viewModel;
        }

        public UctlSettingCsvManageViewModel csvManageViewModel { get; set; }

        /// <summary> 実行中:CSV登録情報一覧更新処理 </summary>
        public bool UpdatingCsvInfos { get; set; }

        /// <summary> 要求:CSV登録情報一覧更新処理中止 </summary>
        public bool StopUpdateCsvInfos { get; set; }

        /// <summary> 更新中:CSV登録情報一覧更新処理 </summary>
        public bool WaitingUpdateCsvInfos { get; set; }

        /// <summary> 実行中:メディアCSV登録情報一覧更新処理 </summary>
        public bool UpdatingMediaCsvInfos { get; set; }

        /// <summary> 要求:メディアCSV登録情報一覧更新処理中止 </summary>
        public bool StopUpdateMediaCsvInfos { get; set; }

        /// <summary> 更新中:メディアCSV登録情報一覧更新処理 </summary>
        public bool WaitingUpdateMediaCsvInfos { get; set; }

        #region リストアイテム数
        /// <summary> CSV登録情報数 </summary>
        private int _CsvCount;
        /// <summary>
        /// The setter has no equality check, unlike MediaCsvCount. Every assignment, even of the
        /// same value, rebuilds LoadedCsvRange and, in standalone mode, sends the count out again.
        /// </summary>
        public int CsvCount
        {
            get { return _CsvCount; }
            set
            {
                // In standalone mode the count is written to the CSVItems UIF parameter as an
                // Int64 before the field is stored.
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                {
                    this.ViewModel.MainControl.ComRACentral.WriteUIFParameter(
                        Constant.GBMStructure.GBMUIFParameter.CSVItems, Convert.ToInt64(value));
                }
                _CsvCount = value;
                // The range also depends on PageNo, so it is rebuilt with whatever page number is
                // current at this moment.
                this.UpdateLoadedCsvRange();
            }
        }

        /// <summary> メディアCSV登録情報数 </summary>
        private int _MediaCsvCount;
        public int MediaCsvCount
        {
            get { return _MediaCsvCount; }
            set
            {
                // The range string is rebuilt only when the count actually changes.
                if (_MediaCsvCount != value)
                {
                    _MediaCsvCount = value;
                    this.UpdateLoadedMediaCsvRange();
                }
            }
        }
        #endregion

        #region ページング
        /// <summary> CSV登録情報一覧 </summary>
        public ObservableCollection<CsvInfo> CsvInfos { get; set; }

        /// <summary> ページ番号 </summary>
        public int PageNo
        {
            get
            {
                return _PageNo;
            }
            set
            {
                // The value is clamped to 1..PageCount. For example, with PageCount 3, setting 0
                // gives 1, 5 gives 3, and 2 stays 2. With PageCount 0 every value becomes 1.
                // Because the clamp reads PageCount, the refresh methods assign PageCount before
                // PageNo.
                if (value < 1 || this.PageCount < 1)
                {
                    value = 1;
                }
                else if (this.PageCount < value)
                {
                    value = this.PageCount;
                }
                // The range is rebuilt only when the clamped value differs from the stored one.
                if (_PageNo != value)
                {
                    _PageNo = value;
                    this.UpdateLoadedCsvRange();
                }
            }
        }

        /// <summary> ページ数 </summary>
        private int _PageCount;
        public int PageCount
        {
            // The setter does not re-clamp PageNo or rebuild the range, so a later PageNo
            // assignment is needed for either to happen.
            get { return _PageCount; }
            set { _PageCount = value; }
        }

        /// <summary> CSV登録情報一覧に表示された対象ページ内容 </summary>

        public string LoadedCsvRange
        {
            get { return _LoadedCsvRange; }
            set { _LoadedCsvRange = value; }
        }

        /// <summary> CSV登録情報一覧に表示された対象ページ番号を確認するフラグ </summary>
        public bool CsvListUpdateFlag { get; set; } = true;
        #endregion

        #region メディアページング
        /// <summary> メディアCSV登録情報一覧 </summary>
        public ObservableCollection<CsvInfo> MediaCsvInfos { get; set; } = new ObservableCollection<CsvInfo>();

        /// <summary> メディアページ番号 </summary>
        public int MediaPageNo
        {
            get
            {
                return _MediaPageNo;
            }
            set
            {
                // Same clamp as PageNo, applied against MediaPageCount.
                if (value < 1 || this.MediaPageCount < 1)
                {
                    value = 1;
                }
                else if (this.MediaPageCount < value)
                {
                    value = this.MediaPageCount;
                }
                if (_MediaPageNo != value)
                {
                    _MediaPageNo = value;
                    this.UpdateLoadedMediaCsvRange();
                }
            }
        }

        /// <summary> メディアページ数 </summary>
        private int _MediaPageCount;

        public int MediaPageCount
        {
            get { return _MediaPageCount; }
            set { _MediaPageCount = value; }
        }

        /// <summary> メディアCSV登録情報一覧に表示された対象ページ内容 </summary>
        public string LoadedMediaCsvRange
        {
            get { return _LoadedMediaCsvRange; }
            set { _LoadedMediaCsvRange = value; }
        }
        #endregion

        #region CSV登録情報管理

        /// <summary>
        /// 指定フォルダ以下から指定した順番のデータフォルダを取得する
        /// </summary> 
        private static async Task<(IReadOnlyList<StorageFolder> list, int itemsCount, int csvCount, int pageCount, int pageNo)> GetCsvList(StorageFolder sourceFolder, int totalCount, bool readTotalCount, int pageNo)
        {
            // Runs a shallow folder query on sourceFolder and returns the folders of one page, how
            // many were returned, the total, the page count and the page number after correction.
            var oFolder = sourceFolder;

            // フォルダアイテム
            List<string> contentType;
            QueryOptions queryOption;
            contentType = new List<string> { "*" };
            queryOption = new QueryOptions(CommonFileQuery.OrderBySearchRank, contentType);

            //サブフォルダ除外
            queryOption.FolderDepth = FolderDepth.Shallow;

            //クエリ実行
            StorageFolderQueryResult query = oFolder.CreateFolderQueryWithOptions(queryOption);

            // The page size. It also serves as the take count and is shrunk for a short last page.
            uint uCount = Constant.MaxDataCount_OnePage;

            uint uCsvCount;
            // When readTotalCount is false, the caller's cached total is trusted and the count
            // query is skipped. If folders were added or removed since, the paging uses the old
            // total.
            if (readTotalCount)
            {
                uCsvCount = await query.GetItemCountAsync();
            }
            else
            {
                uCsvCount = (uint)totalCount;
            }

            // For example, with a page size of 100, a total of 250 gives Ceiling(2.5) = 3 pages,
            // and a total of 0 gives 0 pages.
            var iPageCount = (int)Math.Ceiling(uCsvCount / (double)uCount);

            // The -100 sentinel returns every folder and ignores paging. The page number comes
            // back as -100 and the count as result.Count.
            if (pageNo == -100)
            {
                //現在登録されているCSV登録情報を全て取得
                IReadOnlyList<StorageFolder> result = await query.GetFoldersAsync();
                return (result, result.Count, (int)uCsvCount, iPageCount, pageNo);
            }

            // A page past the end is pulled back to the last page, or to 1 when there are no
            // pages. Values below 1 are not corrected here, so callers pass page numbers their
            // setters already keep at 1 or above.
            if (pageNo > iPageCount)
            {
                pageNo = iPageCount <= 0 ? 1 : iPageCount;
            }

            // 要素を取得開始する位置 
            var startNumber = (int)(uCount * (pageNo - 1));
            // Shrinks the take for the last page. For example, with size 100, total 250 and page
            // 3, the start is 200, and 300 > 250, so 50 folders are taken. With a total of 0 on
            // page 1 the take becomes 0.
            if (startNumber + uCount > uCsvCount)
            {
                uCount = (uint)(uCsvCount - startNumber);
            }
            IReadOnlyList<StorageFolder> list = await query.GetFoldersAsync((uint)startNumber, uCount);

            return (list, list.Count, (int)uCsvCount, iPageCount, pageNo);
        }

        /// <summary>
        /// LoadedCsvRangeを更新する
        /// </summary>
        private void UpdateLoadedCsvRange()
        {
            if (this.CsvCount > 0)
            {
                // For example, with page 3, 250 entries and a page size of 100, the range is "201
                // - 250". Math.Min keeps the upper bound at the count on a short last page.
                this.LoadedCsvRange = (((this.PageNo - 1) * Constant.MaxDataCount_OnePage) + 1) + " - " + Math.Min(this.CsvCount, this.PageNo * Constant.MaxDataCount_OnePage);
            }
            else
            {
                // An empty string is shown when there are no entries.
                this.LoadedCsvRange = string.Empty;
            }
        }

        /// <summary>
        /// LoadedMediaCsvRangeを更新する
        /// </summary>
        private void UpdateLoadedMediaCsvRange()
        {
            if (this.MediaCsvCount > 0)
            {
                this.LoadedMediaCsvRange = (((this.MediaPageNo - 1) * Constant.MaxDataCount_OnePage) + 1) + " - " + Math.Min(this.MediaCsvCount, this.MediaPageNo * Constant.MaxDataCount_OnePage);
            }
            else
            {
                this.LoadedMediaCsvRange = string.Empty;
            }
        }

        /// <summary>
        /// CSV登録情報一覧を更新する
        /// </summary>
        public async Task<ObservableCollection<CsvInfo>> UpdateCsvInfos()
        {
            // Rereads the total count from the folder instead of using the cached CsvCount.
            return await UpdateCsvInfos(true);
        }

        /// <summary>
        /// CSV登録情報一覧を更新する
        /// </summary>
        public async Task<ObservableCollection<CsvInfo>> UpdateCsvInfos(bool readTatalCount)
        {
            var csvInfos = new ObservableCollection<CsvInfo>();
            var newPageNo = 1;

            // If the CSV folder is absent, CsvCount becomes 0 and, when not stopped, an empty list
            // and page 1 are stored. PageCount is left as it was in that case.
            var item = await this.ViewModel.DataFolder.TryGetItemAsync(Constant.CsvFolderName);
            if (item != null)
            {
                if (this.StopUpdateCsvInfos)
                {
                    return null;
                }
                // Passes the current PageNo and the cached CsvCount. The returned page number may
                // be lower than PageNo when entries were removed.
                var (listFolders, count, totalCount, pageCount, pageNo) = await GetCsvList(item as StorageFolder, this.CsvCount, readTatalCount, this.PageNo);
                // CsvCount is stored before PageCount and PageNo, so its setter first builds the
                // range with the old page number. The PageNo assignment at the end rebuilds it
                // only if the page actually changes.
                this.CsvCount = totalCount;
                this.PageCount = pageCount;
                newPageNo = pageNo;
                foreach (var f in listFolders)
                {
                    if (this.StopUpdateCsvInfos)
                    {
                        return null;
                    }
                    var csvInfo = new CsvInfo();
                    // Both loads are awaited for each folder in turn, so a page is read one folder
                    // at a time.
                    await csvInfo.Load(f);
                    await csvInfo.Load();

                    // Carries the Checked state across refreshes by matching FolderName against
                    // the previous list. The first match only is used, and it is removed from the
                    // old list so later lookups search fewer entries.
                    if (this.CsvInfos != null && this.CsvInfos.Count > 0)
                    {
                        var currentInfo = this.CsvInfos.FirstOrDefault(x => x.FolderName == f.Name);
                        if (currentInfo != null)
                        {
                            csvInfo.Checked = currentInfo.Checked;
                            this.CsvInfos.Remove(currentInfo);
                        }
                    }

                    csvInfos.Add(csvInfo);
                }
            }
            else
            {
                this.CsvCount = 0;
            }

            // When stopped, neither PageNo nor CsvInfos is assigned. CsvCount and PageCount are
            // already updated at this point, and matched entries have already been removed from
            // the old CsvInfos.
            if (this.StopUpdateCsvInfos)
            {
                return null;
            }
            else
            {
                // PageNo is set after PageCount so its clamp sees the new page count.
                this.PageNo = newPageNo;
                this.CsvInfos = csvInfos;
                return csvInfos;
            }
        }


        /// <summary>
        /// CSV登録情報数を更新する
        /// </summary>
        public async Task UpdateCsvCount()
        {
            // Updates only the count, page count and page number, without building CsvInfo
            // objects. The total is always reread from the folder.
            var item = await this.ViewModel.DataFolder.TryGetItemAsync(Constant.CsvFolderName);
            if (item != null)
            {
                var (listFolders, count, totalCount, pageCount, pageNo) = await GetCsvList(item as StorageFolder, this.CsvCount, true, this.PageNo);
                this.CsvCount = totalCount;
                this.PageCount = pageCount;
                this.PageNo = pageNo;
            }
            else
            {
                this.CsvCount = 0;
                // With both counts at 0, any later PageNo assignment clamps to 1.
                this.PageCount = 0;
            }
        }

        #endregion

        #region メディアのCSV登録情報管理

        /// <summary>
        /// メディアのCSV登録情報一覧を更新する
        /// </summary>
        public async Task<ObservableCollection<CsvInfo>> UpdateMediaList(StorageDevice SaveDestination, bool readTotalCount)
        {
            // Mirrors UpdateCsvInfos, but uses the media fields and the device's export folder,
            // which is resolved from its path on each call.
            var mediaCsvInfos = new ObservableCollection<CsvInfo>();
            var newPageNo = 1;

            var folder = await StorageFolder.GetFolderFromPathAsync(SaveDestination.Folder.Path);
            var item = await folder.TryGetItemAsync(Constant.CsvExportFolder);
            if (item != null)
            {
                if (this.StopUpdateMediaCsvInfos)
                {
                    return null;
                }
                var (listFolders, count, totalCount, pageCount, pageNo) = await GetCsvList(item as StorageFolder, this.MediaCsvCount, readTotalCount, this.MediaPageNo);
                // This setter skips unchanged values, so the range string is rebuilt here only
                // when the total changes. The MediaPageNo assignment covers page changes.
                this.MediaCsvCount = totalCount;
                this.MediaPageCount = pageCount;
                newPageNo = pageNo;
                foreach (var f in listFolders)
                {
                    if (this.StopUpdateMediaCsvInfos)
                    {
                        return null;
                    }
                    var csvInfo = new CsvInfo();
                    await csvInfo.Load(f);
                    await csvInfo.Load();

                    if (this.MediaCsvInfos != null && this.MediaCsvInfos.Count > 0)
                    {
                        var currentInfo = this.MediaCsvInfos.FirstOrDefault(x => x.FolderName == f.Name);
                        if (currentInfo != null)
                        {
                            csvInfo.Checked = currentInfo.Checked;
                            this.MediaCsvInfos.Remove(currentInfo);
                        }
                    }

                    mediaCsvInfos.Add(csvInfo);
                }
            }
            else
            {
                this.MediaCsvCount = 0;
            }

            if (this.StopUpdateMediaCsvInfos)
            {
                return null;
            }
            else
            {
                this.MediaPageNo = newPageNo;
                this.MediaCsvInfos = mediaCsvInfos;
                return mediaCsvInfos;
            }
        }
        #endregion

        #region FTPのCSV登録情報管理

        /// <summary>
        /// FTPからCSV情報取得
        /// </summary>
        public async Task<int> GetFTPCsvInfoTask(int itemIndex)
        {
            // Returns -1 only when the FTP client reports ErrNotConnect. Every other result,
            // including other errors, gives 0. itemIndex must be a valid index into
            // FTPCSVDataList.
            int result = 0;

            // CSV情報取得
            var getResult = await this.ViewModel.FTPClient.FTPGetCSVInfo(this.ViewModel.FTPCSVDataList[itemIndex]);

            if (getResult == FTPClient.FTPResultEnum.ErrNotConnect)
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// FTPメディアのCSV登録情報一覧を更新する
        /// </summary>
        public async Task<(ObservableCollection<CsvInfo>, bool)> UpdateFTPMediaList(int pageNo)
        {
            var isNotConnected = false;

            if (this.StopUpdateMediaCsvInfos)
            {
                return (null, isNotConnected);
            }

            // The count is the full FTP list size. For example, 250 entries with a page size of
            // 100 give 3 pages.
            this.MediaCsvCount = this.ViewModel.FTPCSVDataList.Count;
            this.MediaPageCount = (int)Math.Ceiling((double)this.MediaCsvCount / (double)Constant.MaxDataCount_OnePage);

            var mediaCsvInfos = new ObservableCollection<CsvInfo>();
            // For example, page 3 starts at index 200. A pageNo of 0 or less gives a negative
            // start, and the loop then returns null.
            var startIndex = (pageNo - 1) * 100;

            await Task.Delay(10);
            while (true)
            {
                if (startIndex < 0)
                {
                    return (null, isNotConnected);
                }

                if (this.StopUpdateMediaCsvInfos)
                {
                    return (null, isNotConnected);
                }

                // Ends the page when it is full or the list is exhausted. pageNo itself is not
                // checked against MediaPageCount, so a page past the end yields an empty list.
                if (mediaCsvInfos.Count >= Constant.MaxDataCount_OnePage || startIndex >= this.MediaCsvCount)
                {
                    break;
                }

                // Each entry is fetched over FTP one at a time before its fields are read. When
                // not connected, the loop stops, and the entries gathered so far are still stored
                // and returned with the flag set to true.
                if (await this.GetFTPCsvInfoTask(startIndex) != 0)
                {
                    isNotConnected = true;
                    break;
                }

                var csvInfo = new CsvInfo();
                // An entry that does not exist is listed with an empty folder name and the text
                // "Not found". It still keeps its URL as the path.
                if (this.ViewModel.FTPCSVDataList[startIndex].Exist)
                {
                    csvInfo.FolderName = this.ViewModel.FTPCSVDataList[startIndex].DisplayName;
                    csvInfo.Created = DateTimeToString.GetString(this.ViewModel.FTPCSVDataList[startIndex].DateTime, DateTimeToString.DisplayUpTo.Minutes);
                }
                else
                {
                    csvInfo.FolderName = "";
                    csvInfo.Created = "Not found";
                }
                csvInfo.Path = this.ViewModel.FTPCSVDataList[startIndex].CurrentURL;

                mediaCsvInfos.Add(csvInfo);
                startIndex++;
            }

            if (this.StopUpdateMediaCsvInfos)
            {
                return (null, isNotConnected);
            }

            // Goes through the MediaPageNo clamp, which uses the MediaPageCount computed above.
            this.MediaPageNo = pageNo;
            this.MediaCsvInfos = mediaCsvInfos;

            return (mediaCsvInfos, isNotConnected);
        }

        #endregion

        /// <summary>
        /// ファイルコントロールの追加ダイアログ用処理
        /// </summary> 
        public static async Task<ObservableCollection<IFileControlDialogsFileInfo>> GetAllCsvInfos(MainPageViewModel viewModel)
        {
            // Reads every CSV folder through the -100 sentinel and marks each entry Checked. Only
            // Load(f) runs here, not the parameterless Load. No instance state is touched, and an
            // empty collection is returned when the CSV folder is absent.
            var csvInfos = new ObservableCollection<IFileControlDialogsFileInfo>();

            var item = await viewModel.DataFolder.TryGetItemAsync(Constant.CsvFolderName);
            if (item != null)
            {
                var (listFolders, count, totalCount, pageCount, pageNo) = await GetCsvList(item as StorageFolder, 0, true, -100);
                foreach (var f in listFolders)
                {
                    var csvInfo = new CsvInfo();
                    await csvInfo.Load(f);
                    csvInfo.Checked = true;

                    csvInfos.Add(csvInfo);
                }
            }

            return csvInfos;
        }
    }
    #endregion
}
