using System;
using Omniace.Models;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// The colour of a setting list text: enabled → active text colour, disabled → disabled text colour.
    /// </summary>
    public class BooleanToSettingListStringColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool b && b ? Constant.ActiveTextColor : Constant.DisabledTextColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
