/*
 * Runs one pass of pre-reading recorded SSD data each time a timer ticks, filling
 * SSDRecordDataBuffer under ssdRecordDataBufferlock for EMG use. Each pass reads the device status
 * and then takes one of two paths. With a sampling time value of 12 or below, it appends the next
 * chunk of the open S<n>.bin file to a ring buffer; above 12, it reloads a fixed-size window that
 * ends at the newest 100-record boundary. Position state lives in shared fields such as ssdPos,
 * ssdRecDataFileIndex, ssdRecDataIndex and SSDRecordReadSize, which persist between ticks. The
 * timer is stopped for each pass and restarted afterwards unless ReqSsdPreReadStop was set, in
 * which case pre-reading halts.
 */
using Prism.Windows.Mvvm;
using System;
using System.Linq;
using Omniace.Models;
using Prism.Windows.Navigation;
using Prism.Commands;
using System.Net.Sockets;


using Windows.UI.Core;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml;
using System.Linq.Expressions;
using Windows.Storage.Pickers;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.UI;
using Windows.Foundation;
using Windows.UI.Popups;
using Microsoft.Toolkit.Uwp.UI.Controls;


namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// This is an async void tick handler that awaits file I/O, so a tick can arrive mid-pass;
        /// two flags and stopping the timer keep passes from overlapping.
        /// </summary>
        private async void SSDRecordDataPreReadTimer_Tick(object sender, object e)
        {
            // _Doing is true only while a pass is in its body, and a tick arriving then returns
            // without touching _Stop.
            if (SSDRecordDataPreReadTimer_Doing == true)
            {
                return;
            }

            SSDRecordDataPreReadTimer_Doing = true;

            try
            {
                // _Stop stays true after a pass that honoured a stop request, so every later tick
                // exits here while it stays true.
                if (SSDRecordDataPreReadTimer_Stop == true)
                {
                    return;
                }

                SSDRecordDataPreReadTimer_Stop = true;

                // Stopping the timer keeps ticks from queuing during the awaits below; the inner
                // finally restarts it.
                SSDRecordDataPreReadTimer.Stop();

                RA3100Status recStatus = MainControl.RA3100.RA3100Status;
                SSDRecordStatus recSSDStatus = MainControl.RA3100.RA3100Status.SSDRecordStatus;
                SSDRecordParameter recSSDParam = MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;

                int maxFileNum = 0;
                ulong maxFileSize = 0;

                try
                {
                    SsdPreReadStatus = RecodDataPreReadStatus.Reading;

                    // When not recording, the file count is the final total and the size is that
                    // of the file ssdFile has open; while recording, both come from the live
                    // status.
                    if (recStatus.RecordStatus != RA3100Status.Status.Record)
                    {
                        maxFileNum = recSSDStatus.RecordFileTotalNum;
                        maxFileSize = await ssdFile.GetFileSize();
                    }
                    else
                    {
                        maxFileNum = recSSDStatus.RecordFileNum;
                        maxFileSize = (ulong)recSSDStatus.RecordWriteSize;
                    }

                    // Monitoring with nothing written means there is nothing to read;
                    // SsdPreReadFinishFlg is set, and the finally still restarts the timer.
                    if ((recStatus.RecordStatus == RA3100Status.Status.Monitoring) && (maxFileSize == 0))
                    {
                        SsdPreReadFinishFlg = true;
                        return;
                    }

                    if (recSSDParam.RecordActive == 1)     //SSDにレコードしている時はプリリードを実行
                    {
                        // Values of 12 or below take the incremental path, which follows the file
                        // being written; larger values take the window path further down.
                        if ((int)recSSDParam.SamplingTime.Value <= 12)
                        {
                            bool FileEndflg = false;

                            if ((recSSDParam.RecordActive == 1) && (maxFileSize > 0))
                            {
                                ulong fileSize = 0;

                                // When reading the newest file, the chunk is what lies between
                                // ssdPos and maxFileSize, clamped to the buffer length.
                                if (maxFileNum == ssdRecDataFileIndex)
                                {
                                    fileSize = maxFileSize - ssdPos;
                                    if (fileSize > (ulong)ssdReadBuf.Length)
                                    {
                                        fileSize = (ulong)ssdReadBuf.Length;
                                    }

                                    // Once the last file is fully read and recording has ended,
                                    // pre-reading is marked finished.
                                    if ((maxFileNum == recSSDStatus.RecordFileTotalNum) && (maxFileSize <= ssdPos) && (recStatus.RecordStatus != RA3100Status.Status.Record))
                                    {
                                        SsdPreReadFinishFlg = true;
                                        return;
                                    }
                                }
                                else if (maxFileNum > ssdRecDataFileIndex)
                                {
                                    // Here ssdRecDataFileIndex is behind maxFileNum, so the open
                                    // file is complete and its own size is used; if its rest fits
                                    // in the buffer, FileEndflg marks that this read reaches its
                                    // end.
                                    ulong ssdFileSize = await ssdFile.GetFileSize();
                                    fileSize = ssdFileSize - ssdPos;

                                    if (fileSize > (ulong)ssdReadBuf.Length)
                                    {
                                        fileSize = (ulong)ssdReadBuf.Length;
                                    }
                                    else
                                    {
                                        FileEndflg = true;
                                    }
                                }
                                else
                                {
                                    // Here the index is ahead of maxFileNum; fileSize stays 0, so
                                    // nothing is read this tick.
                                    await ssdFile.GetFileSize();

                                    if (fileSize > (ulong)ssdReadBuf.Length)
                                    {
                                        fileSize = (ulong)ssdReadBuf.Length;
                                    }
                                }

                                if (fileSize > 0)
                                {
                                    // ReadBinData returns the byte count actually read, and that
                                    // count, not fileSize, advances ssdPos and the ring index.
                                    uint readBufSize = await ssdFile.ReadBinData(ssdReadBuf, (uint)fileSize, (uint)ssdPos);

                                    ssdPos += readBufSize;

                                    //EMG用に保存
                                    lock (ssdRecordDataBufferlock)
                                    {
                                        // SSDRecordDataBuffer is used as a ring: a chunk that
                                        // reaches or passes the end is split, its head filling the
                                        // tail and the rest wrapping to index 0. Example: length
                                        // 1000, index 900, 150 bytes read: 100 bytes go to
                                        // 900..999, 50 go to 0..49, and the index becomes 50. A
                                        // chunk that ends exactly at the end leaves the index at
                                        // 0.
                                        if ((ssdRecDataIndex + readBufSize) < SSDRecordDataBuffer.Length)
                                        {
                                            Array.Copy(ssdReadBuf, 0, SSDRecordDataBuffer, ssdRecDataIndex, readBufSize);
                                            ssdRecDataIndex += (int)readBufSize;
                                        }
                                        else
                                        {
                                            Array.Copy(ssdReadBuf, 0, SSDRecordDataBuffer, ssdRecDataIndex, SSDRecordDataBuffer.Length - ssdRecDataIndex);
                                            Array.Copy(ssdReadBuf, SSDRecordDataBuffer.Length - ssdRecDataIndex, SSDRecordDataBuffer, 0, ssdRecDataIndex + readBufSize - SSDRecordDataBuffer.Length);

                                            ssdRecDataIndex = (int)(ssdRecDataIndex + readBufSize - SSDRecordDataBuffer.Length);
                                        }
                                    }

                                    // SSDRecordReadSize is a running total of bytes read across
                                    // all files.
                                    SSDRecordReadSize += readBufSize;
                                }
                            }

                            // After the tail of a finished file has been read, the next S<n>.bin
                            // in the Storage folder is opened and reading restarts at offset 0.
                            if (FileEndflg)
                            {
                                ssdRecDataFileIndex++;

                                FileEndflg = false;
                                await ssdFile.OpenRecordedDataFile(recStatus.RecordFolderName + @"\Storage", @"S" + ssdRecDataFileIndex.ToString() + ".bin");
                                ssdPos = 0;
                            }
                        }
                        else
                        {
                            //ssdPreReadFileSize  ※1ファイルのデータサイズ
                            if (maxFileNum != 1)
                            {
                                // The size of S1.bin is taken as the size of every full file and
                                // cached in ssdPreReadFileSize, which is fetched again only while
                                // it is not above 0.
                                if (ssdPreReadFileSize <= 0)
                                {
                                    await ssdFile.OpenRecordedDataFile(recStatus.RecordFolderName + @"\Storage", "S1.bin");

                                    ssdPreReadFileSize = await ssdFile.GetFileSize();
                                }
                            }

                            //指定時間データのイメージを表示する
                            ulong readDividPoint = 0;
                            ulong readPoint = 0;
                            ulong readFilePoint = 0;
                            // With one file, the total equals the current file size; with more,
                            // every file before the last is counted at the cached full-file size.
                            if (maxFileNum == 1)
                            {
                                readFilePoint = maxFileSize;
                                readPoint = readFilePoint;
                            }
                            else
                            {
                                readFilePoint = ssdPreReadFileSize;

                                readDividPoint = readFilePoint / (ulong)ssdDataSize;
                                readPoint = readFilePoint * (ulong)(maxFileNum - 1) + maxFileSize;
                            }

                            ulong lastDividPoint = maxFileSize / (ulong)ssdDataSize;
                            ulong readFileDividPoint = readDividPoint * (ulong)(maxFileNum - 1);
                            // The total record count is rounded down to a multiple of 100, kept no
                            // lower than the records in the complete files, and then made relative
                            // to the last file. Example: ssdDataSize 10, full file 5000 bytes (500
                            // records), 3 files, last file 1234 bytes: lastDividPoint is 123 and
                            // readFileDividPoint is 1000, so the total of 1123 rounds to 1100,
                            // readLastDividPoint is 100 and readLastPoint is 1000 bytes.
                            ulong readLastDividPoint = Math.Max((readFileDividPoint + lastDividPoint) / 100 * 100, readFileDividPoint) - readFileDividPoint;

                            ulong readLastPoint = readLastDividPoint * (ulong)ssdDataSize;

                            uint readLen = 0;
                            // The window is YTChartHztPoint times 100 records of ssdDataSize
                            // bytes. If fewer bytes than that exist in total, readLastPoint bytes
                            // are read from the start of S1.bin.
                            if (readPoint < (ulong)(Constant.YTChartHztPoint * ssdDataSize * 100))
                            {
                                ulong ssdFileSize = 0;
                                int readFileNum = 0;
                                ulong readFilepos = 0;

                                ssdFileSize = readLastPoint;
                                readFileNum = 1;
                                readFilepos = 0;

                                if (ssdFile.ReadFileName != @"S1.bin")
                                {
                                    await ssdFile.OpenRecordedDataFile(recStatus.RecordFolderName + @"\Storage", "S1.bin");
                                }

                                readLen = await ssdFile.ReadBinData(ssdReadBuf, (uint)ssdFileSize, (uint)readFilepos);
                            }
                            else
                            {
                                ulong ssdFileSize = 0;
                                int readFileNum = 0;
                                ulong readFilepos = 0;

                                ssdFileSize = (ulong)(Constant.YTChartHztPoint * ssdDataSize * 100);

                                //1回目のリード(次のファイルから超えた分を除いた場合)
                                if (readLastPoint >= (ulong)(Constant.YTChartHztPoint * ssdDataSize * 100))
                                {
                                    // The window fits inside the newest file, so it is read in one
                                    // request that ends at readLastPoint.
                                    readFileNum = maxFileNum;
                                    readFilepos = readLastPoint - ssdFileSize;

                                    if (ssdFile.ReadFileName != @"S" + readFileNum.ToString() + ".bin")
                                    {
                                        await ssdFile.OpenRecordedDataFile(recStatus.RecordFolderName + @"\Storage", @"S" + readFileNum.ToString() + ".bin");
                                    }

                                    readLen = await ssdFile.ReadBinData(ssdReadBuf, (uint)ssdFileSize, (uint)readFilepos);
                                }

                                //1回目のリード(次のファイルから超えた分と、前のファイルから必要なファイルサイズを満たさない場合)
                                else
                                {
                                    // The window straddles two files. Its head comes from the end
                                    // of the previous file through ssdFile2, which keeps the
                                    // ssdFile handle on the newest file. readFilepos is counted back
                                    // from the end of the previous file, taken as readFilePoint long.
                                    readFileNum = maxFileNum - 1;
                                    readFilepos = readFilePoint - (ssdFileSize - readLastPoint);

                                    if (ssdFile2.ReadFileName != @"S" + readFileNum.ToString() + ".bin")
                                    {
                                        await ssdFile2.OpenRecordedDataFile(recStatus.RecordFolderName + @"\Storage", @"S" + readFileNum.ToString() + ".bin");
                                    }

                                    readLen = await ssdFile2.ReadBinData(ssdReadBuf, (uint)ssdFileSize, (uint)readFilepos);

                                    //２回目のリード
                                    uint readLen2 = 0;
                                    // The remainder comes from the start of the newest file. The
                                    // request shrinks by the bytes already read, readLen is passed
                                    // as the fourth argument, and the two counts are added to give
                                    // the window length.
                                    readFileNum++;
                                    readFilepos = 0;
                                    ssdFileSize = ssdFileSize - readLen;

                                    if (ssdFile.ReadFileName != @"S" + readFileNum.ToString() + ".bin")
                                    {
                                        await ssdFile.OpenRecordedDataFile(recStatus.RecordFolderName + @"\Storage", @"S" + readFileNum.ToString() + ".bin");
                                    }

                                    readLen2 = await ssdFile.ReadBinData(ssdReadBuf, (uint)ssdFileSize, (uint)readFilepos, readLen);

                                    readLen = readLen + readLen2;
                                }
                            }

                            //EMG用に保存
                            lock (ssdRecordDataBufferlock)
                            {
                                // The window replaces the ring contents from index 0 rather than
                                // being appended, and the read index is reset to match.
                                Array.Copy(ssdReadBuf, SSDRecordDataBuffer, (int)readLen);
                            }
                                
                            ssdRecReadIndex = 0;
                            ssdRecDataIndex = Math.Max((int)readLen, 0);

                            // SSDRecordReadSize becomes the absolute byte position of the window
                            // end across all files; in the example above, that is 2 × 5000 + 1000
                            // = 11000.
                            SSDRecordReadSize = (maxFileNum - 1) * (long)readFilePoint + (long)readLastPoint;
                        }
                    }
                }
                finally
                {
                    // Early returns above also pass through here. On a stop request, the timer is
                    // left stopped and _Stop stays true, so later ticks return at once; otherwise,
                    // the timer restarts and the next tick runs another pass.
                    if (ReqSsdPreReadStop)
                    {
                        ReqSsdPreReadStop = false;
                        SsdPreReadStatus = RecodDataPreReadStatus.StopingRead;
                    }
                    else
                    {
                        SSDRecordDataPreReadTimer.Start();
                        SSDRecordDataPreReadTimer_Stop = false;
                        SsdPreReadStatus = RecodDataPreReadStatus.WaitingRead;
                    }
                }
            }
            finally
            {
                // This flag is cleared last, so a new pass can start only after this one has fully
                // unwound, including after an exception.
                SSDRecordDataPreReadTimer_Doing = false;
            }
        }
    }
}
