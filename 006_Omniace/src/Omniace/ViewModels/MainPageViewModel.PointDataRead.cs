/*
 * Reads a window of recorded samples from numbered binary files into a buffer and reports how many
 * samples it got. FinalReadPointData first fixes the file size, taken either from the file itself
 * or from a byte count the view model supplies while writing continues. It then maps startPos to a
 * file number and byte offset, and reads across consecutive files when the recording is not pinned
 * to one block. The outcome is left in ReadStatus, RetReadLength and StartPoint on the same
 * instance it returns, and errors are reported there rather than thrown. The rest are small
 * EventArgs types that each carry one or two values for view-model events.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using Prism.Windows.Mvvm;
using System.Collections.Concurrent;


using MathNet.Numerics.IntegralTransforms;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double.Solvers;
using MathNet.Numerics.Statistics;
using Windows.UI.Text;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Omniace.Models;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic;
using System.Net.NetworkInformation;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Printing;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Popups;
using Windows.Foundation;
using static Microsoft.VisualBasic.FileSystem;
using System.Data.SqlTypes;
using Windows.Storage.Streams;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Windows.UI.Core;
using Windows.UI;
using System.Net.Sockets;
using Windows.Foundation.Diagnostics;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.UI.Xaml.Media.Imaging;
using Windows.System.Threading;
using Windows.Devices.Power;
using Windows.Graphics.Display;
using Windows.Devices.Portable;
using System.Threading.Tasks.Dataflow;
using System.IO.Compression;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        public partial class RecDataPointRead
        {
            /// <summary>
            /// Progress states of a read. FinalReadPointData only ever sets Error or Finished, so
            /// callers must inspect this on the returned instance to tell a failure from a result.
            /// </summary>
            public enum StatusEnum
            {
                Waitng,
                Start,
                Reading,
                Finished,
                Error,
            } // ここまで

            public enum DataTypeEnum
            {
                Normar,
                PP
            } // ここまで

            /// <summary>
            /// Runs the whole read on a worker thread and returns this same object. Every failure
            /// path sets Error and RetReadLength to 0 and leaves the lambda early. When
            /// fileSizeUpdate is false, the first file is not opened here and the FileSize from an
            /// earlier call is reused.
            /// </summary>
            public async Task<RecDataPointRead> FinalReadPointData(MainPageViewModel mpvm, bool fileSizeUpdate)
            {
                // Copied before Task.Run so the worker sees one snapshot even if the view model
                // changes the value mid-read. A negative value means the size is asked from the
                // file instead.
                long wroteFileSize = mpvm.wroteFileSize;

                await Task.Run(async () =>
                {
                    ulong processReadLength = 0;
                    // Samples after plus before the start; this becomes the count to read, but
                    // only when ReadLengthPlus is positive.
                    totalReadSampleCount = ReadLengthPlus + ReadLengthMinus;

                    // A positive MemoryBlockNo pins the read to that single block file. Zero or
                    // below means the recording spans files numbered from 1, and startPos counts
                    // across all of them.
                    if (0 < MemoryBlockNo)
                    {
                        bool openflg = false;
                        string readFileName = FileHeader + Convert.ToString(MemoryBlockNo) + ".bin";
                        if (fileSizeUpdate == true)
                        {
                            try
                            {
                                openflg = await recFile.OpenRecordedDataFile(RecordDirectly, readFileName);
                            }
                            catch (Exception)
                            {
                                ReadStatus = StatusEnum.Error;
                                RetReadLength = 0;
                                return;
                            }
                            if (!openflg)
                            {
                                ReadStatus = StatusEnum.Error;
                                RetReadLength = 0;
                                return;
                            }
                            // 再生中に書き込みが行われていた場合 wroteFileSizeに0以上の値が入る
                            if (wroteFileSize < 0)
                            {
                                this.FileSize = await recFile.GetFileSize();
                            }
                            else
                            {
                                this.FileSize = (ulong)wroteFileSize;
                            }
                        }

                        //ファイルサイズが取れない場合、読み取りエラー
                        FileNum = MemoryBlockNo;
                        // FileSize is unsigned, so this only catches zero; it also keeps the
                        // modulo and division below from dividing by zero.
                        if (this.FileSize <= 0)
                        {
                            ReadStatus = StatusEnum.Error;
                            RetReadLength = 0;
                            return;
                        }

                        //始まりの位置の計算
                        startPointFileNum = MemoryBlockNo;
                        // Within a fixed block the start wraps into the block: startPos 600,
                        // DataSize 4 and FileSize 1000 give 2400 % 1000 = byte 400.
                        startPointFilePoint = (ulong)((long)this.startPos * DataSize) % this.FileSize;
                        if (startPointFilePoint > FileSize)
                        {
                            ReadStatus = StatusEnum.Error;
                            RetReadLength = 0;
                            return;
                        }
                    }
                    else
                    {
                        bool openflg = false;
                        string readFileName;

                        if (fileSizeUpdate == true)
                        {
                            openflg = false;
                            // The size of file 1 is used as the length of every file when startPos
                            // is mapped to a file number and offset below.
                            readFileName = FileHeader + @"1.bin";
                            try
                            {
                                openflg = await recFile.OpenRecordedDataFile(RecordDirectly, readFileName);
                            }
                            catch (Exception)
                            {
                                ReadStatus = StatusEnum.Error;
                                RetReadLength = 0;
                                return;
                            }
                            if (!openflg)
                            {
                                ReadStatus = StatusEnum.Error;
                                RetReadLength = 0;
                                return;
                            }
                            // 再生中に書き込みが行われていた場合 wroteFileSizeに0以上の値が入る
                            if (wroteFileSize < 0)
                            {
                                this.FileSize = await recFile.GetFileSize();
                            }
                            else
                            {
                                this.FileSize = (ulong)wroteFileSize;
                            }
                        }

                        //ファイルサイズが取れない場合、読み取りエラー
                        if (this.FileSize <= 0)
                        {
                            ReadStatus = StatusEnum.Error;
                            RetReadLength = 0;
                            return;
                        }

                        //始まりの位置の計算
                        startPointFileNum = (int)(Math.Floor((double)this.startPos * DataSize / this.FileSize)) + 1;
                        // Example: startPos 600, DataSize 4 and FileSize 1000 give floor(2400 /
                        // 1000) + 1 = file 3 at byte 400. A file number past the existing FileNum
                        // fails the read.
                        if (startPointFileNum > FileNum)
                        {
                            ReadStatus = StatusEnum.Error;
                            RetReadLength = 0;
                            return;
                        }
                        startPointFilePoint = (ulong)((long)this.startPos * DataSize) % this.FileSize;
                        if (startPointFilePoint > FileSize)
                        {
                            ReadStatus = StatusEnum.Error;
                            RetReadLength = 0;
                            return;
                        }
                    }

                    // 読み込むデータが1以上あれば
                    if (0 < ReadLengthPlus)
                    {
                        //未来のデータからサンプル数を計算
                        futurePoint = startPos + totalReadSampleCount;

                        //未来をもとに始まりの位置を計算
                        startPointFilePoint = (ulong)((long)this.startPos * DataSize) % this.FileSize;

                        //読み込むデータのサイズをサンプル数計算
                        ulong readDataSize = futurePoint - startPos;

                        //読み込むデータの長さを格納（実際に読み込んだ長さをここから引いていく）
                        ulong totalReadSize = readDataSize * (ulong)DataSize;

                        // Rebuilt on each pass because startPointFileNum advances when a read runs
                        // off the end of a file.
                        string readFileName;
                        bool openflg;

                        // Each pass reads from one file. The loop only repeats after a read that
                        // reached the end of a non-final file in multi-file mode, moving to offset
                        // 0 of the next file with totalReadSize reduced by the bytes obtained.
                        while (0 < totalReadSize)
                        {
                            readFileName = FileHeader + Convert.ToString(startPointFileNum) + ".bin";

                            openflg = false;
                            // Reopens only when the wanted directory or name differs from what
                            // recFile already has open, so the file opened earlier for its size is
                            // reused without another open.
                            if (recFile.ReadDirectry != RecordDirectly || recFile.ReadFileName != readFileName)
                            {
                                try
                                {
                                    openflg = await recFile.OpenRecordedDataFile(RecordDirectly, readFileName);
                                }
                                catch (Exception)
                                {
                                    ReadStatus = StatusEnum.Error;
                                    RetReadLength = 0;
                                    return;
                                }
                                if (!openflg)
                                {
                                    ReadStatus = StatusEnum.Error;
                                    RetReadLength = 0;
                                    return;
                                }
                            }

                            // 複数ファイルの読み込みをせずともいい状況の場合
                            if (FileNum == startPointFileNum)
                            {
                                // FileNum is the last file, so the read is clipped at its end and
                                // the loop stops. A window reaching past the recorded data
                                // therefore returns fewer samples than requested.
                                ulong fileRead = 0;

                                // ファイルサイズを越えて読み込まない場合
                                if (startPointFilePoint + totalReadSize <= FileSize)
                                {
                                    // Passes the byte count, the offset in the file, and the byte
                                    // offset into ReadData derived from samples already stored, so
                                    // successive files fill the buffer end to end. The result is
                                    // treated as bytes read.
                                    fileRead = await recFile.ReadBinData(this.ReadData, (uint)totalReadSize, (uint)startPointFilePoint, (uint)processReadLength * (uint)DataSize);
                                }
                                else
                                {
                                    fileRead = await recFile.ReadBinData(this.ReadData, (uint)(FileSize - startPointFilePoint), (uint)startPointFilePoint, (uint)processReadLength * (uint)DataSize);
                                }
                                // Bytes are converted back to whole samples; a partial sample at
                                // the end is not counted.
                                processReadLength += fileRead / (ulong)DataSize;
                            }
                            else
                            {
                                ulong fileRead = 0;
                                if (startPointFilePoint + totalReadSize > FileSize)
                                {
                                    // Example: start byte 400, FileSize 1000 and 2000 bytes wanted
                                    // read 600 bytes here, then continue in the next file at byte
                                    // 0 with 1400 bytes left.
                                    fileRead = await recFile.ReadBinData(this.ReadData, (uint)(FileSize - startPointFilePoint), (uint)startPointFilePoint, (uint)processReadLength * (uint)DataSize);
                                    processReadLength += fileRead / (ulong)DataSize;
                                    startPointFilePoint = 0;
                                    startPointFileNum = startPointFileNum + 1;
                                    totalReadSize -= fileRead;

                                    // With a fixed block there is no next file, so control falls
                                    // through to break after this clipped read.
                                    if (MemoryBlockNo <= 0)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // The whole remainder fits inside this non-final file, so one
                                    // read finishes the request.
                                    fileRead = await recFile.ReadBinData(this.ReadData, (uint)totalReadSize, (uint)startPointFilePoint, (uint)processReadLength * (uint)DataSize);
                                    processReadLength += fileRead / (ulong)DataSize;
                                }
                            }

                            break;
                        }
                    }
                    else
                    {
                        // Nothing is requested after the start, so no file is read, zero samples
                        // are reported, and the status still becomes Finished.
                        futurePoint = startPos;
                        processReadLength = 0;
                    }

                    // Reported in samples, not bytes, and counts only what ReadBinData actually
                    // returned.
                    RetReadLength = (long)processReadLength;

                    // 最後に到達したスタートポイントを更新する
                    StartPoint = startPos;
                    // 読み込み状態を完了にする
                    ReadStatus = StatusEnum.Finished;
                });

                // Hands back this instance, whose fields hold the results set by the worker above.
                return await Task.Run(() => { return this; });
            } // ここまで
        }

        /// <summary>
        /// 初期化終了イベント
        /// </summary>
        public class RA3100FinishedInitializationEventArgs : EventArgs
        {
            /// <summary>
            /// Carries the RA3100Structure handed over when initialization finishes; the property
            /// is fixed at construction.
            /// </summary>
            public RA3100FinishedInitializationEventArgs(RA3100Structure rA3100) { RA3100 = rA3100; }
            public RA3100Structure RA3100 { get; }
        } // ここまで
        /// <summary>
        /// OKCancelボタン
        /// </summary>
        public class DialogBoxOkCancelBtnClickEventArgs : EventArgs
        {
            /// <summary>
            /// Holds which choice was made in the OK/Cancel dialog.
            /// </summary>
            public OkCancel OKCancel { get; }
            public DialogBoxOkCancelBtnClickEventArgs(OkCancel okCancel) { OKCancel = okCancel; }
        } // ここまで
        /// <summary>
        /// 記録データ更新
        /// </summary>
        public class KirokuDataUpdatedEventArgs : EventArgs
        {
            /// <summary>
            /// Passed with a record-data update; the flag is fixed at construction.
            /// </summary>
            public bool KirokuEnd { get; }
            public KirokuDataUpdatedEventArgs(bool kirokuEnd) { KirokuEnd = kirokuEnd; }
        } // ここまで
        /// <summary>
        /// 印刷申請
        /// </summary>
        public class RequestPrintAnnotationEventArgs : EventArgs
        {
            /// <summary>
            /// Holds the annotation type that the print request is for.
            /// </summary>
            public PrintAnotationType Type { get; }
            public RequestPrintAnnotationEventArgs(PrintAnotationType type) { Type = type; }
        } // ここまで
        /// <summary>
        /// YT移動ポイント
        /// </summary>
        public class YTMoveToPointEventArgs : EventArgs
        {
            public long Point { get; }
            /// <summary>
            /// The only settable member; Point is fixed when the instance is created.
            /// </summary>
            public bool ThumbnailUpdateDisable { get; set; }
            public YTMoveToPointEventArgs(long point) { Point = point; }
        } // ここまで
        /// <summary>
        /// フッサムネイル移動オーバー
        /// </summary>
        public class FooterThumbnailLimitOverMoveEventArgs : EventArgs
        {
            /// <summary>
            /// Carries the amount of movement beyond the footer thumbnail limit as a signed value.
            /// </summary>
            public long Movement { get; }
            public FooterThumbnailLimitOverMoveEventArgs(long movement) { Movement = movement; }
        } // ここまで
        /// <summary>
        /// MemoryViewのブロックNoが変わったときの処理
        /// </summary>
        public class MemoryViewBlockNoChangedArgs : EventArgs
        {
            /// <summary>
            /// A public field rather than a property, filled from the constructor argument.
            /// </summary>
            public bool replayView;
            public MemoryViewBlockNoChangedArgs(bool replay)
            {
                this.replayView = replay;
            }
        } // ここまで
    } // クラスここまで
}
