/*
 * Persists the monitor screen's GUI state and the other output settings as INI-style text files,
 * reads them back into the view-model's properties, and loads two record limits into Constant.
 * Each save method builds the whole text in one StringBuilder, then writes it to a file that
 * replaces any existing one. Each load method gets a profile from Utility.OpenSettingFile, which
 * takes a primary and a secondary folder, and copies values into properties only when a profile
 * comes back. Every method swallows all exceptions, so a failed save or load leaves the current
 * state as it was and nothing is reported.
 */
using Prism.Windows;
using Unity;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using Prism.Events;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.System;
using Windows.Foundation;
using Windows.UI.Popups;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Prism.Commands;
using System.IO;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Shapes;
using Windows.Storage;
using Omniace.Models;
using static Omniace.Models.Constant;
using UwpGBM;
using MathNet.Numerics;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        #region Save&Load

        /// <summary>
        /// GUI設定の保存を行います。
        /// </summary>
        /// <param name="recordFolderName"></param>
        /// <returns></returns>
        private async Task SaveGUISettingMonitorFile(StorageFolder recordFolderName)
        {
            //設定ファイル作成
            try
            {
                //ファイル出力文字
                StringBuilder sb = new StringBuilder(256);
                // The tabs are checked in a fixed order, so the first visible one wins: if both
                // the Trigger and Tools tabs are visible, "Trigger" is written. If none of the
                // three is visible, the tag falls back to "Channel".
                string visibilityTabTag = (VisibilityTabDegital == Visibility.Visible) ? "Digital" : (VisibilityTabTrg == Visibility.Visible) ? "Trigger" : (VisibilityTabTools == Visibility.Visible) ? "Tools" : "Channel";

                //GUI設定記録
                sb.Append("[Monitor]\n")
                  .Append("RecordType=" + SelectedRecordType.ToString() + "\n")
                  .Append("SubMenuOpen=" + ChBtnChecked.ToString() + "\n")
                  .Append("SubMenuTag=" + visibilityTabTag + "\n")
                  .Append("GraphScaleOpen=" + ScaleBtnChecked.ToString() + "\n")
                  .Append("RecordBackgroundColorRed=" + BackgroundColor_Red_Record.ToString() + "\n")
                  .Append("RecordBackgroundColorGreen=" + BackgroundColor_Green_Record.ToString() + "\n")
                  .Append("RecordBackgroundColorBlue=" + BackgroundColor_Blue_Record.ToString() + "\n")
                  .Append("ReplayBackgroundColorRed=" + BackgroundColor_Red_Replay.ToString() + "\n")
                  .Append("ReplayBackgroundColorGreen=" + BackgroundColor_Green_Replay.ToString() + "\n")
                  .Append("ReplayBackgroundColorBlue=" + BackgroundColor_Blue_Replay.ToString() + "\n")
                  .Append("[Environment]\n")
                  .Append("DecimalPoint=" + DecimalPointNotation.ToString() + "\n")
                  .Append("[Printer]\n")
                  .Append("UsedPaperLength=" + UsedPaperLength.ToString() + "\n")
                  .Append("PaperSize=" + PaperSize.ToString() + "\n");

                //GUI設定保存
                var file = await Utility.CreateFileAsyncRetry(SettingFolder, "GUIMonitor.ini", CreationCollisionOption.ReplaceExisting);
                // Registering the code-page provider makes extra legacy encodings available to
                // Encoding lookups; the writer below still uses UTF-8.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                // The file was created with ReplaceExisting and the stream starts at position 0,
                // so the new text overwrites the old settings rather than appending.
                using (var stream = await file.OpenStreamForWriteAsync())
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    // WriteLineAsync adds one more line terminator after the builder's final "\n",
                    // so the file ends with an empty line.
                    await writer.WriteLineAsync(sb.ToString());
                }
            }

            catch
            {
                //保存に失敗したが、今のところ何もしない
            }
        }


        /// <summary>
        /// GUI設定を読み出し、GUIに反映させます。
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="secondFolderPath"></param>
        /// <returns></returns>
        private async Task LoadGUISettingMonitorFile(StorageFolder folderPath, StorageFolder secondFolderPath)
        {
            //ファイル読み込み
            try
            {
                //Openで読み出すだよ
                var TupleReturnValue = await Utility.OpenSettingFile("GUIMonitor.ini", folderPath, secondFolderPath); ;
                // Item1 is the parsed profile. It is null when no file was obtained, and then
                // nothing is applied.
                var returnProfile = TupleReturnValue.Item1;
                // Item2 is the format version read with the file. It picks the parser below.
                var ver = TupleReturnValue.Item2;

                //nullじゃなかったら
                if (returnProfile != null)
                {
                    // Any version of 1 or lower, including 0, uses the 1.0 reader, and every
                    // higher value uses the 2.0 reader. For example, ver 2 goes to
                    // LoadGUIMonitorFile2_0.
                    if (ver <= 1)
                    {
                        //version1.0フォーマットでの読み出し
                        LoadGUIMonitorFile1_0(returnProfile);
                    }
                    else
                    {
                        //version2.0フォーマットでの読み出し
                        LoadGUIMonitorFile2_0(returnProfile);
                    }
                }


            }
            catch
            {
                //読み出し失敗 何もしない
            }
        }

        /// <summary>
        /// Saves the follow-cursor flag, the cursor-value button states and the CSV, statistics and
        /// PDF output settings into GUISettingUnitOther.ini in the given folder.
        /// LoadGUISettingOtherFile reads the same file.
        /// </summary>
        private async Task SaveGUISettingOtherFile(StorageFolder folderPath)
        {
            // Any failure, from building the text to writing the file, is swallowed, and the file
            // may then be missing or left as before.
            try
            {
                //ファイル出力文字
                StringBuilder sb = new StringBuilder(256);

                // Each bool is written through ToString, giving "True" or "False". The loader
                // reads these keys back with GetProfileBoolValue.
                sb.Append("[Environment]\n")
                  .Append("YTFollowCursorEnable=" + YTFollowCursorEnable.ToString() + "\n")
                  .Append("[CursorValue]\n")
                  .Append("AVisibility=" + CursorValueABtnChecked.ToString() + "\n")
                  .Append("BVisibility=" + CursorValueBBtnChecked.ToString() + "\n")
                  .Append("ABVisibility=" + CursorValueABBtnChecked.ToString() + "\n");

                //出力情報追加
                CsvOutput.SaveFile(sb);
                // CSV, statistics and PDF settings are all appended to the same builder, so their
                // sections follow the two written above in this order. The loader passes the
                // profile to the matching three loaders.
                SaveStatisticalCalculation(sb);
                PdfOutput.SaveFile(sb);

                //GUI設定保存
                var file = await Utility.CreateFileAsyncRetry(folderPath, "GUISettingUnitOther.ini", CreationCollisionOption.ReplaceExisting);
                // This writes into folderPath, unlike the monitor save, which writes into
                // SettingFolder.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                using (var stream = await file.OpenStreamForWriteAsync())
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    // The whole text is written in one call, so the file holds either the complete
                    // text or nothing from this save, unless the write itself fails partway.
                    await writer.WriteLineAsync(sb.ToString());
                }

            }
            catch
            {
                //保存に失敗したが、今のところ何もしない
            }

        }


        /// <summary>
        /// GUI設定の読み出し
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="secondFolderPath"></param>
        /// <returns></returns>
        private async Task LoadGUISettingOtherFile(StorageFolder folderPath, StorageFolder secondFolderPath)
        {
            //ファイル読み込み
            try
            {
                //Openで読み出すだよ
                var TupleReturnValue = await Utility.OpenSettingFile("GUISettingUnitOther.ini", folderPath, secondFolderPath);
                // The version element is not read here, so this file has a single format.
                var returnProfile = TupleReturnValue.Item1;

                //nullじゃなかったら
                if (returnProfile != null)
                {
                    // If the key is missing, the default applies: the follow-cursor flag defaults
                    // to false, and the three cursor-value buttons below default to true.
                    YTFollowCursorEnable = returnProfile.GetProfileBoolValue("Environment", "YTFollowCursorEnable", false);
                    CursorValueABtnChecked = returnProfile.GetProfileBoolValue("CursorValue", "AVisibility", true);
                    CursorValueBBtnChecked = returnProfile.GetProfileBoolValue("CursorValue", "BVisibility", true);
                    CursorValueABBtnChecked = returnProfile.GetProfileBoolValue("CursorValue", "ABVisibility", true);

                    // These run after the flags above. An exception in any of them is caught
                    // below, and the values already assigned stay in place.
                    CsvOutput.LoadFile(returnProfile);
                    LoadStatisticalCalculation(returnProfile);
                    PdfOutput.LoadFile(returnProfile);
                }

            }
            catch
            {
                //読み出し失敗 何もしない
            }
        }

        /// <summary>
        /// 保存ファイル定数を設定する
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="secondFolderPath"></param>
        /// <returns></returns>
        private async Task SetSaveFileConstant(StorageFolder folderPath, StorageFolder secondFolderPath)
        {

            // Both limits start at 1000, so this value is kept when RA.ini cannot be opened, has
            // no profile, or throws.
            uint maxRecordNumber = 1000; //最大記録可能回数
            uint maxCsvExportNumber = 1000; //最大Csv出力回数

            //ファイル読み込み
            try
            {
                //Openで読み出すだよ
                var TupleReturnValue = await Utility.OpenSettingFile("RA.ini", folderPath, secondFolderPath);
                // A null profile skips the reads, and the defaults set above stay.
                var returnProfile = TupleReturnValue.Item1;

                //nullじゃなかったら
                if (returnProfile != null)
                {
                    // Missing keys also give 1000, so every path reaches SetMaxDataCount with a
                    // value.
                    maxRecordNumber = (uint)returnProfile.GetProfileIntValue("Margin", "MaxRecordNumber", 1000);
                    maxCsvExportNumber = (uint)returnProfile.GetProfileIntValue("Margin", "MaxCSVNumber", 1000);

                }
            }
            catch
            {
                //読み出し失敗 何もしない
            }

            //取得出来ていたらそれ採用するぜ、だめだったら既定値
            Models.Constant.SetMaxDataCount(maxRecordNumber, maxCsvExportNumber);
        }
        #endregion
    }
}
