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
        public async Task GoToSaiseiFromKiroku(bool force)
        {
            //波形をすべて消去する
            Sheet ActiveSheet = SheetSettingArrayReplay[MainControl.RA3100ForSaisei.RA3100Status.ActiveGUISheet];
            // Only the waveforms on the active replay sheet are cleared.
            for (int i = 0; i < ActiveSheet.ChannelCount; i++)
            {
                ActiveSheet.DisplayChannels[i].Clear();
            }

            // A high-temperature replay record triggers ZCal on the live unit before its files are
            // deleted.
            if (MainControl.RA3100ForSaisei.MemoryInfo.IsHighTemperatureRecord == true)
            { 
                await MainControl.RA3100.ZCal();
            }

            await MainControl.RA3100ForSaisei.MemoryInfo.DeleteRecorDataAndMemoryInfoFiles();
        }
        #region [RA3100Event]

        private async void RA3100Event_PrintKeyOffChanged(object sender, EventArgs e)
        {
            // The queued message is read before the view check, so it is taken even when the event
            // is then ignored.
            MainControl.QueueMessage.GetMessage(Constant.QueueMessage);
            // A print-key release is ignored in search, replay, XY, FFT, send and print-test
            // views.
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
            // Every paper-remaining counter is zeroed locally before the device reset command is
            // sent.
            MainControl.PaperRemaining = 0;
            MainControl.PaperMonitorRemaining = 0;
            MainControl.PaperMonitoringTime = TimeSpan.Zero;
            MainControl.RA3100.RA3100RecordParameter.RecordData.PaperRemaining = 0;
            // The device status returned by the command is not checked here.
            int OutputStatus = await MainControl.RA3100.ExecuteProc(RA3100Receive.CommandReceive.cResetPaperRemaining, false);
        }
    }
}
