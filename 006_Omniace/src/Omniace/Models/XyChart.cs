/*
 * Keeps two parallel sets of XY-plot state, one for the Saisei mode and one shared by every other
 * mode, and routes each public property to one set by Mode. Sample buffers enter through
 * UpdateMonitor, UpdateSaisei or UpdateIntervalGraph. Each selected channel's integer is decoded
 * from the buffer, clipped to the channel's ViewMin..ViewMax window and drawn as lines or dots
 * onto two offscreen Win2D targets of different size. DrawXy4 and DrawXy1 copy those targets, or
 * frozen pause copies, to the screen and add a pen marker at the last plotted point. Channel
 * selection subscribes to each channel's PropertyChanged so scale texts, pen color and enablement
 * follow setting changes. Initialize must run after Device is set and before any update, draw or
 * clear, because it creates the targets and their drawing sessions.
 */
using Microsoft.Graphics.Canvas;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Omniace.Models
{
    /// <summary>
    /// Prism's BindableBase supplies SetProperty and RaisePropertyChanged. Most public properties
    /// here read and write one of two backing fields depending on whether Mode equals ModeSaisei.
    /// </summary>
    public class XyChart : BindableBase
    {
        /// <summary>
        /// Set by Initialize. CopyFromMonitorToSaisei and UICommandChannelSetting reach the
        /// RA3100ForSaisei and RA3100 slot tables through it.
        /// </summary>
        private MainControl MainControl;
        /// <summary>
        /// Zoom and scroll geometry stored by ChangeScale. The whole size is the full zoomable
        /// extent, the view size the visible part and the offsets the scroll position.
        /// ChangeScaleX/Y turn these into the visible value range. With the defaults (whole equals
        /// view, zero offsets) the whole range is visible.
        /// </summary>
        private double wholeWidth = 600;
        private double wholeHight = 600;
        private double viewWidth = 600;
        private double viewHight = 600;
        private double horizontalOffset;
        private double verticalOffset;
        /// <summary>
        /// Live targets for the non-Saisei modes at the Xy4 and Xy1 sizes. Update draws into them
        /// through the matching sessions, which stay open and are flushed after each batch until
        /// ClearXy4/ClearXy1 replace target and session together.
        /// </summary>
        private CanvasRenderTarget chartXy4;
        private CanvasRenderTarget chartXy1;
        private CanvasDrawingSession drawingSessionXy4;
        private CanvasDrawingSession drawingSessionXy1;
        /// <summary>
        /// Snapshots made by PauseFlagChenged when PauseFlag becomes true, and null otherwise.
        /// DrawXy4/DrawXy1 show them while paused. SaveChartImage and the print methods read them
        /// outside Saisei mode, so those need a pause to have been taken.
        /// </summary>
        private CanvasRenderTarget chartXy4Pause;
        private CanvasRenderTarget chartXy1Pause;
        /// <summary>
        /// Saisei-mode targets with their own open sessions. They have no separate pause copy: the
        /// Saisei draw path hands them over in the pause-image slot.
        /// </summary>
        private CanvasRenderTarget chartXy4Saisei;
        private CanvasRenderTarget chartXy1Saisei;
        private CanvasDrawingSession drawingSessionXy4Saisei;
        private CanvasDrawingSession drawingSessionXy1Saisei;
        private CanvasBitmap chartXy4Image;
        private CanvasBitmap chartXy1Image;
        /// <summary>
        /// Last clipped sample, in counts relative to the channel window, one per set.
        /// GetDotDrawPoint overwrites it for every sample. GetLastDataPoint reuses it as the start
        /// of the next line segment, and the draw methods place the pen marker from it.
        /// </summary>
        private LastDataPoint lastDataPoint = new LastDataPoint();
        private LastDataPoint lastDataPointSaisei = new LastDataPoint();
        /// <summary>
        /// グリッドを表示するか否か
        /// </summary>
        public bool GridOn { get; set; } = true;

        /// <summary>
        /// スケール値
        /// </summary>
        private double scaleX1;
        /// <summary>
        /// ChangeScaleX/Y read only the 1 (maximum) and 5 (minimum) values of each axis.
        /// UpdateScaleX/Y also fill 2..4 at the quarter points.
        /// </summary>
        private double scaleX2;
        private double scaleX3;
        private double scaleX4;
        private double scaleX5;
        private double scaleY1;
        private double scaleY2;
        private double scaleY3;
        private double scaleY4;
        private double scaleY5;

        /// <summary>
        /// XY表示のドット１つあたりの値
        /// </summary>
        private decimal xDec302;
        /// <summary>
        /// Pixels-per-count factors for the 302 and 1600 targets. CalcDecreaseRate caches them only
        /// outside Saisei mode, and DrawXy4/DrawXy1 use them to place the pen marker.
        /// </summary>
        private decimal yDec302;
        private decimal xDec1600;
        private decimal yDec1600;

        /// <summary>
        /// XYグラフを表示する前の初期データかどうか
        /// </summary>
        public int StartFlg;
        /// <summary>
        /// Zero means no segment has been drawn since the last clear or pen-up. Update's line mode
        /// then starts the first segment at the sample itself, giving a zero-length line, and sets
        /// the flag to 1 after drawing it. UpPen resets only StartFlg, and Clear(mode) resets the
        /// flag of the set it clears.
        /// </summary>
        public int StartFlgSaisei;

        /// <summary>
        /// Channel choices of the Comp data set. They are filled by LoadSettingInCompData and
        /// InitializeCompData and written by SaveSettingComp. GetXCh/GetYCh never return them, so
        /// nothing in this class draws from them.
        /// </summary>
        public int CompXSlotNo;
        public Modules.Channel CompXCh;
        public int CompYSlotNo;
        public Modules.Channel CompYCh;
        public bool _VisibleComp;
        public bool _ScaleVisibleComp;

        /// <summary>
        /// Every property with separate Monitor and Saisei fields chooses by comparing this value
        /// with ModeSaisei. Any other value, including the interval-graph mode, selects the monitor
        /// fields.
        /// </summary>
        private int _Mode = Constant.ModeMonitor;
        /// <summary>
        /// モード
        /// </summary>
        public int Mode
        {
            get => _Mode;
            set
            {
                // Entering the interval-graph mode resets IntervalMode. PenContent and PenUp are
                // re-raised because their getters switch field sets with Mode. Other Mode-routed
                // properties such as XCh or Visible are not re-raised here.
                _Mode = value;
                if (value == Constant.ModeIntervalGraph)
                {
                    IntervalMode = false;
                }
                RaisePropertyChanged(nameof(PenContent));
                RaisePropertyChanged(nameof(PenUp));
            }
        }

        /// <summary>
        /// アイドル中かどうか
        /// </summary>
        public bool IntervalMode { get; set; } = false;

        private bool _pauseFlag = false;
        /// <summary>
        /// 一時停止状態かどうか
        /// </summary>
        public bool PauseFlag
        {
            get => _pauseFlag;
            set
            {
                // PauseFlagChenged either snapshots the live targets or disposes the snapshots.
                // Assigning true while already paused takes a fresh snapshot in place of the
                // current one.
                _pauseFlag = value;
                PauseFlagChenged();
            }
        }
        /// <summary>
        /// Starts true, so the Saisei draw path shows the Saisei target through its pause-image
        /// branch.
        /// </summary>
        private bool _pauseFlagSaisei = true;
        /// <summary>
        /// 一時停止状態かどうか
        /// </summary>
        public bool PauseFlagSaisei
        {
            get => _pauseFlagSaisei;
            set
            {
                _pauseFlagSaisei = value;
            }
        }
        /// <summary>
        /// Window のディスパッチャー
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        /// <summary>
        /// CanvasDevice
        /// </summary>
        public CanvasDevice Device { get; set; }
        /// <summary>
        /// デジタル容量ペン
        /// </summary>
        public Microsoft.Graphics.Canvas.Geometry.CanvasCachedGeometry GeoPenMarkerXy4 { get; set; }
        public Microsoft.Graphics.Canvas.Geometry.CanvasCachedGeometry GeoPenMarkerXy1 { get; set; }
        /// <summary>
        /// Pen state per set. While true, Update draws nothing for that set and no pen marker is
        /// drawn.
        /// </summary>
        private bool penUpMonitor;
        private bool penUpSaisei;
        /// <summary>
        /// XY表示枠
        /// </summary>
        public CanvasRenderTarget FrameCanvas { get; set; }
        /// <summary>
        /// XY表示枠線
        /// </summary>
        public CanvasRenderTarget GridCanvas { get; set; }

        private bool _IsEnableMonitor;
        private bool _IsEnableSaisei;

        /// <summary>
        /// Pixel position of value zero on each axis, from CalcXZoroPoint/CalcYZoroPoint. The value
        /// is -1 when zero lies outside the visible range, and DrowXy1ZeroPoint skips the tick
        /// then. Both start at 0 until a scale is computed.
        /// </summary>
        public int ZeroPointX { get; set; }
        public int ZeroPointY { get; set; }

        /// <summary>
        /// Both sets start with the pen-down resource string. UpPen and DownPen switch the current
        /// Mode's text.
        /// </summary>
        private string penContenMonitor = ResourceLoader.GetForViewIndependentUse().GetString("XYPen_Down");
        private string penContenSaisei = ResourceLoader.GetForViewIndependentUse().GetString("XYPen_Down");
        /// <summary>
        /// ペン状態表示文字列
        /// </summary>
        public string PenContent
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return penContenSaisei;
                return penContenMonitor;
            }
            set
            {
                // A notification is raised only when the selected set's text actually changes.
                if (Mode == Constant.ModeSaisei)
                {
                    if (penContenSaisei != value)
                    {
                        penContenSaisei = value;
                        RaisePropertyChanged(nameof(PenContent));
                    }
                }
                else
                {
                    if (penContenMonitor != value)
                    {
                        penContenMonitor = value;
                        RaisePropertyChanged(nameof(PenContent));
                    }
                }
            }
        }
        /// <summary>
        /// 描画が浮いているかどうか
        /// </summary>
        public bool PenUp
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return penUpSaisei;
                return penUpMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    penUpSaisei = value;
                }
                else
                {
                    penUpMonitor = value;
                }
                RaisePropertyChanged(nameof(PenUp));
            }
        }

        /// <summary>
        /// Index 0 is the X channel and 1 the Y channel, here and in the other two-element arrays
        /// below.
        /// </summary>
        private Modules.Channel[] monitorCh = new Modules.Channel[2];
        private int[] monitorSlotNo = new int[2];

        private Modules.Channel[] saiseiCh = new Modules.Channel[2];
        private int[] saiseiSlotNo = new int[2];
        /// <summary>
        /// Channel numbers held while CopyFromMonitorToSaisei waits for playback data; -1 means
        /// nothing is pending. While a number is pending and its channel is still null,
        /// UpdateIsEnabled in Saisei mode leaves the enabled and visibility state unchanged.
        /// </summary>
        private int[] saiseiChNo = new int[2] { -1, -1 };
        /// <summary>
        /// Setting either display channel runs the DispXChChanged/DispYChChanged refresh. That
        /// refresh reads XCh/YCh, not these fields.
        /// </summary>
        private Modules.Channel[] dispCh = new Modules.Channel[2];
        private int[] dispSlotNo = new int[2];
        /// <summary>
        /// X 軸に表示する CH
        /// </summary>
        public Modules.Channel XCh
        {
            get => GetXCh(Mode);
            set
            {
                // The previous channel is kept so XChChanged can move the PropertyChanged
                // subscription from it to the new one; XChChanged also clears the current Mode's
                // chart. Reassigning the same channel unsubscribes and then resubscribes it, so it
                // keeps a single handler.
                Modules.Channel oldCh;
                if (Mode == Constant.ModeSaisei)
                {
                    oldCh = saiseiCh[0];
                    SaiseiXCh = value;
                }
                else
                {
                    oldCh = monitorCh[0];
                    MonitorXCh = value;
                }
                XChChanged(Mode, oldCh, true);
                RaisePropertyChanged(nameof(XCh));
            }
        }
        /// <summary>
        /// Y 軸に表示する CH
        /// </summary>
        public Modules.Channel YCh
        {
            get => GetYCh(Mode);
            set
            {
                Modules.Channel oldCh;
                if (Mode == Constant.ModeSaisei)
                {
                    oldCh = saiseiCh[1];
                    SaiseiYCh = value;
                }
                else
                {
                    oldCh = monitorCh[1];
                    MonitorYCh = value;
                }
                YChChanged(Mode, oldCh, true);
                RaisePropertyChanged(nameof(YCh));
            }
        }
        /// <summary>
        /// X 軸に表示する CH のスロット番号
        /// </summary>
        public int XSlotNo
        {
            // Slot numbers are 1-based, and code indexes slots[slotNo - 1]. The loaders store -1
            // or 0 for an unset axis.
            get
            {
                if (Mode == Constant.ModeSaisei) return saiseiSlotNo[0];
                return monitorSlotNo[0];
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    saiseiSlotNo[0] = value;
                }
                else
                {
                    monitorSlotNo[0] = value;
                }
            }
        }
        /// <summary>
        /// Y 軸に表示する CH のスロット番号
        /// </summary>
        public int YSlotNo
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return saiseiSlotNo[1];
                return monitorSlotNo[1];
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    saiseiSlotNo[1] = value;
                }
                else
                {
                    monitorSlotNo[1] = value;
                }
            }
        }

        /// <summary>
        /// Raw setter: it changes the channel without clearing, refreshing texts or moving
        /// subscriptions. Callers such as UICommandChannelSetting call XChChanged themselves.
        /// </summary>
        public Modules.Channel MonitorXCh
        {
            get => monitorCh[0];
            set
            {
                var oldCh = monitorCh[0];
                monitorCh[0] = value;
            }
        }
        public Modules.Channel MonitorYCh
        {
            get => monitorCh[1];
            set
            {
                var oldCh = monitorCh[1];
                monitorCh[1] = value;
            }
        }
        public int MonitorXSlotNo
        {
            get => monitorSlotNo[0];
            set => monitorSlotNo[0] = value;
        }
        public int MonitorYSlotNo
        {
            get => monitorSlotNo[1];
            set => monitorSlotNo[1] = value;
        }

        /// <summary>
        /// Raw setters for the Saisei pair, used by the loaders and CopyFromMonitorToSaisei. None
        /// of them subscribe to or unsubscribe from channel events.
        /// </summary>
        public Modules.Channel SaiseiXCh
        {
            get => saiseiCh[0];
            set
            {
                var oldCh = saiseiCh[0];
                saiseiCh[0] = value;
            }
        }
        public Modules.Channel SaiseiYCh
        {
            get => saiseiCh[1];
            set
            {
                var oldCh = saiseiCh[1];
                saiseiCh[1] = value;
            }
        }
        public int SaiseiXSlotNo
        {
            get => saiseiSlotNo[0];
            set => saiseiSlotNo[0] = value;
        }
        public int SaiseiYSlotNo
        {
            get => saiseiSlotNo[1];
            set => saiseiSlotNo[1] = value;
        }

        /// <summary>
        /// Pending channel numbers; see saiseiChNo.
        /// </summary>
        public int SaiseiXChNo
        {
            get => saiseiChNo[0];
            set => saiseiChNo[0] = value;
        }
        public int SaiseiYChNo
        {
            get => saiseiChNo[1];
            set => saiseiChNo[1] = value;
        }

        /// <summary>
        /// Assigning also refreshes enablement, number, name and scale texts. That refresh reads
        /// through XCh and YCh, so it reflects the current Mode's channels.
        /// </summary>
        public Modules.Channel DispXCh
        {
            get => dispCh[0];
            set
            {
                dispCh[0] = value;
                DispXChChanged();
            }
        }
        public Modules.Channel DispYCh
        {
            get => dispCh[1];
            set
            {
                dispCh[1] = value;
                DispYChChanged();
            }
        }
        public int DispXSlotNo
        {
            get => dispSlotNo[0];
            set => dispSlotNo[0] = value;
        }
        public int DispYSlotNo
        {
            get => dispSlotNo[1];
            set => dispSlotNo[1] = value;
        }

        /// <summary>
        /// Shown until an X channel is selected. UpdateXChNumberText returns to this text whenever
        /// XCh is null.
        /// </summary>
        private string xChNumberText = Constant.XYChNumberTextNotSet;
        public string XChNumberText
        {
            get => xChNumberText;
            set => SetProperty(ref xChNumberText, value);
        }
        private string yChNumberText = Constant.XYChNumberTextNotSet;
        public string YChNumberText
        {
            get => yChNumberText;
            set => SetProperty(ref yChNumberText, value);
        }
        private string xChNameText = Constant.XYChNameTextNotSet;
        public string XChNameText
        {
            get => xChNameText;
            set => SetProperty(ref xChNameText, value);
        }
        private string yChNameText = Constant.XYChNameTextNotSet;
        public string YChNameText
        {
            get => yChNameText;
            set => SetProperty(ref yChNameText, value);
        }
        /// <summary>
        /// XY表示対象となるCHが設定されているかどうか
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return _IsEnableSaisei;
                return _IsEnableMonitor;
            }
            // Written by UpdateIsEnabled. A notification is raised on every assignment, even when
            // the value does not change.
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    _IsEnableSaisei = value;
                }
                else
                {
                    _IsEnableMonitor = value;
                }
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        private string _VisibleTextMonitor = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
        private string _VisibleTextSaisei = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
        /// <summary>
        /// XYグラフの表示設定
        /// </summary>
        public string VisibleText
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return _VisibleTextSaisei;
                return _VisibleTextMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    _VisibleTextSaisei = value;
                }
                else
                {
                    _VisibleTextMonitor = value;
                }
                RaisePropertyChanged(nameof(VisibleText));
            }
        }
        private bool _VisibleMonitor;
        public bool _VisibleSaisei;
        public bool Visible
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return _VisibleSaisei;
                return _VisibleMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    _VisibleSaisei = value;
                }
                else
                {
                    _VisibleMonitor = value;
                }
                RaisePropertyChanged(nameof(Visible));

                // Also rewrites VisibleText to the ON_ or OFF_ resource string for the same set,
                // which raises its own notification.
                VisibleText = value ? ResourceLoader.GetForViewIndependentUse().GetString("ON_") : ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
        }

        private string _ScaleVisibleTextMonitor = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
        private string _ScaleVisibleTextSaisei = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
        /// <summary>
        /// スケールの表示設定
        /// </summary>
        public string ScaleVisibleText
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return _ScaleVisibleTextSaisei;
                return _ScaleVisibleTextMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    _ScaleVisibleTextSaisei = value;
                }
                else
                {
                    _ScaleVisibleTextMonitor = value;
                }
                RaisePropertyChanged(nameof(ScaleVisibleText));
            }
        }
        public bool _ScaleVisibleMonitor;
        public bool _ScaleVisibleSaisei;
        public bool ScaleVisible
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return _ScaleVisibleSaisei;
                return _ScaleVisibleMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    _ScaleVisibleSaisei = value;
                }
                else
                {
                    _ScaleVisibleMonitor = value;
                }
                RaisePropertyChanged(nameof(ScaleVisible));

                // Keeps ScaleVisibleText in step with the flag for the same set.
                ScaleVisibleText = value ? ResourceLoader.GetForViewIndependentUse().GetString("ON_") : ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
        }

        /// <summary>
        /// A single field, not split by mode. MakePrintImageXy4 checks it before printing the
        /// corner tick texts.
        /// </summary>
        private bool _ScaleVisibleXy4;
        /// <summary>
        /// 縮小表示モードか否か
        /// </summary>
        public bool ScaleVisibleXy4
        {
            get => _ScaleVisibleXy4;
            set => SetProperty(ref _ScaleVisibleXy4, value);
        }

        private Windows.UI.Color _PenColorMonitor;
        private Windows.UI.Color _PenColorSaisei;
        /// <summary>
        /// ペンの色
        /// </summary>
        public Windows.UI.Color PenColor
        {
            get
            {
                if (Mode == Constant.ModeSaisei) return _PenColorSaisei;
                return _PenColorMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    _PenColorSaisei = value;
                }
                else
                {
                    _PenColorMonitor = value;
                }
                RaisePropertyChanged(nameof(PenColor));
            }
        }

        /// <summary>
        /// One brush shared by both sets. YChChanged, DispYChChanged and the Y channel's color
        /// handler rebuild it from the Y channel color.
        /// </summary>
        private Windows.UI.Xaml.Media.SolidColorBrush penColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush PenColorBrush
        {
            get => penColorBrush;
            set => SetProperty(ref penColorBrush, value);
        }

        /// <summary>
        /// Five tick texts per axis: 1 is the visible maximum, 5 the visible minimum and 2..4 the
        /// quarter points. ChangeScaleX/Y fill them, and UpdateScaleX/Y blank them when the axis
        /// has no channel.
        /// </summary>
        private string scaleTextX1;
        public string ScaleTextX1
        {
            get => scaleTextX1;
            set => SetProperty(ref scaleTextX1, value);
        }
        private string scaleTextX2;
        public string ScaleTextX2
        {
            get => scaleTextX2;
            set => SetProperty(ref scaleTextX2, value);
        }
        private string scaleTextX3;
        public string ScaleTextX3
        {
            get => scaleTextX3;
            set => SetProperty(ref scaleTextX3, value);
        }
        private string scaleTextX4;
        public string ScaleTextX4
        {
            get => scaleTextX4;
            set => SetProperty(ref scaleTextX4, value);
        }
        private string scaleTextX5;
        public string ScaleTextX5
        {
            get => scaleTextX5;
            set => SetProperty(ref scaleTextX5, value);
        }
        private string scaleTextY1;
        public string ScaleTextY1
        {
            get => scaleTextY1;
            set => SetProperty(ref scaleTextY1, value);
        }
        private string scaleTextY2;
        public string ScaleTextY2
        {
            get => scaleTextY2;
            set => SetProperty(ref scaleTextY2, value);
        }
        private string scaleTextY3;
        public string ScaleTextY3
        {
            get => scaleTextY3;
            set => SetProperty(ref scaleTextY3, value);
        }
        private string scaleTextY4;
        public string ScaleTextY4
        {
            get => scaleTextY4;
            set => SetProperty(ref scaleTextY4, value);
        }
        private string scaleTextY5;
        public string ScaleTextY5
        {
            get => scaleTextY5;
            set => SetProperty(ref scaleTextY5, value);
        }

        string _UnitTextX;
        public string UnitTextX
        {
            get => _UnitTextX;
            set => SetProperty(ref _UnitTextX, value);
        }
        string _UnitTextY;
        public string UnitTextY
        {
            get => _UnitTextY;
            set => SetProperty(ref _UnitTextY, value);
        }

        /// <summary>
        /// Computed by UpdateIsIntervalGraphDraw. Clear(ModeSaisei) resets the Saisei value to
        /// false.
        /// </summary>
        private bool _IsIntervaleGraphDrawMonitor;
        private bool _IsIntervaleGraphDrawSaisei;
        /// <summary>
        /// インターバルグラフが表示されるか否か
        /// </summary>
        public bool IsIntervaleGraphDraw {
            get => (Mode == Constant.ModeSaisei) ? _IsIntervaleGraphDrawSaisei : _IsIntervaleGraphDrawMonitor;
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    _IsIntervaleGraphDrawSaisei = value;
                }
                else
                {
                    _IsIntervaleGraphDrawMonitor = value;
                }
            }
        }

        #region 初期化、設定保存、読込
        public void Initialize(MainControl mainControl)
        {
            // Device must already be set. Each target gets a drawing session that stays open;
            // Update draws through it and flushes after each batch until a Clear replaces both.
            chartXy4 = new CanvasRenderTarget(Device, Constant.XY4ChartWidth, Constant.XY4ChartHeight, Constant.Dpi);
            drawingSessionXy4 = chartXy4.CreateDrawingSession();
            chartXy1 = new CanvasRenderTarget(Device, Constant.XY1ChartWidth, Constant.XY1ChartHeight, Constant.Dpi);
            drawingSessionXy1 = chartXy1.CreateDrawingSession();

            chartXy4Saisei = new CanvasRenderTarget(Device, Constant.XY4ChartWidth, Constant.XY4ChartHeight, Constant.Dpi);
            drawingSessionXy4Saisei = chartXy4Saisei.CreateDrawingSession();
            chartXy1Saisei = new CanvasRenderTarget(Device, Constant.XY1ChartWidth, Constant.XY1ChartHeight, Constant.Dpi);
            drawingSessionXy1Saisei = chartXy1Saisei.CreateDrawingSession();

            this.MainControl = mainControl;
        }
        /// <summary>
        /// Appends one INI-style section for the monitor set, e.g. X on slot 2, channel 3 gives
        /// XChSlotNo=2, XChChNo=3 and the type of slots[1].Module. An unset channel writes ChNo -1
        /// and type 0, which LoadSetting rejects. Any exception stops the method silently, leaving
        /// whatever text was already appended.
        /// </summary>
        public void SaveSetting(System.Text.StringBuilder sb, int index, Slot[] slots)
        {
            try
            {
                sb.Append($"[XyChart{index}]\n");

                sb.Append($"XChSlotNo={MonitorXSlotNo}{"\n"}");
                string xChNo = (MonitorXCh == null) ? "-1" : MonitorXCh.No.ToString();
                string xChType = (MonitorXCh == null) ? "0" : slots[MonitorXSlotNo - 1].Module.Type.ToString();
                sb.Append($"XChChNo={xChNo}{"\n"}");
                sb.Append($"XChModuleType={xChType}{"\n"}");

                sb.Append($"YChSlotNo={MonitorYSlotNo}{"\n"}");
                string yChNo = (MonitorYCh == null) ? "-1" : MonitorYCh.No.ToString();
                string yChType = (MonitorYCh == null) ? "0" : slots[MonitorYSlotNo - 1].Module.Type.ToString();
                sb.Append($"YChChNo={yChNo}{"\n"}");
                sb.Append($"YChModuleType={yChType}{"\n"}");

                sb.Append($"{nameof(Visible)}={_VisibleMonitor}{"\n"}");
                sb.Append($"{nameof(ScaleVisible)}={_ScaleVisibleMonitor}{"\n"}");
            }
            catch { }
        }
        /// <summary>
        /// Same layout as SaveSetting but taken from the Saisei set. The section and keys match
        /// those LoadSettingInRecordData reads.
        /// </summary>
        public void SaveSettingSaisei(System.Text.StringBuilder sb, int index, Slot[] slots)
        {
            try
            {
                sb.Append($"[XyChart{index}]\n");

                sb.Append($"XChSlotNo={SaiseiXSlotNo}{"\n"}");
                string xChNo = (SaiseiXCh == null) ? "-1" : SaiseiXCh.No.ToString();
                string xChType = (SaiseiXCh == null) ? "0" : slots[SaiseiXSlotNo - 1].Module.Type.ToString();
                sb.Append($"XChChNo={xChNo}{"\n"}");
                sb.Append($"XChModuleType={xChType}{"\n"}");

                sb.Append($"YChSlotNo={SaiseiYSlotNo}{"\n"}");
                string yChNo = (SaiseiYCh == null) ? "-1" : SaiseiYCh.No.ToString();
                string yChType = (SaiseiYCh == null) ? "0" : slots[SaiseiYSlotNo - 1].Module.Type.ToString();
                sb.Append($"YChChNo={yChNo}{"\n"}");
                sb.Append($"YChModuleType={yChType}{"\n"}");

                sb.Append($"{nameof(Visible)}={_VisibleSaisei}{"\n"}");
                sb.Append($"{nameof(ScaleVisible)}={_ScaleVisibleSaisei}{"\n"}");
            }
            catch { }
        }
        /// <summary>
        /// Same layout again, taken from the Comp fields, with keys matching LoadSettingInCompData.
        /// </summary>
        public void SaveSettingComp(System.Text.StringBuilder sb, int index, Slot[] slots)
        {
            try
            {
                sb.Append($"[XyChart{index}]\n");

                sb.Append($"XChSlotNo={CompXSlotNo}{"\n"}");
                string xChNo = (CompXCh == null) ? "-1" : CompXCh.No.ToString();
                string xChType = (CompXCh == null) ? "0" : slots[CompXSlotNo - 1].Module.Type.ToString();
                sb.Append($"XChChNo={xChNo}{"\n"}");
                sb.Append($"XChModuleType={xChType}{"\n"}");

                sb.Append($"YChSlotNo={CompYSlotNo}{"\n"}");
                string yChNo = (CompYCh == null) ? "-1" : CompYCh.No.ToString();
                string yChType = (CompYCh == null) ? "0" : slots[CompYSlotNo - 1].Module.Type.ToString();
                sb.Append($"YChChNo={yChNo}{"\n"}");
                sb.Append($"YChModuleType={yChType}{"\n"}");

                sb.Append($"{nameof(Visible)}={_VisibleComp}{"\n"}");
                sb.Append($"{nameof(ScaleVisible)}={_ScaleVisibleComp}{"\n"}");
            }
            catch { }
        }
        /// <summary>
        /// An axis is restored only when the slot number is positive and the channel number
        /// non-negative. The slot must also hold a module with more than chNo channels whose type
        /// equals the saved type. For example, slot 3, channel 2 needs slots[2].Module.ChannelNum
        /// of at least 3. Otherwise the slot becomes -1 and the channel null. XCh/YCh are assigned
        /// through the Mode-routed setters, so each assignment clears the chart and resubscribes.
        /// The slot numbers go straight into the monitor set.
        /// </summary>
        public void LoadSetting(Profile file, int index, Slot[] slots)
        {
            try
            {
                string section = $"XyChart{index}";
                int type = file.GetProfileIntValue(section, "XChModuleType", 0);
                int slotNo = file.GetProfileIntValue(section, $"XChSlotNo", 0);
                int chNo = file.GetProfileIntValue(section, $"XChChNo", -1);
                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo && slots[slotNo - 1].Module.Type == type)
                {
                    MonitorXSlotNo = slotNo;
                    XCh = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    MonitorXSlotNo = -1;
                    XCh = null;
                }

                type = file.GetProfileIntValue(section, "YChModuleType", 0);
                slotNo = file.GetProfileIntValue(section, $"YChSlotNo", 0);
                chNo = file.GetProfileIntValue(section, $"YChChNo", -1);
                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo && slots[slotNo - 1].Module.Type == type)
                {
                    MonitorYSlotNo = slotNo;
                    YCh = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    MonitorYSlotNo = -1;
                    YCh = null;
                }
                
                // Visibility is read only when both channels are set and active; the XCh/YCh
                // setters above have already run UpdateIsEnabled. The fields are written directly,
                // so no change notifications are raised here.
                if (IsEnabled)
                {
                    _VisibleMonitor = file.GetProfileBoolValue(section, "Visible", false);
                    _VisibleTextMonitor = _VisibleMonitor ? ResourceLoader.GetForViewIndependentUse().GetString("ON_") : ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                    _ScaleVisibleMonitor = file.GetProfileBoolValue(section, "ScaleVisible", false);
                }
            }
            catch { }
        }
        /// <summary>
        /// Defaults differ from LoadSetting: a missing slot key gives slot 1 and a missing channel
        /// key gives channel 0. The module type is not compared, so a section without keys selects
        /// channel 0 of slot 1 when that slot has a module. Axes that fail get slot 0. Channels are
        /// stored directly, so no subscriptions are made here.
        /// </summary>
        public void LoadSettingInRecordData(Profile file, int index, Slot[] slots)
        {
            try
            {
                string section = $"XyChart{index}";
                int slotNo = file.GetProfileIntValue(section, $"XChSlotNo", 1);
                int chNo = file.GetProfileIntValue(section, $"XChChNo", 0);
                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo)
                {
                    SaiseiXSlotNo = slotNo;
                    SaiseiXCh = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    SaiseiXSlotNo = 0;
                    SaiseiXCh = null;
                }

                slotNo = file.GetProfileIntValue(section, $"YChSlotNo", 1);
                chNo = file.GetProfileIntValue(section, $"YChChNo", 0);
                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo)
                {
                    SaiseiYSlotNo = slotNo;
                    SaiseiYCh = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    SaiseiYSlotNo = 0;
                    SaiseiYCh = null;
                }

                // UpdateIsEnabled reads XCh/YCh through Mode, so it judges the Saisei channels
                // only while Mode is Saisei. When the result is disabled, both Saisei visibility
                // flags are forced off.
                UpdateIsEnabled();
                if (IsEnabled)
                {
                    _VisibleSaisei = file.GetProfileBoolValue(section, "Visible", false);
                    _VisibleTextSaisei = _VisibleSaisei ? ResourceLoader.GetForViewIndependentUse().GetString("ON_") : ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                    _ScaleVisibleSaisei = file.GetProfileBoolValue(section, "ScaleVisible", false);
                }
                else
                {
                    _VisibleSaisei = false;
                    _ScaleVisibleSaisei = false;
                }
            }
            catch { }
        }
        /// <summary>
        /// Uses the same defaults and checks as LoadSettingInRecordData but fills the Comp fields.
        /// Visibility is read whether or not the channels resolved.
        /// </summary>
        public void LoadSettingInCompData(Profile file, int index, Slot[] slots)
        {
            try
            {
                string section = $"XyChart{index}";
                int slotNo = file.GetProfileIntValue(section, $"XChSlotNo", 1);
                int chNo = file.GetProfileIntValue(section, $"XChChNo", 0);
                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo)
                {
                    CompXSlotNo = slotNo;
                    CompXCh = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    CompXSlotNo = 0;
                    CompXCh = null;
                }

                slotNo = file.GetProfileIntValue(section, $"YChSlotNo", 1);
                chNo = file.GetProfileIntValue(section, $"YChChNo", 0);
                if (slotNo > 0 && chNo >= 0 && slots[slotNo - 1].Module != null && slots[slotNo - 1].Module.ChannelNum > chNo)
                {
                    CompYSlotNo = slotNo;
                    CompYCh = slots[slotNo - 1].Module.Channels[chNo];
                }
                else
                {
                    CompYSlotNo = 0;
                    CompYCh = null;
                }

                UpdateIsEnabled();
                _VisibleComp = file.GetProfileBoolValue(section, "Visible", false);
                _ScaleVisibleComp = file.GetProfileBoolValue(section, "ScaleVisible", false);
            }
            catch { }
        }
        /// <summary>
        /// Returns the Comp set to the state of an unresolved load: slot 0, no channels, both flags
        /// off.
        /// </summary>
        public void InitializeCompData()
        {
            CompXSlotNo = 0;
            CompXCh = null;
            CompYSlotNo = 0;
            CompYCh = null;
            _VisibleComp = false;
            _ScaleVisibleComp = false;
        }
        #endregion

        /// <summary>
        /// XYグラフの描画イメージをファイルに保存する
        /// </summary>
        public async void SaveChartImage(StorageFolder folder, int index)
        {
            // Writes chartXy1_{index}.png and chartXy4_{index}.png, replacing existing files.
            // Outside Saisei mode the pause snapshots are saved, which exist only after PauseFlag
            // was set true. The method is async void, so callers cannot await it, and any
            // exception is swallowed.
            try
            {
                var fileXy1 = await Utility.CreateFileAsyncRetry(folder, $"chartXy1_{index}.png", CreationCollisionOption.ReplaceExisting);
                using (IRandomAccessStream stream = await fileXy1.OpenAsync(FileAccessMode.ReadWrite))
                {
                    if (Mode == Constant.ModeSaisei)
                    {
                        await chartXy1Saisei.SaveAsync(stream, CanvasBitmapFileFormat.Png);
                    }
                    else
                    {
                        await chartXy1Pause.SaveAsync(stream, CanvasBitmapFileFormat.Png);
                    }
                }

                var fileXy4 = await Utility.CreateFileAsyncRetry(folder, $"chartXy4_{index}.png", CreationCollisionOption.ReplaceExisting);
                using (IRandomAccessStream stream = await fileXy4.OpenAsync(FileAccessMode.ReadWrite))
                {
                    if (Mode == Constant.ModeSaisei)
                    {
                        await chartXy4Saisei.SaveAsync(stream, CanvasBitmapFileFormat.Png);
                    }
                    else
                    {
                        await chartXy4Pause.SaveAsync(stream, CanvasBitmapFileFormat.Png);
                    }
                }
            }
            catch
            {
            }
        }

        #region 描画

        /// <summary>
        /// XY グラフを描画する
        /// </summary>
        /// <param name="ds"></param>
        public void DrawXy4(CanvasDrawingSession ds, bool measureActive)
        {
            // Chooses the target pair and pen state for the current Mode. Saisei passes its only
            // target as the pause image and null as the live image, so what is drawn follows
            // PauseFlagSaisei.
            if (Mode == Constant.ModeSaisei)
            {
                DrawXy4(ds, PauseFlagSaisei, null, chartXy4Saisei, measureActive, penUpSaisei);
            }
            else
            {
                DrawXy4(ds, PauseFlag, chartXy4, chartXy4Pause, measureActive, penUpMonitor);
            }
        }
        /// <summary>
        /// XY（縮小表示）のグリッドを描画する
        /// </summary>
        /// <param name="ds"></param>
        public void DrawXy4Grid(CanvasDrawingSession ds)
        {
            // Clears to fully transparent first, then layers the frame and, when GridOn, the grid
            // on top.
            ds.Clear(Windows.UI.Color.FromArgb(0, 0, 0, 0));
            ds.DrawImage(FrameCanvas);
            if (GridOn)
            {
                ds.DrawImage(GridCanvas);
            }
        }
        /// <summary>
        /// XY グラフを描画する
        /// </summary>
        /// <param name="ds"></param>
        public void DrawXy1(CanvasDrawingSession ds, bool measureActive)
        {
            // Unlike DrawXy4, this path draws nothing unless Visible is set for the current Mode.
            if (Visible)
            {
                if (Mode == Constant.ModeSaisei)
                {
                    DrawXy1(ds, PauseFlagSaisei, null, chartXy1Saisei, measureActive, penUpSaisei);
                }
                else
                {
                    DrawXy1(ds, PauseFlag, chartXy1, chartXy1Pause, measureActive, penUpMonitor);
                }
            }
        }
        /// <summary>
        /// XY グラフのゼロ点表示を描画する
        /// </summary>
        /// <param name="ds"></param>
        public void DrowXy1ZeroPoint(CanvasDrawingSession ds)
        {
            // Draws the X zero tick in red, hanging below the chart's bottom edge, and the Y zero
            // tick in blue, extending right from the chart's right edge. A channel that is not set
            // or a -1 position skips its tick.
            if (ScaleVisible)
            {
                if (XCh != null && ZeroPointX >= 0)
                {
                    ds.DrawLine(ZeroPointX, Constant.XY1ChartHeight, ZeroPointX, Constant.XY1ChartHeight + Constant.XYChartZeroPointHeight, Windows.UI.Colors.Red, 3);
                }
                if (YCh != null && ZeroPointY >= 0)
                {
                    ds.DrawLine(Constant.XY1ChartWidth, ZeroPointY, Constant.XY1ChartWidth + Constant.XYChartZeroPointWidth, ZeroPointY, Windows.UI.Colors.Blue, 3);
                }
            }
        }
        /// <summary>
        /// Static, so Clear(mode) on every instance serializes through this one lock while it
        /// replaces render targets and sessions.
        /// </summary>
        public static AsyncLock updateLock = new AsyncLock();
        /// <summary>
        /// Goes through the XCh/YCh setters, so only the current Mode's set is cleared. Each
        /// assignment also clears the chart and unsubscribes the old channel.
        /// </summary>
        public void ClearSelectedCh()
        {
            XCh = null;
            YCh = null;
        }
        public void Clear()
        {
            // Starts Clear(Mode) without awaiting it, so this returns before the lock is taken.
            Clear(Mode);
        }
        /// <summary>
        /// Resets the start flag so the next line starts at its own sample, and replaces the chosen
        /// set's targets and sessions. The monitor branch also disposes any pause snapshots through
        /// ClearXy4/ClearXy1. Only the Saisei branch resets the interval-graph flag.
        /// </summary>
        public async Task Clear(int mode)
        {
            using (await updateLock.LockAsync())
            {
                if (mode == Constant.ModeSaisei)
                {
                    StartFlgSaisei = 0;
                    ClearXy4Saisei();
                    ClearXy1Saisei();
                    _IsIntervaleGraphDrawSaisei = false;
                }
                else
                {
                    StartFlg = 0;
                    ClearXy4();
                    ClearXy1();
                }
            }
        }
        public void UpPen()
        {
            // PenUp and PenContent route by Mode. Resetting StartFlg makes the next monitor
            // segment after pen-down start at its own sample instead of joining the point from
            // before the lift.
            this.PenUp = true;
            this.PenContent = ResourceLoader.GetForViewIndependentUse().GetString("XYPen_Up");
            this.StartFlg = 0;
        }
        /// <summary>
        /// Text and flag follow the current Mode. StartFlg is left as is, because UpPen has already
        /// reset it.
        /// </summary>
        public void DownPen()
        {
            this.PenUp = false;
            this.PenContent = ResourceLoader.GetForViewIndependentUse().GetString("XYPen_Down");
        }
        /// <summary>
        /// Sets only the field for the given mode. It raises no PenUp notification and leaves
        /// PenContent unchanged.
        /// </summary>
        public void DownPen(int mode)
        {
            if (mode == Constant.ModeSaisei)
            {
                penUpSaisei = false;
            }
            else
            {
                penUpMonitor = false;
            }
        }

        public void UpdateMonitor(int iMode, byte[] readdata, uint readcnt, UwpGBM.GBMSampleDataArray<byte> gBMSampleDatas, int iGMBRecord, bool dotLine, uint sampleSize)
        {
            // iMode 1 reads from the GBM array's dVal with iGMBRecord as the per-sample stride.
            // iMode 2 reads the raw readdata with sampleSize. Any other value draws nothing. Both
            // draw into the monitor targets with the monitor pen color and StartFlg.
            switch (iMode)
            {
                case 1:
                    Update(iMode, gBMSampleDatas.dVal, readcnt, (uint)iGMBRecord, dotLine, drawingSessionXy4, drawingSessionXy1, _PenColorMonitor, ref StartFlg);
                    break;
                case 2:
                    Update(iMode, readdata, readcnt, sampleSize, dotLine, drawingSessionXy4, drawingSessionXy1, _PenColorMonitor, ref StartFlg);
                    break;
            }
        }

        public void UpdateSaisei(int iMode, byte[] readdata, uint readcnt, bool dotLine, uint sampleSize)
        {
            // Draws only when iMode equals the Saisei mode constant; any other value returns
            // without drawing.
            if (iMode == Constant.ModeSaisei)
            {
                Update(iMode, readdata, readcnt, sampleSize, dotLine, drawingSessionXy4Saisei, drawingSessionXy1Saisei, _PenColorSaisei, ref StartFlgSaisei);
            }
        }

        private void Update(int iMode, byte[] readdata, uint readcnt, uint sampliSize, bool dotLine, CanvasDrawingSession dsXy4, CanvasDrawingSession dsXy1, Windows.UI.Color penColor, ref int startFlg)
        {
            // Draws nothing unless both channels for iMode are set and active and that set's pen
            // is down. Sample i's values start at the channel's packet position plus i *
            // sampliSize. Line mode joins each sample to the previous plotted point. Dot mode
            // marks each sample as a 1-pixel dot on the Xy4 target and a 3-pixel square on the Xy1
            // target.
            decimal fdx = 0.0m, fdy = 0.0m;
            decimal fdx0 = 0.0m, fdy0 = 0.0m;
            decimal fdx1 = 0.0m, fdy1 = 0.0m;
            if (GetEnable(iMode))
            {
                if (!GetPenUp(iMode))
                {
                    /*** グラフ書き込み ***/
                    // 増倍値計算
                    decimal scaleXDec302;
                    decimal scaleYDec302;
                    decimal scaleXDec1600;
                    decimal scaleYDec1600;
                    // Pixels-per-count factors for both target sizes, recomputed for each batch
                    // from the current channel windows.
                    CalcDecreaseRate(iMode, out scaleXDec302, out scaleYDec302, out scaleXDec1600, out scaleYDec1600);

                    var xch = GetXCh(iMode);
                    var ych = GetYCh(iMode);
                    if (!dotLine)
                    {
                        for (uint i = 0; i < readcnt; i++)
                        {
                            // Must run before GetDotDrawPoint, which overwrites the stored last
                            // point with the current sample. With startFlg 0 it returns the
                            // current sample itself, giving a zero-length first segment.
                            GetLastDataPoint(iMode, readdata, sampliSize, i, xch, ych, startFlg, out fdx0, out fdy0);
                            GetDotDrawPoint(iMode, readdata, sampliSize, i, xch, ych, out fdx, out fdy);
                            // Screen coordinates are counts relative to the window times pixels
                            // per count. For example, 500 counts above ViewMin with a 2000-count
                            // window lands at 500 * 302 / 2000 = 75.5 on the Xy4 target.
                            dsXy4.DrawLine((float)(fdx * scaleXDec302), (float)(fdy * scaleYDec302), (float)(fdx0 * scaleXDec302), (float)(fdy0 * scaleYDec302), penColor);
                            dsXy1.DrawLine((float)(fdx * scaleXDec1600), (float)(fdy * scaleYDec1600), (float)(fdx0 * scaleXDec1600), (float)(fdy0 * scaleYDec1600), penColor);
                            if (startFlg == 0)
                            {
                                startFlg = 1;
                            }
                        }
                    }
                    else
                    {
                        for (uint i = 0; i < readcnt; i++)
                        {
                            GetDotDrawPoint(iMode, readdata, sampliSize, i, xch, ych, out fdx, out fdy);
                            // Truncation snaps to whole pixels. The Xy1 square is shifted back by
                            // one so it centers on the point. At exactly 1600, which the clipped
                            // maximum yields (window * 1600 / window), it shifts by two so the
                            // 3-pixel square ends at 1600.
                            var dx302 = (float)Math.Truncate(fdx * scaleXDec302);
                            var dy302 = (float)Math.Truncate(fdy * scaleYDec302);
                            var dx1600 = (float)Math.Truncate(fdx * scaleXDec1600);
                            if (dx1600 == 1600) dx1600 = dx1600 - 2; else dx1600 = dx1600 - 1;
                            var dy1600 = (float)Math.Truncate(fdy * scaleYDec1600);
                            if (dy1600 == 1600) dy1600 = dy1600 - 2; else dy1600 = dy1600 - 1;
                            dsXy4.FillRectangle(dx302, dy302, 1, 1, penColor);
                            dsXy1.FillRectangle(dx1600, dy1600, 3, 3, penColor);
                        }
                    }

                    // Both sessions are flushed once per batch rather than per sample.
                    dsXy4.Flush();
                    dsXy1.Flush();
                }
            }
        }
        /// <summary>
        /// XY 表示グラフのスケールを変更する
        /// </summary>
        /// <param name="wholeWidth"></param>
        /// <param name="wholeHight"></param>
        /// <param name="viewWidth"></param>
        /// <param name="viewHight"></param>
        /// <param name="horizontalOffset"></param>
        /// <param name="verticalOffset"></param>
        public void ChangeScale(double wholeWidth, double wholeHight, double viewWidth, double viewHight, double horizontalOffset, double verticalOffset)
        {
            // Stores the zoom and scroll geometry, then recomputes each axis's visible range, tick
            // texts and zero point from the full-range values kept by UpdateScaleX/Y.
            this.wholeWidth = wholeWidth;
            this.wholeHight = wholeHight;
            this.viewWidth = viewWidth;
            this.viewHight = viewHight;
            this.horizontalOffset = horizontalOffset;
            this.verticalOffset = verticalOffset;
            ChangeScaleX();
            ChangeScaleY();
        }
        #endregion

        #region 印刷
        /// <summary>
        /// XY グラフの印刷用描画イメージを作成する
        /// </summary>
        /// <param name="ds"></param>
        public void MakePrintImageXy1(CanvasDrawingSession ds)
        {
            // Prints a black-only copy of the Xy1 image stretched into a 2000 x 1600 rectangle
            // below the top margin. Outside Saisei mode the source is the pause snapshot.
            if (Visible)
            {
                CanvasRenderTarget tmpChart;
                if (Mode == Constant.ModeSaisei)
                {
                    tmpChart = MakePrintImageChart(chartXy1Saisei);
                }
                else
                {
                    tmpChart = MakePrintImageChart(chartXy1Pause);
                }
                ds.DrawImage(tmpChart, new Windows.Foundation.Rect(0, Constant.XY1PrintChartTopMargin, 2000, 1600), new Windows.Foundation.Rect(0, 0, Constant.XY1ChartWidth, Constant.XY1ChartHeight), 1.0f, CanvasImageInterpolation.HighQualityCubic);
                // MakePrintImageChart creates a new target on every call, so the copy is disposed
                // right after use.
                tmpChart.Dispose();
            }

            if (ScaleVisible)
            {
                // Scale texts are drawn under a scaling transform, so the coordinates below are in
                // pre-scale units. The identity transform is restored at the end so later drawing
                // is unaffected.
                ds.Transform = new System.Numerics.Matrix3x2(Constant.XYPrintHRatio, 0, 0, Constant.XYPrintVRatio, 0, 0);

                using (var format = new Microsoft.Graphics.Canvas.Text.CanvasTextFormat()
                {
                    FontFamily = Constant.PrintFontFamily,
                    FontSize = Constant.XYPrintFontSize,
                })
                {
                    format.HorizontalAlignment = Microsoft.Graphics.Canvas.Text.CanvasHorizontalAlignment.Left;
                    // X ticks 5..2 are left-aligned at quarter steps across the chart width. X1 is
                    // right-aligned in a 300-wide box that ends at the right edge.
                    ds.DrawText(scaleTextX5, 1, Constant.XY1ChartHeight + 45, Windows.UI.Colors.Gray, format);
                    ds.DrawText(scaleTextX4, Constant.XY1ChartWidth / 4 + 1, Constant.XY1ChartHeight + 45, Windows.UI.Colors.Gray, format);
                    ds.DrawText(scaleTextX3, Constant.XY1ChartWidth / 2 + 1, Constant.XY1ChartHeight + 45, Windows.UI.Colors.Gray, format);
                    ds.DrawText(scaleTextX2, Constant.XY1ChartWidth / 4 * 3 + 1, Constant.XY1ChartHeight + 45, Windows.UI.Colors.Gray, format);

                    format.HorizontalAlignment = Microsoft.Graphics.Canvas.Text.CanvasHorizontalAlignment.Right;
                    float textBoxw = 300;
                    // Right-aligned tick texts use a 300 x 20 layout box placed so its right side
                    // meets the chart's right edge.
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextX1, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, Constant.XY1ChartWidth - textBoxw, Constant.XY1ChartHeight + 45, Windows.UI.Colors.Gray);
                    }
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextY1, format, textBoxw, 20))
                    {
                        // Y ticks run top to bottom, Y1 near the top through Y5 near the bottom,
                        // each right-aligned in the same box at the chart's right edge.
                        ds.DrawTextLayout(textLayout, Constant.XY1ChartWidth - textBoxw, 65, Windows.UI.Colors.Gray);
                    }
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextY2, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, Constant.XY1ChartWidth - textBoxw, Constant.XY1ChartHeight / 4 + 45, Windows.UI.Colors.Gray);
                    }
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextY3, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, Constant.XY1ChartWidth - textBoxw, Constant.XY1ChartHeight / 2 + 45, Windows.UI.Colors.Gray);
                    }
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextY4, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, Constant.XY1ChartWidth - textBoxw, Constant.XY1ChartHeight / 4 * 3 + 45, Windows.UI.Colors.Gray);
                    }
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextY5, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, Constant.XY1ChartWidth - textBoxw, Constant.XY1ChartHeight + 25, Windows.UI.Colors.Gray);
                    }

                    format.HorizontalAlignment = Microsoft.Graphics.Canvas.Text.CanvasHorizontalAlignment.Center;
                    // The X unit is centered under the chart; the box position falls back to 0 if
                    // the box is wider than the chart.
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, "[" + UnitTextX + "]", format, textBoxw, 20))
                    {
                        var v = ((textBoxw > Constant.XY1ChartWidth) ? 0 : (Constant.XY1ChartWidth / 2) - (textBoxw / 2));
                        ds.DrawTextLayout(textLayout, v, Constant.XY1ChartHeight + 100, Windows.UI.Colors.Gray);
                    }
                    // The Y unit is laid out vertically in a 20 x 300 box to the right of the
                    // chart, centered about half of the fixed height 1728.
                    format.Direction = Microsoft.Graphics.Canvas.Text.CanvasTextDirection.TopToBottomThenRightToLeft;
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, "[" + UnitTextY + "]", format, 20, textBoxw))
                    {
                        var v = ((textBoxw > 1728) ? 0 : (1728 / 2) - (textBoxw / 2));
                        ds.DrawTextLayout(textLayout, Constant.XY1ChartWidth + 30, v, Windows.UI.Colors.Gray);
                    }
                }
                ds.Transform = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            }
        }
        /// <summary>
        /// Takes the Xy1 image (the Saisei target or the pause snapshot) and draws it scaled into
        /// the Xy4 print rectangle at (x, y). When ScaleVisibleXy4 is set, it adds only the X5, X1,
        /// Y1 and Y5 ticks at the rectangle's corners.
        /// </summary>
        public void MakePrintImageXy4(CanvasDrawingSession ds, float x, float y)
        {
            CanvasRenderTarget tmpChart;
            if (Mode == Constant.ModeSaisei)
            {
                tmpChart = MakePrintImageChart(chartXy1Saisei);
            }
            else
            {
                tmpChart = MakePrintImageChart(chartXy1Pause);
            }
            ds.DrawImage(tmpChart, new Windows.Foundation.Rect(x, y, Constant.XY4PrintChartWidth, Constant.XY4PrintChartHeight), new Windows.Foundation.Rect(0, 0, Constant.XY1ChartWidth, Constant.XY1ChartHeight), 1.0f, CanvasImageInterpolation.HighQualityCubic);
            tmpChart.Dispose();

            if (ScaleVisibleXy4)
            {
                ds.Transform = new System.Numerics.Matrix3x2(Constant.XYPrintHRatio, 0, 0, Constant.XYPrintVRatio, 0, 0);
                using (var format = new Microsoft.Graphics.Canvas.Text.CanvasTextFormat()
                {
                    FontFamily = Constant.PrintFontFamily,
                    FontSize = Constant.XYPrintFontSize,
                })
                {
                    format.HorizontalAlignment = Microsoft.Graphics.Canvas.Text.CanvasHorizontalAlignment.Left;
                    // Horizontal positions are divided by XYPrintHRatio so they land at x once the
                    // transform scales them.
                    ds.DrawText(scaleTextX5, ((x + 1) / Constant.XYPrintHRatio), y + Constant.XY4PrintChartHeight - 20, Windows.UI.Colors.Gray, format);

                    format.HorizontalAlignment = Microsoft.Graphics.Canvas.Text.CanvasHorizontalAlignment.Right;
                    float textBoxw = 300;
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextX1, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, ((x + Constant.XY4PrintChartWidth) / Constant.XYPrintHRatio) - textBoxw, y + Constant.XY4PrintChartHeight - 20, Windows.UI.Colors.Gray);
                    }
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextY1, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, ((x + Constant.XY4PrintChartWidth) / Constant.XYPrintHRatio) - textBoxw, y + 1, Windows.UI.Colors.Gray);
                    }
                    using (var textLayout = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(Device, scaleTextY5, format, textBoxw, 20))
                    {
                        ds.DrawTextLayout(textLayout, ((x + Constant.XY4PrintChartWidth) / Constant.XYPrintHRatio) - textBoxw, y + Constant.XY4PrintChartHeight - 40, Windows.UI.Colors.Gray);
                    }
                }
                ds.Transform = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            }
        }

        #endregion

        public void CopyFromMonitorToSaisei(MainControl mainControl, string recordFolderPath)
        {
            // Copies the monitor selection and display state into the Saisei set and seeds the
            // Saisei targets with the current monitor drawing. The Saisei channels are set to null
            // and only their numbers kept, because the channel objects must come from the playback
            // slot table. A background task later resolves those numbers.
            var oldCh0 = saiseiCh[0];
            saiseiCh[0] = null;
            if (monitorCh[0] == null)
            {
                SaiseiXChNo = -1;
            }
            else
            {
                SaiseiXChNo = monitorCh[0].No;
            }
            var oldCh1 = saiseiCh[1];
            saiseiCh[1] = null;
            if (monitorCh[1] == null)
            {
                SaiseiYChNo = -1;
            }
            else
            {
                SaiseiYChNo = monitorCh[1].No;
            }
            SaiseiXSlotNo = MonitorXSlotNo;
            SaiseiYSlotNo = MonitorYSlotNo;

            _VisibleSaisei = _VisibleMonitor;
            _ScaleVisibleSaisei = _ScaleVisibleMonitor;
            _PenColorSaisei = _PenColorMonitor;
            penUpSaisei = penUpMonitor;
            _IsIntervaleGraphDrawSaisei = _IsIntervaleGraphDrawMonitor;

            // The replaced Saisei channels lose their subscriptions here. The resolved channels
            // are subscribed later by XChChanged/YChChanged.
            if (oldCh0 != null)
            {
                oldCh0.PropertyChanged -= XCh_PropertyChanged;
            }
            if (oldCh1 != null)
            {
                oldCh1.PropertyChanged -= YCh_PropertyChanged;
            }

            // Fresh Saisei targets receive the live monitor images, so playback starts from what
            // the monitor had drawn.
            ClearXy4Saisei();
            ClearXy1Saisei();
            drawingSessionXy4Saisei.DrawImage(chartXy4);
            drawingSessionXy1Saisei.DrawImage(chartXy1);
            drawingSessionXy4Saisei.Flush();
            drawingSessionXy1Saisei.Flush();

            Task.Run(async () =>
            {
                int count = 0;
                // Polls every 10 ms until RA3100ForSaisei reports recordFolderPath and Loaded.
                // After 300 tries, about three seconds, it stops waiting and resolves anyway.
                while (mainControl.RA3100ForSaisei.RecordDataInfo.FolderName != recordFolderPath || !mainControl.RA3100ForSaisei.Loaded)
                {
                    await Task.Delay(10);
                    if (++count == 300)
                    {
                        break;
                    }
                }
                // The pending number is reset to -1 only after XChChanged runs. While Mode is
                // Saisei, this keeps UpdateIsEnabled from turning the chart off as long as the
                // other axis is still pending.
                if (SaiseiXChNo != -1)
                {
                    SaiseiXCh = MainControl.RA3100ForSaisei.Slot[SaiseiXSlotNo - 1].Module.Channels[SaiseiXChNo];
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        // Dispatched because XChChanged updates bound properties. doClear is false
                        // so the copied drawing survives.
                        XChChanged(Constant.ModeSaisei, null, false);
                    });
                    SaiseiXChNo = -1;
                }
                if (SaiseiYChNo != -1)
                {
                    SaiseiYCh = MainControl.RA3100ForSaisei.Slot[SaiseiYSlotNo - 1].Module.Channels[SaiseiYChNo];
                    await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        YChChanged(Constant.ModeSaisei, null, false);
                    });
                    SaiseiYChNo = -1;
                }
            });
        }
        /// <summary>
        /// Reruns the display refresh for both axes without clearing the chart or changing
        /// subscriptions.
        /// </summary>
        public void UpdateChView()
        {
            ///ViewSettingChが変更された時は、処理する
            DispXChChanged();
            DispYChChanged();
        }
        /// <summary>
        /// インターバルグラフを描画する
        /// </summary>
        /// <param name="readdate"></param>
        /// <param name="readcnt"></param>
        /// <param name="sampliSize"></param>
        /// <param name="dotLine"></param>
        /// <param name="startFlg"></param>
        public void UpdateIntervalGraph(byte[] readdate, uint readcnt, uint sampliSize, bool dotLine, ref int startFlg)
        {
            /*** 前回プロットの座標が０なら、消去 ***/
            if (startFlg == 0)
            {
                // With startFlg 0 the Saisei targets are replaced before drawing, so a new
                // interval run starts on a blank chart. Drawing then uses the Saisei targets and
                // pen color, with Mode choosing the channels and packet offsets.
                ClearXy1Saisei();
                ClearXy4Saisei();
            }
            Update(Mode, readdate, readcnt, sampliSize, dotLine, drawingSessionXy4Saisei, drawingSessionXy1Saisei, _PenColorSaisei, ref startFlg);
        }

        #region 互換用
        /// <summary>
        /// 互換用　同設定可能判定
        /// </summary>
        /// <param name="viewScale"></param>
        /// <returns></returns>
        public bool UICommandSettingCheck(int viewScale)
        {
            // viewScale is not used; the answer is whether the monitor set is enabled.
            return _IsEnableMonitor;
        }
        /// <summary>
        /// 互換用　同設定
        /// </summary>
        /// <param name="viewScale"></param>
        public void UICommandSetting(int viewScale)
        {
            // Only turns scale display on, and only when the monitor set is enabled. Notifications
            // are raised only when Mode equals ModeMonitor.
            if (!_ScaleVisibleMonitor && _IsEnableMonitor)
            {
                _ScaleVisibleMonitor = true;
                _ScaleVisibleTextMonitor = ResourceLoader.GetForViewIndependentUse().GetString("ON_");
                if (Mode == Constant.ModeMonitor)
                {
                    RaisePropertyChanged(nameof(ScaleVisible));
                    RaisePropertyChanged(nameof(ScaleVisibleText));
                }
            }
        }
        /// <summary>
        /// CH選択　同設定
        /// </summary>
        /// <param name="xSlot"></param>
        /// <param name="xCh"></param>
        /// <param name="ySlot"></param>
        /// <param name="yCh"></param>
        public void UICommandChannelSetting(int xSlot, int xCh, int ySlot, int yCh)
        {
            // Slot and channel arguments are 1-based, and -1 keeps the current value of that part.
            // For example, (2, -1, -1, -1) moves X to slot 2 with the same channel index. An axis
            // whose two arguments are both -1 is left alone. Channels come from the monitor RA3100
            // slot table.
            if (xSlot != -1 || xCh != -1)
            {
                if (xSlot == -1)
                {
                    xSlot = MonitorXSlotNo;
                }
                if (xCh == -1)
                {
                    xCh = MonitorXCh.No + 1;
                }

                var oldCh = MonitorXCh;
                MonitorXSlotNo = xSlot;
                MonitorXCh = MainControl.RA3100.Slot[xSlot - 1].Module.Channels[xCh - 1];
                XChChanged(1, oldCh, true);
                // If Y now holds the same channel as the new X, Y is unset, so the two axes never
                // show one channel.
                if (MonitorXCh == MonitorYCh)
                {
                    oldCh = MonitorYCh;
                    MonitorYSlotNo = -1;
                    MonitorYCh = null;
                    YChChanged(1, oldCh, true);
                }
            }
            if (ySlot != -1 || yCh != -1)
            {
                if (ySlot == -1)
                {
                    ySlot = MonitorYSlotNo;
                }
                if (yCh == -1)
                {
                    yCh = MonitorYCh.No + 1;
                }

                var oldCh = MonitorYCh;
                MonitorYSlotNo = ySlot;
                MonitorYCh = MainControl.RA3100.Slot[ySlot - 1].Module.Channels[yCh - 1];
                YChChanged(1, oldCh, true);
                // Likewise, X is unset when it matches the newly chosen Y.
                if (MonitorXCh == MonitorYCh)
                {
                    oldCh = MonitorXCh;
                    MonitorXSlotNo = -1;
                    MonitorXCh = null;
                    XChChanged(1, oldCh, true);
                }
            }
        }
        #endregion

        /// <summary>
        /// IntervalGraph 描画できるかどうか判定する
        /// </summary>
        public void UpdateIsIntervalGraphDraw(int mode)
        {
            // True only when the pen is down and both channels of that set exist and are active.
            if (mode == Constant.ModeSaisei)
            {
                _IsIntervaleGraphDrawSaisei = (!penUpSaisei && SaiseiXCh != null && SaiseiYCh != null &&
                    SaiseiXCh.Active && SaiseiYCh.Active);
            }
            else
            {
                _IsIntervaleGraphDrawMonitor = (!penUpMonitor && MonitorXCh != null && MonitorYCh != null &&
                    MonitorXCh.Active && MonitorYCh.Active);
            }
        }

        #region CHプロパティ変更

        /// <summary>
        /// X 軸 CH の設定値等の変更通知
        /// </summary>
        private async void XCh_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The work runs on the dispatcher because it updates bound properties. Range and
            // conversion changes rebuild the scale and clear the chart, except in interval-graph
            // mode. A unit change only rebuilds the scale. Active changes recheck enablement.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    case nameof(Modules.Channel.ConversionOffset):
                    case nameof(Modules.Channel.ConversionScale):
                    case nameof(Modules.Channel.ViewMin):
                    case nameof(Modules.Channel.ViewMax):
                    case "InputRange": // raised by every analog channel type
                        if (Mode != Constant.ModeIntervalGraph)
                        {
                            UpdateScaleX();
                            Clear();
                        }
                        break;
                    case nameof(Modules.Channel.UnitText):
                        UpdateScaleX();
                        break;
                    case nameof(Modules.Channel.Name):
                        UpdateXChNameText();
                        break;
                    case nameof(Modules.Channel.Active):
                        UpdateIsEnabled();
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Y 軸 CH の設定値等の変更通知
        /// </summary>
        private async void YCh_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same handling as the X handler, plus a color change: the pen is recolored and the
            // chart cleared, since earlier strokes were drawn in the old color.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    case nameof(Modules.Channel.ConversionOffset):
                    case nameof(Modules.Channel.ConversionScale):
                    case nameof(Modules.Channel.ViewMin):
                    case nameof(Modules.Channel.ViewMax):
                    case "InputRange": // raised by every analog channel type
                        if (Mode != Constant.ModeIntervalGraph)
                        {
                            UpdateScaleY();
                            Clear();
                        }
                        break;
                    case nameof(Modules.Channel.UnitText):
                        UpdateScaleY();
                        break;
                    case nameof(Modules.Channel.ChannelColorIndex):
                        PenColor = RA3100Structure.ConvertChannelColor(YCh.ChannelColorIndex);
                        PenColorBrush = new Windows.UI.Xaml.Media.SolidColorBrush(PenColor);
                        Clear();
                        break;
                    case nameof(Modules.Channel.Name):
                        UpdateYChNameText();
                        break;
                    case nameof(Modules.Channel.Active):
                        UpdateIsEnabled();
                        break;
                    default:
                        break;
                }
            });
        }

        #endregion

        public void UpdateCh(Slot[] slots)
        {
            // Rebinds the current Mode's channels to the channel with the same number in a new
            // slot table, or unsets them when the slot or channel no longer exists. Going through
            // XCh/YCh means each call clears the chart and moves subscriptions.
            if (slots == null || XCh == null || XSlotNo < 1 || slots[XSlotNo - 1] == null || XCh.No < 0 || slots[XSlotNo - 1].Module.ChannelNum <= XCh.No)
            {
                XCh = null;
            }
            else
            {
                XCh = slots[XSlotNo - 1].Module.Channels[XCh.No];
            }

            if (slots == null || YCh == null || YSlotNo < 1 || slots[YSlotNo - 1] == null || YCh.No < 0 || slots[YSlotNo - 1].Module.ChannelNum <= YCh.No)
            {
                YCh = null;
            }
            else
            {
                YCh = slots[YSlotNo - 1].Module.Channels[YCh.No];
            }
        }
        public void UpdateChSaisei(Slot[] slots)
        {
            // Same rebinding for the Saisei set, but on the fields directly: no clear and no text
            // or scale refresh. The new channel is subscribed before the old one is unsubscribed,
            // so rebinding to the same object leaves its handler count unchanged.
            var oldCh = saiseiCh[0];
            if (slots == null || saiseiCh[0] == null || SaiseiXSlotNo < 1 || slots[SaiseiXSlotNo - 1] == null || saiseiCh[0].No < 0 || slots[SaiseiXSlotNo - 1].Module.ChannelNum <= saiseiCh[0].No)
            {
                saiseiCh[0] = null;
            }
            else
            {
                saiseiCh[0] = slots[SaiseiXSlotNo - 1].Module.Channels[saiseiCh[0].No];
            }
            if (saiseiCh[0] != null)
            {
                saiseiCh[0].PropertyChanged += XCh_PropertyChanged;
            }
            if (oldCh != null)
            {
                oldCh.PropertyChanged -= XCh_PropertyChanged;
            }

            oldCh = saiseiCh[1];
            if (slots == null || saiseiCh[1] == null || SaiseiYSlotNo < 1 || slots[SaiseiYSlotNo - 1] == null || saiseiCh[1].No < 0 || slots[SaiseiYSlotNo - 1].Module.ChannelNum <= saiseiCh[1].No)
            {
                saiseiCh[1] = null;
            }
            else
            {
                saiseiCh[1] = slots[SaiseiYSlotNo - 1].Module.Channels[saiseiCh[1].No];
            }
            if (saiseiCh[1] != null)
            {
                saiseiCh[1].PropertyChanged += YCh_PropertyChanged;
            }
            if (oldCh != null)
            {
                oldCh.PropertyChanged -= YCh_PropertyChanged;
            }
        }

        #region 軸の変更
        /// <summary>
        /// X 軸の入力 CH の設定が変更されたときの処理
        /// </summary>
        private void XChChanged(int mode, Modules.Channel oldCh, bool doClear)
        {
            // Refreshes enablement, texts and scale. It then moves the PropertyChanged
            // subscription from oldCh to the channel now stored for mode. A null oldCh, as passed
            // from CopyFromMonitorToSaisei, skips the unsubscribe.
            if (doClear)
            {
                Clear();
            }

            UpdateIsEnabled();
            UpdateXChNumberText();
            UpdateXChNameText();
            UpdateScaleX();
            var xCh = GetXCh(mode);
            if (oldCh != null)
            {
                oldCh.PropertyChanged -= XCh_PropertyChanged;
            }
            if (xCh != null)
            {
                xCh.PropertyChanged += XCh_PropertyChanged;
            }
        }
        /// <summary>
        /// Y 軸の入力 CH の設定が変更されたときの処理
        /// </summary>
        private void YChChanged(int mode, Modules.Channel oldCh, bool doClear)
        {
            if (doClear)
            {
                Clear();
            }

            UpdateIsEnabled();
            UpdateYChNumberText();
            UpdateYChNameText();
            var yCh = GetYCh(mode);
            // A Y channel that is not set gives a fully transparent pen.
            Windows.UI.Color color;
            if (yCh == null)
            {
                color = Windows.UI.Color.FromArgb(0, 0, 0, 0);
            }
            else
            {
                color = RA3100Structure.ConvertChannelColor(yCh.ChannelColorIndex);
            }
            PenColor = color;
            PenColorBrush = new Windows.UI.Xaml.Media.SolidColorBrush(color);
            UpdateScaleY();
            if (oldCh != null)
            {
                oldCh.PropertyChanged -= YCh_PropertyChanged;
            }
            if (yCh != null)
            {
                yCh.PropertyChanged += YCh_PropertyChanged;
            }
        }
        /// <summary>
        /// X 軸の表示 CH の設定が変更されたときの処理
        /// </summary>
        private void DispXChChanged()
        {
            // Refreshes only the displayed information; the chart is not cleared and subscriptions
            // are not touched.
            UpdateIsEnabled();
            UpdateXChNumberText();
            UpdateXChNameText();
            UpdateScaleX();
        }
        /// <summary>
        /// Y 軸の表示 CH の設定が変更されたときの処理
        /// </summary>
        private void DispYChChanged()
        {
            UpdateIsEnabled();
            UpdateYChNumberText();
            UpdateYChNameText();
            Windows.UI.Color color;
            if (YCh == null)
            {
                color = Windows.UI.Color.FromArgb(0, 0, 0, 0);
            }
            else
            {
                color = RA3100Structure.ConvertChannelColor(YCh.ChannelColorIndex);
            }
            // Unlike YChChanged, PenColor is left unchanged; only the brush is rebuilt.
            PenColorBrush = new Windows.UI.Xaml.Media.SolidColorBrush(color);
            UpdateScaleY();
        }

        #endregion

        #region 画面表示

        /// <summary>
        /// XY グラフの表示対象情報を更新する
        /// </summary>
        private void UpdateIsEnabled()
        {
            // Enabled needs both channels set and active. Visibility is then restored from the
            // current set's stored flags through the setters, which raise notifications and update
            // the texts. When disabled, the setters overwrite the stored flags with false, so a
            // later enable shows nothing until they are switched on again.
            if (XCh != null && XCh.Active && YCh != null && YCh.Active)
            {
                IsEnabled = true;
                if (Mode == Constant.ModeSaisei)
                {
                    Visible = _VisibleSaisei;
                    ScaleVisible = _ScaleVisibleSaisei;
                }
                else
                {
                    Visible = _VisibleMonitor;
                    ScaleVisible = _ScaleVisibleMonitor;
                }
            }
            else
            {
                // In Saisei mode, a channel number still pending from CopyFromMonitorToSaisei
                // leaves everything as it was, so the stored flags survive until the channels
                // resolve.
                if (Mode == Constant.ModeSaisei && ((XCh == null && SaiseiXChNo >= 0) || (YCh == null && SaiseiYChNo >= 0))) { return; }
                IsEnabled = false;
                Visible = false;
                ScaleVisible = false;
            }
        }
        /// <summary>
        /// X 軸 CH No. 表示テキストを更新する
        /// </summary>
        private void UpdateXChNumberText()
        {
            if (XCh == null)
            {
                XChNumberText = Constant.XYChNumberTextNotSet;
            }
            else
            {
                // Combines the 1-based slot number with the channel's ChNoForView.
                XChNumberText = Modules.Channel.MakeChNumberText(XSlotNo.ToString(), XCh.ChNoForView.ToString());
            }
        }
        /// <summary>
        /// Y 軸 CH No. 表示テキストを更新する
        /// </summary>
        private void UpdateYChNumberText()
        {
            if (YCh == null)
            {
                YChNumberText = Constant.XYChNumberTextNotSet;
            }
            else
            {
                YChNumberText = Modules.Channel.MakeChNumberText(YSlotNo.ToString(), YCh.ChNoForView.ToString());
            }
        }
        /// <summary>
        /// X 軸 CH name 表示テキストを更新する
        /// </summary>
        private void UpdateXChNameText()
        {
            if (XCh == null)
            {
                XChNameText = Constant.XYChNameTextNotSet;
            }
            else
            {
                XChNameText = XCh.Name;
            }
        }
        /// <summary>
        /// Y 軸 CH name 表示テキストを更新する
        /// </summary>
        private void UpdateYChNameText()
        {
            if (YCh == null)
            {
                YChNameText = Constant.XYChNameTextNotSet;
            }
            else
            {
                YChNameText = YCh.Name;
            }
        }

        /// <summary>
        /// スケール値を更新する
        /// </summary>
        private void UpdateScale()
        {
            UpdateScaleX();
            UpdateScaleY();
        }
        /// <summary>
        /// X 軸スケール値を更新する
        /// </summary>
        private void UpdateScaleX()
        {
            // Without a channel, ticks and unit are blanked. Otherwise the five values split the
            // analog range into quarters, e.g. max 10, min -10 gives 10, 5, 0, -5, -10.
            // ChangeScaleX then narrows the texts to the visible part.
            if (XCh == null)
            {
                ScaleTextX1 = string.Empty;
                ScaleTextX2 = string.Empty;
                ScaleTextX3 = string.Empty;
                ScaleTextX4 = string.Empty;
                ScaleTextX5 = string.Empty;
                UnitTextX = string.Empty;
                return;
            }
            (double max, double min) = GetInputRangeValue(Axis.X);
            double a = max - min;
            scaleX1 = max;
            scaleX2 = max - (a / 4d);
            scaleX3 = min + (a / 2);
            scaleX4 = min + (a / 4);
            scaleX5 = min;

            ChangeScaleX();
            UnitTextX = XCh.UnitText;
        }
        /// <summary>
        /// Y 軸スケール値を更新する
        /// </summary>
        private void UpdateScaleY()
        {
            if (YCh == null)
            {
                ScaleTextY1 = string.Empty;
                ScaleTextY2 = string.Empty;
                ScaleTextY3 = string.Empty;
                ScaleTextY4 = string.Empty;
                ScaleTextY5 = string.Empty;
                UnitTextY = string.Empty;
                return;
            }
            (double max, double min) = GetInputRangeValue(Axis.Y);
            double a = max - min;
            scaleY1 = max;
            scaleY2 = max - (a / 4d);
            scaleY3 = min + (a / 2d);
            scaleY4 = min + (a / 4d);
            scaleY5 = min;

            ChangeScaleY();
            UnitTextY = YCh.UnitText;
        }
        /// <summary>
        /// X 軸のスケールを変更する
        /// </summary>
        private void ChangeScaleX()
        {
            // The value per pixel is (max - min) / wholeWidth. The left edge is min + offset *
            // perPixel, and the right edge is max minus the hidden width to the right. Example:
            // range -10..10, whole 1200, view 600, offset 300 gives 1/60 per pixel and a visible
            // range of -5..5.
            double wMax = scaleX1;
            double wMin = scaleX5;
            double viewValue = wMax - wMin;
            double viewValueParPix = viewValue / wholeWidth;

            double scalingMin = viewValueParPix * horizontalOffset + wMin;
            double w = wMax - ((wholeWidth - (horizontalOffset + viewWidth)) * viewValueParPix);

            // The range is computed even without a channel, but texts and the zero point change
            // only when XCh is set.
            if (XCh != null)
            {
                // スケールの変更処理
                double i = w - scalingMin;
                ScaleTextX1 = Utility.Truncate(w, Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextX2 = Utility.Truncate(w - (i / 4), Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextX3 = Utility.Truncate(scalingMin + (i / 2), Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextX4 = Utility.Truncate(scalingMin + (i / 4), Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextX5 = Utility.Truncate(scalingMin, Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                CalcXZoroPoint(scalingMin, w, viewValueParPix);
            }
        }
        /// <summary>
        /// Y 軸のスケールを変更する
        /// </summary>
        private void ChangeScaleY()
        {
            // Vertical offset counts from the top, so the visible maximum is max - offset *
            // perPixel and the minimum rises by the hidden height below. Example: range -10..10,
            // whole 1200, view 600, offset 0 gives a visible range of 0..10.
            double hMax = scaleY1;
            double hMin = scaleY5;
            double viewValue = hMax - hMin;
            double viewValueParPix = viewValue / wholeHight;

            double h = hMax - (viewValueParPix * verticalOffset);
            double scalingMin = hMin + ((wholeHight - (verticalOffset + viewHight)) * viewValueParPix);

            if (YCh != null)
            {
                // スケールの変更処理
                double i = h - scalingMin;
                ScaleTextY1 = Utility.Truncate(h, Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextY2 = Utility.Truncate(h - (i / 4), Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextY3 = Utility.Truncate(scalingMin + (i / 2), Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextY4 = Utility.Truncate(scalingMin + (i / 4), Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                ScaleTextY5 = Utility.Truncate(scalingMin, Constant.MeasuredValueDisplayFormat).ToString(Constant.MeasuredValueDisplayFormat);
                CalcYZoroPoint(scalingMin, h, viewValueParPix);
            }
        }

        private enum Axis
        {
            X,
            Y
        }
        /// <summary>
        /// チャンネルの入力レンジ上側、下側の値を取得する
        /// </summary>
        private (double max, double min) GetInputRangeValue(Axis axis)
        {
            // Converts the ViewMax/ViewMin counts to analog values, ignoring wave inversion. With
            // no conversion setting, both ends are 0. With no channel, it falls back to 1 and -1.
            double max, min;
            Modules.Channel ch = (axis == Axis.X) ? XCh : YCh;
            if (ch == null)
            {
                max = 1;
                min = -1;
            }
            else if (ch.ConversionSetting != null)
            {
                max = ch.ADCountToAnalogWithoutWaveInversion(ch.ViewMax);
                min = ch.ADCountToAnalogWithoutWaveInversion(ch.ViewMin);
            }
            else
            {
                max = 0;
                min = 0;
            }
            return (max, min);
        }
        /// <summary>
        /// Raw window in counts, used for clipping and pixel factors, unlike the analog values
        /// behind the tick texts.
        /// </summary>
        private (decimal max, decimal min) GetRangeValue(Modules.Channel ch)
        {
            decimal max = ch.ViewMax;
            decimal min = ch.ViewMin;
            return (max, min);
        }
        /// <summary>
        /// XY 表示グラフのドットの描画位置を取得する
        /// </summary>
        /// <param name="readData">データ</param>
        /// <param name="sampleSize">サンプリング数</param>
        /// <param name="ireadCnt">現在のパケットインデックス</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void GetDotDrawPoint(int iMode, byte[] readData, uint sampleSize, uint ireadCnt, Modules.Channel xch, Modules.Channel ych, out decimal x, out decimal y)
        {
            /***** X軸 *****/
            /*** X軸CH原点セット ***/
            x = 0m;
            // ByteWidth picks the integer size read. The sample for index ireadCnt starts at the
            // channel's packet position plus ireadCnt * sampleSize, and the value is negated when
            // WaveInversion is set.
            var point = xch.ByteWidth;
            var len = GetPacketPos(iMode, xch);
            x = GetValueFromByteArray(readData, point, len + (int)(ireadCnt * sampleSize)) * (xch.WaveInversion ? -1 : 1);

            /***** Y軸 *****/
            /*** Y軸CH原点セット ***/
            y = 0m;
            point = ych.ByteWidth;
            len = GetPacketPos(iMode, ych);
            y = GetValueFromByteArray(readData, point, len + (int)(ireadCnt * sampleSize)) * (ych.WaveInversion ? -1 : 1);

            // X is made relative to ViewMin and clamped to 0..window. Example: ViewMin -1000,
            // ViewMax 1000, raw 1500 gives actX 2500 > 2000, so x = 2000.
            var (maxX, minX) = GetRangeValue(xch);
            decimal decX = maxX - minX;
            decimal actX = x - minX;
            if (actX > decX)
            {
                x = decX;
            }
            else if (actX < 0)
            {
                x = 0;
            }
            else
            {
                x = actX;
            }
            // Y is measured down from ViewMax so larger values plot higher on screen. Raw ViewMax
            // maps to 0 (top) and ViewMin to the window height (bottom), and values beyond are
            // clamped the same way.
            var (maxY, minY) = GetRangeValue(ych);
            decimal decY = maxY - minY;
            decimal actY = maxY - y;
            if (actY > decY)
            {
                y = decY;
            }
            else if (actY < 0)
            {
                y = 0;
            }
            else
            {
                y = actY;
            }

            // Stored per set so the next segment and the pen marker start from this point.
            if (iMode == Constant.ModeSaisei)
            {
                lastDataPointSaisei = new LastDataPoint(x, y);
            }
            else
            {
                lastDataPoint = new LastDataPoint(x, y);
            }
        }

        private void GetLastDataPoint(int iMode, byte[] readData, uint sampleSize, uint ireadCnt, Modules.Channel xch, Modules.Channel ych, int startFlg, out decimal x, out decimal y)
        {
            // With startFlg 0 the current sample is decoded and clamped exactly as in
            // GetDotDrawPoint and stored. Otherwise the stored point of the previous sample is
            // returned.
            x = 0;
            y = 0;
            if (startFlg == 0)
            {
                x = 0;
                var point = xch.ByteWidth;
                var len = GetPacketPos(iMode, xch);
                x = GetValueFromByteArray(readData, point, len + (int)(ireadCnt * sampleSize)) * (xch.WaveInversion ? -1 : 1);

                /***** Y軸 *****/
                /*** Y軸CH原点セット ***/
                y = 0;
                point = ych.ByteWidth;
                len = GetPacketPos(iMode, ych);
                y = GetValueFromByteArray(readData, point, len + (int)(ireadCnt * sampleSize)) * (ych.WaveInversion ? -1 : 1);

                var (maxX, minX) = GetRangeValue(xch);
                decimal decX = maxX - minX;
                decimal actX = x - minX;
                if (actX > decX)
                {
                    x = decX;
                }
                else if (actX < 0)
                {
                    x = 0;
                }
                else
                {
                    x = actX;
                }
                var (maxY, minY) = GetRangeValue(ych);
                decimal decY = maxY - minY;
                decimal actY = maxY - y;
                if (actY > decY)
                {
                    y = decY;
                }
                else if (actY < 0)
                {
                    y = 0;
                }
                else
                {
                    y = actY;
                }

                if (iMode == Constant.ModeSaisei)
                {
                    lastDataPointSaisei = new LastDataPoint(x, y);
                }
                else
                {
                    lastDataPoint = new LastDataPoint(x, y);
                }
            }
            else
            {
                x = GetLastDataPoint(iMode).X;
                y = GetLastDataPoint(iMode).Y;
            }
        }
        private int GetPacketPos(int iMode, Modules.Channel ch)
        {
            int len;
            // Saisei and interval-graph buffers use PacketPosNormal, and every other mode uses
            // PacketPosAllOnNormal. The same channel can sit at different offsets depending on the
            // buffer's mode.
            if (iMode == Constant.ModeSaisei || iMode == Constant.ModeIntervalGraph)
            {
                len = ch.PacketPosNormal;
            }
            else
            {
                len = ch.PacketPosAllOnNormal;
            }
            return len;
        }
        private long GetValueFromByteArray(byte[] dataAry, int dataSize, int startIndex)
        {
            // Reads a signed 2-, 4- or 8-byte integer in the machine's byte order through
            // BitConverter. Any other size returns 0.
            long ret = 0;
            switch (dataSize)
            {
                case 2:
                    ret = BitConverter.ToInt16(dataAry, startIndex);
                    break;
                case 4:
                    ret = BitConverter.ToInt32(dataAry, startIndex);
                    break;
                case 8:
                    ret = BitConverter.ToInt64(dataAry, startIndex);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Callers replace the whole instance rather than setting X and Y, so a stored point is
        /// never changed in place.
        /// </summary>
        private class LastDataPoint
        {
            public LastDataPoint() { }
            public LastDataPoint(decimal x, decimal y)
            {
                X = x;
                Y = y;
            }
            public decimal X { get; set; }
            public decimal Y { get; set; }
        }
        /// <summary>
        /// 一時停止状態に変更された時の処理
        /// </summary>
        private void PauseFlagChenged()
        {
            // On pause, the live Xy1 and Xy4 pixels are copied into new targets. Update keeps
            // drawing into the live targets while the frozen copies are shown. On resume the
            // copies are disposed and set to null.
            if (PauseFlag)
            {
                chartXy1Pause = new CanvasRenderTarget(Device, Constant.XY1ChartWidth, Constant.XY1ChartHeight, Constant.Dpi);
                chartXy1Pause.CopyPixelsFromBitmap(chartXy1);

                chartXy4Pause = new CanvasRenderTarget(Device, Constant.XY4ChartWidth, Constant.XY4ChartHeight, Constant.Dpi);
                chartXy4Pause.CopyPixelsFromBitmap(chartXy4);
            }
            else
            {
                if (chartXy1Pause != null)
                {
                    chartXy1Pause.Dispose(); chartXy1Pause = null;
                }
                if (chartXy4Pause != null)
                {
                    chartXy4Pause.Dispose(); chartXy4Pause = null;
                }
            }
        }
        private void ClearXy4()
        {
            // Disposes the old target, session and any pause copy, then creates a new target with
            // a new open session. The pause copy goes too, since it showed the drawing being
            // discarded.
            if (chartXy4 != null)
            {
                chartXy4.Dispose();
            }
            if (drawingSessionXy4 != null)
            {
                drawingSessionXy4.Dispose();
            }
            if (chartXy4Pause != null)
            {
                chartXy4Pause.Dispose(); chartXy4Pause = null;
            }
            chartXy4 = new CanvasRenderTarget(Device, Constant.XY4ChartWidth, Constant.XY4ChartHeight, Constant.Dpi);
            drawingSessionXy4 = chartXy4.CreateDrawingSession();
        }
        private void ClearXy1()
        {
            // Same as ClearXy4 for the Xy1 target. The new session is created only after the old
            // one is disposed.
            if (chartXy1 != null)
            {
                chartXy1.Dispose();
            }
            if (chartXy1Pause != null)
            {
                chartXy1Pause.Dispose(); chartXy1Pause = null;
            }
            chartXy1 = new CanvasRenderTarget(Device, Constant.XY1ChartWidth, Constant.XY1ChartHeight, Constant.Dpi);
            if (drawingSessionXy1 != null)
            {
                drawingSessionXy1.Dispose();
            }
            drawingSessionXy1 = chartXy1.CreateDrawingSession();
        }
        private void ClearXy4Saisei()
        {
            // Saisei targets have no pause copy, so only the target and its session are replaced.
            if (chartXy4Saisei != null)
            {
                chartXy4Saisei.Dispose();
            }
            if (drawingSessionXy4Saisei != null)
            {
                drawingSessionXy4Saisei.Dispose();
            }
            chartXy4Saisei = new CanvasRenderTarget(Device, Constant.XY4ChartWidth, Constant.XY4ChartHeight, Constant.Dpi);
            drawingSessionXy4Saisei = chartXy4Saisei.CreateDrawingSession();
        }
        private void ClearXy1Saisei()
        {
            if (chartXy1Saisei != null)
            {
                chartXy1Saisei.Dispose();
            }
            if (drawingSessionXy1Saisei != null)
            {
                drawingSessionXy1Saisei.Dispose();
            }
            chartXy1Saisei = new CanvasRenderTarget(Device, Constant.XY1ChartWidth, Constant.XY1ChartHeight, Constant.Dpi);
            drawingSessionXy1Saisei = chartXy1Saisei.CreateDrawingSession();
        }

        private void CalcDecreaseRate(int mode, out decimal inXDec302, out decimal inYDec302, out decimal inXDec1600, out decimal inYDec1600)
        {
            //増倍値計算
            //１ドット当たりの値
            var xCh = GetXCh(mode);
            var yCh = GetYCh(mode);

            // The decimal constructor builds 302.0 and 1600.0 (3020 and 16000 with one decimal
            // place). Each is divided by the channel's window width in counts, e.g. a 4000-count
            // window gives 0.0755 and 0.4. A zero-width window throws DivideByZeroException.
            // Outside Saisei mode the factors are also cached for the pen marker.
            inXDec302 = new decimal(3020, 0, 0, false, 1) / (xCh.ViewMax - xCh.ViewMin);
            inYDec302 = new decimal(3020, 0, 0, false, 1) / (yCh.ViewMax - yCh.ViewMin);
            inXDec1600 = new decimal(16000, 0, 0, false, 1) / (xCh.ViewMax - xCh.ViewMin);
            inYDec1600 = new decimal(16000, 0, 0, false, 1) / (yCh.ViewMax - yCh.ViewMin);
            if (mode != Constant.ModeSaisei)
            {
                xDec302 = inXDec302;
                yDec302 = inYDec302;
                xDec1600 = inXDec1600;
                yDec1600 = inYDec1600;
            }
        }
        private void CalcXZoroPoint(double xMin, double xMax, double xValueParPix)
        {
            // When zero lies in the visible X range, its pixel is the distance from the visible
            // minimum, rounded up. Example: min -5 at 1/60 per pixel gives 300.
            if (xMin <= 0 && 0 <= xMax)
            {
                ZeroPointX = (int)Math.Ceiling(Math.Abs(xMin / xValueParPix));
            }
            else
            {
                ZeroPointX = -1;
            }
        }
        private void CalcYZoroPoint(double yMin, double yMax, double yValueParPix)
        {
            // Y pixels count down from the visible maximum, truncated. Example: max 5 at 1/60 per
            // pixel gives 300.
            if (yMin <= 0 && 0 <= yMax)
            {
                ZeroPointY = (int)Math.Truncate(yMax / yValueParPix);
            }
            else
            {
                ZeroPointY = -1;
            }
        }
        private bool GetEnable(int mode)
        {
            // Same test as UpdateIsEnabled, but for a given mode and without side effects.
            var xCh = GetXCh(mode);
            var yCh = GetYCh(mode);

            return xCh != null && yCh != null && xCh.Active && yCh.Active;
        }
        private bool GetPenUp(int mode)
        {
            bool ret;
            if (mode == Constant.ModeSaisei)
            {
                ret = penUpSaisei;
            }
            else
            {
                ret = penUpMonitor;
            }
            return ret;
        }
        private void DrawXy4(CanvasDrawingSession ds, bool pauseFlag, CanvasRenderTarget render, CanvasRenderTarget pauseRender, bool measureActive, bool penUp)
        {
            // Draws only when the current Mode's channels are enabled. When paused it shows the
            // snapshot. Otherwise it shows the live image plus, while the pen is down and
            // measurement runs, the marker. The marker is centered horizontally on the last point
            // and sits its full height above it. Exceptions are swallowed.
            if (GetEnable(Mode))
            {
                try
                {
                    if (pauseFlag)
                    {
                        ds.DrawImage(pauseRender);
                    }
                    else
                    {
                        ds.DrawImage(render);
                        if (!penUp & measureActive)
                        {
                            ds.DrawCachedGeometry(GeoPenMarkerXy4, (float)((GetLastDataPoint(Mode).X * xDec302) - ((decimal)Constant.XY4MarkerWidth / 2)), (float)((GetLastDataPoint(Mode).Y * yDec302) - (decimal)Constant.XY4MarkerHeight), PenColor);
                        }
                    }
                }
                catch { }
            }
        }
        private void DrawXy1(CanvasDrawingSession ds, bool pauseFlag, CanvasRenderTarget render, CanvasRenderTarget pauseRender, bool measureActive, bool penUp)
        {
            // Same as the Xy4 path but with the Xy1 marker and the 1600 factors.
            if (GetEnable(Mode))
            {
                try
                {
                    if (pauseFlag)
                    {
                        ds.DrawImage(pauseRender);
                    }
                    else
                    {
                        ds.DrawImage(render);
                        if (!penUp & measureActive)
                        {
                            ds.DrawCachedGeometry(GeoPenMarkerXy1, (float)((GetLastDataPoint(Mode).X * xDec1600) - ((decimal)Constant.XY1MarkerWidth / 2)), (float)((GetLastDataPoint(Mode).Y * yDec1600) - (decimal)Constant.XY1MarkerHeight), PenColor);
                        }
                    }
                }
                catch { }
            }
        }

        private Modules.Channel GetXCh(int mode)
        {
            // Saisei selects the Saisei pair; every other mode value, including interval graph,
            // selects the monitor pair.
            if (mode == Constant.ModeSaisei) return saiseiCh[0];
            return monitorCh[0];
        }
        private Modules.Channel GetYCh(int mode)
        {
            if (mode == Constant.ModeSaisei) return saiseiCh[1];
            return monitorCh[1];
        }
        private LastDataPoint GetLastDataPoint(int mode)
        {
            if (mode == Constant.ModeSaisei) return lastDataPointSaisei;
            return lastDataPoint;
        }
        private CanvasRenderTarget MakePrintImageChart(CanvasRenderTarget source)
        {
            // Every pixel with any alpha becomes opaque black and fully transparent pixels stay as
            // they are, so colored traces print in black. The caller must dispose the returned new
            // target.
            var clrs = source.GetPixelColors();
            for (int i = 0; i < clrs.Length; i++)
            {
                if (clrs[i].A != 0) clrs[i] = Windows.UI.Colors.Black;
            }
            CanvasRenderTarget tmpChart = new CanvasRenderTarget(Device, (float)source.Size.Width, (float)source.Size.Height, Constant.Dpi);
            tmpChart.SetPixelColors(clrs);
            return tmpChart;
        }

        #endregion
    }
}
