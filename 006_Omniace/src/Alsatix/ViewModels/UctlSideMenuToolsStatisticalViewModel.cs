/*
 * Drives a side-menu panel that configures and launches an interval statistical calculation over
 * replayed recording data. The selections (range, channels, operation items, area and standard
 * deviation types) are held in a StatisticalCalculation instance, and its state is mirrored into
 * bindable properties. Initialize must run first: it creates that calculation object, stores the
 * main view model and dispatcher, and subscribes to the change events that keep panel visibility,
 * enabled states and check boxes in step. User actions either write flags into
 * Manager.OperationItems or start Manager.Execute. Manager's Status, progress and OperationItems
 * notifications come back through Manager_PropertyChanged, which updates the check boxes and
 * opens, updates or closes dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Omniace.Converters;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Mvvm;
using static Omniace.Models.RA3100Event;
using static Omniace.Models.StatisticalCalculation;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.ViewModels
{
    public class UctlSideMenuToolsStatisticalViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        #region data
        /// <summary>
        /// Set by Initialize. It supplies the recording state (record type, display state, folder,
        /// measure state) read by the enable and visibility checks, and owns the device event used
        /// for the jog dial subscriptions.
        /// </summary>
        private MainPageViewModel MainViewModel;
        private CoreDispatcher Dispatcher;
        /// <summary>
        /// Public so views can bind to it. It holds the calculation settings this view model reads
        /// and writes, and each Initialize call creates a new one.
        /// </summary>
        public StatisticalCalculation Manager;

        /// <summary>
        /// A single progress dialog reused across runs. Manager_PropertyChanged opens it on Doing,
        /// closes it on each finishing status, and forwards progress values to it.
        /// </summary>
        private UctlStopDialogBox DialogBox = new UctlStopDialogBox();

        #endregion

        #region Property

        Visibility _PanelVisibility = Visibility.Collapsed;
        public Visibility PanelVisibility
        {
            get { return _PanelVisibility; }
            set { SetProperty(ref _PanelVisibility, value); }
        }

        /// <summary>
        /// Wraps a range value for list binding; DisplayText is looked up from the enum's
        /// description each time it is read.
        /// </summary>
        public class RangeItem
        {
            public RangeEnum Enum { get; set; }
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(Enum); }
        }

        public class ChannelItem
        {
            public ChannelEnum Enum { get; set; }
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(Enum); }
        }

        /// <summary>
        /// Fixed choices for the range selector, shown in this order.
        /// </summary>
        public List<RangeItem> RangeItems { get; set; } = new List<RangeItem>()
        {
            new RangeItem(){Enum = RangeEnum.BetweenCursors},
            new RangeItem(){Enum = RangeEnum.Whole},
            new RangeItem(){Enum = RangeEnum.TriggerPointCriteria}
        };

        public List<ChannelItem> ChannelItems { get; set; } = new List<ChannelItem>()
        {
            new ChannelItem(){Enum = ChannelEnum.ALL},
            new ChannelItem(){Enum = ChannelEnum.CUSTOM}
        };



        /// <summary>
        /// True only when the range is TriggerPointCriteria and the record type is Memory; written
        /// by UpdateEnabled.
        /// </summary>
        bool _TriggerPointCriteriaEnabled;
        public bool TriggerPointCriteriaEnabled
        {
            get => _TriggerPointCriteriaEnabled;
            set => SetProperty(ref _TriggerPointCriteriaEnabled, value);
        }

        private SolidColorBrush _TriggerPointCriteriaTextColor = Constant.DisableColor;
        public SolidColorBrush TriggerPointCriteriaTextColor
        {
            get { return _TriggerPointCriteriaTextColor; }
            set { SetProperty(ref _TriggerPointCriteriaTextColor, value); }
        }

        /// <summary>
        /// True only while the channel choice is CUSTOM, so the custom-channel picker is reachable
        /// only in that mode.
        /// </summary>
        bool _ChannelBtnEnabled;
        public bool ChannelBtnEnabled
        {
            get { return _ChannelBtnEnabled; }
            set { SetProperty(ref _ChannelBtnEnabled, value); }
        }

        /// <summary>
        /// Each of these check flags mirrors one bit of Manager.OperationItems and is rewritten by
        /// UpdateOperationItems from the manager's flags.
        /// </summary>
        bool _MaxChecked;
        public bool MaxChecked
        {
            get { return _MaxChecked; }
            set { SetProperty(ref _MaxChecked, value); }
        }

        bool _MinChecked;
        public bool MinChecked
        {
            get { return _MinChecked; }
            set { SetProperty(ref _MinChecked, value); }
        }

        bool _PPChecked;
        public bool PPChecked
        {
            get { return _PPChecked; }
            set { SetProperty(ref _PPChecked, value); }
        }

        bool _AverageChecked;
        public bool AverageChecked
        {
            get { return _AverageChecked; }
            set { SetProperty(ref _AverageChecked, value); }
        }

        bool _RMSChecked;
        public bool RMSChecked
        {
            get { return _RMSChecked; }
            set { SetProperty(ref _RMSChecked, value); }
        }

        bool _RiseFallChecked;
        public bool RiseFallChecked
        {
            get { return _RiseFallChecked; }
            set { SetProperty(ref _RiseFallChecked, value); }
        }

        bool _AreaChecked;
        public bool AreaChecked
        {
            get { return _AreaChecked; }
            set { SetProperty(ref _AreaChecked, value); }
        }

        /// <summary>
        /// Selects which area variant the Area flag uses. It changes through the selection list,
        /// the jog dial, or the flag read-back in UpdateOperationItems.
        /// </summary>
        AreaTypeEnum _AreaType;
        public AreaTypeEnum AreaType
        {
            get { return _AreaType; }
            set { SetProperty(ref _AreaType, value); }
        }

        /// <summary>
        /// 以矩形來顯示框線，這樣才能讓框線有一定粗細。
        /// </summary>
        private SolidColorBrush _AreaTypeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush AreaTypeBorderBrush
        {
            get => _AreaTypeBorderBrush;
            set => SetProperty(ref _AreaTypeBorderBrush, value);
        }

        bool _SDChecked;
        public bool SDChecked
        {
            get { return _SDChecked; }
            set { SetProperty(ref _SDChecked, value); }
        }

        /// <summary>
        /// Selects which standard deviation variant the SD flag uses. It is set the same ways as
        /// AreaType.
        /// </summary>
        SDTypeEnum _SDType;
        public SDTypeEnum SDType
        {
            get { return _SDType; }
            set { SetProperty(ref _SDType, value); }
        }

        /// <summary>
        /// 以矩形來顯示框線，這樣才能讓框線有一定粗細。
        /// </summary>
        private SolidColorBrush _SDTypeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SDTypeBorderBrush
        {
            get => _SDTypeBorderBrush;
            set => SetProperty(ref _SDTypeBorderBrush, value);
        }

        /// <summary>
        /// Computed by UpdateExecuteIsEnable and forced to false at the start of each run.
        /// </summary>
        bool _ExecuteIsEnabled;
        public bool ExecuteIsEnabled
        {
            get { return _ExecuteIsEnabled; }
            set { SetProperty(ref _ExecuteIsEnabled, value); }
        }

        #endregion Property

        #region Event

        /// <summary>
        /// Opens the channel picker seeded with the current custom channels. Manager.CustomChannels
        /// is replaced only when the dialog returns OK; any other result keeps the previous set,
        /// and the using block disposes the picker either way.
        /// </summary>
        public async void ChButton_Click(object sender, RoutedEventArgs e)
        {
            using (var ctl = new UctlChMultiSelect(MainViewModel, Manager.CustomChannels))
            {
                if (await ctl.ShowDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelSetting")) == UctlDialogBox.DialogResult.OK)
                {
                    Manager.CustomChannels = ctl.GetSelectedChs();
                }
            }
        }

        /// <summary>
        /// Flips one operation flag in Manager.OperationItems, using the check state from before
        /// the toggle: an unchecked item has its flag set and a checked one has it cleared. For
        /// example, with MaxChecked false, "Max" ORs in the Max flag. Unknown parameter strings do
        /// nothing. The check properties are not written here; UpdateOperationItems refreshes them
        /// when Manager reports an OperationItems change.
        /// </summary>
        public void ChangeOperationItem(string parameter)
        {
            switch (parameter)
            {
                case "Max":
                    if (!MaxChecked)
                        Manager.OperationItems |= OperationItemEnum.Max;
                    else
                        Manager.OperationItems &= ~OperationItemEnum.Max;
                    break;
                case "Min":
                    if (!MinChecked)
                        Manager.OperationItems |= OperationItemEnum.Min;
                    else
                        Manager.OperationItems &= ~OperationItemEnum.Min;
                    break;
                case "PP":
                    if (!PPChecked)
                        Manager.OperationItems |= OperationItemEnum.PP;
                    else
                        Manager.OperationItems &= ~OperationItemEnum.PP;
                    break;
                case "Average":
                    if (!AverageChecked)
                        Manager.OperationItems |= OperationItemEnum.Average;
                    else
                        Manager.OperationItems &= ~OperationItemEnum.Average;
                    break;
                case "RMS":
                    if (!RMSChecked)
                        Manager.OperationItems |= OperationItemEnum.RMS;
                    else
                        Manager.OperationItems &= ~OperationItemEnum.RMS;
                    break;
                case "RiseFall":
                    if (!RiseFallChecked)
                        Manager.OperationItems |= OperationItemEnum.RiseFall;
                    else
                        Manager.OperationItems &= ~OperationItemEnum.RiseFall;
                    break;
                // Area and SD are not added as plain flags; Manager.UpdateArea and
                // Manager.UpdateSD apply the currently selected type. Clearing removes the whole
                // AreaAll flag or both SD flags (SDn, SDn1).
                case "Area":
                    if (!AreaChecked)
                        Manager.UpdateArea(AreaType);
                    else
                        Manager.OperationItems &= ~OperationItemEnum.AreaAll;
                    break;
                case "SD":
                    if (!SDChecked)
                        Manager.UpdateSD(SDType);
                    else
                        Manager.OperationItems &= ~(OperationItemEnum.SDn | OperationItemEnum.SDn1);
                    break;
            }
        }

        #region AreaType
        /// <summary>
        /// Subscribes to jog dial rotation so turning the dial steps AreaType, and shows the focus
        /// border. The matching unsubscribe happens in AreaType_LostFocus.
        /// </summary>
        public void AreaTypeButton_Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(AreaType_JogdialRotationChanged);
            AreaTypeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens a list of AreaTypeEnum entries with the current value preselected. On OK, the
        /// chosen index is cast back to the enum and passed to Manager.UpdateArea so the stored
        /// area flag uses the new type.
        /// </summary>
        public async void AreaType_RightTapped(object sender, RoutedEventArgs e)
        {
            using (var ctl = new UctlChSettingSelectItem(MainViewModel))
            {
                var result = await ctl.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Area_"), typeof(AreaTypeEnum), (int)AreaType);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    AreaType = (AreaTypeEnum)result.SelectIndex;
                    Manager.UpdateArea(AreaType);
                }
            }
        }

        /// <summary>
        /// Removes the jog dial handler added on click, so rotation stops changing AreaType once
        /// focus leaves, and restores the normal border.
        /// </summary>
        public void AreaType_LostFocus(object sender, RoutedEventArgs e)
        {
            MainViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(AreaType_JogdialRotationChanged);
            AreaTypeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// The hover color applies only when the border is not showing focus, so pointer movement
        /// never overwrites the focus highlight; PointerExited uses the same guard.
        /// </summary>
        public void AreaType_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (AreaTypeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AreaTypeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void AreaType_PointerExited(object sender, RoutedEventArgs e)
        {
            if (AreaTypeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AreaTypeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// The update is queued on the dispatcher from Initialize so the bound AreaType changes
        /// there. The stepped value is clamped to 0..2: with AreaType at 1, a Delta of 3 gives 4,
        /// clamped to 2, and a Delta of -5 gives -4, clamped to 0. Manager.UpdateArea is called
        /// even when clamping leaves the value unchanged.
        /// </summary>
        private async void AreaType_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int newValue = (int)AreaType + e.Delta;
                if(newValue < 0)
                {
                    newValue = 0;
                }
                else if(newValue >= 2)
                {
                    newValue = 2;
                }
                AreaType = (AreaTypeEnum)newValue;
                Manager.UpdateArea(AreaType);
            });
        }
        #endregion AreaType

        #region SDType
        /// <summary>
        /// Standard deviation counterpart of AreaTypeButton_Click: it subscribes to the jog dial
        /// and shows the focus border, and SDType_LostFocus undoes both.
        /// </summary>
        public void SDTypeButton_Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(SDType_JogdialRotationChanged);
            SDTypeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens a list of SDTypeEnum entries with the current value preselected. On OK, the chosen
        /// index becomes SDType and is passed to Manager.UpdateSD.
        /// </summary>
        public async void SDType_RightTapped(object sender, RoutedEventArgs e)
        {
            using (var ctl = new UctlChSettingSelectItem(MainViewModel))
            {
                var result = await ctl.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("StandardDeviation__"), typeof(SDTypeEnum), (int)SDType);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SDType = (SDTypeEnum)result.SelectIndex;
                    Manager.UpdateSD(SDType);
                }
            }
        }

        public void SDType_LostFocus(object sender, RoutedEventArgs e)
        {
            MainViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(SDType_JogdialRotationChanged);
            SDTypeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Same guard as the area border: hover coloring never replaces the focus border.
        /// </summary>
        public void SDType_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (SDTypeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SDTypeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void SDType_PointerExited(object sender, RoutedEventArgs e)
        {
            if (SDTypeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SDTypeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Steps SDType the same way as the area handler, but clamps to 0..1. With SDType at 0, a
        /// Delta of 2 gives 2, clamped to 1, and a Delta of -1 gives -1, clamped to 0.
        /// </summary>
        private async void SDType_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int newValue = (int)SDType + e.Delta;
                if (newValue < 0)
                {
                    newValue = 0;
                }
                else if (newValue >= 1)
                {
                    newValue = 1;
                }
                SDType = (SDTypeEnum)newValue;
                Manager.UpdateSD(SDType);
            });
        }
        #endregion SDType
        /// <summary>
        /// Disables Execute for the duration of the run. It then tests three blocking conditions in
        /// order, and the first one that holds shows a message dialog and returns. If none holds,
        /// it awaits Manager.Execute.
        /// </summary>
        public async void ButtonExecute_Click()
        {
            try
            {
                ExecuteIsEnabled = false;
                //判斷檔案是否存在
                if (MainViewModel.MainControl.RA3100ForSaisei.GetSampleCount(MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo) == 0 || Manager.AllChannels.Count == 0)
                {
                    // A run ends here with a NoData message when the selected record type and
                    // memory block have zero samples, or when Manager lists no channels.
                    using (UctlDialogBox ctl = new UctlDialogBox(MainViewModel))
                    {
                        await ctl.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("IntervalStatisticalCalculation__"), ResourceLoader.GetForViewIndependentUse().GetString("NoData"), UctlDialogBox.Buttons.OK, false);
                    }
                    return;
                }

                //不能執行PP
                else if (MainViewModel.InputDataType == DataType.PP)
                {
                    // PP input data is refused here before any calculation starts.
                    // UpdateExecuteIsEnable, which runs on InputDataType changes, does not test
                    // the input type itself.
                    using (UctlDialogBox ctl = new UctlDialogBox(MainViewModel))
                    {
                        await ctl.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("IntervalStatisticalCalculation__"), ResourceLoader.GetForViewIndependentUse().GetString("StatisticalCalculationNotAbailableWhenPP"), UctlDialogBox.Buttons.OK, false);
                    }
                    return;
                }

                //若是紀錄模式且指定Range為"Please refer To Trigger"時，資料必須為Memory模式下Trigger那一筆
                else if (MainViewModel.SelectedRecordType != RecordType.Memory && Manager.Range == RangeEnum.TriggerPointCriteria)
                {
                    // The trigger-referenced range is refused for non-Memory record types. This is
                    // the same pairing UpdateEnabled uses to enable the trigger option.
                    using (UctlDialogBox ctl = new UctlDialogBox(MainViewModel))
                    {
                        await ctl.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("IntervalStatisticalCalculation__"), ResourceLoader.GetForViewIndependentUse().GetString("RefToTriggerOnlyMemoryRecord"), UctlDialogBox.Buttons.OK, false);
                    }
                    return;
                }
                // Reached only when all three checks pass. Progress and completion are then
                // handled by Manager_PropertyChanged through Status notifications.
                await Manager.Execute();
            }
            finally
            {
                // Runs on every path, including early returns and exceptions, so ExecuteIsEnabled
                // is re-derived from current conditions rather than left false.
                UpdateExecuteIsEnable();
            }
        }
        #endregion Event

        /// <summary>
        /// No setup happens here. Initialize must be called before the handlers are used, since
        /// most of them dereference MainViewModel, Manager or Dispatcher.
        /// </summary>
        public UctlSideMenuToolsStatisticalViewModel()
        {

        }

        #region Initialize and Finalize
        /// <summary>
        /// Creates the calculation first, so the subscriptions and UpdateOperationItems below have
        /// a Manager to read.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            Manager = new StatisticalCalculation(viewModel);

            MainViewModel = viewModel;
            Dispatcher = dispatcher;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.ComRACentral.UIFParameterChanged += ComRACentral_UIFParameterChanged;
            MainViewModel.MainControl.RA3100ForSaisei.SaiseiLoaded += RA3100ForSaisei_SaiseiLoaded;

            Manager.PropertyChanged += Manager_PropertyChanged;

            // The shared progress dialog receives the main view model before
            // Manager_PropertyChanged can show it.
            DialogBox.Initialize(MainViewModel);

            // Seeds the check boxes and the area and SD types from the flags the new Manager
            // starts with.
            UpdateOperationItems();
        }

        #endregion Initialize and Finalize

        #region Private Function
        /// <summary>
        /// Rebuilds every check property from Manager.OperationItems. When several variant flags
        /// are set, Plus takes precedence over Minus and Minus over All for the area type, and N1
        /// takes precedence over N for SD. When no flag of a group is set, the type keeps its
        /// previous value, so re-checking that item reuses it. Example: flags with both SDn and
        /// SDn1 set give SDChecked true and SDType N1.
        /// </summary>
        private void UpdateOperationItems()
        {
            MaxChecked = (Manager.OperationItems & OperationItemEnum.Max) == OperationItemEnum.Max;
            MinChecked = (Manager.OperationItems & OperationItemEnum.Min) == OperationItemEnum.Min;
            PPChecked = (Manager.OperationItems & OperationItemEnum.PP) == OperationItemEnum.PP;
            AverageChecked = (Manager.OperationItems & OperationItemEnum.Average) == OperationItemEnum.Average;
            RMSChecked = (Manager.OperationItems & OperationItemEnum.RMS) == OperationItemEnum.RMS;
            RiseFallChecked = (Manager.OperationItems & OperationItemEnum.RiseFall) == OperationItemEnum.RiseFall;

            var areaAll = (Manager.OperationItems & OperationItemEnum.AreaAll) == OperationItemEnum.AreaAll;
            var areaPlus = (Manager.OperationItems & OperationItemEnum.AreaPlus) == OperationItemEnum.AreaPlus;
            var areaMinus = (Manager.OperationItems & OperationItemEnum.AreaMinus) == OperationItemEnum.AreaMinus;
            AreaChecked = areaAll || areaPlus || areaMinus;
            if (areaPlus)
                AreaType = AreaTypeEnum.Plus;
            else if (areaMinus)
                AreaType = AreaTypeEnum.Minus;
            else if (areaAll)
                AreaType = AreaTypeEnum.All;

            var SDn = (Manager.OperationItems & OperationItemEnum.SDn) == OperationItemEnum.SDn;
            var SDn1 = (Manager.OperationItems & OperationItemEnum.SDn1) == OperationItemEnum.SDn1;
            SDChecked = SDn || SDn1;
            if (SDn1)
                SDType = SDTypeEnum.N1;
            else if (SDn)
                SDType = SDTypeEnum.N;
        }

        /// <summary>
        /// Shows the panel only in the Replay display state with a folder name other than empty;
        /// every other display state collapses it.
        /// </summary>
        private void UpdatePanelVisibility()
        {
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (MainViewModel.RecDataSelectedFolderName == string.Empty)
                {
                    PanelVisibility = Visibility.Collapsed;
                }
                else
                {
                    PanelVisibility = Visibility.Visible;
                }
            }
            else
            {
                PanelVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Recomputed when the range, the channel choice or the record type changes. The trigger
        /// label color follows the same flag as the trigger option.
        /// </summary>
        private void UpdateEnabled()
        {
            TriggerPointCriteriaEnabled = Manager.Range == RangeEnum.TriggerPointCriteria && MainViewModel.SelectedRecordType == RecordType.Memory;
            TriggerPointCriteriaTextColor = TriggerPointCriteriaEnabled ? Constant.ActiveTextColor : Constant.DisableColor;

            ChannelBtnEnabled = Manager.ChannelSelectItem == ChannelEnum.CUSTOM;
        }

        /// <summary>
        /// A guard chain: Execute is enabled only in Replay, with a non-empty folder name,
        /// YtBtnChecked true, the measure state at Stop and at least one operation flag set. The
        /// first failing condition sets false and returns.
        /// </summary>
        private void UpdateExecuteIsEnable()
        {
            if (MainViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                ExecuteIsEnabled = false;
                return;
            }

            if (MainViewModel.RecDataSelectedFolderName == null ||
                MainViewModel.RecDataSelectedFolderName == string.Empty)
            {
                ExecuteIsEnabled = false;
                return;
            }

            if (MainViewModel.YtBtnChecked == false)
            {
                ExecuteIsEnabled = false;
                return;
            }

            if (MainViewModel.MeasureState != MeasureStateEnum.Stop)
            {
                ExecuteIsEnabled = false;
                return;
            }

            // Zero means no operation flag of any kind is selected, so there would be nothing to
            // compute.
            if (Manager.OperationItems == 0)
            {
                ExecuteIsEnabled = false;
                return;
            }

            ExecuteIsEnabled = true;
        }

        #endregion Private Function

        #region Event Handler
        /// <summary>
        /// Dispatches on property name strings, which must match MainViewModel's names exactly; any
        /// other name is ignored. View toggles, the folder and the display state affect both
        /// visibility and Execute, and the record type also affects the trigger option.
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "FftBtnChecked":
                case "XyBaseBtnChecked":
                case "YtBtnChecked":
                case "RecDataSelectedFolderName":
                case "GUIDisplayState":
                    UpdatePanelVisibility();
                    UpdateExecuteIsEnable();
                    break;

                case "InputDataType":
                    UpdateExecuteIsEnable();
                    break;

                case "MeasureState":
                    UpdateExecuteIsEnable();
                    break;
                case "SelectedRecordType":
                    UpdateEnabled();
                    UpdateExecuteIsEnable();
                    break;
            }
        }

        /// <summary>
        /// Queues the refresh on the dispatcher from Initialize, so ExecuteIsEnabled is set there.
        /// </summary>
        private async void ComRACentral_UIFParameterChanged(object sender, EventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, RefreshExecuteIsEnable);
        }

        private void RefreshExecuteIsEnable()
        {
            UpdateExecuteIsEnable();
        }

        /// <summary>
        /// Only visibility is refreshed here; Execute enablement is recomputed by the other
        /// notifications.
        /// </summary>
        private void RA3100ForSaisei_SaiseiLoaded(object sender, EventArgs e)
        {
            UpdatePanelVisibility();
        }

        /// <summary>
        /// Range changes affect both the trigger option and Execute. OperationItems changes resync
        /// the check boxes after ChangeOperationItem or the type handlers alter the flags.
        /// </summary>
        private async void Manager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Range":
                    UpdateEnabled();
                    UpdateExecuteIsEnable();
                    break;
                case "ChannelSelectItem":
                    UpdateEnabled();
                    break;
                case "OperationItems":
                    UpdateOperationItems();
                    UpdateExecuteIsEnable();
                    break;

                case "Status":
                    // Doing shows the shared progress dialog with a Cancel button. The await
                    // completes when that dialog returns, and only a Cancel result sets
                    // Manager.StopFlag. Each end status (Done, Done_Err, Stop, StopByRecord)
                    // closes the progress dialog first.
                    switch (Manager.Status)
                    {
                        case StatisticalCalculationStatusEnum.Doing:
                            if (await DialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("IntervalStatisticalCalculation__"), ResourceLoader.GetForViewIndependentUse().GetString("Processing") + "...", UctlStopDialogBox.Buttons.Cancel, false, false) == UctlDialogBox.DialogResult.Cancel)
                            {
                                Manager.StopFlag = true;
                            }
                            break;

                        case StatisticalCalculationStatusEnum.Done:
                            DialogBox.CloseDialog();
                            // On success, a result dialog is created and shown with the main view
                            // model and Manager.
                            UctlStatisticalColculationDialog ctl = new UctlStatisticalColculationDialog();
                            ctl.ShowDialog(MainViewModel, Manager);
                            break;
                        case StatisticalCalculationStatusEnum.Done_Err:
                            DialogBox.CloseDialog();
                            // An error result shows a single OK message after the progress dialog
                            // closes.
                            using (UctlDialogBox udb = new UctlDialogBox(MainViewModel))
                            {
                                await udb.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("IntervalStatisticalCalculation__"), ResourceLoader.GetForViewIndependentUse().GetString("ErrorOccurred"), UctlDialogBox.Buttons.OK, false);
                            }
                            break;
                        case StatisticalCalculationStatusEnum.Stop:
                            DialogBox.CloseDialog();
                            break;
                        case StatisticalCalculationStatusEnum.StopByRecord:
                            DialogBox.CloseDialog();
                            break;
                    }
                    break;
                case "ProgressValueMax":
                    // The progress minimum is fixed at 0; the maximum and the current value are
                    // forwarded as Manager reports them.
                    DialogBox.SetProgressMaxMin(Manager.ProgressValueMax, 0);
                    break;
                case "ProgressValue":
                    DialogBox.SetProgressValue(Manager.ProgressValue);
                    break;
            }
        }
        #endregion Event Handler
    }
}
