/*
 * Drives the search side panel in replay. It builds channel choices from the loaded record's
 * slots, shows the inputs each search mode needs, turns stored threshold AD counts into displayed
 * values and limits, and decides when Execute and Redisplay are enabled. Initialize must run
 * first, since every method reads the main view model and dispatcher it stores. Afterwards the
 * class reacts to property-changed events from the main view model, the search parameters, the
 * search result and each channel, and to the record-data update event. Threshold edits flow back
 * as AD counts in the search parameters, whose change events refresh the displayed thresholds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Collections.ObjectModel;
using System.Numerics;
using Windows.ApplicationModel.Resources;
using Omniace.Models;
using Omniace.Modules;
using Omniace.Converters;
using static Omniace.Models.RA3100Event;
using static Omniace.Models.Search;
using Omniace.UserControls;
using static Omniace.ViewModels.UctlSideMenuToolsSearchViewModel;

namespace Omniace.ViewModels
{
    /// <summary>
    /// View model based on Prism's ViewModelBase. Every bindable setter goes through SetProperty,
    /// which stores the value and raises PropertyChanged only when the value actually changes, so
    /// assigning the same value again is silent.
    /// </summary>
    public class UctlSideMenuToolsSearchViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// One progress dialog reused for every search run. It is initialized with the main view
        /// model in Initialize, then opened, updated and closed from Result_PropertyChanged as the
        /// search status moves.
        /// </summary>
        private UctlStopDialogBox DialogBox = new UctlStopDialogBox();
        /// <summary>
        /// Set once in Initialize; nearly every member dereferences it, so calling a handler or
        /// click method before Initialize would throw NullReferenceException.
        /// </summary>
        private MainPageViewModel MainViewModel;
        /// <summary>
        /// Dispatcher on which the jogdial handlers queue their parameter writes; stored by
        /// Initialize.
        /// </summary>
        private CoreDispatcher Dispatcher;

        //Ver.1.6
        public ObservableCollection<ChannelItem> AllChannelItems = new ObservableCollection<ChannelItem>();
        /// <summary>
        /// Channel lists for the combo boxes, all rebuilt by ChannelItemsUpdate. The all-channel
        /// list holds only the ALL or --- entry, this list holds the non-logic channels, and the
        /// logic list holds channels of the logic channel type. Each list always ends up with at
        /// least one entry.
        /// </summary>
        public ObservableCollection<ChannelItem> AnalogModuleChannelItems = new ObservableCollection<ChannelItem>();
        public ObservableCollection<ChannelItem> LogicModuleChannelItems = new ObservableCollection<ChannelItem>();
        /// <summary>
        /// Sentinel shown as --- when no record folder is chosen or a list has no channels. It has
        /// SlotNo -1 and no Ch, and CheckExecuteIsEnable treats a selection with ChText --- as no
        /// channel.
        /// </summary>
        private ChannelItem OffChannelItem = new ChannelItem { ChText = "---", SlotNo = -1 };
        /// <summary>
        /// Single entry of the all-channel list when at least one analog channel exists; like the
        /// --- item it carries SlotNo -1 and no Ch.
        /// </summary>
        private ChannelItem AllChannelItem = new ChannelItem { ChText = "ALL", SlotNo = -1 };
        /// <summary>
        /// Analog selection captured while no record folder is selected. Once a record is loaded,
        /// ChannelItemsUpdate looks for the channel with the same slot, number and type to restore
        /// the choice, and decides whether the thresholds must be reset.
        /// </summary>
        private ChannelItem TempAnalogChannelItem;
        /// <summary>
        /// Logic selection captured at the same moment; it is restored by slot and channel number
        /// only.
        /// </summary>
        private ChannelItem TempLogicChannelItem;

        //Combo Items
        public List<CursorInterlockingItem> CursorInterlockingItems { get; set; } = new List<CursorInterlockingItem>() {
            new CursorInterlockingItem (){ Enum = SearchParameters.CursorInterlockingEnum.OFF},
            new CursorInterlockingItem (){ Enum = SearchParameters.CursorInterlockingEnum.A},
            new CursorInterlockingItem (){ Enum = SearchParameters.CursorInterlockingEnum.B}
        };
        public List<SearchAreaItem> SearchAreaItems { get; set; } = new List<SearchAreaItem>() {
            new SearchAreaItem (){ Enum = SearchParameters.SearchAreaEnum.All},
            new SearchAreaItem (){ Enum = SearchParameters.SearchAreaEnum.Cursor}
        };
        /// <summary>
        /// SearchModeSelectIndex is compared against the (int) values of this enum throughout the
        /// class. If the combo box binds its selected index to that property, the items must stay
        /// in the enum's numeric order.
        /// </summary>
        public List<SearchModeItem> SearchModeItems { get; set; } = new List<SearchModeItem>() {
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.MinMax},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Max},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Min},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Maximum},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Minimum},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Up},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Down},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.WinIn},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.WinOut},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.OR},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.AND},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Trigger},
            new SearchModeItem (){ Enum = SearchParameters.SearchModeEnum.Mark}
        };
        /// <summary>
        /// Filter choices, offered only when PanelUpdate shows the filter panel for the current
        /// mode.
        /// </summary>
        public List<SearchFilterItem> SearchFilterItems { get; set; } = new List<SearchFilterItem>() {
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.OFF},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample10},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample20},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample50},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample100},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample200},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample500},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample1000},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample2000},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample5000},
            new SearchFilterItem (){ Enum = SearchParameters.SearchFilterEnum.Sample10000}
        };

        //Control Visibility
        private Visibility _PanelVisibility = Visibility.Collapsed;

        /// <summary>
        /// Panel visibilities start as Visible, but Initialize calls PanelUpdate, which collapses
        /// them all and re-shows only those the current mode uses.
        /// </summary>
        private Visibility _SearchMaxNumberVisibility=Visibility.Visible;
        private Visibility _SearchMaxNumberOnlyOneVisibility=Visibility.Visible;
        private Visibility _AllSearchVisibility=Visibility.Visible;
        private Visibility _AnalogModuleSearchVisibility=Visibility.Visible;
        private Visibility _LogicModuleSearchVisibility=Visibility.Visible;
        private Visibility _ChOFFSearchVisibility=Visibility.Visible;
        private Visibility _SearchFilterVisibility=Visibility.Visible;
        private Visibility _SearchHysteresisVisibility=Visibility.Visible;
        private Visibility _SearchThresholdVisibility=Visibility.Visible;
        private Visibility _SearchHLThresholdVisibility=Visibility.Visible;
        private Visibility _SearchBitPatternVisibility=Visibility.Visible;

        //button
        private bool _RedisplayIsEnabled = false;
        /// <summary>
        /// Both buttons start disabled. CheckRedisplayIsEnable and CheckExecuteIsEnable recompute
        /// them whenever the display state, record, measurement state or search status changes.
        /// </summary>
        private bool _ExecuteIsEnabled = false;

        //searchMax
        private int _SearchMaxNumber;

        //Threshold
        private string _ThresholdUnitText;
        /// <summary>
        /// Displayed thresholds in engineering units, each with its allowed range. ThresholdUpdate
        /// derives all of them from AD counts held in the search parameters, so writing these
        /// fields alone does not change what the search uses.
        /// </summary>
        private double _Threshold = 0;
        private double _ThresholdMax = 0;
        private double _ThresholdMin = 0;
        private double _UpperThreshold = 0;
        private double _UpperThresholdMax = 0;
        private double _UpperThresholdMin = 0;
        private double _LowerThreshold = 0;
        private double _LowerThresholdMax = 0;
        private double _LowerThresholdMin = 0;
        public Visibility PanelVisibility
        {
            set { SetProperty(ref _PanelVisibility, value); }
            get { return _PanelVisibility; }
        }

        public Visibility SearchMaxNumberVisibility
        {
            set { SetProperty(ref _SearchMaxNumberVisibility, value); }
            get { return _SearchMaxNumberVisibility; }
        }
        public Visibility SearchMaxNumberOnlyOneVisibility
        {
            set { SetProperty(ref _SearchMaxNumberOnlyOneVisibility, value); }
            get { return _SearchMaxNumberOnlyOneVisibility; }
        }
        public Visibility AllSearchVisibility
        {
            set { SetProperty(ref _AllSearchVisibility, value); }
            get { return _AllSearchVisibility; }
        }
        public Visibility AnalogModuleSearchVisibility
        {
            set { SetProperty(ref _AnalogModuleSearchVisibility, value); }
            get { return _AnalogModuleSearchVisibility; }
        }
        public Visibility LogicModuleSearchVisibility
        {
            set { SetProperty(ref _LogicModuleSearchVisibility, value); }
            get { return _LogicModuleSearchVisibility; }
        }
        public Visibility ChOFFSearchVisibility
        {
            set { SetProperty(ref _ChOFFSearchVisibility, value); }
            get { return _ChOFFSearchVisibility; }
        }
        public Visibility SearchFilterVisibility
        {
            set { SetProperty(ref _SearchFilterVisibility, value); }
            get { return _SearchFilterVisibility; }
        }
        public Visibility SearchHysteresisVisibility
        {
            set { SetProperty(ref _SearchHysteresisVisibility, value); }
            get { return _SearchHysteresisVisibility; }
        }

        public Visibility SearchThresholdVisibility
        {
            set { SetProperty(ref _SearchThresholdVisibility, value); }
            get { return _SearchThresholdVisibility; }
        }
        public Visibility SearchHLThresholdVisibility
        {
            set { SetProperty(ref _SearchHLThresholdVisibility, value); }
            get { return _SearchHLThresholdVisibility; }
        }
        public Visibility SearchBitPatternVisibility
        {
            set { SetProperty(ref _SearchBitPatternVisibility, value); }
            get { return _SearchBitPatternVisibility; }
        }

        public bool RedisplayIsEnabled
        {
            set { SetProperty(ref _RedisplayIsEnabled, value); }
            get { return _RedisplayIsEnabled; }
        }
        public bool ExecuteIsEnabled
        {
            set { SetProperty(ref _ExecuteIsEnabled, value); }
            get { return _ExecuteIsEnabled; }
        }

        /// <summary>
        /// Set to Constant.MAX_SEARCH_SIZE in Initialize. The progress text uses the search
        /// parameters' own SearchMaxNumber instead.
        /// </summary>
        public int SearchMaxNumber
        {
            set { SetProperty(ref _SearchMaxNumber, value); }
            get { return _SearchMaxNumber; }
        }
        
        //Threshold
        public string ThresholdUnitText
        {
            set { SetProperty(ref _ThresholdUnitText, value); }
            get { return _ThresholdUnitText; }
        }
        public double Threshold
        {
            set { SetProperty(ref _Threshold, value); }
            get { return _Threshold; }
        }
        public double ThresholdMax
        {
            set { SetProperty(ref _ThresholdMax, value); }
            get { return _ThresholdMax; }
        }
        public double ThresholdMin
        {
            set { SetProperty(ref _ThresholdMin, value); }
            get { return _ThresholdMin; }
        }
        public double UpperThreshold
        {
            set { SetProperty(ref _UpperThreshold, value); }
            get { return _UpperThreshold; }
        }
        public double UpperThresholdMax
        {
            set { SetProperty(ref _UpperThresholdMax, value); }
            get { return _UpperThresholdMax; }
        }
        public double UpperThresholdMin
        {
            set { SetProperty(ref _UpperThresholdMin, value); }
            get { return _UpperThresholdMin; }
        }
        public double LowerThreshold
        {
            set { SetProperty(ref _LowerThreshold, value); }
            get { return _LowerThreshold; }
        }
        public double LowerThresholdMax
        {
            set { SetProperty(ref _LowerThresholdMax, value); }
            get { return _LowerThresholdMax; }
        }
        public double LowerThresholdMin
        {
            set { SetProperty(ref _LowerThresholdMin, value); }
            get { return _LowerThresholdMin; }
        }

        //SI Prefix
        UctlInputValuePanel.SIPrefixesEnum _SIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;

        /// <summary>
        /// SI prefix of the selected analog channel, copied by ThresholdUpdate together with the
        /// unit text.
        /// </summary>
        public UctlInputValuePanel.SIPrefixesEnum SIPrefixes
        {
            set { SetProperty(ref _SIPrefixes, value); }
            get { return _SIPrefixes; }
        }

        /// <summary>
        /// Must be called once before anything else. The channel lists are built before PanelUpdate
        /// because PanelUpdate reads the analog selection that ChannelItemsUpdate chooses. The
        /// event subscriptions come last, so the selections made during this first build do not
        /// feed back into the handlers.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer)
        {
            MainViewModel = mainViewModel;
            Dispatcher = dispatcer;

            ChannelItemsUpdate();
            PanelUpdate();

            // The shared progress dialog gets the main view model before any search can report
            // progress.
            DialogBox.Initialize(mainViewModel);

            SearchMaxNumber = Constant.MAX_SEARCH_SIZE;

            // From here on the panel is event-driven. Main-view changes refresh button and panel
            // state, parameter changes refresh panels and thresholds, and result changes drive the
            // progress dialog.
            this.MainViewModel.PropertyChanged += MainPropertyChanged;
            MainViewModel.Search.Parameters.PropertyChanged += Parameters_PropertyChanged;
            MainViewModel.Search.Result.PropertyChanged += Result_PropertyChanged;

            //Ver.1.6 
            MainViewModel.Search.RecordDataUpdateEvent += new EventHandler(RecordDataUpdateEvent);
        }

        /// <summary>
        /// Collapses every optional input so PanelUpdate can re-show exactly the set the current
        /// mode needs. A panel that stays visible therefore gets a Collapsed and then a Visible
        /// notification.
        /// </summary>
        private void PanelClear()
        {
            SearchMaxNumberVisibility = Visibility.Collapsed;
            SearchMaxNumberOnlyOneVisibility = Visibility.Collapsed;
            AllSearchVisibility = Visibility.Collapsed;
            AnalogModuleSearchVisibility = Visibility.Collapsed;
            LogicModuleSearchVisibility = Visibility.Collapsed;
            ChOFFSearchVisibility = Visibility.Collapsed;
            SearchFilterVisibility = Visibility.Collapsed;
            SearchHysteresisVisibility = Visibility.Collapsed;
            SearchThresholdVisibility = Visibility.Collapsed;
            SearchHLThresholdVisibility = Visibility.Collapsed;
            SearchBitPatternVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Recomputes which inputs are visible from SearchModeSelectIndex, then refreshes the
        /// thresholds, the panel's own visibility and the Execute button, because a mode or channel
        /// change can affect all three. For example, Up shows the analog channel, filter,
        /// hysteresis and single-threshold inputs plus the adjustable count input. WinIn shows the
        /// upper and lower thresholds instead of the single one.
        /// </summary>
        private void PanelUpdate()
        {
            PanelClear();

            // OR and AND show only the channel-off input; they get no channel, threshold or filter
            // input.
            if (MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.OR || MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.AND)
            {
                ChOFFSearchVisibility = Visibility.Visible;
            }
            else if (MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.Trigger || MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.Mark)
            {
                // Trigger and Mark work on logic channels, so they show the logic channel list,
                // the filter and the bit pattern buttons.
                LogicModuleSearchVisibility = Visibility.Visible;
                SearchFilterVisibility = Visibility.Visible;
                SearchBitPatternVisibility = Visibility.Visible;
            }
            else
            {
                // MinMax searches over all analog channels at once, so only the ALL list is shown.
                if(MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.MinMax)
                {
                    AllSearchVisibility = Visibility.Visible;
                }
                else
                {
                    // Every remaining mode targets one analog channel. Max and Min match no case
                    // below and get no extra input.
                    AnalogModuleSearchVisibility = Visibility.Visible;

                    switch (MainViewModel.Search.Parameters.SearchModeSelectIndex)
                    {
                        case (int)SearchParameters.SearchModeEnum.Maximum:
                        case (int)SearchParameters.SearchModeEnum.Minimum:
                            SearchFilterVisibility = Visibility.Visible;
                            break;

                        // Edge modes need one threshold with hysteresis.
                        case (int)SearchParameters.SearchModeEnum.Up:
                        case (int)SearchParameters.SearchModeEnum.Down:
                            SearchFilterVisibility = Visibility.Visible;
                            SearchHysteresisVisibility = Visibility.Visible;
                            SearchThresholdVisibility = Visibility.Visible;
                            break;

                        // Window modes need an upper and a lower threshold with hysteresis.
                        case (int)SearchParameters.SearchModeEnum.WinIn:
                        case (int)SearchParameters.SearchModeEnum.WinOut:
                            SearchFilterVisibility = Visibility.Visible;
                            SearchHysteresisVisibility = Visibility.Visible;
                            SearchHLThresholdVisibility = Visibility.Visible;
                            break;
                    }
                }
            }
            // MinMax, Min and Max get the one-result variant of the count input. Every other mode,
            // including OR, AND, Trigger and Mark, gets the adjustable count input.
            if (MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.MinMax
             || MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.Min
             || MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.Max)
            {
                SearchMaxNumberOnlyOneVisibility = Visibility.Visible;
            }
            else
            {
                SearchMaxNumberVisibility = Visibility.Visible;
            }
            
            // Runs for every mode, so threshold values stay current even while their panels are
            // hidden.
            ThresholdUpdate();

            CheckPanelVisibility();
            CheckExecuteIsEnable();
        }

        /// <summary>
        /// Rebuilds the three channel lists from the loaded record and reselects channels. Without
        /// a record folder it remembers the current selections and fills every list with ---. With
        /// a folder, it lists each active channel of each inserted slot, skipping one module type,
        /// and splits the channels into logic and analog lists; analog channels also go into the
        /// search's MinMax info list. It then restores the remembered choices where a matching
        /// channel exists, falls back to the first entry otherwise, and resets the threshold
        /// parameters when the analog choice falls back or its range settings differ.
        /// </summary>
        private void ChannelItemsUpdate()
        {
            // Taken only while no folder is selected, before the lists are cleared. Later calls
            // with a loaded record compare against this capture.
            if (MainViewModel.RecDataSelectedFolderName == null || MainViewModel.RecDataSelectedFolderName == string.Empty)
            {
                TempAnalogChannelItem = MainViewModel.Search.Parameters.AnalogChannelSelectItem;
                TempLogicChannelItem = MainViewModel.Search.Parameters.LogicChannelSelectItem;
            }
            // MinMaxInfoList is cleared with the lists because it is refilled in step with the
            // analog list.
            AllChannelItems.Clear();
            MainViewModel.Search.MinMaxInfoList.Clear();
            AnalogModuleChannelItems.Clear();
            LogicModuleChannelItems.Clear();

            // No record: each list gets only --- and all three selections point to it. The method
            // then returns without touching the thresholds.
            if (MainViewModel.RecDataSelectedFolderName == null || MainViewModel.RecDataSelectedFolderName == string.Empty)
            {
                AllChannelItems.Add(OffChannelItem);
                AnalogModuleChannelItems.Add(OffChannelItem);
                LogicModuleChannelItems.Add(OffChannelItem);
                MainViewModel.Search.Parameters.AllChannelSelectItem = OffChannelItem;
                MainViewModel.Search.Parameters.AnalogChannelSelectItem = OffChannelItem;
                MainViewModel.Search.Parameters.LogicChannelSelectItem = OffChannelItem;
                return;
            }

            ChannelItem AddItem;
            string SlotText;
            string ChNum;

            foreach (Slot Slot in MainViewModel.MainControl.RA3100ForSaisei.Slot)
            {
                // Only slots whose status is Inserted or NewInserted contribute channels.
                if (Slot.Status != Slot.SlotStatus.Inserted && Slot.Status != Slot.SlotStatus.NewInserted)
                {
                    continue;
                }
                // Modules of this one compare type contribute no channels at all.
                if (Slot.Module.Type == ModuleRA30_112.CompareType)
                {
                    continue;
                }
                foreach (Modules.Channel Ch in Slot.Module.Channels)
                {
                    // Inactive channels are not offered.
                    if (Ch.Active == false)
                    {
                        continue;
                    }

                    // SlotNo stays zero-based while the text is one-based, so a channel in slot 0
                    // gets its text built from "1".
                    SlotText = (Slot.No + 1).ToString();
                    ChNum = Ch.ChNoForView;
                    AddItem = new ChannelItem();
                    AddItem.ChText = Modules.Channel.MakeChNumberText(SlotText, ChNum);
                    AddItem.SlotNo = Slot.No;
                    AddItem.Ch = Ch;
                    // Channels whose Type equals the logic channel class's CompareChType go to the
                    // logic list. Every other type is treated as analog and is also added to the
                    // MinMax info list.
                    if (Ch.Type == ModuleRA30_105Channel.CompareChType)
                    {
                        LogicModuleChannelItems.Add(AddItem);
                    }
                    else
                    {
                        AnalogModuleChannelItems.Add(AddItem);
                        MainViewModel.Search.MinMaxInfoList.Add(AddItem);
                    }

                }

            }
            // With no analog channels, the all list and the analog list fall back to ---. The
            // analog selection itself is set further down, where the single --- entry becomes item
            // 0.
            if (AnalogModuleChannelItems.Count == 0)
            {
                AllChannelItems.Add(OffChannelItem);
                AnalogModuleChannelItems.Add(OffChannelItem);
                MainViewModel.Search.Parameters.AllChannelSelectItem = OffChannelItem;
            }
            else
            {
                // Otherwise the all list holds only the ALL entry, which is selected.
                AllChannelItems.Add(AllChannelItem);
                MainViewModel.Search.Parameters.AllChannelSelectItem = AllChannelItem;
            }
            if (LogicModuleChannelItems.Count == 0)
            {
                LogicModuleChannelItems.Add(OffChannelItem);
            }


            //前情報にとりあえずセットする
            bool flag = true;
                        
            // Restoring only matters with two or more entries; with a single entry, item 0 is
            // chosen anyway. A previous choice without Ch, such as ---, cannot be matched.
            if (LogicModuleChannelItems.Count > 1)
            {
                if (TempLogicChannelItem == null || TempLogicChannelItem.Ch == null)
                {
                    flag = true;
                }
                else
                {
                    foreach (ChannelItem item in LogicModuleChannelItems)
                    {
                        // A logic channel matches on slot and channel number. The first match is
                        // selected and the fallback below is skipped.
                        if (item.SlotNo == TempLogicChannelItem.SlotNo && item.Ch.No == TempLogicChannelItem.Ch.No)
                        {
                            flag = false;
                            MainViewModel.Search.Parameters.LogicChannelSelectItem = item;
                            break;
                        }
                    }
                }
            }
            // No match, no previous choice or a single entry: the first logic entry is selected.
            if (flag)
            {
                MainViewModel.Search.Parameters.LogicChannelSelectItem = LogicModuleChannelItems[0];
            }
            //アナログ
            bool isComboboxUpdate = true;
            bool analogItemDiff = false;
            // isComboboxUpdate stays true unless a previous analog choice is found. A single
            // entry, a missing previous channel or no match therefore all lead to selecting item 0
            // and resetting the thresholds.
            if (AnalogModuleChannelItems.Count > 1)
            {
                if (TempAnalogChannelItem == null || TempAnalogChannelItem.Ch == null)
                {
                    isComboboxUpdate = true;
                }
                else
                {
                    foreach (ChannelItem item in AnalogModuleChannelItems)
                    {
                        // An analog channel must match slot, number and type, so the casts below
                        // pair two channels of the same class.
                        if (item.SlotNo == TempAnalogChannelItem.SlotNo && item.Ch.No == TempAnalogChannelItem.Ch.No && item.Ch.Type == TempAnalogChannelItem.Ch.Type)
                        {
                            isComboboxUpdate = false;
                            MainViewModel.Search.Parameters.AnalogChannelSelectItem = item;
                            int chType = item.Ch.Type;
                            // For the matched channel, the settings that define its range are
                            // compared per channel type, and any difference sets analogItemDiff so
                            // the kept selection gets fresh thresholds. For example, the same slot
                            // and channel with a different InputRange resets the thresholds, while
                            // identical settings keep them. Types not listed here never set the
                            // flag.
                            switch (chType)
                            {
                                case ModuleRA30_101Channel.CompareChType:

                                    var currItem_101 = item.Ch as ModuleRA30_101Channel;
                                    var prevItem_101 = TempAnalogChannelItem.Ch as ModuleRA30_101Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_101.InputRange != prevItem_101.InputRange)
                                    {
                                        analogItemDiff = true;
                                    }
                                    break;
                                case ModuleRA30_102Channel.CompareChType:

                                    var currItem_102 = item.Ch as ModuleRA30_102Channel;
                                    var prevItem_102 = TempAnalogChannelItem.Ch as ModuleRA30_102Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_102.InputRange != prevItem_102.InputRange)
                                    {
                                        analogItemDiff = true;
                                    }
                                    break;
                                case ModuleRA30_103Channel.CompareChType:

                                    var currItem_103 = item.Ch as ModuleRA30_103Channel;
                                    var prevItem_103 = TempAnalogChannelItem.Ch as ModuleRA30_103Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_103.InputRange != prevItem_103.InputRange)
                                    {
                                        analogItemDiff = true;
                                    }
                                    break;
                                case ModuleRA30_104Channel.CompareChType:

                                    var currItem_104 = item.Ch as ModuleRA30_104Channel;
                                    var prevItem_104 = TempAnalogChannelItem.Ch as ModuleRA30_104Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_104.InputRange != prevItem_104.InputRange || currItem_104.BV != prevItem_104.BV)
                                    {
                                        analogItemDiff = true;
                                    }
                                    break;
                                // This type compares the TC/RTD choice first. When that is
                                // unchanged, it compares only the sensor type and range of the
                                // active choice.
                                case ModuleRA30_106Channel.CompareChType:

                                    var currItem_106 = item.Ch as ModuleRA30_106Channel;
                                    var prevItem_106 = TempAnalogChannelItem.Ch as ModuleRA30_106Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_106.TCRTD != prevItem_106.TCRTD)
                                    {
                                        analogItemDiff = true;
                                        break;
                                    }
                                    else
                                    {
                                        switch (currItem_106.TCRTD)
                                        {
                                            case ModuleRA30_106Channel.TCRTDEnum.TC:
                                                if (currItem_106.TCSensorType != prevItem_106.TCSensorType || currItem_106.TCRange != prevItem_106.TCRange)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_106Channel.TCRTDEnum.RTD:
                                                if (currItem_106.RTDSensorType != prevItem_106.RTDSensorType || currItem_106.RTDRange != prevItem_106.RTDRange)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                case ModuleRA30_107Channel.CompareChType:

                                    var currItem_107 = item.Ch as ModuleRA30_107Channel;
                                    var prevItem_107 = TempAnalogChannelItem.Ch as ModuleRA30_107Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_107.InputRange != prevItem_107.InputRange || currItem_107.InputMode != prevItem_107.InputMode)
                                    {
                                        analogItemDiff = true;
                                    }
                                    break;
                                // This type compares the input mode first. When that is unchanged,
                                // it compares only the range field that belongs to that mode.
                                case ModuleRA30_108Channel.CompareChType:
                                    var currItem_108 = item.Ch as ModuleRA30_108Channel;
                                    var prevItem_108 = TempAnalogChannelItem.Ch as ModuleRA30_108Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_108.InputMode != prevItem_108.InputMode)
                                    {
                                        analogItemDiff = true;
                                        break;
                                    }
                                    else
                                    {
                                        switch (currItem_108.InputMode)
                                        {
                                            case ModuleRA30_108Channel.InputModeEnum.AD:
                                                if (currItem_108.InputVolt != prevItem_108.InputVolt)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.Period:
                                                if (currItem_108.InputRange_Period != prevItem_108.InputRange_Period)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.PulseWidth:
                                                if (currItem_108.InputRange_PulseWidth != prevItem_108.InputRange_PulseWidth)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.Frequency:
                                                if (currItem_108.InputRange_Frequency != prevItem_108.InputRange_Frequency)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.RotationSpeed:
                                                if (currItem_108.InputRange_RotationSpeed != prevItem_108.InputRange_RotationSpeed)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.DutyRatio:
                                                if (currItem_108.InputRange_DutyRatio != prevItem_108.InputRange_DutyRatio)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.PowerFrequency:
                                                if (currItem_108.InputRange_PowerFrequency != prevItem_108.InputRange_PowerFrequency)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.FrequencyDeviation:
                                                if (currItem_108.InputRange_FrequencyDeviation != prevItem_108.InputRange_FrequencyDeviation)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.PulseCount:
                                                if (currItem_108.InputRange_PulseCount != prevItem_108.InputRange_PulseCount)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                            case ModuleRA30_108Channel.InputModeEnum.PulseIntegration:
                                                if (currItem_108.InputRange_PulseIntegration != prevItem_108.InputRange_PulseIntegration)
                                                {
                                                    analogItemDiff = true;
                                                    break;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                case ModuleRA30_109Channel.CompareChType:
                                    var currItem_109 = item.Ch as ModuleRA30_109Channel;
                                    var prevItem_109 = TempAnalogChannelItem.Ch as ModuleRA30_109Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_109.PhysicalQuantity != prevItem_109.PhysicalQuantity || currItem_109.InputRange != prevItem_109.InputRange)
                                    {
                                        analogItemDiff = true;
                                    }
                                    break;
                                case ModuleRA30_113Channel.CompareChType:
                                    var currItem_113 = item.Ch as ModuleRA30_113Channel;
                                    var prevItem_113 = TempAnalogChannelItem.Ch as ModuleRA30_113Channel;
                                    // 違えばレンジをリセットする。
                                    if (currItem_113.InputRange != prevItem_113.InputRange)
                                    {
                                        analogItemDiff = true;
                                    }
                                    break;
                            }
                            // Leaves the foreach after the first matching channel.
                            break;
                        }
                    }
                }
            }
                    // Fallback path: item 0 is selected and InitThresholdParameters runs, since
                    // thresholds set for another channel do not apply.
                    if (isComboboxUpdate)
                    {
                        MainViewModel.Search.Parameters.AnalogChannelSelectItem = AnalogModuleChannelItems[0];
                        MainViewModel.Search.InitThresholdParameters();
                    }
                    else if (analogItemDiff)
                    {
                        // Same channel but different range settings: the selection stays and only
                        // the thresholds are reinitialized.
                        MainViewModel.Search.InitThresholdParameters();
                    }
        }

        /// <summary>
        /// Converts the three stored AD counts of the selected analog channel into displayed
        /// thresholds and derives each one's range. Without a usable channel or conversion setting,
        /// every value is zero and the unit is V. The single threshold may span the channel's full
        /// range. The upper threshold ranges from the current lower threshold to the channel
        /// maximum, and the lower one from the channel minimum to the current upper threshold. For
        /// example, with a channel range of -10 to 10, lower 2 and upper 5, the upper range is 2 to
        /// 10 and the lower range is -10 to 5.
        /// </summary>
        private void ThresholdUpdate()
        {
            if (MainViewModel.Search.Parameters.AnalogChannelSelectItem == null
                || MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch == null
                || MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.ConversionSetting == null)
            {
                Threshold = 0;
                UpperThreshold = 0;
                LowerThreshold = 0;
                ThresholdUnitText = "V";
                ThresholdMax = 0;
                ThresholdMin = 0;
                UpperThresholdMax = 0;
                UpperThresholdMin = 0;
                LowerThresholdMax = 0;
                LowerThresholdMin = 0;
                return;
            }

            // Each value is truncated with Constant.MeasuredValueSettingFormat, the same
            // truncation the typed-entry handlers apply, so displayed and entered values agree.
            Threshold = Utility.Truncate(MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.ADCountToAnalogWithoutWaveInversion(MainViewModel.Search.Parameters.SearchThresholdADCount), Constant.MeasuredValueSettingFormat);
            UpperThreshold = Utility.Truncate(MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.ADCountToAnalogWithoutWaveInversion(MainViewModel.Search.Parameters.SearchUpperThresholdADCount), Constant.MeasuredValueSettingFormat);
            LowerThreshold = Utility.Truncate(MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.ADCountToAnalogWithoutWaveInversion(MainViewModel.Search.Parameters.SearchLowerThresholdADCount), Constant.MeasuredValueSettingFormat);
            
            ThresholdUnitText = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.UnitText;
            SIPrefixes = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.ValueSIPrefixes;
            // The channel's range limits come from its Max and Min AD counts, converted the same
            // way as the thresholds.
            double maxValue = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.ADCountToAnalogWithoutWaveInversion(MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Max);
            double minValue = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.ADCountToAnalogWithoutWaveInversion(MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Min);
            double upperThresholdValue = maxValue;
            double lowerThresholdValue = LowerThreshold;
            double actualUpperThresholdValue = UpperThreshold;
            double actualLowerThresholdValue = minValue;
            // Math.Max and Math.Min order each pair, so the limits stay ordered whichever way the
            // conversion maps the larger count.
            ThresholdMax = Math.Max(maxValue, minValue);
            ThresholdMin = Math.Min(maxValue, minValue);
            // The upper threshold's range uses LowerThreshold, which was just set above, so it
            // must be computed after the three values.
            UpperThresholdMax = Math.Max(upperThresholdValue, lowerThresholdValue);
            UpperThresholdMin = Math.Min(upperThresholdValue, lowerThresholdValue);
            LowerThresholdMax = Math.Max(actualUpperThresholdValue, actualLowerThresholdValue);
            LowerThresholdMin = Math.Min(actualUpperThresholdValue, actualLowerThresholdValue);
        }

        /// <summary>
        /// Redisplay is possible only in the replay display state and only after a search finished
        /// with status Done. Every other status, including Done_Err and Done_NotEvenOne, disables
        /// it.
        /// </summary>
        private void CheckRedisplayIsEnable()
        {
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (MainViewModel.Search.Result.SearchStatus == SearchResult.SearchStatusEnum.Done)
                {
                    RedisplayIsEnabled = true;
                }
                else
                {
                    RedisplayIsEnabled = false;
                }
            }
            else
            {
                RedisplayIsEnabled = false;
            }
        }

        /// <summary>
        /// Execute needs the replay display state, a selected record folder, a stopped measurement
        /// and YtBtnChecked set. Modes that search one channel also need a real channel selected.
        /// </summary>
        private void CheckExecuteIsEnable()
        {
            // Stays true for modes not listed in the switch, so OR and AND need only the general
            // conditions.
            bool result = true;

            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (MainViewModel.RecDataSelectedFolderName == null || MainViewModel.RecDataSelectedFolderName == string.Empty )
                {
                    ExecuteIsEnabled = false;
                }
                else if (MainViewModel.MeasureState != MainPageViewModel.MeasureStateEnum.Stop)
                {
                    ExecuteIsEnabled = false;
                }
                else
                {
                    if (MainViewModel.YtBtnChecked == true)
                    {
                        switch (MainViewModel.Search.Parameters.SearchModeSelectIndex)
                        {
                            case (int)SearchParameters.SearchModeEnum.MinMax:
                            case (int)SearchParameters.SearchModeEnum.Max:
                            case (int)SearchParameters.SearchModeEnum.Min:
                            case (int)SearchParameters.SearchModeEnum.Maximum:
                            case (int)SearchParameters.SearchModeEnum.Minimum:
                            case (int)SearchParameters.SearchModeEnum.Up:
                            case (int)SearchParameters.SearchModeEnum.Down:
                            case (int)SearchParameters.SearchModeEnum.WinIn:
                            case (int)SearchParameters.SearchModeEnum.WinOut:
                                // A --- selection counts as no channel, matching the sentinel item
                                // set when there is no record or no analog channel.
                                if (MainViewModel.Search.Parameters.AnalogChannelSelectItem == null
                                || MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch == null
                                || MainViewModel.Search.Parameters.AnalogChannelSelectItem.ChText == "---")
                                {
                                    result = false;
                                }
                                break;
                            case (int)SearchParameters.SearchModeEnum.Trigger:
                            case (int)SearchParameters.SearchModeEnum.Mark:
                                if (MainViewModel.Search.Parameters.LogicChannelSelectItem == null
                                || MainViewModel.Search.Parameters.LogicChannelSelectItem.Ch == null
                                || MainViewModel.Search.Parameters.LogicChannelSelectItem.ChText == "---")
                                {
                                    result = false;
                                }
                                break;
                            // (Another model's spike-noise P-P search, barred on memory records,
                            // has no SearchModeEnum value here.)
                        }
                        ExecuteIsEnabled = result;
                    }
                    else
                    {
                        ExecuteIsEnabled = false;
                    }

                }

            }
            else
            {
                ExecuteIsEnabled = false;
            }
        }

        /// <summary>
        /// The whole search panel is shown only in the replay display state.
        /// </summary>
        private void CheckPanelVisibility()
        {
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                PanelVisibility = Visibility.Visible;
            }
            else
            {
                PanelVisibility =  Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Subscribes Ch_PropertyChanged on every channel of every slot, without the status and
        /// activity filters that ChannelItemsUpdate uses. Conversion and inversion changes on any
        /// channel therefore reach this view model.
        /// </summary>
        private void AddChPropertyChanged()
        {
            foreach (Slot Slot in MainViewModel.MainControl.RA3100ForSaisei.Slot)
            {
                foreach (Modules.Channel Ch in Slot.Module.Channels)
                {
                    Ch.PropertyChanged += Ch_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Routes search-parameter changes by property name. A channel or mode change reruns
        /// PanelUpdate, which also refreshes the thresholds; a threshold AD count change only
        /// refreshes the displayed thresholds and limits.
        /// </summary>
        private void Parameters_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "AnalogChannelSelectItem":
                case "LogicChannelSelectItem":
                case "SearchModeSelectIndex":
                    PanelUpdate();
                    break;
                // Cursor interlocking is mirrored into the jump parameters so both tools use the
                // same setting.
                case "CursorInterlockingSelectIndex":
                    MainViewModel.Jump.Parameters.CursorInterlockingSelectIndex = MainViewModel.Search.Parameters.CursorInterlockingSelectIndex;
                    break;
                case "SearchThresholdADCount":
                case "SearchUpperThresholdADCount":
                case "SearchLowerThresholdADCount":
                    ThresholdUpdate();
                    break;
            }
        }

        /// <summary>
        /// Channel changes that alter the conversion or the unit rerun PanelUpdate, so the
        /// displayed thresholds and limits are recomputed from the unchanged AD counts.
        /// </summary>
        private void Ch_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ConversionScale":
                case "ConversionOffset":
                     PanelUpdate();
                    break;

                case "UnitText":
                    PanelUpdate();
                    break;

                // Wave inversion makes an earlier result stale: the search status returns to Idle
                // and Redisplay is rechecked, which disables it.
                case "WaveInversion":
                    MainViewModel.Search.Result.SearchStatus = SearchResult.SearchStatusEnum.Idle;
                    CheckRedisplayIsEnable();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Main-view changes that affect the display state, chart buttons or record type recheck
        /// Redisplay, panel visibility and Execute.
        /// </summary>
        private void MainPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                case "YtBtnChecked":
                case "XyBaseBtnChecked":
                case "FftBtnChecked":
                case "SelectedRecordType":
                    CheckRedisplayIsEnable();
                    CheckPanelVisibility();
                    CheckExecuteIsEnable();
                    break;
                case "RecDataSelectedFolderName":
                    // A new record folder also subscribes to the record's channels before the
                    // button and panel checks run.
                    AddChPropertyChanged();
                    CheckRedisplayIsEnable();
                    CheckPanelVisibility();
                    CheckExecuteIsEnable();
                    break;
                // Measurement state affects only Execute.
                case "MeasureState":
                    CheckExecuteIsEnable();
                    break;
            }
        }

        /// <summary>
        /// Handles search progress and outcome. Progress values reach the dialog only while the
        /// status is Doing. A change to Doing opens the dialog and awaits it; the later change to a
        /// finished state, handled in another call of this method, closes it.
        /// </summary>
        private async void Result_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SearchResultNumber":
                    if (MainViewModel.Search.Result.SearchStatus == SearchResult.SearchStatusEnum.Doing)
                    {
                        // Shows the hits so far against the parameters' maximum, for example "12 /
                        // 100".
                        DialogBox.SetProgressDetaileElementText(MainViewModel.Search.Result.SearchResultNumber.ToString() + " / " + MainViewModel.Search.Parameters.SearchMaxNumber.ToString());
                    }
                    break;
                case "TotalSampleCount":
                    if (MainViewModel.Search.Result.SearchStatus == SearchResult.SearchStatusEnum.Doing)
                    {
                        // Once the total is known, the progress bar range becomes 0 to the total
                        // sample count, replacing the 0 to 100 set when the search started.
                        DialogBox.SetProgressMaxMin(MainViewModel.Search.Result.TotalSampleCount, 0);
                    }
                    break;
                case "ProgressValue":
                    if (MainViewModel.Search.Result.SearchStatus == SearchResult.SearchStatusEnum.Doing)
                    {
                        DialogBox.SetProgressValue(MainViewModel.Search.Result.ProgressValue);
                    }
                    break;
                case "SearchStatus":
                    CheckRedisplayIsEnable();
                    switch (MainViewModel.Search.Result.SearchStatus)
                    {
                        // Resets the dialog to an empty bar and a zero hit count before showing
                        // it.
                        case SearchResult.SearchStatusEnum.Doing:
                            bool SpecialCursor = true;
                            DialogBox.SetProgressMaxMin(100, 0);
                            DialogBox.SetProgressValue(0);
                            DialogBox.SetProgressDetaileItemText(ResourceLoader.GetForViewIndependentUse().GetString("SearchHitNum") + " : ");
                            DialogBox.SetProgressDetaileElementText("0 / " + MainViewModel.Search.Parameters.SearchMaxNumber.ToString());
                            // MinMax, Min and Max pass false as the last ShowDialogAsync argument;
                            // every other mode passes true.
                            switch (MainViewModel.Search.Parameters.SearchModeSelectIndex)
                            {
                                case (int)SearchParameters.SearchModeEnum.MinMax:
                                case (int)SearchParameters.SearchModeEnum.Max:
                                case (int)SearchParameters.SearchModeEnum.Min:
                                    SpecialCursor = false;
                                    break;
                            }
                            var result1 = DialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Search"), ResourceLoader.GetForViewIndependentUse().GetString("SearchExecute") + "...", UctlStopDialogBox.Buttons.Cancel, false, SpecialCursor);
                            // This await returns only when the dialog closes. If the user chose
                            // Cancel, StopFlag asks the running search to stop.
                            if (await result1 == UctlDialogBox.DialogResult.Cancel)
                            {
                                MainViewModel.Search.Parameters.StopFlag = true;
                            }
                            break;
                        // Successful finish: the progress dialog closes, the search result control
                        // is shown and the channel button is unchecked, the same state that
                        // ButtonRedisplay_Click restores.
                        case SearchResult.SearchStatusEnum.Done:
                            DialogBox.CloseDialog();
                            MainViewModel.DisplaySearchControl = true;

                            MainViewModel.ChBtnChecked = false;

                            break;

                        // Failure and empty results close the progress dialog first, then show an
                        // OK-only message box that is disposed once it is dismissed.
                        case SearchResult.SearchStatusEnum.Done_Err:
                            DialogBox.CloseDialog();
                            using (UctlDialogBox dialog2 = new UctlDialogBox(MainViewModel))
                            {
                                var result2 = dialog2.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Search"), ResourceLoader.GetForViewIndependentUse().GetString("SearchError"), UctlDialogBox.Buttons.OK, true);
                                await result2;
                            }
                            break;

                        case SearchResult.SearchStatusEnum.Done_NotEvenOne:
                            DialogBox.CloseDialog();
                            using (UctlDialogBox dialog3 = new UctlDialogBox(MainViewModel))
                            {
                                var result3 = dialog3.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Search"), ResourceLoader.GetForViewIndependentUse().GetString("SearchNotEvenOne"), UctlDialogBox.Buttons.OK, true);
                                await result3;
                            }
                            break;

                        // Stopped searches just close the dialog, with no message.
                        case SearchResult.SearchStatusEnum.StopByRecord:
                        case SearchResult.SearchStatusEnum.Stop:
                            DialogBox.CloseDialog();
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Enter on the single-threshold box. The entry is truncated to the display format and
        /// written back if it changed, and then Threshold is converted to an AD count. The lower
        /// threshold shares this count, and the upper one is raised to it if it would lie below.
        /// For example, a threshold of 1200 counts with an upper of 1000 leaves both lower and
        /// upper at 1200. Other result types change nothing.
        /// </summary>
        private void ThresholdTxt_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                //表示値
                double tmp = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);
                if ((double)box.InputValue != tmp)
                {
                    box.InputValue = tmp;
                }


                Omniace.Modules.Channel Ch = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch;
                // WaveInversion negates the stored count, so 500 becomes -500, while
                // ThresholdUpdate converts counts back with ADCountToAnalogWithoutWaveInversion.
                MainViewModel.Search.Parameters.SearchThresholdADCount = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.AnalogToADCount(Threshold) * (Ch.WaveInversion ? -1 : 1);

                MainViewModel.Search.Parameters.SearchLowerThresholdADCount = MainViewModel.Search.Parameters.SearchThresholdADCount;
                if (MainViewModel.Search.Parameters.SearchLowerThresholdADCount > MainViewModel.Search.Parameters.SearchUpperThresholdADCount)
                {
                    MainViewModel.Search.Parameters.SearchUpperThresholdADCount = MainViewModel.Search.Parameters.SearchLowerThresholdADCount;
                }
            }
        }
        /// <summary>
        /// Enter on the upper-threshold box: the entry is truncated and written back if it changed,
        /// and the upper AD count is stored, negated when WaveInversion is set. The lower and
        /// single thresholds are left as they are.
        /// </summary>
        private void UpperThresholdTxt_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                //表示値
                double tmp = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);
                Omniace.Modules.Channel Ch = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch;
                
                if ((double)box.InputValue != tmp)
                {
                    box.InputValue = tmp;
                }
                

                MainViewModel.Search.Parameters.SearchUpperThresholdADCount = Ch.AnalogToADCount(UpperThreshold) * (Ch.WaveInversion ? -1 : 1);
            }
        }
        /// <summary>
        /// Enter on the lower-threshold box: the lower AD count is stored the same way and copied
        /// into the single threshold, so the two stay equal.
        /// </summary>
        private void LowerThresholdTxt_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                //表示値
                double tmp = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);
                Omniace.Modules.Channel Ch = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch;
                
                if((double)box.InputValue!=tmp)
                {
                    box.InputValue = tmp;
                }
                

                MainViewModel.Search.Parameters.SearchLowerThresholdADCount = Ch.AnalogToADCount(LowerThreshold) * (Ch.WaveInversion ? -1 : 1);
                MainViewModel.Search.Parameters.SearchThresholdADCount = MainViewModel.Search.Parameters.SearchLowerThresholdADCount;
            }
        }
        /// <summary>
        /// Jogdial on the single-threshold box. It moves the stored AD count by Delta steps, fine
        /// or coarse according to the jog mode, rounds the result with Utility.RoundADCount, and
        /// clamps it to the channel's Min and Max. For example, with a coarse step of 100, a Delta
        /// of -2 moves 300 counts to 100 before rounding and clamping.
        /// </summary>
        private async void ThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Nothing happens without a selected analog channel. The --- entry has no Ch, so it
            // stops here too.
            if (MainViewModel.Search.Parameters.AnalogChannelSelectItem == null || MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch == null) return;
            int Delta = e.Delta;
            // Step sizes come from the channel in AD counts, so jogging moves the stored count
            // directly rather than the displayed value.
            int Scale = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                Scale = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueCoarseAdjustment();
            }
            int ADCount = MainViewModel.Search.Parameters.SearchThresholdADCount;
            ADCount += Scale * Delta;
            // Rounding always uses the fine step, even in coarse mode.
            ADCount = Utility.RoundADCount(ADCount, MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
            if (ADCount > MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Max)
            {
                ADCount = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Max;
            }
            if (ADCount < MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Min)
            {
                ADCount = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Min;
            }
            // The writes are queued on the dispatcher stored by Initialize, so the parameter
            // changes and any property-changed handlers they trigger run on that dispatcher's
            // thread. As with Enter, the lower threshold follows the single one and the upper one
            // is raised when needed.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                MainViewModel.Search.Parameters.SearchThresholdADCount = ADCount;
                MainViewModel.Search.Parameters.SearchLowerThresholdADCount = MainViewModel.Search.Parameters.SearchThresholdADCount;
                if (MainViewModel.Search.Parameters.SearchLowerThresholdADCount > MainViewModel.Search.Parameters.SearchUpperThresholdADCount)
                {
                    MainViewModel.Search.Parameters.SearchUpperThresholdADCount = MainViewModel.Search.Parameters.SearchLowerThresholdADCount;
                }
            });
        }
        /// <summary>
        /// Loaded hook for the single-threshold box. It attaches the jog and Enter handlers to the
        /// box that raised the event, which must be a UctlInputValueBox for the cast to succeed.
        /// </summary>
        public void ThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new JogdialRotationChangedHandler(ThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(ThresholdTxt_InputValuePanelAfterProc);
        }
        /// <summary>
        /// Jogdial on the upper-threshold box: same stepping and rounding, then the count is held
        /// no higher than the channel Max and no lower than the stored lower threshold. The channel
        /// Min check comes last, so it wins if the lower threshold lies below Min.
        /// </summary>
        private async void UpperThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (MainViewModel.Search.Parameters.AnalogChannelSelectItem == null ||MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch == null) return;
            int Delta = e.Delta;
            int Scale = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                Scale = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueCoarseAdjustment();
            }
            int ADCount = MainViewModel.Search.Parameters.SearchUpperThresholdADCount;
            ADCount += Scale * Delta;
            ADCount = Utility.RoundADCount(ADCount, MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
            if (ADCount > MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Max)
            {
                ADCount = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Max;
            }
            if (ADCount < MainViewModel.Search.Parameters.SearchLowerThresholdADCount)
            {
                ADCount = MainViewModel.Search.Parameters.SearchLowerThresholdADCount;
            }
            if (ADCount < MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Min)
            {
                ADCount = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Min;
            }
            // Only the upper count is written; the lower and single thresholds are unchanged.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                MainViewModel.Search.Parameters.SearchUpperThresholdADCount = ADCount;
            });
        }
        public void UpperThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new JogdialRotationChangedHandler(UpperThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(UpperThresholdTxt_InputValuePanelAfterProc);
        }
        /// <summary>
        /// Jogdial on the lower-threshold box. After stepping and rounding, the count is held at or
        /// below the channel Max and the stored upper threshold, then at or above the channel Min,
        /// which is checked last. For example, jogging the lower value to 900 while the upper is
        /// 800 gives 800.
        /// </summary>
        private async void LowerThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (MainViewModel.Search.Parameters.AnalogChannelSelectItem == null || MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch == null) return;
            int Delta = e.Delta;
            int Scale = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                Scale = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueCoarseAdjustment();
            }
            int ADCount = MainViewModel.Search.Parameters.SearchLowerThresholdADCount;
            ADCount += Scale * Delta;
            ADCount = Utility.RoundADCount(ADCount, MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
            if (ADCount > MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Max)
            {
                ADCount = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Max;
            }
            if (ADCount > MainViewModel.Search.Parameters.SearchUpperThresholdADCount)
            {
                ADCount = MainViewModel.Search.Parameters.SearchUpperThresholdADCount;
            }
            if (ADCount < MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Min)
            {
                ADCount = MainViewModel.Search.Parameters.AnalogChannelSelectItem.Ch.Min;
            }
            // Lower and single thresholds are written together so they stay equal.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                MainViewModel.Search.Parameters.SearchLowerThresholdADCount = ADCount;
                MainViewModel.Search.Parameters.SearchThresholdADCount = MainViewModel.Search.Parameters.SearchLowerThresholdADCount;
            });
        }
        /// <summary>
        /// Loaded hook for the lower-threshold box; it wires the jog and Enter handlers as for the
        /// other two boxes.
        /// </summary>
        public void LowerThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new JogdialRotationChangedHandler(LowerThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(LowerThresholdTxt_InputValuePanelAfterProc);
        }
        //Ver.1.6
        private void RecordDataUpdateEvent(object sender, EventArgs e)
        {
            // The record data changed, so the channel lists and selections are rebuilt.
            ChannelItemsUpdate();
        }

        /// <summary>
        /// Shows the last search result again, but only when the status is Done. The search's
        /// run-time parameters are fetched first, then the result control is shown and the channel
        /// button is unchecked. For MinMax, the per-channel info list is refreshed with the current
        /// X axis notation and the record start time, then shown in a dialog that is disposed after
        /// it closes.
        /// </summary>
        public async void ButtonRedisplay_Click()
        {
            if (MainViewModel.Search.Result.SearchStatus == SearchResult.SearchStatusEnum.Done)
            {
                MainViewModel.Search.GetRunTimeParameters();
                MainViewModel.Search.GetRunTimeMainParameters();

                MainViewModel.DisplaySearchControl = true;
                MainViewModel.ChBtnChecked = false;
                if (MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.MinMax)
                {

                    MainViewModel.Search.MinMaxInfoList.UpdateViewData(
                        MainViewModel.YTXAxisNotationSaisei,
                        MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.GetStartDateTimeClass());
                    using (var minmaxDialog = new UctlSearchMaxMinDialog(MainViewModel))
                    {
                        var result = minmaxDialog.ShowDialogAsync();
                        await result;
                    }
                }
            }
        }

        /// <summary>
        /// Bit pattern button click. The button's Tag carries the BitPatternCh it represents; its
        /// state is advanced first, so the masks below are built from the new state.
        /// </summary>
        public void BitChBtn_Click(object sender, RoutedEventArgs e)
        {
            var bitPatternCh = ((Button)sender).Tag as BitPatternCh;
            bitPatternCh.ChangeNextState();
            int bitActive = 0;
            int bitPattern = 0;
            // Builds two 8-bit masks from the eight bit-pattern channels, setting bit ii when that
            // channel's BitActive or BitPattern is 1. For example, active channels 0 and 3 give 1
            // + 8 = 9.
            for(int ii=0; ii<8; ii++)
            {
                if (MainViewModel.Search.Parameters.BitPatternChs[ii].BitActive == 1)
                {
                    bitActive += (int)Math.Pow(2, ii);
                }
                if (MainViewModel.Search.Parameters.BitPatternChs[ii].BitPattern == 1)
                {
                    bitPattern += (int)Math.Pow(2, ii);
                }
            }
            string hexBitPattern = string.Empty;
            if (bitPatternCh.BitState == BitPatternCh.BitStateEnum.L || bitPatternCh.BitState == BitPatternCh.BitStateEnum.H)
            {
                hexBitPattern = bitPattern.ToString();
            }
            string hexBitActive = string.Empty;
            if (bitPatternCh.BitState == BitPatternCh.BitStateEnum.L || bitPatternCh.BitState == BitPatternCh.BitStateEnum.Off)
            {
                hexBitActive = bitActive.ToString();
            }
        }

        /// <summary>
        /// Starts a search unless one is already running. Trigger and Mark are refused for memory
        /// records and for SSD records whose sample data type is PP; a message box is shown instead
        /// of a search.
        /// </summary>
        public async void ButtonExecute_Click()
        {
            // A second click during a running search does nothing.
            if (MainViewModel.Search.Result.SearchStatus == SearchResult.SearchStatusEnum.Doing) { return; }
            if ((MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.Trigger || MainViewModel.Search.Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.Mark)
                && (MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory || (MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.SSD && MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.PP)))
            {
                using (UctlDialogBox dialog3 = new UctlDialogBox(MainViewModel))
                {
                    var result3 = dialog3.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Search"), ResourceLoader.GetForViewIndependentUse().GetString("LogicSearcheNotSupportPP"), UctlDialogBox.Buttons.OK, true);
                    await result3;
                }
                return;
            }
            // The result control is hidden before the search starts; the Done handling or
            // Redisplay shows it again.
            MainViewModel.DisplaySearchControl = false;
            // Awaited, so this async void handler stays suspended until StartSearchExecute
            // completes.
            await MainViewModel.Search.StartSearchExecute();
        }

        #region "Search"
        /// <summary>
        /// Combox Item 定義
        /// </summary>
        public class CursorInterlockingItem
        {
            /// <summary>
            /// Combo box entry wrapper. The enum value is the selection, and DisplayText, taken
            /// from Enum2TextConverter.GetEnumDescription, is what the entry shows. The other three
            /// item classes below work the same way for their own enums.
            /// </summary>
            public SearchParameters.CursorInterlockingEnum Enum { get; set; }
            /// <summary>
            /// Computed on every read from the current Enum, so the text always follows the wrapped
            /// value.
            /// </summary>
            public string DisplayText
            {
                get { return Enum2TextConverter.GetEnumDescription(Enum); }
            }
        }
        public class SearchAreaItem
        {
            public SearchParameters.SearchAreaEnum Enum { get; set; }
            public string DisplayText
            {
                get { return Enum2TextConverter.GetEnumDescription(Enum); }
            }
        }
        public class SearchModeItem
        {
            public SearchParameters.SearchModeEnum Enum { get; set; }
            public string DisplayText
            {
                get { return Enum2TextConverter.GetEnumDescription(Enum); }
            }
        }
        public class SearchFilterItem
        {
            public SearchParameters.SearchFilterEnum Enum { get; set; }
            public string DisplayText
            {
                get { return Enum2TextConverter.GetEnumDescription(Enum); }
            }
        }
        #endregion "Search"
    }
}
