using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// true when the enum value is named by ConverterParameter; back, true gives that enum value (a radio button group).
    /// </summary>
    public class EnumMatchToBooleanConverter : IValueConverter
    {
        /// <summary>True when the enum value's name is one of the names in the parameter (separated by spaces, commas or '|').</summary>
        public static bool Matches(object value, object parameter)
        {
            if (value == null || parameter == null) return false;
            var name = value.ToString();
            foreach (var part in parameter.ToString().Split(new[] { ' ', ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
                if (part == name) return true;
            return false;
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return Matches(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return value is bool b && b && targetType.IsEnum && parameter != null ? Enum.Parse(targetType, parameter.ToString()) : DependencyProperty.UnsetValue;
        }
    }
}
