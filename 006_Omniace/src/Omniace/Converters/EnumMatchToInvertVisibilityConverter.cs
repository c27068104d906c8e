using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// Collapsed when the enum value is named by ConverterParameter, else Visible.
    /// </summary>
    public class EnumMatchToInvertVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return EnumMatchToBooleanConverter.Matches(value, parameter) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
