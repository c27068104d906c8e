/*
 * Backs a side-menu panel that shows memory blocks for live recording and for replayed data: how
 * many blocks exist, which one is viewed, its slider bounds, whether it can be changed, and the
 * trigger time and interval strings for the viewed block. Initialize must run first, because it
 * sets mainVM and the Dispatcher that almost every other member relies on. Events from the main
 * view model and from the device status and parameters either set state directly or call
 * UpdateViewAsync, which queues UpdateView on the UI dispatcher. UpdateView recomputes counts and
 * bounds for the current display state and assigns ViewBlockNo. That setter mirrors the value into
 * mainVM.MemoryBlockViewNo and rebuilds the trigger strings via UpdateTrgTime and
 * SetTrgTimeString.
 */
using System;
using Windows.UI.Core;
using Omniace.Models;

namespace Omniace.ViewModels
{
    public class UctlSideMenuMemoryBlockViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Copied from the memory status event while in Record state; UpdateView does not recompute
        /// it.
        /// </summary>
        private int _RecordingBlockNo;
        public int RecordingBlockNo
        {
            get { return _RecordingBlockNo; }
            set { SetProperty(ref _RecordingBlockNo, value); }
        }

        /// <summary>
        /// Number of blocks that can be viewed. It is the upper bound for ViewBlockNo and decides
        /// in SetTrgTimeString whether a next trigger exists.
        /// </summary>
        private int _RecordBlockNo;
        public int RecordBlockNo
        {
            get { return _RecordBlockNo; }
            set { SetProperty(ref _RecordBlockNo, value); }
        }

        private int _TotalBlockNo;
        public int TotalBlockNo
        {
            get { return _TotalBlockNo; }
            set
            {
                // The string is assigned before SetProperty and on every set, even an unchanged
                // one, so the text always matches the number; for example 8 gives "8".
                TotalBlockNoString = value.ToString();
                SetProperty(ref _TotalBlockNo, value);
            }
        }

        private string _TotalBlockNoString;
        public string TotalBlockNoString
        {
            get { return _TotalBlockNoString; }
            set { SetProperty(ref _TotalBlockNoString, value); }
        }

        private double _ViewBlockNo;
        public double ViewBlockNo
        {
            get { return _ViewBlockNo; }
            set
            {
                // Everything after SetProperty runs on every assignment, even when the value is
                // unchanged, so each set from UpdateView also recomputes the trigger strings.
                SetProperty(ref _ViewBlockNo, value);
                // The cast truncates, so 2.7 is stored as 2. In Monitor state neither per-mode
                // copy changes.
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                {
                    ViewBlockNoForKiroku = (int)value;
                }
                else if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    ViewBlockNoForSaisei = (int)value;
                }

                // If mainVM reports this change back through PropertyChanged, the values already
                // match and the handler does not write ViewBlockNo again.
                mainVM.MemoryBlockViewNo = (int)value;

                UpdateTrgTime();
            }
        }

        /// <summary>
        /// Bounds set in UpdateView and used by IncrementViewBlockNo and DecrementViewBlockNo to
        /// clamp the viewed block.
        /// </summary>
        private double _ViewBlockNoMax;
        public double ViewBlockNoMax
        {
            get { return _ViewBlockNoMax; }
            set { SetProperty(ref _ViewBlockNoMax, value); }
        }

        private double _ViewBlockNoMin;
        public double ViewBlockNoMin
        {
            get { return _ViewBlockNoMin; }
            set { SetProperty(ref _ViewBlockNoMin, value); }
        }

        /// <summary>
        /// Set in UpdateView, and forced to false at its end whenever the search control is shown.
        /// </summary>
        private bool _ViewBlockNoIsEnable;
        public bool ViewBlockNoIsEnable
        {
            get { return _ViewBlockNoIsEnable; }
            set { SetProperty(ref _ViewBlockNoIsEnable, value); }
        }

        /// <summary>
        /// Pre-trigger position as text. It is left empty in Replay state when no recorded-data
        /// folder is selected.
        /// </summary>
        private string _SettingKirokuPreTrigger = string.Empty;
        public string SettingKirokuPreTrigger
        {
            get { return _SettingKirokuPreTrigger; }
            set { SetProperty(ref _SettingKirokuPreTrigger, value); }
        }

        /// <summary>
        /// Formatted trigger time of the viewed block, or "---" when there is none to show.
        /// </summary>
        private string _TrgPointTimeFromRecordStart;
        public string TrgPointTimeFromRecordStart
        {
            get { return _TrgPointTimeFromRecordStart; }
            set { SetProperty(ref _TrgPointTimeFromRecordStart, value); }
        }

        private string _TrgIntervalFromPreviousTrg;
        public string TrgIntervalFromPreviousTrg
        {
            get { return _TrgIntervalFromPreviousTrg; }
            set { SetProperty(ref _TrgIntervalFromPreviousTrg, value); }
        }

        private string _TrgIntervalToNextTrg;
        public string TrgIntervalToNextTrg
        {
            get { return _TrgIntervalToNextTrg; }
            set { SetProperty(ref _TrgIntervalToNextTrg, value); }
        }


        /// <summary>
        /// Null until Initialize runs. Any setter or handler that reads it fails before then.
        /// </summary>
        private MainPageViewModel mainVM;
        /// <summary>
        /// Used to run UpdateView and the event-driven property writes on the UI thread.
        /// </summary>
        private CoreDispatcher Dispatcher;


        /// <summary>
        /// Viewed block remembered for Record state; UpdateView restores it into ViewBlockNo.
        /// </summary>
        private int _ViewBlockNoForKiroku;
        public int ViewBlockNoForKiroku
        {
            get { return _ViewBlockNoForKiroku; }
            set
            {
                // mainVM is told with false, before the store, only when the value actually
                // changes; assigning the same number raises nothing.
                if (_ViewBlockNoForKiroku != value)
                {
                    mainVM.OnMemoryViewBlockNoChangedArgs(false);
                }
                _ViewBlockNoForKiroku = value;
            }
        }

        /// <summary>
        /// Viewed block remembered for Replay state; it works like the Record copy but notifies
        /// mainVM with true.
        /// </summary>
        private int _ViewBlockNoForSaisei;
        public int ViewBlockNoForSaisei
        {
            get { return _ViewBlockNoForSaisei; }
            set
            {
                if (_ViewBlockNoForSaisei != value)
                {
                    mainVM.OnMemoryViewBlockNoChangedArgs(true);
                }
                _ViewBlockNoForSaisei = value;
            }
        }

        public void Initialize(MainPageViewModel mainPageViewModel, CoreDispatcher dispatcher)
        {
            // The dispatcher is stored first, and mainVM before any subscription, so handlers that
            // fire right away find both set.
            Dispatcher = dispatcher;

            mainVM = mainPageViewModel;
            mainVM.MainControl.RA3100.RA3100MemStatus.UpdateMemoryBlockRecordBlockEvent += (s, e) => RA3100MemStatus_UpdateMemoryBlockRecordBlock(s, e);
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            mainVM.KirokuDataUpdated += new EventHandler<MainPageViewModel.KirokuDataUpdatedEventArgs>(MainVM_KirokuDataUpdated);
            mainVM.RA3100FinishedInitialization += new EventHandler<MainPageViewModel.RA3100FinishedInitializationEventArgs>(MainVM_RA3100FinishedInitialization);
            mainVM.MainControl.RA3100.RA3100RecordParameter.ParameterUpdateEvent += RA3100RecordParameter_ParameterUpdateEvent;
        }

        /// <summary>
        /// A change of record parameters only triggers a full refresh.
        /// </summary>
        private async void RA3100RecordParameter_ParameterUpdateEvent(object sender, EventArgs e)
        {
            UpdateViewAsync();
        }

        private void MainVM_RA3100FinishedInitialization(object sender, MainPageViewModel.RA3100FinishedInitializationEventArgs e)
        {
        }

        /// <summary>
        /// New replay data resets the replay view to block 1. mainVM is notified only if the block
        /// was not already 1; the refresh then brings ViewBlockNo to that block.
        /// </summary>
        private void MainVM_KirokuDataUpdated(object sender, MainPageViewModel.KirokuDataUpdatedEventArgs e)
        {
            ViewBlockNoForSaisei = 1;

            UpdateViewAsync();
        }

        /// <summary>
        /// Each relevant property of the main view model maps to its own reaction; unknown names
        /// are ignored.
        /// </summary>
        private void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(mainVM.MeasureState):
                    switch (mainVM.MeasureState)
                    {
                        case MainPageViewModel.MeasureStateEnum.HeaderPrinting:
                        case MainPageViewModel.MeasureStateEnum.RecordWait:
                        case MainPageViewModel.MeasureStateEnum.RecordTriggerWait:
                        case MainPageViewModel.MeasureStateEnum.RecordPreProc:
                        case MainPageViewModel.MeasureStateEnum.Record:
                            // Entering any recording phase resets the remembered view to 0 and
                            // maxRecBlockNo to -1. Because -1 is below any RecordBlock of 0 or
                            // more, UpdateView's first read takes the `<=` branch; for example
                            // RecordBlock 0 makes maxRecBlockNo 0.
                            ViewBlockNoForKiroku = 0;
                            maxRecBlockNo = -1;
                            break;
                        default:
                            break;
                    }

                    UpdateViewAsync();
                    break;

                case nameof(mainVM.PauseChecked):
                    if (mainVM.PauseChecked && mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // Pausing in Record view jumps the remembered view to the newest recorded
                        // block.
                        ViewBlockNoForKiroku = RecordBlockNo;
                    }
                    if (mainVM.PauseChecked)
                    {
                        // maxRecBlockNo equals BlockNum once UpdateView has seen every block used.
                        // The trigger points captured here stay frozen while paused, and
                        // SetTrgTimeString shows them.
                        if (mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.BlockNum == maxRecBlockNo)
                        {
                            // RecordBlock counts from 1, so slot keyIdx-1 holds the newest trigger
                            // and keyIdx-2 the one before; for example RecordBlock 5 reads slots 4
                            // and 3.
                            int keyIdx = mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock;
                            if (keyIdx > 1)
                            {
                                curTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[keyIdx - 1].TriggerPointFromRecordStart;
                                preTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[keyIdx - 2].TriggerPointFromRecordStart;
                            }
                            else if (keyIdx == 0 && maxRecBlockNo > 1)
                            {
                                // RecordBlock is 0 after the ring has wrapped, so the last slot is
                                // the current trigger, as in the live display.
                                curTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[maxRecBlockNo - 1].TriggerPointFromRecordStart;
                                preTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[maxRecBlockNo - 2].TriggerPointFromRecordStart;
                            }
                            else if (maxRecBlockNo > 0)
                            {
                                // With keyIdx 1, or keyIdx 0 and a single block, slot 0 is current
                                // and the previous trigger is the last used slot; for example
                                // maxRecBlockNo 8 reads slots 0 and 7.
                                curTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[0].TriggerPointFromRecordStart;
                                preTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[maxRecBlockNo - 1].TriggerPointFromRecordStart;
                            }
                            else
                            {
                                // Nothing has been recorded yet, so both captured points are zero.
                                curTrgPointPause = 0;
                                preTrgPointPause = 0;
                            }
                        }
                        else
                        {
                            // The ring has not filled: the newest two slots are read the same way
                            // as above.
                            int keyIdx = mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock;
                            if (keyIdx > 1)
                            {
                                curTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[keyIdx - 1].TriggerPointFromRecordStart;
                                preTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[keyIdx - 2].TriggerPointFromRecordStart;
                            }
                            else
                            {
                                // With at most one block, slot 0 is the current trigger and the
                                // previous point is set to -1.
                                curTrgPointPause = mainVM.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[0].TriggerPointFromRecordStart;
                                preTrgPointPause = -1;
                            }
                        }
                    }

                    // The refresh runs on every pause change, checked or not.
                    UpdateViewAsync();
                    break;

                case nameof(mainVM.MemoryBtnChecked):
                    UpdateViewAsync();
                    break;

                case nameof(mainVM.MemoryBlockViewNo):
                    // The check stops the value from bouncing between the two view models.
                    if (mainVM.MemoryBlockViewNo != (int)ViewBlockNo)
                    {
                        ViewBlockNo = mainVM.MemoryBlockViewNo;
                    }

                    break;

                case nameof(mainVM.DisplaySearchControl):
                    UpdateViewAsync();
                    break;

                case nameof(mainVM.GUIDisplayState):
                    // A change of display state refreshes only while paused in Record view; other
                    // cases are refreshed by the other triggers.
                    if (mainVM.PauseChecked && mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        UpdateViewAsync();
                    }
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Starts from false and turns the block selector on only when pause and memory are both
        /// checked and the active source has at least one block. The Record branch needs
        /// RecordActive 1 and RecordBlockNo &gt; 0; the replay branch needs replay checked, a
        /// nonzero RecordActive and MemoryBlockCount &gt; 0.
        /// </summary>
        private void SetBtnIsEnable()
        {
            ViewBlockNoIsEnable = false;

            if (mainVM.PauseChecked && mainVM.MemoryBtnChecked)
            {
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record && mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 1)
                {
                    if (RecordBlockNo > 0)
                    {
                        ViewBlockNoIsEnable = true;
                    }
                }
                else if (mainVM.SaiseiBtnChecked && mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive != 0)
                {
                    if (mainVM.MainControl.RA3100ForSaisei.MemoryBlockCount > 0)
                    {
                        ViewBlockNoIsEnable = true;
                    }
                }
            }
        }

        /// <summary>
        /// Raw TriggerPointFromRecordStart values captured when pause is checked. They are
        /// formatted later together with SamplingTime.
        /// </summary>
        private long preTrgPointPause;
        private long curTrgPointPause;

        /// <summary>
        /// Status updates are ignored outside Record state. The await makes the dispatched property
        /// writes finish before the refresh is queued.
        /// </summary>
        private async void RA3100MemStatus_UpdateMemoryBlockRecordBlock(object sender, RA3100MemStatus.UpdateMemoryBlockRecordBlockEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                var a = this;
                var ev = e;
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    a.RecordingBlockNo = ev.RecordingBlockNo;
                    a.RecordBlockNo = ev.RecordBlockNo;
                });

                UpdateViewAsync();
            }
        }

        /// <summary>
        /// Highest RecordBlock seen in the current recording; -1 means reset and not yet read. When
        /// the status value drops below it, UpdateView fixes it at TotalBlockNo to mark a filled
        /// ring.
        /// </summary>
        private int maxRecBlockNo = -1;

        /// <summary>
        /// Callers do not wait for this. UpdateView runs later on the UI thread, after the caller
        /// has moved on.
        /// </summary>
        private async void UpdateViewAsync()
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                UpdateView();
            });
        }

        /// <summary>
        /// Adds one and clamps into [ViewBlockNoMin, ViewBlockNoMax]; for example view 5 with max 5
        /// stays at 5. The setter still runs, so mainVM and the trigger strings are updated even
        /// when nothing changes.
        /// </summary>
        public void IncrementViewBlockNo()
        {
            double temp;
            temp = ViewBlockNo + 1;
            if (temp > ViewBlockNoMax)
            {
                temp = ViewBlockNoMax;
            }
            else if (temp < ViewBlockNoMin)
            {
                temp = ViewBlockNoMin;
            }

            ViewBlockNo = temp;
        }

        /// <summary>
        /// Subtracts one and clamps the same way; for example view 1 with min 1 stays at 1, and
        /// view 0 with bounds 0..0 stays at 0.
        /// </summary>
        public void DecrementViewBlockNo()
        {
            double temp;
            temp = ViewBlockNo - 1;
            if (temp > ViewBlockNoMax)
            {
                temp = ViewBlockNoMax;
            }
            else if (temp < ViewBlockNoMin)
            {
                temp = ViewBlockNoMin;
            }

            ViewBlockNo = temp;
        }

        private void UpdateTrgTime()
        {
            // Monitor shows dashes. Record reads the live device and Replay reads the replay copy
            // unless no folder is selected. Any other state leaves the strings as they were.
            switch (mainVM.GUIDisplayState)
            {
                case MainPageViewModel.GUIDisplayStateEnum.Monitor:
                    TrgPointTimeFromRecordStart = "---";
                    TrgIntervalFromPreviousTrg = "---";
                    TrgIntervalToNextTrg = "---";
                    break;
                case MainPageViewModel.GUIDisplayStateEnum.Record:
                    SetTrgTimeString(mainVM.MainControl.RA3100);
                    break;
                case MainPageViewModel.GUIDisplayStateEnum.Replay:
                    if (mainVM.RecDataSelectedFolderName == string.Empty)
                    {
                        TrgPointTimeFromRecordStart = "---";
                        TrgIntervalFromPreviousTrg = "---";
                        TrgIntervalToNextTrg = "---";
                    }
                    else
                    {
                        SetTrgTimeString(mainVM.MainControl.RA3100ForSaisei);
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetTrgTimeString(RA3100Structure rA3100)
        {
            // Blocks count from 1: block n is slot n-1, its predecessor is slot n-2 and its
            // successor is slot n. The shown trigger time is the trigger point minus 1, and
            // intervals are differences between trigger points.
            double setBlockNo = 0;

            // This live path follows the device's RecordBlock rather than ViewBlockNo and returns
            // before the general path below.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record && mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2)
            {
                setBlockNo = mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock;

                if (mainVM.PauseChecked)
                {
                    // While paused, the frozen points captured by the pause handler are shown, and
                    // the next interval is not touched.
                    TrgPointTimeFromRecordStart = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, curTrgPointPause - 1, 1);
                    TrgIntervalFromPreviousTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, curTrgPointPause - preTrgPointPause, 1);
                }
                else
                {
                    if (setBlockNo > 0 && RecordBlockNo > 0)
                    {
                        // Not paused: the newest block is shown; for example RecordBlock 3 reads
                        // slot 2, with slot 1 as its predecessor.
                        long trgPoint = rA3100.RA3100MemStatus.MemoryRecordBlocks[(int)(setBlockNo - 1)].TriggerPointFromRecordStart;
                        TrgPointTimeFromRecordStart = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - 1, 1);

                        if (maxRecBlockNo == TotalBlockNo)
                        {
                            if (setBlockNo > 1)
                            {
                                long trgPointPre = rA3100.RA3100MemStatus.MemoryRecordBlocks[(int)(setBlockNo - 2)].TriggerPointFromRecordStart;
                                TrgIntervalFromPreviousTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - trgPointPre, 1);
                            }
                            else
                            {
                                // With a filled ring, block 1 follows the last slot; for example
                                // maxRecBlockNo 8 compares slot 0 with slot 7.
                                long trgPointPre = rA3100.RA3100MemStatus.MemoryRecordBlocks[maxRecBlockNo - 1].TriggerPointFromRecordStart;
                                TrgIntervalFromPreviousTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - trgPointPre, 1);
                            }
                        }
                        else
                        {
                            if (setBlockNo > 1)
                            {
                                long trgPointPre = rA3100.RA3100MemStatus.MemoryRecordBlocks[(int)(setBlockNo - 2)].TriggerPointFromRecordStart;
                                TrgIntervalFromPreviousTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - trgPointPre, 1);
                            }
                            else
                            {
                                TrgIntervalFromPreviousTrg = "---";
                            }

                            if (setBlockNo < RecordBlockNo)
                            {
                                long trgPointNext = rA3100.RA3100MemStatus.MemoryRecordBlocks[(int)setBlockNo].TriggerPointFromRecordStart;
                                TrgIntervalToNextTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPointNext - trgPoint, 1);
                            }
                        }
                    }
                    else if (maxRecBlockNo > 1 && TotalBlockNo > 0)
                    {
                        // RecordBlock 0 with a filled ring means the last slot is newest; for
                        // example maxRecBlockNo 8 reads slots 7 and 6. maxRecBlockNo > 1 keeps the
                        // predecessor index at zero or above.
                        if (setBlockNo == 0 && maxRecBlockNo == TotalBlockNo)
                        {
                            long trgPoint = rA3100.RA3100MemStatus.MemoryRecordBlocks[maxRecBlockNo - 1].TriggerPointFromRecordStart;
                            TrgPointTimeFromRecordStart = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - 1, 1);


                            long trgPointPre = rA3100.RA3100MemStatus.MemoryRecordBlocks[maxRecBlockNo - 2].TriggerPointFromRecordStart;
                            TrgIntervalFromPreviousTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - trgPointPre, 1);
                        }
                        else
                        {
                            TrgPointTimeFromRecordStart = "---";
                            TrgIntervalFromPreviousTrg = "---";
                            TrgIntervalToNextTrg = "---";
                        }
                    }
                    else
                    {
                        TrgPointTimeFromRecordStart = "---";
                        TrgIntervalFromPreviousTrg = "---";
                        TrgIntervalToNextTrg = "---";
                    }
                    // Whatever the branches above set, the next-trigger interval ends as dashes on
                    // this unpaused live path.
                    TrgIntervalToNextTrg = "---";
                }

                return;
            }

            // General path for replay and for paused RecordActive 1 recording. For example view 3
            // of 5 reads current slot 2, previous slot 1 and next slot 3; view 1 shows dashes for
            // the previous interval and view 5 shows dashes for the next.
            setBlockNo = ViewBlockNo;
            if (setBlockNo > 0 && RecordBlockNo > 0)
            {
                long trgPoint = rA3100.RA3100MemStatus.MemoryRecordBlocks[(int)(setBlockNo - 1)].TriggerPointFromRecordStart;
                TrgPointTimeFromRecordStart = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - 1, 1);

                if (setBlockNo > 1)
                {
                    long trgPointPre = rA3100.RA3100MemStatus.MemoryRecordBlocks[(int)(setBlockNo - 2)].TriggerPointFromRecordStart;
                    TrgIntervalFromPreviousTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPoint - trgPointPre, 1);
                }
                else
                {
                    TrgIntervalFromPreviousTrg = "---";
                }
                if (setBlockNo < RecordBlockNo)
                {
                    long trgPointNext = rA3100.RA3100MemStatus.MemoryRecordBlocks[(int)setBlockNo].TriggerPointFromRecordStart;
                    TrgIntervalToNextTrg = MainPageViewModel.GetXAxisScaleString(rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime, trgPointNext - trgPoint, 1);
                }
                else
                {
                    TrgIntervalToNextTrg = "---";
                }
            }
            else
            {
                TrgPointTimeFromRecordStart = "---";
                TrgIntervalFromPreviousTrg = "---";
                TrgIntervalToNextTrg = "---";
            }
        }


        private void UpdateView()
        {
            // Each display state sets counts first, then the view. ViewBlockNo is assigned before
            // its bounds are updated, so its setter sees the new RecordBlockNo but the value is
            // not clamped here.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (mainVM.RecDataSelectedFolderName != string.Empty && mainVM.RecDataSelectedFolderName != null)
                {
                    SettingKirokuPreTrigger = mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition.ToString();
                }
                else
                {
                    SettingKirokuPreTrigger = string.Empty;
                }

                if (mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter == null)
                {
                    TotalBlockNo = 0;
                    RecordBlockNo = 0;
                    ViewBlockNo = 0;
                    ViewBlockNoMax = 0;
                    ViewBlockNoMin = 0;
                    ViewBlockNoIsEnable = false;
                }
                else if (mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive == 1)
                {
                    // RecordActive 1 and 2 are handled the same way in replay: the view is limited
                    // to 1..MemoryBlockCount and can be changed only while paused.
                    TotalBlockNo = mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                    RecordBlockNo = (int)mainVM.MainControl.RA3100ForSaisei.MemoryBlockCount;
                    ViewBlockNo = ViewBlockNoForSaisei;
                    ViewBlockNoMax = RecordBlockNo;
                    if (RecordBlockNo < 1)
                    {
                        ViewBlockNoMin = 0;
                        ViewBlockNoIsEnable = false;
                    }
                    else
                    {
                        ViewBlockNoMin = 1;
                        ViewBlockNoIsEnable = mainVM.PauseChecked;
                    }
                }
                else if (mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive == 2)
                {
                    TotalBlockNo = mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                    RecordBlockNo = (int)mainVM.MainControl.RA3100ForSaisei.MemoryBlockCount;
                    ViewBlockNo = ViewBlockNoForSaisei;
                    ViewBlockNoMax = RecordBlockNo;
                    if (RecordBlockNo < 1)
                    {
                        ViewBlockNoMin = 0;
                        ViewBlockNoIsEnable = false;
                    }
                    else
                    {
                        ViewBlockNoMin = 1;
                        ViewBlockNoIsEnable = mainVM.PauseChecked;
                    }
                }
                else
                {
                    TotalBlockNo = 0;
                    RecordBlockNo = 0;
                    ViewBlockNo = 0;
                    ViewBlockNoMax = 0;
                    ViewBlockNoMin = 0;
                    ViewBlockNoIsEnable = false;
                }
            }
            else if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                // Blocks are shown only while MeasureState is Record. Every other measure state
                // clears them but still shows the pre-trigger setting.
                if (mainVM.MeasureState == MainPageViewModel.MeasureStateEnum.Record)
                {
                    SettingKirokuPreTrigger = mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition.ToString();

                    if (mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive != 0)
                    {
                        TotalBlockNo = mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.BlockNum;

                        // High-water tracking: with TotalBlockNo 8, RecordBlock rising 1 to 8 is
                        // followed. A later drop to 1 takes the last branch, fixing both values at
                        // 8 so all blocks stay viewable. A negative RecordBlock clears both to 0.
                        if (mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock < 0)
                        {
                            RecordBlockNo = 0;
                            maxRecBlockNo = 0;
                        }
                        else if (maxRecBlockNo <= mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock)
                        {
                            maxRecBlockNo = mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock;
                            RecordBlockNo = mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock;
                        }
                        else if (maxRecBlockNo > mainVM.MainControl.RA3100.RA3100MemStatus.RecordBlock)
                        {
                            maxRecBlockNo = TotalBlockNo;
                            RecordBlockNo = TotalBlockNo;
                        }

                        // Restores the remembered view, then sets bounds to 1..RecordBlockNo, or 0
                        // when nothing has been recorded.
                        ViewBlockNo = ViewBlockNoForKiroku;
                        ViewBlockNoMax = RecordBlockNo;
                        if (RecordBlockNo < 1)
                        {
                            ViewBlockNoMin = 0;
                        }
                        else
                        {
                            ViewBlockNoMin = 1;
                        }

                        if (RecordBlockNo > 0)
                        {
                            // RecordActive 1 can be changed only while paused. Unpaused, the view
                            // follows the newest block; that assignment also updates
                            // ViewBlockNoForKiroku through the setter.
                            if (mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 1)
                            {
                                ViewBlockNoIsEnable = mainVM.PauseChecked;
                                if (!mainVM.PauseChecked)
                                {
                                    ViewBlockNo = RecordBlockNo;
                                }
                            }
                            else if (mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2)
                            {
                                // RecordActive 2 can never be changed here; unpaused, it also
                                // follows the newest block.
                                ViewBlockNoIsEnable = false;

                                if (!mainVM.PauseChecked)
                                {
                                    ViewBlockNo = RecordBlockNo;
                                }
                            }

                        }
                        else
                        {
                            ViewBlockNoIsEnable = false;
                        }
                    }
                    else
                    {
                        TotalBlockNo = 0;
                        RecordBlockNo = 0;

                        ViewBlockNo = 0;
                        ViewBlockNoMax = 0;
                        ViewBlockNoMin = 0;
                        ViewBlockNoIsEnable = false;
                    }

                }
                else
                {
                    SettingKirokuPreTrigger = mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition.ToString();
                    TotalBlockNo = 0;
                    RecordBlockNo = 0;
                    ViewBlockNo = 0;
                    ViewBlockNoMax = 0;
                    ViewBlockNoMin = 0;
                    ViewBlockNoIsEnable = false;
                }
            }
            else
            {
                // Monitor and any other state clear all counts and bounds but still show the live
                // pre-trigger setting.
                SettingKirokuPreTrigger = mainVM.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition.ToString();
                TotalBlockNo = 0;
                RecordBlockNo = 0;

                ViewBlockNo = 0;
                ViewBlockNoMax = 0;
                ViewBlockNoMin = 0;
                ViewBlockNoIsEnable = false;
            }

            // Showing the search control disables the selector, whatever was decided above.
            if (mainVM.DisplaySearchControl)
            {
                ViewBlockNoIsEnable = false;
            }
        }
    }
}
