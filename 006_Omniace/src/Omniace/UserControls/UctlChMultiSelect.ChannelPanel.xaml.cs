/*
 * Builds the channel panel's children in code, adding a slot button before each group of
 * ChannelsPerSlot channels and then one check box per channel, for 36 channels. Every control
 * binds one-way to an indexed element of a ViewModel collection on this control, so text, checked
 * state and enabled state follow the view model.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect
    {
        private const int ChannelCount = 36;
        private const string NullableBooleanConverterKey = "NullableBooleanToBooleanConverter";

        // Each slot control is followed by the channels that belong to that slot.
        private void PopulateChannelPanel(Panel host)
        {
            for (int ch = 0; ch < ChannelCount; ch++)
            {
                // A multiple of ChannelsPerSlot starts a new slot whose index is ch /
                // ChannelsPerSlot, so channel 0 is preceded by slot 0's button.
                if (ch % ChannelsPerSlot == 0)
                {
                    host.Children.Add(CreateSlotControl(ch / ChannelsPerSlot));
                }
                host.Children.Add(CreateChannelControl(ch));
            }
        }

        private Button CreateSlotControl(int slot)
        {
            var button = new Button();
            button.SetBinding(ContentControl.ContentProperty, CreateViewModelBinding("SlotText", slot, null));
            button.SetBinding(Control.IsEnabledProperty, CreateViewModelBinding("SlotIsEnabled", slot, null));
            return button;
        }

        private CheckBox CreateChannelControl(int ch)
        {
            // The key must resolve in this control's Resources, and the cast requires an
            // IValueConverter.
            var converter = (IValueConverter)Resources[NullableBooleanConverterKey];

            var checkBox = new CheckBox();
            checkBox.SetBinding(ContentControl.ContentProperty, CreateViewModelBinding("ChText", ch, null));
            checkBox.SetBinding(Windows.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, CreateViewModelBinding("ChIsChecked", ch, converter));
            checkBox.SetBinding(Control.IsEnabledProperty, CreateViewModelBinding("ChIsEnabled", ch, null));
            return checkBox;
        }

        private Binding CreateViewModelBinding(string collectionName, int index, IValueConverter converter)
        {
            // Paths look like "ViewModel.ChText[3]"; OneWay means check box clicks are not written
            // back.
            return new Binding
            {
                Source = this,
                Path = new PropertyPath("ViewModel." + collectionName + "[" + index + "]"),
                Mode = BindingMode.OneWay,
                Converter = converter
            };
        }
    }
}
