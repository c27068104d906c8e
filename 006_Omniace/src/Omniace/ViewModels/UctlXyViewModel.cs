/*
 * Drives the XY chart view. Initialize wires this view model to the XY model held by the main page
 * view model. It then reacts to property changes on the main view model, the model and each chart
 * by switching XyBase modes, pause flags and zoom state. Win2D canvas handlers pass each drawing
 * session to XyBase, and redraws are requested through Prism events: a DispatcherTimer publishes
 * XyInvalidateRequest in RandD control mode, while scale, grid, channel and scroll changes publish
 * GridInvalidateRequest. Zoom and scroll state is kept separately for Mode 0 (Saisei) and all
 * other modes (monitor), and mouse wheel or drag input moves the ScrollViewer only while
 * PauseChecked is set. Dispatcher and ViewModel must be assigned before Initialize runs, because
 * it reads both.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Events;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Devices.Input;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.ViewModels
{
    public class UctlXyViewModel : ViewModelBase
    {
        /// <summary>
        /// Initialization flag: 0 until Initialize has made every subscription, then 1. The draw
        /// handlers, TimerStart, XyZoomCtl_ViewChanged and the Kiroku, Monitar and Saisei setters
        /// do nothing while it is 0.
        /// </summary>
        private int iIni = 0;

        /// <summary>
        /// Carries a ZoomInfo (offsets and zoom factor) to listeners. It is published on mode and
        /// zoom-mode changes and when Grid5 loads.
        /// </summary>
        public EventAggregator XyZoomChecgeRequest { get; } = new EventAggregator();
        /// <summary>
        /// Published on every timer tick to ask for the XY canvases to be redrawn.
        /// </summary>
        public EventAggregator XyInvalidateRequest { get; } = new EventAggregator();
        /// <summary>
        /// Published without a payload when scale text, grid visibility, a chart channel or the
        /// scroll view changes, so the grid layers are redrawn.
        /// </summary>
        public EventAggregator GridInvalidateRequest { get; } = new EventAggregator();

        public Models.XY XyBase { get; set; }

        /// <summary>
        /// Win2D shared device that Initialize passes to XyBase.
        /// </summary>
        private CanvasDevice device;

        /// <summary>
        /// Initialize copies this into XyBase, and ControlModeChange runs its work through it, so
        /// it must be set before either is used.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; } = null;

        public MainPageViewModel ViewModel { get; set; }

        private DispatcherTimer timer;

        /// <summary>
        /// Last mouse position seen during a drag. Each move pans by the distance from this point
        /// and then replaces it.
        /// </summary>
        private PointerPoint preMousePoint;
        /// <summary>
        /// True from a mouse press made while paused until the release, or until the pointer exits
        /// through a side edge. Drag-panning happens only while it is set.
        /// </summary>
        private bool mouseBtnStatus;
        /// <summary>
        /// Zoom state for every mode other than 0. It starts at offset 0,0 and factor 0.375, which
        /// is also the lowest factor the wheel zoom allows.
        /// </summary>
        public ZoomInfo MonitorZoomInfo { get; } = new ZoomInfo() { HorizontalOffset = 0, VerticalOffset = 0, ZoomFactor = 0.375f };
        /// <summary>
        /// Zoom state for Mode 0, kept apart so that each mode's view can be restored where it was
        /// left.
        /// </summary>
        public ZoomInfo SaiseiZoomInfo { get; } = new ZoomInfo() { HorizontalOffset = 0, VerticalOffset = 0, ZoomFactor = 0.375f };

        private Visibility _ZoomFactorMonitorVisivility = Visibility.Collapsed;
        public Visibility ZoomFactorMonitorVisivility
        {
            get { return _ZoomFactorMonitorVisivility; }
            set { SetProperty(ref _ZoomFactorMonitorVisivility, value); }
        }

        private Visibility _ZoomFactorSaiseiVisivility = Visibility.Collapsed;
        public Visibility ZoomFactorSaiseiVisivility
        {
            get { return _ZoomFactorSaiseiVisivility; }
            set { SetProperty(ref _ZoomFactorSaiseiVisivility, value); }
        }

        /// <summary>
        /// Starts collapsed and is made visible once, 400 ms after the first scroll view change.
        /// </summary>
        private Visibility _Xy1Visibility = Visibility.Collapsed;
        public Visibility Xy1Visibility
        {
            get => _Xy1Visibility;
            set => SetProperty(ref _Xy1Visibility, value);
        }

        /// <summary>
        /// Guards the one-time delayed reveal of Xy1 in XyZoomCtl_ViewChanged.
        /// </summary>
        private bool first = true;

        public void Initialize()
        {
            // Takes the same XyBase reference the main page view model holds, so both work on one
            // model.
            this.XyBase = ViewModel.XyBase;
            this.device = CanvasDevice.GetSharedDevice();
            this.XyBase.Dispatcher = this.Dispatcher;
            this.XyBase.MainControl = ViewModel.MainControl;
            this.XyBase.Initialize(this.device, ViewModel);
            this.XyBase.ChangeScaleVisible(-1);
            ViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent
                += this.ControlModeChange;
            this.XyBase.PropertyChanged += XY_PropertyChanged;
            foreach (var x in this.XyBase.Chart)
            {
                x.PropertyChanged += XyChart_PropertyChanged;
            }
            // Set only after all subscriptions exist. It must come before the TimerStart call
            // below, which returns early while iIni is 0.
            this.iIni = 1;

            // If the recorder is already in RandD mode, the redraw timer starts now, because the
            // subscription above only sees control-mode events raised after this point.
            if (this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == Models.RA3100RecordParameter.ControlModeEnum.RandD)
            {
                this.TimerStart();
            }
        }

        /// <summary>
        /// Routes main view model changes by property name and ignores all other names. It is async
        /// void because the folder-name case awaits XyBase loading.
        /// </summary>
        private async void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // PauseChecked drives one of two flag pairs, chosen by the measure button. Each
                // pause method also checks XyBase.Mode before changing anything.
                case "PauseChecked":
                    if (ViewModel.MeasureBtnChecked == false)
                    {
                        //計測ボタンが押されてない時は測定一時停止・再生停止を受け付けない
                        if (ViewModel.PauseChecked == true)
                        {
                            this.PauseSaisei();
                        }
                        else
                        {
                            this.UnPauseSaisei();
                        }
                    }
                    else
                    {
                        //計測ボタンが押されている時は時は収録一時停止・収録停止を受け付けない
                        if (ViewModel.PauseChecked == true)
                        {
                            this.Pause();
                        }
                        else
                        {
                            this.UnPause();
                        }
                    }
                    break;

                case "DialogBoxXyClearChecked":
                    // Only the change to false is acted on. ClearDialogXy sets this true when the
                    // dialog opens, and the return to false decides whether to clear.
                    if (ViewModel.DialogBoxXyClearChecked == false)
                    {
                        this.SetDialogClear_Unchecked();
                    }
                    break;

                case "GUIDisplayState":
                    // Display-state changes switch XyBase.Mode only while the recorder status
                    // reports RandD. Monitor gives Mode 1 and Record gives Mode 2 through setters
                    // that check iIni; Replay sets Mode 0 directly without that check.
                    if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.RandD)
                    {
                        switch (ViewModel.GUIDisplayState)
                        {
                            case MainPageViewModel.GUIDisplayStateEnum.Monitor:
                                this.SetMonitar_Checked();
                                break;

                            case MainPageViewModel.GUIDisplayStateEnum.Record:
                                this.SetKiroku_Checked();
                                break;

                            case MainPageViewModel.GUIDisplayStateEnum.Replay:
                                this.XyBase.Mode = 0;
                                break;
                        }
                    }
                    break;

                // Selecting a record folder reloads Saisei data; SetSaisei_Checked handles
                // re-selecting the same folder.
                case "RecDataSelectedFolderName":
                    await this.SetSaisei_Checked();
                    break;
            }
        }
        /// <summary>
        /// Handles the recorder's control-mode event. Work runs through Dispatcher.RunAsync, so the
        /// DispatcherTimer and XyBase calls happen on the dispatcher's thread.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            switch (controlMode)
            {
                case RA3100RecordParameter.ControlModeEnum.RandD:
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        this.TimerStart();
                    });
                    break;

                // Switching to MFG stops the redraw timer and clears with ClearMode 0 directly,
                // without the confirmation dialog.
                case RA3100RecordParameter.ControlModeEnum.MFG:
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    this.TimerStop();
                    this.XyBase.ClearMode = 0;
                    this.XyBase.ClearXy();
                });
                    break;
            }
        }
        private void XY_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                    // On a mode switch, the saved zoom of the new mode is reapplied only if that
                    // mode is paused. For example, moving to Mode 0 with PauseFlagSaisei true
                    // publishes SaiseiZoomInfo, while an unpaused mode gets no zoom event.
                    if (XyBase.Mode == 0 && XyBase.PauseFlagSaisei == true)
                    {
                        XyZoomChecgeRequest.GetEvent<PubSubEvent<ZoomInfo>>().Publish(SaiseiZoomInfo);
                    }
                    else if (XyBase.Mode != 0 && XyBase.PauseFlag == true)
                    {
                        XyZoomChecgeRequest.GetEvent<PubSubEvent<ZoomInfo>>().Publish(MonitorZoomInfo);
                    }
                    break;

                case "ScaleTextX1":
                case "ScaleTextX5":
                case "ScaleTextY1":
                case "ScaleTextY5":
                    this.GridInvalidateRequest.GetEvent<PubSubEvent>().Publish();

                    break;

                case "GridOn":
                    GridInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    break;

                case "ZmMode":
                    // Turning zoom off resets the current mode's ZoomInfo to offset 0,0 and factor
                    // 0.375 and publishes it. The other mode's saved zoom is left unchanged.
                    if (XyBase.ZmMode == ZoomMode.Disabled)
                    {
                        if (XyBase.Mode == 0)
                        {
                            this.SaiseiZoomInfo.HorizontalOffset = 0;
                            this.SaiseiZoomInfo.VerticalOffset = 0;
                            this.SaiseiZoomInfo.ZoomFactor = 0.375f;
                            this.XyZoomChecgeRequest.GetEvent<PubSubEvent<ZoomInfo>>().Publish(this.SaiseiZoomInfo);
                        }
                        else
                        {
                            this.MonitorZoomInfo.HorizontalOffset = 0;
                            this.MonitorZoomInfo.VerticalOffset = 0;
                            this.MonitorZoomInfo.ZoomFactor = 0.375f;
                            this.XyZoomChecgeRequest.GetEvent<PubSubEvent<ZoomInfo>>().Publish(this.MonitorZoomInfo);
                        }
                    }
                    // Runs whether zoom is enabled or disabled, so the factor readout always
                    // follows ZmMode.
                    UpdateZoomFactorVisibility();
                    break;
            }
        }

        /// <summary>
        /// Subscribed on every chart in Initialize. An XCh or YCh change on any chart triggers a
        /// grid redraw.
        /// </summary>
        private void XyChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "XCh":
                case "YCh":
                    this.GridInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    break;
            }
        }

        /// <summary>
        /// Draws panel 0 of the four-panel layout, grid first and then the trace over it.
        /// Grid2_Draw to Grid4_Draw differ only in panel index 1 to 3.
        /// </summary>
        public void Grid1_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            if (this.iIni == 0)
            {
                return;
            }
            this.XyBase.DrawXy4Grid(args.DrawingSession, 0);
            this.XyBase.DrawXy4(args.DrawingSession, 0);
        }

        public void Grid2_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            if (this.iIni == 0)
            {
                return;
            }
            this.XyBase.DrawXy4Grid(args.DrawingSession, 1);
            this.XyBase.DrawXy4(args.DrawingSession, 1);
        }

        public void Grid3_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            if (this.iIni == 0)
            {
                return;
            }
            this.XyBase.DrawXy4Grid(args.DrawingSession, 2);
            this.XyBase.DrawXy4(args.DrawingSession, 2);
        }

        public void Grid4_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            if (this.iIni == 0)
            {
                return;
            }
            this.XyBase.DrawXy4Grid(args.DrawingSession, 3);
            this.XyBase.DrawXy4(args.DrawingSession, 3);
        }

        /// <summary>
        /// The single-chart view draws the trace and the grid on separate canvases: this handler
        /// draws the trace and Xy1_grid_Draw draws the grid.
        /// </summary>
        public void Grid5_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            if (this.iIni == 0)
            {
                return;
            }
            this.XyBase.DrawXy1(args.DrawingSession);
        }

        public void Xy1_grid_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            if (this.iIni == 0)
            {
                return;
            }
            this.XyBase.DrawXy1Grid(args.DrawingSession);
        }

        /// <summary>
        /// Checking PenUp1 calls DownPen on chart 0, and unchecking calls UpPen. PenUp2 to PenUp4
        /// do the same for charts 1 to 3.
        /// </summary>
        public void PenUp1_Checked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[0].DownPen();
        }

        public void PenUp1_Unchecked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[0].UpPen();
        }

        public void PenUp2_Checked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[1].DownPen();
        }

        public void PenUp2_Unchecked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[1].UpPen();
        }

        public void PenUp3_Checked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[2].DownPen();
        }

        public void PenUp3_Unchecked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[2].UpPen();
        }

        public void PenUp4_Checked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[3].DownPen();
        }

        public void PenUp4_Unchecked(object sender, RoutedEventArgs e)
        {
            this.XyBase.Chart[3].UpPen();
        }

        /// <summary>
        /// Each call builds a new DispatcherTimer and attaches the tick handler. XyBase.TimerStart
        /// runs before the background timer starts ticking.
        /// </summary>
        private void TimerStart()
        {
            if (this.iIni == 0)
            {
                return;
            }
            //グラフ準備
            this.XyBase.TimerStart();
            //背景タイマースタート
            this.timer = new DispatcherTimer();
            // An interval of 0.016 s gives about 62 ticks per second.
            this.timer.Interval = TimeSpan.FromSeconds(0.016);
            this.timer.Tick += _timer_Tick;
            this.timer.Start();
        }

        /// <summary>
        /// Stops the redraw timer first and then XyBase's own timer work. It is called from the MFG
        /// branch of ControlModeChange.
        /// </summary>
        private void TimerStop()
        {
            this.timer.Stop();
            this.XyBase.TimerStop();
        }

        private void _timer_Tick(object sender, object e)
        {
            this.XyInvalidateRequest.GetEvent<PubSubEvent>().Publish();
        }

        /// <summary>
        /// Clear1 to Clear4 set ClearMode 1 to 4, and ClearXy1 sets 0. The value is only stored
        /// here; XyBase.ClearXy reads it after the dialog closes.
        /// </summary>
        public void Clear1_Click(object sender, RoutedEventArgs e)
        {
            this.XyBase.ClearMode = 1;
            this.ClearDialogXy();
        }

        public void Clear2_Click(object sender, RoutedEventArgs e)
        {
            this.XyBase.ClearMode = 2;
            this.ClearDialogXy();
        }

        public void Clear3_Click(object sender, RoutedEventArgs e)
        {
            this.XyBase.ClearMode = 3;
            this.ClearDialogXy();
        }

        public void Clear4_Click(object sender, RoutedEventArgs e)
        {
            this.XyBase.ClearMode = 4;
            this.ClearDialogXy();
        }

        public void ClearXy1_Click(object sender, RoutedEventArgs e)
        {
            this.XyBase.ClearMode = 0;
            this.ClearDialogXy();
        }

        /// <summary>
        /// Opens an OK/Cancel confirmation. It is async void, so the click handler returns at once.
        /// </summary>
        private async void ClearDialogXy()
        {
            // The result flag is reset to 0 before the dialog shows, so a 1 left from an earlier
            // dialog cannot cause a clear. Setting the checked flag true means its later return to
            // false reaches MainViewModel_PropertyChanged.
            ViewModel.DialogBoxXyClearFlg = 0;
            ViewModel.DialogBoxXyClearChecked = true;
            using (UctlDialogBox dialogBox = new UctlDialogBox(ViewModel))
            {
                var result = await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("XYWave"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouInitializeAllWave"), UctlDialogBox.Buttons.OKCancel, true);
                // Any result other than OK goes to CloseDialogBoxCancel.
                if (result == UctlDialogBox.DialogResult.OK)
                {
                    ViewModel.CloseDialogBoxOK();
                }
                else
                {
                    ViewModel.CloseDialogBoxCancel();
                }
            }
        }

        /// <summary>
        /// Pause and UnPause act only in modes other than 0, and the Saisei pair acts only in Mode
        /// 0. A pause toggle in the other mode changes nothing.
        /// </summary>
        private void Pause()
        {
            if (XyBase.Mode != 0)
            {
                XyBase.PauseFlag = true;
            }
        }

        private void UnPause()
        {
            if (XyBase.Mode != 0)
            {
                XyBase.PauseFlag = false;
                // Resuming sets each chart's StartFlg back to 0.
                foreach (var x in XyBase.Chart)
                {
                    x.StartFlg = 0;
                }
            }
        }

        private void PauseSaisei()
        {
            if (XyBase.Mode == 0)
            {
                XyBase.PauseFlagSaisei = true;
            }
        }

        private void UnPauseSaisei()
        {
            if (XyBase.Mode == 0)
            {
                XyBase.PauseFlagSaisei = false;
                foreach (var x in XyBase.Chart)
                {
                    x.StartFlgSaisei = 0;
                }
            }
        }

        //ClearUctlクリアダイアログ消したらクリアする
        private void SetDialogClear_Unchecked()
        {
            // Clears only if DialogBoxXyClearFlg is 1 when the dialog closes. ClearDialogXy set it
            // to 0 on opening, so any other value leaves the charts unchanged.
            if (ViewModel.DialogBoxXyClearFlg == 1)
            {
                XyBase.ClearXy();
            }
        }

        /// <summary>
        /// Skipped before initialization and while SaiseiFromKirokuFlg is set. Re-selecting the
        /// stored folder sets SameFileSelected; a new folder is stored and sets
        /// DifferentFileSelected. UpdateSaiseiDate is awaited in both cases.
        /// </summary>
        private async Task SetSaisei_Checked()
        {
            if (iIni == 1)
            {
                if (ViewModel.SaiseiFromKirokuFlg == false)
                {
                    if (XyBase.RecordDataFolderPathSaisei == ViewModel.RecDataSelectedFolderName)
                    {
                        XyBase.SameFileSelected = true;
                    }
                    else
                    {
                        XyBase.RecordDataFolderPathSaisei = ViewModel.RecDataSelectedFolderName;
                        XyBase.DifferentFileSelected = true;
                    }

                    await XyBase.UpdateSaiseiDate();
                }
            }
        }

        private void SetKiroku_Checked()
        {
            if (iIni == 1)
            {
                XyBase.Mode = 2;
            }
        }

        private void SetMonitar_Checked()
        {
            if (iIni == 1)
            {
                XyBase.Mode = 1;
            }
        }

        /// <summary>
        /// At most one zoom readout is visible: the one for the current mode, and only while ZmMode
        /// is Enabled.
        /// </summary>
        private void UpdateZoomFactorVisibility()
        {
            if (XyBase.Mode == 0)
            {
                ZoomFactorSaiseiVisivility = XyBase.ZmMode == ZoomMode.Enabled ? Visibility.Visible : Visibility.Collapsed;
                ZoomFactorMonitorVisivility = Visibility.Collapsed;
            }
            else
            {
                ZoomFactorMonitorVisivility = XyBase.ZmMode == ZoomMode.Enabled ? Visibility.Visible : Visibility.Collapsed;
                ZoomFactorSaiseiVisivility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Publishes the monitor zoom when Grid5 loads. The view starts at factor 0.375 and offset
        /// 0,0 unless that state has already changed.
        /// </summary>
        public void Grid5_Loaded(object sender, RoutedEventArgs e)
        {
            this.XyZoomChecgeRequest.GetEvent<PubSubEvent<ZoomInfo>>().Publish(MonitorZoomInfo);
        }

        /// <summary>
        /// Stores the scroll position and zoom in the current mode's ZoomInfo, passes extent,
        /// viewport and offsets to XyBase.ChengeScale, and then requests a grid redraw.
        /// </summary>
        public async void XyZoomCtl_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            if (this.iIni == 0)
            {
                return;
            }
            // The first view change after initialization waits 400 ms before showing Xy1. Later
            // changes skip this step.
            if (this.first)
            {
                await Task.Delay(400);
                this.Xy1Visibility = Visibility.Visible;
                this.first = false;
            }
            var height = ((ScrollViewer)sender).ExtentHeight;
            var width = ((ScrollViewer)sender).ExtentWidth;
            var x = ((ScrollViewer)sender).HorizontalOffset;
            var y = ((ScrollViewer)sender).VerticalOffset;
            var Vheight = ((ScrollViewer)sender).ActualHeight;
            var Vwidth = ((ScrollViewer)sender).ActualWidth;
            // Mode 0 stores into SaiseiZoomInfo and every other mode into MonitorZoomInfo.
            // XY_PropertyChanged republishes these values on a mode switch.
            if (XyBase.Mode == 0)
            {
                SaiseiZoomInfo.HorizontalOffset = x;
                SaiseiZoomInfo.VerticalOffset = y;
                SaiseiZoomInfo.ZoomFactor = ((ScrollViewer)sender).ZoomFactor;
            }
            else
            {
                MonitorZoomInfo.HorizontalOffset = x;
                MonitorZoomInfo.VerticalOffset = y;
                MonitorZoomInfo.ZoomFactor = ((ScrollViewer)sender).ZoomFactor;
            }
            this.XyBase.ChengeScale(width, height, Vwidth, Vheight, x, y);
            this.GridInvalidateRequest.GetEvent<PubSubEvent>().Publish();
        }

        public void XyZoomCtl_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // Wheel input is handled only while paused and while the jog dial is not in use.
            if (!ViewModel.PauseChecked || ViewModel.MainControl.RA3100.RA3100Event.GetJogdialUsing()) { return; }
            ScrollViewer ctl = sender as ScrollViewer;
            PointerPoint pt = e.GetCurrentPoint(ctl);
            int d = pt.Properties.MouseWheelDelta;
            // This equals d / 120 with integer division, giving whole wheel notches. 120 gives 1
            // and -240 gives -2, while a partial delta such as 60 gives 0, so nothing moves.
            d = (-(d / 120)) * -1;
            var keyShift = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Shift) & Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
            var keyControl = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Control) & Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
            var keyAlt = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Menu) & Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
            // Holding Z selects the fine step for both zoom and pan.
            var keyShiftZ = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Z) & Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down;
            // Shift or Control zooms; without them the wheel pans.
            if (keyShift || keyControl)
            {
                var a = 1.0f;
                if (keyShiftZ)
                {
                    a = 0.01f;
                }
                // Each notch changes the factor by 0.375, or by 0.00375 with Z held, and the
                // result is clamped to 0.375..3.75. For example, 0.75 with d = 1 becomes 1.125,
                // and 0.75 with d = -2 would be 0, so it is raised to 0.375.
                var Y_Zable = ctl.ZoomFactor + 0.375f * d * a;
                if (Y_Zable < 0.375)
                {
                    Y_Zable = 0.375f;
                }
                else if (Y_Zable > 3.75)
                {
                    Y_Zable = 3.75f;
                }
                // Keeps the content point under the pointer fixed. The pointer's content position
                // (offset + pointer) is scaled by new/old factor, then the pointer position is
                // subtracted. Offset 100, pointer X 50 and factor 0.75 to 1.5 give 150 × 2 − 50 =
                // 250.
                var zx = (float)((ctl.HorizontalOffset + pt.Position.X) * Y_Zable / ctl.ZoomFactor - pt.Position.X);
                var zy = (float)((ctl.VerticalOffset + pt.Position.Y) * Y_Zable / ctl.ZoomFactor - pt.Position.Y);
                ctl.ChangeView(zx, zy, Y_Zable);
                return;
            }
            var x = (float)ctl.HorizontalOffset;
            var y = (float)ctl.VerticalOffset;
            // The pan step is 100 per notch, or 1 with Z held. Alt pans vertically, otherwise the
            // pan is horizontal. A positive notch lowers the offset, so x = 300 with d = 1 becomes
            // 200.
            var D = 100f;
            if (keyShiftZ)
            {
                D = 1f;
            }
            if (keyAlt)
            {
                y -= d * D;
            }
            else
            {
                x -= d * D;
            }
            ctl.ChangeView(x, y, ctl.ZoomFactor);
        }

        /// <summary>
        /// Starts a drag only for a mouse and only while paused; touch and pen presses are ignored.
        /// </summary>
        public void XyZoomCtl_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
            {
                if (ViewModel.PauseChecked)
                {
                    this.mouseBtnStatus = true;
                    preMousePoint = e.GetCurrentPoint(sender as ScrollViewer);
                }
            }
        }

        public void XyZoomCtl_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            ScrollViewer ctl = sender as ScrollViewer;
            PointerPoint currentMousePoint = e.GetCurrentPoint(ctl);
            if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
            {
                if (this.mouseBtnStatus && ViewModel.PauseChecked)
                {
                    // Pans by how far the pointer moved since the last event, in the opposite
                    // direction: moving from X 200 to X 180 raises the offset by 20. Animation is
                    // off so the view tracks the pointer, and the stored point is updated so each
                    // event applies only its own step.
                    var x = ctl.HorizontalOffset + (preMousePoint.Position.X - currentMousePoint.Position.X);
                    var y = ctl.VerticalOffset + (preMousePoint.Position.Y - currentMousePoint.Position.Y);
                    ctl.ChangeView(x, y, ctl.ZoomFactor, true);
                    preMousePoint = currentMousePoint;
                }
            }
        }

        public void XyZoomCtl_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Any release ends the drag, whatever the pointer device.
            this.mouseBtnStatus = false;
        }

        public void XyZoomCtl_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            ScrollViewer ctl = sender as ScrollViewer;
            PointerPoint currentMousePoint = e.GetCurrentPoint(ctl);

            // Ends the drag only when the pointer leaves past the left or right edge while its Y
            // is still within the height. Leaving through the top or bottom keeps mouseBtnStatus
            // set.
            if (!(currentMousePoint.Position.X >= 0) || !(currentMousePoint.Position.X <= ctl.ActualWidth))
                if (currentMousePoint.Position.Y >= 0 && currentMousePoint.Position.Y <= ctl.ActualHeight)
                {
                    this.mouseBtnStatus = false;
                }
        }
    }
}
