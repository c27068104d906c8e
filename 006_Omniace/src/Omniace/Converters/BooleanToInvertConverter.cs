/*
 * Negates a bound boolean in both binding directions with the same test.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// Inverts a boolean, both ways.
    /// </summary>
    public class BooleanToInvertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null or a non-bool value counts as false, so it yields true.
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Mirrors Convert, so a round trip restores the original bool.
            return !(value is bool b && b);
        }
    }
}
