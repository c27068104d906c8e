/*
 * Copies the recording parameters held on RA3100 into the bound properties of the
 * recording-settings view model. It also writes the GUI-only parts of those settings to an
 * INI-style text file. UpdateViewTime fills each section through its own helper and runs the
 * enable, error and thumbnail refreshes last. UpdateViewKirokuTime splits the recording term, held
 * in milliseconds, into day to millisecond fields on the UI dispatcher. The memory endless-mode
 * flag is reconciled with the device value through preSettingKirokuMemoryIsActive and
 * memoryIsActiveChangedByUI, which carry state between refreshes. The save path picks one of three
 * data sources by a target number and writes the RecordName, Memory and Thumbnail sections,
 * replacing any existing file.
 */
using Omniace.Models;
using Omniace.Views;
using Prism.Commands;
using Prism.Unity.Windows;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : Prism.Windows.Validation.ValidatableBindableBase
    {
        private async Task UpdateViewTime()
        {
            // When no record parameters have been received, no property is touched, since every
            // step below dereferences them.
            if (RA3100.RA3100RecordParameter is null)
            {
                return;
            }
            UpdateViewName();
            UpdateViewAutoNumbering();
            await UpdateViewKirokuTime();
            UpdateViewKirokuSamplingCount();
            SettingKirokuTimeIsMaxMode = RA3100.RA3100RecordParameter.MaximumRecordMode;
            UpdateViewIntervalTerm(RA3100.RA3100RecordParameter.IntervaTerm);
            UpdateViewIntervalNum();
            // A RecordActive of 1 or more counts as active for printer, SSD and memory; for
            // memory, 2 also marks endless mode further down.
            SettingKirokuPrinterIsActive = RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive >= 1;
            UpdateViewPrinterSamplingFreq();
            UpdateViewPrinterPrintActive();
            UpdateViewPrinterSheetNo();

            SettingKirokuSsdIsActive = RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive >= 1;
            UpdateViewSSDSamplingFreq();
            SettingKirokuSsdDataType = RA3100.RA3100RecordParameter.SSDRecordParameter.DataType;

            SettingKirokuMemoryIsActive = RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive >= 1;
            // The same index picks from both MemorySamplingFreqList and DivSecList, so the two
            // lists must stay aligned entry for entry.
            SettingKirokuMemorySamplingFreq = ViewModel.MemorySamplingFreqList[GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime)];
            SettingKirokuMemorySamplingFreqText = ViewModel.DivSecList[GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime)];
            UpdateViewMemorySize();

            // In Replay the endless flag is taken only from the UI-held value, and
            // preSettingKirokuMemoryIsActive is left unchanged.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SettingKirokuMemoryIsEndlessMode = RA3100.RecordDataInfo.MemoryIsEndlessModeUI;
            }
            else
            {
                // This is true when RecordActive on the device differs from the value seen at the
                // last refresh and the UI did not cause the change; then the device value wins.
                if (memoryIsActiveChangedByUI == false && preSettingKirokuMemoryIsActive != RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive)
                {
                    // Infomation of tramsmited from RA3100 was changed but reflect UI was canceled.
                    // -> Set information so as to restore as transmitted RA3100
                    SettingKirokuMemoryIsEndlessMode = RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2;
                    // The UI-held copy is overwritten too, so a later refresh takes the device
                    // value rather than the earlier UI choice.
                    RA3100.RecordDataInfo.MemoryIsEndlessModeUI = RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2;
                }
                else
                {
                    // Take over UI selection
                    SettingKirokuMemoryIsEndlessMode = RA3100.RecordDataInfo.MemoryIsEndlessModeUI;
                }
                preSettingKirokuMemoryIsActive = RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive;
            }

            UpdateViewMemoryBlockNum();
            UpdateViewPreTrigger();
            UpdateViewMemoryCsvOutput();
            UpdateViewTriggerPointCriteriaValue();

            (int YYYY, int MM, int DD, int HH, int mm, int ss) = GetStartTime();
            // The year comes as an offset from 2000, so a YYYY of 24 gives 2024; the date is built
            // at midnight with a zero UTC offset.
            SettingKirokuStartDate = new DateTimeOffset(2000 + YYYY, MM, DD, 0, 0, 0, TimeSpan.Zero);
            // Seconds are fixed at 0, so the start time is kept to minute precision.
            SettingKirokuStartTime = new TimeSpan(HH, mm, 0);
            // The text is built from the two properties just set rather than from the tuple, and
            // is shown only down to minutes.
            StartTimeText = DateTimeToString.GetString(new DateTime(SettingKirokuStartDate.Year, SettingKirokuStartDate.Month, SettingKirokuStartDate.Day, SettingKirokuStartTime.Hours, SettingKirokuStartTime.Minutes, 0), DateTimeToString.DisplayUpTo.Minutes);

            // Update Preset
            UpdateViewPreset();
            // These run after every property above has been assigned.
            UpdateEnable();
            UpdateViewError();
            UpdateThumbnail();
        }

        /// <summary>
        /// This splits RecordTerm, in milliseconds, into day, hour, minute, second and millisecond
        /// fields by taking each larger unit out in turn.
        /// </summary>
        private async Task UpdateViewKirokuTime()
        {
            if (RA3100.RA3100RecordParameter is null)
            {
                return;
            }
            // The value is copied to a local because the lambda changes it as each unit is
            // removed.
            long time = RA3100.RA3100RecordParameter.RecordTerm;
            // The properties are set on the UI thread; awaiting lets UpdateViewTime go on only
            // after all five fields are set.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // For 90061001 ms: 1 day (86400000) leaves 3661001, 1 hour leaves 61001, 1 minute
                // leaves 1001, 1 second leaves 1 millisecond.
                SettingKirokuTimeDay = (int)(time / (1000 * 60 * 60 * 24));
                // The 1000L makes this product long, so a day count above 24 cannot overflow int
                // arithmetic.
                time = time - SettingKirokuTimeDay * (1000L * 60 * 60 * 24);
                SettingKirokuTimeHour = (int)(time / (1000 * 60 * 60));
                time = time - SettingKirokuTimeHour * (1000 * 60 * 60);
                SettingKirokuTimeMinute = (int)(time / (1000 * 60));
                time = time - SettingKirokuTimeMinute * (1000 * 60);
                SettingKirokuTimeSecond = (int)(time / 1000);
                time = time - SettingKirokuTimeSecond * (1000);
                SettingKirokuTimeMillisecond = (int)(time);
            });
        }

        /// <summary>
        /// This always writes to the fixed file name GUISettingKirokuFile.ini in the given folder.
        /// </summary>
        private async Task SaveGUISettingKirokuData(StorageFolder folderPath, int tartget)
        {
            await SaveGUISettingKirokuFile(folderPath, "GUISettingKirokuFile.ini", tartget);
        }

        /// <summary>
        /// Target 1 reads MainControl.RA3100 with FooterThumbnail, target 0 reads RA3100ForSaisei
        /// with FooterThumbnailforSaisei, and any other value reads RA3100Comp with the
        /// FooterThumbnailforComp_ properties.
        /// </summary>
        private async Task SaveGUISettingKirokuFile(StorageFolder folderPath, string fileName, int tartget)
        {
            StringBuilder str = new StringBuilder(256);
            // Any exception, from reading the sources or creating and writing the file, is caught
            // and dropped, so the caller gets no sign of failure.
            try
            {
                // Each branch writes the same keys in the same order: Name, Auto and No under
                // RecordName; IsEndlessModeUI under Memory; SlotNo, ChNo, Scale and Output under
                // Thumbnail. Lines end with a bare \n.
                if (tartget == 1)
                {
                    // Name, No
                    str.Append("[RecordName]\n")
                       .Append("Name=" + Profile.Encode(ViewModel.MainControl.RA3100.RecordDataInfo.BaseName) + "\n")
                       .Append("Auto=" + ViewModel.MainControl.RA3100.RecordDataInfo.IsAutoNumbering.ToString() + "\n")
                       .Append("No=" + ViewModel.MainControl.RA3100.RecordDataInfo.AutoNumberingNo.ToString() + "\n");

                    // IsEndlessModeUI
                    str.Append("[Memory]\n")
                       .Append("IsEndlessModeUI=" + ViewModel.MainControl.RA3100.RecordDataInfo.MemoryIsEndlessModeUI.ToString() + "\n");

                    // Thumbnail
                    str.Append("[Thumbnail]\n")
                        .Append("SlotNo=" + ViewModel.FooterThumbnail.TargetChannelSlotNo.ToString() + "\n");
                    // ChNo is written as -1 when no target channel is selected.
                    if (ViewModel.FooterThumbnail.TargetChannel is null)
                    {
                        str.Append("ChNo=" + "-1" + "\n");
                    }
                    else
                    {
                        str.Append("ChNo=" + ViewModel.FooterThumbnail.TargetChannel.No.ToString() + "\n");
                    }
                    str.Append("Scale=" + ViewModel.ThumbnailSelectScaleIndex.ToString() + "\n");
                    str.Append("Output=" + ViewModel.FooterThumbnail.OutputPPDataEnable.ToString() + "\n");
                }
                else if (tartget == 0)
                {
                    // Name, No
                    str.Append("[RecordName]\n")
                       .Append("Name=" + Profile.Encode(ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.BaseName) + "\n")
                       .Append("Auto=" + ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.IsAutoNumbering.ToString() + "\n")
                       .Append("No=" + ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.AutoNumberingNo.ToString() + "\n");

                    // IsEndlessModeUI
                    str.Append("[Memory]\n")
                       .Append("IsEndlessModeUI=" + ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.MemoryIsEndlessModeUI.ToString() + "\n");

                    // Thumbnail
                    str.Append("[Thumbnail]\n")
                        .Append("SlotNo=" + ViewModel.FooterThumbnailforSaisei.TargetChannelSlotNo.ToString() + "\n");
                    // ChNo is written as -1 when no target channel is selected.
                    if (ViewModel.FooterThumbnailforSaisei.TargetChannel is null)
                    {
                        str.Append("ChNo=" + "-1" + "\n");
                    }
                    else
                    {
                        str.Append("ChNo=" + ViewModel.FooterThumbnailforSaisei.TargetChannel.No.ToString() + "\n");
                    }
                    str.Append("Scale=" + ViewModel.ThumbnailSelectScaleIndexForSaisei.ToString() + "\n");
                    str.Append("Output=" + ViewModel.FooterThumbnailforSaisei.OutputPPDataEnable.ToString() + "\n");
                }
                else
                {
                    // Name, No
                    str.Append("[RecordName]\n")
                       .Append("Name=" + Profile.Encode(ViewModel.RA3100Comp.RecordDataInfo.BaseName) + "\n")
                       .Append("Auto=" + ViewModel.RA3100Comp.RecordDataInfo.IsAutoNumbering.ToString() + "\n")
                       .Append("No=" + ViewModel.RA3100Comp.RecordDataInfo.AutoNumberingNo.ToString() + "\n");

                    // IsEndlessModeUI
                    str.Append("[Memory]\n")
                       .Append("IsEndlessModeUI=" + ViewModel.RA3100Comp.RecordDataInfo.MemoryIsEndlessModeUI.ToString() + "\n");

                    // Thumbnail
                    str.Append("[Thumbnail]\n")
                        .Append("SlotNo=" + ViewModel.FooterThumbnailforComp_TargetChannelSlotNo.ToString() + "\n");
                    // ChNo is written as -1 when no target channel is selected.
                    if (ViewModel.FooterThumbnailforComp_TargetChannel is null)
                    {
                        str.Append("ChNo=" + "-1" + "\n");
                    }
                    else
                    {
                        str.Append("ChNo=" + ViewModel.FooterThumbnailforComp_TargetChannel.No.ToString() + "\n");
                    }
                    str.Append("Scale=" + ViewModel.FooterThumbnailforComp_Scale.ToString() + "\n");
                    str.Append("Output=" + ViewModel.FooterThumbnailforComp_Output.ToString() + "\n");
                }

                // ReplaceExisting means any earlier file of the same name is overwritten.
                var newFile = await Utility.CreateFileAsyncRetry(folderPath, fileName, CreationCollisionOption.ReplaceExisting);
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                using (var stream = await newFile.OpenStreamForWriteAsync())
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    // WriteLineAsync adds the platform line terminator after the last \n already
                    // in the text.
                    await writer.WriteLineAsync(str.ToString());
                }
                str = null;
            }
            catch
            {
            }
        }
    }
}
