/*
 * Renders the footer thumbnail of a recorded channel into two Win2D render targets: ImageCanvas
 * holds the waveform, frame, tick marks and cursors, and BorderCanvas holds a rectangle for the
 * range shown in the main chart. A 100 ms timer runs one of two drawing pairs: DrawThumbnail then
 * DrawViewBorder for a live instance outside Replay, or DrawThumbnailForRecWhole then
 * DrawViewBorderForRecWhole for a replay instance in Replay. Callers move the window through
 * UpdateThumbnailImage or UpdateThumbnailImageByCenter. The whole-record view draws min/max
 * summaries that the nested WholeRecordThnumbnail builds in the background per record type, from
 * InitializeForReplay until DisposeForReplay.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Unity;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Holds state shared between the timer thread and its callers. CenterPos and recordingmode
    /// arrive through the Update methods, and the target channel and Scale through properties. The
    /// thumbnail methods leave ImageDrew, readSampleNum and StartSamplePos for the border method
    /// that runs after them in the same pass.
    /// </summary>
    public class YTThumbnail : ViewModelBase
    {
        public CanvasRenderTarget ImageCanvas { get; set; }

        public CanvasRenderTarget BorderCanvas { get; set; }

        /// <summary>
        /// Set only in the constructor from the thumbnail constants, so ImageWidth equals
        /// Constant.ThumbnailWidth, which some clamps below use in its place.
        /// </summary>
        public float ImageHeight { get; private set; }
        public float ImageWidth { get; private set; }
        public int TargetChannelSlotNo { get; set; }

        private Channel _TargetChannel;

        /// <summary>
        /// Channel whose waveform is drawn. While it is null, both thumbnail methods clear the
        /// image and return, and both border methods leave the overlay empty.
        /// </summary>
        public Channel TargetChannel
        {
            get 
            {
                return _TargetChannel; 
            }

            set
            {
                _TargetChannel = value;
            }
        }

        private double _Scale = 1.0;

        /// <summary>
        /// Number of chart screens of Constant.YTChartHztPoint samples each that the thumbnail
        /// spans; SetProperty raises the change notification. DrawThumbnailForRecWhole overwrites
        /// it with the record length divided by YTChartHztPoint, so after a replay pass it covers
        /// the whole record. A value of 0 makes DrawThumbnail clear the image, since it divides by
        /// Scale.
        /// </summary>
        public double Scale
        {
            get { return _Scale; }
            set { this.SetProperty(ref _Scale, value); }
        }

        /// <summary>
        /// Chooses which drawing pair the timer runs. When true, both thumbnail methods wait for
        /// RA3100.Loaded before reading anything, and Printer and SSD reads use the record's total
        /// file count instead of the current file number.
        /// </summary>
        public bool ForSaisei { get; set; }

        private bool _OutputPPDataEnable = false;

        /// <summary>
        /// The setter pushes the flag into all three whole-record builders, where it decides
        /// whether their Dispose writes the min/max entries back to the Thumbnail cache folder. The
        /// getter returns the last value stored here.
        /// </summary>
        public bool OutputPPDataEnable
        {
            get
            {
                return _OutputPPDataEnable;
            }

            set
            {
                this.prtWholeRecThumbnail.OutputDataEnable = value;
                this.ssdWholeRecThumbnail.OutputDataEnable = value;
                this.memWholeRecThumbnail.OutputDataEnable = value;
                this._OutputPPDataEnable = value;
            }
        }

        /// <summary>
        /// Set in the finally block of both thumbnail methods: true only when the last call reached
        /// the end of its drawing, false after any early return or exception. Both border methods
        /// draw nothing while it is false, which keeps the view rectangle off a cleared image.
        /// </summary>
        public bool ImageDrew { get; private set; } = false;

        public bool ScaleRecWhole { get; set; } = false;

        /// <summary>
        /// Zoom and pan of the main chart. M11 is read as a horizontal zoom that narrows the view
        /// rectangle, and M31/M11 as a sample offset added to StartSamplePos and to the trigger and
        /// cursor positions in DrawThumbnail. The identity default gives no shift, and an M11 of 0
        /// makes DrawThumbnail clear the image.
        /// </summary>
        public Matrix3x2 BorderScaleMatrix { get; set; } = Matrix3x2.Identity;

        /// <summary>
        /// Each canvas is cleared and drawn only inside its lock. Other code that takes the same
        /// lock before reading a canvas therefore sees a finished frame, not one the timer thread
        /// is halfway through.
        /// </summary>
        public object ImageLock = new object();
        public object BorderLock = new object();

        /// <summary>
        /// First sample of the window that DrawThumbnail reads: CenterPos minus half the window,
        /// floored at 0. After the read it is shifted by M31/M11 of BorderScaleMatrix.
        /// DrawThumbnailForRecWhole only reads it.
        /// </summary>
        public long StartSamplePos { get; private set; }

        /// <summary>
        /// Sample at the middle of the thumbnail window, set by the two Update methods.
        /// DrawViewBorderForRecWhole divides it by the block's sample count to place the rectangle.
        /// </summary>
        public long CenterPos { get; private set; } = 0;

        public enum ThumbnailTypeEnum
        {
            None,
            Printer,
            SSD
        }

        /// <summary>
        /// Status of the whole-record builder for the record type selected in the main view model.
        /// Any other record type reports NoData, as does a builder whose Status was never moved
        /// from its default or was reset by Dispose.
        /// </summary>
        public WholeRecordThnumbnail.StatusEnum WholeThumbStatus
        {
            get
            {
                WholeRecordThnumbnail wholeRecThumbanil;
                switch (this.mainVM.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        wholeRecThumbanil = this.prtWholeRecThumbnail;
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        wholeRecThumbanil = this.ssdWholeRecThumbnail;
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        wholeRecThumbanil = this.memWholeRecThumbnail;
                        break;
                    default:
                        wholeRecThumbanil = null;
                        break;
                }
                if(wholeRecThumbanil == null)
                {
                    return WholeRecordThnumbnail.StatusEnum.NoData;
                }
                return wholeRecThumbanil.Status;
            }
        }

        /// <summary>
        /// Recorder structure passed to the constructor. The live and replay instances each read
        /// record parameters, status and folder name from their own structure.
        /// </summary>
        private RA3100Structure RA3100;
        private MainPageViewModel mainVM;

        /// <summary>
        /// Number of samples available for drawing, set on each thumbnail pass. A value of 0 or
        /// less makes DrawThumbnail clear the image, and both border methods draw the rectangle
        /// only while it is positive.
        /// </summary>
        private long readSampleNum = 0;
        private bool imageUpdateFlg = false;
        /// <summary>
        /// Set by the Update methods. When true, DrawThumbnail aligns the right end of the data to
        /// half a screen past the centre and stops drawing columns beyond that point, instead of
        /// placing the window around CenterPos.
        /// </summary>
        private bool recordingmode = false;

        /// <summary>
        /// Sample buffer filled from outside. For a live Memory view it becomes
        /// RecDataRead.ReadData by reference and holds ReadMemSampleNum samples.
        /// </summary>
        public byte[] SampleDataBuffer;
        /// <summary>
        /// Reader whose ReadData buffer holds the window DrawThumbnail draws. It is replaced when
        /// its buffer length no longer equals oneSampleDataSize times viewSampleNum, so a change of
        /// Scale or of sample size reallocates it on the next pass.
        /// </summary>
        public MainPageViewModel.RecDataPointRead RecDataRead;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so all drawing and the
        /// blocking waits for file reads below run off the UI thread.
        /// </summary>
        private System.Timers.Timer drawTimer = new System.Timers.Timer();

        /// <summary>
        /// Memory block shown on the previous live Memory pass. When MemoryBlockViewNo changes, one
        /// pass draws nothing and only records the new number; the following pass may use the
        /// buffer.
        /// </summary>
        private int preMemViewBlockNo;
        /// <summary>
        /// Memory block number after adding StartBlockNo of the replay structure to
        /// MemoryBlockViewNo and wrapping once past BlockNum. It is passed to the replay Memory
        /// read request.
        /// </summary>
        private int blockNo;

        private CanvasTextFormat cursorTextFormat;
        /// <summary>
        /// Shared Win2D device that both render targets are created on.
        /// </summary>
        private CanvasDevice device;

        /// <summary>
        /// The footer thumbnail of the live chart (forSaisei false, rA3100 the recorder's structure)
        /// or of the replay (forSaisei true, the replay structure). The image is ThumbnailWidth by
        /// ThumbnailHeight below the ThumbnailMarkHeight strip of cursor and trigger marks, and
        /// both canvases keep one pixel more on each side for the frame. The timer redraws them
        /// every 100 ms, the rate the footer control shows them at.
        /// </summary>
        public YTThumbnail(MainPageViewModel mainVM, RA3100Structure rA3100, bool forSaisei)
        {
            this.mainVM = mainVM;
            this.RA3100 = rA3100;
            this.ForSaisei = forSaisei;
            this.ImageWidth = Constant.ThumbnailWidth;
            this.ImageHeight = Constant.ThumbnailHeight;
            this.device = CanvasDevice.GetSharedDevice();
            this.ImageCanvas = new CanvasRenderTarget(this.device, this.ImageWidth + 2, Constant.ThumbnailMarkHeight + this.ImageHeight + 2, Constant.Dpi);
            this.BorderCanvas = new CanvasRenderTarget(this.device, this.ImageWidth + 2, Constant.ThumbnailMarkHeight + this.ImageHeight + 2, Constant.Dpi);
            // The A/B cursor heads are labelled like the FFT cursor heads.
            this.cursorTextFormat = new CanvasTextFormat() { FontFamily = Constant.PrintFontFamily };
            // The three builders start empty with Status NoData. They read record data only after
            // InitializeForReplay calls Initialize on them.
            this.prtWholeRecThumbnail = new WholeRecordThnumbnail();
            this.ssdWholeRecThumbnail = new WholeRecordThnumbnail();
            this.memWholeRecThumbnail = new WholeRecordThnumbnail();
            // Drawing starts as soon as the instance is constructed. DrawTimer_Elapsed stops the
            // timer first and restarts it in its finally block, so no new pass is scheduled while
            // one runs, and the 100 ms counts from the end of a pass.
            this.drawTimer.Interval = 100;
            this.drawTimer.Elapsed += this.DrawTimer_Elapsed;
            this.drawTimer.Start();
        }

        /// <summary>
        /// A replay instance draws only in Replay and a live instance only outside it; the other
        /// two combinations draw nothing. The finally block restarts the timer even when a draw
        /// throws, so one failing pass does not stop later ones.
        /// </summary>
        private void DrawTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.drawTimer.Stop();
            try
            {
                if (this.ForSaisei && this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    // The thumbnail is drawn first because it sets Scale, readSampleNum and
                    // ImageDrew, which DrawViewBorderForRecWhole reads to size and gate the
                    // rectangle.
                    this.DrawThumbnailForRecWhole(this.mainVM.SelectedRecordType);

                    // Inside this branch ForSaisei is true, so the inner test reduces to
                    // RA3100.Loaded. Together the tests hold the rectangle back until a loaded
                    // record with a folder and a target channel is present.
                    if (this.RA3100.RecordDataFolderName != null && this.RA3100.RecordDataFolderName != string.Empty && this.TargetChannel != null)
                    {
                        if (!this.ForSaisei || (this.ForSaisei && this.RA3100.Loaded))
                        {
                            this.DrawViewBorderForRecWhole(this.BorderScaleMatrix, this.mainVM.SelectedRecordType);
                        }
                    }
                }

                if (!this.ForSaisei && this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    // Same order as the replay branch: DrawViewBorder reads ImageDrew and
                    // readSampleNum as DrawThumbnail left them in this pass.
                    this.DrawThumbnail(this.mainVM.SelectedRecordType);
                    this.DrawViewBorder(this.BorderScaleMatrix);
                }
            }
            finally
            {
                this.drawTimer.Start();
            }
        }

        /// <summary>
        /// Draws the live-view rectangle centred on the image, ImageWidth / Scale / M11 pixels
        /// wide, which is one main-chart screen narrowed by the zoom. For example, ImageWidth 400,
        /// Scale 4 and M11 1 give a 100-pixel rectangle starting at x 150; M11 2 gives 50 pixels
        /// starting at 175.
        /// </summary>
        public void DrawViewBorder(Matrix3x2 matrix)
        {
            lock (this.BorderLock)
            {
                using (CanvasDrawingSession drawSession = BorderCanvas.CreateDrawingSession())
                {
                    // Clearing to fully transparent means that when any check below fails, no
                    // rectangle is left over the image.
                    drawSession.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f));

                    if (this.TargetChannel != null && this.ImageDrew)
                    {
                        if (this.TargetChannel.Active && this.readSampleNum > 0)
                        {
                            float viewWidth = (float)(this.ImageWidth / Scale) / matrix.M11;
                            float startXPos = this.ImageWidth / 2 - viewWidth / 2;

                            // Keep the rectangle inside the image: a negative start becomes 0, and
                            // a width running past the right edge is cut at ThumbnailWidth.
                            if (startXPos < 0.0)
                            {
                                startXPos = 0.0f;
                            }
                            if (startXPos + viewWidth > Constant.ThumbnailWidth)
                            {
                                viewWidth = Constant.ThumbnailWidth - startXPos;
                            }

                            // A 3-pixel black stroke goes under the 1-pixel coloured stroke, which
                            // gives the coloured outline a dark edge against the waveform. The
                            // rectangle starts just below the mark strip and spans the image
                            // height plus 1.
                            drawSession.DrawRectangle(0.5f + startXPos, Constant.ThumbnailMarkHeight + 0.5f, viewWidth, this.ImageHeight + 1.0f, Color.FromArgb(255, 0, 0, 0), 3.0f);
                            Color color = new Color();
                            // The outline is green while SaiseiBtnChecked is set and red
                            // otherwise.
                            if (this.mainVM.SaiseiBtnChecked)
                            {
                                color.A = 255;
                                color.R = 0;
                                color.G = 255;
                                color.B = 0;
                            }
                            else
                            {
                                color.A = 255;
                                color.R = 255;
                                color.G = 0;
                                color.B = 0;
                            }
                            drawSession.DrawRectangle(0.5f + startXPos, Constant.ThumbnailMarkHeight + 0.5f, viewWidth, this.ImageHeight + 1.0f, color, 1.0f);
                        }
                    }
                }
            }
            this.imageUpdateFlg = true;
        }

        /// <summary>
        /// Places the rectangle at the share of the block that CenterPos marks, instead of at the
        /// image centre, and trims its left side by the part of the main chart covered by
        /// YTRightSideSpace. It returns before clearing, which keeps the previous overlay, when the
        /// builder has no blocks or Dispose has released its arrays.
        /// </summary>
        public void DrawViewBorderForRecWhole(Matrix3x2 matrix, MainPageViewModel.RecordType recordType)
        {
            int blockNo = 1;
            WholeRecordThnumbnail ptrWrt;

            switch (recordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    ptrWrt = this.prtWholeRecThumbnail;
                    blockNo = 1;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    ptrWrt = this.ssdWholeRecThumbnail;
                    blockNo = 1;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    ptrWrt = this.memWholeRecThumbnail;
                    // Memory records have one sample count per block, so the block on view decides
                    // which count the centre is divided by.
                    blockNo = this.mainVM.MemoryBlockViewNo;
                    break;
                default:
                    ptrWrt = this.prtWholeRecThumbnail;
                    break;
            }
            if (ptrWrt == null)
            {
                return;
            }
            if (ptrWrt.TotalBlockCnt < 1)
            {
                return;
            }
            if (ptrWrt.TotalSampleCount == null)
            {
                return;
            }

            // Fraction of the block at the centre. For example, CenterPos 25000 in a block of
            // 100000 samples gives 0.25, so on a 400-pixel image the rectangle centres at x 100
            // before the trim.
            float centerPosRateToThumbnail = (float)CenterPos / (float)ptrWrt.TotalSampleCount[blockNo - 1];

            lock (this.BorderLock)
            {
                using (CanvasDrawingSession drawSession = BorderCanvas.CreateDrawingSession())
                {
                    drawSession.Clear(new Vector4(0.0f, 0.0f, 0.0f, 0.0f));

                    if (this.TargetChannel != null && this.ImageDrew)
                    {
                        if (this.TargetChannel.Active && this.readSampleNum > 0)
                        {
                            // f converts YTRightSideSpace from chart pixels to sample points at
                            // YTChartHztPoint points per YTChartWidth pixels. f2 is that share of
                            // the rectangle width, in thumbnail pixels.
                            float f = this.mainVM.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth);
                            // DisplayRateX_Den widens the rectangle by the main chart's horizontal
                            // display rate. Scale was set by DrawThumbnailForRecWhole to the
                            // record length in screens, so ImageWidth / Scale is the width of one
                            // screen on the whole-record image.
                            float viewWidth = (float)(this.ImageWidth * this.mainVM.DisplayRateX_Den / Scale) / matrix.M11;
                            float f2 = viewWidth * f / Constant.YTChartHztPoint;
                            // Moving the start right by f2 and then narrowing by f2 keeps the
                            // right edge at centre plus half the width and moves only the left
                            // edge. For example, centre 200, viewWidth 100 and f2 10 give start
                            // 160 and width 90, ending at 250.
                            float startXPos = this.ImageWidth * centerPosRateToThumbnail - viewWidth / 2 + f2;
                            viewWidth -= f2;
                            if (startXPos < 0.0)
                            {
                                startXPos = 0.0f;
                            }
                            if (startXPos + viewWidth > Constant.ThumbnailWidth)
                            {
                                viewWidth = Constant.ThumbnailWidth - startXPos;
                            }

                            drawSession.DrawRectangle(0.5f + startXPos, Constant.ThumbnailMarkHeight + 0.5f, viewWidth, this.ImageHeight + 1.0f, Color.FromArgb(255, 0, 0, 0), 3.0f);
                            Color color = new Color();
                            if (this.mainVM.SaiseiBtnChecked)
                            {
                                color.A = 255;
                                color.R = 0;
                                color.G = 255;
                                color.B = 0;
                            }
                            else
                            {
                                color.A = 255;
                                color.R = 255;
                                color.G = 0;
                                color.B = 0;
                            }
                            drawSession.DrawRectangle(0.5f + startXPos, Constant.ThumbnailMarkHeight + 0.5f, viewWidth, this.ImageHeight + 1.0f, color, 1.0f);
                        }
                    }
                }
            }
            this.imageUpdateFlg = true;
        }

        /// <summary>
        /// Reads a window of about Scale screens around CenterPos from the selected record source
        /// and draws it one pixel column at a time as a vertical min/max line, then adds the frame,
        /// tick marks and A/B cursors. Printer and SSD read from the record files when PauseChecked
        /// is set, Memory when SaiseiBtnChecked is set. Otherwise the data comes from the main view
        /// model's live buffers, or for Memory from SampleDataBuffer. Each early exit clears the
        /// image to black.
        /// </summary>
        public void DrawThumbnail(MainPageViewModel.RecordType recordType)
        {
            int oneSampleDataSize = 0; // 1波形取得時のデータサイズ
            int blockNo = 0;
            int offset = 0;
            // Byte width of one value. PP branches read a sample's maximum this many bytes after
            // its minimum, and each record-type case that reads data sets it to the channel's
            // ByteWidth.
            int SampleDataByteSize = 2;
            string dataFolderName = string.Empty;
            string dataFileHeader = string.Empty;
            MainPageViewModel.RecDataPointRead.DataTypeEnum dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
            // Samples in the window: Scale screens of YTChartHztPoint samples, truncated to int.
            // For example, YTChartHztPoint 1000 and Scale 4 give 4000.
            int viewSampleNum = (int)(Constant.YTChartHztPoint * Scale);
            long memPerPos = 0;
            bool isDrew = false;

            try
            {
                // Without a record folder or a target channel, or for a replay instance whose
                // record is not loaded yet, the image is cleared and nothing is read. ImageDrew
                // then becomes false in the finally block.
                if (this.RA3100.RecordDataFolderName == null || this.RA3100.RecordDataFolderName == string.Empty || this.TargetChannel == null || (this.ForSaisei && this.RA3100.Loaded == false))
                {
                    lock (this.ImageLock)
                    {
                        using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                        {
                            drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                        }
                    }
                    return;
                }
                if (this.TargetChannel.Active == false)
                {
                    lock (this.ImageLock)
                    {
                        using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                        {
                            drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                        }
                    }
                    return;
                }
                // CenterPos is read once here, so all position arithmetic in this pass uses one
                // value even if an Update call changes CenterPos meanwhile.
                long recordPos = this.CenterPos;

                // The window starts half its width before the centre and is floored at 0. For
                // example, centre 1000 with a 4000-sample window gives -1000, so StartSamplePos
                // becomes 0 and the layout below shifts the data right.
                long startViewPos = recordPos - (long)(Constant.YTChartHztPoint * Scale / 2);
                if (startViewPos < 0)
                {
                    this.StartSamplePos = 0;
                }
                else
                {
                    this.StartSamplePos = startViewPos;
                }

                switch (recordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        if (this.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 0)
                        {
                            this.readSampleNum = 0;
                            break;
                        }
                        oneSampleDataSize = this.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize;
                        // A replay reads up to the record's last file; the live view reads up to
                        // the file currently being recorded.
                        if (this.ForSaisei)
                        {
                            blockNo = this.RA3100.RA3100Status.PrinterRecordStatus.RecordFileTotalNum;
                        }
                        else
                        {
                            blockNo = this.RA3100.RA3100Status.PrinterRecordStatus.RecordFileNum;
                        }

                        // Printer data is stored as PP samples, so the channel's PacketPosPP is
                        // the offset of its minimum inside each sample record.
                        dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.PP;
                        offset = this.TargetChannel.PacketPosPP;
                        SampleDataByteSize = this.TargetChannel.ByteWidth;

                        // The buffer holds exactly one window of whole sample records. A null
                        // reader, or a length change after Scale or the sample size changes,
                        // replaces it, and the old reader's file is released first.
                        if (this.RecDataRead == null)
                        {
                            this.RecDataRead?.DisposeFile();
                            this.RecDataRead = new MainPageViewModel.RecDataPointRead(oneSampleDataSize * viewSampleNum, this.mainVM);
                        }
                        else if (this.RecDataRead.ReadData.Length != oneSampleDataSize * viewSampleNum)
                        {
                            this.RecDataRead?.DisposeFile();
                            this.RecDataRead = new MainPageViewModel.RecDataPointRead(oneSampleDataSize * viewSampleNum, this.mainVM);
                        }
                        if (this.mainVM.PauseChecked)
                        {
                            dataFolderName = this.RA3100.RecordDataFolderName + "\\Printer";
                            dataFileHeader = "P";
                            long overwriteSize = -1;
                            // Only the live view of a record still in its first file passes
                            // RecordWriteSize from the printer status; every other case passes -1.
                            if (!this.ForSaisei && this.RA3100.RA3100Status.PrinterRecordStatus.RecordFileNum == 1)
                            {
                                overwriteSize = this.RA3100.RA3100Status.PrinterRecordStatus.RecordWriteSize;
                            }
                            // After the read of viewSampleNum samples from StartSamplePos across
                            // the P files is requested, the loop polls its status every 100 ms
                            // until Finished or Error, blocking this timer thread. RetReadLength
                            // then gives the number of samples actually read.
                            this.RecDataRead.Request((ulong)this.StartSamplePos, (ulong)viewSampleNum, dataFolderName, dataFileHeader, blockNo, oneSampleDataSize, dataType, overwriteSize);
                            while (this.RecDataRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished && this.RecDataRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                            this.readSampleNum = this.RecDataRead.RetReadLength;
                        }
                        else
                        {
                            // Live data is copied from the printer buffer: half the window plus
                            // half a screen. For example, Scale 4 and YTChartHztPoint 1000 give
                            // 2000 + 500 = 2500 samples, which is the span recordingmode draws up
                            // to half a screen past the centre.
                            this.readSampleNum = this.mainVM.PrinterRecordDataReadBackData(this.RecDataRead.ReadData, 0, (int)(Constant.YTChartHztPoint * Scale * 0.5 + Constant.YTChartHztPoint / 2));
                        }
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        if (this.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == 0)
                        {
                            this.readSampleNum = 0;
                            break;
                        }
                        // A live SSD record with the Window preset has no thumbnail: the image is
                        // cleared and the method returns without reading.
                        if (!this.ForSaisei && this.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
                        {
                            lock (this.ImageLock)
                            {
                                using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                                {
                                    drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                                }
                            }
                            this.readSampleNum = 0;
                            return;
                        }
                        oneSampleDataSize = this.RA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;
                        if (this.ForSaisei)
                        {
                            blockNo = this.RA3100.RA3100Status.SSDRecordStatus.RecordFileTotalNum;
                        }
                        else
                        {
                            blockNo = this.RA3100.RA3100Status.SSDRecordStatus.RecordFileNum;
                        }

                        // The SSD data type is cast directly to the reader's enum, and the channel
                        // offset follows it: PacketPosNormal for Normal data, PacketPosPP
                        // otherwise.
                        dataType = (MainPageViewModel.RecDataPointRead.DataTypeEnum)this.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType;
                        if (this.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.Normal)
                        {
                            offset = this.TargetChannel.PacketPosNormal;
                        }
                        else
                        {
                            offset = this.TargetChannel.PacketPosPP;
                        }
                        SampleDataByteSize = this.TargetChannel.ByteWidth;

                        if (this.RecDataRead == null)
                        {
                            this.RecDataRead?.DisposeFile();
                            this.RecDataRead = new MainPageViewModel.RecDataPointRead(oneSampleDataSize * viewSampleNum, this.mainVM);
                        }
                        else if (this.RecDataRead.ReadData.Length != oneSampleDataSize * viewSampleNum)
                        {
                            this.RecDataRead?.DisposeFile();
                            this.RecDataRead = new MainPageViewModel.RecDataPointRead(oneSampleDataSize * viewSampleNum, this.mainVM);
                        }
                        if (this.mainVM.PauseChecked)
                        {
                            dataFolderName = this.RA3100.RecordDataFolderName + "\\Storage";
                            dataFileHeader = "S";
                            long overwriteSize = -1;
                            if (!this.ForSaisei && this.RA3100.RA3100Status.SSDRecordStatus.RecordFileNum == 1)
                            {
                                overwriteSize = this.RA3100.RA3100Status.SSDRecordStatus.RecordWriteSize;
                            }
                            this.RecDataRead.Request((ulong)this.StartSamplePos, (ulong)viewSampleNum, dataFolderName, dataFileHeader, blockNo, oneSampleDataSize, dataType, overwriteSize);
                            while (this.RecDataRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished && this.RecDataRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                            this.readSampleNum = this.RecDataRead.RetReadLength;
                        }
                        else if ((int)this.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value > 12)
                        {
                            // The live SSD source depends on SamplingTime: values above 12 use
                            // SSDRecordDataRead with true as its last argument, the rest use
                            // SSDRecordDataReadBackData. Both request the same count as the
                            // Printer case.
                            this.readSampleNum = this.mainVM.SSDRecordDataRead(this.RecDataRead.ReadData, 0, (int)(Constant.YTChartHztPoint * Scale * 0.5 + Constant.YTChartHztPoint / 2), true);
                        }
                        else
                        {
                            this.readSampleNum = this.mainVM.SSDRecordDataReadBackData(this.RecDataRead.ReadData, 0, (int)(Constant.YTChartHztPoint * Scale * 0.5 + Constant.YTChartHztPoint / 2));
                        }
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        // Memory is skipped when inactive, and in the live view also when
                        // recording continuously. readSampleNum 0 then clears the image after the
                        // switch.
                        if (this.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 0 ||
                            ((!this.ForSaisei) && this.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.ContinuousRecording))
                        {
                            this.readSampleNum = 0;
                            break;
                        }
                        // A MemoryBlockViewNo below 1 selects no block, so the method clears and
                        // returns before using it as an index.
                        if (this.mainVM.MemoryBlockViewNo < 1)
                        {
                            lock (this.ImageLock)
                            {
                                using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                                {
                                    drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                                }
                            }
                            this.readSampleNum = 0;
                            return;
                        }
                        // The viewed block is read from its M file. memPerPos takes the block's
                        // PreTriggerBlockSize for the trigger line.
                        if (this.mainVM.SaiseiBtnChecked)
                        {
                            oneSampleDataSize = this.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
                            memPerPos = this.RA3100.RA3100MemStatus.MemoryRecordBlocks[this.mainVM.MemoryBlockViewNo - 1].PreTriggerBlockSize;
                            blockNo = 1;
                            dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
                            offset = this.TargetChannel.PacketPosNormal;
                            SampleDataByteSize = this.TargetChannel.ByteWidth;
                            dataFolderName = this.RA3100.RecordDataFolderName + "\\Memory";
                            dataFileHeader = "M";

                            if (this.RecDataRead == null)
                            {
                                this.RecDataRead?.DisposeFile();
                                this.RecDataRead = new MainPageViewModel.RecDataPointRead(oneSampleDataSize * viewSampleNum, this.mainVM);
                            }
                            else if (this.RecDataRead.ReadData.Length != oneSampleDataSize * viewSampleNum)
                            {
                                this.RecDataRead?.DisposeFile();
                                this.RecDataRead = new MainPageViewModel.RecDataPointRead(oneSampleDataSize * viewSampleNum, this.mainVM);
                            }
                            // Map the viewed block to the stored block number by adding
                            // StartBlockNo and wrapping once past BlockNum. For example, BlockNum
                            // 8, StartBlockNo 6 and view 3 give 9, which wraps to 1.
                            this.blockNo = this.mainVM.MemoryBlockViewNo + this.mainVM.MainControl.RA3100ForSaisei.RA3100MemStatus.StartBlockNo;
                            if (this.blockNo > this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum)
                            {
                                this.blockNo -= this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                            }
                            this.RecDataRead.Request((ulong)this.StartSamplePos, (ulong)viewSampleNum, dataFolderName, dataFileHeader, blockNo, oneSampleDataSize, dataType, this.blockNo, true, 0, -1);
                            while (this.RecDataRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished && this.RecDataRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                            this.readSampleNum = this.RecDataRead.RetReadLength;
                        }
                        else if (this.preMemViewBlockNo != this.mainVM.MemoryBlockViewNo)
                        {
                            // Reached after a change of viewed block: this pass draws nothing and
                            // only remembers the new number.
                            this.readSampleNum = 0;
                            this.preMemViewBlockNo = this.mainVM.MemoryBlockViewNo;
                        }
                        else if (this.mainVM.ReadMemStatusForThumbnail != UserControls.UctlYt.ReadMemDataStatusEnum.Suspended)
                        {
                            // Reached while ReadMemStatusForThumbnail is not Suspended: the shared
                            // buffer is not used and the image stays cleared.
                            this.readSampleNum = 0;
                        }
                        else
                        {
                            this.preMemViewBlockNo = this.mainVM.MemoryBlockViewNo;
                            oneSampleDataSize = this.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
                            memPerPos = this.RA3100.RA3100MemStatus.MemoryRecordBlocks[this.mainVM.MemoryBlockViewNo - 1].PreTriggerBlockSize;
                            dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
                            offset = this.TargetChannel.PacketPosNormal;
                            SampleDataByteSize = this.TargetChannel.ByteWidth;
                            if (this.RecDataRead == null)
                            {
                                this.RecDataRead?.DisposeFile();
                                this.RecDataRead = new MainPageViewModel.RecDataPointRead(0, this.mainVM);
                            }
                            // The reader's buffer is pointed at SampleDataBuffer instead of being
                            // filled, and ReadMemSampleNum gives how many samples it holds. A
                            // reader of length 0 is created first when none exists, because
                            // ReadData is set on it.
                            this.RecDataRead.ReadData = this.SampleDataBuffer;
                            this.readSampleNum = this.mainVM.ReadMemSampleNum;
                        }
                        break;
                    default:
                        // Any other record type replaces the reader with one of length 0, since
                        // oneSampleDataSize is still 0 here.
                        this.RecDataRead?.DisposeFile();
                        this.RecDataRead = new MainPageViewModel.RecDataPointRead(oneSampleDataSize * viewSampleNum, this.mainVM);
                        break;
                }

                // With no samples read, the image is cleared and ImageDrew stays false, so the
                // border pass draws no rectangle.
                if (this.readSampleNum <= 0)
                {
                    lock (this.ImageLock)
                    {
                        using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                        {
                            drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                        }
                    }
                    return;
                }

                // M11 and Scale are divisors in the layout below; a zero in either clears the
                // image instead.
                if (this.BorderScaleMatrix.M11 == 0 || Scale == 0)
                {
                    lock (this.ImageLock)
                    {
                        using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                        {
                            drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                        }
                    }
                    return;
                }
                // Samples per pixel column, viewSampleNum / ImageWidth. For example, 4000 / 400 =
                // 10.
                double dotPerSample = viewSampleNum / this.ImageWidth; // 1ドット当たりに対応するサンプル記録データ数
                // Equals ImageWidth / Scale × (1 − 1 / M11): 0 when M11 is 1, and 50 with
                // ImageWidth 400, Scale 4 and M11 2. Half of it is added to every x position in
                // the non-recording layout.
                float drawBarAreaWidth = (float)(this.ImageWidth / Scale - this.ImageWidth / Scale / this.BorderScaleMatrix.M11); // (波形画像の横方向長さ) * (濃い灰色のグラフ位置表示部の長さ(ズーム率で変わる)/波形画像の横方向長さ) = 濃い灰色のグラフ位置表示部の長さ
                float drawStartPos = 0.0f; // 表示開始位置（ドット単位）

                // Add the pan offset M31/M11, in samples. The x positions below use this shifted
                // start, while the read above used the unshifted one.
                this.StartSamplePos += (long)(this.BorderScaleMatrix.M31 / this.BorderScaleMatrix.M11);

                // Pixels per sample in these formulas is ImageWidth / (YTChartHztPoint × Scale).
                // When recording, the right end of the data goes half a screen right of the
                // centre: 400 pixels, 1000 points, Scale 4 and 2500 samples give 200 + 50 − 250 =
                // 0. Otherwise the start moves right by the samples missing before the centre:
                // centre 1000 with StartSamplePos 0 gives (2000 − 1000) × 0.1 = 100.
                if (this.recordingmode)
                {
                    drawStartPos = (float)(this.ImageWidth / 2 + this.ImageWidth / (Constant.YTChartHztPoint * Scale) * Constant.YTChartHztPoint / 2 - this.readSampleNum * this.ImageWidth / (Constant.YTChartHztPoint * Scale));
                }
                else
                {
                    drawStartPos = (float)((Constant.YTChartHztPoint * Scale / 2 - (recordPos - this.StartSamplePos)) * (this.ImageWidth / (Constant.YTChartHztPoint * Scale)) + drawBarAreaWidth / 2);
                }

                lock (this.ImageLock)
                {
                    using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                    {
                        drawSession.Clear(Color.FromArgb(255, 0, 0, 0));

                        int i = 0;
                        // The layer clips drawing to the wave area below the mark strip, so
                        // trigger, mark and wave lines stay out of the strip. The frame, ticks and
                        // cursors are drawn after the layer closes and are not clipped.
                        using (var layer = drawSession.CreateLayer(1.0f, new Windows.Foundation.Rect(0, Constant.ThumbnailMarkHeight, this.ImageWidth, this.ImageHeight)))
                        {
                            if (recordType == MainPageViewModel.RecordType.Memory && this.mainVM.YTTriggerLineEnable)
                            {
                                // The trigger sample, PreTriggerBlockSize plus the pan offset,
                                // goes through the same sample-to-pixel formula as drawStartPos.
                                float triggerPosX = (float)((Constant.YTChartHztPoint * Scale / 2 - (recordPos - (memPerPos + this.BorderScaleMatrix.M31 / this.BorderScaleMatrix.M11))) * (this.ImageWidth / (Constant.YTChartHztPoint * Scale)) + drawBarAreaWidth / 2);

                                drawSession.DrawLine(triggerPosX + 1, Constant.ThumbnailMarkHeight + 1, triggerPosX + 1, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.TriggerLineColor, 1.0f);
                            }


                            object lockObject = new object();
                            // One pass per pixel column. Column i starts at sample i ×
                            // dotPerSample, truncated, and the inner loop folds the rest of that
                            // column's samples into minPeak and maxPeak. Columns starting at or
                            // past readSampleNum draw nothing.
                            for (i = 0; i < this.ImageWidth; i++)
                            {
                                try
                                {
                                    int pos = (int)(i * dotPerSample);

                                    bool tr = false;
                                    bool ev = false;
                                    if (pos < this.readSampleNum)
                                    {
                                        int minPeak = 0;
                                        int maxPeak = 0;
                                        float th_minY = 0.0f;
                                        float th_maxY = 0.0f;
                                        if (dataType == MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar)
                                        {
                                            // Normal data holds one value per sample, so the first
                                            // sample seeds both peaks.
                                            minPeak = BitConverter.ToInt16(this.RecDataRead.ReadData, pos * (oneSampleDataSize) + offset);
                                            maxPeak = BitConverter.ToInt16(this.RecDataRead.ReadData, pos * (oneSampleDataSize) + offset);
                                            if (recordType != MainPageViewModel.RecordType.Memory)
                                            {
                                                // Outside Memory, the last two bytes of each sample
                                                // record hold event bits. Bit 0x01 sets tr, drawn as
                                                // a trigger line, and bit 0x02 sets ev, drawn as a
                                                // mark line; a flag on any sample of the column
                                                // marks the whole column.
                                                short eventSts = BitConverter.ToInt16(this.RecDataRead.ReadData, (pos + 1) * oneSampleDataSize - 2);
                                                if ((eventSts & 0x01) != 0)
                                                {
                                                    tr = true;
                                                }
                                                if ((eventSts & 0x02) != 0)
                                                {
                                                    ev = true;
                                                }
                                            }
                                            // j runs while j < dotPerSample, so with 10 samples
                                            // per column it covers pos + 1 to pos + 9. With fewer
                                            // than 2 samples per column the loop does not run.
                                            for (int j = 1; j < dotPerSample; j++)
                                            {
                                                int pp = BitConverter.ToInt16(this.RecDataRead.ReadData, (pos + j) * oneSampleDataSize + offset);
                                                if (minPeak > pp)
                                                {
                                                    minPeak = pp;
                                                }
                                                if (maxPeak < pp)
                                                {
                                                    maxPeak = pp;
                                                }
                                                if (recordType != MainPageViewModel.RecordType.Memory)
                                                {
                                                    short eventSts = BitConverter.ToInt16(this.RecDataRead.ReadData, (pos + j + 1) * oneSampleDataSize - 2);
                                                    if ((eventSts & 0x01) != 0)
                                                    {
                                                        tr = true;
                                                    }
                                                    if ((eventSts & 0x02) != 0)
                                                    {
                                                        ev = true;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // PP data stores a minimum and a maximum for each
                                            // sample, SampleDataByteSize bytes apart. The column
                                            // keeps the lowest minimum and the highest maximum.
                                            minPeak = BitConverter.ToInt16(this.RecDataRead.ReadData, pos * (oneSampleDataSize) + offset);
                                            maxPeak = BitConverter.ToInt16(this.RecDataRead.ReadData, pos * (oneSampleDataSize) + offset + SampleDataByteSize);
                                            if (recordType != MainPageViewModel.RecordType.Memory)
                                            {
                                                short eventSts = BitConverter.ToInt16(this.RecDataRead.ReadData, (pos + 1) * oneSampleDataSize - 2);
                                                if ((eventSts & 0x01) != 0)
                                                {
                                                    tr = true;
                                                }
                                                if ((eventSts & 0x02) != 0)
                                                {
                                                    ev = true;
                                                }
                                            }
                                            for (int j = 1; j < dotPerSample; j++)
                                            {
                                                int pp = BitConverter.ToInt16(this.RecDataRead.ReadData, (pos + j) * oneSampleDataSize + offset);
                                                if (minPeak > pp)
                                                {
                                                    minPeak = pp;
                                                }
                                                pp = BitConverter.ToInt16(this.RecDataRead.ReadData, (pos + j) * oneSampleDataSize + offset + SampleDataByteSize);
                                                if (maxPeak < pp)
                                                {
                                                    maxPeak = pp;
                                                }
                                                if (recordType != MainPageViewModel.RecordType.Memory)
                                                {
                                                    short eventSts = BitConverter.ToInt16(this.RecDataRead.ReadData, (pos + j + 1) * oneSampleDataSize - 2);
                                                    if ((eventSts & 0x01) != 0)
                                                    {
                                                        tr = true;
                                                    }
                                                    if ((eventSts & 0x02) != 0)
                                                    {
                                                        ev = true;
                                                    }
                                                }
                                            }
                                        }
                                        // Inversion negates both peaks without swapping them. The
                                        // line is drawn between the two y values, so their order
                                        // does not matter.
                                        if (TargetChannel.WaveInversion)
                                        {
                                            minPeak = -minPeak;
                                            maxPeak = -maxPeak;
                                        }
                                        // Value to y: ThumbnailScale scales the value,
                                        // ThumbnailPos × ImageHeight shifts it, and ImageHeight is
                                        // added as a base offset. The result is measured from the
                                        // top of the wave area.
                                        th_minY = minPeak * this.TargetChannel.ThumbnailScale - this.TargetChannel.ThumbnailPos * this.ImageHeight + this.ImageHeight;
                                        th_maxY = maxPeak * this.TargetChannel.ThumbnailScale - this.TargetChannel.ThumbnailPos * this.ImageHeight + this.ImageHeight;
                                        // A column whose range spans a pixel or less gets a span
                                        // of 1, so a flat signal still shows.
                                        if (Math.Abs(th_minY - th_maxY) <= 1)
                                        {
                                            th_maxY = th_minY + 1;
                                        }

                                        lock (lockObject)
                                        {
                                            // Trigger and mark lines are drawn before the wave
                                            // line, so the wave stays on top. Each also needs its
                                            // enable flag in the main view model.
                                            if (tr)
                                            {
                                                if (this.mainVM.YTTriggerLineEnable)
                                                {
                                                    drawSession.DrawLine(i + 1 + drawStartPos, Constant.ThumbnailMarkHeight + 1,
                                                        i + 1 + drawStartPos, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.TriggerLineColor, 1.0f);
                                                }
                                            }
                                            if (ev)
                                            {
                                                if (this.mainVM.YTMarkLineEnable)
                                                {
                                                    drawSession.DrawLine(i + 1 + drawStartPos, Constant.ThumbnailMarkHeight + 1,
                                                        i + 1 + drawStartPos, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.MarkLineColor, 1.0f);
                                                }
                                            }
                                            // x is i + 1 + drawStartPos: the 1 steps over the
                                            // canvas's left frame pixel.
                                            drawSession.DrawLine(i + 1 + drawStartPos, Constant.ThumbnailMarkHeight + th_minY + 1,
                                                i + 1 + drawStartPos, Constant.ThumbnailMarkHeight + th_maxY + 1, RA3100Structure.ConvertChannelColor(TargetChannel.ChannelColorIndex), 1.0f);
                                        }
                                    }
                                    // In recording mode, drawing stops once the column's sample
                                    // passes half a screen right of the centre. i then ends below
                                    // ImageWidth and also limits the frame width.
                                    if (recordingmode && this.StartSamplePos + pos > recordPos + Constant.YTChartHztPoint / 2)
                                    {
                                        break;
                                    }
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                            }
                        }

                        // i equal to ImageWidth means the loop ran to the end. Adding 2 keeps i
                        // from being the smallest term in the frame-width minimum below.
                        if (i == this.ImageWidth)
                        {
                            i += 2;
                        }
                        // restViewWidth is the room right of drawStartPos: up to half a screen
                        // past the centre when recording, up to the canvas edge otherwise.
                        float restViewWidth = 0;
                        if (recordingmode)
                        {
                            restViewWidth = (float)(this.ImageWidth / 2 + this.ImageWidth / (Constant.YTChartHztPoint * Scale) * Constant.YTChartHztPoint / 2 - drawStartPos);
                        }
                        else
                        {
                            restViewWidth = this.ImageWidth - drawStartPos + 1;
                        }

                        // The frame takes the smallest of three widths: the data width in pixels
                        // plus 1, the remaining room, and i. It therefore encloses only the drawn
                        // part of the image.
                        drawSession.DrawRectangle(drawStartPos + 0.5f, Constant.ThumbnailMarkHeight + 0.5f, (float)Math.Min(Math.Min((this.readSampleNum * this.ImageWidth / (Constant.YTChartHztPoint * Scale) + 1), restViewWidth), i), this.ImageHeight + 1, Constant.BasicBorderColor);

                        if (recordingmode)
                        {
                            restViewWidth = (float)(this.ImageWidth / 2 + this.ImageWidth / (Constant.YTChartHztPoint * Scale) * Constant.YTChartHztPoint / 2);
                        }
                        else
                        {
                            restViewWidth = this.ImageWidth + 2;
                        }
                        // betweenLinePos is the right end of the drawn data, capped by the same
                        // limits taken as absolute positions. Ticks right of the centre stop
                        // there.
                        float betweenLinePos = Math.Min(Math.Min(drawStartPos + (this.readSampleNum * this.ImageWidth / (float)(Constant.YTChartHztPoint * Scale)) + 2, restViewWidth), i);
                        // Ticks are spaced one tenth of the canvas width apart and stay inside the
                        // mark strip. They start at the centre pixel ImageWidth / 2 + 1 and repeat
                        // leftwards while at or right of drawStartPos − 1. They then run
                        // rightwards from one spacing past the centre up to betweenLinePos.
                        float linePoint = (this.ImageWidth + 2) / 10;

                        float restPoint = this.ImageWidth / 2 + 1;
                        for (int n = 0; restPoint - (linePoint * n) >= drawStartPos - 1; n++)
                        {
                            drawSession.DrawLine(restPoint - (linePoint * n) + 0.5f, 0, restPoint - (linePoint * n) + 0.5f, Constant.ThumbnailMarkHeight, Constant.BasicBorderColor);
                        }
                        restPoint = this.ImageWidth / 2 + linePoint + 1;
                        for (int n = 0; restPoint + (linePoint * n) <= betweenLinePos; n++)
                        {
                            drawSession.DrawLine(restPoint + (linePoint * n) - 0.5f, 0, restPoint + (linePoint * n) - 0.5f, Constant.ThumbnailMarkHeight, Constant.BasicBorderColor);
                        }

                        // The A and B cursors are drawn only while the cursor side menu is
                        // visible. Their sample positions from the replay cursor manager go
                        // through the same sample-to-pixel formula as the trigger line. Each
                        // cursor is a 3-pixel black line under a 1-pixel coloured line, with its
                        // letter at the top of the mark strip.
                        if (this.mainVM.VisibilitySideMenuCursorControl == Visibility.Visible)
                        {
                            float cursorViewPos = (float)((Constant.YTChartHztPoint * Scale / 2 - (recordPos - (this.mainVM.YtCursorManagerReplay.CursorA.SamplePos + this.BorderScaleMatrix.M31 / this.BorderScaleMatrix.M11))) * (this.ImageWidth / (Constant.YTChartHztPoint * Scale)) + drawBarAreaWidth / 2);
                            // A focused cursor uses ForcusBorderColor; otherwise both A and B use
                            // FftCursorAColor.
                            Color cursorColor = (this.mainVM.YtCursorManagerReplay.CursorA.Forcus == YTCursor.ForcusStatusEnum.Forcus) ? Constant.ForcusBorderColor : Constant.FftCursorAColor;

                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Colors.Black, 3);
                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, cursorColor, 1);
                            drawSession.DrawText("A", cursorViewPos - 2, -4, cursorColor, this.cursorTextFormat);

                            cursorViewPos = (float)((Constant.YTChartHztPoint * Scale / 2 - (recordPos - (this.mainVM.YtCursorManagerReplay.CursorB.SamplePos + this.BorderScaleMatrix.M31 / this.BorderScaleMatrix.M11))) * (this.ImageWidth / (Constant.YTChartHztPoint * Scale)) + drawBarAreaWidth / 2);
                            cursorColor = (this.mainVM.YtCursorManagerReplay.CursorB.Forcus == YTCursor.ForcusStatusEnum.Forcus) ? Constant.ForcusBorderColor : Constant.FftCursorAColor;
                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Colors.Black, 3);
                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, cursorColor, 1);
                            drawSession.DrawText("B", cursorViewPos - 2, -4, cursorColor, this.cursorTextFormat);
                        }
                    }
                }
                // Reached only when every step above completed without returning or throwing.
                isDrew = true;
            }
            finally
            {
                this.ImageDrew = isDrew;
            }
        }

        /// <summary>
        /// Draws the whole record, or the viewed Memory block, from the min/max entries of the
        /// matching WholeRecordThnumbnail, with ThumbnailWidth / ThumbnailSampleCount pixels per
        /// entry. Only entries already built are drawn, so the image fills in as the background
        /// build advances. Scale and readSampleNum are set from the record's sample count, and
        /// DrawViewBorderForRecWhole uses both.
        /// </summary>
        public void DrawThumbnailForRecWhole(MainPageViewModel.RecordType recordType)
        {
            long memPerPos = 0;
            int blockNo = 1;
            bool isDrew = false;
            try
            {
                if (this.RA3100.RecordDataFolderName == null || this.RA3100.RecordDataFolderName == string.Empty || this.TargetChannel == null || (this.ForSaisei && this.RA3100.Loaded == false))
                {
                    lock (this.ImageLock)
                    {
                        using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                        {
                            drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                        }
                    }
                    return;
                }
                if (this.TargetChannel.Active == false)
                {
                    lock (this.ImageLock)
                    {
                        using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                        {
                            drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                        }
                    }
                    return;
                }
                WholeRecordThnumbnail wrt;
                switch (recordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        wrt = this.prtWholeRecThumbnail;
                        blockNo = 1;
                        if (this.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 0)
                        {
                            this.readSampleNum = 0;
                            break;
                        }
                        _ = this.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize;
                        // Scale becomes the record length in screens, so the one-screen rectangle
                        // width ImageWidth / Scale is a share of the whole record. For example,
                        // 100000 samples with YTChartHztPoint 1000 give Scale 100.
                        this.Scale = (double)this.RA3100.PrinterSampleCount / (double)Constant.YTChartHztPoint;
                        this.readSampleNum = this.RA3100.PrinterSampleCount;
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        wrt = this.ssdWholeRecThumbnail;
                        blockNo = 1;
                        if (this.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == 0)
                        {
                            this.readSampleNum = 0;
                            break;
                        }
                        // As in DrawThumbnail, a live SSD record with the Window preset has no
                        // thumbnail.
                        if (!this.ForSaisei && this.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
                        {
                            lock (this.ImageLock)
                            {
                                using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                                {
                                    drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                                }
                            }
                            this.readSampleNum = 0;
                            return;
                        }

                        _ = this.RA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;
                        this.Scale = (double)this.RA3100.StorageSampleCount / (double)Constant.YTChartHztPoint;
                        this.readSampleNum = this.RA3100.StorageSampleCount;
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        wrt = this.memWholeRecThumbnail;
                        if (this.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 0 ||
                            ((!this.ForSaisei) && this.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == RA3100RecordParameter.RecordActiveType.ContinuousRecording))
                        {
                            this.readSampleNum = 0;
                            break;
                        }
                        if (this.mainVM.MemoryBlockViewNo < 1)
                        {
                            lock (this.ImageLock)
                            {
                                using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                                {
                                    drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                                }
                            }
                            this.readSampleNum = 0;
                            return;
                        }
                        // With SaiseiBtnChecked, Scale and readSampleNum come from the viewed
                        // block's own sample count. The other Memory branches leave both as the
                        // previous pass set them.
                        if (this.mainVM.SaiseiBtnChecked)
                        {
                            _ = this.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
                            memPerPos = this.RA3100.RA3100MemStatus.MemoryRecordBlocks[this.mainVM.MemoryBlockViewNo - 1].PreTriggerBlockSize;
                            blockNo = this.mainVM.MemoryBlockViewNo;

                            if (blockNo > 0)
                            {
                                this.Scale = (double)this.RA3100.RA3100MemStatus.MemoryRecordBlocks[blockNo - 1].RecordDataSampleNum / (double)Constant.YTChartHztPoint;
                                this.readSampleNum = this.RA3100.RA3100MemStatus.MemoryRecordBlocks[blockNo - 1].RecordDataSampleNum;
                            }
                        }
                        else if (this.preMemViewBlockNo != this.mainVM.MemoryBlockViewNo)
                        {
                            this.readSampleNum = 0;
                            this.preMemViewBlockNo = this.mainVM.MemoryBlockViewNo;
                        }
                        else if (this.mainVM.ReadMemStatusForThumbnail != UserControls.UctlYt.ReadMemDataStatusEnum.Suspended)
                        {
                            this.readSampleNum = 0;
                        }
                        else
                        {
                            this.preMemViewBlockNo = this.mainVM.MemoryBlockViewNo;

                            blockNo = this.mainVM.MemoryBlockViewNo;
                            _ = this.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
                            memPerPos = this.RA3100.RA3100MemStatus.MemoryRecordBlocks[this.mainVM.MemoryBlockViewNo - 1].PreTriggerBlockSize;
                        }                 
                        break;
                    default:
                        wrt = this.prtWholeRecThumbnail;
                        break;
                }
                // NoData means the builder has not reached a build step, had no file to open, or
                // was disposed. Its arrays may be null in that state, so the method stops here.
                if (wrt.Status == WholeRecordThnumbnail.StatusEnum.NoData)
                {
                    lock (this.ImageLock)
                    {
                        using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                        {
                            drawSession.Clear(Color.FromArgb(255, 0, 0, 0));
                        }
                    }
                    return;
                }
                // Middle sample of the block; the trigger line and the cursors are placed relative
                // to it.
                long posCenter = wrt.TotalSampleCount[blockNo - 1] / 2;

                float startDrawOffset = 0;
                // Index into PPData: blocks of SlotNum × MaxChNum elements, then slots of
                // MaxChNum, then the channel number, which is the order ReadPPDataFile adds them
                // in. If SlotNum were 4 and MaxChNum 8, block 2, slot 1, channel 3 would give 32 +
                // 8 + 3 = 43.
                int bufferSize = (blockNo - 1) * Constant.SlotNum * Constant.MaxChNum + this.TargetChannel.SlotNo * Constant.MaxChNum + this.TargetChannel.No;
                // Pixels per summary entry: ThumbnailWidth over the block's entry count. It is 1
                // for blocks of ThumbnailWidth samples or more, and larger for shorter ones; for
                // example, 100 samples on a 400-pixel image give 4.
                float heightPerSampleDot = (float)Constant.ThumbnailWidth / (float)wrt.ThumbnailSampleCount[blockNo - 1];
                int startSamplePos = 0;

                lock (this.ImageLock)
                {
                    using (CanvasDrawingSession drawSession = this.ImageCanvas.CreateDrawingSession())
                    {
                        drawSession.Clear(Color.FromArgb(255, 0, 0, 0));

                        int i = 0;
                        using (var layer = drawSession.CreateLayer(1.0f, new Windows.Foundation.Rect(0, Constant.ThumbnailMarkHeight, this.ImageWidth, this.ImageHeight)))
                        {
                            if (recordType == MainPageViewModel.RecordType.Memory && this.mainVM.YTTriggerLineEnable)
                            {
                                // Pixels per sample here is ImageWidth / (YTChartHztPoint ×
                                // Scale), which is ImageWidth over the block's sample count when
                                // Scale was set from this block. For example, 10000 samples, 2000
                                // pre-trigger and 400 pixels give 200 − 3000 × 0.04 = 80.
                                float triggerPosX = this.ImageWidth / 2 - (posCenter - memPerPos) * (float)(this.ImageWidth / (Constant.YTChartHztPoint * this.Scale));
                                drawSession.DrawLine(triggerPosX + 1, Constant.ThumbnailMarkHeight + 1,
                                    triggerPosX + 1, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.TriggerLineColor, 1.0f);
                            }

                            object lockObject = new object();
                            // ProcessedSampleCount is the built share of the block scaled to
                            // ThumbnailSampleCount, so a block built halfway draws its left half.
                            for (i = 0; i < wrt.ProcessedSampleCount[blockNo - 1] - startSamplePos && i < wrt.ThumbnailSampleCount[blockNo - 1]; i++)
                            {
                                try
                                {
                                    // Each entry holds two Int16 values at byte 4 × i, minimum
                                    // then maximum. The event array is the last PPData element,
                                    // with one Int16 per entry.
                                    var pp = wrt.PPData[bufferSize];
                                    int minPeak = BitConverter.ToInt16(pp, (startSamplePos + i) * 4);
                                    int maxPeak = BitConverter.ToInt16(pp, (startSamplePos + i) * 4 + 2);
                                    bool tr = false;
                                    bool ev = false;
                                    if (recordType != MainPageViewModel.RecordType.Memory)
                                    {
                                        var evPp = wrt.PPData[wrt.PPData.Count - 1];
                                        tr = Convert.ToBoolean(BitConverter.ToInt16(evPp, ((startSamplePos + i) * 2)) & 0x01);
                                        ev = Convert.ToBoolean(BitConverter.ToInt16(evPp, ((startSamplePos + i) * 2)) & 0x02);
                                    }
                                    if (TargetChannel.WaveInversion)
                                    {
                                        minPeak = -minPeak;
                                        maxPeak = -maxPeak;
                                    }
                                    float th_minY = minPeak * this.TargetChannel.ThumbnailScale - this.TargetChannel.ThumbnailPos * this.ImageHeight + this.ImageHeight;
                                    float th_maxY = maxPeak * this.TargetChannel.ThumbnailScale - this.TargetChannel.ThumbnailPos * this.ImageHeight + this.ImageHeight;
                                    if (Math.Abs(th_minY - th_maxY) <= 1)
                                    {
                                        th_maxY = th_minY + 1;
                                    }

                                    lock (lockObject)
                                    {
                                        // When an entry is wider than a pixel, it is filled as a
                                        // rectangle heightPerSampleDot wide. At one pixel per
                                        // entry, a vertical line is drawn instead, as in
                                        // DrawThumbnail.
                                        if (heightPerSampleDot > 1)
                                        {
                                            if (tr)
                                            {
                                                if (this.mainVM.YTTriggerLineEnable)
                                                {
                                                    drawSession.DrawLine(i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + 1,
                                                        i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.TriggerLineColor, 1.0f);
                                                }
                                            }
                                            if (ev)
                                            {
                                                if (this.mainVM.YTMarkLineEnable)
                                                {
                                                    drawSession.DrawLine(i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + 1,
                                                        i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.MarkLineColor, 1.0f);
                                                }
                                            }
                                            drawSession.FillRectangle(i * heightPerSampleDot + 1 + startDrawOffset,
                                                Constant.ThumbnailMarkHeight + th_minY,
                                                heightPerSampleDot,
                                                th_maxY - th_minY,
                                                RA3100Structure.ConvertChannelColor(TargetChannel.ChannelColorIndex));
                                        }
                                        else
                                        {
                                            if (tr)
                                            {
                                                if (this.mainVM.YTTriggerLineEnable)
                                                {
                                                    drawSession.DrawLine(i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + 1,
                                                        i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.TriggerLineColor, 1.0f);
                                                }
                                            }
                                            if (ev)
                                            {
                                                if (this.mainVM.YTMarkLineEnable)
                                                {
                                                    drawSession.DrawLine(i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + 1,
                                                        i * heightPerSampleDot + 1 + startDrawOffset, Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Constant.MarkLineColor, 1.0f);
                                                }
                                            }
                                            drawSession.DrawLine(i * heightPerSampleDot + 1 + startDrawOffset,
                                                Constant.ThumbnailMarkHeight + th_minY + 1,
                                                i * heightPerSampleDot + 1 + startDrawOffset,
                                                Constant.ThumbnailMarkHeight + th_maxY + 1, RA3100Structure.ConvertChannelColor(TargetChannel.ChannelColorIndex), 1.0f);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                            }
                        }

                        if (i == this.ImageWidth)
                        {
                            i += 2;
                        }
                        float restViewWidth = 0;
                        if (this.recordingmode)
                        {
                            restViewWidth = (float)(this.ImageWidth / 2 + this.ImageWidth / (Constant.YTChartHztPoint * this.Scale) * Constant.YTChartHztPoint / 2 - startDrawOffset);
                        }
                        else
                        {
                            restViewWidth = this.ImageWidth - startDrawOffset + 1;
                        }

                        float restViewWidthWhole = Constant.ThumbnailWidth - StartSamplePos;

                        // The frame width is the smallest of the data width, the remaining room
                        // and restViewWidthWhole, multiplied by heightPerSampleDot.
                        drawSession.DrawRectangle(startDrawOffset + 0.5f, Constant.ThumbnailMarkHeight + 0.5f, (float)Math.Min(Math.Min((this.readSampleNum * this.ImageWidth / (Constant.YTChartHztPoint * this.Scale) + 1), restViewWidth), restViewWidthWhole) * heightPerSampleDot, this.ImageHeight + 1, Constant.BasicBorderColor);

                        if (this.recordingmode)
                        {
                            restViewWidth = (float)(this.ImageWidth / 2 + this.ImageWidth / (Constant.YTChartHztPoint * this.Scale) * Constant.YTChartHztPoint / 2);
                        }
                        else
                        {
                            restViewWidth = this.ImageWidth + 2;
                        }
                        float betweenLinePos = Math.Min(Math.Min(startDrawOffset + (this.readSampleNum * this.ImageWidth / (float)(Constant.YTChartHztPoint * this.Scale)) + 2, restViewWidth), restViewWidthWhole);
                        // Tick marks use the same layout as in DrawThumbnail, with
                        // startDrawOffset, which is 0 here, as the left limit.
                        float linePoint = (this.ImageWidth + 2) / 10;

                        float restPoint = this.ImageWidth / 2 + 1;
                        for (int n = 0; restPoint - (linePoint * n) >= startDrawOffset - 1; n++)
                        {
                            drawSession.DrawLine(restPoint - (linePoint * n) + 0.5f, 0, restPoint - (linePoint * n) + 0.5f, Constant.ThumbnailMarkHeight, Constant.BasicBorderColor);
                        }
                        restPoint = this.ImageWidth / 2 + linePoint + 1;
                        for (int n = 0; restPoint + (linePoint * n) <= betweenLinePos; n++)
                        {
                            drawSession.DrawLine(restPoint + (linePoint * n) - 0.5f, 0, restPoint + (linePoint * n) - 0.5f, Constant.ThumbnailMarkHeight, Constant.BasicBorderColor);
                        }

                        if (this.mainVM.VisibilitySideMenuCursorControl == Visibility.Visible)
                        {
                            // A cursor's x is its share of the block length across ThumbnailWidth,
                            // written relative to the centre. For example, 10000 samples, a cursor
                            // at 2500 and 400 pixels give 200 − 2500 × 0.04 = 100.
                            float cursorViewPos = ((float)Constant.ThumbnailWidth / 2) - (((float)(posCenter - this.mainVM.YtCursorManagerReplay.CursorA.SamplePos) * Constant.ThumbnailWidth) / wrt.TotalSampleCount[blockNo - 1]);
                            Color cursorColor = (this.mainVM.YtCursorManagerReplay.CursorA.Forcus == YTCursor.ForcusStatusEnum.Forcus) ? Constant.ForcusBorderColor : Constant.FftCursorAColor;
                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Colors.Black, 3);
                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, cursorColor, 1);
                            drawSession.DrawText("A", cursorViewPos - 2, -4, cursorColor, this.cursorTextFormat);

                            cursorViewPos = ((float)Constant.ThumbnailWidth / 2) - (((float)(posCenter - this.mainVM.YtCursorManagerReplay.CursorB.SamplePos) * Constant.ThumbnailWidth) / wrt.TotalSampleCount[blockNo - 1]);
                            cursorColor = (this.mainVM.YtCursorManagerReplay.CursorB.Forcus == YTCursor.ForcusStatusEnum.Forcus) ? Constant.ForcusBorderColor : Constant.FftCursorAColor;
                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, Colors.Black, 3);
                            drawSession.DrawLine(cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + 1,
                                cursorViewPos + 0.5f,
                                Constant.ThumbnailMarkHeight + this.ImageHeight + 1, cursorColor, 1);
                            drawSession.DrawText("B", cursorViewPos - 2, -4, cursorColor, this.cursorTextFormat);
                        }
                    }
                }
                isDrew = true;
            }
            finally
            {
                this.ImageDrew = isDrew;
            }
        }

        /// <summary>
        /// One whole-record builder per record type. All three are created in the constructor and
        /// initialized for replay by InitializeForReplay.
        /// </summary>
        private WholeRecordThnumbnail prtWholeRecThumbnail;
        private WholeRecordThnumbnail ssdWholeRecThumbnail;
        private WholeRecordThnumbnail memWholeRecThumbnail;

        /// <summary>
        /// Builds ThumbnailWidth entries of minimum and maximum value for each active channel and
        /// each block over the whole record. Outside Memory it also keeps an OR of event bits per
        /// entry. A 1 ms timer folds chunks of raw samples into those entries while the application
        /// is idle, resuming from counts loaded from the Thumbnail cache folder, and Dispose can
        /// write the entries back there.
        /// </summary>
        public class WholeRecordThnumbnail
        {
            private MainPageViewModel mainVM;

            /// <summary>
            /// recordedDataFile opens the record data files; thumbnailPPFile opens the cache files
            /// in the record's Thumbnail folder.
            /// </summary>
            private RecordedDataFile recordedDataFile;
            private RecordedDataFile thumbnailPPFile;

            private MainPageViewModel.RecordType recordType;

            private string directry = string.Empty;
            private string subDirectry = string.Empty;
            private string fileHeader = string.Empty;
            private RA3100RecordParameter.SampleDataType dataType;

            /// <summary>
            /// Drives the background build. Each tick stops it and restarts it only while more work
            /// remains, so ticks do not overlap.
            /// </summary>
            private System.Timers.Timer PPTimer = new System.Timers.Timer();

            public enum StatusEnum
            {
                NoData,
                Making,
                Maked
            }
            /// <summary>
            /// NoData until a build tick finds work or finds every block complete, Making while
            /// samples remain, Maked once every block is done. Dispose sets it back to NoData.
            /// </summary>
            public StatusEnum Status { get; set; }

            /// <summary>
            /// True while a build tick runs, across its awaits as well. Dispose waits for it to
            /// clear.
            /// </summary>
            private bool PPProcessStatus = false;

            private RA3100Structure rA3100;
            /// <summary>
            /// 1-based block being built. A tick that finds it complete moves it to the first
            /// unfinished block.
            /// </summary>
            private int blockNo;
            private int recFileCnt;
            private ulong recFileSize;
            /// <summary>
            /// Raw samples per block, taken from the recorder structure.
            /// </summary>
            public long[] TotalSampleCount { get; set; }
            /// <summary>
            /// Raw samples already folded into the entries, per block. The build resumes from this
            /// count, and each cache file stores it in its first 8 bytes.
            /// </summary>
            private long[] ppProceccedSampleCount;
            /// <summary>
            /// ppProceccedSampleCount scaled to ThumbnailSampleCount; DrawThumbnailForRecWhole
            /// draws this many entries.
            /// </summary>
            public int[] ProcessedSampleCount { get; set; }
            /// <summary>
            /// Entries per block: the block's sample count, capped at ThumbnailWidth.
            /// </summary>
            public int[] ThumbnailSampleCount { get; set; }
            private int sampleSize;
            /// <summary>
            /// Samples per record file, from the size of the first file opened.
            /// </summary>
            private int fileSampleCnt;
            private byte[] ppProcTemp;
            /// <summary>
            /// Set by Dispose so that the next tick returns without restarting the timer; that tick
            /// clears it again.
            /// </summary>
            private bool reqStopTimer = false;
            public bool OutputDataEnable { get; set; }

            /// <summary>
            /// Indexed as block × SlotNum × MaxChNum + slot × MaxChNum + channel. Elements are null
            /// for slots not inserted, channels beyond the module's ChannelNum and inactive
            /// channels. Outside Memory, one more array of event bits is appended last.
            /// </summary>
            public List<byte[]> PPData = new List<byte[]>();
            private byte[] ppDatawriteTmp = new byte[4];
            /// <summary>
            /// Counts down idle ticks after the application was busy; the build waits while it is
            /// above 0.
            /// </summary>
            private int ytReducingCount = 2;
            public int TotalBlockCnt { get; set; }

            Omniace.Models.LargeDataReadFromRecordData thumbnailData;

            public WholeRecordThnumbnail()
            {
                // The 1 ms interval lets the build move from chunk to chunk with little pause once
                // the application is idle.
                this.PPTimer.Interval = 1;
                this.PPTimer.Elapsed += this.PPTimer_Elapsed;
            }

            /// <summary>
            /// Reads the counts and sizes for one record type from the given structure, opens the
            /// first record file or the mapped Memory block file, loads any cached entries and
            /// starts the build timer. When OneSampleDataSize is 0 or the file does not open, it
            /// returns without starting the timer, so Status stays NoData.
            /// </summary>
            public async Task Initialize(MainPageViewModel mainPageViewModel, RA3100Structure rA3100, string directry, MainPageViewModel.RecordType recordType)
            {
                this.mainVM = mainPageViewModel;
                this.directry = directry;
                this.recordType = recordType;
                this.rA3100 = rA3100;

                this.thumbnailData = new Omniace.Models.LargeDataReadFromRecordData(mainPageViewModel);

                switch (this.recordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        this.blockNo = 1;
                        this.fileHeader = "P";
                        this.subDirectry = "Printer";
                        this.recFileCnt = this.rA3100.RA3100Status.PrinterRecordStatus.RecordFileTotalNum;
                        this.sampleSize = this.rA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize;

                        this.dataType = RA3100RecordParameter.SampleDataType.PP;
                        this.TotalBlockCnt = 1;
                        this.TotalSampleCount = new long[this.TotalBlockCnt];
                        this.ThumbnailSampleCount = new int[this.TotalBlockCnt];
                        // Printer and SSD records have a single block of PrinterSampleCount or
                        // StorageSampleCount samples.
                        for (int i = 0; i < this.TotalBlockCnt; i++)
                        {
                            this.TotalSampleCount[i] = this.rA3100.PrinterSampleCount;
                            if (this.TotalSampleCount[i] >= Constant.ThumbnailWidth)
                            {
                                this.ThumbnailSampleCount[i] = Constant.ThumbnailWidth;
                            }
                            else
                            {
                                this.ThumbnailSampleCount[i] = (int)this.TotalSampleCount[i];
                            }
                        }
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        this.fileHeader = "S";
                        this.subDirectry = "Storage";
                        this.recFileCnt = this.rA3100.RA3100Status.SSDRecordStatus.RecordFileTotalNum;
                        this.sampleSize = this.rA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;
                        this.dataType = this.rA3100.RA3100RecordParameter.SSDRecordParameter.DataType;
                        this.blockNo = 1;
                        this.TotalBlockCnt = 1;
                        this.TotalSampleCount = new long[this.TotalBlockCnt];
                        this.ThumbnailSampleCount = new int[this.TotalBlockCnt];
                        for (int i = 0; i < this.TotalBlockCnt; i++)
                        {
                            this.TotalSampleCount[this.blockNo - 1] = this.rA3100.StorageSampleCount;
                            if (this.TotalSampleCount[i] >= Constant.ThumbnailWidth)
                            {
                                this.ThumbnailSampleCount[i] = Constant.ThumbnailWidth;
                            }
                            else
                            {
                                this.ThumbnailSampleCount[i] = (int)this.TotalSampleCount[i];
                            }
                        }
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        this.fileHeader = "M";
                        this.subDirectry = "Memory";
                        this.recFileCnt = 1;
                        this.sampleSize = this.rA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
                        this.dataType = RA3100RecordParameter.SampleDataType.Normal;
                        // Memory starts with the block on view, or block 1 when none is selected.
                        // TotalBlockCnt is the number of recorded blocks, each with its own sample
                        // count.
                        this.blockNo = (this.mainVM.MemoryBlockViewNo > 0) ? this.mainVM.MemoryBlockViewNo : 1;
                        this.TotalBlockCnt = this.rA3100.RA3100MemStatus.RecordBlock;
                        this.TotalSampleCount = new long[this.TotalBlockCnt];
                        this.ThumbnailSampleCount = new int[this.TotalBlockCnt];
                        for (int i = 0; i < this.rA3100.RA3100MemStatus.RecordBlock; i++)
                        {
                            this.TotalSampleCount[i] = this.rA3100.RA3100MemStatus.MemoryRecordBlocks[i].RecordDataSampleNum;
                            if (this.TotalSampleCount[i] >= Constant.ThumbnailWidth)
                            {
                                this.ThumbnailSampleCount[i] = Constant.ThumbnailWidth;
                            }
                            else
                            {
                                this.ThumbnailSampleCount[i] = (int)this.TotalSampleCount[i];
                            }
                        }
                        break;
                }
                if (this.sampleSize == 0)
                {
                    return;
                }
                this.ppProcTemp = new byte[this.sampleSize * Constant.ThumbnailPPProcSampleCnt];

                this.recordedDataFile = new RecordedDataFile(mainPageViewModel.RecordFolder);

                if (recordType == MainPageViewModel.RecordType.Memory)
                {
                    // The viewed block is mapped to its file number by adding StartBlockNo and
                    // wrapping once past BlockNum, as in DrawThumbnail.
                    int blockNoMax = this.blockNo + this.mainVM.MainControl.RA3100ForSaisei.RA3100MemStatus.StartBlockNo;
                    if (blockNoMax > this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum)
                    {
                        blockNoMax -= this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                    }
                    if (await this.recordedDataFile.OpenRecordedDataFile(this.directry + "\\" + this.subDirectry, this.fileHeader + blockNoMax.ToString() + ".bin"))
                    {
                        this.recFileSize = await this.recordedDataFile.GetFileSize();
                        // Counts whole sample records: a 1000000-byte file with 100-byte samples
                        // holds 10000.
                        this.fileSampleCnt = (int)(this.recFileSize / (ulong)this.sampleSize);
                        StorageFolder subFolder = await mainPageViewModel.RecordFolder.GetFolderAsync(directry);
                        try
                        {
                            // GetFolderAsync throws FileNotFoundException when the Thumbnail
                            // folder does not exist, and the catch creates the folder.
                            this.thumbnailPPFile = new RecordedDataFile(await subFolder.GetFolderAsync("Thumbnail"));
                        }
                        catch (FileNotFoundException)
                        {
                            this.thumbnailPPFile = new RecordedDataFile(await subFolder.CreateFolderAsync("Thumbnail"));
                        }
                        // The cache is loaded before the timer starts, so the first tick resumes
                        // from the stored counts.
                        await this.ReadPPDataFile();

                        this.PPTimer.Start();
                    }
                }
                else
                {
                    if (await this.recordedDataFile.OpenRecordedDataFile(this.directry + "\\" + this.subDirectry, this.fileHeader + "1.bin"))
                    {
                        this.recFileSize = await this.recordedDataFile.GetFileSize();
                        this.fileSampleCnt = (int)(this.recFileSize / (ulong)this.sampleSize);

                        StorageFolder subFolder = await mainPageViewModel.RecordFolder.GetFolderAsync(directry);
                        try
                        {
                            this.thumbnailPPFile = new RecordedDataFile(await subFolder.GetFolderAsync("Thumbnail"));
                        }
                        catch (FileNotFoundException)
                        {
                            this.thumbnailPPFile = new RecordedDataFile(await subFolder.CreateFolderAsync("Thumbnail"));
                        }
                        await this.ReadPPDataFile();

                        this.PPTimer.Start();
                    }
                }
            }

            /// <summary>
            /// Stops the background build, optionally writes the cache files back, then releases
            /// the buffers and files. If nothing was ever built (NoData), this stops the timer,
            /// releases the files and writes nothing.
            /// </summary>
            public async Task Dispose()
            {
                if (Status == StatusEnum.NoData)
                {
                    if (PPProcessStatus == true || this.PPTimer.Enabled == true)
                    {
                        reqStopTimer = true;
                        while (PPProcessStatus == true || this.PPTimer.Enabled == true)
                        {
                            await Task.Delay(100);
                        }
                        reqStopTimer = false;
                    }
                    this.recordedDataFile?.Dispose();
                    this.thumbnailPPFile?.Dispose();
                    this.recordedDataFile = null;
                    this.thumbnailPPFile = null;
                    return;
                }
                // While building, Dispose requests a stop and waits until the running tick has
                // ended and the timer is off. A Maked builder has no timer running and goes
                // straight on.
                if (Status == StatusEnum.Making)
                {
                    reqStopTimer = true;
                    while (PPProcessStatus == true || this.PPTimer.Enabled == true)
                    {
                        await Task.Delay(100);
                    }
                }

                // Status goes to NoData before the arrays are released, which makes
                // DrawThumbnailForRecWhole clear the image instead of reading them.
                Status = StatusEnum.NoData;

                // Cache files are written only when OutputDataEnable is set: one per block and
                // active channel, for slots that are inserted and not of the two skipped module
                // types.
                if (OutputDataEnable)
                {
                    byte[] tmp = new byte[8];
                    for (int i = 0; i < TotalBlockCnt; i++)
                    {
                        for (int slot = 0; slot < Constant.SlotNum; slot++)
                        {
                            Omniace.Models.Slot targetSlot = this.rA3100.Slot[slot];
                            if (targetSlot.Module.Type == (int)Omniace.BinaryDataHeader.ModuleCode.JRA_1001 ||
                                targetSlot.Module.Type == (int)Omniace.BinaryDataHeader.ModuleCode.JRA_1102 ||
                                (targetSlot.Status != Omniace.Models.Slot.SlotStatus.Inserted && targetSlot.Status != Omniace.Models.Slot.SlotStatus.NewInserted))
                            {
                                continue;
                            }
                            for (int jCh = 0; jCh < targetSlot.Module.ChannelNum; jCh++)
                            {
                                Omniace.Modules.Channel targetChannel = targetSlot.Module.Channels[jCh];
                                if (targetChannel.Active == false)
                                {
                                    continue;
                                }
                                // File name: header, block number, _S plus slot number, and CH
                                // plus channel number, all 1-based, opened with true as the third
                                // argument. Layout: the block's processed count in 8 bytes, then
                                // the channel's entries from offset 8, the same layout
                                // ReadPPDataFile reads back.
                                if (await this.thumbnailPPFile.OpenRecordedDataFile(string.Empty, (this.fileHeader + (i + 1).ToString() + "_S" + (targetChannel.SlotNo + 1).ToString() + "CH" + (targetChannel.No + 1).ToString() + ".bin"), true))
                                {
                                    tmp = BitConverter.GetBytes(this.ppProceccedSampleCount[i]);
                                    await this.thumbnailPPFile.WriteBinData(tmp, (uint)tmp.Length, (uint)0, 0);
                                    await this.thumbnailPPFile.WriteBinData(this.PPData[(i * Constant.SlotNum * Constant.MaxChNum) + (targetChannel.SlotNo * Constant.MaxChNum) + targetChannel.No], (uint)this.PPData[(i * Constant.SlotNum * Constant.MaxChNum) + (targetChannel.SlotNo * Constant.MaxChNum) + targetChannel.No].Length, 8, 0);
                                }
                                targetChannel = null;
                            }
                            targetSlot = null;
                        }       
                    }

                    // The event entries go to a single header_Event.bin file, with the count of
                    // the last block. Memory records have no event array.
                    if (this.recordType != MainPageViewModel.RecordType.Memory)
                    {
                        if (await this.thumbnailPPFile.OpenRecordedDataFile(string.Empty, this.fileHeader + "_Event.bin", true))
                        {
                            tmp = BitConverter.GetBytes(this.ppProceccedSampleCount[this.ppProceccedSampleCount.Length - 1]);
                            await this.thumbnailPPFile.WriteBinData(tmp, (uint)tmp.Length, (uint)0, 0);
                            await this.thumbnailPPFile.WriteBinData(this.PPData[this.PPData.Count - 1], (uint)this.PPData[this.PPData.Count - 1].Length, 8, 0);
                        }
                    }
                }
                this.TotalSampleCount = null;
                this.ppProceccedSampleCount = null;
                this.ProcessedSampleCount = null;
                this.ThumbnailSampleCount = null;
                this.recordedDataFile?.Dispose();
                this.thumbnailPPFile?.Dispose();
                this.recordedDataFile = null;
                this.thumbnailPPFile = null;
                this.ppProcTemp = null;
            }

            /// <summary>
            /// One build step. It checks for a stop request and for a busy application, then folds
            /// the next chunk of the current block into the entries and restarts the timer while
            /// work remains. When every block is done it sets Maked and leaves the timer stopped,
            /// which ends the build.
            /// </summary>
            private async void PPTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                this.PPProcessStatus = true;
                this.PPTimer.Stop();
                // A stop requested by Dispose ends the build here: both flags are cleared and the
                // timer is not restarted.
                if (this.reqStopTimer == true)
                {
                    this.PPProcessStatus = false;
                    this.reqStopTimer = false;
                    return;
                }
                try
                {
                    // With no blocks the timer is not restarted, so the build ends.
                    if (this.TotalBlockCnt <= 0)
                    {
                        return;
                    }
                    // Any busy state resets the countdown to 2, and each idle tick lowers it by 1.
                    // The build waits while measuring, printing or while the countdown is above 0,
                    // so it resumes on the second idle tick after the last busy one.
                    if (this.mainVM.ReducingYTChart || this.mainVM.PdfOutput.DuringOutput || this.mainVM.CsvOutput.DuringOutpu || this.mainVM.Search.DuringSearch || this.mainVM.DuringStatisicalCalculation)
                    {
                        this.ytReducingCount = 2;
                    }
                    else if (this.ytReducingCount > 0)
                    {
                        this.ytReducingCount--;
                    }
                    if (this.mainVM.MeasureState != MainPageViewModel.MeasureStateEnum.Stop ||
                        this.mainVM.PrintStatus != MainPageViewModel.PrintKeyStatusEnum.Stop ||
                        this.ytReducingCount > 0)
                    {
                        this.PPTimer.Start();
                        return;
                    }
                    if (this.ppProceccedSampleCount[this.blockNo - 1] < this.TotalSampleCount[this.blockNo - 1])
                    {
                        this.Status = StatusEnum.Making;
                        // 1-based number of the file that holds the next unprocessed sample, if
                        // every file holds as many samples as the first. For example, 1000 samples
                        // per file and 2500 processed give file 3.
                        int loadFileFileNo = (int)((ulong)this.ppProceccedSampleCount[this.blockNo - 1] / (this.recFileSize / (ulong)this.sampleSize)) + 1;

                        string fileName = string.Empty;
                        if (this.recordType == MainPageViewModel.RecordType.Memory)
                        {
                            fileName = this.fileHeader.ToString() + this.blockNo.ToString() + ".bin";
                        }
                        else
                        {
                            fileName = this.fileHeader.ToString() + loadFileFileNo.ToString() + ".bin";
                        }
                        uint readSampleCnt;
                        uint ppReadStartPos = (uint)((this.ppProceccedSampleCount[this.blockNo - 1] - (loadFileFileNo - 1) * this.fileSampleCnt) * this.sampleSize);

                        await this.recordedDataFile.OpenRecordedDataFile(this.directry + "\\" + this.subDirectry, fileName);

                        this.ppProcTemp = new byte[Constant.ThumbnailPPProcSampleCnt * this.sampleSize];
                        readSampleCnt = (uint)(Constant.ThumbnailPPProcSampleCnt * this.sampleSize);
                        if (loadFileFileNo == this.recFileCnt)
                        {
                            ulong tmpSampleFilePos = await this.recordedDataFile.GetFileSize();
                            if ((ulong)ppReadStartPos + (ulong)readSampleCnt >= tmpSampleFilePos)
                            {
                                readSampleCnt = (uint)tmpSampleFilePos - ppReadStartPos;
                            }
                            readSampleCnt = await this.recordedDataFile.ReadBinData(this.ppProcTemp, readSampleCnt, ppReadStartPos);
                        }
                        else
                        {
                            uint readSample1stCnt = 0; // 読み取るサンプル数(今読んでいるファイルでの読み取るサンプル数
                            if ((ulong)ppReadStartPos + (ulong)readSampleCnt >= this.recFileSize)
                            {
                                readSample1stCnt = (uint)(this.recFileSize - ppReadStartPos);
                                readSample1stCnt = await this.recordedDataFile.ReadBinData(this.ppProcTemp, readSample1stCnt, ppReadStartPos);
                                ppReadStartPos = 0;
                                uint readSample2ndCnt = readSampleCnt - readSample1stCnt;
                                string fileName2;
                                fileName2 = this.fileHeader.ToString() + (loadFileFileNo + 1).ToString() + ".bin";
                                if(!await this.recordedDataFile.OpenRecordedDataFile(this.directry + "\\" + this.subDirectry, fileName2))
                                {
                                    readSampleCnt = readSample1stCnt;
                                }
                                else
                                {
                                    readSampleCnt = await this.recordedDataFile.ReadBinData(this.ppProcTemp, readSample2ndCnt, ppReadStartPos, readSample1stCnt);
                                    readSampleCnt = readSampleCnt + readSample1stCnt;
                                }
                            }
                            else
                            {
                                readSampleCnt = await this.recordedDataFile.ReadBinData(this.ppProcTemp, readSampleCnt, ppReadStartPos);
                            }
                        }

                        int blockNoMax;
                        if (this.recordType == MainPageViewModel.RecordType.Memory)
                        {
                            blockNoMax = this.blockNo + this.mainVM.MainControl.RA3100ForSaisei.RA3100MemStatus.StartBlockNo;
                            if (blockNoMax > this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum)
                            {
                                blockNoMax -= this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
                            }
                        }
                        else
                        {
                            blockNoMax = 0;
                        }

                        ulong readPos = (ulong)this.ppProceccedSampleCount[this.blockNo - 1];
                        long readCnt = this.TotalSampleCount[this.blockNo - 1];
                        string directorty = this.directry + "\\" + this.subDirectry;
                        // The chunk is the smaller of what LargeDataReadFromRecordData.ReadData
                        // holds in whole samples and what remains of the block. For example, room
                        // for 5000 samples with 3000 left reads 3000.
                        ulong readSampleNum = Math.Min((ulong)(Omniace.Models.LargeDataReadFromRecordData.ReadData.Length / this.sampleSize), ((ulong)readCnt - readPos));
                        // The reader fills its shared ReadData from the record files and then
                        // calls MakeWholeThmbnailData, which consumes RetReadLength samples and
                        // advances the processed count. blockNoMax names the mapped Memory block
                        // file and is 0 for the other types.
                        await this.thumbnailData.ExecuteSyncMethodAfterReadingFile(readPos, readSampleNum, directorty, this.fileHeader, this.recFileCnt, this.sampleSize, blockNoMax, this.MakeWholeThmbnailData);
                        this.PPTimer.Start();
                    }
                    else
                    {
                        if (this.ppProceccedSampleCount[this.blockNo - 1] < this.TotalSampleCount[this.blockNo - 1])
                        {
                            this.PPTimer.Start();
                        }
                        else
                        {
                            // The current block is done: the build moves to the first unfinished
                            // block, or, when every block is done, sets Maked and leaves the timer
                            // stopped.
                            int noDataCont = 0;
                            for (int i = 0; i < this.TotalBlockCnt; i++)
                            {
                                if (this.ppProceccedSampleCount[i] < this.TotalSampleCount[i])
                                {
                                    this.blockNo = i + 1;
                                    break;
                                }
                                else
                                {
                                    noDataCont++;
                                }
                            }
                            if (noDataCont >= this.TotalBlockCnt)
                            {
                                this.Status = StatusEnum.Maked;
                            }
                            else
                            {
                                this.PPTimer.Start();
                            }
                        }
                    }
                }
                finally
                {
                    // Cleared on every exit path so that Dispose can stop waiting.
                    if (this.PPProcessStatus == true)
                    {
                        this.PPProcessStatus = false;
                    }
                }
            }

            /// <summary>
            /// Folds each sample of the last read into the entry its position maps to, for every
            /// active channel, and ORs its event bits into the event array. It advances the
            /// processed count one sample at a time and stops mid-chunk when measuring, printing or
            /// chart reduction starts, so the next tick resumes at the first sample not yet folded
            /// in.
            /// </summary>
            private void MakeWholeThmbnailData()
            {
                int readSampleCnt = LargeDataReadFromRecordData.RetReadLength;
                var readData = LargeDataReadFromRecordData.ReadData;
                for (int i = 0; i < readSampleCnt; i++)
                {
                    int wholeThumbnailArrayIndexPPPeak = 0;
                    // Short blocks get one entry per sample; otherwise the processed count is
                    // scaled to ThumbnailWidth. For example, width 400, 100000 samples and 37499
                    // processed give entry 149. The result is capped at ThumbnailWidth − 1.
                    if (this.ThumbnailSampleCount[this.blockNo - 1] < Constant.ThumbnailWidth)
                    {
                        wholeThumbnailArrayIndexPPPeak = (int)this.ppProceccedSampleCount[this.blockNo - 1];
                    }
                    else
                    {
                        wholeThumbnailArrayIndexPPPeak = (int)((Constant.ThumbnailWidth * this.ppProceccedSampleCount[this.blockNo - 1]) / this.TotalSampleCount[this.blockNo - 1]);
                    }
                    if (wholeThumbnailArrayIndexPPPeak >= Constant.ThumbnailWidth)
                    {
                        wholeThumbnailArrayIndexPPPeak = Constant.ThumbnailWidth - 1;
                    }
                    // Slots not inserted and the two excluded module types are skipped, as are
                    // inactive channels.
                    for (int j = 0; j < Constant.SlotNum; j++)
                    {
                        Omniace.Models.Slot targetSlot = this.rA3100.Slot[j];
                        if (targetSlot.Module.Type == (int)Omniace.BinaryDataHeader.ModuleCode.JRA_1001 ||
                            targetSlot.Module.Type == (int)Omniace.BinaryDataHeader.ModuleCode.JRA_1102 ||
                            (targetSlot.Status != Omniace.Models.Slot.SlotStatus.Inserted && targetSlot.Status != Omniace.Models.Slot.SlotStatus.NewInserted))
                        {
                            continue;
                        }
                        for (int k = 0; k < targetSlot.Module.ChannelNum; k++)
                        {
                            Omniace.Modules.Channel targetChannel = targetSlot.Module.Channels[k];
                            if (targetChannel.Active == false)
                            {
                                continue;
                            }
                            short minPeak = BitConverter.ToInt16(this.PPData[((this.blockNo - 1) * Constant.SlotNum * Constant.MaxChNum) + (j * Constant.MaxChNum) + k], wholeThumbnailArrayIndexPPPeak * 4);
                            short maxPeak = BitConverter.ToInt16(this.PPData[((this.blockNo - 1) * Constant.SlotNum * Constant.MaxChNum) + (j * Constant.MaxChNum) + k], (wholeThumbnailArrayIndexPPPeak * 4) + 2);
                            // Each entry is also widened by the range of the entry before it, so
                            // its stored minimum and maximum cover the previous entry as well.
                            if (wholeThumbnailArrayIndexPPPeak > 0)
                            {
                                short minPeakTmp = BitConverter.ToInt16(this.PPData[((this.blockNo - 1) * Constant.SlotNum * Constant.MaxChNum) + (j * Constant.MaxChNum) + k], (wholeThumbnailArrayIndexPPPeak - 1) * 4);
                                short maxPeakTmp = BitConverter.ToInt16(this.PPData[((this.blockNo - 1) * Constant.SlotNum * Constant.MaxChNum) + (j * Constant.MaxChNum) + k], ((wholeThumbnailArrayIndexPPPeak - 1) * 4) + 2);
                                if (maxPeak < maxPeakTmp)
                                {
                                    maxPeak = maxPeakTmp;
                                }
                                if (minPeak > minPeakTmp)
                                {
                                    minPeak = minPeakTmp;
                                }
                            }
                            // Normal data has one value per sample, which updates both peaks. PP
                            // data has a minimum at PacketPosPP and a maximum ByteWidth bytes
                            // after it.
                            if (this.dataType == RA3100RecordParameter.SampleDataType.Normal)
                            {
                                short data = BitConverter.ToInt16(readData, (i * this.sampleSize) + targetChannel.PacketPosNormal);
                                if (minPeak > data)
                                {
                                    minPeak = data;
                                }
                                if (maxPeak < data)
                                {
                                    maxPeak = data;
                                }
                            }
                            else
                            {
                                short data = BitConverter.ToInt16(readData, (i * this.sampleSize) + targetChannel.PacketPosPP);
                                if (minPeak > data)
                                {
                                    minPeak = data;
                                }
                                data = BitConverter.ToInt16(readData, (i * this.sampleSize) + targetChannel.PacketPosPP + targetChannel.ByteWidth);
                                if (maxPeak < data)
                                {
                                    maxPeak = data;
                                }
                            }
                            // Both peaks are written back into the entry as two bytes each,
                            // minimum first.
                            Array.Copy(BitConverter.GetBytes(minPeak), 0, this.PPData[((this.blockNo - 1) * Constant.SlotNum * Constant.MaxChNum) + (j * Constant.MaxChNum) + k], wholeThumbnailArrayIndexPPPeak * 4, 2);
                            Array.Copy(BitConverter.GetBytes(maxPeak), 0, this.PPData[((this.blockNo - 1) * Constant.SlotNum * Constant.MaxChNum) + (j * Constant.MaxChNum) + k], (wholeThumbnailArrayIndexPPPeak * 4) + 2, 2);
                        }   
                    }
                    if (this.recordType != MainPageViewModel.RecordType.Memory)
                    {
                        // The event word is the last two bytes of the sample record. ORing it into
                        // the entry means any flagged sample marks that entry.
                        short tmpEvPointSts = BitConverter.ToInt16(this.PPData[this.PPData.Count - 1], wholeThumbnailArrayIndexPPPeak * 2);
                        var evSts = BitConverter.ToInt16(readData, ((i + 1) * this.sampleSize) - 2);
                        short tmp = (short)(tmpEvPointSts | evSts);
                        Array.Copy(BitConverter.GetBytes(tmp), 0, this.PPData[this.PPData.Count - 1], wholeThumbnailArrayIndexPPPeak * 2, 2);
                    }

                    this.ppProceccedSampleCount[this.blockNo - 1]++;
                    // Keeps the built-entry count in step: 37500 of 100000 samples with 400
                    // entries gives 150.
                    this.ProcessedSampleCount[this.blockNo - 1] = (int)(this.ppProceccedSampleCount[this.blockNo - 1] * this.ThumbnailSampleCount[this.blockNo - 1] / this.TotalSampleCount[this.blockNo - 1]);

                    if (this.mainVM.MeasureState != MainPageViewModel.MeasureStateEnum.Stop ||
                        this.mainVM.PrintStatus != MainPageViewModel.PrintKeyStatusEnum.Stop ||
                        this.mainVM.ReducingYTChart == true)
                    {
                        break;
                    }
                }
            }
  
            /// <summary>
            /// データファイルを読みPP、イベントデータベースを作成する
            /// </summary>
            private async Task ReadPPDataFile()
            {
                // Pattern copied into every 4-byte entry of an active channel whose cache file
                // does not open.
                byte[] oneData = new byte[4];
                oneData[0] = 0xFF;
                oneData[1] = 0x7F;
                oneData[2] = 0x00;
                oneData[3] = 0x80;
                // PPData and both count arrays are rebuilt from scratch, so a second call replaces
                // the earlier entries.
                this.PPData.Clear();
                this.ppProceccedSampleCount = null;
                this.ppProceccedSampleCount = new long[this.TotalBlockCnt];
                this.ProcessedSampleCount = null;
                this.ProcessedSampleCount = new int[this.TotalBlockCnt];
                for (int i = 0; i < this.TotalBlockCnt; i++)
                {
                    for (int j = 0; j < Constant.SlotNum; j++)
                    {
                        Omniace.Models.Slot targetSlot = this.rA3100.Slot[j];
                        // Every slot and channel position gets an element, null where there is no
                        // data, so the index block × SlotNum × MaxChNum + slot × MaxChNum +
                        // channel stays fixed.
                        if (targetSlot.Status != Omniace.Models.Slot.SlotStatus.Inserted && targetSlot.Status != Omniace.Models.Slot.SlotStatus.NewInserted)
                        {
                            for (int l = 0; l < Constant.MaxChNum; l++)
                            {
                                this.PPData.Add(null);
                            }
                            continue;
                        }
                        for (int k = 0; k < Constant.MaxChNum; k++)
                        {
                            if (k >= targetSlot.Module.ChannelNum)
                            {
                                this.PPData.Add(null);
                                continue;
                            }
                            Omniace.Modules.Channel targetChannel = targetSlot.Module.Channels[k];
                            if (targetChannel.Active == false)
                            {
                                this.PPData.Add(null);
                                continue;
                            }
                            // ThumbnailWidth entries of two Int16 values each.
                            this.PPData.Add(new byte[Constant.ThumbnailWidth * 2 * 2]);

                            byte[] tmpData = this.PPData[(i * Constant.SlotNum * Constant.MaxChNum) + (j * Constant.MaxChNum) + k];

                            if (await this.thumbnailPPFile.OpenRecordedDataFile(string.Empty, this.fileHeader + (i + 1).ToString() + "_S" + (j + 1).ToString() + "CH" + (k + 1).ToString() + ".bin"))
                            {
                                ulong fileLenth = await this.thumbnailPPFile.GetFileSize();                                
                                // A cache file of 8 bytes or more supplies the block's processed
                                // count, then up to one array of entries from offset 8. Each
                                // channel file read sets the block's count again, so the last one
                                // read is kept. A shorter file resets the counts to 0 and leaves
                                // the entries zeroed.
                                if (fileLenth >= 8)
                                {
                                    byte[] buff8byte = new byte[8];
                                    await this.thumbnailPPFile.ReadBinData(buff8byte, 8);
                                    this.ppProceccedSampleCount[i] = BitConverter.ToInt64(buff8byte);
                                    this.ProcessedSampleCount[i] = (int)(this.ppProceccedSampleCount[i] * this.ThumbnailSampleCount[i] / this.TotalSampleCount[i]);
                                    await this.thumbnailPPFile.ReadBinData(tmpData, Math.Min((uint)tmpData.Length, (uint)fileLenth), 8);
                                }
                                else
                                {
                                    this.ppProceccedSampleCount[i] = 0;
                                    this.ProcessedSampleCount[i] = 0;
                                }
                            }
                            else
                            {
                                // Without a cache file, every entry is seeded with the oneData
                                // pattern before any sample is folded in.
                                for (int l = 0; l < (tmpData.Length / 4); l++)
                                {
                                    Array.Copy(oneData, 0, tmpData, l * 4, 4);
                                }
                            }
                            tmpData = null;
                        }
                        targetSlot = null;
                    }
                }
                // Outside Memory, one event entry per thumbnail column is appended last,
                // ThumbnailWidth Int16 values. Its file's count is stored for the current block,
                // so with a single block it replaces the count taken from the channel files. A
                // missing or short file sets that count to 0, and the build starts again from the
                // first sample.
                if (this.recordType != MainPageViewModel.RecordType.Memory)
                {
                    this.PPData.Add(new byte[Constant.ThumbnailWidth * 2]);
                    byte[] evData = this.PPData[this.PPData.Count - 1];
                    if (await this.thumbnailPPFile.OpenRecordedDataFile(string.Empty, this.fileHeader + "_Event.bin"))
                    {
                        ulong fileLenth = await this.thumbnailPPFile.GetFileSize();
                        if (fileLenth >= 8)
                        {
                            byte[] buff8byte = new byte[8];
                            await this.thumbnailPPFile.ReadBinData(buff8byte, 8);
                            this.ppProceccedSampleCount[this.blockNo - 1] = BitConverter.ToInt64(buff8byte);
                            this.ProcessedSampleCount[this.blockNo - 1] = (int)(this.ppProceccedSampleCount[this.blockNo - 1] * this.ThumbnailSampleCount[this.blockNo - 1] / this.TotalSampleCount[this.blockNo - 1]);
                            await this.thumbnailPPFile.ReadBinData(evData, Math.Min((uint)evData.Length, (uint)fileLenth), 8);
                        }
                        else
                        {
                            this.ppProceccedSampleCount[this.blockNo - 1] = 0;
                            this.ProcessedSampleCount[this.blockNo - 1] = 0;
                        }
                    }
                    else
                    {
                        this.ppProceccedSampleCount[this.blockNo - 1] = 0;
                        this.ProcessedSampleCount[this.blockNo - 1] = 0;
                    }
                    evData = null;
                }
            }
        }

        /// <summary>
        /// Sets CenterPos half a screen, times DisplayRateX_Den, before viewPos. For example,
        /// YTChartHztPoint 1000, DisplayRateX_Den 2 and viewPos 50000 give 49000. The next timer
        /// pass draws at the new position.
        /// </summary>
        public void UpdateThumbnailImage(long viewPos, bool recording)
        {
            this.CenterPos = viewPos - (Constant.YTChartHztPoint * this.mainVM.DisplayRateX_Den / 2);
            this.recordingmode = recording;
            this.imageUpdateFlg = true;
        }

        /// <summary>
        /// Takes the centre sample directly, without the DisplayRateX_Den correction.
        /// </summary>
        public void UpdateThumbnailImageByCenter(long cenerPos, bool recording)
        {
            this.CenterPos = cenerPos;
            this.recordingmode = recording;
            this.imageUpdateFlg = true;
        }

        /// <summary>
        /// Releases the file held by the window reader, when a reader exists.
        /// </summary>
        public void DisposeFile()
        {
            this.RecDataRead?.DisposeFile();
        }

        /// <summary>
        /// Runs on a thread-pool thread through Task.Run. When a record folder is selected, it
        /// initializes, one after another, the builder for each record type that the replay
        /// structure does not mark Disable. Each Initialize returns once its timer has started, and
        /// the build continues in the background.
        /// </summary>
        public async Task InitializeForReplay()
        {
            await Task.Run(async () =>
            {
                if (this.mainVM.RecDataSelectedFolderName != string.Empty)
                {

                    if (this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive != RA3100RecordParameter.RecordActiveType.Disable)
                    {
                        await this.prtWholeRecThumbnail.Initialize(this.mainVM, this.mainVM.MainControl.RA3100ForSaisei, this.mainVM.RecDataSelectedFolderName, MainPageViewModel.RecordType.Printer);
                    }

                    if (this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive != RA3100RecordParameter.RecordActiveType.Disable)
                    {
                        await this.ssdWholeRecThumbnail.Initialize(this.mainVM, this.mainVM.MainControl.RA3100ForSaisei, this.mainVM.RecDataSelectedFolderName, MainPageViewModel.RecordType.SSD);
                    }

                    if (this.mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive != RA3100RecordParameter.RecordActiveType.Disable)
                    {
                        await this.memWholeRecThumbnail.Initialize(this.mainVM, this.mainVM.MainControl.RA3100ForSaisei, this.mainVM.RecDataSelectedFolderName, MainPageViewModel.RecordType.Memory);
                    }
                }
            });
        }

        /// <summary>
        /// Disposes the three builders in turn. Each waits for a running build step to end and,
        /// when OutputDataEnable is set, writes its cache before releasing its arrays.
        /// </summary>
        public async Task DisposeForReplay()
        {
            await this.prtWholeRecThumbnail.Dispose();
            await this.ssdWholeRecThumbnail.Dispose();
            await this.memWholeRecThumbnail.Dispose();
        }
    }
}
