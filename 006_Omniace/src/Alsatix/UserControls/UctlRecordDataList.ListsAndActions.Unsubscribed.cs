/*
 * Opens the selected saved record as an analysis result, and reloads the record list from the
 * configured record path. LoadData_Click passes the loaded result through
 * MainViewModel.SelectedAnalysisResultData, so that property holds it only while
 * AddAnalysisResultViewModel runs and is null after. RefreshData takes the path from the option
 * settings before listing, so the list follows the current setting.
 */
namespace Omniace.UserControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO.Compression;
    using System.Linq;
    using Windows.ApplicationModel;
    using Windows.Foundation;
    using Windows.UI.Popups;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using global::UwpGBM;
    using Omniace.Models;
    using Omniace.ViewModels;
    using Windows.Storage;
    using Windows.Storage.FileProperties;
    using Windows.Storage.Pickers;

    // Moved unchanged from UctlRecordDataList.ListsAndActions.xaml.cs: LoadData_Click and RefreshData have no
    // caller and no XAML wiring (grep), and use names that exist nowhere in this program
    // (UctlAnalysisList, ResultDataBase, SettingDatas, MainPageViewModel.RecordDataPath …).
    // The file is left out of the build.
    public sealed partial class UctlRecordDataList : UserControl
    {
        private async void LoadData_Click(object sender, RoutedEventArgs e)
        {
            if (this.RecordDataInfos.Count > 0)
            {
                // Only the first row with Select set is opened. With no row selected, the click
                // does nothing.
                RecordDataInfo selRdi =
                    this.RecordDataInfos.FirstOrDefault(o => o.Select);

                if (selRdi != null)
                {
                    // Example: RecordDataPath C:\Rec, SavedPath grp and Saved a.dat give
                    // C:\Rec\grp\a.dat.
                    string savedPath =
                        $@"{this.MainViewModel.RecordDataPath}\{selRdi.SavedPath}\{selRdi.Saved}";

                    ResultDataBase rdb = UctlAnalysisList.LoadData(savedPath);

                    this.MainViewModel.SelectedAnalysisResultData = rdb;
                    this.MainViewModel.SelectedAnalysisResultData.Header = selRdi.Saved;
                    this.MainViewModel.SelectedAnalysisResultData.SavedPath = $@"{selRdi.SavedPath}";

                    await this.MainViewModel.AddAnalysisResultViewModel(this.MainViewModel.SelectedAnalysisResultData);
                    // Cleared after the await, so the property stops pointing at the result once
                    // it has been handed over.
                    this.MainViewModel.SelectedAnalysisResultData = null;
                }
            }
        }

        private void RefreshData(object sender, RoutedEventArgs e)
        {
            this.MainViewModel.RecordDataPath = SettingDatas.OptionData.RecordPath;

            // Listing runs only when a path is set.
            if (this.MainViewModel.RecordDataPath.Length > 0)
            {
                this.CatRecordData();
            }
        }
    }
}
