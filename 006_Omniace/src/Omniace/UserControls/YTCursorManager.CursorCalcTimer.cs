/*
 * Recomputes the YT chart's cursor readouts on each timer tick. These are the X labels of cursors
 * A and B, the target channel's value at each cursor, and the maximum, minimum and average between
 * them; the file path also fills per-channel values for each inserted slot. A tick works only when
 * a request is pending, a cursor panel is visible, no run is active and record conditions exist.
 * It then stops culcTimer and sets culcStatus to Culcing, and the finally block restores both.
 * Recorded data is read from numbered .bin files through RecordedDataFile, while a live memory
 * record is fetched with R01 commands polled through the shared frame buffer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using static Omniace.Models.Constant;
using static Omniace.Models.Slot;
using static Omniace.UserControls.UctlYt;
using Prism.Mvvm;

namespace Omniace.UserControls
{
    public partial class YTCursorManager : BindableBase
    {

        /// <summary>
        /// Each guard up to the rA3100 check returns before the timer is stopped. A tick that does
        /// nothing therefore leaves the timer running and the request untouched, and the next tick
        /// simply checks again. Only past those guards does this run take over the timer and
        /// culcStatus until its finally block.
        /// </summary>
        private async void CulcTimer_TickAsync(object sender, object e)
        {
            // When neither the footer cursor area nor the side-menu cursor control is visible, no
            // readout is on screen, so the tick returns at once.
            if (ViewModel.VisibilityFotterCursor != Visibility.Visible && ViewModel.VisibilitySideMenuCursorControl != Visibility.Visible)
            {
                return;
            }
            // Without a target channel the single-channel statistics cannot be computed. The run
            // still goes on when CursorValueBtnChecked is true, because the per-channel cursor
            // lists further down do not use TargetChannel.
            if (TargetChannel == null && ViewModel.CursorValueBtnChecked == false)
            {
                return;
            }
            if(culcReserved == false)
            {
                //カーソル値演算のリクエストがなければ何もしない。
                return;
            }
            // The handler is async void and awaits file reads, so a tick can arrive while an
            // earlier run is suspended at an await. This check, together with stopping the timer
            // below, keeps two runs from overlapping.
            if (culcStatus == culcStatusEnum.Culcing)
            {
                return;
            }

            // In ArrayMode nothing is computed here, and culcReserved stays set.
            if (ArrayMode)
            {
                return;
            }
            // The record's conditions come from CulcFromRecordFile; before a record or replay
            // hands them over there is no data, and the request waits for a later tick.
            if (rA3100 == null)
            {
                return;
            }

            // The record start time is read again on every run, so Date-notation labels below use
            // the record that is currently loaded.
            dispRecordStartDateTime = rA3100.RecordDataInfo.GetStartDateTimeClass();

            // Stopping the timer and setting Culcing before the first await makes this run
            // exclusive. From here on, the finally block undoes both on every exit, including the
            // early returns inside the try.
            culcTimer.Stop();
            culcStatus = culcStatusEnum.Culcing;

            // The view's block number is copied once so the whole run works on one block, even if
            // the view changes it while the handler waits. In the file path this copy is later
            // replaced by the remapped block number.
            int memoryBlockViewNo = ViewModel.MemoryBlockViewNo;
            // Created before the try so that the finally block can dispose it on every exit,
            // whichever block files the run opens on the way.
            RecordedDataFile recordedDataFile = new(ViewModel.RecordFolder);

            try
            {
                ResourceLoader resourceLoader = ResourceLoader.GetForViewIndependentUse();

                // While the run works, the readouts show the localized "Calculating" text. They
                // are later overwritten by the results, or by "---" placeholders on empty data or
                // on an exception.
                Max = resourceLoader.GetString("Calculating");
                Min = resourceLoader.GetString("Calculating");
                // For the PP data type AVG shows "---" from the start instead of the busy text.
                if(dataType == MainPageViewModel.RecDataPointRead.DataTypeEnum.PP)
                {
                    AVG = "---";
                }
                else
                {
                    AVG = resourceLoader.GetString("Calculating");
                }

                // Zero unless the memory-block code below sets it for Date notation. Every label
                // therefore uses the raw sample position unless a block offset applies.
                dispDateTimeOffsetSamplePoints = 0;
                // Two sources. Recorded data is read back from .bin files when forSaisei is set or
                // the record type is not Memory. Otherwise the else branch fetches a live memory
                // record from the device by R01 requests.
                if ((forSaisei ||
                   RecType != MainPageViewModel.RecordType.Memory))
                {
                    // The request is cleared at the start of the run. If it is set again while
                    // this run works, the next tick after the timer restarts runs again.
                    culcReserved = false;
                    // Drawing positions are recomputed from the cursors' sample positions and the
                    // display scale; for example, sample 200 at a scale of 0.5 gives X = 100.
                    CursorA.X = CursorA.SamplePos * (float)SamplingTime.DisplayConvertScaleFromSample;
                    CursorB.X = CursorB.SamplePos * (float)SamplingTime.DisplayConvertScaleFromSample;

                    var XScale1Local = string.Empty;
                    var XScale2Local = string.Empty;

                    // The size of one frame. Every file offset, frame count and buffer size below
                    // is derived from it.
                    var sampleSizeFromChartBindingAndChannels = sampleSize;
                    string fileName = string.Empty;
                    if (RecType == MainPageViewModel.RecordType.Memory)
                    {
                        // The displayed block number counts from the record's StartBlockNo and
                        // wraps past BlockNum. For example, with BlockNum 10, StartBlockNo 8 and
                        // view 5, the sum 13 becomes block 3.
                        int selectBlockNo = memoryBlockViewNo + ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.StartBlockNo;
                        if (selectBlockNo > ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum)
                        {
                            selectBlockNo = selectBlockNo - ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                        }
                        memoryBlockViewNo = selectBlockNo;
                        // Block numbers are 1-based, so a result of zero or less has no block to
                        // read. The return still passes through finally, which restarts the timer
                        // while the request stays cleared.
                        if (memoryBlockViewNo > 0)
                        {
                            // Each block is its own file, named from fileHeader, the block number
                            // and ".bin"; block 3 opens fileHeader + "3.bin".
                            fileName = fileHeader + memoryBlockViewNo.ToString() + ".bin";
                        }
                        else
                        {
                            return;
                        }
                        // MemoryRecordBlocks is indexed from 0, hence the -1 on the 1-based block
                        // number.
                        var dispMemoryRecordBlock = rA3100.RA3100MemStatus.MemoryRecordBlocks[memoryBlockViewNo - 1];
                        if (ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                        {
                            // In Date notation the labels are shifted by where this block's data
                            // starts within the record: the trigger point minus the pre-trigger
                            // size. Times then count from the record start. For example, a trigger
                            // at 5000 with a pre-trigger of 1000 shifts every label by 4000
                            // samples.
                            dispDateTimeOffsetSamplePoints = dispMemoryRecordBlock.TriggerPointFromRecordStart - dispMemoryRecordBlock.PreTriggerBlockSize;
                        }
                    }
                    else
                    {
                        // Non-memory records open file 1 first. Its size sets how many frames one
                        // file holds, and the cursor reads below reopen whichever file holds each
                        // position.
                        fileName = fileHeader + "1" + ".bin";
                    }
                    // If the file cannot be opened, the run ends with the readouts still showing
                    // the busy text. The finally block restarts the timer, and the request is
                    // already cleared.
                    if ((await recordedDataFile.OpenRecordedDataFile(recordFolderPath + subfolder, fileName)) == false)
                    {
                        return;
                    }

                    var dispXAxisNotationLocal = ViewModel.YTXAxisNotation;
                    // When a saved file is shown outside forSaisei, Date notation falls back to
                    // Time. This local copy, not the view model's setting, drives the label switch
                    // below and the difference formatting at the end.
                    if (!forSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.SaveFile && dispXAxisNotationLocal == MainPageViewModel.XAxisNotationEnum.Date)
                    {
                        dispXAxisNotationLocal = MainPageViewModel.XAxisNotationEnum.Time;
                    }

                    switch (dispXAxisNotationLocal)
                    {
                        case MainPageViewModel.XAxisNotationEnum.Time:
                            // Time labels convert the raw sample position with SamplingTime. Each
                            // call fills the two ref strings, which are copied to cursor A before
                            // the same locals are reused for cursor B.
                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorA.SamplePos, ref XScale1Local, ref XScale2Local);
                            CursorA.XString1 = XScale1Local;
                            CursorA.XString2 = XScale2Local;

                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorB.SamplePos, ref XScale1Local, ref XScale2Local);
                            CursorB.XString1 = XScale1Local;
                            CursorB.XString2 = XScale2Local;
                            break;

                        case MainPageViewModel.XAxisNotationEnum.Date:
                            // Date labels add the block offset and pass the record start time, so
                            // the strings come out as timestamps counted from the record start.
                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorA.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local, true, dispRecordStartDateTime);
                            CursorA.XString1 = XScale1Local;
                            CursorA.XString2 = XScale2Local;

                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorB.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local, true, dispRecordStartDateTime);
                            CursorB.XString1 = XScale1Local;
                            CursorB.XString2 = XScale2Local;
                            break;

                        case MainPageViewModel.XAxisNotationEnum.Point:
                            // Point labels take no sampling time and show the sample index itself;
                            // the offset added here is only nonzero in Date notation, so it stays
                            // zero.
                            MainPageViewModel.GetXAxisScaleStringAllItem(CursorA.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local);
                            CursorA.XString1 = XScale1Local;
                            CursorA.XString2 = XScale2Local;

                            MainPageViewModel.GetXAxisScaleStringAllItem(CursorB.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local);
                            CursorB.XString1 = XScale1Local;
                            CursorB.XString2 = XScale2Local;

                            break;
                    }

                    // The size from which the number of frames per file is derived. If it stays
                    // zero, the run takes the placeholder branch below.
                    var totalSamples = (UInt64)0;

                    if (!forSaisei)
                    {
                        // While recording to Printer or SSD with a single record file, the status'
                        // RecordWriteSize is used. With more files, the run uses the size of file
                        // 1 opened above. A Memory record in this state leaves the size at zero,
                        // so the readouts are cleared.
                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                        {
                            switch (ViewModel.SelectedRecordType)
                            {
                                case MainPageViewModel.RecordType.Printer:
                                    var printerRecordStatus = rA3100.RA3100Status.PrinterRecordStatus;
                                    if (printerRecordStatus.RecordFileNum == 1)
                                    {
                                        totalSamples = (UInt64)printerRecordStatus.RecordWriteSize;
                                    }
                                    else
                                    {
                                        totalSamples = (UInt64)await recordedDataFile.GetFileSize();
                                    }
                                    break;
                                case MainPageViewModel.RecordType.SSD:
                                    var ssdRecordStatus = rA3100.RA3100Status.SSDRecordStatus;
                                    if (ssdRecordStatus.RecordFileNum == 1)
                                    {
                                        totalSamples = (UInt64)ssdRecordStatus.RecordWriteSize;
                                    }
                                    else
                                    {
                                        totalSamples = (UInt64)await recordedDataFile.GetFileSize();
                                    }
                                    break;
                                case MainPageViewModel.RecordType.Memory:
                                    break;
                            }
                        }
                        else
                        {
                            // Outside the Record display state, and whenever forSaisei is set, the
                            // size comes from file 1.
                            totalSamples = (UInt64)await recordedDataFile.GetFileSize();
                        }

                    }
                    else
                    {
                        totalSamples = (UInt64)await recordedDataFile.GetFileSize();
                    }

                    // The buffer holds YTChartHztPoint frames. Single-cursor reads use only the
                    // first frame, and the chunked range loop caps each read at this many frames,
                    // so no read overruns it.
                    byte[] valueBuffer = new byte[sampleSizeFromChartBindingAndChannels * YTChartHztPoint];
                    // Every file is treated as holding this many frames, and cursor positions are
                    // split into a file and a frame with it. For example, a size of 64000 with
                    // 64-byte frames gives 1000 frames per file.
                    var samplesPerFile = totalSamples / (UInt64)sampleSizeFromChartBindingAndChannels;

                    // An empty record sets every readout to empty strings or "---" and formats a
                    // zero difference. It then returns through finally, so the timer restarts.
                    if (totalSamples == 0)
                    {
                        CursorA.XString1 = string.Empty;
                        CursorA.XString2 = string.Empty;
                        CursorA.YString = string.Empty;

                        CursorB.XString1 = string.Empty;
                        CursorB.XString2 = string.Empty;
                        CursorB.YString = string.Empty;

                        Max = "---";
                        Min = "---";
                        AVG = "---";

                        // A zero difference is still formatted with SamplingTime, so the
                        // difference fields show a zero span rather than staying on older text.
                        DiffABX = 0;
                        DiffABY = 0;
                        MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, (long)DiffABX, ref XScale1Local, ref XScale2Local);
                        DiffABXString1 = XScale1Local;
                        DiffABXString2 = XScale2Local;

                        return;
                    }
                    else
                    {
                        int blockNo;
                        int sampleNo;
                        int framesToRead;

                        // Single-channel statistics for TargetChannel: the value at cursor A, the
                        // value at cursor B, and the maximum, minimum and average over the frames
                        // between them.
                        if (TargetChannel != null)
                        {
                            if (RecType == MainPageViewModel.RecordType.Memory)
                            {
                                blockNo = memoryBlockViewNo;
                            }
                            else
                            {
                                // A cursor position is split into a file and a frame. With 1000
                                // frames per file, SamplePos 2500 gives block 3 (2500 / 1000 + 1)
                                // and frame 500 (2500 % 1000). Memory records keep the fixed block
                                // and use only the remainder.
                                blockNo = (int)((UInt64)CursorA.SamplePos / samplesPerFile + 1);
                            }
                            sampleNo = (int)((UInt64)CursorA.SamplePos % samplesPerFile);
                            framesToRead = 1;
                            // The file for the computed block is reopened before each read, since
                            // the two cursors and the range may lie in different files.
                            await recordedDataFile.OpenRecordedDataFile(recordFolderPath + subfolder, fileHeader + blockNo.ToString() + ".bin");
                            // One frame's worth of bytes is read at byte offset frame × frame
                            // size. readFrames is the returned byte count divided by the frame
                            // size. When it is 0 nothing was decoded, and the cursor keeps its
                            // previous Y.
                            var readFrames = (long)(await recordedDataFile.ReadBinData(valueBuffer, (uint)sampleSizeFromChartBindingAndChannels, (uint)(sampleNo * sampleSizeFromChartBindingAndChannels))) / sampleSizeFromChartBindingAndChannels;

                            Int32 downSampledValue = 0;
                            Int32 ddownSampledValue = 0;

                            if (readFrames > 0)
                            {
                                // Normal data stores one count per channel at PacketPosNormal, so
                                // both variables receive the same count. PP data stores a pair per
                                // channel. The value at PacketPosPP goes to ddownSampledValue, and
                                // the value ByteWidth bytes later goes to downSampledValue.
                                if (normalType)
                                {
                                    // Only 2- and 4-byte channels are decoded here; any other
                                    // width leaves both counts as they were, 0 for cursor A.
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosNormal));
                                            ddownSampledValue = downSampledValue;
                                            break;
                                        case 4:
                                            downSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosNormal));
                                            ddownSampledValue = downSampledValue;
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosPP + TargetChannel.ByteWidth));
                                            ddownSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosPP));
                                            break;
                                        case 4:
                                            downSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosPP + TargetChannel.ByteWidth));
                                            ddownSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosPP));
                                            break;
                                    }
                                }

                                // With WaveInversion, the first value of a PP pair becomes the
                                // cursor's Y instead of the second. In normal data the two are
                                // equal, so inversion makes no difference here.
                                if (TargetChannel.WaveInversion)
                                {
                                    CursorA.Y = TargetChannel.ADCountToAnalog(ddownSampledValue);

                                }
                                else
                                {
                                    CursorA.Y = TargetChannel.ADCountToAnalog(downSampledValue);
                                }
                            }

                            // Cursor B repeats the cursor A read at its own position. It
                            // overwrites downSampledValue and ddownSampledValue, which later seed
                            // the range statistics if the range's first read returns nothing.
                            if (RecType == MainPageViewModel.RecordType.Memory)
                            {
                                blockNo = memoryBlockViewNo;
                            }
                            else
                            {
                                blockNo = (int)((UInt64)CursorB.SamplePos / samplesPerFile + 1);
                            }
                            sampleNo = (int)((UInt64)CursorB.SamplePos % samplesPerFile);
                            framesToRead = 1;
                            await recordedDataFile.OpenRecordedDataFile(recordFolderPath + subfolder, fileHeader + blockNo.ToString() + ".bin");
                            readFrames = (long)(await recordedDataFile.ReadBinData(valueBuffer, (uint)sampleSizeFromChartBindingAndChannels, (uint)(sampleNo * sampleSizeFromChartBindingAndChannels))) / sampleSizeFromChartBindingAndChannels;

                            if (readFrames > 0)
                            {
                                if (normalType)
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosNormal));
                                            ddownSampledValue = downSampledValue;
                                            break;
                                        case 4:
                                            downSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosNormal));
                                            ddownSampledValue = downSampledValue;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Same pair layout as for cursor A: the value at PacketPosPP
                                    // is the first of the pair, and the value ByteWidth bytes on
                                    // is the second.
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            ddownSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosPP));
                                            downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosPP + TargetChannel.ByteWidth));
                                            break;
                                        case 4:
                                            ddownSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosPP));
                                            downSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosPP + TargetChannel.ByteWidth));
                                            break;
                                    }
                                }

                                if (TargetChannel.WaveInversion)
                                {
                                    CursorB.Y = TargetChannel.ADCountToAnalog(ddownSampledValue);
                                }
                                else
                                {
                                    CursorB.Y = TargetChannel.ADCountToAnalog(downSampledValue);
                                }
                            }

                            // The range always starts at the lower cursor and includes both ends;
                            // for example, A = 120 and B = 100 read from frame 100, 21 frames in
                            // all. For memory records the block stays fixed, and only the frame
                            // within it comes from the position.
                            if (RecType == MainPageViewModel.RecordType.Memory)
                            {
                                if (CursorA.SamplePos < CursorB.SamplePos)
                                {
                                    blockNo = memoryBlockViewNo;
                                    sampleNo = (int)((UInt64)CursorA.SamplePos % samplesPerFile);
                                    framesToRead = (int)(CursorB.SamplePos - CursorA.SamplePos) + 1;
                                }
                                else
                                {
                                    blockNo = memoryBlockViewNo;
                                    sampleNo = (int)((UInt64)CursorB.SamplePos % samplesPerFile);
                                    framesToRead = (int)(CursorA.SamplePos - CursorB.SamplePos) + 1;
                                }
                            }
                            else
                            {
                                if (CursorA.SamplePos < CursorB.SamplePos)
                                {
                                    blockNo = (int)((UInt64)CursorA.SamplePos / samplesPerFile + 1);
                                    sampleNo = (int)((UInt64)CursorA.SamplePos % samplesPerFile);
                                    framesToRead = (int)(CursorB.SamplePos - CursorA.SamplePos) + 1;
                                }
                                else
                                {
                                    blockNo = (int)((UInt64)CursorB.SamplePos / samplesPerFile + 1);
                                    sampleNo = (int)((UInt64)CursorB.SamplePos % samplesPerFile);
                                    framesToRead = (int)(CursorA.SamplePos - CursorB.SamplePos) + 1;
                                }
                            }

                            if (framesToRead == 0)
                            {
                                return;
                            }
                            // Accumulates the counts over the range. It is divided by framesToRead
                            // for AVG and is used only for normal data.
                            long sumOfMeasures = 0;
                            await recordedDataFile.OpenRecordedDataFile(recordFolderPath + subfolder, fileHeader + blockNo.ToString() + ".bin");
                            // The first frame of the range is read once to seed the running
                            // maximum and minimum. The loop below reads that frame again, which
                            // changes neither extreme.
                            readFrames = (long)(await recordedDataFile.ReadBinData(valueBuffer, (uint)sampleSizeFromChartBindingAndChannels, (uint)(sampleNo * sampleSizeFromChartBindingAndChannels))) / sampleSizeFromChartBindingAndChannels;

                            if (readFrames > 0)
                            {
                                if (normalType)
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosNormal));
                                            ddownSampledValue = downSampledValue;
                                            break;
                                        case 4:
                                            downSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosNormal));
                                            ddownSampledValue = downSampledValue;
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            ddownSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosPP));
                                            downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, TargetChannel.PacketPosPP + TargetChannel.ByteWidth));
                                            break;
                                        case 4:
                                            ddownSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosPP));
                                            downSampledValue = (BitConverter.ToInt32(valueBuffer, TargetChannel.PacketPosPP + TargetChannel.ByteWidth));
                                            break;
                                    }
                                }
                            }

                            // maxCountLeft tracks the highest downSampledValue and minCountLeft
                            // the lowest ddownSampledValue. In PP data these come from the two
                            // values of each pair; in normal data both track the same count.
                            var maxCountLeft = downSampledValue;
                            var minCountLeft = ddownSampledValue;
                            long readFramesTotal = 0;
                            var framesToReadLocal = (uint)0;
                            bool completed = false;
                            // Reads the range in chunks of at most YTChartHztPoint frames, never
                            // past the end of a file. Each pass folds its frames into the maximum,
                            // minimum and sum, then advances sampleNo and moves to the next block
                            // when the file is exhausted.
                            while (!completed)
                            {
                                // culcCancelFlg is checked before every chunk, so a cancel ends
                                // the run between reads. The finally block clears the flag again.
                                if (culcCancelFlg)
                                {
                                    return;
                                }
                                try
                                    {
                                        // Reopened on each pass because blockNo may have advanced
                                        // at the end of the previous chunk. If the open throws,
                                        // the run ends quietly through finally.
                                        await recordedDataFile.OpenRecordedDataFile(recordFolderPath + subfolder, fileHeader + blockNo.ToString() + ".bin");
                                    }
                                catch (Exception)
                                    {
                                        return;
                                    }
                                // For example, if YTChartHztPoint were 1000 and 2500 frames were
                                // wanted, the passes request 1000, 1000 and 500 frames, unless a
                                // file end cuts one of them shorter.
                                if ((framesToRead - readFramesTotal) > YTChartHztPoint)
                                {
                                    framesToReadLocal = (uint)YTChartHztPoint;
                                }
                                else
                                {
                                    framesToReadLocal = (uint)(framesToRead - readFramesTotal);
                                }

                                // Stops a chunk at the end of the current file. With 1000 frames
                                // per file and sampleNo 900, at most 100 frames are read, and the
                                // next pass starts at frame 0 of the following block.
                                if ((UInt64)((long)samplesPerFile - sampleNo) < framesToReadLocal)
                                {
                                    framesToReadLocal = (uint)((long)samplesPerFile - sampleNo);
                                }
                                // Requests frames × frame size bytes at byte offset sampleNo ×
                                // frame size. Frame i in valueBuffer then starts at i × frame
                                // size, to which the channel's packet position is added.
                                var result = await recordedDataFile.ReadBinData(valueBuffer, framesToReadLocal * (uint)sampleSizeFromChartBindingAndChannels, (uint)(sampleNo * sampleSizeFromChartBindingAndChannels));
                                readFrames = (long)(result / (uint)sampleSizeFromChartBindingAndChannels);
                                readFramesTotal = readFramesTotal + readFrames;
                                for (var i = 0; i < readFrames; i++)
                                {
                                    if (normalType)
                                    {
                                        switch (TargetChannel.ByteWidth)
                                        {
                                            case 2:
                                                downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, (int)(sampleSizeFromChartBindingAndChannels * i + TargetChannel.PacketPosNormal)));
                                                ddownSampledValue = downSampledValue;
                                                break;
                                            case 4:
                                                downSampledValue = (BitConverter.ToInt32(valueBuffer, (int)(sampleSizeFromChartBindingAndChannels * i + TargetChannel.PacketPosNormal)));
                                                ddownSampledValue = downSampledValue;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (TargetChannel.ByteWidth)
                                        {
                                            case 2:
                                                ddownSampledValue = ((int)BitConverter.ToInt16(valueBuffer, (int)(sampleSizeFromChartBindingAndChannels * i + TargetChannel.PacketPosPP)));
                                                downSampledValue = ((int)BitConverter.ToInt16(valueBuffer, (int)(sampleSizeFromChartBindingAndChannels * i + TargetChannel.PacketPosPP + TargetChannel.ByteWidth)));
                                                break;
                                            case 4:
                                                ddownSampledValue = (BitConverter.ToInt32(valueBuffer, (int)(sampleSizeFromChartBindingAndChannels * i + TargetChannel.PacketPosPP)));
                                                downSampledValue = (BitConverter.ToInt32(valueBuffer, (int)(sampleSizeFromChartBindingAndChannels * i + TargetChannel.PacketPosPP + TargetChannel.ByteWidth)));
                                                break;
                                        }
                                    }

                                    // Both extremes are compared against different members of a PP
                                    // pair: the maximum against the second value, the minimum
                                    // against the first.
                                    if (downSampledValue > maxCountLeft)
                                    {
                                        maxCountLeft = downSampledValue;
                                    }
                                    if (ddownSampledValue < minCountLeft)
                                    {
                                        minCountLeft = ddownSampledValue;
                                    }

                                    // The sum follows the same value the cursor readings use:
                                    // ddownSampledValue when the channel is inverted,
                                    // downSampledValue otherwise.
                                    if (TargetChannel.WaveInversion)
                                    {
                                        sumOfMeasures = sumOfMeasures + ddownSampledValue;
                                    }
                                    else
                                    {
                                        sumOfMeasures = sumOfMeasures + downSampledValue;
                                    }
                                }

                                // The loop is done once the frames read reach framesToRead. The
                                // finally block later sets Waiting and clears the flag again as
                                // well.
                                if (readFramesTotal >= (long)framesToRead)
                                {
                                    culcCancelFlg = false;
                                    culcStatus = culcStatusEnum.Waiting;
                                    break;
                                }
                                else
                                {
                                    // Moves past the frames just read. A position at or beyond
                                    // samplesPerFile wraps to frame 0 of the next block.
                                    sampleNo = (int)(sampleNo + readFrames);
                                    if ((UInt64)sampleNo >= samplesPerFile)
                                    {
                                        blockNo++;
                                        sampleNo = 0;
                                    }
                                }
                            }

                            // With WaveInversion, the lowest count feeds Max and the highest feeds
                            // Min. Each is converted by ADCountToAnalog, formatted with
                            // MeasuredValueDisplayFormat and followed by the channel's unit text.
                            if (TargetChannel.WaveInversion)
                            {
                                Max = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(minCountLeft), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                                Min = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(maxCountLeft), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                            }
                            else
                            {
                                Max = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(maxCountLeft), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                                Min = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(minCountLeft), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                            }

                            // The average is the mean count converted once; for example, a sum of
                            // 1500 over 3 frames gives 500 counts before conversion. Because the
                            // division is decimal, no integer rounding occurs. PP data shows
                            // "---".
                            if (normalType)
                            {
                                AVG = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog((decimal)sumOfMeasures / (decimal)framesToRead), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                            }
                            else
                            {
                                AVG = "---";
                            }
                        }

                        // Per-channel readout for cursor A. The frame at its position is read
                        // once, and every channel of each inserted slot is decoded from it into
                        // CursorA.YList. This runs even without a TargetChannel.
                        if (RecType == MainPageViewModel.RecordType.Memory)
                        {
                            blockNo = memoryBlockViewNo;
                        }
                        else
                        {
                            blockNo = (int)((UInt64)CursorA.SamplePos / samplesPerFile + 1);
                        }
                        sampleNo = (int)((UInt64)CursorA.SamplePos % samplesPerFile);
                        framesToRead = 1;
                        await recordedDataFile.OpenRecordedDataFile(recordFolderPath + subfolder, fileHeader + blockNo.ToString() + ".bin");

                        var sampleData = (long)(await recordedDataFile.ReadBinData(valueBuffer, (uint)sampleSizeFromChartBindingAndChannels, (uint)(sampleNo * sampleSizeFromChartBindingAndChannels))) / sampleSizeFromChartBindingAndChannels;
                        Int32 countValue = 0;
                        Int32 dcountValue = 0;

                        if (sampleData > 0)
                        {
                            // The slot and channel layout always comes from RA3100ForSaisei,
                            // whichever source was read. Only slots whose status is Inserted or
                            // NewInserted are decoded.
                            for (int Module_no = 0; Module_no < SlotNum; Module_no++)
                            {
                                if (ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Status == Slot.SlotStatus.Inserted || ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Status == Slot.SlotStatus.NewInserted)
                                {
                                    // The switch has only a default case, so every module type is
                                    // decoded the same way.
                                    switch (ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Module.Type)
                                    {
                                        default:
                                            for (int Channel_no = 0; Channel_no < ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Module.ChannelNum; Channel_no++)
                                            {
                                                var channel = ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Module.Channels[Channel_no];

                                                // Unlike the target-channel reads, this also decodes
                                                // 1-byte channels. In PP data those take the byte at
                                                // PacketPosNormal + 2 as the count and the byte at
                                                // PacketPosNormal as the paired value; wider
                                                // channels use PacketPosPP as above.
                                                if (normalType)
                                                {
                                                    switch (channel.ByteWidth)
                                                    {
                                                        case 1:
                                                            countValue = (Int32)(valueBuffer[channel.PacketPosNormal]);
                                                            dcountValue = countValue;
                                                            break;
                                                        case 2:
                                                            countValue = (Int32)BitConverter.ToInt16(valueBuffer, (int)(channel.PacketPosNormal));
                                                            dcountValue = countValue;
                                                            break;
                                                        case 4:
                                                            countValue = BitConverter.ToInt32(valueBuffer, (int)(channel.PacketPosNormal));
                                                            dcountValue = countValue;
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    switch (channel.ByteWidth)
                                                    {
                                                        case 1:
                                                            countValue = (Int32)(valueBuffer[channel.PacketPosNormal + 2]);
                                                            dcountValue = (Int32)(valueBuffer[channel.PacketPosNormal]);
                                                            break;
                                                        case 2:
                                                            countValue = BitConverter.ToInt16(valueBuffer, (int)(channel.PacketPosPP + channel.ByteWidth));
                                                            dcountValue = BitConverter.ToInt16(valueBuffer, (int)(channel.PacketPosPP));
                                                            break;
                                                        case 4:
                                                            countValue = BitConverter.ToInt32(valueBuffer, (int)(channel.PacketPosPP + channel.ByteWidth));
                                                            dcountValue = BitConverter.ToInt32(valueBuffer, (int)(channel.PacketPosPP));
                                                            break;
                                                    }
                                                }

                                                // Channels of CompareChType store the raw paired
                                                // count without ADCountToAnalog. Other channels are
                                                // converted, using the paired value when
                                                // WaveInversion is set.
                                                if (channel.Type == ModuleRA30_105Channel.CompareChType)
                                                {
                                                    // YList gives each slot four entries; for example,
                                                    // slot 2, channel 1 lands at index 9.
                                                    CursorA.YList[Module_no * 4 + Channel_no] = dcountValue;
                                                }
                                                else
                                                {
                                                    if (channel.WaveInversion)
                                                    {
                                                        CursorA.YList[Module_no * 4 + Channel_no] = channel.ADCountToAnalog(dcountValue);
                                                    }
                                                    else
                                                    {
                                                        CursorA.YList[Module_no * 4 + Channel_no] = channel.ADCountToAnalog(countValue);
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }

                        // The same per-channel decoding for cursor B at its own block and frame.
                        // This pass also fills DiffABYList, because both cursors' values are known
                        // by then.
                        if (RecType == MainPageViewModel.RecordType.Memory)
                        {
                            blockNo = memoryBlockViewNo;
                        }
                        else
                        {
                            blockNo = (int)((UInt64)CursorB.SamplePos / samplesPerFile + 1);
                        }
                        sampleNo = (int)((UInt64)CursorB.SamplePos % samplesPerFile);
                        framesToRead = 1;
                        await recordedDataFile.OpenRecordedDataFile(recordFolderPath + subfolder, fileHeader + blockNo.ToString() + ".bin");

                        sampleData = (long)(await recordedDataFile.ReadBinData(valueBuffer, (uint)sampleSizeFromChartBindingAndChannels, (uint)(sampleNo * sampleSizeFromChartBindingAndChannels))) / sampleSizeFromChartBindingAndChannels;
                        countValue = 0;
                        dcountValue = 0;

                        if (sampleData > 0)
                        {
                            for (int Module_no = 0; Module_no < SlotNum; Module_no++)
                            {
                                if (ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Status == Slot.SlotStatus.Inserted || ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Status == Slot.SlotStatus.NewInserted)
                                {
                                    switch (ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Module.Type)
                                    {
                                        default:
                                            for (int Channel_no = 0; Channel_no < ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Module.ChannelNum; Channel_no++)
                                            {
                                                var channel = ViewModel.MainControl.RA3100ForSaisei.Slot[Module_no].Module.Channels[Channel_no];

                                                if (normalType)
                                                {
                                                    switch (channel.ByteWidth)
                                                    {
                                                        case 1:
                                                            countValue = (Int32)(valueBuffer[channel.PacketPosNormal]);
                                                            dcountValue = countValue;
                                                            break;
                                                        case 2:
                                                            countValue = BitConverter.ToInt16(valueBuffer, (int)(channel.PacketPosNormal));
                                                            dcountValue = countValue;
                                                            break;
                                                        case 4:
                                                            countValue = BitConverter.ToInt32(valueBuffer, (int)(channel.PacketPosNormal));
                                                            dcountValue = countValue;
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    switch (channel.ByteWidth)
                                                    {
                                                        case 1:
                                                            countValue = (Int32)(valueBuffer[channel.PacketPosNormal + 2]);
                                                            dcountValue = (Int32)(valueBuffer[channel.PacketPosNormal]);
                                                            break;
                                                        case 2:
                                                            countValue = BitConverter.ToInt16(valueBuffer, (int)(channel.PacketPosPP + channel.ByteWidth));
                                                            dcountValue = BitConverter.ToInt16(valueBuffer, (int)(channel.PacketPosPP));
                                                            break;
                                                        case 4:
                                                            countValue = BitConverter.ToInt32(valueBuffer, (int)(channel.PacketPosPP + channel.ByteWidth));
                                                            dcountValue = BitConverter.ToInt32(valueBuffer, (int)(channel.PacketPosPP));
                                                            break;
                                                    }
                                                }

                                                if (channel.Type == ModuleRA30_105Channel.CompareChType)
                                                {
                                                    CursorB.YList[Module_no * 4 + Channel_no] = dcountValue;
                                                }
                                                else
                                                {
                                                    if (channel.WaveInversion)
                                                    {
                                                        CursorB.YList[Module_no * 4 + Channel_no] = channel.ADCountToAnalog(dcountValue);
                                                    }
                                                    else
                                                    {
                                                        CursorB.YList[Module_no * 4 + Channel_no] = channel.ADCountToAnalog(countValue);
                                                    }
                                                }

                                                // The absolute difference per channel. It reads
                                                // CursorA.YList as filled by the previous pass, so
                                                // the A pass has to run before this one.
                                                DiffABYList[Module_no * 4 + Channel_no] = Math.Abs(CursorA.YList[Module_no * 4 + Channel_no] - CursorB.YList[Module_no * 4 + Channel_no]);

                                            }
                                            break;
                                    }
                                }
                            }
                        }

                        //差
                        DiffABX = Math.Abs(CursorA.SamplePos - CursorB.SamplePos);
                        // The target channel's Y difference. DiffABX above is the distance in
                        // samples; for example, A = 120 and B = 100 give 20.
                        DiffABY = Math.Abs(CursorA.Y - CursorB.Y);
                        // Outside Point notation, including Date, the sample distance is formatted
                        // as a span with SamplingTime. In Point notation it is shown as a number
                        // of samples.
                        if (dispXAxisNotationLocal != MainPageViewModel.XAxisNotationEnum.Point)
                        {
                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, (long)DiffABX, ref XScale1Local, ref XScale2Local);
                            DiffABXString1 = XScale1Local;
                            DiffABXString2 = XScale2Local;
                        }
                        else
                        {
                            MainPageViewModel.GetXAxisScaleStringAllItem((long)DiffABX, ref XScale1Local, ref XScale2Local);
                            DiffABXString1 = XScale1Local;
                            DiffABXString2 = XScale2Local;
                        }
                    }
                }
                else
                {
                    // The live memory record path. When RecordActive equals 2, the request is
                    // dropped and nothing is read.
                    if (ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2)
                    {
                        culcReserved = false;
                        return;
                    }
                    // The frame size is copied once, so transfer sizes and frame offsets below use
                    // one value for the whole run.
                    var sampleSizeLocal = sampleSize;
                    var memRecordParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;
                    var memStatus = ViewModel.MainControl.RA3100.RA3100MemStatus;
                    // A view number of zero or less has no block to read, so the request is
                    // dropped.
                    if (memoryBlockViewNo <= 0)
                    {
                        culcReserved = false;
                        return;
                    }
                    // This path takes the block straight from MainControl.RA3100 at the view's
                    // number. The file path instead remaps the number with StartBlockNo and uses
                    // rA3100.
                    var dispMemoryRecordBlock = ViewModel.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[memoryBlockViewNo - 1];
                    if (ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                    {
                        // The Date offset here is one sample smaller than in the file path; for
                        // example, a trigger at 5000 with a pre-trigger of 1000 gives 3999.
                        dispDateTimeOffsetSamplePoints = dispMemoryRecordBlock.TriggerPointFromRecordStart - dispMemoryRecordBlock.PreTriggerBlockSize - 1;
                    }

                    var XScale1Local = string.Empty;
                    var XScale2Local = string.Empty;
                    // The labels are built exactly as in the file path, including the fallback
                    // from Date to Time for a saved file shown outside forSaisei.
                    var dispXAxisNotationLocal = ViewModel.YTXAxisNotation;
                    if (!forSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.SaveFile && dispXAxisNotationLocal == MainPageViewModel.XAxisNotationEnum.Date)
                    {
                        dispXAxisNotationLocal = MainPageViewModel.XAxisNotationEnum.Time;
                    }

                    switch (dispXAxisNotationLocal)
                    {
                        case MainPageViewModel.XAxisNotationEnum.Time:
                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorA.SamplePos, ref XScale1Local, ref XScale2Local);
                            CursorA.XString1 = XScale1Local;
                            CursorA.XString2 = XScale2Local;

                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorB.SamplePos, ref XScale1Local, ref XScale2Local);
                            CursorB.XString1 = XScale1Local;
                            CursorB.XString2 = XScale2Local;
                            break;

                        case MainPageViewModel.XAxisNotationEnum.Date:
                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorA.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local, true, dispRecordStartDateTime);
                            CursorA.XString1 = XScale1Local;
                            CursorA.XString2 = XScale2Local;

                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, CursorB.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local, true, dispRecordStartDateTime);
                            CursorB.XString1 = XScale1Local;
                            CursorB.XString2 = XScale2Local;
                            break;

                        case MainPageViewModel.XAxisNotationEnum.Point:
                            MainPageViewModel.GetXAxisScaleStringAllItem(CursorA.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local);
                            CursorA.XString1 = XScale1Local;
                            CursorA.XString2 = XScale2Local;

                            MainPageViewModel.GetXAxisScaleStringAllItem(CursorB.SamplePos + dispDateTimeOffsetSamplePoints, ref XScale1Local, ref XScale2Local);
                            CursorB.XString1 = XScale1Local;
                            CursorB.XString2 = XScale2Local;

                            break;
                    }

                    // Holds the lower and the higher cursor position, whichever cursor is which.
                    // The range includes both ends, so positions 100 and 120 give 21 measures.
                    var cursorAStart = 0L;
                    var cursorAEnd = 0L;
                    if (CursorA.SamplePos < CursorB.SamplePos)
                    {
                        cursorAStart = CursorA.SamplePos;
                        cursorAEnd = CursorB.SamplePos;
                    }
                    else
                    {
                        cursorAStart = CursorB.SamplePos;
                        cursorAEnd = CursorA.SamplePos;
                    }

                    var numberOfMeasures = cursorAEnd - cursorAStart + 1;
                    var numberOfMeasuresLeft = numberOfMeasures;
                    // anyValue marks that no sample has been seen yet, so the first decoded count
                    // seeds maxCount, minCount and maxCountLeft.
                    var anyValue = true;
                    var maxCount = 0;
                    var minCount = 0;
                    var maxCountLeft = 0;
                    var minCountLeft2 = 0;
                    var sumOfMeasures = 0L;
                    Int32 countValue = 0;
                    var completed = false;
                    var cancelled = false;
                    // The device is queried only while the YT chart's own memory reader is
                    // Suspended. Otherwise this branch leaves culcReserved set, with the X labels
                    // already updated, and a later tick tries again.
                    if (uctlYt.readMemRecDataStatusYT == ReadMemDataStatusEnum.Suspended)
                    {
                        culcReserved = false;
                        cancelled = false;

                        // A range that fits in one transfer is fetched with a single R01 request.
                        // Larger ranges go to the else branch, which reads each cursor separately
                        // and then the range in chunks.
                        if (numberOfMeasures <= Constant.YTChartHztPoint)
                        {
                            // Waits in blocking 100 ms sleeps until readMemRecDataStatusCsrPrt is
                            // Suspended. It then marks readMemRecDataStatusCsrMath InProgress
                            // until the data has arrived.
                            while (uctlYt.readMemRecDataStatusCsrPrt != ReadMemDataStatusEnum.Suspended)
                            {
                                Thread.Sleep(100);
                            }
                            uctlYt.readMemRecDataStatusCsrMath = ReadMemDataStatusEnum.InProgress;

                            var transferCount = Math.Min((long)Constant.YTChartHztPoint, (long)numberOfMeasures);

                            // Retries until a response arrives. Each attempt saves the current
                            // frame timestamp, sends R01 and polls for the timestamp to change.
                            // Leaving the Suspended state or 5000 ms without a change counts as a
                            // timeout, and after 100 ms the request is sent again.
                            while (!completed)
                            {
                                var oldfrmSecs = gBMMemoryFrameSampleData.ulTimeSecs;
                                var oldfrmNSecs = gBMMemoryFrameSampleData.ulTimeNSecs;
                                // The R01 arguments are block number, start sample and count. The
                                // start is RecordDataSampleNum minus the block's sample size plus
                                // the range start; for example, 10000 − 4000 + 100 = 6100.
                                ViewModel.MainControl.ComRACentral.SendCmd(Models.ComRACentral.CommandCode.R01, memoryBlockViewNo.ToString() + "," + (dispMemoryRecordBlock.RecordDataSampleNum - memRecordParameter.GetBlockSampleSize() + cursorAStart).ToString() + "," + transferCount.ToString());
                                var startTimeOfCommand = sw.ElapsedMilliseconds;
                                var commandTimeout = false;

                                //ファームウエアが最新フレームデータを更新し始めるまで待つ
                                while (oldfrmSecs == gBMMemoryFrameSampleData.ulTimeSecs && oldfrmNSecs == gBMMemoryFrameSampleData.ulTimeNSecs)
                                {
                                    Thread.Sleep(10);
                                    if (uctlYt.readMemRecDataStatusYT != ReadMemDataStatusEnum.Suspended)
                                    {
                                        commandTimeout = true;
                                        break;
                                    }

                                    // Each poll refreshes gBMMemoryFrameSampleData from the frame
                                    // buffer, asking for frame size × transferCount bytes. The
                                    // loop condition then compares its timestamp with the one
                                    // saved before the command.
                                    gBMMemoryFrameBuffer.GBMReadCurrentSampleEx(gBMMemoryFrameSampleData, (int)(sampleSizeLocal * transferCount));


                                    if (sw.ElapsedMilliseconds - startTimeOfCommand > 5000)
                                    {
                                        commandTimeout = true;
                                        break;
                                    }
                                }
                                if (commandTimeout == false)
                                {
                                    completed = true;
                                }
                                else
                                {
                                    Thread.Sleep(100);
                                }
                            }
                            uctlYt.readMemRecDataStatusCsrMath = ReadMemDataStatusEnum.Suspended;

                            // dVal holds the transferred frames back to back, so frame i starts at
                            // i × frame size.
                            var recData = gBMMemoryFrameSampleData.dVal;
                            anyValue = true;
                            for (var i = 0; i < transferCount; i++)
                            {
                                // In PP data only the value at PacketPosPP is read here, one count
                                // per frame. The file path, by contrast, reads both values of each
                                // pair.
                                if (normalType)
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            countValue = BitConverter.ToInt16(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosNormal));
                                            break;
                                        case 4:
                                            countValue = BitConverter.ToInt32(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosNormal));
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            countValue = BitConverter.ToInt16(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosPP));
                                            break;
                                        case 4:
                                            countValue = BitConverter.ToInt32(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosPP));
                                            break;
                                    }
                                }

                                if (anyValue)
                                {
                                    maxCount = countValue;
                                    minCount = countValue;
                                    maxCountLeft = countValue;
                                    anyValue = false;
                                }
                                else
                                {
                                    if (countValue > maxCount)
                                    {
                                        maxCount = countValue;
                                    }
                                    if (countValue < minCount)
                                    {
                                        minCount = countValue;
                                    }
                                }
                                // Every count in the transfer enters the sum, including the first,
                                // which also seeded the extremes.
                                sumOfMeasures = sumOfMeasures + countValue;
                            }
                            // After the loop, countValue holds the range's last frame. Together
                            // with maxCountLeft, the range's first frame, it gives both cursor
                            // values without separate requests.
                            minCountLeft2 = countValue;

                            // The cursor at the lower position gets the first sample, and the
                            // other cursor gets the last. For example, A at 120 and B at 100 give
                            // B the first sample and A the last.
                            if (CursorA.SamplePos < CursorB.SamplePos)
                            {
                                CursorA.Y = TargetChannel.ADCountToAnalog(maxCountLeft);
                                CursorB.Y = TargetChannel.ADCountToAnalog(minCountLeft2);
                            }
                            else
                            {
                                CursorA.Y = TargetChannel.ADCountToAnalog(minCountLeft2);
                                CursorB.Y = TargetChannel.ADCountToAnalog(maxCountLeft);
                            }
                        }
                        else
                        {
                            // Larger range. Each cursor's value is first fetched with a one-sample
                            // R01 request, then the range is read chunk by chunk.
                            var transferCount = (long)1;
                            for (var i = 0; i < 2; i++)
                            {
                                long oldIndex;

                                // Pass 0 requests the sample at cursor A's position, and pass 1
                                // requests the sample at cursor B's.
                                if (i == 0)
                                {
                                    oldIndex = CursorA.SamplePos;
                                }
                                else
                                {
                                    oldIndex = CursorB.SamplePos;
                                }
                                // completed is reset for each cursor. The same wait, send and poll
                                // cycle runs as above, but with awaited 100 ms delays instead of
                                // blocking sleeps.
                                completed = false;
                                while (uctlYt.readMemRecDataStatusCsrPrt != ReadMemDataStatusEnum.Suspended)
                                {
                                    Thread.Sleep(100);
                                }
                                uctlYt.readMemRecDataStatusCsrMath = ReadMemDataStatusEnum.InProgress;

                                while (!completed)
                                {
                                    var oldfrmSecs = gBMMemoryFrameSampleData.ulTimeSecs;
                                    var oldfrmNSecs = gBMMemoryFrameSampleData.ulTimeNSecs;
                                    ViewModel.MainControl.ComRACentral.SendCmd(Models.ComRACentral.CommandCode.R01, memoryBlockViewNo.ToString() + "," + (dispMemoryRecordBlock.RecordDataSampleNum - memRecordParameter.GetBlockSampleSize() + oldIndex).ToString() + "," + transferCount.ToString());
                                    var startTimeOfCommand = sw.ElapsedMilliseconds;
                                    var commandTimeout = false;

                                    //ファームウエアが最新フレームデータを更新し始めるまで待つ
                                    while (oldfrmSecs == gBMMemoryFrameSampleData.ulTimeSecs && oldfrmNSecs == gBMMemoryFrameSampleData.ulTimeNSecs)
                                    {
                                        await Task.Delay(100);
                                        if (uctlYt.readMemRecDataStatusYT != ReadMemDataStatusEnum.Suspended)
                                        {
                                            commandTimeout = true;
                                            break;
                                        }

                                        gBMMemoryFrameBuffer.GBMReadCurrentSampleEx(gBMMemoryFrameSampleData, (int)(sampleSizeLocal * transferCount));


                                        if (sw.ElapsedMilliseconds - startTimeOfCommand > 5000)
                                        {
                                            commandTimeout = true;
                                            break;
                                        }
                                    }
                                    if (commandTimeout == false)
                                    {
                                        completed = true;
                                    }
                                    // This delay follows every attempt, successful or not, before
                                    // the loop condition is checked again.
                                    await Task.Delay(100);
                                }

                                var recData = gBMMemoryFrameSampleData.dVal;
                                uctlYt.readMemRecDataStatusCsrMath = ReadMemDataStatusEnum.Suspended;

                                if (normalType)
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            countValue = BitConverter.ToInt16(recData, TargetChannel.PacketPosNormal);
                                            break;
                                        case 4:
                                            countValue = BitConverter.ToInt32(recData, TargetChannel.PacketPosNormal);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (TargetChannel.ByteWidth)
                                    {
                                        case 2:
                                            countValue = BitConverter.ToInt16(recData, TargetChannel.PacketPosPP);
                                            break;
                                        case 4:
                                            countValue = BitConverter.ToInt32(recData, TargetChannel.PacketPosPP);
                                            break;
                                    }
                                }

                                if (i == 0)
                                {
                                    CursorA.Y = TargetChannel.ADCountToAnalog(countValue);
                                }
                                else
                                {
                                    CursorB.Y = TargetChannel.ADCountToAnalog(countValue);
                                }
                            }
                            // Each chunk requests at most YTChartHztPoint samples. They are
                            // subtracted from numberOfMeasuresLeft only after a response arrives,
                            // so a timed-out chunk is requested again. While the YT reader is not
                            // Suspended, a pass only sleeps 10 ms.
                            while (numberOfMeasuresLeft > 0)
                            {
                                if (uctlYt.readMemRecDataStatusYT == ReadMemDataStatusEnum.Suspended)
                                {
                                    while (uctlYt.readMemRecDataStatusCsrPrt != ReadMemDataStatusEnum.Suspended)
                                    {
                                        Thread.Sleep(100);
                                    }
                                    uctlYt.readMemRecDataStatusCsrMath = ReadMemDataStatusEnum.InProgress;

                                    transferCount = Math.Min((long)Constant.YTChartHztPoint, (long)numberOfMeasuresLeft);

                                    var oldfrmSecs = gBMMemoryFrameSampleData.ulTimeSecs;
                                    var oldfrmNSecs = gBMMemoryFrameSampleData.ulTimeNSecs;
                                    // The chunk starts after the samples already taken; for
                                    // example, with 2500 measures and 1000 left, the start is
                                    // cursorAStart + 1500.
                                    ViewModel.MainControl.ComRACentral.SendCmd(Models.ComRACentral.CommandCode.R01, memoryBlockViewNo.ToString() + "," + (dispMemoryRecordBlock.RecordDataSampleNum - memRecordParameter.GetBlockSampleSize() + cursorAStart + numberOfMeasures - numberOfMeasuresLeft).ToString() + "," + transferCount.ToString());
                                    var startTimeOfCommand = sw.ElapsedMilliseconds;
                                    var commandTimeout = false;

                                    //ファームウエアが最新フレームデータを更新し始めるまで待つ
                                    while (oldfrmSecs == gBMMemoryFrameSampleData.ulTimeSecs && oldfrmNSecs == gBMMemoryFrameSampleData.ulTimeNSecs)
                                    {
                                        Thread.Sleep(10);
                                        if (uctlYt.readMemRecDataStatusYT != ReadMemDataStatusEnum.Suspended)
                                        {
                                            commandTimeout = true;
                                            break;
                                        }

                                        gBMMemoryFrameBuffer.GBMReadCurrentSampleEx(gBMMemoryFrameSampleData, (int)(sampleSizeLocal * transferCount));


                                        if (sw.ElapsedMilliseconds - startTimeOfCommand > 5000)
                                        {
                                            commandTimeout = true;
                                            break;
                                        }
                                    }
                                    // The InProgress flag is cleared after every attempt, timed
                                    // out or not, so the next pass waits for the print reader
                                    // again.
                                    uctlYt.readMemRecDataStatusCsrMath = ReadMemDataStatusEnum.Suspended;
                                    if (commandTimeout == false)
                                    {
                                        // Only a chunk that arrived is counted and decoded, and
                                        // the next request's start moves forward by transferCount.
                                        numberOfMeasuresLeft = numberOfMeasuresLeft - transferCount;
                                        var recData = gBMMemoryFrameSampleData.dVal;
                                        for (var i = 0; i < transferCount; i++)
                                        {
                                            if (normalType)
                                            {
                                                switch (TargetChannel.ByteWidth)
                                                {
                                                    case 2:
                                                        countValue = BitConverter.ToInt16(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosNormal));
                                                        break;
                                                    case 4:
                                                        countValue = BitConverter.ToInt32(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosNormal));
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (TargetChannel.ByteWidth)
                                                {
                                                    case 2:
                                                        countValue = BitConverter.ToInt16(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosPP));
                                                        break;
                                                    case 4:
                                                        countValue = BitConverter.ToInt32(recData, (int)(sampleSizeLocal * i + TargetChannel.PacketPosPP));
                                                        break;
                                                }
                                            }

                                            if (anyValue)
                                            {
                                                maxCount = countValue;
                                                minCount = countValue;
                                                maxCountLeft = countValue;
                                                anyValue = false;
                                            }
                                            else
                                            {
                                                if (countValue > maxCount)
                                                {
                                                    maxCount = countValue;
                                                }
                                                if (countValue < minCount)
                                                {
                                                    minCount = countValue;
                                                }
                                            }
                                            sumOfMeasures = sumOfMeasures + countValue;
                                        }
                                    }
                                }
                                else
                                {
                                    Thread.Sleep(10);
                                }
                            }

                            // Status becomes Waiting once all measures are in. The finally block
                            // sets it again in any case.
                            if (numberOfMeasuresLeft <= 0)
                            {
                                culcCancelFlg = false;
                                culcStatus = culcStatusEnum.Waiting;
                                minCountLeft2 = countValue;
                            }
                        }

                        // With inversion the two extremes are swapped, as in the file branch.
                        if (TargetChannel.WaveInversion)
                        {
                            Max = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(minCount), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                            Min = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(maxCount), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                        }
                        else
                        {
                            Max = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(maxCount), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                            Min = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(minCount), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                        }

                        // The average divides the sum by the inclusive number of measures and is
                        // converted once; PP data shows "---".
                        if (normalType)
                        {
                            AVG = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog((decimal)sumOfMeasures / (decimal)numberOfMeasures), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                        }
                        else
                        {
                            AVG = "---";
                        }

                        //差
                        DiffABX = Math.Abs(CursorA.SamplePos - CursorB.SamplePos);
                        DiffABY = Math.Abs(CursorA.Y - CursorB.Y);
                        // The difference is formatted as in the file path: a span with
                        // SamplingTime, or a sample count in Point notation.
                        if (dispXAxisNotationLocal != MainPageViewModel.XAxisNotationEnum.Point)
                        {
                            MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, (long)DiffABX, ref XScale1Local, ref XScale2Local);
                            DiffABXString1 = XScale1Local;
                            DiffABXString2 = XScale2Local;
                        }
                        else
                        {
                            MainPageViewModel.GetXAxisScaleStringAllItem((long)DiffABX, ref XScale1Local, ref XScale2Local);
                            DiffABXString1 = XScale1Local;
                            DiffABXString2 = XScale2Local;
                        }
                    }

                    memRecordParameter = null;
                    dispMemoryRecordBlock = null;
                    XScale1Local = null;
                    XScale2Local = null;
                }
            }
            catch
            {
                // Any exception thrown in the run ends in this reset of every readout, the same as
                // for an empty record.
                var XScale1Local = string.Empty;
                var XScale2Local = string.Empty;

                CursorA.XString1 = string.Empty;
                CursorA.XString2 = string.Empty;
                CursorA.YString = string.Empty;

                CursorB.XString1 = string.Empty;
                CursorB.XString2 = string.Empty;
                CursorB.YString = string.Empty;

                Max = "---";
                Min = "---";
                AVG = "---";

                DiffABX = 0;
                DiffABY = 0;
                MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, (long)DiffABX, ref XScale1Local, ref XScale2Local);
                DiffABXString1 = XScale1Local;
                DiffABXString2 = XScale2Local;
            }
            finally
            {
                // Runs on every exit after the timer was stopped, including the returns inside the
                // try. It disposes the file, clears the cancel flag, returns the status to Waiting
                // and restarts the timer, so the next pending request can run.
                if (recordedDataFile != null)
                {
                    recordedDataFile.Dispose();
                }
                culcCancelFlg = false;
                culcStatus = culcStatusEnum.Waiting;
                culcTimer.Start();
            }

        }
    }
}
