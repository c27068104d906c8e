/*
 * Replays recorded samples from a numbered series of .bin files by streaming them into a large
 * circular byte buffer, which a consumer drains in whole samples. ReplayStandby must run first: it
 * finds the file and offset of the start sample, preloads a first chunk and starts a timer. Each
 * timer tick reads more data in proportion to the milliseconds elapsed, and moves on to the next
 * file when one runs out, until the requested sample count is reached. ReplayRecordDataRead is the
 * reader side, and it shares the ring and both indexes with the timer under one lock.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Omniace.ViewModels;
using System.Net.Sockets;
using Windows.Storage.Streams;
using BinaryDataHeader;
using System.Timers;
namespace Omniace.Models
{
    class ReplayDataRead
    {
        private ulong reStartPos;
        private ulong reEndPos;
        public string FolderPath { get; set; }
        public string FileNameHeader { get; set; }
        public long ReTotalReaDSampleCnt { get; set; }
        public ulong Filesize { get; set; }
        public ulong ReRecDataFileIndex { get; set; }
        /// <summary>
        /// Circular store of raw sample bytes. ReRecDataIndex is where the timer writes next and
        /// ReRecReadIndex is where ReplayRecordDataRead reads next, both as byte offsets into this
        /// array.
        /// </summary>
        public byte[] ReRecordDataBuffer = new byte[5800000];
        RecordedDataFile ReFile;
        private Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Byte offset of the next read within the file that is currently open; it is reset to 0
        /// whenever the next file is opened.
        /// </summary>
        private ulong RePos = 0;
        private long ReReadSampleCnt = 0;
        private int ReRecDataIndex = 0;
        /// <summary>
        /// Staging area for each file read before it is copied into the ring; its length also caps
        /// how many bytes one tick may read.
        /// </summary>
        private byte[] ReReadBuf = new byte[2900000];
        /// <summary>
        /// Running total of bytes placed into the ring since ReplayStandby; consumption never
        /// lowers it.
        /// </summary>
        public long ReRecordReadSize = 0;
        private int ReRecReadIndex = 0;
        /// <summary>
        /// Stopwatch reading at the previous tick. It starts at 0, so the first tick measures from
        /// the stopwatch restart in ReplayStandby.
        /// </summary>
        private long RePt = 0;
        private long replayTime = 0;
        private long ReRecReadCntInFile = 0;
        private System.Timers.Timer RePlayPreReadTimer = new System.Timers.Timer();
        Windows.UI.Core.CoreDispatcher dispatcher;
        /// <summary>
        /// Serialises ring access between the timer thread and ReplayRecordDataRead.
        /// </summary>
        private object ReRecordDataBufferlock = new object();
        private int datasize;
        private ulong totalFileNum;
        public ReplayDataRead(CoreDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
            // The handler is attached once here, but only ReplayStandby starts the timer.
            RePlayPreReadTimer.Elapsed += RePlayPreReadTimer_Elapsed;
        }
        /// <summary>
        /// 再生準備
        /// </summary>
        /// <param name="startSamplePos">REPLAY開始サンプル位置</param>
        /// <param name="endSamplePos">REPLAY終了サンプル位置</param>
        public async Task ReplayStandby(ulong startSamplePos, ulong endSamplePos, string folderPath, string fileNameHeader, int datasize, int totalFileNum)
        {
            reStartPos = startSamplePos;
            reEndPos = endSamplePos;
            // The sample count is end minus start: start 100 and end 400 give 300 samples to
            // deliver.
            ReTotalReaDSampleCnt = (long)(endSamplePos - startSamplePos);
            FolderPath = folderPath;
            FileNameHeader = fileNameHeader;
            this.datasize = datasize;
            this.totalFileNum = (ulong)totalFileNum;
            await dispatcher.RunTaskAsync(async () =>
            {
                sw.Restart();
                // File 1 is opened only to measure its size, and that size is then used as the
                // size of every file in the series.
                await ReFile.OpenRecordedDataFile(FolderPath, FileNameHeader + 1.ToString() + ".bin");
                Filesize = await ReFile.GetFileSize();

                // REPLAY開始サンプル位置がどのファイルサンプル位置に相当するか、ファイルを算出
                var RecFileSamples = (int)Filesize / datasize;
                // Example: a Filesize of 1000 with a datasize of 10 gives 100 samples per file, so
                // start sample 250 falls in file 250/100+1 = 3, at sample 50 of that file.
                ReRecDataFileIndex = startSamplePos / (ulong)RecFileSamples + 1;

                // REPLAY開始サンプル位置がファイルの何サンプル目に相当するか
                ulong samplePosInFile = startSamplePos % (ulong)RecFileSamples;

                // REPLAY用バッファにFIFOイメージで記録データを読み込む
                uint readBytes = 0;
                uint readSample;

                await ReFile.OpenRecordedDataFile(FolderPath, FileNameHeader + ReRecDataFileIndex.ToString() + ".bin");

                // The preload is capped at Constant.YTChartHztPoint samples, or the whole range if
                // that is shorter.
                if (reEndPos - reStartPos > (ulong)Constant.YTChartHztPoint)
                {
                    readSample = (uint)Constant.YTChartHztPoint;
                }
                else
                {
                    readSample = (uint)(reEndPos - reStartPos);
                }

                // If the current file holds more samples after the offset than the preload needs,
                // one read is enough. Otherwise the rest of this file is read and the shortfall
                // comes from the start of the next file.
                if ((RecFileSamples - (long)samplePosInFile) > readSample)
                {
                    readBytes = await ReFile.ReadBinData(ReReadBuf, readSample * (uint)datasize, (uint)samplePosInFile * (uint)datasize);

                    // RePos ends just past the data read, so the timer continues from there.
                    RePos = samplePosInFile * (uint)datasize + readBytes;
                    ReReadSampleCnt = readBytes / (uint)datasize;
                    Array.Copy(ReReadBuf, ReRecordDataBuffer, readBytes);
                }
                else
                {
                    // Recording記録ファイルの容量が1byte足りない場合のエラー発生への応急処置
                    readBytes = await ReFile.ReadBinData(ReReadBuf, (uint)(RecFileSamples - (long)samplePosInFile) * (uint)datasize, (uint)samplePosInFile * (uint)datasize);

                    RePos = samplePosInFile * (uint)datasize + readBytes;
                    ReReadSampleCnt = readBytes / (uint)datasize;
                    Array.Copy(ReReadBuf, ReRecordDataBuffer, readBytes);

                    // ReplayバッファにFIFOイメージでさらに読み込む
                    ReRecDataFileIndex++;
                    await ReFile.OpenRecordedDataFile(FolderPath, FileNameHeader + ReRecDataFileIndex.ToString() + ".bin");


                    // Recording記録ファイルの容量が1byte足りない場合のエラー発生への応急処置
                    uint firstBytes = readBytes;
                    RePos = 0;
                    // Requests only the samples still missing from the preload, starting at offset
                    // 0 of the new file.
                    readBytes = await ReFile.ReadBinData(ReReadBuf, (readSample - (uint)ReReadSampleCnt) * (uint)datasize, (uint)RePos);

                    // Appended right after the bytes from the first file, so the ring holds one
                    // continuous sample stream.
                    Array.Copy(ReReadBuf, 0, ReRecordDataBuffer, (int)firstBytes, readBytes);
                    RePos += readBytes;

                    ReReadSampleCnt += readBytes / (uint)datasize;
                    // readBytes becomes the total across both files, so the write index set below
                    // covers both parts.
                    readBytes += firstBytes;
                }
                // The write position becomes the total bytes preloaded.
                ReRecDataIndex = (int)readBytes;
                ReRecordReadSize = readBytes;
                ReRecReadIndex = 0;
                ReRecReadCntInFile = (long)RePos;
                replayTime = 0;

                // The timer is needed only if the preload did not already cover the whole range.
                if (ReTotalReaDSampleCnt != ReReadSampleCnt)
                {
                    RePlayPreReadTimer.Start();
                }

            });
        }
        private async void RePlayPreReadTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps ticks from overlapping while the async read awaits, because the
            // handler hands control back to the timer at its first await.
            this.RePlayPreReadTimer.Stop();
            // et is the number of milliseconds since the previous tick, and replayTime accumulates
            // it.
            var et = this.sw.ElapsedMilliseconds - this.RePt;
            replayTime += et;
            this.RePt = sw.ElapsedMilliseconds;
            await ReplayRecordDataPreRead(et);
            this.RePlayPreReadTimer.Start();
        }
        private async Task ReplayRecordDataPreRead(long et)
        {
            // Converts elapsed time to bytes as floor(et × Constant.ReplayReadCount / 1000) whole
            // samples times datasize; for example, et = 150 gives floor(0.15 × ReplayReadCount)
            // samples.
            int reRecReadSize = (int)Math.Floor((double)et * Constant.ReplayReadCount / 1000) * datasize;

            // 読み込みサンプル数
            if ((ReTotalReaDSampleCnt - ReReadSampleCnt) * datasize < reRecReadSize)
            {
                reRecReadSize = (int)(ReTotalReaDSampleCnt - ReReadSampleCnt) * datasize;
            }
            if (reRecReadSize > ReReadBuf.Length)
            {
                reRecReadSize = ReReadBuf.Length;
            }

            if (reRecReadSize > 0)
            {
                bool fileEnd = false;
                // 該当記録ファイルが完了するかどうかを確認し、READ実施
                if ((ulong)(ReRecReadCntInFile + reRecReadSize) >= Filesize)
                {
                    reRecReadSize = (int)((long)Filesize - ReRecReadCntInFile);
                    fileEnd = true;
                }

                // 規定数以上のサイズを読みだし指示の場合
                if (reRecReadSize > 0)
                {
                    var readCntTmp = await ReFile.ReadBinData(ReReadBuf, (uint)reRecReadSize, (uint)RePos);

                    RePos += readCntTmp;
                    ReRecReadCntInFile = (long)RePos;
                    // Counts the samples delivered to the ring; a trailing partial sample is not
                    // counted.
                    ReReadSampleCnt += (long)readCntTmp / datasize;

                    lock (ReRecordDataBufferlock)
                    {
                        // バッファにコピー
                        if (ReRecDataIndex + readCntTmp < ReRecordDataBuffer.Length)
                        {
                            Array.Copy(ReReadBuf, 0, ReRecordDataBuffer, ReRecDataIndex, readCntTmp);
                            ReRecDataIndex += (int)readCntTmp;
                        }
                        else
                        {
                            // バッファオーバーに対応
                            Array.Copy(ReReadBuf, 0, ReRecordDataBuffer, ReRecDataIndex,
                                ReRecordDataBuffer.Length - ReRecDataIndex);
                            // Wrap example: with ring length L, a write index of L−30 and 100
                            // bytes read, 30 bytes go to the tail and 70 to the start, and the
                            // write index becomes 70.
                            Array.Copy(ReReadBuf, ReRecordDataBuffer.Length - ReRecDataIndex,
                                ReRecordDataBuffer, 0,
                                ReRecDataIndex + readCntTmp - ReRecordDataBuffer.Length);
                            ReRecDataIndex = (int)(ReRecDataIndex + readCntTmp - ReRecordDataBuffer.Length);
                        }
                    }
                    ReRecordReadSize += readCntTmp;

                    // REPLAY再生してて、記録文最後を指し示していたらタイマー停止指示
                    if (ReTotalReaDSampleCnt <= ReReadSampleCnt)
                    {
                        RePlayPreReadTimer.Stop();
                    }
                }

                if (fileEnd)
                {
                    // After the last file in the series there is nothing more to open, so the file
                    // positions are left as they are.
                    if (totalFileNum == ReRecDataFileIndex)
                    {
                        return;
                    }
                    // Recording記録ファイルが完了してしまう場合
                    ReRecDataFileIndex += 1;
                    fileEnd = false;
                    await ReFile.OpenRecordedDataFile(FolderPath, FileNameHeader + ReRecDataFileIndex.ToString() + ".bin");
                    this.RePos = 0;
                    this.ReRecReadCntInFile = 0;
                }

            }
        }
        /// <summary>
        /// Copies up to cnt samples from the ring into buffer at startIndex and advances the read
        /// index. It returns the number of whole samples copied, which is fewer than cnt when the
        /// writer has not yet supplied enough.
        /// </summary>
        public int ReplayRecordDataRead(byte[] buffer, int startIndex, int cnt)
        {
            int totalBytes = cnt * datasize;

            int readBytes = totalBytes;
            lock (ReRecordDataBufferlock)
            {
                // When the reader is at or behind the writer, the readable bytes are the
                // contiguous span up to the write index.
                if (ReRecDataIndex >= ReRecReadIndex)
                {
                    if ((readBytes + ReRecReadIndex) > ReRecDataIndex)
                    {
                        // ReplayFIFO入力側より出力側が進んだ場合
                        readBytes = ReRecDataIndex - ReRecReadIndex;
                        // Rounded down to whole samples so that the read index stays on a sample
                        // boundary.
                        readBytes = (int)(readBytes / datasize) * datasize;
                    }

                    // ReplayFIFOの塊を出力
                    Array.Copy(ReRecordDataBuffer, ReRecReadIndex, buffer, startIndex, readBytes);
                }
                else
                {
                    // ReplayバッファをオーバーしたらReplayバッファを押す最後から
                    if (ReRecReadIndex + totalBytes <= ReRecordDataBuffer.Length)
                    {
                        // オーバーしない
                        Array.Copy(ReRecordDataBuffer, ReRecReadIndex, buffer, startIndex, readBytes);
                    }
                    else
                    {
                        // オーバーする
                        readBytes = ReRecordDataBuffer.Length - ReRecReadIndex;
                        Array.Copy(ReRecordDataBuffer, ReRecReadIndex, buffer, startIndex, readBytes);
                        int Cnt;
                        // After the ring's tail is copied, the rest comes from the start of the
                        // ring, limited by the write index.
                        if ((totalBytes - readBytes) <= ReRecDataIndex)
                        {
                            Cnt = totalBytes - readBytes;
                        }
                        else
                        {
                            Cnt = ReRecDataIndex;
                            int subVal = readBytes % datasize;
                            int jisuu = ReRecDataIndex / datasize;

                            // Example with a datasize of 10: a 25-byte tail gives subVal 5, and a
                            // write index of 42 gives jisuu 4. So Cnt = 5 + 30 = 35, and 60 bytes
                            // (6 samples) are returned, which completes the split sample and stops
                            // at a sample boundary below 42.
                            Cnt = datasize - subVal + (jisuu - 1) * datasize;
                            // If the write index is less than one sample (jisuu 0), Cnt goes
                            // negative, so the partial sample from the tail is dropped instead;
                            // for example, 25 bytes become 20.
                            if (Cnt < 0)
                            {
                                readBytes -= subVal;
                                Cnt = 0;
                            }
                        }
                        Array.Copy(ReRecordDataBuffer, 0, buffer, startIndex + readBytes, Cnt);
                        readBytes += Cnt;
                    }

                }
                // Once the read index passes the end of the ring, it wraps back into range.
                ReRecReadIndex += readBytes;
                if (ReRecReadIndex >= ReRecordDataBuffer.Length)
                {
                    // バッファ循環リセットされてたのでリセット
                    ReRecReadIndex -= ReRecordDataBuffer.Length;
                }
            }
            // Integer division, so only whole samples are reported.
            return readBytes / datasize;

        }

    } // REPLAY
}
