/*
 * Copies writeCount bytes from data, starting at startIndex, into a new buffer and writes that
 * buffer to the stream at its position.
 */
using System;
using System.IO;

namespace Omniace
{
    public static class MemoryStreamExtension
    {
        public static void WriteExtend(this MemoryStream ms, byte[] data, int startIndex, int writeCount)
        {
            byte[] workaddrStreamBuf = new byte[writeCount];
            Array.Copy(data, startIndex, workaddrStreamBuf, 0, writeCount);
            ms.Write(workaddrStreamBuf, 0, writeCount);
        }
    }
}
