/*
 * Backs a channel settings panel. The constructor builds a view model from the page view model,
 * the slot number and this control's dispatcher, makes it the data context of mainContainer, and
 * mirrors its selected channel onto two toggle buttons. Each numeric text box commits only when
 * Enter is pressed. The handler parses the text, writes the value to the matching view model
 * property, then calls the matching send or update method, so the property has to be set before
 * that call. The channel toggles keep at most one button checked, and Dispose forwards once to the
 * view model.
 */
#pragma warning disable CS0108              // 継承されたメンバーを再定義する場合、「new」キーワードを使用してください。

using Omniace.ViewModels;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_240 : UserControl, IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Holds the same instance as mainContainer.DataContext; every handler reads the view model
        /// through this field, not through the data context.
        /// </summary>
        public UctlChSettingRA30_240ViewModel ViewModel;

        public UctlChSettingRA30_240(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();

            // The view model receives this control's Dispatcher together with the page view model
            // and slot number.
            mainContainer.DataContext = new UctlChSettingRA30_240ViewModel(mainPageView, slotNo, Dispatcher);

            ViewModel = mainContainer.DataContext as UctlChSettingRA30_240ViewModel;

            // The initial toggle states come from the view model; if SelectedChNo is neither
            // channel, both buttons start unchecked.
            SelectCh1Button.IsChecked = ViewModel.SelectedChNo == UctlChSettingRA30_240ViewModel.SelectedCh.Ch1;
            SelectCh2Button.IsChecked = ViewModel.SelectedChNo == UctlChSettingRA30_240ViewModel.SelectedCh.Ch2;
        }


        public void Dispose()
        {
            //# 特定のオブジェクトのクリーンアップを呼ぶ
            Dispose(true);
        }

        /// <summary>
        /// disposing is true on the only shown path, which comes from Dispose(); the disposed flag
        /// turns repeated calls into no-ops, so ViewModel.Dispose runs once.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            //# すでにDisposeされていたら何もしない
            if (disposed)
                return;

            if (disposing)
            {
                //# マネージドリソースの解放
                //# ここで、IDisposableを実装しているオブジェクトのDisposeメソッドを呼ぶ
                ViewModel.Dispose();
            }

            disposed = true;
        }

        /// <summary>
        /// Empty handlers: typing alone changes nothing, and text is committed only by the KeyDown
        /// handlers below.
        /// </summary>
        private void StepTextbox_TextChanged(object sender, TextChangedEventArgs e) { }
        private void StepTextbox_GettingFocus(UIElement sender, GettingFocusEventArgs args) { }

        private void StepTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            // Keys other than Enter fall through untouched, so the box keeps its typed text
            // without sending anything.
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    // The value is set before the send so the command carries the typed entry.
                    // These boxes bind OneWay, so the typed text reaches the view model only here
                    // on Enter. Empty, non-numeric or out-of-range text does not parse, and the
                    // send is then skipped.
                    if (!Int32.TryParse(textbox.Text, out int step)) return;
                    ViewModel.Step = step;
                }
                // This call sits outside the data-context check. With no DataContext, Step is not
                // updated but the send still runs with the view model's current Step.
                ViewModel.SendCmdStepChange();
            }
        }

        private void AmpTextbox_TextChanged(object sender, TextChangedEventArgs e) { }

        private void AmpTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    // For example, "250" followed by Enter sets Amp to 250 and then sends the
                    // amplitude command; "25.0" fails integer parsing and nothing is sent.
                    if (!Int32.TryParse(textbox.Text, out int amp)) return;
                    ViewModel.Amp = amp;
                }
                ViewModel.SendCmdAmpChange();

            }
        }

        private void MaxTextbox_TextChanged(object sender, TextChangedEventArgs e) { }

        private void MaxTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    if (!Int32.TryParse(textbox.Text, out int max)) return;
                    ViewModel.Max = max;
                }
                ViewModel.SendCmdMaxChange();
            }
        }

        private void MinTextbox_TextChanged(object sender, TextChangedEventArgs e) { }

        private void MinTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    if (!Int32.TryParse(textbox.Text, out int min)) return;
                    ViewModel.Min = min;
                }
                ViewModel.SendCmdMinChange();
            }
        }

        private void DCValueTextbox_TextChanged(object sender, TextChangedEventArgs e) { }

        private void DCValueTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    if (!Int32.TryParse(textbox.Text, out int dcValue)) return;
                    ViewModel.DCValue = dcValue;
                }
                ViewModel.SendCmdDCValueChange();
            }
        }

        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            // Selecting channel 1 records it in the view model and clears the other toggle, which
            // keeps the two buttons exclusive; unchecking a button on its own leaves SelectedChNo
            // unchanged.
            ViewModel.SelectedChNo = UctlChSettingRA30_240ViewModel.SelectedCh.Ch1;

            SelectCh2Button.IsChecked = false;
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = UctlChSettingRA30_240ViewModel.SelectedCh.Ch2;

            SelectCh1Button.IsChecked = false;
        }

        private void ViewPositionTextbox_TextChanged(object sender, TextChangedEventArgs e) { }

        private void ViewRangeTextbox_TextChanged(object sender, TextChangedEventArgs e) { }

        private async void ViewPositionTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    // Position is parsed as a float using the current culture's number format,
                    // unlike the integer fields above.
                    if (!float.TryParse(textbox.Text, out float viewPosition)) return;
                    ViewModel.ViewPosition = viewPosition;
                }

                // The update runs on a thread-pool thread, which keeps the UI thread free while it
                // works. Awaiting it resumes here on the UI thread, and the true result is
                // discarded; it exists only so Task.Run yields a Task<bool>.
                await Task.Run(() =>
                {
                    ViewModel.UpdateViewPosition();
                    return true;
                });
            }
        }

        private async void ViewMaxTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    // View maximum and minimum are integers, while view position and range are
                    // floats.
                    if (!Int32.TryParse(textbox.Text, out int viewMax)) return;
                    ViewModel.ViewMax = viewMax;
                }

                await Task.Run(() =>
                {
                    ViewModel.UpdateViewMax();
                    return true;
                });
            }
        }

        private async void ViewRangeTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    // Range, like position, accepts fractional values, so text that int parsing
                    // would reject can still be committed here.
                    if (!float.TryParse(textbox.Text, out float viewRange)) return;
                    ViewModel.ViewRange = viewRange;
                }

                await Task.Run(() =>
                {
                    ViewModel.UpdateViewRange();
                    return true;
                });
            }
        }

        private async void ViewMinTextbox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (mainContainer.DataContext != null)
                {
                    if (!Int32.TryParse(textbox.Text, out int viewMin)) return;
                    ViewModel.ViewMin = viewMin;
                }

                // As in the other view handlers, a parse failure returns before any background
                // update starts, so an invalid entry leaves the view unchanged.
                await Task.Run(() =>
                {
                    ViewModel.UpdateViewMin();
                    return true;
                });
            }
        }

    }  // UctlChSettingRA30_240 Finish
}
