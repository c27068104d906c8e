// Left out of the build: value-change handlers of UctlSettingKirokuViewModel moved here from
// Alsatix/ViewModels/UctlSettingKirokuViewModel.cs. Nothing subscribes them, and they call the senders of another
// device model (UctlSettingKirokuViewModel.CalculationsAndEnabling.Unsubscribed.cs).
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.RA3100RecordParameter;
using Omniace.UserControls;
using Prism.Events;
using Prism.Windows.Validation;
using System;
using System.Text;
using static Omniace.Models.Utility;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// 記録時刻・時設定の値が変更された場合の処理.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuTimeHour(object sender, EventArgs e)
        {

            // The changed field is handled first and awaited, so the record-time command is built
            // from the updated values. The day, hour, minute, second and millisecond handlers all
            // follow this same order.
            await SettingKirokuTimeChanged(nameof(SettingKirokuTimeHour));
            //コマンド送信
            await SendCmdKirokuTime();
        }

        /// <summary>
        /// 記録時刻・分設定の値が変更された場合の処理.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuTimeMinute(object sender, EventArgs e)
        {
            await SettingKirokuTimeChanged(nameof(SettingKirokuTimeMinute));
            //コマンド送信
            await SendCmdKirokuTime();
        }

        /// <summary>
        /// 記録時刻・秒設定の値が変更された場合の処理.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuTimeSecond(object sender, EventArgs e)
        {
            await SettingKirokuTimeChanged(nameof(SettingKirokuTimeSecond));
            //コマンド送信
            await SendCmdKirokuTime();
        }

        /// <summary>
        /// 記録時刻・ミリ秒設定の値が変更された場合の処理.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuTimeMillisecond(object sender, EventArgs e)
        {
            await SettingKirokuTimeChanged(nameof(SettingKirokuTimeMillisecond));
            //コマンド送信
            await SendCmdKirokuTime();
        }

        /// <summary>
        /// 記録時刻・日設定の値が変更された場合の処理.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuTimeDay(object sender, EventArgs e)
        {
            await SettingKirokuTimeChanged(nameof(SettingKirokuTimeDay));
            //コマンド送信
            await SendCmdKirokuTime();
        }

        /// <summary>
        /// インターバル記録・時間設定・時間の値が変更された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuIntervalTimeHour(object sender, EventArgs e)
        {
            // The interval-time handlers follow the same rule: the field change is finished before
            // the interval command is sent.
            await SettingKirokuIntervalTimeChanged(nameof(SettingKirokuIntervalTimeHour));
            //コマンド送信
            await SendCmdIntervalTime();
        }

        /// <summary>
        /// インターバル記録・時間設定・分の値が変更された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuIntervalTimeMinute(object sender, EventArgs e)
        {
            await SettingKirokuIntervalTimeChanged(nameof(SettingKirokuIntervalTimeMinute));
            //コマンド送信
            await SendCmdIntervalTime();
        }

        /// <summary>
        /// インターバル記録・時間設定・秒の値が変更された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuIntervalTimeSecond(object sender, EventArgs e)
        {
            await SettingKirokuIntervalTimeChanged(nameof(SettingKirokuIntervalTimeSecond));
            //コマンド送信
            await SendCmdIntervalTime();
        }

        /// <summary>
        /// インターバル記録・時間設定・日の値が変更された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuIntervalTimeDay(object sender, EventArgs e)
        {
            await SettingKirokuIntervalTimeChanged(nameof(SettingKirokuIntervalTimeDay));
            //コマンド送信
            await SendCmdIntervalTime();
        }

        /// <summary>
        /// インターバル記録・時間設定・日繰り返しの値が変更された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnChangeSettingKirokuIntervalNum(object sender, EventArgs e)
        {
            //コマンド送信
            await SendCmdIntervalNum();
        }
    }
}
