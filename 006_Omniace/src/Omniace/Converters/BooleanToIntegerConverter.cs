/*
 * Binds a boolean to an index of 0 or 1 and maps the index back.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// false ↔ 0, true ↔ 1 (the SelectedIndex of a two-item ComboBox).
    /// </summary>
    public class BooleanToIntegerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null or a non-bool value counts as false and gives 0.
            return value is bool b && b ? 1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only a boxed int equal to 1 gives true; 2, -1 or any other type give false.
            return value is int i && i == 1;
        }
    }
}
