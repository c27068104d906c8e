/*
 * Handles horizontal dragging of the YT chart, grid drawing, sample data for the socket sender,
 * replay zoom requests and cursor text for UctlYt. ManipulationMove adds each drag step to moveMx.
 * When the combined preMx*currentMx transform would leave its allowed X range, it also moves the
 * sample position of the active record type (printer, SSD or memory), then sets
 * manualModeUpdateFlg for the drawing code. SocketDataTransfer works from the view model's
 * data-transfer settings: it sets CmdSendCtrl, copies settings while the port is closed, and
 * attaches continuous or thinned sample buffers once sending. RequestInitReplayTYChart only stores
 * a pending zoom and resets transforms; the zoom is applied later through the next* fields and
 * pauseDrawInitFlgReplay.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI;
using Microsoft.Graphics.Canvas.UI.Xaml;
using System;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;
using Omniace.Models;
using ControlModeEnum = Omniace.Models.RA3100RecordParameter.ControlModeEnum;
using Omniace.ViewModels;


// ユーザー コントロールのアイテム テンプレートについては、http://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        #region Additional Method
        /// <summary>
        /// Applies one drag step. moveMx always ends up holding the running translation. When the
        /// result falls outside the allowed X range, the sample position of the active record type
        /// is shifted as well, by the raw step kept in move2.
        /// </summary>
        private void ManipulationMove(Matrix3x2 move)
        {
            Matrix3x2 move2 = new(0, 0, 0, 0, 0, 0);
            // mover is the zoom/pan transform already in effect (preMx, then currentMx). The limit
            // test below multiplies the running move into it.
            Matrix3x2 mover = preMx * currentMx;
            //left limit

            move2 = move;
            // From here move holds the running X (the old moveMx.M31 plus this step), while move2
            // still holds only this step. Thumbnail and memory positions therefore shift by the
            // step, not by the total.
            move.M31 += moveMx.M31;


            // Set only in the replay branch below, when the thumbnail count is far enough from its
            // start. It makes moveMx.M31 reset to 0 after DisplayPointLimit.
            bool viewPosSaveCheck = false;

            // The allowed X translation of the combined transform runs from
            // -(M11-1)*YTChartHztPoint up to 0, so a zoom of M11=2 allows panning left by one
            // chart width. A value above 0, or below that lower bound, enters this branch and
            // shifts the underlying sample position.
            if (!((move * mover).M31 <= 0) ||
                !(-((move * mover).M11 - 1) * Constant.YTChartHztPoint <= (move * mover).M31))
            {
                // ytStatus picks the live recording path. Every other status goes to default,
                // which acts only in the replay display state.
                switch (ytStatus)
                {
                    // 記録中
                    case RecordStatus.Recording:
                        switch (ViewModel.SelectedRecordType)
                        {
                            // プリンタ
                            case MainPageViewModel.RecordType.Printer:
                                // Queued to the dispatcher and not awaited, so the thumbnail count
                                // changes after this method returns. The step is rounded up and
                                // scaled by DisplayRateX_Den: a step of 2.3 with Den 4 subtracts
                                // ceil(2.3)*4 = 12, and a step of -2.3 adds 2*4 = 8, because
                                // Math.Ceiling rounds toward positive infinity.
                                _ = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    // サムネイルの更新も合わせて行う（更新する要素が少ない場合、遅延の影響で動作が引っ張られないように含める。）
                                    ViewModel.ThumbnailPrtViewSamplingCount -= (long)Math.Ceiling(move2.M31) * ViewModel.DisplayRateX_Den;
                                });
                                break;
                            // SSD
                            case MainPageViewModel.RecordType.SSD:
                                // 記録中かつ区間記録の場合、データ記録とは移動方向になるため、サムネイルは動かさない。
                                if ((ytStatus == RecordStatus.Recording) &&
                                    ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window)) { break; }
                                else
                                {
                                    // Uses the same step-to-sample conversion as the printer case,
                                    // applied to the SSD thumbnail. It is skipped when the record
                                    // parameters contain the Window preset.
                                    _ = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                    {
                                        // サムネイルの更新も合わせて行う（更新する要素が少ない場合、遅延の影響で動作が引っ張られないように含める。）
                                        ViewModel.ThumbnailSSDViewSamplingCount -= (long)Math.Ceiling(move2.M31) * ViewModel.DisplayRateX_Den;
                                    });
                                }
                                break;
                            // 記録メモリ
                            case MainPageViewModel.RecordType.Memory:
                                // Memory scrolling works on local copies of both positions, clamps
                                // them and writes them back, so the fields never receive an
                                // unclamped value.
                                long viewSamplePos = this.RecMemViewSamplePos;
                                long viewSamplePosReplay = this.memViewSamplePosReplay;
                                // The cast truncates toward zero, unlike the ceiling used for
                                // thumbnails: a step of 2.7 moves two samples and -2.7 moves minus
                                // two.
                                viewSamplePos -= (long)move2.M31;
                                viewSamplePosReplay -= (long)move2.M31;
                                if (ytStatus == RecordStatus.Recording)
                                {
                                    // Keeps the live position between one chart width
                                    // (YTChartHztPoint) and the last sample of the memory block.
                                    // If the block holds fewer samples than a chart width, the
                                    // nested check puts the position back to YTChartHztPoint, so
                                    // the lower bound wins.
                                    if (viewSamplePos < Constant.YTChartHztPoint) { viewSamplePos = Constant.YTChartHztPoint; }
                                    else if (viewSamplePos > ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.GetBlockSampleSize() - 1)
                                    {
                                        viewSamplePos = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.GetBlockSampleSize() - 1;
                                        if (viewSamplePos < Constant.YTChartHztPoint) { viewSamplePos = Constant.YTChartHztPoint; }
                                    }
                                }
                                else
                                {
                                    // The replay position is clamped against the sample count of
                                    // the block chosen by MemoryBlockViewNo, which is 1-based,
                                    // hence the -1 index.
                                    if (viewSamplePosReplay < Constant.YTChartHztPoint)
                                    {
                                        // A block shorter than one chart width pins the position
                                        // to its last sample. Otherwise the floor is
                                        // YTChartHztPoint - 1.
                                        if (ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum < Constant.YTChartHztPoint)
                                        {
                                            viewSamplePosReplay = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum - 1;
                                        }
                                        else
                                        {
                                            viewSamplePosReplay = Constant.YTChartHztPoint - 1;
                                        }
                                    }
                                    else if (viewSamplePosReplay > ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum)
                                    {
                                        // Above the block's sample count, the position goes to the
                                        // last index, RecordDataSampleNum - 1. A value exactly
                                        // equal to the count is left unchanged.
                                        viewSamplePosReplay = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum - 1;
                                    }
                                }
                                this.RecMemViewSamplePos = viewSamplePos;

                                this.memViewSamplePosReplay = viewSamplePosReplay;

                                // While replay is paused, a moved position needs a fresh initial
                                // draw, and pauseDrawInitFlgReplay requests it.
                                if (ViewModel.SaiseiBtnChecked && ViewModel.PauseChecked)
                                {
                                    this.pauseDrawInitFlgReplay = true;
                                }
                                break;
                        }
                        break;
                    // HOLD及び再生中
                    default:
                        // In any other display state, a drag past the limit changes nothing here
                        // beyond the moveMx update below.
                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                        {
                            switch (ViewModel.SelectedRecordType)
                            {
                                // プリンタ
                                case MainPageViewModel.RecordType.Printer:
                                    // 左方向へ移動している場合のみ、最終点が切り戻されて表示されていないと、右端で動作が固まることから、最終点まで移動する判定
                                    if (ViewModel.ThumbnailPrtViewSamplingCountSaisei - ((long)Math.Ceiling(move.M31) * ViewModel.DisplayRateX_Den) >= Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                        && ViewModel.DisplayRateX_Den > 1)
                                    {
                                        // The test uses the running move, not the step. With Den 2
                                        // and a running X of 10, it checks count - 20 >=
                                        // 2*YTChartHztPoint. With Den 1 it is never set.
                                        viewPosSaveCheck = true;
                                    }
                                    // The thumbnail moves by the step move2, rounded up, even
                                    // though the test above used the running move.
                                    _ = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                    {
                                        // サムネイルの更新も合わせて行う（更新する要素が少ない場合、遅延の影響で動作が引っ張られないように含める。）
                                        ViewModel.ThumbnailPrtViewSamplingCount -= (long)Math.Ceiling(move2.M31) * ViewModel.DisplayRateX_Den;
                                    });
                                    break;
                                // SSD
                                case MainPageViewModel.RecordType.SSD:
                                    // 左方向へ移動している場合のみ、最終点が切り戻されて表示されていないと、右端で動作が固まることから、最終点まで移動する判定
                                    if (ViewModel.ThumbnailSSDViewSamplingCountSaisei - ((long)Math.Ceiling(move.M31) * ViewModel.DisplayRateX_Den) >= Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                        && ViewModel.DisplayRateX_Den > 1)
                                    {
                                        // Same test as the printer case, against the SSD replay
                                        // thumbnail count.
                                        viewPosSaveCheck = true;
                                    }
                                    _ = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                    {
                                        // サムネイルの更新も合わせて行う（更新する要素が少ない場合、遅延の影響で動作が引っ張られないように含める。）
                                        ViewModel.ThumbnailSSDViewSamplingCount -= (long)Math.Ceiling(move2.M31) * ViewModel.DisplayRateX_Den;
                                    });
                                    break;
                                // 記録メモリ
                                case MainPageViewModel.RecordType.Memory:
                                    // 左方向へ移動している場合のみ、最終点が切り戻されて表示されていないと、右端で動作が固まることから、最終点まで移動する判定
                                    if (ViewModel.ThumbnailMemViewSamplingCountSaisei - ((long)Math.Ceiling(move.M31) * ViewModel.DisplayRateX_Den) >= Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                        && ViewModel.DisplayRateX_Den > 1)
                                    {
                                        // Same test as the printer case, against the memory replay
                                        // thumbnail count.
                                        viewPosSaveCheck = true;
                                    }
                                    _ = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                    {
                                        // サムネイルの更新も合わせて行う（更新する要素が少ない場合、遅延の影響で動作が引っ張られないように含める。）
                                        ViewModel.ThumbnailMemViewSamplingCount -= (long)Math.Ceiling(move2.M31) * ViewModel.DisplayRateX_Den;
                                    });
                                    break;
                            }
                        }
                        break;
                }
            }

            // Y is added only now, after the X limit test, so a vertical drag never affects which
            // branch ran above.
            move.M32 += moveMx.M32;

            // DisplayPointLimit is called only after moveMx holds the new running translation on
            // both axes.
            moveMx = move;
            this.DisplayPointLimit();

            if (viewPosSaveCheck)
            {
                // Applied after DisplayPointLimit, so that call still saw the running X; the next
                // drag then starts from zero X translation.
                moveMx.M31 = 0;
            }

            // A NaN translation in either zoom transform resets all three matrices to identity.
            // This drops both zoom and pan so the NaN does not carry into later multiplications.
            if (float.IsNaN(preMx.M31) || float.IsNaN(preMx.M32) || float.IsNaN(currentMx.M31) || float.IsNaN(currentMx.M32))
            {
                // Noあり
                preMx = Matrix3x2.CreateScale(1f);
                currentMx = Matrix3x2.CreateScale(1f);
                moveMx = Matrix3x2.CreateScale(1f);

            }

            // Marks that the view was moved by hand, for the drawing code that checks this flag.
            manualModeUpdateFlg = true;
        }

        /// <summary>
        /// Draws the grid into renderTarget with an identity transform and scale 1 on both axes,
        /// using the shared background and grid brushes and the view model's auxiliary-line
        /// setting. A null target or a null setting draws nothing.
        /// </summary>
        private void DrawGrid(CanvasRenderTarget renderTarget, int x, int y, int width, int height, GraphSetting graphSetting)
        {
            if ((renderTarget == null) || (graphSetting == null))
            {
                return;
            }

            // The using block disposes the drawing session, which ends drawing on renderTarget
            // before the caller uses it.
            using (CanvasDrawingSession drawingSession = renderTarget.CreateDrawingSession())
            {
                graphSetting.DrawGrid(drawingSession, x, y, width, height, new Matrix3x2(1f, 0.0f, 0.0f, 1f, 0.0f, 0.0f), 1, 1, ytBackgroundBrush, gridLineBrush, ViewModel.YTGridAuxiliaryLineEnable);
            }

        }

        /// <summary>
        /// Clamps y into the vertical span of rect, from Top to Top+Height. With Top 10 and Height
        /// 100, y=150 gives 110, y=5 gives 10, and y=50 is returned unchanged.
        /// </summary>
        public static float LimitDrawLogic(float y, Windows.Foundation.Rect rect)
        {
            float temp = y;
            // 範囲内に自身が存在しているかチェックし、存在していない場合は矯正する
            if (temp < rect.Top) { temp = (float)rect.Top; }
            if (temp > rect.Top + rect.Height) { temp = (float)(rect.Top + rect.Height); }

            return temp;
        }

        /// <summary>
        /// ソケット通信用のデータ生成関数
        /// </summary>
        private void SocketDataTransfer()
        {
            // Works out from the view model's data-transfer settings whether the sender may send
            // (CmdSendCtrl), which record-start flags are raised, and which sample buffer is
            // handed over. Settings are copied into sampleDataSend only in the PortClose state,
            // and samples are attached only in the Sending and Connected states.
            RA3100Status status = ViewModel.MainControl.RA3100.RA3100Status;
            PrinterRecordStatus prtStatus = status.PrinterRecordStatus;
            SSDRecordStatus ssdStatus = status.SSDRecordStatus;

            PrinterRecordParameter prtRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
            SSDRecordParameter ssdRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
            SampleDataSend sampleDataSend = ViewModel.SampleDataSend;

            // 装置モードがOFL状態場合、終了させる
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // In replay, a sender whose port is not closed has SendFunc cleared; a closed port
                // is left alone.
                if (sampleDataSend.Status != (int)SampleDataSend.ConnStatus.PortClose) { sampleDataSend.SendFunc = 0; }
                return;
            }

            // Inactive transfer clears all three controls first. StartCond and CmdSendCtrl can be
            // set again below, but SendFunc is then only ever set from DataTransferActive, which
            // is false here.
            if (ViewModel.DataTransferActive == false)
            {
                sampleDataSend.StartCond = 0;
                sampleDataSend.CmdSendCtrl = 0;
                sampleDataSend.SendFunc = 0;
            }

            #region データ転送データ制御
            // External sampling has no fixed time base, so the matching target never gets a send
            // command. Type 0 is checked against the printer setting and type 1 against the SSD
            // setting.
            if ((sampleDataSend.SendDataType == 0) && (prtRecParam.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL))
            {
                sampleDataSend.CmdSendCtrl = 0;
            }
            else if ((sampleDataSend.SendDataType == 1) && (ssdRecParam.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL))
            {
                sampleDataSend.CmdSendCtrl = 0;
            }
            else
            {
                // 連続
                if (ViewModel.DataTransferTransferData == MainPageViewModel.DataTransferTransferDataEnum.Continuous)
                {
                    // For continuous transfer, SSD data (type 1) is limited to sampling settings
                    // at or below S100Hz in enum order; printer data has no such limit.
                    switch (ViewModel.DataTransferMode)
                    {
                        case MainPageViewModel.DataTransferModeEnum.Always:
                            if (sampleDataSend.SendDataType == 1)
                            {
                                // In Always mode, type 1 is sent only when the SSD sampling
                                // setting is at or below S100Hz in enum order. This relies
                                // on the enum values being ordered by rate.
                                sampleDataSend.CmdSendCtrl = ((int)ssdRecParam.SamplingTime.Value <= (int)SamplingTime.SamplingTimeSelect.S100Hz) ? 1 : 0;
                            }
                            else
                            {
                                sampleDataSend.CmdSendCtrl = 1;
                            }
                            break;
                        case MainPageViewModel.DataTransferModeEnum.Recording:
                            sampleDataSend.CmdSendCtrl = 0;
                            // Recording mode never sends on command. PRecordSet and SRecordSet
                            // mirror whether each target is recording, and in continuous mode the
                            // SSD flag also needs a sampling setting at or below S100Hz.
                            sampleDataSend.PRecordSet = (prtRecParam.RecordActive != 0) ? 1 : 0;
                            sampleDataSend.SRecordSet = (ssdRecParam.RecordActive != 0) && ((int)ssdRecParam.SamplingTime.Value <= (int)SamplingTime.SamplingTimeSelect.S100Hz) ? 1 : 0;
                            break;
                        case MainPageViewModel.DataTransferModeEnum.Manual:
                            if(sampleDataSend.SendDataType == 1)
                            {
                                // Manual mode sends while DataTransferManualControl is on, with
                                // the same S100Hz limit for SSD data.
                                sampleDataSend.CmdSendCtrl = (ViewModel.DataTransferManualControl && ((int)ssdRecParam.SamplingTime.Value <= (int)SamplingTime.SamplingTimeSelect.S100Hz)) ? 1 : 0;
                            }
                            else
                            {
                                sampleDataSend.CmdSendCtrl = (ViewModel.DataTransferManualControl) ? 1 : 0;
                            }
                            break;
                    }
                }
                // 間引き
                else
                {
                    // Thinned transfer applies no sampling-rate limit to either target.
                    switch (ViewModel.DataTransferMode)
                    {
                        case MainPageViewModel.DataTransferModeEnum.Always:
                            sampleDataSend.CmdSendCtrl = 1;
                            break;
                        case MainPageViewModel.DataTransferModeEnum.Recording:
                            sampleDataSend.CmdSendCtrl = 0;
                            sampleDataSend.PRecordSet = (prtRecParam.RecordActive != 0) ? 1 : 0;
                            sampleDataSend.SRecordSet = (ssdRecParam.RecordActive != 0) ? 1 : 0;
                            break;
                        case MainPageViewModel.DataTransferModeEnum.Manual:
                            sampleDataSend.CmdSendCtrl = (ViewModel.DataTransferManualControl) ? 1 : 0;
                            break;
                    }
                }
            }
            #endregion データ転送データ生成

            // Only the Sending and Connected states go on to attach sample data. PortClose pushes the
            // current settings and returns, and every other state returns without doing anything.
            switch ((SampleDataSend.ConnStatus)sampleDataSend.Status)
            {
                // 待命（サンプルデータ送出設定を更新）
                case SampleDataSend.ConnStatus.PortClose:
                    // Each call while the port is closed copies every setting from the view model
                    // again, so the latest UI values are always in place. Thinning uses
                    // DataTransferThinningOut only for continuous transfer and 1 for thinned
                    // transfer.
                    sampleDataSend.PortNum = 3100;
                    sampleDataSend.Protocol = ((int)ViewModel.DataTransferProtocol);
                    sampleDataSend.Thinning = ((ViewModel.DataTransferTransferData == MainPageViewModel.DataTransferTransferDataEnum.Continuous) ? ViewModel.DataTransferThinningOut : 1);
                    sampleDataSend.UdpPort = ViewModel.DataTransferUdpDestinationPort;
                    sampleDataSend.UdpDestIp1 = ViewModel.DataTransferUdpDestinationIPAddress.ToString();
                    sampleDataSend.SendDataType = (int)ViewModel.DataTransferTarget;
                    sampleDataSend.TimeStampOn = ViewModel.DataTransferTimeStamp ? 1 : 0;
                    // StartCond is 1 for Always and Manual and 2 for Recording; any other mode
                    // leaves it unchanged.
                    switch (ViewModel.DataTransferMode)
                    {
                        case MainPageViewModel.DataTransferModeEnum.Always:
                        case MainPageViewModel.DataTransferModeEnum.Manual:
                            sampleDataSend.StartCond = 1;
                            break;
                        case MainPageViewModel.DataTransferModeEnum.Recording:
                            sampleDataSend.StartCond = 2;
                            break;
                    }
                    // Returns here, so no sample data is attached while the port is closed.
                    sampleDataSend.SendFunc = (ViewModel.DataTransferActive) ? 1 : 0;
                    return;
                // 初期化中
                case SampleDataSend.ConnStatus.WaitingForConn:
                    return;
                // データ送出中
                case SampleDataSend.ConnStatus.Sending:
                    break;
                // 終了済み
                case SampleDataSend.ConnStatus.ConnFailed:
                    return;
                // 終了中
                case SampleDataSend.ConnStatus.Connected:
                    break;
                default:
                    return;
            }

            #region サンプルデータセット
            // 連続
            if (ViewModel.DataTransferTransferData == MainPageViewModel.DataTransferTransferDataEnum.Continuous)
            {
                //=====================================//
                // プリンタ                            //
                //=====================================//
                if ((sampleDataSend.SendDataType == 0) && (this.monitorPrtReadCnt > 0))
                {
                    // The reused dataSendPrinterData object is pointed at the printer scroll
                    // buffer, with the number of samples read on this pass. When no samples were
                    // read, PData is not replaced.
                    this.dataSendPrinterData.DataArray = this.gBMPrinterScrollSampleData.dVal;
                    this.dataSendPrinterData.SampleCount = (int)this.monitorPrtReadCnt;
                    this.dataSendPrinterData.SampleSize = prtStatus.OneSampleDataSize;
                    sampleDataSend.PData = this.dataSendPrinterData;
                }

                //=====================================//
                // SSD                                 //
                //=====================================//
                if ((sampleDataSend.SendDataType == 1) && (this.monitorSsdReadCnt > 0))
                {
                    // Same as the printer case, using the SSD scroll buffer, its read count and
                    // the SSD sample size.
                    this.dataSendSsdData.DataArray = this.gBMSSDScrollSampleData.dVal;
                    this.dataSendSsdData.SampleCount = (int)this.monitorSsdReadCnt;
                    this.dataSendSsdData.SampleSize = ssdStatus.OneSampleDataSize;
                    sampleDataSend.SData = this.dataSendSsdData;
                }
            }
            // 間引き
            else
            {
                // Thinned transfer sends one instantaneous sample at a time. A change in DataCount
                // signals a new sample, and a repeat of the stored count does nothing.
                RA3100Event ra3100Event = ViewModel.MainControl.RA3100.RA3100Event;
                if (this.preDataTranferDataCount != ra3100Event.NowInstataneousData.DataCount)
                {
                    // Stored before the status check, so a new sample still in the Initial state
                    // is skipped and not retried on the next call.
                    this.preDataTranferDataCount = ra3100Event.NowInstataneousData.DataCount;
                    if (ra3100Event.NowInstataneousData.Status != InstantaneousData.StatusEnum.Initial)
                    {
                        // Runs off the UI thread and is not awaited; it polls every 10 ms for the
                        // sample to reach Decision. The sample is attached only if Decision is
                        // seen after at most nine waits (about 90 ms). When the loop gives up,
                        // index is 11, and when Decision arrives after exactly ten waits, index is
                        // 10, so nothing is set in either case.
                        _ = Task.Run(() =>
                        {
                            int index = 0;
                            while (ra3100Event.NowInstataneousData.Status != InstantaneousData.StatusEnum.Decision)
                            {
                                index++;
                                if (index > 10) { break; }
                                Task.Delay(10).Wait();
                            }
                            // Tickを待たずに抜けた時のみデータを設定する
                            if (index < 10)
                            {
                                //=====================================//
                                // プリンタ                            //
                                //=====================================//

                                if ((sampleDataSend.SendDataType == 0) && (ra3100Event.NowInstataneousData.Type == InstantaneousData.DataTypeEnum.Printer))
                                {
                                    // For target 0, only a printer-type sample is sent, as a
                                    // single sample of OneSampleSize bytes.
                                    this.dataSendPrinterData.DataArray = ra3100Event.NowInstataneousData.SampleData;
                                    this.dataSendPrinterData.SampleCount = 1;
                                    this.dataSendPrinterData.SampleSize = ra3100Event.NowInstataneousData.OneSampleSize;
                                    sampleDataSend.PData = this.dataSendPrinterData;
                                }

                                //=====================================//
                                // SSD                                 //
                                //=====================================//
                                if ((sampleDataSend.SendDataType == 1) && ((ra3100Event.NowInstataneousData.Type == InstantaneousData.DataTypeEnum.SSD_Normal) ||
                                    (ra3100Event.NowInstataneousData.Type == InstantaneousData.DataTypeEnum.SSD_PP)))
                                {
                                    // Target 1 accepts both SSD_Normal and SSD_PP samples.
                                    this.dataSendSsdData.DataArray = ra3100Event.NowInstataneousData.SampleData;
                                    this.dataSendSsdData.SampleCount = 1;
                                    this.dataSendSsdData.SampleSize = ra3100Event.NowInstataneousData.OneSampleSize;
                                    sampleDataSend.SData = this.dataSendSsdData;
                                }
                            }
                        });
                    }
                }
            }
            #endregion サンプルデータセット
        }

        /// <summary>
        /// 指定されたposが、中心になるように調整する関数
        /// </summary>
        /// <param name="pos">中心にしたい表示位置(X)</param>
        /// <param name="max">最大のサンプル数</param>
        /// <param name="newRate">拡大率(1より大きい)</param>
        /// <returns>調整後の表示位置(LX)</returns>
        private long CulcCenterViewPoint(long pos, long max, double newRate)
        {
            // Moves pos back by half the current window (YTChartHztPoint * DisplayRateX_Den / 2),
            // clamps it between half the new window and max minus half the new window, then
            // returns it plus half the new window, capped at max. With W = YTChartHztPoint, Den 2,
            // newRate 2 and max 10W: pos 5W gives 4W, then 5W; pos W gives 0, raised to W, then
            // 2W; pos 10W gives 9W, then 10W.
            long newViewRX = pos;

            newViewRX -= Omniace.Models.Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den / 2;

            // This floor uses half the current window, while the later floor uses the new rate. If
            // max is smaller than the new window, the upper clamp can drop below the floor, and
            // the last clamp raises it back, so the lower bound wins.
            if (newViewRX <= (Omniace.Models.Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den / 2))
            {
                newViewRX = (Omniace.Models.Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den / 2);
            }

            if (newViewRX > (max - (long)(Omniace.Models.Constant.YTChartHztPoint * newRate / 2)))
            {
                newViewRX = (max - (long)(Omniace.Models.Constant.YTChartHztPoint * newRate / 2));
            }

            if (newViewRX < (long)(Omniace.Models.Constant.YTChartHztPoint * newRate / 2))
            {
                newViewRX = (long)(Omniace.Models.Constant.YTChartHztPoint * newRate / 2);
            }

            // The final cap keeps the returned position within max, even when the lower clamp
            // forced it up.
            long newViewLX = newViewRX + (long)(Omniace.Models.Constant.YTChartHztPoint * newRate / 2);
            if (newViewLX >= max)
            {
                newViewLX = max;
            }

            return newViewLX;
        }

        /// <summary>
        /// 再生YTチャートの拡大率変更要求を受けた
        /// </summary>
        /// <param name="newRateDen"></param>
        /// <param name="newRateNum"></param>
        private void RequestInitReplayTYChart(int newRateDen, int newRateNum)
        {
            // Defaults to letting the view position change.
            this.RequestInitReplayTYChart(newRateDen, newRateNum, false);
        }
        private void RequestInitReplayTYChart(int newRateDen, int newRateNum, bool disableChangeViewPos)
        {
            // Uses the record type currently selected in the view model.
            this.RequestInitReplayTYChart(newRateDen, newRateNum, disableChangeViewPos, ViewModel.SelectedRecordType);
        }
        private void RequestInitReplayTYChart(int newRateDen, int newRateNum, bool disableChangeViewPos, MainPageViewModel.RecordType recordType)
        {
            // Only stores the request; the pending rate is read later from
            // nextInitReplayYTChartDen and nextInitReplayYTChartNum.
            this.nextInitReplayYTChartDen = newRateDen;
            this.nextInitReplayYTChartNum = newRateNum;
            cancelReducing = reducing;
            this.pauseDrawInitFlgReplay = true;  // 拡大や、表示位置移動（再生位置移動以外）の場合、最初に一度初期化描画を行うため待ちを入れる
            this.noChangeViewPos = disableChangeViewPos;

            // 拡大率が1以上の時はManip関係を初期化
            if ((newRateDen > 1) || (newRateNum > 1))
            {
                // A zoom part above 1 restarts from identity transforms, so an old pinch or pan is
                // not carried into the new rate. Only the matrices of the given record type are
                // reset; the other types keep theirs.
                this.currentMx = Matrix3x2.CreateScale(1f);
                this.preMx = Matrix3x2.CreateScale(1f);
                switch (recordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        this.prtCurrentMxReplay = Matrix3x2.CreateScale(1f);
                        this.prtPreMx = Matrix3x2.CreateScale(1f);
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        this.ssdCurrentMxReplay = Matrix3x2.CreateScale(1f);
                        this.ssdPreMx = Matrix3x2.CreateScale(1f);
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        this.memCurrentMxReplay = Matrix3x2.CreateScale(1f);
                        this.memPreMx = Matrix3x2.CreateScale(1f);
                        break;
                }
            }

            // When the current denominator is 1, the numerator is applied to the view model at
            // once and the pending numerator is cleared to 0, so only the denominator stays
            // pending.
            if (ViewModel.DisplayRateX_Den == 1)
            {
                ViewModel.DisplayRateX_Num = nextInitReplayYTChartNum;
                this.nextInitReplayYTChartNum = 0;
            }
        }

        /// <summary>
        /// SetPrintStatusWaiting runs on the thread pool. After the await, execution resumes on the
        /// UI context, where the cursor texts are refreshed.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            await Task.Run(() => this.SetPrintStatusWaiting());
            this.UpdateViewModelCursorText();
        }

        private void SetPrintStatusWaiting()
        {
            ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }

        /// <summary>
        /// ViewModelにBind用に設定しているカーソルの設定値を更新する関数
        /// </summary>
        private void UpdateViewModelCursorText()
        {
            // X texts are copied as strings already prepared by CursorManagerReplay; Y values are
            // formatted per channel below.
            ViewModel.YtCursorA_XText1 = CursorManagerReplay.CursorA.XString1;
            ViewModel.YtCursorA_XText2 = CursorManagerReplay.CursorA.XString2;
            ViewModel.YtCursorB_XText1 = CursorManagerReplay.CursorB.XString1;
            ViewModel.YtCursorB_XText2 = CursorManagerReplay.CursorB.XString2;
            ViewModel.YtCursorAB_XText1 = CursorManagerReplay.DiffABXString1;
            ViewModel.YtCursorAB_XText2 = CursorManagerReplay.DiffABXString2;

            // There are four channels per slot, so channel / 4 is the slot index: channel 9 is
            // read from Slot[2].
            for (int channel = 0; channel < 4 * Constant.SlotNum; channel++)

            {
                // When the slot's Module has Type 5, the cursor value is shown as bits: cast to
                // int, written in base 2, padded to 8 digits and reversed so the lowest bit comes
                // first, with 0 as L and 1 as H. For 5, "101" becomes "00000101", then "10100000",
                // then "HLHLLLLL". A null Module uses the numeric format.
                if (ViewModel.MainControl.RA3100ForSaisei.Slot[channel / 4].Module != null &&
                    ViewModel.MainControl.RA3100ForSaisei.Slot[channel / 4].Module.Type == 5)
                {
                    // ロジックチャンネルの場合、表示範囲まで切り捨て
                    ViewModel.YtCursorA_YTextList[channel] =
                        new string(Convert.ToString((int)CursorManagerReplay.CursorA.YList[channel], 2).PadLeft(8, '0').Reverse().ToArray())
                        .Replace('0', 'L')
                        .Replace('1', 'H');
                    ViewModel.YtCursorB_YTextList[channel] =
                        new string(Convert.ToString((int)CursorManagerReplay.CursorB.YList[channel], 2).PadLeft(8, '0').Reverse().ToArray())
                        .Replace('0', 'L')
                        .Replace('1', 'H');
                    // No A–B difference text is shown for bit-string channels.
                    ViewModel.YtCursorAB_YTextList[channel] =
                        string.Empty;
                }
                else
                {
                    // ロジックチャンネル以外の場合、何もしない（実数値表示）
                    ViewModel.YtCursorA_YTextList[channel] = Omniace.Models.Utility.GetDisplayNumText(CursorManagerReplay.CursorA.YList[channel], Constant.MeasuredValueDisplayFormat);
                    ViewModel.YtCursorB_YTextList[channel] = Omniace.Models.Utility.GetDisplayNumText(CursorManagerReplay.CursorB.YList[channel], Constant.MeasuredValueDisplayFormat);
                    ViewModel.YtCursorAB_YTextList[channel] = Omniace.Models.Utility.GetDisplayNumText(CursorManagerReplay.DiffABYList[channel], Constant.MeasuredValueDisplayFormat);
                }
            }

            // The change notice is raised once, after every channel has been written, not once per
            // entry.
            ViewModel.CausesChanged_YtCursor_YTextList();
        }
        #endregion Additional Method
        #region Additional Class
        /// <summary>
        /// Holds the replay YT chart's byte ring buffer with counters for how much of it is valid,
        /// where the data starts and how many points are shown, plus the layout of the last
        /// reduction.
        /// </summary>
        public class ReplayYTChartData
        {
            /// <summary>
            /// 最大格納可能なデータ数
            /// </summary>
            private int _EnableDataCount = 0;

            /// <summary>
            /// Plain wrapper over _EnableDataCount with no range check on set.
            /// </summary>
            public int EnableDataCount { get { return _EnableDataCount; } set { _EnableDataCount = value; } }

            //更新前はリングバッファに格納される最後の添え字を示していたが 10/25の修正でリングバッファの必ず先頭が入るように変更
            //それに伴い変数名を変更 添え字を取得するんじゃ無くて必ず添え字0で入るから「EnableDataStartIndex」は「EnableDataStartCount」に
            public int EnableDataStartCount { get; set; } = 0;

            /// <summary>
            /// Defaults to one chart width of points.
            /// </summary>
            public int ViewDataCount { get; set; } = Constant.YTChartHztPoint;

            // What the last reduction laid out: bytes of data written, the X divisions of the whole
            // record at the reduction ratio, and the first/last view positions and trigger
            // position within the re-split window.
            public int data_used { get; set; }
            public int ModeView_X_Div { get; set; }
            public int fViewPos { get; set; }
            public int eViewPos { get; set; }
            public int fTriggerPos { get; set; }


            //再生YTチャートに必要なデータ分のサイズ分作成 先頭ポインタも作成
            public RingBuffer<byte> data = new RingBuffer<byte>(146 * Constant.YTChartHztPoint * 3);
        }
        #endregion Additional Class

    }
}
