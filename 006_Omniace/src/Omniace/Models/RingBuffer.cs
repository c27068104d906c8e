/*
 * A fixed-size circular array addressed relative to a movable head. Indexes and head moves wrap
 * modulo the capacity in both directions, so a negative offset counts back from the head. Rotating
 * moves the head rather than shifting elements, and ToInt16 builds a 16-bit value from two
 * consecutive elements when T is byte.
 */
using System;

namespace Omniace.Models
{
    public class RingBuffer<T>
    {
        public T[] buffer;
        /// <summary>
        /// The absolute array position that relative index 0 maps to, kept within 0..Length−1.
        /// </summary>
        public int head;
        public int Length { get; set; }
        public bool log = false;
        private object lck = new object();
        /// <summary>
        /// CollabDataが使用するリングバッファクラス
        /// </summary>
        /// <param name="capacity">バッファサイズ</param>
        public RingBuffer(int capacity)
        {
            Length = capacity;
            this.buffer = new T[capacity];
            head = 0;

        }
        /// <summary>
        /// 指定した位置のインスタンスを返す
        /// </summary>
        /// <param name="index">headからの相対位置</param>
        /// <returns></returns>
        public T this[int index]
        {
            get
            {
                // 注意 C#の「%」は負の剰余を返しうるため、除数を足して再度剰余を取る
                return buffer[((head + index) % Length + Length) % Length];
            }
            set
            {
                buffer[((head + index) % Length + Length) % Length] = value;
            }
        }
        /// <summary>
        /// ヘッドインデックスを移動させ、リングバッファを回転させる
        /// </summary>
        /// <param name="headMovement"></param>
        public void MoveHead(int headMovement)
        {
            head = ((head + headMovement) % Length + Length) % Length;
            // c#では剰余がマイナスになりうるため、2回の割り算で剰余をプラスに補正する
        }
        public void SetHead(int newHeadPosition)
        {
            // Sets an absolute position rather than a relative move, normalised the same way; for
            // example, −1 with Length 5 becomes 4.
            this.head = (newHeadPosition % Length + Length) % Length;
        }
        // RingBufferがbyte配列のときのみ
        // byteの配列から、SHORT値を取り出す
        public short ToInt16(int startIndex)
        {
            // Takes the elements at startIndex and startIndex+1 from the head, wrapping if they
            // straddle the end, and BitConverter combines them in the platform's byte order.
            byte[] bufTmp =
            {
                Convert.ToByte(buffer[((head + startIndex) % Length + Length) % Length]),
                Convert.ToByte(buffer[((head + startIndex + 1) % Length + Length) % Length])
            };
            return BitConverter.ToInt16(bufTmp, 0);
        }
    }
}
