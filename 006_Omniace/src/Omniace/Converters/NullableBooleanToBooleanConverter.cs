/*
 * Maps a bound bool to a ToggleButton's bool? state and back, with null or any non-bool value read
 * as false.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// bool → bool? (ToggleButton.IsChecked) and back; null reads as false.
    /// </summary>
    public class NullableBooleanToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return (bool?)(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // A null IsChecked (the indeterminate state) fails the pattern match, so it gives
            // false.
            return value is bool b && b;
        }
    }
}
