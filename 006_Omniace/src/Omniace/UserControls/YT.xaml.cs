/*
 * Reads the value of every active channel at the pen's sample position and passes it to the view
 * model's digital display, either from a raw sample byte array or, for replay, from a RingBuffer.
 * Draws horizontal threshold lines onto the YT chart for the selected trigger, the search tool and
 * RA30-108 channels. It can also move the view so that a time cursor is centred. Every method
 * works on ViewModel.MainControl.RA3100ForSaisei when SaiseiBtnChecked is set and on
 * ViewModel.MainControl.RA3100 otherwise. The drawing methods are gated by the chBtnChecked field,
 * and they overwrite the shared originalMx field with the channel's own scale and offset matrix
 * before combining it with the caller's matrix. The trigger and search methods also report the
 * slot and channel they used through out parameters, alongside their bool result.
 */
using System;
using System.Numerics;
using System.Runtime.InteropServices.ComTypes;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Prism.Commands;
using Prism.Unity.Windows;
using Windows.UI;
using Windows.Devices.Input;
using Microsoft.Graphics.Canvas;
using Windows.Storage.Pickers;
using Windows.Storage;
using Windows.UI.Xaml.Shapes;
using static Omniace.ViewModels.MainPageViewModel;
using Windows.UI.Xaml.Media;
using Windows.Graphics.Display;
using MathNet.Numerics;
using GbmType = Omniace.Models.RA3100Status.MonitorGBMTypeEnum;
using ChType = Omniace.Models.RA3100Status.MonitorActiveChTypeEnum;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Decodes one sample for each active channel of each inserted slot and pushes the
        /// data/fulldata pair into DigitalDisplayValues.ChannelValues[slot, channel]. sampleData is
        /// a flat array of fixed-size samples. A channel's bytes sit at penSamplePos times the
        /// record type's sample size, plus a per-channel packet offset. The packet offset depends
        /// on the data layout and on monitorMode.
        /// </summary>
        private void UpdatePenPositionValue(byte[] sampleData, int penSamplePos, bool monitorMode)
        {
            RA3100Structure strt;
            // With SaiseiBtnChecked set, the method leaves the display untouched unless the replay
            // structure has a non-empty RecordDataFolderName and is Loaded. The live RA3100
            // structure is used without these checks.
            if(ViewModel.SaiseiBtnChecked)
            {
                if (ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == null)
                {
                    return;
                }
                else if(ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)
                {
                    return;
                }

                // Even with a folder name set, the replay structure's status and slots are not
                // read until Loaded is true.
                if(!ViewModel.MainControl.RA3100ForSaisei.Loaded)
                {
                    return;
                }

                strt = ViewModel.MainControl.RA3100ForSaisei;

            }
            else
            {
                strt = ViewModel.MainControl.RA3100;
            }


            // The three status blocks are fetched up front so the switch below can take the sample
            // stride from whichever record type is selected.
            RA3100Status status = strt.RA3100Status;
            PrinterRecordStatus pstatus = status.PrinterRecordStatus;
            SSDRecordStatus sstatus = status.SSDRecordStatus;
            MemoryRecordStatus mstatus = status.MemoryRecordStatus;
            int data = 0;
            int fulldata = 0;
            int oneSampleDataSize = 0;

            // oneSampleDataSize is the byte stride between samples in sampleData, taken from the
            // selected record type's status block. For example, with a stride of 40, sample 3
            // starts at byte 120. If SelectedRecordType matches none of the three cases, the
            // stride stays 0.
            switch (ViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    GbmType monitorGbmTypePrinter = pstatus.MonitorGBMType;
                    oneSampleDataSize = pstatus.OneSampleDataSize;
                    ChType monitorChtTypePrinter = pstatus.MonitorActiveChType;
                    break;

                case MainPageViewModel.RecordType.SSD:
                    GbmType monitorGbmTypeSSD = sstatus.MonitorGBMType;
                    oneSampleDataSize = sstatus.OneSampleDataSize;
                    ChType monitorChtTypeSSD = sstatus.MonitorActiveChType;
                    break;

                case MainPageViewModel.RecordType.Memory:
                    GbmType monitorGbmTypeMemory = mstatus.MonitorGBMType;
                    oneSampleDataSize = mstatus.OneSampleDataSize;
                    ChType monitorChtTypeMemory = mstatus.MonitorActiveChType;
                    break;
            }

            // Positions below 1 return before PenPos is written, so a pen at sample 0 or before
            // leaves both PenPos and the displayed values as they were.
            if (penSamplePos < 1) return;

            // PenPos is stored before any channel is decoded, so it changes even if reading a
            // channel later throws.
            ViewModel.PenPos = penSamplePos;

            // Only slots whose status is Inserted or NewInserted are visited. Channel values for
            // other slots are neither refreshed nor zeroed.
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                Slot slot = strt.Slot[i];
                if (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted)
                {
                    // j runs to the module's ChannelNum, and the same (i, j) pair indexes
                    // ChannelValues. The display grid must therefore have at least that many
                    // columns for each slot.
                    for (int j = 0; j < slot.Module.ChannelNum; j++)
                    {
                        Channel channel = slot.Module.Channels[j];
                        if (channel.Active)
                        {

                            // Printer records, and SSD records whose input type is PP, store two
                            // values per channel back to back. Every other combination, including
                            // all Memory records, stores a single value, which is read with the
                            // Normal packet positions.
                            if (ViewModel.SelectedRecordType == RecordType.Printer || (ViewModel.SelectedRecordType == RecordType.SSD && ViewModel.InputDataType == DataType.PP))
                            {
                                // monitorMode selects the AllOn packet position over the regular
                                // one. The two sets of offsets describe different packet layouts
                                // of the same sample.
                                if (monitorMode)
                                {
                                    // Widths 1 and 2 are both read as Int16, in the platform's
                                    // byte order. fulldata is read at the channel's offset and
                                    // data is read ByteWidth bytes later. Example: sample 3,
                                    // stride 40, PacketPosAllOnPP 8, width 2 reads fulldata at
                                    // byte 128 and data at byte 130. With width 1, data would
                                    // start at byte 129.
                                    switch (channel.ByteWidth)
                                    {
                                        case 1:
                                        case 2:
                                            fulldata = BitConverter.ToInt16(sampleData, penSamplePos * oneSampleDataSize +
                                                                                        channel.PacketPosAllOnPP);
                                            data = BitConverter.ToInt16(sampleData, penSamplePos * oneSampleDataSize +
                                                                                    channel.PacketPosAllOnPP + channel.ByteWidth);
                                            break;
                                        // Four-byte channels are read as Int32, and data follows
                                        // fulldata 4 bytes later. With any ByteWidth other than 1,
                                        // 2 or 4, neither variable is assigned, so the values left
                                        // by the previous channel are passed on.
                                        case 4:
                                            fulldata = BitConverter.ToInt32(sampleData, penSamplePos * oneSampleDataSize +
                                                                                        channel.PacketPosAllOnPP);
                                            data = BitConverter.ToInt32(sampleData, penSamplePos * oneSampleDataSize +
                                                                                    channel.PacketPosAllOnPP + channel.ByteWidth);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Same decoding as the monitor branch, but based on
                                    // PacketPosPP. Example: sample 2, stride 24, PacketPosPP 4,
                                    // width 4 reads fulldata at byte 52 and data at byte 56.
                                    switch (channel.ByteWidth)
                                    {
                                        case 1:
                                        case 2:
                                            fulldata = BitConverter.ToInt16(sampleData, penSamplePos * oneSampleDataSize + channel.PacketPosPP);
                                            data = BitConverter.ToInt16(sampleData, penSamplePos * oneSampleDataSize + channel.PacketPosPP + channel.ByteWidth);
                                            break;
                                        case 4:
                                            fulldata = BitConverter.ToInt32(sampleData, penSamplePos * oneSampleDataSize + channel.PacketPosPP);
                                            data = BitConverter.ToInt32(sampleData, penSamplePos * oneSampleDataSize + channel.PacketPosPP + channel.ByteWidth);
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // In the single-value layout, only one number is read per channel,
                                // and it is copied into fulldata so both arguments of UpdateValue
                                // carry the same reading.
                                if (penSamplePos > 0)
                                {
                                    if (monitorMode)
                                    {
                                        // The monitor layout uses PacketPosAllOnNormal. Example:
                                        // sample 5, stride 16, offset 6, width 2 reads one Int16
                                        // at byte 86.
                                        switch (channel.ByteWidth)
                                        {
                                            case 1:
                                            case 2:
                                                data = BitConverter.ToInt16(sampleData, penSamplePos * oneSampleDataSize +
                                                                                        channel.PacketPosAllOnNormal);
                                                fulldata = data;
                                                break;
                                            case 4:
                                                data = BitConverter.ToInt32(sampleData, penSamplePos * oneSampleDataSize +
                                                                                        channel.PacketPosAllOnNormal);
                                                fulldata = data;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // The non-monitor layout uses PacketPosNormal, with the
                                        // same width rules: 1 or 2 bytes are read as Int16, 4
                                        // bytes as Int32.
                                        switch (channel.ByteWidth)
                                        {
                                            case 1:
                                            case 2:
                                                data = BitConverter.ToInt16(sampleData, penSamplePos * oneSampleDataSize +
                                                                                        channel.PacketPosNormal);
                                                fulldata = data;
                                                break;
                                            case 4:
                                                data = BitConverter.ToInt32(sampleData, penSamplePos * oneSampleDataSize +
                                                                                        channel.PacketPosNormal);
                                                fulldata = data;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Inactive channels are still reported, as zero, so their display
                            // cells are cleared rather than keeping an older reading.
                            data = 0;
                            fulldata = 0;
                        }
                        // UpdateValue is called for every channel index below ChannelNum of an
                        // inserted slot, active or not. The chosen RA3100 structure is passed
                        // along with the raw values.
                        ViewModel.DigitalDisplayValues.ChannelValues[i, j].UpdateValue(data, fulldata, strt);
                    }
                }
            }
        }

        /// <summary>
        /// Replay counterpart of UpdatePenPositionValue. Samples come from a RingBuffer, and the
        /// byte stride per sample is given by the caller as datasize instead of being taken from a
        /// status block. The same guards, slot filter and display update apply.
        /// </summary>
        private void UpdatePenPositionValueForReplay(RingBuffer<byte> sampleData, int penSamplePos, bool monitorMode, int datasize)
        {
            RA3100Structure strt;
            if (ViewModel.SaiseiBtnChecked)
            {
                if (ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == null)
                {
                    return;
                }
                else if (ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)
                {
                    return;
                }

                if (!ViewModel.MainControl.RA3100ForSaisei.Loaded)
                {
                    return;
                }

                strt = ViewModel.MainControl.RA3100ForSaisei;

            }
            else
            {
                strt = ViewModel.MainControl.RA3100;
            }


            RA3100Status status = strt.RA3100Status;
            PrinterRecordStatus pstatus = status.PrinterRecordStatus;
            SSDRecordStatus sstatus = status.SSDRecordStatus;
            MemoryRecordStatus mstatus = status.MemoryRecordStatus;
            int data = 0;
            int fulldata = 0;

            // This switch reads the monitor types of the selected record type but, unlike the live
            // method, takes no stride from them, since datasize already provides it.
            switch (ViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    GbmType monitorGbmTypePrinter = pstatus.MonitorGBMType;
                    ChType monitorChtTypePrinter = pstatus.MonitorActiveChType;
                    break;

                case MainPageViewModel.RecordType.SSD:
                    GbmType monitorGbmTypeSSD = sstatus.MonitorGBMType;
                    ChType monitorChtTypeSSD = sstatus.MonitorActiveChType;
                    break;

                case MainPageViewModel.RecordType.Memory:
                    GbmType monitorGbmTypeMemory = mstatus.MonitorGBMType;
                    ChType monitorChtTypeMemory = mstatus.MonitorActiveChType;
                    break;
            }

            // As in the live method, pen positions below 1 return before PenPos is written.
            if (penSamplePos < 1) return;

            ViewModel.PenPos = penSamplePos;

            for (int i = 0; i < Constant.SlotNum; i++)
            {
                Slot slot = strt.Slot[i];
                if (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted)
                {
                    for (int j = 0; j < slot.Module.ChannelNum; j++)
                    {
                        Channel channel = slot.Module.Channels[j];
                        if (channel.Active)
                        {

                            // Every active channel is read through the ring buffer's ToInt16 with
                            // the PP packet positions, whatever the record type or ByteWidth.
                            // fulldata comes first and data follows ByteWidth bytes later.
                            // Example: sample 4, datasize 30, PacketPosAllOnPP 10, width 2 reads
                            // at 130 and 132.
                            if (monitorMode)
                            {
                                fulldata = sampleData.ToInt16(penSamplePos * datasize +
                                                                            channel.PacketPosAllOnPP);
                                data = sampleData.ToInt16(penSamplePos * datasize +
                                                                        channel.PacketPosAllOnPP + channel.ByteWidth);

                            }
                            else
                            {
                                // Non-monitor replay reads use PacketPosPP. Example: sample 1,
                                // datasize 30, PacketPosPP 6, width 2 reads at 36 and 38.
                                fulldata = sampleData.ToInt16(penSamplePos * datasize + channel.PacketPosPP);
                                data = sampleData.ToInt16(penSamplePos * datasize + channel.PacketPosPP + channel.ByteWidth);

                            }
                        }
                        else
                        {
                            data = 0;
                            fulldata = 0;
                        }
                        // As in the live method, inactive channels arrive here with zeros and
                        // every inserted slot's channels are refreshed.
                        ViewModel.DigitalDisplayValues.ChannelValues[i, j].UpdateValue(data, fulldata,strt);
                    }
                }
            }
        }

        /// <summary>
        /// YTのトリガー閾値のラインを描画します。
        /// </summary>
        private bool DrawTrgThreshold(CanvasDrawingSession ds, Matrix3x2 matrix,out int slotNo,out int chNo)
        {
            // The out parameters start at -1 so the caller can tell that no trigger channel
            // applied. They are set only once a trigger passes its gating. A true result means the
            // analog threshold layer was drawn. A false result with non-negative outputs means an
            // RA30_105 trigger, whose logic channel is reported instead.
            slotNo = -1;
            chNo = -1;


            // Tab 0 draws the memory trigger, tab 1 the start trigger and tab 2 the stop trigger.
            // Any other index draws nothing and returns false.
            int selectedTrgTabIndex = ViewModel.TrgPivotIndex;

            switch(selectedTrgTabIndex)
            {
                case 0:
                    // The memory trigger needs both the memory channel area to be visible and the
                    // chBtnChecked field to be set. The start and stop tabs check only
                    // chBtnChecked.
                    if (ViewModel.TrgMemoryChVisibility == Visibility.Visible && chBtnChecked)
                    {
                        RA3100Structure ra3100;
                        if (ViewModel.SaiseiBtnChecked)
                        {
                            ra3100 = ViewModel.MainControl.RA3100ForSaisei;
                        }
                        else
                        {
                            ra3100 = ViewModel.MainControl.RA3100;
                        }


                        // MemTrgSelectedCh is 1-based, so a selection of 1 reads element 0 of
                        // MemoryTriggerChes.
                        MemoryTriggerCh memoryTriggerCh = ra3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1];


                        // No line is drawn for an empty slot or for an
                        // inactive trigger.
                        if (ra3100.Slot[memoryTriggerCh.AnalogSolot].Module.Type != (int)Constant.ModuleType.None &&
                        memoryTriggerCh.Active)
                        {

                            // For an RA30_105 module, the slot and LogicChannel are reported and
                            // false is returned before any line is drawn, so the caller can handle
                            // that channel itself.
                            if(ra3100.Slot[memoryTriggerCh.AnalogSolot].Module.Type == (int)Constant.ModuleType.RA30_105)
                            {
                                slotNo = memoryTriggerCh.AnalogSolot;
                                chNo = memoryTriggerCh.LogicChannel;
                                return false;
                            }

                            // For analog modules the reported channel is AnalogChannel, and that
                            // channel supplies the scale, zero position and inversion used below.
                            slotNo = memoryTriggerCh.AnalogSolot;
                            chNo = memoryTriggerCh.AnalogChannel;
                            Channel memoryTriggerChEntity = ra3100.Slot[slotNo].Module.Channels[chNo];

                            // A wave-inverted channel is drawn upside down, so both thresholds are
                            // negated to land on the inverted trace. Example: lower 100 and upper
                            // 300 become -100 and -300, which swaps their order on screen.
                            double upperTh = memoryTriggerCh.AnalogUpperThreshold * (memoryTriggerChEntity.WaveInversion ? -1 : 1);
                            double lowerTh = memoryTriggerCh.AnalogLowerThreshold * (memoryTriggerChEntity.WaveInversion ? -1 : 1);

                            #region thresholdのマトリクス計算

                            // The originalMx field is overwritten with this channel's vertical
                            // scale in M22 and its zero-position offset in M32. The X terms are
                            // identity. After the call, the field holds this trigger channel's
                            // matrix.
                            originalMx = new Matrix3x2(
                                m11: 1,
                                m12: 0,
                                m21: 0,
                                m22: memoryTriggerChEntity.ViewScale,
                                m31: 0,
                                m32: (-memoryTriggerChEntity.ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint);

                            // Because M21 and M31 of originalMx are 0, the product has M22 equal
                            // to ViewScale times matrix.M22, and M32 equal to originalMx.M32 times
                            // matrix.M22 plus matrix.M32. Only these two terms are used to place
                            // the lines.
                            Matrix3x2 m = originalMx * matrix;

                            // Memory trigger thresholds are mapped with no sectionStart term.
                            // Example: with matrix.M22 2, matrix.M32 100, ViewScale 0.5 and
                            // ViewZeropos 1, m.M22 is 1 and m.M32 is 100. A threshold of 50 then
                            // lands at 150 plus YTChartCursorHeight.
                            float lowerLineY = (float)(lowerTh * m.M22 + m.M32 + Constant.YTChartCursorHeight);
                            float upperLineY = (float)(upperTh * m.M22 + m.M32 + Constant.YTChartCursorHeight);

                            #endregion

                            // The layer clips drawing to the chart rectangle, so a threshold
                            // scaled beyond the visible range is cut off instead of painting over
                            // the cursor band or margins. The chart area starts
                            // YTChartCursorHeight down, which is why that value is added to each
                            // line's Y.
                            using (CanvasActiveLayer layer =
                                ds.CreateLayer(
                                    1.0f,
                                    new Rect(
                                        x: Constant.YTChartLeftMargin,
                                        y: Constant.YTChartCursorHeight,
                                        width: Constant.YTChartWidth,
                                        height: Constant.YTChartHeight)))
                            {
                                // The single-level types (rising, falling) draw only the lower
                                // line, the window types both lines. Types not listed draw
                                // nothing, yet true is still returned.

                                switch (memoryTriggerCh.AnalogType)
                                {
                                    // Rising and falling triggers use one level, drawn at the
                                    // lower threshold. It takes the active colour while
                                    // TriggerLowerThresholdChanging is set, whatever the
                                    // inversion.
                                    case MemoryTriggerCh.AnalogTypeEnum.Up:
                                    case MemoryTriggerCh.AnalogTypeEnum.Down:

                                        //下限閾値
                                        if (ViewModel.TriggerLowerThresholdChanging)
                                        {
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdActiveColor);
                                        }
                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                            x1: Constant.YTChartLeftMargin,
                                            y1: lowerLineY,
                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                            y2: lowerLineY,
                                            Constant.TrgThresholdDeactiveColor);
                                        }
                                        break;

                                            

                                    // Window triggers draw both lines. For an inverted channel the
                                    // highlight conditions swap, so the line computed from the
                                    // lower threshold lights while TriggerUpperThresholdChanging
                                    // is set, and the other way round.
                                    case MemoryTriggerCh.AnalogTypeEnum.WindowIn:
                                    case MemoryTriggerCh.AnalogTypeEnum.WindouwOut:


                                        //下限閾値
                                        if ((!memoryTriggerChEntity.WaveInversion && ViewModel.TriggerLowerThresholdChanging) ||
                                            (memoryTriggerChEntity.WaveInversion && ViewModel.TriggerUpperThresholdChanging))
                                        {
                                            //アクティブ色
                                            //Draw Lower Threshold
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdActiveColor);
                                        }
                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdDeactiveColor);

                                        }

                                        // The upper line uses the mirror image of the lower line's
                                        // condition. With no inversion it lights while
                                        // TriggerUpperThresholdChanging is set; with inversion,
                                        // while TriggerLowerThresholdChanging is set.
                                        if ((!memoryTriggerChEntity.WaveInversion && ViewModel.TriggerUpperThresholdChanging) ||
                                           (memoryTriggerChEntity.WaveInversion && ViewModel.TriggerLowerThresholdChanging))
                                        {
                                            //アクティブ色
                                            //Draw Upper Threshold
                                            ds.DrawLine(
                                                            x1: Constant.YTChartLeftMargin,
                                                            y1: upperLineY,
                                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                            y2: upperLineY,
                                                            Constant.TrgThresholdActiveColor);
                                        }

                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                                            x1: Constant.YTChartLeftMargin,
                                                            y1: upperLineY,
                                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                            y2: upperLineY,
                                                            Constant.TrgThresholdDeactiveColor);
                                        }
                                        break;
                                }
                            }
                            // True is returned once the layer is disposed, which ends the clipped
                            // region before the caller draws anything else.
                            return true;
                        }
                    }
                    // Reached when the memory area is hidden, chBtnChecked is off, the trigger
                    // slot is empty or the trigger is inactive. In all these cases slotNo and chNo
                    // remain -1.
                    return false;
                // The start trigger follows the same gating and reporting as the memory trigger.
                // Its threshold Y additionally subtracts a sectionStart computed from the
                // channel's input range.
                case 1:
                    if (chBtnChecked)
                    {
                        RA3100Structure strtStart;
                        if(ViewModel.SaiseiBtnChecked)
                        {
                            strtStart = ViewModel.MainControl.RA3100ForSaisei;
                        }
                        else
                        {
                            strtStart = ViewModel.MainControl.RA3100;

                        }
                        

                        StartTrigger startTrigger =
                            strtStart.RA3100TriggerParameter.StartTrigger;

                        // Same gating as the memory trigger: empty slots and inactive
                        // triggers draw nothing.
                        if (strtStart.Slot[startTrigger.AnalogSolot].Module.Type != (int)Constant.ModuleType.None &&
                            startTrigger.Active)
                        {
                            // An RA30_105 start trigger reports its LogicChannel and returns false
                            // without drawing.
                            if(strtStart.Slot[startTrigger.AnalogSolot].Module.Type == (int)Constant.ModuleType.RA30_105)
                            {
                                slotNo = startTrigger.AnalogSolot;
                                chNo = startTrigger.LogicChannel;
                                return false;
                            }

                            slotNo = startTrigger.AnalogSolot;
                            chNo = startTrigger.AnalogChannel;

                            Channel startTriggerChEntity =
                                strtStart.Slot[slotNo].Module.Channels[chNo];

                            // Negation under inversion matches the memory trigger. Example: upper
                            // 500 on an inverted channel becomes -500.
                            double upperTh = startTrigger.AnalogUpperThreshold * (startTriggerChEntity.WaveInversion ? -1 : 1);
                            double lowerTh = startTrigger.AnalogLowerThreshold * (startTriggerChEntity.WaveInversion ? -1 : 1);

                            // ratio is the input range maximum divided by the conversion BaseMax,
                            // and sectionStart subtracts ratio times BaseMax from that same
                            // maximum. Example: maximum 10 and BaseMax 20000 give ratio 0.0005,
                            // and sectionStart is 10 - 0.0005 * 20000 = 0.
                            double ratio = startTriggerChEntity.GetInputRangeValueMax() / startTriggerChEntity.ConversionSetting.BaseMax;
                            double sectionStart = startTriggerChEntity.GetInputRangeValueMax() - ratio * startTriggerChEntity.ConversionSetting.BaseMax;

                            #region thresholdのマトリクス計算

                            originalMx = new Matrix3x2(
                                m11: 1,
                                m12: 0,
                                m21: 0,
                                m22: startTriggerChEntity.ViewScale,
                                m31: 0,
                                m32: (-startTriggerChEntity.ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint);

                            Matrix3x2 m = originalMx * matrix;

                            // Lines are placed as (threshold minus sectionStart) times m.M22, plus
                            // m.M32 and the cursor band height. Example: with sectionStart 0,
                            // m.M22 1 and m.M32 100, a lower threshold of 40 lands at 140 plus
                            // YTChartCursorHeight.
                            float lowerLineY = (float)((lowerTh - sectionStart) * m.M22 + m.M32 + Constant.YTChartCursorHeight);
                            float upperLineY = (float)((upperTh - sectionStart) * m.M22 + m.M32 + Constant.YTChartCursorHeight);

                            #endregion

                            using (CanvasActiveLayer layer =
                                    ds.CreateLayer(
                                        1.0f,
                                        new Rect(
                                            x: Constant.YTChartLeftMargin,
                                            y: Constant.YTChartCursorHeight,
                                            width: Constant.YTChartWidth,
                                            height: Constant.YTChartHeight)))
                            {
                                // The same type rules as for the memory trigger apply: Up and Down
                                // draw the lower line only, and the window types draw both lines
                                // with highlights swapped under inversion.
                                switch (startTrigger.AnalogType)
                                {
                                    case StartTrigger.AnalogTypeEnum.Up:
                                    case StartTrigger.AnalogTypeEnum.Down:

                                        //下限閾値
                                        if (ViewModel.TriggerLowerThresholdChanging)
                                        {
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdActiveColor);
                                        }
                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                            x1: Constant.YTChartLeftMargin,
                                            y1: lowerLineY,
                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                            y2: lowerLineY,
                                            Constant.TrgThresholdDeactiveColor);
                                        }

                                        break;

                                    case StartTrigger.AnalogTypeEnum.WindowIn:
                                    case StartTrigger.AnalogTypeEnum.WindouwOut:

                                        //下限閾値
                                        if ((!startTriggerChEntity.WaveInversion && ViewModel.TriggerLowerThresholdChanging) ||
                                           (startTriggerChEntity.WaveInversion && ViewModel.TriggerUpperThresholdChanging))
                                        {
                                            //アクティブ色
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdActiveColor);
                                        }
                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdDeactiveColor);

                                        }

                                        if ((!startTriggerChEntity.WaveInversion && ViewModel.TriggerUpperThresholdChanging) ||
                                           (startTriggerChEntity.WaveInversion && ViewModel.TriggerLowerThresholdChanging))
                                        {
                                            //アクティブ色
                                            ds.DrawLine(
                                                            x1: Constant.YTChartLeftMargin,
                                                            y1: upperLineY,
                                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                            y2: upperLineY,
                                                            Constant.TrgThresholdActiveColor);
                                        }

                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                                            x1: Constant.YTChartLeftMargin,
                                                            y1: upperLineY,
                                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                            y2: upperLineY,
                                                            Constant.TrgThresholdDeactiveColor);
                                        }
                                        break;
                                    // Any other analog type draws nothing inside the layer, yet
                                    // still returns true below.
                                    default:
                                        break;
                                }
                            }
                            return true;
                        }
                    }
                    return false;

                // The stop trigger mirrors the start trigger: the same gating, RA30_105 reporting,
                // sectionStart offset and line rules, read from StopTrigger.
                case 2:
                    if (chBtnChecked)
                    {
                        RA3100Structure strtStop;
                        if (ViewModel.SaiseiBtnChecked)
                        {
                            strtStop = ViewModel.MainControl.RA3100ForSaisei;
                        }
                        else
                        {
                            strtStop = ViewModel.MainControl.RA3100;

                        }

                        StopTrigger stopTrigger =
                            strtStop.RA3100TriggerParameter.StopTrigger;

                        // An empty slot or an inactive stop trigger falls through to return false,
                        // leaving slotNo and chNo at -1.
                        if (strtStop.Slot[stopTrigger.AnalogSolot].Module.Type != (int)Constant.ModuleType.None &&
                            stopTrigger.Active)
                        {

                            if (strtStop.Slot[stopTrigger.AnalogSolot].Module.Type == (int)Constant.ModuleType.RA30_105)
                            {
                                slotNo = stopTrigger.AnalogSolot;
                                chNo = stopTrigger.LogicChannel;
                                return false;
                            }

                            slotNo = stopTrigger.AnalogSolot;
                            chNo = stopTrigger.AnalogChannel;

                            Channel stopTriggerChEntity =
                                strtStop.Slot[slotNo].Module.Channels[chNo];

                            double upperTh = stopTrigger.AnalogUpperThreshold * (stopTriggerChEntity.WaveInversion ? -1 : 1);
                            double lowerTh = stopTrigger.AnalogLowerThreshold * (stopTriggerChEntity.WaveInversion ? -1 : 1);

                            // Same ratio and sectionStart derivation as for the start trigger.
                            // Example: maximum 5 and BaseMax 10000 give ratio 0.0005 and
                            // sectionStart 0.
                            double ratio = stopTriggerChEntity.GetInputRangeValueMax() / stopTriggerChEntity.ConversionSetting.BaseMax;
                            double sectionStart = stopTriggerChEntity.GetInputRangeValueMax() - ratio * stopTriggerChEntity.ConversionSetting.BaseMax;

                            #region thresholdのマトリクス計算

                            originalMx = new Matrix3x2(
                                m11: 1,
                                m12: 0,
                                m21: 0,
                                m22: stopTriggerChEntity.ViewScale,
                                m31: 0,
                                m32: (-stopTriggerChEntity.ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint);

                            // See the start trigger for how the product's M22 and M32 combine the
                            // channel's scale and zero position with the caller's matrix.
                            Matrix3x2 m = originalMx * matrix;

                            //ここでYは反転させている
                            float lowerLineY = (float)((lowerTh - sectionStart) * m.M22 + m.M32 + Constant.YTChartCursorHeight);
                            // The upper line uses the same mapping. Example: an upper threshold of
                            // 80 with m.M22 0.5 and m.M32 20 lands at 60 plus YTChartCursorHeight.
                            float upperLineY = (float)((upperTh - sectionStart) * m.M22 + m.M32 + Constant.YTChartCursorHeight);

                            #endregion

                            using (CanvasActiveLayer layer =
                                    ds.CreateLayer(
                                        1.0f,
                                        new Rect(
                                            x: Constant.YTChartLeftMargin,
                                            y: Constant.YTChartCursorHeight,
                                            width: Constant.YTChartWidth,
                                            height: Constant.YTChartHeight)))
                            {
                                // Up and Down draw only the lower line. The window types draw both
                                // lines, with the highlight conditions swapped for inverted
                                // channels.
                                switch (stopTrigger.AnalogType)
                                {
                                    case StopTrigger.AnalogTypeEnum.Up:
                                    case StopTrigger.AnalogTypeEnum.Down:

                                        //下限閾値
                                        if (ViewModel.TriggerLowerThresholdChanging)
                                        {
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdActiveColor);
                                        }
                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                            x1: Constant.YTChartLeftMargin,
                                            y1: lowerLineY,
                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                            y2: lowerLineY,
                                            Constant.TrgThresholdDeactiveColor);
                                        }

                                        break;

                                    case StopTrigger.AnalogTypeEnum.WindowIn:
                                    case StopTrigger.AnalogTypeEnum.WindouwOut:

                                        //下限閾値
                                        if ((!stopTriggerChEntity.WaveInversion && ViewModel.TriggerLowerThresholdChanging) ||
                                           (stopTriggerChEntity.WaveInversion && ViewModel.TriggerUpperThresholdChanging))
                                        {
                                            //アクティブ色
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdActiveColor);
                                        }
                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                                x1: Constant.YTChartLeftMargin,
                                                y1: lowerLineY,
                                                x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                y2: lowerLineY,
                                                Constant.TrgThresholdDeactiveColor);

                                        }

                                        if ((!stopTriggerChEntity.WaveInversion && ViewModel.TriggerUpperThresholdChanging) ||
                                           (stopTriggerChEntity.WaveInversion && ViewModel.TriggerLowerThresholdChanging))
                                        {
                                            //アクティブ色
                                            ds.DrawLine(
                                                            x1: Constant.YTChartLeftMargin,
                                                            y1: upperLineY,
                                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                            y2: upperLineY,
                                                            Constant.TrgThresholdActiveColor);
                                        }

                                        else
                                        {
                                            //非アクティブ色
                                            ds.DrawLine(
                                                            x1: Constant.YTChartLeftMargin,
                                                            y1: upperLineY,
                                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                            y2: upperLineY,
                                                            Constant.TrgThresholdDeactiveColor);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            return true;
                        }
                    }
                    return false;
                // Trigger tabs other than 0, 1 and 2 draw nothing and leave the out values at -1.
                default:
                    return false;
            }
        }

        /// <summary>
        /// 検索の閾値のラインを描画します
        /// </summary>
        private bool DrawSearchThreshold(CanvasDrawingSession ds, Matrix3x2 matrix,out int slotNo,out int chNo)
        {
            // The search threshold is drawn only while the tools pivot is on tab 0 and
            // chBtnChecked is set. The channel comes from the search parameters'
            // ChannelSelectItem. True means a channel was accepted, even for search modes that
            // draw no line.
            slotNo = -1;
            chNo = -1;

            int selectedSearchIndex = ViewModel.Search.Parameters.SearchModeSelectIndex; //SearchModeSelectIndex
            int selectedToolIndex = ViewModel.ToolsPivotIndex; //ToolsPivotIndex

            // Any other tools tab, or chBtnChecked being off, returns false with slotNo and chNo
            // still -1.
            if (selectedToolIndex == 0 && chBtnChecked)
            {
                RA3100Structure ra3100;
                if(ViewModel.SaiseiBtnChecked)
                {
                    ra3100 = ViewModel.MainControl.RA3100ForSaisei;
                }
                else
                {
                    ra3100 = ViewModel.MainControl.RA3100;
                }


                // A missing selection item, or an item without a channel, returns false before any
                // slot lookup.
                if (ViewModel.Search.Parameters.ChannelSelectItem == null) return false;
                Channel channel = ViewModel.Search.Parameters.ChannelSelectItem.Ch;

                if (channel == null) return false;

                // slotNo and chNo are taken from the channel's own SlotNo and No before the
                // RA30_105 test. For such a module the caller therefore receives a location
                // together with false, unlike the trigger method, which reports LogicChannel.
                if (ra3100.Slot[channel.SlotNo].Module.Type != (int)Constant.ModuleType.None && channel.Active)
                {
                    slotNo = channel.SlotNo;
                    chNo = channel.No;

                    if(ra3100.Slot[channel.SlotNo].Module.Type == (int)Constant.ModuleType.RA30_105)
                    {
                        return false;
                    }

                    // Search modes 5 to 8 are the threshold modes. Any other mode returns true
                    // below without drawing, because the channel was valid.
                    if (selectedSearchIndex >= 5 && selectedSearchIndex <= 8)
                    {
                        //下限上限閾値

                        double upperTh = 0, lowerTh = 0;
                        // Modes 5 and 6 use one threshold, stored as lowerTh, while upperTh stays
                        // 0. Modes 7 and 8 take separate lower and upper A/D counts.
                        if (selectedSearchIndex == 5 || selectedSearchIndex == 6)
                        {
                            lowerTh = ViewModel.Search.Parameters.SearchThresholdADCount;
                        }
                        else
                        {
                            lowerTh = ViewModel.Search.Parameters.SearchLowerThresholdADCount;
                            upperTh = ViewModel.Search.Parameters.SearchUpperThresholdADCount;
                        }


                        #region thresholdのマトリクス計算

                        // The originalMx field is overwritten with the search channel's ViewScale
                        // and zero-position offset, in the same form the trigger lines use.
                        originalMx = new Matrix3x2(
                                m11: 1,
                                m12: 0,
                                m21: 0,
                                m22: channel.ViewScale,
                                m31: 0,
                                m32: (-channel.ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint);

                        Matrix3x2 m = originalMx * matrix;

                        // Search thresholds are already A/D counts and are mapped with no
                        // inversion and no sectionStart. Example: with m.M22 0.25 and m.M32 50, a
                        // count of 400 lands at 150 plus YTChartCursorHeight.
                        float lowerLineY = (float)(lowerTh * m.M22 + m.M32 + Constant.YTChartCursorHeight);
                        float upperLineY = (float)(upperTh * m.M22 + m.M32 + Constant.YTChartCursorHeight);

                        #endregion

                        using (CanvasActiveLayer layer =
                                ds.CreateLayer(
                                    1.0f,
                                    new Rect(
                                        x: Constant.YTChartLeftMargin,
                                        y: Constant.YTChartCursorHeight,
                                        width: Constant.YTChartWidth,
                                        height: Constant.YTChartHeight)))
                        {
                            // The line set depends on the mode: 5 and 6 draw one line, 7 and 8
                            // draw two.
                            switch (selectedSearchIndex)
                            {
                                // The single-threshold modes always draw in the active colour; no
                                // activity flag is checked.
                                case 5:
                                case 6:

                                    //下限値
                                    //アクティブ色
                                    ds.DrawLine(
                                        x1: Constant.YTChartLeftMargin,
                                        y1: lowerLineY,
                                        x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                        y2: lowerLineY,
                                        Constant.TrgThresholdActiveColor);


                                    break;
                                // The window-style modes colour each line separately, using the
                                // search view model's SearchLowerThresholdActive and
                                // SearchUpperThresholdActive flags.
                                case 7:
                                case 8:
                                    //下限値
                                    if (ViewModel.SearchLowerThresholdActive)
                                    {
                                        //アクティブ色
                                        ds.DrawLine(
                                            x1: Constant.YTChartLeftMargin,
                                            y1: lowerLineY,
                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                            y2: lowerLineY,
                                            Constant.TrgThresholdActiveColor);
                                    }
                                    else
                                    {
                                        //非アクティブ色
                                        ds.DrawLine(
                                            x1: Constant.YTChartLeftMargin,
                                            y1: lowerLineY,
                                            x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                            y2: lowerLineY,
                                            Constant.TrgThresholdDeactiveColor);

                                    }

                                    if (ViewModel.SearchUpperThresholdActive)
                                    {
                                        //アクティブ色
                                        ds.DrawLine(
                                                        x1: Constant.YTChartLeftMargin,
                                                        y1: upperLineY,
                                                        x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                        y2: upperLineY,
                                                        Constant.TrgThresholdActiveColor);

                                    }

                                    else
                                    {
                                        //非アクティブ色
                                        ds.DrawLine(
                                                        x1: Constant.YTChartLeftMargin,
                                                        y1: upperLineY,
                                                        x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                                                        y2: upperLineY,
                                                        Constant.TrgThresholdDeactiveColor);
                                    }
                                    break;
                            }

                        }



                        // True after drawing. The layer is disposed on leaving the using block,
                        // which ends the clipping.
                        return true;
                    }

                    // Threshold-free search modes still return true with slotNo and chNo set.
                    return true;
                }


            }
            // Reached when the tools tab is not 0 or chBtnChecked is off, or when the slot is
            // empty or the channel inactive; the out values stay -1 in all these cases.
            return false;
        }


        /// <summary>
        /// RA30-108チャンネルの閾値をキャンバスに描画します
        /// </summary>
        private bool DrawRA108Threshold(CanvasDrawingSession ds, Matrix3x2 matrix, ModuleRA30_108Channel channel)
        {
            // Draws one fixed threshold line for an RA30-108 channel, set as a percentage of its
            // full input range. The structure chosen here is picked like in the other methods, but
            // the line itself is computed entirely from the passed channel.
            RA3100Structure ra3100;
            if (ViewModel.SaiseiBtnChecked)
            {
                ra3100 = ViewModel.MainControl.RA3100ForSaisei;
            }
            else
            {
                ra3100 = ViewModel.MainControl.RA3100;
            }


            // A null or inactive channel returns false before originalMx is touched.
            if (channel == null) return false;
            if (!channel.Active) return false;

            // Threshold is taken as a percentage of the A/D count at the top of the input range.
            // Example: if AnalogToADCount of the range maximum returns 20000 and Threshold is 25,
            // threshfull is 20000 * 25 * 0.01 = 5000.
            double threshfull = channel.AnalogToADCount(channel.GetInputRangeValueMax()) * channel.Threshold * 0.01;

            //Yの値の最大値が（入力レンジ／フルスケール）倍に制限された。フルスケールは波形表示の絶対値のMax値。
            double ratio = channel.GetInputRangeValueMax() / channel.ConversionSetting.BaseMax;
            // Same derivation as for the start and stop triggers. Example: maximum 2 and BaseMax
            // 4000 give ratio 0.0005 and sectionStart 2 - 0.0005 * 4000 = 0.
            double sectionStart = channel.GetInputRangeValueMax() - ratio * channel.ConversionSetting.BaseMax;

            #region thresholdのマトリクス計算

            // As in the trigger and search methods, the originalMx field is replaced with this
            // channel's scale and zero-position matrix.
            originalMx = new Matrix3x2(
                m11: 1,
                m12: 0,
                m21: 0,
                m22: channel.ViewScale,
                m31: 0,
                m32: (-channel.ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint);

            Matrix3x2 m = originalMx * matrix;

            // Example: threshfull 5000, sectionStart 0, m.M22 0.01 and m.M32 30 put the line at 80
            // plus YTChartCursorHeight.
            float Line = (float)((threshfull - sectionStart) * m.M22 + m.M32 + Constant.YTChartCursorHeight); //ここでYは反転させている

            #endregion

            using (CanvasActiveLayer layer =
                    ds.CreateLayer(
                        1.0f,
                        new Rect(
                            x: Constant.YTChartLeftMargin,
                            y: Constant.YTChartCursorHeight,
                            width: Constant.YTChartWidth,
                            height: Constant.YTChartHeight)))
            {
                // The RA30-108 line has no active/inactive state and is always drawn in the active
                // threshold colour, clipped to the chart rectangle.
                ds.DrawLine(
                    x1: Constant.YTChartLeftMargin,
                    y1: Line,
                    x2: Constant.YTChartWidth + Constant.YTChartLeftMargin,
                    y2: Line,
                    Constant.TrgThresholdActiveColor);
            }
            // True tells the caller that a line was drawn for an active, non-null channel.
            return true;
        }

        /// <summary>
        /// 表示中心を時刻カーソル位置に移動させる
        /// </summary>
        public void YTViewPositionToCursor(YTCursorManager cursorManager)
        {
            // Moves the thumbnail view so that the moving cursor is centred. The view count is set
            // half the chart's horizontal point count beyond that cursor's sample position.
            long samplepos = 0;
            // Only single-cursor modes A and B move the view. None and AB return without changing
            // anything.
            switch (cursorManager.MoveMode)
            {
                case YTCursorManager.CursorMoveMode.None:
                    return;
                case YTCursorManager.CursorMoveMode.A:
                    samplepos = cursorManager.CursorA.SamplePos;
                    break;
                case YTCursorManager.CursorMoveMode.B:
                    samplepos = cursorManager.CursorB.SamplePos;
                    break;
                // With both cursors moving, there is no single position to centre on, so the view
                // is left as it is.
                case YTCursorManager.CursorMoveMode.AB:
                    return;
            }

            // Printer records write the printer thumbnail count. SSD and Memory records both write
            // ThumbnailSSDViewSamplingCount. Any other record type changes nothing.
            switch (ViewModel.SelectedRecordType)
            {
                case RecordType.Printer:
                    // YTChartHztPoint / 2 is integer division, so an odd width rounds down.
                    // Example: with a width of 1000 points and the cursor at sample 5000, the
                    // count becomes 5500.
                    ViewModel.ThumbnailPrtViewSamplingCount = (samplepos + (Constant.YTChartHztPoint / 2));
                    break;
                case RecordType.SSD:
                    ViewModel.ThumbnailSSDViewSamplingCount = (samplepos + (Constant.YTChartHztPoint / 2));
                    break;
                // Memory records set the same SSD thumbnail count as the SSD case, with the same
                // half-width offset.
                case RecordType.Memory:
                    ViewModel.ThumbnailSSDViewSamplingCount = (samplepos + (Constant.YTChartHztPoint / 2));
                    break;
                default:
                    break;
            }

        }

    }
}
