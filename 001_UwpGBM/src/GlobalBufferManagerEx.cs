/*
 * Wraps a native buffer library so a caller can attach to one named buffer on a server and move
 * samples in and out of it. GBMConnect opens the buffer by a "//server:port/buffer" path and
 * stores the instance id. It then calls GBMReadBufferInfoEx and GBMReadChannelInfo, which load the
 * buffer's layout (channel count, elements per channel, sample size, data type) and the channel
 * names into public fields that every later read and write checks. The read methods copy from
 * unmanaged CoTaskMem blocks, in which each sample is an 8-byte seconds/nanoseconds header
 * followed by the values, into GBMSampleData or GBMSampleDataArray objects; the write method sends
 * the values and passes the time separately. Every native call except the connect runs under one
 * static lock shared by all instances, and a native result of -5 is handled as "no new data"
 * rather than as an error.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace UwpGBM
{
    /// <summary>
    /// Holds the connection to one buffer and the layout data reported for it. The layout fields
    /// must be filled by GBMConnect, or by GBMReadBufferInfoEx after the connection properties are
    /// set, before any sample can be read or written.
    /// </summary>
    public class GlobalBufferManagerEx
    {
        /// <summary>
        /// Static, so one lock serializes native calls across every instance in the process. Every
        /// native call in this class except _GBMConnect is made inside it.
        /// </summary>
        static private object gbmLock = new object();

        /// <summary>
        /// Thrown by GBMConnect when the native connect returns a negative id, and by the other
        /// methods when BufferId is negative or no channels have been loaded.
        /// </summary>
        public class GBMNotFoundException : Exception
        {

            public GBMNotFoundException() : base() { }

            public GBMNotFoundException(string message) : base(message) { }

            public GBMNotFoundException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Thrown only by GBMReadBufferInfoEx, when the native info query returns anything other
        /// than 0.
        /// </summary>
        public class GBMInvalidHandleException : Exception
        {
            public GBMInvalidHandleException() : base() { }

            public GBMInvalidHandleException(string message) : base(message) { }

            public GBMInvalidHandleException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Thrown when a caller's sample object does not fit the buffer: wrong value count, wrong
        /// total byte size, or an element type rejected by GBMDataTypeCheck.
        /// </summary>
        public class GBMFailedBufferSettingException : Exception
        {
            public GBMFailedBufferSettingException() : base() { }

            public GBMFailedBufferSettingException(string message) : base(message) { }

            public GBMFailedBufferSettingException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// GBMWriteSample wraps any exception from the copy or the native write in this type, so
        /// the original exception type is not passed to the caller.
        /// </summary>
        public class GBMFailedWriteBufferException : Exception
        {
            public GBMFailedWriteBufferException() : base() { }

            public GBMFailedWriteBufferException(string message) : base(message) { }

            public GBMFailedWriteBufferException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Thrown by the single-sample read methods when the native read returns a code other than
        /// 0 or -5.
        /// </summary>
        public class GBMFailedReadBufferException : Exception
        {
            public GBMFailedReadBufferException() : base() { }

            public GBMFailedReadBufferException(string message) : base(message) { }

            public GBMFailedReadBufferException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Thrown only by GBMDataTypeCheck. Each caller catches it and throws
        /// GBMFailedBufferSettingException in its place, so it does not leave the public methods.
        /// </summary>
        public class GBMNotSupportedDataTypeException : Exception
        {
            public GBMNotSupportedDataTypeException() : base() { }

            public GBMNotSupportedDataTypeException(string message) : base(message) { }

            public GBMNotSupportedDataTypeException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Thrown by the multi-sample methods. Their catch-all blocks rethrow every exception
        /// raised inside the try as this type, including index errors from writing past the end of
        /// the caller's array.
        /// </summary>
        public class GBMFaildReadData : Exception
        {
            public GBMFaildReadData() : base() { }

            public GBMFaildReadData(string message) : base(message) { }

            public GBMFaildReadData(string message, Exception inner) : base(message, inner) { }
        }


        /// <summary>
        /// Takes the full "//server:port/buffer" string and returns an instance id. GBMConnect
        /// treats a negative result as failure. This is the only native call that is not wrapped in
        /// gbmLock.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", EntryPoint = "GBMConnect", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GBMConnect(String psBufferName);

        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMReadBufferInfoEx(int iInstance, IntPtr pBufferName, ref int pChannelCount, ref int pNumberChannelElements, ref Double pTimeDiff, ref int pSampleSize, ref int pNumSamples, ref UInt16 pDataType, IntPtr pReserved);

        /// <summary>
        /// Fills the caller-allocated name and alias buffers with ANSI strings and sets the channel
        /// handle. GBMReadChannelInfo gives it two 65-byte buffers.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMReadChannelInfo(int iInstance, int iChanIndex, IntPtr pChannelName, IntPtr pChannelAlias, ref int plHandle);

        /// <summary>
        /// Used by GBMReadBufferInfoEx with a "//server:port" prefix and the instance id. It is
        /// declared without CharSet or CallingConvention, so the DllImport defaults apply.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll")]
        static extern int GBMRemoteReadBufferInfoEx(string psServerName, int iInstance, IntPtr pBufferName,
           ref int pChannelCount, ref int pNumberChannelElements, ref Double pTimeDiff, ref int pSampleSize, ref int pNumSamples, ref UInt16 pDataType,
           IntPtr pReserved);

        /// <summary>
        /// The time stamp travels in the two arguments, so pVals points only at the values.
        /// GBMWriteSample builds that block without an 8-byte header.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMWriteSampleEx(int iInstance, UInt32 ulTimeSecs, UInt32 ulTimeNSecs, IntPtr pVals);

        /// <summary>
        /// Writes the newest sample into pDestBuffer as an 8-byte time header followed by the
        /// values. The callers unpack it in that order.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMReadCurrentSampleEx(int iInstance, IntPtr pDestBuffer);

        /// <summary>
        /// Writes up to iMaxSamples records back to back, each a header plus values, and reports
        /// how many it wrote through piFoundSamples.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMReadSamplesSinceEx(int iInstance, UInt32 ulTimeSecs, UInt32 ulTimeNSecs, int iMaxSamples, ref int piFoundSamples, IntPtr pDestBuffer);

        /// <summary>
        /// Gets a pointer to an int array of channel indices ending in -1 instead of an instance
        /// id. GBMReadChannelsSince builds that array.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMReadChannelsSinceEx(IntPtr ChanHandle, UInt32 ulTimeSecs, UInt32 ulTimeNSecs, int iMaxSamples, ref int piFoundSamples, IntPtr pDestBuffer);

        /// <summary>
        /// iReadSize counts the 8-byte header as well; the callers pass readSize + 8.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMReadCurrentSampleBySpecifiedSizeEx(int iInstance, int iReadSize, IntPtr pDestBuffer);

        /// <summary>
        /// The size parameter is 64-bit. GBMReadSamplesSince passes its int readSize, which widens
        /// implicitly.
        /// </summary>
        [DllImport("UwpGBM/GBMx64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int GBMReadSamplesBySpecifiedSizeSinceEx(int iInstance, long iReadSizeUint, UInt32 ulTimeSecs, UInt32 ulTimeNSecs, int iMaxSamples, ref int piFoundSamples, IntPtr pDestBuffer);
        
        /// <summary>
        /// Mirrors the 8-byte header at the start of each sample record: two 32-bit values, so
        /// there is no padding with Pack = 4. Marshal.PtrToStructure reads it from a record's first
        /// byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        struct WorkTime
        {
            public UInt32 TimeSecs;
            public UInt32 TimeNSecs;
        }

        public string ServerName { get; set; }

        public int Port { get; set; }

        public string BufferName { get; set; }

        /// <summary>
        /// The instance id returned by _GBMConnect. Each method rejects a negative value before
        /// making any native call.
        /// </summary>
        public int BufferId { get; set; }

        /// <summary>
        /// Holds the buffer name reported by the native info call, read as an ANSI string from a
        /// 65-byte block.
        /// </summary>
        string retBufferName;

        /// <summary>
        /// The tagged type codes, all with bit 0x8000 set. GBMDataTypeCheck and GBMDataType2Byte
        /// also accept plain byte widths 1, 2, 4 and 8 in usDataType.
        /// </summary>
        enum GBMDataType:UInt16
        {
            GBM_DT_S8 = 0x8000,     /* 8 bit signed data */
            GBM_DT_U8 = 0x8001,     /* 8 bit unsigned data */
            GBM_DT_S16 = 0x8002,    /* 16 bit signed data */
            GBM_DT_U16 = 0x8003,    /* 16 bit unsigned data */
            GBM_DT_S32 = 0x8004,    /* 32 bit signed data */
            GBM_DT_U32 = 0x8005,    /* 32 bit unsigned data */
            GBM_DT_S64 = 0x8006,    /* 64 bit signed data */
            GBM_DT_U64 = 0x8007,    /* 64 bit unsigned data */
            GBM_DT_F32 = 0x8008,    /* 32 bit float */
            GBM_DT_F64 = 0x8009     /* 64 bit float */
        }

        /// <summary>
        /// Filled by reference from the native info call. Most methods refuse to run while it is
        /// zero or negative, which is also its value before any connection.
        /// </summary>
        public int iNumberChannels;

        /// <summary>
        /// Values per sample are iNumberChannels × iNumberChannelElements; for example, 4 channels
        /// of 2 elements give 8 values.
        /// </summary>
        public int iNumberChannelElements;

        public double dTimeDiff;

        /// <summary>
        /// The size checks in GBMReadCurrentSampleEx follow the existing note. For example, 4
        /// channels × 2 elements of 4-byte floats give 8 × 4 + 8 = 40.
        /// </summary>
        public int iSampleSize;     /* Includes the time stamp fo now - 4 bytes of secs plus 4 bytes of nano sec */

        /// <summary>
        /// Filled by the native info call.
        /// </summary>
        public int iNumSamples;

        /// <summary>
        /// Either a tagged GBMDataType code or a plain byte width. GBMDataTypeCheck and
        /// GBMDataType2Byte interpret it.
        /// </summary>
        public UInt16 usDataType;

        /// <summary>
        /// One entry per channel, filled by GBMReadChannelInfo from the native name, alias and
        /// handle.
        /// </summary>
        public struct GBMChannelElement
        {
            public string Name;
            public string Alias;
            public int Handle;
        }

        /// <summary>
        /// Created again by GBMReadBufferInfoEx just before GBMReadChannelInfo clears and refills
        /// it, so it stays null until the first successful info query.
        /// </summary>
        public List<GBMChannelElement> ChannelList { get; set; }



        /// <summary>
        /// Opens the buffer, and only on success stores the server, port and name. The layout is
        /// then loaded through GBMReadBufferInfoEx, which reads ServerName and Port, so those
        /// assignments must come before that call. For example, "host", 5000, "buf" produce the
        /// path "//host:5000/buf".
        /// </summary>
        public void GBMConnect(String psServerName, int iPort, string psBufferName)
        {
            // An empty buffer name is rejected before any native call is made.
            if (psBufferName == "")
                throw new ArgumentNullException();

            BufferId = _GBMConnect("//" + psServerName + ":" + iPort.ToString() + "/" + psBufferName);

            // On failure the stored ServerName, Port and BufferName keep their earlier values, but
            // BufferId already holds the negative id, so later calls throw GBMNotFoundException.
            if (BufferId < 0)
                throw new GBMNotFoundException();

            ServerName = psServerName;
            Port = iPort;
            BufferName = psBufferName;

            // Any exception from the layout query passes to the caller of GBMConnect after
            // BufferId and the properties have been set.
            GBMReadBufferInfoEx();
        }


        /// <summary>
        /// Queries the remote buffer's layout into the public fields by reference, reads the
        /// reported name, then rebuilds ChannelList through GBMReadChannelInfo.
        /// </summary>
        public void GBMReadBufferInfoEx()
        {
            int ret;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            // The native call writes the buffer name into this block as an ANSI string.
            IntPtr pVBufferName = Marshal.AllocCoTaskMem(65);

            try
            {

                lock (gbmLock)
                {
                    ret = GBMRemoteReadBufferInfoEx("//" + ServerName + ":" + Port.ToString(), BufferId, pVBufferName,
                                           ref iNumberChannels,
                                           ref iNumberChannelElements,
                                           ref dTimeDiff,
                                           ref iSampleSize,  /* Includes the time stamp fo now - 4 bytes of secs plus 4 bytes of nano sec */
                                           ref iNumSamples,
                                           ref usDataType,
                                           (IntPtr)0);
                }

                // Before throwing, the pointer is freed and set to zero. The catch below frees it
                // again, and Marshal.FreeCoTaskMem ignores IntPtr.Zero, so the zeroing keeps that
                // second free harmless.
                if (ret != 0)
                {
                    Marshal.FreeCoTaskMem(pVBufferName);
                    pVBufferName = IntPtr.Zero;
                    throw new GBMInvalidHandleException();
                }

                // PtrToStringAnsi reads up to the first zero byte.
                retBufferName = Marshal.PtrToStringAnsi(pVBufferName);

                // Zeroed after freeing for the same reason as in the error branch: an exception
                // from the channel read below reaches the catch that frees pVBufferName.
                Marshal.FreeCoTaskMem(pVBufferName);
                pVBufferName = IntPtr.Zero;

                // GBMReadChannelInfo calls Clear on this list and would fail on null, so the list
                // is created first.
                ChannelList = new List<GBMChannelElement>();
                // If the query reported no channels, this throws GBMNotFoundException, which
                // passes through the catch to the caller.
                GBMReadChannelInfo();
            }
            catch (Exception ex)
            {
                // The bare throw below keeps the original exception and stack trace after the
                // free.
                Marshal.FreeCoTaskMem(pVBufferName);
                throw;
            }
        }

        /// <summary>
        /// Asks the native side for each channel index from 0 to iNumberChannels − 1. The same two
        /// 65-byte blocks are reused for every channel, and each result is appended to ChannelList.
        /// </summary>
        public void GBMReadChannelInfo()
        {
            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();


            IntPtr pVName = Marshal.AllocCoTaskMem(65);
            IntPtr pVAlias = Marshal.AllocCoTaskMem(65);

            // Clearing first means a repeated call replaces the list instead of adding to it.
            ChannelList.Clear();

            // GBMChannelElement is a struct, so Add stores a copy, and reusing this one local
            // across iterations does not change entries already added.
            GBMChannelElement element;

            // Passed by reference and overwritten by each native call.
            int handle = 0;

            for (int i = 0; i < iNumberChannels; i++)
            {
                lock (gbmLock)
                {
                    GBMReadChannelInfo(BufferId, i, pVName, pVAlias, ref handle);
                }

                element.Name = Marshal.PtrToStringAnsi(pVName);
                element.Alias = Marshal.PtrToStringAnsi(pVAlias);
                element.Handle = handle;

                ChannelList.Add(element);
            }

            // The name and alias blocks are freed once, after the last channel is read.
            Marshal.FreeCoTaskMem(pVName);
            Marshal.FreeCoTaskMem(pVAlias);

        }

        /// <summary>
        /// Sends one sample: it checks the value count and element type, copies the values into an
        /// unmanaged block sized from the buffer's data type, then writes that block with the
        /// sample's time stamp. The block is freed in finally on every path after allocation.
        /// </summary>
        public void GBMWriteSample<T>(GBMSampleData<T> data)
        {
            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            // The array length must equal the whole sample; for 4 channels of 2 elements, dVal
            // must hold exactly 8 values.
            if (data.dVal.Length != iNumberChannels * iNumberChannelElements)
                throw new GBMFailedBufferSettingException();

            // A type mismatch from GBMDataTypeCheck is reported as
            // GBMFailedBufferSettingException.
            try    /* Type 判定  */
            {
                GBMDataTypeCheck(data.dVal);
            }
            catch
            {
                throw new GBMFailedBufferSettingException();
            }

            // No header space is needed because the time goes as separate arguments. For example,
            // 8 values of a 4-byte type need 8 × 4 = 32 bytes.
            IntPtr pTest = Marshal.AllocCoTaskMem(iNumberChannels * iNumberChannelElements * GBMDataType2Byte(usDataType));

            try
            {
                // Marshal.Copy counts elements, not bytes. Each case calls the Marshal.Copy
                // overload for that element type.
                switch (data.dVal)
                {
                    case byte[] variable:
                        Marshal.Copy(variable, 0, pTest, iNumberChannels * iNumberChannelElements);
                        break;
                    case short[] variable:
                        Marshal.Copy(variable, 0, pTest, iNumberChannels * iNumberChannelElements);
                        break;
                    case int[] variable:
                        Marshal.Copy(variable, 0, pTest, iNumberChannels * iNumberChannelElements);
                        break;
                    case long[] variable:
                        Marshal.Copy(variable, 0, pTest, iNumberChannels * iNumberChannelElements);
                        break;
                    case float[] variable:
                        Marshal.Copy(variable, 0, pTest, iNumberChannels * iNumberChannelElements);
                        break;
                    case double[] variable:
                        Marshal.Copy(variable, 0, pTest, iNumberChannels * iNumberChannelElements);
                        break;
                    case char[] variable:
                        Marshal.Copy(variable, 0, pTest, iNumberChannels * iNumberChannelElements);
                        break;
                }

                lock (gbmLock)
                {
                    GBMWriteSampleEx(BufferId, data.ulTimeSecs, data.ulTimeNSecs, pTest);
                }
                return;
            }
            catch
            {
                throw new GBMFailedWriteBufferException();
            }
            finally
            {
                /* Memory Free */
                Marshal.FreeCoTaskMem(pTest);
            }
        }


        /// <summary>
        /// Reads the newest sample into gBMSampleData after checking that its channel and element
        /// counts and its element type match the buffer. The object's time fields and values are
        /// left unchanged when the native side returns -5.
        /// </summary>
        public void GBMReadCurrentSample<T>(GBMSampleData<T> gBMSampleData)
        {
            int ret;

            WorkTime workTime = default;


            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            // The shape is checked against the connected buffer, and the copy below uses the
            // buffer's own counts.
            if (gBMSampleData.iNumberChannels != iNumberChannels ||
                gBMSampleData.iNumberChannelElements != iNumberChannelElements)
            {
                throw new IndexOutOfRangeException();
            }
            
            try    /* Type 判定  */
            {
                GBMDataTypeCheck(gBMSampleData.dVal);
            }
            catch
            {
                throw new GBMFailedBufferSettingException();
            }


            /*変更が見当たらなかった場合はreadsizeが0のサンプルが返ってくるので、それを判定する */

            IntPtr pVal = Marshal.AllocCoTaskMem(iNumberChannels * iNumberChannelElements * GBMDataType2Byte(usDataType) + 8);
            // pTest keeps the block's start address because pVal is moved past the header later,
            // and the free needs the original address.
            IntPtr pTest = pVal;

            lock (gbmLock)
            {
                ret = GBMReadCurrentSampleEx(BufferId, pVal);
            }

            // Codes other than 0 and -5 are errors. -5 takes the early return below.
            if (ret !=0 && ret != -5)
            {
                Marshal.FreeCoTaskMem(pVal);
                throw new GBMFailedReadBufferException();
            }

            if(ret == -5)   /* サイズが0で暗黙的に返ってきた */
            {
                Marshal.FreeCoTaskMem(pTest);
                return;
            }

            /* タイムスタンプデータを抽出 */
            workTime = Marshal.PtrToStructure<WorkTime>(pVal);

            // The header's seconds and nanoseconds become the sample's time stamp.
            gBMSampleData.ulTimeSecs = workTime.TimeSecs;
            gBMSampleData.ulTimeNSecs = workTime.TimeNSecs;

            // Skips the 8-byte header so the copy starts at the first value.
            pVal = IntPtr.Add(pVal, 8);

            switch (gBMSampleData.dVal)
            {
                case byte[] variable:
                    Marshal.Copy(pVal, variable, 0, iNumberChannels * iNumberChannelElements);
                    break;
                case short[] variable:
                    Marshal.Copy(pVal, variable, 0, iNumberChannels * iNumberChannelElements);
                    break;
                case int[] variable:
                    Marshal.Copy(pVal, variable, 0, iNumberChannels * iNumberChannelElements);
                    break;
                case long[] variable:
                    Marshal.Copy(pVal, variable, 0, iNumberChannels * iNumberChannelElements);
                    break;
                case float[] variable:
                    Marshal.Copy(pVal, variable, 0, iNumberChannels * iNumberChannelElements);
                    break;
                case double[] variable:
                    Marshal.Copy(pVal, variable, 0, iNumberChannels * iNumberChannelElements);
                    break;
                case char[] variable:
                    Marshal.Copy(pVal, variable, 0, iNumberChannels * iNumberChannelElements);
                    break;
            }
            Marshal.FreeCoTaskMem(pTest);
        }

        /// <summary>
        /// Reads the newest sample into gBMSampleData, checking its byte size instead of its
        /// element type. The sample object's own counts times the size of T, plus 8, must equal
        /// iSampleSize. For example, 4 × 2 floats give 4 × 2 × 4 + 8 = 40. The block is allocated
        /// at exactly iSampleSize.
        /// </summary>
        public void GBMReadCurrentSampleEx<T>(GBMSampleData<T> gBMSampleData)
        {
            int ret;

            WorkTime workTime = default;


            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();



            // This uses the sample object's counts, not the connected fields, and the copies below
            // use the same counts. A sample object may therefore have a different channel/element
            // split as long as the byte total matches.
            if ((gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements * Marshal.SizeOf<T>() + 8 )!= iSampleSize)
            {
                throw new GBMFailedBufferSettingException();
            }
            

            IntPtr pVal = Marshal.AllocCoTaskMem(iSampleSize);
            // Saved so the free uses the start of the block after pVal moves past the header.
            IntPtr pTest = pVal;

            lock (gbmLock)
            {
                ret = GBMReadCurrentSampleEx(BufferId, pVal);
            }

            if (ret != 0 && ret != -5)
            {
                Marshal.FreeCoTaskMem(pVal);
                throw new GBMFailedReadBufferException();
            }

            // The sample object is left untouched when -5 is returned.
            if (ret == -5)
            {
                Marshal.FreeCoTaskMem(pTest);
                return;
            }

            /* タイムスタンプデータを抽出 */
            workTime = Marshal.PtrToStructure<WorkTime>(pVal);

            gBMSampleData.ulTimeSecs = workTime.TimeSecs;
            gBMSampleData.ulTimeNSecs = workTime.TimeNSecs;

            pVal = IntPtr.Add(pVal, 8);

            switch (gBMSampleData.dVal)
            {
                case byte[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case short[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels *gBMSampleData.iNumberChannelElements);
                    break;
                case int[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case long[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case float[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case double[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case char[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
            }
            Marshal.FreeCoTaskMem(pTest);
        }

        /// <summary>
        /// Same as the GBMSampleData overload, but fills a GBMSampleDataArray and returns false on
        /// -5 and true when a sample was copied.
        /// </summary>
        public bool GBMReadCurrentSampleEx<T>(GBMSampleDataArray<T> gBMSampleData)
        {
            int ret;

            WorkTime workTime = default;


            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();



            // For example, 2 channels × 3 elements of shorts give 2 × 3 × 2 + 8 = 20, which must
            // equal iSampleSize.
            if ((gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements * Marshal.SizeOf<T>() + 8) != iSampleSize)
            {
                throw new GBMFailedBufferSettingException();
            }


            IntPtr pVal = Marshal.AllocCoTaskMem(iSampleSize);
            IntPtr pTest = pVal;

            lock (gbmLock)
            {
                ret = GBMReadCurrentSampleEx(BufferId, pVal);
            }

            if (ret != 0 && ret != -5)
            {
                Marshal.FreeCoTaskMem(pTest);
                throw new GBMFailedReadBufferException();
            }

            if(ret == -5)
            {
                Marshal.FreeCoTaskMem(pTest);
                // false tells the caller that nothing was read and the array kept its old
                // contents.
                return false;
            }

            /* タイムスタンプデータを抽出 */
            workTime = Marshal.PtrToStructure<WorkTime>(pVal);

            gBMSampleData.ulTimeSecs = workTime.TimeSecs;
            gBMSampleData.ulTimeNSecs = workTime.TimeNSecs;

            pVal = IntPtr.Add(pVal, 8);

            switch (gBMSampleData.dVal)
            {
                case byte[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case short[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case int[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case long[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case float[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case double[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
                case char[] variable:
                    Marshal.Copy(pVal, variable, 0, gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements);
                    break;
            }
            Marshal.FreeCoTaskMem(pTest);

            return true;
        }

        /// <summary>
        /// Reads only the first readSize value bytes of the newest sample, with no shape or type
        /// check. If the sample's time equals the one already stored in gBMSampleData, the values
        /// are not copied again and true is returned. The block is always iSampleSize bytes,
        /// whatever readSize is.
        /// </summary>
        public bool GBMReadCurrentSampleEx<T>(GBMSampleDataArray<T> gBMSampleData, int readSize)
        {
            int ret;

            WorkTime workTime = default;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            // The start address is kept in pTest for the same reason as in the other readers.
            IntPtr pVal = Marshal.AllocCoTaskMem(iSampleSize);
            IntPtr pTest = pVal;

            lock (gbmLock)
            {
                /* reasSiz + 8バイト分のタイムスタンプ */
                ret = GBMReadCurrentSampleBySpecifiedSizeEx(BufferId, readSize + 8, pVal);
            }

            if (ret != 0 && ret != -5)
            {
                Marshal.FreeCoTaskMem(pTest);
                throw new GBMFailedReadBufferException();
            }

            // false here means no new sample. true is also returned below when the time stamp
            // repeats, so only false signals "nothing available".
            if (ret == -5)
            {
                Marshal.FreeCoTaskMem(pTest);
                return false;
            }

            /* タイムスタンプデータを抽出 */
            workTime = Marshal.PtrToStructure<WorkTime>(pVal);

            /* 時刻が同じならば、読み込みスキップ */
            if (gBMSampleData.ulTimeSecs == workTime.TimeSecs &&
                gBMSampleData.ulTimeNSecs == workTime.TimeNSecs)
            {
                // pVal has not been moved yet, so it still equals pTest and frees the whole block.
                Marshal.FreeCoTaskMem(pVal);
                // true here means the array already holds this sample's values.
                return true;
            }
            
            // The stored time is updated only when it differs, which makes the comparison above
            // work on the next call.
            gBMSampleData.ulTimeSecs = workTime.TimeSecs;
            gBMSampleData.ulTimeNSecs = workTime.TimeNSecs;

            // The values start right after the 8-byte header.
            pVal = IntPtr.Add(pVal, 8); /* 時刻データ8bytes分オフセット */

            // The element count is readSize divided by the element width: 2 for short and char, 4
            // for int and float, 8 for long and double. For example, readSize 32 gives 16 shorts
            // or 4 doubles. With integer division, readSize 10 for ints gives 2 ints and the last
            // 2 bytes are dropped.
            switch (gBMSampleData.dVal)
            {
                case byte[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize);
                    break;
                case short[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize/2);
                    break;
                case int[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 4);
                    break;
                case long[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 8);
                    break;
                case float[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 4);
                    break;
                case double[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 8);
                    break;
                case char[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 2);
                    break;
            }
            Marshal.FreeCoTaskMem(pTest);

            return true;
        }

        /// <summary>
        /// Same as the readSize overload above, with two differences: it first requires the sample
        /// object's byte size plus 8 to equal iSampleSize, and it always copies the values, with no
        /// time stamp comparison.
        /// </summary>
        public bool GBMReadCurrentSampleExEx<T>(GBMSampleDataArray<T> gBMSampleData, int readSize)
        {
            int ret;

            WorkTime workTime = default;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            if ((gBMSampleData.iNumberChannels * gBMSampleData.iNumberChannelElements * Marshal.SizeOf<T>() + 8) != iSampleSize)
            {
                throw new GBMFailedBufferSettingException();
            }


            IntPtr pVal = Marshal.AllocCoTaskMem(iSampleSize);
            IntPtr pTest = pVal;

            lock (gbmLock)
            {
                /* reasSiz + 8バイト分のタイムスタンプ */
                ret = GBMReadCurrentSampleBySpecifiedSizeEx(BufferId, readSize + 8, pVal);
            }

            if (ret != 0 && ret != -5)
            {
                Marshal.FreeCoTaskMem(pTest);
                throw new GBMFailedReadBufferException();
            }

            if (ret == -5)
            {
                Marshal.FreeCoTaskMem(pTest);
                return false;
            }

            /* タイムスタンプデータを抽出 */
            workTime = Marshal.PtrToStructure<WorkTime>(pVal);

            gBMSampleData.ulTimeSecs = workTime.TimeSecs;
            gBMSampleData.ulTimeNSecs = workTime.TimeNSecs;

            pVal = IntPtr.Add(pVal, 8);

            // The element counts are derived from readSize in the same way as in the previous
            // method.
            switch (gBMSampleData.dVal)
            {
                case byte[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize);
                    break;
                case short[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 2);
                    break;
                case int[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 4);
                    break;
                case long[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 8);
                    break;
                case float[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 4);
                    break;
                case double[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 8);
                    break;
                case char[] variable:
                    Marshal.Copy(pVal, variable, 0, readSize / 2);
                    break;
            }
            Marshal.FreeCoTaskMem(pTest);

            return true;
        }

        /// <summary>
        /// Reads up to iMaxCount samples newer than the given time into consecutive array entries
        /// starting at startIndex, and returns how many were found. Only entry 0 is checked for
        /// shape and type; each entry that is filled is unpacked by its own dVal. For example, with
        /// startIndex 5 and 3 samples found, entries 5, 6 and 7 are filled.
        /// </summary>
        public uint GBMReadSamplesSince<T>(ref GBMSampleData<T>[] gBMSampleData, uint ulTimeSecs, uint ulTimeNSecs, int iMaxCount, uint startIndex)
        {
            int ret;

            WorkTime workTime = default;

            IntPtr pRetBak;

            int FoundCount = 0;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            // Only the first entry is checked, so every entry from startIndex onward must already
            // have a dVal of the same kind and size.
            if (gBMSampleData[0].iNumberChannels != iNumberChannels ||
                gBMSampleData[0].iNumberChannelElements != iNumberChannelElements)
            {
                throw new IndexOutOfRangeException();
            }

            try    /* Type 判定  */
            {
                GBMDataTypeCheck(gBMSampleData[0].dVal);
            }
            catch
            {
                throw new GBMFailedBufferSettingException();
            }

            // A zero or negative count returns 0 before any allocation or native call.
            if (iMaxCount <= 0)
                return 0;

            // Room for iMaxCount + 1 records; for example, 40-byte samples and iMaxCount 10 give
            // 440 bytes.
            IntPtr pBackup = Marshal.AllocCoTaskMem(iSampleSize * (iMaxCount + 1));

            // pRetBak keeps the start address for the free in finally, because pBackup moves
            // forward through the records.
            pRetBak = pBackup;


            try   /* except用。 */
            {

                lock (gbmLock)
                {
                    ret = GBMReadSamplesSinceEx(BufferId, ulTimeSecs, ulTimeNSecs, iMaxCount, ref FoundCount, pBackup);
                }

                // Returning from inside the try still runs the finally, so the block is freed.
                if (ret == -5)   /* tag_gbmValUnchanged */
                {
                    return 0;
                }

                if (ret != 0)
                {
                    throw new GBMFaildReadData();
                }


                /*詰め替える。*/
                for (int i = 0; i < FoundCount; i++)
                {
                    // Each record starts with the 8-byte time header.
                    workTime = Marshal.PtrToStructure<WorkTime>(pBackup);

                    // An index past the end of the array throws, and the catch below reports that
                    // as GBMFaildReadData.
                    gBMSampleData[i + startIndex].ulTimeSecs = workTime.TimeSecs;
                    gBMSampleData[i + startIndex].ulTimeNSecs = workTime.TimeNSecs;

                    // Moves past the header; this is the same as IntPtr.Add(pBackup, 8).
                    pBackup = (IntPtr)((long)pBackup + 8);

                    // After each copy the pointer moves by values × element width, so the next
                    // header comes right after the values. For example, 8 shorts move it 16 bytes,
                    // giving records 24 bytes apart. The byte case moves it by the value count
                    // alone.
                    switch (gBMSampleData[i + startIndex].dVal)
                    {
                        case byte[] variable:
                            Marshal.Copy(pBackup, variable, 0, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, iNumberChannels * iNumberChannelElements);
                            break;
                        case short[] variable:
                            Marshal.Copy(pBackup, variable, 0, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 2 * iNumberChannels * iNumberChannelElements);
                            break;
                        case int[] variable:
                            Marshal.Copy(pBackup, variable, 0, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 4 * iNumberChannels * iNumberChannelElements);
                            break;
                        case long[] variable:
                            Marshal.Copy(pBackup, variable, 0, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 8 * iNumberChannels * iNumberChannelElements);
                            break;
                        case float[] variable:
                            Marshal.Copy(pBackup, variable, 0, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 4 * iNumberChannels * iNumberChannelElements);
                            break;
                        case double[] variable:
                            Marshal.Copy(pBackup, variable, 0, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 8 * iNumberChannels * iNumberChannelElements);
                            break;
                        case char[] variable:
                            Marshal.Copy(pBackup, variable, 0, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 2 * iNumberChannels * iNumberChannelElements);
                            break;
                    }

                }

            }
            catch 
            {
                throw new GBMFaildReadData();
            }
            finally
            {
                // Frees from the saved start address, since pBackup now points past the last
                // record unpacked.
                Marshal.FreeCoTaskMem(pRetBak);
            }

            return (uint)FoundCount;
        }


        /// <summary>
        /// Like the overload above, but the native side is asked for readSize value bytes per
        /// sample, and each entry receives readSize divided by the element width values. The
        /// pointer still moves by the full channel × element width per record. For example, 8
        /// floats per sample and readSize 16 copy 4 floats per entry while records are read 8 + 32
        /// = 40 bytes apart.
        /// </summary>
        public uint GBMReadSamplesSince<T>(ref GBMSampleData<T>[] gBMSampleData, uint ulTimeSecs, uint ulTimeNSecs, int iMaxCount, uint startIndex, int readSize)
        {
            int ret;

            WorkTime workTime = default;

            IntPtr pRetBak;

            int FoundCount = 0;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            if (gBMSampleData[0].iNumberChannels != iNumberChannels ||
                gBMSampleData[0].iNumberChannelElements != iNumberChannelElements)
            {
                throw new IndexOutOfRangeException();
            }

            try    /* Type 判定  */
            {
                GBMDataTypeCheck(gBMSampleData[0].dVal);
            }
            catch
            {
                throw new GBMFailedBufferSettingException();
            }

            if (iMaxCount <= 0)
                return 0;

            IntPtr pBackup = Marshal.AllocCoTaskMem(iSampleSize * (iMaxCount + 1));

            pRetBak = pBackup;


            try   /* except用。 */
            {

                lock (gbmLock)
                {
                    // readSize widens to the native call's 64-bit size parameter.
                    ret = GBMReadSamplesBySpecifiedSizeSinceEx(BufferId, readSize, ulTimeSecs, ulTimeNSecs, iMaxCount, ref FoundCount, pBackup);
                }

                if (ret == -5)   /* tag_gbmValUnchanged */
                {
                    return 0;
                }

                if (ret != 0)
                {
                    throw new GBMFaildReadData();
                }


                /*詰め替える。*/
                for (int i = 0; i < FoundCount; i++)
                {
                    workTime = Marshal.PtrToStructure<WorkTime>(pBackup);

                    gBMSampleData[i + startIndex].ulTimeSecs = workTime.TimeSecs;
                    gBMSampleData[i + startIndex].ulTimeNSecs = workTime.TimeNSecs;

                    pBackup = (IntPtr)((long)pBackup + 8);

                    // The copy length comes from readSize, but the pointer step comes from the
                    // buffer's full layout.
                    switch (gBMSampleData[i + startIndex].dVal)
                    {
                        case byte[] variable:
                            Marshal.Copy(pBackup, variable, 0, readSize);
                            pBackup = IntPtr.Add(pBackup, iNumberChannels * iNumberChannelElements);
                            break;
                        case short[] variable:
                            Marshal.Copy(pBackup, variable, 0, readSize / 2);
                            pBackup = IntPtr.Add(pBackup, 2 * iNumberChannels * iNumberChannelElements);
                            break;
                        case int[] variable:
                            Marshal.Copy(pBackup, variable, 0, readSize / 4);
                            pBackup = IntPtr.Add(pBackup, 4 * iNumberChannels * iNumberChannelElements);
                            break;
                        case long[] variable:
                            Marshal.Copy(pBackup, variable, 0, readSize / 8);
                            pBackup = IntPtr.Add(pBackup, 8 * iNumberChannels * iNumberChannelElements);
                            break;
                        case float[] variable:
                            Marshal.Copy(pBackup, variable, 0, readSize / 4);
                            pBackup = IntPtr.Add(pBackup, 4 * iNumberChannels * iNumberChannelElements);
                            break;
                        case double[] variable:
                            Marshal.Copy(pBackup, variable, 0, readSize / 8);
                            pBackup = IntPtr.Add(pBackup, 8 * iNumberChannels * iNumberChannelElements);
                            break;
                        case char[] variable:
                            Marshal.Copy(pBackup, variable, 0, readSize / 2);
                            pBackup = IntPtr.Add(pBackup, 2 * iNumberChannels * iNumberChannelElements);
                            break;
                    }

                }

            }
            catch 
            {
                throw new GBMFaildReadData();
            }
            finally
            {
                Marshal.FreeCoTaskMem(pRetBak);
            }

            return (uint)FoundCount;
        }

        /// <summary>
        /// Reads samples newer than the time stamped on gBMSampleData and appends all their values
        /// into its single flat dVal array. The time fields are overwritten with each record's
        /// time, so afterwards they hold the newest one read, and the next call continues from
        /// there. This overload checks the shape but not the element type.
        /// </summary>
        public uint GBMReadSamplesSince<T>(GBMSampleDataArray<T> gBMSampleData, int iMaxCount)
        {
            int ret;

            WorkTime workTime = default;

            IntPtr pRetBak;

            int FoundCount = 0;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            if (gBMSampleData.iNumberChannels != iNumberChannels ||
                gBMSampleData.iNumberChannelElements != iNumberChannelElements)
            {
                throw new IndexOutOfRangeException();
            }

            if (iMaxCount <= 0)
                return 0;



            // Same sizing as the other multi-sample readers: iSampleSize × (iMaxCount + 1) bytes.
            IntPtr pBackup = Marshal.AllocCoTaskMem(iSampleSize * (iMaxCount+1));

            pRetBak = pBackup;


            try   /* except用。 */
            {

                lock (gbmLock)
                {
                    ret = GBMReadSamplesSinceEx(BufferId, 
                        gBMSampleData.ulTimeSecs, 
                        gBMSampleData.ulTimeNSecs, 
                        iMaxCount, 
                        ref FoundCount, pBackup);
                }

                if (ret == -5)   /* tag_gbmValUnchanged */
                {
                    return 0;
                }

                if (ret != 0)
                {
                    throw new GBMFaildReadData();
                }
                // The destination offset grows by one sample's value count per record. With 8
                // values per sample and 3 samples found, values land at offsets 0, 8 and 16, so
                // dVal needs at least 24 elements.
                int arrayOffset = 0;

                /*詰め替える。*/
                for (int i = 0; i < FoundCount; arrayOffset += iNumberChannels * iNumberChannelElements,i++)
                {
                    workTime = Marshal.PtrToStructure<WorkTime>(pBackup);

                    // Overwritten on every record; only the last record's time remains after the
                    // loop.
                    gBMSampleData.ulTimeSecs = workTime.TimeSecs;
                    gBMSampleData.ulTimeNSecs = workTime.TimeNSecs;

                    pBackup = (IntPtr)((long)pBackup + 8);

                    // The source pointer moves by values × element width (by the value count alone
                    // for bytes), matching the record layout used by GBMReadSamplesSince.
                    switch (gBMSampleData.dVal)
                    {
                        case byte[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset ,iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, iNumberChannels * iNumberChannelElements);
                            break;
                        case short[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 2 * iNumberChannels * iNumberChannelElements);
                            break;
                        case int[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 4 * iNumberChannels * iNumberChannelElements);
                            break;
                        case long[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 8 * iNumberChannels * iNumberChannelElements);
                            break;
                        case float[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 4 * iNumberChannels * iNumberChannelElements);
                            break;
                        case double[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 8 * iNumberChannels * iNumberChannelElements);
                            break;
                        case char[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, iNumberChannels * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 2 * iNumberChannels * iNumberChannelElements);
                            break;
                    }

                }

            }
            catch 
            {
                throw new GBMFaildReadData();
            }
            finally
            {
                Marshal.FreeCoTaskMem(pRetBak);
            }

            return (uint)FoundCount;
        }

        /// <summary>
        /// Reads samples newer than gBMSampleData's time and writes actualDataLength values from
        /// each record into dVal, starting at startIndex and spaced actualDataLength apart. The
        /// source moves one whole record (iSampleSize bytes) per sample whatever the element type,
        /// so actualDataLength may be smaller than a full sample. For example, iSampleSize 40,
        /// actualDataLength 5, startIndex 100 and 2 samples found fill elements 100–104 and 105–109
        /// from the records at byte offsets 0 and 40.
        /// </summary>
        public uint GBMReadSamplesContinue<T>(GBMSampleDataArray<T> gBMSampleData, int iMaxCount, int startIndex, int actualDataLength)
        {
            int ret;

            WorkTime workTime = default;

            IntPtr pRetBak;

            int FoundCount = 0;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();



            // There is no shape or type check in this method; only a zero or negative count stops
            // it before allocation.
            if (iMaxCount <= 0)
                return 0;



            IntPtr pBackup = Marshal.AllocCoTaskMem(iSampleSize * (iMaxCount + 1));

            pRetBak = pBackup;


            try   /* except用。 */
            {

                lock (gbmLock)
                {
                    ret = GBMReadSamplesSinceEx(BufferId,
                        gBMSampleData.ulTimeSecs,
                        gBMSampleData.ulTimeNSecs,
                        iMaxCount,
                        ref FoundCount, pBackup);
                }

                if (ret == -5)   /* tag_gbmValUnchanged */
                {
                    return 0;
                }

                if (ret != 0)
                {
                    throw new GBMFaildReadData();
                }
                // Writing begins at the caller's startIndex instead of at 0, so repeated calls can
                // continue filling one array.
                int arrayOffset = startIndex;

                /*詰め替える。*/
                for (int i = 0; i < FoundCount; arrayOffset += actualDataLength, i++)
                {
                    workTime = Marshal.PtrToStructure<WorkTime>(pBackup);

                    gBMSampleData.ulTimeSecs = workTime.TimeSecs;   /* 全体ロード時のみ使用  */
                    gBMSampleData.ulTimeNSecs = workTime.TimeNSecs;

                    pBackup = (IntPtr)((long)pBackup + 8);

                    switch (gBMSampleData.dVal)
                    {
                        case byte[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, actualDataLength);
                            // Skips the rest of the record: iSampleSize minus the 8 header bytes
                            // already passed, so the next iteration starts on the next header.
                            pBackup = IntPtr.Add(pBackup, iSampleSize - 8);
                            break;
                        case short[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, actualDataLength);
                            pBackup = IntPtr.Add(pBackup, iSampleSize - 8);
                            break;
                        case int[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, actualDataLength);
                            pBackup = IntPtr.Add(pBackup, iSampleSize - 8);
                            break;
                        case long[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, actualDataLength);
                            pBackup = IntPtr.Add(pBackup, iSampleSize - 8);
                            break;
                        case float[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, actualDataLength);
                            pBackup = IntPtr.Add(pBackup, iSampleSize - 8);
                            break;
                        case double[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, actualDataLength);
                            pBackup = IntPtr.Add(pBackup, iSampleSize - 8);
                            break;
                        case char[] variable:
                            Marshal.Copy(pBackup, variable, arrayOffset, actualDataLength);
                            pBackup = IntPtr.Add(pBackup, iSampleSize - 8);
                            break;
                    }

                }

            }
            catch
            {
                throw new GBMFaildReadData();
            }
            finally
            {
                Marshal.FreeCoTaskMem(pRetBak);
            }

            return (uint)FoundCount;
        }




        /// <summary>
        /// Reads up to iMaxCount samples newer than the given time, restricted to the channels in
        /// iChanList, into array entries starting at startIndex. Each record holds iChanList.Count
        /// × iNumberChannelElements values after its header. For example, channels {0, 2} with 2
        /// elements each give 4 values per entry.
        /// </summary>
        public uint GBMReadChannelsSince<T>(ref GBMSampleData<T>[] gBMSampleData, List<int> iChanList, uint ulTimeSecs, uint ulTimeNSecs, int iMaxCount, uint startIndex)
        {
            int ret;

            WorkTime workTime = default;

            IntPtr pRetBak;

            int FoundCount=0;

            if (BufferId < 0)
                throw new GBMNotFoundException();

            if (iNumberChannels <= 0)
                throw new GBMNotFoundException();

            // The shape check compares against the whole buffer, even though only the listed
            // channels are copied.
            if (gBMSampleData[0].iNumberChannels != iNumberChannels ||
                gBMSampleData[0].iNumberChannelElements != iNumberChannelElements)
            {
                throw new IndexOutOfRangeException();
            }

            try    /* Type 判定  */
            {
                GBMDataTypeCheck(gBMSampleData[0].dVal);
            }
            catch
            {
                throw new GBMFailedBufferSettingException();
            }


            if (iMaxCount <= 0)
                return 0;

            // An empty channel list returns 0 before any unmanaged memory is allocated.
            if (iChanList.Count <= 0)
                return 0;

            /*チャンネルリストを変換。最後にかならず-1を入れる必要があるためコピー。  */
            int[] chanArray = new int[iChanList.Count + 1];
            int i;

            for (i = 0; i < iChanList.Count; i++)
            {
                chanArray[i] = iChanList[i];
            }

            // For example, the list {3, 1} becomes {3, 1, -1}.
            chanArray[i] = -1;    /* 番兵 */

            /*チャンネルリスト配列を確保しコピー。*/

            IntPtr ptr = Marshal.AllocCoTaskMem(sizeof(int) * (iChanList.Count + 1));
            // Copies Count + 1 ints, so the -1 terminator is included in the unmanaged array.
            Marshal.Copy(chanArray, 0, ptr, iChanList.Count + 1);


            int iType = Marshal.SizeOf<T>();

            /*必要ヌ書き込みバッファを確保  */

            IntPtr pBackup = Marshal.AllocCoTaskMem((Marshal.SizeOf<T>() * iChanList.Count * iNumberChannelElements + 8) * (iMaxCount + 1));

            pRetBak = pBackup;

            try   /* except用。 */
            {

                lock (gbmLock)
                {
                    // BufferId is not passed here; the native call receives only the channel array
                    // pointer.
                    ret = GBMReadChannelsSinceEx(
                                ptr, ulTimeSecs, ulTimeNSecs, iMaxCount, ref FoundCount, pBackup);
                }

                if (ret == -5)   /* tag_gbmValUnchanged */
                {
                    // Returning inside the try still runs the finally, which frees both blocks.
                    return 0;
                }

                if (ret != 0)
                {
                    throw new GBMFaildReadData();
                }

                /*詰め替える。*/
                for (i = 0; i < FoundCount; i++)
                {
                    workTime = Marshal.PtrToStructure<WorkTime>(pBackup);

                    gBMSampleData[i+startIndex].ulTimeSecs = workTime.TimeSecs;
                    gBMSampleData[i+startIndex].ulTimeNSecs = workTime.TimeNSecs;

                    pBackup = (IntPtr)((long)pBackup + 8);

                    // The pointer moves by the listed channels' values × element width, matching
                    // the per-record size used in the allocation above.
                    switch (gBMSampleData[i + startIndex].dVal)
                    {
                        case byte[] variable:
                            Marshal.Copy(pBackup, variable, 0, iChanList.Count * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, iChanList.Count * iNumberChannelElements);
                            break;
                        case short[] variable:
                            Marshal.Copy(pBackup, variable, 0, iChanList.Count * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 2 * iChanList.Count * iNumberChannelElements);
                            break;
                        case int[] variable:
                            Marshal.Copy(pBackup, variable, 0, iChanList.Count * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 4 * iChanList.Count * iNumberChannelElements);
                            break;
                        case long[] variable:
                            Marshal.Copy(pBackup, variable, 0, iChanList.Count * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 8 * iChanList.Count * iNumberChannelElements);
                            break;
                        case float[] variable:
                            Marshal.Copy(pBackup, variable, 0, iChanList.Count * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 4 * iChanList.Count * iNumberChannelElements);
                            break;
                        case double[] variable:
                            Marshal.Copy(pBackup, variable, 0, iChanList.Count * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 8 * iChanList.Count * iNumberChannelElements);
                            break;
                        case char[] variable:
                            Marshal.Copy(pBackup, variable, 0, iChanList.Count * iNumberChannelElements);
                            pBackup = IntPtr.Add(pBackup, 2 * iChanList.Count * iNumberChannelElements);
                            break;
                    }


                }
            }
            catch 
            {
                throw new GBMFaildReadData();
            }
            finally
            {
                // Both the record block and the channel array are freed, the first from its saved
                // start address.
                Marshal.FreeCoTaskMem(pRetBak);
                Marshal.FreeCoTaskMem(ptr);
            }

            return (uint)FoundCount;
        }

        /// <summary>
        /// Compares the runtime type of a value array with usDataType. Tagged codes need one exact
        /// element type, except 16-bit signed, which also accepts char. Plain widths 1, 2, 4 and 8
        /// accept any array whose elements have that width. Any other code throws. For example,
        /// usDataType 0x04 accepts float[], while 0x8004 rejects it.
        /// </summary>
        private void GBMDataTypeCheck<T>(T[] data)
        {
            switch (usDataType)
            {
                case (ushort)GBMDataType.GBM_DT_S8:    /* 8 bit signed data */
                    if (!(data is sbyte[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_U8:   /* 8 bit unsigned data */
                    if (!(data is byte[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_S16:   /* 16 bit signed data */
                    if (!(data is Int16[]||data is char[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_U16:    /* 16 bit unsigned data */
                    if (!(data is UInt16[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_S32:     /* 32 bit signed data */
                    if (!(data is Int32[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_U32:     /* 32 bit unsigned data */
                    if (!(data is UInt32[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_F32:    /* 32 bit float */
                    if (!(data is float[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_S64:    /* 64 bit signed data */
                    if (!(data is Int64[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_U64:     /* 64 bit unsigned data */
                    if (!(data is UInt64[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case (ushort)GBMDataType.GBM_DT_F64:    /* 64 bit float */
                    if (!(data is double[]))  throw new GBMNotSupportedDataTypeException();
                    break;

                // The plain-width cases follow: 1, 2, 4 and 8 stand for a byte width, not for a
                // tagged type.
                case 0x01:    /* 8 bit signed data */
                    if (!((data is byte[])|| data is sbyte[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case 0x02:    /* 16 bit signed data */
                    if (!((data is Int16[]) || (data is UInt16[]) || data is char[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                case 0x04:     /* 32 bit signed data */
                    if (!(data is Int32[]||data is float[] || data is UInt32[] ))  throw new GBMNotSupportedDataTypeException();
                    break;
                case 0x08:     /* 64 bit signed data */
                    if (!(data is Int64[]||data is Double[] || data is UInt64[]))  throw new GBMNotSupportedDataTypeException();
                    break;
                // Unknown codes, including 0 (the value before any connection), are rejected.
                default:
                    throw new GBMNotSupportedDataTypeException();
            }

        }

        /// <summary>
        /// Returns the bytes per value for a data type code. Tagged codes map to 1, 2, 4 or 8, and
        /// any other value is returned as it stands, so the plain widths map to themselves. For
        /// example, 0x8003 gives 2 and 0x04 gives 4. GBMWriteSample and GBMReadCurrentSample use it
        /// to size their unmanaged blocks.
        /// </summary>
        public int GBMDataType2Byte(UInt16 datatype)
        {
            int ret = 0;
            // Casting to the enum does not validate the value, so codes outside it reach the
            // default branch.
            switch ((GBMDataType)datatype)
            {
                case GBMDataType.GBM_DT_U8:
                case GBMDataType.GBM_DT_S8:
                    ret = 1;
                    break;
                case GBMDataType.GBM_DT_U16:
                case GBMDataType.GBM_DT_S16:
                    ret = 2;
                    break;
                case GBMDataType.GBM_DT_U32:
                case GBMDataType.GBM_DT_S32:
                case GBMDataType.GBM_DT_F32:
                    ret = 4;
                    break;
                case GBMDataType.GBM_DT_U64:
                case GBMDataType.GBM_DT_S64:
                case GBMDataType.GBM_DT_F64:
                    ret = 8;
                    break;
                default:
                    // For example, usDataType 4 returns 4; an unknown tagged value would also be
                    // returned unchanged.
                    ret = datatype;   /* U8互換の場合は直接書き込みサイズを指定してくる */
                    break;
            }


            return ret;
        }
    }
}
