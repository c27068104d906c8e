/*
 * Wires a four-pen XY chart control's buttons, canvases, labels and scroll area to view-model
 * properties and handlers in code. ConnectPen builds binding paths from the pen number and
 * attaches that pen's click, toggle and draw handlers. ConnectAxes binds the shared axis, scroll,
 * plot and zoom elements. Every binding goes through SetXyBinding with the control itself as
 * source, so each path starts at one of its own properties. FindConverter supplies converters
 * looked up by resource key.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Microsoft.Graphics.Canvas.UI.Xaml;

using static Omniace.UserControls.UctlXy4;

// UserControl アイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください
namespace Omniace.UserControls
{
    public sealed partial class UctlXy4 : UserControl
    {
        /// <summary>
        /// Connects the clear button, the pen-up toggle and, where given, the grid canvas of one pen (1 to 4).
        /// </summary>
        private void ConnectPen(int penNumber, Button clearButton, ToggleButton penUpButton, CanvasControl grid)
        {
            string xyBase = "ViewModel.XyBase.";
            // Chart is indexed from zero while pens are numbered from one, so pen 3 gives
            // "ViewModel.XyBase.Chart[2]."
            string chart = xyBase + "Chart[" + (penNumber - 1) + "].";

            // Per-pen flags are separate properties named by number; pen 2 gives
            // "ViewModel.XyBase.Xy4_2ClearEnabled".
            SetXyBinding(clearButton, Control.IsEnabledProperty, xyBase + "Xy4_" + penNumber + "ClearEnabled", BindingMode.TwoWay, null);
            SetXyBinding(penUpButton, Control.IsEnabledProperty, xyBase + "Xy4_" + penNumber + "PenUpEnabled", BindingMode.TwoWay, null);
            // The converter (App.xaml's BooleanToInvert) inverts the value, so the toggle shows
            // checked when the chart's PenUp is false.
            SetXyBinding(penUpButton, ToggleButton.IsCheckedProperty, chart + "PenUp", BindingMode.TwoWay, FindConverter("BooleanToInvert"));
            SetXyBinding(penUpButton, ContentControl.ContentProperty, chart + "PenContent", BindingMode.TwoWay, null);

            // A pen number outside 1 to 4 matches no case, so its bindings are still set but no
            // handlers are attached. Each lambda reads ViewModel when the event fires, not when it
            // is attached.
            switch (penNumber)
            {
                case 1:
                    clearButton.Click += (s, e) => ViewModel.Clear1_Click(s, e);
                    penUpButton.Checked += (s, e) => ViewModel.PenUp1_Checked(s, e);
                    penUpButton.Unchecked += (s, e) => ViewModel.PenUp1_Unchecked(s, e);
                    // Grid may be null, in which case only the two buttons of this pen are wired.
                    if (grid != null) grid.Draw += (s, e) => ViewModel.Grid1_Draw(s, e);
                    break;
                case 2:
                    clearButton.Click += (s, e) => ViewModel.Clear2_Click(s, e);
                    penUpButton.Checked += (s, e) => ViewModel.PenUp2_Checked(s, e);
                    penUpButton.Unchecked += (s, e) => ViewModel.PenUp2_Unchecked(s, e);
                    if (grid != null) grid.Draw += (s, e) => ViewModel.Grid2_Draw(s, e);
                    break;
                case 3:
                    clearButton.Click += (s, e) => ViewModel.Clear3_Click(s, e);
                    penUpButton.Checked += (s, e) => ViewModel.PenUp3_Checked(s, e);
                    penUpButton.Unchecked += (s, e) => ViewModel.PenUp3_Unchecked(s, e);
                    if (grid != null) grid.Draw += (s, e) => ViewModel.Grid3_Draw(s, e);
                    break;
                case 4:
                    clearButton.Click += (s, e) => ViewModel.Clear4_Click(s, e);
                    penUpButton.Checked += (s, e) => ViewModel.PenUp4_Checked(s, e);
                    penUpButton.Unchecked += (s, e) => ViewModel.PenUp4_Unchecked(s, e);
                    if (grid != null) grid.Draw += (s, e) => ViewModel.Grid4_Draw(s, e);
                    break;
            }
        }

        /// <summary>
        /// Connects the unit labels, the scroll area, the plot, the scale labels (1 to 5) and the zoom factor displays.
        /// </summary>
        private void ConnectAxes(TextBlock unitTextX, TextBlock unitTextY, ScrollViewer scroller, CanvasControl plot,
            TextBlock[] scaleTextY, TextBlock[] scaleTextX, TextBlock monitorZoom, TextBlock saiseiZoom,
            TextBlock saiseiZoomFactor, TextBlock monitorZoomFactor)
        {
            SetXyBinding(unitTextX, TextBlock.TextProperty, "ViewModel.XyBase.UnitTextX", BindingMode.TwoWay, null);
            SetXyBinding(unitTextY, TextBlock.TextProperty, "ViewModel.XyBase.UnitTextY", BindingMode.TwoWay, null);

            // Both scroll directions bind to the same ScrollMode value, so they always switch
            // together.
            SetXyBinding(scroller, ScrollViewer.ZoomModeProperty, "ViewModel.XyBase.ZmMode", BindingMode.TwoWay, null);
            SetXyBinding(scroller, ScrollViewer.VerticalScrollModeProperty, "ViewModel.XyBase.ScrollMode", BindingMode.TwoWay, null);
            SetXyBinding(scroller, ScrollViewer.HorizontalScrollModeProperty, "ViewModel.XyBase.ScrollMode", BindingMode.TwoWay, null);

            // OneWay, because the plot only reflects the view model's visibility and never writes
            // it back.
            SetXyBinding(plot, UIElement.VisibilityProperty, "ViewModel.Xy1Visibility", BindingMode.OneWay, null);

            // Label numbers start at one, so index 0 binds to ScaleTextY1. The loop follows the
            // array's length, so callers decide how many labels there are. These paths start at
            // the control's MainViewModel property rather than ViewModel.
            for (int i = 0; i < scaleTextY.Length; i++)
            {
                SetXyBinding(scaleTextY[i], TextBlock.TextProperty, "MainViewModel.XyBase.ScaleTextY" + (i + 1), BindingMode.TwoWay, null);
            }
            for (int i = 0; i < scaleTextX.Length; i++)
            {
                SetXyBinding(scaleTextX[i], TextBlock.TextProperty, "MainViewModel.XyBase.ScaleTextX" + (i + 1), BindingMode.TwoWay, null);
            }

            // These zoom displays are read-only, so they bind OneWay.
            SetXyBinding(monitorZoom, UIElement.VisibilityProperty, "ViewModel.ZoomFactorMonitorVisivility", BindingMode.OneWay, null);
            SetXyBinding(saiseiZoom, UIElement.VisibilityProperty, "ViewModel.ZoomFactorSaiseiVisivility", BindingMode.OneWay, null);
            SetXyBinding(saiseiZoomFactor, TextBlock.TextProperty, "ViewModel.SaiseiZoomInfo.ZoomFactorForView", BindingMode.OneWay, null);
            SetXyBinding(monitorZoomFactor, TextBlock.TextProperty, "ViewModel.MonitorZoomInfo.ZoomFactorForView", BindingMode.OneWay, null);
        }

        /// <summary>
        /// Because Source is this control, each path is resolved from the control's own properties.
        /// The DataContext is not used.
        /// </summary>
        private void SetXyBinding(DependencyObject target, DependencyProperty property, string path, BindingMode mode, IValueConverter converter)
        {
            // A null converter passes values through unconverted.
            Binding binding = new Binding
            {
                Source = this,
                Path = new PropertyPath(path),
                Mode = mode,
                Converter = converter
            };
            // Setting a binding replaces any binding or local value already on that property, so
            // calling this twice for the same target keeps only the last path.
            BindingOperations.SetBinding(target, property, binding);
        }

        private IValueConverter FindConverter(string key)
        {
            object converter;
            // The control's own Resources are searched first, so a local entry with the same key
            // wins over the application-wide one.
            if (Resources.TryGetValue(key, out converter) || Application.Current.Resources.TryGetValue(key, out converter))
            {
                // An entry that exists but is not an IValueConverter yields null, just like a
                // missing key. The binding then runs without conversion.
                return converter as IValueConverter;
            }
            return null;
        }
    }
}
