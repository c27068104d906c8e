using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// Visible when the enum value is named by ConverterParameter, else Collapsed.
    /// </summary>
    public class EnumMatchToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return EnumMatchToBooleanConverter.Matches(value, parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
