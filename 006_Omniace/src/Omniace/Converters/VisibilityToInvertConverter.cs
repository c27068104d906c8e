/*
 * Inverts a Visibility in both binding directions.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// Visible ↔ Collapsed, both ways.
    /// </summary>
    public class VisibilityToInvertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Anything that is not Visible, including null or a non-Visibility value, comes out
            // Visible.
            return value is Visibility v && v == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Inversion is its own inverse, so the reverse direction reuses Convert.
            return Convert(value, targetType, parameter, language);
        }
    }
}
