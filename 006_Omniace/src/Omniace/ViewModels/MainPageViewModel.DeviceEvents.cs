/*
 * Handles device-side events for the main page: property changes from the main control and three
 * GBM parameters, print key presses and releases, and status refreshes. Each UI-bound property
 * write is marshalled onto the UI thread through Dispatcher.RunAsync. The print key uses
 * PrintStatus as a small state machine: a press moves Waiting to JudgingLongShortPress and starts
 * a one-second timer. A release before the timer fires counts as a short press and runs
 * PrintBoardGraph; expiry calls LongPressed. Shutdown asks for confirmation through a dialog,
 * tracked by shutDwonDialogStatus so a repeated request skips the question.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        private async void MainControl_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only MonitorTriggerSyncActive is acted on. The button state is read back from the
            // memory record parameters, not from the event args, so it reflects the value at the
            // moment the dispatcher runs the lambda.
            switch (e.PropertyName)
            {
                // トリガー同期状態が変更された場合
                case "MonitorTriggerSyncActive":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            TrigSyncBtnChecked = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;
                        });
                    break;

                default:
                    break;
            }
        }

        // GBMの値が変更された場合
        private async void GBMParameter1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored. The three GBM handlers are identical and all
            // funnel into UpdateParameterFromGBM on the dispatcher.
            if (e.PropertyName == "Value")
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    () =>
                    {
                        UpdateParameterFromGBM();
                    });
            }
        }

        // GBMの値が変更された場合
        private async void GBMParameter2_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    () =>
                    {
                        UpdateParameterFromGBM();
                    });
            }
        }

        // GBMの値が変更された場合
        private async void GBMParameter3_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    () =>
                    {
                        UpdateParameterFromGBM();
                    });
            }
        }

        // SSD残量・紙残量・ロック状態の表示更新
        private async void UpdateRemainingStatus()
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    SSDRemaining = MainControl.RA3100.RA3100Status.SSDRemaining;
                    // Used length is the printer's current counter plus the carried-over
                    // prePaperRemaining, e.g. 120 reported plus 30 carried gives 150.
                    UsedPaperLength = MainControl.BuiltInPrinter.ResPrinter.PaperLength + prePaperRemaining;
                    PanelKeyLockStatus = MainControl.RA3100.RA3100Event.LockPanelKey;
                    TouchPanelLockStatus = MainControl.RA3100.RA3100Event.LockTouchpanel;

                    // The comparison is strict, so a percentage exactly at the threshold already
                    // gets the error colours. A status value of true marks the low state.
                    if (SSDRemainingPercent > Constant.RemainingThreshold)
                    {
                        SSDRemainingColor = new SolidColorBrush(Constant.RemainingOKColor);
                        SSDReaminingBarColor = new SolidColorBrush(Constant.RemainingOKBarColor);
                        SSDremainingStatus = false;
                    }
                    else
                    {
                        SSDRemainingColor = new SolidColorBrush(Constant.RemainingErrColor);
                        SSDReaminingBarColor = new SolidColorBrush(Constant.RemainingErrBarColor);
                        SSDremainingStatus = true;
                    }

                    if (PaperRemainingPercent > Constant.RemainingThreshold)
                    {
                        PaperRemainingColor = new SolidColorBrush(Constant.RemainingOKColor);
                        PaperRemainingBarColor = new SolidColorBrush(Constant.RemainingOKBarColor);
                        PaperRemainingStatus = false;
                    }
                    else
                    {
                        PaperRemainingColor = new SolidColorBrush(Constant.RemainingErrColor);
                        PaperRemainingBarColor = new SolidColorBrush(Constant.RemainingErrBarColor);
                        PaperRemainingStatus = true;
                    }
                });
        }

        // シャットダウン処理（確認ダイアログ表示）
        private async void ShutDown()
        {
            // コマンド送信処理中は何もしない
            if (MainControl.ComRACentral.SendList.Count > 0 && MainControl.ComRACentral.SendList[0].prc)
            {
                // While the head command of the send queue is being processed, the shutdown
                // request is dropped, not queued.
                return;
            }

            await CheckSaiseiDataChangedDialog();

            // Because ShutDown is async void, a second call can arrive while an earlier call is
            // still awaiting its dialog. That second call shuts down at once and waits for the E04
            // reply with a 300000 timeout, whereas the dialog path uses plain SendCmd.
            if (shutDwonDialogStatus)
            {
                // ダイアログ表示中に再度押された場合は確認せずにシャットダウン
                await ShutDownProc();
                await FooterThumbnailforSaisei.DisposeForReplay();
                await MainControl.ComRACentral.SendCmdRet(CommandCode.E04, "1", 300000);
            }
            else
            {
                // Set before the dialog is built so that any call arriving while it is open takes
                // the direct shutdown branch above.
                shutDwonDialogStatus = true;
                CheckSaiseiDisableFlag = true;

                UctlDialogBox dialogBox = null;
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    () =>
                    {
                        // OKボタンの文字列
                        DialogBoxOKBtnText = ResourceLoader.GetForViewIndependentUse().GetString("OK");

                        // キャンセルボタンの文字列
                        DialogBoxCancelBtnText = ResourceLoader.GetForViewIndependentUse().GetString("Cancel");

                        // The dialog and its button captions are created on the UI thread, since
                        // they are XAML objects.
                        dialogBox = new UctlDialogBox(this);
                    });

                var result = await dialogBox?.ShowDialogAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("ShutDown"),
                    ResourceLoader.GetForViewIndependentUse().GetString("DoYouShutDown"),
                    UctlDialogBox.Buttons.OKCancel,
                    true);
                // The dialog is disposed as soon as its result is known, whichever button was
                // chosen.
                dialogBox?.Dispose();

                if (result == UctlDialogBox.DialogResult.OK)
                {
                    await ShutDownProc();
                    await FooterThumbnailforSaisei.DisposeForReplay();
                    await MainControl.ComRACentral.SendCmd(CommandCode.E04, "1");
                }
                else
                {
                    // On cancel the flag set before the dialog is cleared, so the disabled state
                    // does not persist.
                    CheckSaiseiDisableFlag = false;
                }
            }

            // Cleared on every path that gets past the queue check, so the next request shows the
            // dialog again.
            shutDwonDialogStatus = false;
        }

        // 紙残量リセットダイアログ表示
        private async void ShowPaperRemainingResetDialog()
        {
            // The dialog is shown only while a press is still being judged; in any other state the
            // request does nothing.
            if (PrintStatus == PrintKeyStatusEnum.JudgingLongShortPress)
            {
                UctlPaperRemainingResetDialog dialog = new UctlPaperRemainingResetDialog(this);
                await dialog.ShowDialogAsync();
            }
        }

        // 使用済み紙長のリセット
        public async Task ResetPaperRemainingAsync()
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    // Both the carried-over length and the printer's counter are zeroed, so the
                    // next UpdateRemainingStatus computes a used length of zero.
                    prePaperRemaining = 0L;
                    MainControl.BuiltInPrinter.ResetPaperLength();
                });
        }

        /// <summary>
        /// The long-click timer ran out while the key was still held: the press counts as long.
        /// </summary>
        private void PrintKeyLongClickCheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Unsubscribing here matters because every press subscribes again. Removing a newly
            // created delegate works because delegates compare equal by target and method.
            PrintKeyLongClickCheckTimer.Elapsed -= new System.Timers.ElapsedEventHandler(PrintKeyLongClickCheckTimer_Elapsed);
            PrintKeyLongClickCheckTimer.Stop();
            // The state is re-checked because the timer fires on a pool thread, and a release may
            // already have ended the judging.
            if (PrintStatus == PrintKeyStatusEnum.JudgingLongShortPress)
            {
                LongPressed();
            }
        }

        // 印刷キーが押された場合: 長押し判定を始める (離されたら OnPrintKeyReleased、時間切れなら長押し)
        // スクロール印刷中の押下は PrintBoardGraph がその停止 (PenrecStopType = KEY) として扱う
        private void RA3100Event_PrintKeyOnChanged(object sender, EventArgs e)
        {
            // During scroll printing the press is forwarded to PrintBoardGraph without awaiting
            // it, and no long-press timing starts.
            if (PrintStatus == PrintKeyStatusEnum.YTScrollMonitorPrinting || PrintStatus == PrintKeyStatusEnum.YTScrollCursorPrinting) { _ = PrintBoardGraph(); return; }
            // Presses in any state other than Waiting are ignored.
            if (PrintStatus != PrintKeyStatusEnum.Waiting) return;
            PrintStatus = PrintKeyStatusEnum.JudgingLongShortPress;
            // The timer interval is in milliseconds, so a press held for one second counts as
            // long.
            PrintKeyLongClickCheckTimer.Interval = 1000d;
            PrintKeyLongClickCheckTimer.Elapsed += new System.Timers.ElapsedEventHandler(PrintKeyLongClickCheckTimer_Elapsed);
            PrintKeyLongClickCheckTimer.Start();
        }

        // 印刷キーが離された場合
        private async void OnPrintKeyReleased()
        {
            switch (PrintStatus)
            {
                // 長押し判定中に離された場合は短押しとして処理
                case PrintKeyStatusEnum.JudgingLongShortPress:
                    // Detaching and stopping the timer first keeps it from calling LongPressed
                    // after the key is already up.
                    PrintKeyLongClickCheckTimer.Elapsed -= new System.Timers.ElapsedEventHandler(PrintKeyLongClickCheckTimer_Elapsed);
                    PrintKeyLongClickCheckTimer.Stop();
                    // The short-press print runs without being awaited.
                    _ = PrintBoardGraph();
                    break;

                default:
                    break;
            }
        }
    }
}
