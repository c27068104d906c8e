/*
 * Drives a side-menu panel that sets up and starts a jump within recorded data. Initialize
 * connects it to the main view model. It subscribes to property changes on the main view model, on
 * the jump parameters and on the jump result, and to a record-data update event. It then seeds the
 * time-of-day parameter from the local clock. Main-view changes recompute panel visibility,
 * whether Execute is enabled and the highest sample index allowed. A jump-mode change shows at
 * most one mode-specific sub-panel. Every handler and button method reads MainViewModel, so
 * Initialize has to run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;

using Omniace.Converters;
using static Omniace.Models.Jump;
using Omniace.UserControls;
using Prism.Commands;
using Prism.Windows.Mvvm;

using Windows.ApplicationModel.Contacts.Provider;
using Windows.Storage.AccessCache;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Documents;

namespace Omniace.ViewModels
{
    /// <summary>
    /// All state it reads comes from MainViewModel; the bindable properties here are copies derived
    /// from that state and refreshed by the event handlers.
    /// </summary>
    public class UctlSideMenuToolsJumpViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds null until Initialize assigns it.
        /// </summary>
        private MainPageViewModel MainViewModel;
        private CoreDispatcher Dispatcher;

        /// <summary>
        /// Handlers are added on every call, and this class never removes them.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer)
        {
            MainViewModel = mainViewModel;
            Dispatcher = dispatcer;
            // Runs before the subscriptions so the sub-panels match the mode index that is already
            // set; Parameters_PropertyChanged only reacts to later changes.
            PanelUpdate();
            MainViewModel.PropertyChanged += MainPropertyChanged;
            MainViewModel.Jump.Parameters.PropertyChanged += Parameters_PropertyChanged;
            MainViewModel.Jump.Result.PropertyChanged += Result_PropertyChanged;
            MainViewModel.Jump.RecordDataUpdateEvent += RecordDataUpdateEvent;

            // Builds today's midnight with a zero offset, then the current hour and minute. At
            // 14:37:52 local time this gives today's date with Time 14:37:00, so the seconds are
            // dropped.
            MainViewModel.Jump.Parameters.TimesOfDay.Date = new DateTimeOffset(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, new TimeSpan());
            MainViewModel.Jump.Parameters.TimesOfDay.Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);
            // Parameters_PropertyChanged does not handle these properties, so the display text has
            // to be refreshed here by hand.
            TimesOfDayTextUpdate();

            // ElapsedTimeText is otherwise only rebuilt after the elapsed-time dialog closes.
            ElapsedTimeTextUpdate();
        }

        /// <summary>
        /// Each wrapper pairs an enum value with its display text, which is read from the enum's
        /// description.
        /// </summary>
        public List<CursorInterlockingItem> CursorInterlockingItems { get; set; } = new()
        {
            new(){ Enum = JumpParameters.CursorInterlockingEnum.OFF },
            new(){ Enum = JumpParameters.CursorInterlockingEnum.A },
            new(){ Enum = JumpParameters.CursorInterlockingEnum.B },
        };
        public class CursorInterlockingItem
        {
            public JumpParameters.CursorInterlockingEnum Enum { get; set; }
            /// <summary>
            /// Computed on every read, so nothing is cached.
            /// </summary>
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(Enum); }
        }
        
        /// <summary>
        /// Positions in this list match the case labels in PanelUpdate: TimesOfDay is at index 3
        /// and Cursor at 6. Reordering the list means changing that switch as well.
        /// </summary>
        public List<JumpModeItem> JumpModeItems { get; set; } = new()
        {
            new(){ Enum = JumpParameters.JumpModeEnum.DataStart },
            new(){ Enum = JumpParameters.JumpModeEnum.DataCenter },
            new(){ Enum = JumpParameters.JumpModeEnum.DataEnd },
            new(){ Enum = JumpParameters.JumpModeEnum.TimesOfDay },
            new(){ Enum = JumpParameters.JumpModeEnum.ElapsedTime },
            new(){ Enum = JumpParameters.JumpModeEnum.SamplePoint },
            new(){ Enum = JumpParameters.JumpModeEnum.Cursor },
        };
        public class JumpModeItem
        {
            public JumpParameters.JumpModeEnum Enum { get; set; }
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(Enum); }
        }

        public List<JumpCursorItem> JumpCursorItems { get; set; } = new()
        {
            new(){ Enum = JumpParameters.JumpCursorEnum.A },
            new(){ Enum = JumpParameters.JumpCursorEnum.B },
        };
        public class JumpCursorItem
        {
            public JumpParameters.JumpCursorEnum Enum { get; set; }
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(Enum); }
        }

        /// <summary>
        /// Starts Collapsed and changes only through CheckPanelVisibility, which runs on main view
        /// model property changes.
        /// </summary>
        private Visibility _PanelVisibility = Visibility.Collapsed;
        public Visibility PanelVisibility
        {
            set
            {
                SetProperty(ref _PanelVisibility, value);
            }
            get => _PanelVisibility;
        }

        /// <summary>
        /// Visibility.Visible is the enum's default value, so this and the next three start Visible
        /// until the PanelUpdate call in Initialize collapses them.
        /// </summary>
        private Visibility _JumpModeTimesOfDayVisibility;
        public Visibility JumpModeTimesOfDayVisibility
        {
            set
            {
                SetProperty(ref _JumpModeTimesOfDayVisibility, value);
            }
            get => _JumpModeTimesOfDayVisibility;
        }

        private Visibility _JumpModeElapsedTimeVisibility;
        public Visibility JumpModeElapsedTimeVisibility
        {
            set
            {
                SetProperty(ref _JumpModeElapsedTimeVisibility, value);
            }
            get => _JumpModeElapsedTimeVisibility;
        }

        private Visibility _JumpModeSamplePointVisibility;
        public Visibility JumpModeSamplePointVisibility
        {
            set
            {
                SetProperty(ref _JumpModeSamplePointVisibility, value);
            }
            get => _JumpModeSamplePointVisibility;
        }

        private Visibility _JumpModeCursorVisibility;
        public Visibility JumpModeCursorVisibility
        {
            set
            {
                SetProperty(ref _JumpModeCursorVisibility, value);
            }
            get => _JumpModeCursorVisibility;
        }

        /// <summary>
        /// Stays false after Initialize until a watched main property changes and
        /// CheckExecuteIsEnable runs.
        /// </summary>
        private bool _ExecuteIsEnabled;
        public bool ExecuteIsEnabled
        {
            set
            {
                SetProperty(ref _ExecuteIsEnabled, value);
            }
            get => _ExecuteIsEnabled;
        }

        /// <summary>
        /// The highest zero-based sample index for a sample-point jump, or 0 when there is no data.
        /// </summary>
        private long _MaxJumpSamplePoint;
        public long MaxJumpSamplePoint
        {
            set
            {
                SetProperty(ref _MaxJumpSamplePoint, value);
            }
            get => _MaxJumpSamplePoint;
        }

        private string _TimesOfDayText;
        public string TimesOfDayText
        {
            set
            {
                SetProperty(ref _TimesOfDayText, value);
            }
            get => _TimesOfDayText;
        }

        private string _ElapsedTimeText;
        public string ElapsedTimeText
        {
            set
            {
                SetProperty(ref _ElapsedTimeText, value);
            }
            get => _ElapsedTimeText;
        }

        /// <summary>
        /// Collapses all four mode sub-panels so PanelUpdate can then show only the one that
        /// applies.
        /// </summary>
        private void PanelClear()
        {
            JumpModeTimesOfDayVisibility = Visibility.Collapsed;
            JumpModeElapsedTimeVisibility = Visibility.Collapsed;
            JumpModeSamplePointVisibility = Visibility.Collapsed;
            JumpModeCursorVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Indexes 0 to 2 (data start, center and end) need no extra input, so they fall to default
        /// and leave every sub-panel collapsed.
        /// </summary>
        private void PanelUpdate()
        {
            PanelClear();

            switch (MainViewModel.Jump.Parameters.JumpModeSelectIndex)
            {
                case 3:     // Times of Day
                    JumpModeTimesOfDayVisibility = Visibility.Visible;
                    break;
                case 4:     // Elapsed Time
                    JumpModeElapsedTimeVisibility = Visibility.Visible;
                    break;
                case 5:     // Sample Point
                    JumpModeSamplePointVisibility = Visibility.Visible;
                    break;
                case 6:     // Cursor
                    JumpModeCursorVisibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A count of n samples gives a maximum index of n - 1; for example, 1000 samples allow
        /// indexes 0 to 999. An empty folder name forces 0 in any display state.
        /// </summary>
        private void MaxJumpSamplePointUpdate()
        {
            if (MainViewModel.RecDataSelectedFolderName == null || MainViewModel.RecDataSelectedFolderName == String.Empty)
            {
                MaxJumpSamplePoint = 0;
                return;
            }

            // Outside Replay, and for record types not listed below, the previous value is kept.
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                switch (MainViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        if (MainViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount > 0)
                        {
                            MaxJumpSamplePoint = MainViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1;
                        }
                        else
                        {
                            MaxJumpSamplePoint = 0;
                        }
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        if (MainViewModel.MainControl.RA3100ForSaisei.StorageSampleCount > 0)
                        {
                            MaxJumpSamplePoint = MainViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1;
                        }
                        else
                        {
                            MaxJumpSamplePoint = 0;
                        }
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        // MemoryBlockViewNo is used as one-based: block number n reads element n -
                        // 1, and 0 or less means no block, which gives 0.
                        if (MainViewModel.MemoryBlockViewNo > 0)
                        {
                            if (MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum > 0)
                            {
                                MaxJumpSamplePoint = MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum - 1;
                            }
                            else
                            {
                                MaxJumpSamplePoint = 0;
                            }
                        }
                        else
                        {
                            MaxJumpSamplePoint = 0;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void TimesOfDayTextUpdate()
        {
            // Year, month, day, hour and minute come from Date and Time, but seconds come from the
            // separate Second field, so Time's seconds are ignored.
            DateTime tmpTimesOfDay = new DateTime(MainViewModel.Jump.Parameters.TimesOfDay.Date.Year,
                                                  MainViewModel.Jump.Parameters.TimesOfDay.Date.Month,
                                                  MainViewModel.Jump.Parameters.TimesOfDay.Date.Day,
                                                  MainViewModel.Jump.Parameters.TimesOfDay.Time.Hours,
                                                  MainViewModel.Jump.Parameters.TimesOfDay.Time.Minutes,
                                                  MainViewModel.Jump.Parameters.TimesOfDay.Second);
            // The parts below one second cannot be held by DateTime, so they are passed to the
            // formatter as separate arguments.
            TimesOfDayText = Models.DateTimeToString.GetString(tmpTimesOfDay,
                                                               MainViewModel.Jump.Parameters.TimesOfDay.MilliSec,
                                                               MainViewModel.Jump.Parameters.TimesOfDay.MicroSec,
                                                               MainViewModel.Jump.Parameters.TimesOfDay.NanoSec,
                                                               Models.DateTimeToString.Paragraph.two);
        }

        private void ElapsedTimeTextUpdate()
        {
            // Produces two lines. With Day 1, Hour 2, Minute 3, Second 4, MilliSec 5 and the rest
            // 0, the result is "001d 02h 03min 04s " followed by "005ms 000μs 000ns". The
            // fixed-width formats pad values but never cut them, so a day count above 999 prints
            // in full.
            ElapsedTimeText = MainViewModel.Jump.Parameters.ElapsedTime.Day.ToString("000") + "d "
                            + MainViewModel.Jump.Parameters.ElapsedTime.Hour.ToString("00") + "h "
                            + MainViewModel.Jump.Parameters.ElapsedTime.Minute.ToString("00") + "min "
                            + MainViewModel.Jump.Parameters.ElapsedTime.Second.ToString("00") + "s " + Environment.NewLine
                            + MainViewModel.Jump.Parameters.ElapsedTime.MilliSec.ToString("000") + "ms "
                            + MainViewModel.Jump.Parameters.ElapsedTime.MicroSec.ToString("000") + "μs "
                            + MainViewModel.Jump.Parameters.ElapsedTime.NanoSec.ToString("000") + "ns";
        }

        /// <summary>
        /// Execute is allowed only in Replay, with a non-empty folder name and with YtBtnChecked
        /// set to true. Every other combination disables it.
        /// </summary>
        private void CheckExecuteIsEnable()
        {
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (MainViewModel.RecDataSelectedFolderName != null &&
                    MainViewModel.RecDataSelectedFolderName != String.Empty &&
                    MainViewModel.YtBtnChecked == true)
                {
                    ExecuteIsEnabled = true;
                }
                else
                {
                    ExecuteIsEnabled = false;
                }
            }
            else
            {
                ExecuteIsEnabled = false;
            }
        }

        /// <summary>
        /// Replay is the only state in which the panel is shown.
        /// </summary>
        private void CheckPanelVisibility()
        {
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                PanelVisibility = Visibility.Visible;
            }
            else
            {
                PanelVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// New record data can change the sample counts, so the upper bound is recomputed here.
        /// </summary>
        private void RecordDataUpdateEvent(object sender, EventArgs e)
        {
            MaxJumpSamplePointUpdate();
        }


        /// <summary>
        /// Property names are matched as literal strings, so renaming one of these properties on
        /// the main view model would silently stop these updates.
        /// </summary>
        private void MainPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                case "YtBtnChecked":
                case "XyBaseBtnChecked":
                case "FftBtnChecked":
                case "RecDataSelectedFolderName":
                    CheckPanelVisibility();
                    CheckExecuteIsEnable();
                    MaxJumpSamplePointUpdate();
                    break;
                // Changing the record type or memory block changes which sample count applies, but
                // it does not affect visibility or the Execute state.
                case "SelectedRecordType":
                case "MemoryBlockViewNo":
                    MaxJumpSamplePointUpdate();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only JumpStatus is handled. Done clears ChBtnChecked. The two failure statuses each show
        /// a modal OK dialog whose title and message are localized resource strings. Any other
        /// status does nothing.
        /// </summary>
        private async void Result_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "JumpStatus":
                    switch (MainViewModel.Jump.Result.JumpStatus)
                    {
                        case JumpResult.JumpStatusEnum.Done:
                            MainViewModel.ChBtnChecked = false;
                            break;
                        case JumpResult.JumpStatusEnum.Done_Err:
                            // The using block disposes the dialog once ShowDialogAsync completes,
                            // after the user has closed it.
                            using (UctlDialogBox jumpErrDBox = new UctlDialogBox(MainViewModel))
                            {
                                await jumpErrDBox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Jump"),
                                                              Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("JumpError"),
                                                              UctlDialogBox.Buttons.OK, true);
                            }
                            break;
                        case JumpResult.JumpStatusEnum.Done_NotEvenOne:
                            using (UctlDialogBox jumpNotEvenOneDBox = new UctlDialogBox(MainViewModel))
                            {
                                await jumpNotEvenOneDBox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Jump"),
                                                                         Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("JumpNotEvenOne"),
                                                                         UctlDialogBox.Buttons.OK, true);
                            }
                            break;
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// A mode change redraws the sub-panels.
        /// </summary>
        private void Parameters_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "JumpModeSelectIndex":
                    PanelUpdate();
                    break;
                case "CursorInterlockingSelectIndex":
                    // The copy goes one way only, from jump to search. A change made on the search
                    // side is not copied back by this class.
                    MainViewModel.Search.Parameters.CursorInterlockingSelectIndex = MainViewModel.Jump.Parameters.CursorInterlockingSelectIndex;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Being async void, this cannot be awaited by its caller. The outcome is seen through
        /// Result_PropertyChanged rather than through a return value.
        /// </summary>
        public async void ButtonExecute_Click()
        {
            await MainViewModel.Jump.StartJumpExecute();
        }

        /// <summary>
        /// The dialog gets the TimesOfDay object itself, so any edits it makes land directly in the
        /// jump parameters.
        /// </summary>
        public async void ButtonTimesOfDay_Click(object sender, RoutedEventArgs e)
        {
            UctlSettingJumpTime settingJumpTime = new UctlSettingJumpTime();

            settingJumpTime.InitializeTimesOfDay(MainViewModel, MainViewModel.Jump.Parameters.TimesOfDay);
            // The 100 ms wait happens only when the dialog returns OK. The text is refreshed
            // whatever the result, including cancel.
            if (await settingJumpTime.ShowDialogAsync() == UctlDialogBox.DialogResult.OK)
            {
                await System.Threading.Tasks.Task.Delay(100);
            }

            TimesOfDayTextUpdate();
        }

        /// <summary>
        /// Mirrors ButtonTimesOfDay_Click, but it passes ElapsedTime to the dialog and rebuilds
        /// ElapsedTimeText afterwards.
        /// </summary>
        public async void ButtonElapsedTime_Click(object sender, RoutedEventArgs e)
        {
            UctlSettingJumpTime settingJumpTime = new UctlSettingJumpTime();

            settingJumpTime.InitializeElapsedTime(MainViewModel, MainViewModel.Jump.Parameters.ElapsedTime);
            if (await settingJumpTime.ShowDialogAsync() == UctlDialogBox.DialogResult.OK)
            {
                await System.Threading.Tasks.Task.Delay(100);
            }

            ElapsedTimeTextUpdate();
        }
    }
}
