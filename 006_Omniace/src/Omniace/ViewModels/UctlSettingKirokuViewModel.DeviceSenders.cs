/*
 * Turns recording settings into comma-separated parameter strings and sends them to the device as
 * commands S01 to S04. In each string only the field for the changed setting holds a value, and
 * the other fields are left empty. Every send goes through SendCmd, which retries while the device
 * reports busy. Most setters refresh their view afterwards only if a device answered, meaning the
 * result was not NonServer.
 */
using System;
using System.Threading.Tasks;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Views;
using Prism.Unity.Windows;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Mvvm;
using Prism.Windows.Validation;
using Windows.Storage;
using Windows.Storage.Pickers;
using System.Threading;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        #region Define

        #endregion


        #region Method Public
        #endregion

        #region Method Event 
        #endregion

        #region Method Private
        async void SetKirokuTimeIsMaxMode()
        {
            // Convert.ToInt32 turns the bool into 1 or 0, which goes in the third S01 field.
            await SendCmd(CommandCode.S01, $",,{Convert.ToInt32(SettingKirokuTimeIsMaxMode)},,,,,,,,,,");
        }

        async void SetKirokuTime()
        {
            var recordTime = GetKirokuTime();
            // The recording time goes in the fourth S01 field, and the view is refreshed only when
            // a device answered.
            CmdResult ret = await SendCmd(CommandCode.S01, $",,,{recordTime},,,,,,,,,");
            if (ret.Ret != CmdResult.Result.NonServer) UpdateViewKirokuTime();
        }

        async Task SetSsdIsActive()
        {
            string isActive = SettingKirokuSsdIsActive ? "1" : "0";
            await SendCmd(CommandCode.S03, $"{isActive},,,");
        }

        async Task SetPrinterIsActive()
        {
            string isActive = SettingKirokuPrinterIsActive ? "1" : "0";
            await SendCmd(CommandCode.S04, $"{isActive},,,,");
        }

        async Task SetPrinterRealTime()
        {
            string isActive = SettingKirokuPrinterRealTime ? "1" : "0";
            await SendCmd(CommandCode.S04, $",,,{isActive},");
        }

        async Task SetPrinterSheetNo()
        {
            // The device number is one higher than the enum index, so index 0 is sent as 1.
            int sheetNo = (int)SettingKirokuPrinterSheetNo + 1;
            await SendCmd(CommandCode.S04, $",,,,{sheetNo}");
        }

        async Task SetMemoryIsActive()
        {
            // This picks the first S02 field. For example, active and endless gives "2", active
            // alone gives "1", and inactive gives "0". The seventh field gets "1" only when active
            // and is left empty otherwise.
            string isEndless = SettingKirokuMemoryIsActive ? (SettingKirokuMemoryIsEndlessMode ? "2" : "1") : "0";
            string isActive = SettingKirokuMemoryIsActive ? "1" : "";
            // The flag stays true while the command runs and for a further 100 ms, and then it is
            // cleared.
            memoryIsActiveChangedByUI = true;
            await SendCmd(CommandCode.S02, $"{isEndless},,,,,,{isActive},");
            await Task.Delay(100);
            memoryIsActiveChangedByUI = false;
        }

        async Task SetMemorySize()
        {
            // The memory size enum goes in the fifth S02 field as its integer value.
            CmdResult ret = await SendCmd(CommandCode.S02, $",,,,{(int)SettingKirokuMemorySize},,,");
            if(ret.Ret != CmdResult.Result.NonServer) UpdateViewMemorySize();
        }

        async Task SetMemoryCsvOutput()
        {
            CmdResult ret = await SendCmd(CommandCode.S02, $",,,,,,,,{Convert.ToInt32(SettingKirokuMemoryIsCsvOutput)}");
            if(ret.Ret != CmdResult.Result.NonServer) UpdateViewMemoryCsvOutput();
        }

        private async Task ThinOut()
        {
            // The sampling count goes in the fifth S01 field. The view is updated when the integer
            // value of the result is not zero.
            if ((int) (await SendCmd(CommandCode.S01, $",,,,{(int) SettingKirokuSamplingCount},,,,,,,,")).Ret != 0)
            {
                UpdateViewKirokuSamplingCount();
            }
        }

        private async Task ThinOut2()
        {
            // The interval number goes in the second S01 field.
            if ((int) (await SendCmd(CommandCode.S01, $",{SettingKirokuIntervalNum},,,,,,,,,,,")).Ret != 0)
            {
                UpdateViewIntervalNum();
            }
        }

        async Task SetExtMode()
        {
            Utility.ThinOut(async () => 
            {
                await RefreshExtMode();
            });
        }

        async Task SetVisible()
        {
            Utility.ThinOut(async () =>
            {
                await RefreshVisible();
            });
        }

        /// <summary>
        /// Sends one command and retries every 500 ms for as long as the device answers NAK with
        /// BSY; any other reply, or a NonServer result (no device), ends the loop and is returned.
        /// </summary>
        async Task<CmdResult> SendCmd(CommandCode cmdCode, string pram)
        {
            CmdResult ret;
            while (true)
            {
                ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(cmdCode, pram);
                // A NonServer result leaves at once, without the wait, and callers then skip their view
                // update.
                if (ret.Ret == CmdResult.Result.NonServer) break;
                // This 500 ms pause blocks the calling thread after every reply except NonServer,
                // including a successful one, before the busy check runs.
                Thread.Sleep(500);
                if (ret.Ret == CmdResult.Result.NAK && ret.CmdCode == CommandCode.BSY)
                {
                    continue;
                }
                break;
            }
            return ret;
        }

        async Task RefreshExtMode()
        {
            // UpdateView is awaited before the synchronous mode and visibility updates run.
            await UpdateView();
            UpdateExtMode();
            UpdateVisible();
        }

        async Task RefreshVisible()
        {
            await UpdateView();
            UpdateEnable();
            UpdateVisible();
        }

        #endregion

    }
}
