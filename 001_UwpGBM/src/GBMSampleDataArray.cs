using System;
using System.Threading.Tasks;

namespace UwpGBM
{
    // Array of GBMData instance records, with only one value data record for all the channels  (Static memory allocation when declared)
    // Template T defines the type of the data (short, int32, int64 or double)
    public class GBMSampleDataArray<T>
    {
        // Public properties
        public int iNumberChannels { get; }
        public int iNumberChannelElements { get; }
        /// <summary>
        /// iSampleCount is not range checked, so a negative value fails at allocation and zero
        /// gives an empty dVal.
        /// </summary>
        public int iSampleCount { get; private set; }

        // The GigE2GBM or USB2GBM data samples
        public uint ulTimeSecs = 0xffffffff;
        public uint ulTimeNSecs = 0xffffffff;
        /// <summary>
        /// With 2 channels, 3 elements and 10 samples the length is 60.
        /// </summary>
        public T[] dVal; // The data samples. The array lengs is nChannels*nChannelSize*nSamples

        // Constructor - reservers storage for the data of iNumberChannels, iNumberChannelElements, iSampleCount
        public GBMSampleDataArray(int iNumberChannels, int iNumberChannelElements, int iSampleCount)
        {
            if (iNumberChannels <= 0 || iNumberChannelElements <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Allocates all the data memory space
            dVal = new T[iNumberChannels * iNumberChannelElements * iSampleCount];
            this.iNumberChannels = iNumberChannels;
            this.iNumberChannelElements = iNumberChannelElements;
            this.iSampleCount = iSampleCount;
            iRowLength = iNumberChannels * iNumberChannelElements;
        }

        // The number of values in one sample (one row of dVal).
        private int iRowLength;

        /// <summary>
        /// The raw bytes of the samples, as BitCopy takes them from a buffer; null until
        /// EnsureSubslotData creates it.
        /// </summary>
        public byte[] bSubSlotData;

        /// <summary>
        /// The number of samples (rows) dVal holds.
        /// </summary>
        public int RowMax { get { return iSampleCount; } }

        // Constructor - takes the channel layout of gbm, with iRowLength values per sample; the rows are
        // reserved by SetBufferCountAsync
        public GBMSampleDataArray(int iRowLength, GlobalBufferManagerEx gbm)
            : this(gbm.iNumberChannels, gbm.iNumberChannelElements, 0)
        {
            this.iRowLength = iRowLength;
        }

        /// <summary>
        /// Reserves room for iSampleCount samples. The previous values are not kept.
        /// </summary>
        public Task SetBufferCountAsync(int iSampleCount)
        {
            return Task.Run(() =>
            {
                dVal = new T[iRowLength * iSampleCount];
                this.iSampleCount = iSampleCount;
            });
        }

        /// <summary>
        /// Makes sure bSubSlotData exists with the byte size of dVal; with clear, an existing one
        /// is zeroed.
        /// </summary>
        public void EnsureSubslotData(bool clear)
        {
            int size = Buffer.ByteLength(dVal);
            if (bSubSlotData == null || bSubSlotData.Length != size)
                bSubSlotData = new byte[size];
            else if (clear)
                Array.Clear(bSubSlotData, 0, size);
        }

        /// <summary>
        /// Copies the newest sample of gbm's buffer bit for bit into bSubSlotData and the start of
        /// dVal, whatever T is, and takes its time. Returns false when gbm has nothing new.
        /// </summary>
        public bool BitCopy(GlobalBufferManagerEx gbm)
        {
            int size = Math.Min(gbm.iSampleSize - 8, bSubSlotData.Length);
            GBMSampleDataArray<byte> record = new GBMSampleDataArray<byte>(1, gbm.iSampleSize - 8, 1);
            if (!gbm.GBMReadCurrentSampleExEx(record, size))
                return false;
            Buffer.BlockCopy(record.dVal, 0, bSubSlotData, 0, size);
            Buffer.BlockCopy(record.dVal, 0, dVal, 0, size);
            ulTimeSecs = record.ulTimeSecs;
            ulTimeNSecs = record.ulTimeNSecs;
            return true;
        }

        public void DiscardSubslotData()
        {
            bSubSlotData = null;
        }
    }
}
