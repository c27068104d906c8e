using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        public UctlSettingSheetDet()
        {
            this.InitializeComponent();
            this.BindSlotDetail();
        }

        private void BindSlotDetail()
        {
            ButtonBase[] bitButtons =
            {
                bitButton0, bitButton1, bitButton2, bitButton3,
                bitButton4, bitButton5, bitButton6, bitButton7,
                bitButton8, bitButton9, bitButton10, bitButton11,
                bitButton12, bitButton13, bitButton14, bitButton15,
                bitButton16, bitButton17, bitButton18, bitButton19,
                bitButton20, bitButton21, bitButton22, bitButton23,
                bitButton24, bitButton25, bitButton26, bitButton27,
                bitButton28, bitButton29, bitButton30, bitButton31,
                bitButton32, bitButton33, bitButton34, bitButton35
            };
            foreach (ButtonBase bitButton in bitButtons)
            {
                // Every bit button shares one command. OneTime reads it once when the binding is
                // set, so a later replacement of the command is not picked up.
                bitButton.SetBinding(ButtonBase.CommandProperty, CreateBinding("BitChangeClickCommand", BindingMode.OneTime, null));
            }

            ContentControl[] slotButtons = { slotButton1, slotButton2, slotButton3, slotButton4 };
            for (int index = 0; index < slotButtons.Length; index++)
            {
                // Slot property names are one-based, so index 0 binds SlotText_I1.
                int slot = index + 1;
                slotButtons[index].SetBinding(ContentControl.ContentProperty, CreateBinding("ViewModel.SlotText_I" + slot, BindingMode.OneWay, null));
                slotButtons[index].SetBinding(Control.IsEnabledProperty, CreateBinding("ViewModel.SlotIsEnabled_I" + slot, BindingMode.OneWay, null));
            }

            ToggleButton[] channelToggles =
            {
                channelToggle4, channelToggle5, channelToggle6, channelToggle7,
                channelToggle8, channelToggle9, channelToggle10, channelToggle11,
                channelToggle12, channelToggle13, channelToggle14, channelToggle15,
                channelToggle16, channelToggle17
            };
            for (int index = 0; index < channelToggles.Length; index++)
            {
                // The toggle array starts at channelToggle4, so index 0 maps to channel 4 and
                // property names end in _I4 through _I17.
                int channel = index + 4;
                ToggleButton channelToggle = channelToggles[index];
                channelToggle.SetBinding(ContentControl.ContentProperty, CreateBinding("ViewModel.ChText_I" + channel, BindingMode.OneWay, null));
                channelToggle.SetBinding(ToggleButton.IsCheckedProperty, CreateBinding("ViewModel.ChIsChecked_I" + channel, BindingMode.OneWay, "NullableBooleanToBooleanConverter"));
                // Channel 17 gets only text and checked bindings; it is always enabled and
                // visible, and it has no paired bit button.
                if (channel <= 16)
                {
                    channelToggle.SetBinding(Control.IsEnabledProperty, CreateBinding("ViewModel.ChIsEnabled_I" + channel, BindingMode.OneWay, null));
                    channelToggle.SetBinding(UIElement.VisibilityProperty, CreateBinding("ViewModel.ChIsVisibility_I" + channel, BindingMode.OneWay, null));
                    // Indexing bitButtons by channel number, not loop index, pairs toggle N with
                    // bitButton N, so bitButton4..bitButton16 are used here. The inverted
                    // visibility shows that bit button exactly when its channel toggle is hidden.
                    bitButtons[channel].SetBinding(UIElement.VisibilityProperty, CreateBinding("ViewModel.ChIsVisibility_I" + channel, BindingMode.OneWay, "VisibilityToInvertConverter"));
                }
            }
        }

        private Binding CreateBinding(string path, BindingMode mode, string converterKey)
        {
            // The source is this control, so paths start with "ViewModel." and resolve against a
            // property on the control rather than on DataContext.
            Binding binding = new Binding
            {
                Source = this,
                Path = new PropertyPath(path),
                Mode = mode
            };
            if (converterKey != null)
            {
                binding.Converter = FindConverter(converterKey);
            }
            return binding;
        }

    }
}
