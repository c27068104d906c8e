/*
 * Keeps two parallel sets of FFT view state: one for playback (Mode 0) and one shared by
 * monitoring and recording (Modes 1 and 2). Routed properties read or write whichever set the
 * current Mode selects. Each set holds two FFT settings, a cursor manager, pause and measure
 * flags, thumbnail sampling counters, and move/pre/current Matrix3x2 triplets for the whole chart
 * and for each of the two charts. Assigning Mode runs the mode-update calls, may refresh channels
 * or clear the recording buffer, then raises notifications so bindings re-read the routed
 * properties. The Frame* methods take a move/pre/current triplet plus a gesture or wheel delta and
 * return the adjusted triplet, with zoom clamped between 1 and a limit and the zoomed content kept
 * covering the chart.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.System.Threading;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Imaging;
using Omniace.ViewModels;
using UwpGBM;
using Prism.Mvvm;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System.Runtime;

namespace Omniace.Models
{
    partial class FFTAnalyzeRange
    {
        /// <summary>
        /// 解析対象開始時刻（Saisei では遅延補正済み）
        /// </summary>
        public DateTime StartTime;
        /// <summary>
        /// 解析対象終了時刻（Saisei では遅延補正済み）
        /// </summary>
        public DateTime EndTime;
        public bool AxisExpansion1;
        public bool AxisExpansion2;
    }
    public partial class FFT : BindableBase
    {
        public CoreDispatcher Dispatcher { get; set; }
        private DateTime ct;                // 処理時間計測用カレント時刻
        private DateTime pt;                // 処理時間計測用前回時刻
        private object lockobject = new object();
        private int timeout = 50;
        private byte[] readdata = new byte[1440000];            // 解析バッファ
        long monitorSamplingTimeNs;
        private SamplingData samplingData;
        private int samplingDataSize;

        private GlobalBufferManagerEx gBMFFTBuffer;
        private GBMSampleDataArray<byte> gBMFFTSampleDataArray;

        private ThreadPoolTimer _updateTimer;
        private ThreadPoolTimer _updateTimerSaisei;
        private bool ack = false;

        /// <summary>
        /// Ring of analysed time ranges for monitoring and recording, with its own Top/Bottom index
        /// pair. PauseFlagMonitor copies it into AnalyzeRangeRingBufferForKirokuPause.
        /// </summary>
        private FFTAnalyzeRange[] AnalyzeRangeRingBuffer;       // AnalyzeRange for Monitoring
        private int analyzeRangeRingBufferTopIndex = 0; // AnalyzeRange for Monitoring
        private int analyzeRangeRingBufferBottomIndex = 0;      // AnalyzeRange for Monitoring

        /// <summary>
        /// Snapshot of AnalyzeRangeRingBuffer taken when monitoring is paused in Mode 2.
        /// Array.CopyTo copies references for class elements, so the snapshot shares its
        /// FFTAnalyzeRange objects with the live ring.
        /// </summary>
        private FFTAnalyzeRange[] AnalyzeRangeRingBufferForKirokuPause;
        private int TmpanalyzeRangeRingBufferTopIndex =0;
        private int TmpanalyzeRangeRingBufferBottomIndex =0;
        /// <summary>
        /// Playback ring. IsCsvOutputPossible reports true only once this array exists and its slot
        /// 0 holds a range.
        /// </summary>
        private FFTAnalyzeRange[] AnalyzeRangeRingBufferSaisei; // AnalyzeRange for Playback
        private int analyzeRangeRingBufferTopIndexSaisei = 0; // AnalyzeRange for Playback
        private int analyzeRangeRingBufferBottomIndexSaisei = 0;        // AnalyzeRange for Playback

        private MainPageViewModel mainVM;

        /// <summary>
        /// Mode before the latest Mode assignment. The Mode setter stores it first and compares it
        /// with the new value to choose the follow-up work. Starts at 1, like _Mode.
        /// </summary>
        private int pre = 1;
        /// <summary>
        /// Starts in Monitoring (1); see Mode for the meaning of 0, 1 and 2.
        /// </summary>
        private int _Mode = 1;
        private bool _MeasureActiveMonitor = true;
        private bool _PauseFlagMonitor = false;
        private bool _IsEbabledCenterToCursor;
        private bool _IsEbabledCursorToCenter;
        private bool _IsEbabledCursorSelect;
        private bool _IsEbabledCursorTartget;

        /// <summary>
        /// These counters come in Record/Replay pairs. PreThumbnailViewSamplingCount uses the
        /// Replay field in Mode 0 and the Record field in Modes 1 and 2. The Mode setter preserves
        /// _preThumbnailCurrentSamplingCountForRecord across ClearData(2).
        /// </summary>
        private UInt64 _TmpThumbnailCurrentSamplingCountForRecord = 0;
        private UInt64 _TmpThumbnailCurrentSamplingCountForReplay = 0;
        private UInt64 _preThumbnailCurrentSamplingCountForRecord = 0;
        private UInt64 _preThumbnailCurrentSamplingCountForReplay = 0;
        private UInt64 _preThumbnailViewSamplingCountForRecord = 0;
        private UInt64 _preThumbnailViewSamplingCountForReplay = 0;

        /// <summary>
        /// Measure flag for the Comp settings; InitializeCompData sets it to true. It does not
        /// depend on Mode.
        /// </summary>
        public bool MeasureActiveComp;

        /// <summary>
        /// Monitoring/Recordingモード選択。
        /// 0: Playback(Saisei)、1: Monitoring(Standalone)、2: Record
        /// </summary>
        public int Mode
        {
            // The getter reads the field directly, so inside the setter Mode already returns the
            // new value once _Mode has been assigned.
            get => _Mode;
            set
            {
                // The old mode is captured before it is overwritten, so the branches below can
                // test the transition pre → Mode. There is no equality check: assigning the
                // current value reruns the update calls and every notification.
                pre = _Mode;
                _Mode = value;
                // UpdateSettingMode and UpdateChartMode run on every assignment, before the
                // transition-specific work below.
                UpdateSettingMode();
                UpdateChartMode();
                if (pre == 2 && Mode == 1)
                {
                    //初めからsetできない場合エラーになる
                }else if (Mode == 0 || (pre == 0 && Mode == 1))
                {
                    // Reached when entering playback from any mode, or when going from playback
                    // back to monitoring. For example, 1→0 and 2→0 both land here. 1→2 matches no
                    // branch and only gets the update calls and notifications.
                    UpdateCh();
                }else
                if (pre == 0 && Mode == 2)
                {
                    UpdateCh();
                    // The record-side count is saved before ClearData(2) so that it survives the
                    // clear and can be written back right after.
                    UInt64 tem1 = _preThumbnailCurrentSamplingCountForRecord;
                    ClearData(2);     //先に解析バッファをクリアする
                    _preThumbnailCurrentSamplingCountForRecord = tem1;      //ClearDataで_preThumbnailCurrentSamplingCountForRecordが0になるのでdataから復元する。
                }
                // The mode-routed properties raise nothing themselves, so these five notifications
                // are what switch bindings to the other state set. FftMx, FftMx1, FftMx2 and
                // PauseFlag are not re-announced here.
                RaisePropertyChanged("Mode");
                RaisePropertyChanged("FftSetting1");
                RaisePropertyChanged("FftSetting2");
                RaisePropertyChanged("CursorManager");
                RaisePropertyChanged("MeasureActive");
            }
        }

        public MainPageViewModel.MeasureStateEnum MeasureState { get; set; }

        public bool MeasureActive
        {
            get
            {
                // Mode 0 reads the playback flag; Modes 1 and 2 share the monitoring flag.
                if (Mode == 0)
                {
                    return MeasureActiveSaisei;
                }
                else
                {
                    return MeasureActiveMonitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    MeasureActiveSaisei = value;
                }
                else
                {
                    MeasureActiveMonitor = value;
                }
                // Raised on both sides because MeasureActiveSaisei is an auto-property that
                // notifies nothing on its own. The monitoring path additionally raises
                // MeasureActiveMonitor through SetProperty.
                RaisePropertyChanged("MeasureActive");
            }
        }

        public bool MeasureActiveMonitor
        {
            get => _MeasureActiveMonitor;
            set
            {
                // Prism's SetProperty raises MeasureActiveMonitor only when the value actually
                // changes.
                SetProperty(ref _MeasureActiveMonitor, value, "MeasureActiveMonitor");
            }
        }

        /// <summary>
        /// Playback starts with measurement active.
        /// </summary>
        public bool MeasureActiveSaisei { get; set; } = true;

        public bool PauseFlag
        {
            // Routed the same way as MeasureActive, but the setter raises no PropertyChanged. The
            // side effects come from the target property's setter.
            get
            {
                if (Mode == 0)
                {
                    return PauseFlagSaisei;
                }
                else
                {
                    return PauseFlagMonitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    // The playback side only refreshes the cursor commands; the charts are not
                    // told about this flag.
                    PauseFlagSaisei = value;
                }
                else
                {
                    PauseFlagMonitor = value;
                }
           }
        }

        public bool PauseFlagMonitor
        {
            get => _PauseFlagMonitor;
            set
            {
                // Chart1 and Chart2 must be assigned before this setter runs, since the flag is
                // pushed to both charts unconditionally.
                _PauseFlagMonitor = value;
                Chart1.PauseFlagMonitor = value;
                Chart2.PauseFlagMonitor = value;
                //PauseFlag in Chart
                if (_PauseFlagMonitor && Mode == 2)
                {
                    // Pausing while recording (Mode 2) snapshots the monitoring ring.
                    // InitializeTmpAnalyzeRangeRingBuffer runs first, then CopyTo, which throws if
                    // the snapshot array is null or shorter than the source. The ?. skips the copy
                    // when the monitoring ring was never allocated. Resuming, or pausing in Mode
                    // 1, takes no snapshot.
                    InitializeTmpAnalyzeRangeRingBuffer();
                    AnalyzeRangeRingBuffer?.CopyTo(AnalyzeRangeRingBufferForKirokuPause, 0);
                }
                // All four cursor commands are re-evaluated on every assignment, pause or resume,
                // so their IsEbabled* bindings follow the pause state.
                UpdateCenterToCursorEnabled();
                UpdateCursorToCenterEnabled();
                UpdateCursorSelectEnabled();
                UpdateCursorTartgetEnabled();
            }
        }

        /// <summary>
        /// Playback starts paused.
        /// </summary>
        private bool _PauseFlagSaisei = true;
        public bool PauseFlagSaisei
        {
            get => _PauseFlagSaisei;
            set
            {
                _PauseFlagSaisei = value;
                UpdateCenterToCursorEnabled();
                UpdateCursorToCenterEnabled();
                UpdateCursorSelectEnabled();
                UpdateCursorTartgetEnabled();
            }
        }

        public FFTSetting FftSetting1
        {
            // Routed by Mode with no notification here; the Mode setter raises FftSetting1 and
            // FftSetting2 when the side changes.
            get
            {
                if (Mode == 0)
                {
                    return FftSetting1Saisei;
                }
                else
                {
                    return FftSetting1Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    FftSetting1Saisei = value;
                }
                else
                {
                    FftSetting1Monitor = value;
                }
            }
        }

        public FFTSetting FftSetting2
        {
            get
            {
                if (Mode == 0)
                {
                    return FftSetting2Saisei;
                }
                else
                {
                    return FftSetting2Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    FftSetting2Saisei = value;
                }
                else
                {
                    FftSetting2Monitor = value;
                }
            }
        }

        /// <summary>
        /// Each side owns separate settings objects, tagged with its mode (1 for monitoring, 0 for
        /// playback), so editing one side's settings leaves the other side's objects untouched.
        /// </summary>
        public FFTSetting FftSetting1Monitor { get; set; } = new FFTSetting() { Mode = 1 };
        public FFTSetting FftSetting2Monitor { get; set; } = new FFTSetting() { Mode = 1 };

        private FFTSetting _FftSetting1Saisei = new FFTSetting() { Mode = 0 };
        public FFTSetting FftSetting1Saisei
        {
            get => _FftSetting1Saisei;
            set
            {
                SetProperty(ref _FftSetting1Saisei, value, "FftSetting1Saisei");
            }
        }

        private FFTSetting _FftSetting2Saisei = new FFTSetting() { Mode = 0 };
        public FFTSetting FftSetting2Saisei
        {
            get => _FftSetting2Saisei;
            set
            {
                SetProperty(ref _FftSetting2Saisei, value, "FftSetting2Saisei");
            }
        }


        /// <summary>
        /// 測定結果をチャートに描画するクラス
        /// </summary>
        public FftChart Chart1 { get; set; }
        public FftChart Chart2 { get; set; }

        /// <summary>
        /// One analyzer per chart on each side, created once and not switched by Mode here.
        /// </summary>
        public FftAnalyzer Analizer1Monitor { get; set; } = new FftAnalyzer();
        public FftAnalyzer Analizer2Monitor { get; set; } = new FftAnalyzer();
        public FftAnalyzer Analizer1Saisei { get; set; } = new FftAnalyzer();
        public FftAnalyzer Analizer2Saisei { get; set; } = new FftAnalyzer();

        /// <summary>
        /// チャート上に表示するカーソル
        /// </summary>
        public FftCursorManager CursorManager {
            // Routed by Mode; the Mode setter raises CursorManager so bindings pick up the other
            // side's manager.
            get
            {
                if (Mode == 0)
                {
                    return CursorManagerSaisei;
                }
                else
                {
                    return CursorManagerMonitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    CursorManagerSaisei = value;
                }
                else
                {
                    CursorManagerMonitor = value;
                }
            }
        }

        /// <summary>
        /// 移動モード: Chart, chart1, chart2 単位のどれを移動するかのモード
        /// </summary>
        public FftCursorManager.CursorMoveMode CursorMoveMode
        {
            // Read-only and delegated to the selected manager's MoveMode; nothing in this class
            // raises a change for it.
            get
            {
                if (Mode==0)
                {
                    return CursorManagerSaisei.MoveMode;
                }else
                {
                    return CursorManagerMonitor.MoveMode;
                }
            }
        }

        public FftCursorManager.CursorMoveMode CursorMoveModeMonitor
        {
            // Unlike CursorMoveMode, this variant and the Saisei one read a fixed manager
            // regardless of Mode.
            get
            {
                return CursorManagerMonitor.MoveMode;
            }
        }

        public FftCursorManager.CursorMoveMode CursorMoveModeSaisei
        {
            get
            {
                return CursorManagerSaisei.MoveMode;
            }
        }

        /// <summary>
        /// Enable flags for the four cursor commands. The pause setters refresh them through the
        /// Update*Enabled calls, and SetProperty notifies only on an actual change.
        /// </summary>
        public bool IsEbabledCenterToCursor
        {
            get => _IsEbabledCenterToCursor;
            set
            {
                SetProperty(ref _IsEbabledCenterToCursor, value, "IsEbabledCenterToCursor");
            }
        }

        public bool IsEbabledCursorToCenter
        {
            get => _IsEbabledCursorToCenter;
            set
            {
                SetProperty(ref _IsEbabledCursorToCenter, value, "IsEbabledCursorToCenter");
            }
        }

        public bool IsEbabledCursorSelect
        {
            get => _IsEbabledCursorSelect;
            set
            {
                SetProperty(ref _IsEbabledCursorSelect, value, "IsEbabledCursorSelect");
            }
        }

        public bool IsEbabledCursorTartget
        {
            get => _IsEbabledCursorTartget;
            set
            {
                SetProperty(ref _IsEbabledCursorTartget, value, "IsEbabledCursorTartget");
            }
        }

        /// <summary>
        /// Auto-property without notification; a replaced manager reaches bindings only through the
        /// CursorManager notification raised by the Mode setter.
        /// </summary>
        public FftCursorManager CursorManagerMonitor { get; set; } = new FftCursorManager();

        /// <summary>
        /// チャート上に表示するカーソル・Saisei用
        /// </summary>
        public FftCursorManager CursorManagerSaisei { get; set; } = new FftCursorManager();

        /// <summary>
        /// Recordingの記録データ
        /// </summary>
        public RecordData RecordDataFileForRecord { get; set; }

        /// <summary>
        /// Saiseiに選択された記録データ
        /// </summary>
        public RecordData RecordDataFileForReplay { get; set; }

        /// <summary>
        /// Recordingの記録データフォルダパス
        /// </summary>
        public string RecordDataFolderPathForRecord { get; set; }

        /// <summary>
        /// Saiseiに選択された記録データフォルダパス
        /// </summary>
        public string RecordDataFolderPathForReplay { get; set; }

        public UInt64 ThumbnailViewSamplingCount                     // Dataの総数（すべての記録を踏まえて/ThumbnailViewIntervalの値　Viewの総数)
        {
            // Reads the count from mainVM, so mainVM must be assigned before this getter is used.
            // Mode 0 takes the playback count; Modes 1 and 2 take the monitoring count.
            get
            {
                if (Mode == 0)
                {
                    return (UInt64)mainVM.ThumbnailSSDFftSamplingCountSaisei;
                }
                else
                {
                    return (UInt64)mainVM.ThumbnailSSDFftSamplingCountMonitor;
                }
            }
        }

        private UInt64 PreThumbnailViewSamplingCount
        {
            // Mode 0 maps to the Replay field, while Modes 1 and 2 both map to the Record field,
            // so monitoring and recording share one stored value.
            get
            {
                if (Mode == 0)
                {
                    return _preThumbnailViewSamplingCountForReplay;
                }
                else
                {
                    return _preThumbnailViewSamplingCountForRecord;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    _preThumbnailViewSamplingCountForReplay = value;
                }
                else
                {
                    _preThumbnailViewSamplingCountForRecord = value;
                }
            }
        }

        /// <summary>
        /// All transforms start as identity (scale 1, no translation). Each side has one for the
        /// whole chart and one each for chart 1 and chart 2. The routed FftMx, FftMx1 and FftMx2
        /// setters raise their own names.
        /// </summary>
        public Matrix3x2 FftMxMonitor { get; set; } = new Matrix3x2(1, 0, 0, 1, 0, 0);
        public Matrix3x2 FftMx1Monitor { get; set; } = new Matrix3x2(1, 0, 0, 1, 0, 0);
        public Matrix3x2 FftMx2Monitor { get; set; } = new Matrix3x2(1, 0, 0, 1, 0, 0);
        public Matrix3x2 FftMxSaisei { get; set; } = new Matrix3x2(1, 0, 0, 1, 0, 0);
        public Matrix3x2 FftMx1Saisei { get; set; } = new Matrix3x2(1, 0, 0, 1, 0, 0);
        public Matrix3x2 FftMx2Saisei { get; set; } = new Matrix3x2(1, 0, 0, 1, 0, 0);

        public Matrix3x2 FftMx
        {
            get
            {
                if (Mode == 0)
                {
                    return FftMxSaisei;
                }
                else
                {
                    return FftMxMonitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    FftMxSaisei = value;
                }
                else
                {
                    FftMxMonitor = value;
                }
                RaisePropertyChanged("FftMx");
            }
        }

        public Matrix3x2 FftMx1
        {
            get
            {
                if (Mode == 0)
                {
                    return FftMx1Saisei;
                }
                else
                {
                    return FftMx1Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    FftMx1Saisei = value;
                }
                else
                {
                    FftMx1Monitor = value;
                }
                RaisePropertyChanged("FftMx1");
            }
        }

        public Matrix3x2 FftMx2
        {
            get
            {
                if (Mode == 0)
                {
                    return FftMx2Saisei;
                }
                else
                {
                    return FftMx2Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    FftMx2Saisei = value;
                }
                else
                {
                    FftMx2Monitor = value;
                }
                RaisePropertyChanged("FftMx2");
            }
        }

        /// <summary>
        /// Working triplets that the Frame* methods take and return. The routed
        /// MoveMx/PreMx/CurrentMx properties and their 1 and 2 variants pick the playback or
        /// monitoring copy by Mode and raise no change notifications.
        /// </summary>
        private Matrix3x2 moveMxMonitor = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 currentMxMonitor = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 preMxMonitor = new Matrix3x2(1, 0, 0, 1, 0, 0);

        private Matrix3x2 moveMxSaisei = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 currentMxSaisei = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 preMxSaisei = new Matrix3x2(1, 0, 0, 1, 0, 0);

        private Matrix3x2 moveMx1Monitor = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 currentMx1Monitor = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 preMx1Monitor = new Matrix3x2(1, 0, 0, 1, 0, 0);

        private Matrix3x2 moveMx1Saisei = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 currentMx1Saisei = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 preMx1Saisei = new Matrix3x2(1, 0, 0, 1, 0, 0);

        private Matrix3x2 moveMx2Monitor = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 currentMx2Monitor = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 preMx2Monitor = new Matrix3x2(1, 0, 0, 1, 0, 0);

        private Matrix3x2 moveMx2Saisei = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 currentMx2Saisei = new Matrix3x2(1, 0, 0, 1, 0, 0);
        private Matrix3x2 preMx2Saisei = new Matrix3x2(1, 0, 0, 1, 0, 0);

        /// <summary>
        /// The Comp settings do not depend on Mode; InitializeCompData resets both.
        /// </summary>
        public FFTSetting FftSetting1Comp = new FFTSetting();
        public FFTSetting FftSetting2Comp = new FFTSetting();

        private bool flag2 = true;
        private double preTime = -1d;
        private int preSamplingPoints = -1;

        public Matrix3x2 MoveMx
        {
            get
            {
                if (Mode == 0)
                {
                    return moveMxSaisei;
                }
                else
                {
                    return moveMxMonitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    moveMxSaisei = value;
                }
                else
                {
                    moveMxMonitor = value;
                }
            }
        }

        public Matrix3x2 CurrentMx
        {
            get
            {
                if (Mode == 0)
                {
                    return currentMxSaisei;
                }
                else
                {
                    return currentMxMonitor;
                }
            }
            set
            {
                if (Mode == 0)
                {

                    currentMxSaisei = value;
                }
                else
                {
                    currentMxMonitor = value;
                }
            }
        }

        public Matrix3x2 PreMx
        {
            get
            {
                if (Mode == 0)
                {
                    return preMxSaisei;
                }
                else
                {
                    return preMxMonitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    preMxSaisei = value;
                }
                else
                {
                    preMxMonitor = value;
                }
            }
        }

        public Matrix3x2 MoveMx1
        {
            get
            {
                if (Mode == 0)
                {
                    return moveMx1Saisei;
                }
                else
                {
                    return moveMx1Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    moveMx1Saisei = value;
                }
                else
                {
                    moveMx1Monitor = value;
                }
            }
        }

        public Matrix3x2 CurrentMx1
        {
            get
            {
                if (Mode == 0)
                {
                    return currentMx1Saisei;
                }
                else
                {
                    return currentMx1Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    currentMx1Saisei = value;
                }
                else
                {
                    currentMx1Monitor = value;
                }
            }
        }

        public Matrix3x2 PreMx1
        {
            get
            {
                if (Mode == 0)
                {

                    return preMx1Saisei;
                }
                else
                {
                    return preMx1Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {

                    preMx1Saisei = value;
                }
                else
                {
                    preMx1Monitor = value;
                }
            }
        }

        public Matrix3x2 MoveMx2
        {
            get
            {
                if (Mode == 0)
                {
                    return moveMx2Saisei;
                }
                else
                {
                    return moveMx2Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    moveMx2Saisei = value;
                }
                else
                {
                    moveMx2Monitor = value;
                }
            }
        }

        public Matrix3x2 CurrentMx2
        {
            get
            {
                if (Mode == 0)
                {
                    return currentMx2Saisei;
                }
                else
                {
                    return currentMx2Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    currentMx2Saisei = value;
                }
                else
                {
                    currentMx2Monitor = value;
                }
            }
        }

        public Matrix3x2 PreMx2
        {
            get
            {
                if (Mode == 0)
                {
                    return preMx2Saisei;
                }
                else
                {
                    return preMx2Monitor;
                }
            }
            set
            {
                if (Mode == 0)
                {
                    preMx2Saisei = value;
                }
                else
                {
                    preMx2Monitor = value;
                }
            }
        }

        public bool IsCsvOutputPossible
        {
            get
            {
                // True only when the playback ring exists and its first slot holds a range; the
                // monitoring ring is not consulted.
                if (AnalyzeRangeRingBufferSaisei != null && AnalyzeRangeRingBufferSaisei[0] != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public FFT()
        {
            // The instance listens to its own notifications, so every RaisePropertyChanged and
            // SetProperty call in this class also reaches FFT_PropertyChanged.
            PropertyChanged += FFT_PropertyChanged;
        }

    public bool DifferentFileSelected { get; set; }
        public bool SameFileSelected { get; set; }
        // MainControl outside the Chart
        public MainControl MainControl { get; set; }

        private bool recordPreProcEnd = false;
        private bool RecordCloseEnd = false;


        public void InitializeCompData()
        {
            // Sets the Comp measure flag and resets both Comp settings through InitializeData; the
            // monitoring and playback settings are untouched.
            MeasureActiveComp = true;
            FftSetting1Comp.InitializeData();
            FftSetting2Comp.InitializeData();
        }

        /// <summary>
        /// マウスのドラッグによってグラフを上下左右平行移動させる
        /// </summary>
        public (Matrix3x2, Matrix3x2, Matrix3x2) FrameManipulationDelta(Matrix3x2 moveMx, Matrix3x2 preMx, Matrix3x2 currentMx, int chartWidth, int chartHeight, bool sxEnablFlg, bool syEnableFlg, float tx, float ty, float limit, ManipulationDeltaRoutedEventArgs e, ref float sx, ref float sy)
        {
            // A gesture step with scale exactly 1 is a pure pan: the translation delta goes to
            // UpdateMoveMx, and preMx and currentMx come back unchanged. Any other scale takes the
            // zoom path, which changes moveMx only when resetting translation at total scale 1.
            if (e.Delta.Scale == 1.0f)
            {
                moveMx = UpdateMoveMx(moveMx, preMx, currentMx, chartWidth, chartHeight, e.Delta.Translation.X, e.Delta.Translation.Y);
            }
            else
            {
                // Starts as identity, so an axis whose flag is off keeps scale 1 and no
                // translation.
                Matrix3x2 currentMxtmp = new Matrix3x2(1, 0, 0, 1, 0, 0);

                if (sxEnablFlg)
                {
                    // The cumulative gesture scale is applied on top of preMx, so the clamp tests
                    // the total sx * preMx.M11 against (1, limit). Example with preMx.M11 = 2 and
                    // limit = 5: cumulative 1.5 gives total 3 and M11 = 1.5. Cumulative 3 gives 6,
                    // clamped to 5/2 = 2.5. Cumulative 0.25 gives 0.5, raised to 1/2 so the total
                    // is exactly 1. The ref sx receives the raw cumulative value, not the clamped
                    // one.
                    sx = Math.Abs(e.Cumulative.Scale);
                    if ((sx * preMx.M11 > 1.0) && (sx * preMx.M11 < limit))
                    {
                        currentMxtmp.M11 = sx;
                    }
                    else if (sx * preMx.M11 <= 1.0f)
                    {
                        currentMxtmp.M11 = 1.0f / preMx.M11;
                    }
                    else
                    {
                        currentMxtmp.M11 = limit / preMx.M11;
                    }
                }
                if (syEnableFlg)
                {
                    // Same clamping for the vertical axis, using preMx.M22.
                    sy = Math.Abs(e.Cumulative.Scale);
                    if ((sy * preMx.M22 > 1.0) && (sy * preMx.M22 < limit))
                    {
                        currentMxtmp.M22 = sy;
                    }
                    else if (sy * preMx.M22 <= 1.0f)
                    {
                        currentMxtmp.M22 = 1.0f / preMx.M22;
                    }
                    else
                    {
                        currentMxtmp.M22 = limit / preMx.M22;
                    }
                }

                // Scales about the point (tx, ty). System.Numerics composes row vectors left to
                // right, so a point is shifted by (-tx, -ty), scaled, then shifted back. Example
                // with tx = 100 and scale 2: x = 100 stays at 100, while x = 150 becomes 200.
                Matrix3x2 txMtx2 = new Matrix3x2(1, 0, 0, 1, -tx, -ty);
                Matrix3x2 txMtx = new Matrix3x2(1, 0, 0, 1, tx, ty);
                currentMx = txMtx2 * currentMxtmp * txMtx;

                // The composite moveMx*preMx*currentMx must satisfy -(M11 - 1) * chartWidth <= M31
                // <= 0, and likewise for M32 with M22 and chartHeight, so the scaled content
                // covers the chart with no gap at either edge. Example: total scale 2 with
                // chartWidth 400 allows M31 in [-400, 0]. This block runs only when an axis breaks
                // that range.
                if (!((moveMx * preMx * currentMx).M31 <= 0) || !(-((moveMx * preMx * currentMx).M11 - 1.0f) * chartWidth <= (moveMx * preMx * currentMx).M31) || !((moveMx * preMx * currentMx).M32 <= 0) || !(-((moveMx * preMx * currentMx).M22 - 1.0f) * chartHeight <= (moveMx * preMx * currentMx).M32))
                {
                    if (-((moveMx * preMx * currentMx).M11 - 1.0f) * chartWidth > (moveMx * preMx * currentMx).M31)
                    {
                        // Content shifted past the lower bound. fTmp is the translation the
                        // rebuilt currentMx must carry: adding (moveMx*preMx).M31 * scale to it
                        // puts the composite M31 exactly on -(M11 - 1) * chartWidth.
                        float fTmp = -((moveMx * preMx * currentMx).M11 - 1.0f) * chartWidth - (moveMx * preMx).M31 * currentMx.M11;
                        // Cancels the pivot terms. The product's translation is -tx*s + M31 + tx,
                        // so subtracting tx and adding s*tx here leaves exactly fTmp.
                        currentMxtmp.M31 = fTmp - txMtx.M31 - currentMxtmp.M11 * txMtx2.M31;
                    }
                    else if ((moveMx * preMx * currentMx).M31 > 0)
                    {
                        // Gap at the left edge: the pivot is dropped to the origin on this axis,
                        // so the scale is applied about 0 instead of tx.
                        txMtx2.M31 = 0.0f;
                        txMtx.M31 = 0.0f;
                    }

                    // Same correction for the vertical axis, using M22, M32 and chartHeight.
                    if (-((moveMx * preMx * currentMx).M22 - 1.0f) * chartHeight > (moveMx * preMx * currentMx).M32)
                    {
                        float fTmp = -((moveMx * preMx * currentMx).M22 - 1.0f) * chartHeight - (moveMx * preMx).M32 * currentMx.M22;
                        currentMxtmp.M32 = fTmp - txMtx.M32 - currentMxtmp.M22 * txMtx2.M32;
                    }
                    else if ((moveMx * preMx * currentMx).M32 > 0)
                    {
                        txMtx2.M32 = 0.0f;
                        txMtx.M32 = 0.0f;
                    }
                    // Rebuilt from the adjusted pieces; the range check is not repeated
                    // afterwards.
                    currentMx = txMtx2 * currentMxtmp * txMtx;
                }

                // At a total scale of exactly 1 on an axis the chart is fully zoomed out, so all
                // three matrices lose their translation on that axis. hi is taken before the
                // zeroing, and the test is an exact float comparison.
                var hi = (moveMx * preMx * currentMx);
                if (hi.M11 == 1.0f)
                {
                    moveMx.M31 = 0f;
                    preMx.M31 = 0f;
                    currentMx.M31 = 0f;
                }
                if (hi.M22 == 1.0f)
                {
                    moveMx.M32 = 0f;
                    preMx.M32 = 0f;
                    currentMx.M32 = 0f;
                }
            }

            // Tuple order matches the parameters: (moveMx, preMx, currentMx).
            return (moveMx, preMx, currentMx);
        }

        /// <summary>
        /// マウスの輪ゴムドラッグによって描画範囲を変更する
        /// </summary>
        public (Matrix3x2, Matrix3x2, Matrix3x2) FrameWheelDelta(Matrix3x2 moveMx, Matrix3x2 preMx, Matrix3x2 currentMx, int chartWidth, int chartHeight, bool sxEnablFlg, bool syEnableFlg, bool verticalEnableFlg, bool fineEnable, float tx, float ty, float limit, double wheelDelta, ref float sx, ref float sy)
        {
            // fine scales the wheel delta. The pan path uses 100 per unit, or 1 with fineEnable.
            // The zoom path uses 1, or 1/100 with fineEnable.
            double fine = 1.0;

            // With neither axis enabled for scaling, the wheel pans instead. verticalEnableFlg
            // picks the axis, and the offset is -wheelDelta * fine. Example: wheelDelta = 1 shifts
            // by -100, or by -1 with fineEnable.
            if (sxEnablFlg == false && syEnableFlg == false)
            {
                float tx1 = 0;
                float ty1 = 0;

                fine = 100.0;

                if (fineEnable)
                {
                    fine = 1.0;
                }

                if (verticalEnableFlg)
                {
                    ty1 = (float)(-wheelDelta * fine);
                }
                else
                {
                    tx1 = (float)(-wheelDelta * fine);
                }
                moveMx = UpdateMoveMx(moveMx, preMx, currentMx, chartWidth, chartHeight, tx1, ty1);
            }
            else
            {
                // stx and sty stay 0 for a disabled axis; that axis's scale is then forced to 1
                // below.
                double stx = 0;
                double sty = 0;

                if (fineEnable)
                {
                    fine = 1.0 / 100.0;
                }

                if (sxEnablFlg)
                {
                    stx = wheelDelta * fine;
                }
                if (syEnableFlg)
                {
                    sty = wheelDelta * fine;
                }

                Matrix3x2 currentMxtmp = new Matrix3x2(1, 0, 0, 1, 0, 0);

                if (sxEnablFlg)
                {
                    // The wheel subtracts stx from the current total scale: sx = (preMx.M11 - stx)
                    // / preMx.M11, so the new total is preMx.M11 - stx. Example: preMx.M11 = 3,
                    // wheelDelta = 1, fine 1 gives sx = 2/3 and a total of 2, so positive deltas
                    // zoom out. The bounds here are inclusive, but they clamp to the same
                    // 1/preMx.M11 and limit/preMx.M11 values as the gesture path.
                    sx = (float)((preMx.M11 - stx) / preMx.M11);
                    if ((sx * preMx.M11 >= 1.0f) && (sx * preMx.M11 <= limit))
                    {
                        currentMxtmp.M11 = sx;
                    }
                    else if (sx * preMx.M11 < 1.0f)
                    {
                        currentMxtmp.M11 = 1.0f / preMx.M11;
                    }
                    else
                    {
                        currentMxtmp.M11 = limit / preMx.M11;
                    }
                }
                else
                {
                    currentMxtmp.M11 = 1.0f;
                }
                if (syEnableFlg)
                {
                    // Same wheel zoom for the vertical axis, using preMx.M22.
                    sy = (float)((preMx.M22 - sty) / preMx.M22);
                    if ((sy * preMx.M22 >= 1.0f) && (sy * preMx.M22 <= limit))
                    {
                        currentMxtmp.M22 = sy;
                    }
                    else if (sy * preMx.M22 < 1.0f)
                    {
                        currentMxtmp.M22 = 1.0f / preMx.M22;
                    }
                    else
                    {
                        currentMxtmp.M22 = limit / preMx.M22;
                    }
                }
                else
                {
                    currentMxtmp.M22 = 1.0f;
                }

                // Same pivot, edge clamping and full-zoom-out reset as FrameManipulationDelta,
                // applied to the wheel scale.
                Matrix3x2 txMtx2 = new Matrix3x2(1, 0, 0, 1, -tx, -ty);
                Matrix3x2 txMtx = new Matrix3x2(1, 0, 0, 1, tx, ty);
                currentMx = txMtx2 * currentMxtmp * txMtx;

                if (!((moveMx * preMx * currentMx).M31 <= 0) || !(-((moveMx * preMx * currentMx).M11 - 1.0f) * chartWidth <= (moveMx * preMx * currentMx).M31) || !((moveMx * preMx * currentMx).M32 <= 0) || !(-((moveMx * preMx * currentMx).M22 - 1.0f) * chartHeight <= (moveMx * preMx * currentMx).M32))
                {
                    if (-((moveMx * preMx * currentMx).M11 - 1.0f) * chartWidth > (moveMx * preMx * currentMx).M31)
                    {
                        float fTmp = -((moveMx * preMx * currentMx).M11 - 1.0f) * chartWidth - (moveMx * preMx).M31 * currentMx.M11;
                        currentMxtmp.M31 = fTmp - txMtx.M31 - currentMxtmp.M11 * txMtx2.M31;
                    }
                    else if ((moveMx * preMx * currentMx).M31 > 0)
                    {
                        txMtx2.M31 = 0.0f;
                        txMtx.M31 = 0.0f;
                    }

                    if (-((moveMx * preMx * currentMx).M22 - 1.0f) * chartHeight > (moveMx * preMx * currentMx).M32)
                    {
                        float fTmp = -((moveMx * preMx * currentMx).M22 - 1.0f) * chartHeight - (moveMx * preMx).M32 * currentMx.M22;
                        currentMxtmp.M32 = fTmp - txMtx.M32 - currentMxtmp.M22 * txMtx2.M32;
                    }
                    else if ((moveMx * preMx * currentMx).M32 > 0)
                    {
                        txMtx2.M32 = 0.0f;
                        txMtx.M32 = 0.0f;
                    }
                    currentMx = txMtx2 * currentMxtmp * txMtx;
                }

                var hi = (moveMx * preMx * currentMx);
                if (hi.M11 == 1.0f)
                {
                    moveMx.M31 = 0f;
                    preMx.M31 = 0f;
                    currentMx.M31 = 0f;
                }
                if (hi.M22 == 1.0f)
                {
                    moveMx.M32 = 0f;
                    preMx.M32 = 0f;
                    currentMx.M32 = 0f;
                }
            }

            return (moveMx, preMx, currentMx);
        }

        /// <summary>
        /// 十分に拡大された状態でマウスをドラッグしたとき、
        /// マウスカーソルがグラフの外へ出ないよう描画位置を調整する
        /// </summary>
        public (Matrix3x2, Matrix3x2, Matrix3x2) FrameMoveDelta(Matrix3x2 moveMx, Matrix3x2 preMx, Matrix3x2 currentMx, int chartWidth, int chartHeight, float tx, float ty)
        {
            // Pure pan by (tx, ty) through UpdateMoveMx; preMx and currentMx pass through
            // unchanged.
            moveMx = UpdateMoveMx(moveMx, preMx, currentMx, chartWidth, chartHeight, tx, ty);

            return (moveMx, preMx, currentMx);
        }
    }
}
