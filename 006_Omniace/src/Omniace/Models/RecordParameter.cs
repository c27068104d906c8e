/*
 * Three model classes hold the printer, SSD and memory recording parameters that a module reports
 * in a GBMSampleDataArray<int>. Each Update method reads fixed slots of dVal, indexed by
 * GBMStructure.GBMRecordParameter, and copies them into its properties. Properties backed by
 * SetProperty raise change notifications for bindings, while plain auto-properties do not. All
 * three rebuild the 64-bit user sampling time from a high and a low 32-bit slot. The SSD class
 * raises its own event when a compared value changes, and the memory class turns its block-size
 * enum into a sample count.
 */
using System;
using Prism.Mvvm;
using UwpGBM;
using System.Text;
using Omniace.ViewModels;
using static Omniace.Models.Constant;
using System.Runtime.CompilerServices;

namespace Omniace.Models
{
    /// <summary>
    /// Printer recording state, refreshed as a whole by Update from one received sample array.
    /// </summary>
    public class PrinterRecordParameter : BindableBase
    {

        private int _RecordActive;
        public int RecordActive
        {
            get => _RecordActive;
            // SetProperty raises PropertyChanged only when the new value differs from the stored
            // one, so repeated Updates with the same value stay quiet.
            private set => SetProperty(ref _RecordActive, value);
        }


        private bool _PrintActive = false;
        public bool PrintActive
        {
            get => _PrintActive;
            private set => SetProperty(ref _PrintActive, value);
        }

        public SamplingTime SamplingTime { get; private set; } = new SamplingTime();

        public int SheetNumber { get; private set; }

        /// <summary>
        /// None of the classes in this file assign this value, so it keeps whatever the caller last
        /// set, or 0.
        /// </summary>
        public int OneSampleDataSizeFromModuleParameter { get; set; } // GBM送信データサイズ計算用。モジュールが返却するパラメータから算出。

        private bool _AnySpeedActive = false;
        public bool AnySpeedActive
        {
            get => _AnySpeedActive;
            set
            {
                SetProperty(ref _AnySpeedActive, value);
            }
        }

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {

            // Any nonzero slot value counts as active, unlike PrintActive below, which needs
            // exactly 1.
            var newAnySpeedActive = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterRecordAnySpeedActive] == 0 ? false : true;
            RecordActive = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterRecordActive];
            SamplingTime.AnySpeed.SpeedValue = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterRecordAnySpeedValue];
            SamplingTime.AnySpeed.SpeedUnit = (AnySpeed.Unit)gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterRecordAnySpeedUnit];
            SamplingTime.SamplingTimeSelect receivedSamplingTime =
                (SamplingTime.SamplingTimeSelect)gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterRecordSamplingTime];
            // When any-speed is on and the module reports EXTERNAL, the model stores USER instead;
            // in every other case the received selection is kept as is. The local
            // newAnySpeedActive is used here because the AnySpeedActive property is not assigned
            // until later.
            if (newAnySpeedActive && receivedSamplingTime == SamplingTime.SamplingTimeSelect.EXTERNAL)
            {
                SamplingTime.Value = SamplingTime.SamplingTimeSelect.USER;
            }
            else
            {
                SamplingTime.Value = receivedSamplingTime;
            }
            // The high slot is multiplied by the long constant 2^32, so the sum is computed in
            // long without overflow. The low slot's bits are reread as unsigned so a negative int
            // does not subtract. Example: H=1, L=-1 gives 4294967296 + 4294967295 = 8589934591.
            SamplingTime.UserSamplingTime =
                gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterRecordUserSamplingTimeH] * 0x100000000
                + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterRecordUserSamplingTimeL]),0);
            // This is assigned after SamplingTime is updated, so a handler for this property's
            // change already sees the new sampling values.
            AnySpeedActive = newAnySpeedActive;
            // Only the value 1 turns printing on; 0 or any other number gives false.
            PrintActive = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterPrintActive] == 1;
            SheetNumber = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PrinterSheetNumber];
        }

        /// <summary>
        /// Delegates to the any-speed settings held inside SamplingTime, which Update fills from
        /// the received unit slot.
        /// </summary>
        public string GetAnySpeedUnit()
        {
            return SamplingTime.AnySpeed.GetUnitString();
        }
    }

    /// <summary>
    /// SSD recording state. Unlike the other two classes, it reports changes through
    /// ParameterUpdateEvent rather than through property notifications.
    /// </summary>
    public class SSDRecordParameter : BindableBase
    {
        public int RecordActive { get; private set; } = 0;
        public SamplingTime SamplingTime { get; private set; } = new SamplingTime();
        public RA3100RecordParameter.SampleDataType DataType { get; private set; }
        public int OneSampleDataSizeFromModuleParameter { get; set; } // GBM送信データサイズ計算用。モジュールが返却するパラメータから算出。

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            // This is set by comparing each received slot with the value stored before it is
            // overwritten. That covers record state, sampling selection, user sampling time and
            // data type.
            bool isChanged = false;

            // 全パラメーターの新規値を取得して

            // 記録指示をセットして
            if (RecordActive != gBMSampleData.dVal[GBMStructure.GBMRecordParameter.SSDRecordActive])
            {
                isChanged = true;
            }
            RecordActive = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.SSDRecordActive];

            // The stored enum is cast to int so it can be compared with the raw slot value before
            // the new value replaces it.
            if ((int)SamplingTime.Value != gBMSampleData.dVal[GBMStructure.GBMRecordParameter.SSDRecordSamplingTime])
            {
                isChanged = true;
            }
            SamplingTime.Value = (SamplingTime.SamplingTimeSelect)gBMSampleData.dVal[GBMStructure.GBMRecordParameter.SSDRecordSamplingTime];
            // The value is built the same way as the printer user sampling time: the high slot
            // times 2^32 plus the low slot read as unsigned.
            long newUserSampleTime = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.SSDRecordUserSamplingTimeH] * 0x100000000
                + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[GBMStructure.GBMRecordParameter.SSDRecordUserSamplingTimeL]), 0);
            if (SamplingTime.UserSamplingTime != newUserSampleTime)
            {
                isChanged = true;
            }
            SamplingTime.UserSamplingTime = newUserSampleTime;

            if ((int)DataType != gBMSampleData.dVal[GBMStructure.GBMRecordParameter.DataType])
            {
                isChanged = true;
            }
            DataType = (RA3100RecordParameter.SampleDataType)gBMSampleData.dVal[GBMStructure.GBMRecordParameter.DataType];

            // The event fires at most once per Update, even if several values changed, and only
            // after every property has been assigned. Handlers therefore read a complete,
            // consistent set.
            if (isChanged)
            {
                OnParameterUpdateEvent(); // 受信引数がセットされているので、取り出し直しが必要
            }
        }

        /// <summary>
        /// Raised by Update, with this object as sender, whenever a compared parameter differs from
        /// its previous value.
        /// </summary>
        public event EventHandler ParameterUpdateEvent;
        private void OnParameterUpdateEvent()
        {
            // With no subscribers the delegate is null and nothing is raised.
            if (ParameterUpdateEvent != null)
            {
                ParameterUpdateEvent(this, new System.EventArgs());
            }
        }
    }

    /// <summary>
    /// Memory recording state: sampling, block layout, pre-trigger position, and the SSD-save and
    /// CSV options.
    /// </summary>
    public class MemRecordParameter : BindableBase
    {
        public int RecordActive { get; private set; } = 0;

        public SamplingTime SamplingTime { get; private set; } = new SamplingTime();

        public int BlockNum { get; private set; }
        
        public RA3100RecordParameter.MemRecordSampleSizeEnum BlockSampleSize { get; private set; }

        public double PreTriggerPosition { get; private set; }

        public bool SSDSave { get; private set; }
        private bool _MonitorTriggerSyncActive = false;
        public bool MonitorTriggerSyncActive
        {
            get => _MonitorTriggerSyncActive;
            private set => SetProperty(ref _MonitorTriggerSyncActive, value);
        }

        private bool _CsvOutput = false;
        public bool CsvOutput
        {
            get => _CsvOutput;
            private set => SetProperty(ref _CsvOutput, value);
        }
        private int _CsvOutputRange = 0;
        public int CsvOutputRange
        {
            get => _CsvOutputRange;
            private set => SetProperty(ref _CsvOutputRange, value);
        }
        public int OneSampleDataSizeFromModuleParameter { get; set; } // GBM送信データサイズ計算用。モジュールが返却するパラメータから算出。

        /// <summary>
        /// Values are copied without any comparison, so every call overwrites all fields. Only the
        /// SetProperty-backed flags and the CSV range notify bindings.
        /// </summary>
        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            RecordActive = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordActive];

            SamplingTime.Value = (SamplingTime.SamplingTimeSelect)gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordSamplingTime];
            SamplingTime.UserSamplingTime = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordUserSamplingTimeH] * 0x100000000
                + BitConverter.ToUInt32(BitConverter.GetBytes(gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordUserSamplingTimeL]), 0);

            BlockNum = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordBlockNum];
            // Only the low sampling-size slot is read and cast directly to the enum.
            // GetBlockSampleSize turns it into a count.
            BlockSampleSize = (RA3100RecordParameter.MemRecordSampleSizeEnum)gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordSamplingSizeL];
            // The raw integer is scaled down by 100; for example, 2500 becomes 25.0.
            PreTriggerPosition = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.PreTriggerPosition] / 100.0;

            // Like the flags that follow, this is true only when the slot holds exactly 1.
            SSDSave = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordSSDSave] == 1;
            MonitorTriggerSyncActive = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemMonitorTriggerSyncctive] == 1;

            CsvOutput = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordCSVOutput] == 1;
            CsvOutputRange = gBMSampleData.dVal[GBMStructure.GBMRecordParameter.MemRecordCSVOutputRange];
        }

        /// <summary>
        /// Maps the block-size enum to a literal sample count; for example, S50k gives 50000. A
        /// value that matches no case leaves retVal at 0. The largest case, 2000000000, still fits
        /// in an int, but callers receive a long.
        /// </summary>
        public long GetBlockSampleSize()
        {
            long retVal = 0;
            switch (BlockSampleSize)
            {

                case RA3100RecordParameter.MemRecordSampleSizeEnum.S2k:
                    retVal = 2000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S5k:
                    retVal = 5000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S10k:
                    retVal = 10000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S20k:
                    retVal = 20000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S50k:
                    retVal = 50000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S100k:
                    retVal = 100000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S200k:
                    retVal = 200000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S500k:
                    retVal = 500000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S1M:
                    retVal = 1000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S2M:
                    retVal = 2000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S5M:
                    retVal = 5000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S10M:
                    retVal = 10000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S20M:
                    retVal = 20000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S50M:
                    retVal = 50000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S100M:
                    retVal = 100000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S200M:
                    retVal = 200000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S500M:
                    retVal = 500000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S1G:
                    retVal = 1000000000;
                    break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S2G:
                    retVal = 2000000000;
                    break;
            }

            return retVal;
        }
    }
}
