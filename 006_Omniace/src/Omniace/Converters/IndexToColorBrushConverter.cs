/*
 * Turns a bound channel colour index into a new SolidColorBrush through
 * RA3100Structure.ConvertChannelColor, one way only.
 */
using System;
using Omniace.Models;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// A channel colour index to the channel's brush.
    /// </summary>
    public class IndexToColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // System.Convert.ToInt32 takes any convertible number or numeric text and turns null
            // into 0, so null gets the colour of index 0.
            return new SolidColorBrush(RA3100Structure.ConvertChannelColor(System.Convert.ToInt32(value)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // UnsetValue leaves the bound index untouched.
            return DependencyProperty.UnsetValue;
        }
    }
}
