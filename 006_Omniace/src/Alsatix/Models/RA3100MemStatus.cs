/*
 * Tracks which memory-record block is being written and which blocks hold finished records. A
 * memory status sample has a header row, whose slot 1 gives the block being written, followed by
 * one row per block. Update copies each configured block's status bits, trigger points and sample
 * count into MemoryRecordBlocks, derives RecordBlock from the RecordActive mode, and raises
 * UpdateMemoryBlockRecordBlockEvent when the pair changes. SetRecording, EndRecord and
 * InitializeRecord control when live refreshes run and reset change tracking; UpdateFromFile fills
 * the same state from a saved sample without raising the event.
 */
using Prism.Commands;
using Prism.Mvvm;
using UwpGBM;

namespace Omniace.Models
{
    public class RA3100MemStatus
    {
        public int RecordingBlock { get; set; }
        public int RecordBlock { get; set; }
        public int StartBlockNo { get; set; }

        /// <summary>
        /// Fixed at 256 slots; the constructor fills the first Constant.MemoryRecordBlockNum of
        /// them.
        /// </summary>
        public MemoryRecordBlock[] MemoryRecordBlocks { get; set; } = new MemoryRecordBlock[256];
        /// <summary>
        /// Taken by Update and UpdateFromFile around the block refresh, so the two never rewrite
        /// MemoryRecordBlocks at once.
        /// </summary>
        private object ol = new object();
        private bool recording;

        /// <summary>
        /// Last pair seen by Update, so the event fires only on change; -1 means none since
        /// construction or InitializeRecord.
        /// </summary>
        private int preRecordingBlock = -1;
        private int preRecordBlock = -1;
        /// <summary>
        /// Counts refreshes since InitializeRecord; the first non-forced one is discarded, and no
        /// event is raised until one has run.
        /// </summary>
        private int cnt = 0;

        public RA3100MemStatus()
        {
            for (int i = 0; i < Constant.MemoryRecordBlockNum; i++)
            {
                MemoryRecordBlocks[i] = new MemoryRecordBlock();
            }
        }


        /// <summary>
        /// Refreshes only while recording or when force is set. The early return for the first
        /// non-forced refresh also skips the event check and the saving of the pair.
        /// </summary>
        public void Update(GBMSampleDataArray<long> gBMSampleData, MemRecordParameter memRecordParameter, bool force)
        {
            int blockIdx = -1;
            lock (ol)
            {
                if ((recording || force)) 
                {
                    cnt++;
                    if(cnt <= 1 && !force)
                    {
                        return;
                    }
                    // -2 marks RecordBlock as undecided; it stays -2 through the block loop, so
                    // that test always passes there, and it remains -2 if RecordActive is neither
                    // 1 nor 2.
                    RecordingBlock = -1;
                    RecordBlock = -2;


                    RecordingBlock = (int)gBMSampleData.dVal[1];

                    for (int i = 0; i < memRecordParameter.BlockNum; i++)
                    {
                        // Block i's row starts at (i + 1) * iNumberChannelElements; status bit 0
                        // means started, bit 1 closed and bit 2 triggered.
                        if ((gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.Status] & 1) != 0)
                        {
                            MemoryRecordBlocks[i].RecordStart = MemoryRecordBlock.RecordStartStatus.RecordStart;
                        }

                        else
                        {
                            MemoryRecordBlocks[i].RecordStart = MemoryRecordBlock.RecordStartStatus.RecordNone;
                        }

                        if ((gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.Status] & 2) != 0)
                        {
                            MemoryRecordBlocks[i].RecordStop = MemoryRecordBlock.RecordStopStatus.RecordClose;
                        }

                        else
                        {
                            MemoryRecordBlocks[i].RecordStop = MemoryRecordBlock.RecordStopStatus.Recording;
                        }
                        MemoryRecordBlocks[i].TriggerStatus = (gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.Status] & 4) != 0;
                        MemoryRecordBlocks[i].TriggerPointFromBlockRecord = gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TriggerPoint];
                        // Trigger point minus the first sample of the last block-sized window:
                        // TriggerPoint 1500, TotalSampleNum 2000 and a block size of 1000 give
                        // 1500 - (2000 - 1000 + 1) = 499.
                        MemoryRecordBlocks[i].PreTriggerBlockSize = gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TriggerPoint]
                             -(gBMSampleData.dVal[(i+1) * gBMSampleData.iNumberChannelElements +Constant.GBMStructure.GBMMemStatus.TotalSampleNum]  - memRecordParameter.GetBlockSampleSize() + 1);
                        MemoryRecordBlocks[i].RecordDataSampleNum = gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TotalSampleNum];
                        MemoryRecordBlocks[i].TriggerPointFromRecordStart = gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TriggerPointFromRecordStart];

                        // blockIdx ends as the highest idle block (neither started nor closed, and
                        // not the one being written), or -1 if there is none.
                        if (MemoryRecordBlocks[i].RecordStart == MemoryRecordBlock.RecordStartStatus.RecordNone && MemoryRecordBlocks[i].RecordStop == MemoryRecordBlock.RecordStopStatus.Recording
                            && RecordBlock == -2 && RecordingBlock != i)
                        {
                            blockIdx = i;
                        }
                    }

                    // Mode 1: a single block gives 1 once the block being written is started and
                    // closed, else -1. With more blocks, it gives -1 while block 0 is started but
                    // open, BlockNum when block 0 is being written and no idle block exists, and
                    // otherwise the block being written.
                    if (memRecordParameter.RecordActive == 1)
                    {
                        //Allow one
                        if(memRecordParameter.BlockNum  == 1)
                        {
                            if(MemoryRecordBlocks[RecordingBlock].RecordStart == MemoryRecordBlock.RecordStartStatus.RecordStart
                                && MemoryRecordBlocks[RecordingBlock].RecordStop == MemoryRecordBlock.RecordStopStatus.RecordClose)
                            {
                                RecordBlock =  memRecordParameter.BlockNum;

                            }
                            else
                            {
                                RecordBlock = -1;
                            }
                        }
                        else if (MemoryRecordBlocks[0].RecordStart == MemoryRecordBlock.RecordStartStatus.RecordStart
                            && MemoryRecordBlocks[0].RecordStop == MemoryRecordBlock.RecordStopStatus.Recording)
                        {
                            //001->002
                            //002:Not Start
                            RecordBlock = -1;
                        }
                        else if ( blockIdx < 0 && RecordingBlock == 0)
                        {
                            //Recording001,002:Clear
                            RecordBlock = memRecordParameter.BlockNum;
                        }
                        else
                        {
                            RecordBlock = RecordingBlock;
                        }

                    }
                    else if (memRecordParameter.RecordActive == 2)
                    {
                        // In mode 2, both an idle block and the fallback give the block being
                        // written; only RecordingBlock 0 with no idle block gives BlockNum.
                        if (blockIdx >= 0)
                        {
                            //002:002 to 001
                            //001:Not start
                            RecordBlock = RecordingBlock;
                        }
                        else if (RecordingBlock == 0)
                        {
                            //Recording001,002,003:Clear
                            RecordBlock = memRecordParameter.BlockNum;                        }
                        else
                        {
                            RecordBlock = RecordingBlock;
                        }

                    }

                }
            }
            // Raised when the block being written changes, or when RecordBlock changes to a
            // positive value; a change to 0 or below on its own goes unreported.
            if (preRecordingBlock != RecordingBlock || (preRecordBlock != RecordBlock && RecordBlock > 0))
            {
                if (cnt > 0)
                {
                    OnUpdateMemoryBlockRecordBlock(RecordingBlock, RecordBlock);
                }
            }
            preRecordingBlock = RecordingBlock;
            preRecordBlock = RecordBlock;
        }

        /// <summary>
        /// Reads all Constant.MemoryRecordBlockNum blocks, ignores recording and cnt, and raises no
        /// event. RecordBlock becomes the 1-based number of the highest block that is both started
        /// and closed, or 0 if none is: closed blocks 0 and 2 give 3.
        /// </summary>
        public void UpdateFromFile(GBMSampleDataArray<long> gBMSampleData, int startBlockNo)
        {
            RecordingBlock = -1;
            RecordBlock = -1;
            StartBlockNo = startBlockNo;
            lock (ol)
            {
                RecordingBlock =(int) gBMSampleData.dVal[1];

                for (int i = 0; i < Constant.MemoryRecordBlockNum; i++)
                {
                    if ((gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.Status] & 1) != 0)
                    {
                        MemoryRecordBlocks[i].RecordStart = MemoryRecordBlock.RecordStartStatus.RecordStart;
                    }

                    else
                    {
                        MemoryRecordBlocks[i].RecordStart = MemoryRecordBlock.RecordStartStatus.RecordNone;
                    }

                    if ((gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.Status] & 2) != 0)
                    {
                        MemoryRecordBlocks[i].RecordStop = MemoryRecordBlock.RecordStopStatus.RecordClose;
                    }

                    else
                    {
                        MemoryRecordBlocks[i].RecordStop = MemoryRecordBlock.RecordStopStatus.Recording;
                    }
                    MemoryRecordBlocks[i].TriggerStatus = (gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.Status] & 4) != 0;

                    // Stores the raw trigger point, without the block-window adjustment that
                    // Update applies.
                    MemoryRecordBlocks[i].PreTriggerBlockSize = gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TriggerPoint];

                    MemoryRecordBlocks[i].RecordDataSampleNum = gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TotalSampleNum];

                    long tmpv = gBMSampleData.dVal[(i + 1) * gBMSampleData.iNumberChannelElements + Constant.GBMStructure.GBMMemStatus.TriggerPointFromRecordStart];
                    MemoryRecordBlocks[i].TriggerPointFromRecordStart = tmpv;

                    if (MemoryRecordBlocks[i].RecordStart == MemoryRecordBlock.RecordStartStatus.RecordStart 
                        && MemoryRecordBlocks[i].RecordStop == MemoryRecordBlock.RecordStopStatus.RecordClose)
                    {
                        RecordBlock = i + 1;
                    }
                }
            }
            if (RecordBlock < 0)
            {
                RecordBlock = 0;
            }
        }

        /// <summary>
        /// Raises the event with 0 and 0 at once, then resets tracking, so the next non-forced
        /// refresh is discarded and the one after reports against -1.
        /// </summary>
        public void InitializeRecord()
        {
            OnUpdateMemoryBlockRecordBlock(0, 0);
            preRecordBlock = -1;
            preRecordingBlock = -1;
            cnt = 0;
        }

        /// <summary>
        /// Live refreshes follow this flag; forced refreshes in Update run regardless of it.
        /// </summary>
        public void SetRecording()
        {
            recording = true;
        }

        public void EndRecord()
        {
            recording = false;
        }

        public event System.EventHandler<UpdateMemoryBlockRecordBlockEventArgs> UpdateMemoryBlockRecordBlockEvent;

        public class UpdateMemoryBlockRecordBlockEventArgs : System.EventArgs
        {
            public UpdateMemoryBlockRecordBlockEventArgs(int RecordingBlockNo,int RecordBlockNo)
            {
                this.RecordingBlockNo = RecordingBlockNo;
                this.RecordBlockNo = RecordBlockNo;
            }
            public int RecordingBlockNo { get; }
            public int RecordBlockNo { get; }
        }

        /// <summary>
        /// Public, so callers can raise the event with any pair; Update and InitializeRecord use
        /// it.
        /// </summary>
        public void OnUpdateMemoryBlockRecordBlock(int recordingBlockNo,int recordBlockNo)
        {
            UpdateMemoryBlockRecordBlockEvent?.Invoke(this, new UpdateMemoryBlockRecordBlockEventArgs(recordingBlockNo, recordBlockNo));
        }


    }

    /// <summary>
    /// Per-block state decoded from one row of the memory status sample; the two enums mirror
    /// status bits 0 and 1.
    /// </summary>
    public class MemoryRecordBlock
    {
        public enum RecordStartStatus
        {
            RecordNone,
            RecordStart
        }

        public enum RecordStopStatus
        {
            Recording,
            RecordClose
        }

        public RecordStartStatus RecordStart { get; set; }
        public RecordStopStatus RecordStop { get; set; }
        public bool TriggerStatus { get; set; }
        public long TriggerPointFromBlockRecord { get; set; }
        public long PreTriggerBlockSize { get; set; }
        public long RecordDataSampleNum { get; set; }
        public long TriggerPointFromRecordStart { get; set; }

    }
}
