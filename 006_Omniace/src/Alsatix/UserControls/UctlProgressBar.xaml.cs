/*
 * Shows progress as a whole-number percentage in the ProgressRate text element and starts a colour
 * storyboard when the control is built. Each dependency property's change callback copies the new
 * value into a matching Has-prefixed property. That property's setter calls a handler, and the
 * handlers for value, maximum and minimum all recompute the percentage. The public getters read
 * the Has-prefixed properties rather than GetValue, so they report whatever was last passed
 * through a callback or set directly on those properties.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlProgressBar : UserControl
    {
        public UctlProgressBar()
        {
            this.InitializeComponent();
            // InitializeComponent must run first so that the storyboard declared in XAML exists
            // before Begin is called on it.
            this.ColorStoryboard.Begin();
        }

        public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(
        "Value",
        typeof(double),
        typeof(UctlProgressBar),
        new PropertyMetadata(null, (sender, e) =>
        {
            ((UctlProgressBar)sender).OnValueChanged(sender, e);
        }));
        public double Value
        {
            // Reads the backing property instead of GetValue, so assigning HasValue directly
            // changes what Value reports without touching the dependency property.
            get { return this.HasValue; }
            set { this.SetValue(ValueProperty, value); }
        }
        public static readonly DependencyProperty MaximumProperty =
        DependencyProperty.Register(
        "Maximum",
        typeof(double),
        typeof(UctlProgressBar),
        new PropertyMetadata(null, (sender, e) =>
        {
            ((UctlProgressBar)sender).OnMaximumChanged(sender, e);
        }));
        public double Maximum
        {
            get { return this.HasMaximum; }
            set { this.SetValue(MaximumProperty, value); }
        }
        public static readonly DependencyProperty MinimumProperty =
        DependencyProperty.Register(
        "Minimum",
        typeof(double),
        typeof(UctlProgressBar),
        new PropertyMetadata(null, (sender, e) =>
        {
            ((UctlProgressBar)sender).OnMinimumChanged(sender, e);
        }));
        public double Minimum
        {
            get { return this.HasMinimum; }
            set { this.SetValue(MinimumProperty, value); }
        }
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(
        "Text",
        typeof(string),
        typeof(UctlProgressBar),
        new PropertyMetadata(null, (sender, e) =>
        {
            ((UctlProgressBar)sender).OnTextChanged(sender, e);
        }));
        public string Text
        {
            get { return this.HasText; }
            set { this.SetValue(TextProperty, value); }
        }

        private double _HasValue;
        public double HasValue
        {
            get { return _HasValue; }
            set { _HasValue = value; this.ValueChanged(); }
        }

        /// <summary>
        /// Starts at 100 so the percentage has a usable divisor before Maximum is ever set; with
        /// Minimum at 0, a Value of 45 shows "45 %".
        /// </summary>
        private double _HasMaximum = 100;
        public double HasMaximum
        {
            get { return _HasMaximum; }
            set { _HasMaximum = value; this.MaximumChanged(); }
        }

        private double _HasMinimum;
        public double HasMinimum
        {
            get { return _HasMinimum; }
            set { _HasMinimum = value; this.MinimumChanged(); }
        }

        private string _HasText = string.Empty;
        public string HasText
        {
            get { return _HasText; }
            set { _HasText = value; this.TextChanged(); }
        }

        // Dependency Events
        private void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => this.HasValue = (double)e.NewValue;
        /// <summary>
        /// Casts NewValue to double and routes it through HasMaximum, whose setter triggers the
        /// percentage refresh.
        /// </summary>
        private void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => this.HasMaximum = (double)e.NewValue;
        private void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => this.HasMinimum = (double)e.NewValue;
        private void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => this.HasText = (string)e.NewValue;

        // Bounded Value Event
        private void ValueChanged()
        {
            this.UpdateParcentage();
        }
        private void MaximumChanged()
        {
            this.UpdateParcentage();
        }
        private void MinimumChanged()
        {
            this.UpdateParcentage();
        }
        /// <summary>
        /// The text is only stored in HasText; nothing on screen is updated here.
        /// </summary>
        private void TextChanged()
        {
        }
        private void UpdateParcentage()
        {
            // Divides Value by the span Maximum minus Minimum, scales by 100 and rounds with F0:
            // Value 25, Maximum 200, Minimum 100 gives 25 / 100 * 100 = "25 %". When Maximum
            // equals Minimum, the double division yields infinity or NaN rather than throwing.
            ProgressRate.Text = $"{(this.Value / (this.Maximum-this.Minimum) * 100):F0} %";
        }
    }
}
