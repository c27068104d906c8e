/*
 * Works out a target sample position in the replayed recording from the selected jump mode, then
 * moves the chart view there and, if chosen, moves cursor A or B too. StartJumpExecute copies the
 * record type and memory block into Parameters and runs JumpExecute. JumpExecute resets Result,
 * marks it Doing, runs one mode method and turns its outcome into a final JumpStatus. Each mode
 * method does its calculation on the UI Dispatcher, reading sample count, sampling period and
 * cursors from the main view model through shared helpers. A mode reports success by writing
 * Result.JumpSamplePos and setting Result.JumpResultNumber to 1. StartJumpExecute and most mode
 * methods read MainViewModel, and every mode method posts through Dispatcher, so Initialize must
 * be called and Dispatcher set before a jump starts.
 */
using Omniace.ViewModels;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.UI.Core;
using Windows.UI.Popups;

namespace Omniace.Models
{
    /// <summary>
    /// Bindable model behind the jump feature; holds the view model link, the Dispatcher and the
    /// Parameters/Result pair that JumpExecute reads and writes.
    /// </summary>
    public class Jump : BindableBase
    {
        /// <summary>
        /// Set only by Initialize; the helpers read record type, memory block number, record
        /// parameters and cursors through it, so starting a jump before Initialize throws in
        /// StartJumpExecute, outside any catch.
        /// </summary>
        private MainPageViewModel MainViewModel;

        /// <summary>
        /// Assigned from outside; it must be non-null before a jump, because each await on RunAsync
        /// sits outside the try blocks and a null here escapes JumpExecute as an exception.
        /// </summary>
        public CoreDispatcher Dispatcher;
        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
        }

        public event EventHandler RecordDataUpdateEvent;
        /// <summary>
        /// The null-conditional invoke makes this a no-op when nobody has subscribed to
        /// RecordDataUpdateEvent.
        /// </summary>
        public void RecordDataUpdate(EventArgs e)
        {
            this.RecordDataUpdateEvent?.Invoke(this, e);
        }



        /// <summary>
        /// ?W???ʂ̊m?F?p???\?b?h
        /// </summary>
        /// <returns></returns>
        private JumpResult.ErrorEnum CheckResultNumber()
        {
            // JumpResultNumber becomes 1 after a successful mode method and otherwise stays at the
            // 0 set by InitializeJumpResult, which turns into NotEvenOne and stops the view from
            // being moved.
            if (Result.JumpResultNumber > 0)
            {
                return JumpResult.ErrorEnum.None;
            }
            else
            {
                return JumpResult.ErrorEnum.NotEvenOne;
            }
        }

        /// <summary>
        /// ?W???v?Z???ʂ̏??????p???\?b?h
        /// </summary>
        private void InitializeJumpResult()
        {
            // Clears status, count and position so a stale position from an earlier jump can never
            // be moved to; JumpExecute calls this first and then overwrites the status with Doing.
            Result.JumpStatus = JumpResult.JumpStatusEnum.Idle;
            Result.JumpResultNumber = 0;
            Result.JumpSamplePos = 0;
        }

        /// <summary>
        /// ?T???v???????̎擾???\?b?h
        /// </summary>
        /// <returns></returns>
        private long GetSampleCount()
        {
            // Returns the index of the last sample, not the count: a recording of 1000 samples
            // gives 999, which the mode methods use as an inclusive upper bound; -1 means no
            // usable count.
            switch (this.MainViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    return MainViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1;
                case MainPageViewModel.RecordType.SSD:
                    return MainViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1;
                case MainPageViewModel.RecordType.Memory:
                    // MemoryBlockViewNo is 1-based, so block 3 reads MemoryRecordBlocks[2]; zero
                    // or negative gives -1.
                    if (MainViewModel.MemoryBlockViewNo <= 0)
                    {
                        return -1;
                    }
                    return this.MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[this.MainViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum - 1;
            }
            // Reached for a record type not listed above.
            return -1;
        }

        /// <summary>
        /// ?J?[?\???????T???v???|?C???g???擾???\?b?h
        /// </summary>
        /// <param name="inJumpCursorEnum"></param>
        /// <returns></returns>
        private long GetCursorSamplePos(Jump.JumpParameters.JumpCursorEnum inJumpCursorEnum)
        {
            // Each record type has its own A/B cursor pair in the replay cursor manager, so the
            // same letter can point at different positions for different types.
            switch (this.MainViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    switch (inJumpCursorEnum)
                    {
                        case Jump.JumpParameters.JumpCursorEnum.A:
                            return this.MainViewModel.YtCursorManagerReplay.PrinterCursorA.SamplePos;
                        case Jump.JumpParameters.JumpCursorEnum.B:
                            return this.MainViewModel.YtCursorManagerReplay.PrinterCursorB.SamplePos;
                    }
                    break;
                case MainPageViewModel.RecordType.SSD:
                    switch (inJumpCursorEnum)
                    {
                        case Jump.JumpParameters.JumpCursorEnum.A:
                            return this.MainViewModel.YtCursorManagerReplay.SSDCursorA.SamplePos;
                        case Jump.JumpParameters.JumpCursorEnum.B:
                            return this.MainViewModel.YtCursorManagerReplay.SSDCursorB.SamplePos;
                    }
                    break;
                case MainPageViewModel.RecordType.Memory:
                    switch (inJumpCursorEnum)
                    {
                        case Jump.JumpParameters.JumpCursorEnum.A:
                            return this.MainViewModel.YtCursorManagerReplay.MemoryCursorA.SamplePos;
                        case Jump.JumpParameters.JumpCursorEnum.B:
                            return this.MainViewModel.YtCursorManagerReplay.MemoryCursorB.SamplePos;
                    }
                    break;
            }
            // -1 covers an unlisted record type or cursor value; CursorJump treats any negative
            // value as no result.
            return -1;
        }

        /// <summary>
        /// ?T???v?????O?????Ԃ̎擾???\?b?h
        /// </summary>
        /// <returns></returns>
        private long GetSamplingTimeNs()
        {
            // Returns the sampling period in nanoseconds from the settings of the selected record
            // type.
            switch (this.MainViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    var printerSampleTime = this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                    // For the EXTERNAL, EXTERNALSSD and EXTERNALPRT settings GetNs is not called
                    // and -1 is returned, which the time-based modes treat as no result.
                    if (printerSampleTime is SamplingTime.SamplingTimeSelect.EXTERNAL) { return -1; }
                    if (printerSampleTime is SamplingTime.SamplingTimeSelect.EXTERNALSSD) { return -1; }
                    if (printerSampleTime is SamplingTime.SamplingTimeSelect.EXTERNALPRT) { return -1; }
                    return this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetNs();
                case MainPageViewModel.RecordType.SSD:
                    var ssdSampleTime = this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value;
                    if (ssdSampleTime is SamplingTime.SamplingTimeSelect.EXTERNAL) { return -1; }
                    if (ssdSampleTime is SamplingTime.SamplingTimeSelect.EXTERNALSSD) { return -1; }
                    if (ssdSampleTime is SamplingTime.SamplingTimeSelect.EXTERNALPRT) { return -1; }
                    return this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetNs();
                case MainPageViewModel.RecordType.Memory:
                    var memSampleTime = this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.SamplingTime.Value;
                    if (memSampleTime is SamplingTime.SamplingTimeSelect.EXTERNAL) { return -1; }
                    if (memSampleTime is SamplingTime.SamplingTimeSelect.EXTERNALSSD) { return -1; }
                    if (memSampleTime is SamplingTime.SamplingTimeSelect.EXTERNALPRT) { return -1; }
                    return this.MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.SamplingTime.GetNs();
            }
            return -1;
        }

        /// <summary>
        /// ?f?[?^?J?n?W??
        /// </summary>
        /// <returns></returns>
        private async Task<JumpResult.ErrorEnum> DataStartJump()
        {
            // ret is captured by the lambda and only changed there; awaiting RunAsync waits until
            // the dispatched lambda has run, so the returned value reflects it.
            JumpResult.ErrorEnum ret = JumpResult.ErrorEnum.None;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    // The first sample is always a target, so this mode succeeds unless an
                    // exception occurs.
                    Result.JumpSamplePos = 0;
                    Result.JumpResultNumber = 1;
                }
                catch
                {
                    ret = JumpResult.ErrorEnum.Fail;
                }
            });
            return ret;
        }

        /// <summary>
        /// ?f?[?^???S?W??
        /// </summary>
        /// <returns></returns>
        private async Task<JumpResult.ErrorEnum> DataCenterJump()
        {
            JumpResult.ErrorEnum ret = JumpResult.ErrorEnum.None;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    // Halves the last index with integer division: 1000 samples give last index
                    // 999 and a target of 499, 1001 samples give 1000 and 500.
                    Result.JumpSamplePos = GetSampleCount();
                    Result.JumpSamplePos /= 2;
                    if (Result.JumpSamplePos >= 0)
                    {
                        Result.JumpResultNumber = 1;
                    }
                }
                catch
                {
                    // Exceptions raised by the helpers, such as an out-of-range memory block
                    // number, are caught here and become Fail.
                    ret = JumpResult.ErrorEnum.Fail;
                }
            });
            return ret;
        }

        /// <summary>
        /// ?f?[?^?I???W??
        /// </summary>
        /// <returns></returns>
        private async Task<JumpResult.ErrorEnum> DataEndJump()
        {
            JumpResult.ErrorEnum ret = JumpResult.ErrorEnum.None;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    // The last index itself is the target; a -1 from GetSampleCount leaves
                    // JumpResultNumber at 0.
                    Result.JumpSamplePos = GetSampleCount();
                    if (Result.JumpSamplePos >= 0)
                    {
                        Result.JumpResultNumber = 1;
                    }
                }
                catch
                {
                    ret = JumpResult.ErrorEnum.Fail;
                }
            });
            return ret;
        }

        /// <summary>
        /// ?????????W?????p???\?b?h
        /// </summary>
        /// <returns></returns>
        private async Task<JumpResult.ErrorEnum> TimesOfDayJump()
        {
            JumpResult.ErrorEnum ret = JumpResult.ErrorEnum.None;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    // Each time is held as a DateTime at 100 ns tick resolution plus a separate
                    // nanosecond remainder below one tick, so the nanosecond part of the input is
                    // kept.
                    DateTime recordStart;
                    long recordStartNsRemainder = 0;
                    DateTime inputTime;
                    long inputTimeNsRemainder = 0;

                    // Reference start of the recording; for memory recordings it is shifted
                    // forward below.
                    recordStart = this.MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.GetStartDateTimeClass();

                    // Year, month and day come from Date, hour and minute from Time, and seconds
                    // from the separate Second field; out-of-range parts make the constructor
                    // throw, which the catch turns into Fail.
                    inputTime = new DateTime(Parameters.TimesOfDay.Date.Year,
                                     Parameters.TimesOfDay.Date.Month,
                                     Parameters.TimesOfDay.Date.Day,
                                     Parameters.TimesOfDay.Time.Hours,
                                     Parameters.TimesOfDay.Time.Minutes,
                                     Parameters.TimesOfDay.Second);
                    // The sub-second fields are summed in nanoseconds with no range checks on each
                    // part.
                    inputTimeNsRemainder += Parameters.TimesOfDay.MilliSec * 1000000;
                    inputTimeNsRemainder += Parameters.TimesOfDay.MicroSec * 1000;
                    inputTimeNsRemainder += Parameters.TimesOfDay.NanoSec;

                    TimeSpan timeSpanNsRemainder;
                    long ticks;
                    // Splits the sub-second nanoseconds into whole 100 ns ticks and a remainder: 1
                    // ms 2 µs 345 ns is 1,002,345 ns, i.e. 10,023 ticks with 45 ns left over.
                    ticks = inputTimeNsRemainder / 100;
                    inputTimeNsRemainder -= ticks * 100;

                    timeSpanNsRemainder = TimeSpan.FromTicks(ticks);
                    inputTime = inputTime.Add(timeSpanNsRemainder);

                    // For memory recordings the reference start is moved forward by
                    // TriggerPointFromRecordStart minus PreTriggerBlockSize samples of the
                    // selected block, converted to time with the sampling period.
                    if (this.MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory)
                    {
                        if (this.MainViewModel.MemoryBlockViewNo <= 0)
                        {
                            // Returning from the lambda leaves JumpResultNumber at 0 and ret at
                            // None, so JumpExecute reports NotEvenOne rather than Fail.
                            return;
                        }
                        long triggerPointPos = this.MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[this.MainViewModel.MemoryBlockViewNo - 1].TriggerPointFromRecordStart -
                                               this.MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[this.MainViewModel.MemoryBlockViewNo - 1].PreTriggerBlockSize;
                        if (triggerPointPos < 0)
                        {
                            return;
                        }

                        long msrmNs;

                        msrmNs = GetSamplingTimeNs();
                        if (msrmNs > 0)
                        {
                            long totalns;
                            // Example: an offset of 5,000 samples at 1,000 ns per sample is
                            // 5,000,000 ns, i.e. 50,000 ticks with no remainder.
                            totalns = triggerPointPos * msrmNs;
                            ticks = totalns / 100;
                            recordStartNsRemainder = totalns - ticks * 100;
                            timeSpanNsRemainder = TimeSpan.FromTicks(ticks);
                            recordStart = recordStart.Add(timeSpanNsRemainder);
                        }
                        else
                        {
                            // Without a fixed sampling period the sample offset cannot be turned
                            // into time, so no result is produced.
                            return;
                        }
                    }

                    long recordStartTimeNs;
                    long inputTimeNs;
                    // Both times are put in nanoseconds as tick count times 100 plus the leftover
                    // remainder, and subtracted to give the requested time's offset from the
                    // reference start.
                    recordStartTimeNs = recordStart.Ticks * 100 + recordStartNsRemainder;
                    inputTimeNs = inputTime.Ticks * 100 + inputTimeNsRemainder - recordStartTimeNs;
                    // A requested time before the reference start gives a negative offset and no
                    // result.
                    if (inputTimeNs >= 0)
                    {
                        long samplingTimeNs;
                        samplingTimeNs = GetSamplingTimeNs();
                        if (samplingTimeNs > 0)
                        {
                            // Integer division picks the sample at or before the requested time:
                            // 2,500,000,500 ns after the start at 1,000,000 ns sampling gives
                            // sample 2500.
                            Result.JumpSamplePos = inputTimeNs / samplingTimeNs;
                            // A position past the last sample is rejected and JumpResultNumber
                            // stays 0.
                            if (Result.JumpSamplePos <= GetSampleCount())
                            {
                                Result.JumpResultNumber = 1;
                            }
                        }
                    }
                }
                catch
                {
                    ret = JumpResult.ErrorEnum.Fail;
                }
            });
            return ret;
        }

        /// <summary>
        /// ?o?ߎ??ԃW?????p???\?b?h
        /// </summary>
        /// <returns></returns>
        private async Task<JumpResult.ErrorEnum> ElapsedTimeJump()
        {
            JumpResult.ErrorEnum ret = JumpResult.ErrorEnum.None;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    long msrmNs;
                    long dataElapsedTimeNs = 0;
                    long dataElapsedTimeS = 0;
                    // The EXTERNAL-type settings return -1 here, so the whole conversion is
                    // skipped and the jump ends with NotEvenOne.
                    msrmNs = GetSamplingTimeNs();
                    // ?O??????
                    if (msrmNs > 0)
                    {
                        // Days, hours and minutes are reduced to seconds first, then to
                        // nanoseconds together with the sub-second fields; parts are added without
                        // range checks, so 90 minutes and 1 hour 30 minutes give the same target.
                        dataElapsedTimeS += Parameters.ElapsedTime.Day * 24 * 60 * 60;
                        dataElapsedTimeS += Parameters.ElapsedTime.Hour * 60 * 60;
                        dataElapsedTimeS += Parameters.ElapsedTime.Minute * 60;
                        dataElapsedTimeS += Parameters.ElapsedTime.Second;
                        dataElapsedTimeNs += dataElapsedTimeS * 1000000000;
                        dataElapsedTimeNs += Parameters.ElapsedTime.MilliSec * 1000000;
                        dataElapsedTimeNs += Parameters.ElapsedTime.MicroSec * 1000;
                        dataElapsedTimeNs += Parameters.ElapsedTime.NanoSec;
                        // Example: 1 min 30 s 250 ms is 90,250,000,000 ns; at a 10,000 ns period
                        // the target is sample 9,025,000, used only if it does not exceed the last
                        // index.
                        Result.JumpSamplePos = dataElapsedTimeNs / msrmNs;
                        if (Result.JumpSamplePos <= GetSampleCount())
                        {
                            Result.JumpResultNumber = 1;
                        }
                    }
                }
                catch
                {
                    ret = JumpResult.ErrorEnum.Fail;
                }
            });
            return ret;
        }

        /// <summary>
        /// ?T???v???|?C???g?W?????p???\?b?h
        /// </summary>
        /// <returns></returns>
        private async Task<JumpResult.ErrorEnum> SamplePointJump()
        {
            JumpResult.ErrorEnum ret = JumpResult.ErrorEnum.None;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    // The entered sample number is taken as is when it does not exceed the last
                    // index; with no usable count (-1) every non-negative value is rejected.
                    if (Parameters.JumpSamplePoint <= GetSampleCount())
                    {
                        Result.JumpSamplePos = Parameters.JumpSamplePoint;
                        Result.JumpResultNumber = 1;
                    }
                }
                catch
                {
                    ret = JumpResult.ErrorEnum.Fail;
                }
            });
            return ret;
        }

        /// <summary>
        /// ?J?[?\?}?W?????p???\?b?h
        /// </summary>
        /// <returns></returns>
        private async Task<JumpResult.ErrorEnum> CursorJump()
        {
            JumpResult.ErrorEnum ret = JumpResult.ErrorEnum.None;
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    // The selected index is compared with the cursor enum's integer values, 0 for
                    // A and 1 for B; any other index leaves JumpResultNumber at 0.
                    switch (Parameters.JumpCursorSelectIndex)
                    {
                        case (int)JumpParameters.JumpCursorEnum.A:
                            Result.JumpSamplePos = GetCursorSamplePos(JumpParameters.JumpCursorEnum.A);
                            // A negative position from GetCursorSamplePos means no cursor could be
                            // resolved for this record type.
                            if (Result.JumpSamplePos >= 0)
                            {
                                Result.JumpResultNumber = 1;
                            }
                            break;
                        case (int)JumpParameters.JumpCursorEnum.B:
                            Result.JumpSamplePos = GetCursorSamplePos(JumpParameters.JumpCursorEnum.B);
                            if (Result.JumpSamplePos >= 0)
                            {
                                Result.JumpResultNumber = 1;
                            }
                            break;
                    }
                }
                catch
                {
                    ret = JumpResult.ErrorEnum.Fail;
                }
            });
            return ret;
        }


        /// <summary>
        /// ?W??????
        /// </summary>
        /// <returns></returns>
        private async Task JumpExecute()
        {
            // Result is cleared before the mode runs, so success depends only on what the chosen
            // mode writes.
            InitializeJumpResult();
            Parameters.StopFlag = false;
            Result.JumpStatus = JumpResult.JumpStatusEnum.Doing;
            JumpResult.ErrorEnum retJump = JumpResult.ErrorEnum.None;
            await Task.Delay(10);
            // ?W??????
            switch (Parameters.JumpModeSelectIndex)
            {
                // The mode index is compared with JumpModeEnum's integer values in declaration
                // order; an index outside them runs no mode, and CheckResultNumber then gives
                // NotEvenOne because the count is still 0.
                case (int)JumpParameters.JumpModeEnum.DataStart:
                    retJump = await DataStartJump();
                    break;
                case (int)JumpParameters.JumpModeEnum.DataCenter:
                    retJump = await DataCenterJump();
                    break;
                case (int)JumpParameters.JumpModeEnum.DataEnd:
                    retJump = await DataEndJump();
                    break;
                case (int)JumpParameters.JumpModeEnum.TimesOfDay:
                    retJump = await TimesOfDayJump();
                    break;
                case (int)JumpParameters.JumpModeEnum.ElapsedTime:
                    retJump = await ElapsedTimeJump();
                    break;
                case (int)JumpParameters.JumpModeEnum.SamplePoint:
                    retJump = await SamplePointJump();
                    break;
                case (int)JumpParameters.JumpModeEnum.Cursor:
                    retJump = await CursorJump();
                    break;
            }
            // A Fail from an exception inside a mode is kept as is; otherwise the count decides
            // between None and NotEvenOne.
            if (retJump is JumpResult.ErrorEnum.None)
            {
                retJump = CheckResultNumber();
            }
            switch (retJump)
            {
                // This is the only path that moves the view; Done is set after StartJump returns,
                // so the move request and any cursor update come before the status change.
                case JumpResult.ErrorEnum.None:
                    // ?W???????J?n
                    await StartJump(Result.JumpSamplePos);
                    Result.JumpStatus = JumpResult.JumpStatusEnum.Done;
                    break;
                // A mode that found no valid position leaves the view and cursors as they are.
                case JumpResult.ErrorEnum.NotEvenOne:
                    // ?W???????s???@?W?????s???ʂ?0
                    Result.JumpStatus = JumpResult.JumpStatusEnum.Done_NotEvenOne;
                    break;
                case JumpResult.ErrorEnum.Fail:
                    // ?W???v?Z??Q
                    Result.JumpStatus = JumpResult.JumpStatusEnum.Done_Err;
                    break;
            }
        }
        /// <summary>
        /// Public entry point; it copies the view model's record type and memory block number into
        /// Parameters before running, while the mode methods read these values from the view model
        /// itself.
        /// </summary>
        public async Task StartJumpExecute()
        {
            Parameters.SelectedRecordType = this.MainViewModel.SelectedRecordType;
            Parameters.MemoryBlockViewNo = this.MainViewModel.MemoryBlockViewNo;
            await this.JumpExecute();

        }

        /// <summary>
        /// ?W?????s
        /// </summary>
        /// <param name="inSamplePos"></param>
        /// <returns></returns>
        public async Task StartJump(long inSamplePos)
        {
            // ?????A?T???vSysTIck???擾
            this.MainViewModel.OnRequestYTMoveToPoint(inSamplePos);
            // After the view model is asked to move the view, a cursor moves only when
            // interlocking is A (1) or B (2); OFF (0) or any other index leaves both cursors
            // unchanged.
            switch (Parameters.CursorInterlockingSelectIndex)
            {
                case (int)JumpParameters.CursorInterlockingEnum.A:
                    // The cursor updated belongs to the view model's current record type, the same
                    // type the position was computed for.
                    switch (this.MainViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            this.MainViewModel.YtCursorManagerReplay.PrinterCursorA.SamplePos = inSamplePos;
                            break;
                        case MainPageViewModel.RecordType.SSD:
                            this.MainViewModel.YtCursorManagerReplay.SSDCursorA.SamplePos = inSamplePos;
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            this.MainViewModel.YtCursorManagerReplay.MemoryCursorA.SamplePos = inSamplePos;
                            break;
                    }
                    break;
                case (int)JumpParameters.CursorInterlockingEnum.B:
                    switch (this.MainViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            this.MainViewModel.YtCursorManagerReplay.PrinterCursorB.SamplePos = inSamplePos;
                            break;
                        case MainPageViewModel.RecordType.SSD:
                            this.MainViewModel.YtCursorManagerReplay.SSDCursorB.SamplePos = inSamplePos;
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            this.MainViewModel.YtCursorManagerReplay.MemoryCursorB.SamplePos = inSamplePos;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Created once and reused for every jump; JumpExecute resets Result each run but never
        /// Parameters, so the last inputs carry over.
        /// </summary>
        public JumpParameters Parameters = new JumpParameters();
        public JumpResult Result = new JumpResult();

        /// <summary>
        /// Jump inputs; properties set through SetProperty raise change notifications, while the
        /// plain fields do not.
        /// </summary>
        public class JumpParameters : BindableBase
        {
            ///<summary>
            ///?W??
            ///</summary>
            public bool StopFlag;

            /// <summary>
            /// ?????^?I??????
            /// </summary>
            private int _JumpModeSelectIndex;
            /// <summary>
            /// JumpExecute compares this with the integer values of JumpModeEnum, so the index
            /// order must match that enum's declaration order.
            /// </summary>
            public int JumpModeSelectIndex
            {
                get { return _JumpModeSelectIndex; }
                set { SetProperty(ref _JumpModeSelectIndex, value); }
            }

            /// <summary>
            /// ?J?[?\?A?g?I??????
            /// </summary>
            public enum CursorInterlockingEnum
            {
                /// <summary>
                /// Member order sets the integer that CursorInterlockingSelectIndex is compared
                /// with: OFF 0, A 1, B 2.
                /// </summary>
                [Description("CursorInterlocking_OFF")]
                OFF,
                [Description("CursorInterlocking_A")]
                A,
                [Description("CursorInterlocking_B")]
                B,
            }
            private int _CursorInterlockingSelectIndex;
            /// <summary>
            /// Read by StartJump after the view is moved, to choose which cursor, if any, follows
            /// the jump position.
            /// </summary>
            public int CursorInterlockingSelectIndex
            {
                get { return _CursorInterlockingSelectIndex; }
                set { SetProperty(ref _CursorInterlockingSelectIndex, value); }
            }

            /// <summary>
            /// ?T???v??No
            /// </summary>
            private long _JumpSamplePoint;
            /// <summary>
            /// Target for SamplePoint mode, zero-based like the last index from GetSampleCount.
            /// </summary>
            public long JumpSamplePoint
            {
                get { return _JumpSamplePoint; }
                set { SetProperty(ref _JumpSamplePoint, value); }
            }

            /// <summary>
            /// ????????
            /// </summary>
            private JumpTimesOfDay _TimesOfDay = new JumpTimesOfDay();
            /// <summary>
            /// Replacing the whole JumpTimesOfDay object raises a notification; changing its fields
            /// does not, as they are plain fields.
            /// </summary>
            public JumpTimesOfDay TimesOfDay
            {
                get { return _TimesOfDay; }
                set { SetProperty(ref _TimesOfDay, value); }
            }
            /// <summary>
            /// Absolute time for TimesOfDay mode; only the date of Date and the hours and minutes
            /// of Time are used, with seconds and sub-second parts in their own fields.
            /// </summary>
            public class JumpTimesOfDay : BindableBase
            {
                // ?????t
                public DateTimeOffset Date;
                // ???ԁ@
                public TimeSpan Time;
                // ?b
                public int Second;
                // ?????b
                public int MilliSec;
                // ?}?C?N???b
                public int MicroSec;
                // ?i?m?b
                public int NanoSec;
            }

            /// <summary>
            /// ?o?ߎ???
            /// </summary>
            private JumpElapsedTime _ElapsedTime = new JumpElapsedTime();
            /// <summary>
            /// Same notification rule as TimesOfDay: only replacing the object notifies.
            /// </summary>
            public JumpElapsedTime ElapsedTime
            {
                get { return _ElapsedTime; }
                set { SetProperty(ref _ElapsedTime, value); }
            }
            /// <summary>
            /// Offset from the recording start for ElapsedTime mode, given as separate parts that
            /// ElapsedTimeJump sums into nanoseconds.
            /// </summary>
            public class JumpElapsedTime : BindableBase
            {
                // ?o?ߓ???
                public int Day;
                // ?o??????
                public int Hour;
                // ?o?ߕ???
                public int Minute;
                // ?o?ߕb??
                public int Second;
                // ?o???S???l???????܂ސ??܂Ŏ???
                // ?o???l???܂Ŏ???
                public int MilliSec;
                // ?o???}?C?N???b
                public int MicroSec;
                // ?o?߃i?m?b
                public int NanoSec;
            }

            /// <summary>
            /// ?J?[?\???I??
            /// </summary>
            public enum JumpCursorEnum
            {
                /// <summary>
                /// Member order sets the integers CursorJump compares JumpCursorSelectIndex with: A
                /// 0, B 1.
                /// </summary>
                [Description("JumpCursor_A")]
                A,
                [Description("JumpCursor_B")]
                B,
            }
            private int _JumpCursorSelectIndex;
            public int JumpCursorSelectIndex
            {
                get { return _JumpCursorSelectIndex; }
                set { SetProperty(ref _JumpCursorSelectIndex, value); }
            }

            /// <summary>
            /// JumpExecute expects JumpModeSelectIndex to hold these values in declaration order,
            /// DataStart 0 through Cursor 6.
            /// </summary>
            public enum JumpModeEnum
            {
                [Description("JumpMode_DataStart")]
                DataStart,
                [Description("JumpMode_DataCenter")]
                DataCenter,
                [Description("JumpMode_DataEnd")]
                DataEnd,
                [Description("JumpMode_TimesOfDay")]
                TimesOfDay,
                [Description("JumpMode_ElapsedTime")]
                ElapsedTime,
                [Description("JumpMode_SamplePoint")]
                SamplePoint,
                [Description("JumpMode_Cursor")]
                Cursor,
            }

            /// <summary>
            /// Filled by StartJumpExecute from the view model; the jump calculation in this class
            /// does not read them back.
            /// </summary>
            public MainPageViewModel.RecordType SelectedRecordType;
            public int MemoryBlockViewNo;
        }
        /// <summary>
        /// Only JumpStatus notifies bindings, so observers should watch it and read JumpSamplePos
        /// and JumpResultNumber once it reaches a Done state.
        /// </summary>
        public class JumpResult : BindableBase
        {
            /// <summary>
            /// None means a valid position was found, NotEvenOne that the mode ran but found none,
            /// and Fail that an exception occurred during the calculation.
            /// </summary>
            public enum ErrorEnum
            {
                None,
                NotEvenOne,
                Fail,
            }
            private JumpStatusEnum _JumpStatus;
            public JumpStatusEnum JumpStatus
            {
                get { return _JumpStatus; }
                set { SetProperty(ref _JumpStatus, value); }
            }
            /// <summary>
            /// 0 after reset and 1 after a mode succeeds; no other value is set in this class.
            /// </summary>
            public int JumpResultNumber;
            /// <summary>
            /// Zero-based sample index of the jump target; meaningful only when JumpResultNumber is
            /// 1.
            /// </summary>
            public long JumpSamplePos;
            /// <summary>
            /// Idle after reset, Doing while computing, then one Done state per ErrorEnum outcome:
            /// Done for None, Done_NotEvenOne and Done_Err.
            /// </summary>
            public enum JumpStatusEnum
            {
                Idle,
                Doing,
                Done,
                Done_NotEvenOne,
                Done_Err,
            }
        }
    }
}
