/*
 * Computes and keeps the readouts for two waveform cursors, A and B, on one channel's recorded
 * samples, and prepares reduced data and a canvas for printing a waveform. Culc reads raw counts
 * for the target channel at both cursor positions and over the span between them. From these it
 * builds the X labels, the A–B differences and the maximum, minimum and average texts. Jogdial
 * rotation moves one or both cursors within MinSamplePos..MaxSamplePos and sets
 * ReqRecalclationFlg, which Culc clears after recomputing. CulcFromRecordFile stores the
 * record-file structure that Culc uses for dates and that InitializeForPDF requires, while
 * ReducedYTWaveForCursorPrint folds groups of samples into min/max pairs in the print buffer.
 */
using Omniace.Models;
using SamplingTimeValue = Omniace.Models.SamplingTime.SamplingTimeSelect;
using static Omniace.Models.RA3100RecordParameter;
using Omniace.Modules;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.Linq;
using System.Timers;
using static Omniace.ViewModels.MainPageViewModel;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using System.Numerics;
using Microsoft.Graphics.Canvas.Geometry;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public partial class YTCursorManager : BindableBase
    {
        /// <summary>
        /// サンプルデータからカーソルAとカーソルBの特性値を算出する
        /// </summary>
        public void Culc(Byte[] sampleData, int cnt, int sampleSize, SamplingTime samplingTime, bool normalType, bool monitorMode)
        {
            // Without a target channel there is no byte width or packet position to read from, so
            // no label or statistic changes and ReqRecalclationFlg keeps its value.
            if (TargetChannel is null)
            {
                return;
            }


            // Both strings serve as ref outputs for every label call below; each call overwrites
            // them before they are copied into a cursor or difference property.
            String xString1 = String.Empty, xString2 = String.Empty;
            // A local copy, so the Time override below changes only the labels computed here and
            // leaves the view model's setting untouched.
            var xAxisMode = ViewModel.YTXAxisNotation;

            // Date is switched to Time only when forSaisei is false and the GUI is in its Init
            // state; with forSaisei true the chosen notation is used as it is.
            if (!forSaisei)
            {   //Window設定 装着時 サンプリング周期８秒以上となったら、表示形態を時刻にしてしまう
                // This unit has no sampling period of 8 s or more, so only the Init state applies.
                if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Init)
                {
                    if (xAxisMode == XAxisNotationEnum.Date)//開始日時がプログラム起動日時となっているため
                    {   //時刻にしてしまう
                        xAxisMode = XAxisNotationEnum.Time;
                    }
                }
            }

            // Time labels come straight from the sample position and sampling time. Date and Point
            // labels first add dispDateTimeOffsetSamplePoints, so a cursor at 50 with an offset of
            // 1000 is labelled as position 1050.
            switch (xAxisMode)
            {
                case MainPageViewModel.XAxisNotationEnum.Time:
                    MainPageViewModel.GetXAxisScaleStringAllItem(samplingTime, CursorA.SamplePos, ref xString1, ref xString2);
                    CursorA.XString1 = xString1;
                    CursorA.XString2 = xString2;
                    MainPageViewModel.GetXAxisScaleStringAllItem(samplingTime, CursorB.SamplePos, ref xString1, ref xString2);
                    CursorB.XString1 = xString1;
                    CursorB.XString2 = xString2;
                    break;
                case MainPageViewModel.XAxisNotationEnum.Date:

                    // rA3100 is only assigned by CulcFromRecordFile; until then the
                    // dispRecordStartDateTime already held is used as the base date.
                    if (rA3100 != null)
                    {
                        dispRecordStartDateTime = rA3100.RecordDataInfo.GetStartDateTimeClass();
                    }
                    MainPageViewModel.GetXAxisScaleStringAllItem(samplingTime, CursorA.SamplePos + dispDateTimeOffsetSamplePoints, ref xString1, ref xString2, true, dispRecordStartDateTime);
                    CursorA.XString1 = xString1;
                    CursorA.XString2 = xString2;
                    MainPageViewModel.GetXAxisScaleStringAllItem(samplingTime, CursorB.SamplePos + dispDateTimeOffsetSamplePoints, ref xString1, ref xString2, true, dispRecordStartDateTime);
                    CursorB.XString1 = xString1;
                    CursorB.XString2 = xString2;
                    break;
                case MainPageViewModel.XAxisNotationEnum.Point:
                    MainPageViewModel.GetXAxisScaleStringAllItem(CursorA.SamplePos + dispDateTimeOffsetSamplePoints, ref xString1, ref xString2);
                    CursorA.XString1 = xString1;
                    CursorA.XString2 = xString2;
                    MainPageViewModel.GetXAxisScaleStringAllItem(CursorB.SamplePos + dispDateTimeOffsetSamplePoints, ref xString1, ref xString2);
                    CursorB.XString1 = xString1;
                    CursorB.XString2 = xString2;
                    break;
            }

            // dataA/dataB hold the count used for the cursor Y with WaveInversion. The isOn
            // variables hold the second PP field or the single Normal value, and the isOff ones
            // hold the first PP field. All of them stay 0 when ByteWidth is neither 2 nor 4.
            int dataA = 0;
            int dataB = 0;
            double yOffsetAisOn = 0;
            double yOffsetBisOn = 0;
            double yOffsetAisOff = 0;
            double yOffsetBisOff = 0;

            int value = 0;
            int max;
            int min;

            // Each sample occupies sampleSize bytes and sampleData begins at MinSamplePos, so a
            // cursor's byte offset is sampleSize × (SamplePos − MinSamplePos) plus the channel's
            // packet position. Example: sampleSize 20, SamplePos 105, MinSamplePos 100 and packet
            // position 6 give offset 106. monitorMode selects the AllOn packet positions.
            if (monitorMode)
            {
                if (normalType)
                {

                    // A 2-byte channel is read as Int16 and a 4-byte channel as Int32, and both
                    // are sign-extended into a double.
                    switch (TargetChannel.ByteWidth){
                        
                        case 2:
                            yOffsetAisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnNormal);
                            yOffsetBisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnNormal);
                            break;
                     
                        case 4:
                            yOffsetAisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnNormal);
                            yOffsetBisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnNormal);
                            break;
                    }

                    dataA = (int)yOffsetAisOn;
                    dataB = (int)yOffsetBisOn;
                }
                else
                {
                    // In the PP layout a sample carries two fields of ByteWidth bytes each. The
                    // field at +ByteWidth goes to the isOn variables, the one at the packet
                    // position goes to the isOff variables, and dataA/dataB take the latter.
                    switch (TargetChannel.ByteWidth)
                    {                            
                        case 2:
                            
                            yOffsetAisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP + TargetChannel.ByteWidth);
                            yOffsetBisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP + TargetChannel.ByteWidth);
                            yOffsetAisOff = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP);
                            yOffsetBisOff = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP);
                
                            break;
                
                        case 4:
                            
                            yOffsetAisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP + TargetChannel.ByteWidth);
                            yOffsetBisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP + TargetChannel.ByteWidth);
                            yOffsetAisOff = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP);
                            yOffsetBisOff = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosAllOnPP);
                            break;
                    }




                    dataA = (int)yOffsetAisOff;
                    dataB = (int)yOffsetBisOff;
                }
            }
            else
            {
                // The same reads as the monitor branch, but using PacketPosNormal and PacketPosPP.
                if (normalType)
                {
                    switch (TargetChannel.ByteWidth)
                    {
                        case 2:
                            yOffsetAisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosNormal);
                            yOffsetBisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosNormal);
                            break;
                        case 4:
                            yOffsetAisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosNormal);
                            yOffsetBisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosNormal);
                            break;
                    }
                    dataA = (int)yOffsetAisOn;
                    dataB = (int)yOffsetBisOn;
                }
                else
                {
                    switch (TargetChannel.ByteWidth)
                    {
                        case 2:
                            yOffsetAisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP + TargetChannel.ByteWidth);
                            yOffsetBisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP + TargetChannel.ByteWidth);
                            yOffsetAisOff = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP);
                            yOffsetBisOff = (double)BitConverter.ToInt16(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP);
                            break;
                        case 4:
                            yOffsetAisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP + TargetChannel.ByteWidth);
                            yOffsetBisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP + TargetChannel.ByteWidth);
                            yOffsetAisOff = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorA.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP);
                            yOffsetBisOff = (double)BitConverter.ToInt32(sampleData, sampleSize * ((int)CursorB.SamplePos - (int)MinSamplePos) + TargetChannel.PacketPosPP);
                            break;
                    }
                    dataA = (int)yOffsetAisOff;
                    dataB = (int)yOffsetBisOff;
                }
            }
            // For Normal data both paths give the same count. For PP data WaveInversion shows the
            // first field and otherwise the second. This must run before the loop below, which
            // overwrites yOffsetAisOn.
            if (TargetChannel.WaveInversion)
            {
                CursorA.Y = TargetChannel.ADCountToAnalog(dataA);
                CursorB.Y = TargetChannel.ADCountToAnalog(dataB);
            }
            else
            {
                CursorA.Y = TargetChannel.ADCountToAnalog((int)yOffsetAisOn);
                CursorB.Y = TargetChannel.ADCountToAnalog((int)yOffsetBisOn);
            }

            // DiffABX is a sample count: A at 120 and B at 80 give 40. That count is formatted as
            // a duration in Time and Date modes and as a plain point count in Point mode.
            DiffABX = Math.Abs(CursorA.SamplePos - CursorB.SamplePos);
            DiffABY = Math.Abs(CursorA.Y - CursorB.Y);
            if (xAxisMode != MainPageViewModel.XAxisNotationEnum.Point)
            {
                MainPageViewModel.GetXAxisScaleStringAllItem(samplingTime, (long)(DiffABX), ref xString1, ref xString2);
                DiffABXString1 = xString1;
                DiffABXString2 = xString2;
            }
            else
            {
                MainPageViewModel.GetXAxisScaleStringAllItem((long)(DiffABX), ref xString1, ref xString2);
                DiffABXString1 = xString1;
                DiffABXString2 = xString2;
            }

            // Seeds the extremes from cursor A: max from its second (or only) field and min from
            // its first. Cursor A lies inside the scanned range, so the loop would reach these
            // values anyway.
            max = (int)yOffsetAisOn;
            min = dataA;
            long sum = 0;
            // i runs over buffer indices that already have MinSamplePos subtracted, inclusive at
            // both ends, starting from whichever cursor is leftmost. Example: A at 130, B at 110
            // and MinSamplePos 100 make i run from 10 to 30, which is 21 samples.
            for (int i = Math.Min((int)CursorA.SamplePos - (int)MinSamplePos, (int)CursorB.SamplePos - (int)MinSamplePos);
                i <= Math.Max((int)CursorA.SamplePos - (int)MinSamplePos, (int)CursorB.SamplePos - (int)MinSamplePos);
                i++)
            {

                // For PP data value gets the first field and yOffsetAisOn the second; for Normal
                // data both get the same count.
                if (monitorMode)
                {
                    if (normalType)
                    {
                        switch (TargetChannel.ByteWidth)
                        {
                            case 2:
                                value = BitConverter.ToInt16(sampleData, sampleSize * i + TargetChannel.PacketPosAllOnNormal);
                                yOffsetAisOn = (double)value;
                                break;
                            case 4:
                                value = BitConverter.ToInt32(sampleData, sampleSize * i + TargetChannel.PacketPosAllOnNormal);
                                yOffsetAisOn = (double)value;
                                break;
                        }
                    }
                    else
                    {
                        switch (TargetChannel.ByteWidth)
                        {
                            case 2:
                                value = BitConverter.ToInt16(sampleData, sampleSize * i + TargetChannel.PacketPosAllOnPP);
                                yOffsetAisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * i + TargetChannel.PacketPosAllOnPP + TargetChannel.ByteWidth);
                                break;
                            case 4:
                                value = BitConverter.ToInt32(sampleData, sampleSize * i + TargetChannel.PacketPosAllOnPP);
                                yOffsetAisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * i + TargetChannel.PacketPosAllOnPP + TargetChannel.ByteWidth);
                                break;
                        }
                    }
                }
                else
                {
                    if (normalType)
                    {
                        switch (TargetChannel.ByteWidth)
                        {
                            case 2:
                                value = BitConverter.ToInt16(sampleData, sampleSize * i + TargetChannel.PacketPosNormal);
                                yOffsetAisOn = (double)value;
                                break;
                            case 4:
                                value = BitConverter.ToInt32(sampleData, sampleSize * i + TargetChannel.PacketPosNormal);
                                yOffsetAisOn = (double)value;
                                break;
                        }
                    }
                    else
                    {
                        switch (TargetChannel.ByteWidth)
                        {
                            case 2:
                                value = BitConverter.ToInt16(sampleData, sampleSize * i + TargetChannel.PacketPosPP);
                                yOffsetAisOn = (double)BitConverter.ToInt16(sampleData, sampleSize * i + TargetChannel.PacketPosPP + TargetChannel.ByteWidth);
                                break;
                            case 4:
                                value = BitConverter.ToInt32(sampleData, sampleSize * i + TargetChannel.PacketPosPP);
                                yOffsetAisOn = (double)BitConverter.ToInt32(sampleData, sampleSize * i + TargetChannel.PacketPosPP + TargetChannel.ByteWidth);
                                break;
                        }
                    }
                }
                // max follows the second field and min the first, so for PP data the range covers
                // both fields of every sample in the span.
                if (yOffsetAisOn > max)
                {
                    max = (int)yOffsetAisOn;
                }

                if (value < min)
                {
                    min = value;
                }
                // The sum uses the same field as the cursor Y: the first field with WaveInversion
                // and the second without it.
                if (TargetChannel.WaveInversion)
                {
                   sum  += value;
                }
                else
                {
                    sum += (long)yOffsetAisOn;
                }
            }
            // With WaveInversion the Max text is built from the smallest raw count and the Min
            // text from the largest; without it each text uses its own extreme. Both strings end
            // with a space and the channel's unit.
            if (TargetChannel.WaveInversion)
            {
                Max = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(min), Constant.MeasuredValueDisplayFormat)+" "+ TargetChannel.UnitText;
                Min = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(max), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
            }
            else
            {
                Max = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(max), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
                Min = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog(min), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
            }
            // The divisor is the loop's inclusive sample count, computed in decimal. With A at 130
            // and B at 110 the sum of 21 counts is divided by 21 before conversion, and cursors at
            // the same position give a divisor of 1. PP data gets no average.
            if (normalType)
            {
                AVG = Utility.GetDisplayNumText(TargetChannel.ADCountToAnalog((decimal)sum / (Math.Abs(CursorA.SamplePos - CursorB.SamplePos) + 1)), Constant.MeasuredValueDisplayFormat) + " " + TargetChannel.UnitText;
            }
            else
            {
                AVG = "---";
            }
            // Cleared only after every readout has been refreshed; JogdialRotationChanged sets it
            // again after each move to mark these values as stale.
            this.ReqRecalclationFlg = false;
        }

        /// <summary>
        /// 記録ファイルの記録条件を取り込む
        /// </summary>
        public void CulcFromRecordFile(RA3100Structure rA3100)
        {
            // Keeps the record conditions for each destination (printer, SSD, memory). A
            // destination counts as active only when RecordActive equals exactly 1, and the folder
            // path gets a trailing backslash so file names can be appended directly.
            recordFolderPath = rA3100.RA3100Status.RecordFolderName + "\\";
            prtRecordActive = rA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 1;
            ssdRecordActive = rA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == 1;
            memRecordActive = rA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 1;
            prtSampleSize = rA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize;
            ssdSampleSize = rA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;
            memSampleSize = rA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
            prtSamplingTime = rA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
            ssdSamplingTime = rA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime;
            memSamplingTime = rA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime;
            // Only the SSD data type is kept as a Normal/not-Normal flag.
            ssdNormalType = rA3100.RA3100RecordParameter.SSDRecordParameter.DataType == SampleDataType.Normal;
            // Keeping the structure makes it available to Culc's Date mode and to
            // InitializeForPDF, which returns null without it.
            this.rA3100 = rA3100;
        }

        /// <summary>
        /// ジョグダイアルイベントを登録する
        /// </summary>
        public void AddJogdialRotationEvent(MainPageViewModel mainVM)
        {
            // JogdialEnable keeps the two handlers from being subscribed a second time when this
            // is called again.
            if (!JogdialEnable)
            {
                mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(JogdialRotationChanged));
                // JogdialControlChanged detaches both handlers and clears JogdialEnable. After a
                // control change, this method must be called again before the dial moves the
                // cursors.
                mainVM.MainControl.RA3100.RA3100Event.JogdialControlChanged += RA3100Event_JogdialControlChanged;
                JogdialEnable = true;
            }
        }

        /// <summary>
        /// Runs at most once per subscription: it removes itself along with the rotation handler,
        /// using the event source passed in as sender.
        /// </summary>
        private void RA3100Event_JogdialControlChanged(object sender, EventArgs e)
        {
            if (JogdialEnable)
            {
                (sender as RA3100Event).RemoveJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(JogdialRotationChanged));
                (sender as RA3100Event).JogdialControlChanged -= RA3100Event_JogdialControlChanged;
                JogdialEnable = false;
            }
        }

        /// <summary>
        /// ジョグダイアルイベントを解除する
        /// </summary>
        public void RemoveJogdialRotationEvent(MainPageViewModel mainVM)
        {
            // Does nothing when not subscribed, so calling it again, or after
            // JogdialControlChanged has already detached the handlers, has no effect.
            if (JogdialEnable)
            {
                mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(new RA3100Event.JogdialRotationChangedHandler(JogdialRotationChanged));
                mainVM.MainControl.RA3100.RA3100Event.JogdialControlChanged -= RA3100Event_JogdialControlChanged;
                JogdialEnable = false;
            }
        }

        /// <summary>
        /// ジョグダイアルの回転でカーソルを移動する
        /// </summary>
        private void JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // moveRate turns dial steps into samples: DisplayRateX_Den samples per step in fine
            // mode and 50 times that in coarse mode. Example: Delta 2 and DisplayRateX_Den 4 in
            // coarse mode move 400 samples. The product is truncated toward zero by the long cast.
            float moveRate = 1f;
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                moveRate = 50 * ViewModel.DisplayRateX_Den;
            }
            else
            {
                moveRate = ViewModel.DisplayRateX_Den;
            }

            switch (MoveMode)
            {
                case CursorMoveMode.A:
                    CursorA.SamplePos += (long)(e.Delta * moveRate);
                    // Clamping to MinSamplePos..MaxSamplePos keeps SamplePos − MinSamplePos in
                    // Culc from going negative.
                    if (CursorA.SamplePos < MinSamplePos)
                    {
                        CursorA.SamplePos = MinSamplePos;
                    }
                    else if (CursorA.SamplePos >= MaxSamplePos)
                    {
                        CursorA.SamplePos = MaxSamplePos;
                    }
                    break;
                case CursorMoveMode.B:
                    CursorB.SamplePos += (long)(e.Delta * moveRate);
                    if (CursorB.SamplePos <= MinSamplePos)
                    {
                        CursorB.SamplePos = MinSamplePos;
                    }
                    else if (CursorB.SamplePos >= MaxSamplePos)
                    {
                        CursorB.SamplePos = MaxSamplePos;
                    }
                    break;
                // Both cursors move together, and the gap A − B is kept when one of them reaches a
                // limit. Example: with range 0–1000, A at 990 and B at 900 (distance 90), a move
                // of 20 puts A at 1010; A is clamped to 1000 and B set to 910. B is checked after
                // A, so B's clamp decides the final positions when both would leave the range.
                case CursorMoveMode.AB:
                    long distance = CursorA.SamplePos - CursorB.SamplePos;
                    CursorA.SamplePos += (long)(e.Delta * moveRate);
                    CursorB.SamplePos += (long)(e.Delta * moveRate);
                    if (CursorA.SamplePos < MinSamplePos)
                    {
                        CursorA.SamplePos = MinSamplePos;
                        CursorB.SamplePos = CursorA.SamplePos - distance;
                    }
                    else if (CursorA.SamplePos >= MaxSamplePos)
                    {
                        CursorA.SamplePos = MaxSamplePos;
                        CursorB.SamplePos = CursorA.SamplePos - distance;
                    }
                    if (CursorB.SamplePos <= MinSamplePos)
                    {
                        CursorB.SamplePos = MinSamplePos;
                        CursorA.SamplePos = CursorB.SamplePos + distance;
                    }
                    else if (CursorB.SamplePos >= MaxSamplePos)
                    {
                        CursorB.SamplePos = MaxSamplePos;
                        CursorA.SamplePos = CursorB.SamplePos + distance;
                    }
                    break;
                case CursorMoveMode.None:
                    break;
            }
            // Listeners are notified first; the flag then marks the cursor readouts for Culc to
            // recompute.
            OnCursorMovedByJogdialEvent();
            ReqRecalclationFlg = true;
        }

        /// <summary>
        /// Folds each run of printXRateDen consecutive samples from the last read into one print
        /// sample of min/max pairs. The first sample of a run seeds each channel's pair, the later
        /// ones widen it, and the last one writes it to printDataBuf. Example: with printXRateDen 4
        /// and 10 samples read, samples 0–3 and 4–7 produce two print samples, while 8–9 are folded
        /// but never written.
        /// </summary>
        private void ReducedYTWaveForCursorPrint()
        {


            short maxWork = 0, minWork = 0;

            Byte[] ReadData = LargeDataReadFromRecordData.ReadData;

            // Working min/max per channel, indexed by SlotNo and by No × 2 (first slot) or No × 2
            // + 1 (second slot). The array size requires SlotNo below 9 and No below 4.
            short[,] MaxMinOfPPArray = new short[9, 8];

            short notOnStatusword = 0;		//縮約中のステータスワード全bitの間



            Sheet sheet = ViewModel.SheetSettingReplay;
            // RetReadLength is used as the number of samples available in ReadData, each
            // originalSampleSize bytes long.
            int readResult = LargeDataReadFromRecordData.RetReadLength;

            int reduced_cnt = 0;
            int reduced_add = 0;


            for (int sample_point = 0; sample_point < readResult; sample_point++)
            {
                // The output position is (reduced_cnt + readDataStartCount) × printSampleSize, so
                // print samples from this read follow on from readDataStartCount.
                reduced_add = (reduced_cnt + readDataStartCount) * printSampleSize;        //PrintBufferに格納する箇所を特定
                //XT算出データを間引く
                if (sample_point % printXRateDen == 0)
                {   //MaxMin初期値を設定
                    for (int ch_count = 0; ch_count < sheet.ChannelCount; ch_count++)			//印刷データ設定
                    {
                        var ch = sheet.DisplayChannels[ch_count];

                        //090B:ＡＬＬｏｎ　0A0C:ＡＬＬＯＦＦは印刷比較では使わないため、取得しない
                        if (!(ch.Type == 5 && ch.No == 1))  //不要なレコード拡張イベント以外のデータは何かある
                        {
                            var currentslotno = ch.No * 2;

                            if (originalDataType == SampleDataType.Normal)							//印刷の要求がノーマルタイプの場合
                            {
                                //MaxMin初期値を設定
                                minWork = BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosNormal);

                                // Type 5 channels hold bit patterns. The first slot starts as the
                                // sample itself, and the second slot, which collects changed bits,
                                // starts empty.
                                if (ch.Type == 5)   //RAA板の変化点の場合
                                {
                                    MaxMinOfPPArray[ch.SlotNo, currentslotno] = minWork;       //0A0C＝
                                    MaxMinOfPPArray[ch.SlotNo, currentslotno + 1] = 0;         //090B＝
                                }
                                else    //それ以外
                                {
                                    MaxMinOfPPArray[ch.SlotNo, currentslotno] = minWork;
                                    MaxMinOfPPArray[ch.SlotNo, currentslotno + 1] = minWork;
                                }
                            }
                            else                                                                    //印刷の要求がMaxMinタイプの場合
                            {
                                //MaxMin初期値を設定
                                minWork = BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosPP);
                                MaxMinOfPPArray[ch.SlotNo, currentslotno] = minWork;	    //int型は扱いづらいので、一時的にMaxMin配列に代入しておく
                                // In MaxMin source data the second value sits 2 bytes after the
                                // first at PacketPosPP.
                                maxWork = BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosPP + 2);
                                MaxMinOfPPArray[ch.SlotNo, currentslotno + 1] = maxWork;
                            }
                        }
                    }

                    // The last two bytes of each source sample form a status word. It is re-seeded
                    // at the start of each run and ORed with the status word of every later sample
                    // in that run.
                    notOnStatusword = BitConverter.ToInt16(ReadData, (sample_point + 1) * originalSampleSize - 2);
                }
                else
                {
                    for (int ch_count = 0; ch_count < sheet.ChannelCount; ch_count++)			//印刷データ設定
                    {
                        var ch = sheet.DisplayChannels[ch_count];

                        if (!(ch.Type == 5 && ch.No == 1))
                        {
                            var currentslotno = ch.No * 2;

                            if (originalDataType == SampleDataType.Normal)							//印刷の要求がノーマルタイプの場合
                            {
                                //MaxMin初期値更新
                                if (ch.Type == 5)   //RAA板の変化点の場合
                                {   //パケットの中身が変化してしまうのは、I/O系だけのはず
                                    //そのまま代入しても問題ない
                                    //0A0C＝
                                    short min = MaxMinOfPPArray[ch.SlotNo, currentslotno];
                                    short tmpdata = BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosNormal);
                                    short max = MaxMinOfPPArray[ch.SlotNo, currentslotno + 1];

                                    // Example: an accumulated 0b0011 and a new sample 0b0101 make
                                    // the first slot 0b0111 and add the differing bits 0b0110 to
                                    // the second slot.
                                    minWork = (short)(min | tmpdata);                //０Ａ０Ｃの一度でもONの集合
                                    maxWork = (short)(max | (short)(min ^ tmpdata)); //０Ａ０Ｃの値の変化した点は全部控えておく
                                }
                                else    //それ以外
                                {   //アナログは収集データがそのまま入っているから最小値・最大値をどんどん更新すれば実は一番正確になる
                                    // Analog values only widen the running range: a seed of 100
                                    // followed by samples 90 and 120 gives the pair 90/120.
                                    minWork = Math.Min(MaxMinOfPPArray[ch.SlotNo, currentslotno], BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosNormal));
                                    maxWork = Math.Max(MaxMinOfPPArray[ch.SlotNo, currentslotno + 1], BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosNormal));
                                }

                                //取り出したMaxMinを配列に代入しておく
                                MaxMinOfPPArray[ch.SlotNo, currentslotno] = minWork;
                                MaxMinOfPPArray[ch.SlotNo, currentslotno + 1] = maxWork;
                            }
                            else                                                                    //印刷の要求がMaxMinタイプの場合
                            {
                                //MaxMin更新
                                if (ch.Type == 5)   //RAA板の変化点の場合
                                {
                                    // For bit channels in MaxMin data, the first fields are ORed
                                    // into the first slot. The second fields are ORed into the
                                    // second slot, together with any bits where the new first
                                    // field differs from the accumulated one.
                                    short min = MaxMinOfPPArray[ch.SlotNo, currentslotno];
                                    short max = BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosPP);
                                    short tmpdata2 = MaxMinOfPPArray[ch.SlotNo, currentslotno + 1];
                                    short tmpdata3 = BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosPP + 2);

                                    minWork = (short)(min | max);
                                    maxWork = (short)((short)(tmpdata2 | tmpdata3) | (short)(min ^ max));
                                }
                                else
                                {
                                    minWork = Math.Min(MaxMinOfPPArray[ch.SlotNo, currentslotno],
                                                        BitConverter.ToInt16(ReadData, sample_point * originalSampleSize + ch.PacketPosPP));
                                    maxWork = Math.Max(MaxMinOfPPArray[ch.SlotNo, currentslotno + 1], 
                                                        BitConverter.ToInt16(ReadData,sample_point * originalSampleSize + ch.PacketPosPP + ch.ByteWidth));
                                }
                                //取り出したMaxMinを配列に代入しておく
                                MaxMinOfPPArray[ch.SlotNo, currentslotno] = minWork;
                                MaxMinOfPPArray[ch.SlotNo, currentslotno + 1] = maxWork;
                            }
                        }
                    }

                    notOnStatusword |= BitConverter.ToInt16(ReadData, (sample_point + 1) * originalSampleSize - 2);
                }





                //印刷バッファに格納
                if (sample_point % printXRateDen == (printXRateDen - 1))
                {
                    // Runs on the last sample of a run, where sample_point % printXRateDen equals
                    // printXRateDen − 1; with printXRateDen 1 every sample is both the seed and
                    // the output.
                    for (int ch_num = 0; ch_num < sheet.ChannelCount; ch_num++)    //印刷データ設定 この波形描画で使っているすべてのチャンネル分（８つ）
                    {
                        var ch = sheet.DisplayChannels[ch_num];

                        //090B:ＡＬＬｏｎ　0A0C:ＡＬＬＯＦＦは印刷比較では使わないため、取得しない
                        if (!(ch.Type == 5 && ch.No == 1))
                        {
                            var currentslotno = ch.No * 2;

                            // ****PrintDataの作成***　あるいはそれに代わる表示データの作成
                            minWork = MaxMinOfPPArray[ch.SlotNo, currentslotno];
                            maxWork = MaxMinOfPPArray[ch.SlotNo, currentslotno + 1];

                            // Each pair is stored low byte first, Min then Max, starting at the
                            // channel's PacketPosPP offset inside the print sample.
                            printDataBuf[reduced_add + ch.PacketPosPP] = (byte)(minWork);            //Min(L)
                            printDataBuf[reduced_add + ch.PacketPosPP + 1] = (byte)(minWork >> 8); //Min(H)
                            printDataBuf[reduced_add + ch.PacketPosPP + 2] = (byte)(maxWork);            //Max(L)
                            printDataBuf[reduced_add + ch.PacketPosPP + 3] = (byte)(maxWork >> 8); //Max(H)
                        }
                    }

                    // The folded status word goes into the last two bytes of the print sample, low
                    // byte first, only when reduceDataStatusEnable is set.
                    if (this.reduceDataStatusEnable)
                    {   // ON/OFF単位のステータス
                        printDataBuf[reduced_add + printSampleSize - 2] = (byte)notOnStatusword;
                        printDataBuf[reduced_add + printSampleSize - 1] = (byte)(notOnStatusword >> 8);

                    }

                    // reduced_cnt places output within this call, while reduceCount is a member
                    // counter that keeps growing across calls.
                    reduced_cnt++;      //縮約したPP
                    this.reduceCount++;

                    // Cancellation is checked only after a run has been written, so breaking out
                    // never leaves a half-written print sample from this loop.
                    if (cancelReducing)
                        break;
                }
            }
        }
        /// <summary>
        /// Returns null when forSaisei is false, when no record structure is held, or when its data
        /// folder name is null or empty, so callers must check the result. Otherwise it creates a
        /// reader for the record data, sets up the print canvas and text format, and resets the
        /// print position counters.
        /// </summary>
        public CanvasRenderTarget InitializeForPDF(ref Object printLock)
        {

            //レコーダの状態を確認し、タスクマネージャで印刷できるか判定する
            if ((int)ViewModel.MainControl.BuiltInPrinter.Status > 1 &&
                (int)ViewModel.MainControl.BuiltInPrinter.Status < 0)
                return null;

            if (forSaisei == false) return null;
            if (rA3100 == null || rA3100.RecordDataFolderName == null || rA3100.RecordDataFolderName.Equals(string.Empty))
            {
                return null;
            }

            // A fresh reader is created on each call and bound to the current view model.
            this.reduceYTData = new LargeDataReadFromRecordData(ViewModel);

            InitializePrintCanvas();

            // Font size, family, weight and line spacing all come from the print constants, so
            // printed scale text uses the same look on every call.
            this.printScaleFormat = new CanvasTextFormat
            {
                FontSize = (float)Constant.PrintFontSize,
                FontFamily = Constant.PrintFontFamily,
                FontWeight = Constant.PrintFontWeight,
                LineSpacing = (float)Constant.PrintLineSpacing
            };
            // Printing starts again from horizontal position 0 each time this is called.
            this.PrintYtXpos = 0;


            //印刷実行前に波形描画位置向上のために印刷監視用のメンバ変数を初期化
            this.PrintTotalSampleCount = 0;
            this.AnnotationAdjustSampleCount = 0;




            // Returns the member canvas as it stands after InitializePrintCanvas.
            return printTmpCanvas;



        }
    }
}
