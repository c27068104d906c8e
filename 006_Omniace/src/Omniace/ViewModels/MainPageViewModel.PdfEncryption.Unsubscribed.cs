/*
 * Rebuilds the list of record data shown on the current page. It scans DataFolder through
 * ScanRecordsFolder, reads a short header from each record folder on the page, and hands the
 * resulting collection to this view model and to any open record-manage and record-select view
 * models. The property assignments go through the main view's dispatcher, so bound controls see
 * them on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.DataTransfer;
using Windows.Devices.Enumeration;
using Windows.Graphics.Printing;
using Windows.Networking;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Unity;
using Prism.Windows.Mvvm;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using System.Collections.ObjectModel;
using Windows.Storage.Search;
using static Omniace.Models.SamplingTime;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {

        public async Task UpdateRecordDataFromFolders2(bool forceExe, bool readTotalCount = false)
        {
            // Cleared first so that nothing from an earlier page remains if the scan returns fewer
            // folders.
            recordCount = 0;
            recordDataInfos.Clear();
            var pageNo = RecordDataPageNo;
            var infos = new System.Collections.ObjectModel.ObservableCollection<SimpleRecordDataInfoForList>();
            var i = 0;

            var result = await ScanRecordsFolder(new List<StorageFolder>() { DataFolder }, 
                                        pageNo, RecordDataMaxDisplayCount, readTotalCount, 0);

            // Number of the last page, counting from 0. With recordCount 25 and
            // RecordDataMaxDisplayCount 10 it is 2 + 1 - 1 = 2; with 20 it is 1; with 0 it is -1,
            // which the next line raises to 0.
            int pageMax =
                ((recordCount / RecordDataMaxDisplayCount) +
                (recordCount % RecordDataMaxDisplayCount == 0 ? 0 : 1)) - 1;
            if (pageMax < 0) pageMax = 0;

            recordDataFolders = result.Item1;

            var infosIndex = result.selectedIndex;
            // The first selectedCount folders of the scan result are skipped.
            foreach (var folder in result.recordDataFolders.Skip(result.selectedCount))
            {
                if (string.IsNullOrEmpty(folder.Name)) continue;
                var recordPath = $@"{folder.Path}\{Constant.RecordFile}";

                try
                {
                    var item = new SimpleRecordDataInfoForList(folder.Path);

                    // i counts every folder whose item was built, including those left out just
                    // below, so at most RecordDataMaxDisplayCount folders are examined.
                    ++i;
                    if (i > RecordDataMaxDisplayCount) break;

                    // When forceExe is true, the header is not read and the folder is left out;
                    // otherwise a folder whose header fails to read is left out.
                    if (forceExe || !item.ReadSimpleHeader())
                    {
                        continue;
                    }
                    if (result.selectedIndex > 0 && folder == recordDataFolders.Skip(result.selectedIndex).First())
                        infosIndex = infos.Count;

                    infos.Add(item);
                    ++infosIndex;


                } catch (Exception ex)
                {

                    System.Diagnostics.Debug.WriteLine($"Err= {ex.Message}");
                }
            }

            await CoreApplication.MainView.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                RecordDataPageNo = pageNo;
                RecordDataInfos = infos;
                kirokuManageUpdated = false;
                recordDataSelectUpdated = false;
                if (kirokuManageViewModel != null)
                {
                    kirokuManageViewModel.RecordDataInfos = infos;
                    kirokuManageUpdated = true;
                }
                if (RecordDataSelectViewModel != null)
                {
                    RecordDataSelectViewModel.RecordDataInfos = infos;
                    recordDataSelectUpdated = false;
                }
            });
        }
    }
}
