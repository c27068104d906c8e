/*
 * A Win2D-drawn YT chart user control: its state, its constructor and its wiring of handlers.
 * Several data paths are kept in three parallel field groups prefixed prt, ssd and mem, each with
 * its own read positions, sampling settings, start and stop numbers and transform matrices.
 * Separate Replay copies keep replay state apart from live recording state. The constructor first
 * loads the XAML, then looks up the named canvases and attaches the Win2D and pointer handlers. It
 * then selects the prt matrices and the prt replay chart as the current view, and arms a one-shot
 * capture of the first status byte. Large byte buffers for pause, print and replay data are
 * allocated when each instance is built, not when they are first used.
 */
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using System.Diagnostics;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using System;
using Prism.Windows.Navigation;
using Windows.Graphics.Display;
using Windows.UI.Xaml.Media.Imaging;
using System.Collections.Generic;
using Omniace.ViewModels;
using Omniace.Models;
using static Omniace.Models.RA3100Status;
using static Omniace.ViewModels.MainPageViewModel;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.Models.SamplingTime;
using static Omniace.Models.RAPrinter;
using Microsoft.Graphics.Canvas;
using System.Text;
using System.Numerics;
using Windows.UI.Xaml.Shapes;
using Windows.Storage;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using System.Collections.Concurrent;
using Windows.Foundation;
using Microsoft.Graphics.Canvas.Text;
using static Omniace.Models.RAPrinter.PrinterFuncStatus;
using System.Threading;
using UwpGBM;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : Windows.UI.Xaml.Controls.UserControl
    {
        /// <summary>
        /// Text layouts and render targets come in on-screen, Wide and Print variants, and all
        /// start null. A CanvasRenderTarget is tied to the CanvasDevice it was created on, so these
        /// must be recreated if that device is replaced.
        /// </summary>
        private Microsoft.Graphics.Canvas.Text.CanvasTextLayout trgTextLayout;

        private Microsoft.Graphics.Canvas.Text.CanvasTextLayout trgTextLayoutForPrint;

        private Microsoft.Graphics.Canvas.CanvasRenderTarget trgMarkImageWide;

        private Microsoft.Graphics.Canvas.CanvasRenderTarget trgMarkImage;

        private Microsoft.Graphics.Canvas.CanvasRenderTarget trgMarkImagePrint;

        // 通常のプリント機能扱い：付加情報文字列
        private Microsoft.Graphics.Canvas.Text.CanvasTextLayout markTextLayout;

        private Microsoft.Graphics.Canvas.Text.CanvasTextLayout markTextLayoutForPrint;

        private Microsoft.Graphics.Canvas.CanvasRenderTarget markImageWide;

        private Microsoft.Graphics.Canvas.CanvasRenderTarget markImage;

        private Microsoft.Graphics.Canvas.CanvasRenderTarget markImagePrint;

        private Microsoft.Graphics.Canvas.Geometry.CanvasGeometry markGeometry;

        private Microsoft.Graphics.Canvas.Geometry.CanvasGeometry printMarkGeometry;

        //  グロスサーチ結果表示用画像
        private Microsoft.Graphics.Canvas.CanvasRenderTarget searchMarkImage;

        /// <summary>
        /// Built in a field initializer, so the resource lookup for the font family runs during
        /// construction, before InitializeComponent. The font size is fixed at 14 and is not taken
        /// from resources.
        /// </summary>
        private Microsoft.Graphics.Canvas.Text.CanvasTextFormat scaleFormat = new CanvasTextFormat()
        {
            FontFamily = ResourceLoader.GetForViewIndependentUse().GetString("FontFamily2-Normal_"),
            FontSize = 14,
        };

        private DateTime RecordStartDateTimeRecord;

        private DateTime RecordStartDateTimeReplay;
        /// <summary>
        /// Picks the replay start time only while the display state is Replay, and the record start
        /// time in every other state. ViewModel is a public field that the constructor never
        /// assigns, so it must be set before this property is read or it throws
        /// NullReferenceException.
        /// </summary>
        private DateTime RecordStartDateTime => ViewModel.GUIDisplayState == GUIDisplayStateEnum.Replay ? RecordStartDateTimeReplay : RecordStartDateTimeRecord;

        /// <summary>
        /// プリント機能のためのレコード開始時間
        /// 制約： ViewModelのRecordStartDateTimeとは違い、入れ替えることなく
        /// 値をset　⇢　グラフ日時の向きを持っている帯域のみで使うこと
        /// </summary>
        private DateTime RecStartDateTimeForPrint;

        private long dateTimeOffsetSamplePoints;
        private float gridXdiff; //グリッド横幅
        private long penPt;
        private PrinterFuncStatus prePrtStatus;

        // 記録開始csr同期データ
        // プリンター
        private int    prtRecFileNo;       //報知用csrデータファイル　読み込み中のファイル
        private long   prtReadPos;          //CA4000_1CH_PRINTER_STROKESのreadPos
        private int    prtReadPosInFile;
        private int    prtDataSize;        //ファイルサイズ
        // SSD
        private int    ssdRecFileNo;       //報知用csrデータファイル　読み込み中のファイル
        private long   ssdReadPos;          //CA4000_1CH_SSD_STROKESのreadPos
        private int    ssdReadPosInFile;
        private int    ssdDataSize;        //ファイルサイズ
        // メモリ
        private long recMemReadSampleCnt;        //総サンプル数
        private long recMemReadTrgPos;           //トリガポジション
        private RecDataPointRead prtRecPointDataRead;
        private RecDataPointRead ssdRecPointDataRead;
        private RecDataPointRead memRecPointDataRead;
        private bool frameDrawFlg = false;  // 波形再構築中は、動画の取り込みをしない

        private RecordType printRecType;         // 再レコードプリンターから，グラフ作成のときに解析するレコードタイプを判定する
        private string recFolderPath = string.Empty;
        private SamplingTime prtSamplingTime;
        private SamplingTime ssdSamplingTime;
        private SamplingTime memSamplingTime;

        private long prtRecTotalSampleNum;
        private long ssdRecTotalSampleNum;
        private int prtRecSampleSize;
        private int ssdRecSampleSize;
        private int memRecSampleSize;

        private bool prtFirstDataRead;
        private bool ssdFirstDataRead;

        private long prtStarTtime;
        private long ssdStartTime;
        private long preThumbTime;
        private long prtPreTime;
        private long ssdPreTime;
        private int preRecordInfoUpdateCount;

        /// <summary>
        /// Holds one frame of memory samples at the maximum sample size for every horizontal chart
        /// point, plus 4 more bytes. The array is public, so outside code can read it and write
        /// into it.
        /// </summary>
        public byte[] ChartYTMemoryFrameSampleDataBuffer = new byte[Constant.MemoryRecordMaxOneSampleSaize * Constant.YTChartHztPoint + 4];

        #region replay
        private long replayTime;
        private ulong readSampleCnt;
        private ulong totalreadSampleCnt;
        private RecordType replayPrintRecType;         // 再レコードプリンターから，グラフ作成のときに解析するレコードタイプを判定する

        private LargeDataReadFromRecordData prtYTData;
        private LargeDataReadFromRecordData ssdYTData;
        private LargeDataReadFromRecordData memYTData;
        private float thumbPos;
        private float thumbScale;
        #endregion replay

        private long digiPt;
        private long printTotalDot;
        private bool penWritable;
        private Stopwatch sw = new Stopwatch();
        private long printerStatusCheckTime = 0;

        private long pt;
        private long prtpt;
        private long ssdpt;
        private long mempt;
        private long rept;
        private long ressdpt;
        private long recClosePt;
        private SamplingTimeSelect preSamplingTime = SamplingTimeSelect.EXTERNALPRT;

        // プリント機能用
        private object renderLock = new object();
        private object frameRenderLock = new object();
        private bool frameRenderStatus = false;
        private object printLock = new object();

        //  サンプリング開始Noと停止Noによる取り込みサンプル判定用
        private int    prtStartNum;
        private int    prtStopNum;
        private int    ssdStartNum;
        private int    ssdStopNum;
        private int    memStartNum;
        private int    memStopNum;
        /// <summary>
        /// These start at -1 rather than 0, so at startup each one differs from the zero default of
        /// its matching current start or stop number.
        /// </summary>
        private int    preMemoryStartNum = -1;
        private int    preMemoryStopNum = -1;
        private int    preSSDStartNum = -1;
        private int    preSSDStopNum = -1;
        private int    prePrinterStartNum = -1;
        private int    prePrinterStopNum = -1;
        /// <summary>
        /// All three sources begin in the CollectStop state, before any sampling data is seen.
        /// </summary>
        private SamplingDataCollectingStatus prtStopFlg = SamplingDataCollectingStatus.CollectStop;
        private SamplingDataCollectingStatus ssdStopFlg = SamplingDataCollectingStatus.CollectStop;
        private SamplingDataCollectingStatus memStopFlg = SamplingDataCollectingStatus.CollectStop;
        private ulong prtStartTimeSec;
        private ulong prtStartTimeNSec;
        private ulong memStartTimeSec;
        private ulong memStartTimeNSec;

        private int preDataTranferDataCount;
        private bool pauseButton;
        private PrintKeyStatusEnum printKeyStatus;
        private int stopFlg;
        private int Axel_ssd;
        private ulong preCt_ssd;
        private int axel_pt;
        private ulong preCt_pt;
        private int axel_mem;
        private ulong preCt_mem;
        private bool pflg = false;

        /// <summary>
        /// Each Matrix3x2(1, 0, 0, 1, 0, 0) is the identity: scale 1 on both axes and no
        /// translation. Every source has its own Current, Pre and Move matrix, so a pan or zoom on
        /// one source leaves the others unchanged.
        /// </summary>
        private Matrix3x2 prtCurrentMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 prtPreMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 prtMoveMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 ssdCurrentMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 ssdPreMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 ssdMoveMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 memCurrentMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 memPreMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 memMoveMx = new Matrix3x2(1, 0, 0, 1, 0, 0);

        /// <summary>
        /// These are the Replay counterparts of the matrices above, also starting at identity, so
        /// replay transforms never disturb the live-view ones.
        /// </summary>
        private Matrix3x2 prtCurrentMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 prtPreMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 prtMoveMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 ssdCurrentMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 ssdPreMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 ssdMoveMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 memCurrentMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 memPreMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 memMoveMxReplay = new Matrix3x2(1, 0, 0, 1, 0, 0);

        private float tx;
        private float ty;
        private long totalSampleCount;
        private long printTotalSampleCount;
        private long printStartSamplePos;
        private long sendTotalSampleCount;
        private PrintKeyStatusEnum prePrintKey;
        private int cursolUpdateCnt;
        private int initializeSeq;
        private bool firstYTDrawFlg = true; //YTグラフの初回Draw時はSurfaceの塗り替えまで行おうフラグ
        private bool firstYTPrintFlg = true; //プリント時初回出力時はグリッド線を出す
        private bool recPrintSetup;
        private PenRecStatus mtrPrintStatus;
        private PenRecStatus preMtrPrintStatus;
        private RecordStatus ytStatus;
        private RecordStatus preYtStatus;

        private bool recmemStatus = false;
        private ReadMemDataStatusEnum readMemRecDataStatus;
        private long _RecMemViewSamplePos = 0;
        /// <summary>
        /// Setting this always stores the value. Reads are re-requested only in Record display
        /// state with a memory block selected. For example, with MemoryBlockViewNo at 0 or the
        /// state at Replay, only the position changes.
        /// </summary>
        public long RecMemViewSamplePos
        {
            get => _RecMemViewSamplePos;
            set
            {
                _RecMemViewSamplePos = value;
                // When both conditions hold, readMemRecDataStatusYT and readMemRecDataStatus are
                // set to Reserved. The CsrMath and CsrPrt read statuses are left untouched.
                if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Record &&
                    ViewModel.MemoryBlockViewNo > 0)
                {
                    readMemRecDataStatusYT = ReadMemDataStatusEnum.Reserved;
                    readMemRecDataStatus = ReadMemDataStatusEnum.Reserved;
                }
            }
        }
        /// <summary>
        /// These read statuses are public fields, so other code can set them directly without going
        /// through RecMemViewSamplePos.
        /// </summary>
        public ReadMemDataStatusEnum readMemRecDataStatusYT;
        public ReadMemDataStatusEnum readMemRecDataStatusCsrMath;
        public ReadMemDataStatusEnum readMemRecDataStatusCsrPrt;

        private ReplayStatus ytReplayStatus;
        /// <summary>
        /// The timer is created stopped, with its interval set from Constant.YTFrameUpdateInterval
        /// in milliseconds. System.Timers.Timer raises Elapsed on a thread-pool thread, so handlers
        /// on it cannot touch XAML elements without dispatching to the UI thread.
        /// </summary>
        private System.Timers.Timer readMemTimer = new System.Timers.Timer(Constant.YTFrameUpdateInterval); // メモリから読み込むスレッド
        private bool preSaiseiBtn;
        private int changeSheetStatus;
        private int preChangeSheetSettngStatus;
        private int recStartNum;
        private int recStopNum;
        private int preRecStartNum;
        private int preRecStopNum;
        private long frameReadCnt;

        #region gbm object

        /// <summary>
        /// Every buffer manager and sample array starts null. Code that reads them must check for
        /// null or run only after they have been assigned.
        /// </summary>
        private GlobalBufferManagerEx gBMMemoryFrameBuffer = null;
        private GBMSampleDataArray<byte> gBMMemoryFrameSampleData = null;
        private GlobalBufferManagerEx gBMMemoryScrollBuffer = null;
        private GBMSampleDataArray<byte> gBMMemoryScrollSampleData = null;
        private GBMSampleDataArray<byte> gBMMemoryScrollSampleData_tmp = null;
        private GlobalBufferManagerEx gBMSSDFrameBuffer = null;
        private GBMSampleDataArray<byte> gBMSSDFrameSampleData = null;
        private GlobalBufferManagerEx gBMSSDScrollBuffer = null;
        private GBMSampleDataArray<byte> gBMSSDScrollSampleData = null;
        private GBMSampleDataArray<byte> gBMSSDScrollSampleData_tmp = null;
        private GlobalBufferManagerEx gBMPrinterScrollBuffer = null;
        private GBMSampleDataArray<byte> gBMPrinterScrollSampleData = null;
        private GBMSampleDataArray<byte> gBMPrinterScrollSampleData_tmp = null;
        private GBMSampleDataArray<byte> gBMPrinterFrameSampleData = null;
        private GBMSampleDataArray<byte> gBMPrinterPauseSampleData = null;

        private GBMSampleDataArray<byte> gBMSSDPauseSampleData = null;
        private GBMSampleDataArray<byte> gBMMemoryPauseSampleData = null;
        private GlobalBufferManagerEx gBMStatusBuffer = null;
        private GBMSampleDataArray<int> gBMStatusSampleData = null;
        private GlobalBufferManagerEx gBMMemStatusBuffer = null;
        private GBMSampleDataArray<long> gBMMemStatusSampleData = null;

        #endregion gbm object

        /// <summary>
        /// A default stroke style is created once per instance, before any CanvasDevice exists.
        /// CanvasStrokeStyle is not tied to a device.
        /// </summary>
        private Microsoft.Graphics.Canvas.Geometry.CanvasStrokeStyle strokeStyle = new CanvasStrokeStyle();
        private YTCursorManager.CursorMoveMode preCursorButton { get; set; }
        private YTCursorManager CursorManagerMonitor = null;
        private YTCursorManager CursorManagerReplay = null;

        private bool preCursorA_Btn = false;
        private bool preCursorB_Btn = false;
        private bool preCursorAB_Btn = false;

        public MainPageViewModel ViewModel;
        /// <summary>
        /// This property recasts DataContext on every read and returns null when DataContext is not
        /// a MainPageViewModel. The public ViewModel field is set separately, so the two can refer
        /// to different objects.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        private bool prePauseButtonIsChecked { get; set; }

        private bool pauseDrawInitFlg = false;

        private long prtViewSamplePos = 0;
        private long ssdViewSamplePos = 0;
        private long memViewSamplePos = 0;
        private bool pauseDrawInitFlgReplay = false;
        private bool pauseDrawing = false;
        private long prtViewSamplePosReplay = 0;
        private long ssdViewSamplePosReplay = 0;
        private long memViewSamplePosReplay = 0;

        private long prtViewSamplePosPrint = 0;
        private long ssdViewSamplePosPrint = 0;
        private long memViewSamplePosPrint = 0;

        private bool memUpdateFlg;
        private int preRecordBlock;

        private bool reducing;
        private bool cancelReducing = false;
        private ulong displayStartPoint;
        private int displaySampleSize;
        private int originalSampleSize;
        private SampleDataType displayDataType;
        private int readSampleCntForReduce;
        private int readDataStartCount;
        /// <summary>
        /// Starts at Constant.YTChartHztPoint, the count of horizontal chart points, rather than at
        /// 0.
        /// </summary>
        private long displayPos = Constant.YTChartHztPoint;
        private int reduceCnt;
        private int pos;

        private bool reducingUpdateDataCountEnable = false;
        private bool reduceDataStatusEnable = false;
        #region reduce
        private int viewDisplayYDen = 1;
        private int[] overFlg = new int[2];
        /// <summary>
        /// One entry per chart wave, indexed the same way as zeroPos and the per-wave geometry
        /// arrays below.
        /// </summary>
        private float[] lastamp = new float[Constant.YTChartWaveNum];
        float preAmp;

        /// <summary>
        /// Each entry is a pair of floats named minAmpPos and maxAmpPos. Both lists start empty.
        /// </summary>
        private List<(float minAmpPos, float maxAmpPos)> rangeList = new List<(float minAmpPos, float maxAmpPos)>();
        #endregion

        private List<(float minAmpPos, float maxAmpPos)> viewList = new List<(float minAmpPos, float maxAmpPos)>();
        private Matrix3x2 originalMx;
        private int tcnt = 1;
        private Matrix3x2 moveMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private List<PointerPoint> toutchPoint = new List<PointerPoint>();
        private float sx = 1.0f;
        private float sy = 1.0f;

        private bool sxEnablFlg;
        private bool syEnableFlg;
        private float chMarkPosY;
        private float chMarkPosX;
        private int chMarkIndex;
        private int chMarkCount;
        private bool chMarkPrinting = false;
        #region print
        private byte[] printbuf = new byte[216];

        /// <summary>
        /// imagebuf and subimagebuf are 110,592,000 bytes each and writebuf is 34,560,000 bytes,
        /// which is about 255 MB per control instance. All of it is allocated at construction, even
        /// if printing never runs.
        /// </summary>
        byte[] imagebuf = new byte[110592000];

        byte[] subimagebuf = new byte[110592000];

        byte[] writebuf = new byte[34560000];
        #endregion print

        private bool mouseBtnState;
        private PointerPoint preMousePoint;
        private bool cursorDrag = false;
        private int nextInitReplayYTChartDen = 0;
        private int nextInitReplayYTChartNum = 0;

        private long newPrtPos;
        private long newSSDPos;
        private long newMemPos;
        private bool noChangeViewPos;

        /// <summary>
        /// The array has Constant.SheetCount slots and is filled elsewhere. pauseSheet holds a
        /// single sheet on its own.
        /// </summary>
        private Sheet[] pauseSheetArray = new Sheet[Constant.SheetCount];
        private Sheet pauseSheet;
        private MonitorGBMTypeEnum pausePrtGBMType;
        private MonitorGBMTypeEnum pauseSsdGBMType;
        private MonitorGBMTypeEnum pauseMemGBMType;
        private MonitorActiveChTypeEnum pausePrtChType;
        private MonitorActiveChTypeEnum pauseSsdChType;
        private MonitorActiveChTypeEnum pauseMemChType;
        private uint monitorPrtReadCnt = 0;
        private uint monitorSsdReadCnt = 0;
        private uint monitorMemReadCnt = 0;
        private uint pausePrtReadCnt = 0;
        private uint pauseSsdReadCnt = 0;
        private uint pauseMemReadCnt = 0;
        private int pausePrtSampleSize;
        private int pauseSsdSampleSize;
        private int pauseMemSampleSize;
        private long pausePrtSamplingTimeNs;
        private long pauseSsdSamplingTimeNs;
        private long pauseMemSamplingTimeNs;
        private uint readCntForFrame = 0;
        private long yAxisPt = 0;
        /// <summary>
        /// One value per chart wave, with the same length as lastamp and the pause geometry arrays.
        /// </summary>
        private float[] zeroPos = new float[Constant.YTChartWaveNum];
        private bool frameUpdateFlg = true;
        private bool memBlockUpdateFlg = false;

        private double trgUpper;
        private double trgLower;

        private Matrix3x2 displayMx;

        private bool recordStartFlg;
        private bool recordEndFlg;
        private bool chBtnChecked;
        private bool ChartReDrawFlg;
        private int yAxsisSelectedSlotNo = -1;
        private int yAxsisSelectedChNo = -1;

        private GUIDisplayStateEnum gUIDisplayState;
        private GUIDisplayStateEnum preGUIDisplayState;

        private SampleDataSend.DataStruct dataSendPrinterData;
        private SampleDataSend.DataStruct dataSendSsdData;

        /// <summary>
        /// Readonly and anchored at 0,0, it spans the full chart width and height given by the
        /// constants.
        /// </summary>
        private readonly Rect chartRect = new Rect(0, 0, Constant.YTChartWidth, Constant.YTChartHeight);

        private bool mFGGetRecordStart = false;
        private short preStatus = 0;
        private bool firstStatus = false;
        /// <summary>
        /// Starts null and is pointed at FirstGetStatus in the constructor. Callers must invoke it
        /// only after construction, or they hit a null delegate.
        /// </summary>
        private Action<byte[], int> _oneTimeGetStatus = null;

        private byte[] readBuf = new byte[146 * Constant.YTChartHztPoint];

        /// <summary>
        /// Four parallel arrays hold one geometry per wave, each with its over variant. The Print
        /// versions are kept apart from the on-screen ones so print output does not depend on what
        /// is displayed.
        /// </summary>
        private CanvasGeometry[] PauseYTGeometries = new CanvasGeometry[Constant.YTChartWaveNum];
        private CanvasGeometry[] PauseYToverGeometries = new CanvasGeometry[Constant.YTChartWaveNum];
        private CanvasGeometry[] PrintPauseYTGeometries = new CanvasGeometry[Constant.YTChartWaveNum];
        private CanvasGeometry[] PrintPauseYToverGeometries = new CanvasGeometry[Constant.YTChartWaveNum];
        private CanvasGeometry gridGeometry;
        private CanvasSolidColorBrush gridLineBrush;
        private CanvasImageBrush ytBackgroundBrush;
        private CanvasImageBrush waveFillBrush;
        private CanvasTextFormat scaleTextFormat = new CanvasTextFormat();
        private CanvasTextFormat scaleTextFormatY = new CanvasTextFormat();
        private CanvasTextFormat graphScaleNameFormat = new CanvasTextFormat();
        private CanvasTextFormat printScaleFormat = new CanvasTextFormat();
        private CanvasTextLayout prtTrgLayout;
        private CanvasTextLayout ytReducingTextLayout;
        private CanvasImageBrush PrintBackBrush = null;
        private CanvasCachedGeometry penGeometry;
        private CanvasDevice device;
        private CanvasRenderTarget ytCurrentChart;
        private CanvasRenderTarget ytgridCanvas;
        private CanvasRenderTarget ytTmpChart;
        private CanvasRenderTarget ytTmpFrameChart;
        private CanvasRenderTarget ytTmpChartSub;
        private CanvasRenderTarget printTmpCanvas;
        private CanvasRenderTarget printGridCanvas;
        private CanvasRenderTarget printCanvas;
        private CanvasRenderTarget penPositonCanvas;
        private CanvasRenderTarget ytGridEnableCanvas;
        private CanvasRenderTarget PrintPauseCanvas;
        private CanvasRenderTarget ytCurrentSurface;

        private long printYtXpos;
        private long ytXPos;
        private long sendPrtYTXpos;

        private bool extStartFlg;
        private bool extStopFlg;

        private bool recStartFlg;

        private bool recStopFlg;
        private int printSheetNo;
        private long recSampleCount;
        private long recFinishTimeCount = -1; // プリント時。csr読み込み中、終了時間がチャートの最後のサンプルより前に来た時間を保持する。
        private bool mfgRecStartFlg;
        private int preRecInfoUpdateCount;

        #region Pause機能用バッファ

        /// <summary>
        /// 読み込み用バッファ 
        /// AD+CSR 最大値でバッファサイズを確保する
        /// 実際に格納されるサイズはポーズデータのサイズにより異なる
        /// </summary>
        private byte[] readData = new byte[290 * Constant.YTChartHztPoint * 2];
        /// <summary>
        /// プリント用バッファ 
        /// AD+CSR 最大値でバッファサイズを確保する
        /// プリント機能で参照するバッファなのでデータが更新されないようにする
        /// 実際に格納されるサイズはポーズデータのサイズにより異なる
        /// </summary>
        private byte[] printData = new byte[290 * Constant.YTChartHztPoint * 2];
        /// <summary>
        /// 書き込みバッファ
        /// AD+CSR 最大値でバッファサイズを確保する
        /// 実際に格納されるサイズはポーズデータのサイズにより異なる
        /// </summary>
        private byte[] ssdData = new byte[290 * Constant.YTChartHztPoint * 2];
        /// <summary>
        /// 書き込みバッファ
        /// AD+CSR 最大値でバッファサイズを確保する
        /// 実際に格納されるサイズはポーズデータのサイズにより異なる
        /// </summary>
        private byte[] memData = new byte[290 * Constant.YTChartHztPoint * 2];
        /// <summary>
        /// Abbrモード解除後の読み出し用バッファ
        /// AD+CSR 最大値でバッファサイズを確保する
        /// 実際に格納されるサイズはポーズデータのサイズにより異なる
        /// </summary>
        private byte[] reReadData = new byte[290 * Constant.YTChartHztPoint * 2];

        /// <summary>
        /// ポーズ中の表示用ポーズデータ
        /// </summary>
        private byte[] pauseData = new byte[290 * Constant.YTChartHztPoint * 100];
        /// <summary>
        /// The ring buffer's capacity is three times readBuf's length, since both use the same
        /// per-point factor times Constant.YTChartHztPoint.
        /// </summary>
        private RingBuffer<byte> pauseDataReplay = new RingBuffer<byte>(146 * Constant.YTChartHztPoint * 3);

        /// <summary>
        /// Each source gets its own replay chart object. viewReplayYTCHart is repointed to one of
        /// them, starting with prt in the constructor.
        /// </summary>
        private ReplayYTChartData prtReplayYTChart = new ReplayYTChartData();
        private ReplayYTChartData ssdReplayYTChart = new ReplayYTChartData();
        private ReplayYTChartData memReplayYTChart = new ReplayYTChartData();

        private ReplayYTChartData viewReplayYTCHart = new ReplayYTChartData();

        #endregion Pause機能用バッファ

        #region プリント機能
        CanvasImageBrush imageBrush;
        #endregion

        /// <summary>
        /// Order matters here: InitializeComponent must load the XAML before ConnectChart can find
        /// named elements by name. The default view choices below depend on the prt fields already
        /// being initialized.
        /// </summary>
        public UctlYt()
        {
            InitializeComponent();
            ConnectChart();
            // Matrix3x2 is a value type, so these assignments copy the prt matrices. Later changes
            // to currentMx, preMx or moveMx do not flow back into prtCurrentMx, prtPreMx or
            // prtMoveMx.
            currentMx = prtCurrentMx;
            preMx = prtPreMx;
            moveMx = prtMoveMx;
            // The live view starts on the prt replay chart. The object created for
            // viewReplayYTCHart's initializer is replaced here.
            viewReplayYTCHart = prtReplayYTChart;
            // This arms the one-shot status capture. The first call through _oneTimeGetStatus
            // records preStatus, and every later call does nothing.
            _oneTimeGetStatus = FirstGetStatus;
        }

        // InitializeComponent (the XAML compiler's on Windows, tools/XamlCodeGen's here; UctlYt.ManipulationMoveAndSocketData.Generated.cs
        // is out of the build) only loads UctlYt.xaml. As in UctlXy4, the named elements are looked up and
        // their handlers hooked here, in code, so UctlYt.xaml carries no event attributes.
        private void ConnectChart()
        {
            // FindName returns object, so each cast throws InvalidCastException if the element has
            // another type. A name absent from the XAML gives null, and the += lines below then
            // throw NullReferenceException.
            B_CanvasControl = (CanvasControl)FindName(nameof(B_CanvasControl));
            canvasReplay = (CanvasControl)FindName(nameof(canvasReplay));
            ChartYT = (CanvasAnimatedControl)FindName(nameof(ChartYT));
            CursorValuePanel = (UctlCursorValuePanel)FindName(nameof(CursorValuePanel));
            // Only the handlers below are attached. canvasReplay and CursorValuePanel are looked
            // up but get no handlers here. Calling ConnectChart a second time would subscribe
            // every handler twice.
            B_CanvasControl.CreateResources += B_CanvasControl_CreateResources;
            // CanvasAnimatedControl raises Update and Draw on its own game-loop thread, not the UI
            // thread. Work in these handlers that touches XAML elements or view-model bindings
            // must be marshalled back to the UI thread.
            ChartYT.Update += ChartYT_Update;
            ChartYT.Draw += ChartYT_Draw;
            // Pointer, wheel and manipulation events come from the XAML element and fire on the UI
            // thread, so they can run at the same time as the game-loop Update and Draw.
            ChartYT.PointerEntered += ChartYT_PointerEntered;
            ChartYT.PointerExited += ChartYT_PointerExited;
            ChartYT.PointerPressed += ChartYT_PointerPressed;
            ChartYT.PointerMoved += ChartYT_PointerMoved;
            ChartYT.PointerReleased += ChartYT_PointerReleased;
            ChartYT.PointerWheelChanged += ChartYT_PointerWheelChanged;
            ChartYT.ManipulationDelta += ChartYT_ManipulationDelta;
        }

        /// <summary>
        /// Reads the status byte two positions before the end of the sample. For example, with
        /// sampleSize 10 it reads sampleData[8]. sampleSize must be at least 2 and no larger than
        /// the array, or indexing throws.
        /// </summary>
        private void FirstGetStatus(byte[] sampleData, int sampleSize)
        {
            preStatus = sampleData[sampleSize - 2];
            // Swapping in an empty lambda makes this capture happen only once per control
            // instance. It stays that way until something reassigns _oneTimeGetStatus.
            _oneTimeGetStatus = (_, __) => { };
        }

        #region プロパティ
        private PrinterFuncStatus printerStatus;
        private PrinterFuncStatus prePrinterStatus;

        private SamplingTimeSelect prePrtSamplingTime;
        private SamplingTimeSelect preSsdSamplingTime;
        private SamplingTimeSelect preMemSamplingTime;
        /// <summary>
        /// Starts Collapsed, so this stored value differs from any non-collapsed visibility seen at
        /// first.
        /// </summary>
        private Windows.UI.Xaml.Visibility preVisibilityYt = Visibility.Collapsed;

        private RA3100RecordParameter.SampleDataType preSsdDataType;
        private bool preMonitorTrigSyncActive = false;

        private Status preRecordStatus = Status.Monitoring;

        private CanvasControl brushResource;

        /// <summary>
        /// An identity matrix: no scale change and no offset on the Y axis until it is reassigned.
        /// </summary>
        private Matrix3x2 yAxisMx = new Matrix3x2(1, 0, 0, 1, 0, 0);
        #endregion
    }
}
