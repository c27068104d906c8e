/*
 * Starts one background read of recorded data for RecDataPointRead and signals completion through
 * ReadStatus. Request rejects a call while a read is running; otherwise it stores the parameters
 * and queues the work on the thread pool. Monitor data is read only when a record time length
 * exists. RecordedData may be read at an offset rebased on the chart view position, and afterwards
 * the stored comment position count is updated. Memory-recorded data is checked against the memory
 * recorder status, which may reload the file, show messages and save the info file. At the end of
 * the task ReadStatus returns to Waiting under RecData.syncLock.
 */
using Unity;
using Omniace.Modules;
using Omniace.Models;
using Prism.Windows.Mvvm;
using System;
using System.Diagnostics;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using UwpGBM;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Graphics.DirectX;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        public partial class RecDataPointRead
        {
            /// <summary>
            /// Returns false without doing anything while a read is running. Otherwise it returns
            /// true as soon as the work is queued, before any data has been read.
            /// </summary>
            public bool Request(ulong startPoint, ulong readLengthP, string directry, string fileHeader, int fileNum, int dataSize, DataTypeEnum dataType, int memoryBlockNo, bool fileSizeUpdate, long ytChartViewPos, long wroteFileSize)
            {
                if (ReadStatus == StatusEnum.Reading)
                {
                    return false;
                }

                ReadStatus = StatusEnum.Reading;
                // The parameters are copied into fields because the queued task reads them later,
                // and they stay unchanged until the next accepted Request.
                startPos = startPoint;
                ReadLengthPlus = readLengthP;
                RecordDirectly = directry;
                FileHeader = fileHeader;
                FileNum = fileNum;
                DataSize = dataSize;
                DataType = dataType;
                MemoryBlockNo = memoryBlockNo;

                // The work runs on the thread pool and is not awaited by the caller.
                Task.Run(async () =>
                {
                    // Monitor data is read only when recordTimeLength is positive. Otherwise the
                    // result is a zero length.
                    if (DataType == DataTypeEnum.Monitor)
                    {
                        if (GraphDataProvider.Instance.recordTimeLength > 0)
                        {
                            ConsoleWrapper.Write($"PastScan: {DataType}, {FileHeader}, {FileNum}, {DataSize}, {startPos}, {recFile.ReadPos}, {(int)recFile.FileBlockSize+1440}");
                            RetReadLength = await recFile.ReadNextBin(startPos, DataSize, (int)recFile.FileBlockSize, FileHeader, FileNum);
                        }
                        else
                        {
                            RetReadLength = 0;
                        }
                    }
                    else if (DataType == DataTypeEnum.RecordedData) //レコード時
                    {
                        // When fileSizeUpdate is set, startPos is rebased on the view position and
                        // turned into a byte offset. For example, startPos 1200, ytChartViewPos
                        // 1000 and DataSize 16 give 3200. Otherwise startPos is used as is.
                        long readStartPos = (long)startPos;
                        {
                            // FileSize is refreshed from recFile on every record read.
                            FileSize = recFile.GetMaxFileSize(FileHeader);
                            if (fileSizeUpdate)
                            {
                                readStartPos = ((long)startPos - ytChartViewPos) * DataSize;
                            }
                        }

                        ConsoleWrapper.Write($"{DataType}, {FileHeader}, {FileNum}, {DataSize}, {readStartPos}, {recFile.ReadPos}, {(int)recFile.FileBlockSize}");
                        RetReadLength = await recFile.ReadNextBin((ulong)readStartPos, DataSize, (int)recFile.FileBlockSize, FileHeader, FileNum);
                    }

                    //ロガーを起動中は強制的に今から分コメントを読みこみ表示する
                    if (DataType == DataTypeEnum.RecordedData)
                    {
                        if (RetReadLength > 0)
                        {
                            uint size = (uint)DataSize;

                            // comment_pos is ReadPos plus the returned length minus one sample.
                            // For example, ReadPos 1600, RetReadLength 3200 and DataSize 16 give
                            // 4784.
                            ulong comment_pos = (ulong)(recFile.ReadPos + RetReadLength - size);
                            DataRecorder dr = new DataRecorder((ulong)wroteFileSize);
                            int getCount = dr.GetPosCount(comment_pos, H.CUINT(mainVM.DataRecorder_CommentPos_Count));

                            // The count is stored as getCount - 1 only when getCount is positive,
                            // differs from the current count + 1 and stays below ten file blocks.
                            // For example, with a current count of 4, getCount 5 changes nothing,
                            // while getCount 9 stores 8.
                            if (getCount > 0 && getCount != (mainVM.DataRecorder_CommentPos_Count + 1) && getCount < recFile.FileBlockSize * 10)
                            {
                                mainVM.DataRecorder_CommentPos_Count = getCount - 1;
                            }
                        }
                    }
                    else if (DataType == DataTypeEnum.MemoryRecordedData)
                    {
                        // メモリーレコードが停止したかどうか（1秒前はレコード中か）
                        bool recStoped = false;

                        // In this block mode, recStoped is set when the write block position is 0,
                        // the previous status was 1 and the status is now 3. The same situation
                        // with status 2 shows the cannot-display message instead.
                        if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.BlockModeActive == 2)
                        {
                            if (RA3100MemStatus.WriteBlockPosition == 0 && H.prevRecStatus == 1 && RA3100MemStatus.StatusAll == 3)
                            {
                                recStoped = true;
                            }
                            else if (RA3100MemStatus.WriteBlockPosition == 0 && H.prevRecStatus==1 && RA3100MemStatus.StatusAll == 2)
                            {
                                mainVM.Message_CannotDisplayData();
                            }
                            H.prevRecStatus = RA3100MemStatus.StatusAll;
                        }
                        else
                        {
                            // Otherwise the file is reloaded only when the file position has
                            // advanced since the last call and the previous status was 1.
                            if (H.prevFilePos < RA3100MemStatus.FilePosition && H.prevRecStatus == 1)
                            {
                                // レコード最小有効時間を超えて、レコードが終了したとき以外は読み込まない
                                if (GraphDataProvider.Instance.MinEffectiveRecordTime < GraphDataProvider.Instance.MiliSecMemoryRecorded)
                                {
                                    try
                                    {
                                        DateTime reqTime, currentTime;
                                        // The elapsed reload time in milliseconds is added to
                                        // prevLogPlusTime at the end.
                                        reqTime = DateTime.Now;
                                        OMNMainPage.MemReadWaitingOverlap.Visibility = Visibility.Visible;
                                        OMNMainPage.MemReadWaitingBlock.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("MRD_LoadingFile");
                                        OMNMainPage.MemReadWaitingProRing.IsActive = true;
                                        OMNMainPage.MemReadWaitingStack.Visibility = Visibility.Visible;

                                        // The uncompressed size is estimated as the sum of the
                                        // compressed block sizes plus the size outside blocks,
                                        // multiplied by CompressRate. For example, blocks of 100
                                        // and 200 plus 50 at rate 4 give 1400.
                                        ulong extCompFileLength = 0;
                                        foreach (MRBlockInfo mrb in RA3100MemStatus.MemoryRecordBlocks)
                                        {
                                            extCompFileLength += mrb.MRCompressedDataSize;
                                        }
                                        ulong allCompFileLength = (extCompFileLength + (ulong)RA3100MemStatus.NoneBlockCompressedDataSize);
                                        ulong allUnCompFileLength = allCompFileLength * RA3100RecordParameter.MemRecordParameter.CompressRate;
                                        ulong readEndPosition;
                                        uint readBlk0Size, readBlk1Size;

                                        readBlk0Size = MemoryRecordedDataLib.ReadBlock1;

                                        // With status 1, AutoMemPos is set, the end position is
                                        // one byte shorter, and the second block size is limited
                                        // by the last block's uncompressed size.
                                        if (RA3100MemStatus.StatusAll == 1)
                                        {
                                            mainVM.MemReadEvent_AutoMemPos = true;
                                            readEndPosition = allUnCompFileLength - 1; // 【修正】RecordFileReadでOverReadしている対策
                                            uint lastBlkIndex = RA3100MemStatus.NumOfRecordedBlocks - 1;
                                            ulong lastBlkSize = RA3100MemStatus.MemoryRecordBlocks[(int)lastBlkIndex].MRCompressedDataSize;
                                            readBlk1Size = H.LessEqual(MemoryRecordedDataLib.ReadBlock2, lastBlkSize * RA3100RecordParameter.MemRecordParameter.CompressRate);
                                        }
                                        else
                                        {
                                            readBlk1Size = MemoryRecordedDataLib.ReadBlock2;
                                            readEndPosition = allUnCompFileLength;
                                        }

                                        while (ReadStatus != StatusEnum.Waiting)
                                        {
                                            // do nothing
                                        }

                                        try
                                        {
                                            // The assignment inside the call sets FileNum to 0 and
                                            // passes 0. Exceptions from the repositioning are
                                            // written to debug output, and the rest of the reload
                                            // continues.
                                            await ReadSetFilePos(OMNMainPage.OMNMainChart.GraphStartPosition, // Min値を渡す
                                                FileNum = 0); // ただの初期化
                                        }
                                        catch (Exception ex)
                                        {
                                            Debug.WriteLine(ex.Message);
                                        }

                                        currentTime = DateTime.Now;
                                        H.prevLogPlusTime += (int)((currentTime - reqTime).TotalMilliseconds);
                                        OMNMainPage.MemReadWaitingOverlap.Visibility = Visibility.Collapsed;
                                        OMNMainPage.MemReadWaitingStack.Visibility = Visibility.Collapsed;

                                        // AutoMemPos is cleared again only in the Record or Replay
                                        // display states.
                                        if (mainVM.GUIDisplayState == GUIDisplayStateEnum.Record || mainVM.GUIDisplayState == GUIDisplayStateEnum.Replay)
                                        {
                                            mainVM.MemReadEvent_AutoMemPos = false;
                                        }
                                        RA3100MemStatus.LastReadNullFileAll = false;
                                    }
                                    catch (Exception er)
                                    {
                                        Debug.WriteLine("★ 問題が発生しました。");
                                    }
                                }
                                else
                                {
                                    // If the recorded time has not passed MinEffectiveRecordTime,
                                    // no reload happens and only the invalid-time message is
                                    // shown.
                                    mainVM.Message_RecordReadInvalidTime();
                                }
                            }
                            else
                            {
                                // Without new data, a previous status of 1 resets prevLogPlusTime
                                // and shows the cannot-display message. Otherwise, a null last
                                // memory read marks the record as stopped and reports it as not
                                // finished.
                                if (H.prevRecStatus == 1)
                                {
                                    H.prevLogPlusTime = 0;
                                    mainVM.Message_CannotDisplayData();
                                }
                                else if (GraphDataProvider.Instance.LastMemReadNull)//If Memory Record is not finished when MemReads
                                {
                                    recStoped = true;
                                    mainVM.Message_MemoryRecordNotFinished();
                                }
                            }

                            // The file position and status are stored so the next call can detect
                            // progress and the transition from status 1.
                            H.prevFilePos = (ulong)RA3100MemStatus.FilePosition;
                            H.prevRecStatus = RA3100MemStatus.StatusAll;
                        }

                        // 更新
                        if (recStoped)
                        {
                            // When recording has stopped, the cursor measure values are refreshed
                            // and the record info file is saved. The using block disposes the file
                            // object afterwards.
                            mainVM.YtCursorManagerMonitor.RefreshCursorMeasureValues(true);
                            using (RAFileForRecorder rAFileForRecorder = new RAFileForRecorder(mainVM.RecordFolder))
                            {
                                rAFileForRecorder.SaveRAInfoFile();
                            }
                        }// 更新完了

                        // With data, the message chosen is, in order: invalid time if the recorded
                        // time is below the minimum, a log line if the pen file extent ends before
                        // the requested range, the pre-raise message when stopped, and otherwise
                        // the message is cleared.
                        if (RetReadLength > 0)// メモリーレコード開始直後にRaiseFromo
                        {
                            if(GraphDataProvider.Instance.MinEffectiveRecordTime > GraphDataProvider.Instance.MiliSecMemoryRecorded)
                            {
                                mainVM.Message_RecordReadInvalidTime();
                            }else if (GraphDataProvider.Instance.MemoryRecordDataFileToRead.PenFileExtSize < startPos + ReadLengthPlus)
                            {
                                ConsoleWrapper.Write(
                                    "★ガベコレ遅延? : "+ GraphDataProvider.Instance.MemoryRecordDataFileToRead.PenFileExtSize + " / " +
                                    (startPos + ReadLengthPlus));
                            }
                            else if(recStoped)
                            {
                                mainVM.Message_PreRaiseFrom();
                            }
                            else
                            {
                                mainVM.DeleteMessage();
                            }
                            
                        }
                        else if (RetReadLength == 0)
                        {
                            // With a zero-length read, the same extent check comes first, then the
                            // invalid-time message when stopped, and otherwise the message is
                            // cleared.
                            if (GraphDataProvider.Instance.MemoryRecordDataFileToRead.PenFileExtSize < startPos + ReadLengthPlus)
                            {
                                ConsoleWrapper.Write(
                                    "★ガベコレ遅延? : " + GraphDataProvider.Instance.MemoryRecordDataFileToRead.PenFileExtSize + " / " +
                                    (startPos + ReadLengthPlus));
                            }
                            else if (recStoped)
                            {
                                mainVM.Message_RecordReadInvalidTime();
                            }
                            else
                            {
                                mainVM.DeleteMessage();
                            }
                        }


                    }

                    // Setting Waiting under the shared lock is what allows the next Request
                    // through.
                    lock (RecData.syncLock)
                    {
                        ReadStatus = StatusEnum.Waiting;//変更時付近に★
                    }
                });
                return true;
            }
        }
    }
}
