/*
 * Loads FFT measurement settings from GUIFFT.ini into one of three setting groups, opens
 * recorded-data folders for recording and replay, and hands drawing to two charts.
 * InitializeFFTSetting reads the ini from the first folder, falls back to the second folder when
 * the file is missing, and then picks the Monitor, Saisei or Comp fields by target. The two
 * record-data methods each dispose the previous RecordData before building a new one sized from
 * the matching RA3100 status. Draw, Draw1 and Draw2 pass the shared Mode to Chart1 and Chart2.
 */
using Prism.Mvvm;
using System;
using System.IO;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;

namespace Omniace.Models
{
    public partial class FFT : BindableBase
    {
        /// <summary>
        /// initializes FFT settings
        /// </summary>
        /// <param name="tartget">0 : Saisei, 1: Monitor, 2 : Compensation</param>
        public async Task InitializeFFTSetting(StorageFolder folder, StorageFolder? secondFolder, int tartget)
        {
            Profile profile = new Profile();
            try
            {
                try
                {
                    var file = await folder.GetFileAsync("GUIFFT.ini");
                    if (file != null)
                    {
                        await profile.Open(await folder.GetFileAsync("GUIFFT.ini"));
                    }
                    else
                    {
                        if (secondFolder == null)
                        {
                            if (tartget == 2)
                                InitializeCompData();
                            return;
                        }
                        await profile.Open(await secondFolder.GetFileAsync("GUIFFT.ini"));
                    }
                }
                catch (FileNotFoundException)
                {
                    // A missing first-folder file lands here; with no second folder, only target 2
                    // resets its data before returning, otherwise the second folder's copy is read
                    // and its absence falls to the outer catch.
                    if (secondFolder == null)
                    {
                        if (tartget == 2)
                            InitializeCompData();
                        return;
                    }
                    await profile.Open(await secondFolder.GetFileAsync("GUIFFT.ini"));
                }

                // Target 1 fills the Monitor fields with the RA3100 slot, target 0 fills the
                // Saisei fields, and any other value falls to Comp; MeasureActive defaults to true
                // when the key is absent.
                if (tartget == 1)
                {
                    MeasureActiveMonitor = profile.GetProfileBoolValue("FFT", "MeasureActive", true);
                    FftSetting1Monitor.LoadFile(profile, 1, MainControl.RA3100.Slot);
                    FftSetting2Monitor.LoadFile(profile, 2, MainControl.RA3100.Slot);
                }
                else if (tartget == 0)
                {
                    MeasureActiveSaisei = profile.GetProfileBoolValue("FFT", "MeasureActive", true);
                    FftSetting1Saisei.LoadFile(profile, 1, MainControl.RA3100ForSaisei.Slot);
                    FftSetting2Saisei.LoadFile(profile, 2, MainControl.RA3100ForSaisei.Slot);
                }
                else
                {
                    // Comp reads the same RA3100ForSaisei slot as Saisei.
                    MeasureActiveComp = profile.GetProfileBoolValue("FFT", "MeasureActive", true);
                    FftSetting1Comp.LoadFile(profile, 1, MainControl.RA3100ForSaisei.Slot);
                    FftSetting2Comp.LoadFile(profile, 2, MainControl.RA3100ForSaisei.Slot);
                }

                // One notification covers whichever target was loaded.
                RaisePropertyChanged("MeasureActive");
                profile = null;
            }
            catch
            {
                // Any open or read failure is swallowed; only target 2 is reset, and the other
                // targets keep their earlier values.
                if (tartget == 2)
                    InitializeCompData();
            }
        }


        public async Task InitializeRecordDataFile(string recordFolderPath)
        {
            // The previous file is disposed before being replaced, so a failed read below leaves
            // no stale instance.
            RecordDataFileForRecord?.Dispose();
            RecordDataFileForRecord = null;
            // The path is stored even when empty, and an empty path leaves RecordDataFileForRecord
            // null.
            RecordDataFolderPathForRecord = recordFolderPath;
            if (recordFolderPath != string.Empty)
            {
                string fullpath = new DirectoryInfo(recordFolderPath).FullName;
                RecordDataFileForRecord = new RecordData();
                RecordDataFileForRecord.RA3100 = MainControl.RA3100;
                // The sample size comes from the recording unit's SSD status and is cast to uint
                // before reading.
                RecordDataFileForRecord.SampleDataSize = (uint)MainControl.RA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;
                // The path is resolved as a subfolder of mainVM.RecordFolder.
                await RecordDataFileForRecord.ReadAsync(await mainVM.RecordFolder.GetFolderAsync(recordFolderPath));
            }
        }

        public async Task InitializeRecordDataFileForReplay(string recordFolderPath)
        {
            RecordDataFileForReplay?.Dispose();
            RecordDataFileForReplay = null;
            // The path is set only after a RecordData is created, so an empty argument leaves both
            // path and file cleared.
            RecordDataFolderPathForReplay = string.Empty;
            if (recordFolderPath != string.Empty)
            {
                RecordDataFileForReplay = new RecordData();
                RecordDataFileForReplay.SampleDataSize = (uint)MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize;
                RecordDataFolderPathForReplay = recordFolderPath;
                await RecordDataFileForReplay.ReadAsync(await mainVM.RecordFolder.GetFolderAsync(recordFolderPath));
            }
        }


        public async void Draw(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx, int index)
        {
            // Only the chart matching index gets true: index 0 marks Chart1 and 1 marks Chart2,
            // and any other value marks neither.
            Chart1.Draw(ds, mx, index == 0, Mode);
            Chart2.Draw(ds, mx, index == 1, Mode);
        }

        public async void Draw1(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // Draw1 and Draw2 always pass true for their single chart.
            Chart1.Draw(ds, mx, true, Mode);
        }

        public async void Draw2(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx)
        {
            Chart2.Draw(ds, mx, true, Mode);
        }
    }
}
