/*
 * Reads one channel's samples out of a packed byte buffer in which each sampling occupies
 * SizeOfOneSampling bytes and each channel sits at a fixed offset inside it. Type picks which
 * offset set the channel supplies. GetValue returns the raw integers, and GetScaleValue passes
 * each raw count through the channel's own conversion. Data, SamplingCount and SizeOfOneSampling
 * must be set before either call.
 */
using System;
using System.Numerics;
using Omniace;
using Omniace.Modules;

namespace Omniace.Models
{
    public class SamplingData
    {
        public enum ContentDataType
        {
            Normal,
            AllOnNormal
        }

        /// <summary>
        /// Defaults to AllOnNormal, so reads use PacketPosAllOnNormal unless Type is changed.
        /// </summary>
        public ContentDataType Type { get; set; } = ContentDataType.AllOnNormal;

        /// <param name="ch">取得したいチャンネル</param>
        public T[] GetValue<T>(Channel ch)
        {
            T[] ary = new T[this.SamplingCount];

            int pos;
            if (this.Type == ContentDataType.AllOnNormal)
            {
                pos = ch.PacketPosAllOnNormal;
            }
            else
            {
                pos = ch.PacketPosNormal;
            }
            // Sample i starts at pos + i * SizeOfOneSampling; for example, with pos 4 and a
            // 16-byte sampling, sample 2 starts at byte 36.
            for (int i = 0; i < this.SamplingCount; i++)
            {
                var val = GetValueFromByteArray(this.Data, ch.ByteWidth, pos + i * SizeOfOneSampling);
                if (typeof(T) == typeof(float))
                {
                    ary[i] = (T)(object)Convert.ToSingle(val);
                }
                else
                {
                    // val is a boxed long, so this unboxing cast succeeds only when T is long; any
                    // other T throws InvalidCastException.
                    ary[i] = (T)(object)val;
                }
            }

            return ary;
        }


        public float[] GetScaleValue(Channel ch)
        {
            float[] ary = new float[this.SamplingCount];

            int pos;
            if (this.Type == ContentDataType.AllOnNormal)
            {
                pos = ch.PacketPosAllOnNormal;
            }
            else
            {
                pos = ch.PacketPosNormal;
            }
            for (int i = 0; i < this.SamplingCount; i++)
            {
                var val = GetValueFromByteArray(this.Data, ch.ByteWidth, pos + i * SizeOfOneSampling);
                // The raw count is narrowed to int before the channel converts it.
                ary[i] = (float)ch.ADCountToNonSIPrefixAnalog((int)val);
            }

            return ary;
        }

        /// <summary>
        /// DIOか、スカラー値を取得して返す
        /// </summary>
        private long GetValueFromByteArray(byte[] dataAry, int dataSize, int startIndex)
        {
            long val = 0;

            // Bytes are read in machine byte order and sign-extended into a long; any width other
            // than 2, 4 or 8 yields 0.
            switch (dataSize)
            {
                case 2:
                    val = BitConverter.ToInt16(dataAry, startIndex);
                    break;
                case 4:
                    val = BitConverter.ToInt32(dataAry, startIndex);
                    break;
                case 8:
                    val = BitConverter.ToInt64(dataAry, startIndex);
                    break;
                default:
                    break;
            }

            return val;
        }

        public byte[] Data { get; set; }     //1サンプリング分のバイナリデータ

        public int SamplingCount { get; set; }   //1チャンネル分のサンプルデータの数
       
        public int SizeOfOneSampling { get; set; }   //1サンプリングあたりのデータサイズ

    }
}
