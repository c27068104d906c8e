/*
 * Event data carrying one Boolean status for a feed change; the status is set in the constructor
 * and handlers can only read it.
 */
using System;

namespace Omniace.Models
{
    public class ExtFeedChangedEventArgs : EventArgs
    {
        #region プロパティ

        public Boolean Status { get; private set; }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="status"></param>
        public ExtFeedChangedEventArgs(Boolean status)
        {
            Status = status;
        }
    }
}
