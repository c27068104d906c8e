/*
 * Tracks the A/B measurement cursors of a Y-T chart and keeps separate cursor pairs and
 * sample-position bounds for printer, storage and memory records. SetRecordType re-points the
 * active CursorA/CursorB and MaxSamplePos/MinSamplePos at the chosen set, and the per-type bound
 * setters keep those active copies in step. Cursor moves and channel polarity changes lead to
 * RequestReCulc, which only records a request while the view model is paused; a 100 ms timer
 * retries polarity requests that were deferred. The constructor builds the cursors, and Initialize
 * must run next because the handlers and timers read ViewModel. The rest is buffers and state for
 * printing and replay.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Numerics;
using Windows.UI.Core;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Prism.Mvvm;
using UwpGBM;

namespace Omniace.UserControls
{
    public partial class YTCursorManager : BindableBase
    {
        int printSampleSize;
        int originalSampleSize;
        RA3100RecordParameter.SampleDataType originalDataType;
        bool reduceDataStatusEnable;
        bool cancelReducing;
        int reduceCount;
        int readDataStartCount;
        /// <summary>
        /// Created in Initialize from the view model, so it is null until Initialize has run.
        /// </summary>
        LargeDataReadFromRecordData reduceYTData;

        /// <summary>
        /// Raises a change notification through SetProperty. CursorDraw maps it to cursor focus
        /// only while JogdialEnable is true; otherwise both cursors are unfocused whatever the
        /// mode.
        /// </summary>
        public CursorMoveMode MoveMode { get { return _MoveMode; } set { SetProperty(ref _MoveMode, value); } }
        private CursorMoveMode _MoveMode = CursorMoveMode.A;

        /// <summary>
        /// These alias one of the three per-record-type pairs below rather than owning cursors. The
        /// constructor points them at the printer pair and SetRecordType re-points them. They are
        /// plain auto-properties, so re-pointing raises no change notification.
        /// </summary>
        public YTCursor CursorA { get; set; }
        public YTCursor CursorB { get; set; }

        //Printer用カーソル
        public YTCursor PrinterCursorA { get; set; }
        public YTCursor PrinterCursorB { get; set; }
        //SSD用カーソル
        public YTCursor SSDCursorA { get; set; }
        public YTCursor SSDCursorB { get; set; }
        //Memory記録用カーソル
        public YTCursor MemoryCursorA { get; set; }
        public YTCursor MemoryCursorB { get; set; }
        public double DiffABX { get; set; }
        public string DiffABXString1 { get; set; }
        public string DiffABXString2 { get; set; }
        public double DiffABY { get; set; }
        public string DiffABYString { get; set; }
        public string Max { get; set; }
        public string Min { get; set; }
        public string AVG { get; set; }

        /// <summary>
        /// Active copies of the bounds for the current RecType. They are refreshed by SetRecordType
        /// and by every per-type bound setter through UpdateCursorMaxMin.
        /// </summary>
        public long MaxSamplePos { get; set; }
        public long MinSamplePos { get; set; }
        public long PrintTotalSampleCount { get; set; }
        public long AnnotationAdjustSampleCount { get; set; }

        /// <summary>
        /// Each per-type setter stores its value and then re-copies the active type's bounds. With
        /// RecType SSD, setting PrinterMaxSamplePos to 500 leaves MaxSamplePos equal to
        /// SSDMaxSamplePos; the 500 shows only after a switch to Printer.
        /// </summary>
        public long PrinterMaxSamplePos { 
            get => _PrinterMaxSamplePos;
            set
            {
                _PrinterMaxSamplePos = value;
                UpdateCursorMaxMin();
            }
        }
        public long PrinterMinSamplePos { 
            get => _PrinterMinSamplePos;
            set
            {
                _PrinterMinSamplePos = value;
                UpdateCursorMaxMin();
            }
        }
        public long SSDMaxSamplePos { 
            get => _SSDMaxSamplePos;
            set
            {
                _SSDMaxSamplePos = value;
                UpdateCursorMaxMin();
            }
        }
        public long SSDMinSamplePos { 
            get => _SSDMinSamplePos;
            set
            {
                _SSDMinSamplePos = value;
                UpdateCursorMaxMin();
            }
        }
        public long MemoryMaxSamplePos { 
            get => _MemoryMaxSamplePos;
            set
            {
                _MemoryMaxSamplePos = value;
                UpdateCursorMaxMin();
            }
        }
        public long MemoryMinSamplePos { 
            get => _MemoryMinSamplePos;
            set
            {
                _MemoryMinSamplePos = value;
                UpdateCursorMaxMin();
            }
        }

        private long _PrinterMaxSamplePos = 0;
        private long _PrinterMinSamplePos = 0;
        private long _SSDMaxSamplePos = 0;
        private long _SSDMinSamplePos = 0;
        private long _MemoryMaxSamplePos = 0;
        private long _MemoryMinSamplePos = 0;
        private Channel _TargetChannel;

        /// <summary>
        /// Moves the PropertyChanged subscription from the old channel to the new one, so only the
        /// current channel feeds TargetChannel_PropertyChanged. Assigning the same channel again
        /// unsubscribes and resubscribes it, which leaves a single subscription. Exceptions from
        /// the event wiring are swallowed, and the field is assigned either way.
        /// </summary>
        public Channel TargetChannel
        {
            get => _TargetChannel;
            set
            {
                try
                {
                    if(_TargetChannel != null)
                    {
                        _TargetChannel.PropertyChanged -= TargetChannel_PropertyChanged;
                    }
                    if( value != null)
                    {
                        value.PropertyChanged += TargetChannel_PropertyChanged;
                    }
                }
                catch (Exception) {; }
                _TargetChannel = value;
            }
        }

        /// <summary>
        /// Written by SetRecordType and read by UpdateCursorMaxMin to choose which bounds become
        /// active.
        /// </summary>
        public MainPageViewModel.RecordType RecType { get; set; }
        /// <summary>
        /// Reacts only to the "WaveInversion" property. In the enum's default display state the
        /// request is deferred through ReqRecalclationFlg for CulcTimer_Elapsed to pick up; in any
        /// other state RequestReCulc is called at once. ViewModel is dereferenced here, so
        /// Initialize must have run before a channel raises this.
        /// </summary>
        private void TargetChannel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "WaveInversion": // 極性が変わった
                    if(ViewModel.GUIDisplayState == default(MainPageViewModel.GUIDisplayStateEnum))
                    {
                        ReqRecalclationFlg = true;
                    }
                    else
                    {
                        RequestReCulc();
                    }

                break;
                default:
                    break;
            }
        }

        public int TargetChannelSlotNo { get; set; }

        /// <summary>
        /// Sized from the chart's horizontal point count plus one and allocated once with the
        /// manager.
        /// </summary>
        byte[] printDataBuf = new byte[146 * (Constant.YTChartHztPoint + 1)];

        string printDirectryPath = string.Empty;
        string printFileHeader = string.Empty;

        bool _JogdialEnable;
        public bool JogdialEnable
        {
            get => _JogdialEnable;
            set
            {
                SetProperty(ref _JogdialEnable, value);
            }
        }
        public long SampleTimeNs { get; set; }

        /// <summary>
        /// Defaults to true. While it is true, a cursor SamplePos change requests no recalculation,
        /// and SetRecordType returns right after swapping cursors and bounds, so sample size,
        /// sampling time and file naming stay unchanged.
        /// </summary>
        public bool ArrayMode { get; set; } = true;

        public SamplingTime SamplingTime { get; set; }

        /// <summary>
        /// Elapsed runs on a thread-pool thread. Initialize sets the interval and starts it; until
        /// then it never fires.
        /// </summary>
        System.Timers.Timer culcTimer = new System.Timers.Timer();
        /// <summary>
        /// Built with a 100 ms interval. Initialize wires Elapsed to printTimer_TickAsync, and this
        /// class does not start it.
        /// </summary>
        System.Timers.Timer printTimer = new System.Timers.Timer(100);

        string fileHeader = string.Empty;
        string recordFolderPath = string.Empty;
        string subfolder = string.Empty;

        /// <summary>
        /// Started in the constructor, so it measures time since this manager was created.
        /// </summary>
        Stopwatch sw = new Stopwatch();

        public PrintStatus Printing { get; set; }

        CanvasStrokeStyle strokeStyle = new CanvasStrokeStyle();

        public float PrintYtXpos { get; set; }

        int printXRateNum = 1; // チャート上の1データの幅
        int printXRateDen = 1;
        /// <summary>
        /// Creates three independent cursor pairs labelled "A" and "B", and subscribes every one of
        /// them to Cursor_PropertyChanged. As a result, a SamplePos change on an inactive pair also
        /// reaches the recalculation path. The printer pair starts active. ViewModel is not set
        /// here; Initialize supplies it.
        /// </summary>
        public YTCursorManager(ICanvasResourceCreator resource, CoreDispatcher dispatcher, bool forSaisei, UctlYt uctlYt)
        {
            PrinterCursorA = new YTCursor(resource, "A");
            PrinterCursorA.PropertyChanged += Cursor_PropertyChanged;
            PrinterCursorB = new YTCursor(resource, "B");
            PrinterCursorB.PropertyChanged += Cursor_PropertyChanged;

            SSDCursorA = new YTCursor(resource, "A");
            SSDCursorA.PropertyChanged += Cursor_PropertyChanged;
            SSDCursorB = new YTCursor(resource, "B");
            SSDCursorB.PropertyChanged += Cursor_PropertyChanged;

            MemoryCursorA = new YTCursor(resource, "A");
            MemoryCursorA.PropertyChanged += Cursor_PropertyChanged;
            MemoryCursorB = new YTCursor(resource, "B");
            MemoryCursorB.PropertyChanged += Cursor_PropertyChanged;

            CursorA = PrinterCursorA;
            CursorB = PrinterCursorB;

            strokeStyle.LineJoin = Constant.StrokeLineJoin;

            this.uctlYt = uctlYt;
            this.forSaisei = forSaisei;

            sw.Start();
            Dispatcher = dispatcher;
        }

        CoreDispatcher Dispatcher;
        bool forSaisei;
        MainPageViewModel ViewModel;
        public GlobalBufferManagerEx gBMMemoryFrameBuffer;
        public GBMSampleDataArray<byte> gBMMemoryFrameSampleData;
        UctlYt uctlYt;

        RA3100Structure rA3100;

        DateTime dispRecordStartDateTime;
        long dispDateTimeOffsetSamplePoints;

        /// <summary>
        /// Must be called once after construction and before the cursor or channel handlers fire.
        /// If the monitor frame buffer is null, gBMMemoryFrameSampleData stays null. The sample
        /// array is twice the buffer's per-channel element count, with constants taking over when
        /// the buffer reports zero channels or elements. For example, 4 channels × 1000 elements
        /// gives an array of 4 × 2000.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            ViewModel = mainPageViewModel;
            if (ViewModel.MainControl.ComRACentral.GBMbRa3100MemoryMonitorFrame != null)
            {
                gBMMemoryFrameBuffer = ViewModel.MainControl.ComRACentral.GBMbRa3100MemoryMonitorFrame;
                if (gBMMemoryFrameBuffer.iNumberChannels > 0 && gBMMemoryFrameBuffer.iNumberChannelElements > 0)
                {
                    gBMMemoryFrameSampleData = new GBMSampleDataArray<byte>(
                      gBMMemoryFrameBuffer.iNumberChannels,
                      gBMMemoryFrameBuffer.iNumberChannelElements * 2,
                      1);
                }
                else
                {
                    gBMMemoryFrameSampleData = new GBMSampleDataArray<byte>(
                      Constant.GBMMemoryFrameBufferiNumberChannels,
                      Constant.GBMMemoryFrameBufferiNumberChannelElements * 2,
                      1);
                }
            }
            ViewModel.GraphSetting_Saisei.GraphSettingChanged += GraphSetting_Saisei_GraphSettingChanged;

            reduceYTData = new LargeDataReadFromRecordData(ViewModel);

            // The calculation timer polls every 100 ms from Initialize on; ViewModel must be set
            // before it fires because the handlers read it.
            culcTimer.Elapsed += CulcTimer_Elapsed;
            // Both handlers are on the same Elapsed event, so each tick runs them in subscription
            // order: the deferred-request check first, then CulcTimer_TickAsync.
            culcTimer.Elapsed += CulcTimer_TickAsync;

            // The interval is set before Start so the first tick arrives after 100 ms rather than
            // the timer's default interval.
            culcTimer.Interval = 100;
            culcTimer.Start();

            // The lambda drops the sender and event arguments and calls the tick method directly.
            printTimer.Elapsed += (s, e) => printTimer_TickAsync();
        }

        /// <summary>
        /// Does nothing until printTmpCanvas exists. It takes the sampling time from the parameters
        /// of the record type being replay-printed and then rebuilds the print canvas. For memory
        /// records it rebuilds only when MemoryBlockViewNo is above zero. Any other record type
        /// returns without a rebuild.
        /// </summary>
        private void GraphSetting_Saisei_GraphSettingChanged(object sender, EventArgs e)
        {
            if(printTmpCanvas == null)
            {
                return;
            }
            switch (this.ReplayPrintRecType)
            {
                case MainPageViewModel.RecordType.Printer:
                    this.printSamplingTime = prtRecParam.SamplingTime;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    this.printSamplingTime = ssdRecParam.SamplingTime;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    if(ViewModel.MemoryBlockViewNo > 0)
                    {
                        this.printSamplingTime = memRecParam.SamplingTime;
                    }
                    else
                    {
                        return;
                    }
                    break;
                default:
                    return;

            }
            InitializePrintCanvas();
        }

        bool culcCancelFlg;
        culcStatusEnum culcStatus;
        bool culcReserved;
        int sampleSize;
        int prtSampleSize, ssdSampleSize, memSampleSize;
        bool prtRecordActive;
        bool ssdRecordActive;
        bool memRecordActive;

        bool ssdNormalType;
        SamplingTime prtSamplingTime;
        SamplingTime ssdSamplingTime;
        SamplingTime memSamplingTime;
        bool normalType;

        /// <summary>
        /// Only "SamplePos" changes matter, and only when ArrayMode is false. This handler serves
        /// all six cursors.
        /// </summary>
        private void Cursor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SamplePos":
                    if(!ArrayMode)
                    {
                        RequestReCulc();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Acts only while the view model is paused. It clears the deferred flag, asks a running
        /// calculation to stop through culcCancelFlg, and reserves a new run. When not paused it
        /// changes nothing, so a direct call is simply dropped.
        /// </summary>
        public void RequestReCulc()
        {
            if (ViewModel.PauseChecked)
            {
                this.ReqRecalclationFlg = false;
                if (culcStatus == culcStatusEnum.Culcing)
                    culcCancelFlg = true;
                culcReserved = true;
            }
        }
        public bool ReqRecalclationFlg { get; set; } = false;

        /// <summary>
        /// Runs on a thread-pool thread, not the UI dispatcher. The deferred request is carried out
        /// only when no data is playing back and none is recording (this unit has no bench test
        /// data play).
        /// </summary>
        private async void CulcTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The flag is cleared before RequestReCulc is called. A deferred request is therefore
            // consumed even when RequestReCulc ignores it because the view model is not paused.
            if (ReqRecalclationFlg == true && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                this.ReqRecalclationFlg = false;
                this.RequestReCulc();
            }
        }

        List<int> ChMarkChannelNo = new List<int>();
        List<AdditionalInfoDrawInfo> addInfoDrawList1 = new List<AdditionalInfoDrawInfo>();
        List<AdditionalInfoDrawInfo> addInfoDrawList2 = new List<AdditionalInfoDrawInfo>();
        ReDrawTriggerMarkQueue reDrawTrgMrkInfos1 = new ReDrawTriggerMarkQueue();
        ReDrawTriggerMarkQueue reDrawTrgMrkInfos2 = new ReDrawTriggerMarkQueue();

        /// <summary>
        /// The first switch always runs, so cursors and bounds follow the record type even in array
        /// mode. The second switch also needs all three sampling times to be set. It sets the
        /// sample size, nanosecond sampling time, storage subfolder and one-letter file prefix.
        /// normalType is false for printer, true for memory, and comes from ssdNormalType for
        /// storage. For an unlisted record type both switches leave the state unchanged, and reCulc
        /// still requests a recalculation.
        /// </summary>
        public void SetRecordType(MainPageViewModel.RecordType recType, bool reCulc)
        {
            RecType = recType;
            switch(recType)
            {
                case MainPageViewModel.RecordType.Printer:
                    CursorA = PrinterCursorA;
                    CursorB = PrinterCursorB;
                    MaxSamplePos = PrinterMaxSamplePos;
                    MinSamplePos = PrinterMinSamplePos;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    CursorA = SSDCursorA;
                    CursorB = SSDCursorB;
                    MaxSamplePos = SSDMaxSamplePos;
                    MinSamplePos = SSDMinSamplePos;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    CursorA = MemoryCursorA;
                    CursorB = MemoryCursorB;
                    MaxSamplePos = MemoryMaxSamplePos;
                    MinSamplePos = MemoryMinSamplePos;
                    break;
                default:
                    break;
            }
            if (ArrayMode)
                return;

            if (this.prtSamplingTime == null || this.ssdSamplingTime == null || this.memSamplingTime == null)
                return;

            switch (recType)
            {
                case MainPageViewModel.RecordType.Printer:
                    this.sampleSize = this.prtSampleSize;
                    this.SampleTimeNs = this.prtSamplingTime.GetNs();
                    SamplingTime = prtSamplingTime;
                    normalType = false;
                    subfolder = "Printer";
                    fileHeader = "P";
                    break;
                case MainPageViewModel.RecordType.SSD:
                    this.sampleSize = this.ssdSampleSize;
                    this.SampleTimeNs = this.ssdSamplingTime.GetNs();
                    SamplingTime = ssdSamplingTime;
                    normalType = ssdNormalType;
                    subfolder = "Storage";
                    fileHeader = "S";
                    break;
                case MainPageViewModel.RecordType.Memory:
                    this.sampleSize = this.memSampleSize;
                    this.SampleTimeNs = this.memSamplingTime.GetNs();
                    SamplingTime = this.memSamplingTime;
                    normalType = true;
                    subfolder = "Memory";
                    fileHeader = "M";
                    break;
            }
            if(reCulc)
                RequestReCulc();
        }

        /// <summary>
        /// Called from every per-type bound setter. It copies the bounds for the current RecType
        /// and leaves the active bounds unchanged for an unlisted type.
        /// </summary>
        void UpdateCursorMaxMin()
        {
            switch (RecType)
            {
                case MainPageViewModel.RecordType.Printer:
                    MaxSamplePos = PrinterMaxSamplePos;
                    MinSamplePos = PrinterMinSamplePos;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    MaxSamplePos = SSDMaxSamplePos;
                    MinSamplePos = SSDMinSamplePos;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    MaxSamplePos = MemoryMaxSamplePos;
                    MinSamplePos = MemoryMinSamplePos;
                    break;
                default:
                    break;
            }
        }

        byte[] printbuf = new byte[216];

        byte[] imagebuf = new byte[5529600];
        byte[] subimagebuf = new byte[5529600];

        byte[] writebuf = new byte[3456000];

        public object PrintLock = new object();

        /// <summary>
        /// Focus comes from MoveMode only while the jog dial is enabled. When A has focus, B is
        /// drawn first and A on top; otherwise A is drawn first. In AB mode, A is therefore on top.
        /// In B mode, B is drawn last and is on top.
        /// </summary>
        public void CursorDraw(CanvasDrawingSession ds, long StartPos, Matrix3x2 mx)
        {
            if (JogdialEnable)
            {
                switch (MoveMode)
                {
                    case CursorMoveMode.None:
                        CursorA.Forcus = YTCursor.ForcusStatusEnum.UnFocus;
                        CursorB.Forcus = YTCursor.ForcusStatusEnum.UnFocus;
                        break;
                    case CursorMoveMode.A:
                        CursorA.Forcus = YTCursor.ForcusStatusEnum.Forcus;
                        CursorB.Forcus = YTCursor.ForcusStatusEnum.UnFocus;
                        break;
                    case CursorMoveMode.B:
                        CursorA.Forcus = YTCursor.ForcusStatusEnum.UnFocus;
                        CursorB.Forcus = YTCursor.ForcusStatusEnum.Forcus;
                        break;

                    case CursorMoveMode.AB:
                        CursorA.Forcus = YTCursor.ForcusStatusEnum.Forcus;
                        CursorB.Forcus = YTCursor.ForcusStatusEnum.Forcus;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                CursorA.Forcus = YTCursor.ForcusStatusEnum.UnFocus;
                CursorB.Forcus = YTCursor.ForcusStatusEnum.UnFocus;
            }
            if (CursorA.Forcus == YTCursor.ForcusStatusEnum.Forcus)
            {
                CursorB.Draw(ds, StartPos, mx, ViewModel);
                CursorA.Draw(ds, StartPos, mx, ViewModel);
            }
            else
            {
                CursorA.Draw(ds, StartPos, mx, ViewModel);
                CursorB.Draw(ds, StartPos, mx, ViewModel);
            }
        }
        public double[] DiffABYList { get; set; } = new double[36];

        #region 印刷
        MainPageViewModel.RecDataPointRead pointRead;
        // 印刷時に使用する変数。
        int datasize;
        ulong readcnt;
        int fileNum;

        MainPageViewModel.RecDataPointRead.DataTypeEnum dataType;

        ulong printStartPos;
        ulong printEndPos;


        Sheet printSheet;

        long pt = 0;

        ulong totalreadSampleCnt;
        ulong readSampleCnt;

        bool firstPrintFlg = false;
        bool firstReadFlg = false;

        /// <summary>
        /// Selects which of prtRecParam, ssdRecParam or memRecParam
        /// GraphSetting_Saisei_GraphSettingChanged reads the sampling time from.
        /// </summary>
        MainPageViewModel.RecordType ReplayPrintRecType;

        RA3100RecordParameter recParam;

        Omniace.Models.SamplingTime printSamplingTime;

        #region ステータス
        //管理用のレコードステータスや再生データ情報を表すモデル
        RA3100Status recStatus;
        PrinterRecordParameter prtRecParam;
        SSDRecordParameter ssdRecParam;
        MemRecordParameter memRecParam;
        PrinterRecordStatus prtRecStatus;
        SSDRecordStatus ssdRecStatus;
        MemoryRecordStatus memRecStatus;
        RA3100MemStatus memBlockStatus;

        #endregion ステータス

        int printXRateIndex;
        int viewBlockNo;
        int fileBlockNo;
        int preReduceCount;
        float prePrintYtXPos;
        float preImageWidth;

        CanvasDevice device;
        CanvasImageBrush imageBrush;
        CanvasRenderTarget printCanvas;

        long printStartSamplePos;

        /// <summary>
        /// A null value also tells GraphSetting_Saisei_GraphSettingChanged that no print canvas has
        /// been built, so it skips the rebuild.
        /// </summary>
        CanvasRenderTarget printTmpCanvas;
        CanvasTextFormat printScaleFormat;

        bool ReqPrintAnotation;
        DateTime RecordStartDateTime;
        long dateTimeOffsetSamplePoints;

        CanvasGeometry printMarkGeometry;
        CanvasTextLayout trgTextLayoutForPrint;
        CanvasTextLayout markTextLayoutForPrint;
        CanvasImageBrush waveFillBrush;

        // 波形上にTrigger State表示を行ったか
        bool memTrgPrinted = false;
        bool memTrgPrintedPDFSub = false;
        float chMarkPosY;
        float chMarkPosX;
        bool chMarkPrinting = false;
        #endregion
    }
}
