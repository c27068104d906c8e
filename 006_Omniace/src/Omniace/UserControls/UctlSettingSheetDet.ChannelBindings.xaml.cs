/*
 * Binds per-channel controls in code to indexed collections on the control's ViewModel.
 * ConnectChannelBindings fills any empty slot of three 36-entry arrays, then wires each control
 * through Bind, which builds a path-based Binding with this control as source and an optional
 * converter that FindConverter looks up by resource key. Every item view gets a one-way BitItem
 * binding, checkboxes 0 to 14 and 35 bind checked state two-way, slots 34 and 35 bind visibility,
 * and channel 35 also binds its text and enabled state.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        /// <summary>
        /// Sets the length of all three arrays, so valid channel indexes run from 0 to 35.
        /// </summary>
        private const int ChannelCount = 36;

        private readonly CheckBox[] channelCheckBoxes = new CheckBox[ChannelCount];
        private readonly FrameworkElement[] channelPlaceholders = new FrameworkElement[ChannelCount];
        private readonly UctlSettingSheetDetRA30_105[] bitItemViews = new UctlSettingSheetDetRA30_105[ChannelCount];
        private readonly TextBlock selectedChCountText = new TextBlock();

        private void ConnectChannelBindings()
        {
            for (int channel = 0; channel < ChannelCount; channel++)
            {
                // Only empty slots get new controls, so controls already in a slot keep them and
                // are simply rebound.
                if (channelCheckBoxes[channel] == null)
                {
                    channelCheckBoxes[channel] = new CheckBox();
                }
                if (channelPlaceholders[channel] == null)
                {
                    channelPlaceholders[channel] = new Border();
                }
                if (bitItemViews[channel] == null)
                {
                    bitItemViews[channel] = new UctlSettingSheetDetRA30_105();
                }
                Bind(bitItemViews[channel], UctlSettingSheetDetRA30_105.BitItemProperty, ViewModelItem("BitItem", channel), BindingMode.OneWay, null);
            }

            // Channels 0 to 14 write their checked state back to the view model; channel 35 does so below.
            for (int channel = 0; channel <= 14; channel++)
            {
                Bind(channelCheckBoxes[channel], ToggleButton.IsCheckedProperty, ViewModelItem("ChIsChecked", channel), BindingMode.TwoWay, "NullableBooleanToBooleanConverter");
            }

            for (int channel = 34; channel <= 35; channel++)
            {
                Bind(channelCheckBoxes[channel], UIElement.VisibilityProperty, ViewModelItem("ChIsVisibility", channel), BindingMode.OneWay, null);
                // The placeholder reads the same ChIsVisibility item as its checkbox, but through
                // the converter keyed VisibilityToInvertConverter.
                Bind(channelPlaceholders[channel], UIElement.VisibilityProperty, ViewModelItem("ChIsVisibility", channel), BindingMode.OneWay, "VisibilityToInvertConverter");
            }

            CheckBox lastChannel = channelCheckBoxes[35];
            Bind(lastChannel, ContentControl.ContentProperty, ViewModelItem("ChText", 35), BindingMode.OneWay, null);
            // This binding is two-way, like channels 0 to 14, so clicking this box writes
            // back to ChIsChecked[35].
            Bind(lastChannel, ToggleButton.IsCheckedProperty, ViewModelItem("ChIsChecked", 35), BindingMode.TwoWay, "NullableBooleanToBooleanConverter");
            Bind(lastChannel, Control.IsEnabledProperty, ViewModelItem("ChIsEnabled", 35), BindingMode.OneWay, null);

            // This binds a plain property path, not an indexed item, so ViewModelItem is not used.
            Bind(selectedChCountText, TextBlock.TextProperty, "ViewModel.SelectedChCountDisp", BindingMode.OneWay, null);
        }

        private static string ViewModelItem(string collection, int index)
        {
            // ViewModelItem("ChIsChecked", 35) gives "ViewModel.ChIsChecked[35]", an indexer path
            // resolved against this control.
            return "ViewModel." + collection + "[" + index + "]";
        }

        private void Bind(FrameworkElement target, DependencyProperty property, string path, BindingMode mode, string converterKey)
        {
            var binding = new Binding
            {
                Source = this,
                Path = new PropertyPath(path),
                Mode = mode
            };
            // A null key leaves the binding without a converter. A key that FindConverter cannot
            // resolve has the same effect.
            if (converterKey != null)
            {
                binding.Converter = FindConverter(converterKey);
            }
            target.SetBinding(property, binding);
        }

        private IValueConverter FindConverter(string key)
        {
            object converter;
            // The control's own resources are searched first, so a local entry overrides an
            // application entry with the same key. A resource that is not an IValueConverter
            // yields null through the as cast.
            if (Resources.TryGetValue(key, out converter))
            {
                return converter as IValueConverter;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out converter))
            {
                return converter as IValueConverter;
            }
            return null;
        }
    }
}
