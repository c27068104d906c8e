using Omniace.Models;
using System.ComponentModel;
using static Omniace.Models.RA3100RecordParameter;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel
    {
        // Moved unchanged out of UctlSettingKirokuViewModel.PropertyChangedHandlers.cs: the preset-folder case (ContorolStatus.LocalMode and
        // SelectPresetAsync exist nowhere) and the three parameterless handlers, whose senders are the other device
        // model's (SendCmdMemoryBlockNum, SendCmdPreTrigger, SendCmdCsvOutputRange in .CalculationsAndEnabling.Unsubscribed.cs, switching
        // on SystemKind). The sampling-count case is back in .PropertyChangedHandlers.cs, sending through .DeviceSenders's ThinOut (S01).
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
