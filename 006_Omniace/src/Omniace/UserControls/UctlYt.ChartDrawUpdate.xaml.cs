/*
 * Drives a Win2D animated chart for the YT view: ChartYT_Update runs the per-frame logic and
 * composes the finished frame onto ytCurrentSurface, and ChartYT_Draw only copies that surface to
 * the screen, both under renderLock. Each update takes a snapshot of view-model and device state,
 * swaps live and replay view matrices when replay starts or ends, and derives the visible sample
 * edges. It then queues cursor readouts to the UI thread and advances a record state machine from
 * Monitoring through recording and closing back to Monitoring. This frame's values are copied into
 * pre* fields near the end so the next frame can detect edges, and frameUpdateFlg is cleared last.
 */
namespace Omniace.UserControls
{
    using System;
    using System.Numerics;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Graphics.Canvas;
    using Microsoft.Graphics.Canvas.Brushes;
    using Microsoft.Graphics.Canvas.Geometry;
    using Microsoft.Graphics.Canvas.Text;
    using Microsoft.Graphics.Canvas.UI.Xaml;
    using Prism.Unity.Windows;
    using Windows.Data.Pdf;
    using Windows.Storage;
    using Windows.Storage.Streams;
    using Windows.UI;
    using Windows.UI.Core;
    using Windows.UI.Popups;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Shapes;
    using Omniace.Models;
    using Omniace.Modules;
    using Omniace.ViewModels;

    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Shows the frame ChartYT_Update composed on ytCurrentSurface, under the same renderLock.
        /// </summary>
        private void ChartYT_Draw(ICanvasAnimatedControl sender, CanvasAnimatedDrawEventArgs args)
        {
            // ytCurrentSurface is created by the resource-creation handler, so frames that arrive
            // before that handler has run draw nothing at all instead of failing on a null image.
            if (this.ytCurrentSurface == null)
            {
                return;
            }

            // ChartYT_Update clears and redraws the same surface inside this lock. Taking it here
            // means a frame is never shown half-composed. The image is only read while the lock is
            // held.
            lock (this.renderLock)
            {
                // The surface is drawn at the origin at its own size with no transform, so every
                // position used when composing it in ChartYT_Update is already a final screen
                // position.
                args.DrawingSession.DrawImage(this.ytCurrentSurface);
            }
        }

        /// <summary>
        /// Runs once per animation tick, before the matching draw. It reads the device and
        /// view-model state, runs the record state machine, and writes the overlay onto
        /// ytCurrentSurface. Most of its branches fire on edges, by comparing a value read this
        /// frame with the pre* copy stored at the end of the previous frame.
        /// </summary>
        private void ChartYT_Update(ICanvasAnimatedControl sender, CanvasAnimatedUpdateEventArgs args)
        {
            // The resource-creation handler adds 1 to initializeSeq only as its very last step. A
            // frame that gets past this check therefore runs after at least one complete pass of
            // that handler, when the chart targets, brushes, cursor managers and text layouts it
            // sets already exist.
            if (this.initializeSeq < 2)
            {
                return;
            }

            // Almost every statement below reads through ViewModel, so a frame with no view model
            // does nothing. It does not update any pre* field, which means the first real frame
            // compares against whatever those fields held before.
            if (this.ViewModel == null)
            {
                return;
            }

            // The grid image is taken from ytGridEnableCanvas again on every frame. RecordWaiting
            // below draws the grid from ytgridCanvas, so it always uses the canvas that DrawGrid
            // last painted.
            this.ytgridCanvas = this.ytGridEnableCanvas;
            // Device status and record parameters are read once into locals here. The rest of the
            // method works from these references instead of walking the ViewModel chain again for
            // each check.
            var recordInfo = this.ViewModel.MainControl.RA3100.RA3100Status;
            var recParams = this.ViewModel.MainControl.RA3100.RA3100RecordParameter;
            var recordStatus = recordInfo.RecordStatus;
            var ssdStatus = this.ViewModel.MainControl.RA3100.RA3100MemStatus;
            // replay holds the replay button state for the whole frame. It selects the replay or
            // monitor cursor manager, the sheet used for markers, the slot source for the Y axis,
            // and whether the live parameter scale is drawn.
            var replay = this.ViewModel.SaiseiBtnChecked;
            // These fields keep this frame's values. Pause, print key, record type, sheet-change
            // state, printer status and the record start and stop counters are copied into their
            // pre* fields near the end of the method, so the next frame can detect a change.
            this.pauseButton = this.ViewModel.PauseChecked;
            this.printKeyStatus = this.ViewModel.PrintStatus;
            this.currentRecType = this.ViewModel.SelectedRecordType;
            this.changeSheetStatus = this.ViewModel.ChangeSelectedSheetStatus;
            this.printerStatus = this.ViewModel.MainControl.BuiltInPrinter.Status;
            // The device's record-start counter. It is compared further down with preRecStartNum,
            // and any difference is taken as a new record start.
            this.recStartNum = recordInfo.NumberOfRecordStart;
            this.recStopNum = recordInfo.NumberOfRecordStop;
            this.prtStartNum = recordInfo.PrinterRecordStatus.NumberOfStartDriven;
            this.prtStopNum = recordInfo.PrinterRecordStatus.NumberOfStopDirven;
            this.ssdStartNum = recordInfo.SSDRecordStatus.NumberOfStartDriven;
            this.ssdStopNum = recordInfo.SSDRecordStatus.NumberOfStopDirven;
            this.memStartNum = recordInfo.MemoryRecordStatus.NumberOfStartDriven;
            this.memStopNum = recordInfo.MemoryRecordStatus.NumberOfStopDirven;
            this.chBtnChecked = this.ViewModel.ChBtnChecked;
            // The old display state has to be copied before the new one is read. Otherwise the
            // replay transition checks below can never see a change.
            this.preGUIDisplayState = this.gUIDisplayState;
            this.gUIDisplayState = this.ViewModel.GUIDisplayState;

            // Leaving replay stores the replay view matrices for the selected record type and
            // restores the live ones. Entering replay does the reverse. This lets each record type
            // keep a separate zoom and pan for live and replay views. The swap runs only on the
            // frame where the state changes, so preGUIDisplayState must be captured before
            // gUIDisplayState is overwritten.
            if (this.preGUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay &&
                this.gUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // The swap uses the record type selected on this frame. If the type was changed
                // while in replay, the replay matrices are stored under the newly selected type.
                switch (this.currentRecType)
                {
                    case MainPageViewModel.RecordType.Printer:
                    {
                        // With the Printer type selected, the matrices in use during replay are
                        // stored as the printer replay set, and the live printer set is loaded
                        // back into currentMx, preMx and moveMx.
                        this.prtCurrentMxReplay = this.currentMx;
                        this.prtPreMxReplay = this.preMx;
                        this.prtMoveMxReplay = this.moveMx;

                        this.currentMx = this.prtCurrentMx;
                        this.preMx = this.prtPreMx;
                        this.moveMx = this.prtMoveMx;
                        break;
                    }

                    case MainPageViewModel.RecordType.SSD:
                    {
                        this.ssdCurrentMxReplay = this.currentMx;
                        this.ssdPreMxReplay = this.preMx;
                        this.ssdMoveMxReplay = this.moveMx;

                        this.currentMx = this.ssdCurrentMx;
                        this.preMx = this.ssdPreMx;
                        this.moveMx = this.ssdMoveMx;
                        break;
                    }

                    case MainPageViewModel.RecordType.Memory:
                    {
                        this.memCurrentMxReplay = this.currentMx;
                        this.memPreMxReplay = this.preMx;
                        this.memMoveMxReplay = this.moveMx;

                        this.currentMx = this.memCurrentMx;
                        this.preMx = this.memPreMx;
                        this.moveMx = this.memMoveMx;
                        break;
                    }

                    // For any other record type no matrices are swapped, so the replay zoom and
                    // pan stay in effect in the live view.
                    default:
                        break;
                }
            }
            else if (this.preGUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay &&
                     this.gUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                switch (this.currentRecType)
                {
                    case MainPageViewModel.RecordType.Printer:
                    {
                        // The reverse of the exit case: the live matrices are kept as the printer
                        // live set before the printer replay set takes over.
                        this.prtCurrentMx = this.currentMx;
                        this.prtPreMx = this.preMx;
                        this.prtMoveMx = this.moveMx;

                        this.currentMx = this.prtCurrentMxReplay;
                        this.preMx = this.prtPreMxReplay;
                        this.moveMx = this.prtMoveMxReplay;
                        break;
                    }

                    case MainPageViewModel.RecordType.SSD:
                    {
                        this.ssdCurrentMx = this.currentMx;
                        this.ssdPreMx = this.preMx;
                        this.ssdMoveMx = this.moveMx;

                        this.currentMx = this.ssdCurrentMxReplay;
                        this.preMx = this.ssdPreMxReplay;
                        this.moveMx = this.ssdMoveMxReplay;
                        break;
                    }

                    case MainPageViewModel.RecordType.Memory:
                    {
                        this.memCurrentMx = this.currentMx;
                        this.memPreMx = this.preMx;
                        this.memMoveMx = this.moveMx;

                        this.currentMx = this.memCurrentMxReplay;
                        this.preMx = this.memPreMxReplay;
                        this.moveMx = this.memMoveMxReplay;
                        break;
                    }

                    default:
                        break;
                }
            }

            // frameUpdateFlg is raised at most once per YTFrameUpdateInterval milliseconds. The
            // flag is cleared at the very end of the method. Zero-line positions and the Y-axis
            // matrix are recomputed only on frames where it is set.
            if (this.sw.ElapsedMilliseconds - this.yAxisPt > Constant.YTFrameUpdateInterval)
            {
                // Worked example, with YTFrameUpdateInterval 100: at 350 ms with yAxisPt 200 the
                // gap is 150, so the flag is raised and yAxisPt moves to 350. A frame at 420 ms
                // sees a gap of 70 and leaves the flag alone.
                this.frameUpdateFlg = true;
                this.yAxisPt = this.sw.ElapsedMilliseconds;
            }

            // The order of the product matters because Matrix3x2 multiplication is not
            // commutative. moveMx applies first, then preMx, then currentMx. The same order is
            // used wherever the view matrix is rebuilt in this method.
            Matrix3x2 matrix = this.moveMx * this.preMx * this.currentMx;
            // samplingpos stays 0 for any display state or record type that none of the cases
            // below cover, and the edge positions are then computed from sample 0.
            long samplingpos = 0;
            // Record and Replay take the position from the thumbnail view counts kept in the view
            // model. Other takes it from the read counts stored when the chart was paused.
            switch (this.ViewModel.GUIDisplayState)
            {
                case MainPageViewModel.GUIDisplayStateEnum.Record:
                case MainPageViewModel.GUIDisplayStateEnum.Replay:
                    switch (this.ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            samplingpos = this.ViewModel.ThumbnailPrtViewSamplingCount;
                            break;

                        case MainPageViewModel.RecordType.SSD:
                            // SSD recording in window mode, with SSD recording active and a
                            // sampling setting above 12, takes its position from the paused SSD
                            // read count rather than the thumbnail count. The same sampling test
                            // also decides whether the SSD time-axis scale is drawn during
                            // recording.
                            if (this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record &&
                                (recParams.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) &&
                                 recParams.SSDRecordParameter.RecordActive != 0 &&
                                 (int)recParams.SSDRecordParameter.SamplingTime.Value > 12))
                            {
                                // pauseSsdReadCnt is also the SSD cursor maximum used when a
                                // record closes, so in this mode the right edge and the cursor
                                // range come from the same count.
                                samplingpos = this.pauseSsdReadCnt;
                            }
                            else
                            {
                                samplingpos = this.ViewModel.ThumbnailSSDViewSamplingCount;
                            }

                            break;

                        case MainPageViewModel.RecordType.Memory:
                            samplingpos = this.ViewModel.ThumbnailMemViewSamplingCount;
                            break;
                    }

                    break;
                // In the Other display state, each record type uses its own paused read count, so
                // the visible window stays where it was when reading stopped.
                case MainPageViewModel.GUIDisplayStateEnum.Other:
                    switch (this.ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            samplingpos = this.pausePrtReadCnt;
                            break;

                        case MainPageViewModel.RecordType.SSD:
                            samplingpos = this.pauseSsdReadCnt;
                            break;

                        case MainPageViewModel.RecordType.Memory:
                            samplingpos = this.pauseMemReadCnt;
                            break;
                    }

                    break;
                default:
                    break;
            }

            // The right edge is derived from the sampling position, the display rate denominator
            // and the combined matrix. With samplingpos 5000, YTChartHztPoint 1000,
            // DisplayRateX_Den 1, M11 2 and M31 -500, the value is 5000 - 1000 + 250 + 500 = 4750.
            // M11 is a divisor here, so a matrix with zero X scale would give an infinite or NaN
            // edge.
            var rightEdgePos = (samplingpos - (Constant.YTChartHztPoint * this.ViewModel.DisplayRateX_Den)) - ((matrix.M31 * this.ViewModel.DisplayRateX_Den) / matrix.M11) + ((Constant.YTChartHztPoint * this.ViewModel.DisplayRateX_Den) / matrix.M11);
            // The right edge is published to the view model on every frame, whether or not
            // frameUpdateFlg is set.
            this.ViewModel.YTRightEdgePos = rightEdgePos;
            // The left edge lies one visible width before the right edge. The visible width in
            // points is the horizontal point count less the share taken by the right-side space.
            // With 1000 points, a 900 px chart, 90 px of space, rate 1 and M11 1, that is 1000 -
            // 100 = 900 points, so the left edge is 4750 - 900 = 3850.
            this.ViewModel.YTLefEdgePos = rightEdgePos - ((Constant.YTChartHztPoint - ((this.ViewModel.YTRightSideSpace * Constant.YTChartHztPoint) / Constant.YTChartWidth)) * this.ViewModel.DisplayRateX_Den / matrix.M11);

            // Cursor readouts are refreshed about every eleventh frame, not every frame, which
            // limits how many dispatcher calls are queued. The counter is reset inside this block
            // and incremented after it.
            if (this.cursolUpdateCnt > 10)
            {
                // The readouts are filled only while the footer cursor panel or the side-menu
                // cursor control is visible. Otherwise the else branch at the bottom of this block
                // clears every text.
                if (this.ViewModel.VisibilityFotterCursor == Visibility.Visible ||
                    this.ViewModel.VisibilitySideMenuCursorControl == Visibility.Visible)
                {
                    // RunAsync is not awaited. Each update is queued to the UI thread and runs
                    // after this frame's code has moved on, so the lambdas read ViewModel values
                    // as they are when they execute.
                    this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // The resource-creation handler sets CursorTargetChannelString to "---"
                        // when no target channel was found. In that case the footer X text is
                        // collapsed instead of showing an empty value.
                        this.ViewModel.YtFooterCursorXTextVisibilty = this.ViewModel.CursorTargetChannelString == "---" ? Visibility.Collapsed : Visibility.Visible;
                    });

                    // Only this branch resets the counter. While both cursor panels are hidden the
                    // counter keeps growing, so the clearing branch below is queued on every frame
                    // instead of every eleventh.
                    this.cursolUpdateCnt = 0;
                    // Cursor values are published only while paused. Outside pause, this block
                    // only updates the footer X text visibility.
                    if (this.pauseButton)
                    {
                        // The replay cursor manager feeds the readouts when the replay button is
                        // checked, and the monitor cursor manager feeds them otherwise.
                        if (replay)
                        {
                            // The method group is queued as the dispatcher handler, so it runs on
                            // the UI thread ahead of the Y-text update queued just below at the
                            // same priority.
                            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, this.UpdateViewModelCursorText);

                            // The replay Y readouts need a target channel for its unit text.
                            // Without one they are all blanked. This branch sets no X texts.
                            if (this.CursorManagerReplay.TargetChannel != null)
                            {
                                this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    // Each Y readout is the number formatted with
                                    // MeasuredValueDisplayFormat, then a space and the target
                                    // channel's unit text. The A-B difference is built the same
                                    // way from DiffABY.
                                    this.ViewModel.YtCursorA_YText = Omniace.Models.Utility.GetDisplayNumText(this.CursorManagerReplay.CursorA.Y, Constant.MeasuredValueDisplayFormat) + " " + this.CursorManagerReplay.TargetChannel.UnitText;
                                    this.ViewModel.YtCursorB_YText = Omniace.Models.Utility.GetDisplayNumText(this.CursorManagerReplay.CursorB.Y, Constant.MeasuredValueDisplayFormat) + " " + this.CursorManagerReplay.TargetChannel.UnitText;
                                    this.ViewModel.YtCursorAB_YText = Omniace.Models.Utility.GetDisplayNumText(this.CursorManagerReplay.DiffABY, Constant.MeasuredValueDisplayFormat) + " " + this.CursorManagerReplay.TargetChannel.UnitText;
                                    // Max, Min and AVG are assigned exactly as the cursor manager
                                    // provides them, without the unit appended to the Y texts.
                                    this.ViewModel.YtCursor_MaxText = this.CursorManagerReplay.Max;
                                    this.ViewModel.YtCursor_MinText = this.CursorManagerReplay.Min;
                                    this.ViewModel.YtCursor_AVGText = this.CursorManagerReplay.AVG;
                                });
                            }
                            else
                            {
                                this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    this.ViewModel.YtCursorA_YText = string.Empty;
                                    this.ViewModel.YtCursorB_YText = string.Empty;
                                    this.ViewModel.YtCursorAB_YText = string.Empty;
                                    this.ViewModel.YtCursor_MaxText = string.Empty;
                                    this.ViewModel.YtCursor_MinText = string.Empty;
                                    this.ViewModel.YtCursor_AVGText = string.Empty;
                                });
                            }
                        }
                        else
                        {
                            // The monitor readouts, too, need a target channel. The
                            // resource-creation handler may leave it null when no active channel
                            // was found, and then the else branch below blanks every text.
                            if (this.CursorManagerMonitor.TargetChannel != null)
                            {
                                // While the control is anywhere from RecordWaiting through
                                // RecordStandby3, the monitor cursor values are blanked. This
                                // relies on those enum members being declared in sequence.
                                if (this.ytStatus >= UctlYt.RecordStatus.RecordWaiting &&
                                    this.ytStatus <= UctlYt.RecordStatus.RecordStandby3)
                                {
                                    // All twelve texts are blanked: X1, X2 and Y for cursor A, for
                                    // cursor B and for the A-B difference, plus max, min and
                                    // average.
                                    this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                    {
                                        this.ViewModel.YtCursorA_XText1 = string.Empty;
                                        this.ViewModel.YtCursorA_XText2 = string.Empty;
                                        this.ViewModel.YtCursorA_YText = string.Empty;
                                        this.ViewModel.YtCursorB_XText1 = string.Empty;
                                        this.ViewModel.YtCursorB_XText2 = string.Empty;
                                        this.ViewModel.YtCursorB_YText = string.Empty;
                                        this.ViewModel.YtCursorAB_XText1 = string.Empty;
                                        this.ViewModel.YtCursorAB_XText2 = string.Empty;
                                        this.ViewModel.YtCursorAB_YText = string.Empty;

                                        this.ViewModel.YtCursor_MaxText = string.Empty;
                                        this.ViewModel.YtCursor_MinText = string.Empty;
                                        this.ViewModel.YtCursor_AVGText = string.Empty;
                                    });
                                }
                                else
                                {
                                    // In memory mode the readouts are blanked in two cases. The
                                    // first is a memory record with RecordActive 2 while in record
                                    // display. The second is any other RecordActive value when the
                                    // SSD status reports RecordBlock -1.
                                    if (this.ViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory &&
                                        ((recParams.MemRecordParameter.RecordActive == 2 && this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) ||
                                         (recParams.MemRecordParameter.RecordActive != 2 && ssdStatus.RecordBlock == -1)))
                                    {
                                        // The same twelve texts are blanked here, so no stale
                                        // value stays on screen in these memory cases.
                                        this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                        {
                                            this.ViewModel.YtCursorA_XText1 = string.Empty;
                                            this.ViewModel.YtCursorA_XText2 = string.Empty;
                                            this.ViewModel.YtCursorA_YText = string.Empty;
                                            this.ViewModel.YtCursorB_XText1 = string.Empty;
                                            this.ViewModel.YtCursorB_XText2 = string.Empty;
                                            this.ViewModel.YtCursorB_YText = string.Empty;
                                            this.ViewModel.YtCursorAB_XText1 = string.Empty;
                                            this.ViewModel.YtCursorAB_XText2 = string.Empty;
                                            this.ViewModel.YtCursorAB_YText = string.Empty;

                                            this.ViewModel.YtCursor_MaxText = string.Empty;
                                            this.ViewModel.YtCursor_MinText = string.Empty;
                                            this.ViewModel.YtCursor_AVGText = string.Empty;
                                        });
                                    }
                                    else
                                    {
                                        // In every other case the monitor manager's current values
                                        // are published. The X strings are used as given, and the
                                        // Y values are formatted with the unit text as in the
                                        // replay branch.
                                        this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                        {
                                            this.ViewModel.YtCursorA_XText1 = this.CursorManagerMonitor.CursorA.XString1;
                                            this.ViewModel.YtCursorA_XText2 = this.CursorManagerMonitor.CursorA.XString2;
                                            this.ViewModel.YtCursorA_YText = Omniace.Models.Utility.GetDisplayNumText(this.CursorManagerMonitor.CursorA.Y, Constant.MeasuredValueDisplayFormat) + " " + this.CursorManagerMonitor.TargetChannel.UnitText;
                                            this.ViewModel.YtCursorB_XText1 = this.CursorManagerMonitor.CursorB.XString1;
                                            this.ViewModel.YtCursorB_XText2 = this.CursorManagerMonitor.CursorB.XString2;
                                            this.ViewModel.YtCursorB_YText = Omniace.Models.Utility.GetDisplayNumText(this.CursorManagerMonitor.CursorB.Y, Constant.MeasuredValueDisplayFormat) + " " + this.CursorManagerMonitor.TargetChannel.UnitText;
                                            this.ViewModel.YtCursorAB_XText1 = this.CursorManagerMonitor.DiffABXString1;
                                            this.ViewModel.YtCursorAB_XText2 = this.CursorManagerMonitor.DiffABXString2;
                                            this.ViewModel.YtCursorAB_YText = Omniace.Models.Utility.GetDisplayNumText(this.CursorManagerMonitor.DiffABY, Constant.MeasuredValueDisplayFormat) + " " + this.CursorManagerMonitor.TargetChannel.UnitText;

                                            this.ViewModel.YtCursor_MaxText = this.CursorManagerMonitor.Max;
                                            this.ViewModel.YtCursor_MinText = this.CursorManagerMonitor.Min;
                                            this.ViewModel.YtCursor_AVGText = this.CursorManagerMonitor.AVG;
                                        });
                                    }
                                }
                            }
                            else
                            {
                                // No monitor target channel, so there is nothing to measure and
                                // all twelve texts are cleared.
                                this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    this.ViewModel.YtCursorA_XText1 = string.Empty;
                                    this.ViewModel.YtCursorA_XText2 = string.Empty;
                                    this.ViewModel.YtCursorA_YText = string.Empty;
                                    this.ViewModel.YtCursorB_XText1 = string.Empty;
                                    this.ViewModel.YtCursorB_XText2 = string.Empty;
                                    this.ViewModel.YtCursorB_YText = string.Empty;
                                    this.ViewModel.YtCursorAB_XText1 = string.Empty;
                                    this.ViewModel.YtCursorAB_XText2 = string.Empty;
                                    this.ViewModel.YtCursorAB_YText = string.Empty;

                                    this.ViewModel.YtCursor_MaxText = string.Empty;
                                    this.ViewModel.YtCursor_MinText = string.Empty;
                                    this.ViewModel.YtCursor_AVGText = string.Empty;
                                });
                            }
                        }
                    }
                    else
                    {
                        // Both cursor panels are hidden, so the texts are cleared instead of
                        // updated.
                        this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            this.ViewModel.YtCursorA_XText1 = string.Empty;
                            this.ViewModel.YtCursorA_XText2 = string.Empty;
                            this.ViewModel.YtCursorA_YText = string.Empty;
                            this.ViewModel.YtCursorB_XText1 = string.Empty;
                            this.ViewModel.YtCursorB_XText2 = string.Empty;
                            this.ViewModel.YtCursorB_YText = string.Empty;
                            this.ViewModel.YtCursorAB_XText1 = string.Empty;
                            this.ViewModel.YtCursorAB_XText2 = string.Empty;
                            this.ViewModel.YtCursorAB_YText = string.Empty;

                            this.ViewModel.YtCursor_MaxText = string.Empty;
                            this.ViewModel.YtCursor_MinText = string.Empty;
                            this.ViewModel.YtCursor_AVGText = string.Empty;
                        });
                    }
                }
            }

            // Trace: the reset frame sets the counter to 0 and this line makes it 1. The following
            // frames check 1, 2, and so on, so the block runs again when the check sees 11, eleven
            // frames after the reset.
            this.cursolUpdateCnt++;

            // A change in the device's record-start counter means a new record was started. In
            // the R&D control mode this arms recordStartFlg, which moves the state machine out of
            // Monitoring. In the MFG mode it sets mFGGetRecordStart instead.
            if (this.preRecStartNum != this.recStartNum)
            {
                // Clearing YTRecordClosedEvent lets RecordClosed raise the closing event for this
                // new record. That guard requires the flag to be false.
                this.ViewModel.YTRecordClosedEvent = false;
                if (recParams.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
                {
                    // recordStartFlg is read by the state machine below. Monitoring moves to
                    // RecordWaiting on it, RecordStandby2 restarts the stopwatch only while it is
                    // set, RecordStandby3 clears it, and RecordClosed uses it to restart from
                    // closing statuses.
                    this.recordStartFlg = true;
                }
                else
                {
                    this.mFGGetRecordStart = true;
                }
            }

            // In the R&D control mode, edge transitions of the device status drive the measure state

            // while the control is between Monitoring and RecordStandby3. Each transition fires
            // only on the frame where the status first becomes that value, because preRecordStatus
            // is updated near the end of the method.
            if (recParams.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD &&
                this.ytStatus >= UctlYt.RecordStatus.Monitoring && this.ytStatus <= UctlYt.RecordStatus.RecordStandby3)
            {
                // Each of these three checks compares the status from the previous frame with the
                // one read now. Holding the same status over several frames therefore calls
                // TransitionMeasureState only once.
                if (this.preRecordStatus != RA3100Status.Status.HeaderPrinting &&
                    recordStatus == RA3100Status.Status.HeaderPrinting)
                {
                    this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.HeaderPrinting);
                }

                if (this.preRecordStatus != RA3100Status.Status.RecordTimeWait &&
                    recordStatus == RA3100Status.Status.RecordTimeWait)
                {
                    this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.RecordWait);
                }

                if (this.preRecordStatus != RA3100Status.Status.RecortTriggerWait &&
                    recordStatus == RA3100Status.Status.RecortTriggerWait)
                {
                    this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.RecordTriggerWait);
                }
            }

            // All three chart buffers are reinitialised once, on entry to Monitoring, not on every
            // monitoring frame.
            if (this.preYtStatus != UctlYt.RecordStatus.Monitoring && this.ytStatus == UctlYt.RecordStatus.Monitoring)
            {
                // All three record types are reset, not only the selected one, so each buffer
                // starts empty on returning to Monitoring.
                this.ChartInitialize_Monitor(Omniace.ViewModels.MainPageViewModel.RecordType.Printer);
                this.ChartInitialize_Monitor(Omniace.ViewModels.MainPageViewModel.RecordType.SSD);
                this.ChartInitialize_Monitor(Omniace.ViewModels.MainPageViewModel.RecordType.Memory);
            }

            // Monitor samples are not fetched while a record start is pending, or while the device
            // still reports Boot.
            if (this.ytStatus == UctlYt.RecordStatus.Monitoring && !this.recordStartFlg && recordInfo.RecordStatus != RA3100Status.Status.Boot)
            {
                // The fetch runs first, so the printer step reads monitorPrtReadCnt as it stands
                // after this frame's fetch. Both calls are skipped while recordStartFlg is set.
                this.ChartYT_GetMonitorSampleData();
                this.ChartYT_MonitorPrint(this.monitorPrtReadCnt);
            }

            // The socket transfer runs on every frame that gets past the guards at the top, in any
            // record state and in replay.
            this.SocketDataTransfer();

            // The printer status is polled at most every 500 ms while printing waits and the
            // printer is not resetting. The check runs on the UI thread, and it only ever raises
            // the error-dialog flag. Clearing the flag is left to the state machine below.
            if (this.ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.Waiting &&
                !this.ViewModel.MainControl.BuiltInPrinter.ResetStatus &&
                (this.sw.ElapsedMilliseconds - this.printerStatusCheckTime > 500))
            {
                // The printer object is captured in a local so that the queued lambda checks the
                // same instance when it later runs on the UI thread.
                var printer = this.ViewModel.MainControl.BuiltInPrinter;
                this.printerStatusCheckTime = this.sw.ElapsedMilliseconds;
                this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // Either no device, or an error reported by CheckError on the printer's
                    // response, raises the dialog flag. The dialog is shown later by the state
                    // machine cases that test PrinterErrorDialogOpened.
                    if (printer.Status == Omniace.Models.RAPrinter.PrinterFuncStatus.NoneDevice ||
                        Omniace.Models.RAPrinter.CheckError(printer.ResPrinter))
                    {
                        this.ViewModel.PrinterErrorDialogOpened = true;
                    }
                });
            }

            // In replay, if no file is loaded or the folder name is empty, the replay chart is
            // reset and the replay file is disposed.
            if (this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // Array mode is switched off for the replay cursor on every replay frame.
                // Monitoring switches it on for the monitor cursor instead.
                this.CursorManagerReplay.ArrayMode = false;

                // A replay frame is drawn only when the replay data is loaded and has a folder
                // name. Otherwise the replay chart and file are torn down again on each frame
                // until both hold.
                if (this.ViewModel.MainControl.RA3100ForSaisei.Loaded && this.ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName != string.Empty)
                {
                    this.ChartYT_Replay_Draw();
                }
                else
                {
                    this.ChartInitialize_Replay();
                    this.ReplayFileDispose();
                }

                // On the frame where the replay button becomes checked, the thumbnail view point
                // is refreshed and the memory view position is set to the last horizontal point. A
                // frame update is also forced, so the replay view starts at the right edge.
                if (replay && this.preSaiseiBtn == false)
                {
                    // The thumbnail handler is called directly with null sender and arguments, so
                    // it must not depend on them.
                    this.ViewModel_ThumbnailViewPointUpdateEvent(null, null);
                    this.pauseDrawInitFlgReplay = true;
                    // Worked example: with YTChartHztPoint 1000, the memory replay view position
                    // becomes 999, the last valid index of a 1000-point row.
                    this.memViewSamplePosReplay = Constant.YTChartHztPoint - 1;
                    this.frameUpdateFlg = true;
                }
            }
            else if ((this.prePauseButtonIsChecked && this.pauseButton == false) || (this.prePauseButtonIsChecked == false && this.pauseButton))
            {
                this.prtCurrentMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.ssdCurrentMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.memCurrentMx = System.Numerics.Matrix3x2.CreateScale(1);

                this.prtPreMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.ssdPreMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.memPreMx = System.Numerics.Matrix3x2.CreateScale(1);

                this.prtMoveMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.ssdMoveMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.memMoveMx = System.Numerics.Matrix3x2.CreateScale(1);

                this.currentMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.moveMx = System.Numerics.Matrix3x2.CreateScale(1);
                this.preMx = System.Numerics.Matrix3x2.CreateScale(1);
            }
            {
                // The state machine moves at most one step per frame in most states, so a full
                // record cycle takes several frames even when the device status is already far
                // ahead.
                switch (this.ytStatus)
                {
                    case UctlYt.RecordStatus.Monitoring:
                        // With the replay button checked, monitor drawing is skipped, but the
                        // record-start check below still runs.
                        if (!replay)
                        {
                            if (this.CursorManagerMonitor != null)
                            {
                                // Array mode is switched on for the monitor cursor while
                                // monitoring. RecordStandby2 later sets it according to whether
                                // the record uses window mode.
                                this.CursorManagerMonitor.ArrayMode = true;
                            }

                            // The three read counts are passed as this frame's fetch left them.
                            // The carry-over of the last sample to the start of each scroll buffer
                            // happens after this draw, near the end of the state machine block.
                            this.ChartYT_MonitorDraw(this.monitorPrtReadCnt, this.monitorSsdReadCnt, this.monitorMemReadCnt);
                        }

                        // Monitoring moves to RecordWaiting only after the monitor frame has been
                        // drawn, so the last monitor image is kept for one frame.
                        if (this.recordStartFlg)
                        {
                            this.ytStatus = UctlYt.RecordStatus.RecordWaiting;
                        }

                        break;

                    case UctlYt.RecordStatus.RecordWaiting:
                        // The chart surfaces are cleared under renderLock because the draw handler
                        // may use them at the same time. The current chart keeps only the grid,
                        // offset by the cursor strip height.
                        lock (this.renderLock)
                        {
                            if (this.ytCurrentChart != null)
                            {
                                using (CanvasDrawingSession ds = this.ytCurrentChart.CreateDrawingSession())
                                {
                                    ds.Clear(new System.Numerics.Vector4(0, 0, 0, 0));
                                    // The grid is placed YTChartCursorHeight below the top, which
                                    // leaves the cursor strip above it empty.
                                    ds.DrawImage(this.ytgridCanvas, 0, Constant.YTChartCursorHeight);
                                }
                            }

                            if (this.ytTmpChart != null)
                            {
                                using (CanvasDrawingSession ds = this.ytTmpChart?.CreateDrawingSession())
                                {
                                    // The temporary charts are left fully transparent with nothing
                                    // drawn on them, so recording draws on empty targets.
                                    ds.Clear(new System.Numerics.Vector4(0, 0, 0, 0));
                                }
                            }

                            if (this.ytTmpChartSub != null)
                            {
                                using (CanvasDrawingSession ds = this.ytTmpChartSub?.CreateDrawingSession())
                                {
                                    ds.Clear(new System.Numerics.Vector4(0, 0, 0, 0));
                                }
                            }
                        }

                        // printTotalSampleCount is subtracted from the printer total when the
                        // closing read is sized, so it must start at 0 for each record.
                        this.printTotalSampleCount = 0;

                        // RecordClosed raises the closing event only when YTRecordStandbyEvent is
                        // true, so the flag has to be set again before that point.
                        this.ViewModel.YTRecordStandbyEvent = false;
                        // The printer is set up for scroll printing only when printing is enabled
                        // and the printer record is active. Either way, the state still advances
                        // to RecordStandby1.
                        if (this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive &&
                            recParams.PrinterRecordParameter.RecordActive != 0)
                        {
                            // Setting YTScrollRecordPrinting is what later cases test to decide
                            // whether to print on close, to show printer error dialogs, and to
                            // drop back to Waiting once the record closes.
                            this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting;
                            this.prePrintKey = MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting;
                            // SheetNumber is one-based and indexes SheetSettingArray. A value of 0
                            // would throw IndexOutOfRangeException.
                            this.StartChMarkPrint(this.ViewModel.SheetSettingArray[this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SheetNumber - 1]);

                            // The printer speed is built from the record's printer sampling
                            // setting. AnySpeed also takes the configured any-speed value.
                            var dataSpeed = new Omniace.Models.RAPrinter.DataSpeed();
                            try
                            {
                                // The sampling value is cast straight to DataSpeedEnum. A cast
                                // between enum types does not throw on unknown values, so the
                                // catch only handles exceptions raised inside this block, with
                                // S0_167Hz as the fallback.
                                dataSpeed.SelectedDataSpeed = (Omniace.Models.RAPrinter.DataSpeedEnum)this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                            }
                            catch (Exception)
                            {
                                dataSpeed.SelectedDataSpeed = Omniace.Models.RAPrinter.DataSpeedEnum.S0_167Hz;
                            }

                            if (dataSpeed.SelectedDataSpeed == Omniace.Models.RAPrinter.DataSpeedEnum.AnySpeed)
                            {
                                dataSpeed.AnySpeedSetting = this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed;
                            }

                            if (this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive &&
                                recParams.PrinterRecordParameter.RecordActive != 0)
                            {
                                // The ready call gets the same sheet as StartChMarkPrint above,
                                // again picked with the one-based SheetNumber.
                                this.ViewModel.PrintYTStartReadyMonitor(dataSpeed, this.ViewModel.SheetSettingArray[this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SheetNumber - 1]);
                            }

                            // The print image is cleared using the printer sampling time and the
                            // monitor graph setting, starting from position 0.
                            this.ClearPrintImage(this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime, 0, this.ViewModel.GraphSetting_Monitor);
                            // recPrintSetup marks that printer setup has run. It is cleared again
                            // when the state leaves RecordStandby1.
                            this.recPrintSetup = true;
                        }

                        // RecordWaiting always advances to RecordStandby1 after one frame, whether
                        // or not the printer was set up.
                        this.ytStatus = UctlYt.RecordStatus.RecordStandby1;

                        break;
                    case UctlYt.RecordStatus.RecordStandby1:
                        // printTmpCanvas is only drawn under printLock. The command text is drawn
                        // onto it on every frame spent waiting here.
                        lock (this.printLock)
                        {
                            using (CanvasDrawingSession ds = this.printTmpCanvas.CreateDrawingSession())
                            {
                                this.PrintTextByCommand(ds, this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime);
                            }
                        }

                        // Only a print run set up in RecordWaiting is checked for a recovered
                        // printer.
                        if (this.ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting)
                        {
                            // A printer error raised while waiting to record is cleared once the
                            // printer reports DeviceFound again. Printing is dropped back to
                            // Waiting, so that recording goes on without printing.
                            if (this.ViewModel.PrinterErrorDialogOpened && this.printerStatus == Omniace.Models.RAPrinter.PrinterFuncStatus.DeviceFound)
                            {
                                this.ViewModel.PrinterErrorDialogOpened = false;
                                this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
                            }
                        }

                        // The control leaves RecordStandby1 once the device is in the Record to
                        // RecordClosing range, or in WaitRecordProhibite. At that point read
                        // positions and file numbers are reset, and fresh point readers are
                        // created.
                        if ((recordInfo.RecordStatus >= RA3100Status.Status.Record && recordInfo.RecordStatus <= RA3100Status.Status.RecordClosing)
                            || recordInfo.RecordStatus == RA3100Status.Status.WaitRecordProhibite)
                        {
                            // The view model's standby handler is called directly, with a null
                            // sender and empty arguments, before the read state is reset.
                            this.ViewModel.RA3100Status_RecordStadbyEvent(null, EventArgs.Empty);
                            this.ytStatus = UctlYt.RecordStatus.RecordStandby2;

                            this.recPrintSetup = false;

                            // Read positions, file numbers and X positions start at zero for the
                            // new record. The sample sizes and sampling times are captured now so
                            // that reads during the record use the values in force at its start.
                            this.prtReadPos = 0;
                            this.prtReadPosInFile = 0;
                            this.prtRecFileNo = 0;
                            this.prtDataSize = recordInfo.PrinterRecordStatus.OneSampleDataSize;
                            this.prtSamplingTime = recParams.PrinterRecordParameter.SamplingTime;
                            this.ssdReadPos = 0;
                            this.ssdReadPosInFile = 0;
                            this.ssdRecFileNo = 0;
                            this.ssdDataSize = recordInfo.SSDRecordStatus.OneSampleDataSize;
                            this.ssdSamplingTime = recParams.SSDRecordParameter.SamplingTime;
                            this.memSamplingTime = recParams.MemRecordParameter.SamplingTime;
                            // Both the chart X position and the thumbnail position restart at the
                            // left for the new record.
                            this.ytXPos = 0;
                            this.thumbPos = 0f;
                            // Each reader buffer holds YTChartHztPoint + 1 samples of
                            // OneSampleDataSize bytes. For example, 1000 points of 64-byte samples
                            // give 64 * 1001 = 64064 bytes.
                            this.prtRecPointDataRead = new MainPageViewModel.RecDataPointRead(
                                recordInfo.PrinterRecordStatus.OneSampleDataSize *
                                    (Constant.YTChartHztPoint + 1),
                                this.ViewModel);
                            // The SSD and memory readers use the same YTChartHztPoint + 1 sizing,
                            // each with its own sample size.
                            this.ssdRecPointDataRead = new MainPageViewModel.RecDataPointRead(
                                recordInfo.SSDRecordStatus.OneSampleDataSize *
                                    (Constant.YTChartHztPoint + 1),
                                this.ViewModel);
                            this.memRecPointDataRead = new MainPageViewModel.RecDataPointRead(
                                recordInfo.MemoryRecordStatus.OneSampleDataSize *
                                    (Constant.YTChartHztPoint + 1),
                                this.ViewModel);

                            // Clearing prtFirstDataRead makes RecordClosing print the header and
                            // read the first sample once for this record.
                            this.prtFirstDataRead = false;
                            this.ssdFirstDataRead = false;

                            // The SSD total is computed only when SSD RecordActive is exactly 1.
                            // The printer test below accepts any nonzero value.
                            if (this.ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == 1)
                            {
                                if (recParams.SSDRecordParameter.SamplingTime.Value == Omniace.Models.SamplingTime.SamplingTimeSelect.EXTERNAL)
                                {
                                    // With EXTERNAL sampling there is no fixed period to divide
                                    // by, so the count comes from the record parameters.
                                    this.ViewModel.ThumbnailSSDWholeSamplingCount = recParams.GetRecordSampleCount();
                                }
                                else
                                {
                                    // The expected total sample count is the record term times
                                    // 1000000, divided by the sampling period in ns. A 60-unit
                                    // term at 1000000 ns gives 60 samples. External sampling asks
                                    // the record parameters for the count instead. A GetNs of zero
                                    // would throw DivideByZeroException if the operands are
                                    // integers.
                                    this.ViewModel.ThumbnailSSDWholeSamplingCount = (recParams.RecordTerm * 1000000) / recParams.SSDRecordParameter.SamplingTime.GetNs();
                                }
                            }

                            if (this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive != 0)
                            {
                                if (recParams.PrinterRecordParameter.SamplingTime.Value == Omniace.Models.SamplingTime.SamplingTimeSelect.EXTERNAL)
                                {
                                    this.ViewModel.ThumbnailPrtWholeSamplingCount = recParams.GetRecordSampleCount();
                                }
                                else
                                {
                                    // Worked example: a RecordTerm of 10 with a printer period of
                                    // 500000 ns gives 10 * 1000000 / 500000 = 20 samples.
                                    this.ViewModel.ThumbnailPrtWholeSamplingCount = (recParams.RecordTerm * 1000000) / recParams.PrinterRecordParameter.SamplingTime.GetNs();
                                }
                            }

                            // These totals limit how many samples the printer read may request
                            // while closing.
                            this.prtRecTotalSampleNum = this.ViewModel.ThumbnailPrtWholeSamplingCount;
                            this.ssdRecTotalSampleNum = this.ViewModel.ThumbnailSSDWholeSamplingCount;
                        }

                        break;

                    case UctlYt.RecordStatus.RecordStandby2:
                        // The record folder name is copied from the device status on every frame
                        // spent in RecordStandby2.
                        this.ViewModel.MainControl.RA3100.RecordDataFolderName = recordInfo.RecordFolderName;
                        // Monitor cursors are rebound to the record file and placed at sample 0.
                        // Array mode is used only for window-mode records.
                        if (this.CursorManagerMonitor != null)
                        {
                            // The monitor cursors are recalculated from the live RA3100 record
                            // file before both cursors are reset to sample 0.
                            this.CursorManagerMonitor.CulcFromRecordFile(this.ViewModel.MainControl.RA3100);
                            this.CursorManagerMonitor.CursorA.SamplePos = 0;
                            this.CursorManagerMonitor.CursorB.SamplePos = 0;
                            this.CursorManagerMonitor.ArrayMode = recParams.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window);
                            // The cursor manager is told the currently selected record type, with
                            // false as the second argument. The resource-creation handler builds
                            // the monitor manager with false and the replay manager with true.
                            this.CursorManagerMonitor.SetRecordType(this.ViewModel.SelectedRecordType, false);
                        }

                        // The error dialog is shown when the printer is meant to print but has not
                        // yet reached Recording. Clearing the flag first keeps the dialog from
                        // opening again on the next frame.
                        if (recParams.PrinterRecordParameter.RecordActive == 1 && recParams.PrinterRecordParameter.PrintActive &&
                            this.ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting &&
                            printerStatus != Omniace.Models.RAPrinter.PrinterFuncStatus.Recording)
                        {
                            // The dialog is queued only when the status poll has raised the flag.
                            // While this branch matches, the else branch cannot run, so the state
                            // stays in RecordStandby2.
                            if (this.ViewModel.PrinterErrorDialogOpened)
                            {
                                this.ViewModel.PrinterErrorDialogOpened = false;
                                // MessageDialog is shown on the UI thread and is not awaited.
                                // The frame is not blocked.
                                this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                                {
                                    var displayResultTask = new MessageDialog(Omniace.Models.Constant.PrinterErrorMessage, Application.Current.Resources["ErrorCaption"] as string)
                                    {
                                        Options = MessageDialogOptions.None,
                                    };
                                    displayResultTask
                                        .Commands
                                        .Add(new UICommand((string)Application.Current.Resources["Dialog_OK"]));
                                    var command = await displayResultTask.ShowAsync();
                                });
                            }
                        }
                        else if (recParams.PrinterRecordParameter.RecordActive != 1 || this.ViewModel.PrtPreReadStatus != MainPageViewModel.RecodDataPreReadStatus.StopingRead)
                        {
                            // Window-mode records skip the SSD pre-read check. Other records move
                            // on only when the SSD record is not active or its pre-read is not
                            // StopingRead.
                            if (recParams.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) == true || recParams.SSDRecordParameter.RecordActive != 1 ||
                                this.ViewModel.SsdPreReadStatus != MainPageViewModel.RecodDataPreReadStatus.StopingRead)
                            {
                                // Without a pending start the control waits here, checking again
                                // on each frame.
                                if (this.recordStartFlg)
                                {
                                    // The stopwatch restarts and every timing baseline is rebased
                                    // to it, so interval checks measure from the start of the
                                    // record.
                                    this.sw.Restart();
                                    this.prtpt = this.sw.ElapsedMilliseconds;
                                    this.ssdpt = this.sw.ElapsedMilliseconds;
                                    this.mempt = this.sw.ElapsedMilliseconds;
                                    this.preThumbTime = this.sw.ElapsedMilliseconds;
                                    this.yAxisPt = this.sw.ElapsedMilliseconds;
                                    this.pt = this.sw.ElapsedMilliseconds;
                                    this.printerStatusCheckTime = this.sw.ElapsedMilliseconds;
                                    this.ytStatus = UctlYt.RecordStatus.RecordStandby3;
                                }
                            }
                        }

                        break;

                    case UctlYt.RecordStatus.RecordStandby3:
                        // Recording begins once the device status leaves the HeaderPrinting to
                        // RecordStundby range. The first-draw flags make the recording draw start
                        // fresh.
                        if ((recordInfo.RecordStatus < RA3100Status.Status.HeaderPrinting ||
                             recordInfo.RecordStatus > RA3100Status.Status.RecordStundby))
                        {
                            // Both first-frame flags are raised together, so the first recording
                            // draw and the first recording print each start from a fresh state.
                            this.firstYTDrawFlg = true;
                            this.firstYTPrintFlg = true;
                            this.ytStatus = UctlYt.RecordStatus.Recording;
                            this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.Record);
                            // Clearing recordStartFlg here lets a later change in the device's
                            // start counter arm it again for the next record.
                            this.recordStartFlg = false;
                        }

                        break;

                    case UctlYt.RecordStatus.Recording:
                        // The recording draw runs on every frame in this state, before the close
                        // check below.
                        this.ChartYT_Recording_Draw();

                        // The flag is cleared before the dialog is queued, so each raise of the
                        // flag shows exactly one dialog.
                        if (this.ViewModel.PrinterErrorDialogOpened)
                        {
                            this.ViewModel.PrinterErrorDialogOpened = false;
                            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                            {
                                var displayResultTask = new MessageDialog(Omniace.Models.Constant.PrinterErrorMessage, Application.Current.Resources["ErrorCaption"] as string)
                                {
                                    Options = MessageDialogOptions.None,
                                };
                                displayResultTask
                                    .Commands
                                    .Add(new UICommand((string)Application.Current.Resources["Dialog_OK"]));
                                var command = await displayResultTask.ShowAsync();
                            });
                        }

                        // The record is closed only after recordEndFlg is set and the record data
                        // info has changed since it was last captured. This keeps a stale info
                        // update from closing a new record.
                        if (this.recordEndFlg && (this.ViewModel.MainControl.RA3100.RecordDataInfo.UpdateCount != this.preRecordInfoUpdateCount))
                        {
                            this.ytStatus = UctlYt.RecordStatus.RecordClosing;
                            if (this.ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting &&
                                recParams.PrinterRecordParameter.RecordActive != 0 &&
                                recParams.PrinterRecordParameter.PrintActive &&
                                (this.ViewModel.PrintFooterTextEnableMonitor || this.ViewModel.PrintFooterScaleEnableMonitor))
                            {
                                // Footer printing is reported only when the printer is actively
                                // printing and a footer text or scale is enabled. Otherwise the
                                // state goes straight to Saving.
                                this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.FooterPrinting);
                            }
                            else
                            {
                                this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.Saving);
                            }

                            this.ytStatus = UctlYt.RecordStatus.RecordClosing;
                            this.recordEndFlg = false;
                        }

                        break;

                    case UctlYt.RecordStatus.RecordClosing:
                        // Printer errors raised while closing are reported in the same way, with
                        // one dialog per raise.
                        if (this.ViewModel.PrinterErrorDialogOpened)
                        {
                            this.ViewModel.PrinterErrorDialogOpened = false;
                            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                            {
                                var displayResultTask = new MessageDialog(Omniace.Models.Constant.PrinterErrorMessage, Application.Current.Resources["ErrorCaption"] as string)
                                {
                                    Options = MessageDialogOptions.None,
                                };
                                displayResultTask
                                    .Commands
                                    .Add(new UICommand((string)Application.Current.Resources["Dialog_OK"]));
                                var command = await displayResultTask.ShowAsync();
                            });
                        }

                        // Closing waits for the printer pre-read to finish, unless printer
                        // recording is not active.
                        if (recParams.PrinterRecordParameter.RecordActive != 1 || this.ViewModel.PrtPreReadFinishFlg)
                        {
                            // printWritten stays 0 when the printer is not actively printing. The
                            // chart reset and file disposal below still run.
                            uint printWritten = 0;
                            if (this.ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting &&
                                recParams.PrinterRecordParameter.RecordActive == 1 && recParams.PrinterRecordParameter.PrintActive &&
                                printerStatus == Omniace.Models.RAPrinter.PrinterFuncStatus.Recording)
                            {
                                // On the first close pass, the date, name and speed header is
                                // printed. A single sample is then read from offset 0 before the
                                // bulk read.
                                if (!this.prtFirstDataRead)
                                {
                                    // The date and record name are printed only when enabled.
                                    // Otherwise empty strings are passed and those parts are left
                                    // blank.
                                    var dateText = this.ViewModel.PrintDateEnableMonitor ? this.ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForView : string.Empty;
                                    var recordText = this.ViewModel.PrintRecordNameEnableMonitor ? this.ViewModel.MainControl.RA3100.RecordDataInfo.Name : string.Empty;
                                    // The start time of the record is kept for later printing,
                                    // apart from the text passed to the header call.
                                    this.RecStartDateTimeForPrint = this.ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForValue;
                                    this.PrintDateRecordNamePrintSpeed(this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime,
                                        this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime, dateText, recordText, this.ViewModel.PrintDataSpeedTypeMonitor, this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive);

                                    this.ViewModel.PrinterRecordDataRead(this.printData, 0, 1);
                                    // The start and previous print times are both set to the
                                    // current stopwatch value, so timing for this print run begins
                                    // at the header.
                                    this.prtStarTtime = this.sw.ElapsedMilliseconds;
                                    this.prtPreTime = this.prtStarTtime;
                                    this.prtFirstDataRead = true;
                                }

                                // The remaining sample count is the printer total less what has
                                // already been printed. The number actually read sets both how
                                // much is drawn and how much is sent to the printer.
                                printWritten = (uint)this.ViewModel.PrinterRecordDataRead(this.printData, this.prtDataSize, (this.prtRecTotalSampleNum - this.printTotalSampleCount));

                                // The same print scale is passed to both the draw and the send, so
                                // the image and the data sent to the printer agree.
                                var printScale = this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetPrintScale();
                                // The scroll image is drawn from the samples just read, using the
                                // sheet picked by the one-based SheetNumber and the sampling time
                                // captured at standby.
                                this.PrintYTChartDrawScrollPP(this.printData, printWritten, this.prtDataSize, this.ViewModel.SheetSettingArray[this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SheetNumber - 1], false, printScale, this.prtSamplingTime, 0, this.ViewModel.PrintXAxsisEnableMonitor);
                                this.PrintYTChartSendImage2Printer((int)printWritten, printScale);
                            }

                            // Capturing the update count here is what the Recording state compares
                            // against when it checks for the next close.
                            this.preRecordInfoUpdateCount = this.ViewModel.MainControl.RA3100.RecordDataInfo.UpdateCount;
                            // The monitor buffers are reset before the next monitoring pass, and
                            // each point reader's file is disposed. A reader that was never
                            // created is skipped by the null-conditional call.
                            this.ChartInitialize_Monitor(Omniace.ViewModels.MainPageViewModel.RecordType.Printer);
                            this.ChartInitialize_Monitor(Omniace.ViewModels.MainPageViewModel.RecordType.SSD);
                            this.ChartInitialize_Monitor(Omniace.ViewModels.MainPageViewModel.RecordType.Memory);
                            this.prtRecPointDataRead?.DisposeFile();
                            this.ssdRecPointDataRead?.DisposeFile();
                            this.memRecPointDataRead?.DisposeFile();
                            // recClosePt records when the close finished, measured on the
                            // stopwatch restarted at record start.
                            this.ytStatus = UctlYt.RecordStatus.RecordClosed;
                            this.recClosePt = this.sw.ElapsedMilliseconds;

                            // Both pre-read timers are stopped here. RecordClosed then waits until
                            // both pre-reads report StopingRead.
                            this.ViewModel.StopPrtPreReadTimer();
                            this.ViewModel.StopSsdPreReadTimer();
                        }

                        break;

                    case UctlYt.RecordStatus.RecordClosed:
                        if (this.ViewModel.PrinterErrorDialogOpened)
                        {
                            this.ViewModel.PrinterErrorDialogOpened = false;
                            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                            {
                                var displayResultTask = new MessageDialog(Omniace.Models.Constant.PrinterErrorMessage, Application.Current.Resources["ErrorCaption"] as string)
                                {
                                    Options = MessageDialogOptions.None,
                                };
                                displayResultTask
                                    .Commands
                                    .Add(new UICommand((string)Application.Current.Resources["Dialog_OK"]));
                                var command = await displayResultTask.ShowAsync();
                            });
                        }

                        // While printing is active, RecordClosed waits until the printer send
                        // queue is empty. It waits again if the status is past Recording. The stop
                        // command is sent only while the printer is still in Recording.
                        if (recParams.PrinterRecordParameter.PrintActive)
                        {
                            // While data is still queued for the printer, the frame leaves the
                            // state machine here and the same checks run again on the next frame.
                            if (this.ViewModel.MainControl.BuiltInPrinter.SendDataCount != 0)
                            {
                                break;
                            }

                            if (printerStatus == Omniace.Models.RAPrinter.PrinterFuncStatus.Recording)
                            {
                                // The stop command is sent on every frame where the printer still
                                // reports Recording, until its status moves on.
                                this.ViewModel.PrintYTStopMonitor(this.ViewModel.SheetSettingArray[recParams.PrinterRecordParameter.SheetNumber - 1]);
                            }

                            // A status past Recording keeps the control waiting in RecordClosed.
                            if (printerStatus > Omniace.Models.RAPrinter.PrinterFuncStatus.Recording)
                            {
                                break;
                            }
                        }

                        // The return to monitoring waits until cursor printing has stopped and
                        // both pre-reads report StopingRead.
                        if (this.CursorManagerMonitor.Printing == YTCursorManager.PrintStatus.Waiting
                            && this.ViewModel.PrtPreReadStatus == MainPageViewModel.RecodDataPreReadStatus.StopingRead
                            && this.ViewModel.SsdPreReadStatus == MainPageViewModel.RecodDataPreReadStatus.StopingRead)
                        {
                            if (this.ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting)
                            {
                                // Printing that was started for this record is set back to
                                // Waiting, so the next record can set it up again.
                                this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
                            }

                            // The closing event fires once per record. YTRecordStandbyEvent is
                            // cleared here and YTRecordClosedEvent is cleared on a new record
                            // start. Cursor limits are set to the paused sample sizes so the
                            // closed record can be browsed.
                            if (this.ViewModel.YTRecordClosedEvent == false && this.ViewModel.YTRecordStandbyEvent)
                            {
                                // Worked example: after a record with pausePrtSampleSize 8000,
                                // cursors on the printer chart can move between 0 and 8000. The
                                // SSD limit comes from pauseSsdReadCnt, not a sample size.
                                this.CursorManagerMonitor.PrinterMinSamplePos = 0;
                                this.CursorManagerMonitor.PrinterMaxSamplePos = this.pausePrtSampleSize;
                                this.CursorManagerMonitor.SSDMinSamplePos = 0;
                                this.CursorManagerMonitor.SSDMaxSamplePos = this.pauseSsdReadCnt;
                                this.CursorManagerMonitor.MemoryMinSamplePos = 0;
                                this.CursorManagerMonitor.MemoryMaxSamplePos = this.pauseMemSampleSize;
                                this.CursorManagerMonitor.CursorA.SamplePos = 0;
                                this.CursorManagerMonitor.CursorB.SamplePos = 0;
                                this.ViewModel.YTRecordStandbyEvent = false;
                                // The closing handler is called directly with a null sender once
                                // both flags have been set as required.
                                this.ViewModel.RA3100Status_RecordClosingEvent(null, EventArgs.Empty);
                            }

                            if (this.ViewModel.PrtPreReadStatus == MainPageViewModel.RecodDataPreReadStatus.StopingRead)
                            {
                                // The dialog flag is cleared before leaving RecordClosed, so a
                                // printer error from the closed record does not open a dialog in
                                // the next state.
                                this.ViewModel.PrinterErrorDialogOpened = false;
                                // The next state follows the device status. Monitor statuses
                                // return to Monitoring. Header, wait, standby and record statuses
                                // go back to RecordWaiting for an immediate new record. Closing
                                // statuses go back only when a start is already pending.
                                switch (recordInfo.RecordStatus)
                                {
                                    case RA3100Status.Status.Boot:
                                    case RA3100Status.Status.MonitorStundby:
                                    case RA3100Status.Status.Monitoring:
                                    case RA3100Status.Status.MonitorClosing:
                                        // For every monitor-side status, including Boot, the
                                        // control returns to Monitoring. The Monitoring edge check
                                        // then reinitialises the chart buffers on the next frame.
                                        this.ytStatus = UctlYt.RecordStatus.Monitoring;
                                        this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.Monitor);
                                        break;
                                    case RA3100Status.Status.HeaderPrinting:
                                        this.ytStatus = UctlYt.RecordStatus.RecordWaiting;
                                        this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.HeaderPrinting);
                                        break;
                                    case RA3100Status.Status.RecordTimeWait:
                                        this.ytStatus = UctlYt.RecordStatus.RecordWaiting;
                                        this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.RecordWait);
                                        break;
                                    case RA3100Status.Status.RecortTriggerWait:
                                        this.ytStatus = UctlYt.RecordStatus.RecordWaiting;
                                        this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.RecordTriggerWait);
                                        break;
                                    case RA3100Status.Status.RecordStundby:
                                        this.ytStatus = UctlYt.RecordStatus.RecordWaiting;
                                        this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.Record);
                                        break;
                                    case RA3100Status.Status.Record:
                                        this.ytStatus = UctlYt.RecordStatus.RecordWaiting;
                                        this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.Record);
                                        break;
                                    case RA3100Status.Status.RecordClosing:
                                    case RA3100Status.Status.WaitRecordProhibite:
                                        // Without a pending start, these statuses leave the
                                        // control in RecordClosed, and it checks again on each
                                        // frame.
                                        if (this.recordStartFlg)
                                        {
                                            this.ytStatus = UctlYt.RecordStatus.RecordWaiting;
                                            this.ViewModel.TransitionMeasureState(MainPageViewModel.MeasureStateEnum.Record);
                                        }

                                        break;
                                    // Any other status keeps the control in RecordClosed.
                                    default:
                                        break;
                                }
                            }
                        }

                        break;
                    default:
                        break;
                }

                // ytStatus is tested after the state machine has run, so this also covers the
                // frame on which the control has just returned to Monitoring.
                if (this.ytStatus == UctlYt.RecordStatus.Monitoring)
                {
                    // After a monitor read, the last sample is moved to the start of the scroll
                    // buffer. The next batch then draws on from it without a gap. The length check
                    // keeps the copy inside the array.
                    if (this.monitorPrtReadCnt > 0)
                    {
                        // Printer data is carried over only for ScrollPP. SSD accepts ScrollNormal
                        // and ScrollPP, and memory accepts only ScrollNormal, and only when Memory
                        // is the selected record type.
                        switch (recordInfo.PrinterRecordStatus.MonitorGBMType)
                        {
                            case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                                // The source offset is OneSampleDataSize * readCount. With 32-byte
                                // samples and 10 reads, the 32 bytes at offset 320 are copied to
                                // offset 0.
                                if (this.gBMPrinterScrollSampleData.dVal.Length > (recordInfo.PrinterRecordStatus.OneSampleDataSize * this.monitorPrtReadCnt) + recordInfo.PrinterRecordStatus.OneSampleDataSize)
                                {
                                    // With a read count of at least 1 the source starts at least
                                    // one sample past offset 0, so the copied bytes never overlap
                                    // their destination.
                                    Array.Copy(this.gBMPrinterScrollSampleData.dVal, recordInfo.PrinterRecordStatus.OneSampleDataSize * this.monitorPrtReadCnt, this.gBMPrinterScrollSampleData.dVal, 0, recordInfo.PrinterRecordStatus.OneSampleDataSize);
                                }

                                break;
                        }
                    }

                    if (this.monitorSsdReadCnt > 0)
                    {
                        switch (recordInfo.SSDRecordStatus.MonitorGBMType)
                        {
                            case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                                if (this.gBMSSDScrollSampleData.dVal.Length > (recordInfo.SSDRecordStatus.OneSampleDataSize * this.monitorSsdReadCnt) + recordInfo.SSDRecordStatus.OneSampleDataSize)
                                {
                                    Array.Copy(this.gBMSSDScrollSampleData.dVal, recordInfo.SSDRecordStatus.OneSampleDataSize * this.monitorSsdReadCnt, this.gBMSSDScrollSampleData.dVal, 0, recordInfo.SSDRecordStatus.OneSampleDataSize);
                                }

                                break;
                        }
                    }

                    if (this.monitorMemReadCnt > 0)
                    {
                        // The memory carry-over also needs Memory to be the selected record type.
                        if (this.ViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory)
                        {
                            switch (recordInfo.MemoryRecordStatus.MonitorGBMType)
                            {
                                case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                                    if (this.gBMMemoryScrollSampleData.dVal.Length > (recordInfo.MemoryRecordStatus.OneSampleDataSize * this.monitorMemReadCnt) + recordInfo.MemoryRecordStatus.OneSampleDataSize)
                                    {
                                        Array.Copy(this.gBMMemoryScrollSampleData.dVal, recordInfo.MemoryRecordStatus.OneSampleDataSize * this.monitorMemReadCnt, this.gBMMemoryScrollSampleData.dVal, 0, recordInfo.MemoryRecordStatus.OneSampleDataSize);
                                    }

                                    break;
                            }
                        }
                    }
                }
            }

            // The display point limit is applied on every frame after the state machine, whatever
            // the state.
            this.DisplayPointLimit();

            // These previous-frame values must be stored after every edge check above. Storing
            // them earlier would hide the transitions on this frame.
            this.preSaiseiBtn = this.ViewModel.SaiseiBtnChecked;
            this.prePrinterStatus = this.printerStatus;
            this.preRecordType = this.currentRecType;
            this.preRecordStatus = recordStatus;
            this.prePauseButtonIsChecked = this.pauseButton;
            this.preChangeSheetSettngStatus = this.changeSheetStatus;
            this.prePrintKey = this.printKeyStatus;
            this.preRecStartNum = this.recStartNum;
            this.preRecStopNum = this.recStopNum;

            var borderColor = Constant.BasicBorderColor;

            // The overlay is drawn under renderLock onto ytCurrentSurface. It is cleared to
            // transparent first, so nothing from the last frame is left.
            lock (this.renderLock)
            {
                using (CanvasDrawingSession ds = this.ytCurrentSurface.CreateDrawingSession())
                {
                    // -1 means the Y-axis channel was not found among the visible channels.
                    // Otherwise it holds the index of that channel, which is drawn after the loop.
                    int commandDataIndex = -1;
                    ds.Clear(new System.Numerics.Vector4(0, 0, 0, 0));

                    // 最大振幅・最小振幅などの表示領域用背景
                    ds.FillRectangle(Constant.YTChartLeftMargin + 880.5f, 0f, Constant.YTChartLeftMargin + 33 + Convert.ToInt32(this.ViewModel.ScaleBtnChecked) * Constant.GraphScaleWidth, Constant.YTChartCursorHeight + Constant.YTChartHeight + 1, Windows.UI.Colors.Black);

                    // チャンネル波形部アンカー出力
                    if (this.penGeometry != null)
                    {
                        // In replay, markers are drawn only when a record folder is loaded.
                        if (replay == false || this.ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName != string.Empty)
                        {
                            // The layer clips the markers to the 22 px strip right of the chart.
                            using (var drawingSessionLayer = ds.CreateLayer(1, new Windows.Foundation.Rect(Constant.YTChartWidth + Constant.YTChartLeftMargin, Constant.YTChartCursorHeight, 22, Constant.YTChartHeight)))
                            {
                                // Markers follow the replay sheet when the replay button is
                                // checked and the live sheet otherwise, so they match the waveform
                                // being shown.
                                Sheet drawingSheet;
                                if (replay)
                                {
                                    drawingSheet = this.ViewModel.SheetSettingReplay;
                                }
                                else
                                {
                                    drawingSheet = this.ViewModel.SheetSetting;
                                }

                                // Channels of Type 5 and channels hidden for YT get neither a pen
                                // marker nor a zero line.
                                for (int i = 0; i < drawingSheet.ChannelCount; i++)
                                {
                                    if (drawingSheet.DisplayChannels[i].Type != 5 &&
                                        drawingSheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                    {
                                        // The channel selected for the Y axis is skipped in the
                                        // loop and drawn after it, so its marker and zero line are
                                        // painted on top.
                                        if (drawingSheet.DisplayChannels[i].SlotNo == this.yAxsisSelectedSlotNo && drawingSheet.DisplayChannels[i].No == this.yAxsisSelectedChNo)
                                        {
                                            // If more than one visible channel matches the Y-axis
                                            // slot and channel numbers, the last match is the one
                                            // drawn on top.
                                            commandDataIndex = i;
                                            continue;
                                        }
                                        else
                                        {
                                            // The pen triangle from the resource-creation handler
                                            // has its tip at the origin. Drawing it at this x and
                                            // at lastamp[i] puts the tip on the channel's last
                                            // amplitude.
                                            if (this.penWritable)
                                            {
                                                ds.DrawCachedGeometry(this.penGeometry, Constant.YTChartLeftMargin + 881.5f, this.lastamp[i], Omniace.Models.RA3100Structure.ConvertChannelColor(drawingSheet.DisplayChannels[i].ChannelColorIndex));
                                            }

                                            if (this.frameUpdateFlg)
                                            {
                                                Channel channel = drawingSheet.DisplayChannels[i];
                                                // The view limits are converted to analog values
                                                // without wave inversion. Only their signs and ratio
                                                // matter for the zero line.
                                                double viewMaxAD = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax);
                                                double viewMinAD = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin);

                                                // A zero line exists only when the view range
                                                // crosses zero. If both ends have the same sign, -1
                                                // marks it as hidden.
                                                if (channel == null || channel.AssignedArea == null || this.ViewModel.GraphSetting == null ||
                                                    (viewMaxAD > 0 && viewMinAD > 0) ||
                                                    (viewMaxAD < 0 && viewMinAD < 0))
                                                {
                                                    this.zeroPos[i] = -1;
                                                    // This channel's line is skipped for this frame.
                                                    // zeroPos[i] stays -1 until a later update frame
                                                    // computes a visible position.
                                                    continue;
                                                }

                                                var max = (float)viewMaxAD;
                                                var min = (float)viewMinAD;
                                                // The channel range is computed twice from the same
                                                // combined matrix: the true result bounds the
                                                // visibility check, and the false result places the
                                                // scale.
                                                var viewRange = this.GetChannelViewRange(channel.AssignedArea, this.moveMx * this.preMx * this.currentMx, true);
                                                var chRange = this.GetChannelViewRange(channel.AssignedArea, this.moveMx * this.preMx * this.currentMx, false);
                                                var scaleHeight = chRange.Height * channel.ViewRange;
                                                // Worked example: chRange.Y 0, Height 200, ViewRange
                                                // 0.5 and ViewPosition 0.5 give scaleHeight 100, and
                                                // scaleArea is 0 - 0 + 50 = 50, so the scaled area
                                                // runs from 50 to 150.
                                                var scaleArea = chRange.Y - ((channel.ViewPosition - 0.5) * chRange.Height) + ((chRange.Height - scaleHeight) / 2d);
                                                // The zero position is the top of the scaled area
                                                // plus max/(max-min) of its height. With max 5, min
                                                // -5 and a height of 100, zero lies 50 px below the
                                                // scale top.
                                                var point = ((max * scaleHeight) / (max - (min))) + scaleArea;
                                                this.zeroPos[i] = (float)point;

                                                // A zero line outside the visible channel range is
                                                // also hidden.
                                                if (this.zeroPos[i] < viewRange.Top || this.zeroPos[i] > viewRange.Bottom)
                                                {
                                                    this.zeroPos[i] = -1;
                                                }
                                            }

                                            // zeroPos keeps its last value between frame updates.
                                            // Lines are redrawn every frame but only recomputed on
                                            // update frames.
                                            if (this.zeroPos[i] >= 0)
                                            {
                                                // The zero line is a 12 px tick, 3 px thick, in the
                                                // channel's colour inside the marker strip.
                                                ds.DrawLine(Constant.YTChartLeftMargin + 891.5f, this.zeroPos[i], Constant.YTChartLeftMargin + 903.5f, this.zeroPos[i], Omniace.Models.RA3100Structure.ConvertChannelColor(drawingSheet.DisplayChannels[i].ChannelColorIndex), 3);
                                            }
                                        }
                                    }
                                }

                                // The Y-axis channel is handled the same way as the loop above,
                                // only later, so its marker and line are drawn over the others.
                                if (commandDataIndex >= 0)
                                {
                                    var index = commandDataIndex;
                                    if (this.penWritable)
                                    {
                                        ds.DrawCachedGeometry(this.penGeometry, Constant.YTChartLeftMargin + 881.5f, this.lastamp[index], Omniace.Models.RA3100Structure.ConvertChannelColor(drawingSheet.DisplayChannels[index].ChannelColorIndex));
                                    }

                                    if (this.frameUpdateFlg)
                                    {
                                        Channel channel = drawingSheet.DisplayChannels[index];
                                        double viewMaxAD = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax);
                                        double viewMinAD = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin);

                                        // As in the loop, a range that does not cross zero keeps
                                        // the -1 and skips the computation that follows.
                                        if (channel == null || channel.AssignedArea == null || this.ViewModel.GraphSetting == null ||
                                            (viewMaxAD > 0 && viewMinAD > 0) ||
                                            (viewMaxAD < 0 && viewMinAD < 0))
                                        {
                                            this.zeroPos[index] = -1;
                                        }
                                        else
                                        {
                                            var max = (float)viewMaxAD;
                                            var min = (float)viewMinAD;
                                            var viewRange = this.GetChannelViewRange(channel.AssignedArea, this.moveMx * this.preMx * this.currentMx, true);
                                            var chRange = this.GetChannelViewRange(channel.AssignedArea, this.moveMx * this.preMx * this.currentMx, false);
                                            var scaleHeight = chRange.Height * channel.ViewRange;
                                            var scaleArea = chRange.Y - ((channel.ViewPosition - 0.5) * chRange.Height) + ((chRange.Height - scaleHeight) / 2d);
                                            var point = ((max * scaleHeight) / (max - (min))) + scaleArea;
                                            this.zeroPos[index] = (float)point;

                                            if (this.zeroPos[index] < viewRange.Top || this.zeroPos[index] > viewRange.Bottom)
                                            {
                                                this.zeroPos[index] = -1;
                                            }
                                        }
                                    }

                                    if (this.zeroPos[index] >= 0)
                                    {
                                        ds.DrawLine(Constant.YTChartLeftMargin + 891.5f, this.zeroPos[index], Constant.YTChartLeftMargin + 903.5f, this.zeroPos[index], Omniace.Models.RA3100Structure.ConvertChannelColor(drawingSheet.DisplayChannels[index].ChannelColorIndex), 3);
                                    }
                                }
                            }
                        }
                    }

                    // パラメータ情報表示部出力
                    if (!replay)
                    {
                        // The live parameter scale is drawn only when not in replay, and only in
                        // the Monitoring and Recording states.
                        switch (this.ytStatus)
                        {
                            case UctlYt.RecordStatus.Monitoring:
                                // 時間軸スケール
                                if (this.pauseButton == false)
                                {
                                    // The monitor scale shows Time in place of Date. The scale is
                                    // drawn with 2000 points.
                                    var xAxisNotation = this.ViewModel.YTXAxisNotation;
                                    if (xAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                                    {
                                        xAxisNotation = MainPageViewModel.XAxisNotationEnum.Time;
                                    }

                                    switch (this.ViewModel.SelectedRecordType)
                                    {
                                        case MainPageViewModel.RecordType.Printer:
                                            // While monitoring, the X-axis scale covers 2000
                                            // points for each record type, using that type's
                                            // sampling time.
                                            this.DrawFrameXAxisScale(ds, 2000, this.ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime, xAxisNotation);
                                            break;
                                        case MainPageViewModel.RecordType.SSD:
                                            this.DrawFrameXAxisScale(ds, 2000, this.ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime, xAxisNotation);
                                            break;
                                        case MainPageViewModel.RecordType.Memory:
                                            this.DrawFrameXAxisScale(ds, 2000, this.ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, xAxisNotation);
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                break;

                            case UctlYt.RecordStatus.Recording:
                                // During recording, only SSD window-mode records with an SSD
                                // sampling setting above 12 get a live time scale. It covers
                                // YTChartHztPoint points.
                                if (this.ViewModel.SelectedRecordType == MainPageViewModel.RecordType.SSD)
                                {
                                    if (this.pauseButton == false &&
                                        (int)this.ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value > 12)
                                    {
                                        if (recParams.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
                                        {
                                            var xAxisNotation = this.ViewModel.YTXAxisNotation;
                                            if (xAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                                            {
                                                xAxisNotation = MainPageViewModel.XAxisNotationEnum.Time;
                                            }

                                            this.DrawFrameXAxisScale(ds, Constant.YTChartHztPoint, this.ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime, xAxisNotation);
                                        }
                                    }
                                }

                                break;

                            default:
                                break;
                        }
                    }

                    // 縦軸スケール表示
                    var imgRect = new Windows.Foundation.Rect(0, 0, Constant.YTChartWidth, this.ytCurrentChart.Size.Height);
                    // The chart is placed YTChartLeftMargin from the left, the same offset as
                    // every other overlay element on this surface.
                    ds.DrawImage(this.ytCurrentChart, Constant.YTChartLeftMargin, 0, imgRect);

                    // Both indices stay -1 unless a threshold draw or the channel tab fills them
                    // in.
                    var channelIndex = -1;
                    var slotIndex = -1;

                    if (this.chBtnChecked)
                    {
                        if (this.frameUpdateFlg)
                        {
                            // The Y-axis matrix is frozen between update frames, so thresholds and
                            // scales move at the update rate.
                            this.yAxisMx = this.moveMx * this.preMx * this.currentMx;
                        }

                        if (this.ViewModel.VisibilityTabTrg == Visibility.Visible ||
                            this.ViewModel.VisibilityTabCh == Visibility.Visible ||
                            this.ViewModel.VisibilityTabTools == Visibility.Visible)
                        {
                            var drawYAxsisScale = false;

                            if (this.ViewModel.VisibilityTabTrg == Visibility.Visible)
                            {
                                // The trigger threshold draw reports through its return value
                                // whether the Y-axis scale should follow, and returns the chosen
                                // indices through the out arguments.
                                drawYAxsisScale = this.DrawTrgThreshold(ds, this.yAxisMx, out channelIndex, out slotIndex);
                            }
                            else if (this.ViewModel.VisibilityTabTools == Visibility.Visible &&
                                this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                            {
                                // Search thresholds are drawn only on the tools tab in replay, and
                                // only when the trigger tab is hidden.
                                drawYAxsisScale = this.DrawSearchThreshold(ds, this.yAxisMx, out channelIndex, out slotIndex);
                            }

                            // The channel tab overrides the trigger or search threshold choice
                            // when the pivot is a real slot index.
                            if (this.ViewModel.VisibilityTabCh == Visibility.Visible &&
                                this.ViewModel.ChPivotIndex < Constant.SlotNum)
                            {
                                channelIndex = this.ViewModel.ChPivotIndex;
                                // The value stored per pivot in SideMenuChSelectedChannel goes
                                // into slotIndex. It is then used as the channel index into the
                                // pivot slot's module.
                                slotIndex = this.ViewModel.SideMenuChSelectedChannel[this.ViewModel.ChPivotIndex];
                                drawYAxsisScale = true;

                                if (this.ViewModel.SelectedRA108Threshold)
                                {
                                    Omniace.Models.RA3100Structure draawingRA3100;
                                    if (this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                                    {
                                        // RA108 thresholds are read from the replay device in
                                        // replay display and from the live device otherwise.
                                        draawingRA3100 = this.ViewModel.MainControl.RA3100ForSaisei;
                                    }
                                    else
                                    {
                                        draawingRA3100 = this.ViewModel.MainControl.RA3100;
                                    }

                                    // RA30_108 thresholds are drawn only when the pivot slot holds
                                    // that module type. The channel is cast with as, which gives
                                    // null for any other channel type.
                                    var module = draawingRA3100.Slot[this.ViewModel.ChPivotIndex].Module;
                                    if (module.Type == (int)Constant.ModuleType.RA30_108)
                                    {
                                        var ra108Ch = module.Channels[slotIndex] as ModuleRA30_108Channel;
                                        // DrawRA108Threshold is passed the result of the cast as
                                        // it is, even when that result is null.
                                        this.DrawRA108Threshold(ds, this.yAxisMx, ra108Ch);
                                    }
                                }
                            }

                            // Negative slot or channel numbers mean no Y-axis channel is chosen,
                            // so no scale is drawn.
                            if (this.yAxsisSelectedSlotNo >= 0 && this.yAxsisSelectedChNo >= 0)
                            {
                                if (drawYAxsisScale)
                                {
                                    Slot slot;
                                    if (replay)
                                    {
                                        // The Y-axis slot comes from the replay device when the
                                        // replay button is checked. Otherwise it comes from the
                                        // live device.
                                        slot = this.ViewModel.MainControl.RA3100ForSaisei.Slot[this.yAxsisSelectedSlotNo];
                                    }
                                    else
                                    {
                                        slot = this.ViewModel.MainControl.RA3100.Slot[this.yAxsisSelectedSlotNo];
                                    }

                                    if (slot != null)
                                    {
                                        // Module types 0, 5 and 12 get no Y-axis scale. The
                                        // channel number must also be within the module's channel
                                        // count.
                                        if (slot.Module.Type != 0 &&
                                            slot.Module.Type != 5 && slot.Module.Type != 12)
                                        {
                                            // The bounds check keeps the channel number within the
                                            // module's channel array before indexing.
                                            if (slot.Module.ChannelNum > this.yAxsisSelectedChNo)
                                            {
                                                Channel channel;
                                                channel = slot.Module.Channels[this.yAxsisSelectedChNo];

                                                // While the channel tab is open, the scale is drawn
                                                // only for a channel shown on YT. Otherwise it is
                                                // drawn for any channel.
                                                if (this.ViewModel.ChBtnChecked && this.ViewModel.VisibilityTabCh == Visibility.Visible)
                                                {
                                                    if (channel.GetChannelVisibilityForYT())
                                                    {
                                                        this.DrawYAxisScale(this.ytCurrentChart, ds, channel, this.yAxisMx);
                                                    }
                                                }
                                                else
                                                {
                                                    this.DrawYAxisScale(this.ytCurrentChart, ds, channel, this.yAxisMx);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (replay && this.reducing)
                    {
                        // The "reducing" text is centred over the chart, moved right by half the
                        // right-side space. Subtracting DrawBounds.Y lifts the glyphs to the top,
                        // 2 px down.
                        ds.DrawTextLayout(this.ytReducingTextLayout, (float)(Constant.YTChartLeftMargin + ((Constant.YTChartWidth / 2) - (this.ytReducingTextLayout.DrawBounds.Width / 2))) + (this.ViewModel.YTRightSideSpace / 2), -(float)this.ytReducingTextLayout.DrawBounds.Y + 2, Colors.White);
                    }

                    if (this.ViewModel.ScaleBtnChecked)
                    {
                        if (this.frameUpdateFlg)
                        {
                            this.yAxisMx = this.moveMx * this.preMx * this.currentMx;
                        }

                        // This reassignment happens every frame, so the graph scale follows the
                        // current matrix, whatever frameUpdateFlg is.
                        this.yAxisMx = this.moveMx * this.preMx * this.currentMx;

                        // The graph scale is drawn from the matrix just assigned. It is drawn for
                        // every frame while the scale button is checked.
                        this.DrawYAxisGraphScale(this.ytCurrentChart, ds, this.yAxisMx);
                    }

                    // 上下枠線
                    ds.DrawLine(-0.5f + Constant.YTChartLeftMargin, Constant.YTChartCursorHeight - 1.5f, Constant.YTChartWidth + 1 + Constant.YTChartLeftMargin, Constant.YTChartCursorHeight - 1.5f, borderColor);

                    // Frame around the marker strip. It widens by GraphScaleWidth when the scale
                    // button is checked, as the background fill above does.
                    ds.DrawRectangle(880.5f + Constant.YTChartLeftMargin, 0.5f, 22f + Convert.ToInt32(this.ViewModel.ScaleBtnChecked) * Constant.GraphScaleWidth, Constant.YTChartCursorHeight + Constant.YTChartHeight + 1f, borderColor);

                    // グラフ表示領域左枠線
                    ds.DrawLine(891.5f + Constant.YTChartLeftMargin, 0, 891.5f + Constant.YTChartLeftMargin, Constant.YTChartCursorHeight + Constant.YTChartHeight + 1f, borderColor);

                    // 右空白背景
                    ds.DrawLine(0.5f + Constant.YTChartLeftMargin + this.ViewModel.YTRightSideSpace, 0, 0.5f + Constant.YTChartLeftMargin + this.ViewModel.YTRightSideSpace, Constant.YTChartCursorHeight + Constant.YTChartHeight + 1f, borderColor);

                    // 一区切り表示波形
                    ds.DrawLine(902.5f + Constant.YTChartLeftMargin, 0, 902.5f + Constant.YTChartLeftMargin, Constant.YTChartCursorHeight + Constant.YTChartHeight + 1f, borderColor);

                    // 上下枠線
                    ds.DrawLine(-0.5f + Constant.YTChartLeftMargin, 0.5f, Constant.YTChartWidth + 23 + Constant.YTChartLeftMargin, 0.5f, borderColor);
                    // Bottom border of the whole chart, one and a half pixels below the plot area,
                    // with the same extent as the top border.
                    ds.DrawLine(-0.5f + Constant.YTChartLeftMargin, Constant.YTChartCursorHeight + Constant.YTChartHeight + 1.5f, Constant.YTChartWidth + 23 + Constant.YTChartLeftMargin, Constant.YTChartCursorHeight + Constant.YTChartHeight + 1.5f, borderColor);

                    // Black fill covering the 10 px starting at the right-side space offset.
                    ds.FillRectangle((float)this.ViewModel.YTRightSideSpace, 0f, 10f, Constant.YTChartCursorHeight + Constant.YTChartHeight + 2f, Colors.Black);

                    // 右下隣領域背景
                    ds.FillRectangle(Constant.YTChartLeftMargin + Constant.YTChartWidth, Constant.YTChartCursorHeight + Constant.YTChartHeight + 2, 300, 25, Colors.Black);
                }
            }

            // The reducing state is published after the overlay has been drawn, so the view model
            // sees the value this frame was drawn with.
            this.ViewModel.ReducingYTChart = this.reducing;
            // The final matrix is published after drawing. frameUpdateFlg is cleared last, so
            // every draw step this frame saw the same flag.
            this.ViewModel.DisplayMatrix = this.moveMx * this.preMx * this.currentMx;

            // Clearing the flag after every use means the next frame recomputes zero lines and the
            // Y-axis matrix only once the interval has passed again.
            this.frameUpdateFlg = false;
        }
    }
}
