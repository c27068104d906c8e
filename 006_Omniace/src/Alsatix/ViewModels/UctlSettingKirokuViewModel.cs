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
        /// The toggle is set back to unchecked only when the instrument does not return OK, so the
        /// UI does not show correction as on after a failed send. The last argument sends the
        /// correction type cast to int after three empty fields. SsdDataType.no maps to
        /// WithoutSampleCorrection and every other value maps to IncludeSampleCorrection.
        /// </summary>
        private async void OnSampleCorrectionToggleButton_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // コマンド送信.
            var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S03, ",,," + (int)(this.SettingKirokuSsdDataType == SsdDataType.no ? SampleDataType.WithoutSampleCorrection : SampleDataType.IncludeSampleCorrection));
            // 送信失敗
            if (result.Ret != CmdResult.Result.ACK)
            {
                (sender as Windows.UI.Xaml.Controls.Primitives.ToggleButton).IsChecked = false;
            }            
        }
        #region 各種イベント

        /// <summary>
        /// Opens a list dialog for the memory sampling speed and sends a command only when the user
        /// confirms with OK. The list is memory sampling frequencies when the display mode is
        /// Frequency, otherwise memory sampling periods. The starting index comes from the
        /// memory record parameter's current SamplingTime.
        /// </summary>
        private async void OnSamplingSpeedButton_Clicked(object sender, EventArgs e)
        {
            //ダイアログ表示
            var modeType = ViewModel.SamplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.Frequency
                ? typeof(MemorySamplingFreq)
                : typeof(MemorySamplingPeriod);

            // The result is declared outside the using block so the dialog is disposed before the
            // command is awaited.
            UctlSelectItemDialog.Result result;
            using (var dlg = new UctlSelectItemDialog(
                ViewModel,
                ResourceLoader.GetForViewIndependentUse().GetString("SamplingSpeed__"),
                modeType,
                GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime)))
            {
                //ビットレートに関係なく、帯域制限以下の場合はデータ測定不可
                if (ViewModel.MainControl.RA3100.CheckActiveChannelCountForBandwidthLimit())
                {
                    // Index 25 is greyed out only when the bandwidth check on active channels
                    // reports true; any other index stays selectable. The index is a position in
                    // whichever enum was chosen above, so it must agree with both the frequency
                    // and the period lists.
                    dlg.SetItemDisable(25);
                }

                result = await dlg.ShowDialogAsync();
            }
            // Cancel or any other result sends nothing, and the instrument setting stays as it
            // was.
            if (result.ResultType == UctlSelectItemDialog.Result.ResultTypeEnum.OK)
            {
                // ダイアログの結果を設定
                await ViewModel.SendCmdSamplingTimeChange(result.SelectIndex, MainPageViewModel.RecordType.Memory);
            }
        }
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

        #endregion
        #region インターバル記録の各種イベント処理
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
        #endregion
    }
}
