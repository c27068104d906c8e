/*
 * A settings panel that builds a numbered list of single-line text boxes, one per print row, at
 * run time and binds each box to an indexed entry of the view model's print text list. Initialize
 * must be called after construction: it hands the main view model, the dispatcher and the chosen
 * section to the view model, then builds the rows. The focus handler records the focused row in
 * PrintSelectRowIndex, and the key handler reads that index to move focus between rows with Enter,
 * the arrow keys and the page keys.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingPrintDet : UserControl
    {
        public MainPageViewModel mainVM;
        /// <summary>
        /// Created with the control, so it is the data context from construction on, before
        /// Initialize runs.
        /// </summary>
        public UctlSettingPrintViewModel ViewModel = new UctlSettingPrintViewModel();

        public UctlSettingPrintDet()
        {
            this.InitializeComponent();

            // The named element is only available after InitializeComponent, so the data context
            // is set here.
            mainContainer.DataContext = ViewModel;
        }

        public void Initialize(MainPageViewModel mainPageViewModel,UctlSettingPrintDet.enPrintSelect inPrintSelect)
        {
            mainVM = mainPageViewModel;
            ViewModel.Initialize(mainVM, base.Dispatcher, inPrintSelect);
            // Rows are built from PrintRowNumber only after the view model is initialized; each
            // call adds another full set of rows and children to the grid.
            CreatePrintList();
        }

        /// <summary>
        /// Passed unchanged to the view model's Initialize.
        /// </summary>
        public enum enPrintSelect
        {
            Header,
            Annotation,
            Footer,
        };

        private void CreatePrintList()
        {
            // With PrintRowNumber = 3 this gives grid rows 0 to 2, labels "1" to "3" in column 0,
            // and boxes named "0" to "2" in column 1.
            for (int i = 0; i < ViewModel.PrintRowNumber; i++)
            {
                // 行追加
                PrintListGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(32) });
                // Layout and look are copied from the TempTextBlock and TempTextBox template
                // controls, so styling changes go there.
                TextBlock textBlock = new TextBlock()
                {
                    Style = Application.Current.Resources["TextBlockStyle_FontFamily2Normal"] as Style,
                    HorizontalAlignment = TempTextBlock.HorizontalAlignment,
                    VerticalAlignment = TempTextBlock.VerticalAlignment,
                    FontSize = TempTextBlock.FontSize,
                    Foreground = TempTextBlock.Foreground,
                    Margin = TempTextBlock.Margin,
                 };
                textBlock.Text=(i+1).ToString();
                PrintListGrid.Children.Add(textBlock);
                textBlock.SetValue(Grid.RowProperty,i);
                textBlock.SetValue(Grid.ColumnProperty,0);

                //行テキストボックス作成
                TextBox textBoxCell = new TextBox()
                {
                    Style = TempTextBox.Style,
                    FontSize = TempTextBox.FontSize,
                    MaxLength = TempTextBox.MaxLength,
                    TextWrapping = TempTextBox.TextWrapping,
                    BorderBrush = TempTextBox.BorderBrush,
                    Padding= TempTextBox.Padding,
                    Name=i.ToString(),
               };

                Binding myFontFamilyBinding = new Binding();
                myFontFamilyBinding = new Binding();
                myFontFamilyBinding.Mode = BindingMode.OneWay;
                myFontFamilyBinding.Source = ViewModel;
                myFontFamilyBinding.Path = new PropertyPath("PrintFontFamily");
                textBoxCell.SetBinding(TextBox.FontFamilyProperty, myFontFamilyBinding);

                Binding myTextBinding = new Binding();
                myTextBinding = new Binding();
                myTextBinding.Mode = BindingMode.TwoWay;
                myTextBinding.Source = ViewModel;
                // Row i binds to the indexer entry PrintTextList[i], and the PropertyChanged
                // trigger pushes each keystroke to the view model.
                myTextBinding.Path = new PropertyPath("PrintTextList["+i.ToString()+"]");
                myTextBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                textBoxCell.SetBinding(TextBox.TextProperty, myTextBinding);

                textBoxCell.GotFocus +=PrintRowTextBox_GotFocus;
                //リターンキーが押された場合は、セルの下へ移動するための処理を追加します。
                textBoxCell.PreviewKeyDown +=PrintRowTextBox_KeyDown;

                PrintListGrid.Children.Add(textBoxCell);

                textBoxCell.SetValue(Grid.RowProperty, i);
                textBoxCell.SetValue(Grid.ColumnProperty, 1);
            }
        }

        // テキストボックスにカーソルが来たとき
        public void PrintRowTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var targetControl = (TextBox)sender;        // テキストボックス
            // Keeps PrintSelectRowIndex in step with the focused box, because the key handler
            // computes its target from this index.
            ViewModel.PrintSelectRowIndex = Int32.Parse(targetControl.Name);
        }


        // テキストボックスでキーが押されたとき
        public void PrintRowTextBox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter ||
                e.Key == Windows.System.VirtualKey.Up ||
                e.Key == Windows.System.VirtualKey.Down ||
                e.Key == Windows.System.VirtualKey.PageUp ||
                e.Key == Windows.System.VirtualKey.PageDown)
            {
                // Scans every grid child and focuses the TextBox whose name equals the target
                // index; if no name matches, focus does not move.
                foreach (UIElement child in PrintListGrid.Children.Reverse())
                {
                    if (child.GetType().Name == "TextBox")
                    {
                        TextBox targetBox = (TextBox)child;
                        if (e.Key == Windows.System.VirtualKey.Enter || e.Key == Windows.System.VirtualKey.Down)
                        {
                            // On the last row the name index+1 matches no box, so Enter and Down
                            // leave focus where it is.
                            if (targetBox.Name == (ViewModel.PrintSelectRowIndex+1).ToString())
                            {
                                targetBox.Focus(FocusState.Programmatic);
                                // Puts the caret at the end of the existing text instead of at its
                                // start.
                                targetBox.SelectionStart = targetBox.Text.Length;
                            }
                        }
                        if (e.Key == Windows.System.VirtualKey.Up)
                        {
                            // On row 0 the target "-1" matches nothing, so Up does nothing.
                            if (targetBox.Name == (ViewModel.PrintSelectRowIndex-1).ToString())
                            {
                                targetBox.Focus(FocusState.Programmatic);
                                targetBox.SelectionStart = targetBox.Text.Length;
                            }
                        }
                        if (e.Key == Windows.System.VirtualKey.PageUp)
                        {
                            int iUpRow= ViewModel.PrintSelectRowIndex- 10;
                            // Clamped to the first row: from index 4, 4 - 10 = -6 becomes 0.
                            if(iUpRow < 0) { iUpRow = 0; }
                            if (targetBox.Name == iUpRow.ToString())
                            {
                                targetBox.Focus(FocusState.Programmatic);
                                targetBox.SelectionStart = targetBox.Text.Length;
                            }
                        }
                        if (e.Key == Windows.System.VirtualKey.PageDown)
                        {
                            int iDownRow = ViewModel.PrintSelectRowIndex + 10;
                            // Clamped to the last row: with 20 rows, index 15 gives 25, which
                            // becomes 19.
                            if(iDownRow > (ViewModel.PrintRowNumber - 1)){ iDownRow = ViewModel.PrintRowNumber - 1; }
                            if (targetBox.Name == iDownRow.ToString())
                            {
                                targetBox.Focus(FocusState.Programmatic);
                                targetBox.SelectionStart = targetBox.Text.Length;
                            }
                        }
                    }
                }
                //このようにHandledをTrueにすることで、KeyDownのデフォルトイベントをスルー
                // Enter、上下矢印、ページアップ、ページダウンのキー入力がTextBoxに反映されないようにする。
                e.Handled = true;
            }
        }
    }
}
