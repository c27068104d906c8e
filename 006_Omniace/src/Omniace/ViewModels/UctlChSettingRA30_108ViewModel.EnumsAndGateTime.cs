/*
 * Defines the channel-selection and monitor-display enums and lets the user change the gate time
 * in two ways: from a selection panel or by turning the jog dial. Both paths read the current
 * GateTime, work out a new gate-time value and pass it to SendCmdGateTime.
 */
using System;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using static Omniace.Modules.ModuleRA30_108Channel;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        /// <summary>
        /// チャネル指定用
        /// </summary>
        public enum SelectedCh
        {
            /// <summary>
            /// チャネル1を選択
            /// </summary>
            Ch1 = 0,
            /// <summary>
            /// チャネル2を選択
            /// </summary>
            Ch2,
            /// <summary>
            /// チャネル3を選択
            /// </summary>
            Ch3,
            /// <summary>
            /// チャネル4を選択
            /// </summary>
            Ch4
        }

        /// <summary>
        /// モニタ上の表示を切り替えるためのEnum
        /// </summary>
        public enum VisibilitySwitchEnum
        {
            /// <summary>
            /// 入力をモニターしているかを表示している
            /// </summary>
            InputMonitor,
            /// <summary>
            /// 周期を表示している
            /// </summary>
            Period,
            /// <summary>
            /// 周波数を表示している
            /// </summary>
            Frequency,
            /// <summary>
            /// 回転数を表示している
            /// </summary>
            RotationSpeed,
            /// <summary>
            /// パルス幅を表示している
            /// </summary>
            PulseWidth,
            /// <summary>
            /// デューティー比を表示している
            /// </summary>
            DutyRatio,
            /// <summary>
            /// 商用周波数を表示している
            /// </summary>
            PowerFrequency,
            /// <summary>
            /// 周波数偏差を表示している
            /// </summary>
            FrequencyDeviation,
            /// <summary>
            /// パルス積算を表示している
            /// </summary>
            PulseIntegration,
            /// <summary>
            /// パルス数を表示している
            /// </summary>
            PulseCount
        }

        /// <summary>
        /// 選択パネルからゲートタイムを変更する
        /// </summary>
        public async void ChangeGT()
        {
            // The selection panel only opens while settings can be edited (Normal).
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }

            // Declared outside the using block so the result is still available after the panel
            // has been disposed.
            UctlChSettingSelectItem.Result result;
            // The using block disposes the panel once the awaited selection completes.
            using (var uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                string message = ResourceLoader.GetForViewIndependentUse().GetString("ModuleGateTime_");
                // The enum type supplies the list of choices, and the current GateTime, cast to
                // int, is passed as the index to preselect.
                result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(message, typeof(ModuleRA30_108Channel.GateTimeEnum), (int)GateTime);
            }

            // Any result other than OK sends nothing and leaves the gate time unchanged.
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // The selected index is cast straight back to GateTimeEnum, so panel positions
                // must line up with the enum's integer values.
                SendCmdGateTime((ModuleRA30_108Channel.GateTimeEnum)result.SelectIndex);
            }
        }

        /// <summary>
        /// ジョグダイアルの回転を検知して、ゲートタイムを変化させる
        /// </summary>
        /// <param name="e">ジョグダイアルの回転情報</param>
        public async void MovingUpByJogdial(JogdialRotationChangedEventArgs e)
        {
            // The value is read and the command is sent inside a lambda run on the dispatcher at
            // Normal priority.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int newValue = (int)GateTime;
                // Delta may be negative, which steps the gate time back down the list.
                newValue += e.Delta;
                // This clamps the value to 0..8. For example, a GateTime of 7 with a Delta of +3
                // gives 10, which is cut to 8.
                if (newValue < 0)
                {
                    newValue = 0;
                }
                else if (newValue > 8)
                {
                    newValue = 8;
                }

                // The command is sent even when clamping leaves the value equal to the current
                // gate time.
                SendCmdGateTime((GateTimeEnum)newValue);
            });
        }
    }
}
