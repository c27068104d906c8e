/*
 * Manages paging state for two lists of PDF entries: the local list comes from the app's data
 * folder, and the media list comes from a storage device's export folder or from the view model's
 * FTP data list. GetPdfList queries a folder for .pdf files directly inside it, works out the page
 * count, clamps the requested page and fetches one page's slice. The update methods turn each file
 * into a PdfInfo, carry each old entry's Checked state over by file name, and replace PdfInfos or
 * MediaPdfInfos. The stop flags are checked between awaits, and a method that sees one set returns
 * null without replacing its list. Counts and page counts are stored before page numbers, because
 * the page setters clamp against the page count.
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
    public class PdfFileManage
    {
        /// <summary>
        /// Supplies DataFolder, FTPClient and FTPPdfDataList, which every instance query reads.
        /// </summary>
        private MainPageViewModel ViewModel;

        public PdfFileManage(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        /// <summary>
        /// PDFリストの一時停止
        /// </summary>
        public bool UpdatingPdfInfos { get; set; }
        /// <summary>
        /// Read by UpdatePdfInfos before the query, before each file and before the result is
        /// stored; once it is set, that method returns null.
        /// </summary>
        public bool StopUpdatePdfInfos { get; set; }
        public bool WaitingUpdatePdfInfos { get; set; }
        public bool UpdatingMediaPdfInfos { get; set; }
        /// <summary>
        /// The media counterpart of StopUpdatePdfInfos, read by UpdateMediaList and
        /// UpdateFTPMediaList in the same places.
        /// </summary>
        public bool StopUpdateMediaPdfInfos { get; set; }
        public bool WaitingUpdateMediaPdfInfos { get; set; }

        private int _PdfCount = 0;

        /// <summary>
        /// PDFの総数
        /// </summary>
        public int PdfCount
        {
            get { return _PdfCount; }
            // Unlike MediaPdfCount, this setter rebuilds the range string on every assignment,
            // even when the value is unchanged.
            set
            {
                _PdfCount = value;
                UpdateLoadedPdfRange();
            }
        }

        private int _MediaPdfCount = 0;

        /// <summary>
        /// PDFの総数
        /// </summary>
        public int MediaPdfCount
        {
            get { return _MediaPdfCount; }
            set
            {
                if(_MediaPdfCount != value)
                {
                    _MediaPdfCount = value;
                    UpdateLoadedMediaPdfRange();
                }
            }
        }

        /// <summary>
        /// メインビューに表示するPDFリストを順に格納しておく
        /// Page番号が変更されたら中身を変更する。
        /// </summary>
        public ObservableCollection<PdfInfo> PdfInfos { get; set; }

        /// <summary>
        /// ページ番号: 1から始まる。
        /// </summary>
        private int _PageNo = 1;
        public int PageNo
        {
            get { return _PageNo; }
            set
            {
                // Clamps the value into 1..PageCount, and uses 1 when PageCount is 0 or less, so
                // PageCount must be assigned before this setter for a new total to take effect.
                if(value < 1 || PageCount < 1) value = 1;
                else if(PageCount < value) value = PageCount;

                // The range string is rebuilt only on a real change, so a page number assigned
                // again leaves it as built by the last PdfCount assignment.
                if(_PageNo != value)
                {
                    _PageNo = value;
                    UpdateLoadedPdfRange();
                }
            }
        }

        /// <summary>
        /// ページの総数
        /// </summary>
        private int _PageCount = 0;
        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }

        /// <summary>
        /// 表示中のPDF番号の範囲の文字列
        /// </summary>
        private string _LoadedPdfRange = string.Empty;
        public string LoadedPdfRange
        {
            get { return _LoadedPdfRange; }
            set { _LoadedPdfRange = value; }
        }

        public bool PdfListUpdateFlag { get; set; } = true;

        /// <summary>
        /// Starts as an empty collection, while PdfInfos starts null; UpdatePdfInfos checks for
        /// null before reusing the old list.
        /// </summary>
        public ObservableCollection<PdfInfo> MediaPdfInfos { get; set; } = new ObservableCollection<PdfInfo>();

        /// <summary>
        /// ページ番号: 1から始まる。
        /// </summary>
        private int _MediaPageNo = 1;
        public int MediaPageNo
        {
            get { return _MediaPageNo; }
            set
            {
                // Same clamping as PageNo, against MediaPageCount, which the media update methods
                // assign before setting MediaPageNo.
                if (value < 1 || MediaPageCount < 1) value = 1;
                else if (MediaPageCount < value) value = MediaPageCount;

                if (_MediaPageNo != value)
                {
                    _MediaPageNo = value;
                    UpdateLoadedMediaPdfRange();
                }
            }
        }

        /// <summary>
        /// ページの総数
        /// </summary>
        private int _MediaPageCount = 0;
        public int MediaPageCount
        {
            get { return _MediaPageCount; }
            set { _MediaPageCount = value; }
        }

        /// <summary>
        /// 表示中のPDF番号の範囲の文字列
        /// </summary>
        private string _LoadedMediaPdfRange = string.Empty;
        public string LoadedMediaPdfRange
        {
            get { return _LoadedMediaPdfRange; }
            set { _LoadedMediaPdfRange = value; }
        }

        /// <summary>
        /// Returns the page's files, their count, the total file count, the page count and the page
        /// number actually used after clamping.
        /// </summary>
        private static async Task<(System.Collections.Generic.IReadOnlyList<Windows.Storage.StorageFile> PdfList, int ChildDataCount, int totalCount, int maxPage, int page)> GetPdfList(Windows.Storage.StorageFolder sourceFolder, int totalCount, bool readTotalCount, int pageNo)
        {
            uint maxData = Constant.MaxDataCount_OnePage;
            // Only files with the .pdf extension are matched, in search-rank order.
            var options = new QueryOptions(CommonFileQuery.OrderBySearchRank, new List<string> { ".pdf" });
            // Shallow depth keeps files in subfolders out of the list and the count.
            options.FolderDepth = FolderDepth.Shallow;
            var q = sourceFolder.CreateFileQueryWithOptions(options);

            uint maxTotalCount;
            // When readTotalCount is false, the caller's cached total is used in place of a count
            // query, so the result depends on that cache being current.
            if (readTotalCount)
            {
                maxTotalCount = await q.GetItemCountAsync();
            }
            else
            {
                maxTotalCount = (uint)totalCount;
            }
            // Rounds up so a partial last page counts: for example 250 files at 100 per page gives
            // 3 pages.
            int maxPage = (int)Math.Ceiling((double)maxTotalCount / maxData);

            System.Collections.Generic.IReadOnlyList<StorageFile> pdfList;
            // The value -100 asks for every matching file in one call, with no paging, as
            // GetAllPdfInfos does.
            if (pageNo == -100)
            {
                pdfList = await q.GetFilesAsync();
            }
            else
            {
                // A page past the end falls back to the last page, or to page 1 when there are no
                // files.
                if (maxPage < pageNo) pageNo = maxPage < 1 ? 1 : maxPage;
                //指定したパスの中にあるPDFのみを取得する。
                uint skip = (uint)(maxData * (pageNo - 1));
                // Trims the last page's request so it ends at the total: with 250 files, 100 per
                // page and page 3, skip is 200 and the count becomes 50; with no files it becomes
                // 0.
                if (skip + maxData > maxTotalCount) maxData = maxTotalCount - skip;
                pdfList = await q.GetFilesAsync(skip, maxData);
            }

            return (pdfList, pdfList.Count, (int)maxTotalCount, maxPage, pageNo);
        }

        private void UpdateLoadedPdfRange()
        {
            if (PdfCount > 0)
            {
                // Builds a 1-based "first - last" label: on page 2 with 100 per page and 150 PDFs
                // this gives "101 - 150".
                LoadedPdfRange = ((PageNo - 1) * Constant.MaxDataCount_OnePage + 1) + " - " + Math.Min(PdfCount, (PageNo * Constant.MaxDataCount_OnePage));
            }
            else
            {
                LoadedPdfRange = string.Empty;
            }
        }

        private void UpdateLoadedMediaPdfRange()
        {
            if (MediaPdfCount > 0)
            {
                LoadedMediaPdfRange = ((MediaPageNo - 1) * Constant.MaxDataCount_OnePage + 1) + " - " + Math.Min(MediaPdfCount, (MediaPageNo * Constant.MaxDataCount_OnePage));
            }
            else
            {
                LoadedMediaPdfRange = string.Empty;
            }
        }

        public async Task<ObservableCollection<PdfInfo>> UpdatePdfInfos()
        {
            return await UpdatePdfInfos(true);
        }

        /// <summary>
        /// Rebuilds the local list for the current PageNo and stores it in PdfInfos. When the PDF
        /// folder is absent, it sets PdfCount to 0 but leaves PageCount as it was.
        /// </summary>
        public async Task<ObservableCollection<PdfInfo>> UpdatePdfInfos(bool readTatalCount)
        {
            //ページ内の各PDFに対してループを取る。
            var pdfInfos = new ObservableCollection<PdfInfo>();
            int currentPageNo = 1;

            //トップのデータフォルダを取得
            var toPath = await this.ViewModel.DataFolder.TryGetItemAsync(Constant.PdfFolderName);
            if (toPath != null)
            {
                //保存先フォルダからPDFの一覧を取得
                Windows.Storage.StorageFolder sourceFolder = toPath as Windows.Storage.StorageFolder;

                if (StopUpdatePdfInfos) return null;

                System.Collections.Generic.IReadOnlyList<Windows.Storage.StorageFile> pdfList;
                var pt = await PdfFileManage.GetPdfList(sourceFolder, PdfCount, readTatalCount, PageNo);
                pdfList = pt.PdfList;
                // The totals are stored as soon as the query returns, so they keep their new
                // values even if a later stop check returns null.
                PdfCount = pt.totalCount;
                PageCount = pt.maxPage;
                currentPageNo = pt.page;

                //全ファイルのループ
                foreach (Windows.Storage.StorageFile f in pdfList)
                {
                    if (StopUpdatePdfInfos) return null;

                    var pdfInfo = new PdfInfo();
                    // Each entry is loaded from its file and then by the no-argument Load.
                    await pdfInfo.Load(f);
                    await pdfInfo.Load();
                    if(this.PdfInfos != null && 0 < this.PdfInfos.Count)
                    {
                        // Matches the earlier entry by file name to keep its Checked state.
                        // Removing the match from the live PdfInfos means each old entry is reused
                        // once at most, and the visible list shrinks while the loop runs.
                        var p = this.PdfInfos.FirstOrDefault(x => x.FileName == f.Name);
                        if(p != null)
                        {
                            pdfInfo.Checked = p.Checked;
                            this.PdfInfos.Remove(p);
                        }
                    }
                    pdfInfos.Add(pdfInfo);
                }
            }
            else
            {
                PdfCount = 0;
            }

            if (StopUpdatePdfInfos) return null;

            // Runs after PdfCount and PageCount are stored, so the clamping in PageNo sees the new
            // page count.
            this.PageNo = currentPageNo;
            this.PdfInfos = pdfInfos;
            return pdfInfos;
        }


        /// <summary>
        /// PDF数、ページ数を更新する
        /// </summary>
        public async Task UpdatePdfCount()
        {
            //トップのデータフォルダを取得
            var toPath = await ViewModel.DataFolder.TryGetItemAsync(Constant.PdfFolderName);
            if (toPath != null)
            {
                //保存先フォルダからPDFの一覧を取得
                var sourceFolder = toPath as Windows.Storage.StorageFolder;
                (System.Collections.Generic.IReadOnlyList<Windows.Storage.StorageFile> pdfList, int ChildDataCount, int totalCount, int maxPage, int currentPageNo) =
                    await PdfFileManage.GetPdfList(sourceFolder, PdfCount, true, PageNo);

                this.PdfCount = totalCount;
                this.PageCount = maxPage;
                this.PageNo = currentPageNo;
            }
            else
            {
                this.PdfCount = 0;
                this.PageCount = 0;
            }
        }

        /// <summary>
        /// 印刷対象
        /// </summary>
        public async Task<ObservableCollection<PdfInfo>> UpdateMediaList(StorageDevice SaveDestination, bool readTotalCount)
        {
            //ページ内の各PDFに対してループを取る。
            var mediaPdfInfos = new ObservableCollection<PdfInfo>();
            int currentPageNo = 1;

            //保存先メディアからPDFの一覧を取得
            var driveFolder = await StorageFolder.GetFolderFromPathAsync(SaveDestination.Folder.Path);
            var toPath = await driveFolder.TryGetItemAsync(Constant.PdfExportFolder);
            if (toPath != null)
            {
                //保存先フォルダからPDFの一覧を取得
                var sourceFolder = toPath as Windows.Storage.StorageFolder;

                if (StopUpdateMediaPdfInfos) return null;

                System.Collections.Generic.IReadOnlyList<Windows.Storage.StorageFile> pdfList;
                var pt = await PdfFileManage.GetPdfList(sourceFolder, MediaPdfCount, readTotalCount, MediaPageNo);
                pdfList = pt.PdfList;
                // MediaPdfCount rebuilds its range string only when the value changes, unlike
                // PdfCount.
                MediaPdfCount = pt.totalCount;
                MediaPageCount = pt.maxPage;
                currentPageNo = pt.page;

                //全ファイルのループ
                foreach (Windows.Storage.StorageFile f in pdfList)
                {
                    if (StopUpdateMediaPdfInfos) return null;

                    var pdfInfo = new PdfInfo();
                    await pdfInfo.Load(f);
                    await pdfInfo.Load();
                    if(this.MediaPdfInfos != null && 0 < this.MediaPdfInfos.Count)
                    {
                        // Same carry-over and removal of the old entry as in UpdatePdfInfos,
                        // applied to MediaPdfInfos.
                        var p = this.MediaPdfInfos.FirstOrDefault(x => x.FileName == f.Name);
                        if(p != null)
                        {
                            pdfInfo.Checked = p.Checked;
                            this.MediaPdfInfos.Remove(p);
                        }
                    }
                    mediaPdfInfos.Add(pdfInfo);
                }
            }
            else
            {
                MediaPdfCount = 0;
            }

            if (StopUpdateMediaPdfInfos) return null;

            this.MediaPageNo = currentPageNo;
            this.MediaPdfInfos = mediaPdfInfos;
            return mediaPdfInfos;
        }

        /// <summary>
        /// ファイルの情報をFTPから取得する
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <returns>0:情報取得成功／-1:接続失敗</returns>
        public async Task<int> GetFTPPdfInfoTask(int itemIndex)
        {
            int result = 0;

            if (await ViewModel.FTPClient.FTPGetPDFInfo(ViewModel.FTPPdfDataList[itemIndex]) == FTPClient.FTPResultEnum.ErrNotConnect)
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// 印刷対象をFTPから取得する
        /// </summary>
        /// <returns>取得したファイルのリスト</returns>
        public async Task<(ObservableCollection<PdfInfo>, bool)> UpdateFTPMediaList(int pageNo)
        {
            bool init = false;

            if (StopUpdateMediaPdfInfos) return (null, init);

            /// 印刷対象の総数取得
            MediaPdfCount = this.ViewModel.FTPPdfDataList.Count;
            MediaPageCount = (int)Math.Ceiling((double)MediaPdfCount / Constant.MaxDataCount_OnePage);

            ObservableCollection<PdfInfo> FTPPdfInfos = new ObservableCollection<PdfInfo>();

            // The start index uses a literal 100 per page, while the page count and the end check
            // use Constant.MaxDataCount_OnePage; page 3 starts at index 200.
            int nowPdfNo = (pageNo - 1) * 100;
            // Makes the method yield once before its loop begins.
            await Task.Delay(10);
            while (true)
            {
                // A page number below 1 gives a negative start index, and the method then returns
                // null.
                if (nowPdfNo < 0) return (null, init);

                if (StopUpdateMediaPdfInfos) return (null, init);

                // Ends the loop once a page's worth of entries has been collected or the data list
                // is exhausted.
                if(FTPPdfInfos.Count >= Constant.MaxDataCount_OnePage
                    || nowPdfNo >= MediaPdfCount)
                {
                    break;
                }

                //FTPに接続できない場合は直ちに抜ける
                if (await GetFTPPdfInfoTask(nowPdfNo) != 0)
                {
                    init = true;
                    break;
                }

                //PDF情報リストへ情報を収集
                PdfInfo pdfInfo = new PdfInfo();
                pdfInfo.FTP = true;
                // Items marked as not existing get an empty name and the text "Not found" in place
                // of a creation time.
                if (ViewModel.FTPPdfDataList[nowPdfNo].Exist)
                {
                    pdfInfo.FTPFileName = ViewModel.FTPPdfDataList[nowPdfNo].DisplayName;
                    pdfInfo.Created = DateTimeToString.GetString(ViewModel.FTPPdfDataList[nowPdfNo].DateTime, DateTimeToString.DisplayUpTo.Minutes);
                }
                else
                {
                    pdfInfo.FTPFileName = "";
                    pdfInfo.Created = "Not found";
                }
                // Folder name and path are set for every item, found or not.
                pdfInfo.FolderName = ViewModel.FTPPdfDataList[nowPdfNo].ItemName;
                pdfInfo.Path = ViewModel.FTPPdfDataList[nowPdfNo].CurrentURL;
                FTPPdfInfos.Add(pdfInfo);
                nowPdfNo++;
            }

            if (StopUpdateMediaPdfInfos) return (null, init);

            // This assignment is clamped against the MediaPageCount set above, so a page past the
            // end is stored as the last page.
            this.MediaPageNo = pageNo;
            this.MediaPdfInfos = FTPPdfInfos;

            return (FTPPdfInfos, init);
        }

        /// <summary>
        /// 全件取得する。Keepとか使う時に使用
        /// </summary>
        /// <returns></returns>
        public static async Task<ObservableCollection<IFileControlDialogsFileInfo>> GetAllPdfInfos(MainPageViewModel viewModel)
        {
            ObservableCollection<IFileControlDialogsFileInfo> pdfList = new ObservableCollection<IFileControlDialogsFileInfo>();

            var toPath = await viewModel.DataFolder.TryGetItemAsync(Constant.PdfFolderName);
            if (toPath != null)
            {
                (System.Collections.Generic.IReadOnlyList<Windows.Storage.StorageFile> pdfFileList, int _, int _, int _, int _) =
                    await GetPdfList(toPath as Windows.Storage.StorageFolder, 0, true, -100);

                foreach(Windows.Storage.StorageFile pdfFile in pdfFileList)
                {
                    PdfInfo p = new PdfInfo();
                    await p.Load(pdfFile);
                    p.Checked = true;
                    pdfList.Add(p);
                }
            }

            return pdfList;
        }
    }
}
