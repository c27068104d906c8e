/*
 * Hides an element when a bound flag is true and maps its visibility back to that flag.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// true → Collapsed, false → Visible.
    /// </summary>
    public class BooleanToInvertVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null or a non-bool value leaves the element visible.
            return value is bool b && b ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only Collapsed gives true; Visible or a non-Visibility value gives false.
            return value is Visibility v && v == Visibility.Collapsed;
        }
    }
}
