/*
 * Shows a pick-one panel of toggle buttons, one per value of an enum type, laid out four to a row,
 * and returns the choice asynchronously. ShowDialogAsync subscribes to view-model and control-mode
 * events, adds the control to the main view model on the UI dispatcher, then polls closeFlag every
 * 100 ms until the OK or Cancel handler sets it, and finally removes itself. Button clicks update
 * selectIndex, which is copied into the shared result only on OK. A switch of the GUI to Record
 * state or any control-mode change cancels the dialog, and Dispose detaches those two handlers.
 */
using Omniace.Converters;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSelectItemDialog : UserControl, IDisposable
    {
        private MainPageViewModel MainViewModel;
        /// <summary>
        /// Set by the OK and Cancel handlers; the polling loop in ShowDialogAsync ends once it is
        /// true.
        /// </summary>
        private bool closeFlag = false;
        /// <summary>
        /// Position in Buttons of the checked item; it starts at the constructor argument, so OK
        /// without a click returns the initial index.
        /// </summary>
        private int selectIndex = 0;

        /// <summary>
        /// The one instance returned; ResultType stays Error unless OK or Cancel ran.
        /// </summary>
        private Result result = new Result();

        /// <summary>
        /// Kept in the order Enum.GetValues yields, so a button's list position equals its Tag.
        /// </summary>
        private List<ToggleButton> Buttons = new List<ToggleButton>();
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        private bool _disposed = false;

        /// <summary>
        /// selectIndex is a position in Enum.GetValues order, not the enum's numeric value.
        /// </summary>
        public UctlSelectItemDialog(MainPageViewModel viewModel, string title, Type enumType, int selectIndex)
        {
            this.InitializeComponent();
            MainViewModel = viewModel;//直接取用viewModels可讓此buggy
            Title.Text = title;
            this.selectIndex = selectIndex;
            CreateItem(enumType, selectIndex);
        }
        /// <summary>
        /// Out-of-range indexes are ignored; selectIndex is not changed even if it points at this
        /// button.
        /// </summary>
        public void SetItemDisable(int index)
        {
            if (index >= 0 && index < Buttons.Count)
            {
                Buttons[index].IsEnabled = false;
            }
        }
        public async Task<Result> ShowDialogAsync()
        {
            //加入頁面
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            // Runs on the UI thread; closeFlag is reset here, before polling begins.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
           {
               MainViewModel.AddControl(this);
               Focus(FocusState.Programmatic);
               closeFlag = false;
           });

            // Polling runs off the UI thread, so the wait ends up to about 100 ms after a close.
            await Task.Run(async () =>
            {
                while (!closeFlag)
                {
                    await Task.Delay(100);
                }
            });
            //移除頁面
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
           {
               MainViewModel.RemoveControl(this);
           });

            // The event handlers stay subscribed until Dispose is called.
            return result;

        }

        private void CreateItem(System.Type enumType, int selectIndex)
        {
            StackPanel panel = null;
            foreach (System.Enum value in System.Enum.GetValues(enumType))
            {
                string Text = Enum2TextConverter.GetEnumDescription(value);
                int index = Buttons.Count;
                // Every fourth item starts a new horizontal row, e.g. six values give rows of four
                // and two.
                if (index % 4 == 0)
                {
                    panel = new StackPanel();
                    ItemPanel.Children.Add(panel);
                    panel.Orientation = Orientation.Horizontal;
                }
                TextBlock textBlock = new TextBlock();
                textBlock.Text = Text;
                textBlock.TextAlignment = TextAlignment.Left;
                textBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;//變更行距模式
                textBlock.LineHeight = 15;//行距為基準行距

                ToggleButton button = new ToggleButton();//按鈕建立
                button.Content = textBlock;
                button.Style = Application.Current.Resources["ToggleButtonStyle1"] as Style;
                button.Width = 95;
                button.Height = 55;
                button.Margin = new Thickness(2.5);
                if (selectIndex == index)
                {
                    button.IsChecked = true;
                }
                // The Tag index lets ItemButton_Click find the button's position.
                button.Tag = index;
                button.Click += ItemButton_Click;
                // panel is never null here, because index 0 always creates the first row.
                panel?.Children.Add(button);
                Buttons.Add(button);
            }
        }


        /// <summary>
        /// A second call returns at once; both handlers subscribed in ShowDialogAsync are removed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (MainViewModel != null)
                {
                    MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Re-checking the clicked button undoes its own toggle-off, so clicking the selected item
        /// keeps it checked while every other button is cleared, radio-style.
        /// </summary>
        private void ItemButton_Click(object sender, RoutedEventArgs e)
        {
            int index = (int)(((sender as ToggleButton).Tag));
            for (int i = 0; i < Buttons.Count; i++)
            {
                if (i == index)
                {
                    Buttons[i].IsChecked = true;
                    selectIndex = i;
                }
                else
                {
                    Buttons[i].IsChecked = false;
                }
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectIndex is left unset on cancel.
            result.ResultType = Result.ResultTypeEnum.Cancel;
            closeFlag = true;

        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            result.ResultType = Result.ResultTypeEnum.OK;
            result.SelectIndex = selectIndex;
            closeFlag = true;
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    // Only a change to Record state cancels; other states leave the dialog open.
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CancelButton_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// The mode value is ignored; any change cancels, marshalled to the UI thread first.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
           {
               CancelButton_Click(null, null);
           });
        }

        public class Result
        {
            public int SelectIndex { get; set; }

            public ResultTypeEnum ResultType { get; set; } = ResultTypeEnum.Error;

            public enum ResultTypeEnum
            {
                OK,
                Cancel,
                Error
            }
        }

    }
}
