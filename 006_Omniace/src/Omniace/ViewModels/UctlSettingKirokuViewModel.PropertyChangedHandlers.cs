/*
 * Routes change notifications for the recording settings to refresh and apply methods. The first
 * handler watches the shared ViewModel: pivot and visibility changes reset the record-parameter
 * check and rebuild the view, and thumbnail scale changes redraw thumbnails. The second handler
 * reacts to this model's own settings by name, and most of its write calls run only when the UI
 * value differs from the one held in RA3100.RA3100RecordParameter. The third applies item-level
 * toggles by name and awaits the matching setter. All three are async void, so callers cannot
 * await them and steps after an await finish later.
 */
using MathNet.Numerics;
using Microsoft.Toolkit.Uwp.UI;
using Omniace.Models;
using Prism.Windows.Validation;
using RA3100FileConverterWPF;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel.AppService;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Security.Authentication.Web;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using static Omniace.Models.Constant;
using static Omniace.Models.RA3100RecordParameter;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        async void OnSettingKirokuPropertyChangedAsync(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.KirokuPivotSelectedIndex):
                    UpdatePivotHeaderTextColor();
                    // Refreshes only while the settings panel is visible and the recording pivot
                    // is selected. UpdateView is awaited first, so UpdateEnable and UpdateExtMode
                    // see the refreshed view.
                    if (ViewModel.VisibilitySettingKiroku == Visibility.Visible && ViewModel.KirokuPivotSelectedIndex == SettingKirokuPivotIndex_Kiroku)
                    {
                        ViewModel.SetCheckRecParam(0);
                        await UpdateView();
                        UpdateEnable();
                        UpdateExtMode();
                    }
                    break;
                case nameof(ViewModel.VisibilitySettingKiroku):
                    // Same refresh as the pivot case, but it is also skipped while the preset
                    // panel is visible.
                    if (ViewModel.VisibilitySettingKiroku == Visibility.Visible && ViewModel.KirokuPivotSelectedIndex == SettingKirokuPivotIndex_Kiroku && ViewModel.VisibilitySettingPriset == Visibility.Collapsed)
                    {
                        ViewModel.SetCheckRecParam(0);
                        await UpdateView();
                        UpdateEnable();
                        UpdateExtMode();
                    }
                    break;
                // Both scale index properties lead to the same thumbnail refresh.
                case nameof(ViewModel.ThumbnailSelectScaleIndex):
                    UpdateThumbnail();
                    break;
                case nameof(ViewModel.ThumbnailSelectScaleIndexForSaisei):
                    UpdateThumbnail();
                    break;
            }
        }

        async void OnSettingKirokuPropertyChangedAsync(PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SettingKirokuTimeIsMaxMode":
                    UpdateEnable();
                    break;
                case "SettingKirokuMemorySamplingFreq":
                    UpdateMemoryRecordTerm();
                    break;
                case "SettingKirokuPrinterIsActive":
                    UpdateExtMode();
                    break;
                case "SettingKirokuPrinterSheetNo":
                    // The setting is compared with SheetNumber minus one. For example, with
                    // SheetNumber 3 a setting of 2 counts as unchanged, so nothing is written.
                    if ((int)SettingKirokuPrinterSheetNo != RA3100.RA3100RecordParameter.PrinterRecordParameter.SheetNumber - 1)
                        await SetPrinterSheetNo();
                    break;
                case "SettingKirokuSsdIsActive":
                    UpdateExtMode();
                    break;
                case "SettingKirokuMemoryIsActive":
                    UpdateExtMode();
                    break;
                case "SettingKirokuMemorySize":
                    // The size is written only when it differs from BlockSampleSize, but the
                    // record term is recalculated either way.
                    if (SettingKirokuMemorySize != RA3100.RA3100RecordParameter.MemRecordParameter.BlockSampleSize)
                        await SetMemorySize();
                    UpdateMemoryRecordTerm();
                    break;
                case "SettingKirokuSamplingCount":
                    // Thinning runs only when the requested count differs from RecordSampleCount.
                    if (SettingKirokuSamplingCount != RA3100.RA3100RecordParameter.RecordSampleCount)
                        await ThinOut();
                    break;
            }
        }

        async void OnSettingKirokuPropertyItemChanged(string SettingType)
        {
            switch (SettingType)
            {
                case "PrinterRealTime":
                    await SetPrinterRealTime();
                    break;

                case "SSDActive":
                    // With a Window-mode preset present, turning the SSD off is refused: the flag
                    // is set back to true and SetSsdIsActive is not called.
                    if (ContainsPreset(RecordModeItemEnum.Window, this) && !SettingKirokuSsdIsActive)
                    {
                        SettingKirokuSsdIsActive = true;
                    }
                    else
                    {
                        await SetSsdIsActive();
                    }
                    break;

                case "MemoryActive":
                    if (SettingKirokuMemoryIsActive)
                    {
                        // Turning memory on restores the endless-mode choice saved in
                        // MemoryIsEndlessModeUI before the memory state is applied.
                        SettingKirokuMemoryIsEndlessMode = RA3100.RecordDataInfo.MemoryIsEndlessModeUI;
                    }
                    await SetMemoryIsActive();
                    break;

                case "MemoryEndlessMode":
                    // Saves the endless-mode choice so that the MemoryActive case can restore it
                    // later.
                    RA3100.RecordDataInfo.MemoryIsEndlessModeUI = SettingKirokuMemoryIsEndlessMode;
                    await SetMemoryIsActive();
                    break;

                case "CSVOutput":
                    await SetMemoryCsvOutput();
                    break;

                case "KirokuTimeMaxMode":
                    SetKirokuTimeIsMaxMode();
                    break;

                case "PrinterActive":
                    await SetPrinterIsActive();
                    break;
            }
        }
    }
}
