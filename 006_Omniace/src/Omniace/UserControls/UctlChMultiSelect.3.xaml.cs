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

using VM = Omniace.ViewModel;

namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : UserControl
    {
        private const int SlotCount = 9;
        private const int ChannelsPerSlot = 4;
        private const string NullableBooleanConverterKey = "NullableBooleanToBooleanConverter";

        /// <summary>
        /// Builds 9 rows, each a slot button followed by its four channel checkboxes.
        /// </summary>
        private void BuildLayout()
        {
            var root = new StackPanel { Orientation = Orientation.Vertical };
            var checkedConverter = LookupConverter(NullableBooleanConverterKey);
            // Channel index runs across all slots, never resetting per slot: slot 2's boxes bind
            // ChText[8] to ChText[11], and the last is 35 (9 × 4 − 1).
            int channel = 0;

            for (int slot = 0; slot < SlotCount; slot++)
            {
                var row = new StackPanel { Orientation = Orientation.Horizontal };

                var slotButton = new Button();
                slotButton.SetBinding(ContentControl.ContentProperty, CreateBinding($"ViewModel.SlotText[{slot}]", BindingMode.OneWay, null));
                slotButton.SetBinding(Control.IsEnabledProperty, CreateBinding($"ViewModel.SlotIsEnabled[{slot}]", BindingMode.OneWay, null));
                row.Children.Add(slotButton);

                for (int i = 0; i < ChannelsPerSlot; i++, channel++)
                {
                    var channelBox = new CheckBox();
                    channelBox.SetBinding(ContentControl.ContentProperty, CreateBinding($"ViewModel.ChText[{channel}]", BindingMode.OneWay, null));
                    // TwoWay so the user's tick is written back into ChIsChecked; the converter
                    // maps between the checkbox's nullable bool and the view model's value.
                    channelBox.SetBinding(ToggleButton.IsCheckedProperty, CreateBinding($"ViewModel.ChIsChecked[{channel}]", BindingMode.TwoWay, checkedConverter));
                    channelBox.SetBinding(Control.IsEnabledProperty, CreateBinding($"ViewModel.ChIsEnabled[{channel}]", BindingMode.OneWay, null));
                    row.Children.Add(channelBox);
                }

                root.Children.Add(row);
            }

            Content = root;
        }

        /// <summary>
        /// Source is this control, so every path starts at its ViewModel property rather than
        /// DataContext.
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
            // A key in this control's own resources takes precedence over the application-wide
            // one.
            if (Resources.ContainsKey(key))
            {
                return Resources[key] as IValueConverter;
            }
            // A missing or non-converter resource yields null, so the checkbox binding gets no
            // converter.
            return Application.Current.Resources[key] as IValueConverter;
        }
    }
}
