/*
 * Code-behind for a user control that edits channel settings through a
 * UctlChSettingRA30_243ViewModel built in the constructor and bound to mainContainer. Each numeric
 * text box keeps only its leading digits, writes the parsed value into a matching view model
 * property on every edit, and calls the matching SendCmd method when Enter is pressed. Editing the
 * text therefore only stages a value, and Enter sends it. Two toggle buttons choose channel 1 or 2
 * and uncheck each other. Dispose passes disposal on to the view model once.
 */
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_243 : UserControl, IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so that later Dispose calls return without disposing the view model
        /// again.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Assigned once in the constructor and holds the same object as mainContainer.DataContext,
        /// so the handlers can reach it without casting.
        /// </summary>
        public UctlChSettingRA30_243ViewModel ViewModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlChSettingRA30_243(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();

            this.mainContainer.DataContext = new UctlChSettingRA30_243ViewModel(mainPageView, slotNo);
            ViewModel = this.mainContainer.DataContext as UctlChSettingRA30_243ViewModel;
            // Gives the view model this control's UI dispatcher.
            ViewModel.Dispatcher = this.Dispatcher;

            // Sets the starting toggle state from the view model's current channel, so the check
            // marks match SelectedChNo before any user input.
            SelectCh1Button.IsChecked = (ViewModel.SelectedChNo == UctlChSettingRA30_243ViewModel.SelectedCh.Ch1);
            SelectCh2Button.IsChecked = (ViewModel.SelectedChNo == UctlChSettingRA30_243ViewModel.SelectedCh.Ch2);
        }

        public void Dispose()
        {
            // このインスタンス内で保持している参照を削除していく。
            this.Dispose(true); // メンバーオブジェクトのDisposeを明示的に呼び出す場合はtrueを指定する。
        }

        /// <summary>
        /// Only Dispose() calls this, always with disposing true, so the view model is disposed on
        /// the first call only.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // 既に破棄済みの場合は何もしない
            if (this.disposed) return;

            if (disposing)
            {
                this.ViewModel.Dispose();
            }

            // 破棄したことを記録しておく
            this.disposed = true;
        }

        /// <summary>
        /// Keeps the digits before the first non-digit, for example "12a5" becomes "12", and "a5"
        /// or empty text becomes "0". Writing the text back raises TextChanged again, but that pass
        /// leaves the all-digit string unchanged. If the digits are too large for int, TryParse
        /// fails and Step keeps its old value while the box still shows them.
        /// </summary>
        private void StepTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string val = "";
            var textbox = sender as TextBox;
            for (int i = 0; i < textbox.Text.Length; i++)
            {
                if ((textbox.Text[i] < '0') || (textbox.Text[i] > '9')) break;
                val += textbox.Text[i].ToString();
            }
            if (val == "") val = "0";

            textbox.Text = val;

            if (this.mainContainer.DataContext != null)
            {
                if (int.TryParse(val, out int parsed)) ViewModel.Step = parsed;
            }
        }

        /// <summary>
        /// Places the caret after the existing text when the box gains focus.
        /// </summary>
        private void StepTextbox_GettingFocus(UIElement sender, Windows.UI.Xaml.Input.GettingFocusEventArgs args)
        {
            var textbox = sender as TextBox;
            textbox.SelectionStart = textbox.Text.Length;
        }

        /// <summary>
        /// Sends the Step value last stored by the TextChanged handler.
        /// </summary>
        private void StepTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                ViewModel.SendCmdStepChange();
            }
        }

        /// <summary>
        /// Uses the same leading-digit filter as the Step box, with the value going to Amp.
        /// </summary>
        private void AmpTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string val = "";
            var textbox = sender as TextBox;
            for (int i = 0; i < textbox.Text.Length; i++)
            {
                if ((textbox.Text[i] < '0') || (textbox.Text[i] > '9')) break;
                val += textbox.Text[i].ToString();
            }
            if (val == "") val = "0";

            textbox.Text = val;

            if (this.mainContainer.DataContext != null)
            {

                if (int.TryParse(val, out int parsed)) ViewModel.Amp = parsed;
            }
        }

        private void AmpTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                ViewModel.SendCmdAmpChange();
            }
        }

        /// <summary>
        /// Uses the same leading-digit filter, with the value going to Max.
        /// </summary>
        private void MaxTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string val = "";
            var textbox = sender as TextBox;
            for (int i = 0; i < textbox.Text.Length; i++)
            {
                if ((textbox.Text[i] < '0') || (textbox.Text[i] > '9')) break;
                val += textbox.Text[i].ToString();
            }
            if (val == "") val = "0";

            textbox.Text = val;

            if (this.mainContainer.DataContext != null)
            {
                if (int.TryParse(val, out int parsed)) ViewModel.Max = parsed;
            }
        }

        private void MaxTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                ViewModel.SendCmdMaxChange();
            }
        }

        /// <summary>
        /// Uses the same leading-digit filter, with the value going to Min.
        /// </summary>
        private void MinTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string val = "";
            var textbox = sender as TextBox;
            for (int i = 0; i < textbox.Text.Length; i++)
            {
                if ((textbox.Text[i] < '0') || (textbox.Text[i] > '9')) break;
                val += textbox.Text[i].ToString();
            }
            if (val == "") val = "0";

            textbox.Text = val;

            if (this.mainContainer.DataContext != null)
            {
                if (int.TryParse(val, out int parsed)) ViewModel.Min = parsed;
            }
        }

        private void MinTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                ViewModel.SendCmdMinChange();
            }
        }

        /// <summary>
        /// Uses the same leading-digit filter, with the value going to DCValue.
        /// </summary>
        private void DCValueTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string val = "";
            var textbox = sender as TextBox;
            for (int i = 0; i < textbox.Text.Length; i++)
            {
                if ((textbox.Text[i] < '0') || (textbox.Text[i] > '9')) break;
                val += textbox.Text[i].ToString();
            }
            if (val == "") val = "0";

            textbox.Text = val;

            if (this.mainContainer.DataContext != null)
            {
                if (int.TryParse(val, out int parsed)) ViewModel.DCValue = parsed;
            }
        }

        private void DCValueTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                ViewModel.SendCmdDCValueChange();
            }
        }

        /// <summary>
        /// Checking channel 1 records it in the view model and unchecks channel 2, so only one
        /// button stays checked. Unchecking a button here does not change SelectedChNo.
        /// </summary>
        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = UctlChSettingRA30_243ViewModel.SelectedCh.Ch1;
            SelectCh2Button.IsChecked = false;
        }

        /// <summary>
        /// Mirrors the channel 1 handler: it records channel 2 and unchecks channel 1.
        /// </summary>
        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = UctlChSettingRA30_243ViewModel.SelectedCh.Ch2;
            SelectCh1Button.IsChecked = false;
        }
    }
}
