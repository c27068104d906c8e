// Stand-in for the Windows Community Toolkit's Carousel (Microsoft.Toolkit.Uwp.UI.Controls.Carousel
// 6.x): an ItemsControl with a selected index that raises SelectionChanged; it does not animate.
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Microsoft.Toolkit.Uwp.UI.Controls
{
    public class Carousel : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register(nameof(SelectedIndex), typeof(int), typeof(Carousel), new PropertyMetadata(-1, OnSelectedIndexChanged));

        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// This stub has no SelectedItem, which the Toolkit's Carousel keeps in step with
        /// SelectedIndex.
        /// </summary>
        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var carousel = (Carousel)d;
            object ItemAt(int index) => index >= 0 && index < carousel.Items.Count ? carousel.Items[index] : null;
            var removed = ItemAt((int)e.OldValue);
            var added = ItemAt((int)e.NewValue);
            carousel.SelectionChanged?.Invoke(carousel, new SelectionChangedEventArgs(
                removed == null ? new object[0] : new[] { removed }, added == null ? new object[0] : new[] { added }));
        }
    }
}
