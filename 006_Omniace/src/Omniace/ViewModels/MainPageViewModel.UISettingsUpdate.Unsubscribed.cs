/*
 * Runs the steps that start a recording while holding recordPreProcLock. It waits for a completion
 * flag, turns the measure button on, saves settings files, and resets the thumbnail counter and
 * captions. It then sets recordPreProcEnd again before releasing the lock. Each settings save
 * takes SaveFileLock, so it does not overlap other saves. Each stage sits in its own try block, so
 * a failure is written to UIErrorFile and the later stages still run.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using System.Diagnostics;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Popups;
using Windows.System;
using Windows.System.Threading;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using Windows.Storage;
using Windows.Storage.Search;
using Omniace.Models;
using Omniace.Views;
using Omniace.Modules;
using Windows.UI.Core;
using Window = Windows.UI.Xaml.Window;
using Windows.Storage.Pickers;
using Windows.UI.Xaml;
using System.IO.Compression;
using Omniace.ViewModels;
using Windows.Devices.Portable;
using Windows.System.Threading.Core;
using Windows.ApplicationModel.Resources;
using Windows.Storage.AccessCache;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// RecordPreProc関数条件分
        /// </summary>
        private async Task recordProc()
        {
            using (var releasser = await recordPreProcLock.LockAsync())
            {
                MonitorPauseChecked = false;
                // Polls every 100 ms while recordPreProcEnd is true. The method sets the flag to
                // true before it leaves the lock, so a second call waits here until the flag
                // becomes false.
                while (recordPreProcEnd)
                {
                    await Task.Delay(100);
                }
                MeasureBtnChecked = true;
                //記録路保存
                var tempRecextDataFolderPath = MainControl.RA3100.RA3100Status.RecordFolderName;
                //init
                if (MainControl.RA3100.RA3100RecordParameter.ControlMode == 0)
                {
                    // Only ControlMode 0 copies the settings into the setting folder; the
                    // record-folder copy below runs for every mode.
                    try
                    {
                        using (var releaser = await SaveFileLock.LockAsync())
                        {
                            await SaveFileToSettingFolder();
                        }
                    }
                    catch (Exception e)
                    {
                        await UIErrorFile.OutputText("RecordPreProc SaveUserFolder: " + e.Message + Environment.NewLine + e.StackTrace);
                    }
                }
                try
                {
                    using (var releaser = await SaveFileLock.LockAsync())
                    {
                        // The status folder name is resolved relative to RecordFolder; if that
                        // folder does not exist, GetFolderAsync throws and the catch below logs
                        // the error.
                        StorageFolder tempRecordDataFolder = await RecordFolder.GetFolderAsync(tempRecextDataFolderPath);
                        await SaveFileToRecordDataFolder(tempRecordDataFolder);
                    }
                }
                catch (Exception e)
                {
                    await UIErrorFile.OutputText("RecordPreProc SaveRecordFolder: " + e.Message + Environment.NewLine + e.StackTrace);
                }

                try
                {
                    //サムネイルサンプリングカウントクリア
                    ThumbnailSSDCurrentSamplingCount = 0;

                    DirectoryInfo dirInfo = new DirectoryInfo(tempRecextDataFolderPath);
                    // DirectoryInfo.Name keeps only the last path segment, so a path ending in
                    // "Rec\0001" gives "0001".
                    MainControl.RA3100.RecordDataFolderName = dirInfo.Name;

                    if (FooterThumbnail.TargetChannel != null)
                    {
                        // Slot numbers are zero-based, so slot 0 is shown as "1"; a Scale of 4
                        // becomes the caption "1/4".
                        SelectedThumbnailChString = Channel.MakeChNumberText(
                            (FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                        SelectedThumbnailScaleString = "1/" + FooterThumbnail.Scale.ToString();
                    }
                    else
                    {
                        // Without a target channel, both thumbnail captions show "---".
                        SelectedThumbnailChString = "---";
                        SelectedThumbnailScaleString = "---";
                    }
                }
                catch (Exception e)
                {
                    await UIErrorFile.OutputText("RecordPreProc Thumbnail: " + e.Message + Environment.NewLine + e.StackTrace);
                }

                RecordClosedEventEnd = false;

                //記録終了
                recordPreProcEnd = true;
            }
        }
    }
}
