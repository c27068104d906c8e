/*
 * Handles the replay-mode change of the YT chart's horizontal display scale and the print-related
 * buttons, and declares the state enums used by the control. The scale handler reads the replay
 * position for the selected record type and converts it through the product of the move, previous
 * and current matrices into a chart start point. If the picker returns OK, it then reinitializes
 * the replay chart with a magnification or reduction factor and resets the matrices' X and Y
 * scale. The button and sampling handlers each await the built-in printer's print-process reset,
 * and the four button handlers also return the print key status to Waiting.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Input;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// States of the pen recording sequence. Start and recording each come in three variants,
        /// followed by the Closing0 to Closing4 stages in the order their comments give.
        /// </summary>
        enum PenRecStatus
        {
            Waiting,            //　待機中
            RecordStartBtn,     //　記録開始ボタン選択
            RecordStartExt,     //　記録開始外部出力
            RecoedStartMFG,     //　記録開始ACK <生産設備>
            RecordingBtn,       //　記録中ボタン選択
            RecordingExt,       //　記録中外部出力
            RecoedingMFG,       //　記録中ACK <生産設備>
            Closing0,           //　記録終了
            Closing1,           //　記録終了済み　終了の白幕送り始まった
            Closing2,           //　記録終了済み　終了の黒幕送り始まった
            Closing3,           //　記録終了済み　ACK終了済み　記録終了待ち
            Closing4            //　記録終了済み　完全にフェードアウト済み
        }

        /// <summary>
        /// Recording states, running from monitoring through the three standby stages to closed.
        /// </summary>
        enum RecordStatus
        {
            Monitoring,         //　記録モニタ中
            RecordWaiting,      //　記録開始待機中
            RecordStandby1,     //　記録準備中　白幕送り入った
            RecordStandby2,     //　記録準備中　黒幕送り完了待ち
            RecordStandby3,     //　記録準備中
            Recording,          //　記録中
            RecordClosing,      //　記録終了要求中
            RecordClosed        //　記録終了した
        }

        enum ReplayStatus
        {
            NoReplay,
            ReplayStandby,
            Replay,
            ReplayPause
        }

        enum SamplingDataCollectingStatus
        {
            Collecting,         //　収集中
            CollectStop,        //　収集停止
            CollectStopNeedReset, //　まだ読んでいないデータが残っているのでリセットが必要
            WaitRestart         //　プリント・ジョッブ時に使用、折り返し位置で止まり再開待ち
        }

        /// <summary>
        /// Public, unlike the other enums here, so code outside the control can see it.
        /// </summary>
        public enum ReadMemDataStatusEnum   // 700ms読み出し処理の動作ステタス
        {
            Suspended,  // 処理種料または一時停止
            InProgress, // 処理実行中
            Reserved    // 処理待機中
        }

        /// <summary>
        /// Runs only when the GUI is in replay state; in any other state it returns without showing
        /// the picker. It is declared async void, so the caller cannot await it, and exceptions
        /// from the picker are raised on the UI context instead of being returned.
        /// </summary>
        private async void onUctlSettingYTDisplayScaleChangeRate()
        {
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // Default result, which the picker's answer overwrites. Only a ResultType of OK
                // later changes the scale.
                var uctlSettingYTDisplayScaleViewModel = new UctlSettingYTDisplayScaleViewModel.Result();
                // The picker opens preselected at the current index and is disposed as soon as its
                // answer is returned.
                using (UctlSettingYTDisplayScale settingYTDisplayScale = new UctlSettingYTDisplayScale(ViewModel))
                {
                    uctlSettingYTDisplayScaleViewModel = await settingYTDisplayScale.ShowSelectItemPanelAsync(ViewModel.DisplayRateX_Index);
                }
                // Sampling position of the replay thumbnail for the active record source. It stays
                // 0 if SelectedRecordType matches none of the three cases.
                long posNak = 0;
                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        posNak = (long)ViewModel.ThumbnailPrtViewSamplingCountSaisei;
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        posNak = (long)ViewModel.ThumbnailSSDViewSamplingCountSaisei;
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        posNak = (long)ViewModel.ThumbnailMemViewSamplingCountSaisei;
                        break;
                }
                // Combined transform taken before any matrix is changed below, so posNaka
                // describes the view the user was looking at.
                var mxNakasori = moveMx * preMx * currentMx;
                // Start point for recentering: the thumbnail position, minus one chart width,
                // minus the translation in sample units (M31 / M11), plus half a chart width at
                // the current zoom. For example, with chart width H, M11 = 2 and M31 = -400, the
                // result is posNak - H + 200 + H/4. The long casts truncate toward zero.
                var posNaka = posNak - Constant.YTChartHztPoint - (long)(mxNakasori.M31 / mxNakasori.M11) + (long)(Constant.YTChartHztPoint / 2.0 / mxNakasori.M11);
                if (uctlSettingYTDisplayScaleViewModel.ResultType == UctlSettingYTDisplayScaleViewModel.Result.ResultTypeEnum.OK)
                {
                    // Stored before the switch, so the picker opens at this index next time, even
                    // for an index the switch does not handle.
                    ViewModel.DisplayRateX_Index = uctlSettingYTDisplayScaleViewModel.SelectIndex;
                    switch (uctlSettingYTDisplayScaleViewModel.SelectIndex)
                    {
                        // Indexes 0 to 6 magnify. The chart is reinitialized with the
                        // magnification as the second argument, the current matrix takes it as X
                        // scale, and the previous matrix is reset to 1. The view then jumps to
                        // posNaka by calling ViewModel_RequestYTMoveToPoint directly with a null
                        // sender.
                        case 0:     // +100 倍
                            RequestInitReplayTYChart(1, 100);
                            currentMx.M11 = 100;
                            preMx.M11 = 1;
                            ViewModel_RequestYTMoveToPoint(null, new MainPageViewModel.YTMoveToPointEventArgs(posNaka));
                            break;
                        case 1:     // + 50 倍
                            RequestInitReplayTYChart(1, 50);
                            currentMx.M11 = 50;
                            preMx.M11 = 1;
                            ViewModel_RequestYTMoveToPoint(null, new MainPageViewModel.YTMoveToPointEventArgs(posNaka));
                            break;
                        case 2:     // + 20 倍
                            RequestInitReplayTYChart(1, 20);
                            currentMx.M11 = 20;
                            preMx.M11 = 1;
                            ViewModel_RequestYTMoveToPoint(null, new MainPageViewModel.YTMoveToPointEventArgs(posNaka));
                            break;
                        case 3:     // + 10 倍
                            RequestInitReplayTYChart(1, 10);
                            currentMx.M11 = 10;
                            preMx.M11 = 1;
                            ViewModel_RequestYTMoveToPoint(null, new MainPageViewModel.YTMoveToPointEventArgs(posNaka));
                            break;
                        case 4:     // +  5 倍
                            RequestInitReplayTYChart(1, 5);
                            currentMx.M11 = 5;
                            preMx.M11 = 1;
                            ViewModel_RequestYTMoveToPoint(null, new MainPageViewModel.YTMoveToPointEventArgs(posNaka));
                            break;
                        case 5:     // +  2 倍
                            RequestInitReplayTYChart(1, 2);
                            currentMx.M11 = 2;
                            preMx.M11 = 1;
                            ViewModel_RequestYTMoveToPoint(null, new MainPageViewModel.YTMoveToPointEventArgs(posNaka));
                            break;
                        case 6:     //   等倍
                            RequestInitReplayTYChart(1, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            ViewModel_RequestYTMoveToPoint(null, new MainPageViewModel.YTMoveToPointEventArgs(posNaka));
                            break;
                        // Indexes 7 to 18 reduce. The factor goes in the first argument and both X
                        // scales become 1; unlike the magnifying cases, no jump to posNaka is
                        // made.
                        case 7:     //   -  2   倍
                            RequestInitReplayTYChart(2, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 8:     //   -  5   倍
                            RequestInitReplayTYChart(5, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 9:     //   - 10  倍
                            RequestInitReplayTYChart(10, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 10:    //   - 20  倍
                            RequestInitReplayTYChart(20, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 11:    //   - 50  倍
                            RequestInitReplayTYChart(50, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 12:    //   - 100 倍
                            RequestInitReplayTYChart(100, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 13:    //   - 200 倍
                            RequestInitReplayTYChart(200, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 14:    //   - 500 倍
                            RequestInitReplayTYChart(500, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 15:    //   -1000 倍
                            RequestInitReplayTYChart(1000, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 16:    //   -2000 倍
                            RequestInitReplayTYChart(2000, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 17:    //   -5000 倍
                            RequestInitReplayTYChart(5000, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                        case 18:    //   -10000 倍
                            RequestInitReplayTYChart(10000, 1);
                            currentMx.M11 = 1;
                            preMx.M11 = 1;
                            break;
                    }
                    // The Y scale of both matrices is reset to 1 for every OK result, so any
                    // earlier vertical scaling does not survive the scale change.
                    currentMx.M22 = 1;
                    preMx.M22 = 1;
                }
            }
        }

        /// <summary>
        /// Reset, Cancel, Stop and Abort behave identically. Each waits for the built-in printer's
        /// print-process reset and then sets the print key status to Waiting. The status changes
        /// only after the reset completes, and not at all if the reset throws.
        /// </summary>
        private async Task onButtonReset()
        {
            await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
            ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }

        private async Task onButtonCancel()
        {
            await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
            ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }

        private async Task onButtonStop()
        {
            await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
            ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }

        private async Task onButtonAbort()
        {
            await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
            ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }

        /// <summary>
        /// The three sampling handlers await the same reset but leave PrintStatus unchanged.
        /// </summary>
        private async Task asyncSamplingDataCollectStop()
        {
            await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
        }

        private async Task asyncSamplingCollectEnd()
        {
            await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
        }

        private async Task asyncSamplingDataCollectReset()
        {
            await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
        }
    }
}
