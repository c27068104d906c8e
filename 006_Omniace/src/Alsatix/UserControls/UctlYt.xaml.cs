/*
 * Drives a YT chart control from the main page view model. Initialize stores the view model and,
 * in Standalone mode, binds the device's shared buffers and allocates matching sample arrays. It
 * then records baseline counters, sampling times and states, subscribes to view-model, trigger and
 * record-status events, and starts a repeating read timer. The handlers keep horizontal pan state
 * in moveMx, preMx and currentMx, whose product gives the scale in M11 and the offset in M31. They
 * also set flags such as ChartReDrawFlg and recordEndFlg, or redraw the grid canvas while holding
 * a lock on it.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using ControlModeItemEnum = Omniace.Models.RA3100RecordParameter.ControlModeEnum;
using Omniace.ViewModels;
using Omniace.Views;
using System;
using System.Linq;
using System.Numerics;
using System.Threading;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Prism.Mvvm;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Timers;
using UwpGBM;
using Windows.Storage;
using System.ComponentModel;
using Windows.UI.Xaml.Shapes;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// mainpageViewModelを取得して、初期化処理を行います。
        /// </summary>
        /// <param name="mainPageViewModel">SifoMonitorDisplayPageのViewModel</param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            // Assigned first because every later step, and every handler subscribed below, reads
            // through ViewModel.
            ViewModel = mainPageViewModel;

            ViewModel.ThumbnailViewPointUpdateEvent += ViewModel_ThumbnailViewPointUpdateEvent;
            // Shared buffers and sample arrays are bound only in Standalone mode; in any other
            // mode this method leaves those fields as they were.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                gBMMemoryFrameBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100MemoryMonitorFrame;
                gBMMemoryScrollBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100MemoryMonitorScroll;
                gBMSSDFrameBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100SSDMonitorFrame;
                gBMSSDScrollBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100SSDMonitorScroll;
                gBMPrinterScrollBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100PrinterMonitorScroll;

                // Each byte array takes its channel count from its buffer and twice that buffer's
                // element count, so a buffer with 8 channels of 1000 elements gives an 8 × 2000
                // array; the last argument is 1 here.
                gBMMemoryFrameSampleData = new GBMSampleDataArray<Byte>((int)gBMMemoryFrameBuffer.iNumberChannels, (int)gBMMemoryFrameBuffer.iNumberChannelElements * 2, 1);
                // Scroll arrays take Constant.YTScrollSampleDataNum as their last argument, while
                // each _tmp partner takes 1.
                gBMMemoryScrollSampleData = new GBMSampleDataArray<Byte>((int)gBMMemoryScrollBuffer.iNumberChannels, (int)gBMMemoryScrollBuffer.iNumberChannelElements * 2, Constant.YTScrollSampleDataNum);
                gBMMemoryScrollSampleData_tmp = new GBMSampleDataArray<Byte>((int)gBMMemoryScrollBuffer.iNumberChannels, (int)gBMMemoryScrollBuffer.iNumberChannelElements * 2, 1);
                gBMSSDFrameSampleData = new GBMSampleDataArray<Byte>((int)gBMSSDFrameBuffer.iNumberChannels, (int)gBMSSDFrameBuffer.iNumberChannelElements * 2, 1);
                gBMSSDScrollSampleData = new GBMSampleDataArray<Byte>((int)gBMSSDScrollBuffer.iNumberChannels, (int)gBMSSDScrollBuffer.iNumberChannelElements * 2, Constant.YTScrollSampleDataNum);
                gBMSSDScrollSampleData_tmp = new GBMSampleDataArray<Byte>((int)gBMSSDScrollBuffer.iNumberChannels, (int)gBMSSDScrollBuffer.iNumberChannelElements * 2, 1);
                gBMPrinterScrollSampleData = new GBMSampleDataArray<Byte>((int)gBMPrinterScrollBuffer.iNumberChannels, (int)gBMPrinterScrollBuffer.iNumberChannelElements * 2, Constant.YTScrollSampleDataNum);
                gBMPrinterScrollSampleData_tmp = new GBMSampleDataArray<Byte>((int)gBMPrinterScrollBuffer.iNumberChannels, (int)gBMPrinterScrollBuffer.iNumberChannelElements * 2, 1);
                // The printer frame array and the three pause arrays below take their dimensions
                // from the memory or SSD frame buffers, as written.
                gBMPrinterFrameSampleData = new GBMSampleDataArray<Byte>((int)gBMSSDFrameBuffer.iNumberChannels, (int)gBMSSDFrameBuffer.iNumberChannelElements * 2, 1);
                gBMMemoryPauseSampleData = new GBMSampleDataArray<Byte>((int)gBMMemoryFrameBuffer.iNumberChannels, (int)gBMMemoryFrameBuffer.iNumberChannelElements * 2, 1);
                gBMSSDPauseSampleData = new GBMSampleDataArray<Byte>((int)gBMSSDFrameBuffer.iNumberChannels, (int)gBMSSDFrameBuffer.iNumberChannelElements * 2, 1);
                gBMPrinterPauseSampleData = new GBMSampleDataArray<Byte>((int)gBMSSDFrameBuffer.iNumberChannels, (int)gBMSSDFrameBuffer.iNumberChannelElements * 2, 1);

                gBMStatusBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100Status;
                // Status arrays are typed int and Int64 and use the buffer's element count without
                // doubling, unlike the byte arrays above.
                gBMStatusSampleData = new GBMSampleDataArray<int>((int)gBMStatusBuffer.iNumberChannels, (int)gBMStatusBuffer.iNumberChannelElements, 1);

                gBMMemStatusBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100MemStatus;
                gBMMemStatusSampleData = new GBMSampleDataArray<Int64>((int)gBMMemStatusBuffer.iNumberChannels, (int)gBMMemStatusBuffer.iNumberChannelElements, 1);

                // The Y-axis slot and channel lookup runs here only when the channel button is
                // checked and its tab is visible; Parameters_PropertyChanged runs it again later
                // when search parameters change.
                if (ViewModel.ChBtnChecked && ViewModel.VisibilityTabCh == Visibility.Visible)
                {
                    GetYAxsisSlotNoChNo();
                }
            }

            // The stopwatch starts before PrintInitialize and before pt and printerStatusCheckTime
            // are read, so both hold elapsed-millisecond baselines measured from this point.
            sw.Start();
            // The printer is set up with the current printer sampling time, two empty strings,
            // speed type OFF, the monitor graph setting and the any-speed flag.
            PrintInitialize(ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime, string.Empty, string.Empty, RAPrinter.PrintDataSpeedType.OFF, ViewModel.GraphSetting_Monitor, ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive);

            //スタート時間を設定
            this.pt = sw.ElapsedMilliseconds;
            this.printerStatusCheckTime = sw.ElapsedMilliseconds;

            //モード変更通知リスナを初期化
            preMemoryStartNum = -1;
            // All six previous start and stop counts begin at -1, a value that differs from any
            // count of zero or more.
            preMemoryStopNum = -1;
            preSSDStartNum = -1;
            preSSDStopNum = -1;
           
            prePrinterStartNum = -1;
            prePrinterStopNum = -1;
            // These snapshots of the pause state and record type give later comparisons a starting
            // value.
            prePauseButtonIsChecked = ViewModel.PauseChecked;

            this.preRecordType = ViewModel.SelectedRecordType;
            // Blocks the calling thread for one second; events raised during that second reach
            // none of the handlers subscribed below, because they are attached afterwards.
            Thread.Sleep(1000);

            ViewModel.CursorTargetUpdate += ViewModel_CursorTargetUpdate;

            ViewModel.KirokuDataUpdated += ViewModel_KirokuDataUpdated;
            ViewModel.RequestPauseYTPrint += ViewModel_RequestPauseYTPrint;
            ViewModel.RequestYTCursorCenter += ViewModel_RequestYTCursorCenter;
            ViewModel.RequestYTCursorMoveToCursor += ViewModel_RequestYTCursorMoveToCursor;
            ViewModel.RequestYTMoveToPoint += ViewModel_RequestYTMoveToPoint;
            ViewModel.Search.Parameters.PropertyChanged += Parameters_PropertyChanged;

            //フレームワークでは厳密にこのタイミングの描画命令が必要
            if (device != null)
            {
                // The grid brush is built only when a device exists, and the previous imageBrush
                // is passed in so the call can work from it.
                imageBrush = RAPrinter.CreateGridPatternBrush(device, ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetPrintScale(), ViewModel.PrintGridPattern , ViewModel.GraphSetting_Monitor, imageBrush);
                waveFillBrush = RAPrinter.CreateFillPatternBrush(device);
            }
            // The YT visibility and built-in printer status are stored for later change checks.
            preVisibilityYt = ViewModel.VisibilityYT;
            prePrinterStatus = ViewModel.MainControl.BuiltInPrinter.Status;

            //表示範囲枠　移動対応
            ViewModel.FooterThumbnail.PropertyChanged += new PropertyChangedEventHandler(FooterThnumbnail_PropertyChanged);
            // Panning requests from the footer thumbnail arrive through both its property changes
            // and the limit-over event.
            ViewModel.FooterThumbnailLimitOverMoveEvent += ViewModel_FooterThumbnailLimitOverMoveEvent;

            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            ViewModel.SideMenuChSelectedChannel.CollectionChanged += new NotifyCollectionChangedEventHandler(SideMenuChSelectedChannel_CollectionChanged);
            // Trigger_PropertyChanged is attached to every memory-trigger channel and to the start
            // and stop triggers of both RA3100 and RA3100ForSaisei.
            foreach (var memch in ViewModel.MainControl.RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes)
            {
                memch.PropertyChanged += new PropertyChangedEventHandler(Trigger_PropertyChanged);
            }
            foreach (var memch in ViewModel.MainControl.RA3100ForSaisei.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes)
            {
                memch.PropertyChanged += new PropertyChangedEventHandler(Trigger_PropertyChanged);
            }
            ViewModel.MainControl.RA3100.RA3100TriggerParameter.StartTrigger.PropertyChanged += new PropertyChangedEventHandler(Trigger_PropertyChanged);
            ViewModel.MainControl.RA3100ForSaisei.RA3100TriggerParameter.StartTrigger.PropertyChanged += new PropertyChangedEventHandler(Trigger_PropertyChanged);
            ViewModel.MainControl.RA3100.RA3100TriggerParameter.StopTrigger.PropertyChanged += new PropertyChangedEventHandler(Trigger_PropertyChanged);
            ViewModel.MainControl.RA3100ForSaisei.RA3100TriggerParameter.StopTrigger.PropertyChanged += new PropertyChangedEventHandler(Trigger_PropertyChanged);
            //計測者数を初期化
            recStartNum = ViewModel.MainControl.RA3100.RA3100Status.NumberOfRecordStart;
            // Current and previous record start and stop counts start out equal, so no change is
            // pending at initialization.
            preRecStartNum = recStartNum;
            recStopNum = ViewModel.MainControl.RA3100.RA3100Status.NumberOfRecordStop;
            preRecStopNum = recStopNum;

            // The chart starts in Monitoring status.
            ytStatus = RecordStatus.Monitoring;

            //更新用タイマーの生成と登録
            readMemTimer.AutoReset = true;
            // AutoReset makes Elapsed fire repeatedly, and a System.Timers.Timer raises it on a
            // thread-pool thread, so ReadMemTimer_Elapsed runs off the UI thread.
            readMemTimer.Elapsed += ReadMemTimer_Elapsed;
            readMemTimer.Start();

            //検査モード時に記録動作の状態受信イベントハンドラ登録
            ViewModel.MainControl.RA3100.RA3100Status.RecordClosingEvent += RA3100Status_RecordClosingEvent;
            // Three record-status events feed recordEndFlg; which of them set it depends on the
            // control mode.
            ViewModel.MainControl.RA3100.RA3100Status.RecordEndEvent += RA3100Status_RecordEndEvent;
            ViewModel.MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent += RA3100Status_RecordClosingNotRecordEvent;

            ViewModel.GraphSetting_Monitor.PropertyChanged += GraphSetting_Monitor_PropertyChanged;
            ViewModel.GraphSetting_Monitor.GraphSettingChanged += GraphSetting_Monitor_GraphSettingChanged;
            //ユーザー指定のラインジョインで描画するように設定
            strokeStyle.LineJoin = Constant.StrokeLineJoin;

            // The grid is drawn only when both the brush resource and the grid canvas exist, and
            // the old brush is disposed before it is replaced.
            if (brushResource != null && ytGridEnableCanvas != null)
            {
                this.gridLineBrush?.Dispose();
                this.gridLineBrush = new CanvasSolidColorBrush(brushResource, ViewModel.YTGridColor);
                // Locking on the canvas object serializes this draw with the other blocks that
                // lock the same canvas.
                lock (ytGridEnableCanvas)
                {
                    // Drawn with ViewModel.GraphSetting; GraphSetting_Monitor_GraphSettingChanged
                    // redraws the same canvas with GraphSetting_Monitor instead.
                    DrawGrid(ytGridEnableCanvas, 0, 0, (int)ytGridEnableCanvas.Bounds.Width, (int)ytGridEnableCanvas.Bounds.Height, ViewModel.GraphSetting);
                }
            }
            // initializeSeq counts completed passes through this method.
            initializeSeq++;

            // Sampling times for printer, SSD and memory, the SSD data type and the trigger-sync
            // flag are stored as baselines for change detection.
            prePrtSamplingTime = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
            preSsdSamplingTime = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value;
            preMemSamplingTime = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.Value;
            preSsdDataType = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType;
            preMonitorTrigSyncActive = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;

            ViewModel.RequestDisposeReplayData += ViewModel_RequestDisposeReplayData;
            ViewModel.MemoryViewBlockNoChanged += ViewModel_MemoryViewBlockNoChanged;

            #region CursorValuePanel initialize

            // The cursor value panel is given the same view model.
            CursorValuePanel.Initialize(mainPageViewModel);

            #endregion
        }

        private void ViewModel_MemoryViewBlockNoChanged(object sender, EventArgs e)
        {
            // e must be a MemoryViewBlockNoChangedArgs; with any other type the 'as' cast yields
            // null and the next line throws.
            var memoryViewBlockNoChangedArgs = e as MainPageViewModel.MemoryViewBlockNoChangedArgs;
            if (memoryViewBlockNoChangedArgs.replayView)
            {
                // In replay view, the display rate index is set to 6 and the replay chart is
                // reinitialized for memory data.
                ViewModel.DisplayRateX_Index = 6;
                RequestInitReplayTYChart(1, 1, false, MainPageViewModel.RecordType.Memory);
            }
            else
            {
                // Outside replay view, the memory pan matrices are reset to identity, with scale 1
                // and zero offset.
                memCurrentMx = Matrix3x2.CreateScale(1, 1);
                memPreMx = Matrix3x2.CreateScale(1, 1);
                memMoveMx = Matrix3x2.CreateScale(1, 1);
            }
        }

        /// <summary>
        /// Only YTDispTSPBPSEnable is handled; it redraws the grid under the canvas lock and flags
        /// a chart redraw.
        /// </summary>
        private void GraphSetting_Monitor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(GraphSetting.YTDispTSPBPSEnable):
                    lock (ytGridEnableCanvas)
                    {
                        DrawGrid(ytGridEnableCanvas, 0, 0, (int)ytGridEnableCanvas.Bounds.Width, (int)ytGridEnableCanvas.Bounds.Height, ViewModel.GraphSetting);
                    }
                    ChartReDrawFlg = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The rebuild runs only after imageBrush exists and never while the display is in Record
        /// state.
        /// </summary>
        private void GraphSetting_Monitor_GraphSettingChanged(object sender, EventArgs e)
        {
            //フレームワークでは厳密にこのタイミングの描画命令が必要
            if (imageBrush != null && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                imageBrush = RAPrinter.CreateGridPatternBrush(device, ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetPrintScale(), ViewModel.PrintGridPattern, ViewModel.GraphSetting_Monitor, imageBrush);

                // The print staging canvas is cleared to white and refilled with the new pattern
                // under printLock, so it never holds a half-drawn grid.
                if (printTmpCanvas != null)
                {
                    lock (printLock)
                    {
                        using (var ds = printTmpCanvas.CreateDrawingSession())
                        {
                            ds.Clear(Colors.White);
                            ds.FillRectangle(0, 0, Constant.PrintYTChartWidth, Constant.PrintYTChartHeight, imageBrush);
                        }
                    }
                }

                lock (ytGridEnableCanvas)
                {
                    DrawGrid(ytGridEnableCanvas, 0, 0, (int)ytGridEnableCanvas.Bounds.Width, (int)ytGridEnableCanvas.Bounds.Height, ViewModel.GraphSetting_Monitor);
                }
                ChartReDrawFlg = true;
            }
        }

        /// <summary>
        /// A change to the analog or logic channel selection or to the search mode re-resolves the
        /// Y-axis slot and channel numbers.
        /// </summary>
        private void Parameters_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(this.ViewModel.Search.Parameters.AnalogChannelSelectItem):
                case nameof(this.ViewModel.Search.Parameters.LogicChannelSelectItem):
                case nameof(this.ViewModel.Search.Parameters.SearchModeSelectIndex):
                    GetYAxsisSlotNoChNo();
                    break;

                default:
                    break;
            }
        }

        private void ViewModel_RequestYTMoveToPoint(object sender, MainPageViewModel.YTMoveToPointEventArgs e)
        {
            // A move request is ignored unless the chart is paused.
            if (ViewModel.PauseChecked == false)
            {
                return;
            }

            long startPoint = 0;
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                startPoint = e.Point;
                // The product gives the combined scale in M11 and the combined horizontal offset
                // in M31.
                Matrix3x2 sumMat = moveMx * preMx * currentMx;
                // iEndPos is the right-edge sample when e.Point is centred. With
                // H=YTChartHztPoint=1000, Den=1, M11=1 and a point of 5000, it is
                // 5000-500+1000=5500; the H*Den/2 part is integer-divided before dividing by M11.
                long iEndPos = startPoint - (long)(Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den / 2 / sumMat.M11) + Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                long maxCount = 0;
                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        maxCount = ViewModel.ThumbnailPrtCurrentSamplingCount;
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        maxCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        maxCount = ViewModel.ThumbnailMemCurrentSamplingCount;
                        break;
                }

                // The right side space is converted from pixels to points with integer division;
                // for example 50 px with 1000 points over 800 px gives 62.
                int yTRightSapcePoint = this.ViewModel.YTRightSideSpace * Constant.YTChartHztPoint / Constant.YTChartWidth;
                int yTChartHztPointSub = Constant.YTChartHztPoint - yTRightSapcePoint;

                if (ViewModel.DisplayRateX_Den > 1)
                {
                    // Past the recorded end, the view is pinned at maxCount and the offset is
                    // bounded below by -(H*M11-H).
                    if (iEndPos >= maxCount)
                    {
                        iEndPos = maxCount;
                        preMx.M31 = -((Constant.YTChartHztPoint) - (maxCount - startPoint) - Constant.YTChartHztPoint / 2 / sumMat.M11) * sumMat.M11;
                        preMx.M31 = Math.Max(preMx.M31, -((Constant.YTChartHztPoint * sumMat.M11) - Constant.YTChartHztPoint));
                        moveMx.M31 = 0;
                    }
                    else if (iEndPos < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                    {
                        float reduceBlockCount = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den - iEndPos;
                        iEndPos = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                        preMx.M31 = 0;
                        moveMx.M31 = Math.Min(reduceBlockCount / ViewModel.DisplayRateX_Den / sumMat.M11, yTChartHztPointSub);
                    }
                    else
                    {
                        preMx.M31 = 0;
                        moveMx.M31 = 0;
                        if (iEndPos < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                        {
                            iEndPos = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                        }
                    }
                }
                else
                {
                    // Den=1 and past the end: with a point of 9800, max 10000, H=1000 and M11=1,
                    // iEndPos=10300 is pinned to 10000 and preMx.M31=-(9800-500-9000)=-300, then
                    // limited to at most -(1000-1000*M11)=0.
                    if (iEndPos >= maxCount)
                    {
                        iEndPos = maxCount;
                        preMx.M31 = -((startPoint) - Constant.YTChartHztPoint / 2 / sumMat.M11 - (maxCount - Constant.YTChartHztPoint));
                        preMx.M31 = Math.Min(preMx.M31, -((Constant.YTChartHztPoint) - Constant.YTChartHztPoint * sumMat.M11));
                        moveMx.M31 = 0;
                    }

                    else if (iEndPos < Constant.YTChartHztPoint)
                    {
                        preMx.M31 = (Constant.YTChartHztPoint - iEndPos) * sumMat.M11;
                        if (preMx.M31 > yTRightSapcePoint * sumMat.M11)
                        {
                            preMx.M31 = yTRightSapcePoint * sumMat.M11;
                        }
                        iEndPos = Constant.YTChartHztPoint;
                        moveMx.M31 = 0;
                    }
                    else
                    {
                        preMx.M31 = 0;
                        moveMx.M31 = 0;
                        if (iEndPos < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                        {
                            iEndPos = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                        }
                    }
                }
                // サムネイルのStartPos調整となるので外部処理に移動する。
                if (!e.ThumbnailUpdateDisable)
                {
                    switch (ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            ViewModel.ThumbnailPrtViewSamplingCount = iEndPos;
                            break;
                        case MainPageViewModel.RecordType.SSD:
                            if (ViewModel.FftBtnChecked)
                            {
                                // With FFT on, the SSD count is e.Point itself, raised to at least
                                // FftSetting1.SamplingPoints.
                                if (e.Point < ViewModel.FFT.FftSetting1.SamplingPoints)
                                {
                                    ViewModel.ThumbnailSSDViewSamplingCount = ViewModel.FFT.FftSetting1.SamplingPoints;
                                }
                                else
                                {
                                    ViewModel.ThumbnailSSDViewSamplingCount = e.Point;
                                }
                            }
                            else
                            {
                                ViewModel.ThumbnailSSDViewSamplingCount = iEndPos;
                            }
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            ViewModel.ThumbnailMemViewSamplingCount = iEndPos;
                            break;
                    }
                }
            }
            else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                Matrix3x2 sumMat;
                // This branch applies when a Window preset is present and SSD recording is active.
                if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) &&
                    ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0)
                {
                    // Above the S500kHz (200us/div) setting e.Point is used as it is; at or below it the point
                    // is taken relative to CursorManagerMonitor.MinSamplePos.
                    if((int)ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value > (int)SamplingTime.SamplingTimeSelect.S500kHz)
                    {
                        startPoint = e.Point;
                    }
                    else
                    {
                        startPoint = e.Point - CursorManagerMonitor.MinSamplePos;
                    }

                    sumMat = moveMx * preMx * currentMx;
                    //隣接する値とあました値の補正(どれくらい値が一致していないか)

                    var d = sumMat.M31 - (int)(sumMat.M31 / sumMat.M11) * sumMat.M11;
                    // The point is placed at the chart centre: for a point of 100, M11=4 and
                    // H=1000, the result is -(400-500)=100, so preMx.M31=102.5 with the d phase
                    // kept.
                    var adjustStartPos = -(float)((double)startPoint * sumMat.M11 - Constant.YTChartHztPoint / 2);
                    preMx.M31 = adjustStartPos + d;
                    moveMx.M31 = 0;

                }
                else
                {
                    startPoint = e.Point;
                    sumMat = moveMx * preMx * currentMx;

                    // Unlike in replay, the current offset M31 enters the right-edge estimate, and
                    // the display rate is not applied.
                    long iEndPos = startPoint - (long)((Constant.YTChartHztPoint / 2 - sumMat.M31) / sumMat.M11) + Constant.YTChartHztPoint;
                    long maxCount = 0;
                    switch (ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            maxCount = ViewModel.ThumbnailPrtCurrentSamplingCount;
                            break;
                        case MainPageViewModel.RecordType.SSD:
                            maxCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            maxCount = ViewModel.ThumbnailMemCurrentSamplingCount;
                            break;
                    }
                    // Too close to the start resets both offsets and pins the edge to H; past
                    // maxCount uses the same clamp as the replay Den>1 branch.
                    if (iEndPos < Constant.YTChartHztPoint)
                    {
                        preMx.M31 = 0;
                        moveMx.M31 = 0;
                        iEndPos = Constant.YTChartHztPoint;
                    }
                    else if (iEndPos >= maxCount)
                    {
                        iEndPos = maxCount;
                        preMx.M31 = -((Constant.YTChartHztPoint) - (maxCount - startPoint) - Constant.YTChartHztPoint / 2 / sumMat.M11) * sumMat.M11;
                        preMx.M31 = Math.Max(preMx.M31, -((Constant.YTChartHztPoint * sumMat.M11) - Constant.YTChartHztPoint));
                        moveMx.M31 = 0;
                    }

                    // サムネイルのStartPos調整となるので外部処理に移動する。
                    {
                        // In Record state the view sampling count is always written, without the
                        // ThumbnailUpdateDisable check.
                        switch (ViewModel.SelectedRecordType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                ViewModel.ThumbnailPrtViewSamplingCount = iEndPos;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                ViewModel.ThumbnailSSDViewSamplingCount = iEndPos;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                ViewModel.ThumbnailMemViewSamplingCount = iEndPos;
                                break;
                        }
                    }
                }
            }
            else
            {
                // In any other display state the point is centred the same way as the window
                // branch, without the MinSamplePos adjustment.
                startPoint = e.Point;
                Matrix3x2 sumMat = moveMx * preMx * currentMx;

                var d = sumMat.M31 - (int)(sumMat.M31 / sumMat.M11) * sumMat.M11;
                var adjustStartPos = -(float)((double)startPoint * sumMat.M11 - Constant.YTChartHztPoint / 2);
                preMx.M31 = adjustStartPos + d;
                moveMx.M31 = 0;
            }

            // Set after every move that passed the pause check, whichever branch ran.
            pauseDrawInitFlgReplay = true;
        }

        private void ViewModel_RequestDisposeReplayData(object sender, EventArgs e)
        {
            ReplayFileDispose();
        }

        //必要なサンプリングを取得

        private async void RA3100Status_RecordClosingNotRecordEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            // The sample read runs on a thread-pool thread; recStopNum is read and the flag set
            // only after the read completes.
            await Task.Run(() =>
            {
                ChartYT_GetMonitorSampleData();
            });
            recStopNum = ViewModel.MainControl.RA3100.RA3100Status.NumberOfRecordStop;

            // The end flag is set here for any mode other than MFG (production), while the two
            // handlers below set it only in RandD.
            if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus != ControlModeItemEnum.MFG)
            {
                recordEndFlg = true;
            }
        }

        private void RA3100Status_RecordEndEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            // Set only in RandD control mode.
            if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == ControlModeItemEnum.RandD)
            {
                recordEndFlg = true;
            }
        }

        private void RA3100Status_RecordClosingEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            // Set only in RandD control mode.
            if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == ControlModeItemEnum.RandD)
            {
                recordEndFlg = true;
            }
        }

        private void ViewModel_FooterThumbnailLimitOverMoveEvent(object sender, MainPageViewModel.FooterThumbnailLimitOverMoveEventArgs e)
        {
            // When Den is 1, or when the move would take displayPos below zero, the combined
            // offset is folded into preMx and shifted by the movement. For M31=-200, a movement of
            // 50, M11=2 and Den=1, preMx.M31=-200-100=-300, while moveMx and currentMx offsets
            // become 0.
            if (ViewModel.DisplayRateX_Den == 1)
            {
                Matrix3x2 sumMat = moveMx * preMx * currentMx;
                moveMx.M31 = 0;
                preMx.M31 = sumMat.M31 - e.Movement / ViewModel.DisplayRateX_Den * sumMat.M11;
                currentMx.M31 = 0;
            }
            else if (displayPos + e.Movement < 0)
            {
                Matrix3x2 sumMat = moveMx * preMx * currentMx;
                moveMx.M31 = 0;
                preMx.M31 = sumMat.M31 - e.Movement / ViewModel.DisplayRateX_Den * sumMat.M11;
                currentMx.M31 = 0;
            }

            // Runs for every event, including when neither branch changed the matrices.
            DisplayPointLimit();
        }
    }
}
