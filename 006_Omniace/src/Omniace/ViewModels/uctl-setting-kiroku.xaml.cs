/*
 * Keeps the recording settings view in step with its view model and enforces rules between linked
 * time fields. Property-change notifications for record state are mapped to view refresh methods
 * and run on the dispatcher. The start-time and interval handlers adjust the day field against the
 * hour, minute, second and millisecond fields, and raise change notifications for whatever they
 * reset. Changes to the sampling count and interval count are handed to Utility.ThinOut. SendData
 * sends the next process code and sensitivity with an S01 command and then marks the settings as
 * unsaved.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Prism.Windows.Validation;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    { 
        /// <summary>
        /// Routes a changed property name to the view refresh method for that property; names not
        /// listed here are ignored.
        /// </summary>
        private async void SettingKirokuVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While the main page is in Replay display state, no change is reflected in the view.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) return;
            switch(e.PropertyName)
            {
                case nameof(RecordTerm):
                    // Each refresh is queued on Dispatcher at Normal priority and awaited, so the
                    // view-update method runs on the dispatcher's thread rather than the caller's.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewRecordTerm());
                    break;
                case nameof(RecordSampleCount):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewKirokuSamplingCount());
                    break;
                case nameof(RecordStartTimer):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewKirokuNextTime());
                    break;
                case nameof(IntervalTerm):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewIntervalNext());
                    break;
                case nameof(RecordTime):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewAccurateTime());
                    break;
                case nameof(PrinterRecordActive):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewPrinterRecodActive());
                    break;
                case nameof(PrinterRecordSamplingTime):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewPrinterRecodTime());
                    break;
                case nameof(SSDRecordActive):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewSSDRecodActive());
                    break;
                case nameof(SSDRecordSamplingTime):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewSSDRecodSamplingTime());
                    break;
                case nameof(MemRecordActive):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewMemRecodActive());
                    break;
                case nameof(MemRecordSamplingTime):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewMemRecodSamplingTime());
                    break;
                case nameof(MemRecordSampleSize):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewMemRecordSampleSize());
                    break;
                case nameof(MemRecordBlockNum):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewMemRecordBlockNum());
                    break;
                case nameof(RemortModuleUninserted):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewRemortModuleUninserted());
                    break;
                // These four states share one refresh, so a change to any of them re-evaluates the
                // same alarm display.
                case nameof(SystemError):
                case nameof(ModuleChActive):
                case nameof(OutOfSSDSpace):
                case nameof(FullRecordData):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewErrandAlerm());
                    break;
                case nameof(RecordMode):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewRecordMode());
                    break;
                case nameof(FullCsvData):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateViewFullCsvData());
                    break;
            }
        }

        /// <summary>
        /// Keeps the start day consistent with the start time of day, with different rules
        /// depending on whether interval recording is enabled.
        /// </summary>
        public async Task SettingKirokuDay_PropertyChanged(string propertyName)
        {
            switch(propertyName)
            {
                case nameof(SettingKirokuTimeDay):
                    if(IntervalRecordEnabled == false)
                    {
                        // Without interval recording, day 100 is only valid with a zero time, so
                        // choosing it clears hour, minute, second and millisecond.
                        if(SettingKirokuTimeDay == 100)
                        {
                            // The backing fields are written directly, so the notifications for
                            // them are raised by hand below.
                            _SettingKirokuTimeHour        = 0;
                            _SettingKirokuTimeMinute      = 0;
                            _SettingKirokuTimeSecond      = 0;
                            _SettingKirokuTimeMillisecond = 0;
                            RaisePropertyChanged(nameof(SettingKirokuTimeHour));
                            RaisePropertyChanged(nameof(SettingKirokuTimeMinute));
                            RaisePropertyChanged(nameof(SettingKirokuTimeSecond));
                            RaisePropertyChanged(nameof(SettingKirokuTimeMillisecond));
                        }
                    }
                    else
                    {
                        // With interval recording enabled the day must stay 0, so any other day is
                        // reset.
                        if(SettingKirokuTimeDay != 0)
                        {
                            _SettingKirokuTimeDay = 0;
                            // A start of 23:59 with nonzero seconds or milliseconds is clamped to
                            // 23:59:00.000. For example, day 3 at 23:59:30.5 becomes day 0 at
                            // 23:59:00.000.
                            if(SettingKirokuTimeHour   == 23 && SettingKirokuTimeMinute == 59)
                            {
                                // Inputted Start Time is 23h 59m xx.x
                                if(SettingKirokuTimeSecond != 0 || SettingKirokuTimeMillisecond != 0)
                                {
                                    _SettingKirokuTimeSecond = _SettingKirokuTimeMillisecond = 0;
                                    RaisePropertyChanged(nameof(SettingKirokuTimeDay));
                                    RaisePropertyChanged(nameof(SettingKirokuTimeSecond));
                                    RaisePropertyChanged(nameof(SettingKirokuTimeMillisecond));
                                    // Leaving here skips the day-only notification below, because
                                    // the day was already announced with the other fields.
                                    break;
                                }
                            }
                            RaisePropertyChanged(nameof(SettingKirokuTimeDay));
                        }
                    }
                    break;
                case nameof(SettingKirokuTimeHour):
                case nameof(SettingKirokuTimeMinute):
                case nameof(SettingKirokuTimeSecond):
                case nameof(SettingKirokuTimeMillisecond):
                    // With interval recording enabled, any change to a time part applies the same
                    // day reset and 23:59 clamp as a day change does.
                    if (IntervalRecordEnabled)
                    {
                        if (SettingKirokuTimeHour == 23 && SettingKirokuTimeMinute == 59)
                        {
                            // Inputted Start Time is 23h 59m xx.x
                            if (SettingKirokuTimeDay != 0 ||
                                SettingKirokuTimeSecond != 0 || SettingKirokuTimeMillisecond != 0)
                            {
                                // The day, seconds and milliseconds are cleared together, so
                                // 23:59:12.0 on day 2 becomes 23:59:00.000 on day 0.
                                _SettingKirokuTimeDay = _SettingKirokuTimeSecond = _SettingKirokuTimeMillisecond = 0;
                                RaisePropertyChanged(nameof(SettingKirokuTimeDay));
                                RaisePropertyChanged(nameof(SettingKirokuTimeSecond));
                                RaisePropertyChanged(nameof(SettingKirokuTimeMillisecond));
                                break;
                            }
                        }

                        // Outside the 23:59 case only the day needs resetting to 0.
                        if (SettingKirokuTimeDay != 0)
                        {
                            _SettingKirokuTimeDay = 0;
                            RaisePropertyChanged(nameof(SettingKirokuTimeDay));
                        }
                    }
                    else
                    {
                        // Without interval recording, day 100 allows only 00:00:00.000. Setting
                        // any time part nonzero drops the day to 99, so day 100 with the hour set
                        // to 5 gives day 99 at 05:00.
                        if(SettingKirokuTimeDay == 100)
                        {
                            if (SettingKirokuTimeHour != 0 || SettingKirokuTimeMinute != 0 ||
                                SettingKirokuTimeSecond != 0 || SettingKirokuTimeMillisecond != 0)
                            {
                                // Assigned through the property, not the backing field, unlike the
                                // resets above.
                                SettingKirokuTimeDay = 99;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps the interval day and the interval hour, minute and second mutually exclusive: a
        /// day of 1 clears the time parts, and a nonzero time part clears the day.
        /// </summary>
        private async Task TimeInterval_PropertyChanged(string propertyName)
        {
            switch(propertyName)
            {
                case nameof(SettingKirokuIntervalTimeDay):
                    // Only a day of exactly 1 clears the time parts; other day values leave them
                    // unchanged.
                    if(SettingKirokuIntervalTimeDay == 1)
                    {
                        _SettingKirokuIntervalTimeHour   = 0;
                        _SettingKirokuIntervalTimeMinute = 0;
                        _SettingKirokuIntervalTimeSecond = 0;
                        RaisePropertyChanged(nameof(SettingKirokuIntervalTimeHour));
                        RaisePropertyChanged(nameof(SettingKirokuIntervalTimeMinute));
                        RaisePropertyChanged(nameof(SettingKirokuIntervalTimeSecond));
                    }
                    break;
                case nameof(SettingKirokuIntervalTimeHour):
                case nameof(SettingKirokuIntervalTimeMinute):
                case nameof(SettingKirokuIntervalTimeSecond):
                    if(_SettingKirokuIntervalTimeHour   != 0 || 
                       _SettingKirokuIntervalTimeMinute != 0 || 
                       _SettingKirokuIntervalTimeSecond != 0)
                    {
                        // For example, interval day 1 followed by minute 30 gives day 0 and
                        // 0:30:00. The check reads the backing fields.
                        SettingKirokuIntervalTimeDay = 0;
                    }
                    break;
            }
        }

        private async Task KirokuSamplingCountChanged()
        {
            // The call to ThinOut is wrapped in an Action and passed to Utility.ThinOut, which
            // decides when it runs.
            Utility.ThinOut(new Action(async () => await ThinOut()));
        }

        private async Task KirokuIntervalNumChanged()
        {
            // Same pattern as the sampling count, but wraps ThinOut2.
            Utility.ThinOut(new Action(async () => await ThinOut2()));
        }

        /// <summary>
        /// Sends the next process code and next sensitivity to the device and marks the settings as
        /// changed.
        /// </summary>
        private async void SendData()
        {
            // The S01 payload has 13 comma-separated fields, all empty except index 2, the next
            // process code, and index 7, the sensitivity as an int. If the returned Ret, cast to
            // int, is nonzero, the sensitivity display is refreshed.
            if((int) (await SendCmd(CommandCode.S01, $",,{_SettingKirokuIntervalNextProcessCode},,,,,{(int) _SettingKirokuNextSensitivity},,,,,")).Ret != 0)
            {
                UpdateViewNextSensitivityData();
            }
            // Set whether or not the command succeeded, so the settings count as unsaved after
            // every send.
            ViewModel.IsSaved = false;
        }
    }
}
