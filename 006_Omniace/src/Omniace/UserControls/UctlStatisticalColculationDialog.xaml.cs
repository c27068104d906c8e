/*
 * Shows per-channel statistical results in a grid whose columns, headers and height follow the
 * statistical manager's operation flags and channel count, and offers CSV export of those results.
 * ShowDialog must run first: it stores the view model and manager, subscribes to the view model's
 * property changes, the record parameter's control-mode event and the UIF-parameter event, and
 * registers the control with the view model. CloseButton_Click reverses those steps and clears the
 * manager's data list. It also runs when the control mode changes or the GUI display state becomes
 * Record.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;

using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlStatisticalColculationDialog : UserControl
    {
        /// <summary>
        /// Assigned in ShowDialog; every handler and the close logic dereference it, so none of
        /// them may run before ShowDialog.
        /// </summary>
        private MainPageViewModel viewModel;
        private StatisticalCalculation Manager;
        /// <summary>
        /// Assigned the manager's ChannelList itself rather than a copy, so it is the same list
        /// object the manager holds.
        /// </summary>
        public List<Models.StatisticalCalculation.Result> itemSource;

        /// <summary>
        /// Each Description value is the text that Enum2TextConverter.GetEnumDescription reads for
        /// DisplayText.
        /// </summary>
        public enum FolderNameEnum
        {
            [System.ComponentModel.Description("FolderName_Manual")]
            Manual = 0,
            [System.ComponentModel.Description("FolderName_Auto")]
            Auto = 1,
        }
        public class FolderNameItem
        {
            public FolderNameEnum Enum { get; set; }
            /// <summary>
            /// Recomputed on each read from the current Enum value's Description attribute.
            /// </summary>
            public string DisplayText => Converters.Enum2TextConverter.GetEnumDescription(Enum);
        }
        public List<FolderNameItem> FolderNameItems { get; set; } = new List<FolderNameItem>()
        {
            new FolderNameItem() {Enum = FolderNameEnum.Manual},
            new FolderNameItem() {Enum = FolderNameEnum.Auto},
        };

        public UctlStatisticalColculationDialog()
        {
            InitializeComponent();
            // Fills the combo box with both folder-name items, Manual first and then Auto.
            folderNameCombo.ItemsSource = FolderNameItems;
        }

        public void ShowDialog(MainPageViewModel vm, StatisticalCalculation manager)
        {
            viewModel = vm;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            viewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            viewModel.MainControl.ComRACentral.UIFParameterChanged += ComRACentral_UIFParameterChanged;
            viewModel.AddControl(this);

            Manager = manager;
            itemSource = manager.DataList.ChannelList;
            // Height is one row per channel plus one extra row, plus the channel count plus two;
            // for 3 channels with RowHeight 30 this gives (3+1)*30 + (3+2) = 125.
            datagrid.Height = ((manager.DataList.ChannelList.Count + 1) * datagrid.RowHeight) + (manager.DataList.ChannelList.Count + 2);

            //最大値表示
            MaxCol.Visibility = (manager.OperationItems & StatisticalCalculation.OperationItemEnum.Max)
                          == StatisticalCalculation.OperationItemEnum.Max ? Visibility.Visible : Visibility.Collapsed;

            //最小値表示
            MinCol.Visibility = (manager.OperationItems & StatisticalCalculation.OperationItemEnum.Min)
                == StatisticalCalculation.OperationItemEnum.Min ? Visibility.Visible : Visibility.Collapsed;

            //P-P値表示
            PpCol.Visibility = (manager.OperationItems & StatisticalCalculation.OperationItemEnum.PP)
                == StatisticalCalculation.OperationItemEnum.PP ? Visibility.Visible : Visibility.Collapsed;

            //平均値表示
            AverageCol.Visibility = (manager.OperationItems & StatisticalCalculation.OperationItemEnum.Average)
                == StatisticalCalculation.OperationItemEnum.Average ? Visibility.Visible : Visibility.Collapsed;

            //RMS値表示
            RmsCol.Visibility = (manager.OperationItems & StatisticalCalculation.OperationItemEnum.RMS)
                == StatisticalCalculation.OperationItemEnum.RMS ? Visibility.Visible : Visibility.Collapsed;

            //立ち上がり立ち下がり表示
            RiseFallCol.Visibility = (manager.OperationItems & StatisticalCalculation.OperationItemEnum.RiseFall)
                == StatisticalCalculation.OperationItemEnum.RiseFall ? Visibility.Visible : Visibility.Collapsed;

            // 面積（+-積算）
            AreaCol.Visibility = (manager.OperationItems &
                (StatisticalCalculation.OperationItemEnum.AreaAll | StatisticalCalculation.OperationItemEnum.AreaPlus | StatisticalCalculation.OperationItemEnum.AreaMinus))
                != 0 ? Visibility.Visible : Visibility.Collapsed;

            // The three checks run in order and each overwrites str, so when several area flags
            // are set the last matching one (AreaMinus over AreaPlus over AreaAll) supplies the
            // header; with none set the header stays empty and the column is collapsed.
            string str = string.Empty;
            if ((manager.OperationItems & StatisticalCalculation.OperationItemEnum.AreaAll) != 0)
            {
                str = ResourceLoader.GetForViewIndependentUse().GetString("AreaAll");
            }
            if ((manager.OperationItems & StatisticalCalculation.OperationItemEnum.AreaPlus) != 0)
            {
                str = ResourceLoader.GetForViewIndependentUse().GetString("AreaPositiveSide");
            }
            if ((manager.OperationItems & StatisticalCalculation.OperationItemEnum.AreaMinus) != 0)
            {
                str = ResourceLoader.GetForViewIndependentUse().GetString("AreaNagativeSide");
            }
            this.AreaCol.Header = str;

            // n-1SD
            str = string.Empty;
            SdCol.Visibility = (manager.OperationItems &
                (StatisticalCalculation.OperationItemEnum.SDn | StatisticalCalculation.OperationItemEnum.SDn1))
                != 0 ? Visibility.Visible : Visibility.Collapsed;
            // As with the area header, SDn1 overrides SDn when both flags are set, giving the
            // "(N-1)" suffix.
            if ((manager.OperationItems & StatisticalCalculation.OperationItemEnum.SDn) != 0)
            {
                str = ResourceLoader.GetForViewIndependentUse().GetString("StandardDeviation_") + " (N)";
            }
            if ((manager.OperationItems & StatisticalCalculation.OperationItemEnum.SDn1) != 0)
            {
                str = ResourceLoader.GetForViewIndependentUse().GetString("StandardDeviation_") + " (N-1)";
            }
            this.SdCol.Header = str;
        }

        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Runs the close on the control's dispatcher; CloseButton_Click ignores its sender and
            // args, so passing null is harmless.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CloseButton_Click(null, null);
            });
        }

        private void UpdateCsvOutputIsEnable()
        {
            // The CSV button is disabled whenever measurement is not stopped or the
            // RecordProhibitedActive UIF parameter equals 1, and enabled only when both conditions
            // are clear.
            if (viewModel.MeasureState != MainPageViewModel.MeasureStateEnum.Stop
                || viewModel.MainControl.ComRACentral.GetUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive) == 1)
            {
                CsvOutputBtn.IsEnabled = false;
            }
            else
            {
                CsvOutputBtn.IsEnabled = true;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    // Switching the GUI to the Record display closes the dialog and detaches all
                    // handlers.
                    if (viewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CloseButton_Click(null, null);
                    }
                    break;
                // A measurement state change re-evaluates whether CSV output is allowed.
                case nameof(MainPageViewModel.MeasureState):
                    UpdateCsvOutputIsEnable();
                    break;
            }
        }

        private async void ComRACentral_UIFParameterChanged(object sender, EventArgs e)
        {
            // The button state is updated through the dispatcher, as in ControlModeChange.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                UpdateCsvOutputIsEnable();
            });
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // These three removals mirror the subscriptions in ShowDialog; without them the view
            // model and its parameter objects would keep calling into the closed control.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
            viewModel.MainControl.ComRACentral.UIFParameterChanged -= ComRACentral_UIFParameterChanged;
            viewModel.RemoveControl(this);
            // Clears the manager's data list after the control is removed; the CSV export reads
            // this list, so no export can follow a close.
            Manager.DataList.Clear();
        }

        private async void CsvButton_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled while Output_Statistical is awaited so that a second click
            // cannot start an overlapping export. It is re-enabled once the export finishes.
            CsvOutputBtn.IsEnabled = false;
            await CsvFile.Output_Statistical(viewModel, Manager.OperationItems, Manager.DataList.ChannelList);
            CsvOutputBtn.IsEnabled = true;
        }
    }
}
