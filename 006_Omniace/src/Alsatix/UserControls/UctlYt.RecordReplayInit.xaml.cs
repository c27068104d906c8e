/*
 * Builds the first YT chart frame when record or replay display starts, and scrolls the chart so a
 * cursor moved by the jog dial stays in view. Record start-up clears the shared canvases under
 * renderLock and redraws the grid. It then fetches the newest screenful of samples, either from
 * the GBM scroll buffer or through the view model's read-back, and draws it on a thread-pool task.
 * frameRenderStatus keeps that drawing from running twice at once. Replay start-up only clears the
 * canvases and raises pauseDrawInitFlgReplay. Cursor following acts only while paused, using the
 * matrices moveMx, preMx and currentMx to turn screen margins into sample counts.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.Models;
using Omniace.ViewModels;
using Microsoft.Graphics.Canvas.Brushes;
using Windows.ApplicationModel.Core;
using UwpGBM;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.ViewModels.MainPageViewModel;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {








        /// <summary>
        /// Recording start time, split into seconds and nanoseconds. Combined, it is the earliest
        /// time the SSD frame window may begin.
        /// </summary>
        private ulong ssdStartTimeSec = 0;
        private ulong ssdStartTimeNSec = 0;

        //現在表示している行列
        Matrix3x2 currentMx = Matrix3x2.Identity;
        /// <summary>
        /// Combined as moveMx * preMx * currentMx in MoveDisplayFollowCursor. M11 of the product is
        /// the horizontal scale used to turn screen margins into sample counts.
        /// </summary>
        Matrix3x2 preMx = Matrix3x2.Identity;


        //レコード種別
        //record情報のストア用。停止中などに再描画が必要なときはStatusが無効の場合もあるため記憶しておく

        //停止中の書き込み完了バイト数

        uint readcnt = 0;

        //(前プロジェクト継承)ビューの開始点　＋２がビュー中央






        #region 一般的なイベントハンドラー

        private void ChartInitialize_Record()
        {
            // Holding renderLock keeps this clearing from interleaving with other drawing on the
            // same render targets.
            lock (renderLock)
            {
                if (ytCurrentChart != null)
                {
                    using (var ds = ytCurrentChart.CreateDrawingSession())
                    {
                        ds.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f));
                        // The grid is drawn below a strip of height YTChartCursorHeight. Here that
                        // strip stays transparent; replay start-up fills it black.
                        ds.DrawImage(ytgridCanvas, 0, Constant.YTChartCursorHeight);
                        ds.Transform = Matrix3x2.CreateScale(1.0f);
                    }
                }

                if (ytTmpChart != null)
                {
                    using (var ds = ytTmpChart?.CreateDrawingSession()) { ds.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f)); }
                }
                if (ytTmpChartSub != null)
                {
                    using (var ds = ytTmpChartSub?.CreateDrawingSession()) { ds.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f)); }
                }
            }

            // Resets the horizontal draw position to the last point index, YTChartHztPoint - 1.
            ytXPos = Constant.YTChartHztPoint - 1;

            //記録したデータからチャートを作成する
            switch (ViewModel.SelectedRecordType)
            {
                case RecordType.Printer:
                    {
                        Models.PrinterRecordParameter recp = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
                        Models.PrinterRecordStatus recs = ViewModel.MainControl.RA3100.RA3100Status.PrinterRecordStatus;

                        if (recp.RecordActive == 1)
                        {
                            // If a frame is still rendering, this call skips drawing instead of
                            // queuing. The flag is cleared in finally, so an exception while
                            // reading or drawing does not block later frames.
                            if (frameRenderStatus == false)
                            {
                                frameRenderStatus = true;
                                //レンダリング中の再入を防止
                                Task.Run(() =>
                                {
                                    try
                                    {
                                        // recordのデータを取り出して反映させる
                                        readcnt = (uint)ViewModel.PrinterRecordDataReadBackData(readBuf, 0, (int)Constant.YTChartHztPoint);
                                        // Draws readcnt samples, each OneSampleDataSize bytes
                                        // long, from readBuf using the printer record's sampling
                                        // time.
                                        YTChartFramePP(readBuf, (int)readcnt, ViewModel.MainControl.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize, ViewModel.SheetSetting, false, true, true, prtpt, recp.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                    }
                                    finally
                                    {
                                        frameRenderStatus = false;
                                    }
                                });
                            }
                        }
                    }
                    break;

                case RecordType.SSD:
                    {
                        Models.SSDRecordParameter recp = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
                        Models.SSDRecordStatus recs = ViewModel.MainControl.RA3100.RA3100Status.SSDRecordStatus;

                        //サンプリング間隔が0.2 sec以下のときはスクロールスレッドでデータを取得する
                        if ((ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RecordModeItemEnum.Window)) && (recp.RecordActive != 0))
                        {
                            // With a larger SamplingTime value this whole branch is skipped, and
                            // nothing is read or drawn for SSD.
                            if ((int)recp.SamplingTime.Value <= 12)
                            {
                                // The current sample is fetched only when the previous record type
                                // was not SSD. Otherwise the sample already in
                                // gBMSSDScrollSampleData serves as the latest time.
                                if (currentRecType != RecordType.SSD)
                                {
                                    //初回の処理
                                    gBMSSDScrollBuffer.GBMReadCurrentSampleEx<byte>(gBMSSDScrollSampleData, recs.OneSampleDataSize);
                                }

                                //最新とグラフビューの開始時刻をグローバル時刻に変換し、差分をサンプルの数に変換して戻る位置とする
                                ulong latestSsdTimeNano = (gBMSSDScrollSampleData.ulTimeSecs * 1000000000ul) + gBMSSDScrollSampleData.ulTimeNSecs;
                                // One screen's span in nanoseconds: dTimeDiff seconds per sample,
                                // times 1e9, times YTChartHztPoint points. For example, 0.01 s and
                                // 1000 points give 1e10 ns, so the window starts 10 s before the
                                // latest sample.
                                double frameScrollTimeSec = gBMSSDScrollBuffer.dTimeDiff * 1000000000.0 * Constant.YTChartHztPoint;
                                ulong ulFrameScrollTimeNano = latestSsdTimeNano - (ulong)frameScrollTimeSec;
                                ulong ulStartTimeNano = (ssdStartTimeSec * 1000000000ul) + ssdStartTimeNSec;

                                // Clamps the window so it never starts before the recording start.
                                // With latest at 500 s, a 100 s span and a start at 450 s, the
                                // window begins at 450 s, not 400 s.
                                ulFrameScrollTimeNano = Math.Max(ulFrameScrollTimeNano, ulStartTimeNano);
                                // The division is integer before the conversion to double, so
                                // secTime holds whole seconds and nanosecTime the remainder. For
                                // example, 450,250,000,000 ns splits into 450 s and 250,000,000
                                // ns.
                                double secTime = ulFrameScrollTimeNano / 1000000000ul;
                                double nanosecTime = ulFrameScrollTimeNano % 1000000000ul;
                                gBMSSDFrameSampleData.ulTimeSecs = (uint)(secTime);
                                gBMSSDFrameSampleData.ulTimeNSecs = (uint)(nanosecTime);

                                // Reads up to YTChartHztPoint samples starting at the computed
                                // time. The count goes into pauseSsdReadCnt, which
                                // MoveDisplayFollowCursor also uses as a position outside replay
                                // and record display.
                                pauseSsdReadCnt = gBMSSDScrollBuffer.GBMReadSamplesContinue<byte>(gBMSSDFrameSampleData, (int)Constant.YTChartHztPoint, 0, recs.OneSampleDataSize);


                                //終端位置が最新の時刻と異なる場合は範囲外扱い
                                latestSsdTimeNano = (gBMSSDScrollSampleData.ulTimeSecs * 1000000000ul) + gBMSSDScrollSampleData.ulTimeNSecs;
                                ulong frameLastTimeNano = (gBMSSDFrameSampleData.ulTimeSecs * 1000000000ul) + gBMSSDFrameSampleData.ulTimeNSecs;
                                // The time now held in gBMSSDFrameSampleData is taken as the
                                // frame's end. Its distance past the latest sample, divided by the
                                // nanoseconds per sample, is the number of samples removed from
                                // the count. For example, 30,000,000 ns past at 10,000,000 ns per
                                // sample removes 3.
                                ulong frameLastDiffTimeNano = (frameLastTimeNano - latestSsdTimeNano) / (ulong)(gBMSSDScrollBuffer.dTimeDiff * 1000000000);

                                pauseSsdReadCnt -= (uint)frameLastDiffTimeNano;
                                if (frameRenderStatus == false)
                                {
                                    frameRenderStatus = true;
                                    //レンダリング中の再入を防止
                                    Task.Run(() =>
                                    {
                                        try
                                        {
                                            // recordのデータを取り出して反映させる
                                            if (recp.DataType == RA3100RecordParameter.SampleDataType.Normal)
                                            {
                                                // Normal sample data is drawn from the dVal buffer
                                                // with YTChartFrameNormal, which takes an extra
                                                // offset argument of 0. Any other data type goes to
                                                // YTChartFramePP.
                                                YTChartFrameNormal(gBMSSDFrameSampleData.dVal, (int)pauseSsdReadCnt, recs.OneSampleDataSize, ViewModel.SheetSetting, false, true, true, 0, ssdpt, recp.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                            }
                                            else
                                            {
                                                YTChartFramePP(gBMSSDFrameSampleData.dVal, (int)pauseSsdReadCnt, recs.OneSampleDataSize, ViewModel.SheetSetting, false, true, true, ssdpt, recp.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                            }
                                        }
                                        finally
                                        {
                                            frameRenderStatus = false;
                                        }
                                    });
                                }
                            }
                        }
                        else if ((recp.RecordActive == 1) && ((int)recp.SamplingTime.Value <= 12))
                        {
                            // Taken when the Window preset is absent, or recording is inactive,
                            // while RecordActive equals 1. Samples come back through the view
                            // model into readBuf rather than through the scroll buffer.
                            readcnt = (uint)ViewModel.SSDRecordDataReadBackData(readBuf, 0, (int)Constant.YTChartHztPoint);

                            // A zero count skips both rendering and the copy of the last sample.
                            // That copy offsets by (readcnt - 1) samples, so it needs at least one
                            // sample.
                            if (readcnt > 0)
                            {
                                if (frameRenderStatus == false)
                                {
                                    frameRenderStatus = true;
                                    //レンダリング中の再入を防止
                                    Task.Run(() =>
                                    {
                                        try
                                        {
                                            // recordのデータを取り出して反映させる
                                            if (recp.DataType == RA3100RecordParameter.SampleDataType.Normal)
                                            {
                                                YTChartFrameNormal(readBuf, (int)readcnt, recs.OneSampleDataSize, ViewModel.SheetSetting, false, true, true, 0, ssdpt, recp.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                            }
                                            else
                                            {
                                                YTChartFramePP(readBuf, (int)readcnt, recs.OneSampleDataSize, ViewModel.SheetSetting, false, true, true, ssdpt, recp.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                            }
                                        }
                                        finally
                                        {
                                            frameRenderStatus = false;
                                        }
                                    });
                                }

                                //録画中の最終サンプルデータを別の変数に格納しておく。回表示でポーズしたときに使う。
                                Array.Copy(readBuf, (readcnt - 1) * (int)recs.OneSampleDataSize, ssdData, 0, (int)recs.OneSampleDataSize);
                            }
                        }
                    }
                    break;

                // Memory recording gets only the canvas clearing and the ytXPos reset from this
                // method.
                case RecordType.Memory:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Clears the same canvases as record start-up, then only sets a flag; no sample data is
        /// read here.
        /// </summary>
        private void ChartInitialize_Replay()
        {
            lock (renderLock)
            {
                if (ytCurrentChart != null)
                {
                    using (var ds = ytCurrentChart.CreateDrawingSession())
                    {
                        ds.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f));
                        // Fills the cursor strip above the grid with black before the grid is
                        // drawn beneath it.
                        ds.FillRectangle(0, 0, Constant.YTChartWidth, Constant.YTChartCursorHeight, Colors.Black);
                        ds.DrawImage(ytgridCanvas, 0, Constant.YTChartCursorHeight);
                        ds.Transform = Matrix3x2.CreateScale(1.0f);
                    }
                }

                if (ytTmpChart != null)
                {
                    using (var ds = ytTmpChart?.CreateDrawingSession()) { ds.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f)); }
                }
                if (ytTmpChartSub != null)
                {
                    using (var ds = ytTmpChartSub?.CreateDrawingSession()) { ds.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f)); }
                }
            }

            // Set after the canvases are cleared, while renderLock is no longer held.
            pauseDrawInitFlgReplay = true;
        }

        /// <summary>
        /// Both jog-dial handlers ignore sender and arguments and share the same scroll logic.
        /// </summary>
        private void CursorManagerReplay_CursorMovedByJogdialEvent(object sender, EventArgs e)
        {
            MoveDisplayFollowCursor();
        }

        private void CursorManagerMonitor_CursorMovedByJogdialEvent(object sender, EventArgs e)
        {
            MoveDisplayFollowCursor();
        }

        private void MoveDisplayFollowCursor()
        {
            // With follow disabled, jog-dial moves never scroll the chart.
            if (ViewModel.YTFollowCursorEnable == false) { return; }

            // 描画しているカーブサンプリング間隔をチャートサイズに合わせる
            Matrix3x2 baseMx = Matrix3x2.CreateScale((float)Constant.YTChartWidth / Constant.YTChartHztPoint, 1);

            //現在表示しているスケール倍率と位置情報を反映させる
            Matrix3x2 mx = moveMx * preMx * currentMx * baseMx;

            long pos;
            long sampleCnt;
            YTCursorManager targetCursorManager;
            // Replay display uses CursorManagerReplay. Record display and every other state use
            // CursorManagerMonitor.
            if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                switch (ViewModel.SelectedRecordType)
                {
                    case RecordType.Printer:
                        pos = prtViewSamplePosReplay;
                        sampleCnt = ViewModel.ThumbnailPrtCurrentSamplingCount;
                        break;
                    case RecordType.SSD:
                        pos = ssdViewSamplePosReplay;
                        sampleCnt = ViewModel.ThumbnailSSDCurrentSamplingCount;
                        break;
                    case RecordType.Memory:
                        pos = memViewSamplePosReplay;
                        sampleCnt = ViewModel.ThumbnailMemCurrentSamplingCount;
                        break;
                    default:
                        pos = Constant.YTChartHztPoint;
                        sampleCnt = Constant.YTChartHztPoint;
                        break;
                }
                targetCursorManager = CursorManagerReplay;
            }
            else if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Record)
            {
                switch (ViewModel.SelectedRecordType)
                {
                    case RecordType.Printer:
                        pos = prtViewSamplePos;
                        sampleCnt = ViewModel.ThumbnailPrtCurrentSamplingCount;
                        break;
                    case RecordType.SSD:
                        pos = ssdViewSamplePos;
                        sampleCnt = ViewModel.ThumbnailSSDCurrentSamplingCount;
                        break;
                    case RecordType.Memory:
                        pos = RecMemViewSamplePos;
                        sampleCnt = ViewModel.ThumbnailMemCurrentSamplingCount;
                        break;
                    default:
                        pos = Constant.YTChartHztPoint;
                        sampleCnt = Constant.YTChartHztPoint;
                        break;
                }
                targetCursorManager = CursorManagerMonitor;
            }
            else
            {
                switch (ViewModel.SelectedRecordType)
                {
                    case RecordType.Printer:
                        pos = pausePrtReadCnt;
                        break;
                    case RecordType.SSD:
                        pos = pauseSsdReadCnt;
                        break;
                    case RecordType.Memory:
                        pos = memViewSamplePos;
                        break;
                    default:
                        pos = Constant.YTChartHztPoint;
                        break;
                }
                targetCursorManager = CursorManagerMonitor;
            }

            // Following happens only while paused. Below this point the chosen cursor manager
            // decides the position.
            if (ViewModel.PauseChecked == false) { return; }

            long cursorSamplingCntPos = 0;
            // Modes A and B follow that cursor's sample position. None leaves the position at 0,
            // so it is compared as sample 0. AB and any other mode return without scrolling.
            switch (targetCursorManager.MoveMode)
            {
                case YTCursorManager.CursorMoveMode.A:
                    // カーソルAのサンプリングの数の現在位置
                    cursorSamplingCntPos = targetCursorManager.CursorA.SamplePos;
                    break;
                case YTCursorManager.CursorMoveMode.B:
                    cursorSamplingCntPos = targetCursorManager.CursorB.SamplePos;
                    break;
                case YTCursorManager.CursorMoveMode.None:
                    break;
                case YTCursorManager.CursorMoveMode.AB:
                    // 何もしない
                    return;
                default:
                    return;
            }

            // The edges are in samples. Margins of 100 and 900 are multiplied by DisplayRateX_Den
            // and divided by mx.M11, so they shrink in sample terms as the zoom grows.
            double datarightPos = ViewModel.YTRightEdgePos;
            double datalefPos = ViewModel.YTLefEdgePos;

            //現在表示しているスケール倍率と位置情報を反映させる
            mx = moveMx * preMx * currentMx;

            // カーソルの位置が表示右端から 100 / mx.M11 データ以内のときは表示位置を移動させる
            if (datarightPos - (100 * ViewModel.DisplayRateX_Den / mx.M11) < cursorSamplingCntPos)
            {
                // Places the new left edge 900 scaled units before the cursor. With Den 1 and M11
                // 1, a right edge of 5000 and a cursor at 4950 (past 4900) give a new left edge of
                // 4050.
                long newleftPos = (long)(cursorSamplingCntPos - (900 * ViewModel.DisplayRateX_Den / mx.M11));
                ViewModel_RequestYTMoveToPoint(null, new YTMoveToPointEventArgs(newleftPos));
            }
            // カーソルの位置が表示左端から 100 / mx.M11 データ以内のときは表示位置を移動させる
            if (cursorSamplingCntPos < datalefPos + (100 * ViewModel.DisplayRateX_Den / mx.M11))
            {
                // Adds 900 scaled units to the cursor, then subtracts YTRightSideSpace converted
                // from pixels to points by YTChartHztPoint / YTChartWidth and scaled the same way.
                long newleftPos = (long)(cursorSamplingCntPos + (900 * ViewModel.DisplayRateX_Den / mx.M11) - ((ViewModel.YTRightSideSpace * Constant.YTChartHztPoint / Constant.YTChartWidth) * ViewModel.DisplayRateX_Den / mx.M11));
                // Both edge checks run in turn. If a narrow view meets both conditions, two move
                // requests are sent, and this one is sent last.
                ViewModel_RequestYTMoveToPoint(null, new YTMoveToPointEventArgs(newleftPos));
            }
        }
    }

    #endregion
}
