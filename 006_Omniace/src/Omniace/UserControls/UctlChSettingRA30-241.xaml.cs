/*
 * Edits one slot's channel settings by building a view model from the main page view model and
 * slot number and binding it to mainContainer. Text boxes commit on Enter: the parsed text goes
 * into a view model property, then the matching send or update call runs, with view updates moved
 * onto a thread-pool task. Four toggle buttons act as one exclusive channel selector. The Min and
 * color buttons attach a jog dial handler while they have focus and detach it when focus leaves,
 * so rotation changes only the focused setting. Disposing the control disposes its view model.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_241 : UserControl, IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call so that later calls return at once and the view model is
        /// disposed only once.
        /// </summary>
        bool disposed = false;
        public UctlChSettingRA30_241ViewModel ViewModel;
        /// <summary>
        /// Taken from the main control in the constructor and used only to add and remove the jog
        /// dial rotation handlers.
        /// </summary>
        private Models.RA3100Event RA3100Event;

        public UctlChSettingRA30_241(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();
            // The view model gets this control's dispatcher, and the ViewModel field reads back
            // this same instance from DataContext.
            this.mainContainer.DataContext = new UctlChSettingRA30_241ViewModel(mainPageView, slotNo, this.Dispatcher);
            this.ViewModel = this.mainContainer.DataContext as UctlChSettingRA30_241ViewModel;
            ViewModel.Dispatcher = this.Dispatcher;
            // Only Ch1 and Ch2 are synced here, so if the view model starts on Ch3 or Ch4 no
            // button is checked. Setting IsChecked to true raises Checked, which writes the same
            // channel back and clears the other buttons.
            this.SelectCh1Button.IsChecked = (ViewModel.SelectedChNo == UctlChSettingRA30_241ViewModel.SelectedCh.Ch1)?true:false;
            this.SelectCh2Button.IsChecked = (ViewModel.SelectedChNo == UctlChSettingRA30_241ViewModel.SelectedCh.Ch2) ? true : false;

            // Stored for the focus handlers, which add and remove the jog dial subscriptions.
            RA3100Event = mainPageView.MainControl.RA3100.RA3100Event;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// A second call finds disposed already set and does nothing. The view model is disposed
        /// only when disposing is true, which is the value the public Dispose passes.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                ViewModel.Dispose();
            }

            disposed = true;
        }

        private void StepTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void StepTextbox_GettingFocus(UIElement sender, GettingFocusEventArgs args)
        {
            
        }

        /// <summary>
        /// Enter commits the step. If parsing fails, for example on "12a", Step keeps its previous
        /// value, yet SendCmdStepChange still runs and sends that value.
        /// </summary>
        private void StepTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.mainContainer.DataContext != null)
                {
                    // For example, text "250" sets Step to 250 before the command is sent.
                    if (int.TryParse(textBox.Text, out int step)) this.ViewModel.Step = step;
                }
                this.ViewModel.SendCmdStepChange();
            }
        }

        private void AmpTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Same commit pattern as the step box, applied to Amp and SendCmdAmpChange.
        /// </summary>
        private void AmpTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.mainContainer.DataContext != null)
                {
                    if (int.TryParse(textBox.Text, out int amp)) this.ViewModel.Amp = amp;
                }
                this.ViewModel.SendCmdAmpChange();
            }
        }

        private void MaxTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Same commit pattern, applied to Max and SendCmdMaxChange.
        /// </summary>
        private void MaxTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.mainContainer.DataContext != null)
                {
                    if (int.TryParse(textBox.Text, out int max)) this.ViewModel.Max = max;
                }
                this.ViewModel.SendCmdMaxChange();
            }
        }

        private void MinTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Same commit pattern, applied to Min. The jog dial handler below also changes Min and
        /// calls SendCmdMinChange.
        /// </summary>
        private void MinTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.mainContainer.DataContext != null)
                {
                    if (int.TryParse(textBox.Text, out int min)) this.ViewModel.Min = min;
                }
                this.ViewModel.SendCmdMinChange();
            }
        }

        private void DCValueTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Same commit pattern, applied to DCValue and SendCmdDCValueChange.
        /// </summary>
        private void DCValueTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.mainContainer.DataContext != null)
                {
                    if (int.TryParse(textBox.Text, out int dcValue)) this.ViewModel.DCValue = dcValue;
                }
                this.ViewModel.SendCmdDCValueChange();
            }
        }

        /// <summary>
        /// The four channel buttons act as a radio group: checking one stores its channel and
        /// clears the other three. Clearing a button raises Unchecked rather than Checked, so these
        /// handlers do not call each other.
        /// </summary>
        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = UctlChSettingRA30_241ViewModel.SelectedCh.Ch1;
            this.SelectCh2Button.IsChecked = false;
            this.SelectCh3Button.IsChecked = false;
            this.SelectCh4Button.IsChecked = false;
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = UctlChSettingRA30_241ViewModel.SelectedCh.Ch2;
            this.SelectCh1Button.IsChecked = false;
            this.SelectCh3Button.IsChecked = false;
            this.SelectCh4Button.IsChecked = false;
        }

        private void SelectCh3Button_Checked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = UctlChSettingRA30_241ViewModel.SelectedCh.Ch3;
            this.SelectCh1Button.IsChecked = false;
            this.SelectCh2Button.IsChecked = false;
            this.SelectCh4Button.IsChecked = false;
        }

        private void SelectCh4Button_Checked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = UctlChSettingRA30_241ViewModel.SelectedCh.Ch4;
            this.SelectCh1Button.IsChecked = false;
            this.SelectCh2Button.IsChecked = false;
            this.SelectCh3Button.IsChecked = false;
        }



        private void ViewPositionTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void ViewRangeTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// UpdateViewPosition runs on the thread pool so the UI thread stays free, and the await
        /// resumes on the UI thread once the update finishes.
        /// </summary>
        private async void ViewPositionTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.mainContainer.DataContext != null)
                {
                    // float.TryParse reads the text using the current culture's number format.
                    if (float.TryParse(textBox.Text, out float viewPosition)) this.ViewModel.ViewPosition = viewPosition;
                }
                await Task.Run(() =>
                {
                    ViewModel.UpdateViewPosition();
                    return true;
                });
            }
        }

        /// <summary>
        /// Reads no text. On Enter it only calls UpdateChartScaleZeropos on the thread pool, using
        /// the values the view model already holds.
        /// </summary>
        private async void ViewMaxTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                await Task.Run(() =>
                {
                    ViewModel.UpdateChartScaleZeropos();
                    return true;
                });
            }
        }

        /// <summary>
        /// Same pattern as the position box: the parsed ViewRange is stored first, then
        /// UpdateViewRange runs off the UI thread.
        /// </summary>
        private async void ViewRangeTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.mainContainer.DataContext != null)
                {
                    if (float.TryParse(textBox.Text, out float viewRange)) this.ViewModel.ViewRange = viewRange;
                }
                await Task.Run(() =>
                {
                    ViewModel.UpdateViewRange();
                    return true;
                });
            }
        }

        /// <summary>
        /// Each GotFocus adds the Min rotation handler and the matching LostFocus removes it, so
        /// turning the jog dial changes Min only while this control has focus.
        /// </summary>
        private void Min_GotFocus(object sender, RoutedEventArgs e)
        {
            RA3100Event.AddJogdialRotationChanged(RA3100Event_JogdialRotationChanged);
        }

        private void Min_LostFocus(object sender, RoutedEventArgs e)
        {
            RA3100Event.RemoveJogdialRotationChanged(RA3100Event_JogdialRotationChanged);
            // Focus loss also unchecks the Min toggle, so its checked state follows the jog dial
            // subscription.
            this.MinButton.IsChecked = false;
        }

        private void ChColor_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same focus-scoped subscription as Min, here for the channel color handler.
            RA3100Event.AddJogdialRotationChanged(RA3100Event_JogdialRotationChanged_ChColor);
        }

        private void ChColor_LostFocus(object sender, RoutedEventArgs e)
        {
            RA3100Event.RemoveJogdialRotationChanged(RA3100Event_JogdialRotationChanged_ChColor);
            this.ColorButton.IsChecked = false;
        }

        private async void RA3100Event_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The addition runs on the UI dispatcher and is awaited, so SendCmdMinChange sends the
            // updated value. For example, Min 10 with Delta -3 becomes 7, and then 7 is sent.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { this.ViewModel.Min += e.Delta; });
            this.ViewModel.SendCmdMinChange();
        }

        private async void RA3100Event_JogdialRotationChanged_ChColor(object sender, JogdialRotationChangedEventArgs e)
        {
            // Wraps ChannelColor within 0 to 8 by adding or removing multiples of nine from the
            // delta. For example, color 7 with Delta 4 gives 11, the delta drops to -5, and the
            // result is 2. Color 3 with Delta -10 gives -7, the delta rises to -1, and the result
            // is 2. No command is sent here; only the view model property changes.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => {
                int deltaColor = e.Delta;
                while (true)
                {
                    // Above the top of the range: step the delta back by one full cycle of nine
                    // and check again.
                    if (this.ViewModel.ChannelColor + deltaColor > 8)
                    {
                        deltaColor -= 9;
                        continue;
                    }
                    // Below zero: step the delta forward by one full cycle of nine. The loop exits
                    // only when the sum lies in 0 to 8.
                    if (this.ViewModel.ChannelColor + deltaColor < 0)
                    {
                        deltaColor += 9;
                        continue;
                    }
                    break;
                }
                this.ViewModel.ChannelColor += deltaColor;
            });
        }
    }
}
