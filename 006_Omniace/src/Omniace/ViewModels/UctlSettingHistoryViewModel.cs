/*
 * Builds the operation history shown on a settings tab from two tab-separated log files. When the
 * main view model reports that the history pivot page was selected, both files are read and parsed
 * into raw entries. Each file's entries are reversed so the newest come first, and the two lists
 * are joined with the file holding fewer entries placed first. The joined list is then filtered
 * down to known SYSTEM, REC and UIF operations. Each kept entry gets localized text and a running
 * number, and the result is published as a new HistoryList for binding.
 */
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;
using static Omniace.Models.Constant;

namespace Omniace.ViewModels
{
    public class UctlSettingHistoryViewModel : ViewModelBase
    {
        /// <summary>
        /// The two log files read are OperationLog1.txt and OperationLog2.txt inside this folder,
        /// built by joining the folder, a backslash, the base name, a digit and ".txt".
        /// </summary>
        public static readonly string LogFolder = @"C:\AND\RA\Log";
        public static readonly string LogFileName = "OperationLog";

        private ObservableCollection<History> _HistoryList;

        /// <summary>
        /// Caps the number of displayed rows; only entries that pass the ID and operation filter
        /// count toward it.
        /// </summary>
        private int HistoryMaxCount = 100;

        public MainPageViewModel ViewModel { get; set; } = null;

        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Must run before any history appears, because reloading is driven only by the main view
        /// model's PropertyChanged subscription made here.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// One display row. No is the 1-based position among the kept rows, not the position in the
        /// log file.
        /// </summary>
        public class History
        {
            public string No { get; set; }
            public string Date { get; set; }
            public string Operation { get; set; }
        }

        public ObservableCollection<History> HistoryList
        {
            get { return _HistoryList; }
            set { SetProperty(ref _HistoryList, value); }
        }

        /// <summary>
        /// One parsed log line: a formatted date, a source ID such as SYSTEM, REC or UIF, and the
        /// free-text log field.
        /// </summary>
        private class HistoryItem
        {
            public string Date { get; set; }
            public string ID { get; set; }
            public string Log { get; set; }
        }

        /// <summary>
        /// Appends to the caller's collection rather than returning the entries, so anything parsed
        /// before a failure stays in it. Any exception, including a missing file, is caught and
        /// ignored, which leaves the collection short or empty.
        /// </summary>
        private async Task<ulong> ReadLogFile(string inPath, ObservableCollection<HistoryItem> inHistoryItem)
        {
            try
            {
                string totalLog = await PathIO.ReadTextAsync(inPath);
                // Splits on the platform newline, which is "\r\n" on Windows; blank pieces, such
                // as the one after a trailing newline, are skipped below.
                string[] readLine = totalLog.Split(Environment.NewLine);
                foreach (string line in readLine)
                {
                    if (line.Length > 0)
                    {
                        string[] readParam = line.Split("\t");
                        // Lines without exactly three tab-separated fields (date, ID, log text)
                        // are dropped without notice. A log text containing a tab would also be
                        // dropped.
                        if (readParam.Length == 3)
                        {
                            HistoryItem historyItem = new HistoryItem();
                            historyItem.Date = Models.DateTimeToString.GetString(readParam[0], Models.DateTimeToString.DateTimeStrType.WithDelimiter, Models.DateTimeToString.DisplayUpTo.Seconds);
                            historyItem.ID = readParam[1];
                            historyItem.Log = readParam[2];

                            inHistoryItem.Add(historyItem);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Appends FromItem to TotalItem in reverse order. Log files are appended to over time, so
        /// reversing puts each file's newest line first. With FromItem holding A, B, C, TotalItem
        /// receives C, B, A after whatever it already held.
        /// </summary>
        private void ConvertOrder(ObservableCollection<HistoryItem> FromItem, ObservableCollection<HistoryItem> TotalItem)
        {
            if (FromItem.Count != 0)
            {
                for (int i = FromItem.Count - 1; i >= 0; i--)
                {
                    HistoryItem item = new HistoryItem();
                    item = FromItem[i];

                    TotalItem.Add(item);
                }
            }
        }

        /// <summary>
        /// Walks the merged newest-first list and keeps only recognized operations. Each kept entry
        /// is turned into localized text through resource keys.
        /// </summary>
        private void ConvertList(ObservableCollection<HistoryItem> inHistory_Total)
        {

            ObservableCollection<History> displayHistoryList = new ObservableCollection<History>();
            foreach (HistoryItem item in inHistory_Total)
            {
                // The check runs before each item, so the loop stops as soon as 100 rows are kept,
                // and older entries are never examined.
                if (HistoryMaxCount <= displayHistoryList.Count)
                {
                    break;
                }

                History historyItem = new History();

                bool addDisplayHistoryList = false;

                historyItem.No = (displayHistoryList.Count + 1).ToString();
                historyItem.Date = "";
                historyItem.Operation = "";

                historyItem.Date = item.Date;
                // Space-split pieces of the log text, used for entries that carry an argument. For
                // example, "UPDATE 2.1" gives ["UPDATE", "2.1"].
                string[] logParam = item.Log.Split(" ");
                switch (item.ID)
                {
                    case "SYSTEM":
                        // SYSTEM entries must match these words exactly. The bare word "UPDATE" is
                        // caught here, before the two-part form is tried below.
                        if (item.Log == "START-UP")
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("PowerOn");
                            addDisplayHistoryList = true;
                        }
                        else if (item.Log == "END")
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("PowerOff");
                            addDisplayHistoryList = true;
                        }
                        else if (item.Log == "INITIALIZE")
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Initialization");
                            addDisplayHistoryList = true;
                        }
                        else if (item.Log == "UPDATE")
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("VersionUpdate");
                            addDisplayHistoryList = true;
                        }
                        else if (logParam.Length == 2)
                        {
                            if (logParam[0] == "UPDATE")
                            {
                                historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("VersionUpdate") + "(" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Ver") + logParam[1] + ")";
                                addDisplayHistoryList = true;
                            }
                            if (logParam[0] == "MODULE-UPDATE")
                            {
                                historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ModuleVersionUpdate") + "(" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Ver") + logParam[1] + ")";
                                addDisplayHistoryList = true;
                            }
                        }
                        break;
                    case "REC":
                        // REC matches by prefix, so any text beginning with START or STOP is
                        // accepted, whatever follows it.
                        if (item.Log.StartsWith("START"))
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordStart");
                            addDisplayHistoryList = true;
                            break;
                        }
                        if (item.Log.StartsWith("STOP"))
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordStop");
                            addDisplayHistoryList = true;
                            break;
                        }
                        break;
                    case "UIF":
                        // The specific FEED START and FEED STOP prefixes are tested before the
                        // generic FEED branch. Otherwise they would display as "Feed START" or
                        // "Feed STOP".
                        if (item.Log.StartsWith("PENREC START"))
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("PenRecStart");
                            addDisplayHistoryList = true;
                        }
                        else if (item.Log.StartsWith("PENREC STOP"))
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("PenRecStop");
                            addDisplayHistoryList = true;
                        }
                        else if (item.Log.StartsWith("FEED START"))
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedStart");
                            addDisplayHistoryList = true;
                        }
                        else if (item.Log.StartsWith("FEED STOP"))
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedStop");
                            addDisplayHistoryList = true;
                        }
                        else if (logParam.Length > 1 && logParam[0] == "FEED")
                        {
                            historyItem.Operation = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Feed") + " " + logParam[1];
                            addDisplayHistoryList = true;
                        }
                        break;
                    default:
                        break;
                }

                // Entries with an unknown ID, or with an unrecognized log text under a known ID,
                // are discarded and do not consume a row number.
                if (addDisplayHistoryList)
                {
                    displayHistoryList.Add(historyItem);
                }
            }

            // Assigns a whole new collection in one step, so the bound view is notified once
            // rather than once for each row.
            HistoryList = displayHistoryList;
        }

        /// <summary>
        /// Whichever file holds fewer entries is taken as the one still being written, the newer
        /// one, and placed first. With 40 lines in file 1 and 60 in file 2, file 1's lines come
        /// first, newest first, followed by file 2's. async void: exceptions are not observed by
        /// the caller.
        /// </summary>
        private async void UpdateHistoryList()
        {
            ObservableCollection<HistoryItem> historyItemNewTemp = new ObservableCollection<HistoryItem>();
            await ReadLogFile(LogFolder + @"\" + LogFileName + @"1.txt", historyItemNewTemp);
            ObservableCollection<HistoryItem> historyItemOldTemp = new ObservableCollection<HistoryItem>();
            await ReadLogFile(LogFolder + @"\" + LogFileName + @"2.txt", historyItemOldTemp);

            ObservableCollection<HistoryItem> historyItemTotal = new ObservableCollection<HistoryItem>();
            // When both files hold the same number of entries, the else branch runs and file 1's
            // entries come first.
            if (historyItemNewTemp.Count > historyItemOldTemp.Count)
            {
                ConvertOrder(historyItemOldTemp, historyItemTotal);
                ConvertOrder(historyItemNewTemp, historyItemTotal);
            }
            else
            {
                ConvertOrder(historyItemNewTemp, historyItemTotal);
                ConvertOrder(historyItemOldTemp, historyItemTotal);
            }

            ConvertList(historyItemTotal);
        }

        /// <summary>
        /// Reloads from disk every time the pivot moves to the history page, so each visit rebuilds
        /// the list from the files' current contents.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SettingOthersPivotSelectedIndex":
                    if (ViewModel.SettingOthersPivotSelectedIndex == SettingOthersPivotIndex_History)
                    {
                        UpdateHistoryList();
                    }
                    break;
                default:
                    break;
            }
        }

    }
}
