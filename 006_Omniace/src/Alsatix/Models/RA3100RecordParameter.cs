/*
 * Mirrors the recording settings held in a GBM sample data array as bindable properties. Printer,
 * SSD and memory settings are handed to three sub-parameter objects, and ParameterUpdateEvent is
 * raised after each full refresh. The control mode is kept twice: GBMControlMode holds the last
 * value read from the array, and ControlMode holds the value in use. A change reported by the
 * array fires ControlModeChangeEvent, while ControlModeChange lets a caller set a new mode and
 * awaits every handler. GetRecordSampleCount turns the sample-count setting into a number, and
 * ContainsPreset tells whether the active preset or custom flag set includes a given recording
 * feature.
 */
using MathNet.Numerics.LinearAlgebra.Double;
using Microsoft.Toolkit.Uwp.UI;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using UwpGBM;

namespace Omniace.Models
{
    public class RA3100RecordParameter : BindableBase
    {
        /// <summary>
        /// Raised once at the end of every Update, after all properties and the three sub-parameter
        /// objects hold the new values.
        /// </summary>
        public event EventHandler ParameterUpdateEvent;
        /// <summary>
        /// Handlers return a Task so that ControlModeChange can await each of them.
        /// </summary>
        public delegate Task TaskControlModeDelegate(ControlModeEnum controlMode);
        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can invoke it or
        /// replace the whole handler list.
        /// </summary>
        public TaskControlModeDelegate ControlModeChangeEvent;

        /// <summary>
        /// Values of the printer, SSD and memory RecordActive fields: 0 is not recording to that
        /// destination, 2 is continuous (repeated block) recording.
        /// </summary>
        public static class RecordActiveType
        {
            public const int Disable = 0;
            public const int ContinuousRecording = 2;
        }

        /// <summary>
        /// Backing field of RecordTerm; assigning it directly skips SetProperty, so no change
        /// notification is raised.
        /// </summary>
        public long _RecordTerm;
        RecordSampleCountEnum _RecordSampleCount;
        /// <summary>
        /// Backing field of IntervaTerm; the same rule as _RecordTerm applies.
        /// </summary>
        public int _IntervalTerm;
        PresetEnum _Preset;
        bool _CustomFunctionStartTrig;
        bool _CustomFunctionStopTrig;
        bool _CustomFunctionRepeatRecord;
        bool _CustomFunctionInterval;
        bool _CustomFunctionStartTime;
        bool _CustomFunctionWindowRecord;
        ControlModeEnum _ControlMode;

        #region プロパティ
        /// <summary>
        /// RecordTimes, MaximumRecordMode, RecordStartTimer, StartUpRecordingActive and
        /// GBMControlMode are plain auto-properties, so bindings are not notified when Update
        /// changes them.
        /// </summary>
        public int RecordTimes { get; private set; }
        public bool MaximumRecordMode { get; private set; }
        public long RecordTerm { get => _RecordTerm; private set => SetProperty(ref _RecordTerm, value); }
        public RecordSampleCountEnum RecordSampleCount { get => _RecordSampleCount; set => SetProperty(ref _RecordSampleCount, value); }
        public int IntervaTerm { get => _IntervalTerm; private set => SetProperty(ref _IntervalTerm, value); }
        public long RecordStartTimer { get; private set; }
        public bool StartUpRecordingActive { get; private set; }
        public PresetEnum Preset { get => _Preset; private set => SetProperty(ref _Preset, value); }
        public bool CustomFunctionStartTrig { get => _CustomFunctionStartTrig; private set => SetProperty(ref _CustomFunctionStartTrig, value); }
        public bool CustomFunctionStopTrig { get => _CustomFunctionStopTrig; private set => SetProperty(ref _CustomFunctionStopTrig, value); }
        public bool CustomFunctionRepeatRecord { get => _CustomFunctionRepeatRecord; private set => SetProperty(ref _CustomFunctionRepeatRecord, value); }
        public bool CustomFunctionInterval { get => _CustomFunctionInterval; private set => SetProperty(ref _CustomFunctionInterval, value); }
        public bool CustomFunctionStartTime { get => _CustomFunctionStartTime; private set => SetProperty(ref _CustomFunctionStartTime, value); }
        public bool CustomFunctionWindowRecord { get => _CustomFunctionWindowRecord; private set => SetProperty(ref _CustomFunctionWindowRecord, value); }
        /// <summary>
        /// Starts at the default RandD (0), so the first Update reporting 0 is seen as no change
        /// and fires no event.
        /// </summary>
        public ControlModeEnum GBMControlMode { get; private set; }
        public ControlModeEnum ControlMode { get => _ControlMode; private set => SetProperty(ref _ControlMode, value); }
        #endregion

        #region 列挙型宣言
        /// <summary>
        /// レコードモードの収録サンプル数
        /// </summary>
        public enum RecordSampleCountEnum
        {
            /// <summary>
            /// 2k
            /// </summary>
            [Description("2 k")] S2k,
            /// <summary>
            /// 5k
            /// </summary>
            [Description("5 k")] S5k,
            /// <summary>
            /// 10k
            /// </summary>
            [Description("10 k")] S10k,
            /// <summary>
            /// 20k
            /// </summary>
            [Description("20 k")] S20k,
            /// <summary>
            /// 50k
            /// </summary>
            [Description("50 k")] S50k,
            /// <summary>
            /// 100k
            /// </summary>
            [Description("100 k")] S100k,
            /// <summary>
            /// 200k
            /// </summary>
            [Description("200 k")] S200k,
            /// <summary>
            /// 500k
            /// </summary>
            [Description("500 k")] S500k,
            /// <summary>
            /// 1M
            /// </summary>
            [Description("1 M")] S1M,
            /// <summary>
            /// 2M
            /// </summary>
            [Description("2 M")] S2M,
            /// <summary>
            /// 5M
            /// </summary>
            [Description("5 M")] S5M,
            /// <summary>
            /// 10M
            /// </summary>
            [Description("10 M")] S10M,
            /// <summary>
            /// 20M
            /// </summary>
            [Description("20 M")] S20M,
            /// <summary>
            /// 50M
            /// </summary>
            [Description("50 M")] S50M,
            /// <summary>
            /// 100m
            /// </summary>
            [Description("100 M")] S100M,
            /// <summary>
            /// 200m
            /// </summary>
            [Description("200 M")] S200M,
            /// <summary>
            /// 500m
            /// </summary>
            [Description("500 M")] S500M
        }
        /// <summary>
        /// Matches RecordSampleCountEnum value for value through S500M and adds S1G and S2G after
        /// it.
        /// </summary>
        public enum MemRecordSampleSizeEnum
        {
            /// <summary>
            /// 2k
            /// </summary>
            [Description("2 k")] S2k,
            /// <summary>
            /// 5k
            /// </summary>
            [Description("5 k")] S5k,
            /// <summary>
            /// 10k
            /// </summary>
            [Description("10 k")] S10k,
            /// <summary>
            /// 20k
            /// </summary>
            [Description("20 k")] S20k,
            /// <summary>
            /// 50k
            /// </summary>
            [Description("50 k")] S50k,
            /// <summary>
            /// 100k
            /// </summary>
            [Description("100 k")] S100k,
            /// <summary>
            /// 200k
            /// </summary>
            [Description("200 k")] S200k,
            /// <summary>
            /// 500k
            /// </summary>
            [Description("500 k")] S500k,
            /// <summary>
            /// 1M
            /// </summary>
            [Description("1 M")] S1M,
            /// <summary>
            /// 2M
            /// </summary>
            [Description("2 M")] S2M,
            /// <summary>
            /// 5M
            /// </summary>
            [Description("5 M")] S5M,
            /// <summary>
            /// 10M
            /// </summary>
            [Description("10 M")] S10M,
            /// <summary>
            /// 20M
            /// </summary>
            [Description("20 M")] S20M,
            /// <summary>
            /// 50M
            /// </summary>
            [Description("50 M")] S50M,
            /// <summary>
            /// 100m
            /// </summary>
            [Description("100 M")] S100M,
            /// <summary>
            /// 200m
            /// </summary>
            [Description("200 M")] S200M,
            /// <summary>
            /// 500m
            /// </summary>
            [Description("500 M")] S500M,
            /// <summary>
            /// 1G
            /// </summary>
            [Description("1 G")] S1G,
            /// <summary>
            /// 2G
            /// </summary>
            [Description("2 G")] S2G
        }

        public enum SampleDataType
        {
            [Description("SampleDataType_Normal_")] Normal,
            [Description("SampleDataType_PP_")] PP
        }

        public enum RecordModeItemEnum
        {
            Normal,
            StartTime,
            StartTrigger,
            Interval,
            Window,
            StopTrigger,
            RepeatRecord
        }

        /// <summary>
        /// Combined presets enable each of their named parts; Custom instead takes its parts from
        /// the CustomFunction flags (see ContainsPreset).
        /// </summary>
        public enum PresetEnum
        {
            Normal,
            StartTime,
            StartTrigger,
            Interval,
            StartTime_StartTrigger,
            StartTrigger_Interval,
            StartTime_Interval,
            StartTime_StartTrigger_Interval,
            Window,
            Custom

        }

        /// <summary>
        /// Number of presets (PresetEnum.Normal .. PresetEnum.Custom).
        /// </summary>
        public const int MaxPresetMode = (int)PresetEnum.Custom + 1;

        /// <summary>
        /// RandD is 0 and MFG is 1; Update compares these values directly against the raw int from
        /// the array.
        /// </summary>
        public enum ControlModeEnum
        {
            [Description("R&D")] RandD,
            [Description("MFG")] MFG
            
        }

        #endregion

        /// <summary>
        /// The three sub-parameter objects are created once and refreshed in place by Update, so
        /// references held elsewhere stay current.
        /// </summary>
        public PrinterRecordParameter PrinterRecordParameter { get; private set; } = new PrinterRecordParameter();
        public SSDRecordParameter SSDRecordParameter { get; private set; } = new SSDRecordParameter();
        public MemRecordParameter MemRecordParameter { get; private set; } = new MemRecordParameter();

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            this.RecordTimes = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordTimes];
            // Only the value 1 counts as true; any other value, including 2, gives false. The same
            // rule applies to every "== 1" flag below.
            this.MaximumRecordMode = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.MaximumRecordMode] == 1;
            // Builds a 64-bit value from two 32-bit words: high word times 2^32 plus the low word.
            // The low word goes through a byte round trip so its bits are read as unsigned.
            // Example: high 1 and low -1 give 4294967296 + 4294967295 = 8589934591.
            this.RecordTerm = (long)gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordTermH] * ((long)uint.MaxValue + 1) + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordTermL]), 0);
            // Cast without a range check. A value outside the enum produces an unnamed member,
            // which GetRecordSampleCount maps to 2000.
            this.RecordSampleCount = (RecordSampleCountEnum)gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordSampleCount];
            this.IntervaTerm = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.IntervalTerm];
            // Same high/low word combination as RecordTerm.
            this.RecordStartTimer = (long)gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordStartTimerUpper32bit] * ((long)uint.MaxValue + 1) + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordStartTimerLower32bit]), 0);
            this.StartUpRecordingActive = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.StartUpRecordingActive] == 1;
            // The sub-parameter objects are refreshed before the preset flags and before
            // ParameterUpdateEvent, so handlers see one consistent snapshot.
            PrinterRecordParameter.Update(gBMSampleData);
            SSDRecordParameter.Update(gBMSampleData);
            MemRecordParameter.Update(gBMSampleData);
            this.Preset = (PresetEnum)gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.RecordPreset];
            this.CustomFunctionStartTrig = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionStartTrig] == 1;
            this.CustomFunctionStopTrig = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionStopTrig] == 1;
            this.CustomFunctionRepeatRecord = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionRepeatRecord] == 1;
            this.CustomFunctionInterval = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionInterval] == 1;
            this.CustomFunctionStartTime = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionStartTime] == 1;
            this.CustomFunctionWindowRecord = gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.CustomFunctionWindowRecord] == 1;
            // Acts only when the array reports a value different from the last one read. Example:
            // ControlMode was set to MFG through ControlModeChange while the array still reports
            // 0; GBMControlMode is already RandD, so this branch is skipped and ControlMode stays
            // MFG. If the array later reports 1, GBMControlMode becomes MFG, which already equals
            // ControlMode, so no event fires.
            if ((int)GBMControlMode!= gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.ControlMode])
            {
                GBMControlMode = (ControlModeEnum)gBMSampleData.dVal[Constant.GBMStructure.GBMRecordParameter.ControlMode];
                if(ControlMode != GBMControlMode)
                {
                    ControlMode = GBMControlMode;
                    // Update is synchronous, so unlike ControlModeChange it does not await the
                    // Tasks the handlers return.
                    ControlModeChangeEvent?.Invoke(ControlMode);
                }
            }
            OnParameterUpdateEvent();
        }

        #region gbm変更送信

        /// <summary>
        /// Sets ControlMode only; GBMControlMode keeps the last value read from the array, so the
        /// next Update overrides the choice only if the array value changes.
        /// </summary>
        public async Task ControlModeChange(ControlModeEnum controlMode)
        {
            if (ControlMode != controlMode)
            {
                ControlMode = controlMode;
                if (ControlModeChangeEvent != null)
                    await Task.WhenAll(ControlModeChangeEvent.GetInvocationList().OfType<TaskControlModeDelegate>().Select(async x => await x(ControlMode)));
            }
        }
        #endregion
        private void OnParameterUpdateEvent()
        {
            ParameterUpdateEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// レコードサンプル数を取得する
        /// </summary>
        public Int64 GetRecordSampleCount()
        {
            Int64 recordSampleCount = 0;
            switch (RecordSampleCount)
            {
                case RecordSampleCountEnum.S2k:
                    recordSampleCount = 2000;
                    break;
                case RecordSampleCountEnum.S5k:
                    recordSampleCount = 5000;
                    break;
                case RecordSampleCountEnum.S10k:
                    recordSampleCount = 10000;
                    break;
                case RecordSampleCountEnum.S20k:
                    recordSampleCount = 20000;
                    break;
                case RecordSampleCountEnum.S50k:
                    recordSampleCount = 50000;
                    break;
                case RecordSampleCountEnum.S100k:
                    recordSampleCount = 100000;
                    break;
                case RecordSampleCountEnum.S200k:
                    recordSampleCount = 200000;
                    break;
                case RecordSampleCountEnum.S500k:
                    recordSampleCount = 500000;
                    break;
                case RecordSampleCountEnum.S1M:
                    recordSampleCount = 1000000;
                    break;
                case RecordSampleCountEnum.S2M:
                    recordSampleCount = 2000000;
                    break;
                case RecordSampleCountEnum.S5M:
                    recordSampleCount = 5000000;
                    break;
                case RecordSampleCountEnum.S10M:
                    recordSampleCount = 10000000;
                    break;
                case RecordSampleCountEnum.S20M:
                    recordSampleCount = 20000000;
                    break;
                case RecordSampleCountEnum.S50M:
                    recordSampleCount = 50000000;
                    break;
                case RecordSampleCountEnum.S100M:
                    recordSampleCount = 100000000;
                    break;
                case RecordSampleCountEnum.S200M:
                    recordSampleCount = 200000000;
                    break;
                case RecordSampleCountEnum.S500M:
                    recordSampleCount = 500000000;
                    break;
                default:
                    // Any value outside the enum falls back to the smallest size, 2000.
                    recordSampleCount = 2000;
                    break;

            }
            return recordSampleCount;
        }
        /// <summary>
        /// Combined presets include each of their parts, and Custom relies on its flags. Example:
        /// StartTrigger_Interval returns true for StartTrigger and Interval but false for
        /// StartTime. Stop trigger and repeat record can only be enabled through Custom.
        /// </summary>
        public bool ContainsPreset(RecordModeItemEnum flag)
        {
            switch (flag)
            {
                // A Custom preset with every flag cleared counts as Normal.
                case RecordModeItemEnum.Normal: return (Preset == PresetEnum.Normal) || (Preset == PresetEnum.Custom && (!CustomFunctionInterval && !CustomFunctionRepeatRecord && !CustomFunctionStartTime && !CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionWindowRecord));
                case RecordModeItemEnum.StartTime: return (Preset == PresetEnum.StartTime) || (Preset == PresetEnum.StartTime_Interval) || (Preset == PresetEnum.StartTime_StartTrigger) || (Preset == PresetEnum.StartTime_StartTrigger_Interval) || (Preset == PresetEnum.Custom && CustomFunctionStartTime);
                case RecordModeItemEnum.StartTrigger: return (Preset == PresetEnum.StartTrigger) || (Preset == PresetEnum.StartTime_StartTrigger) || (Preset == PresetEnum.StartTrigger_Interval) || (Preset == PresetEnum.StartTime_StartTrigger_Interval) || (Preset == PresetEnum.Custom && CustomFunctionStartTrig);
                case RecordModeItemEnum.Interval: return (Preset == PresetEnum.Interval) || (Preset == PresetEnum.StartTime_Interval) || (Preset == PresetEnum.StartTrigger_Interval) || (Preset == PresetEnum.StartTime_StartTrigger_Interval) || (Preset == PresetEnum.Custom && CustomFunctionInterval);
                case RecordModeItemEnum.Window: return (Preset == PresetEnum.Window) || (Preset == PresetEnum.Custom && CustomFunctionWindowRecord);
                case RecordModeItemEnum.StopTrigger: return (Preset == PresetEnum.Custom && CustomFunctionStopTrig);
                case RecordModeItemEnum.RepeatRecord: return (Preset == PresetEnum.Custom && CustomFunctionRepeatRecord);
                // Values outside RecordModeItemEnum give false.
                default: return false;
            }
        }
    }
}
