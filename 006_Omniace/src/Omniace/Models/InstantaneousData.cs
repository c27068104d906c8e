/*
 * Holds one snapshot of min/max values on a slot-by-channel grid, with a type tag, an update
 * status and a raw byte buffer. SetChActive switches channels on or off, and SetChData stores a
 * pair only for an active channel. For an inactive channel it writes zeros instead, so the active
 * flags must be set before data is stored. Row selects the slot and column selects the channel; an
 * index outside Constant.SlotNum or Constant.MaxChNum throws from the array access.
 */
using UwpGBM;
using System;

namespace Omniace.Models
{
    public class InstantaneousData
    {
        public enum DataTypeEnum
        {
            Printer,
            SSD_Normal,
            SSD_PP,
        };
        public DataTypeEnum Type { get; set; }        // 印字データ
        
        public int OneSampleSize { get; set; }        // 1サンプルサイズ
        
        public struct Data
        {
            public Int16 Min;
            public Int16 Max;
        }

        public enum StatusEnum
        {
            Initial,
            Updateing,
            Decision,
        }
        public StatusEnum Status { get; set; }                                                          // 更新ステータス
        private Boolean[,] chActive = new Boolean[Constant.SlotNum, Constant.MaxChNum];                 // CH有効/無効フラグ
        private Data[,] chData = new Data[Constant.SlotNum, Constant.MaxChNum];                         // CHデータ
        /// <summary>
        /// The size is four bytes per slot and channel, the width of one Int16 Min/Max pair, plus
        /// two more bytes; with 2 slots and 3 channels that is 2*3*2*2+2 = 26 bytes.
        /// </summary>
        public byte[] SampleData = new byte[Constant.SlotNum * Constant.MaxChNum * 2 * 2 + 2];          // 更新したサンプル値
        public int DataCount { get; set; } = -1;                                                        // SampleErrorの位置 -1:データ無し

        /// <summary>
        /// CH有効/無効設定
        /// </summary>
        /// <param name="row"></param>
        /// <param name="collmn"></param>
        /// <param name="value"></param>
        public void SetChActive(UInt32 row, UInt32 collmn, Boolean value)
        {
            chActive[row, collmn] = value;
        }

        /// <summary>
        /// CH有効/無効取得
        /// </summary>
        /// <param name="row"></param>
        /// <param name="collmn"></param>
        /// <returns></returns>
        public Boolean GetChActive(UInt32 row, UInt32 collmn)
        {
            return chActive[row, collmn];
        }

        public void SetChData(UInt32 row, UInt32 collmn, Data value)
        {
            // An inactive channel is zeroed instead of keeping its old pair, so GetChData for a
            // disabled channel returns Min = Max = 0 and never an earlier value.
            if (chActive[row, collmn])
            {
                chData[row, collmn] = value;
            }
            else
            {
                chData[row, collmn].Max = 0;
                chData[row, collmn].Min = 0;
            }
        }
        public Data GetChData(UInt32 row, UInt32 collmn)
        {
            return chData[row, collmn];
        }
    }
}
