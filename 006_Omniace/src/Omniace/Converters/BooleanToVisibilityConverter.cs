/*
 * Shows an element for a true flag and maps its visibility back to that flag.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// true → Visible, false → Collapsed.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null or a non-bool value collapses the element.
            return value is bool b && b ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only Visible gives true; Collapsed or a non-Visibility value gives false.
            return value is Visibility v && v == Visibility.Visible;
        }
    }
}
