/*
 * Loads saved recording settings from an INI file and hosts the dialogs behind the recording
 * settings panel. GetGUISettingFromFile reads GUISettingKirokuFile.ini, from a fallback folder if
 * the first has no such file, and copies its values into one of three RecordDataInfo objects and
 * the matching footer thumbnail state. The other handlers each open one dialog: start date and
 * time, record mode presets, or printer or SSD sampling speed. Where a dialog ends with OK, the
 * choice is sent to the device as a command.
 */
using MathNet.Numerics.LinearAlgebra;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Commands;
using Prism.Windows.Validation;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// Applies GUISettingKirokuFile.ini to the record target picked by tartget. Keys missing
        /// from the file take the defaults passed to the Profile getters. Any failure stops the
        /// load silently, and values assigned before the failure stay in place.
        /// </summary>
        private async Task GetGUISettingFromFile(StorageFolder folderPath, StorageFolder secondFolderPath, int tartget)
        {
            // Only folderPath is checked for null. secondFolderPath is used only when the first
            // lookup fails, and an exception there is caught by the outer catch.
            if (folderPath == null) return;

            // This outer catch covers a missing file in both folders as well as any error while
            // applying values.
            try
            {
                Profile ini = new Profile();
                bool secondSettingFlg = false;
                string strRecordName;

                try
                {
                    // GetFileAsync signals a missing file by throwing FileNotFoundException, which
                    // sets secondSettingFlg so the second folder is tried below.
                    var r1 = await folderPath.GetFileAsync("GUISettingKirokuFile.ini");
                    if (r1 != null) await ini.Open(r1);
                    else await ini.Open(await secondFolderPath.GetFileAsync("GUISettingKirokuFile.ini"));
                }
                catch (FileNotFoundException)
                {
                    secondSettingFlg = true;
                }

                if (secondSettingFlg)
                {
                    var r2 = await secondFolderPath.GetFileAsync("GUISettingKirokuFile.ini");
                    await ini.Open(r2);
                }

                RecordDataInfo target;
                // 0 selects the RA3100ForSaisei record info and 1 selects RA3100. Any other value,
                // such as 2 or -1, selects RA3100Comp.
                if (tartget == 0) target = ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo;
                else if (tartget == 1) target = ViewModel.MainControl.RA3100.RecordDataInfo;
                else target = ViewModel.RA3100Comp.RecordDataInfo;

                //名前　頭40文字のみ（記録名最大長が40文字）
                strRecordName = ini.GetProfileStringValue("RecordName", "Name", "NewRecord");
                // For example, a 45-character name stored in the file keeps only its first 40
                // characters.
                if (strRecordName.Length > Constant.RecordNameMaxLength) target.BaseName = strRecordName.Substring(0, 40);
                else target.BaseName = strRecordName;

                //自動採番
                target.IsAutoNumbering = ini.GetProfileBoolValue("RecordName", "Auto", true);
                // With no RecordName keys, auto numbering is on and starts at 1.
                target.AutoNumberingNo = ini.GetProfileUIntValue("RecordName", "No", 1);

                //Oscilloメモリー
                target.MemoryIsEndlessModeUI = ini.GetProfileBoolValue("Memory", "IsEndlessModeUI", false);

                //Oscilloメモリー設定した場合は、一度メモリー設定外してからロードを呼んだ場合に元に戻ってしまうので
                //Oscilloメモリー設定状態を保持する
                if (tartget == 1) preSettingKirokuMemoryIsActive = RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive;

                // The thumbnail branches below also follow tartget, so the settings must match the
                // same device chosen for target above.
                if (tartget == 1)
                {
                    // SlotNo is read twice with different defaults. A missing key gives the
                    // settings view slot 0 but gives the footer -2, and a negative footer slot
                    // skips the channel lookup.
                    ViewModel.SettingKirokuThumbnailSlotNo = ini.GetProfileIntValue("Thumbnail", "SlotNo", 0);
                    ViewModel.FooterThumbnail.TargetChannelSlotNo = ini.GetProfileIntValue("Thumbnail", "SlotNo", -2);
                    try
                    {
                        // TargetChannel is cleared first, so a failed or skipped lookup leaves no
                        // channel from earlier settings.
                        ViewModel.FooterThumbnail.TargetChannel = null; //初期化

                        int channel = ini.GetProfileIntValue("Thumbnail", "ChNo", -1);
                        // A channel is restored only when ChNo is present, the slot index is not
                        // negative, and that slot holds a module with status Inserted or
                        // NewInserted.
                        if (channel != -1 && ViewModel.FooterThumbnail.TargetChannelSlotNo >= 0)
                        {
                            if(RA3100.Slot[ViewModel.FooterThumbnail.TargetChannelSlotNo] != null)
                            {
                                if (RA3100.Slot[ViewModel.FooterThumbnail.TargetChannelSlotNo].Status == Slot.SlotStatus.Inserted || RA3100.Slot[ViewModel.FooterThumbnail.TargetChannelSlotNo].Status == Slot.SlotStatus.NewInserted)
                                {
                                    if (RA3100.Slot[ViewModel.FooterThumbnail.TargetChannelSlotNo].Module.Channels[channel] != null)
                                        ViewModel.FooterThumbnail.TargetChannel = RA3100.Slot[ViewModel.FooterThumbnail.TargetChannelSlotNo].Module.Channels[channel];
                                }
                            }
                        }

                        // If an index is out of range, the catch below skips this line as well, so
                        // the label keeps its earlier text.
                        if (ViewModel.FooterThumbnail.TargetChannel == null) ViewModel.SelectedThumbnailChString = "---";
                        else ViewModel.SelectedThumbnailChString = Modules.Channel.MakeChNumberText((ViewModel.FooterThumbnail.TargetChannelSlotNo + 1).ToString(), ViewModel.FooterThumbnail.TargetChannel.ChNoForView);
                    }
                    catch { /* 復元に失敗してもスキップ */ }
                    // スケールの設定
                    try
                    {
                        // The scale index is stored and then turned into a scale value by
                        // GetThumbnailScale. Index 4 also sets ScaleRecWhole.
                        ViewModel.ThumbnailSelectScaleIndex = ini.GetProfileIntValue("Thumbnail", "Scale", 0);
                        ViewModel.FooterThumbnail.Scale = ViewModel.GetThumbnailScale(ViewModel.ThumbnailSelectScaleIndex);
                        ViewModel.FooterThumbnail.ScaleRecWhole = ViewModel.ThumbnailSelectScaleIndex == 4;
                        ViewModel.FooterThumbnail.OutputPPDataEnable = false; //ReadOnlyなので、記録設定読込時にはOffを設定
                    }
                    catch (Exception)
                    {
                        // On failure the scale falls back to the first item in
                        // ThumbnailScaleItems, and whole-recording scaling is turned off.
                        ViewModel.ThumbnailSelectScaleIndex = 0;
                        ViewModel.SelectThnumbanilScale = ViewModel.ThumbnailScaleItems[0].ThumbnailScale;
                        ViewModel.FooterThumbnail.ScaleRecWhole = false;
                        ViewModel.FooterThumbnail.OutputPPDataEnable = false; //ReadOnlyなので、記録設定読込時にはOffを設定
                    }
                    // UpdateViewPreset runs after the thumbnail fields are set, so the view preset
                    // reflects the loaded values.
                    UpdateViewPreset();
                }
                else if (tartget == 0)
                {
                    // Only the footer slot is set from SlotNo here, with default -2. The settings
                    // view slot number is not changed.
                    ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo = ini.GetProfileIntValue("Thumbnail", "SlotNo", -2);
                    try
                    {
                        ViewModel.FooterThumbnailforSaisei.TargetChannel = null; //初期化

                        int channel = ini.GetProfileIntValue("Thumbnail", "ChNo", -1);
                        if (channel != -1 && ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo >= 0)
                        {
                            if(RA3100.Slot[ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo] != null)
                            {
                                if (RA3100.Slot[ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo].Status == Slot.SlotStatus.Inserted || RA3100.Slot[ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo].Status == Slot.SlotStatus.NewInserted)
                                {
                                    if (RA3100.Slot[ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo].Module.Channels[channel] != null)
                                        ViewModel.FooterThumbnailforSaisei.TargetChannel = RA3100.Slot[ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo].Module.Channels[channel];
                                }
                            }
                        }

                        if (ViewModel.FooterThumbnailforSaisei.TargetChannel == null) ViewModel.SelectedThumbnailChString = "---";
                        else ViewModel.SelectedThumbnailChString = Modules.Channel.MakeChNumberText((ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo + 1).ToString(), ViewModel.FooterThumbnailforSaisei.TargetChannel.ChNoForView);
                    }
                    catch { /* 復元に失敗してもスキップ */ }
                    // スケールの設定
                    try
                    {
                        ViewModel.ThumbnailSelectScaleIndexForSaisei = ini.GetProfileIntValue("Thumbnail", "Scale", 0);
                        ViewModel.FooterThumbnailforSaisei.Scale = ViewModel.GetThumbnailScale(ViewModel.ThumbnailSelectScaleIndexForSaisei);
                        ViewModel.FooterThumbnailforSaisei.ScaleRecWhole = ViewModel.ThumbnailSelectScaleIndexForSaisei == 4;
                        // Unlike target 1, this target reads OutputPPDataEnable from the file's
                        // Output key, with default false.
                        ViewModel.FooterThumbnailforSaisei.OutputPPDataEnable = ini.GetProfileBoolValue("Thumbnail", "Output", false);
                    }
                    catch (Exception)
                    {
                        // The fallback sets the stored index to 4 but takes the scale from index 0
                        // and turns ScaleRecWhole off.
                        ViewModel.ThumbnailSelectScaleIndexForSaisei = 4;
                        ViewModel.FooterThumbnailforSaisei.Scale = ViewModel.GetThumbnailScale(0);
                        ViewModel.FooterThumbnailforSaisei.ScaleRecWhole = false;
                        ViewModel.FooterThumbnailforSaisei.OutputPPDataEnable = false;
                    }
                    UpdateViewPreset();
                }
                else
                {
                    // This target writes to flat FooterThumbnailforComp_ properties and looks
                    // slots up in ViewModel.RA3100Comp. No channel label is updated here.
                    ViewModel.FooterThumbnailforComp_TargetChannelSlotNo = ini.GetProfileIntValue("Thumbnail", "SlotNo", -2);
                    try
                    {
                        ViewModel.FooterThumbnailforComp_TargetChannel = null; //初期化

                        int channel = ini.GetProfileIntValue("Thumbnail", "ChNo", -1);
                        if (channel != -1 && ViewModel.FooterThumbnailforComp_TargetChannelSlotNo >= 0)
                        {
                            if (ViewModel.RA3100Comp.Slot[ViewModel.FooterThumbnailforComp_TargetChannelSlotNo] != null)
                            {
                                if (ViewModel.RA3100Comp.Slot[ViewModel.FooterThumbnailforComp_TargetChannelSlotNo].Status == Slot.SlotStatus.Inserted || ViewModel.RA3100Comp.Slot[ViewModel.FooterThumbnailforComp_TargetChannelSlotNo].Status == Slot.SlotStatus.NewInserted)
                                {
                                    if (ViewModel.RA3100Comp.Slot[ViewModel.FooterThumbnailforComp_TargetChannelSlotNo].Module.Channels[channel] != null)
                                        ViewModel.FooterThumbnailforComp_TargetChannel = ViewModel.RA3100Comp.Slot[ViewModel.FooterThumbnailforComp_TargetChannelSlotNo].Module.Channels[channel];
                                }
                            }
                        }
                    }
                    catch { /* 復元に失敗してもスキップ */ }
                    // スケールの設定
                    try
                    {
                        ViewModel.FooterThumbnailforComp_Scale = ini.GetProfileIntValue("Thumbnail", "Scale", 0);
                    }
                    catch (Exception)
                    {
                        ViewModel.FooterThumbnailforComp_Scale = 0;
                    }

                    // Output is read outside the inner try blocks, so an error here falls through
                    // to the outer catch.
                    ViewModel.FooterThumbnailforComp_Output = ini.GetProfileBoolValue("Thumbnail", "Output", false);
                }

                ini = null;
            }
            catch { /* ファイルが存在しないなど読込に失敗してもスキップ */ }
        }

        /// <summary>
        /// Opens the start date and time dialog, starting from the current SettingKirokuStartDate
        /// and SettingKirokuStartTime.
        /// </summary>
        private async void ShowSettingKirokuStartDateTime()
        {
            var dialog = new UctlSettingStartDateTime(ViewModel, SettingKirokuStartDate, SettingKirokuStartTime);
            await dialog.ShowDialogAsync();
        }

        /// <summary>
        /// Right-tap handler that lets the user pick a record mode preset and sends it to the
        /// device.
        /// </summary>
        private async void SLOT2SLOT(object sender, RightTappedRoutedEventArgs e)
        {
            // The event is marked handled before any checks, so the right tap goes no further even
            // when the handler returns early.
            e.Handled = true;

            // Presets cannot be changed while the display is in the Record state.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            UctlChSettingSelectItem.Result result;
            using (var ctl = new UctlChSettingSelectItem(ViewModel))
            {
                result = await ctl.OpenPreset(ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_"), RA3100.RA3100RecordParameter, RA3100.RA3100Status.RecordStartErrorStatsu.RecordMode);
            }

            // Any result other than OK, such as a cancel, sends nothing.
            if (result.ResultType != UctlChSettingSelectItem.Result.ResultTypeEnum.OK) return;

            // The chosen index fills the first comma-separated field of S01, and the remaining
            // fields are sent empty.
            await SendCmd(CommandCode.S01, result.SelectIndex + ",,,,,,,,,,,,");
        }

        private async void ShowSamplingFrequencyPrinter()
        {
            // When AnySpeedActive is set, the user paper feed dialog is shown in place of the
            // sampling list. That dialog is opened without awaiting it, and the method returns.
            if(ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
            {
                var dialog = new UctlSettingUserPaperFeed(ViewModel);
                dialog.OpenDialog();
                return;
            }

            // The list shows frequencies or periods, following the current SamplingDisplayMode.
            var type = ViewModel.SamplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.Frequency ? typeof(PrinterSamplingFreq) : typeof(PrinterSamplingPeriod);

            UctlSelectItemDialog.Result result;
            // The dialog starts on the index that GetSamplingIndex finds for the printer's current
            // SamplingTime.
            using (var dialogBox = new UctlSelectItemDialog(ViewModel, ResourceLoader.GetForViewIndependentUse().GetString("SamplingSpeed__"), type, GetSamplingIndex(Target.Printer, RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime)))
            {
                result = await dialogBox.ShowDialogAsync();
            }

            // Only an OK result sends the selected index as a printer sampling change.
            if (result.ResultType == UctlSelectItemDialog.Result.ResultTypeEnum.OK) await ViewModel.SendCmdSamplingTimeChange(result.SelectIndex, MainPageViewModel.RecordType.Printer);
        }

        private async void ShowSamplingFrequencySSD()
        {
            // The SSD lists follow the same frequency or period choice as the printer lists.
            var type = ViewModel.SamplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.Frequency ? typeof(SSDSamplingFreq) : typeof(SSDSamplingPeriod);

            UctlSelectItemDialog.Result result;
            // The starting index comes from the SSD's current SamplingTime.
            using (var dialogBox = new UctlSelectItemDialog(ViewModel, ResourceLoader.GetForViewIndependentUse().GetString("SamplingSpeed__"), type, GetSamplingIndex(Target.SSD, RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime)))
            {
                // (Another model disabled its 0.5 Hz entry for PP data; this model's SSD list has
                // no such entry.)
                result = await dialogBox.ShowDialogAsync();
            }

            // The selected index is sent as an SSD sampling change only on OK.
            if (result.ResultType == UctlSelectItemDialog.Result.ResultTypeEnum.OK) await ViewModel.SendCmdSamplingTimeChange(result.SelectIndex, MainPageViewModel.RecordType.SSD);
        }
    }
}
