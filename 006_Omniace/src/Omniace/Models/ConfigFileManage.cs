/*
 * Builds lists of ConfigInfo entries from the .env files in two places: a subfolder of the view
 * model's data folder, and an export subfolder under a storage device's folder. Both update
 * methods get their files from GetConfigList and load each file into a new ConfigInfo. Each one
 * copies the Checked flag from the list it held before, matching by file name, then swaps in the
 * new list and returns it. Because of this, the held lists are state between calls, and ticked
 * entries stay ticked across refreshes.
 */
using System;
using System.Collections.Generic;
using Windows.Storage;
using System.Collections.ObjectModel;
using Omniace.Models;
using Omniace.ViewModels;
using System.Threading.Tasks;
using Windows.Storage.Search;
using System.Linq;

namespace Omniace.Models
{
    public class ConfigFileManage
    {
        /// <summary>
        /// Supplies DataFolder, which UpdateConfigInfos searches; it is set only by the
        /// constructor.
        /// </summary>
        MainPageViewModel ViewModel;

        public int ConfigCount { get; set; }
        public ObservableCollection<ConfigInfo> ConfigInfos { get; set; }
        public ObservableCollection<ConfigInfo> MediaConfigInfos { get; set; } = new ObservableCollection<ConfigInfo>();

        public bool ConfigListUpdateFlag { get; set; } = true;

        public ConfigFileManage(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public async Task<ObservableCollection<ConfigInfo>> UpdateConfigInfos()
        {
            // The new list is built in a local that hides the property, so the old list is still
            // there for the Checked lookup until the swap at the end.
            ObservableCollection<ConfigInfo> ConfigInfos = new ObservableCollection<ConfigInfo>();

            //2. Check the Config folder and update ConfigInfo
            var configFolder = await ViewModel.DataFolder.TryGetItemAsync(Constant.EnvFolderName);

            // TryGetItemAsync gives null when the folder is missing; the count then drops to 0,
            // and an empty list replaces the held one.
            if (configFolder is not null)
            {
                (IReadOnlyList<StorageFile> fileList, int count) = await GetConfigList(configFolder as StorageFolder);
                ConfigCount = count;

                foreach (var f in fileList)
                {
                    ConfigInfo configInfo = new ConfigInfo();
                    await configInfo.Load(f);

                    //check state
                    if (this.ConfigInfos != null && this.ConfigInfos.Count > 0)
                    {
                        // If the old list held a.env with Checked true, the newly loaded a.env
                        // gets Checked true; with duplicate names, the first match wins.
                        var matchedItems = this.ConfigInfos.Where(x => x.FileName == f.Name);
                        if (matchedItems != null && matchedItems.ToArray().Length > 0)
                        {
                            configInfo.Checked = matchedItems.ToArray()[0].Checked;
                        }
                    }

                    ConfigInfos.Add(configInfo);
                }
            }
            else
            {
                ConfigCount = 0;
            }

            //3. Update ConfigInfo
            this.ConfigInfos = ConfigInfos;
            return ConfigInfos;
        }

        public async Task<ObservableCollection<ConfigInfo>> UpdateMediaList(StorageDevice SaveDestination)
        {
            ObservableCollection<ConfigInfo> ConfigInfos = new ObservableCollection<ConfigInfo>();

            //2. Check the Config folder and update ConfigInfo
            var configFolder = await StorageFolder.GetFolderFromPathAsync((SaveDestination).Folder.Path);
            // Unlike the data-folder path, this one leaves ConfigCount alone; with no export
            // folder, the held media list becomes empty.
            var configExport = await configFolder.TryGetItemAsync(Constant.EnvExportFolder);
            
            if (configExport is not null)
            {
                (IReadOnlyList<StorageFile> fileList, int count) = await GetConfigList(configExport as StorageFolder);

                foreach (var f in fileList)
                {
                    ConfigInfo configInfo = new ConfigInfo();
                    await configInfo.Load(f);

                    //check state
                    if (MediaConfigInfos != null && MediaConfigInfos.Count > 0)
                    {
                        var matchedItems = MediaConfigInfos.Where(x => x.FileName == f.Name);
                        if (matchedItems != null && matchedItems.ToArray().Length > 0)
                        {
                            configInfo.Checked = matchedItems.ToArray()[0].Checked;
                        }
                    }

                    ConfigInfos.Add(configInfo);
                }
            }

            //3. Update ConfigInfo
            this.MediaConfigInfos = ConfigInfos;

            return ConfigInfos;
        }

        public async Task<(IReadOnlyList<StorageFile> fileList, int count)> GetConfigList(StorageFolder sourceFolder)
        {
            var q = new QueryOptions(CommonFileQuery.OrderBySearchRank, new List<string>() { ".env" });
            // Shallow depth returns only files directly in the folder, filtered to the .env
            // extension.
            q.FolderDepth = FolderDepth.Shallow;

            IReadOnlyList<StorageFile> fileList = await sourceFolder.CreateFileQueryWithOptions(q).GetFilesAsync();

            return (fileList, fileList.Count);
        }
    }
}
