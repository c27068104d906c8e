/*
 * Runs one sheet's slot and channel settings panel. For each graph area (G1 and up) it lists the
 * slot channels assigned to this sheet and keeps that graph's scale channel pointing at one of
 * them. Initialize binds to the main page view model, picks the replay or live structure and graph
 * settings, subscribes to channel and main-page events and builds the grid rows. Most later events
 * end in MakeDataGridItem, which rebuilds the channel text and reconciles the stored scale choice.
 * Grid callbacks write scale selections back to the main scale settings, and
 * UpdateScaleComboBoxFlag blocks those write-backs while the code itself fills the combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI;
using Windows.UI.Core;
using Omniace.Models;
using static Omniace.Models.ScaleSetting;
using Omniace.Modules;
using Omniace.UserControls;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    public class UctlSettingSheetSlotViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Used by MainVM_PropertyChanged to run the AllOnEnabled update on the UI thread.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }
        /// <summary>
        /// This and the other Ch collections hold one entry per slot and channel pair (SlotNum ×
        /// MaxChNum). The constructor fills them and this class never changes them after that.
        /// </summary>
        public ObservableCollection<bool> ChIsChecked
        {
            get => _ChIsChecked;
            set => SetProperty(ref _ChIsChecked, value);
        }
        private ObservableCollection<bool> _ChIsChecked = new ObservableCollection<bool>();
        public ObservableCollection<bool> ChIsEnabled
        {
            get => _ChIsEnabled;
            set => SetProperty(ref _ChIsEnabled, value);
        }
        private ObservableCollection<bool> _ChIsEnabled = new ObservableCollection<bool>();
        public ObservableCollection<int> ChSelectedSheet
        {
            get => _ChSelectedSheet;
            set => SetProperty(ref _ChSelectedSheet, value);
        }
        private ObservableCollection<int> _ChSelectedSheet = new ObservableCollection<int>();
        public ObservableCollection<string> ChText
        {
            get => _ChText;
            set => SetProperty(ref _ChText, value);
        }
        private ObservableCollection<string> _ChText = new ObservableCollection<string>();
        public ObservableCollection<string> SlotText
        {
            get => _SlotText;
            set => SetProperty(ref _SlotText, value);
        }
        private ObservableCollection<string> _SlotText = new ObservableCollection<string>();
        public ObservableCollection<bool> SlotIsEnabled
        {
            get => _SlotIsEnable;
            set => SetProperty(ref _SlotIsEnable, value);
        }
        private ObservableCollection<bool> _SlotIsEnable = new ObservableCollection<bool>();
        public ObservableCollection<bool> SlotIsChecked
        {
            get => _SlotIsChecked;
            set => SetProperty(ref _SlotIsChecked, value);
        }
        private ObservableCollection<bool> _SlotIsChecked = new ObservableCollection<bool>();
        /// <summary>
        /// A new count also rebuilds SelectedChCountDisp, so 5 becomes "5 / " + YTChartWaveNum + "
        /// ch". An unchanged value returns early and raises no notification.
        /// </summary>
        public int SelectedChCount
        {
            get { return _SelectedChCount; }
            set
            {
                if (value == _SelectedChCount)
                {
                    return;
                }

                _SelectedChCount = value;
                SelectedChCountDisp = value.ToString() + " / " + Constant.YTChartWaveNum + " ch";
                base.RaisePropertyChanged();
            }
        }
        private int _SelectedChCount = 0;
        /// <summary>
        /// Starts at one row plus the offset. Initialize recomputes it from DataGridLineNumber,
        /// which returns 1, so the value stays the same whatever the division number is.
        /// </summary>
        public double HasRowHeight
        {
            get { return _HasRowHeight; }
            set => SetProperty(ref _HasRowHeight, value);
        }
        private double _HasRowHeight = Constant.ROW_HEIGHT + Constant.ROW_HEIGHT_OFFSET;
        public List<GraphItem> GraphDataGrid
        {
            get => _GraphDataGrid;
            set => SetProperty(ref _GraphDataGrid, value);
        }
        private List<GraphItem> _GraphDataGrid = new List<GraphItem>();
        public string SelectedChCountDisp
        {
            get { return _SelectedChCountDisp; }
            set
            {
                if (value == _SelectedChCountDisp)
                {
                    return;
                }

                _SelectedChCountDisp = value;
                base.RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Matches what the SelectedChCount setter would produce for a count of 0.
        /// </summary>
        private string _SelectedChCountDisp = "0" + " / " + Constant.YTChartWaveNum + " ch";
        public bool AllOnEnabled
        {
            get => _AllOnEnabaled;
            set => SetProperty(ref _AllOnEnabaled, value);
        }
        private bool _AllOnEnabaled;
        public string AllSheetButton
        {
            get => _AllSheetButton;
            set => SetProperty(ref _AllSheetButton, value);
        }
        private string _AllSheetButton;

        /// <summary>
        /// One-based sheet number. It is compared with each channel's SheetNo and used as
        /// Sheet[sheetNumber - 1] in the scale settings.
        /// </summary>
        private int sheetNumber;
        /// <summary>
        /// Column positions in a grid row: Name is 0, Ch is 1 and ScaleCh is 2.
        /// </summary>
        private enum ColIndex
        {
            Name,
            Ch,
            ScaleCh
        }
        /// <summary>
        /// RA3100 is the structure the grid is built from: the replay structure when replay is
        /// selected, otherwise the live one. RA3100Moni is always the live structure, and
        /// GraphSetting follows RA3100's choice.
        /// </summary>
        public MainPageViewModel mainVM = null;
        public RA3100Structure RA3100 = null;
        public RA3100Structure RA3100Moni = null;
        public GraphSetting GraphSetting;
        private UctlSheetSettingViewModel sheetSettingVM = null;
        /// <summary>
        /// Created with the view model, initialized in Initialize and opened from
        /// UctlDataGrid_SelectedCellChanged.
        /// </summary>
        private UctlSettingSheetDet SheetDetDialog = new UctlSettingSheetDet();
        /// <summary>
        /// While true, UctlDataGrid_CellValueChanged ignores scale-column changes. This keeps
        /// selections set in code by UpdateScaleComboBox from being written back into the scale
        /// settings.
        /// </summary>
        private bool UpdateScaleComboBoxFlag = false;
        /// <summary>
        /// One row per graph area, and its position in GraphDataGrid is the graph index.
        /// ScaleCandidate lists the channels that can serve as the graph's scale, and ScaleComboBox
        /// stays null until UctlDataGrid_LoadedRow captures the row's combo box.
        /// </summary>
        public class GraphItem : Prism.Mvvm.BindableBase
        {
            public string Name
            {
                get => _Name;
                set => SetProperty(ref _Name, value);
            }
            private string _Name = new string("");
            public string Ch
            {
                get => _Ch;
                set => SetProperty(ref _Ch, value);
            }
            private string _Ch = new string("");
            public List<ScaleInfo> ScaleCandidate { get; set; } = new List<ScaleInfo>();
            public ComboBox ScaleComboBox;
        }
        /// <summary>
        /// Holds the single placeholder entry that UpdateScaleComboBox shows in disabled combo
        /// boxes when a graph has no candidates.
        /// </summary>
        public List<ScaleInfo> NoneScaleCandidate { get; set; } = new List<ScaleInfo>();
        /// <summary>
        /// Sizes the slot collections to SlotNum and the channel collections to SlotNum × MaxChNum,
        /// so index access works before Initialize runs.
        /// </summary>
        public UctlSettingSheetSlotViewModel(CoreDispatcher dispatcher) : base()
        {
            this.Dispatcher = dispatcher;
            for (uint i = 0; i < Constant.SlotNum; i++)
            {
                SlotText.Add("");
                SlotIsEnabled.Add(false);
                SlotIsChecked.Add(false);
            }
            for (uint i = 0; i < Constant.SlotNum * Constant.MaxChNum; i++)
            {
                ChIsChecked.Add(true);
                ChIsEnabled.Add(true);
                ChText.Add("");
            }
        }
        /// <summary>
        /// Must run once before the grid is used. A second call would subscribe every handler again
        /// and append a second placeholder to NoneScaleCandidate.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel, UctlSheetSettingViewModel uctlSheet, int sheetNum)
        {
            sheetSettingVM = uctlSheet;
            sheetNumber = sheetNum;
            this.mainVM = mainPageViewModel;

            // The sheet number is appended to the localized label, so sheet 2 gives the resource
            // text followed by "2".
            AllSheetButton = ResourceLoader.GetForViewIndependentUse().GetString("SettingSheetAllSheet") + sheetNumber.ToString();

            // This sets RA3100 and GraphSetting, and the row height computation below reads
            // GraphSetting.DivisionNumber, so it has to come first.
            InitializeChannelSetting();

            UpdateAllOnEbabled();

            SheetDetDialog.Initialize(mainPageViewModel, this, Dispatcher, sheetSettingVM);

            // From here on, main-page state changes, scale file loads, scale resets and
            // sheet-setting updates all lead to a grid rebuild or a scale reallocation.
            this.mainVM.PropertyChanged += MainVM_PropertyChanged;

            mainVM.ScaleSetting_Saisei.FileLoadingCompletedEvent += ScaleSetting_Saisei_FileLoadingCompleted;
            mainVM.ScaleSetting_Comp.FileLoadingCompletedEvent += ScaleSetting_Comp_FileLoadingCompleted;
            mainVM.ScaleSettingInitializeEvent += ScaleSettingInitializeEvent;

            this.sheetSettingVM.UpdateSheetSettingEvent += UpdateSheetSettingEvent;

            this.mainVM = mainPageViewModel;

            // The placeholder's text pads the dashes with full-width spaces so they sit toward the
            // centre of the combo box.
            ScaleInfo None = new ScaleInfo();
            None.Text = "　　　　　　　　　   ---";
            NoneScaleCandidate.Add(None);

            GraphItem item;
            List<GraphItem> gridList = new List<GraphItem>();
            // With DataGridLineNumber returning 1, this is ROW_HEIGHT + ROW_HEIGHT_OFFSET for any
            // division number.
            HasRowHeight = DataGridLineNumber(GraphSetting.DivisionNumber) * Constant.ROW_HEIGHT + Constant.ROW_HEIGHT_OFFSET;
            //GraphSettingは再収録だと再収録用が使われる
            for (int i = 0; i < Constant.MAX_GRAPH_DIVISION; i++)
            {
                // Rows are named G1, G2 and so on, matching the area names that GraphIndex maps to
                // 0, 1 and so on.
                item = new GraphItem();
                item.Name = "G" + (i + 1).ToString();
                gridList.Add(item);
            }
            // The rows must exist before MakeDataGridItem, which indexes GraphDataGrid for every i
            // below MAX_GRAPH_DIVISION.
            GraphDataGrid = gridList;

            UpdateAllOnEbabled();

            InitializeChannelSetting();
            MakeDataGridItem();
        }
        /// <summary>
        /// Detaches from the current structures, picks the new ones, then attaches again. Detaching
        /// first stops channels of a structure that is no longer shown from rebuilding this grid,
        /// and stops the same handler from being added twice.
        /// </summary>
        private void InitializeChannelSetting()
        {
            UnRegistrationChannelPropertyChanged();

            SetRA3100Control();

            RegistrationChannelPropertyChanged();
        }
        /// <summary>
        /// Removing a handler that was never added has no effect, so this is harmless on the first
        /// call when the structures are still null.
        /// </summary>
        private void UnRegistrationChannelPropertyChanged()
        {
            if (RA3100 != null)
            {
                foreach (Slot slot in RA3100.Slot)
                {
                    foreach (Channel channel in slot.Module.Channels)
                    {
                        channel.PropertyChanged -= Channel_PropertyChanged;
                    }
                }

            }
            // Live-structure channels are watched only in standalone mode, and both methods check
            // this the same way so that removal mirrors attachment.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                if (RA3100Moni != null)
                {
                    foreach (Slot slot in RA3100Moni.Slot)
                    {
                        foreach (Channel channel in slot.Module.Channels)
                        {
                            channel.PropertyChanged -= Channel_PropertyChanged_Moni;
                        }
                    }
                }

            }
        }
        private void RegistrationChannelPropertyChanged()
        {
            if (RA3100 != null)
            {
                foreach (Slot slot in RA3100.Slot)
                {
                    foreach (Channel channel in slot.Module.Channels)
                    {
                        channel.PropertyChanged += Channel_PropertyChanged;
                    }
                }

            }
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                if (RA3100Moni != null)
                {
                    foreach (Slot slot in RA3100Moni.Slot)
                    {
                        foreach (Channel channel in slot.Module.Channels)
                        {
                            channel.PropertyChanged += Channel_PropertyChanged_Moni;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Picks the structure and graph settings to match the replay button: replay data when it
        /// is checked, live data otherwise. RA3100Moni always gets the live structure, so the two
        /// fields are the same object when replay is off.
        /// </summary>
        private void SetRA3100Control()
        {
            if (mainVM.SaiseiBtnChecked)
            {
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
                GraphSetting = mainVM.GraphSetting_Saisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
                GraphSetting = mainVM.GraphSetting_Monitor;
            }

            RA3100Moni = mainVM.MainControl.RA3100;
        }
        /// <summary>
        /// Reacts to two main-page properties. A display-state change, honoured only in the MFG
        /// control mode, refreshes everything. A recovery flag change detaches the channel handlers
        /// during recovery and reattaches them and rebuilds afterwards.
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Any control mode other than MFG leaves the grid untouched.
                case nameof(MainPageViewModel.GUIDisplayState):
                    // (Another model's REM is this model's MFG.)
                    if (mainVM.MainControl.RA3100.RA3100Status.ControlModeStatus != Omniace.Models.RA3100RecordParameter.ControlModeEnum.MFG)
                    {
                        break;
                    }
                    //saiseiで更新されたときも呼ばれてしまっている
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                      () =>
                      {
                          // AllOnEnabled is bound to the view, so it is set on the UI thread and
                          // awaited before the structures are rebound.
                          UpdateAllOnEbabled();
                      });

                    InitializeChannelSetting();
                    MakeDataGridItem();
                    break;
                // SetRA3100Control runs first, so both branches work on the structure that matches
                // the current replay selection.
                case nameof(MainPageViewModel.RecoveryExeFlag):
                    SetRA3100Control();
                    // While recovery runs, channel changes do not rebuild the grid. When the flag
                    // clears, the handlers come back and one rebuild catches up on the changes
                    // made in between.
                    if (mainVM.RecoveryExeFlag == true)
                    {
                        UnRegistrationChannelPropertyChanged();
                    }
                    else
                    if (mainVM.RecoveryExeFlag == false)
                    {
                        RegistrationChannelPropertyChanged();
                        MakeDataGridItem();
                    }
                    break;
            }
        }

        /// <summary>
        /// A scale-setting reset refreshes AllOnEnabled, rebinds the structures and rebuilds the
        /// grid and scale choices.
        /// </summary>
        void ScaleSettingInitializeEvent(object sender, EventArgs e)
        {
            UpdateAllOnEbabled();
            InitializeChannelSetting();
            MakeDataGridItem();
        }

        /// <summary>
        /// A loaded replay scale file gets the same full refresh as a scale reset.
        /// </summary>
        void ScaleSetting_Saisei_FileLoadingCompleted(object sender, EventArgs e)
        {
            UpdateAllOnEbabled();
            InitializeChannelSetting();
            MakeDataGridItem();
        }

        /// <summary>
        /// A comparison scale file only reallocates scales inside the comparison structure and its
        /// settings, leaving the grid and its combo boxes untouched.
        /// </summary>
        void ScaleSetting_Comp_FileLoadingCompleted(object sender, EventArgs e)
        {
            MakeScaleAllocation(this.mainVM.RA3100Comp, mainVM.ScaleSetting_Comp);
        }

        /// <summary>
        /// Any sheet-setting update rebuilds this sheet's rows, since channel sheet numbers may
        /// have changed.
        /// </summary>
        void UpdateSheetSettingEvent(object sender, EventArgs e)
        {
            MakeDataGridItem();
        }

        private void RA3100ForSaisei_SaiseiLoaded(object sender, EventArgs e)
        {
            UpdateAllOnEbabled();
            InitializeChannelSetting();
            MakeDataGridItem();
        }
        /// <summary>
        /// Rebuilds the grid only while sheet making is enabled, and only for properties that move
        /// a channel to another sheet or graph, or that change how the special-cased module splits
        /// its channel.
        /// </summary>
        private void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(sheetSettingVM.MakeSheetEnable)
            {
                switch (e.PropertyName)
                {
                    case "SheetNo":
                    case "AssignedAreaName":
                    case "SettingUnit":
                    case "ChannelCh1AssignedAreaName":
                    case "ChannelCh2AssignedAreaName":
                    case "ChannelCh3AssignedAreaName":
                    case "ChannelCh4AssignedAreaName":
                    case "ChannelCh5AssignedAreaName":
                    case "ChannelCh6AssignedAreaName":
                    case "ChannelCh7AssignedAreaName":
                    case "ChannelCh8AssignedAreaName":
                        MakeDataGridItem();
                        break;

                }
            }
        }
        /// <summary>
        /// When replay is off, RA3100 and RA3100Moni are the same object and
        /// Channel_PropertyChanged already covers these changes. This handler acts only while
        /// replay is on, and keeps the live monitor scale settings consistent without touching the
        /// grid.
        /// </summary>
        private void Channel_PropertyChanged_Moni(object sender, PropertyChangedEventArgs e)
        {
            if (sheetSettingVM.MakeSheetEnable && mainVM.SaiseiBtnChecked)
            {
                switch (e.PropertyName)
                {
                    case "SheetNo":
                    case "AssignedAreaName":
                    case "SettingUnit":
                    case "ChannelCh1AssignedAreaName":
                    case "ChannelCh2AssignedAreaName":
                    case "ChannelCh3AssignedAreaName":
                    case "ChannelCh4AssignedAreaName":
                    case "ChannelCh5AssignedAreaName":
                    case "ChannelCh6AssignedAreaName":
                    case "ChannelCh7AssignedAreaName":
                    case "ChannelCh8AssignedAreaName":
                        MakeScaleAllocation(RA3100Moni, mainVM.ScaleSetting_Monitor);
                        break;
                }
            }
        }
        public void UctlDataGrid_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
        {
            try
            {
                // 2 is ColIndex.ScaleCh, so a click in any other column opens the detail dialog
                // for that row's graph. Exceptions from the dialog are dropped by the empty catch.
                if (e.Cell.ColumnIndex != 2)
                {
                    SheetDetDialog.OpenDialog(sheetNumber, e.Cell.RowIndex);
                }
            }
            catch
            {
            }
        }
        public void UctlDataGrid_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            try
            {
                // Row index is graph index, so the selected candidate's slot and channel become
                // the scale of that graph on this sheet. If nothing is selected the index is -1,
                // the lookup throws, and the catch drops the change.
                if (UpdateScaleComboBoxFlag == false && e.Cell.ColumnIndex == (int)ColIndex.ScaleCh)
                {
                    int slot = GraphDataGrid[e.Cell.RowIndex].ScaleCandidate[GraphDataGrid[e.Cell.RowIndex].ScaleComboBox.SelectedIndex].SlotNo;
                    int chNo = GraphDataGrid[e.Cell.RowIndex].ScaleCandidate[GraphDataGrid[e.Cell.RowIndex].ScaleComboBox.SelectedIndex].ChNo;
                    mainVM.ScaleSetting.Sheet[sheetNumber - 1].Graph[e.Cell.RowIndex].Scale.Set(slot, chNo);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs as each row is created. It colours the Ch text white, then captures the row's scale
        /// combo box and fills it, with write-backs suppressed so filling it does not change the
        /// stored scale.
        /// </summary>
        public void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            ((TextBlock)e.Row.Cells[1].Children[1]).Foreground = new SolidColorBrush(Colors.White);

            // The combo box is found by scanning the scale cell's children. The flag stays set
            // until every child has been checked.
            SetUpdateScaleComboBoxFlag(true);

            //コンボボックスを取得したいので、foreachで全Elementを探索する
            foreach (UIElement item in e.Row.Cells[(int)ColIndex.ScaleCh].Children)
            {
                if (item is ComboBox)
                {
                    // The row index is read from the Name cell. The captured box is what later
                    // calls to UpdateScaleComboBox fill, so rows not yet loaded are skipped there.
                    GraphDataGrid[e.Row.Cells[(int)ColIndex.Name].RowIndex].ScaleComboBox = item as ComboBox;
                    UpdateScaleComboBox(e.Row.Cells[(int)ColIndex.Name].RowIndex);                    
                }

            }
            SetUpdateScaleComboBoxFlag(false);
        }

        public void SetMakeSheetEnable(bool enable)
        {
            sheetSettingVM.MakeSheetEnable = enable;
        }

        public void SetMakeSheetSetting()
        {
            sheetSettingVM.MakeSheetSetting(RA3100, mainVM.SaiseiBtnChecked);
        }

        /// <summary>
        /// Sets AllOnEnabled to true in Monitor state, and in Replay state only when a recording
        /// folder is selected (neither null nor empty). In any other state it is false.
        /// </summary>
        private void UpdateAllOnEbabled()
        {
            AllOnEnabled = (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
                || ((this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    && (this.mainVM.RecDataSelectedFolderName != null) && (this.mainVM.RecDataSelectedFolderName != String.Empty));
        }
        /// <summary>
        /// Rebuilds every graph row from RA3100 in three passes. It collects labels and scale
        /// candidates per graph for channels on this sheet, formats each row's Ch text, then
        /// reconciles each graph's stored scale with its candidates and refreshes the combo boxes.
        /// </summary>
        private void MakeDataGridItem()
        {
            // Lists and candidate lists are recreated on every call, so removed or moved channels
            // disappear from the rows.
            List<String>[] lists = new List<String>[Constant.MAX_GRAPH_DIVISION];
            for(int i = 0;i< Constant.MAX_GRAPH_DIVISION;i++)
            {
                lists[i] = new List<String>();
                GraphDataGrid[i].ScaleCandidate = new List<ScaleInfo>();
            }

            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                for (int chNo = 0; chNo < this.RA3100.Slot[slot].Module.ChannelNum; chNo++)
                {
                    if (RA3100.Slot[slot].Module.Channels[chNo].SheetNo == sheetNumber)
                    {
                        // The special-cased module never adds scale candidates, so its channels
                        // appear in the text only and can never be chosen as a scale.
                        if (RA3100.Slot[slot].Module.Name == "RA30-105")
                        {
                            var moduleRA30_105CH = RA3100.Slot[slot].Module.Channels[chNo] as Modules.ModuleRA30_105Channel;
                            // In 1-bit mode each of the eight sub-channels has its own area and
                            // gets its own label, with the sub-channel digit appended. Slot index
                            // 2 with ChNoForView "3" gives "S3-CH31" through "S3-CH38".
                            if (moduleRA30_105CH.SettingUnit == Modules.ModuleRA30_105Channel.SettingUnitEnum._1bit)
                            {
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh1AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "1");
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh2AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "2");
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh3AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "3");
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh4AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "4");
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh5AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "5");
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh6AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "6");
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh7AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "7");
                                lists[GraphIndex(moduleRA30_105CH.ChannelCh8AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView + "8");
                            }
                            else
                            {
                                lists[GraphIndex(RA3100.Slot[slot].Module.Channels[chNo].AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView);
                            }
                        }
                        else
                        {
                            // Labels use a one-based slot number, so slot index 0 with ChNoForView
                            // "1" gives "S1-CH1". The ScaleInfo keeps the zero-based slot and
                            // channel indexes.
                            lists[GraphIndex(RA3100.Slot[slot].Module.Channels[chNo].AssignedAreaName)].Add("S" + (slot + 1).ToString() + "-CH" + RA3100.Slot[slot].Module.Channels[chNo].ChNoForView);
                            ScaleInfo si = new ScaleInfo();
                            si.Set(slot, chNo);
                            GraphDataGrid[GraphIndex(RA3100.Slot[slot].Module.Channels[chNo].AssignedAreaName)].ScaleCandidate.Add(si);
                        }
                    }
                }
            }

            for(int k = 0; k < GraphDataGrid.Count; k++)
            {
                GraphDataGrid[k].Ch = "　　　　　　"; //DataGridの表示を中央寄せにするため先頭に空白を挿入する
                // With one line per graph this is MAX_GRAPH_DATAGRID_ITEM, the number of labels
                // shown before the text is cut off.
                int maxItemByPerGraph = DataGridLineNumber(GraphSetting.DivisionNumber) * Constant.MAX_GRAPH_DATAGRID_ITEM; //1つのグラフあたりのアイテムの最大数計算
                int loopTime = 0;
                int itemCount = 0;
                // Labels are joined by "/" with padding on both sides, and the first label on a
                // line gets no leading pad. If the constant were 3 and a graph held A, B, C and D,
                // the text would end "A / B / C" and then the "/ ..." marker below, with
                // full-width or ASCII spaces from GetSpaceText.
                for (int i = 0; i < lists[k].Count; i++)
                {
                    if(loopTime!=0)
                    {
                        GraphDataGrid[k].Ch += GetSpaceText(lists[k][i]);
                    }
                    GraphDataGrid[k].Ch += lists[k][i];
                    GraphDataGrid[k].Ch += GetSpaceText(lists[k][i]);
                    loopTime+=1;
                    itemCount += 1;
                    if (itemCount == maxItemByPerGraph) break;
                    if (itemCount != lists[k].Count)
                    {
                        GraphDataGrid[k].Ch += "/";
                        // A line break with a fresh indent is added once a line holds
                        // MAX_GRAPH_DATAGRID_ITEM labels. This is reached only when more than one
                        // line per graph is allowed, since otherwise the break above comes first.
                        if (loopTime == Constant.MAX_GRAPH_DATAGRID_ITEM)
                        {
                            GraphDataGrid[k].Ch += "\r\n　　　　　　";
                            loopTime = 0;
                        }
                    }
                }
                // Marks that labels were left out of the row.
                if (lists[k].Count>maxItemByPerGraph)
                {
                    GraphDataGrid[k].Ch += "/ ...";
                }
            }

            // The flag covers the whole pass, so the SelectedIndex changes made by
            // UpdateScaleComboBox are not taken as user edits.
            SetUpdateScaleComboBoxFlag(true);
            for (int graphIndex = 0; graphIndex < GraphDataGrid.Count; graphIndex++)
            {
                // A graph with no eligible channel has its scale cleared.
                if (GraphDataGrid[graphIndex].ScaleCandidate.Count == 0)
                {
                    mainVM.ScaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.Clear();
                }
                else
                {
                    // The current scale is kept if it matches any candidate. Otherwise it moves to
                    // the first candidate, which is the lowest slot and then the lowest channel
                    // because the collection loops ascend.
                    bool findFlag = true;
                    for (int i = 0; i < GraphDataGrid[graphIndex].ScaleCandidate.Count; i++)
                    {
                        if (mainVM.ScaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.SlotNo == GraphDataGrid[graphIndex].ScaleCandidate[i].SlotNo
                        && mainVM.ScaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.ChNo == GraphDataGrid[graphIndex].ScaleCandidate[i].ChNo)
                        {
                            findFlag = false;
                            break;
                        }
                    }
                    if(findFlag)
                    {
                        mainVM.ScaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.Set(GraphDataGrid[graphIndex].ScaleCandidate[0].SlotNo, GraphDataGrid[graphIndex].ScaleCandidate[0].ChNo);
                    }
                }
                UpdateScaleComboBox(graphIndex);
            }
            SetUpdateScaleComboBoxFlag(false);

        }
        /// <summary>
        /// Applies the same scale reconciliation as MakeDataGridItem to any structure and scale
        /// setting, with no grid or combo box changes. It is used for the comparison file load and
        /// for live channel changes during replay.
        /// </summary>
        private void MakeScaleAllocation(RA3100Structure rA3100Structure, ScaleSetting scaleSetting)
        {
            List<ScaleInfo>[] lists = new List<ScaleInfo> [Constant.MAX_GRAPH_DIVISION];
            for (int i = 0; i < Constant.MAX_GRAPH_DIVISION; i++)
            {
                lists[i] = new List<ScaleInfo>();
            }

            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                for (int chNo = 0; chNo < rA3100Structure.Slot[slot].Module.ChannelNum; chNo++)
                {
                    if (rA3100Structure.Slot[slot].Module.Channels[chNo].SheetNo == sheetNumber)
                    {
                        // The special-cased module is excluded, matching MakeDataGridItem, which
                        // offers none of its channels as candidates.
                        if (rA3100Structure.Slot[slot].Module.Name != "RA30-105")
                        {
                            ScaleInfo si = new ScaleInfo();
                            si.Set(slot, chNo);
                            lists[GraphIndex(rA3100Structure.Slot[slot].Module.Channels[chNo].AssignedAreaName)].Add(si);
                        }
                    }
                }
            }
            for (int graphIndex = 0; graphIndex < lists.Length; graphIndex++)
            {
                if(lists[graphIndex].Count == 0)
                {
                    scaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.Clear();
                }
                else
                {
                    bool findFlag = true;
                    for (int i = 0; i < lists[graphIndex].Count; i++)
                    {
                        if (scaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.SlotNo == lists[graphIndex][i].SlotNo &&
                            scaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.ChNo == lists[graphIndex][i].ChNo)
                        {
                            findFlag = false;
                            break;
                        }
                    }
                    if (findFlag)
                    {
                        scaleSetting.Sheet[sheetNumber - 1].Graph[graphIndex].Scale.Set(lists[graphIndex][0].SlotNo, lists[graphIndex][0].ChNo);
                    }
                }
            }
        }
        void ckc()
        {
            UpdateAllOnEbabled();
        }

        private void SetUpdateScaleComboBoxFlag(bool Flag)
        {
            this.UpdateScaleComboBoxFlag = Flag;
        }
        /// <summary>
        /// Fills one row's combo box from its candidates. It shows the stored scale if it is among
        /// them, and otherwise keeps the box's current selection. A graph without candidates gets
        /// the disabled placeholder at index 0, and a row whose box is not captured yet is skipped.
        /// </summary>
        private void UpdateScaleComboBox(int GraphIndex)
        {
            try
            {
                if (GraphDataGrid[GraphIndex].ScaleComboBox != null)
                {
                    if (GraphDataGrid[GraphIndex].ScaleCandidate.Count != 0)
                    {
                        // Setting ItemsSource can fire selection changes, which is why callers
                        // hold UpdateScaleComboBoxFlag while this runs.
                        GraphDataGrid[GraphIndex].ScaleComboBox.ItemsSource = GraphDataGrid[GraphIndex].ScaleCandidate;
                        GraphDataGrid[GraphIndex].ScaleComboBox.IsEnabled = true;
                        for (int i = 0; i < GraphDataGrid[GraphIndex].ScaleCandidate.Count; i++)
                        {
                            if (mainVM.ScaleSetting.Sheet[sheetNumber - 1].Graph[GraphIndex].Scale.SlotNo == GraphDataGrid[GraphIndex].ScaleCandidate[i].SlotNo
                             && mainVM.ScaleSetting.Sheet[sheetNumber - 1].Graph[GraphIndex].Scale.ChNo == GraphDataGrid[GraphIndex].ScaleCandidate[i].ChNo)
                            {
                                GraphDataGrid[GraphIndex].ScaleComboBox.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        GraphDataGrid[GraphIndex].ScaleComboBox.ItemsSource = NoneScaleCandidate;
                        GraphDataGrid[GraphIndex].ScaleComboBox.IsEnabled = false;
                        GraphDataGrid[GraphIndex].ScaleComboBox.SelectedIndex = 0;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Labels of 7 or more characters get an ASCII space and shorter ones a wider full-width
        /// space, so "S1-CH1" (6 characters) is padded more than "S10-CH1" (7 characters).
        /// </summary>
        private string GetSpaceText(string checkStr) 
        {
            string retStr = "";
            if(checkStr.Length >= 7)
            {
                retStr = " ";
            }
            else
            {
                retStr = "　";
            }
            return retStr;
        }

        private int DataGridLineNumber(int divisionNumbe)
        {
            return 1;//DataGridは利用上装飾が見辛いので,1行で表示しデータグリッドの枠を拡大して対応する
        }

        /// <summary>
        /// Maps G1 to 0 through G18 to 17. Any other area value falls through to 0, so such
        /// channels are listed under G1.
        /// </summary>
        private int GraphIndex(GraphSetting.AreaName areaName)
        {
            int retIndex = 0;
            switch (areaName)
            {
                case GraphSetting.AreaName.G1:
                    retIndex = 0;
                    break;

                case GraphSetting.AreaName.G2:
                    retIndex = 1;
                    break;

                case GraphSetting.AreaName.G3:
                    retIndex = 2;
                    break;

                case GraphSetting.AreaName.G4:
                    retIndex = 3;
                    break;

                case GraphSetting.AreaName.G5:
                    retIndex = 4;
                    break;

                case GraphSetting.AreaName.G6:
                    retIndex = 5;
                    break;

                case GraphSetting.AreaName.G7:
                    retIndex = 6;
                    break;

                case GraphSetting.AreaName.G8:
                    retIndex = 7;
                    break;

                case GraphSetting.AreaName.G9:
                    retIndex = 8;
                    break;

                case GraphSetting.AreaName.G10:
                    retIndex = 9;
                    break;

                case GraphSetting.AreaName.G11:
                    retIndex = 10;
                    break;

                case GraphSetting.AreaName.G12:
                    retIndex = 11;
                    break;

                case GraphSetting.AreaName.G13:
                    retIndex = 12;
                    break;

                case GraphSetting.AreaName.G14:
                    retIndex = 13;
                    break;

                case GraphSetting.AreaName.G15:
                    retIndex = 14;
                    break;

                case GraphSetting.AreaName.G16:
                    retIndex = 15;
                    break;

                case GraphSetting.AreaName.G17:
                    retIndex = 16;
                    break;

                case GraphSetting.AreaName.G18:
                    retIndex = 17;
                    break;
            }
            return retIndex;
        }
    }
}
