/*
 * Shows configuration files in a grid, with a details panel for the selected entry; the dependency
 * properties hold the two list collections, some layout sizes and one display string per detail
 * field. Initialize must run first, because it subscribes to the view models and every other path
 * uses MainViewModel. Each list refresh, whether from UpdateMediaList, UpdateFTPMediaList or the
 * view model's record-info events, raises StartUpdateList, shows a progress dialog over the Mask
 * element, then hides it and raises EndUpdateList. Clicking a cell recolours its row through
 * rowCells and sets SelectedItem. OnSelectedItemChanged then reads that item's details
 * asynchronously and copies them into the strings only if the selection is still the same.
 */
using Omniace.Converters;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using static Omniace.UserControls.UctlDataGrid;
using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlConfigList : UserControl
    {
        /// <summary>
        /// The list that selectedIndex points into: a cell click looks up ConfigInfos[row], and
        /// OnSelectedItemChanged finds an item's position with IndexOf. The default value is a
        /// single collection created once when the property is registered.
        /// </summary>
        public static readonly DependencyProperty ConfigInfosProperty = DependencyProperty.Register("ConfigInfos", typeof(ObservableCollection<ConfigInfo>), typeof(UctlConfigList), new PropertyMetadata(new ObservableCollection<ConfigInfo>()));
        public ObservableCollection<ConfigInfo> ConfigInfos
        {
            get => (ObservableCollection<ConfigInfo>)GetValue(ConfigInfosProperty);
            set => SetValue(ConfigInfosProperty, value);
        }
        /// <summary>
        /// Each update method replaces this collection with a new one rather than clearing and
        /// refilling it. The mediaConfigCount text shows its Count after a refresh.
        /// </summary>
        public static readonly DependencyProperty MediaConfigInfosProperty = DependencyProperty.Register("MediaConfigInfos", typeof(ObservableCollection<ConfigInfo>), typeof(UctlConfigList), new PropertyMetadata(new ObservableCollection<ConfigInfo>()));
        public ObservableCollection<ConfigInfo> MediaConfigInfos
        {
            get => (ObservableCollection<ConfigInfo>)GetValue(MediaConfigInfosProperty);
            set => SetValue(MediaConfigInfosProperty, value);
        }
        /// <summary>
        /// Defaults to Extended. It is only exposed for binding; nothing here reads it.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(DataGridSelectionMode), typeof(UctlConfigList), new PropertyMetadata(DataGridSelectionMode.Extended));
        public DataGridSelectionMode SelectionMode
        {
            get => (DataGridSelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }
        /// <summary>
        /// The change callback runs OnSelectedItemChanged on every change, including a change to
        /// null, which clears the detail strings and sets selectedIndex to -1. Setting the value it
        /// already holds raises no callback.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(UctlConfigList), new PropertyMetadata(null, (sender, e) => ((UctlConfigList)sender).OnSelectedItemChanged(sender, e)));
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }
        /// <summary>
        /// A default list width of 382; the code here never reads it.
        /// </summary>
        public static readonly DependencyProperty ListWidthProperty = DependencyProperty.Register("ListWidth", typeof(double), typeof(UctlConfigList), new PropertyMetadata((double)382));
        public double ListWidth
        {
            get => (double)GetValue(ListWidthProperty);
            set => SetValue(ListWidthProperty, value);
        }
        /// <summary>
        /// ScrollMaxHeight and ScrollHeight below both default to 498 and are not used by the logic
        /// in this class.
        /// </summary>
        public static readonly DependencyProperty ScrollMaxHeightProperty = DependencyProperty.Register("ScrollMaxHeight", typeof(double), typeof(UctlConfigList), new PropertyMetadata((double)498));
        public double ScrollMaxHeight
        {
            get => (double)GetValue(ScrollMaxHeightProperty);
            set => SetValue(ScrollMaxHeightProperty, value);
        }
        public static readonly DependencyProperty ScrollHeightProperty = DependencyProperty.Register("ScrollHeight", typeof(double), typeof(UctlConfigList), new PropertyMetadata((double)498));
        public double ScrollHeight
        {
            get => (double)GetValue(ScrollHeightProperty);
            set => SetValue(ScrollHeightProperty, value);
        }
        /// <summary>
        /// MaskHeight and MaskWidth (default 500 x 961) are copied onto Mask only when Mask has no
        /// explicit size, in MainViewModel_StartUpdateRecordDataInfos.
        /// </summary>
        public static readonly DependencyProperty MaskHeightProperty = DependencyProperty.Register("MaskHeight", typeof(double), typeof(UctlConfigList), new PropertyMetadata((double)500));
        public double MaskHeight
        {
            get => (double)GetValue(MaskHeightProperty);
            set => SetValue(MaskHeightProperty, value);
        }
        public static readonly DependencyProperty MaskWidthProperty = DependencyProperty.Register("MaskWidth", typeof(double), typeof(UctlConfigList), new PropertyMetadata((double)961));
        public double MaskWidth
        {
            get => (double)GetValue(MaskWidthProperty);
            set => SetValue(MaskWidthProperty, value);
        }
        /// <summary>
        /// Collapsed by default. Each update sets it to Visible while the progress dialog is up and
        /// back to Collapsed afterwards.
        /// </summary>
        public static readonly DependencyProperty MaskVisibilityProperty = DependencyProperty.Register("MaskVisibility", typeof(Visibility), typeof(UctlConfigList), new PropertyMetadata(Visibility.Collapsed));
        public Visibility MaskVisibility
        {
            get => (Visibility)GetValue(MaskVisibilityProperty);
            set => SetValue(MaskVisibilityProperty, value);
        }
        /// <summary>
        /// FileName is the first of the detail-panel strings that run through Slot9ModuleVersion.
        /// InitializeData resets them all to empty, and only OnSelectedItemChanged fills them.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string FileName
        {
            get => (string)GetValue(FileNameProperty);
            set => SetValue(FileNameProperty, value);
        }
        public static readonly DependencyProperty CreatedProperty = DependencyProperty.Register("Created", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Created
        {
            get => (string)GetValue(CreatedProperty);
            set => SetValue(CreatedProperty, value);
        }
        public static readonly DependencyProperty ComputerNameProperty = DependencyProperty.Register("ComputerName", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string ComputerName
        {
            get => (string)GetValue(ComputerNameProperty);
            set => SetValue(ComputerNameProperty, value);
        }
        public static readonly DependencyProperty VersionProperty = DependencyProperty.Register("Version", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Version
        {
            get => (string)GetValue(VersionProperty);
            set => SetValue(VersionProperty, value);
        }
        public static readonly DependencyProperty FileSizeProperty = DependencyProperty.Register("FileSize", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string FileSize
        {
            get => (string)GetValue(FileSizeProperty);
            set => SetValue(FileSizeProperty, value);
        }
        public static readonly DependencyProperty ControlModeProperty = DependencyProperty.Register("ControlMode", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string ControlMode
        {
            get => (string)GetValue(ControlModeProperty);
            set => SetValue(ControlModeProperty, value);
        }
        public static readonly DependencyProperty RecordModeProperty = DependencyProperty.Register("RecordMode", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string RecordMode
        {
            get => (string)GetValue(RecordModeProperty);
            set => SetValue(RecordModeProperty, value);
        }
        public static readonly DependencyProperty PrinterActiveProperty = DependencyProperty.Register("PrinterActive", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string PrinterActive
        {
            get => (string)GetValue(PrinterActiveProperty);
            set => SetValue(PrinterActiveProperty, value);
        }
        public static readonly DependencyProperty SSDActiveProperty = DependencyProperty.Register("SSDActive", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string SSDActive
        {
            get => (string)GetValue(SSDActiveProperty);
            set => SetValue(SSDActiveProperty, value);
        }
        public static readonly DependencyProperty MemoryActiveProperty = DependencyProperty.Register("MemoryActive", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string MemoryActive
        {
            get => (string)GetValue(MemoryActiveProperty);
            set => SetValue(MemoryActiveProperty, value);
        }
        public static readonly DependencyProperty PrinterSamplingTimeProperty = DependencyProperty.Register("PrinterSamplingTime", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string PrinterSamplingTime
        {
            get => (string)GetValue(PrinterSamplingTimeProperty);
            set => SetValue(PrinterSamplingTimeProperty, value);
        }
        public static readonly DependencyProperty PrinterDataTypeProperty = DependencyProperty.Register("PrinterDataType", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string PrinterDataType
        {
            get => (string)GetValue(PrinterDataTypeProperty);
            set => SetValue(PrinterDataTypeProperty, value);
        }
        public static readonly DependencyProperty PrinterRealTimeProperty = DependencyProperty.Register("PrinterRealTime", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string PrinterRealTime
        {
            get => (string)GetValue(PrinterRealTimeProperty);
            set => SetValue(PrinterRealTimeProperty, value);
        }
        public static readonly DependencyProperty SSDSamplingTimeProperty = DependencyProperty.Register("SSDSamplingTime", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string SSDSamplingTime
        {
            get => (string)GetValue(SSDSamplingTimeProperty);
            set => SetValue(SSDSamplingTimeProperty, value);
        }
        public static readonly DependencyProperty SSDDataTypeProperty = DependencyProperty.Register("SSDDataType", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string SSDDataType
        {
            get => (string)GetValue(SSDDataTypeProperty);
            set => SetValue(SSDDataTypeProperty, value);
        }
        public static readonly DependencyProperty MemorySamplingTimeProperty = DependencyProperty.Register("MemorySamplingTime", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string MemorySamplingTime
        {
            get => (string)GetValue(MemorySamplingTimeProperty);
            set => SetValue(MemorySamplingTimeProperty, value);
        }
        public static readonly DependencyProperty MemoryDataTypeProperty = DependencyProperty.Register("MemoryDataType", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string MemoryDataType
        {
            get => (string)GetValue(MemoryDataTypeProperty);
            set => SetValue(MemoryDataTypeProperty, value);
        }
        public static readonly DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string IPAddress
        {
            get => (string)GetValue(IPAddressProperty);
            set => SetValue(IPAddressProperty, value);
        }
        public static readonly DependencyProperty WebServerActiveProperty = DependencyProperty.Register("WebServerActive", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string WebServerActive
        {
            get => (string)GetValue(WebServerActiveProperty);
            set => SetValue(WebServerActiveProperty, value);
        }
        public static readonly DependencyProperty FTPServerActiveProperty = DependencyProperty.Register("FTPServerActive", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string FTPServerActive
        {
            get => (string)GetValue(FTPServerActiveProperty);
            set => SetValue(FTPServerActiveProperty, value);
        }
        public static readonly DependencyProperty DataTransferActiveProperty = DependencyProperty.Register("DataTransferActive", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string DataTransferActive
        {
            get => (string)GetValue(DataTransferActiveProperty);
            set => SetValue(DataTransferActiveProperty, value);
        }
        public static readonly DependencyProperty AutoDeleteProperty = DependencyProperty.Register("AutoDelete", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string AutoDelete
        {
            get => (string)GetValue(AutoDeleteProperty);
            set => SetValue(AutoDeleteProperty, value);
        }
        /// <summary>
        /// Slot1Module to Slot9Module take SlotModuleName[0] to [8] of the selected ConfigInfo.
        /// </summary>
        public static readonly DependencyProperty Slot1ModuleProperty = DependencyProperty.Register("Slot1Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot1Module
        {
            get => (string)GetValue(Slot1ModuleProperty);
            set => SetValue(Slot1ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot2ModuleProperty = DependencyProperty.Register("Slot2Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot2Module
        {
            get => (string)GetValue(Slot2ModuleProperty);
            set => SetValue(Slot2ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot3ModuleProperty = DependencyProperty.Register("Slot3Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot3Module
        {
            get => (string)GetValue(Slot3ModuleProperty);
            set => SetValue(Slot3ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot4ModuleProperty = DependencyProperty.Register("Slot4Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot4Module
        {
            get => (string)GetValue(Slot4ModuleProperty);
            set => SetValue(Slot4ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot5ModuleProperty = DependencyProperty.Register("Slot5Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot5Module
        {
            get => (string)GetValue(Slot5ModuleProperty);
            set => SetValue(Slot5ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot6ModuleProperty = DependencyProperty.Register("Slot6Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot6Module
        {
            get => (string)GetValue(Slot6ModuleProperty);
            set => SetValue(Slot6ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot7ModuleProperty = DependencyProperty.Register("Slot7Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot7Module
        {
            get => (string)GetValue(Slot7ModuleProperty);
            set => SetValue(Slot7ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot8ModuleProperty = DependencyProperty.Register("Slot8Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot8Module
        {
            get => (string)GetValue(Slot8ModuleProperty);
            set => SetValue(Slot8ModuleProperty, value);
        }
        public static readonly DependencyProperty Slot9ModuleProperty = DependencyProperty.Register("Slot9Module", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot9Module
        {
            get => (string)GetValue(Slot9ModuleProperty);
            set => SetValue(Slot9ModuleProperty, value);
        }
        /// <summary>
        /// Slot1ModuleVersion to Slot9ModuleVersion take SlotModuleVersion[0] to [8] of the
        /// selected ConfigInfo.
        /// </summary>
        public static readonly DependencyProperty Slot1ModuleVersionProperty = DependencyProperty.Register("Slot1ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot1ModuleVersion
        {
            get => (string)GetValue(Slot1ModuleVersionProperty);
            set => SetValue(Slot1ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot2ModuleVersionProperty = DependencyProperty.Register("Slot2ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot2ModuleVersion
        {
            get => (string)GetValue(Slot2ModuleVersionProperty);
            set => SetValue(Slot2ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot3ModuleVersionProperty = DependencyProperty.Register("Slot3ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot3ModuleVersion
        {
            get => (string)GetValue(Slot3ModuleVersionProperty);
            set => SetValue(Slot3ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot4ModuleVersionProperty = DependencyProperty.Register("Slot4ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot4ModuleVersion
        {
            get => (string)GetValue(Slot4ModuleVersionProperty);
            set => SetValue(Slot4ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot5ModuleVersionProperty = DependencyProperty.Register("Slot5ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot5ModuleVersion
        {
            get => (string)GetValue(Slot5ModuleVersionProperty);
            set => SetValue(Slot5ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot6ModuleVersionProperty = DependencyProperty.Register("Slot6ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot6ModuleVersion
        {
            get => (string)GetValue(Slot6ModuleVersionProperty);
            set => SetValue(Slot6ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot7ModuleVersionProperty = DependencyProperty.Register("Slot7ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot7ModuleVersion
        {
            get => (string)GetValue(Slot7ModuleVersionProperty);
            set => SetValue(Slot7ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot8ModuleVersionProperty = DependencyProperty.Register("Slot8ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot8ModuleVersion
        {
            get => (string)GetValue(Slot8ModuleVersionProperty);
            set => SetValue(Slot8ModuleVersionProperty, value);
        }
        public static readonly DependencyProperty Slot9ModuleVersionProperty = DependencyProperty.Register("Slot9ModuleVersion", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string Slot9ModuleVersion
        {
            get => (string)GetValue(Slot9ModuleVersionProperty);
            set => SetValue(Slot9ModuleVersionProperty, value);
        }
        /// <summary>
        /// Nothing in this class sets or clears MediaSelect, and InitializeData leaves it alone.
        /// </summary>
        public static readonly DependencyProperty MediaSelectProperty = DependencyProperty.Register("MediaSelect", typeof(string), typeof(UctlConfigList), new PropertyMetadata(string.Empty));
        public string MediaSelect
        {
            get => (string)GetValue(MediaSelectProperty);
            set => SetValue(MediaSelectProperty, value);
        }
        /// <summary>
        /// StartUpdateList and EndUpdateList are raised as a pair around each refresh, whether it
        /// comes from the media-list methods or from the view model's record-info events.
        /// </summary>
        public event EventHandler StartUpdateList;
        public event EventHandler EndUpdateList;
        /// <summary>
        /// Re-raised for every grid row load, before that row's cells are recorded in rowCells.
        /// </summary>
        public event LoadedDataGridRowHandler LoadedListRow;

        /// <summary>
        /// Row index of the highlighted entry, used both in ConfigInfos and in rowCells; -1 means
        /// nothing is selected. Cell clicks, OnSelectedItemChanged and UctlDataGrid_SelectedClear
        /// write it.
        /// </summary>
        private int selectedIndex = -1;
        private MainPageViewModel MainViewModel;
        private UctlSettingConfigManageViewModel ConfigManageViewModel;
        private TextBlock prevTextBlock;
        private UctlDataGridCell prevCell;

        /// <summary>
        /// Cells of each loaded grid row, in load order. The code indexes this list by RowIndex, so
        /// it relies on rows loading from row 0 upward.
        /// </summary>
        private System.Collections.Generic.List<ReadOnlyCollection<UctlDataGridCell>> rowCells = new System.Collections.Generic.List<ReadOnlyCollection<UctlDataGridCell>>();
        /// <summary>
        /// Lock object taken in OnSelectedItemChanged around reading and comparing selectedIndex.
        /// </summary>
        private object updateViewData = new object();
        private int dataCount;
        /// <summary>
        /// Held in a field because the start handler opens this dialog and the separate end handler
        /// closes it.
        /// </summary>
        private UctlMessageDialogBox mdb;
        public UctlConfigList()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Call this once with both view models before any update or click. Each call adds another
        /// subscription, so calling it twice runs every handler twice.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConfigManageViewModel configManageViewModel)
        {
            MainViewModel = mainViewModel;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            ConfigManageViewModel = configManageViewModel;
            ConfigManageViewModel.StartUpdateRecordDataInfos += MainViewModel_StartUpdateRecordDataInfos;
            ConfigManageViewModel.EndUpdateRecordDataInfos += MainViewModel_EndUpdateRecordDataInfos;
        }

        /// <summary>
        /// メディアリストの更新
        /// </summary>
        /// <returns>処理</returns>
        public async Task UpdateMediaList(StorageDevice SaveDestination)
        {
            // Raising the start event, showing the mask and disabling ListUpdateEnable come first;
            // the matching undo steps run after the load, whether it succeeded or threw.
            OnStartUpdateList();    // 開始通知
            MaskVisibility = Visibility.Visible;
            MainViewModel.ListUpdateEnable = false;
            // This local dialog is separate from the mdb field, so this refresh does not disturb a
            // dialog opened by the record-info handlers.
            UctlMessageDialogBox mdb = new UctlMessageDialogBox();
            mdb.Initialize(MainViewModel);

            // The mask height is forced to 525 before the dialog opens. The record-info path
            // instead fills in MaskHeight only when no height is set.
            Mask.Height = 525;
            // Opens a progress-ring dialog over Mask, with title and message taken from the
            // "SettingFileList" and "Updating" resources.
            mdb.OpenDialogCustom(Mask, ResourceLoader.GetForViewIndependentUse().GetString("SettingFileList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
            // Clears the highlight while rowCells still matches the old rows, before the list is
            // replaced.
            UctlDataGrid_SelectedClear();
            try
            {
                // Loading the media list is left entirely to ConfigFileManage; this control only
                // stores what comes back.
                ObservableCollection<ConfigInfo> infos
                    = await MainViewModel.ConfigFileManage.UpdateMediaList(SaveDestination);
                MediaConfigInfos = infos;
            }
            catch { }
            // If the load throws, the exception is dropped and MediaConfigInfos keeps its previous
            // collection. The dialog still closes, the count is rewritten and ListUpdateEnable
            // comes back on.
            mdb.CloseDialogCustom(Mask);
            MaskVisibility = Visibility.Collapsed;
            // Runs on both paths, so after a failed load this count shows the size of the old
            // list.
            mediaConfigCount.Text = MediaConfigInfos.Count.ToString();
            MainViewModel.ListUpdateEnable = true;
            OnEndUpdateList();  // 終了通知
        }
        /// <summary>
        /// FTP用メディアリストの更新
        /// </summary>
        /// <returns>処理</returns>
        public async Task UpdateFTPMediaList()
        {
            OnStartUpdateList();    // 開始通知
            MaskVisibility = Visibility.Visible;
            // Same bracket as UpdateMediaList: list updates are disabled and the mask is shown
            // until the steps after the try block.
            MainViewModel.ListUpdateEnable = false;
            UctlMessageDialogBox mdb = new UctlMessageDialogBox();
            mdb.Initialize(MainViewModel);

            Mask.Height = 525;
            mdb.OpenDialogCustom(Mask, ResourceLoader.GetForViewIndependentUse().GetString("SettingFileList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
            // Awaiting this short delay hands control back to the UI loop once before the list is
            // built synchronously below.
            await Task.Delay(10);
            // Clears the old highlight and selection before MediaConfigInfos is replaced.
            UctlDataGrid_SelectedClear();

            try
            {
                // Builds one ConfigInfo per FTPEnvDataList entry, each marked FTP = true, so the
                // result has exactly as many items as that list.
                ObservableCollection<ConfigInfo> infos = new ObservableCollection<ConfigInfo>();
                foreach (var item in MainViewModel.FTPEnvDataList)
                {
                    ConfigInfo info = new ConfigInfo();
                    info.FTP = true;
                    // Only entries that exist get a display file name and a created time shown to
                    // the minute. Missing entries get "Not found" as their created text.
                    if (item.Exist)
                    {
                        info.FTPFileName = item.DisplayName;
                        info.Created = DateTimeToString.GetString(item.DateTime, DateTimeToString.DisplayUpTo.Minutes);
                    }
                    else
                    {
                        info.FolderName = "";
                        info.Created = "Not found";
                    }
                    // FolderName and Path are set for every entry whatever Exist holds, so a
                    // missing entry still carries its item name and URL.
                    info.FolderName = item.ItemName;
                    info.Path = item.CurrentURL;
                    infos.Add(info);
                }
                MediaConfigInfos = infos;
                // Unlike UpdateMediaList, the count is written inside the try block. If building
                // the list throws, both the collection and the count keep their old values.
                mediaConfigCount.Text = MediaConfigInfos.Count.ToString();

            }
            catch { }

            // Closes the dialog, hides the mask and re-enables updates whether or not the list was
            // built.
            mdb.CloseDialogCustom(Mask);
            MaskVisibility = Visibility.Collapsed;
            MainViewModel.ListUpdateEnable = true;
            OnEndUpdateList();  // 終了通知
        }

        /// <summary>
        /// Raises StartUpdateList with this control as sender; it does nothing when no handler is
        /// attached.
        /// </summary>
        private void OnStartUpdateList()
        {
            this.StartUpdateList?.Invoke(this, new EventArgs());
        }
        private void OnEndUpdateList()
        {
            this.EndUpdateList?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Clears the panel, records the new item's index, awaits the item's detail read, and fills
        /// the strings only if that item is still the selected one. A null selection stops after
        /// the clear, leaving selectedIndex at -1.
        /// </summary>
        private async void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Clearing first keeps the panel blank while details load, and also when the read
            // fails or the selection is cleared.
            InitializeData();
            if (SelectedItem == null)
            {
                selectedIndex = -1;
                return;
            }
            // The cast happens outside the try block, so SelectedItem must be a ConfigInfo.
            ConfigInfo info = (ConfigInfo)SelectedItem;
            lock (updateViewData)
            {
                // 基本情報取得
                selectedIndex = ConfigInfos.IndexOf(info);
            }
            // A false result leaves every detail field empty.
            if (await info.ReadedDetailedInfo() == false)    // 詳細情報読込
            {
                return;
            }
            try
            {
                // Another selection can happen during the await. Example: the user clicks row 2,
                // then row 5 before row 2's details finish. selectedIndex is now 5, so row 2's
                // continuation sees 5 != 2 and writes nothing.
                lock (updateViewData)
                {
                    if (this.selectedIndex == this.ConfigInfos.IndexOf(info))
                    {
                        FileName = info.Name;                                           // ファイル名
                        Created = info.Created;                                         // 作成日
                        ComputerName = info.ComputerName;                               // 更新者(ユーザー名)
                        // The stored version is shown with a "Ver." prefix, for example "Ver." +
                        // "1.2" gives "Ver.1.2".
                        Version = "Ver." + info.Version;                                // バージョン
                        FileSize = info.GetFileSizeString();                            // ファイルサイズ
                        ControlMode = Enum2TextConverter.GetEnumDescription(info.ControlMode);    // 収録モード
                        RecordMode = info.GetRecordModeString();                        // 収録方法
                        // These three counters read as ON for any value above zero and OFF for
                        // zero or below.
                        PrinterActive = info.PrinterActive > 0 ? "ON" : "OFF";          // サーマルプリンタ
                        SSDActive = info.SSDActive > 0 ? "ON" : "OFF";                  // SSD
                        MemoryActive = info.MemoryActive > 0 ? "ON" : "OFF";            // メモリ
                        // Enum values become display text through
                        // Enum2TextConverter.GetEnumDescription.
                        PrinterSamplingTime = Enum2TextConverter.GetEnumDescription(info.PrinterSamplingTime);  // プリンタ収録間隔
                        PrinterDataType = Enum2TextConverter.GetEnumDescription(info.PrinterDataType);          // プリンタデータ形式
                        SSDSamplingTime
                            = Enum2TextConverter.GetEnumDescription(info.SSDSamplingTime);      // SSD収録間隔
                        SSDDataType
                            = Enum2TextConverter.GetEnumDescription(info.SSDDataType);          // SSDデータ形式
                        MemorySamplingTime
                            = Enum2TextConverter.GetEnumDescription(info.MemorySamplingTime);   // メモリ収録間隔
                        MemoryDataType
                            = Enum2TextConverter.GetEnumDescription(info.MemoryDataType);       // メモリデータ形式
                        IPAddress = info.GetIPAddressString();                                               // IPアドレス
                        WebServerActive = info.WebServerActive ? "ON" : "OFF";                             // Webサーバー機能
                        FTPServerActive = info.FTPServerActive ? "ON" : "OFF";                            // FTPサーバー機能
                        // When ControlMode is RandD (no data transfer), this shows "-" whatever DataTransferActive
                        // holds.
                        DataTransferActive
                            = info.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD
                                ? "-"
                                : (info.DataTransferActive ? "ON" : "OFF");                     // 接続時データ転送
                        AutoDelete = info.AutoDelete ? "ON" : "OFF";                                 // 自動削除
                        // The slot arrays need at least nine entries. If one is shorter, the
                        // exception is swallowed by the catch below and the fields assigned before
                        // the failing index keep their values.
                        Slot1Module = info.SlotModuleName[0];                                // スロット１
                        Slot2Module = info.SlotModuleName[1];                                // スロット２
                        Slot3Module = info.SlotModuleName[2];                                // スロット３
                        Slot4Module = info.SlotModuleName[3];                                // スロット４
                        Slot5Module = info.SlotModuleName[4];                                // スロット５
                        Slot6Module = info.SlotModuleName[5];                                // スロット６
                        Slot7Module = info.SlotModuleName[6];                                // スロット７
                        Slot8Module = info.SlotModuleName[7];                                // スロット８
                        Slot9Module = info.SlotModuleName[8];                                // スロット９
                        Slot1ModuleVersion = info.SlotModuleVersion[0];                      // スロット１バージョン
                        Slot2ModuleVersion = info.SlotModuleVersion[1];                      // スロット２バージョン
                        Slot3ModuleVersion = info.SlotModuleVersion[2];                      // スロット３バージョン
                        Slot4ModuleVersion = info.SlotModuleVersion[3];                      // スロット４バージョン
                        Slot5ModuleVersion = info.SlotModuleVersion[4];                      // スロット５バージョン
                        Slot6ModuleVersion = info.SlotModuleVersion[5];                      // スロット６バージョン
                        Slot7ModuleVersion = info.SlotModuleVersion[6];                      // スロット７バージョン
                        Slot8ModuleVersion = info.SlotModuleVersion[7];                      // スロット８バージョン
                        Slot9ModuleVersion = info.SlotModuleVersion[8];                      // スロット９バージョン
                    }
                }
            }
            catch { }
            info = null;
        }

        /// <summary>
        /// メインモデルプロパティ変更イベント
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">変更プロパティ情報</param>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only two property names are handled; any other change is ignored.
            switch (e.PropertyName)
            {
                // The grid selection is cleared only when SettingOthersPivotSelectedIndexPre
                // equals the file-management pivot index; otherwise the handler returns.
                case nameof(MainViewModel.SettingOthersPivotSelectedIndex):
                    // ファイル管理以外の場合
                    if (MainViewModel.SettingOthersPivotSelectedIndexPre
                        != Constant.SettingOthersPivotIndex_FileManagement)
                    {
                        return;
                    }
                    UctlDataGrid_SelectedClear();
                    break;
                case nameof(MainViewModel.MediaCopyMode):
                    // Entering the Config copy mode drops the media list held by ConfigFileManage.
                    if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config)
                    {
                        // Entering Config copy mode sets ConfigFileManage.MediaConfigInfos to
                        // null. This control's own MediaConfigInfos property is left as it is.
                        MainViewModel.ConfigFileManage.MediaConfigInfos = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// 記録ファイル情報作成開始
        /// </summary>
        /// <param name="sender">開始発生元</param>
        /// <param name="e">開始情報</param>
        private async void MainViewModel_StartUpdateRecordDataInfos(object sender, EventArgs e)
        {
            // The body runs through the control's dispatcher because it touches UI elements and
            // dependency properties, so the view-model event can be raised from any thread.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                OnStartUpdateList();    // 開始通知
                // Setting SelectedItem to null clears the details through its change callback. The
                // direct InitializeData call covers the case where SelectedItem was already null
                // and no callback fires.
                SelectedItem = null;
                InitializeData();
                MaskVisibility = Visibility.Visible;
                // Stored in the mdb field so that MainViewModel_EndUpdateRecordDataInfos can close
                // this same dialog.
                mdb = new UctlMessageDialogBox();
                mdb.Initialize(MainViewModel);
                // NaN means Mask has no explicit size, so the MaskHeight and MaskWidth properties
                // are used. A size that is already set is kept.
                if (double.IsNaN(this.Mask.Height))
                {
                    this.Mask.Height = this.MaskHeight;
                }
                if (double.IsNaN(this.Mask.Width))
                {
                    this.Mask.Width = this.MaskWidth;
                }
                mdb.OpenDialogCustom(Mask, ResourceLoader.GetForViewIndependentUse().GetString("SettingFileList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
            });
        }
        private async void MainViewModel_EndUpdateRecordDataInfos(object sender, EventArgs e)
        {
            // Also runs on the dispatcher. The null-conditional close lets an end event with no
            // matching start still hide the mask and raise EndUpdateList.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                mdb?.CloseDialogCustom(Mask);
                MaskVisibility = Visibility.Collapsed;
                // The count comes from ConfigFileManage.ConfigCount, not from the ConfigInfos
                // bound to this control.
                configCount.Text = MainViewModel.ConfigFileManage.ConfigCount.ToString();
                OnEndUpdateList();  // 終了通知
            });
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            // Listeners get the row before it is recorded here.
            this.LoadedListRow?.Invoke(sender, e);
            // Loading row 0 marks a new fill pass, so the list restarts and rowCells[i] again
            // matches row i. Example: rows 0 to 3 load into indices 0 to 3, and a reload starting
            // at row 0 clears them first. Each row must have at least one cell.
            if (e.Row.Cells[0].RowIndex == 0)
            {
                rowCells.Clear();
            }
            rowCells.Add(e.Row.Cells);
        }
        /// <summary>
        /// 記録日時、ファイルサイズセルの選択
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">セル情報</param>
        private async void UctlDataGrid_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // Selection only reacts outside copy mode (the details panel is shown only then) and on
            // columns 1 and up; clicks in column 0 are ignored.
            if ((MainViewModel.MediaCopyMode != MainPageViewModel.MediaCopyModeEnum.None)
                || (e.Cell.ColumnIndex < 1))
            {
                return;
            }

            // 前回選択所を選択表示に戻す
            for (int columnsNumber = 1; columnsNumber < 1 + 2; columnsNumber++)
            {
                if (selectedIndex != -1 && selectedIndex < rowCells.Count)
                {
                    ((TextBlock)rowCells[selectedIndex][columnsNumber].Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                    ((Panel)rowCells[selectedIndex][columnsNumber]).Background
                        = new SolidColorBrush(Color.FromArgb(0, 41, 151, 195));
                }
            }

            // 選択カラムの色を変更(文字は黒、背景は水色)
            for (int columnsNumber = 1; columnsNumber < 1 + 2; columnsNumber++)
            {
                ((TextBlock)rowCells[e.Cell.RowIndex][columnsNumber].Children[1])
                    .Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                ((Panel)rowCells[e.Cell.RowIndex][columnsNumber]).Background
                    = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
            }
            selectedIndex = e.Cell.RowIndex;
            // Waits, checking every 100 ms, until ConfigInfos has an item at selectedIndex, then
            // sets SelectedItem to it. The field is read on each pass, so a click made during the
            // wait moves the target to the newer row, and the loop keeps waiting as long as the
            // count stays too small.
            while (true)
            {
                if (ConfigInfos.Count <= selectedIndex)
                {
                    await Task.Delay(100);
                    continue;
                }

                SelectedItem = ConfigInfos[selectedIndex];
                break;
            }
        }

        /// <summary>
        /// Restores the colours of the highlighted row, then drops the selection. Restoring has to
        /// come first because it needs the old selectedIndex before it is reset.
        /// </summary>
        private void UctlDataGrid_SelectedClear()
        {
            // 前回選択所を選択表示に戻す
            for (int columnsNumber = 1; columnsNumber < 1 + 2; columnsNumber++)
            {
                if (selectedIndex != -1 && selectedIndex < rowCells.Count)
                {
                    ((TextBlock)rowCells[selectedIndex][columnsNumber].Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                    ((Panel)rowCells[selectedIndex][columnsNumber]).Background
                        = new SolidColorBrush(Color.FromArgb(0, 41, 151, 195));
                }
            }
            // Setting null runs OnSelectedItemChanged, which empties the detail strings, provided
            // the item was not already null.
            SelectedItem = null;
            selectedIndex = -1;
        }

        /// <summary>
        /// Resets every detail-panel string to empty. MediaSelect is not touched, and neither is
        /// anything else outside the detail fields.
        /// </summary>
        private void InitializeData()
        {
            FileName = string.Empty;                // ファイル名
            Created = string.Empty;                // 作成日
            ComputerName = string.Empty;           // 更新者(ユーザー名)
            Version = string.Empty;                // バージョン
            FileSize = string.Empty;               // ファイルサイズ
            ControlMode = string.Empty;            // 収録モード
            RecordMode = string.Empty;             // 収録方法
            PrinterActive = string.Empty;          // サーマルプリンタ
            SSDActive = string.Empty;              // SSD
            MemoryActive = string.Empty;           // メモリ
            PrinterSamplingTime = string.Empty;    // プリンタ収録間隔
            PrinterDataType = string.Empty;        // プリンタデータ形式
            SSDSamplingTime = string.Empty;        // SSD収録間隔
            SSDDataType = string.Empty;            // SSDデータ形式
            MemorySamplingTime = string.Empty;     // メモリ収録間隔
            MemoryDataType = string.Empty;         // メモリデータ形式
            IPAddress = string.Empty;              // IPアドレス
            WebServerActive = string.Empty;        // Webサーバー機能
            FTPServerActive = string.Empty;        // FTPサーバー機能
            DataTransferActive = string.Empty;     // 接続時データ転送
            AutoDelete = string.Empty;             // 自動削除
            Slot1Module = string.Empty;            // スロット１
            Slot2Module = string.Empty;            // スロット２
            Slot3Module = string.Empty;            // スロット３
            Slot4Module = string.Empty;            // スロット４
            Slot5Module = string.Empty;            // スロット５
            Slot6Module = string.Empty;            // スロット６
            Slot7Module = string.Empty;            // スロット７
            Slot8Module = string.Empty;            // スロット８
            Slot9Module = string.Empty;            // スロット９
            Slot1ModuleVersion = string.Empty;     // スロット１バージョン
            Slot2ModuleVersion = string.Empty;     // スロット２バージョン
            Slot3ModuleVersion = string.Empty;     // スロット３バージョン
            Slot4ModuleVersion = string.Empty;     // スロット４バージョン
            Slot5ModuleVersion = string.Empty;     // スロット５バージョン
            Slot6ModuleVersion = string.Empty;     // スロット６バージョン
            Slot7ModuleVersion = string.Empty;     // スロット７バージョン
            Slot8ModuleVersion = string.Empty;     // スロット８バージョン
            Slot9ModuleVersion = string.Empty;     // スロット９バージョン
        }
    }
}
