/*
 * Lets a bool property bind two ways to an enum, negating EnumMatchToBooleanConverter.Matches on
 * the way out.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// false when the enum value is named by ConverterParameter, else true.
    /// </summary>
    public class EnumMatchToInvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return !EnumMatchToBooleanConverter.Matches(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only false writes back, parsing the parameter text as a member of targetType
            // (Enum.Parse throws on an unknown name). True, a non-enum target or no parameter
            // gives UnsetValue, so the source keeps its value.
            return value is bool b && !b && targetType.IsEnum && parameter != null ? Enum.Parse(targetType, parameter.ToString()) : DependencyProperty.UnsetValue;
        }
    }
}
