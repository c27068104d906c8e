using System;
using System.ComponentModel;
using System.Reflection;
using Windows.ApplicationModel.Resources;
using Windows.ApplicationModel.Resources.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// An enum value to its display text: the [Description] of the member, where a description ending in '_' is a
    /// string resource key that is looked up (in the given language, else the current one); the member name when
    /// there is no description. Other values show as their text.
    /// </summary>
    public class Enum2TextConverter : IValueConverter
    {
        public static string GetEnumDescription(Enum value, string language = null)
        {
            if (value == null) return string.Empty;
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>()?.Description;
            if (description == null) return value.ToString();
            if (!description.EndsWith("_")) return description;
            if (string.IsNullOrEmpty(language)) return ResourceLoader.GetForViewIndependentUse().GetString(description);
            var context = ResourceContext.GetForViewIndependentUse();
            context.Languages = new[] { language };
            return ResourceManager.Current.MainResourceMap.GetValue("Resources/" + description, context).ValueAsString;
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is Enum e ? GetEnumDescription(e) : value?.ToString() ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
