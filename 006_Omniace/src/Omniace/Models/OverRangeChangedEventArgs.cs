/*
 * Event data carrying one Boolean, the new over-range status, for handlers to read.
 */
using System;

namespace Omniace.Models
{
    public class OverRangeChangedEventArgs : EventArgs
    {
        public bool Status { get; private set; }

        public OverRangeChangedEventArgs(bool status)
        {
            Status = status;
        }
    }
}
