using System;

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
        public int iSampleCount { get; }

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
        }
    }
}
