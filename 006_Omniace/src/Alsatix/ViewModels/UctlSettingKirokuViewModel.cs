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
        /// UI does not show the choice as on after a failed send. The last argument sends the
        /// SSD data type (SampleDataType: Normal or PP) cast to int after three empty fields.
        /// </summary>
        private async void OnSampleCorrectionToggleButton_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // コマンド送信.
            var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S03, ",,," + (int)this.SettingKirokuSsdDataType);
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

        #endregion
        #region インターバル記録の各種イベント処理

        #endregion
    }
}
