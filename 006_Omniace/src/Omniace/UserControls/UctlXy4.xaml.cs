/*
 * The control builds its view model before the layout loads. Initialize then gives that view model
 * the main view model and this control's dispatcher, and routes the layout's clear buttons, pen-up
 * toggles, drawing canvases and zoom scroller to the view model's handlers. It also binds which of
 * the two views is visible and subscribes to three view-model events. Those events trigger canvas
 * redraws or scroll the zoom control on the UI thread. Initialize has to run before any of these
 * handlers or subscriptions take effect.
 */
using System;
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
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.ViewModels;
using Prism.Events;


namespace Omniace.UserControls
{
    public sealed partial class UctlXy4 : Windows.UI.Xaml.Controls.UserControl
    {
        // A property, as the bindings ConnectPen and ConnectAxes make start their paths here.
        public UctlXyViewModel ViewModel { get; private set; }

        /// <summary>
        /// This is null whenever DataContext is not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel => this.DataContext as MainPageViewModel;

        public UctlXy4()
        {
            // Created before InitializeComponent, as in UctlXyBase: the layout's handlers go to ViewModel.
            ViewModel = new UctlXyViewModel();

            this.InitializeComponent();
        }

        /// <summary>
        /// Called by UctlXyBase.Initialize after its own view model has set MainPageViewModel.XyBase,
        /// which this view model draws.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            // Both the main view model and the dispatcher are set before ViewModel.Initialize, so
            // that call already sees them.
            ViewModel.ViewModel = viewModel;
            ViewModel.Dispatcher = this.Dispatcher;

            ViewModel.Initialize();

            ConnectPen(1, Clear1, PenUp1, Grid1);
            ConnectPen(2, Clear2, PenUp2, Grid2);
            ConnectPen(3, Clear3, PenUp3, Grid3);
            ConnectPen(4, Clear4, PenUp4, Grid4);
            // The enlarged view's own clear buttons and pen-up toggles (ids 36-43), without a grid canvas.
            ConnectPen(1, Xy1Clear1, Xy1PenUp1, null);
            ConnectPen(2, Xy1Clear2, Xy1PenUp2, null);
            ConnectPen(3, Xy1Clear3, Xy1PenUp3, null);
            ConnectPen(4, Xy1Clear4, Xy1PenUp4, null);
            ConnectAxes(UnitTextX, UnitTextY, XyZoomCtl, Grid5,
                new[] { ScaleTextY1, ScaleTextY2, ScaleTextY3, ScaleTextY4, ScaleTextY5 },
                new[] { ScaleTextX1, ScaleTextX2, ScaleTextX3, ScaleTextX4, ScaleTextX5 },
                MonitorZoom, SaiseiZoom, SaiseiZoomFactor, MonitorZoomFactor);
            // The Up/Small button (XY.UpSmallClicked) shows one of the two views.
            SetXyBinding(Xy4View, UIElement.VisibilityProperty, "ViewModel.XyBase.VisibilityXY4", BindingMode.OneWay, null);
            SetXyBinding(Xy1View, UIElement.VisibilityProperty, "ViewModel.XyBase.VisibilityXY1", BindingMode.OneWay, null);
            // The zoom scroller, the large chart and its grid, under the connection ids that
            // ConnectViewModelEvents gives them.
            ConnectViewModelEvents(46, XyZoomCtl);
            ConnectViewModelEvents(48, Grid5);
            ConnectViewModelEvents(49, Xy1_grid);

            // The view model's timer and settings ask for redraws and zoom changes through these.
            ViewModel.XyInvalidateRequest.GetEvent<PubSubEvent>().Subscribe(InvalidateCharts, true);
            // The true argument makes Prism keep a strong reference to each handler, so the event
            // aggregator keeps this control reachable for as long as it stays subscribed.
            ViewModel.GridInvalidateRequest.GetEvent<PubSubEvent>().Subscribe(InvalidateGrids, true);
            // ZoomInfo carries the horizontal offset, vertical offset and zoom factor that
            // ChangeZoom passes to the scroller.
            ViewModel.XyZoomChecgeRequest.GetEvent<PubSubEvent<ZoomInfo>>().Subscribe(ChangeZoom, true);
        }

        /// <summary>
        /// Each Invalidate makes its canvas raise Draw again, which runs the matching GridN_Draw
        /// handler wired in ConnectViewModelEvents. The enlarged view's Xy1_grid is not included
        /// here.
        /// </summary>
        private void InvalidateCharts()
        {
            Grid1.Invalidate();
            Grid2.Invalidate();
            Grid3.Invalidate();
            Grid4.Invalidate();
            Grid5.Invalidate();
        }

        /// <summary>
        /// A grid change redraws the same five canvases plus Xy1_grid, so both views pick up the
        /// new grid.
        /// </summary>
        private void InvalidateGrids()
        {
            InvalidateCharts();
            Xy1_grid.Invalidate();
        }

        /// <summary>
        /// ScrollViewer.ChangeView must run on the UI thread, and the event may be published from
        /// elsewhere, so the call is queued on this control's dispatcher.
        /// </summary>
        private async void ChangeZoom(ZoomInfo zoom)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () => XyZoomCtl.ChangeView(zoom.HorizontalOffset, zoom.VerticalOffset, zoom.ZoomFactor));
        }



        public void UpdataBinding()
        {
          
        }

        // Hooks the layout's elements, by their connection id, to the view model's handlers.
        private void ConnectViewModelEvents(int connectionId, object target)
        {
            // Any id without a case is ignored. A target of the wrong type throws
            // InvalidCastException at the cast. The handlers are anonymous lambdas, so they cannot
            // be removed with -=, and calling this twice for one id makes every event reach the
            // view model twice.
            switch (connectionId)
            {
                // The small view's ids step by 8 per pen: pen 4 uses 4, 5 and 7, pen 3 uses 12, 13
                // and 15, pen 2 uses 20, 21 and 23, and pen 1 uses 28, 29 and 31, for clear,
                // pen-up and canvas. Each enlarged-view id is paired with the small one so both
                // reach the same handler; for example, 43 and 4 both call Clear4_Click.
                case 4:
                case 43:
                    ((Button)target).Click += (s, e) => ViewModel.Clear4_Click(s, e);
                    break;
                case 12:
                case 41:
                    ((Button)target).Click += (s, e) => ViewModel.Clear3_Click(s, e);
                    break;
                case 20:
                case 39:
                    ((Button)target).Click += (s, e) => ViewModel.Clear2_Click(s, e);
                    break;
                case 28:
                case 37:
                    ((Button)target).Click += (s, e) => ViewModel.Clear1_Click(s, e);
                    break;
                // Both Checked and Unchecked are routed, so every change of a pen-up toggle
                // reaches the view model.
                case 5:
                case 42:
                    {
                        var pen = (ToggleButton)target;
                        pen.Checked += (s, e) => ViewModel.PenUp4_Checked(s, e);
                        pen.Unchecked += (s, e) => ViewModel.PenUp4_Unchecked(s, e);
                    }
                    break;
                case 13:
                case 40:
                    {
                        var pen = (ToggleButton)target;
                        pen.Checked += (s, e) => ViewModel.PenUp3_Checked(s, e);
                        pen.Unchecked += (s, e) => ViewModel.PenUp3_Unchecked(s, e);
                    }
                    break;
                case 21:
                case 38:
                    {
                        var pen = (ToggleButton)target;
                        pen.Checked += (s, e) => ViewModel.PenUp2_Checked(s, e);
                        pen.Unchecked += (s, e) => ViewModel.PenUp2_Unchecked(s, e);
                    }
                    break;
                case 29:
                case 36:
                    {
                        var pen = (ToggleButton)target;
                        pen.Checked += (s, e) => ViewModel.PenUp1_Checked(s, e);
                        pen.Unchecked += (s, e) => ViewModel.PenUp1_Unchecked(s, e);
                    }
                    break;
                // The canvas cases have no enlarged-view partner, because the enlarged view's pen
                // controls are connected without a canvas.
                case 7:
                    ((CanvasControl)target).Draw += (s, e) => ViewModel.Grid4_Draw(s, e);
                    break;
                case 15:
                    ((CanvasControl)target).Draw += (s, e) => ViewModel.Grid3_Draw(s, e);
                    break;
                case 23:
                    ((CanvasControl)target).Draw += (s, e) => ViewModel.Grid2_Draw(s, e);
                    break;
                case 31:
                    ((CanvasControl)target).Draw += (s, e) => ViewModel.Grid1_Draw(s, e);
                    break;
                // PointerExited is routed along with press, move and release, so the view model
                // also learns when the pointer leaves the scroller.
                case 46:
                    {
                        var zoom = (ScrollViewer)target;
                        zoom.ViewChanged += (s, e) => ViewModel.XyZoomCtl_ViewChanged(s, e);
                        zoom.PointerPressed += (s, e) => ViewModel.XyZoomCtl_PointerPressed(s, e);
                        zoom.PointerMoved += (s, e) => ViewModel.XyZoomCtl_PointerMoved(s, e);
                        zoom.PointerReleased += (s, e) => ViewModel.XyZoomCtl_PointerReleased(s, e);
                        zoom.PointerExited += (s, e) => ViewModel.XyZoomCtl_PointerExited(s, e);
                    }
                    break;
                // Grid5 is the only canvas here that also has its Loaded event routed to the view
                // model.
                case 48:
                    {
                        var grid5 = (CanvasControl)target;
                        grid5.Draw += (s, e) => ViewModel.Grid5_Draw(s, e);
                        grid5.Loaded += (s, e) => ViewModel.Grid5_Loaded(s, e);
                    }
                    break;
                case 49:
                    ((CanvasControl)target).Draw += (s, e) => ViewModel.Xy1_grid_Draw(s, e);
                    break;
            }
        }
    }
}
