/*
 * Builds data bindings whose source is this control, and finds value converters by resource key,
 * looking in the control's own resources before the application's.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;


namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : UserControl
    {

        /// <summary>
        /// Path is resolved against this control itself, so it names one of the control's
        /// properties.
        /// </summary>
        private Binding CreateBinding(string path, BindingMode mode, IValueConverter converter)
        {
            return new Binding
            {
                Source = this,
                Path = new PropertyPath(path),
                Mode = mode,
                Converter = converter
            };
        }

        private IValueConverter LookupConverter(string key)
        {
            if (Resources.ContainsKey(key))
            {
                // A resource under this key that is not a converter yields null, and the
                // application resources are then not consulted.
                return Resources[key] as IValueConverter;
            }
            return Application.Current.Resources[key] as IValueConverter;
        }
    }
}
