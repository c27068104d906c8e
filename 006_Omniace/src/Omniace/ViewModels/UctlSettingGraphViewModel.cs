/*
 * Backs a graph-division settings panel: a division-count list, a grid of per-area rows with
 * height, row-count and grid-on/off editors, and a Win2D preview canvas. Initialize must run
 * first, because it stores the main page view model, subscribes to its change events and those of
 * the live (monitor) graph setting, binds one of that model's two graph settings through
 * GetGraphItems, and obtains the canvas device. GetGraphItems picks the replay setting in Replay
 * display state when a recorded folder is selected, and otherwise the monitor setting. Edits flow
 * from the division list and grid rows into the bound setting. Model and main-page changes come
 * back as no-payload PubSubEvent publishes on GraphPreviewInvalidateRequest, which call for a
 * preview redraw.
 */
using Omniace.UserControls;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Numerics;
using System.Runtime.CompilerServices;
using Windows.ApplicationModel.Resources;
using Windows.Devices.SerialCommunication;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.UI.Xaml;

namespace Omniace.ViewModels
{
    public class UctlSettingGraphViewModel : ViewModelBase
    {
        /// <summary>
        /// Private event channel of this view model; every publish is a bare PubSubEvent with no
        /// payload, and whoever subscribes treats it as a request to redraw the preview.
        /// </summary>
        public EventAggregator GraphPreviewInvalidateRequest { get; } = new EventAggregator();

        /// <summary>
        /// Set only by Initialize; every handler and the draw method dereference it, so none of
        /// them may run before Initialize.
        /// </summary>
        private MainPageViewModel MainViewModel;
        private CoreDispatcher Dispatcher;
        private CanvasDevice device;


        /// <summary>
        /// Preview size in pixels, shared by the grid drawing and the frame rectangle in
        /// GraphPreview_Draw.
        /// </summary>
        private static int width = 354;
        private static int height = 515;

        /// <summary>
        /// Holds the bound GraphSetting, which GetGraphItems swaps between the main view model's
        /// replay and monitor settings. It also holds the division list's selected index, which is
        /// always DivisionNumber minus one.
        /// </summary>
        public GraphParameters Parameters = new GraphParameters();
        public class GraphParameters : BindableBase
        {
            public Models.GraphSetting GraphSetting
            {
                get { return _GraphSetting; }
                set { SetProperty(ref _GraphSetting, value); }
            }
            private Models.GraphSetting _GraphSetting = new Models.GraphSetting();

            public int DivisionNumberSelectIndex
            {
                get { return _DivisionNumberSelectIndex; }
                set { SetProperty(ref _DivisionNumberSelectIndex, value); }
            }
            private int _DivisionNumberSelectIndex = 0;
        }

        // Divisionリストボックスのアイテム
        public List<DivisionItem> DivisionItems { get; set; }
        = new List<DivisionItem>
        {
            new DivisionItem { Enum = DivisionEnum._1  },
            new DivisionItem { Enum = DivisionEnum._2  },
            new DivisionItem { Enum = DivisionEnum._3  },
            new DivisionItem { Enum = DivisionEnum._4  },
            new DivisionItem { Enum = DivisionEnum._5  },
            new DivisionItem { Enum = DivisionEnum._6  },
            new DivisionItem { Enum = DivisionEnum._7  },
            new DivisionItem { Enum = DivisionEnum._8  },
            new DivisionItem { Enum = DivisionEnum._9  },
            new DivisionItem { Enum = DivisionEnum._10 },
            new DivisionItem { Enum = DivisionEnum._11 },
            new DivisionItem { Enum = DivisionEnum._12 },
            new DivisionItem { Enum = DivisionEnum._13 },
            new DivisionItem { Enum = DivisionEnum._14 },
            new DivisionItem { Enum = DivisionEnum._15 },
            new DivisionItem { Enum = DivisionEnum._16 },
            new DivisionItem { Enum = DivisionEnum._17 },
            new DivisionItem { Enum = DivisionEnum._18 },
        };

        // Divisionリストボックスのアイテム定義
        public enum DivisionEnum
        {
            /// <summary>
            /// Underlying values run from 0 for _1 to 17 for _18, so a value equals its list index
            /// and the number it shows minus one; SetDivisionNumber and GetGraphItems rely on this
            /// offset of one.
            /// </summary>
            [System.ComponentModel.Description("1")] _1,
            [System.ComponentModel.Description("2")] _2,
            [System.ComponentModel.Description("3")] _3,
            [System.ComponentModel.Description("4")] _4,
            [System.ComponentModel.Description("5")] _5,
            [System.ComponentModel.Description("6")] _6,
            [System.ComponentModel.Description("7")] _7,
            [System.ComponentModel.Description("8")] _8,
            [System.ComponentModel.Description("9")] _9,
            [System.ComponentModel.Description("10")] _10,
            [System.ComponentModel.Description("11")] _11,
            [System.ComponentModel.Description("12")] _12,
            [System.ComponentModel.Description("13")] _13,
            [System.ComponentModel.Description("14")] _14,
            [System.ComponentModel.Description("15")] _15,
            [System.ComponentModel.Description("16")] _16,
            [System.ComponentModel.Description("17")] _17,
            [System.ComponentModel.Description("18")] _18,
        }

        public class DivisionItem
        {
            public DivisionEnum Enum { get; set; }
            /// <summary>
            /// Recomputed on each read by passing the enum value to
            /// Enum2TextConverter.GetEnumDescription; nothing is cached.
            /// </summary>
            public string DisplayText { get => Converters.Enum2TextConverter.GetEnumDescription(Enum); }
        }

        // GridViewリストボックスのアイテム
        public List<GridViewItem> GridViewItems { get; set; }
        = new List<GridViewItem>
        {
            new GridViewItem { Enum = GridViewEnum.OFF },
            new GridViewItem { Enum = GridViewEnum.ON  },
        };

        // GridViewリストボックスのアイテム定義
        public enum GridViewEnum
        {
            /// <summary>
            /// OFF is 0 and ON is 1, the same order as GridViewItems, so these values double as
            /// ComboBox SelectedIndex values in the row handlers.
            /// </summary>
            [System.ComponentModel.Description("OFF")] OFF,
            [System.ComponentModel.Description("ON")] ON,
        }

        public class GridViewItem
        {
            public GridViewEnum Enum { get; set; }
            public string DisplayText { get => Converters.Enum2TextConverter.GetEnumDescription(Enum); }
        }


        // 列インデックス定義
        private enum ColIndex
        {
            /// <summary>
            /// Values are cell positions within a grid row, so their order must match the grid's
            /// column layout; NumberOfParameters comes out as 5, the column count.
            /// </summary>
            Name,
            Height,
            RowNumber,
            RowRange,
            GridView,
            NumberOfParameters, // 数の定義
        }

        #region BPS表示有無
        /// <summary>
        /// Mirror of the bound GraphSetting's flag. GetGraphItems copies it on each rebind, and
        /// GraphSetting_PropertyChanged copies it again when the model reports a change.
        /// </summary>
        public bool YTDispTSPBPSEnable
        {
            get => _YTDispTSPBPSEnable;
            set => SetProperty(ref _YTDispTSPBPSEnable, value);
        }
        private bool _YTDispTSPBPSEnable;
        #endregion

        #region DataGridイベント
        public void UctlDataGrid_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
        {
        }

        public void UctlDataGrid_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // The grid-view choice goes to the row's area (OFF/ON in GridViewItems' order).
            if (e.Cell.ColumnIndex == (int)ColIndex.GridView)
            {
                // The grid row index is used directly as an index into Areas, so grid rows must be
                // in Areas order. Index 1 gives true, and 0 or no selection (-1) gives false.
                Parameters.GraphSetting.Areas[e.Cell.RowIndex].GridView = ((ComboBox)e.EditingElement).SelectedIndex == (int)GridViewEnum.ON;
            }
        }

        // 行の読み込み時に各セルの表示を設定
        public void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            // The Name cell's RowIndex selects the area, and each cell is a Panel whose first
            // child is the editor control cast below.
            var area = Parameters.GraphSetting.Areas[e.Row.Cells[(int)ColIndex.Name].RowIndex];
            var heightBox = (UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.Height]).Children[0];
            var rowNumberBox = (UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.RowNumber]).Children[0];
            var gridViewComboBox = (ComboBox)((Panel)e.Row.Cells[(int)ColIndex.GridView]).Children[0];

            // The area's grid-view choice, shown once the combo holds its items.
            int gridView = area.GridView ? (int)GridViewEnum.ON : (int)GridViewEnum.OFF;
            // ItemsSource must be assigned before SelectedIndex; an index set on an empty combo
            // has no item to select.
            gridViewComboBox.ItemsSource = GridViewItems;
            gridViewComboBox.SelectedIndex = gridView;
            rowNumberBox.Title = area.Name;
            heightBox.Title = area.Name;
            // Height edits are handed to the area's own handler, so the new height goes to the
            // area without passing through this view model.
            heightBox.InputValuePanelAfterProc += area.Height_InputValuePanelAfterProc;

            // Rows are classed by name prefix, and the three checks are independent: "TSP" and
            // "BSP" do not start with "SP", so each name matches at most one branch.
            if (area.Name.StartsWith("TSP"))
            {
                gridViewComboBox.Visibility = Visibility.Collapsed;
            }
            if (area.Name.StartsWith("BSP"))
            {
                // BSP rows get a read-only look: no grid choice, and height and row count are
                // disabled and drawn in a fixed foreground colour.
                gridViewComboBox.Visibility = Visibility.Collapsed;
                rowNumberBox.IsEnabled = false;
                rowNumberBox.Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                heightBox.IsEnabled = false;
                heightBox.Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
            }
            if (area.Name.StartsWith("SP"))
            {
                gridViewComboBox.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region　Parameterのプロパティ変更通知
        // Mainで変更が起きた場合の処理
        private void MainPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Both names come from the main view model and pass through to the same
                // rebind-and-redraw step under the measure-state condition.
                case nameof(MainViewModel.GUIDisplayState):
                case nameof(MainViewModel.RecDataSelectedFolderName):
                    // The graph model is rebound and redrawn only while the recorder is monitoring.
                    // Display-state or folder changes in any other measure state leave the binding
                    // as it was. (Monitor is a measure state here, not a control mode.)
                    if (MainViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Monitor)
                    {
                        GetGraphItems();
                        GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    }
                    break;
                case nameof(MainViewModel.PrintGridPatternMonitor):
                    // The monitor print grid pattern only affects the preview outside Replay, and
                    // the replay pattern below only inside Replay, so a change to the pattern of
                    // the other mode causes no redraw.
                    if (MainViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    }
                    break;
                case nameof(MainViewModel.PrintGridPatternSaisei):
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    }
                    break;
                // Grid colour and auxiliary-line changes redraw in every state because
                // GraphPreview_Draw reads both straight from the main view model.
                case nameof(MainViewModel.YTGridColorIndex):
                case nameof(MainViewModel.YTGridAuxiliaryLineEnable):
                    GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    break;

                default:
                    break;
            }
        }

        // Modelのparametersのメンバの値が変わったら通知が来る
        private void Parameters_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Parameters.DivisionNumberSelectIndex):
                    // Forwards a list selection into the model as a division count: index 4
                    // becomes DivisionNumber 5. Prism's SetProperty raises this only when the
                    // index actually changes.
                    SetDivisionNumber(Parameters.DivisionNumberSelectIndex);
                    break;
            }
        }

        // graphsettingのmonitorクラスのメンバの値が変わったら通知が来る
        private void GraphSetting_Monitor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Subscribed only on the monitor setting. nameof yields just "DivisionNumber", and
                // a change there reruns GetGraphItems so the list index follows the model.
                case nameof(MainViewModel.GraphSetting_Monitor.DivisionNumber):
                    GetGraphItems();
                    break;
            }
        }

        // Modelのgraphsettingのメンバの値が変わったら通知が来る
        private void GraphSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // nameof gives only the member name, so these cases match the same property on
                // whichever setting is bound. The replay setting's notifications arrive here as
                // well.
                case nameof(Parameters.GraphSetting.DivisionNumber):
                    GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    break;

                case nameof(MainViewModel.GraphSetting_Monitor.YTDispTSPBPSEnable):
                    // Keeps the mirror in step with the model so bindings on this view model see
                    // the new value before the redraw.
                    YTDispTSPBPSEnable = Parameters.GraphSetting.YTDispTSPBPSEnable;
                    GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Publish();
                    break;
            }
        }

        // Modelのparametersのgraphsettingのメンバの値が変わったら通知が来る
        private void GraphSetting_GraphSettingChanged(object sender, EventArgs e)
        {
            // Catch-all change event of the bound model; any such change just redraws the preview.
            GraphPreviewInvalidateRequest.GetEvent<PubSubEvent>().Publish();
        }
        #endregion

        #region Graphプレビュー画面描画
        // 描画
        public void GraphPreview_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            // Clears to fully transparent so only the grid and the frame are painted over whatever
            // lies behind the canvas.
            args.DrawingSession.Clear(Color.FromArgb(0x00, 0x00, 0x00, 0x00));

            // A brush is built on every draw from the current YTGridColor and disposed right after
            // use, so colour changes need only a redraw. It uses the device stored by Initialize.
            using (CanvasSolidColorBrush brushYTGridColor = new CanvasSolidColorBrush(device, MainViewModel.YTGridColor))
            {
                // The setting draws its own areas at origin 0,0 in the full preview size, with a
                // transform that scales x to 80% and leaves y unscaled.
                Parameters.GraphSetting.DrawGrid(args.DrawingSession, 0, 0, width, height, Matrix3x2.CreateScale(new Vector2(0.80f, 1.0f)), 1, 1, Models.GraphSetting.ytBackgroundBrush, brushYTGridColor, MainViewModel.YTGridAuxiliaryLineEnable);
            }

            // イメージ枠
            args.DrawingSession.DrawRectangle(+0.5f, +0.5f, width - 1, height - 1, Models.Constant.BasicBorderColor);
        }
        #endregion

        public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer)
        {
            MainViewModel = mainViewModel;
            Dispatcher = dispatcer;

            // Subscriptions come before GetGraphItems, so its write to DivisionNumberSelectIndex
            // already reaches Parameters_PropertyChanged and writes the same, already clamped
            // count back through SetDivisionNumber.
            MainViewModel.PropertyChanged += MainPropertyChanged;
            Parameters.PropertyChanged += Parameters_PropertyChanged;
            MainViewModel.GraphSetting_Monitor.PropertyChanged += GraphSetting_Monitor_PropertyChanged;
            GetGraphItems();
            device = CanvasDevice.GetSharedDevice();
        }

        // GraphSettingのインスタンスを取ってくる
        // 二重化しないようにプロパティイベント解除
        private void GetGraphItems()
        {
            // In Replay with no folder selected nothing happens, and the previous binding, index
            // and mirror stay as they were.
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (!string.IsNullOrEmpty(MainViewModel.RecDataSelectedFolderName))
                {
                    // 異常値を正常化
                    if (MainViewModel.GraphSetting_Saisei.DivisionNumber < MainViewModel.GraphSetting_Saisei.DivisionNumberMin)
                    {
                        MainViewModel.GraphSetting_Saisei.DivisionNumber = MainViewModel.GraphSetting_Saisei.DivisionNumberMin;
                    }
                    if (MainViewModel.GraphSetting_Saisei.DivisionNumber > MainViewModel.GraphSetting_Saisei.DivisionNumberMax)
                    {
                        MainViewModel.GraphSetting_Saisei.DivisionNumber = MainViewModel.GraphSetting_Saisei.DivisionNumberMax;
                    }

                    // Set before the model swap. The resulting SetDivisionNumber call targets the
                    // setting chosen by the current display state, the same one clamped just
                    // above.
                    Parameters.DivisionNumberSelectIndex = MainViewModel.GraphSetting_Saisei.DivisionNumber - 1;
                    if (Parameters.GraphSetting != null)
                    {
                        // The pair of -= and += leaves exactly one subscription even when the
                        // model being bound is the instance already bound, and it detaches the old
                        // model so it stops requesting redraws.
                        Parameters.GraphSetting.PropertyChanged -= GraphSetting_PropertyChanged;
                        Parameters.GraphSetting.GraphSettingChanged -= GraphSetting_GraphSettingChanged;
                    }

                    // The bound object is the main view model's own instance, so edits made
                    // through this panel change that setting directly.
                    Parameters.GraphSetting = MainViewModel.GraphSetting_Saisei;

                    // Copied after the swap so the mirror reflects the newly bound model, not the
                    // previous one.
                    YTDispTSPBPSEnable = Parameters.GraphSetting.YTDispTSPBPSEnable;

                    Parameters.GraphSetting.PropertyChanged += GraphSetting_PropertyChanged;
                    Parameters.GraphSetting.GraphSettingChanged += GraphSetting_GraphSettingChanged;
                }
            }
            else
            {
                // 異常値を正常化
                if (MainViewModel.GraphSetting_Monitor.DivisionNumber < MainViewModel.GraphSetting_Monitor.DivisionNumberMin)
                {
                    MainViewModel.GraphSetting_Monitor.DivisionNumber = MainViewModel.GraphSetting_Monitor.DivisionNumberMin;
                }
                if (MainViewModel.GraphSetting_Monitor.DivisionNumber > MainViewModel.GraphSetting_Monitor.DivisionNumberMax)
                {
                    MainViewModel.GraphSetting_Monitor.DivisionNumber = MainViewModel.GraphSetting_Monitor.DivisionNumberMax;
                }

                Parameters.DivisionNumberSelectIndex = MainViewModel.GraphSetting_Monitor.DivisionNumber - 1;
                if (Parameters.GraphSetting != null)
                {
                    Parameters.GraphSetting.PropertyChanged -= GraphSetting_PropertyChanged;
                    Parameters.GraphSetting.GraphSettingChanged -= GraphSetting_GraphSettingChanged;
                }

                Parameters.GraphSetting = MainViewModel.GraphSetting_Monitor;

                YTDispTSPBPSEnable = Parameters.GraphSetting.YTDispTSPBPSEnable;

                Parameters.GraphSetting.PropertyChanged += GraphSetting_PropertyChanged;
                Parameters.GraphSetting.GraphSettingChanged += GraphSetting_GraphSettingChanged;
            }
        }

        private void SetDivisionNumber(int divisionNumberSelectIndex)
        {
            // The target is chosen from the current display state, not from which model is bound,
            // and stored as index plus one: index 0 becomes 1.
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                MainViewModel.GraphSetting_Saisei.DivisionNumber = divisionNumberSelectIndex + 1;
            }
            else
            {
                MainViewModel.GraphSetting_Monitor.DivisionNumber = divisionNumberSelectIndex + 1;
            }
        }

        #region ボタン
        // 印刷プレビュー
        public async void PrintPreviewBtn_Click(object sender, RoutedEventArgs e)
        {
            // MainPageに印刷プレビュー表示要求を送る
            await MainViewModel.PrintPreviewDialog();
        }

        // 初期化
        public async void InitializeBtn_Click(object sender, RoutedEventArgs e)
        {
            // 初期化問い合わせ
            using (UctlDialogBox dialogBox = new UctlDialogBox(MainViewModel))
            {
                // Both texts come from the app's string resources. Any result other than OK leaves
                // the areas untouched, and the dialog is disposed afterwards either way.
                if ((await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Initialization"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouInitializeDivisionSettings"), UctlDialogBox.Buttons.OKCancel, true)) == UctlDialogBox.DialogResult.OK)
                {
                    // Resets the bound setting's areas in place, then hands that setting to the
                    // replay or live channel object matching the display state so it can rebuild
                    // its channel graph setting.
                    Parameters.GraphSetting.InitializeAreas();

                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        MainViewModel.MainControl.RA3100ForSaisei.MakeChannelGraphSetting(Parameters.GraphSetting);
                    }
                    else
                    {
                        MainViewModel.MainControl.RA3100.MakeChannelGraphSetting(Parameters.GraphSetting);
                    }
                }
            }
        }

        // ChangeDisplaySetting
        private DelegateCommand<string> _ChangeDisplaySetting;
        /// <summary>
        /// Created on first access and reused afterwards. The view passes a string key as the
        /// parameter.
        /// </summary>
        public DelegateCommand<string> ChangeDisplaySetting => _ChangeDisplaySetting ?? (_ChangeDisplaySetting = new DelegateCommand<string>(ExecuteChangeDisplaySetting));

        void ExecuteChangeDisplaySetting(string SettingType)
        {
            switch (SettingType)
            {
                // Writes the flag only to the model; the mirror and the redraw follow through
                // GraphSetting_PropertyChanged when the model reports the change. Unknown keys are
                // ignored.
                case "YTDispTSPBPSCheckON":
                    Parameters.GraphSetting.YTDispTSPBPSEnable = true;
                    break;
                case "YTDispTSPBPSCheckOFF":
                    Parameters.GraphSetting.YTDispTSPBPSEnable = false;
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
