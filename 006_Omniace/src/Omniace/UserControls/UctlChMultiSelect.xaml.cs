/*
 * Builds the control's content in code: a title line above nine rows, each holding one slot button
 * followed by four channel toggle buttons. Every element binds through CreateBinding to indexed
 * properties reached from this control, so a row and its channels are linked only by the index
 * arithmetic in BuildLayout.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : UserControl
    {
        /// <summary>
        /// With four channels per slot, the nine slots cover channel indexes 0 to 35.
        /// </summary>
        private const int SlotCount = 9;
        private const int ChannelsPerSlot = 4;

        /// <summary>
        /// Calls Cancel_Click with null for both the sender and the event args.
        /// </summary>
        private void InvokeCancel()
        {
            Cancel_Click(null, null);
        }

        private StackPanel BuildLayout()
        {
            var root = new StackPanel();

            var title = new TextBlock();
            title.SetBinding(TextBlock.TextProperty, CreateBinding("ViewModel.Title", BindingMode.OneWay));
            root.Children.Add(title);

            for (int slot = 0; slot < SlotCount; slot++)
            {
                var row = new StackPanel { Orientation = Orientation.Horizontal };

                var slotButton = new Button();
                slotButton.SetBinding(ContentControl.ContentProperty, CreateBinding($"ViewModel.SlotText[{slot}]", BindingMode.OneWay));
                slotButton.SetBinding(Control.IsEnabledProperty, CreateBinding($"ViewModel.SlotIsEnabled[{slot}]", BindingMode.OneWay));
                // Every slot button binds the same command and passes its slot index as the
                // CommandParameter, so the command can tell which slot was pressed; OneTime because the
                // command is read once when the layout is built.
                slotButton.SetBinding(ButtonBase.CommandProperty, CreateBinding("SlotAllChangeClickCommand", BindingMode.OneTime));
                // The parameter is the slot index as a string, for example "3" for the fourth row.
                slotButton.CommandParameter = slot.ToString();
                row.Children.Add(slotButton);

                for (int i = 0; i < ChannelsPerSlot; i++)
                {
                    // Flattens slot and position into one channel index: slot 2, position 3 gives
                    // 2*4+3 = 11.
                    int ch = slot * ChannelsPerSlot + i;
                    var chButton = new ToggleButton();
                    chButton.SetBinding(ContentControl.ContentProperty, CreateBinding($"ViewModel.ChText[{ch}]", BindingMode.OneWay));
                    // TwoWay, so pressing the toggle writes its new state back into
                    // ChIsChecked[ch].
                    chButton.SetBinding(ToggleButton.IsCheckedProperty, CreateBinding($"ViewModel.ChIsChecked[{ch}]", BindingMode.TwoWay));
                    chButton.SetBinding(Control.IsEnabledProperty, CreateBinding($"ViewModel.ChIsEnabled[{ch}]", BindingMode.OneWay));
                    row.Children.Add(chButton);
                }

                root.Children.Add(row);
            }

            return root;
        }

        /// <summary>
        /// Source is set to this control, so every path resolves from the control itself rather
        /// than from its DataContext.
        /// </summary>
        private Binding CreateBinding(string path, BindingMode mode)
        {
            return new Binding
            {
                Source = this,
                Path = new PropertyPath(path),
                Mode = mode
            };
        }
    }
}
