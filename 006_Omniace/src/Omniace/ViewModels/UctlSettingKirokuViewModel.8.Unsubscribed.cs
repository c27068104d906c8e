using Omniace.Models;
using System.ComponentModel;
using static Omniace.Models.RA3100RecordParameter;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel
    {
        // Moved unchanged out of UctlSettingKirokuViewModel.8.cs: the preset-folder case (ContorolStatus.LocalMode and
        // SelectPresetAsync exist nowhere), the sampling-count case and the three parameterless handlers, whose
        // senders are the other device model's (SendCmdKirokuSamplingCount, SendCmdMemoryBlockNum,
        // SendCmdPreTrigger, SendCmdCsvOutputRange in .4.Unsubscribed.cs, switching on SystemKind).
        async void OnSettingKirokuPropertyChangedAsync(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.RecDataSelectedFolderName):
                case nameof(ViewModel.GUIDisplayState):
                    // The return leaves the whole handler, not just the switch. Preset selection
                    // only happens in local control mode.
                    if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus != ContorolStatus.LocalMode) return;
                    // SelectPresetAsync runs on the UI dispatcher because it touches page state.
                    await Dispatcher.RunTaskAsync(async () =>
                    {
                        if (ViewModel.RecDataSelectedFolderName == "PRESET")
                        {
                            await SelectPresetAsync(this);
                        }
                    });
                    break;
            }
        }

        async void OnSettingKirokuPropertyChangedAsync(PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SettingKirokuSamplingCount":
                    if (SettingKirokuSamplingCount != RA3100.RA3100RecordParameter.RecordSampleCount)
                        await SendCmdKirokuSamplingCount();
                    break;
            }
        }

        async void OnSettingKirokuMemoryBlockNumChanged()
        {
            await SendCmdMemoryBlockNum();
        }

        async void OnSettingKirokuPreTriggerChanged()
        {
            await SendCmdPreTrigger();
        }

        async void OnSettingKirokuCsvOutputRangeChanged()
        {
            await SendCmdCsvOutputRange();
        }
    }
}
