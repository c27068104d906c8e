using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// true when the value equals the integer given as ConverterParameter; back, true gives that integer.
    /// </summary>
    public class IntegerToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value != null && int.TryParse(parameter?.ToString(), out int match) && System.Convert.ToInt32(value) == match;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return value is bool b && b && int.TryParse(parameter?.ToString(), out int match) ? match : DependencyProperty.UnsetValue;
        }
    }
}
