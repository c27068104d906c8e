/*
 * Reads a range of fixed-size samples out of a series of numbered binary record files into one
 * shared static byte buffer, then runs a caller's method on that data. The Execute methods take a
 * static async lock, so reads and their follow-up methods from every instance run one at a time,
 * and they report progress through Status. RequestData turns a sample index into a file number and
 * byte offset. It then reads file after file, appending at the next free position in ReadData,
 * until the requested bytes are read or the last file ends. Results are left in static ReadData
 * and RetReadLength for the caller's method to consume.
 */
using Omniace.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Omniace.Models
{
    class LargeDataReadFromRecordData
    {
        /// <summary>
        /// Shared by every instance. RequestData writes the samples it reads here starting at byte
        /// 0, so each read overwrites the previous one, and only the first RetReadLength * DataSize
        /// bytes belong to the last read.
        /// </summary>
        public static byte[] ReadData = new byte[29200000];

        public RecordedDataFile recFile;
        /// <summary>
        /// Sample index one past the requested range (startPos + requested length); set to startPos
        /// when nothing is requested.
        /// </summary>
        private ulong futurePoint = 0;
        /// <summary>
        /// 1-based number of the file currently being read; advanced by one each time the read loop
        /// crosses a file boundary.
        /// </summary>
        private int startPointFileNum = 0;
        /// <summary>
        /// Byte offset inside the current file where the next read begins; reset to 0 after a file
        /// has been read to its end.
        /// </summary>
        private ulong startPointFilePoint = 0;
        /// <summary>
        /// Requested sample count, copied from ReadLength at the start of RequestData.
        /// </summary>
        private ulong totalReadSampleCount = 0;
        private MainPageViewModel mainVM;
        /// <summary>
        /// Start sample index of the current request; it is copied to StartPoint only when the read
        /// succeeds.
        /// </summary>
        private ulong startPos;

        /// <summary>
        /// Re-entrancy guard for RequestData: a call made while this is Reading returns false
        /// without touching any other state.
        /// </summary>
        private DataReadStatusEnum ReadStatus = DataReadStatusEnum.Waiting;

        public ulong StartPoint { get; private set; }
        public ulong ReadLength { get; private set; }
        /// <summary>
        /// Number of whole samples written to ReadData by the last RequestData. It is set to 0 on
        /// every error path and by DisposeFile, and being static it is shared across instances like
        /// ReadData.
        /// </summary>
        public static int RetReadLength { get; private set; }
        public string RecordDirectly { get; private set; }
        public string SubRecordDirectly { get; private set; }
        public string FileHeader { get; private set; }
        public int FileNum { get; private set; }
        public ulong FileSize { get; private set; }
        public int DataSize { get; private set; }
        public DataTypeEnum DataType { get; private set; }
        public int MemoryBlockNo { get; private set; }
        /// <summary>
        /// Progress of the Execute methods: Waiting while queued for the lock, Reading during
        /// RequestData, ExecutingMethod while the callback runs, and Finished afterwards even if
        /// the callback threw.
        /// </summary>
        public StatusEnum Status { get; private set; }
        /// <summary>
        /// Set from the static cts by each constructor, so every instance hands out the same token.
        /// </summary>
        public static System.Threading.CancellationToken CancelToken { get; set; }

        public enum DataTypeEnum
        {
            Normar,
            PP
        }

        public enum StatusEnum
        {
            Waiting,
            Reading,
            ExecutingMethod,
            Finished,
            FinishedByErr,
        }

        private enum DataReadStatusEnum
        {
            Waiting,
            Reading,
            Finished,
            Error,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LargeDataReadFromRecordData(MainPageViewModel mainPageViewModel)
        {
            mainVM = mainPageViewModel;
            recFile = new RecordedDataFile(mainVM.RecordFolder);

            CancelToken = cts.Token;
        }


        /// <summary>
        /// Static, so the lock serializes reads and callbacks across all instances, which matters
        /// because they all share ReadData.
        /// </summary>
        private static AsyncLock _asyncLock = new AsyncLock();
        private static System.Threading.CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// 記録ファイルからデータを読み込んだ後、Actionに指定したメソッドを非同期的に実行します。
        /// Actionのメソッドには可能な限りAsyncをつけてください。
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="length"></param>
        /// <param name="method"></param>
        public async Task ExecuteAsyncMethodAfterReadingFile(ulong startPoint, ulong length, string directry, string fileHeader, int fileNum, int dataSize, Func<Task> method)
        {
            // Memory block 0 selects the all-files mode of RequestData.
            await ExecuteAsyncMethodAfterReadingFile(startPoint, length, directry, fileHeader, fileNum, dataSize, 0, method);
        }


        /// <summary>
        /// 記録ファイルからデータを読み込んだ後、Actionに指定したメソッドを非同期的に実行します。
        /// Actionのメソッドには同期版を書いてください
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="length"></param>
        /// <param name="method"></param>
        public async Task ExecuteSyncMethodAfterReadingFile(ulong startPoint, ulong length, string directry, string fileHeader, int fileNum, int dataSize, Action method)
        {
            await ExecuteSyncMethodAfterReadingFile(startPoint, length, directry, fileHeader, fileNum, dataSize, 0, method);
        }



        /// <summary>
        /// 記録ファイルからデータを読み込んだ後、Actionに指定したメソッドを非同期的に実行します。
        /// Actionのメソッドには可能な限りAsyncをつけてください。
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="length"></param>
        /// <param name="method"></param>
        public async Task ExecuteAsyncMethodAfterReadingFile(ulong startPoint, ulong length, string directry, string fileHeader, int fileNum, int dataSize, int memoryBlockNo, Func<Task> method)
        {
            Status = StatusEnum.Waiting;

            // The lock is held until the callback returns, so no other read can overwrite ReadData
            // while the callback is using it.
            using (await _asyncLock.LockAsync())
            {
                if(mainVM.MeasureState != MainPageViewModel.MeasureStateEnum.Measuring) Status = StatusEnum.Finished;

                Status = StatusEnum.Reading;
                // An exception from RequestData leaves before the try below, so in that case
                // Status stays Reading.
                await RequestData(startPoint, length, directry, fileHeader, fileNum, dataSize, memoryBlockNo);

                Status = StatusEnum.ExecutingMethod;
                try
                {
                    await method();
                }
                catch (OperationCanceledException ex)
                {
                    throw ex;
                }
                finally
                {
                    Status = StatusEnum.Finished;
                }
            }

        }


        /// <summary>
        /// 記録ファイルからデータを読み込んだ後、Actionに指定したメソッドを非同期的に実行します。
        /// Actionのメソッドには同期版を書いてください
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="length"></param>
        /// <param name="method"></param>
        public async Task ExecuteSyncMethodAfterReadingFile(ulong startPoint, ulong length, string directry, string fileHeader, int fileNum, int dataSize, int memoryBlockNo, Action method)
        {
            Status = StatusEnum.Waiting;

            using (await _asyncLock.LockAsync())
            {
                if (mainVM.MeasureState != MainPageViewModel.MeasureStateEnum.Measuring) Status = StatusEnum.Finished;

                Status = StatusEnum.Reading;
                await RequestData(startPoint, length, directry, fileHeader, fileNum, dataSize, memoryBlockNo);

                Status = StatusEnum.ExecutingMethod;
                try
                {
                    // Runs while the lock is held, so a long synchronous callback delays every
                    // queued read.
                    method();
                }
                catch (OperationCanceledException ex)
                {
                    throw ex;
                }
                finally
                {
                    Status = StatusEnum.Finished;
                }
            }
        }



        public async Task<bool> RequestData(ulong startPoint, ulong readLengthP, string directry, string fileHeader, int fileNum, int dataSize, int memoryBlockNo)
        {
            // Passing true reopens the first file (or the block file) and re-reads FileSize; false
            // reuses the FileSize from an earlier call.
            return await RequestData(startPoint, readLengthP, directry, fileHeader, fileNum, dataSize, memoryBlockNo, true);
        }

        public async Task<bool> RequestData(ulong startPoint, ulong readLength, string directry, string fileHeader, int fileNum, int dataSize, int memoryBlockNo, bool fileSizeUpdate)
        {
            bool result = false;


            if (ReadStatus == DataReadStatusEnum.Reading)
            {
                return result;
            }

            // The request parameters are stored on the instance before any I/O, because the read
            // loop below works from these properties.
            ReadStatus = DataReadStatusEnum.Reading;

            startPos = startPoint;

            ReadLength = readLength;

            RecordDirectly = directry;

            FileHeader = fileHeader;

            FileNum = fileNum;

            DataSize = dataSize;

            MemoryBlockNo = memoryBlockNo;

            try
            {

                totalReadSampleCount = ReadLength;
                ulong setLength = 0;

                //指定単位メモリの場合
                if (MemoryBlockNo > 0)
                {
                    // Block mode: the one file named FileHeader + block number + ".bin" is the
                    // only source, and its size is the wrap point for the start offset.
                    if (fileSizeUpdate)
                    {
                        string readName = FileHeader + MemoryBlockNo.ToString() + ".bin";

                        bool retOpen = false;

                        try
                        {
                            retOpen = await recFile.OpenRecordedDataFile(RecordDirectly, readName);
                        }
                        catch (Exception ex)
                        {
                            this.ReadStatus = DataReadStatusEnum.Error;
                            RetReadLength = 0;
                            throw ex;
                        }

                        if (retOpen != true)
                        {
                            this.ReadStatus = DataReadStatusEnum.Error;
                            RetReadLength = 0;
                            throw new System.IO.FileNotFoundException();
                        }


                        FileSize = await this.recFile.GetFileSize();
                    }

                    // Making FileNum equal to the block number makes the read loop treat this file
                    // as the last one, so it reads at most to this file's end and never moves on
                    // to another file.
                    FileNum = MemoryBlockNo;
                    if (FileSize <= 0)
                    {
                        this.ReadStatus = DataReadStatusEnum.Error;
                        RetReadLength = 0;
                        throw new InvalidOperationException("NoData.");
                    }
                    startPointFileNum = MemoryBlockNo;
                    // Example: startPos 300, DataSize 4, FileSize 1000 gives byte 1200 % 1000 =
                    // 200.
                    startPointFilePoint = (ulong)((long)startPos * DataSize) % FileSize;

                    if (startPointFilePoint > FileSize)
                    {
                        this.ReadStatus = DataReadStatusEnum.Error;
                        RetReadLength = 0;
                        throw new ArgumentOutOfRangeException();
                    }
                }

                //全取得の場合
                else
                {

                    // All-files mode takes the size of file 1 as the size of every file and uses
                    // it to map a sample index to a file number.
                    if (fileSizeUpdate)
                    {
                        //1番目のファイルにポインタをセット
                        var retOpenFirst = false;
                        string readNameFirst = FileHeader + "1" + ".bin";

                        try
                        {
                            retOpenFirst = await recFile.OpenRecordedDataFile(RecordDirectly, readNameFirst);
                        }
                        catch (Exception)
                        {
                            this.ReadStatus = DataReadStatusEnum.Error;
                            RetReadLength = 0;
                            throw new InvalidOperationException("NoData.");
                        }

                        if (retOpenFirst != true)
                        {
                            this.ReadStatus = DataReadStatusEnum.Error;
                            RetReadLength = 0;
                            throw new InvalidOperationException("NoData.");
                        }

                        FileSize = await this.recFile.GetFileSize();
                    }

                    if (this.FileSize <= 0)
                    {
                        this.ReadStatus = DataReadStatusEnum.Error;
                        RetReadLength = 0;
                        throw new InvalidOperationException("NoData.");
                    }

                    // Example: startPos 300, DataSize 4, FileSize 1000 gives floor(1200 / 1000) +
                    // 1 = file 2, and the offset below is 1200 % 1000 = 200. FileNum is the file
                    // count, so a start beyond the last file is rejected.
                    startPointFileNum = (int)(Math.Floor((double)startPos * (double)DataSize / (double)FileSize)) + 1;


                    if (startPointFileNum > FileNum)
                    {
                        this.ReadStatus = DataReadStatusEnum.Error;
                        RetReadLength = 0;
                        throw new ArgumentOutOfRangeException();
                    }

                    startPointFilePoint = (ulong)((long)startPos * DataSize) % FileSize;

                    if (startPointFilePoint > FileSize)
                    {
                        this.ReadStatus = DataReadStatusEnum.Error;
                        RetReadLength = 0;
                        throw new ArgumentOutOfRangeException();
                    }
                }



                //取得データがなかったとき
                if (this.ReadLength <= 0)
                {
                    // A zero-length request has still opened and checked the files above, and it
                    // ends with RetReadLength 0 and a true result.
                    futurePoint = startPos;
                    setLength = 0;
                    goto END;
                }



                futurePoint = startPos + totalReadSampleCount;


                //取得開始時ポインタ計算
                startPointFilePoint = (ulong)((long)startPos * DataSize) % FileSize;

                // remainFileSize equals the requested sample count, and remainByte turns it into
                // bytes; for example, 100 samples of 4 bytes give 400.
                ulong remainFileSize = futurePoint - startPos;

                ulong remainByte = remainFileSize * (ulong)DataSize;

                // Each pass reads from file startPointFileNum at startPointFilePoint into ReadData
                // at byte setLength * DataSize, so data from consecutive files lands contiguously.
                while (remainByte > 0)
                {
                    string readName = FileHeader + startPointFileNum.ToString() + ".bin";

                    bool retNextOpen = false;

                    // When recFile reports this directory and file name as current, the file
                    // opened earlier (such as file 1 from the size check) is reused instead of
                    // being opened again.
                    if (recFile.ReadDirectry == RecordDirectly && recFile.ReadFileName == readName)
                    {
                        ;
                    }

                    else
                    {
                        try
                        {
                            retNextOpen = await recFile.OpenRecordedDataFile(RecordDirectly, readName);
                        }
                        catch (Exception ex)
                        {
                            this.ReadStatus = DataReadStatusEnum.Error;
                            RetReadLength = 0;
                            throw ex;
                        }

                        if (retNextOpen != true)
                        {
                            this.ReadStatus = DataReadStatusEnum.Error;
                            RetReadLength = 0;
                            throw new System.IO.FileNotFoundException();
                        }

                    }


                    // Last file, or the block file: the read takes the request or the rest of the
                    // file, whichever is smaller, and then stops, so a request running past the
                    // end yields fewer samples in RetReadLength.
                    if (FileNum == startPointFileNum)
                    {
                        ulong getRemainSize = 0;
                        if (startPointFilePoint + remainByte > FileSize)
                        {
                            getRemainSize = await recFile.ReadBinData(ReadData, (uint)(FileSize - startPointFilePoint), (uint)startPointFilePoint, (uint)((long)(uint)setLength * DataSize));
                        }
                        else
                        {
                            getRemainSize = await recFile.ReadBinData(ReadData, (uint)remainByte, (uint)startPointFilePoint, (uint)((long)(uint)setLength * DataSize));
                        }

                        // Bytes actually read become whole samples, and a trailing partial sample
                        // is left out of the count.
                        setLength += getRemainSize / (ulong)DataSize;

                        goto END;
                    }
                    else
                    {
                        ulong getRemainSize = 0;
                        // Example: startPos 200, DataSize 4, FileSize 1000, 100 samples. Offset
                        // 800 plus 400 bytes passes the end, so 200 bytes are read here (setLength
                        // 50). The next pass then reads file 2 from offset 0 for the remaining 200
                        // bytes, written at buffer byte 200.
                        if (startPointFilePoint + remainByte > FileSize)
                        {
                            getRemainSize = await recFile.ReadBinData(ReadData, (uint)(FileSize - startPointFilePoint), (uint)startPointFilePoint, (uint)((long)(uint)setLength * DataSize));
                            setLength += getRemainSize / (ulong)DataSize;
                            startPointFilePoint = 0;
                            startPointFileNum++;
                            remainByte -= getRemainSize;

                            if (MemoryBlockNo > 0) goto END;
                        }
                        else
                        {
                            getRemainSize = await recFile.ReadBinData(ReadData, (uint)remainByte, (uint)startPointFilePoint, (uint)((long)(uint)setLength * DataSize));
                            setLength += getRemainSize / (ulong)DataSize;

                            goto END;
                        }

                    }
                }


                END:;
                // Reached from every successful path. StartPoint is only updated here, so after an
                // error it still holds the previous read's start.
                RetReadLength = (int)setLength;

                this.StartPoint = startPos;



                this.ReadStatus = DataReadStatusEnum.Finished;


                result = true;
            }
            catch (Exception)
            {
                // Every failure, including those already handled above, leaves ReadStatus as
                // Error, so later calls are not turned away by the Reading guard.
                this.ReadStatus = DataReadStatusEnum.Error;
                RetReadLength = 0;
                throw;
            }
            finally
            {
                recFile?.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Clears the static sample count and the stored location, then disposes the record file;
        /// ReadData itself keeps its contents.
        /// </summary>
        public void DisposeFile()
        {
            RetReadLength = 0;
            RecordDirectly = string.Empty;
            FileHeader = string.Empty;
            recFile?.Dispose();
        }
    }
}
