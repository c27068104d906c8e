/*
 * Backs a settings grid for one slot, turning the slot's module into ChannelRA30_112 rows and
 * styling and enabling the cells. The constructor builds the rows once from Slots[SlotNo],
 * subscribes to the main view model and sets the column read-only flags. Later, PropertyChanged
 * notifications refresh row one from the module whenever this grid's pivot page comes into view.
 * The grid's loaded-row, cell-changed and selection handlers reuse UpdateCellTRIG and
 * UpdateCellOSC to grey out, hide or enable the pattern cells based on the TRIG/EXT.1 and
 * OSC/EXT.2 choices. Dispose must be called to detach the PropertyChanged handler.
 */
using System;
using System.Collections.Generic;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using static Omniace.Models.Constant;

namespace Omniace.ViewModels
{
    public class UctlSettingChListRA30_112ViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Cell positions within a grid row; the integer values index row.Cells directly, so
        /// BundleCheck is cell 0, TriggerInputOutput is 5 and Ext2Pattern is 8, and the order must
        /// match the column layout.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck,
            Ch,
            Filter,
            TRIG_Ext1,
            OSC_Ext2,
            TriggerInputOutput,
            ACStrain,
            Ext1Pattern,
            Ext2Pattern
        }

        /// <summary>
        /// Never assigned, so it keeps the default of zero, which is the BundleCheck cell position.
        /// </summary>
        private readonly int BundleCheckColIndex;


        /// <summary>
        /// Combo box sources; each instance builds its own lists at construction, with display text
        /// for filter, AC strain and trigger mode taken from string resources.
        /// </summary>
        public List<FilterRA30_112> FilterItems { get; set; } = new List<FilterRA30_112> {
            new FilterRA30_112(){ Filter = ModuleRA30_112.FilterEnum.High , FilterText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112FilterEnum_High") } ,
            new FilterRA30_112(){ Filter = ModuleRA30_112.FilterEnum.Normal , FilterText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112FilterEnum_Normal") } ,
            new FilterRA30_112(){ Filter = ModuleRA30_112.FilterEnum.Low , FilterText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112FilterEnum_Low") } };
        public List<ACStrainRA30_112> ACStrainItems { get; set; } = new List<ACStrainRA30_112>
        {
            new ACStrainRA30_112(){ ACStrain = ModuleRA30_112.ACStrainEnum.Internal , ACStrainText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112ACStrainEnum_Internal") } ,
            new ACStrainRA30_112(){ ACStrain = ModuleRA30_112.ACStrainEnum.External , ACStrainText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112ACStrainEnum_External") } };
        public List<TriggerInputOutputRA30_112> TriggerInputOutputItems { get; set; } = new List<TriggerInputOutputRA30_112>
        {
            new TriggerInputOutputRA30_112(){ TriggerInputOutput = ModuleRA30_112.TriggerInputOutputEnum.Off , TriggerInputOutputText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112TriggerInputOutputEnum_OFF") } ,
            new TriggerInputOutputRA30_112(){ TriggerInputOutput = ModuleRA30_112.TriggerInputOutputEnum.StartTrigger , TriggerInputOutputText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112TriggerInputOutputEnum_StartTrigger") } ,
            new TriggerInputOutputRA30_112(){ TriggerInputOutput = ModuleRA30_112.TriggerInputOutputEnum.MemoryTrigger , TriggerInputOutputText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-112TriggerInputOutputEnum_MemoryTrigger") } };
        /// <summary>
        /// TRIG/EXT.1 and OSC/EXT.2 use fixed labels instead of resource strings.
        /// </summary>
        public List<TRIG_Ext1RA30_112> TRIG_Ext1Items { get; set; } = new List<TRIG_Ext1RA30_112>
        {
            new TRIG_Ext1RA30_112(){ TRIG_Ext1 = ModuleRA30_112.TRIG_Ext1Enum.TRIG , TRIG_Ext1Text = "TRIG" } ,
            new TRIG_Ext1RA30_112(){ TRIG_Ext1 = ModuleRA30_112.TRIG_Ext1Enum.Ext , TRIG_Ext1Text = "EXT.1" }
        };
        public List<OSC_Ext2RA30_112> OSC_Ext2Items { get; set; } = new List<OSC_Ext2RA30_112>
        {
            new OSC_Ext2RA30_112(){ OSC_Ext2 = ModuleRA30_112.OSC_Ext2Enum.OSC , OSC_Ext2Text = "OSC" } ,
            new OSC_Ext2RA30_112(){ OSC_Ext2 = ModuleRA30_112.OSC_Ext2Enum.Ext , OSC_Ext2Text = "EXT.2" }
        };



        /// <summary>
        /// The four column flags start read-only and are recomputed by UpdateIsReadOnly.
        /// </summary>
        private bool _FilterColIsReadOnly = true;
        public bool FilterColIsReadOnly { get => _FilterColIsReadOnly; set => SetProperty( ref _FilterColIsReadOnly , value ); }

        private bool _AcStrainColIsReadOnly = true;
        public bool AcStrainColIsReadOnly { get => _AcStrainColIsReadOnly; set => SetProperty( ref _AcStrainColIsReadOnly , value ); }

        private bool _AcStrainClockOutputColIsReadOnly = true;
        public bool AcStrainClockOutputColIsReadOnly { get => _AcStrainClockOutputColIsReadOnly; set => SetProperty( ref _AcStrainClockOutputColIsReadOnly , value ); }

        private bool _TriggerInputOutputColIsReadOnly = true;
        public bool TriggerInputOutputColIsReadOnly { get => _TriggerInputOutputColIsReadOnly; set => SetProperty( ref _TriggerInputOutputColIsReadOnly , value ); }

        /// <summary>
        /// Main page view model; it supplies GUIDisplayState, the pivot indexes and MainControl,
        /// and its PropertyChanged event drives the refreshes.
        /// </summary>
        public MainPageViewModel ViewModel;
        private Slot[] Slots;
        private int SlotNo;
        /// <summary>
        /// Set when this grid belongs to the replay view; ViewModel_PropertyChanged uses it to
        /// decide which display states to react to.
        /// </summary>
        private bool IsSaisei;
        /// <summary>
        /// True only when the slot's module type is 12, which selects the single-row layout in
        /// MakeDataGridData.
        /// </summary>
        private bool Is112 = false;

        private DataGridHeadersVisibility _HeaderVisibility;
        public DataGridHeadersVisibility HeadersVisibility
        {
            get => _HeaderVisibility;
            set
            {
                SetProperty( ref _HeaderVisibility , value );
            }
        }
        private DataGridLength _ChHeaderWidth;
        public DataGridLength ChHeaderWidth
        {
            get => _ChHeaderWidth;
            set
            {
                SetProperty( ref _ChHeaderWidth , value );
            }
        }
        private string _TitleText;
        public string TitleText
        {
            get => _TitleText;
            set
            {
                SetProperty( ref _TitleText , value );
            }
        }
        private List<ChannelRA30_112> _Chs;
        /// <summary>
        /// Row data for the grid; it stays null when SlotNo is negative, since MakeDataGridData
        /// returns before assigning it.
        /// </summary>
        public List<ChannelRA30_112> Chs
        {
            get => _Chs;
            set
            {
                SetProperty( ref _Chs , value );
            }
        }

        /// <summary>
        /// The order matters: the rows must exist before UpdateIsReadOnly and before any later
        /// UpdateView call indexes Chs[0]. A negative slotNo yields a header-only grid.
        /// </summary>
        public UctlSettingChListRA30_112ViewModel(MainPageViewModel viewModel , Slot[] slots , int slotNo , bool isSaisei )
        {
            ViewModel = viewModel;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            MakeDataGridData();
            UpdateIsReadOnly();
        }

        /// <summary>
        /// Removes the handler so the main view model no longer holds this instance through its
        /// event; a null ViewModel is skipped.
        /// </summary>
        public void Dispose()
        {
            if ( ViewModel != null )
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
        }

        private void ViewModel_PropertyChanged(object sender , System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A replay instance reacts only while the display state is Replay, and a non-replay
            // instance only while it is not, so two grids for the same slot do not both refresh.
            if ( ( IsSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ) || ( ! IsSaisei && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay ) )
            {
                switch ( e.PropertyName )
                {
                    case "VisibilitySettingKiroku":
                        {
                            // Refreshes only when the settings area is visible, the ChList pivot
                            // is selected and the inner pivot is on this grid's page; that page
                            // index comes from Get_SettingChListPivotIndex for type 12 and the
                            // current replay flag.
                            if ( ViewModel.VisibilitySettingKiroku == Visibility.Visible && ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList && ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(12,ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) )
                            {
                                UpdateView();
                                UpdateIsReadOnly();
                            }
                            break;
                        }
                    case "KirokuPivotSelectedIndex":
                        {
                            // The same page test, minus the visibility check, when the outer pivot
                            // changes.
                            if ( ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList && ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(12,ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) )
                            {
                                UpdateView();
                                UpdateIsReadOnly();
                            }
                            break;
                        }
                    case "SettingChListPivotSelectedIndex":
                        {
                            // When the inner pivot changes, only its own index is tested.
                            if ( ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(12,ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) )
                            {
                                UpdateView();
                                UpdateIsReadOnly();
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Styles each row as it loads: the bundle-check cell is emptied and greyed, then the TRIG
        /// and OSC cells are set up from the row's current values.
        /// </summary>
        public void DataGrid112_LoadedRow(object sender , UctlDataGridRowEventArgs e)
        {
            for ( int i = 0 ; i < e.Row.Cells.Count ; i++ )
            {
                if ( i == BundleCheckColIndex )
                {
                    ( e.Row.Cells[i] as Panel ).Children.Clear();
                    ( e.Row.Cells[i] as Panel ).Background = DataGridDisableCelColor;
                }
            }

            // The row's position is read from its BundleCheck cell and used as the index into Chs,
            // so the grid rows and Chs must be in the same order.
            UpdateCellTRIG(sender as UctlDataGrid , e.Row , Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].TRIG_Ext1);
            UpdateCellOSC(sender as UctlDataGrid , e.Row , Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].OSC_Ext2);
            ( (e.Row.Cells[(int)ColIndex.Ext1Pattern] as Panel).Children[1] as TextBlock).Foreground = new SolidColorBrush(Windows.UI.Colors.White);
            ((e.Row.Cells[(int)ColIndex.Ext2Pattern] as Panel).Children[1] as TextBlock).Foreground = new SolidColorBrush( Windows.UI.Colors.White );
        }

        /// <summary>
        /// Clicking an Ext1 or Ext2 pattern cell opens the pattern dialog for that input, showing
        /// the module's current pattern. The dialog is opened for editing only when GUIDisplayState
        /// is Disable; in any other state it is opened view-only.
        /// </summary>
        public void DataGrid112_SelectedCellChanged(object sender , UctlDataGridCellEventArgs e)
        {
            bool EditEnable = false;
            if ( ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Disable )
            {
                EditEnable = true;
            }

            if ( e.Cell.ColumnIndex == (int)ColIndex.Ext1Pattern )
            {
                var item = new UserControls.UctlChSettingRA30_112Ext(ViewModel , UctlChSettingRA30_112ExtViewModel.ExtSelectEnum.Ext1 , ( Slots[SlotNo].Module as ModuleRA30_112 ).Ext1Pattern , EditEnable, SlotNo );
                item.OpenDialog();

            }
            if ( e.Cell.ColumnIndex == (int)ColIndex.Ext2Pattern )
            {
                var item = new UserControls.UctlChSettingRA30_112Ext(ViewModel , UctlChSettingRA30_112ExtViewModel.ExtSelectEnum.Ext2 , ( Slots[SlotNo].Module as ModuleRA30_112 ).Ext2Pattern , EditEnable, SlotNo);
                item.OpenDialog();
            }
        }

        /// <summary>
        /// After an edit commits, the TRIG/EXT.1 or OSC/EXT.2 choice is read from the editing
        /// ComboBox and the row's dependent cells are restyled straight away. Edits are ignored
        /// unless GUIDisplayState is Disable, and so is a grid that has no rows yet.
        /// </summary>
        public void DataGrid112_CellValueChanged(object sender , UctlDataGridCellEventArgs e)
        {
            if ( ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Disable )
            {
                return;
            }
            if ( ( sender as UctlDataGrid ).Rows == null )
            {
                return;
            }
            if ( e.Cell.ColumnIndex == (int)ColIndex.TRIG_Ext1 )
            {
                UpdateCellTRIG(( sender as UctlDataGrid ) , ( sender as UctlDataGrid ).Rows[e.Cell.RowIndex] , ( ( e.EditingElement as ComboBox ).SelectedItem as TRIG_Ext1RA30_112 ).TRIG_Ext1);
            }
            if ( e.Cell.ColumnIndex == (int)ColIndex.OSC_Ext2 )
            {
                UpdateCellOSC(( sender as UctlDataGrid ) , ( sender as UctlDataGrid ).Rows[e.Cell.RowIndex] , ( ( e.EditingElement as ComboBox ).SelectedItem as OSC_Ext2RA30_112 ).OSC_Ext2);
            }
        }

        /// <summary>
        /// Copies the module's current settings into the single row, Chs[0]. Nothing happens when
        /// SlotNo is negative or the module type is not 12, so rows built from channel lists are
        /// never refreshed here.
        /// </summary>
        private void UpdateView()
        {
            if(SlotNo < 0 )
            {
                return;
            }
            if ( Slots[SlotNo].Module.Type == 12 )
            {
                // Suspended brackets the seven copies; it is set before the first copy and cleared
                // after the last.
                Chs[0].Suspended = true;
                Chs[0].Filter = ( ( ModuleRA30_112 ) Slots[SlotNo].Module ).Filter;
                Chs[0].ACStrain = ( ( ModuleRA30_112 ) Slots[SlotNo].Module ).ACStrain;
                Chs[0].TriggerInputOutput = ( ( ModuleRA30_112 ) Slots[SlotNo].Module ).TriggerInputOutput;
                Chs[0].TRIG_Ext1 = ( ( ModuleRA30_112 ) Slots[SlotNo].Module ).TRIG_Ext1;
                Chs[0].OSC_Ext2 = ( ( ModuleRA30_112 ) Slots[SlotNo].Module ).OSC_Ext2;
                Chs[0].Ext1Pattern = ( ( ModuleRA30_112 ) Slots[SlotNo].Module ).Ext1Pattern;
                Chs[0].Ext2Pattern = ( ( ModuleRA30_112 ) Slots[SlotNo].Module ).Ext2Pattern;
                Chs[0].Suspended = false;
            }
        }

        /// <summary>
        /// Builds the rows and header state. The Ch column is always 60 wide. With a negative
        /// SlotNo only column headers are shown and no title or rows are set; otherwise headers are
        /// hidden and the title reads, for example, "Slot3 " plus the module name when SlotNo is 2.
        /// </summary>
        private void MakeDataGridData()
        {
            ChHeaderWidth = new DataGridLength(60);
            if ( SlotNo < 0 )
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }
            HeadersVisibility = DataGridHeadersVisibility.None;
            int type = Slots[SlotNo].Module.Type;
            if ( type == 12 )
            {
                // Is112 is set once here and is never cleared.
                Is112 = true;
            }
            TitleText = "Slot" + ( SlotNo + 1 ) + " " + Slots[SlotNo].Module.Name;

            var chs = new List<ChannelRA30_112>();
            // A type 12 module produces exactly one row, channel "1" at ChIndex 0, filled from
            // module-level settings instead of per-channel data.
            if ( Is112 )
            {
                ModuleRA30_112 module = (ModuleRA30_112)Slots[SlotNo].Module;
                ChannelRA30_112 setting = new ChannelRA30_112();
                // Each row gets a delegate to this view model's UpdateView, plus MainControl from
                // the main view model.
                setting.UpdateView = new ChannelRA30_112.UpdateViewDelegate(UpdateView);
                // The row is held suspended while its fields are filled and released only after
                // the last assignment.
                setting.Suspended = true;
                setting.MainControl = ViewModel.MainControl;
                setting.SlotNoForView = (SlotNo + 1).ToString();
                setting.SlotIndex = SlotNo;
                setting.ChNoForView = "1";
                setting.ChNumberText = Channel.MakeChNumberText(setting.SlotNoForView,setting.ChNoForView);
                setting.ChIndex = 0;
                setting.Filter = module.Filter;
                setting.ACStrain = module.ACStrain;
                setting.TriggerInputOutput = module.TriggerInputOutput;
                setting.TRIG_Ext1 = module.TRIG_Ext1;
                setting.OSC_Ext2 = module.OSC_Ext2;
                setting.Ext1Pattern = module.Ext1Pattern;
                setting.Ext2Pattern = module.Ext2Pattern;
                // The Ext pattern cell text comes from the "ExtSelect_" resource string.
                setting.ExtPatternText = ResourceLoader.GetForViewIndependentUse().GetString("ExtSelect_");
                setting.Suspended = false;

                chs.Add(setting);
            }
            else
            {
                // Any other module type produces one row per channel in the module's Channels
                // collection. Each row keeps its Channel and uses the channel's displayed number
                // and its No as ChIndex, but no Filter, ACStrain or Ext fields are copied.
                foreach ( var ch in Slots[SlotNo].Module.Channels )
                {
                    ChannelRA30_112 setting = new ChannelRA30_112();
                    setting.UpdateView = new ChannelRA30_112.UpdateViewDelegate( UpdateView );
                    setting.Suspended = true;
                    setting.MainControl = ViewModel.MainControl;
                    setting.Channel = ch;
                    setting.SlotNoForView = ( SlotNo + 1 ).ToString();
                    setting.SlotIndex = SlotNo;
                    setting.ChNoForView = ( ch.ChNoForView ).ToString();
                    setting.ChNumberText = Channel.MakeChNumberText(setting.SlotNoForView , setting.ChNoForView );
                    setting.ChIndex = ch.No;
                    setting.Suspended = false;
                    chs.Add(setting);
                }
            }
            Chs = chs;
        }

        /// <summary>
        /// Filter, AC strain, AC strain clock output and trigger columns can be edited only while
        /// GUIDisplayState is Disable; every other state makes all four read-only.
        /// </summary>
        private void UpdateIsReadOnly()
        {
            FilterColIsReadOnly = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Disable ? false : true;
            AcStrainColIsReadOnly = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Disable ? false : true;
            AcStrainClockOutputColIsReadOnly = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Disable ? false : true;
            TriggerInputOutputColIsReadOnly = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Disable ? false : true;
        }

        /// <summary>
        /// Switches a row between TRIG and EXT.1 modes. In TRIG mode the TriggerInputOutput cell is
        /// transparent, its ComboBox is shown and it takes input, while the Ext1Pattern cell is
        /// greyed, its text is hidden and it ignores input. EXT.1 mode reverses this. Any other
        /// value leaves the row unchanged.
        /// </summary>
        private void UpdateCellTRIG(UctlDataGrid dataGrid , UctlDataGridRow row , ModuleRA30_112.TRIG_Ext1Enum inputMode)
        {
            switch ( inputMode )
            {
                case ModuleRA30_112.TRIG_Ext1Enum.TRIG:
                    {
                        ((Panel)row.Cells[(int)ColIndex.TriggerInputOutput]).Background = new SolidColorBrush(Color.FromArgb(0,0,0,0));
                        ((Panel)row.Cells[(int)ColIndex.Ext1Pattern]).Background = DataGridDisableCelColor;
                        foreach ( var elem in ( ( Panel ) row.Cells[(int)ColIndex.TriggerInputOutput] ).Children )
                        {
                            if ( elem is ComboBox )
                            {
                                ( elem as ComboBox ).Visibility = Visibility.Visible;
                            }
                        }
                        foreach ( var elem in ( ( Panel ) row.Cells[(int)ColIndex.Ext1Pattern] ).Children )
                        {
                            if ( elem is TextBlock )
                            {
                                ( elem as TextBlock ).Visibility = Visibility.Collapsed;
                            }
                        }
                        // Turning off hit testing is what stops clicks on the inactive cell, so
                        // DataGrid112_SelectedCellChanged cannot open the Ext1 dialog while TRIG
                        // is selected.
                        row.Cells[(int)ColIndex.TriggerInputOutput].IsHitTestVisible = true;
                        row.Cells[(int)ColIndex.Ext1Pattern].IsHitTestVisible = false;
                        break;
                    }
                case ModuleRA30_112.TRIG_Ext1Enum.Ext:
                    {
                        ( ( Panel ) row.Cells[(int)ColIndex.TriggerInputOutput] ).Background = Constant.DataGridDisableCelColor;
                        ( ( Panel ) row.Cells[(int)ColIndex.Ext1Pattern] ).Background = new SolidColorBrush(Color.FromArgb(0,0,0,0));

                        foreach ( var elem in ( ( Panel ) row.Cells[(int)ColIndex.TriggerInputOutput] ).Children )
                        {
                            if ( elem is ComboBox )
                            {
                                ( elem as ComboBox ).Visibility = Visibility.Collapsed;
                            }
                        }
                        foreach ( var elem in ( ( Panel ) row.Cells[(int)ColIndex.Ext1Pattern] ).Children )
                        {
                            if ( elem is TextBlock )
                            {
                                ( elem as TextBlock ).Visibility = Visibility.Visible;
                            }
                        }

                        // In EXT.1 mode the trigger cell stops taking input and the Ext1 pattern
                        // cell accepts clicks, which open its dialog.
                        row.Cells[(int)ColIndex.TriggerInputOutput].IsHitTestVisible = false;
                        row.Cells[(int)ColIndex.Ext1Pattern].IsHitTestVisible = true;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Same scheme for OSC/EXT.2, but only the Ext2Pattern cell changes: OSC greys it, hides
        /// its text and blocks clicks, and Ext makes it transparent, shows its text and accepts
        /// clicks. No other cell is affected, and any other value leaves the row unchanged.
        /// </summary>
        private void UpdateCellOSC(UctlDataGrid dataGrid , UctlDataGridRow row , ModuleRA30_112.OSC_Ext2Enum inputMode)
        {
            switch ( inputMode )
            {
                case ModuleRA30_112.OSC_Ext2Enum.OSC:
                    {
                        ( ( Panel ) row.Cells[(int)ColIndex.Ext2Pattern] ).Background = Constant.DataGridDisableCelColor;
                        foreach ( var elem in ( ( Panel ) row.Cells[(int)ColIndex.Ext2Pattern] ).Children )
                        {
                            if ( elem is TextBlock )
                            {
                                ( elem as TextBlock ).Visibility = Visibility.Collapsed;
                            }
                        }
                        row.Cells[(int)ColIndex.Ext2Pattern].IsHitTestVisible = false;
                        break;
                    }
                case ModuleRA30_112.OSC_Ext2Enum.Ext:
                    {
                        ( ( Panel ) row.Cells[(int)ColIndex.Ext2Pattern] ).Background = new SolidColorBrush(Color.FromArgb( 0 , 0 , 0 , 0 ));
                        foreach ( var elem in ( ( Panel ) row.Cells[(int)ColIndex.Ext2Pattern] ).Children )
                        {
                            if ( elem is TextBlock )
                            {
                                ( elem as TextBlock ).Visibility = Visibility.Visible;
                            }
                        }
                        // With hit testing enabled, clicking this cell reaches
                        // DataGrid112_SelectedCellChanged, which opens the Ext2 pattern dialog.
                        row.Cells[(int)ColIndex.Ext2Pattern].IsHitTestVisible = true;
                        break;
                    }
                default:
                    break;
            }
        }
    }
}
