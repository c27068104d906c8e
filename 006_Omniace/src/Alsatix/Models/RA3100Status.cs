/*
 * Decodes one status sample from the recorder into bindable properties and record lifecycle
 * events. The sample is an int array indexed through Constant.GBMStructure.GBMStatus.
 * RA3100Status.Update is the entry point: it joins split high and low words into 64-bit values,
 * stores counters, and passes the same sample to each sub-status object's Update. It then compares
 * the new RecordStatus with the previous one to choose which record events to raise. That choice
 * relies on state kept between calls (previous status, start count, end number and two flags), so
 * samples must be fed one call at a time in arrival order.
 */
using System;
using Prism.Mvvm;
using Prism.Windows;
using UwpGBM;

namespace Omniace.Models
{
    /// <summary>
    /// Holds the latest decoded recorder status and turns changes between successive samples into
    /// events. Most values are overwritten on every Update, and only a few properties raise
    /// PropertyChanged.
    /// </summary>
    public class RA3100Status : BindableBase
    {
        /// <summary>
        /// Members take consecutive values from 0, and Update casts the raw status word straight to
        /// this enum. Reordering or inserting members therefore changes which device value maps to
        /// which state.
        /// </summary>
        public enum Status
        {
            Boot = 0,
            MonitorStundby,
            Monitoring,
            MonitorClosing,
            HeaderPrinting,
            RecordTimeWait,
            RecortTriggerWait,
            RecordStundby,
            Record,
            RecordClosing,
            Shutdown,
            Maintenance,
            MainFPGAUnSupport,
            SystemVerUnSupport,
            Update,
            WaitRecordProhibite
        }

        /// <summary>
        /// Each sub-status class maps its own device codes onto this enum, and those codes do not
        /// equal the member values.
        /// </summary>
        public enum MonitorGBMTypeEnum
        {
            None = 0,
            FrameNormal,
            FramePP,
            FrameNromalTrggerSync,
            ScrollNormal,
            ScrollPP
        }

        /// <summary>
        /// Device codes 0, 1 and 2 map to these members in order in every sub-status Update.
        /// </summary>
        public enum MonitorActiveChTypeEnum
        {
            SelectedOn = 0,
            AllOn,
            AllOff
        }

        /// <summary>
        /// Carried by RecordStadbyEvent, with the folder name decoded in the same Update call.
        /// </summary>
        public class RecordStandbyEventArgs : EventArgs
        {
            /// <summary>
            /// レコードファイルパス
            /// </summary>
            public string RecordFolderPath { get; private set; } = "";

            public RecordStandbyEventArgs(string recordFolderPath)
            {
                this.RecordFolderPath = recordFolderPath;
            }
        }

        /// <summary>
        /// Also used as the argument type for RecordEndEvent and RecordClosingNotRecordEvent.
        /// </summary>
        public class RecordClosingEventArgs : EventArgs
        {
            /// <summary>
            /// レコードファイルパス
            /// </summary>
            public string RecordFolderPath { get; private set; } = "";

            public RecordClosingEventArgs(string recordFolderPath)
            {
                this.RecordFolderPath = recordFolderPath;
            }
        }

        /// <summary>
        /// These two events, like UIFUnconnectedModeEvent and ControlModeChangedEvent, are raised
        /// with null as the EventArgs, so handlers must not read e.
        /// </summary>
        public event EventHandler RecordFolderCountChangedEvent;
        public event EventHandler AutoDeleteActiveStatusChangedEvent;

        /// <summary>
        /// Carried by RecordClosedEvent, which Update raises once each time the recorder settles in
        /// WaitRecordProhibite after a record finished.
        /// </summary>
        public class RecordClosedEventArgs : EventArgs
        {
            /// <summary>
            /// レコードファイルパス
            /// </summary>
            public string RecordFolderPath { get; private set; } = "";

            public RecordClosedEventArgs(string recordFolderPath)
            {
                this.RecordFolderPath = recordFolderPath;
            }
        }

        private Status _RecordStatus;

        /// <summary>
        /// Starts as Boot (0). A first sample holding any other status is treated as a status
        /// change.
        /// </summary>
        public Status RecordStatus
        {
            get { return this._RecordStatus; }
            // Unlike the SetProperty setters, this raises PropertyChanged on every assignment,
            // including one that stores the same value.
            private set
            {
                this._RecordStatus = value;
                RaisePropertyChanged("RecordStatus");
            }
        }

        /// <summary>
        /// The only sub-status with a public setter. Update calls Update on whatever instance is
        /// assigned here, so it must not be null.
        /// </summary>
        public PrinterRecordStatus PrinterRecordStatus { get; set; } = new PrinterRecordStatus();

        public SSDRecordStatus SSDRecordStatus { get; private set; } = new SSDRecordStatus();

        public MemoryRecordStatus MemoryRecordStatus { get; private set; } = new MemoryRecordStatus();

        public MaintenanceStatus MaintenanceStatus { get; private set; } = new MaintenanceStatus();

        public VerStatus VerStatus { get; private set; } = new VerStatus();

        public SettingRecoveryStatus SettingRecoveryStatus { get; private set; } = new SettingRecoveryStatus();

        public RecordStartErrorStatus RecordStartErrorStatsu { get; private set; } = new RecordStartErrorStatus();

        public ModuleExecutionResultStatus ModuleExeResultStatus { get; private set; } = new ModuleExecutionResultStatus();

        public string RecordFolderName { get; private set; }

        public long SSDSize { get; private set; }

        /// <summary>
        /// SetProperty notifies bindings only when the remaining size actually changes. SSDSize and
        /// MarginSSDSize give no notification.
        /// </summary>
        private long _SSDRemaining;
        public long SSDRemaining
        {
            get { return _SSDRemaining; }
            private set { SetProperty(ref this._SSDRemaining, value); }
        }

        public long MarginSSDSize { get; private set; }

        private ulong _CapacityOfRecordStorage;
        /// <summary>
        /// Capacity and free space of the record library's drive, as the UI reads them itself.
        /// </summary>
        public ulong CapacityOfRecordStorage
        {
            get { return _CapacityOfRecordStorage; }
            set { SetProperty(ref this._CapacityOfRecordStorage, value); }
        }

        private ulong _FreeSpaceOfRecordStorage;
        public ulong FreeSpaceOfRecordStorage
        {
            get { return _FreeSpaceOfRecordStorage; }
            set { SetProperty(ref this._FreeSpaceOfRecordStorage, value); }
        }

        /// <summary>
        /// Raw code copied from every sample with no range check. Compare it against the
        /// FileControlRet constants.
        /// </summary>
        public int FileControlStatus { get; private set; }

        /// <summary>
        /// Values of FileControlStatus: 1 to 4 while the recorder is busy with a file job (the
        /// file jobs wait while it holds one of them), 5 when the job must be retried, which the
        /// jobs count as failure.
        /// </summary>
        public static class FileControlRet
        {
            public const int Colored = 1;
            public const int Dotted = 2;
            public const int Monocolor = 3;
            public const int Generic = 4;
            public const int Retry = 5;
        }

        /// <summary>
        /// Publicly settable, but Update overwrites it from the sample on every call.
        /// </summary>
        public int NumberOfRecordStart { get; set; }

        public int NumberOfRecordStop { get; set; }

        public ulong RecordStartTimeStampValue { get; set; }

        public ulong RecordStartTimeScheduleValue { get; private set; }


        public int RecordEndNumber { get; set; }

        /// <summary>
        /// Starts as member 0. ControlModeChangedEvent fires only when a sample's value differs
        /// from the stored one.
        /// </summary>
        public RA3100RecordParameter.ControlModeEnum ControlModeStatus { get; private set; }

        /// <summary>
        /// Set by callers and read only by Update's end-of-record decision, where true selects the
        /// rules that compare end numbers.
        /// </summary>
        public bool IsContainsIntervalInRecordMode { private get; set; }
        public int RecordFolderCount { get; private set; }

        public bool AutoDeleteActiveStatus { get; private set; }

        /// <summary>
        /// Status held before the most recent status change. Read when deciding which closing event
        /// a transition means.
        /// </summary>
        private Status preStatus = Status.Boot;
        /// <summary>
        /// Start count as of the last time a status change (or a WaitRecordProhibite sample) was
        /// handled. A difference from NumberOfRecordStart means a new record start has not yet been
        /// announced.
        /// </summary>
        private int preNumberOfRecordStart = 0;
        private int preNumberOfRecordStop = 0;
        /// <summary>
        /// RecordEndNumber before its last change. It is reset to 0 on entering Monitoring and
        /// synced after each end decision.
        /// </summary>
        private int preRecordEndNumber = 0;
        /// <summary>
        /// True between a record closing and the RecordClosedEvent that follows once the status is
        /// WaitRecordProhibite.
        /// </summary>
        private bool firstClosed = false;
        /// <summary>
        /// Set when RecordClosing is reached from WaitRecordProhibite, MonitorStundby or
        /// Monitoring. Cleared after the next WaitRecordProhibite end decision.
        /// </summary>
        private bool cannotPickRecord = false;

        /// <summary>
        /// All of these events are invoked synchronously inside Update, while doingUpdate is true.
        /// </summary>
        public event EventHandler<RecordStandbyEventArgs> RecordStadbyEvent;
        public event EventHandler<RecordClosingEventArgs> RecordClosingEvent;
        public event EventHandler<RecordClosingEventArgs> RecordEndEvent;
        public event EventHandler<RecordClosingEventArgs> RecordClosingNotRecordEvent;
        public event EventHandler<RecordClosedEventArgs> RecordClosedEvent;
        public event EventHandler UIFUnconnectedModeEvent;
        public event EventHandler ControlModeChangedEvent;

        /// <summary>
        /// Re-entry guard. A handler that calls Update during an event on the same call stack gets
        /// an immediate return, and that sample is dropped.
        /// </summary>
        private bool doingUpdate;

        /// <summary>
        /// Decodes one sample and raises events. The order matters: scalar values and sub-statuses
        /// are stored before the status comparison, so event handlers already see this sample's
        /// folder name, counters and sub-status values.
        /// </summary>
        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            // A nested call returns here without touching any state.
            if (this.doingUpdate)
            {
                return;
            }
            this.doingUpdate = true;
            try
            {
                // Upper word times 2^32 plus the lower word reinterpreted as unsigned through its
                // bytes. Example: upper 1 and lower -1 give 4294967296 + 4294967295 = 8589934591.
                // The decimal string becomes the folder name placed in every event argument.
                long num = ((long)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordFolderNameUpper32bit]) * 0x100000000
                    + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordFolderNameLower32bit]), 0);
                this.RecordFolderName = num.ToString();
                this.SSDSize = ((long)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDSizeH]) * 0x100000000
                    + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDSizeL]), 0);
                this.SSDRemaining = ((long)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDRemainingH]) * 0x100000000
                    + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDRemainingL]), 0);
                this.MarginSSDSize = ((long)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MarginSSDSizeH]) * 0x100000000
                    + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MarginSSDSizeL]), 0);

                // Copied as is. See FileControlRet for the values it is compared against.
                this.FileControlStatus = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.FileControlStatus];

                // The previous start count is captured only when the count changes. Until a status
                // transition consumes it, preNumberOfRecordStart keeps the older value. Example:
                // during Monitoring the count goes 0 to 1, so pre stays 0, and the next status
                // change raises RecordStadbyEvent.
                if (this.NumberOfRecordStart != gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.NumberOfRecordStartDriven])
                {
                    this.preNumberOfRecordStart = this.NumberOfRecordStart;
                }
                this.NumberOfRecordStart = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.NumberOfRecordStartDriven];
                preNumberOfRecordStop = NumberOfRecordStop;
                this.NumberOfRecordStop = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.NumberOfRecordStopDriven];

                // Sub-statuses read the same sample. The record-start error status is updated
                // later, just before the status comparison.
                this.PrinterRecordStatus.Update(gBMSampleData);
                this.SSDRecordStatus.Update(gBMSampleData);
                this.MemoryRecordStatus.Update(gBMSampleData);
                this.MaintenanceStatus.Update(gBMSampleData);
                this.VerStatus.Update(gBMSampleData);
                this.ModuleExeResultStatus.Update(gBMSampleData);
                this.SettingRecoveryStatus.Update(gBMSampleData);
                // The mask keeps the sign extension of a negative lower word from overwriting the
                // upper half. Example: upper 0 and lower -1 give 0xFFFFFFFF.
                this.RecordStartTimeStampValue = (((ulong)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordStartTimeStampUpper32bit]) << 32) |
                    (((ulong)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordStartTimeStampLower32bit]) & 0xffffffff);
                // Shift binds tighter than &, which binds tighter than |, so this groups the same
                // way as the timestamp above.
                this.RecordStartTimeScheduleValue = (((ulong)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordStartTimeScheduleUpper32bit]) << 32 |
                    ((ulong)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordStartTimeScheduleLower32bit]) & 0xffffffff);
                // The old end number is kept only on change, so preRecordEndNumber differs from
                // RecordEndNumber until an end decision syncs them.
                if (RecordEndNumber != gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordEndNumber])
                {
                    preRecordEndNumber = RecordEndNumber;
                    RecordEndNumber = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordEndNumber];
                }
                // Raised on every sample that reports 1, not only on a change.
                if (1 == gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.UIFUnconnectedMode])
                {
                    this.UIFUnconnectedModeEvent?.Invoke(this, null);
                }
                if ((int)this.ControlModeStatus != gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.ControlModeStatus])
                {
                    this.ControlModeStatus = (RA3100RecordParameter.ControlModeEnum)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.ControlModeStatus];
                    this.ControlModeChangedEvent?.Invoke(this, null);
                }

                // The count starts at 0, so a first sample with a non-zero count raises the event.
                if (RecordFolderCount != gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordFolderCount])
                {
                    RecordFolderCount = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordFolderCount];
                    this.RecordFolderCountChangedEvent?.Invoke(this, null);
                }

                // Convert.ToBoolean treats any non-zero word as true, and the event fires only
                // when the truth value flips.
                if (AutoDeleteActiveStatus != Convert.ToBoolean(gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.AutoDeleteActiveStatus]))
                {
                    AutoDeleteActiveStatus = Convert.ToBoolean(gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.AutoDeleteActiveStatus]);
                    this.AutoDeleteActiveStatusChangedEvent?.Invoke(this, null);
                }


                // Updated before the status comparison so that record event handlers see this
                // sample's start error.
                this.RecordStartErrorStatsu.Update(gBMSampleData);


                // Status-change path. preStatus is recorded first because every branch below tests
                // where the recorder came from.
                if ((int)this.RecordStatus != gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordStatus])
                {
                    this.preStatus = this.RecordStatus;
                    this.RecordStatus = (Status)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordStatus];
                    // Entering Monitoring forgets the last end number, so the first end of the
                    // next record counts as changed whenever it is non-zero.
                    if (this.RecordStatus == Status.Monitoring)
                    {
                        this.preRecordEndNumber = 0;
                    }
                    // An unannounced start count change is reported on the first status transition
                    // after it, whatever the new status is.
                    if (this.preNumberOfRecordStart != this.NumberOfRecordStart)
                    {
                        this.RecordStadbyEvent?.Invoke(this, new RecordStandbyEventArgs(RecordFolderName));
                    }
                    if (this.RecordStatus == Status.RecordClosing)
                    {
                        // A record that was actually running is closing. firstClosed makes the
                        // later arrival in WaitRecordProhibite raise RecordClosedEvent instead of
                        // repeating the end decision.
                        if (this.preStatus == Status.Record)
                        {
                            this.firstClosed = true;
                            this.RecordClosingEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                        }
                        else if (this.preStatus == Status.WaitRecordProhibite || this.preStatus == Status.MonitorStundby || this.preStatus == Status.Monitoring)
                        {
                            // Closing was reached without passing through Record. The end decision
                            // treats a single end in interval mode as a real end.
                            this.cannotPickRecord = true;
                        }
                    }
                    else if (this.RecordStatus == Status.WaitRecordProhibite)
                    {
                        // Skipped when the closing was already handled on the way through
                        // RecordClosing, in which case only RecordClosedEvent follows below.
                        if (this.firstClosed == false)
                        {
                            this.firstClosed = true;
                            // Direct jump from Record to WaitRecordProhibite, handled like a
                            // normal closing.
                            if (this.preStatus == Status.Record)
                            {
                                this.RecordClosingEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                            }
                            else
                            {
                                // End decision. With an end number of 0, the not-record event is
                                // raised.
                                if (this.RecordEndNumber > 0)
                                {
                                    // In interval mode, a changed end number means a new end
                                    // (RecordEndEvent). An unchanged 1 depends on
                                    // cannotPickRecord, and an unchanged 2 or more is treated as
                                    // not recorded. Example: pre 1 and new 2 give RecordEndEvent,
                                    // while pre 2 and new 2 give RecordClosingNotRecordEvent.
                                    if (this.IsContainsIntervalInRecordMode)
                                    {
                                        if (this.preRecordEndNumber != this.RecordEndNumber)
                                        {
                                            this.RecordEndEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                        }
                                        else if (this.RecordEndNumber == 1)
                                        {
                                            if (this.preStatus == RA3100Status.Status.WaitRecordProhibite || this.cannotPickRecord)
                                            {
                                                this.RecordEndEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                            }
                                            else
                                            {
                                                this.RecordClosingNotRecordEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                            }
                                        }
                                        else
                                        {
                                            // 変化点設定時(Endが2以降)
                                            this.RecordClosingNotRecordEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                        }
                                    }
                                    else
                                    {
                                        // 変化点未設定時
                                        this.RecordEndEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                    }
                                }
                                else
                                {
                                    // An end number of 0 or less is treated as no record having
                                    // been taken.
                                    this.RecordClosingNotRecordEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                }
                            }
                            // Clears per-closing state so that the next closing starts fresh.
                            this.cannotPickRecord = false;
                            this.preRecordEndNumber = this.RecordEndNumber;
                        }
                    }
                    // Marks the start count as consumed by this transition.
                    this.preNumberOfRecordStart = this.NumberOfRecordStart;
                }
                else
                {
                    // Status unchanged. Only WaitRecordProhibite is examined here, so a restart
                    // while staying in that state is still reported.
                    if (this.RecordStatus == Status.WaitRecordProhibite)
                    {
                        // A new start happened without leaving WaitRecordProhibite. Standby, then
                        // the end decision, then RecordClosedEvent below all fire within this one
                        // call.
                        if (this.preNumberOfRecordStart != this.NumberOfRecordStart)
                        {
                            // Assigning the same value still runs the setter, which raises
                            // PropertyChanged for RecordStatus.
                            this.RecordStatus = Status.WaitRecordProhibite;
                            this.firstClosed = true;
                            this.RecordStadbyEvent?.Invoke(this, new RecordStandbyEventArgs(this.RecordFolderName));
                            // Same decision as the transition path, except that an unchanged end
                            // number of 1 in interval mode always gives RecordEndEvent.
                            if (this.RecordEndNumber > 0)
                            {
                                if (this.IsContainsIntervalInRecordMode)
                                {
                                    if (this.preRecordEndNumber != this.RecordEndNumber)
                                    {
                                        this.RecordEndEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                    }
                                    else if (this.RecordEndNumber == 1)
                                    {
                                        this.RecordEndEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                    }
                                    else
                                    {
                                        // 変化点設定時(Endが2以降)
                                        this.RecordClosingNotRecordEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                    }
                                }
                                else
                                {
                                    // 変化点未設定時
                                    this.RecordEndEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                                }
                            }
                            else
                            {
                                this.RecordClosingNotRecordEvent?.Invoke(this, new RecordClosingEventArgs(this.RecordFolderName));
                            }
                            // Syncs the end number so that a repeated sample does not count as a
                            // new end.
                            this.preRecordEndNumber = this.RecordEndNumber;
                        }
                        // In WaitRecordProhibite, the start count is consumed on every sample. In
                        // other unchanged states it waits for the next status change.
                        this.preNumberOfRecordStart = this.NumberOfRecordStart;
                    }
                }
                // Runs after both paths, so RecordClosedEvent follows any closing events raised in
                // this same call.
                if (Status.WaitRecordProhibite == this.RecordStatus)
                {
                    if (this.firstClosed)
                    {
                        // Cleared before invoking, so the event fires once per closing even if
                        // later samples stay in WaitRecordProhibite.
                        this.firstClosed = false;
                        this.RecordClosedEvent?.Invoke(this, new RecordClosedEventArgs(this.RecordFolderName));
                    }
                }
            }
            finally
            {
                // Reset in finally so that an exception from a handler or a sub-status does not
                // block later updates.
                doingUpdate = false;
            }
        }
    }
    /// <summary>
    /// Printer-side recording values copied from the sample. It is not bindable, so no change
    /// notifications are raised.
    /// </summary>
    public class PrinterRecordStatus
    {
        public int RecordFileSize { get; private set; }

        public int RecordFileNum { get; private set; }

        public int RecordWriteSize { get; private set; }

        public int OneSampleDataSize { get; private set; }

        public int RecordFileTotalNum { get; private set; }

        public RA3100Status.MonitorGBMTypeEnum MonitorGBMType { get; private set; }

        public RA3100Status.MonitorActiveChTypeEnum MonitorActiveChType { get; private set; }

        public int NumberOfStartDriven { get; private set; }

        public int NumberOfStopDirven { get; private set; }

        public long RecordTotalSampleCount { get; private set; }

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            this.RecordFileSize = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordFileSize];
            this.RecordFileNum = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordFileNum];
            // Only the low word of the write size is read.
            this.RecordWriteSize = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordWriteSizeL];
            this.OneSampleDataSize = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterOneSampleDataSize];
            this.RecordFileTotalNum = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordFileTotalNum];
            // Codes other than those listed leave the previous enum value in place.
            switch (gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterMonitorGBMType])
            {
                case 0:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.None;
                    break;
                // Device code 1 maps to ScrollPP here, unlike in the SSD and memory mappings.
                case 1:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.ScrollPP;
                    break;
            }
            switch (gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterMonitorActiveChType])
            {
                case 0:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.SelectedOn;
                    break;
                case 1:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.AllOn;
                    break;
                case 2:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.AllOff;
                    break;
            }
            this.NumberOfStartDriven = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterNumberOfStartDriven];
            this.NumberOfStopDirven = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterNumberOfStopDriven];
            // The int lower word is widened to long and masked back to 32 bits. Example: high 1
            // and low -1 give 0x1FFFFFFFF = 8589934591.
            this.RecordTotalSampleCount = (((long)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordSampleCountH]) << 32) | (gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.PrinterRecordSampleCountL] & 0xffffffff);
        }
    }

    /// <summary>
    /// SSD-side recording values, copied the same way as PrinterRecordStatus plus the frame sample
    /// count.
    /// </summary>
    public class SSDRecordStatus
    {
        public int RecordFileSize { get; private set; }

        public int RecordFileNum { get; private set; }

        public int RecordWriteSize { get; private set; }

        public int OneSampleDataSize { get; private set; }

        public int RecordFileTotalNum { get; private set; }

        public RA3100Status.MonitorGBMTypeEnum MonitorGBMType { get; private set; }

        public RA3100Status.MonitorActiveChTypeEnum MonitorActiveChType { get; private set; }

        public int MonitorFrameSampleNumber { get; private set; }

        public int NumberOfStartDriven { get; private set; }

        public int NumberOfStopDirven { get; private set; }

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            this.RecordFileSize = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDRecordFileSize];
            this.RecordFileNum = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDRecordFileNum];
            this.RecordWriteSize = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDRecordWriteSizeL];
            this.OneSampleDataSize = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDOneSampleDataSize];
            this.RecordFileTotalNum = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDRecordFileTotalNum];
            // Codes 0 to 4 skip FrameNromalTrggerSync, so the device code is not the enum value.
            // Example: code 3 gives ScrollNormal, whose enum value is 4. Unlisted codes keep the
            // previous value.
            switch (gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDMonitorGBMType])
            {
                case 0:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.None;
                    break;
                case 1:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.FrameNormal;
                    break;
                case 2:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.FramePP;
                    break;
                case 3:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.ScrollNormal;
                    break;
                case 4:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.ScrollPP;
                    break;
            }
            switch (gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDMonitorActiveChType])
            {
                case 0:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.SelectedOn;
                    break;
                case 1:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.AllOn;
                    break;
                case 2:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.AllOff;
                    break;
            }
            this.MonitorFrameSampleNumber = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDMonitorFrameSampleNumber];
            this.NumberOfStartDriven = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDNumberOfStartDriven];
            this.NumberOfStopDirven = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDNumberOfStopDriven];
        }
    }

    /// <summary>
    /// Memory-side monitor values. It has no file size or count fields.
    /// </summary>
    public class MemoryRecordStatus
    {
        public int OneSampleDataSize { get; private set; }

        public RA3100Status.MonitorGBMTypeEnum MonitorGBMType { get; private set; }

        public RA3100Status.MonitorActiveChTypeEnum MonitorActiveChType { get; private set; }

        public int MonitorFrameSampleNumber { get; private set; }

        public int NumberOfStartDriven { get; private set; }

        public int NumberOfStopDirven { get; private set; }

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            this.OneSampleDataSize = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryOneSampleDataSize];
            // Codes 0 to 3 map to None, FrameNormal, FrameNromalTrggerSync and ScrollNormal.
            // Example: code 3 gives ScrollNormal, whose enum value is 4. Other codes keep the
            // previous value.
            switch (gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryMonitorGBMType])
            {
                case 0:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.None;
                    break;
                case 1:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.FrameNormal;
                    break;
                case 2:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync;
                    break;
                case 3:
                    this.MonitorGBMType = RA3100Status.MonitorGBMTypeEnum.ScrollNormal;
                    break;
            }
            switch (gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryMonitorActiveChType])
            {
                case 0:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.SelectedOn;
                    break;
                case 1:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.AllOn;
                    break;
                case 2:
                    this.MonitorActiveChType = RA3100Status.MonitorActiveChTypeEnum.AllOff;
                    break;
            }
            this.MonitorFrameSampleNumber = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryMonitorFrameSampleNumber];
            this.NumberOfStartDriven = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryNumberOfStartDriven];
            this.NumberOfStopDirven = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryNumberOfStopDriven];
        }
    }

    /// <summary>
    /// Diagnosis words copied as raw uints. Compare them against enDiagnosisStatus and
    /// enDiagnosisResult.
    /// </summary>
    public class MaintenanceStatus : BindableBase
    {
        public enum enDiagnosisStatus
        {
            None,
            Idle,
            Doing,
        }

        public enum enDiagnosisResult
        {
            None,
            Doing,
            Done,
            Done_Err,
        }

        private uint _DiagnosisStatus;
        /// <summary>
        /// SetProperty raises PropertyChanged only when the value changes. A negative device word
        /// wraps to a large uint through the cast.
        /// </summary>
        public uint DiagnosisStatus
        {
            get { return this._DiagnosisStatus; }
            private set { SetProperty(ref this._DiagnosisStatus, value); }
        }

        private uint _SSDDiagnosisResult;
        public uint SSDDiagnosisResult
        {
            get { return this._SSDDiagnosisResult; }
            private set { SetProperty(ref this._SSDDiagnosisResult, value); }
        }

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            this.DiagnosisStatus = (uint)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.DiagnosisStatus];
            this.SSDDiagnosisResult = (uint)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDDiagnosisResult];
        }
    }

    /// <summary>
    /// Version words stored in public fields, so assigning them raises no PropertyChanged despite
    /// the BindableBase base.
    /// </summary>
    public class VerStatus : BindableBase
    {
        public enum enFPGAUpdateStatus
        {
            Idel = 0,
            Loading,
            Deleting,
            Writing,
            Verifying
        }

        public enum enFPGASupportStatus
        {
            Supported = 0,
            MajorVerOld,
            MajorVerNew,
            MinorVerOld,
            MinorVerNew,
            RevisionOld,
            RevisionNew
        }

        /// <summary>
        /// Raw words. MainFPGASupportStatus is compared against enFPGASupportStatus.
        /// </summary>
        public uint SystemVer;
        public uint MainFPGAVer;
        public uint MainFPGASupportStatus;

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            this.SystemVer = (uint)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SystemVer];
            this.MainFPGAVer = (uint)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MainFPGAVer];
            this.MainFPGASupportStatus = (uint)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.MainFPGASupportStatus];
        }
    }

    /// <summary>
    /// One packed device word carries both the recovery count and the recovery state.
    /// </summary>
    public class SettingRecoveryStatus : BindableBase
    {
        public enum enRecoveryStatus
        {
            Idle = 0,
            Doing,
            Done,
            Done_ModuleDiff,
            Done_Err,
            Done_SystemVerDiff
        }

        private uint _RecoveryCount;
        public uint RecoveryCount
        {
            get { return this._RecoveryCount; }
            private set { SetProperty(ref this._RecoveryCount, value); }
        }

        private uint _RecoveryStatus;
        public uint RecoveryStatus
        {
            get { return this._RecoveryStatus; }
            private set { SetProperty(ref this._RecoveryStatus, value); }
        }

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            // Cast to uint so that the right shift below fills with zeros even when the top bit is
            // set.
            uint temp_status = (uint)gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.SettingRecoveryStatus];
            // The high 16 bits hold the count and the low 16 bits hold the status. Example:
            // 0x00030002 gives count 3 and status 2, which equals enRecoveryStatus.Done.
            this.RecoveryCount = (temp_status & 0xffff0000) >> 16;
            this.RecoveryStatus = temp_status & 0x0000ffff;
        }
    }
}
