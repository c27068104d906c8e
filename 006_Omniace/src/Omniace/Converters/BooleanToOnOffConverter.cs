/*
 * Shows a boolean as the text ON or OFF and reads that text back.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// true → "ON", false → "OFF".
    /// </summary>
    public class BooleanToOnOffConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null or a non-bool value shows OFF.
            return value is bool b && b ? "ON" : "OFF";
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // The match is exact and case-sensitive: "on", " ON" or a non-string value give false.
            return value as string == "ON";
        }
    }
}
