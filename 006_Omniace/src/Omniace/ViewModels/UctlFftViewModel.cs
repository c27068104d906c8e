/*
 * Drives the frequency-analysis screen: one full-size chart canvas and two half-size chart
 * canvases. It turns mouse, touch, wheel and jog-dial input into zoom, pan and cursor moves on the
 * shared FftCtrl model, and exposes scale labels and zoom factors for binding. Initialize must run
 * after ViewModel is assigned; it subscribes to the main view model, the FFT model, its four
 * settings objects, both charts and the cursor manager, then starts a redraw timer in RandD
 * control mode. Each timer tick publishes on six invalidate aggregators, and the resulting Draw
 * callbacks render through FftCtrl and copy chart scale texts into properties. Each canvas keeps
 * its transform as three matrices (MoveMx, PreMx, CurrentMx) whose product is stored back as
 * FftMx, FftMx1 or FftMx2, and UpdateCursorJogdial decides which canvas, if any, the jog dial
 * drives.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Prism.Events;
using Prism.Windows.Mvvm;
using Omniace.Models;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Uctl周波数解析(ファイルから)のロジック
    /// </summary>
    public class UctlFftViewModel : ViewModelBase
    {
        #region INotifyPropertyChanged

        /// <summary>
        /// Zero until Initialize sets it to 1. The Draw handlers, TimerStart and SetSaisei_Checked
        /// return early while it is 0, so nothing reads FftCtrl or ViewModel before Initialize has
        /// assigned and wired them.
        /// </summary>
        private int iIni;
        /// <summary>
        /// Redraw timer created by TimerStart on the UI thread; TimerStop only stops it. Each call
        /// to TimerStart assigns a newly created timer to this field.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// UI dispatcher captured in Initialize. ControlModeChange and the GUIDisplayState handler
        /// use it so that timer creation, timer stopping and mode updates run on the UI thread,
        /// where a DispatcherTimer is bound and where bound properties are read.
        /// </summary>
        private CoreDispatcher Dispatcher;

        /// <summary>
        /// True between a mouse press and the next release or exit on any of the three frames. This
        /// is one flag shared by all three canvases, so a PointerMoved handler pans whichever
        /// canvas receives the move while it is set.
        /// </summary>
        private bool mouseBtnState;
        /// <summary>
        /// Identifies which canvas the jog dial drives. The non-negative values are cast to int and
        /// passed as the frame index to FftCtrl.MoveCursorIndex. None (-1) means no canvas has
        /// focus, and the jog handler then ignores rotation.
        /// </summary>
        public enum Frame
        {
            None = -1,
            Frame = 0,
            HalfFrame1 = 1,
            HalfFrame2 = 2,
        }
        /// <summary>
        /// Written by UpdateCursorJogdial and ViewModel_FftFocusRequesuted. It also chooses which
        /// canvas draws its cursor highlighted and which FFT setting's plot count scales coarse jog
        /// steps.
        /// </summary>
        private Frame focusFrame = Frame.None;
        /// <summary>
        /// Last mouse position seen during a pan, shared by the three canvases. Each PointerMoved
        /// measures its delta against this point and then overwrites it, so every delta covers only
        /// the most recent movement.
        /// </summary>
        private PointerPoint preMousePoint;

        /// <summary>
        /// チャートスケールの描画位置横最大値を取得または設定します。
        /// </summary>
        private string _ScaleXMax;
        /// <summary>
        /// Refreshed from Chart1 or Chart2 on every Graph_Draw, so these labels follow whatever the
        /// chart computed for the current transform. Prism's SetProperty raises PropertyChanged
        /// only when the new string differs from the stored one, so the per-frame assignments cause
        /// no binding traffic while the view is still.
        /// </summary>
        public string ScaleXMax
        {
            get => _ScaleXMax;
            set => this.SetProperty(ref _ScaleXMax, value);
        }

        /// <summary>
        /// チャートスケールの描画位置横最小値を取得または設定します。
        /// </summary>
        private string _ScaleXMin;
        public string ScaleXMin
        {
            get => _ScaleXMin;
            set => this.SetProperty(ref _ScaleXMin, value);
        }

        /// <summary>
        /// チャートスケールの描画位置縦最大値を取得または設定します。
        /// </summary>
        private string _ScaleYMax;
        public string ScaleYMax
        {
            get => _ScaleYMax;
            set => this.SetProperty(ref _ScaleYMax, value);
        }

        /// <summary>
        /// チャートスケールの描画位置縦最小値を取得または設定します。
        /// </summary>
        private string _ScaleYMin;
        public string ScaleYMin
        {
            get => _ScaleYMin;
            set => this.SetProperty(ref _ScaleYMin, value);
        }

        /// <summary>
        /// チャートスケールの横軸単位を取得または設定します。
        /// </summary>
        private string _ScaleXAxisUnitString;
        public string ScaleXAxisUnitString
        {
            get => _ScaleXAxisUnitString;
            set => this.SetProperty(ref _ScaleXAxisUnitString, value);
        }

        /// <summary>
        /// チャートスケールの縦軸単位を取得または設定します。
        /// </summary>
        private string _ScaleYAxisUnitString;
        public string ScaleYAxisUnitString
        {
            get => _ScaleYAxisUnitString;
            set => this.SetProperty(ref _ScaleYAxisUnitString, value);
        }

        /// <summary>
        /// チャートスケールの描画位置横最大値を取得または設定します(HalfGraph1用)。
        /// </summary>
        private string _ScaleXMaxHalfGraph1;
        /// <summary>
        /// The HalfGraph1 label set is copied from Chart1 on every HalfGraph1_Draw, independent of
        /// FftPivotIndex.
        /// </summary>
        public string ScaleXMaxHalfGraph1
        {
            get => _ScaleXMaxHalfGraph1;
            set => this.SetProperty(ref _ScaleXMaxHalfGraph1, value);
        }

        /// <summary>
        /// チャートスケールの描画位置横最小値を取得または設定します(HalfGraph1用)。
        /// </summary>
        private string _ScaleXMinHalfGraph1;
        public string ScaleXMinHalfGraph1
        {
            get => _ScaleXMinHalfGraph1;
            set => this.SetProperty(ref _ScaleXMinHalfGraph1, value);
        }

        /// <summary>
        /// チャートスケールの描画位置縦最大値を取得または設定します(HalfGraph1用)。
        /// </summary>
        private string _ScaleYMaxHalfGraph1;
        public string ScaleYMaxHalfGraph1
        {
            get => _ScaleYMaxHalfGraph1;
            set => this.SetProperty(ref _ScaleYMaxHalfGraph1, value);
        }

        /// <summary>
        /// チャートスケールの描画位置縦最小値を取得または設定します(HalfGraph1用)。
        /// </summary>
        private string _ScaleYMinHalfGraph1;
        public string ScaleYMinHalfGraph1
        {
            get => _ScaleYMinHalfGraph1;
            set => this.SetProperty(ref _ScaleYMinHalfGraph1, value);
        }

        /// <summary>
        /// チャートスケールの横軸単位を取得または設定します(HalfGraph1用)。
        /// </summary>
        private string _ScaleXAxisUnitStringHalfGraph1;
        public string ScaleXAxisUnitStringHalfGraph1
        {
            get => _ScaleXAxisUnitStringHalfGraph1;
            set => this.SetProperty(ref _ScaleXAxisUnitStringHalfGraph1, value);
        }

        /// <summary>
        /// チャートスケールの縦軸単位を取得または設定します(HalfGraph1用)。
        /// </summary>
        private string _ScaleYAxisUnitStringHalfGraph1;
        public string ScaleYAxisUnitStringHalfGraph1
        {
            get => _ScaleYAxisUnitStringHalfGraph1;
            set => this.SetProperty(ref _ScaleYAxisUnitStringHalfGraph1, value);
        }

        /// <summary>
        /// チャートスケールの描画位置横最大値を取得または設定します(HalfGraph2用)。
        /// </summary>
        private string _ScaleXMaxHalfGraph2;
        /// <summary>
        /// The HalfGraph2 label set is copied from Chart2 on every HalfGraph2_Draw.
        /// </summary>
        public string ScaleXMaxHalfGraph2
        {
            get => _ScaleXMaxHalfGraph2;
            set => this.SetProperty(ref _ScaleXMaxHalfGraph2, value);
        }

        /// <summary>
        /// チャートスケールの描画位置横最小値を取得または設定します(HalfGraph2用)。
        /// </summary>
        private string _ScaleXMinHalfGraph2;
        public string ScaleXMinHalfGraph2
        {
            get => _ScaleXMinHalfGraph2;
            set => this.SetProperty(ref _ScaleXMinHalfGraph2, value);
        }

        /// <summary>
        /// チャートスケールの描画位置縦最大値を取得または設定します(HalfGraph2用)。
        /// </summary>
        private string _ScaleYMaxHalfGraph2;
        public string ScaleYMaxHalfGraph2
        {
            get => _ScaleYMaxHalfGraph2;
            set => this.SetProperty(ref _ScaleYMaxHalfGraph2, value);
        }

        /// <summary>
        /// チャートスケールの描画位置縦最小値を取得または設定します(HalfGraph2用)。
        /// </summary>
        private string _ScaleYMinHalfGraph2;
        public string ScaleYMinHalfGraph2
        {
            get => _ScaleYMinHalfGraph2;
            set => this.SetProperty(ref _ScaleYMinHalfGraph2, value);
        }

        /// <summary>
        /// チャートスケールの横軸単位を取得または設定します(HalfGraph2用)。
        /// </summary>
        private string _ScaleXAxisUnitStringHalfGraph2;
        public string ScaleXAxisUnitStringHalfGraph2
        {
            get => _ScaleXAxisUnitStringHalfGraph2;
            set => this.SetProperty(ref _ScaleXAxisUnitStringHalfGraph2, value);
        }

        /// <summary>
        /// チャートスケールの縦軸単位を取得または設定します(HalfGraph2用)。
        /// </summary>
        private string _ScaleYAxisUnitStringHalfGraph2;
        public string ScaleYAxisUnitStringHalfGraph2
        {
            get => _ScaleYAxisUnitStringHalfGraph2;
            set => this.SetProperty(ref _ScaleYAxisUnitStringHalfGraph2, value);
        }

        /// <summary>
        /// 横軸ズーム表示の有無設定を取得または設定。
        /// </summary>
        private Visibility _ZoomFactorVisibility = Visibility.Collapsed;
        /// <summary>
        /// Set only by UpdateZoomFactorVisibility: visible while paused in the one-graph layout,
        /// collapsed otherwise.
        /// </summary>
        public Visibility ZoomFactorVisibility
        {
            get => _ZoomFactorVisibility;
            set => this.SetProperty(ref _ZoomFactorVisibility, value);
        }

        /// <summary>
        /// ズーム画面の横軸の値表示の設定を取得または設定。
        /// </summary>
        private string _ZoomFactorXForView = "1.000000";
        /// <summary>
        /// Starts as "1.000000", but UpdateZoomFactorForView rewrites it from FftMx.M11 with two
        /// decimals. For example, a horizontal factor of 2.5 shows as "2.50" after the first
        /// update.
        /// </summary>
        public string ZoomFactorXForView
        {
            get => _ZoomFactorXForView;
            set => this.SetProperty(ref _ZoomFactorXForView, value);
        }

        /// <summary>
        /// ズーム画面の縦軸の値表示の設定を取得または設定。
        /// </summary>
        private string _ZoomFactorYForView = "1.000000";
        public string ZoomFactorYForView
        {
            get => _ZoomFactorYForView;
            set => this.SetProperty(ref _ZoomFactorYForView, value);
        }

        /// <summary>
        /// 横軸ズーム表示の有無設定を取得または設定(Half Graph1用)。
        /// </summary>
        private Visibility _ZoomFactor1Visibility = Visibility.Collapsed;
        /// <summary>
        /// Shares its condition with ZoomFactor2Visibility: both half-canvas labels show together
        /// while paused in the two-graph layout.
        /// </summary>
        public Visibility ZoomFactor1Visibility
        {
            get => _ZoomFactor1Visibility;
            set => this.SetProperty(ref _ZoomFactor1Visibility, value);
        }

        /// <summary>
        /// ズーム画面の横軸の値表示の設定を取得または設定(Half Graph1用)。
        /// </summary>
        private string _ZoomFactor1XForView = "1.000000";
        /// <summary>
        /// Filled from FftMx1.M11 by UpdateZoomFactor1ForView once FftCtrl reports a Mode or FftMx1
        /// change.
        /// </summary>
        public string ZoomFactor1XForView
        {
            get => _ZoomFactor1XForView;
            set => this.SetProperty(ref _ZoomFactor1XForView, value);
        }

        /// <summary>
        /// ズーム画面の縦軸の値表示の設定を取得または設定(Half Graph1用)。
        /// </summary>
        private string _ZoomFactor1YForView = "1.000000";
        public string ZoomFactor1YForView
        {
            get => _ZoomFactor1YForView;
            set => this.SetProperty(ref _ZoomFactor1YForView, value);
        }

        /// <summary>
        /// 横軸ズーム表示の有無設定を取得または設定(Half Graph2用)。
        /// </summary>
        private Visibility _ZoomFactor2Visibility = Visibility.Collapsed;
        public Visibility ZoomFactor2Visibility
        {
            get => _ZoomFactor2Visibility;
            set => this.SetProperty(ref _ZoomFactor2Visibility, value);
        }

        /// <summary>
        /// ズーム画面の横軸の値表示の設定を取得または設定(Half Graph2用)。
        /// </summary>
        private string _ZoomFactor2XForView = "1.000000";
        /// <summary>
        /// Filled from FftMx2.M11 by UpdateZoomFactor2ForView once FftCtrl reports a Mode or FftMx2
        /// change.
        /// </summary>
        public string ZoomFactor2XForView
        {
            get => _ZoomFactor2XForView;
            set => this.SetProperty(ref _ZoomFactor2XForView, value);
        }

        /// <summary>
        /// ズーム画面の縦軸の値表示の設定を取得または設定(Half Graph2用)。
        /// </summary>
        private string _ZoomFactor2YForView = "1.000000";
        public string ZoomFactor2YForView
        {
            get => _ZoomFactor2YForView;
            set => this.SetProperty(ref _ZoomFactor2YForView, value);
        }

        /// <summary>
        /// 測定有効ボタンの有効/無効設定を取得または設定。
        /// </summary>
        private bool _MeasureActiveEnabled = true;
        /// <summary>
        /// Enable state of the measure-active toggle. UpdateMeasureActiveEnabled clears it only in
        /// the Record display state, so the toggle cannot flip FftCtrl.MeasureActive while
        /// recording.
        /// </summary>
        public bool MeasureActiveEnabled
        {
            get => _MeasureActiveEnabled;
            set => this.SetProperty(ref _MeasureActiveEnabled, value);
        }

        /// <summary>
        /// Graphの再描画要求を取得します。
        /// </summary>
        public EventAggregator GraphInvalidateRequest { get; }

        /// <summary>
        /// HalfGraph1の再描画要求を取得します。
        /// </summary>
        public EventAggregator HalfGraph1InvalidateRequest { get; }

        /// <summary>
        /// HalfGraph2の再描画要求を取得します。
        /// </summary>
        public EventAggregator HalfGraph2InvalidateRequest { get; }

        /// <summary>
        /// Frameの再描画要求を取得します。
        /// </summary>
        public EventAggregator FrameInvalidateRequest { get; }

        /// <summary>
        /// HalfFrame1の再描画要求を取得します。
        /// </summary>
        public EventAggregator HalfFrame1InvalidateRequest { get; }

        /// <summary>
        /// HalfFrame2の再描画要求を取得します。
        /// </summary>
        public EventAggregator HalfFrame2InvalidateRequest { get; }

        private float ss = 1f;
        private float ax = 1f;
        private float ay = 1f;
        /// <summary>
        /// Holds at most two touch points currently on the full frame. Frame_PointerEntered appends
        /// and drops the oldest beyond two, Frame_PointerExited removes the leaving pointer, and a
        /// complete pair triggers pinch-axis detection.
        /// </summary>
        private System.Collections.Generic.List<PointerPoint> toutchPoint = new
        System.Collections.Generic.List<PointerPoint>();
        /// <summary>
        /// Pinch scale factors passed by ref to FrameManipulationDelta and FrameWheelDelta, which
        /// update them. They are reset to 1 when a two-finger gesture ends, so each new pinch
        /// starts from unit scale.
        /// </summary>
        private float sx = 1f;
        private float sy = 1f;
        private double px;
        private double py;
        /// <summary>
        /// Pinch centre in canvas coordinates, set by FramePointerEnteredToutchCount2 only for the
        /// axes it enables. A disabled axis keeps the value from an earlier gesture.
        /// </summary>
        private float tx;
        private float ty;
        /// <summary>
        /// Axes the current two-finger gesture may scale, fixed from the angle between the fingers
        /// when the second finger lands.
        /// </summary>
        private bool sxEnablFlg;
        private bool syEnableFlg;

        private float ss1 = 1f;
        private float ax1 = 1f;
        private float ay1 = 1f;
        /// <summary>
        /// The suffix-1 and suffix-2 fields repeat the touch and pinch state above for HalfFrame1
        /// and HalfFrame2. Because each canvas has its own set, a gesture on one canvas leaves the
        /// others' scale and centre untouched.
        /// </summary>
        private System.Collections.Generic.List<PointerPoint> toutchPoint1 = new
        System.Collections.Generic.List<PointerPoint>();
        private float sx1 = 1f;
        private float sy1 = 1f;
        private double px1;
        private double py1;
        private float tx1;
        private float ty1;
        private bool sxEnablFlg1;
        private bool syEnableFlg1;
        private float ss2 = 1f;
        private float ax2 = 1f;
        private float ay2 = 1f;
        private System.Collections.Generic.List<PointerPoint> toutchPoint2 = new
        System.Collections.Generic.List<PointerPoint>();
        private float sx2 = 1f;
        private float sy2 = 1f;
        private double px2;
        private double py2;
        private float tx2;
        private float ty2;
        private bool sxEnablFlg2;
        private bool syEnableFlg2;
        #endregion

        #region 初期化

        /// <summary>
        /// Uctl周波数解析(ファイルから)ロジック 初期設定.
        /// </summary>
        public UctlFftViewModel()
        {
            // One aggregator per canvas lets each timer tick signal every canvas separately
            // through its own PubSubEvent. They are created in the constructor, so all six are
            // non-null before Initialize runs.
            GraphInvalidateRequest = new EventAggregator();
            HalfGraph1InvalidateRequest = new EventAggregator();
            HalfGraph2InvalidateRequest = new EventAggregator();
            FrameInvalidateRequest = new EventAggregator();
            HalfFrame1InvalidateRequest = new EventAggregator();
            HalfFrame2InvalidateRequest = new EventAggregator();
        }

        /// <summary>
        /// FFT View ModelにアクセスするFft Control Modelを取得または設定。
        /// </summary>
        public FFT FftCtrl { get; set; }

        /// <summary>
        /// メインウィンドウViewModelを取得または設定。
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }

        /// <summary>
        /// Uctl周波数解析(ファイルから)ロジックの初期化処理を行います。
        /// </summary>
        /// <param name="dispatcher">dispatcher</param>
        public void Initialize(CoreDispatcher dispatcher)
        {
            // Dispatcher is stored first because handlers attached below may call
            // Dispatcher.RunAsync as soon as their events fire. ViewModel must already be
            // assigned: FftCtrl is taken from ViewModel.FFT, and every later handler dereferences
            // both.
            Dispatcher = dispatcher;
            // FFT 制御初期化
            FftCtrl = ViewModel.FFT;

            // ModelのPropertyChanged
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Control-mode changes start or stop the redraw timer through ControlModeChange.
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent +=
                ControlModeChange;
            FftCtrl.PropertyChanged += FftCtrl_PropertyChanged;
            // Each settings object gets its own handler. Together the four handlers keep graph 2's
            // settings mirrored from graph 1, separately for monitor and replay. A replaced replay
            // settings object is subscribed again in FftCtrl_PropertyChanged.
            FftCtrl.FftSetting1Monitor.PropertyChanged += FftSetting1_PropertyChanged;
            FftCtrl.FftSetting2Monitor.PropertyChanged += FftSetting2_PropertyChanged;
            FftCtrl.FftSetting1Saisei.PropertyChanged += FftSetting1Saisei_PropertyChanged;
            FftCtrl.FftSetting2Saisei.PropertyChanged += FftSetting2Saisei_PropertyChanged;
            FftCtrl.Chart1.PropertyChanged += Chart1_PropertyChanged;
            FftCtrl.Chart2.PropertyChanged += Chart2_PropertyChanged;
            FftCtrl.CursorManager.PropertyChanged += CursorManager_PropertyChanged;

            // iIni must become 1 before TimerStart, which returns without creating a timer while
            // it is 0. In any other control mode no timer starts here; ControlModeChange starts
            // one later if the mode switches to RandD.
            iIni = 1;
            if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode ==
                RA3100RecordParameter.ControlModeEnum.RandD)
            {
                TimerStart();
            }

            // FFTフォーカス
            ViewModel.FftFocusRequesuted += ViewModel_FftFocusRequesuted;
        }
        #endregion

        #region PropertyChanged

        /// <summary>
        /// メインウィンドウViewModelのプロパティ変更時のイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new replay folder reloads replay data, visibility and window-cursor changes
            // re-evaluate jog-dial ownership, pause toggles freeze or resume the active data
            // source, and display-state changes remap FftCtrl.Mode. Properties not listed here are
            // ignored.
            switch (e.PropertyName)
            {
                case nameof(ViewModel.RecDataSelectedFolderName):
                    SetSaisei_Checked();
                    break;
                case nameof(ViewModel.VisibilityFFT):
                case nameof(ViewModel.VisibilityFotterCursor):
                case nameof(ViewModel.VisibilityFFTSetting):
                case nameof(ViewModel.VisibilitySetting):
                // When the footer cursor bar is visible, the main view model's cursor mode is
                // pushed into the cursor manager first. UpdateCursorJogdial then sees the current
                // move mode.
                case nameof(ViewModel.FftWindowCursor):
                    if (ViewModel.VisibilityFotterCursor == Visibility.Visible)
                    {
                        FftCtrl.CursorManager.MoveMode =
                            ViewModel.FftCursorMode;
                    }
                    UpdateCursorJogdial();
                    break;
                case nameof(ViewModel.PauseChecked):

                    // モニター測定中の場合
                    if (ViewModel.MeasureBtnChecked)
                    {
                        // MeasureBtnChecked chooses which pause flag changes: the monitor flag
                        // while measuring, otherwise the replay flag. Resuming either one also
                        // resets all three canvases' zoom and pan to identity.
                        if (ViewModel.PauseChecked)
                        {
                            Pause();
                        }
                        else
                        {
                            UnPause();
                        }
                    }
                    // リプレイの場合
                    else
                    {
                        if (ViewModel.PauseChecked)
                        {
                            PauseSaisei();     //リプレイ 一時停止ボタン
                        }
                        else
                        {
                            UnPauseSaisei();     //リプレイ 停止から再生
                        }
                    }

                    // Zoom labels, jog-dial ownership and the measure button all depend on the
                    // pause state, so they are refreshed after the pause flag has changed.
                    UpdateZoomFactorVisibility();
                    UpdateCursorJogdial();
                    UpdateMeasureActiveEnabled();
                    break;
                case nameof(ViewModel.GUIDisplayState):
                    // Display-state changes are only acted on in RandD control mode. The work runs
                    // on the UI dispatcher, and because this handler is async void, the event
                    // source does not wait for it to finish.
                    if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus ==
                        RA3100RecordParameter.ControlModeEnum.RandD)
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            UpdateMeasureActiveEnabled();
                            // Maps the display state to FftCtrl.Mode: Monitor gives 1, Record
                            // gives 2, Replay gives 0. Any other state leaves Mode unchanged.
                            switch (ViewModel.GUIDisplayState)
                            {
                                case MainPageViewModel.GUIDisplayStateEnum.Monitor:
                                    FftCtrl.Mode = 1;
                                    break;
                                case MainPageViewModel.GUIDisplayStateEnum.Record:
                                    FftCtrl.Mode = 2;
                                    break;
                                case MainPageViewModel.GUIDisplayStateEnum.Replay:
                                    FftCtrl.Mode = 0;
                                    break;
                            }

                            // The four cursor-button enable states are recomputed after Mode is
                            // set, so they are evaluated for the new mode.
                            FftCtrl.UpdateCenterToCursorEnabled();
                            FftCtrl.UpdateCursorToCenterEnabled();
                            FftCtrl.UpdateCursorSelectEnabled();
                            FftCtrl.UpdateCursorTartgetEnabled();
                        });
                    }
                    break;
            }
        }
        #endregion

        #region Model Handling
        /// <summary>
        /// 計測制御モード変更時イベント
        /// </summary>
        /// <param name="controlMode">計測制御モード</param>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // RandD starts the redraw timer and MFG stops it. Both run through the dispatcher
            // because a DispatcherTimer belongs to the thread that creates it. Any other mode
            // leaves the timer as it is.
            switch (controlMode)
            {
                case RA3100RecordParameter.ControlModeEnum.RandD:
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, TimerStart);
                    break;

                case RA3100RecordParameter.ControlModeEnum.MFG:
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, TimerStop);
                    break;
            }
        }

        private void FftCtrl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A Mode change can switch the displayed data, so zoom visibility and all three zoom
            // label pairs are refreshed. A change to a single transform refreshes only that
            // canvas's labels.
            switch (e.PropertyName)
            {
                case nameof(FftCtrl.Mode):
                    UpdateZoomFactorVisibility();
                    UpdateZoomFactorForView();       //ズーム画面の横軸、縦軸の値を更新
                    UpdateZoomFactor1ForView();
                    UpdateZoomFactor2ForView();
                    break;

                case nameof(FftCtrl.FftMx):
                    UpdateZoomFactorForView();
                    break;
                case nameof(FftCtrl.FftMx1):
                    UpdateZoomFactor1ForView();
                    break;
                case nameof(FftCtrl.FftMx2):
                    UpdateZoomFactor2ForView();
                    break;

                // When FftCtrl replaces a replay settings object, the new instance is subscribed
                // so graph-1-to-graph-2 mirroring keeps working for it.
                case nameof(FftCtrl.FftSetting1Saisei):
                    FftCtrl.FftSetting1Saisei.PropertyChanged += FftSetting1Saisei_PropertyChanged;
                    break;

                case nameof(FftCtrl.FftSetting2Saisei):
                    FftCtrl.FftSetting2Saisei.PropertyChanged += FftSetting2Saisei_PropertyChanged;
                    break;
            }
        }

        private void CursorManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change of cursor move mode re-decides jog-dial ownership and refreshes the enable
            // state of the four cursor buttons, in that order.
            switch (e.PropertyName)
            {
                case nameof(FftCtrl.CursorManager.MoveMode):
                    UpdateCursorJogdial();
                    FftCtrl.UpdateCenterToCursorEnabled();
                    FftCtrl.UpdateCursorToCenterEnabled();
                    FftCtrl.UpdateCursorSelectEnabled();
                    FftCtrl.UpdateCursorTartgetEnabled();
                    break;
            }

        }

        /// <summary>
        /// FFTSetting1(Monitor)プロパティ変更時のイベントです。
        /// 周波数解析画像上ボタンのFFT Analyze, X axis, Y axisによって
        /// FFTの設定値を更新を行います。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void FftSetting1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // SamplingPoints, Window, AVG and NumAdditions are always copied from graph 1 to graph
            // 2, so both monitor graphs share one analysis setup. Analyze, XAxis and YAxis are
            // copied only while NumGraphDisplay holds its zero value; in the other layout each
            // graph keeps its own.
            switch (e.PropertyName)
            {
                #region Plot1～2共通
                case nameof(FftCtrl.FftSetting1Monitor.SamplingPoints):
                    FftCtrl.FftSetting2Monitor.SamplingPoints =
                        FftCtrl.FftSetting1Monitor.SamplingPoints;
                    break;
                case nameof(FftCtrl.FftSetting1Monitor.Window):
                    FftCtrl.FftSetting2Monitor.Window =
                        FftCtrl.FftSetting1Monitor.Window;
                    break;
                case nameof(FftCtrl.FftSetting1Monitor.AVG):
                    FftCtrl.FftSetting2Monitor.AVG =
                        FftCtrl.FftSetting1Monitor.AVG;
                    break;
                case nameof(FftCtrl.FftSetting1Monitor.NumAdditions):
                    FftCtrl.FftSetting2Monitor.NumAdditions =
                        FftCtrl.FftSetting1Monitor.NumAdditions;
                    break;
                case nameof(FftCtrl.FftSetting1Monitor.Analyze):
                    if (FftCtrl.FftSetting1Monitor.NumGraphDisplay == 0)
                    {
                        // The inequality check prevents a ping-pong. Writing graph 2 fires
                        // FftSetting2_PropertyChanged, which finds the two values equal and writes
                        // nothing back to graph 1.
                        if (FftCtrl.FftSetting2Monitor.Analyze !=
                            FftCtrl.FftSetting1Monitor.Analyze)
                        {
                            FftCtrl.FftSetting2Monitor.Analyze =
                            FftCtrl.FftSetting1Monitor.Analyze;
                        }
                    }
                    break;
                case nameof(FftCtrl.FftSetting1Monitor.XAxis):
                    if (FftCtrl.FftSetting1Monitor.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting2Monitor.XAxis !=
                            FftCtrl.FftSetting1Monitor.XAxis)
                        {
                            FftCtrl.FftSetting2Monitor.XAxis =
                            FftCtrl.FftSetting1Monitor.XAxis;
                        }
                    }
                    break;
                #endregion

                #region 1Graph対応
                case nameof(FftCtrl.FftSetting1Monitor.YAxis):
                    if (FftCtrl.FftSetting1Monitor.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting2Monitor.YAxis !=
                            FftCtrl.FftSetting1Monitor.YAxis)
                        {
                            FftCtrl.FftSetting2Monitor.YAxis =
                            FftCtrl.FftSetting1Monitor.YAxis;
                        }
                    }
                    break;
                // Switching to the zero NumGraphDisplay value copies the count and re-aligns
                // Analyze, XAxis and YAxis, so the shared view starts from graph 1's choices. Any
                // other value copies only the count.
                case nameof(FftCtrl.FftSetting1Monitor.NumGraphDisplay):
                    if (FftCtrl.FftSetting1Monitor.NumGraphDisplay == 0)
                    {
                        FftCtrl.FftSetting2Monitor.NumGraphDisplay =
                                           FftCtrl.FftSetting1Monitor.NumGraphDisplay;

                        FftCtrl.FftSetting2Monitor.Analyze =
                                           FftCtrl.FftSetting1Monitor.Analyze;
                        FftCtrl.FftSetting2Monitor.XAxis =
                                           FftCtrl.FftSetting1Monitor.XAxis;
                        FftCtrl.FftSetting2Monitor.YAxis =
                                           FftCtrl.FftSetting1Monitor.YAxis;
                    }
                    else
                    {
                        FftCtrl.FftSetting2Monitor.NumGraphDisplay =
                                           FftCtrl.FftSetting1Monitor.NumGraphDisplay;

                    }
                    // After the layout changes, zoom-label visibility and jog-dial ownership are
                    // re-evaluated, since both depend on the number of graphs shown.
                    UpdateZoomFactorVisibility();
                    UpdateCursorJogdial();
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// FFTSetting2(Monitor)プロパティ変更時のイベントです。
        /// 周波数解析画像上ボタンのFFT Analyze, X axis, Y axisによって
        /// FFTの設定値を更新を行います。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void FftSetting2_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors in the reverse direction, limited to Analyze, XAxis and YAxis and to graph
            // 1's NumGraphDisplay being its zero value. Shared settings such as SamplingPoints
            // flow only from graph 1. Each write is skipped when the values already match, which
            // ends the round trip.
            switch (e.PropertyName)
            {
                case nameof(FftCtrl.FftSetting2Monitor.Analyze):
                    if (FftCtrl.FftSetting1Monitor.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting1Monitor.Analyze !=
                            FftCtrl.FftSetting2Monitor.Analyze)
                        {
                            FftCtrl.FftSetting1Monitor.Analyze =
                            FftCtrl.FftSetting2Monitor.Analyze;
                        }
                    }
                    break;
                case nameof(FftCtrl.FftSetting2Monitor.XAxis):
                    if (FftCtrl.FftSetting1Monitor.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting1Monitor.XAxis !=
                            FftCtrl.FftSetting2Monitor.XAxis)
                        {
                            FftCtrl.FftSetting1Monitor.XAxis =
                            FftCtrl.FftSetting2Monitor.XAxis;
                        }
                    }
                    break;
                case nameof(FftCtrl.FftSetting2Monitor.YAxis):
                    if (FftCtrl.FftSetting1Monitor.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting1Monitor.YAxis !=
                            FftCtrl.FftSetting2Monitor.YAxis)
                        {
                            FftCtrl.FftSetting1Monitor.YAxis =
                            FftCtrl.FftSetting2Monitor.YAxis;
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// FFTSetting1(Saisei)プロパティ変更時のイベントです。
        /// 周波数解析画像上ボタンのFFT Analyze, X axis, Y axisによって
        /// FFTの設定値を更新を行います。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void FftSetting1Saisei_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Replay counterpart of FftSetting1_PropertyChanged, with the same rules: shared
            // analysis settings are always copied to graph 2, and analyze and axis choices only
            // for the zero NumGraphDisplay value.
            switch (e.PropertyName)
            {
                #region Plot1～2共通
                case nameof(FftCtrl.FftSetting1Saisei.SamplingPoints):
                    FftCtrl.FftSetting2Saisei.SamplingPoints =
                        FftCtrl.FftSetting1Saisei.SamplingPoints;
                    break;
                case nameof(FftCtrl.FftSetting1Saisei.Window):
                    FftCtrl.FftSetting2Saisei.Window =
                        FftCtrl.FftSetting1Saisei.Window;
                    break;
                case nameof(FftCtrl.FftSetting1Saisei.AVG):
                    FftCtrl.FftSetting2Saisei.AVG =
                        FftCtrl.FftSetting1Saisei.AVG;
                    break;
                case nameof(FftCtrl.FftSetting1Saisei.NumAdditions):
                    FftCtrl.FftSetting2Saisei.NumAdditions =
                        FftCtrl.FftSetting1Saisei.NumAdditions;
                    break;
                case nameof(FftCtrl.FftSetting1Saisei.Analyze):
                    if (FftCtrl.FftSetting1Saisei.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting2Saisei.Analyze !=
                            FftCtrl.FftSetting1Saisei.Analyze)
                        {
                            FftCtrl.FftSetting2Saisei.Analyze =
                            FftCtrl.FftSetting1Saisei.Analyze;
                        }
                    }
                    break;
                case nameof(FftCtrl.FftSetting1Saisei.XAxis):
                    if (FftCtrl.FftSetting1Saisei.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting2Saisei.XAxis !=
                            FftCtrl.FftSetting1Saisei.XAxis)
                        {
                            FftCtrl.FftSetting2Saisei.XAxis =
                            FftCtrl.FftSetting1Saisei.XAxis;
                        }
                    }
                    break;
                #endregion

                #region 1Graph対応
                case nameof(FftCtrl.FftSetting1Saisei.YAxis):
                    if (FftCtrl.FftSetting1Saisei.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting2Saisei.YAxis !=
                            FftCtrl.FftSetting1Saisei.YAxis)
                        {
                            FftCtrl.FftSetting2Saisei.YAxis =
                            FftCtrl.FftSetting1Saisei.YAxis;
                        }
                    }
                    break;
                // As with the monitor settings, changing the graph count re-aligns graph 2 when
                // the count is the zero value. Here only zoom-label visibility is refreshed
                // afterwards.
                case nameof(FftCtrl.FftSetting1Saisei.NumGraphDisplay):
                    if (FftCtrl.FftSetting1Saisei.NumGraphDisplay == 0)
                    {
                        FftCtrl.FftSetting2Saisei.NumGraphDisplay =
                                            FftCtrl.FftSetting1Saisei.NumGraphDisplay;

                        FftCtrl.FftSetting2Saisei.Analyze =
                                            FftCtrl.FftSetting1Saisei.Analyze;
                        FftCtrl.FftSetting2Saisei.XAxis =
                                            FftCtrl.FftSetting1Saisei.XAxis;
                        FftCtrl.FftSetting2Saisei.YAxis =
                                            FftCtrl.FftSetting1Saisei.YAxis;
                    }
                    else
                    {
                        FftCtrl.FftSetting2Saisei.NumGraphDisplay =
                                           FftCtrl.FftSetting1Saisei.NumGraphDisplay;
                    }
                    UpdateZoomFactorVisibility();
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// FFTSetting2(Saisei)プロパティ変更時のイベントです。
        /// 周波数解析画像上ボタンのFFT Analyze, X axis, Y axisによって
        /// FFTの設定値を更新を行います。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void FftSetting2Saisei_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Replay counterpart of FftSetting2_PropertyChanged. The equality checks again stop
            // the two replay handlers from re-triggering each other.
            switch (e.PropertyName)
            {
                case nameof(FftCtrl.FftSetting2Saisei.Analyze):
                    if (FftCtrl.FftSetting1Saisei.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting1Saisei.Analyze !=
                            FftCtrl.FftSetting2Saisei.Analyze)
                        {
                            FftCtrl.FftSetting1Saisei.Analyze =
                            FftCtrl.FftSetting2Saisei.Analyze;
                        }
                    }
                    break;
                case nameof(FftCtrl.FftSetting2Saisei.XAxis):
                    if (FftCtrl.FftSetting1Saisei.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting1Saisei.XAxis !=
                            FftCtrl.FftSetting2Saisei.XAxis)
                        {
                            FftCtrl.FftSetting1Saisei.XAxis =
                            FftCtrl.FftSetting2Saisei.XAxis;
                        }
                    }
                    break;
                case nameof(FftCtrl.FftSetting2Saisei.YAxis):
                    if (FftCtrl.FftSetting1Saisei.NumGraphDisplay == 0)
                    {
                        if (FftCtrl.FftSetting1Saisei.YAxis !=
                            FftCtrl.FftSetting2Saisei.YAxis)
                        {
                            FftCtrl.FftSetting1Saisei.YAxis =
                            FftCtrl.FftSetting2Saisei.YAxis;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Chart1(Monitor)プロパティ変更時のイベントです。
        /// プロットが更新されたら桁移動に対応するカーソル移動量を更新します。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void Chart1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // New plots can change whether a chart has data, and UpdateCursorJogdial uses that to
            // decide whether the jog dial stays attached.
            switch (e.PropertyName)
            {
                case nameof(FftCtrl.Chart1.Plots):
                    UpdateCursorJogdial();
                    break;
            }
        }

        /// <summary>
        /// Chart2(Monitor)プロパティ変更時のイベントです。
        /// プロットが更新されたら桁移動に対応するカーソル移動量を更新します。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void Chart2_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof yields only the member name "Plots", so this case matches Chart2's Plots
            // notifications even though the expression is written through Chart1.
            switch (e.PropertyName)
            {
                case nameof(FftCtrl.Chart1.Plots):
                    UpdateCursorJogdial();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// RA3100のJogdialRotationChangedイベント(ジョグ ダイアルを回した イベント)
        /// 時に処理を行います
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">JogdialRotationChangedEventArgs</param>
        private void RA3100Event_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Acts only while the footer cursor bar is visible and some canvas has focus. Fine
            // adjustment moves one index per detent. Coarse adjustment multiplies the delta by the
            // plot count divided by 20 in integer arithmetic: 800 plots give a factor of 40, so a
            // delta of 3 moves 120 indices, while fewer than 20 plots give a factor of 0.
            if ((ViewModel.VisibilityFotterCursor == Visibility.Visible)
                && (focusFrame != Frame.None))
            {
                int cursorDelta = e.Delta;
                // The full frame and HalfFrame1 take their plot count from FftSetting1; only
                // HalfFrame2 uses FftSetting2.
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    if (focusFrame == Frame.Frame ||
                        focusFrame == Frame.HalfFrame1)
                    {
                        cursorDelta =
                            cursorDelta * (FftCtrl.FftSetting1.GetPlotNum() / 20);
                    }
                    else
                    {
                        cursorDelta =
                          cursorDelta * (FftCtrl.FftSetting2.GetPlotNum() / 20);
                    }
                }

                // The focus frame cast to int selects the canvas: 0 is the full frame, 1
                // HalfFrame1, 2 HalfFrame2. Cursor values are recomputed immediately so the
                // readout follows the dial without waiting for the next draw.
                FftCtrl.MoveCursorIndex(cursorDelta, (int)focusFrame);
                FftCtrl.UpdateCursorValue();
            }
        }
        #region 波形描画
        /// <summary>
        /// Canvas<>のDrawイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public void Frame_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            // Returns while iIni is 0 because FftCtrl and ViewModel are not wired yet. The frame
            // is drawn on every call; cursor values are recomputed on every call as well.
            if (iIni == 0)
            {
                return;
            }
            FftCtrl.DrawFrame(args.DrawingSession);

            //カーソルを描画
            if ((ViewModel.VisibilityFotterCursor == Windows.UI.Xaml.Visibility.Visible)
                && (FftCtrl.PauseFlag))
            {
                // Cursors are drawn only while paused with the footer cursor bar shown. The last
                // argument highlights them when the full frame holds jog focus.
                FftCtrl.DrawCursor(args.DrawingSession, FftCtrl.FftMx,
                    focusFrame == Frame.Frame);
            }

            FftCtrl.UpdateCursorValue();
        }

        /// <summary>
        /// Graph<>のDrawイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public void Graph_Draw(CanvasControl sender,
                               CanvasDrawEventArgs args)
        {
            // Draws with the full-frame transform; FftPivotIndex chooses which chart the single
            // view shows. The scale labels below are copied from that same chart: Chart1 for index
            // 0, Chart2 for any other index.
            FftCtrl.DrawGraph(args.DrawingSession,
                              FftCtrl.FftMx,
                              ViewModel.FftPivotIndex);

            // チャートスケールの設定
            if (ViewModel.FftPivotIndex == 0)
            {
                ScaleXMax = FftCtrl.Chart1.ScaleXMaxText;
                ScaleXMin = FftCtrl.Chart1.ScaleXMinText;
                ScaleYMax = FftCtrl.Chart1.ScaleYMaxText;
                ScaleYMin = FftCtrl.Chart1.ScaleYMinText;
                ScaleXAxisUnitString = FftCtrl.Chart1.Setting.XAxisUnitString;
                ScaleYAxisUnitString = FftCtrl.Chart1.Setting.YAxisUnitString;
            }
            else
            {
                ScaleXMax = FftCtrl.Chart2.ScaleXMaxText;
                ScaleXMin = FftCtrl.Chart2.ScaleXMinText;
                ScaleYMax = FftCtrl.Chart2.ScaleYMaxText;
                ScaleYMin = FftCtrl.Chart2.ScaleYMinText;
                ScaleXAxisUnitString = FftCtrl.Chart2.Setting.XAxisUnitString;
                ScaleYAxisUnitString = FftCtrl.Chart2.Setting.YAxisUnitString;
            }
        }
        #endregion

        #region 画面操作
        /// <summary>
        /// フレームキャンバスタッチ操作をした時のイベント
        /// </summary>
        public void Frame_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {
            //マウス操作はここでは受け付けない
            if (e.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            // Pinch zoom applies only to touch, only while paused, and only when no cursor is
            // being moved, so a touch drag on a cursor is not read as a zoom.
            if (FftCtrl.PauseFlag == false)
            {
                return;
            }

            if (FftCtrl.CursorMoveMode != FftCursorManager.CursorMoveMode.None)
            {
                return;
            }


            (FftCtrl.MoveMx, FftCtrl.PreMx, FftCtrl.CurrentMx) = FftCtrl.FrameManipulationDelta(FftCtrl.MoveMx, FftCtrl.PreMx, FftCtrl.CurrentMx, Constant.FftChartWidth,
                                                                                   Constant.FftChartHeight, sxEnablFlg, syEnableFlg, tx, ty, FftCtrl.Chart1.GetExpansionLimit(), e, ref sx, ref sy);

            // FrameManipulationDelta returns the three matrices and updates sx and sy, using the
            // axes and centre fixed when the second finger arrived and Chart1's expansion limit.
            // The product is rebuilt in the MoveMx * PreMx * CurrentMx order used by all input
            // handlers, because drawing reads FftMx and matrix products depend on order.
            FftCtrl.FftMx = FftCtrl.MoveMx * FftCtrl.PreMx * FftCtrl.CurrentMx;           
        }
        /// <summary>
        /// Frameキャンバス開始操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void Frame_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            //マウス操作はここでは受け付けない
            if (e.Pointer.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            // Keeps only the two most recent touch points: a third finger pushes out the oldest.
            // When exactly two are present, the pinch axes and centre are recomputed from them.
            toutchPoint.Add(e.GetCurrentPoint(sender as UIElement));

            if (toutchPoint.Count > 2)
            {
                toutchPoint.RemoveAt(0);
            }

            if (toutchPoint.Count == 2)
            {
                FramePointerEnteredToutchCount2(toutchPoint, ref sxEnablFlg, ref syEnableFlg,
                                                 ref tx, ref ty);
            }
        }

        /// <summary>
        /// Frameキャンバス終了操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void Frame_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            // Leaving the canvas ends any mouse pan and cursor drag for every device type. The
            // touch bookkeeping below runs only for touch pointers.
            mouseBtnState = false;

            FftCtrl.ReleaseCursorDrag();

            //マウス操作はここでは受け付けない
            if (e.Pointer.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }


            if ((toutchPoint.Count > 0) && (2 >= toutchPoint.Count))
            {
                int index = toutchPoint.FindIndex(item =>
                                                    item.PointerId == e.Pointer.PointerId);
                // When a pinch pair breaks, the gesture's scale in CurrentMx is folded into PreMx,
                // CurrentMx is reset to identity, and sx and sy return to 1. The zoom is kept and
                // the next gesture starts fresh. FftMx does not change, since
                // MoveMx*PreMx*CurrentMx equals MoveMx*(PreMx*CurrentMx)*I.
                if (toutchPoint.Count == 2)
                {
                    FftCtrl.PreMx = FftCtrl.PreMx * FftCtrl.CurrentMx;
                    FftCtrl.CurrentMx = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);

                    sx = 1;
                    sy = 1;
                    FftCtrl.FftMx = FftCtrl.MoveMx * FftCtrl.PreMx * FftCtrl.CurrentMx;
                }

                // A pointer not found in the list clears the whole list, so stale points cannot
                // pair with the next finger. Otherwise only the leaving pointer is removed,
                // leaving one or zero points.
                if (0 > index)
                {
                    toutchPoint.Clear();
                }
                else if (index < toutchPoint.Count)
                {
                    toutchPoint.RemoveAt(index);
                }
            }
            else if (toutchPoint.Count > 2)
            {
                toutchPoint.Clear();
            }
        }

        /// <summary>
        /// Frameキャンバス移動操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void Frame_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            // A dragged cursor takes priority over panning: the pointer's X position moves the
            // cursor in the focused frame. Otherwise the canvas pans while the mouse button is
            // held.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            //カーソルAｏｒＢドラッグ中はカーソル移動処理
            if (FftCtrl.CursorManager.CursorA.DragState || FftCtrl.CursorManager.CursorB.DragState)
            {
                FftCtrl.MoveCursor(point.Position.X, focusFrame);
            }
            else
            {
                if (mouseBtnState)
                {
                    // dx and dy are the current position minus the previous one; moving from X 100
                    // to 130 gives dx = 30. FrameMoveDelta turns the delta into new matrices, and
                    // preMousePoint then advances so the next move is measured from here.
                    float dx = (float)-(preMousePoint.Position.X - point.Position.X);
                    float dy = (float)-(preMousePoint.Position.Y - point.Position.Y);

                    (FftCtrl.MoveMx, FftCtrl.PreMx, FftCtrl.CurrentMx) = FftCtrl.FrameMoveDelta(FftCtrl.MoveMx, FftCtrl.PreMx, FftCtrl.CurrentMx, Constant.FftChartWidth, Constant.FftChartHeight, dx, dy);

                    FftCtrl.FftMx = FftCtrl.MoveMx * FftCtrl.PreMx * FftCtrl.CurrentMx;
                    preMousePoint = point;
                }
            }
        }
        /// <summary>
        /// Frameキャンバスポインタプレスをしたときのイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void Frame_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // SelectCursorForClick tests the click against the cursors through this frame's
            // transform and cursor mode. If that starts a cursor move, the window cursor is set
            // and UpdateCursorJogdial hands the jog dial to the matching frame.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            // カーソル選択処理。
            FftCtrl.SelectCursorForClick(point, FftCtrl.FftMx, ViewModel.FftCursorMode, false);
            ViewModel.UpdateFftCursorModeImage();

            if (FftCtrl.CursorMoveMode != FftCursorManager.CursorMoveMode.None)
            {
                ViewModel.FftWindowCursor = MainPageViewModel.FftWindowCursorEnum.HalfFrame1;
            }
            UpdateCursorJogdial();

            //マウスクリック時はマウスパンのため変数初期化

            if (e.Pointer.PointerDeviceType == Windows.Devices.Input.PointerDeviceType.Mouse)
            {
                // Only a mouse press starts a pan; touch input is handled by the manipulation and
                // enter/exit handlers instead.
                mouseBtnState = true;
                preMousePoint = e.GetCurrentPoint(sender as UIElement);
            }
        }

        /// <summary>
        /// Frameキャンバスがリリースしたときのイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void Frame_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Ends both a mouse pan and any cursor drag. The touch lists are left to
            // PointerExited.
            mouseBtnState = false;
            FftCtrl.ReleaseCursorDrag();
        }

        #region HalfFrame1
        /// <summary>
        /// HalfFrame1のDrawイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public void HalfFrame1_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            // Same as Frame_Draw for the first half canvas: shared half-frame drawing, cursor 1
            // with FftMx1, highlighted when focus is HalfFrame1.
            if (iIni == 0)
            {
                return;
            }
            FftCtrl.DrawHalfFrame(args.DrawingSession);
            //カーソルを描画
            if ((ViewModel.VisibilityFotterCursor == Windows.UI.Xaml.Visibility.Visible)
                && (FftCtrl.PauseFlag))
            {
                FftCtrl.DrawHalfCursor1(args.DrawingSession,
                    FftCtrl.FftMx1, focusFrame == Frame.HalfFrame1);
            }

            FftCtrl.UpdateCursorValue();
        }

        /// <summary>
        /// HalfGraph1のDrawイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public void HalfGraph1_Draw(CanvasControl sender,
                                    CanvasDrawEventArgs args)
        {
            // Always shows Chart1 with FftMx1, so its labels come from Chart1 whatever
            // FftPivotIndex is.
            FftCtrl.DrawHalfGraph1(args.DrawingSession,
                                   FftCtrl.FftMx1);

            // チャートスケールの設定
            ScaleXMaxHalfGraph1 = FftCtrl.Chart1.ScaleXMaxText;
            ScaleXMinHalfGraph1 = FftCtrl.Chart1.ScaleXMinText;
            ScaleYMaxHalfGraph1 = FftCtrl.Chart1.ScaleYMaxText;
            ScaleYMinHalfGraph1 = FftCtrl.Chart1.ScaleYMinText;
            ScaleXAxisUnitStringHalfGraph1 = FftCtrl.Chart1.Setting.XAxisUnitString;
            ScaleYAxisUnitStringHalfGraph1 = FftCtrl.Chart1.Setting.YAxisUnitString;
        }

        /// <summary>
        /// HalfFrame1キャンバスタッチ操作をした時のイベント
        /// </summary>
        public void HalfFrame1_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {
            //マウス操作はここでは受け付けない
            if (e.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            // Same gating and matrix update as Frame_ManipulationDelta, using the half-canvas
            // size, the suffix-1 touch state and Chart1's expansion limit.
            if (FftCtrl.PauseFlag == false)
            {
                return;
            }

            if (FftCtrl.CursorMoveMode != FftCursorManager.CursorMoveMode.None)
            {
                return;
            }

            (FftCtrl.MoveMx1, FftCtrl.PreMx1, FftCtrl.CurrentMx1) = FftCtrl.FrameManipulationDelta(FftCtrl.MoveMx1, FftCtrl.PreMx1, FftCtrl.CurrentMx1, Constant.FftHalfChartWidth,
                                                                                   Constant.FftHalfChartHeight, sxEnablFlg1, syEnableFlg1, tx1, ty1, FftCtrl.Chart1.GetExpansionLimit(), e, ref sx1, ref sy1);

            FftCtrl.FftMx1 = FftCtrl.MoveMx1 * FftCtrl.PreMx1 * FftCtrl.CurrentMx1;
        }

        /// <summary>
        /// HalfFrame1キャンバス開始操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame1_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            //マウス操作はここでは受け付けない
            if (e.Pointer.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            // Same two-point window as Frame_PointerEntered, kept in toutchPoint1 and feeding the
            // suffix-1 axis flags and centre.
            toutchPoint1.Add(e.GetCurrentPoint(sender as UIElement));

            if (toutchPoint1.Count > 2)
            {
                toutchPoint1.RemoveAt(0);
            }

            if (toutchPoint1.Count == 2)
            {
                FramePointerEnteredToutchCount2(toutchPoint1, ref sxEnablFlg1, ref syEnableFlg1,
                                                 ref tx1, ref ty1);

            }
        }

        /// <summary>
        /// HalfFrame1キャンバス終了操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame1_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            // Same end-of-pointer handling as Frame_PointerExited, applied to the suffix-1
            // matrices, scales and touch list.
            mouseBtnState = false;
            FftCtrl.ReleaseCursorDrag();

            //マウス操作はここでは受け付けない
            if (e.Pointer.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            if ((toutchPoint1.Count > 0) && (2 >= toutchPoint1.Count))
            {
                int index = toutchPoint1.FindIndex(item =>
                                                    item.PointerId == e.Pointer.PointerId);
                if (toutchPoint1.Count == 2)
                {
                    FftCtrl.PreMx1 = FftCtrl.PreMx1 * FftCtrl.CurrentMx1;
                    FftCtrl.CurrentMx1 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);

                    sx1 = 1;
                    sy1 = 1;
                    FftCtrl.FftMx1 = FftCtrl.MoveMx1 * FftCtrl.PreMx1 * FftCtrl.CurrentMx1;
                }

                if (0 > index)
                {
                    toutchPoint1.Clear();
                }
                else if (index < toutchPoint1.Count)
                {
                    toutchPoint1.RemoveAt(index);
                }
            }
            else if (toutchPoint1.Count > 2)
            {
                toutchPoint1.Clear();
            }

        }

        /// <summary>
        /// HalfFrame1キャンバス移動操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame1_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            // Same drag-or-pan logic as Frame_PointerMoved. It checks cursors A and B and pans the
            // suffix-1 matrices using the half-canvas size.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            //カーソルドラッグ中の場合。
            if (FftCtrl.CursorManager.CursorA.DragState || FftCtrl.CursorManager.CursorB.DragState)
            {
                FftCtrl.MoveCursor(point.Position.X, focusFrame);
            }

            else
            {
                //マウス移動中の場合。
                if (mouseBtnState)
                {
                    float dx = (float)-(preMousePoint.Position.X - point.Position.X);
                    float dy = (float)-(preMousePoint.Position.Y - point.Position.Y);

                    (FftCtrl.MoveMx1, FftCtrl.PreMx1, FftCtrl.CurrentMx1) = FftCtrl.FrameMoveDelta(FftCtrl.MoveMx1, FftCtrl.PreMx1, FftCtrl.CurrentMx1, Constant.FftHalfChartWidth, Constant.FftHalfChartHeight, dx, dy);

                    FftCtrl.FftMx1 = FftCtrl.MoveMx1 * FftCtrl.PreMx1 * FftCtrl.CurrentMx1;
                    preMousePoint = point;
                }
            }
        }
        #endregion

        #region HalfFrame2
        /// <summary>
        /// HalfFrame2のDrawイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public void HalfFrame2_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            if (iIni == 0)
            {
                return;
            }
            // Draws the second half canvas: cursor 2 with FftMx2, highlighted when focus is
            // HalfFrame2. Like the other frames, it recomputes cursor values on every draw.
            FftCtrl.DrawHalfFrame(args.DrawingSession);
            //カーソルを描画
            if ((ViewModel.VisibilityFotterCursor == Windows.UI.Xaml.Visibility.Visible)
                && (FftCtrl.PauseFlag))
            {
                FftCtrl.DrawHalfCursor2(args.DrawingSession,
                    FftCtrl.FftMx2, focusFrame == Frame.HalfFrame2);
            }

            FftCtrl.UpdateCursorValue();
        }

        /// <summary>
        /// HalfGraph2のDrawイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public void HalfGraph2_Draw(CanvasControl sender,
                                    CanvasDrawEventArgs args)
        {
            // Passes MoveMx2 * PreMx2 * CurrentMx2 directly, the same product the input handlers
            // store in FftMx2. The labels come from Chart2.
            FftCtrl.DrawHalfGraph2(args.DrawingSession,
                                   FftCtrl.MoveMx2 * FftCtrl.PreMx2 * FftCtrl.CurrentMx2);

            // チャートスケールの設定
            ScaleXMaxHalfGraph2 = FftCtrl.Chart2.ScaleXMaxText;
            ScaleXMinHalfGraph2 = FftCtrl.Chart2.ScaleXMinText;
            ScaleYMaxHalfGraph2 = FftCtrl.Chart2.ScaleYMaxText;
            ScaleYMinHalfGraph2 = FftCtrl.Chart2.ScaleYMinText;
            ScaleXAxisUnitStringHalfGraph2 = FftCtrl.Chart2.Setting.XAxisUnitString;
            ScaleYAxisUnitStringHalfGraph2 = FftCtrl.Chart2.Setting.YAxisUnitString;
        }
        /// <summary>
        /// HalfFrame2キャンバスタッチ操作をした時のイベント
        /// </summary>
        public void HalfFrame2_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {
            //マウス操作はここでは受け付けない
            if (e.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            // Same gating as the other manipulation handlers, with suffix-2 state and Chart2's
            // expansion limit.
            if (FftCtrl.PauseFlag == false)
            {
                return;
            }

            if (FftCtrl.CursorMoveMode != FftCursorManager.CursorMoveMode.None)
            {
                return;
            }

            (FftCtrl.MoveMx2, FftCtrl.PreMx2, FftCtrl.CurrentMx2) = FftCtrl.FrameManipulationDelta(FftCtrl.MoveMx2, FftCtrl.PreMx2, FftCtrl.CurrentMx2, Constant.FftHalfChartWidth,
                                                                                   Constant.FftHalfChartHeight, sxEnablFlg2, syEnableFlg2, tx2, ty2, FftCtrl.Chart2.GetExpansionLimit(), e, ref sx2, ref sy2);

            FftCtrl.FftMx2 = FftCtrl.MoveMx2 * FftCtrl.PreMx2 * FftCtrl.CurrentMx2;
        }

        /// <summary>
        /// HalfFrame2キャンバス開始操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame2_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            //マウス操作はここでは受け付けない
            if (e.Pointer.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            // Two-point touch window for the second half canvas, feeding the suffix-2 axis flags
            // and centre.
            toutchPoint2.Add(e.GetCurrentPoint(sender as UIElement));

            if (toutchPoint2.Count > 2)
            {
                toutchPoint2.RemoveAt(0);
            }

            if (toutchPoint2.Count == 2)
            {
                FramePointerEnteredToutchCount2(toutchPoint2, ref sxEnablFlg2, ref syEnableFlg2,
                                                 ref tx2, ref ty2);

            }
        }

        /// <summary>
        /// HalfFrame2キャンバス終了操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame2_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            // Ends pan and drag, then for touch folds and resets the suffix-2 pinch state when a
            // pair breaks.
            mouseBtnState = false;
            FftCtrl.ReleaseCursorDrag();

            //マウス操作はここでは受け付けない
            if (e.Pointer.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                return;
            }

            if ((toutchPoint2.Count > 0) && (2 >= toutchPoint2.Count))
            {
                int index = toutchPoint2.FindIndex(item =>
                                                    item.PointerId == e.Pointer.PointerId);
                if (toutchPoint2.Count == 2)
                {
                    FftCtrl.PreMx2 = FftCtrl.PreMx2 * FftCtrl.CurrentMx2;
                    FftCtrl.CurrentMx2 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);

                    sx2 = 1;
                    sy2 = 1;
                    FftCtrl.FftMx2 = FftCtrl.MoveMx2 * FftCtrl.PreMx2 * FftCtrl.CurrentMx2;
                }

                if (0 > index)
                {
                    toutchPoint2.Clear();
                }
                else if (index < toutchPoint2.Count)
                {
                    toutchPoint2.RemoveAt(index);
                }
            }
            else if (toutchPoint1.Count > 2)
            {
                toutchPoint1.Clear();
            }
        }

        /// <summary>
        /// HalfFrame2キャンバス移動操作をした時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame2_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            // Here a drag is detected from CursorA2 and CursorB2 rather than CursorA and CursorB;
            // otherwise it pans the suffix-2 matrices.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            //カーソルドラッグ中の場合。
            if (FftCtrl.CursorManager.CursorA2.DragState ||
                FftCtrl.CursorManager.CursorB2.DragState)
            {
                FftCtrl.MoveCursor(point.Position.X, focusFrame);
            }

            else
            {
                //マウス移動中の場合。
                if (mouseBtnState)
                {
                    float dx = (float)-(preMousePoint.Position.X - point.Position.X);
                    float dy = (float)-(preMousePoint.Position.Y - point.Position.Y);

                    (FftCtrl.MoveMx2, FftCtrl.PreMx2, FftCtrl.CurrentMx2) = FftCtrl.FrameMoveDelta(FftCtrl.MoveMx2, FftCtrl.PreMx2, FftCtrl.CurrentMx2, Constant.FftHalfChartWidth, Constant.FftHalfChartHeight, dx, dy);

                    FftCtrl.FftMx2 = FftCtrl.MoveMx2 * FftCtrl.PreMx2 * FftCtrl.CurrentMx2;
                    preMousePoint = point;
                }
            }
        }
        #endregion

        /// <summary>
        /// Button<>のClickイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        public void Button_Click(object sender, RoutedEventArgs e)
        {
            // Showing the settings panel also detaches the jog dial. The VisibilityFFTSetting
            // change runs UpdateCursorJogdial, which requires that panel to be collapsed.
            ViewModel.VisibilityFFTSetting = Windows.UI.Xaml.Visibility.Visible;
        }

        /// <summary>
        /// MeasureActiveButton<>のClickイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        public void MeasureActiveButton_Click(object sender, RoutedEventArgs e)
        {
            // 測定有効無効設定を反転
            FftCtrl.MeasureActive = !FftCtrl.MeasureActive;
        }

        /// <summary>
        /// Button1<>のClickイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        public void Button_Click1(object sender, RoutedEventArgs e)
        {
            // 印刷画像ファイル作成
            FftCtrl.MakePrintImage1Window(FftCtrl.FftMx, ViewModel.FftPivotIndex);
            // One click makes both print images: the single-view image from FftMx and the chart
            // chosen by FftPivotIndex, and the two-view image from FftMx1 and FftMx2.
            FftCtrl.MakePrintImage2Window(FftCtrl.FftMx1, FftCtrl.FftMx2);
        }

        /// <summary>
        /// Frameキャンバスのマウスホイールを制御します。
        /// </summary>
        public void Frame_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // MouseWheelDelta is divided by 120 in integer arithmetic and negated. One standard
            // notch up (+120) gives -1 and one down (-120) gives +1; any delta smaller than 120 in
            // size gives 0.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            int wheelDelta = point.Properties.MouseWheelDelta;
            wheelDelta = wheelDelta / 120 * -1;
            // 一時停止状態の時のみ拡大・縮小・端キーを受け付けます。    
            if (!ViewModel.PauseChecked)
            {
                return;
            }

            //ジョグダイヤルオプションが
            //接続されているときは処理を行いません。
            if (ViewModel.MainControl.RA3100.RA3100Event.GetJogdialUsing())
            {
                return;
            }

            // Modifier keys are read from the window's current key state by masking with Down;
            // VirtualKey.Menu is the Alt key. FrameWheelDelta receives all four flags together
            // with the step and the shifted mouse position.
            bool shift = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Shift) &
                Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool ctrl = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Control) &
              Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool alt = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Menu) &
               Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool z = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Z) &
               Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
            // マウス位置はモニター・保存データ表示周波数解析(1枚で表示)で
            // header下の位置が原点となるので20(header高さ分)ずらします。
            float mousePosX = (float)point.Position.X;
            float mousePoxY = (float)(point.Position.Y - 20.0d);
            (FftCtrl.MoveMx, FftCtrl.PreMx, FftCtrl.CurrentMx) = FftCtrl.FrameWheelDelta(FftCtrl.MoveMx, FftCtrl.PreMx, FftCtrl.CurrentMx, Constant.FftChartWidth, Constant.FftChartHeight,
                ctrl, shift, alt, z, mousePosX, mousePoxY, FftCtrl.Chart1.GetExpansionLimit(), wheelDelta, ref sx, ref sy);

            // Unlike a pinch, each wheel step is committed at once. FftMx is formed first, then
            // CurrentMx is folded into PreMx and reset to identity, so the next notch starts fresh
            // while FftMx stays equal to the new product.
            FftCtrl.FftMx = FftCtrl.MoveMx * FftCtrl.PreMx * FftCtrl.CurrentMx;

            FftCtrl.PreMx = FftCtrl.PreMx * FftCtrl.CurrentMx;
            FftCtrl.CurrentMx = new System.Numerics.Matrix3x2(1f, 0f, 0f, 1f, 0, 0);
        }

        /// <summary>
        /// HalfFrame1キャンバスのマウスホイールを制御します。
        /// </summary>
        public void HalfFrame1_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // Same wheel handling as Frame_PointerWheelChanged for HalfFrame1, with the suffix-1
            // matrices, sx1/sy1 and Chart1's limit. This handler skips the jog-dial option check.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            int wheelDelta = point.Properties.MouseWheelDelta;
            wheelDelta = wheelDelta / 120 * -1;
            // 一時停止状態の時のみ拡大・縮小・端キーを受け付けます。    
            if (!ViewModel.PauseChecked)
            {
                return;
            }

            bool shift = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Shift) &
                Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool ctrl = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Control) &
              Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool alt = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Menu) &
               Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool z = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Z) &
               Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
            // マウス位置はモニター・保存データ表示周波数解析(1枚で表示)で
            // header下の位置が原点となるので20(header高さ分)ずらします。
            float mousePosX = (float)point.Position.X;
            float mousePoxY = (float)(point.Position.Y - 20.0d);
            (FftCtrl.MoveMx1, FftCtrl.PreMx1, FftCtrl.CurrentMx1) = FftCtrl.FrameWheelDelta(FftCtrl.MoveMx1, FftCtrl.PreMx1, FftCtrl.CurrentMx1, Constant.FftChartWidth, Constant.FftHalfChartHeight,
                ctrl, shift, alt, z, mousePosX, mousePoxY, FftCtrl.Chart1.GetExpansionLimit(), wheelDelta, ref sx1, ref sy1);

            FftCtrl.FftMx1 = FftCtrl.MoveMx1 * FftCtrl.PreMx1 * FftCtrl.CurrentMx1;

            FftCtrl.PreMx1 = FftCtrl.PreMx1 * FftCtrl.CurrentMx1;
            FftCtrl.CurrentMx1 = new System.Numerics.Matrix3x2(1f, 0f, 0f, 1f, 0, 0);
        }

        /// <summary>
        /// HalfFrame2キャンバスのマウスホイールを制御します。
        /// </summary>
        public void HalfFrame2_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // Same as the HalfFrame1 wheel handler, but with the suffix-2 matrices, sx2/sy2 and
            // Chart2's expansion limit.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            int wheelDelta = point.Properties.MouseWheelDelta;
            wheelDelta = wheelDelta / 120 * -1;
            // 一時停止状態の時のみ拡大・縮小・端キーを受け付けます。    
            if (!ViewModel.PauseChecked)
            {
                return;
            }

            bool shift = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Shift) &
                Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool ctrl = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Control) &
              Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool alt = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Menu) &
               Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;

            bool z = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Z) &
               Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
            // マウス位置はモニター・保存データ表示周波数解析(1枚で表示)で
            // header下の位置が原点となるので20(header高さ分)ずらします。
            float mousePosX = (float)point.Position.X;
            float mousePoxY = (float)(point.Position.Y - 20.0d);
            (FftCtrl.MoveMx2, FftCtrl.PreMx2, FftCtrl.CurrentMx2) = FftCtrl.FrameWheelDelta(FftCtrl.MoveMx2, FftCtrl.PreMx2, FftCtrl.CurrentMx2, Constant.FftChartWidth, Constant.FftHalfChartHeight,
                ctrl, shift, alt, z, mousePosX, mousePoxY, FftCtrl.Chart2.GetExpansionLimit(), wheelDelta, ref sx2, ref sy2);

            FftCtrl.FftMx2 = FftCtrl.MoveMx2 * FftCtrl.PreMx2 * FftCtrl.CurrentMx2;

            FftCtrl.PreMx2 = FftCtrl.PreMx2 * FftCtrl.CurrentMx2;
            FftCtrl.CurrentMx2 = new System.Numerics.Matrix3x2(1f, 0f, 0f, 1f, 0, 0);
        }

        /// <summary>
        /// HalfFrame1キャンバスポインタプレスをしたときのイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame1_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // Cursor hit test through FftMx1. Starting a cursor move marks HalfFrame1 as the
            // window cursor, so the jog dial follows this canvas.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            // カーソル選択処理。
            FftCtrl.SelectCursorForClick(point, FftCtrl.FftMx1, ViewModel.FftCursorMode, false);
            ViewModel.UpdateFftCursorModeImage();

            if (FftCtrl.CursorMoveMode != FftCursorManager.CursorMoveMode.None)
            {
                ViewModel.FftWindowCursor = MainPageViewModel.FftWindowCursorEnum.HalfFrame1;
            }
            UpdateCursorJogdial();

            //マウスクリック時はマウスパンのため変数初期化
            if (e.Pointer.PointerDeviceType == Windows.Devices.Input.PointerDeviceType.Mouse)
            {
                mouseBtnState = true;
                preMousePoint = e.GetCurrentPoint(sender as UIElement);
            }
        }

        /// <summary>
        /// HalfFrame1キャンバスがリリースしたときのイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame1_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Ends pan and cursor drag for this canvas.
            mouseBtnState = false;
            FftCtrl.ReleaseCursorDrag();
        }

        /// <summary>
        /// HalfFrame2キャンバスポインタプレスをしたときのイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame2_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // Hit test through FftMx2, passing true as the last argument where the other two
            // canvases pass false. A started move marks HalfFrame2 as the window cursor.
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            // カーソル選択処理。
            FftCtrl.SelectCursorForClick(point, FftCtrl.FftMx2, ViewModel.FftCursorMode, true);
            ViewModel.UpdateFftCursorModeImage();

            if (FftCtrl.CursorMoveMode != FftCursorManager.CursorMoveMode.None)
            {
                ViewModel.FftWindowCursor = MainPageViewModel.FftWindowCursorEnum.HalfFrame2;
            }
            UpdateCursorJogdial();

            //マウスクリック時はマウスパンのため変数初期化
            if (e.Pointer.PointerDeviceType == Windows.Devices.Input.PointerDeviceType.Mouse)
            {
                mouseBtnState = true;
                preMousePoint = e.GetCurrentPoint(sender as UIElement);
            }
        }

        /// <summary>
        /// HalfFrame2キャンバスがリリースしたときのイベントです。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PointerRoutedEventArgs</param>
        public void HalfFrame2_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            mouseBtnState = false;
            FftCtrl.ReleaseCursorDrag();
        }

        /// <summary>
        /// 描画用タイマーを開始します。
        /// </summary>
        private void TimerStart()
        {
            // Does nothing before Initialize. The 0.016 s interval gives about 62 ticks per second
            // (1 / 0.016 = 62.5).
            if (iIni == 0)
            {
                return;
            }
            timer = new DispatcherTimer();

            // 描画周期
            timer.Interval = TimeSpan.FromSeconds(0.016);
            timer.Tick += _timer_Tick;
            timer.Start();

        }

        /// <summary>
        /// タイマーを止めます。
        /// </summary>
        private void TimerStop()
        {
            // The null-conditional call makes stopping before any timer exists a no-op, for
            // example when the app starts outside RandD mode.
            timer?.Stop();
        }

        /// <summary>
        /// タイマーを制御します。
        /// </summary>
        private void _timer_Tick(object sender, object e)
        {

            // Every tick publishes on all six aggregators, whether or not a given canvas is
            // visible, and then refreshes the peak text.
            FrameInvalidateRequest.GetEvent<PubSubEvent>()
                                                        .Publish();
            HalfFrame1InvalidateRequest.GetEvent<PubSubEvent>()
                                                        .Publish();
            HalfFrame2InvalidateRequest.GetEvent<PubSubEvent>()
                                                        .Publish();
            GraphInvalidateRequest.GetEvent<PubSubEvent>()
                                                        .Publish();
            HalfGraph1InvalidateRequest.GetEvent<PubSubEvent>()
                                                        .Publish();
            HalfGraph2InvalidateRequest.GetEvent<PubSubEvent>()
                                                        .Publish();
            FftCtrl.UpdatePeakText();
        }
        /// <summary>
        /// モニターの一時停止
        /// </summary>
        private void Pause()
        {
            // Only the monitor pause flag changes; the transforms are left as they are. The zoom
            // handlers read FftCtrl.PauseFlag before acting.
            FftCtrl.PauseFlagMonitor = true;
        }
        /// <summary>
        /// リプレイの一時停止
        /// </summary>
        private void PauseSaisei()
        {
            // Only the replay pause flag changes; zoom and pan are kept while paused.
            FftCtrl.PauseFlagSaisei = true;
        }

        /// <summary>
        /// モニターの一時停止から戻る。
        /// </summary>
        private void UnPause()
        {
            // Resetting all nine matrices to identity returns every canvas to unit scale and no
            // offset. The products are identity in any order, so the Current-before-Pre order used
            // here gives the same FftMx values as elsewhere.
            FftCtrl.PauseFlagMonitor = false;
            FftCtrl.MoveMx = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.CurrentMx = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.PreMx = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.MoveMx1 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.CurrentMx1 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.PreMx1 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.MoveMx2 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.CurrentMx2 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.PreMx2 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.FftMx = FftCtrl.MoveMx * FftCtrl.CurrentMx * FftCtrl.PreMx;
            FftCtrl.FftMx1 = FftCtrl.MoveMx1 * FftCtrl.CurrentMx1 * FftCtrl.PreMx1;
            FftCtrl.FftMx2 = FftCtrl.MoveMx2 * FftCtrl.CurrentMx2 * FftCtrl.PreMx2;
        }

        /// <summary>
        /// リプレイの一時停止から戻る。
        /// </summary>
        private void UnPauseSaisei()
        {
            // Replay counterpart of UnPause: it clears the replay pause flag and resets all three
            // canvases to identity transforms.
            FftCtrl.PauseFlagSaisei = false;
            FftCtrl.MoveMx = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.CurrentMx = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.PreMx = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.MoveMx1 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.CurrentMx1 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.PreMx1 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.MoveMx2 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.CurrentMx2 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.PreMx2 = new System.Numerics.Matrix3x2(1, 0, 0, 1, 0, 0);
            FftCtrl.FftMx = FftCtrl.MoveMx * FftCtrl.CurrentMx * FftCtrl.PreMx;
            FftCtrl.FftMx1 = FftCtrl.MoveMx1 * FftCtrl.CurrentMx1 * FftCtrl.PreMx1;
            FftCtrl.FftMx2 = FftCtrl.MoveMx2 * FftCtrl.CurrentMx2 * FftCtrl.PreMx2;
        }

        /// <summary>
        /// ラジオボタンの切替え、ファイル選択(TextBox) に対応した更新処理を行います。
        /// </summary>
        private async void SetSaisei_Checked()
        {
            // 今回読み込んだファイルが前回と同じかどうかを判別するフラグを立てる
            if (iIni == 1)
            {
                // Compares the stored replay path with the newly selected folder. A matching path
                // sets SameFileSelected; a different one is stored and sets DifferentFileSelected.
                if (FftCtrl.RecordDataFolderPathForReplay ==
                    ViewModel.RecDataSelectedFolderName)
                {
                    FftCtrl.SameFileSelected = true;
                }
                else
                {
                    FftCtrl.RecordDataFolderPathForReplay =
                        ViewModel.RecDataSelectedFolderName;
                    FftCtrl.DifferentFileSelected = true;
                }

                // UpdateReplayFileSelection is awaited, so the cursor-button enable states are
                // computed only after it finishes.
                await FftCtrl.UpdateReplayFileSelection();
                    
                FftCtrl.UpdateCenterToCursorEnabled();
                FftCtrl.UpdateCursorToCenterEnabled();
                FftCtrl.UpdateCursorSelectEnabled();
                FftCtrl.UpdateCursorTartgetEnabled();
            }
        }
        /// <summary>
        /// ズーム画面の表示を更新する
        /// </summary>
        private void UpdateZoomFactorVisibility()
        {
            // With one graph and paused, only the full-size label shows. With two graphs and
            // paused, both half labels show. When not paused, all three are collapsed.
            ZoomFactorVisibility = (FftCtrl.FftSetting1.NumGraphDisplay
                                   == FFTSetting.NumGraphDisplayed.One)
                                   && FftCtrl.PauseFlag ?
                                   Visibility.Visible : Visibility.Collapsed;
            ZoomFactor1Visibility = FftCtrl.FftSetting1.NumGraphDisplay
                                   == FFTSetting.NumGraphDisplayed.Two
                                   && FftCtrl.PauseFlag ?
                                  Visibility.Visible : Visibility.Collapsed;
            ZoomFactor2Visibility = FftCtrl.FftSetting1.NumGraphDisplay
                                   == FFTSetting.NumGraphDisplayed.Two
                                   && FftCtrl.PauseFlag ?
                                  Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// ズーム画面の表示横軸、縦軸の表示を更新する
        /// </summary>
        private void UpdateZoomFactorForView()
        {
            // M11 and M22 are the transform's diagonal terms, shown as the X and Y zoom factors.
            // The "0.00" format rounds to two decimals, so 1.234 shows as "1.23".
            ZoomFactorXForView = FftCtrl.FftMx.M11.ToString("0.00");
            ZoomFactorYForView = FftCtrl.FftMx.M22.ToString("0.00");
        }

        /// <summary>
        /// Same formatting as UpdateZoomFactorForView, taken from FftMx1.
        /// </summary>
        private void UpdateZoomFactor1ForView()
        {
            ZoomFactor1XForView = FftCtrl.FftMx1.M11.ToString("0.00");
            ZoomFactor1YForView = FftCtrl.FftMx1.M22.ToString("0.00");
        }

        /// <summary>
        /// Same formatting as UpdateZoomFactorForView, taken from FftMx2.
        /// </summary>
        private void UpdateZoomFactor2ForView()
        {
            ZoomFactor2XForView = FftCtrl.FftMx2.M11.ToString("0.00");
            ZoomFactor2YForView = FftCtrl.FftMx2.M22.ToString("0.00");
        }

        /// <summary>
        /// 周波数解析画像のタッチ操作(2点の場合)を制御します。
        /// </summary>
        /// <param name="toutchPoint">toutchPoint</param>
        /// <param name="sxEnableFlg">sxEnableFlg</param>
        /// <param name="syEnableFlg">syEnableFlg</param>
        /// <param name="tx">tx</param>
        /// <param name="ty">ty</param>
        private void FramePointerEnteredToutchCount2(
            System.Collections.Generic.List<PointerPoint> toutchPoint,
            ref bool sxEnableFlg, ref bool syEnableFlg,
            ref float tx, ref float ty)
        {
            // Atan2 of the vector between the two fingers, converted to degrees and made absolute,
            // gives 0 to 180. Values near 0 or 180 mean the fingers lie side by side horizontally;
            // 90 means one is above the other.
            double radAngle = Math.Atan2(toutchPoint[0].Position.Y - toutchPoint[1].Position.Y,
                                      toutchPoint[0].Position.X - toutchPoint[1].Position.X);

            double angle;
            angle = Math.Abs(radAngle * 180 / Math.PI);

            // X scaling is allowed when the fingers lie within 67.5 degrees of horizontal. Fingers
            // at (0,0) and (100,0) give 180, so only X scales, with tx = 50. Fingers at (0,0) and
            // (0,100) give 90, so only Y scales, with ty = 50. Fingers at (0,0) and (100,100) give
            // 135, so both axes scale.
            sxEnableFlg = (angle < 90 - 22.5) || (90 + 22.5 < angle);

            if (sxEnableFlg)
            {
                tx = (float)(toutchPoint[0].Position.X + toutchPoint[1].Position.X) / 2;
            }

            // Y scaling is allowed strictly between 22.5 and 157.5 degrees, so in the bands from
            // 22.5 to 67.5 and from 112.5 to 157.5 both axes scale together.
            syEnableFlg = (22.5 < angle) && (angle < 90 + 45 + 22.5);
            if (syEnableFlg)
            {
                ty = (float)(toutchPoint[0].Position.Y + toutchPoint[1].Position.Y) / 2;
            }
        }

        /// <summary>
        /// カーソルジョグダイヤルを更新します。
        /// </summary>
        private void UpdateCursorJogdial()
        {
            // The jog dial is only eligible while the FFT view and footer cursor bar are visible,
            // both settings panels are collapsed and the view is paused. If any of these fails,
            // control falls through to detaching the dial and clearing focus.
            if (ViewModel.VisibilityFFT == Windows.UI.Xaml.Visibility.Visible &&
                ViewModel.VisibilityFotterCursor == Windows.UI.Xaml.Visibility.Visible &&
                ViewModel.VisibilityFFTSetting == Windows.UI.Xaml.Visibility.Collapsed &&
                ViewModel.VisibilitySetting == Visibility.Collapsed &&
                FftCtrl.PauseFlag
                )
            {
                #region 表示される可能性がある全ての条件
                //1. 1パート1ポイント、チャート1のプロットあり。
                //2. 1パート1ポイント、チャート2のプロットあり。
                //3. 1パート2ポイント、ウィンドウ選択が1だかつチャート1のプロットがある。
                //3. 1パート2ポイント、ウィンドウ選択が2だかつチャート2のプロットがある。
                #endregion

                if (((FftCtrl.FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayed.One) &&
                (FftCtrl.Chart1.Plots != null || FftCtrl.Chart2.Plots != null)) ||
                ((FftCtrl.FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayed.Two) &&
                (ViewModel.FftWindowCursor == MainPageViewModel.FftWindowCursorEnum.HalfFrame1
                && FftCtrl.Chart1.Plots != null) ||
                (FftCtrl.FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayed.Two) &&
                (ViewModel.FftWindowCursor == MainPageViewModel.FftWindowCursorEnum.HalfFrame2
                && FftCtrl.Chart2.Plots != null)))
                {
                    // カーソル移動していない場合
                    if (FftCtrl.CursorMoveMode == FftCursorManager.CursorMoveMode.None)
                    {
                        // The data check passes for one graph when either chart has plots, or for
                        // two graphs when the selected half window's chart has plots. With no
                        // cursor being moved, the dial is detached and focus cleared.
                        ViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged
                            (RA3100Event_JogdialRotationChanged);
                        focusFrame = Frame.None;
                    }
                    else
                    {
                        // With a cursor moving, focus follows the layout: the full frame for one
                        // graph, otherwise the half frame named by FftWindowCursor. The rotation
                        // handler is then attached.
                        if (FftCtrl.FftSetting1.NumGraphDisplay ==
                            FFTSetting.NumGraphDisplayed.One)
                        {
                            focusFrame = Frame.Frame;
                        }
                        else if (ViewModel.FftWindowCursor ==
                                   MainPageViewModel.FftWindowCursorEnum.HalfFrame1)
                        {
                            focusFrame = Frame.HalfFrame1;
                        }
                        else
                        {
                            focusFrame = Frame.HalfFrame2;
                        }
                        ViewModel.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged
                            (RA3100Event_JogdialRotationChanged);
                    }
                    return;
                }
            }

            // Reached when any eligibility condition fails. The handler is removed and focus set
            // to None, so later rotation is ignored.
            ViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged
                (RA3100Event_JogdialRotationChanged);
            focusFrame = Frame.None;
        }

        /// <summary>
        /// 測定有効ボタンの有効/無効設定を行います。
        /// </summary>
        private void UpdateMeasureActiveEnabled()
        {
            // Record disables the toggle; Monitor, Replay and any other display state enable it.
            switch (ViewModel.GUIDisplayState)
            {
                case MainPageViewModel.GUIDisplayStateEnum.Record:
                    MeasureActiveEnabled = false;
                    break;
                default:
                    MeasureActiveEnabled = true;
                    break;
            }
        }

        private void ViewModel_FftFocusRequesuted(object sender, EventArgs e)
        {
            // Picks the replay settings in the Replay display state and the monitor settings
            // otherwise, then sets focus from that setting's graph count and the window cursor.
            FFTSetting fftSetting;
            if (ViewModel.GUIDisplayState ==
                MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                fftSetting = FftCtrl.FftSetting1Saisei;
            }
            else
            {
                fftSetting = FftCtrl.FftSetting1Monitor;
            }

            // One graph gives the full frame; otherwise FftWindowCursor chooses HalfFrame1, with
            // every other value meaning HalfFrame2. UpdateCursorJogdial then runs and may reset
            // focus to None if its eligibility checks fail or no cursor is moving.
            if (fftSetting.NumGraphDisplay ==
                FFTSetting.NumGraphDisplayed.One)
            {
                focusFrame = Frame.Frame;
            }
            else if (ViewModel.FftWindowCursor ==
                MainPageViewModel.FftWindowCursorEnum.HalfFrame1)
            {
                focusFrame = Frame.HalfFrame1;
            }
            else
            {
                focusFrame = Frame.HalfFrame2;
            }
            UpdateCursorJogdial();
        }

        #endregion
    }
}
