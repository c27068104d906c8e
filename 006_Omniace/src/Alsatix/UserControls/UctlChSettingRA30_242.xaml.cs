/*
 * Hosts the settings panel for one slot, with up to four channels, and passes what the user types
 * to its view model. The constructor builds the view model from the main page view model and the
 * slot number, sets it as the data context of mainContainer, and keeps the same instance in
 * ViewModel. Each Enter handler parses its text box, stores the number on ViewModel, then calls
 * the matching send or update method. The view position and range boxes are trimmed while typing
 * so they hold only a leading run of digits and dots. Dispose passes disposal on to the view model
 * once.
 */
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.System;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_242 : UserControl,IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call returns without disposing the view
        /// model again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Holds the same instance that is set as mainContainer.DataContext, so handlers can reach
        /// it without casting.
        /// </summary>
        public UctlChSettingRA30_242ViewModel ViewModel;

        public UctlChSettingRA30_242(MainPageViewModel mainPageView,int slotNo)
        {
            this.InitializeComponent();
            this.mainContainer.DataContext = new UctlChSettingRA30_242ViewModel(mainPageView, slotNo);
            ViewModel = this.mainContainer.DataContext as UctlChSettingRA30_242ViewModel;
            // Gives the view model this control's dispatcher.
            ViewModel.Dispatcher = this.Dispatcher;

            // Only the Ch1 and Ch2 toggles are set from the view model's current channel here; Ch3
            // and Ch4 keep their initial state.
            SelectCh1Button.IsChecked = (ViewModel.SelectedChNo == UctlChSettingRA30_242ViewModel.SelectedCh.Ch1);
            SelectCh2Button.IsChecked = (ViewModel.SelectedChNo == UctlChSettingRA30_242ViewModel.SelectedCh.Ch2);
        }

        public void Dispose()
        {
            // Always passes true, so the view model is disposed on the first call.
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }

            //Managedリソースの解放。
            if (disposing == true)
            {
                ViewModel.Dispose();
            }

            disposed = true;
        }

        /// <summary>
        /// Left empty; the value is read and sent only when Enter is pressed in
        /// StepTextbox_KeyDown.
        /// </summary>
        private void StepTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void StepTextbox_GettingFocus(Windows.UI.Xaml.UIElement sender, Windows.UI.Xaml.Input.GettingFocusEventArgs args)
        {
        }

        private void StepTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Key == VirtualKey.Enter)
            {
                // MainPageViewModelインスタンスが外的要因により破棄された場合
                if (mainContainer.DataContext != null)
                {
                    // On a parse failure such as "12a" or an empty box, the handler returns before
                    // the send, so no command goes out.
                    if (!int.TryParse(textBox.Text, out int step))
                    {
                        return;
                    }
                    ViewModel.Step = step;
                }

                // This runs even when DataContext is null; in that case nothing is parsed and the
                // view model's current Step is sent.
                ViewModel.SendCmdStepChange();

            }
        }

        private void AmpTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void AmpTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Key == VirtualKey.Enter)
            {
                // MainPageViewModelインスタンスが外的要因により破棄された場合
                if (mainContainer.DataContext != null)
                {
                    if (!int.TryParse(textBox.Text, out int amp))
                    {
                        return;
                    }
                    ViewModel.Amp = amp;
                }

                // As with Step, the Amp command is sent only after a successful parse, or with the
                // existing value when DataContext is null.
                ViewModel.SendCmdAmpChange();
            }
        }

        private void MaxTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void MaxTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Key == VirtualKey.Enter)
            {
                // MainPageViewModelインスタンスが外的要因により破棄された場合
                if (mainContainer.DataContext != null)
                {
                    if (!int.TryParse(textBox.Text, out int max))
                    {
                        return;
                    }
                    ViewModel.Max = max;
                }

                // The Max value is sent the same way as Step and Amp.
                ViewModel.SendCmdMaxChange();
            }

        }

        private void MinTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void MinTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Key == VirtualKey.Enter)
            {
                // MainPageViewModelインスタンスが外的要因により破棄された場合
                if (mainContainer.DataContext != null)
                {
                    if (!int.TryParse(textBox.Text, out int min))
                    {
                        return;
                    }
                    ViewModel.Min = min;
                }

                // The Min value is sent the same way as Step and Amp.
                ViewModel.SendCmdMinChange();

            }
        }

        private void DCValueTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void DCValueTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Key == VirtualKey.Enter)
            {
                // MainPageViewModelインスタンスが外的要因により破棄された場合
                if (mainContainer.DataContext != null)
                {
                    if (!int.TryParse(textBox.Text, out int dcValue))
                    {
                        return;
                    }
                    ViewModel.DCValue = dcValue;
                }

                // The DC value is sent the same way as Step and Amp.
                ViewModel.SendCmdDCValueChange();


            }
        }

        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            // Ch1表示に切り替え
            ViewModel.SelectedChNo = UctlChSettingRA30_242ViewModel.SelectedCh.Ch1;

            // 他のトグルボタンをオフに設定
            SelectCh2Button.IsChecked = false;
            // Each channel toggle unchecks the other three, so these handlers leave at most one
            // channel toggle checked.
            SelectCh3Button.IsChecked = false;
            SelectCh4Button.IsChecked = false;
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            // Ch2表示に切り替え
            ViewModel.SelectedChNo = UctlChSettingRA30_242ViewModel.SelectedCh.Ch2;

            // 他のトグルボタンをオフに設定
            SelectCh1Button.IsChecked = false;
            SelectCh3Button.IsChecked = false;
            SelectCh4Button.IsChecked = false;
        }

        private void SelectCh3Button_Checked(object sender, RoutedEventArgs e)
        {
            // Ch3表示に切り替え
            ViewModel.SelectedChNo = UctlChSettingRA30_242ViewModel.SelectedCh.Ch3;

            // 他のトグルボタンをオフに設定
            SelectCh1Button.IsChecked = false;
            SelectCh2Button.IsChecked = false;
            SelectCh4Button.IsChecked = false;
        }

        private void SelectCh4Button_Checked(object sender, RoutedEventArgs e)
        {
            // Ch4表示に切り替え
            ViewModel.SelectedChNo = UctlChSettingRA30_242ViewModel.SelectedCh.Ch4;

            // 他のトグルボタンをオフに設定
            SelectCh1Button.IsChecked = false;
            SelectCh2Button.IsChecked = false;
            SelectCh3Button.IsChecked = false;
        }

        private void ViewPositionTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the text only up to the first character that is neither a digit nor a dot. For
            // example, "12.5ab3" becomes "12.5", "-3" becomes "0", and "abc" becomes "0".
            string numbers = "";
            var textBox = (TextBox)sender;

            for (int i = 0; i < textBox.Text.Length; i++)
            {
                // Dots are not counted, so "1.2.3" passes through unchanged; float.TryParse then
                // rejects it on Enter and the view position is left as it was.
                if (('0' > textBox.Text[i] || '9' < textBox.Text[i]) && '.' != textBox.Text[i])
                {
                    break;
                }
                numbers +=  textBox.Text[i];
            }

            // 数字以外の場合は、0を入力
            if (numbers == "")
            {
                numbers = "0";
            }

            // Writing the filtered text back replaces whatever was typed after the first character
            // that was not allowed.
            textBox.Text = numbers;
        }

        private void ViewRangeTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same trimming as ViewPositionTextbox_TextChanged; for example, "0.5x" becomes "0.5".
            string numbers = "";
            var textBox = (TextBox)sender;

            for (int i = 0; i < textBox.Text.Length; i++)
            {
                if (('0' > textBox.Text[i] || '9' < textBox.Text[i]) && '.' != textBox.Text[i])
                {
                    break;
                }
                numbers += textBox.Text[i];
            }

            // 数字以外の場合は、0を入力
            if (numbers == "")
            {
                numbers = "0";
            }

            textBox.Text = numbers;
        }

        private async void ViewPositionTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Key == VirtualKey.Enter)
            {
                // MainPageViewModelインスタンスが外的要因により破棄された場合
                if (mainContainer.DataContext != null)
                {
                    // The text has already been trimmed by ViewPositionTextbox_TextChanged, so
                    // here parsing fails only on forms such as several dots or a lone ".".
                    if (!float.TryParse(textBox.Text, out float position))
                    {
                        return;
                    }
                    ViewModel.ViewPosition = position;
                }

                // UpdateViewPosition runs on a thread-pool thread. The handler awaits it, so the
                // UI thread is not blocked while it runs.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    ViewModel.UpdateViewPosition();
                    return true;
                });

            }
        }

        /// <summary>
        /// Nothing is parsed from the text box here; on Enter the handler only calls
        /// UpdateChartScaleZeropos on a thread-pool thread.
        /// </summary>
        private async void ViewMaxTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {

            if (e.Key == VirtualKey.Enter)
            {

                await System.Threading.Tasks.Task.Run(() =>
                {
                    ViewModel.UpdateChartScaleZeropos();
                    return true;
                });

            }
        }

        private async void ViewRangeTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Key == VirtualKey.Enter)
            {
                // MainPageViewModelインスタンスが外的要因により破棄された場合
                if (mainContainer.DataContext != null)
                {
                    if (!float.TryParse(textBox.Text, out float range))
                    {
                        return;
                    }
                    // Stored before the update runs, so UpdateViewRange sees the new range.
                    ViewModel.ViewRange = range;
                }

                // If DataContext is null, UpdateViewRange still runs, using the range the view
                // model already holds.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    ViewModel.UpdateViewRange();
                    return true;
                });
            }

        }
    }
}
