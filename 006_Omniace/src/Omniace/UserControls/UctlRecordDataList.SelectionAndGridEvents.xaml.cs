/*
 * Handles selection in the record data list. Pressing a grid row recolors that row's two name
 * cells and sets SelectedItem. When the selected item's content changes, the record's folder,
 * header file, settings file and RA3100Structure are read into a RecordDataInfo and copied into
 * the RecordDataInfo* display properties. The shared selectedIndex ties these together: the press
 * handler and the after-loaded handler set it, and the detail loader publishes only while it still
 * equals SelectedItem's position in RecordDataInfos. Two flags, doingSelectedItemcChanged and
 * waiteingSelectedItemcChanged, make a call that arrives during a load wait, and drop further
 * calls that arrive while one is already waiting.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using MathNet.Numerics;
using Omniace.Models;
using Omniace.ViewModels;
using System.Linq.Expressions;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Omniace.Converters;
using Windows.Storage;
using Windows.ApplicationModel.Resources;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI;
using Windows.UI.Popups;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System.Security.Cryptography;

namespace Omniace.UserControls
{
    public sealed partial class UctlRecordDataList : UserControl
    {
        /// <summary>
        /// SelectedItemの中身変更時に呼ばれる
        /// </summary>
        public async void ChildSelectedItem_PropertyChanged()
        {
            // If a load is already running, this call either gives up because another call is
            // already queued, or becomes the queued call and polls every 500 ms until the running
            // load clears doingSelectedItemcChanged in its finally block.
            if (doingSelectedItemcChanged)
            {
                // Extra calls made during a run can be dropped because the queued call reads the
                // current SelectedItem only after it starts.
                if (waiteingSelectedItemcChanged == true)
                {
                    return;
                }
                waiteingSelectedItemcChanged = true;
                do
                {
                    //500msec待つ
                    await Task.Delay(500);
                }
                while (doingSelectedItemcChanged == true);
            }
            try
            {
                // Clearing the waiting flag here lets a call that arrives during this run queue
                // itself, which the check after loading depends on.
                doingSelectedItemcChanged = true;
                waiteingSelectedItemcChanged = false;

                // With no selection, the row index is forgotten and the shown details are cleared;
                // the finally block still releases the running flag.
                if (SelectedItem == null)
                {
                    selectedIndex = -1;
                    InitializeData();
                    return;
                };

                RecordDataInfo recordDataInfo = new RecordDataInfo((SimpleRecordDataInfoForList)SelectedItem);
                StorageFolder ErrorRecFolder;
                // Both folder lookups must succeed: if the record folder under RecordFolder or the
                // folder at recordDataInfo.Path cannot be opened, the method returns without
                // touching the shown details.
                try
                {
                    //レコードフォルダを取得
                    ErrorRecFolder = await MainViewModel.RecordFolder.GetFolderAsync(recordDataInfo.FolderName);

                    //フォルダを取得
                    StorageFolder SettingFolder = await StorageFolder.GetFolderFromPathAsync(recordDataInfo.Path);
                    //サイズを取得
                    recordDataInfo.FolderSize = await RecordDataInfo.GetFlderSize(SettingFolder);
                    SettingFolder = null;
                }
                catch
                {
                    return;
                }
                try
                {
                    try
                    {
                        //レコード開始時刻の取得
                        Profile profile = new Profile();
                        StorageFile storageFile;
                        // The start time is read from RecordHeader.txt; any failure to open or
                        // parse it falls back to the localized unspecified-date text instead of
                        // aborting.
                        storageFile = await ErrorRecFolder.GetFileAsync("RecordHeader.txt");
                        await profile.Open(storageFile);
                        recordDataInfo.DateTime = RecordDataInfo.GetRecStartTime(profile);
                    }
                    catch
                    {
                        recordDataInfo.DateTime = ResourceLoader.GetForViewIndependentUse().GetString("UnspecifiedDatetimeString");
                    }
                    try
                    {
                        Profile Rec_Setting = new Profile();
                        StorageFile storageFile;
                        // The base name and auto-numbering state come from the settings file; on
                        // failure they fall back to an empty name, numbering off, and number 1.
                        storageFile = await ErrorRecFolder.GetFileAsync("GUISettingKirokuFile.ini");
                        await Rec_Setting.Open(storageFile);

                        (recordDataInfo.BaseName, recordDataInfo.IsAutoNumbering, recordDataInfo.AutoNumberingNo) = RecordDataInfo.GetRecordName(Rec_Setting);
                    }
                    catch
                    {
                        recordDataInfo.BaseName = "";
                        recordDataInfo.IsAutoNumbering = false;
                        recordDataInfo.AutoNumberingNo = 1;
                    }

                    // RA3100Structure is given the ComRACentral object of the page's view model
                    // through SetGBM before it loads the record folder named by FolderName;
                    // DataContext must be a MainPageViewModel, or the cast throws into the catch
                    // below.
                    var RA3100Info = new RA3100Structure();

                    var MainControl = (MainPageViewModel)this.DataContext;
                    RA3100Info.SetGBM(MainControl.MainControl.ComRACentral);

                    RA3100Info.RecordDataFolderName = recordDataInfo.FolderName;
                    await RA3100Info.Load(MainViewModel.RecordFolder);

                    // Copies the version fields, computer name, control mode, recording target,
                    // per-target sampling settings, and the nine slot modules with their versions
                    // from the loaded structure.
                    recordDataInfo.Major = RA3100Info.RecordDataInfo.Major;
                    recordDataInfo.Minor = RA3100Info.RecordDataInfo.Minor;
                    recordDataInfo.Revision = RA3100Info.RecordDataInfo.Revision;
                    recordDataInfo.Beta = RA3100Info.RecordDataInfo.Beta;
                    recordDataInfo.Version = RA3100Info.RecordDataInfo.Version;
                    recordDataInfo.ComputerName = RA3100Info.RecordDataInfo.ComputerName;
                    recordDataInfo.ControlMode = RA3100Info.RecordDataInfo.ControlMode;
                    recordDataInfo.IsWindowRec = RA3100Info.RecordDataInfo.IsWindowRec;
                    recordDataInfo.RecordTarget = RA3100Info.RecordDataInfo.RecordTarget;
                    recordDataInfo.RecordTerm = RA3100Info.RecordDataInfo.RecordTerm;
                    recordDataInfo.PrinterSamplingTime = RA3100Info.RecordDataInfo.PrinterSamplingTime;
                    recordDataInfo.PrinterDataType = RA3100Info.RecordDataInfo.PrinterDataType;
                    recordDataInfo.PrinterRealTimeRec = RA3100Info.RecordDataInfo.PrinterRealTimeRec;
                    recordDataInfo.PrinterSheetNo = RA3100Info.RecordDataInfo.PrinterSheetNo;
                    recordDataInfo.SSDSamplingTime = RA3100Info.RecordDataInfo.SSDSamplingTime;
                    recordDataInfo.SSDDataType = RA3100Info.RecordDataInfo.SSDDataType;
                    recordDataInfo.MemorySamplingTime = RA3100Info.RecordDataInfo.MemorySamplingTime;
                    recordDataInfo.MemoryDataType = RA3100Info.RecordDataInfo.MemoryDataType;
                    recordDataInfo.MemorySize = RA3100Info.RecordDataInfo.MemorySize;
                    recordDataInfo.MemoryBlockCount = RA3100Info.RecordDataInfo.MemoryBlockCount;
                    recordDataInfo.MemoryPreTrigger = RA3100Info.RecordDataInfo.MemoryPreTrigger;
                    recordDataInfo.MemoryRecordBlockCount = RA3100Info.RecordDataInfo.MemoryRecordBlockCount;
                    recordDataInfo.Slot1Module = RA3100Info.RecordDataInfo.Slot1Module;
                    recordDataInfo.Slot2Module = RA3100Info.RecordDataInfo.Slot2Module;
                    recordDataInfo.Slot3Module = RA3100Info.RecordDataInfo.Slot3Module;
                    recordDataInfo.Slot4Module = RA3100Info.RecordDataInfo.Slot4Module;
                    recordDataInfo.Slot5Module = RA3100Info.RecordDataInfo.Slot5Module;
                    recordDataInfo.Slot6Module = RA3100Info.RecordDataInfo.Slot6Module;
                    recordDataInfo.Slot7Module = RA3100Info.RecordDataInfo.Slot7Module;
                    recordDataInfo.Slot8Module = RA3100Info.RecordDataInfo.Slot8Module;
                    recordDataInfo.Slot9Module = RA3100Info.RecordDataInfo.Slot9Module;
                    recordDataInfo.Slot1ModuleVersion = RA3100Info.RecordDataInfo.Slot1ModuleVersion;
                    recordDataInfo.Slot2ModuleVersion = RA3100Info.RecordDataInfo.Slot2ModuleVersion;
                    recordDataInfo.Slot3ModuleVersion = RA3100Info.RecordDataInfo.Slot3ModuleVersion;
                    recordDataInfo.Slot4ModuleVersion = RA3100Info.RecordDataInfo.Slot4ModuleVersion;
                    recordDataInfo.Slot5ModuleVersion = RA3100Info.RecordDataInfo.Slot5ModuleVersion;
                    recordDataInfo.Slot6ModuleVersion = RA3100Info.RecordDataInfo.Slot6ModuleVersion;
                    recordDataInfo.Slot7ModuleVersion = RA3100Info.RecordDataInfo.Slot7ModuleVersion;
                    recordDataInfo.Slot8ModuleVersion = RA3100Info.RecordDataInfo.Slot8ModuleVersion;
                    recordDataInfo.Slot9ModuleVersion = RA3100Info.RecordDataInfo.Slot9ModuleVersion;
                    RA3100Info = null;
                }
                catch
                {
                    // A failure in the header, settings or structure stage clears the shown
                    // details through InitializeData.
                    InitializeData();
                }

                // A newer call queued itself while this one was awaiting file I/O, so publishing
                // is skipped and that call, which reads the current SelectedItem, supplies the
                // final values.
                if (waiteingSelectedItemcChanged == true)
                {
                    return;
                }
                try
                {
                    // The selection may have moved while files were being read, so details are
                    // published only if selectedIndex still points at this item; a slow load then
                    // cannot overwrite a newer row's details. If SelectedItem is not in
                    // RecordDataInfos, IndexOf gives -1, which matches only when selectedIndex is
                    // also -1.
                    if (selectedIndex == RecordDataInfos.IndexOf((SimpleRecordDataInfoForList)SelectedItem))
                    {

                        RecordDataInfoName = recordDataInfo.Name;

                        RecordDataInfoStartDateTime = recordDataInfo.GetStartDateTime();

                        // Memory recordings show "---" as their end time; other targets compute it
                        // from the record info.
                        if (recordDataInfo.RecordTarget == RecordDataInfo.RecordTargetEnum.Memory)
                        {
                            RecordDataInfoEndDateTime = "---";

                        }
                        else {

                            RecordDataInfoEndDateTime = recordDataInfo.GetEndDateTime();
                        }
                        
                        RecordDataInfoComputerName = recordDataInfo.ComputerName;
                        // Joins two localized labels with the record and file versions, in the
                        // form "<Record label> : <RecordVersion> <File label> : <Version>".
                        RecordDataInfoVersion = ResourceLoader.GetForViewIndependentUse().GetString("Record__") + " : " + recordDataInfo.RecordVersion + " " +
                                                 ResourceLoader.GetForViewIndependentUse().GetString("File_") + " : " + recordDataInfo.Version;

                        RecordDataInfoFolderSize = recordDataInfo.GetFolderSizeString();
                        RecordDataInfoControlMode = Enum2TextConverter.GetEnumDescription(recordDataInfo.ControlMode);

                        RecordDataInfoPrinterSamplingTime = recordDataInfo.PrinterSamplingTime;
                        RecordDataInfoPrinterDataType = recordDataInfo.PrinterDataType;
                        RecordDataInfoPrinterRealTime = recordDataInfo.PrinterRealTimeText;

                        RecordDataInfoSSDSamplingTime = recordDataInfo.SSDSamplingTime;
                        RecordDataInfoSSDDataType = recordDataInfo.SSDDataType;

                        RecordDataInfoMemorySamplingTime = recordDataInfo.MemorySamplingTime;
                        RecordDataInfoMemoryDataType = recordDataInfo.MemoryDataType;
                        RecordDataInfoMemorySize = recordDataInfo.MemorySize;
                        // Shown as recorded blocks over total blocks, so 3 recorded out of 8 gives
                        // "3 / 8".
                        RecordDataInfoMemoryBlockCount = recordDataInfo.MemoryRecordBlockCount + " / " + recordDataInfo.MemoryBlockCount;
                        RecordDataInfoMemoryPreTrigger = recordDataInfo.MemoryPreTrigger;

                        RecordDataInfoSlot1Module = recordDataInfo.Slot1Module;
                        RecordDataInfoSlot2Module = recordDataInfo.Slot2Module;
                        RecordDataInfoSlot3Module = recordDataInfo.Slot3Module;
                        RecordDataInfoSlot4Module = recordDataInfo.Slot4Module;
                        RecordDataInfoSlot5Module = recordDataInfo.Slot5Module;
                        RecordDataInfoSlot6Module = recordDataInfo.Slot6Module;
                        RecordDataInfoSlot7Module = recordDataInfo.Slot7Module;
                        RecordDataInfoSlot8Module = recordDataInfo.Slot8Module;
                        RecordDataInfoSlot9Module = recordDataInfo.Slot9Module;

                        RecordDataInfoSlot1ModuleVersion = recordDataInfo.Slot1ModuleVersion;
                        RecordDataInfoSlot2ModuleVersion = recordDataInfo.Slot2ModuleVersion;
                        RecordDataInfoSlot3ModuleVersion = recordDataInfo.Slot3ModuleVersion;
                        RecordDataInfoSlot4ModuleVersion = recordDataInfo.Slot4ModuleVersion;
                        RecordDataInfoSlot5ModuleVersion = recordDataInfo.Slot5ModuleVersion;
                        RecordDataInfoSlot6ModuleVersion = recordDataInfo.Slot6ModuleVersion;
                        RecordDataInfoSlot7ModuleVersion = recordDataInfo.Slot7ModuleVersion;
                        RecordDataInfoSlot8ModuleVersion = recordDataInfo.Slot8ModuleVersion;
                        RecordDataInfoSlot9ModuleVersion = recordDataInfo.Slot9ModuleVersion;

                    }
                }
                catch
                {

                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so that a queued call's
                // polling loop can end.
                doingSelectedItemcChanged = false;
            }

        }

        /// <summary>
        /// Highlights the pressed row and selects its item, and is ignored whenever the media copy
        /// mode is not the default. When the checkbox column is visible it occupies column 0, and
        /// presses on that column do nothing here. In that case the two recolored columns move from
        /// 0 and 1 to 1 and 2.
        /// </summary>
        private async void UctlDataGrid_CellPointerPressed(object sender, UctlDataGridCellEventArgs e)
        {
            //編集モードの場合は、Pressedイベントを無視する
            if (MainViewModel.MediaCopyMode != default(MainPageViewModel.MediaCopyModeEnum))
            {
                return;
            }

            //CheckBox列、ファイル名列、または、選択列がすでに表示されている場合、ハイライトを追加する
            if ((CheckBoxColVisibility == Visibility.Visible && 1 <= e.Cell.ColumnIndex) ||
                (CheckBoxColVisibility == Visibility.Collapsed))
            {
                int StartColumn = 0;

                if (CheckBoxColVisibility == Visibility.Visible)
                {
                    StartColumn = 1;
                }

                // Each cell is a Panel whose second child is the TextBlock. The previously
                // selected row is restored first, then the pressed row gets black text on a
                // light-blue background.
                for (int ColPos = StartColumn; ColPos < StartColumn + 2; ColPos++)
                {
                    // The old row is restored only if its index falls within the realized row
                    // cells.
                    if (selectedIndex != -1 && selectedIndex < rowCells.Count)
                    {
                        // Restored rows get a transparent background when checkboxes are shown or
                        // when the record's major version equals the app's. Otherwise an opaque
                        // black background marks a version mismatch.
                        if (CheckBoxColVisibility == Visibility.Visible ||
                            RecordDataInfos[selectedIndex].Major == int.Parse(App.UIFSystemVerMajor))
                        {
                            ((TextBlock)(rowCells[selectedIndex][ColPos] as Panel).Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 0x99, 0xE2, 0xFF));
                            (rowCells[selectedIndex][ColPos] as Panel).Background = new SolidColorBrush(Color.FromArgb(0, 0x29, 0x97, 0xC3));

                        }
                        else
                        {
                            //バージョンが合わない場合はこちら
                            ((TextBlock)(rowCells[selectedIndex][ColPos] as Panel).Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 0x99, 0xE2, 0xFF));
                            (rowCells[selectedIndex][ColPos] as Panel).Background = new SolidColorBrush(Color.FromArgb(255, 0x00, 0x00, 0x00));

                        }
                    }

                    ((TextBlock)(rowCells[e.Cell.RowIndex][ColPos] as Panel).Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 0x00, 0x00, 0x00));
                    (rowCells[e.Cell.RowIndex][ColPos] as Panel).Background = new SolidColorBrush(Color.FromArgb(255, 0x99, 0xE2, 0xFF));

                };

                // The grid can report a row before RecordDataInfos has grown to that index, so the
                // loop polls every 100 ms until the item exists before SelectedItem is assigned.
                selectedIndex = e.Cell.RowIndex;

                while (RecordDataInfos.Count <= selectedIndex)
                {
                    await Task.Delay(100);
                }
                SelectedItem = RecordDataInfos[selectedIndex];
                
            }
        }
        /// <summary>
        /// Runs after the grid loads a batch of rows, mapping the e.Rows.Count rows that start at
        /// e.StartRowIndex onto RecordDataInfos positions; for example, start 20 with 10 rows
        /// covers positions 20 to 29. Base info is loaded only for items whose DateTimeForView is
        /// still null, so rows that were already loaded are not read again. A row whose folder name
        /// matches MainViewModel.RecDataSelectedFolderName becomes selectedIndex, and if several
        /// match, the last one wins. AfterLoaded is then raised with the same arguments.
        /// </summary>
        private async Task UctlDataGrid_AfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
        {
            int currentPosition = e.StartRowIndex;
            for (int i = 0; i < e.Rows.Count; i++)
            {
                if (RecordDataInfos[currentPosition + i].DateTimeForView == null)
                {
                    await RecordDataInfos[currentPosition + i].LoadBaseInfo();
                }
                if (RecordDataInfos[currentPosition + i].FolderName == MainViewModel.RecDataSelectedFolderName)
                {
                    selectedIndex = currentPosition + i;
                }
            }
            AfterLoaded?.Invoke(sender, e);

        }
    }
}
