using System;
using Omniace.Models;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// The text colour of a toggle: checked → the checked text colour, unchecked → the active title colour (as the select-item buttons).
    /// </summary>
    public class BooleanToToggleForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool b && b ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
