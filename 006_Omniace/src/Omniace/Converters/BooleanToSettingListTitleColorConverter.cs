using System;
using Omniace.Models;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// The colour of a setting list title: enabled → active title colour, disabled → disabled title colour.
    /// </summary>
    public class BooleanToSettingListTitleColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool b && b ? Constant.ActiveTitleTextColor : Constant.DisabledTitleTextColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
