/*
 * Keeps a side-menu panel in step with the memory-trigger setting of one trigger channel, selected
 * by MainPageViewModel.MemTrgSelectedCh, and sends each user edit to the device. Values shown are
 * read from the selected RA3100Structure's MemoryTriggerCh: the channel, the detection type, the
 * thresholds, the filter time and the bit pattern. Edits from combo boxes, jog dials, entry panels
 * and bit buttons go out as S24 commands (analog modules) or S25 commands (RA30_105) through
 * ComRACentral.SendCmdRet, and a failed command restores the shown value. Thresholds are kept both
 * as analog values for display and as signed AD counts, whose sign is flipped when the channel's
 * WaveInversion is set. The IsCmdEnabled and DoUpdate* flags keep refreshes from the model from
 * echoing back as commands or from recomputing counts.
 */
using Microsoft.Toolkit.Uwp.UI;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Initialize must be called before any handler runs, since every handler reads ViewModel,
    /// Dispatcher and RA3100.
    /// </summary>
    public class UctlSideMenuTrgSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Main page view model, which supplies the selected trigger channel, the measure/playback
        /// state and the command connection.
        /// </summary>
        private MainPageViewModel ViewModel;
        /// <summary>
        /// Dispatcher for the UI thread; model events and async command results are routed through
        /// it before bound properties are set.
        /// </summary>
        private CoreDispatcher Dispatcher;
        /// <summary>
        /// Either the live device structure or the playback structure, chosen in UpdateRa3100 from
        /// MeasureBtnChecked.
        /// </summary>
        private RA3100Structure RA3100;
        /// <summary>
        /// While false, property changes caused by a refresh from the model send no command,
        /// because SendCmdLowerThreshold, SendCmdUpperThreshold and SendCmdFilter all test it.
        /// </summary>
        private bool IsCmdEnabled = true;
        /// <summary>
        /// Checked by UpdateLowerThreshold; no code here sets it to false.
        /// </summary>
        private bool DoUpdateUpperThreshold = true;
        /// <summary>
        /// While false, a change to UpperThreshold keeps _UpperThresholdADCount as it is instead of
        /// recomputing it from the truncated analog value, so a count set by a jog or a model
        /// refresh survives.
        /// </summary>
        private bool DoUpdateUpperThresholdADCount = true;
        /// <summary>
        /// Same guard as the upper one, for LowerThreshold and _LowerThresholdADCount.
        /// </summary>
        private bool DoUpdateLowerThresholdADCount = true;
        /// <summary>
        /// Entry that turns the trigger channel off; it has no Ch. Other code recognises it by
        /// comparing ChText with the same "OFF_" resource string.
        /// </summary>
        private ChannelItem OffChannelItem = new ChannelItem() { ChText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_") };
        /// <summary>
        /// A plain List, so UpdateChannelItems raises PropertyChanged by hand after it refills the
        /// list.
        /// </summary>
        public List<ChannelItem> ChannelItems = new List<ChannelItem>();
        /// <summary>
        /// Selected channel entry; its Ch is null for the off entry, which many methods below check
        /// before using it.
        /// </summary>
        private ChannelItem _ChannelItem;
        public ChannelItem ChannelItem
        {
            get { return _ChannelItem; }
            set
            {
                // The PropertyChanged subscription moves from the old channel to the new one, so
                // Ch_PropertyChanged only hears the selected channel.
                if (_ChannelItem != null && _ChannelItem.Ch != null)
                {
                    _ChannelItem.Ch.PropertyChanged -= Ch_PropertyChanged;
                }

                // SetProperty raises PropertyChanged only when the value changes, and that event
                // runs the refresh chain in UctlSideMenuTrgSettingViewModel_PropertyChanged.
                SetProperty(ref _ChannelItem, value);

                if (_ChannelItem != null && _ChannelItem.Ch != null)
                {
                    _ChannelItem.Ch.PropertyChanged += Ch_PropertyChanged;
                }
            }
        }
        /// <summary>
        /// Each detection choice is one shared instance, so the items assigned in UpdateDetection
        /// are the same objects held in DetectionItems.
        /// </summary>
        private DetectionItem UpDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.UP };
        private DetectionItem DownDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.Down };
        private DetectionItem WinInDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.WindowIn };
        private DetectionItem WinOutDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.WindouwOut };
        private DetectionItem BitOrDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.OR };
        private DetectionItem BitAndDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.AND };
        /// <summary>
        /// Refilled per module type by UpdateDetectionItems: OR and AND for RA30_105, the four
        /// analog types otherwise.
        /// </summary>
        public ObservableCollection<DetectionItem> DetectionItems = new ObservableCollection<DetectionItem>();
        private DetectionItem _DetectionItem;
        public DetectionItem DetectionItem
        {
            get { return _DetectionItem; }
            set
            {
                SetProperty(ref _DetectionItem, value);
            }
        }
        /// <summary>
        /// Signed AD count for the shown upper threshold, negated when WaveInversion is set; the
        /// send methods multiply by the same sign again, which gives back the raw count.
        /// </summary>
        private int _UpperThresholdADCount;
        private double _UpperThreshold;
        /// <summary>
        /// Shown upper threshold in analog units; a change goes through UpperThresholdChanged,
        /// which may send a command.
        /// </summary>
        public double UpperThreshold
        {
            get { return _UpperThreshold; }
            set
            {
                SetProperty(ref _UpperThreshold, value);
            }
        }
        /// <summary>
        /// For Up and Down detection the single threshold shown is kept in these lower-threshold
        /// fields; the entry box, jog handler and LowerThresholdVisibility all use them.
        /// </summary>
        private int _LowerThresholdADCount;
        private double _LowerThreshold;
        public double LowerThreshold
        {
            get { return _LowerThreshold; }
            set
            {
                SetProperty(ref _LowerThreshold, value);
            }
        }
        /// <summary>
        /// ThresholdMax and ThresholdMin bound the whole input range, ordered from the analog
        /// values of the channel's Max and Min counts.
        /// </summary>
        private double _ThresholdMax;
        public double ThresholdMax
        {
            get { return _ThresholdMax; }
            set
            {
                SetProperty(ref _ThresholdMax, value);
            }
        }
        private double _ThresholdMin;
        public double ThresholdMin
        {
            get { return _ThresholdMin; }
            set
            {
                SetProperty(ref _ThresholdMin, value);
            }
        }
        /// <summary>
        /// The upper threshold may range between the analog value of Ch.Max and the current
        /// LowerThreshold; both ends are set in UpdateMaxMin.
        /// </summary>
        private double _UpperThresholdMax;
        public double UpperThresholdMax
        {
            get { return _UpperThresholdMax; }
            set
            {
                SetProperty(ref _UpperThresholdMax, value);
            }
        }
        private double _UpperThresholdMin;
        public double UpperThresholdMin
        {
            get { return _UpperThresholdMin; }
            set
            {
                SetProperty(ref _UpperThresholdMin, value);
            }
        }
        /// <summary>
        /// The lower threshold may range between the current UpperThreshold and the analog value of
        /// Ch.Min.
        /// </summary>
        private double _LowerThresholdMax;
        public double LowerThresholdMax
        {
            get { return _LowerThresholdMax; }
            set
            {
                SetProperty(ref _LowerThresholdMax, value);
            }
        }
        private double _LowerThresholdMin;
        public double LowerThresholdMin
        {
            get { return _LowerThresholdMin; }
            set
            {
                SetProperty(ref _LowerThresholdMin, value);
            }
        }
        private UctlInputValuePanel.SIPrefixesEnum _SIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
        public UctlInputValuePanel.SIPrefixesEnum SIPrefixes
        {
            get { return _SIPrefixes; }
            set
            {
                SetProperty(ref _SIPrefixes, value);
            }
        }
        private int _Filter;
        public int Filter
        {
            get { return _Filter; }
            set
            {
                SetProperty(ref _Filter, value);
            }
        }
        private string _UnitText;
        public string UnitText
        {
            get { return _UnitText; }
            set
            {
                SetProperty(ref _UnitText, value);
            }
        }
        /// <summary>
        /// Eight bit buttons of a logic trigger; index i stands for bit i of the active mask and of
        /// the pattern sent in BitChBtn_Click.
        /// </summary>
        private BitPatternCh[] BitPatternChs = new BitPatternCh[] { new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh() };
        public BitPatternCh BitPatternCh1
        {
            get { return BitPatternChs[0]; }
        }
        public BitPatternCh BitPatternCh2
        {
            get { return BitPatternChs[1]; }
        }
        public BitPatternCh BitPatternCh3
        {
            get { return BitPatternChs[2]; }
        }
        public BitPatternCh BitPatternCh4
        {
            get { return BitPatternChs[3]; }
        }
        public BitPatternCh BitPatternCh5
        {
            get { return BitPatternChs[4]; }
        }
        public BitPatternCh BitPatternCh6
        {
            get { return BitPatternChs[5]; }
        }
        public BitPatternCh BitPatternCh7
        {
            get { return BitPatternChs[6]; }
        }
        public BitPatternCh BitPatternCh8
        {
            get { return BitPatternChs[7]; }
        }
        /// <summary>
        /// True only in the Monitor display state, as set by UpdateEnabled.
        /// </summary>
        private bool _Enabled = true;
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                SetProperty(ref _Enabled, value);
            }
        }
        /// <summary>
        /// Hides all settings when the off entry is selected.
        /// </summary>
        private Visibility _SettingVisibility;
        public Visibility SettingVisibility
        {
            get { return _SettingVisibility; }
            set
            {
                SetProperty(ref _SettingVisibility, value);
            }
        }
        private Visibility _LowerThresholdVisibility;
        public Visibility LowerThresholdVisibility
        {
            get { return _LowerThresholdVisibility; }
            set
            {
                SetProperty(ref _LowerThresholdVisibility, value);
            }
        }
        private Visibility _UpperLowerThresholdVisibility;
        public Visibility UpperLowerThresholdVisibility
        {
            get { return _UpperLowerThresholdVisibility; }
            set
            {
                SetProperty(ref _UpperLowerThresholdVisibility, value);
            }
        }
        private Visibility _BitPatternVisibility;
        public Visibility BitPatternVisibility
        {
            get { return _BitPatternVisibility; }
            set
            {
                SetProperty(ref _BitPatternVisibility, value);
            }
        }

        /// <summary>
        /// Loads the structure and the channel list first, and subscribes to events after that, so
        /// no handler runs against an empty state.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel, CoreDispatcher dispatcer)
        {
            ViewModel = viewModel;
            Dispatcher = dispatcer;

            // UpdateRa3100 calls UpdateChannelItems as well; the second call rebuilds the same
            // list.
            UpdateRa3100();
            UpdateChannelItems();

            // Subscribing to its own PropertyChanged lets setting ChannelItem, thresholds or
            // Filter run the follow-up logic from one place.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            PropertyChanged += UctlSideMenuTrgSettingViewModel_PropertyChanged;
        }

        /// <summary>
        /// Async void event handler; only the GUIDisplayState case awaits, to move UpdateEnabled
        /// onto the UI thread.
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.MeasureBtnChecked):
                    {
                        // Switching between measure and playback swaps RA3100, so the structure is
                        // replaced before the view is refreshed from it.
                        UpdateRa3100();
                        UpdateView();
                    }
                    break;
                case nameof(MainPageViewModel.TrgMemoryChVisibility):
                    {
                        UpdateView();
                    }
                    break;
                case nameof(MainPageViewModel.MemTrgSelectedCh):
                    {
                        // The trigger channel number is one-based, so index number minus one is
                        // the MemoryTriggerCh; a previous value of zero means nothing was
                        // subscribed.
                        if (ViewModel.PreMemTrgSelectedCh > 0)
                        {
                            RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.PreMemTrgSelectedCh - 1].PropertyChanged -= MemoryTriggerCh_PropertyChanged;
                        }

                        UpdateView();
                        UpdateSubSettingVisivility();

                        // Subscribes to the newly selected trigger channel, so model changes from
                        // then on reach MemoryTriggerCh_PropertyChanged.
                        RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].PropertyChanged += MemoryTriggerCh_PropertyChanged;
                    }
                    break;
                case nameof(MainPageViewModel.RecDataSelectedFolderName):
                    {
                        // A new playback folder only matters while playback is active; otherwise
                        // the event is ignored.
                        if (!ViewModel.SaiseiBtnChecked)
                        {
                            break;
                        }

                        UpdateRa3100();
                        UpdateView();
                    }
                    break;
                case nameof(MainPageViewModel.GUIDisplayState):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateEnabled());
                    }
                    break;
            }
        }

        /// <summary>
        /// Local property changes: a new channel refreshes everything, and threshold or filter
        /// edits are sent to the device.
        /// </summary>
        private void UctlSideMenuTrgSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ChannelItem):
                    {
                        // Order matters: the detection items must exist before UpdateDetection
                        // picks one, and both threshold refreshes read DetectionItem.Detection and
                        // the inversion state before UpdateMaxMin reads the new thresholds.
                        UpdateSettingVisivility();
                        UpdateSubSettingVisivility();
                        UpdateDetectionItems();
                        UpdateDetection();
                        UpdateUpperThreshold();
                        UpdateLowerThreshold();
                        UpdateMaxMin();
                        UpdateBitPattern();
                        UpdateUnitText();
                        UpdateSIPrefixes();
                    }
                    break;
                // Also fires when UpdateUpperThreshold assigns the property; IsCmdEnabled is false
                // then, so nothing is sent.
                case nameof(UpperThreshold):
                    UpperThresholdChanged();
                    break;
                case nameof(LowerThreshold):
                    LowerThresholdChanged();
                    break;
                case nameof(Filter):
                    SendCmdFilter();
                    break;
            }
        }

        /// <summary>
        /// Changes to the selected MemoryTriggerCh are routed onto the UI dispatcher and refresh
        /// only the affected parts of the view.
        /// </summary>
        private async void MemoryTriggerCh_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MemoryTriggerCh.AnalogType):
                case nameof(MemoryTriggerCh.LogicMode):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            UpdateDetection();
                            UpdateSubSettingVisivility();

                            // With inversion the shown values depend on the detection type (window
                            // types swap upper and lower), so a new type needs both thresholds
                            // read again.
                            if (ChannelItem.Ch != null && ChannelItem.Ch.WaveInversion)
                            {
                                UpdateUpperThreshold();
                                UpdateLowerThreshold();
                            }
                        });
                    }
                    break;
                case nameof(MemoryTriggerCh.AnalogUpperThreshold):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            // Inverted window types show the device's upper threshold in the lower
                            // box, so a device upper change refreshes LowerThreshold instead.
                            if (ChannelItem.Ch != null && ChannelItem.Ch.WaveInversion &&
                                (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut ||
                                DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn))
                            {
                                UpdateLowerThreshold();
                                return;
                            }

                            UpdateUpperThreshold();
                        });
                    }
                    break;
                case nameof(MemoryTriggerCh.AnalogLowerThreshold):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            // Mirror of the case above: with inversion in a window type, the
                            // device's lower threshold is shown as the upper threshold.
                            if (ChannelItem.Ch != null && ChannelItem.Ch.WaveInversion &&
                                (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut ||
                                DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn))
                            {
                                UpdateUpperThreshold();
                                return;
                            }

                            UpdateLowerThreshold();
                        });
                    }
                    break;
                case nameof(MemoryTriggerCh.FilterTime):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateFilter());
                    }
                    break;
                case nameof(MemoryTriggerCh.LogicBitActiveInt):
                case nameof(MemoryTriggerCh.LogicBitPatternInt):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateBitPattern());
                    }
                    break;
                // A change of activity, slot or channel number may mean a different source
                // channel, so the combo selection is matched again.
                case nameof(MemoryTriggerCh.Active):
                case nameof(MemoryTriggerCh.AnalogSolot):
                case nameof(MemoryTriggerCh.AnalogChannel):
                case nameof(MemoryTriggerCh.LogicChannel):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateChannel());
                    }
                    break;
            }
        }

        /// <summary>
        /// Events of the selected Ch only; unit text and SI prefix refresh, and changes to
        /// inversion or scaling reconvert the thresholds.
        /// </summary>
        private async void Ch_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Omniace.Modules.Channel.UnitText):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            UpdateUnitText();
                            UpdateSIPrefixes();
                        });
                    }
                    break;
                case nameof(Omniace.Modules.Channel.WaveInversion):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            // Inversion reverses which device field each window box shows, so the
                            // stored counts are swapped before the refresh recomputes the analog
                            // values.
                            if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut ||
                                DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
                            {
                                int swap = _LowerThresholdADCount;
                                _LowerThresholdADCount = _UpperThresholdADCount;
                                _UpperThresholdADCount = swap;
                            }

                            UpdateDetection();
                            UpdateLowerThreshold();
                            UpdateUpperThreshold();
                            UpdateMaxMin();
                        });
                    }
                    break;
                // UpdateMaxMin already dispatches its property sets, so it is called here without
                // RunAsync.
                case nameof(Omniace.Modules.ModuleRA30_101Channel.InputRange):
                    {
                        UpdateMaxMin();
                    }
                    break;
                // A new scale or offset changes the analog value of every AD count, so both
                // thresholds and all ranges are recomputed.
                case nameof(Omniace.Modules.Channel.ConversionScale):
                case nameof(Omniace.Modules.Channel.ConversionOffset):
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            UpdateLowerThreshold();
                            UpdateUpperThreshold();
                            UpdateMaxMin();
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends a channel choice to the device and applies it only on success; on failure the
        /// combo is set back to the current ChannelItem.
        /// </summary>
        public async void ChannelCmb_DropDownClosed(object sender, object e)
        {
            ChannelItem channelItem = (sender as ComboBox).SelectedItem as ChannelItem;

            // Entries are compared by text, so picking the entry already shown sends nothing.
            if (channelItem.ChText == ChannelItem.ChText)
            {
                return;
            }

            // Turning off sends 0 in the second field with the channel fields empty; the command
            // code follows the module type of the channel now selected.
            if (channelItem.ChText == ResourceLoader.GetForViewIndependentUse().GetString("OFF_"))
            {
                ComRACentral.CmdResult result;
                if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
                {
                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S25, $"{ViewModel.MemTrgSelectedCh},0,,,,,,");
                }
                else
                {
                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S24, $"{ViewModel.MemTrgSelectedCh},0,,,,,,");
                }

                // Assigning ChannelItem only after a zero return keeps the view on what the device
                // accepted, and the assignment runs the full refresh chain.
                if (result.Ret == 0)
                {
                    ChannelItem = channelItem;
                }
                else
                {
                    (sender as ComboBox).SelectedItem = ChannelItem;
                }
                
                return;
            }

            // For RA30_105 the device gets one-based slot and channel numbers, with the channel as
            // Ch.No plus one.
            if (channelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
            {
                var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S25, $"{ViewModel.MemTrgSelectedCh},1,{channelItem.SlotNo + 1},{channelItem.Ch.No + 1},,,,");

                if (result.Ret == 0)
                {
                    ChannelItem = channelItem;
                }
                else
                {
                    (sender as ComboBox).SelectedItem = ChannelItem;
                }

                return;
            }
            else
            {
                // Analog modules send ChNoForView as the channel field instead of a computed
                // number.
                var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S24, $"{ViewModel.MemTrgSelectedCh},1,{channelItem.SlotNo + 1},{channelItem.Ch.ChNoForView},,,,");

                if (result.Ret == 0)
                {
                    ChannelItem = channelItem;
                }
                else
                {
                    (sender as ComboBox).SelectedItem = ChannelItem;
                }

                return;
            }
        }

        /// <summary>
        /// Sends a detection change in the seventh field; on a non-zero return the combo goes back
        /// to the current DetectionItem.
        /// </summary>
        public async void DetectionCmb_DropDownClosed(object sender, object e)
        {
            DetectionItem item = (sender as ComboBox).SelectedItem as DetectionItem;
            if (item.Detection == DetectionItem.Detection)
            {
                return;
            }

            if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
            {
                // For the logic module the enum's integer value minus 4 is sent as the detection
                // code.
                var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S25, $"{ViewModel.MemTrgSelectedCh},,,,,,{(int)item.Detection - 4},");

                if (result.Ret == 0)
                {
                    DetectionItem = item;
                }
                else
                {
                    (sender as ComboBox).SelectedItem = DetectionItem;
                }

                return;
            }

            // With inversion the device keeps the uninverted sense, so Up and Down are swapped
            // before sending; window types pass unchanged.
            DetectionItem.DetectionEnum Detection = item.Detection;
            if (ChannelItem.Ch.WaveInversion)
            {
                switch (item.Detection)
                {
                    case DetectionItem.DetectionEnum.UP:
                        Detection = DetectionItem.DetectionEnum.Down;
                        break;
                    case DetectionItem.DetectionEnum.Down:
                        Detection = DetectionItem.DetectionEnum.UP;
                        break;
                }
            }

            {
                var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S24, $"{ViewModel.MemTrgSelectedCh},,,,,,{(int)Detection},");

                if (result.Ret == 0)
                {
                    // The item the user picked is kept, not the swapped value, since the combo
                    // shows the inverted view.
                    DetectionItem = item;
                }
                else
                {
                    (sender as ComboBox).SelectedItem = DetectionItem;
                }

                return;
            }
        }

        /// <summary>
        /// Jog handler for the single threshold used by Up and Down detection, which lives in the
        /// lower-threshold fields.
        /// </summary>
        private async void ThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int rotation = e.Delta;

            // The step is the fine AD step unless the jog is in coarse mode; for example a step of
            // 10 and a delta of 3 move the count by 30.
            int changeAmount = ChannelItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                changeAmount = ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
            }

            _LowerThresholdADCount += changeAmount * rotation;
            
            // Utility.RoundADCount is given the fine step and the jog direction after the move.
            _LowerThresholdADCount = Utility.RoundADCount(_LowerThresholdADCount, ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta); ;

            // Clamped to the channel's Max and Min counts before the crossing check.
            if (_LowerThresholdADCount > ChannelItem.Ch.Max)
            {
                _LowerThresholdADCount = ChannelItem.Ch.Max;
            }

            if (_LowerThresholdADCount < ChannelItem.Ch.Min)
            {
                _LowerThresholdADCount = ChannelItem.Ch.Min;
            }

            // With inversion the signed counts run the other way, so crossing means going below
            // the upper count instead of reaching it; the upper count is then moved to match.
            if ((!ChannelItem.Ch.WaveInversion && _LowerThresholdADCount >= _UpperThresholdADCount) || (ChannelItem.Ch.WaveInversion && _LowerThresholdADCount < _UpperThresholdADCount))
            {
                _UpperThresholdADCount = _LowerThresholdADCount;

                // Setting UpperThreshold with DoUpdateUpperThresholdADCount false keeps the jogged
                // count, while IsCmdEnabled stays true, so UpperThresholdChanged sends it to the
                // device.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    DoUpdateUpperThresholdADCount = false;
                    UpperThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_UpperThresholdADCount);
                    DoUpdateUpperThresholdADCount = true;
                });
            }

            // The new lower count reaches the device the same way, through the LowerThreshold
            // property change.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                DoUpdateLowerThresholdADCount = false;
                LowerThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_LowerThresholdADCount);
                DoUpdateLowerThresholdADCount = true;
            });
        }

        /// <summary>
        /// Jog handler for the upper box of a window trigger; the count moves by the fine or coarse
        /// step times the delta.
        /// </summary>
        private async void UpperThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int rotation = e.Delta;

            int changeAmount = ChannelItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                changeAmount = ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
            }

            _UpperThresholdADCount += changeAmount * rotation;

            _UpperThresholdADCount = Utility.RoundADCount(_UpperThresholdADCount, ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta); ;

            // Clamps run in this order: Max first, then not below the lower count, then Min last,
            // so Min wins if the lower count lies below it.
            if (_UpperThresholdADCount > ChannelItem.Ch.Max)
            {
                _UpperThresholdADCount = ChannelItem.Ch.Max;
            }

            if (_UpperThresholdADCount < _LowerThresholdADCount)
            {
                _UpperThresholdADCount = _LowerThresholdADCount;
            }

            if (_UpperThresholdADCount < ChannelItem.Ch.Min)
            {
                _UpperThresholdADCount = ChannelItem.Ch.Min;
            }

            // Assigning on the dispatcher triggers UpperThresholdChanged, which sends the count
            // without recomputing it from the analog value.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                DoUpdateUpperThresholdADCount = false;
                UpperThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_UpperThresholdADCount);
                DoUpdateUpperThresholdADCount = true;
            });
        }

        /// <summary>
        /// Jog handler for the lower box of a window trigger; clamps to Max, then to the upper
        /// count, then to Min.
        /// </summary>
        private async void LowerThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int rotation = e.Delta;

            int changeAmount = ChannelItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                changeAmount = ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
            }

            _LowerThresholdADCount += changeAmount * rotation;

            _LowerThresholdADCount = Utility.RoundADCount(_LowerThresholdADCount, ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta); ;

            if (_LowerThresholdADCount > ChannelItem.Ch.Max)
            {
                _LowerThresholdADCount = ChannelItem.Ch.Max;
            }

            if (_LowerThresholdADCount > _UpperThresholdADCount)
            {
                _LowerThresholdADCount = _UpperThresholdADCount;
            }

            if (_LowerThresholdADCount < ChannelItem.Ch.Min)
            {
                _LowerThresholdADCount = ChannelItem.Ch.Min;
            }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                DoUpdateLowerThresholdADCount = false;
                LowerThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_LowerThresholdADCount);
                DoUpdateLowerThresholdADCount = true;
            });
        }

        /// <summary>
        /// Entry handler for the single threshold: the typed value is truncated to the setting
        /// format and may push the upper count along.
        /// </summary>
        private async void ThresholdTxt_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                double inputValue = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);
                // The analog value becomes a signed AD count, negated under inversion like the
                // stored counts.
                int lODelta = ChannelItem.Ch.AnalogToADCount(inputValue) * (ChannelItem.Ch.WaveInversion ? -1 : 1);

                // Same crossing rule as in the jog handler; when met, the upper count takes the
                // new value and is sent through the UpperThreshold property change.
                if ((!ChannelItem.Ch.WaveInversion && lODelta >= _UpperThresholdADCount) || (ChannelItem.Ch.WaveInversion && lODelta < _UpperThresholdADCount))
                {
                    _UpperThresholdADCount = lODelta;

                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        DoUpdateUpperThresholdADCount = false;
                        UpperThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_UpperThresholdADCount);
                        DoUpdateUpperThresholdADCount = true;
                    });
                }

                // If the box already holds the truncated value, LowerThresholdChanged is called
                // directly; otherwise the truncated value is written to the box.
                if ((double)box.InputValue == inputValue)
                {
                    LowerThresholdChanged();
                }
                else
                {
                    box.InputValue = inputValue;
                }
            }
        }

        /// <summary>
        /// Entry handler for the lower window box; it truncates the value and, when the box already
        /// holds it, calls LowerThresholdChanged directly.
        /// </summary>
        private void LowerThresholdTxt_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                double inputValue = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);

                if ((double)box.InputValue == inputValue)
                {
                    LowerThresholdChanged();
                }
                else
                {
                    box.InputValue = inputValue;
                }
            }
        }

        /// <summary>
        /// Entry handler for the upper window box; same pattern, ending in UpperThresholdChanged.
        /// </summary>
        private void UpperThresholdTxt_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                double inputValue = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);

                if ((double)box.InputValue == inputValue)
                {
                    UpperThresholdChanged();
                }
                else
                {
                    box.InputValue = inputValue;
                }
            }
        }

        /// <summary>
        /// Each threshold box gets its own jog and entry handlers when it loads (as the search panel's boxes do).
        /// </summary>
        public void ThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(ThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(ThresholdTxt_InputValuePanelAfterProc);
        }
        /// <summary>
        /// Binds the upper box's jog and entry callbacks to the upper-threshold handlers.
        /// </summary>
        public void UpperThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(UpperThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(UpperThresholdTxt_InputValuePanelAfterProc);
        }
        /// <summary>
        /// Binds the lower box's jog and entry callbacks to the lower-threshold handlers.
        /// </summary>
        public void LowerThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(LowerThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(LowerThresholdTxt_InputValuePanelAfterProc);
        }

        /// <summary>
        /// The single threshold is the lower-threshold field, so focusing its box sets the lower
        /// flag on the main view model.
        /// </summary>
        private void ThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.TriggerLowerThresholdChanging = true;
        }

        private void ThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.TriggerLowerThresholdChanging = false;
        }

        private void UpperThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.TriggerUpperThresholdChanging = true;
        }

        private void UpperThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.TriggerUpperThresholdChanging = false;
        }

        private void LowerThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.TriggerLowerThresholdChanging = true;
        }

        private void LowerThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.TriggerLowerThresholdChanging = false;
        }

        /// <summary>
        /// Moves one bit button to its next state, rebuilds the eight-bit masks and sends them with
        /// S25; on a non-zero return the button goes back to its previous state.
        /// </summary>
        public async void BitChBtn_Click(object sender, RoutedEventArgs e)
        {
            var item = ((sender as Button).Tag as BitPatternCh);

            // The state changes before the masks are built, so the masks include the new state of
            // this bit.
            item.ChangeNextState();

            int active = 0;
            int pattern = 0;
            // Bit i adds 2 to the power i; for example active bits 0 and 2 give an active mask of
            // 1 + 4 = 5.
            for (int i = 0; i < 8; i++)
            {
                if (BitPatternChs[i].BitActive == 1)
                {
                    active += (int)Math.Pow(2, i);
                }

                if (BitPatternChs[i].BitPattern == 1)
                {
                    pattern += (int)Math.Pow(2, i);
                }
            }
            
            string patternStr = string.Empty;
            // Only the field that the new state affects is sent. An empty field leaves the device
            // value unchanged. L (reached from Off) sends both the active mask and the pattern.
            if (item.BitState == BitPatternCh.BitStateEnum.L || item.BitState == BitPatternCh.BitStateEnum.H)
            {
                patternStr = pattern.ToString();
            }

            string activeStr = string.Empty;
            if (item.BitState == BitPatternCh.BitStateEnum.L || item.BitState == BitPatternCh.BitStateEnum.Off)
            {
                activeStr = active.ToString();
            }

            var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S25, $"{ViewModel.MemTrgSelectedCh},,,,{activeStr},{patternStr},,");

            // On success the masks in the model are not set here; only a failure changes the local
            // state, by undoing the button.
            if (result.Ret != 0)
            {
                item.ChangePreState();
                return;
            }
        }

        /// <summary>
        /// Recomputes the upper AD count (unless suppressed) and sends it to the device field that
        /// the box stands for.
        /// </summary>
        private void UpperThresholdChanged()
        {
            UpdateUpperThresholdADCount();

            // For inverted window types the upper box shows the device's lower threshold, so the
            // count goes out as a lower-threshold command.
            if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut ||
                DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
            {
                if(ChannelItem.Ch.WaveInversion)
                {
                    SendCmdLowerThreshold(_UpperThresholdADCount); 
                }
                else
                {
                    SendCmdUpperThreshold(_UpperThresholdADCount);
                }
            }
            else
            {
                SendCmdUpperThreshold(_UpperThresholdADCount);
            }

            // The lower box's allowed range depends on UpperThreshold, so the ranges are
            // recomputed after every change.
            UpdateMaxMin();
        }

        /// <summary>
        /// Mirror of UpperThresholdChanged: inverted window types send the lower box's count as the
        /// device's upper threshold.
        /// </summary>
        private void LowerThresholdChanged()
        {
            UpdateLowerThresholdADCount();

            if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut ||
                DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
            {
                if (ChannelItem.Ch.WaveInversion)
                {
                    SendCmdUpperThreshold(_LowerThresholdADCount); 
                }
                else
                {
                    SendCmdLowerThreshold(_LowerThresholdADCount); 
                }
            }
            else
            {
                SendCmdLowerThreshold(_LowerThresholdADCount);
            }

            // The upper box's allowed range depends on LowerThreshold, so the ranges are
            // recomputed here too.
            UpdateMaxMin();
        }

        /// <summary>
        /// The off entry has no Ch, so the last unit text is kept.
        /// </summary>
        private void UpdateUnitText()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            UnitText = ChannelItem.Ch.UnitText;
        }

        /// <summary>
        /// Picks the live or the playback structure and moves the trigger-channel subscription to
        /// it, so model events come from the structure now shown.
        /// </summary>
        private void UpdateRa3100()
        {
            if (ViewModel.PreMemTrgSelectedCh > 0 && RA3100 != null)
            {
                RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.PreMemTrgSelectedCh - 1].PropertyChanged -= MemoryTriggerCh_PropertyChanged;
            }

            // With measuring off, the playback structure is shown.
            if (!ViewModel.MeasureBtnChecked)
            {
                RA3100 = ViewModel.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = ViewModel.MainControl.RA3100;
            }

            // Slots and modules differ between the two structures, so the channel list is rebuilt
            // for the new one.
            UpdateChannelItems();

            if (ViewModel.PreMemTrgSelectedCh > 0)
            {
                RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].PropertyChanged += MemoryTriggerCh_PropertyChanged;
            }
        }

        /// <summary>
        /// Rebuilds the combo list: the off entry first, then one entry per channel of each
        /// inserted slot whose module is known.
        /// </summary>
        private void UpdateChannelItems()
        {
            ChannelItems.Clear();

            ChannelItems.Add(OffChannelItem);

            foreach (var slot in RA3100.Slot)
            {
                // Slots that are neither inserted nor newly inserted give no entries.
                if (slot.Status != Slot.SlotStatus.Inserted && slot.Status != Slot.SlotStatus.NewInserted)
                {
                    continue;
                }

                if (slot.Module is Modules.ModuleUnknown)
                {
                    continue;
                }

                foreach (var ch in slot.Module.Channels)
                {
                    // Slots are shown one-based; for example slot No 0 with ChNoForView "2" gives
                    // text made from "1" and "2".
                    string slotNO = (slot.No + 1).ToString();
                    string slotCH = ch.ChNoForView;
                    var item = new ChannelItem();
                    item.ChText = Omniace.Modules.Channel.MakeChNumberText(slotNO, slotCH);
                    item.SlotNo = slot.No;
                    item.Ch = ch;
                    ChannelItems.Add(item);
                }
            }

            RaisePropertyChanged(nameof(ChannelItems));
        }

        /// <summary>
        /// Chooses the detection choices for the module type; the off entry has no Ch and keeps the
        /// old list.
        /// </summary>
        private void UpdateDetectionItems()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            // The selection is cleared before the list is emptied, so the combo never holds an
            // item that is gone; UpdateDetection sets it again.
            DetectionItem = null;
            DetectionItems.Clear();

            if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
            {
                DetectionItems.Add(BitOrDetectionItem);
                DetectionItems.Add(BitAndDetectionItem);
            }
            else
            {
                DetectionItems.Add(UpDetectionItem);
                DetectionItems.Add(DownDetectionItem);
                DetectionItems.Add(WinInDetectionItem);
                DetectionItems.Add(WinOutDetectionItem);
            }

            RaisePropertyChanged(nameof(DetectionItems));
        }

        /// <summary>
        /// Re-reads every shown setting from the model, but only while the trigger channel panel is
        /// visible.
        /// </summary>
        private void UpdateView()
        {
            if (ViewModel.TrgMemoryChVisibility == Visibility.Collapsed)
            {
                return;
            }
            
            // The channel is matched first because the later steps read ChannelItem.Ch and its
            // inversion state.
            UpdateChannel();
            UpdateDetection();
            UpdateLowerThreshold();
            UpdateUpperThreshold();
            UpdateFilter();
            UpdateBitPattern();
        }

        /// <summary>
        /// Finds the combo entry whose text matches the text built for the selected trigger
        /// channel; if none matches, ChannelItem stays as it was.
        /// </summary>
        private void UpdateChannel()
        {
            string chText = UctlSideMenuTrgMemoryViewModel.GetChText(RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1], RA3100);

            // The off entry is picked here, and the loop below finds it again because its ChText
            // is the same resource string.
            if (chText == ResourceLoader.GetForViewIndependentUse().GetString("OFF_"))
            {
                ChannelItem = OffChannelItem;
            }

            foreach (var item in ChannelItems)
            {
                if (item.ChText != chText)
                {
                    continue;
                }

                ChannelItem = item;
                break;
            }
        }

        /// <summary>
        /// Maps the model's trigger type to a shared detection item; the logic module uses
        /// LogicMode, analog modules AnalogType.
        /// </summary>
        private void UpdateDetection()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
            {
                switch (RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].LogicMode)
                {
                    case MemoryTriggerCh.LogicModeEnum.OR:
                        DetectionItem = BitOrDetectionItem;
                        break;
                    case MemoryTriggerCh.LogicModeEnum.AND:
                        DetectionItem = BitAndDetectionItem;
                        break;
                }
            }
            else
            {
                switch (RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogType)
                {
                    // Under inversion the device's Up is shown as Down and its Down as Up, the
                    // reverse of the swap in DetectionCmb_DropDownClosed.
                    case MemoryTriggerCh.AnalogTypeEnum.Up:
                        if (ChannelItem.Ch.WaveInversion)
                        {
                            DetectionItem = DownDetectionItem;
                        }
                        else
                        {
                            DetectionItem = UpDetectionItem;
                        }
                        break;
                    case MemoryTriggerCh.AnalogTypeEnum.Down:
                        if (ChannelItem.Ch.WaveInversion)
                        {
                            DetectionItem = UpDetectionItem;
                        }
                        else
                        {
                            DetectionItem = DownDetectionItem;
                        }
                        break;
                    case MemoryTriggerCh.AnalogTypeEnum.WindowIn:
                        DetectionItem = WinInDetectionItem;
                        // For WindowIn the upper AD count is also recomputed from the current
                        // UpperThreshold, unless DoUpdateUpperThresholdADCount is false.
                        UpdateUpperThresholdADCount();
                        break;
                    case MemoryTriggerCh.AnalogTypeEnum.WindouwOut:
                        DetectionItem = WinOutDetectionItem;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the upper threshold from the model and sets both the shown value and the signed AD
        /// count without sending anything back.
        /// </summary>
        private void UpdateUpperThreshold()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            if (ChannelItem.Ch.ConversionSetting == null)
            {
                return;
            }

            // Both flags are lowered while UpperThreshold is assigned: IsCmdEnabled stops the
            // resulting change from sending a command, and the other keeps the exact count instead
            // of one taken from the truncated analog value.
            IsCmdEnabled = false;
            DoUpdateUpperThresholdADCount = false;

            if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut ||
                DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
            {
                // Inverted window types take the device's lower threshold into the upper box, as
                // in MemoryTriggerCh_PropertyChanged.
                if (ChannelItem.Ch.WaveInversion)
                {
                    UpperThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogLowerThreshold), Constant.MeasuredValueSettingFormat);
                    // The count is negated under inversion; for example a device count of 200 is
                    // stored as -200 and sent back as 200.
                    _UpperThresholdADCount = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogLowerThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
                }
                else
                {
                    UpperThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogUpperThreshold), Constant.MeasuredValueSettingFormat);
                    _UpperThresholdADCount = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogUpperThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
                }
            }
            else
            {
                UpperThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogUpperThreshold), Constant.MeasuredValueSettingFormat);
                _UpperThresholdADCount = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogUpperThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
            }

            // Restored only after the assignment, so later user edits send commands again.
            IsCmdEnabled = true;
            DoUpdateUpperThresholdADCount = true;
        }

        /// <summary>
        /// Reads the lower threshold from the model, with the same flag guards and inversion
        /// mapping as UpdateUpperThreshold.
        /// </summary>
        private void UpdateLowerThreshold()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            if (ChannelItem.Ch.ConversionSetting == null)
            {
                return;
            }

            if (!DoUpdateUpperThreshold)
            {
                return;
            }

            IsCmdEnabled = false;
            DoUpdateLowerThresholdADCount = false;

            if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut ||
                DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
            {
                if (ChannelItem.Ch.WaveInversion)
                {
                    LowerThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogUpperThreshold), Constant.MeasuredValueSettingFormat);
                    _LowerThresholdADCount = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogUpperThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
                }
                else
                {
                    LowerThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogLowerThreshold), Constant.MeasuredValueSettingFormat);
                    _LowerThresholdADCount = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogLowerThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
                }
            }
            else
            {
                LowerThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogLowerThreshold), Constant.MeasuredValueSettingFormat);
                _LowerThresholdADCount = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogLowerThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
            }

            IsCmdEnabled = true;
            DoUpdateLowerThresholdADCount = true;
        }

        /// <summary>
        /// Turns the shown upper analog value into a signed AD count; skipped while a refresh or
        /// jog has set the count directly.
        /// </summary>
        private void UpdateUpperThresholdADCount()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            if (ChannelItem.Ch.ConversionSetting == null)
            {
                return;
            }

            if (!DoUpdateUpperThresholdADCount)
            {
                return;
            }

            _UpperThresholdADCount = ChannelItem.Ch.AnalogToADCount(UpperThreshold) * (ChannelItem.Ch.WaveInversion ? -1 : 1);
        }

        /// <summary>
        /// Turns the shown lower analog value into a signed AD count, with the same guards as the
        /// upper version.
        /// </summary>
        private void UpdateLowerThresholdADCount()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            if (ChannelItem.Ch.ConversionSetting == null)
            {
                return;
            }

            if (!DoUpdateLowerThresholdADCount)
            {
                return;
            }

            _LowerThresholdADCount = ChannelItem.Ch.AnalogToADCount(LowerThreshold) * (ChannelItem.Ch.WaveInversion ? -1 : 1);
        }

        /// <summary>
        /// Computes all allowed ranges from the channel limits and the current thresholds, then
        /// sets them on the dispatcher.
        /// </summary>
        private async void UpdateMaxMin()
        {
            if (ChannelItem.Ch == null || ChannelItem.Ch.ConversionSetting == null)
            {
                return;
            }

            // Ch.Max and Ch.Min are converted without inversion; Math.Max and Math.Min below order
            // the two results whatever the sign of the scale.
            double value1 = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(ChannelItem.Ch.Max);
            double value2 = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(ChannelItem.Ch.Min);
            double upperValue1 = value1;
            // The thresholds are read before the await, so each range is built from one consistent
            // pair of values.
            double upperValue2 = LowerThreshold;
            double lowerValue1 = UpperThreshold;
            double lowerValue2 = value2;

            // Example: Max maps to 10 and Min to -10, with lower 2 and upper 5, giving a full
            // range of -10 to 10, an upper range of 2 to 10 and a lower range of -10 to 5.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ThresholdMax = Math.Max(value1, value2);
                ThresholdMin = Math.Min(value1, value2);
                UpperThresholdMax = Math.Max(upperValue1, upperValue2);
                UpperThresholdMin = Math.Min(upperValue1, upperValue2);
                LowerThresholdMax = Math.Max(lowerValue1, lowerValue2);
                LowerThresholdMin = Math.Min(lowerValue1, lowerValue2);
            });      
        }

        /// <summary>
        /// The off entry keeps the previous prefix.
        /// </summary>
        private void UpdateSIPrefixes()
        {
            if (ChannelItem.Ch == null)
            {
                return;
            }

            SIPrefixes = ChannelItem.Ch.ValueSIPrefixes;
        }

        /// <summary>
        /// IsCmdEnabled is lowered so that setting Filter from the model does not send it back
        /// through SendCmdFilter.
        /// </summary>
        private void UpdateFilter()
        {
            IsCmdEnabled = false;

            Filter = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].FilterTime;

            IsCmdEnabled = true;
        }

        /// <summary>
        /// Copies the eight model bools into the 0/1 fields of the bit buttons; this does not
        /// depend on the module type.
        /// </summary>
        private void UpdateBitPattern()
        {
            MemoryTriggerCh ch = RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1];
            for (int i = 0; i < 8; i++)
            {
                BitPatternChs[i].BitActive = ch.LogicBitActive[i] == true ? 1 : 0;
                BitPatternChs[i].BitPattern = ch.LogicBitPattern[i] == true ? 1 : 0;
            }
        }

        /// <summary>
        /// Editing is enabled only in the Monitor display state.
        /// </summary>
        private void UpdateEnabled()
        {
            Enabled = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        /// <summary>
        /// Hides all settings when the off entry is selected, by comparing ChText with the same
        /// resource string as OffChannelItem.
        /// </summary>
        private void UpdateSettingVisivility()
        {
            if (ChannelItem.ChText == ResourceLoader.GetForViewIndependentUse().GetString("OFF_"))
            {
                SettingVisibility = Visibility.Collapsed;
            }
            else
            {
                SettingVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the controls for the current type: bit buttons for the logic module, one threshold
        /// for Up and Down, or the upper and lower pair for window types.
        /// </summary>
        private void UpdateSubSettingVisivility()
        {
            if (ChannelItem == null || ChannelItem.Ch == null)
            {
                return;
            }

            // The logic module shows only the bit pattern, whatever AnalogType holds.
            if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
            {
                LowerThresholdVisibility = Visibility.Collapsed;
                UpperLowerThresholdVisibility = Visibility.Collapsed;
                BitPatternVisibility = Visibility.Visible;
                return;
            }

            switch (RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1].AnalogType)
            {
                case MemoryTriggerCh.AnalogTypeEnum.Up:
                case MemoryTriggerCh.AnalogTypeEnum.Down:
                    LowerThresholdVisibility = Visibility.Visible;
                    UpperLowerThresholdVisibility = Visibility.Collapsed;
                    BitPatternVisibility = Visibility.Collapsed;
                    break;
                case MemoryTriggerCh.AnalogTypeEnum.WindowIn:
                case MemoryTriggerCh.AnalogTypeEnum.WindouwOut:
                    LowerThresholdVisibility = Visibility.Collapsed;
                    UpperLowerThresholdVisibility = Visibility.Visible;
                    BitPatternVisibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Sends a lower-threshold count in the sixth S24 field; on a non-zero return both
        /// thresholds are read again from the model, which sends nothing.
        /// </summary>
        private async void SendCmdLowerThreshold(int thresholdADCount)
        {
            if (ChannelItem.Ch != null && IsCmdEnabled)
            {
                // The stored count is multiplied by the inversion sign again, which gives the raw
                // device count.
                var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S24, $"{ViewModel.MemTrgSelectedCh},,,,,{thresholdADCount * (ChannelItem.Ch.WaveInversion ? -1 : 1)},,");

                if (result.Ret != 0)
                {
                    UpdateLowerThreshold();
                    UpdateUpperThreshold();

                    return;
                }
            }
        }
        /// <summary>
        /// Sends an upper-threshold count in the fifth S24 field, with the same sign handling and
        /// the same rollback on failure.
        /// </summary>
        private async void SendCmdUpperThreshold(int thresholdADCount)
        {
            if (ChannelItem.Ch != null && IsCmdEnabled)
            {
                var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S24, $"{ViewModel.MemTrgSelectedCh},,,,{thresholdADCount * (ChannelItem.Ch.WaveInversion ? -1 : 1)},,,");

                if (result.Ret != 0)
                {
                    UpdateUpperThreshold();
                    UpdateLowerThreshold();

                    return;
                }
            }
        }

        /// <summary>
        /// Sends the filter time in the eighth field, using S25 for the logic module and S24
        /// otherwise; a failure reloads Filter from the model.
        /// </summary>
        private async void SendCmdFilter()
        {
            if (ChannelItem.Ch != null && IsCmdEnabled)
            {
                ComRACentral.CmdResult result;
                if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
                {
                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S25, $"{ViewModel.MemTrgSelectedCh},,,,,,,{Filter}");
                }
                else
                {
                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S24, $"{ViewModel.MemTrgSelectedCh},,,,,,,{Filter}");
                }

                // UpdateFilter lowers IsCmdEnabled, so the rollback does not send the old value
                // again.
                if (result.Ret != 0)
                {
                    UpdateFilter();

                    return;
                }
            }
        }
    }
}
