/*
 * Saves the print-related GUI settings into a given folder as one INI-style file,
 * GUISettingPrint.ini, and three text files for the header, annotation and footer texts. The
 * method first builds the INI text in a StringBuilder. It reads one of three parallel property
 * sets, chosen by its target argument, and writes the text as UTF-8, replacing any existing file.
 * A second phase then writes each text list with one entry per line. Each phase sits in its own
 * catch-all block, so an INI failure does not stop the text files, and no exception reaches the
 * caller.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Omniace.Models;
using static Omniace.Models.SamplingTime;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.DataTransfer;
using Windows.Media.Devices;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {

        /// <summary>
        /// The value of tartget picks the property set read for the INI file: 1 (the default) reads
        /// the Monitor-suffixed properties, 0 reads the Saisei-suffixed ones, and any other value
        /// reads the Comp-suffixed ones. The three text files do not depend on tartget.
        /// </summary>
        public async Task SaveGUISettingPrintFile(StorageFolder folderPath, int tartget=1)
        {
            // Building and writing the INI file share one try block, so an exception anywhere in
            // it abandons the INI file silently before the text-file phase starts.
            try
            {
                // 1024 is only the starting capacity; the builder grows as the appended sections
                // need.
                StringBuilder printSetting = new StringBuilder(1024);

                // All three branches write the same sections and keys in the same order, so the
                // files for different targets differ only in their values, not in their layout.
                if (tartget == 1)
                {
                    // Each entry is a "key=value" line ended by "\n" alone, and the value is
                    // whatever the property's ToString returns. Key names such as PrintTextEnable
                    // repeat across sections, so an entry is identified by its section and key
                    // together.
                    printSetting.Append("[PrintHeader]\n")
                .Append("PrintTextEnable=" + PrintHeaderTextEnableMonitor.ToString() + "\n")
                .Append("PrintChannelEnable=" + PrintHeaderChannelNameEnableMonitor.ToString() + "\n")
                .Append("PrintChannelPosition=" + PrintChNamePositionMonitor.ToString() + "\n");

                    // The annotation section holds a single entry, its text-enable flag.
                    printSetting.Append("[PrintAnnotation]\n")
                    .Append("PrintTextEnable=" + PrintAnnotationTextEnableMonitor.ToString() + "\n");


                    // The footer section carries the footer text flag plus the scale flag.
                    printSetting.Append("[PrintFooter]\n")
                    .Append("PrintTextEnable=" + PrintFooterTextEnableMonitor.ToString() + "\n")
                    .Append("PrintScaleEnable=" + PrintFooterScaleEnableMonitor.ToString() + "\n");


                    // A preset whose selection is USER is written as EXTERNAL, so the USER value
                    // never reaches the file. For example, preset 3 set to USER produces the line
                    // for DivsecPreset3 with EXTERNAL's text. The _Speed and _Unit lines below
                    // come from AnySpeed for all six presets, whatever each preset's selection is.
                    printSetting.Append("[SamplingTime]\n")
                    .Append("DivsecPreset1=" + (DivsecPreset1Monitor.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset1Monitor.Value).ToString() + "\n")
                    .Append("DivsecPreset2=" + (DivsecPreset2Monitor.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset2Monitor.Value).ToString() + "\n")
                    .Append("DivsecPreset3=" + (DivsecPreset3Monitor.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset3Monitor.Value).ToString() + "\n")
                    .Append("DivsecPreset4=" + (DivsecPreset4Monitor.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset4Monitor.Value).ToString() + "\n")
                    .Append("DivsecPreset5=" + (DivsecPreset5Monitor.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset5Monitor.Value).ToString() + "\n")
                    .Append("DivsecPreset6=" + (DivsecPreset6Monitor.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset6Monitor.Value).ToString() + "\n")

                    .Append("DivsecPreset1_Speed=" + DivsecPreset1Monitor.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset2_Speed=" + DivsecPreset2Monitor.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset3_Speed=" + DivsecPreset3Monitor.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset4_Speed=" + DivsecPreset4Monitor.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset5_Speed=" + DivsecPreset5Monitor.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset6_Speed=" + DivsecPreset6Monitor.AnySpeed.SpeedValue.ToString() + "\n")

                    .Append("DivsecPreset1_Unit=" + DivsecPreset1Monitor.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset2_Unit=" + DivsecPreset2Monitor.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset3_Unit=" + DivsecPreset3Monitor.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset4_Unit=" + DivsecPreset4Monitor.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset5_Unit=" + DivsecPreset5Monitor.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset6_Unit=" + DivsecPreset6Monitor.AnySpeed.SpeedUnit.ToString() + "\n");




                    // The key strings, including their exact spelling such as PrintXAxsisEnable,
                    // define the file format; renaming one changes what is written under that key.
                    // PenrecSelectBtn takes DivsecPresetOnBtnIndex, which has no Monitor suffix.
                    printSetting.Append("[Printer]\n")
                    .Append("PenrecSelectBtn=" + DivsecPresetOnBtnIndex.ToString() + "\n")
                    .Append("PrintGridPattern=" + PrintGridPatternMonitor.ToString() + "\n")
                    .Append("PrintXAxsisEnable=" + PrintXAxsisEnableMonitor.ToString() + "\n")
                    .Append("PrintDateEnable=" + PrintDateEnableMonitor.ToString() + "\n")
                    .Append("PrintRecordNameEnable=" + PrintRecordNameEnableMonitor.ToString() + "\n")
                    .Append("PrintTriggerMarkEnable=" + PrintTriggerMarkEnableMonitor.ToString() + "\n")
                    .Append("PrintDataSpeedType=" + PrintDataSpeedTypeMonitor.ToString() + "\n")
                    .Append("PrintDateRecordNameLocation=" + PrintDateRecordNamePrintingLocationMonitor.ToString() + "\n")
                    .Append("PrintTriggerMarkLocation=" + PrintTriggerMarkPrintingLocationMonitor.ToString() + "\n")
                    .Append("PrintXAxisLocation=" + PrintXAxisPrintingLocationMonitor.ToString() + "\n")
                    .Append("PrintDataSpeedLocation=" + PrintDataSpeedPrintingLocationMonitor.ToString() + "\n")
                    .Append("FeedLength=" + FeedLengthMonitor.ToString() + "\n")
                    .Append("PrintChMark=" + PrintChMarkEnabledMonitor.ToString() + "\n")
                    .Append("PrintPageNumberType=" + PrintPageNumberMonitor.ToString() + "\n")
                    .Append("PrintPageNumberLocation=" + PrintPageNumberPrintingLocationMonitor.ToString() + "\n");
                }

                else if (tartget == 0)
                {
                    // This branch mirrors the Monitor branch key for key, reading the
                    // Saisei-suffixed properties instead.
                    printSetting.Append("[PrintHeader]\n")
                .Append("PrintTextEnable=" + PrintHeaderTextEnableSaisei.ToString() + "\n")
                .Append("PrintChannelEnable=" + PrintHeaderChannelNameEnableSaisei.ToString() + "\n")
                .Append("PrintChannelPosition=" + PrintChNamePositionSaisei.ToString() + "\n");

                    printSetting.Append("[PrintAnnotation]\n")
                    .Append("PrintTextEnable=" + PrintAnnotationTextEnableSaisei.ToString() + "\n");


                    printSetting.Append("[PrintFooter]\n")
                    .Append("PrintTextEnable=" + PrintFooterTextEnableSaisei.ToString() + "\n")
                    .Append("PrintScaleEnable=" + PrintFooterScaleEnableSaisei.ToString() + "\n");


                    // The same USER-to-EXTERNAL mapping applies here, and the speed and unit lines
                    // are again written for every preset.
                    printSetting.Append("[SamplingTime]\n")
                    .Append("DivsecPreset1=" + (DivsecPreset1Saisei.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset1Saisei.Value).ToString() + "\n")
                    .Append("DivsecPreset2=" + (DivsecPreset2Saisei.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset2Saisei.Value).ToString() + "\n")
                    .Append("DivsecPreset3=" + (DivsecPreset3Saisei.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset3Saisei.Value).ToString() + "\n")
                    .Append("DivsecPreset4=" + (DivsecPreset4Saisei.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset4Saisei.Value).ToString() + "\n")
                    .Append("DivsecPreset5=" + (DivsecPreset5Saisei.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset5Saisei.Value).ToString() + "\n")
                    .Append("DivsecPreset6=" + (DivsecPreset6Saisei.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset6Saisei.Value).ToString() + "\n")

                    .Append("DivsecPreset1_Speed=" + DivsecPreset1Saisei.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset2_Speed=" + DivsecPreset2Saisei.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset3_Speed=" + DivsecPreset3Saisei.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset4_Speed=" + DivsecPreset4Saisei.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset5_Speed=" + DivsecPreset5Saisei.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset6_Speed=" + DivsecPreset6Saisei.AnySpeed.SpeedValue.ToString() + "\n")

                    .Append("DivsecPreset1_Unit=" + DivsecPreset1Saisei.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset2_Unit=" + DivsecPreset2Saisei.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset3_Unit=" + DivsecPreset3Saisei.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset4_Unit=" + DivsecPreset4Saisei.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset5_Unit=" + DivsecPreset5Saisei.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset6_Unit=" + DivsecPreset6Saisei.AnySpeed.SpeedUnit.ToString() + "\n");




                    // PenrecSelectBtn here reads the same DivsecPresetOnBtnIndex property as the
                    // tartget 1 branch, not a Saisei-suffixed one.
                    printSetting.Append("[Printer]\n")
                    .Append("PenrecSelectBtn=" + DivsecPresetOnBtnIndex.ToString() + "\n")
                    .Append("PrintGridPattern=" + PrintGridPatternSaisei.ToString() + "\n")
                    .Append("PrintXAxsisEnable=" + PrintXAxsisEnableSaisei.ToString() + "\n")
                    .Append("PrintDateEnable=" + PrintDateEnableSaisei.ToString() + "\n")
                    .Append("PrintRecordNameEnable=" + PrintRecordNameEnableSaisei.ToString() + "\n")
                    .Append("PrintTriggerMarkEnable=" + PrintTriggerMarkEnableSaisei.ToString() + "\n")
                    .Append("PrintDataSpeedType=" + PrintDataSpeedTypeSaisei.ToString() + "\n")
                    .Append("PrintDateRecordNameLocation=" + PrintDateRecordNamePrintingLocationSaisei.ToString() + "\n")
                    .Append("PrintTriggerMarkLocation=" + PrintTriggerMarkPrintingLocationSaisei.ToString() + "\n")
                    .Append("PrintXAxisLocation=" + PrintXAxisPrintingLocationSaisei.ToString() + "\n")
                    .Append("PrintDataSpeedLocation=" + PrintDataSpeedPrintingLocationSaisei.ToString() + "\n")
                    .Append("FeedLength=" + FeedLengthSaisei.ToString() + "\n")
                    .Append("PrintChMark=" + PrintChMarkEnabledSaisei.ToString() + "\n")
                    .Append("PrintPageNumberType=" + PrintPageNumberSaisei.ToString() + "\n")
                    .Append("PrintPageNumberLocation=" + PrintPageNumberPrintingLocationSaisei.ToString() + "\n");

                }

                else
                {
                    // Reached for any tartget other than 0 or 1, for example 2 or -1, and reads
                    // the Comp-suffixed properties.
                    printSetting.Append("[PrintHeader]\n")
                .Append("PrintTextEnable=" + PrintHeaderTextEnableComp.ToString() + "\n")
                .Append("PrintChannelEnable=" + PrintHeaderChannelNameEnableComp.ToString() + "\n")
                .Append("PrintChannelPosition=" + PrintChNamePositionComp.ToString() + "\n");

                    printSetting.Append("[PrintAnnotation]\n")
                    .Append("PrintTextEnable=" + PrintAnnotationTextEnableComp.ToString() + "\n");


                    printSetting.Append("[PrintFooter]\n")
                    .Append("PrintTextEnable=" + PrintFooterTextEnableComp.ToString() + "\n")
                    .Append("PrintScaleEnable=" + PrintFooterScaleEnableComp.ToString() + "\n");


                    // The sampling-time section uses the same USER-to-EXTERNAL mapping on the Comp
                    // presets.
                    printSetting.Append("[SamplingTime]\n")
                    .Append("DivsecPreset1=" + (DivsecPreset1Comp.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset1Comp.Value).ToString() + "\n")
                    .Append("DivsecPreset2=" + (DivsecPreset2Comp.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset2Comp.Value).ToString() + "\n")
                    .Append("DivsecPreset3=" + (DivsecPreset3Comp.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset3Comp.Value).ToString() + "\n")
                    .Append("DivsecPreset4=" + (DivsecPreset4Comp.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset4Comp.Value).ToString() + "\n")
                    .Append("DivsecPreset5=" + (DivsecPreset5Comp.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset5Comp.Value).ToString() + "\n")
                    .Append("DivsecPreset6=" + (DivsecPreset6Comp.Value == SamplingTimeSelect.USER ? SamplingTimeSelect.EXTERNAL : DivsecPreset6Comp.Value).ToString() + "\n")

                    .Append("DivsecPreset1_Speed=" + DivsecPreset1Comp.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset2_Speed=" + DivsecPreset2Comp.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset3_Speed=" + DivsecPreset3Comp.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset4_Speed=" + DivsecPreset4Comp.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset5_Speed=" + DivsecPreset5Comp.AnySpeed.SpeedValue.ToString() + "\n")
                    .Append("DivsecPreset6_Speed=" + DivsecPreset6Comp.AnySpeed.SpeedValue.ToString() + "\n")

                    .Append("DivsecPreset1_Unit=" + DivsecPreset1Comp.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset2_Unit=" + DivsecPreset2Comp.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset3_Unit=" + DivsecPreset3Comp.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset4_Unit=" + DivsecPreset4Comp.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset5_Unit=" + DivsecPreset5Comp.AnySpeed.SpeedUnit.ToString() + "\n")
                    .Append("DivsecPreset6_Unit=" + DivsecPreset6Comp.AnySpeed.SpeedUnit.ToString() + "\n");




                    // Of the three branches, only this one takes the PenrecSelectBtn value from
                    // DivsecPresetOnBtnIndexComp.
                    printSetting.Append("[Printer]\n")
                    .Append("PenrecSelectBtn=" + DivsecPresetOnBtnIndexComp.ToString() + "\n")
                    .Append("PrintGridPattern=" + PrintGridPatternComp.ToString() + "\n")
                    .Append("PrintXAxsisEnable=" + PrintXAxsisEnableComp.ToString() + "\n")
                    .Append("PrintDateEnable=" + PrintDateEnableComp.ToString() + "\n")
                    .Append("PrintRecordNameEnable=" + PrintRecordNameEnableComp.ToString() + "\n")
                    .Append("PrintTriggerMarkEnable=" + PrintTriggerMarkEnableComp.ToString() + "\n")
                    .Append("PrintDataSpeedType=" + PrintDataSpeedTypeComp.ToString() + "\n")
                    .Append("PrintDateRecordNameLocation=" + PrintDateRecordNamePrintingLocationComp.ToString() + "\n")
                    .Append("PrintTriggerMarkLocation=" + PrintTriggerMarkPrintingLocationComp.ToString() + "\n")
                    .Append("PrintXAxisLocation=" + PrintXAxisPrintingLocationComp.ToString() + "\n")
                    .Append("PrintDataSpeedLocation=" + PrintDataSpeedPrintingLocationComp.ToString() + "\n")
                    .Append("FeedLength=" + FeedLengthComp.ToString() + "\n")
                    .Append("PrintChMark=" + PrintChMarkEnabledComp.ToString() + "\n")
                    .Append("PrintPageNumberType=" + PrintPageNumberComp.ToString() + "\n")
                    .Append("PrintPageNumberLocation=" + PrintPageNumberPrintingLocationComp.ToString() + "\n");

                }


                // ReplaceExisting means each save overwrites the previous GUISettingPrint.ini in
                // this folder rather than appending to it.
                StorageFile printSettingFile = await Utility.CreateFileAsyncRetry(folderPath, "GUISettingPrint.ini", CreationCollisionOption.ReplaceExisting);
                // Registering the code-page provider makes code-page encodings resolvable through
                // Encoding.GetEncoding for the whole process. The writer below passes
                // Encoding.UTF8 directly.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                // The file was just created with ReplaceExisting, so the stream starts empty.
                // StreamWriter with Encoding.UTF8 writes a UTF-8 byte order mark before the text.
                using (Stream stream = await printSettingFile.OpenStreamForWriteAsync())
                using (StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8))
                {
                    // WriteLineAsync adds a line terminator after text that already ends in "\n",
                    // so the file ends with an extra empty line. The lines inside the file are
                    // separated by "\n" only.
                    await streamWriter.WriteLineAsync(printSetting.ToString());
                }
            }
            catch { }




            // This second try block runs whether or not the INI phase succeeded. Its three files
            // share the block, so an exception while writing the header file skips the annotation
            // and footer files as well.
            try
            {

                // Entries are joined with "\r\n", one more "\r\n" is appended, and WriteLineAsync
                // adds a terminator of its own. For example, the list A, B gives "A\r\nB\r\n"
                // followed by the terminator, and an empty list gives just "\r\n" plus the
                // terminator.
                StorageFile printHeaderFile = await Utility.CreateFileAsyncRetry(folderPath, "GUISettingPrintHeader.txt", CreationCollisionOption.ReplaceExisting);
                using (Stream stream = await printHeaderFile.OpenStreamForWriteAsync())
                using (StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8))
                {
                    await streamWriter.WriteLineAsync(string.Join("\r\n", PrintHeaderViewModel.PrintTextList) + "\r\n");
                }

                // The annotation text list is written in the same line format and UTF-8 encoding
                // as the header file.
                StorageFile printAnnotationFile = await Utility.CreateFileAsyncRetry(folderPath, "GUISettingPrintAnnotation.txt", CreationCollisionOption.ReplaceExisting);
                using (Stream stream = await printAnnotationFile.OpenStreamForWriteAsync())
                using (StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8))
                {
                    await streamWriter.WriteLineAsync(string.Join("\r\n", PrintAnnotationViewModel.PrintTextList) + "\r\n");
                }
                // The footer text list is written last, in the same format. It is reached only if
                // the header and annotation writes did not throw.
                StorageFile printFooterFile = await Utility.CreateFileAsyncRetry(folderPath, "GUISettingPrintFooter.txt", CreationCollisionOption.ReplaceExisting);
                using (Stream stream = await printFooterFile.OpenStreamForWriteAsync())
                using (StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8))
                {
                    await streamWriter.WriteLineAsync(string.Join("\r\n", PrintFooterViewModel.PrintTextList) + "\r\n");
                }



            }
            catch { }

        }
    }
}
