/*
 * Fills the selector crsel1 with bordered text items for the division/second choices of the
 * current record type, dims every item but the selected one, and sends a sampling-time change when
 * the user picks another item. Initialize subscribes to the view model and to the printer record
 * parameter, then builds the items and selection once. The change handlers run their work on the
 * UI thread through Dispatcher and call UpdateItems then UpdateSelectIndex. The handlers and
 * builders read ViewModel from DataContext rather than the argument passed to Initialize, so
 * DataContext must already hold a MainPageViewModel.
 */
using Unity;
using System;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Mvvm;
using System.ComponentModel;
using Windows.UI.Core;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlDivSecSelect : UserControl
    {
        /// <summary>
        /// Null when DataContext is not a MainPageViewModel, and every method but the constructor
        /// dereferences it.
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;
        public UctlDivSecSelect()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Each call adds another pair of subscriptions, so calling it twice makes each handler run
        /// twice per change.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            viewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PropertyChanged += PrinterRecordParameter_PropertyChanged;
            UpdateItems();
            UpdateSelectIndex();
        }

        /// <summary>
        /// Only AnySpeedActive matters, because it switches the printer item texts between
        /// DivSecList and FeedSpeed. The rebuild happens whatever record type is selected, but only
        /// while the display state is Normal.
        /// </summary>
        private async void PrinterRecordParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    case nameof(Models.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive):
                        if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal) break;
                        UpdateItems();
                        UpdateSelectIndex();
                        break;
                }
            });
        }

        /// <summary>
        /// Apart from the panel becoming visible, every case is ignored while the footer panel is
        /// hidden, so a hidden panel is brought up to date when it is shown again.
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModels.MainPageViewModel.VisibilityFotterDivSecPnl):
                        if (ViewModel.VisibilityFotterDivSecPnl == Visibility.Visible)
                        {
                            UpdateItems();
                            UpdateSelectIndex();
                        }
                        break;

                    case nameof(ViewModels.MainPageViewModel.DivSecSelectedIndex):
                        // A new index needs only reselection and highlighting, not a rebuild.
                        if (ViewModel.VisibilityFotterDivSecPnl != Visibility.Visible) break;
                        UpdateSelectIndex();
                        break;

                    case nameof(ViewModels.MainPageViewModel.SelectedRecordType):
                        if (ViewModel.VisibilityFotterDivSecPnl != Visibility.Visible) break;
                        // Changing the record type sets the OK button state but does not rebuild
                        // the items here.
                        ViewModel.DivSecOKBtnChecked = true;
                        break;

                    case nameof(ViewModels.MainPageViewModel.SamplingDisplayMode):
                        if (ViewModel.VisibilityFotterDivSecPnl != Visibility.Visible) break;
                        UpdateItems();
                        UpdateSelectIndex();
                        break;
                }
            });
        }


        void UpdateItems()
        {
            // Clearing first means a record type outside the three cases leaves the selector
            // empty.
            crsel1.Items.Clear();

            switch (ViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    AddItems(MainPageViewModel.RecordType.Printer);
                    break;

                case MainPageViewModel.RecordType.SSD:
                    AddItems(MainPageViewModel.RecordType.SSD);
                    break;

                case MainPageViewModel.RecordType.Memory:
                    AddItems(MainPageViewModel.RecordType.Memory);
                    break;
            }
        }
        void AddItems(MainPageViewModel.RecordType recordType)
        {
            // In Replay state nothing is added, so the selector stays empty after UpdateItems has
            // cleared it.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) return;

            var RA3100 = ViewModel.MainControl.RA3100;

            var moduleType = App.UIFMode.Mode == UIFMode.mode.Standalone
                ? ViewModel.MainControl.RA3100.Slot[8].Module.Type
                : (int)Constant.ModuleType.NONE;

            var isPP = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType ==
                Omniace.Models.RA3100RecordParameter.SampleDataType.PP;

            // Printer gets 14 items, SSD 23 and Memory 26. Any other type gets 0, and the loop
            // adds nothing.
            int itemCount = 0;
            switch (recordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    itemCount = 14;
                    break;

                case MainPageViewModel.RecordType.SSD:
                    itemCount = 23;
                    break;

                case MainPageViewModel.RecordType.Memory:
                    itemCount = 26;
                    break;
            }
            for (int i = 0; i < itemCount; i++)
            {
                // Every item starts at half opacity. UpdateViewColor later raises only the
                // selected one to full opacity.
                var border = new Border
                {
                    Width = 80,
                    Background = new SolidColorBrush(Color.FromArgb(51, 41, 151, 195)),
                    Height = 40,
                    BorderBrush = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255)),
                    BorderThickness = new Thickness(1, 1, 1, 1),
                    Opacity = 0.5,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalAlignment = HorizontalAlignment.Center,
                };

                var tbk = new TextBlock
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                };
                // For Printer without AnySpeedActive, indices 0 to 12 show DivSecList[0] to [12]
                // and index 13 shows DivSecList[26]. With AnySpeedActive, all 14 items show
                // FeedSpeed[0] to [13]. DivSecList therefore needs at least 27 entries and
                // FeedSpeed at least 14.
                if (recordType == MainPageViewModel.RecordType.Printer)
                {
                    if (!RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
                    {
                        if (i == itemCount - 1)
                            tbk.Text = ViewModel.DivSecList[26];
                        else
                            tbk.Text = ViewModel.DivSecList[i];
                    }
                    else
                        tbk.Text = ViewModel.FeedSpeed[i];

                }
                else if (recordType == MainPageViewModel.RecordType.SSD && i == itemCount - 1)
                {
                    // The last SSD item, index 22, also takes DivSecList[26], skipping entries 22
                    // to 25.
                    tbk.Text = ViewModel.DivSecList[26];
                }
                else if (i == itemCount - 2 && recordType == MainPageViewModel.RecordType.SSD && isPP)
                {
                    // With SSD data type PP, index 21 shows no text but still takes a slot, so
                    // later indices keep their positions.
                    tbk.Text = "";
                }
                else
                {
                    // Memory items 0 to 25 map one to one onto DivSecList. SSD items 0 to 20, and
                    // 21 when the data type is not PP, do the same.
                    tbk.Text = ViewModel.DivSecList[i];
                }
                tbk.FocusVisualPrimaryBrush = new SolidColorBrush(Colors.Black);
                tbk.Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                tbk.FontSize = 13;
                tbk.SelectionHighlightColor = new SolidColorBrush(Colors.Black);
                tbk.Margin = new Thickness(0, 0, 0, 0);
                border.Child = tbk;
                crsel1.Items.Add(border);
            }
        }

        /// <summary>
        /// Copies the shared index into the field for the current record type, so each type keeps
        /// its own choice. The shared index must already be set before this runs.
        /// </summary>
        private void SetDivSecSelectedIndex()
        {
            switch (ViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    ViewModel.PrinterDivSecSelectedIndex = ViewModel.DivSecSelectedIndex;
                    break;

                case MainPageViewModel.RecordType.SSD:
                    ViewModel.SsdDivSecSelectedIndex = ViewModel.DivSecSelectedIndex;
                    break;

                case MainPageViewModel.RecordType.Memory:
                    ViewModel.MemoryDivSecSelectedIndex = ViewModel.DivSecSelectedIndex;
                    break;
            }
        }

        /// <summary>
        /// An index outside 0 to Items.Count-1 selects nothing visible, and UpdateViewColor then
        /// leaves every item dimmed.
        /// </summary>
        void UpdateSelectIndex()
        {
            crsel1.SelectedIndex = ViewModel.DivSecSelectedIndex;
            UpdateViewColor();
        }
        /// <summary>
        /// The casts depend on every item being a Border, which is how AddItems builds them.
        /// </summary>
        void UpdateViewColor()
        {
            for (int i = 0; i < crsel1.Items.Count; i++)
            {
                ((Border)crsel1.Items[i]).Opacity = 0.5;
            }
            // The range check covers SelectedIndex -1 (no selection) and an index left over from a
            // longer list after a rebuild.
            if (crsel1.SelectedIndex >= 0 && crsel1.SelectedIndex < crsel1.Items.Count)
                ((Border)crsel1.Items[crsel1.SelectedIndex]).Opacity = 1;
        }

        /// <summary>
        /// The work is handed to Utility.ThinOut as an async lambda, so the handler itself returns
        /// without awaiting it.
        /// </summary>
        private async void Crsel1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Utility.ThinOut(async () =>
            {
                // Hit testing stays off while the command is awaited, so the user cannot change
                // the selection mid-send.
                crsel1.IsHitTestVisible = false;
                // The shared index must be written before SetDivSecSelectedIndex, which copies
                // from it into the per-type field used below.
                ViewModel.DivSecSelectedIndex = crsel1.SelectedIndex;
                SetDivSecSelectedIndex();
                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.SSD:
                        // Each case sends the per-type index that was just copied. For example,
                        // choosing item 5 with SSD selected sends 5 with RecordType.SSD.
                        await ViewModel.SendCmdSamplingTimeChange(
                        ViewModel.SsdDivSecSelectedIndex, MainPageViewModel.RecordType.SSD);
                        break;

                    case MainPageViewModel.RecordType.Memory:
                        await ViewModel.SendCmdSamplingTimeChange(
                         ViewModel.MemoryDivSecSelectedIndex, MainPageViewModel.RecordType.Memory);
                        break;

                    case MainPageViewModel.RecordType.Printer:
                        await ViewModel.SendCmdSamplingTimeChange(
                            ViewModel.PrinterDivSecSelectedIndex, MainPageViewModel.RecordType.Printer);
                        break;
                }
                // The highlight is redrawn only after the send completes, then input is
                // re-enabled.
                UpdateViewColor();
                crsel1.IsHitTestVisible = true;

            });
        }
    }
}
