/*
 * Gathers MainPageViewModel operations that act on the device objects held by MainControl: leaving
 * replay from recording, handling the print-key event, resetting paper counters, choosing or
 * creating a record folder, and shutting the application down. Each method reads or changes state
 * on MainControl and its RA3100, RA3100ForSaisei and RA3100SubProc members, so its effect depends
 * on the device status at the time of the call. Four of the methods are async void, so their
 * callers cannot await them or observe their exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using System.Timers;
using Windows.Devices.Enumeration;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Prism.Windows.Mvvm;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using System.Text;
using Windows.UI.Xaml.Media.Imaging;
using System.Threading;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;
using Windows.System;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// Clears every display channel of the active replay sheet. It then calibrates through
        /// MainControl.RA3100 when the replay memory info marks a high-temperature record, and
        /// finally deletes the replayed record data and memory info files. The sheet index comes
        /// from the replay device's ActiveGUISheet, so it must be a valid index into
        /// SheetSettingArrayReplay.
        /// </summary>
        public async Task GoToSaiseiFromKiroku(bool force)
        {
            //波形をすべて消去する
            Sheet ActiveSheet = SheetSettingArrayReplay[MainControl.RA3100ForSaisei.RA3100Status.ActiveGUISheet];
            // Only the first ChannelCount entries of DisplayChannels are cleared.
            for (int i = 0; i < ActiveSheet.ChannelCount; i++)
            {
                ActiveSheet.DisplayChannels[i].Clear();
            }

            if (MainControl.RA3100ForSaisei.MemoryInfo.IsHighTemperatureRecord == true)
            { 
                await MainControl.RA3100.ZCal();
            }

            await MainControl.RA3100ForSaisei.MemoryInfo.DeleteRecorDataAndMemoryInfoFiles();
        }
        #region [RA3100Event]

        private async void RA3100Event_PrintKeyOffChanged(object sender, EventArgs e)
        {
            MainControl.QueueMessage.GetMessage(Constant.QueueMessage);
            // In search, replay, XY, both FFT views, the two send views and the print-board test
            // view, the event is dropped. In every other view status the menu command handling
            // below runs.
            if (MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewSearch ||
                MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewSaisei ||
                MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewXY ||
                MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewFFTAmp ||
                MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewFFTPhase ||
                MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewSend2SSD ||
                MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewSend2DM ||
                MainControl.RA3100.RA3100Status.ViewStatus == Constant.ViewStatus.viewPrintBoardPrintTest)
            {
                return;
            }

            // Commands that override after online access (Also commands with ExSigIF enabled)
            await MainControl.RA3100SubProc.ConMenuCmdReceive();
        }
        #endregion
            public async Task ResetPaperRemaining()
        {
            // All four remaining-paper counters, in MainControl and in the record parameters, are
            // zeroed before the reset command is sent to the device.
            MainControl.PaperRemaining = 0;
            MainControl.PaperMonitorRemaining = 0;
            MainControl.PaperMonitoringTime = TimeSpan.Zero;
            MainControl.RA3100.RA3100RecordParameter.RecordData.PaperRemaining = 0;
            int OutputStatus = await MainControl.RA3100.ExecuteProc(RA3100Receive.CommandReceive.cResetPaperRemaining, false);
        }

        public async void OpenSelectRecordFolder()
        {
            string errText;
            string PreselectPath = MainControl.RA3100RecordDataIO.NowPath;
            // The search with an empty path runs first; if it fails, the error dialog is shown and
            // the preselected path is never tried. If it succeeds, a failed search on NowPath
            // shows the same error text.
            if (await RecordDataFilenames.SearchDirectory("") == false)
            {
                errText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ErrSelRecForderSearch");
                await OpenErrSelRecFolderDialog(errText);
                return;
            }
            else
            {
                if (await RecordDataFilenames.SearchDirectory(PreselectPath) == false)
                {
                    errText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ErrSelRecForderSearch");
                    await OpenErrSelRecFolderDialog(errText);

                }

               
            }
        }

        public async void OpenSelectCreateFolder()
        {
            string PreselectPath = MainControl.RA3100RecordDataIO.NowPath;
            // CommonCreateDirectory is given the current record path; a false result shows the
            // folder-creation error dialog.
            bool result = await CommonCreateDirectory(PreselectPath);
            if (result == false)
            {
                string errText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ErrSelRecForderCreate");
                await OpenErrSelRecFolderDialog(errText);
                return;
            }
        }

        public async void CloseApplication()
        {
            // Receive Exit event
            if (MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Record)
            {
                await MainControl.RA3100.RecordStop();
                await Task.Delay(5000);
            }
            if (MainControl.RA3100.RA3100Status.PrintStart == true)
            {
                MainControl.RA3100.RA3100Status.PrintStart = false;
                await MainControl.RA3100SubProc.PrintEndProc();
                await Task.Delay(5000);
            }
            // The replay device's print is ended only while the GUI is in replay state; as with
            // the recording device, its flag is cleared before PrintEndProc runs.
            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                if (MainControl.RA3100ForSaisei.RA3100Status.PrintStart == true)
                {
                    MainControl.RA3100ForSaisei.RA3100Status.PrintStart = false;
                    await MainControl.RA3100SubProc.PrintEndProc();
                    await Task.Delay(5000);
                }
            }

            Messages.CommonMessage.Instance.InputMessage("MSVM024");

            // A new LastData instance replaces the current one, and that new instance is what gets
            // serialized.
            MainControl.LastData = new LastData();
#pragma warning disable CA1416 // 'Encoding.Preamble' が 'windows' で認識されないことを検証します
            // UTF8Encoding(false) writes the JSON without a byte order mark.
            Encoding enc = new UTF8Encoding(false);
#pragma warning restore CA1416 // 'Encoding.Preamble' が 'windows' で認識されないことを検証します
            string json = MainControl.LastData.ToJson();
            File.WriteAllText(Constant.LastDataFileName, json, enc);

            // File.WriteAllText is synchronous, so the file is complete before Exit is called.
            Application.Current.Exit();
        }

    }
}
