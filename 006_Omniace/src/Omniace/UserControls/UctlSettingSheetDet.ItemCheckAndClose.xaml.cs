/*
 * Handles a channel being checked on the sheet detail view. A channel assigned to another sheet is
 * moved to the shown sheet, but only if it fits within the chart's channel limit, is active, and
 * (for 1-bit channels not forced) the user confirms a dialog; the count text is then refreshed.
 * SelectedDisp runs afterwards unless an early return fires. CloseDialogAsync runs CloseDialog on
 * the control's UI dispatcher.
 */
namespace Omniace.UserControls
{
    using static Models.Constant;

    using Omniace.Modules;
    using Omniace.Models;
    using Omniace.ViewModels;
    using System;
    using System.Threading.Tasks;
    using Windows.Foundation;
    using Windows.UI.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    public sealed partial class UctlSettingSheetDet : UserControl
    {
        private async void OnItemChecked(int slot, int ch, bool bitForced = false)
        {
            // 表示中のシート以外に割り当てられているなら、表示中のシートに割り当て直す。
            if (ViewModel.SheetNumber != ViewModel.ChSheetNo[slot * MaxChNum + ch])
            {
                // Cleared first so that every early return below leaves the channel unchecked.
                ViewModel.ChIsChecked[slot * MaxChNum + ch] = false;

                int chNum = 1;
                // A module of type 5 uses eight chart channels at once; with 10 selected it needs
                // 18 to fit within YTChartWaveNum.
                if (ViewModel.SlotModuleType[slot] == 5)
                    chNum = 8;

                // 表示ch数が最大数を超えるなら、無効にする。
                if (ViewModel.SelectedChCount + chNum > YTChartWaveNum)
                    return;

                // 無効なChなら、処理しない
                if (!ViewModel.ChActive[slot * MaxChNum + ch])
                    return;

                // bitForced skips the confirmation dialog for 1-bit channels.
                if (ViewModel.ChUnit[slot * MaxChNum + ch] == ModuleRA30_105Channel.SettingUnitEnum._1bit && !bitForced)
                {
                    var dialog = await GraphRA30_105.ShowDialogAsync(
                        ViewModel.GraphIndex, ViewModel.BitItem[slot * MaxChNum + ch]);
                    if (dialog == UctlDialogBox.DialogResult.Cancel)
                        return;
                }

                // Commit happens only after all checks pass, keeping SelectedChCount in step with
                // the checked channels.
                ViewModel.ChIsChecked[slot * MaxChNum + ch] = true;
                ViewModel.SelectedChCount += chNum;
                ViewModel.SelectedChCountDisp = ViewModel.SelectedChCount.ToString() + " / " + YTChartWaveNum + " ch";
                ViewModel.ChSheetNo[slot * MaxChNum + ch] = ViewModel.SheetNumber;

                if (ViewModel.ChUnit[slot * MaxChNum + ch] == ModuleRA30_105Channel.SettingUnitEnum._8bit)
                    ViewModel.ChIsVisibility[slot * MaxChNum + ch] = Visibility.Visible;
                else
                    ViewModel.ChIsVisibility[slot * MaxChNum + ch] = Visibility.Collapsed;
            }

            // Also runs when the channel already belongs to this sheet.
            SelectedDisp(slot, ch, bitForced);
        }

        public async Task CloseDialogAsync()
        {
            // Awaiting the dispatcher call keeps the caller waiting until CloseDialog has been
            // queued on the UI thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CloseDialog();
            });
        }
    }
}
