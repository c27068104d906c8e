using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// An enum to its integer value (a ComboBox's SelectedIndex), and back to the enum type.
    /// </summary>
    public class EnumToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value == null ? -1 : System.Convert.ToInt32(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return value is int i && i >= 0 && targetType.IsEnum ? Enum.ToObject(targetType, i) : DependencyProperty.UnsetValue;
        }
    }
}
