using System;

namespace UwpGBM
{
    // Class for a GBMData instance record, with only one value data record for all the channels  
    // Template T defines the type of the data (short, int32, int64 or double)
    public class GBMSampleData<T>
    {
        // Public properties
        public int iNumberChannels { get; }
        /// <summary>
        /// The element count per channel, so dVal holds iNumberChannels * iNumberChannelElements
        /// values, e.g. 4 channels of 8 elements give 32.
        /// </summary>
        public int iNumberChannelElements { get; }

        // The GigE2GBM or USB2GBM data samples
        public uint ulTimeSecs;
        public uint ulTimeNSecs;
        /// <summary>
        /// Channel c starts at index c * iNumberChannelElements in this flat array.
        /// </summary>
        public T[] dVal; // The data samples. The first nChannelSize elements are the data samples of the first channel

        // Constructor - reservers storage for the data of iNumberChannels, iNumberChannelElements
        public GBMSampleData(int iNumberChannels, int iNumberChannelElements)
        {
            // Rejecting zero or negative sizes keeps dVal from being empty or given a negative
            // length.
            if (iNumberChannels <= 0 || iNumberChannelElements <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Allocates all the data memory space
            dVal = new T[iNumberChannels * iNumberChannelElements];
            this.iNumberChannels = iNumberChannels;
            this.iNumberChannelElements = iNumberChannelElements;
        }

        /// <summary>
        /// Copies the contents of the current array element to <paramref name="destination"/> array element 
        /// </summary>
        public void CopyTo(GBMSampleData<T> destination)
        {
            // Check arguments
            if (destination.iNumberChannels != iNumberChannels)
            {
                // Both size checks run before any field is written, so a mismatch leaves the
                // destination unchanged.
                throw new IndexOutOfRangeException();
            }
            if (destination.iNumberChannelElements != iNumberChannelElements)
            {
                throw new IndexOutOfRangeException();
            }
            // Copy the contents of dVal
            destination.ulTimeSecs = ulTimeSecs;
            destination.ulTimeNSecs = ulTimeNSecs;
            // The time fields are copied together with the values, so the destination holds one
            // complete record.
            Array.Copy(dVal, destination.dVal, iNumberChannels * iNumberChannelElements);
        }
    }
}
