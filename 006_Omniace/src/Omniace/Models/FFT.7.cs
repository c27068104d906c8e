using Microsoft.Graphics.Canvas;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using Omniace.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Windows.UI.Popups;

namespace Omniace.Models
{
    public partial class FFT: BindableBase
    {
        public async Task GetSamplingDataMonitor(string[] paramArray)
        {
            string[] setting1 = new string[16];
            string[] setting2 = new string[16];
            if (paramArray.Length != 0)
            {

                // Setting 1 takes up to the first 16 parameters; the rest of the 16 slots stay
                // null.
                Array.Copy(paramArray, 0, setting1, 0, Math.Min(16, paramArray.Length));
                // Setting 2 shares the first 5 parameters with setting 1, and its own values start
                // at index 16 of the input.
                Array.Copy(paramArray, 0, setting2, 0, Math.Min(5, paramArray.Length));
                if (paramArray.Length > 16)
                {   //初期値でないときの看守
                    // At most 11 more values are copied, filling setting 2 slots 5 to 15.
                    Array.Copy(paramArray, 16, setting2, 5, Math.Min(11, paramArray.Length - 16));
                }
            }
            // The settings feed bound UI objects, so they are applied on the dispatcher thread.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                FftSetting1Monitor.UICommandSetting(setting1, MainControl.RA3100.Slot);
                FftSetting2Monitor.UICommandSetting(setting2, MainControl.RA3100.Slot);
            }); ;

        }

        public async void RecordCloseCheckEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.FFTRecordCloedEvent = false;
            // Polls every 100 ms until RecordStandbyEvent has finished preparing, since close-out
            // must not overlap it.
            while(this.recordPreProcEnd==false)
            {
                await Task.Delay(100);
            }
            await RefreshRecordData();
            this.RecordCloseEnd = true;
        }
        public async void RecordFileChangeEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.FFTRecordCloedEvent = false;
            while (this.recordPreProcEnd == false)
            {
                await Task.Delay(100);
            }
            // Clearing the flag makes the next file change wait for its own preparation to finish.
            this.recordPreProcEnd = false;
            await RefreshRecordData();
            this.RecordCloseEnd = true;
        }
        public async void RecordFileCloseEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.FFTRecordCloedEvent = false;
            while (this.recordPreProcEnd == false)
            {
                await Task.Delay(100);
            }
            // Close-out is only signalled here; RefreshRecordData is not run.
            this.RecordCloseEnd = true;
        }
        /// <summary>
        /// 記録停止
        /// </summary>
        private async void RecordCloseCheck(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            // Waits for one of the close events above to finish, then resets the flag and raises
            // the closed event.
            while (this.RecordCloseEnd == false)
            {
                await Task.Delay(100);
            }
            RecordCloseEnd = false;
            mainVM.FFTRecordCloedEvent = true;
        }

        public async void RecordStandbyEvent(object sender, RA3100Status.RecordStandbyEventArgs e)
        {
            await FFTSettingForm1ForRecord(e.RecordFolderPath);
            // Set only after preparation completes; the close events above wait on this flag.
            this.recordPreProcEnd = true;
        }

        public async Task FFTSettingForm1ForRecord(string recordFolderPath)
        {
            Analizer1Monitor.Clear();
            Analizer2Monitor.Clear();
            // Monitor analysers and the record-side data are cleared before the record file is
            // opened, so old results are not mixed with the new recording.
            ClearData(2);
            await InitializeRecordDataFile(recordFolderPath);
        }
    }
}
