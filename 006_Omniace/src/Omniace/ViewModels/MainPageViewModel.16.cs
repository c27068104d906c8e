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
        #region Methods
        /// <summary>
        /// ピクセル指定に関する情報の記録
        /// </summary>
        public partial class RecDataPointRead
        {
            public RecordedDataFile recFile;

            //現在読み込んでいるファイル番号
            private int filePoint;

            private string fileName;
            //開始点より過去に読み込んだ量
            private ulong pastPoint;
            //開始点より未来に読み込んだ量
            private ulong futurePoint;
            //未来読み込み開始時のファイル番号
            private int startPointFileNum;
            //未来読み込み開始時のスタートポイント
            private ulong startPointFilePoint;
            private ulong totalReadSampleCount;
            private ulong readDataSize;
            private int readSampleCount;
            //過去を読んだかどうか
            private bool pastRead;
            //未来を読んだかどうか
            private bool futureRead;
            private MainPageViewModel mainVM;

            private ulong startPos;

            public ulong StartPoint { get; set; }

            public ulong ReadLengthPlus { get; private set; }

            public ulong ReadLengthMinus { get; private set; }

            /// <summary>
            /// 読み込みステータス
            /// </summary>
            public StatusEnum ReadStatus { get; set; }
            /// <summary>
            /// 読み込んだか/Index＋・Index－
            /// </summary>
            public long RetReadLength { get; private set; }
            public string RecordDirectly { get; set; }
            public string SubRecordDirectly { get; set; }
            public string FileHeader { get; set; }
            public int XCompRate { get; set; }
            public int FileNum { get; set; }
            public ulong FileSize { get; set; }
            public int DataSize { get; set; }
            public DataTypeEnum DataType { get; set; }
            public int MemoryBlockNo { get; set; }

            /// <summary>
            /// This initial buffer is replaced by the constructor with one of the requested size.
            /// </summary>
            public byte[] ReadData = new byte[1160000];

            //下記のウィンドウサイズはi5-3570以上？のメインメモリ6GB以上
            //を推奨仕様とする
            //3日間リプレイ時の1段目の大きさ : 720[byte] * 140000 [Point] = 100 [MB]
            //5時間リプレイ時の2段目の大きさ : 1500[byte] * 75000 [Point] = 112.5[MB]
            //5時間リプレイ時の1段目の大きさ : 720[byte] * 2500 [Point]   = 1.8 [MB]

            public RecDataPointRead(int buffersize, MainPageViewModel mainPageViewModel)
            {
                ReadData = new byte[buffersize];
                mainVM = mainPageViewModel;
                // recFile is created here and is released only through DisposeFile.
                recFile = new RecordedDataFile(mainVM.RecordFolder);
            }

            /// <summary>
            /// Short form for reads without a memory block. It passes fileSizeUpdate true and view
            /// position 0, so startPoint becomes startPoint * dataSize bytes for recorded data.
            /// </summary>
            public bool Request(ulong startPoint, ulong readLengthP, string directry, string fileHeader, int fileNum, int dataSize, DataTypeEnum dataType, long wroteFileSize)
            {
                return Request(startPoint, readLengthP, directry, fileHeader, fileNum, dataSize, dataType, 0, true, 0, wroteFileSize);
            }

            public bool Request(ulong startPoint, ulong readLengthP, string directry, string fileHeader, int fileNum, int dataSize, DataTypeEnum dataType, int memoryBlockNo, bool fileSizeUpdate, long ytChartViewPos, long wroteFileSize)
            {
                // A second request while one is still in flight is refused rather than queued; the
                // caller gets false and must retry after ReadStatus returns to Waiting.
                if (ReadStatus == StatusEnum.Reading)
                {
                    return false;
                }

                ReadStatus = StatusEnum.Reading;
                startPos = startPoint;
                ReadLengthPlus = readLengthP;
                RecordDirectly = directry;
                FileHeader = fileHeader;
                FileNum = fileNum;
                DataSize = dataSize;
                DataType = dataType;
                MemoryBlockNo = memoryBlockNo;

                // The read runs on a thread-pool task so Request returns at once; callers poll
                // ReadStatus, which goes back to Waiting only at the end of the task, and
                // RetReadLength holds the result until then.
                Task.Run(async () =>
                {
                    if (DataType == DataTypeEnum.Monitor)
                    {
                        if (GraphDataProvider.Instance.recordTimeLength > 0)
                        {
                            ConsoleWrapper.Write($"PastScan: {DataType}, {FileHeader}, {FileNum}, {DataSize}, {startPos}, {recFile.ReadPos}, {(int)recFile.FileBlockSize+1440}");
                            // Monitor data is read only once recordTimeLength is positive; before
                            // that, RetReadLength is forced to 0.
                            RetReadLength = await recFile.ReadNextBin(startPos, DataSize, (int)recFile.FileBlockSize, FileHeader, FileNum);
                        }
                        else
                        {
                            RetReadLength = 0;
                        }
                    }
                    else if (DataType == DataTypeEnum.RecordedData) //レコード時
                    {
                        long readStartPos = (long)startPos;
                        {
                            FileSize = recFile.GetMaxFileSize(FileHeader);
                            if (fileSizeUpdate)
                            {
                                // When fileSizeUpdate is true, the start point is turned into a
                                // byte offset relative to the chart view position. For example,
                                // startPos 1000, ytChartViewPos 400 and DataSize 720 give (1000 -
                                // 400) * 720 = 432000. When it is false, startPos is used
                                // unchanged as the offset.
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

                            // Byte position of the last sample just read: the start of the read
                            // plus its length, minus one sample. For example, ReadPos 0,
                            // RetReadLength 7200 and DataSize 720 give 6480.
                            ulong comment_pos = (ulong)(recFile.ReadPos + RetReadLength - size);
                            DataRecorder dr = new DataRecorder((ulong)wroteFileSize);
                            int getCount = dr.GetPosCount(comment_pos, H.CUINT(mainVM.DataRecorder_CommentPos_Count));

                            // The comment counter is moved only for a positive count that differs
                            // from the current count + 1 and is below ten file blocks. It is then
                            // stored one lower than the count found.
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

                        if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.BlockModeActive == 2)
                        {
                            // In block mode 2, a write position of 0 after a previous status of 1
                            // means recording stopped when StatusAll is 3. When StatusAll is 2,
                            // the data cannot be shown.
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
                            // A read is started only when the memory file position moved forward
                            // since the last check and the previous status was 1. prevFilePos and
                            // prevRecStatus are refreshed after every check so the next call
                            // compares against this one.
                            if (H.prevFilePos < RA3100MemStatus.FilePosition && H.prevRecStatus == 1)
                            {
                                // レコード最小有効時間を超えて、レコードが終了したとき以外は読み込まない
                                if (GraphDataProvider.Instance.MinEffectiveRecordTime < GraphDataProvider.Instance.MiliSecMemoryRecorded)
                                {
                                    try
                                    {
                                        DateTime reqTime, currentTime;
                                        reqTime = DateTime.Now;
                                        OMNMainPage.MemReadWaitingOverlap.Visibility = Visibility.Visible;
                                        OMNMainPage.MemReadWaitingBlock.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("MRD_LoadingFile");
                                        OMNMainPage.MemReadWaitingProRing.IsActive = true;
                                        OMNMainPage.MemReadWaitingStack.Visibility = Visibility.Visible;

                                        ulong extCompFileLength = 0;
                                        foreach (MRBlockInfo mrb in RA3100MemStatus.MemoryRecordBlocks)
                                        {
                                            extCompFileLength += mrb.MRCompressedDataSize;
                                        }
                                        ulong allCompFileLength = (extCompFileLength + (ulong)RA3100MemStatus.NoneBlockCompressedDataSize);
                                        // The uncompressed length is the total compressed size of
                                        // all blocks, plus the part outside any block, times the
                                        // compression rate. For example, 1000 compressed bytes at
                                        // rate 10 give 10000.
                                        ulong allUnCompFileLength = allCompFileLength * RA3100RecordParameter.MemRecordParameter.CompressRate;
                                        ulong readEndPosition;
                                        uint readBlk0Size, readBlk1Size;

                                        readBlk0Size = MemoryRecordedDataLib.ReadBlock1;

                                        if (RA3100MemStatus.StatusAll == 1)
                                        {
                                            mainVM.MemReadEvent_AutoMemPos = true;
                                            // When StatusAll is 1, the end position stops one byte
                                            // short of the full uncompressed length.
                                            readEndPosition = allUnCompFileLength - 1; // 【修正】RecordFileReadでOverReadしている対策
                                            uint lastBlkIndex = RA3100MemStatus.NumOfRecordedBlocks - 1;
                                            ulong lastBlkSize = RA3100MemStatus.MemoryRecordBlocks[(int)lastBlkIndex].MRCompressedDataSize;
                                            // The second read block is the smaller of ReadBlock2
                                            // and the uncompressed size of the last recorded
                                            // block, so the read does not go past that block.
                                            // NumOfRecordedBlocks must be at least 1, or the index
                                            // wraps to uint.MaxValue.
                                            readBlk1Size = H.LessEqual(MemoryRecordedDataLib.ReadBlock2, lastBlkSize * RA3100RecordParameter.MemRecordParameter.CompressRate);
                                        }
                                        else
                                        {
                                            readBlk1Size = MemoryRecordedDataLib.ReadBlock2;
                                            readEndPosition = allUnCompFileLength;
                                        }

                                        // Busy-waits until ReadStatus is Waiting. Because this
                                        // task itself set ReadStatus to Reading in Request and
                                        // only clears it at the end of the task, this loop exits
                                        // only if another thread sets ReadStatus to Waiting.
                                        while (ReadStatus != StatusEnum.Waiting)
                                        {
                                            // do nothing
                                        }

                                        try
                                        {
                                            await ReadSetFilePos(OMNMainPage.OMNMainChart.GraphStartPosition, // Min値を渡す
                                                FileNum = 0); // ただの初期化
                                        }
                                        catch (Exception ex)
                                        {
                                            Debug.WriteLine(ex.Message);
                                        }

                                        currentTime = DateTime.Now;
                                        // The time spent loading is added to prevLogPlusTime, in
                                        // milliseconds, so later time bookkeeping includes this
                                        // pause.
                                        H.prevLogPlusTime += (int)((currentTime - reqTime).TotalMilliseconds);
                                        OMNMainPage.MemReadWaitingOverlap.Visibility = Visibility.Collapsed;
                                        OMNMainPage.MemReadWaitingStack.Visibility = Visibility.Collapsed;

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
                                    mainVM.Message_RecordReadInvalidTime();
                                }
                            }
                            else
                            {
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

                            H.prevFilePos = (ulong)RA3100MemStatus.FilePosition;
                            H.prevRecStatus = RA3100MemStatus.StatusAll;
                        }

                        // 更新
                        if (recStoped)
                        {
                            mainVM.YtCursorManagerMonitor.RefreshCursorMeasureValues(true);
                            // After a stop, the cursor values are refreshed and the info file is
                            // saved. The using block disposes the file writer even if saving
                            // throws.
                            using (RAFileForRecorder rAFileForRecorder = new RAFileForRecorder(mainVM.RecordFolder))
                            {
                                rAFileForRecorder.SaveRAInfoFile();
                            }
                        }// 更新完了

                        // Message choice after a memory read: too short a recording comes first,
                        // then a file shorter than the requested range, which is logged only, then
                        // a just-stopped recording, and otherwise the message is cleared.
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

                    // ReadStatus is reset under RecData.syncLock so a reader holding that lock
                    // sees either the old state or Waiting, never a half-finished change; every
                    // branch above falls through to here, including the ones that read nothing.
                    lock (RecData.syncLock)
                    {
                        ReadStatus = StatusEnum.Waiting;//変更時付近に★
                    }
                });
                return true;
            }

            /// <summary>
            /// Clears the result and names before the file is disposed. Calling this again disposes
            /// recFile again, because the reference is kept.
            /// </summary>
            public void DisposeFile()
            {
                RetReadLength = 0;
                RecordDirectly = string.Empty;
                FileHeader = string.Empty;

                if (recFile != null) recFile.Dispose();
            }
        }
        #endregion

        #region イベントハンドラ

        #region private void UpdateRecordStatus() // RecordStatusVisibility
        /// <summary>
        /// レコード中のステータス等表示の設定
        /// </summary>
        private void UpdateRecordStatus()
        {
            if (GUIDisplayState == GUIDisplayStateEnum.Record)
            {
                switch(MeasureState)
                {
                    case MeasureStateEnum.HeaderPrinting:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("HeaderPrinting");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseWait");
                        RecordStatusProgressRingIsActive = true;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.RecordTriggerWait:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("WaitStartTrigger");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseInputTrigger");
                        RecordStatusProgressRingIsActive = false;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.Saving:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("Saving");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseWait");
                        RecordStatusProgressRingIsActive = true;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.FooterPrinting:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("Saving");
                        RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseWait");
                        RecordStatusProgressRingIsActive = true;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.Record:
                        if (SelectedRecordType == RecordType.Memory &&
                            MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive != 2 &&
                            MainControl.RA3100.RA3100MemStatus.RecordBlock == -1)
                        {
                            // Block 0 must exist. Its trigger flag tells capturing after a trigger
                            // apart from still waiting for one.
                            if (MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[0].TriggerStatus) // ブロックレコード中＝トリガー受信後
                            {
                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("CapturingOnMemory");
                                RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("TriggerDetected");
                            }
                            else
                            {
                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("WaitMemoryTrigger");
                                RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("PleaseInputTrigger");
                            }

                            RecordStatusProgressRingIsActive = false;
                            RecordStatusVisibility = Visibility.Visible;
                        }
                        else if (SelectedRecordType == RecordType.Memory && MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2)
                        {
                            RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("MemoryEndlessMode");
                            RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("UnableDisplayGraph");
                            RecordStatusProgressRingIsActive = false;
                            RecordStatusVisibility = Visibility.Visible;
                        }
                        else
                        {
                            RecordStatusVisibility = Visibility.Collapsed;
                        }

                        break;

                    case MeasureStateEnum.RecordWait:
                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse().GetString("WaitStartTime");
                        String wkStr = MainControl.RA3100.RA3100Status.RecordStartTimeScheduleValue.ToString();
                        // The scheduled start is shown only when it formats to exactly 14 digits.
                        // Otherwise, the previous RecordStatusText is left in place.
                        if (wkStr.Length == 14)
                        {
                            RecordStatusText = ResourceLoader.GetForViewIndependentUse().GetString("StartTime_") + " " + DateTimeToString.GetString(wkStr, DateTimeToString.DateTimeStrType.NumOnly, DateTimeToString.DisplayUpTo.Seconds);
                        }
                        RecordStatusProgressRingIsActive = false;
                        RecordStatusVisibility = Visibility.Visible;
                        break;

                    case MeasureStateEnum.Monitor:
                        RecordStatusVisibility = Visibility.Collapsed;
                        break;

                    default:
                        RecordStatusVisibility = Visibility.Collapsed;
                        break;
                }
            }
            else
            {
                RecordStatusVisibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region private void UpdateDivText() // DivText
        /// <summary>
        /// 目盛間隔とペン記録時の目盛間隔テキストの選択
        /// </summary>
        private void UpdateDivText()
        {
            int wkIndex = _DivSecSelectedIndex;

            // A negative index means no list selection. The per-record-type index is used instead,
            // and only DivText and PenRecDivText are set, not _DivSecSelectedIndex.
            if(wkIndex < 0)
            {
                //ReSelectDivSecの場合インデックスが-1になっているので補正する
                switch (SelectedRecordType)
                {
                    default:
                        break;
                    case RecordType.Printer:
                        wkIndex = PrinterDivSecSelectedIndex;
                        DivText = DivSecList[wkIndex];
                        PenRecDivText = DivSecList[wkIndex];
                        break;
                    case RecordType.SSD:
                        wkIndex = SsdDivSecSelectedIndex;
                        DivText = DivSecList[wkIndex];
                        break;
                    case RecordType.Memory:
                        wkIndex = MemoryDivSecSelectedIndex;
                        DivText = DivSecList[wkIndex];
                        break;
                }
            }
            else
            {
                switch (SelectedRecordType)
                {
                    default:
                        break;
                    case RecordType.Printer:
                        RA3100Structure raStruct = MainControl.RA3100;
                        // In replay, the printer settings come from the replay copy, not the live
                        // device.
                        if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                        {
                            raStruct = MainControl.RA3100ForSaisei;
                        }

                        if (!raStruct.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
                        {
                            // Index 13 for the printer and 22 for the SSD both map to list entry
                            // 26. These are the last selectable positions, and they share that
                            // text.
                            if (wkIndex == 13)
                            {
                                DivText = DivSecList[26];
                                PenRecDivText = DivSecList[26];
                            }
                            else
                            {
                                DivText = DivSecList[wkIndex];
                                PenRecDivText = DivSecList[wkIndex];
                            }
                        }
                        else
                        {
                            try
                            {
                                if (wkIndex == 13)
                                {
                                    // With any-speed active, index 13 shows the configured
                                    // sampling speed and the other indexes come from FeedSpeed.
                                    // Any failure falls back to FeedSpeed[0].
                                    DivText = raStruct.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetFeedSpeedStringForBtn();
                                    PenRecDivText = DivText;
                                }
                                else
                                {
                                    DivText = FeedSpeed[wkIndex];
                                    PenRecDivText = DivText;
                                }
                            }
                            catch (Exception)
                            {
                                DivText = FeedSpeed[0];
                                PenRecDivText = DivText;
                            }
                        }
                        break;
                    case RecordType.SSD:
                        if (wkIndex == 22)
                        {
                            DivText = DivSecList[26];
                        }
                        else
                        {
                            DivText = DivSecList[wkIndex];
                        }
                        break;
                    case RecordType.Memory:
                        DivText = DivSecList[wkIndex];
                        break;
                }
            }
        }
        #endregion

        #region private void SwitchToSaiseiMode() // MeasureBtnChecked
        /// <summary>
        /// 測定画面←→修整画面 切り替え時の設定
        /// </summary>
        private void SwitchToSaiseiMode()
        {
            MeasureBtnChecked = false;
            SaiseiBtnChecked = true;
        }
        #endregion

        #region private void UpdateSelectedThumbnailTexts() // SaiseiBtnChecked
        private void UpdateSelectedThumbnailTexts()
        {
            if (FooterThumbnail.TargetChannel != null)
            {
                SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                SelectedThumbnailScaleString = "1/" + FooterThumbnail.Scale;
                try
                {
                    // If the scale cannot be mapped, index 0 is used instead of letting the
                    // exception reach the UI.
                    ThumbnailSelectScaleIndex = GetThumbnailScaleIndex(GetThumbnailScaleEnum(FooterThumbnail));
                }
                catch (Exception)
                {
                    ThumbnailSelectScaleIndex = 0;
                }
            }
            else
            {
                SelectedThumbnailChString = "---";
                SelectedThumbnailScaleString = "---";
                ThumbnailSelectScaleIndex = 0;
            }

            if (YtCursorManagerMonitor.TargetChannel != null)
            {
                CursorTargetChannelString = Channel.MakeChNumberText((YtCursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), YtCursorManagerMonitor.TargetChannel.ChNoForView);
            }
            else
            {
                CursorTargetChannelString = "---";
            }
        }
        #endregion

        #region private void UpdateMonitorChannelTexts() // GUIDisplayState
        /// <summary>
        /// モニター画面のサムネイル・カーソル対象チャンネル表示とパラメータの更新
        /// </summary>
        private void UpdateMonitorChannelTexts()
        {
            if (FooterThumbnail.TargetChannel != null)
            {
                SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                SelectedThumbnailScaleString = "1/" + FooterThumbnail.Scale;
                try
                {
                    ThumbnailSelectScaleIndex = GetThumbnailScaleIndex(GetThumbnailScaleEnum(FooterThumbnail));
                }
                catch (Exception)
                {
                    ThumbnailSelectScaleIndex = 0;
                }
            }
            else
            {
                SelectedThumbnailChString = "---";
                SelectedThumbnailScaleString = "---";
                ThumbnailSelectScaleIndex = 0;
            }

            if (YtCursorManagerMonitor != null)
            {
                if (YtCursorManagerMonitor.TargetChannel != null)
                {
                    CursorTargetChannelString = Channel.MakeChNumberText((YtCursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), YtCursorManagerMonitor.TargetChannel.ChNoForView);
                }
                else
                {
                    CursorTargetChannelString = "---";
                }
            }
            else
            {
                CursorTargetChannelString = "---";
            }

            UpdateParameterFromGBM();
        }
        #endregion

        private void UpdateReplayChannelTexts() // GUIDisplayState
        {
            if (FooterThumbnailforSaisei.TargetChannel != null)
            {
                SelectedThumbnailChString = Channel.MakeChNumberText((FooterThumbnailforSaisei.TargetChannelSlotNo + 1).ToString(), FooterThumbnailforSaisei.TargetChannel.ChNoForView);
                SelectedThumbnailScaleString = "1/" + ResourceLoader.GetForViewIndependentUse().GetString("Overall_");
            }
            else
            {
                SelectedThumbnailChString = "---";
                SelectedThumbnailScaleString = "---";
                // Only the no-channel path sets the replay scale index, to 4. The other path
                // leaves it as it was.
                ThumbnailSelectScaleIndexForSaisei = 4;
            }


            if (YtCursorManagerReplay != null)
            {
                if (YtCursorManagerReplay.TargetChannel != null)
                {
                    CursorTargetChannelString = Channel.MakeChNumberText((YtCursorManagerReplay.TargetChannelSlotNo + 1).ToString(), YtCursorManagerReplay.TargetChannel.ChNoForView);
                }
                else
                {
                    CursorTargetChannelString = "---";
                }
            }
        }

        #region private void OnAxisChanged() // MemReadEvent_AxisChanged
        /// <summary>
        /// モニター画面が表示中以外で、YTViewのプロパティ(X-Y軸)が変更直後に実行するイベント
        /// </summary>
        private void OnAxisChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void UpdateTrigSyncBtnChecked() // MemReadEvent_TrigSyncStatusChanged
        private void UpdateTrigSyncBtnChecked()
        {
            TrigSyncBtnChecked = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.MonitorTriggerSyncActive;
        }
        #endregion

        #region private void OnLaneSelectBtnNoChanged() // MemReadEvent_LaneSelectBtnNoChanged
        /// <summary>
        /// レーン数変更を検出した場合
        /// </summary>
        private void OnLaneSelectBtnNoChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void OnYUnitChanged() // MemReadEvent_IdenUnitSetYUnit
        /// <summary>
        /// 目盛単位を変更したとき
        /// </summary>
        private void OnYUnitChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void OnOptionInformationFlagChanged() // MemReadEvent_OptionInformationFlagChanged
        /// <summary>
        /// グラフ情報のチェックボックスを変更した場合
        /// </summary>
        private void OnOptionInformationFlagChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void OnPalHeightChanged() // MemReadEvent_PalHeightChanged
        /// <summary>
        /// パレットチャンネル数を変更した場合
        /// </summary>
        private void OnPalHeightChanged()
        {
            UpdateParameterFromGBM();
        }
        #endregion

        #region private void UpdateRemainingStatus() // SDCardStatusTimer_Tick
        #endregion

        #region private void OnTestPrintEnd() // TestPrintDialog_TestprintEnd
        private void OnTestPrintEnd()
        {
            prePaperRemaining = 0;
            MainControl.BuiltInPrinter.ResetPaperLength();
        }
        #endregion

        #region private void OnPrintFeedStatusOff() // TestPrintDialog_PrintFeedStatus==Off
        private void OnPrintFeedStatusOff()
        {
            TestPrintStartIsChecked = false;
            PrinterAviable = false;
            TestPrintStartEnable = false;
        }
        #endregion

        #region private void OnPrintFeedStatusPosStop() // TestPrintDialog_PrintFeedStatus==PosStop
        private void OnPrintFeedStatusPosStop()
        {
            FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
            FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
            FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
        }
        #endregion

        #region private void OnPosStop() // TestPrintDialog_PosStopEvent
        private void OnPosStop()
        {

            PrinterAviable = true;

            // After a position stop, the printer counts as available, but test print can start
            // only when no test print is running.
            if (testPrintStatus == TestPrintStatusEnum.OFF)
            {
                TestPrintStartEnable = true;
            }
            else
            {
                TestPrintStartEnable = false;
            }
        }
        #endregion

        #region private void SetFeedBtnChecked() // TestPrintDialog_PrintFeedStatus
        private void SetFeedBtnChecked()
        {
            FeedBtnBorderBrush = new SolidColorBrush(Constant.CheckedColor);
            FeedBtnBackground = new SolidColorBrush(Constant.CheckedBackgroundColor);
            FeedBtnForeground = new SolidColorBrush(Constant.CheckedForegroundColor);
        }
        #endregion

        #region private void SetFeedBtnUnChecked() // TestPrintDialog_PrintFeedStatusUnCheck
        private void SetFeedBtnUnChecked()
        {
            FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
            FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
            FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
        }
        #endregion

        #region private void OnTestPrintStatusOn() // TestPrintDialog_TestPrintStatus==On
        private void OnTestPrintStatusOn()
        {
            TestPrintStartIsChecked = true;
            TestPrintStartEnable = false;
        }
        #endregion

        #region private void OnTestPrintStatusOff() // TestPrintDialog_TestPrintStatus==Off
        private void OnTestPrintStatusOff()
        {
            TestPrintStartIsChecked = false;
        }
        #endregion

        #region private void UpdateSettingListBtnEnabled() // SelectedRecordType
        private void UpdateSettingListBtnEnabled()
        {
            // Maintenance settings are offered only outside replay, and only when printing is off
            // or just a test print.
            SettingListBtnEnabled_Maintenance = !SaiseiBtnChecked && (PrintStatus == PrintKeyStatusEnum.Off || PrintStatus == PrintKeyStatusEnum.TestPrinting);
        }
        #endregion

        #region private async Task CaptureScreenShotAsync() // CaptureScreenShot_Click
        /// <summary>
        /// スクリーンショット機能
        /// </summary>
        private async Task CaptureScreenShotAsync()
        {
        }
        #endregion

        #region private void UpdatePrintFeedingEnabled() // PrintStatus
        private void UpdatePrintFeedingEnabled()
        {
            // Feeding is disabled while any print key state is active, while printing is
            // prohibited, or while a printer recording with printing enabled is running.
            if (PrintStatus != PrintKeyStatusEnum.Off || PrintProhibit || (MeasureState != MeasureStateEnum.Waiting && MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 1 && MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive))
            {
                PrintFeedingEnabled = false;


                // While feeding, the button keeps its current look so the active feed still shows.
                if (PrintStatus != PrintKeyStatusEnum.Feeding)
                {
                    FeedBtnBorderBrush = new SolidColorBrush(Constant.DisabledColor);
                    FeedBtnBackground = new SolidColorBrush(Constant.DisabledBackgroundColor);
                    FeedBtnForeground = new SolidColorBrush(Constant.DisabledForegroundColor);
                }

            }
            else
            {
                PrintFeedingEnabled = true;
                FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
                FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
                FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
            }
        }
        #endregion

        #region private void UpdateTextPrintingEnabled() // PrintStatus/MeasureState/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive/PrintProhibit
        #endregion

        #region private void UpdatePrintScreenShotEnable() // MeasureState/PrintStatus/PrintProhibit/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive/MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive
        #endregion
        #endregion
    }
}
