/*
 * Unpacks one status word from the GBM sample data array into 21 bindable booleans, one per bit
 * from bit 0 to bit 20, each marking a condition reported when a recording start is refused.
 * Update rewrites every flag on each call, so a bit that has cleared resets its flag. SetProperty
 * raises change notification only for flags whose value actually changed, so bound views refresh
 * just the conditions that moved.
 */
using Prism.Mvvm;
using UwpGBM;

namespace Omniace.Models
{
    public class RecordStartErrorStatus : BindableBase
    {
        /// <summary>
        /// Backing fields; each is read and written only through its matching property, so every
        /// change goes through SetProperty.
        /// </summary>
        private bool _SystemError;
        private bool _OutOfSSDSpace;
        private bool _RecordTerm;
        private bool _RecordSampleCount;
        private bool _RecordTime;
        private bool _IntervalTerm;
        private bool _MemRecordActive;
        private bool _MemRecordSamplingTime;
        private bool _MemRecordBlockNum;
        private bool _MemRecordSampleSize;
        private bool _SSDRecordActive;
        private bool _SSDRecordSamplingTime;
        private bool _PrinterRecordActive;
        private bool _PrinterRecordSamplingTime;
        private bool _ModuleChActive;
        private bool _RecordStartTimer;
        private bool _RemortModuleUninserted;
        private bool _FullRecordData;
        private bool _RecordMode;
        private bool _FullCsvData;
        private bool _RecordedDataCapacityOver;

        #region プロパティ

        /// <summary>
        /// The setters are public, so other code can change a flag, but the next Update overwrites
        /// it from the status word.
        /// </summary>
        public bool SystemError
        {
            get => _SystemError;
            set => SetProperty(ref _SystemError, value);
        }

        public bool OutOfSSDSpace
        {
            get => _OutOfSSDSpace;
            set => SetProperty(ref _OutOfSSDSpace, value);
        }

        public bool RecordTerm
        {
            get => _RecordTerm;
            set => SetProperty(ref _RecordTerm, value);
        }

        public bool RecordSampleCount
        {
            get => _RecordSampleCount;
            set => SetProperty(ref _RecordSampleCount, value);
        }

        public bool RecordTime
        {
            get => _RecordTime;
            set => SetProperty(ref _RecordTime,value);
        }

        public bool IntervalTerm
        {
            get => _IntervalTerm;
            set => SetProperty(ref _IntervalTerm, value);
        }

        public bool MemRecordActive
        {
            get => _MemRecordActive;
            set => SetProperty(ref _MemRecordActive, value);
        }

        public bool MemRecordSamplingTime
        {
            get => _MemRecordSamplingTime;
            set => SetProperty(ref _MemRecordSamplingTime, value);
        }

        public bool MemRecordBlockNum
        {
            get => _MemRecordBlockNum;
            set => SetProperty(ref _MemRecordBlockNum, value);
        }

        public bool MemRecordSampleSize
        {
            get => _MemRecordSampleSize;
            set => SetProperty(ref _MemRecordSampleSize, value);
        }

        public bool SSDRecordActive
        {
            get => _SSDRecordActive;
            set => SetProperty(ref _SSDRecordActive, value);
        }

        public bool SSDRecordSamplingTime
        {
            get => _SSDRecordSamplingTime;
            set => SetProperty(ref _SSDRecordSamplingTime, value);
        }

        public bool PrinterRecordActive
        {
            get => _PrinterRecordActive;
            set => SetProperty(ref _PrinterRecordActive, value);
        }

        public bool PrinterRecordSamplingTime
        {
            get => _PrinterRecordSamplingTime;
            set => SetProperty(ref _PrinterRecordSamplingTime, value);
        }

        public bool ModuleChActive
        {
            get => _ModuleChActive;
            set => SetProperty(ref _ModuleChActive, value);
        }

        public bool RecordStartTimer
        {
            get => _RecordStartTimer;
            set => SetProperty(ref _RecordStartTimer, value);
        }

        public bool RemortModuleUninserted
        {
            get => _RemortModuleUninserted;
            set => SetProperty(ref _RemortModuleUninserted, value);
        }

        public bool FullRecordData
        {
            get => _FullRecordData;
            set => SetProperty(ref _FullRecordData, value);
        }

        public bool RecordMode
        {
            get => _RecordMode;
            set => SetProperty(ref _RecordMode, value);
        }

        public bool FullCsvData
        {
            get => _FullCsvData;
            set => SetProperty(ref _FullCsvData, value);
        }

        public bool RecordedDataCapacityOver
        {
            get => _RecordedDataCapacityOver;
            set => SetProperty(ref _RecordedDataCapacityOver, value);
        }

        #endregion

        #region メソッド

        //記録開始エラーステートを更新する。
        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            // The whole error set is a single int taken from the RecordStartErrorStatus address,
            // and each bit is tested below.
            var dVal = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.RecordStartErrorStatus];

            //bit計算
            this.SystemError = 0x1 == (dVal & 0x1);
            // Each test "mask == (dVal & mask)" is true only when that one bit is set. Example:
            // dVal = 0x6 sets OutOfSSDSpace (bit 1) and RecordTerm (bit 2) and leaves SystemError
            // false.
            this.OutOfSSDSpace = 0x2 == (dVal & 0x2);
            this.RecordTerm = 0x4 == (dVal & 0x4);
            this.RecordSampleCount = 0x8 == (dVal & 0x8);
            this.RecordTime = 0x10 == (dVal & 0x10);
            this.IntervalTerm = 0x20 == (dVal & 0x20);
            // Bits 6 to 9 cover the memory recording settings: active, sampling time, block count
            // and sample size.
            this.MemRecordActive = 0x40 == (dVal & 0x40);
            this.MemRecordSamplingTime = 0x80 == (dVal & 0x80);
            this.MemRecordBlockNum = 0x100 == (dVal & 0x100);
            this.MemRecordSampleSize = 0x200 == (dVal & 0x200);
            // Bits 10 and 11 cover SSD recording and bits 12 and 13 cover printer recording, each
            // split into active and sampling time.
            this.SSDRecordActive = 0x400 == (dVal & 0x400);
            this.SSDRecordSamplingTime = 0x800 == (dVal & 0x800);
            this.PrinterRecordActive = 0x1000 == (dVal & 0x1000);
            this.PrinterRecordSamplingTime = 0x2000 == (dVal & 0x2000);
            this.ModuleChActive = 0x4000 == (dVal & 0x4000);
            this.RecordStartTimer = 0x8000 == (dVal & 0x8000);
            // Bit 16 (0x10000); the name is used as it stands in the code.
            this.RemortModuleUninserted = 0x10000 == (dVal & 0x10000);
            this.FullRecordData = 0x20000 == (dVal & 0x20000);
            this.RecordMode = 0x40000 == (dVal & 0x40000);
            this.FullCsvData = 0x80000 == (dVal & 0x80000); //0x80000 bit19 full csv datafile unable
            // Bit 20 is the highest bit read; any higher bits in dVal are ignored.
            this.RecordedDataCapacityOver = 0x100000 == (dVal & 0x100000);
        }

        #endregion
    }
}
