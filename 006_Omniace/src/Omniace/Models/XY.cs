/*
 * Drives the XY-plot screen by owning an array of XyChart objects and feeding them samples,
 * settings and drawing calls. A 16 ms ThreadPoolTimer, serialised through XyChart.updateLock,
 * pulls live samples from a GlobalBufferManagerEx or recorded samples from a RecordData file and
 * hands them to every chart. UpdateIntervalGraph instead streams a chosen range of stored samples.
 * The Mode property selects which of the paired monitor and Saisei fields (MeasureActive, DotLine,
 * DotLineText) the UI reads. Settings round-trip through GUIXY.ini, record events from
 * RA3100Status are chained through two completion flags, and the UI command methods validate and
 * apply parameter strings.
 */
using static Omniace.Models.ComRACentral;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Prism.Unity.Windows;
using Prism.Windows.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;
using UwpGBM;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Unity;
using Omniace.Models;
using Omniace.UserControls;
using Omniace.ViewModels;
using Prism.Mvvm;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.System.Threading;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.ViewModels.MainPageViewModel;
using System.ComponentModel;
using Windows.Data.Text;
using Windows.UI;

namespace Omniace.Models
{
    /// <summary>
    /// BindableBase supplies SetProperty, which stores a value and raises PropertyChanged only when
    /// the value differs. It also supplies RaisePropertyChanged, used here wherever a property's
    /// value depends on Mode instead of on its own backing field.
    /// </summary>
    public class XY : BindableBase
    {
        /// <summary>
        /// Timestamps in DateTime ticks (100 ns). ct is the current update's time, pt is the time
        /// of the last update that counted as a sampling step, and dt is their difference. When pt
        /// is 0, the first update after a start sees a very large dt and reads at once.
        /// </summary>
        private long ct;
        private long pt;
        private long dt;
        /// <summary>
        /// Bytes per sample as reported by RecordDataFileForRecord. Update resets it to 0 every
        /// step, so the live-monitor path always passes 0.
        /// </summary>
        private UInt32 dataSize;
        /// <summary>
        /// Sampling period in ns for the source chosen by the current Update step. A value below
        /// 1,000,000 (1 ms) stops all plotting and drawing.
        /// </summary>
        private long samplingTimeNs;
        /// <summary>
        /// Whole sampling periods elapsed since pt, computed with integer division. In the
        /// record-file path it is then reused as the sample count to request, which is 1000.
        /// </summary>
        private double cnt;
        private ThreadPoolTimer _updateTimer;
        /// <summary>
        /// Receive buffer for up to 1000 samples, matching the 1000-sample requests made to
        /// RecordDataFileForRecord.
        /// </summary>
        private byte[] readdata = new byte[Constant.SampleDataSize * 1000];

        /// <summary>
        /// Live monitor buffer, held in a static field and so shared by every XY instance. While it
        /// is null, UpdateFromMonitor returns without reading.
        /// </summary>
        private static GlobalBufferManagerEx GBMIdleMonitorSSDScrollNormal;
        /// <summary>
        /// Scratch array that GBM reads fill. InitializeGBMObject builds it with the same 100 that
        /// UpdateFromMonitor passes as its read count.
        /// </summary>
        private GBMSampleDataArray<byte> gBMSampleDatas;
        /// <summary>
        /// Samples obtained by the latest read. The record-file paths read into a local of the same
        /// name and then copy it here.
        /// </summary>
        private UInt32 readcnt;
        /// <summary>
        /// Bytes in one monitor record: channels × channel elements × 2. For example, 8 channels
        /// with 4 elements give 64. The value is passed to every read and every chart update.
        /// </summary>
        private int iGBMRecord;

        /// <summary>
        /// Last sampling period seen by each update path, starting at 1 ms. When the current period
        /// differs, the path adopts the new one and clears all charts, so points taken at the old
        /// rate are not kept.
        /// </summary>
        private long ssdRecordSamplingTimeNs = 1000 * 1000; // ns
        private long monitorSamplingTimeNs = 1000 * 1000; // ns
        /// <summary>
        /// Monitor-side and Saisei-side versions of the measure switch. The MeasureActive property
        /// forwards to one of them according to Mode.
        /// </summary>
        public bool MeasureActiveMonitor { get; set; } = true;
        public bool MeasureActiveSaisei { get; set; } = true;

        /// <summary>
        /// Sample positions covered by the interval graph while recording. The start is reset to 0
        /// for each recording and the end advances by each batch read. EndPosRecordPause is a
        /// snapshot of the end taken when PauseFlag becomes true; DrawThumbnail uses it while
        /// paused.
        /// </summary>
        private double IntervalGraphStartPos;
        private double IntervalGraphEndPos;
        private double IntervalGraphEndPosRecordPause;

        /// <summary>
        /// Bounds of the range read by UpdateIntervalGraph, ordered so that Start ≤ End.
        /// </summary>
        private double IntervalGraphStartPosSaisei;
        private double IntervalGraphEndPosSaisei;

        /// <summary>
        /// Counts consecutive timing steps in UpdateFromMonitor that read no samples. At 10,
        /// GBMReadCurrentSampleEx is called and the count starts again.
        /// </summary>
        private int readfalsecount;
        /// <summary>
        /// Starts at 1. It is compared with Constant.ModeSaisei, Constant.ModeMonitor and
        /// Constant.RecordMode, and is also passed as the mode number to GetSamplingTimeNs.
        /// </summary>
        private int _Mode = 1;

        /// <summary>
        /// Set by Initialize. UpdateFunctionEnabled and UpdateIntervalGraph read it, so anything
        /// that sets Mode or the pause flags relies on Initialize having run first.
        /// </summary>
        private MainPageViewModel mainVM;

        private GUIDisplayStateEnum _GUIDisplayStatus;
        private MeasureStateEnum _MeasureState;

        /// <summary>
        /// Record-side and Saisei-side pause states; the Saisei one starts true.
        /// UpdateFunctionEnabled picks one of them according to Mode.
        /// </summary>
        private bool _pauseFlag;
        private bool _pauseFlagSaisei = true;
        /// <summary>
        /// Enable flags for the per-chart and all-chart buttons. UpdateFunctionEnabled sets all of
        /// them to one computed value.
        /// </summary>
        private bool _Xy4_1ClearEnabled = true;
        private bool _Xy4_1PenUpEnabled = true;
        private bool _Xy4_2ClearEnabled = true;
        private bool _Xy4_2PenUpEnabled = true;
        private bool _Xy4_3ClearEnabled = true;
        private bool _Xy4_3PenUpEnabled = true;
        private bool _Xy4_4ClearEnabled = true;
        private bool _Xy4_4PenUpEnabled = true;
        private bool _AllClearEnabled = true;
        private bool _AllPenUpEnabled = true;
        private bool _AllPenDownEnabled = true;
        private bool _DotLineEnabled = true;
        private bool _ChSettingEnabled = true;
        private bool _IsEnabledUpdateIntervalGraph;
        private bool _IsEnabledMeasureActive = true;
        private ScrollMode _ScrollMode;
        private ZoomMode _ZmMode;
        /// <summary>
        /// Fixed-size array filled in the constructor. Code here addresses Chart[0] to Chart[3]
        /// directly, so it relies on Constant.XYChartNum being at least 4.
        /// </summary>
        private XyChart[] chart = new XyChart[Constant.XYChartNum];
        /// <summary>
        /// Copies of the scale labels of whichever chart has ScaleVisible set, so that one set of
        /// labels can be shown. UpdateScaleText and Chart_PropertyChanged fill them.
        /// </summary>
        private string scaleTextX1;
        private string scaleTextX2;
        private string scaleTextX3;
        private string scaleTextX4;
        private string scaleTextX5;
        private string scaleTextY1;
        private string scaleTextY2;
        private string scaleTextY3;
        private string scaleTextY4;
        private string scaleTextY5;
        private string _UnitTextX;
        private string _UnitTextY;
        /// <summary>
        /// Guard for ChangeScaleVisible. It is false while that method runs, so a nested call is
        /// ignored.
        /// </summary>
        private bool doChangeScaleVisible = true;
        /// <summary>
        /// dotLineText only carries the change notification for DotLineText; the values the getter
        /// returns live in the Monitor and Saisei fields. All three fields start with the
        /// XYGraphPlot_Line resource string.
        /// </summary>
        private string dotLineText = ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
        private string dotLineTextMonitor = ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
        private string dotLineTextSaisei = ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
        /// <summary>
        /// Line plotting is the default, which is why false here matches the XYGraphPlot_Line text.
        /// </summary>
        private bool dotLine = false;
        private bool dotLineMonitor = false;
        private bool dotLineSaisei = false;
        /// <summary>
        /// One grid state for all modes. SwitchGridOnOff pushes it to every chart.
        /// </summary>
        private string gridOnOffText = ResourceLoader.GetForViewIndependentUse().GetString("XYGrid_ON");
        private bool gridOn = true;
        /// <summary>
        /// VisibilityXY1 shows the single combined chart and VisibilityXY4 shows the four-chart
        /// layout. _VisibilityXY1 starts as Visible because that is the enum's zero value.
        /// Xy4ToXy1Chenge and Xy1ToXy4Chenge always leave exactly one of the two Visible.
        /// </summary>
        private Visibility _VisibilityXY1;
        private Visibility _VisibilityXY4 = Visibility.Collapsed;
        /// <summary>
        /// Button caption: XY_Up while the single chart is shown, XY_Small while the four-chart
        /// layout is shown.
        /// </summary>
        private string _UpSmallText = ResourceLoader.GetForViewIndependentUse().GetString("XY_Up");

        /// <summary>
        /// Folder-name lists and the current selections for the record-data pickers, exposed as
        /// properties below.
        /// </summary>
        private ObservableCollection<string> _XyRecordDataFolderPathListInMonitor = new ObservableCollection<string>();
        private ObservableCollection<string> _XyRecordDataFolderPathListInRecordData = new ObservableCollection<string>();
        private string _SelectedXyRecordDataFolderNameInMonitor;
        private string _SelectedXyRecordDataFolderNameInRecordData;
        /// <summary>
        /// Settings for the third target of LoadSettingFile and SaveSettingFile, meaning any target
        /// other than 0 or 1. They are kept apart from the live fields and are reset by
        /// InitializeCompData.
        /// </summary>
        public bool MeasureActiveComp;
        public bool DotLineComp;
        public string DotLineTextComp;
        public bool GridOnComp;
        public Visibility VisibilityXY4Comp;
        /// <summary>
        /// Creates every chart and subscribes to its PropertyChanged so that scale and unit texts
        /// can be mirrored. The charts have no device or canvases until Initialize runs.
        /// </summary>
        public XY()
        {
            for (int i = 0; i < Constant.XYChartNum; i++)
            {
                chart[i] = new XyChart();
                chart[i].PropertyChanged += Chart_PropertyChanged;
            }
        }

        /// <summary>
        /// Setting this through SetProperty raises GUIDisplayState, which XY_PropertyChanged
        /// answers by recomputing button enablement on the dispatcher.
        /// </summary>
        public GUIDisplayStateEnum GUIDisplayState
        {
            get { return _GUIDisplayStatus; }
            set
            {
                SetProperty(ref _GUIDisplayStatus, value);
            }
        }
        /// <summary>
        /// Update compares this with Monitor to choose between live monitor data and the recorded
        /// file.
        /// </summary>
        public MeasureStateEnum MeasureState
        {
            get { return _MeasureState; }
            set
            {
                SetProperty(ref _MeasureState, value);
            }
        }

        /// <summary>
        /// Request flags that UpdateSaiseiDate acts on and then resets.
        /// </summary>
        public bool DifferentFileSelected { get; set; }
        public bool SameFileSelected { get; set; }

        /// <summary>
        /// Needs to run before the timer starts or any drawing happens. It stores the device and
        /// view model, hooks events, prebuilds the frame, grid and marker resources, and hands the
        /// shared ones to each chart. It is async void, so callers cannot await it: the settings
        /// load and the GBM setup finish after the caller has resumed.
        /// </summary>
        public async void Initialize(CanvasDevice device, MainPageViewModel mainPageViewModel)
        {
            Device = device;

            this.mainVM = mainPageViewModel;
        
            // A change to MeasureState on the main view model recomputes button enablement.
            this.mainVM.PropertyChanged += MainVM_PropertyChanged;
            
            // Handles this object's own GUIDisplayState and MeasureActive notifications.
            this.PropertyChanged += XY_PropertyChanged;

            Windows.UI.Color color = Constant.GridLineColor;
            // color2 is a translucent white (alpha 0x44). SetGrid uses it for the tenth interior
            // line in each direction; all other lines use Constant.GridLineColor.
            Windows.UI.Color color2 = Windows.UI.Color.FromArgb(0x44, 0xff, 0xff, 0xff);

            // One frame bitmap and one grid bitmap at XY4 size are created once, and the same two
            // objects are given to all four charts.
            var drawFrame4 = new CanvasRenderTarget(device, Constant.XY4ChartWidth, Constant.XY4ChartHeight,
                                                  Constant.Dpi);
            using (var ds = drawFrame4.CreateDrawingSession())
            {
                SetFrameXy4(ds, 0, 0, Constant.XY4ChartWidth, Constant.XY4ChartHeight);
            }

            var drawGrid4 = new CanvasRenderTarget(device, Constant.XY4ChartWidth, Constant.XY4ChartHeight,
                                                 Constant.Dpi);
            using (var ds = drawGrid4.CreateDrawingSession())
            {
                SetGrid(ds, 0, 0, Constant.XY4ChartWidth, Constant.XY4ChartHeight, color, color2);
            }

            // The XY1 frame bitmap uses the larger XY1ChartFrame size because SetFrameXy1 also
            // outlines the zero-point strips outside the XY1 chart area.
            FrameCanvasXy1 = new CanvasRenderTarget(device, Constant.XY1ChartFrameWidth, Constant.XY1ChartFrameHeight, Constant.Dpi);
            using (var ds = FrameCanvasXy1.CreateDrawingSession())
            {
                SetFrameXy1(ds, Constant.XY1ChartWidth, Constant.XY1ChartHeight);
            }

            GridCanvasXy1 = new CanvasRenderTarget(device, Constant.XY1ChartWidth, Constant.XY1ChartHeight, Constant.Dpi);
            using (var ds = GridCanvasXy1.CreateDrawingSession())
            {
                SetGrid(ds, 0, 0, Constant.XY1ChartWidth, Constant.XY1ChartHeight, color, color2);
            }

            // Pen marker triangle with vertices (W/2, H), (W, 0) and (0, 0). Because y grows
            // downward, it points down with its tip at the bottom centre. The array is then reused
            // for the XY1 marker: only the size-dependent coordinates change, while vertices[2]
            // and vertices[1].Y stay 0.
            Vector2[] vertices = new Vector2[3];
            vertices[0].X = Constant.XY4MarkerWidth / 2f;
            vertices[0].Y = Constant.XY4MarkerHeight;
            vertices[1].X = Constant.XY4MarkerWidth;
            vertices[1].Y = 0;
            vertices[2].X = 0;
            vertices[2].Y = 0;
            // The cached fill geometry is built once and shared by all charts.
            CanvasCachedGeometry penMarkerXy4 = CanvasCachedGeometry.CreateFill(CanvasGeometry.CreatePolygon(Device, vertices));

            vertices[0].X = Constant.XY1MarkerWidth / 2f;
            vertices[0].Y = Constant.XY1MarkerHeight;
            vertices[1].X = Constant.XY1MarkerWidth;
            CanvasCachedGeometry penMarkerXy1 = CanvasCachedGeometry.CreateFill(CanvasGeometry.CreatePolygon(Device, vertices));

            // Each chart receives the dispatcher, device, shared bitmaps and marker geometries
            // before Initialize(MainControl) is called. Dispatcher and MainControl must therefore
            // already be set on this object.
            foreach (XyChart chart in chart)
            {
                chart.Dispatcher = Dispatcher;
                chart.Device = device;
                chart.FrameCanvas = drawFrame4;
                chart.GridCanvas = drawGrid4;
                chart.GeoPenMarkerXy4 = penMarkerXy4;
                chart.GeoPenMarkerXy1 = penMarkerXy1;
                chart.Initialize(MainControl);
            }

            // Slot changes on RA3100ForSaisei refresh the charts' Saisei channel assignment.
            this.MainControl.RA3100ForSaisei.SlotUpdated += RA3100ForSaisei_SlotUpdated;

            // The record handlers are attached only in RandD control mode. ControlModeChange adds
            // or removes the same handlers whenever the mode switches later.
            this.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            if (this.MainControl.RA3100.RA3100RecordParameter.ControlMode == ControlModeEnum.RandD)
            {
                this.MainControl.RA3100.RA3100Status.RecordStadbyEvent += RA3100Status_RecordStadbyEvent;
                this.MainControl.RA3100.RA3100Status.RecordClosingEvent += RA3100Status_RecordClosingEvent;
                this.MainControl.RA3100.RA3100Status.RecordEndEvent += RA3100Status_RecordEndEvent;
                this.MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent += RA3100Status_RecordClosingNotRecordEvent;
                this.MainControl.RA3100.RA3100Status.RecordClosedEvent += RA3100Status_RecordClosedEvent;
            }

            // Target 1 loads the monitor-side settings. If SettingFolder has no GUIXY.ini, the
            // file is read from ParameterFolder instead.
            await LoadSettingFile(this.mainVM.SettingFolder, 1, this.mainVM.ParameterFolder);

            AllClear();
            // The live monitor buffer is bound only in Standalone UIF mode; in other modes this
            // method does not set it.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                InitializeGBMObject();
        }
        /// <summary>
        /// Adds the five record handlers for RandD and removes them for MFG; any other mode changes
        /// nothing. The method contains no await and completes synchronously.
        /// </summary>
        private async Task ControlModeChange(ControlModeEnum controlMode)
        {
            switch (controlMode)
            {
                case ControlModeEnum.RandD:
                    this.MainControl.RA3100.RA3100Status.RecordStadbyEvent += RA3100Status_RecordStadbyEvent;
                    this.MainControl.RA3100.RA3100Status.RecordClosingEvent += RA3100Status_RecordClosingEvent;
                    this.MainControl.RA3100.RA3100Status.RecordEndEvent += RA3100Status_RecordEndEvent;
                    this.MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent += RA3100Status_RecordClosingNotRecordEvent;
                    this.MainControl.RA3100.RA3100Status.RecordClosedEvent += RA3100Status_RecordClosedEvent;
                    break;
                case ControlModeEnum.MFG:
                    this.MainControl.RA3100.RA3100Status.RecordStadbyEvent -= RA3100Status_RecordStadbyEvent;
                    this.MainControl.RA3100.RA3100Status.RecordClosingEvent -= RA3100Status_RecordClosingEvent;
                    this.MainControl.RA3100.RA3100Status.RecordEndEvent -= RA3100Status_RecordEndEvent;
                    this.MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent -= RA3100Status_RecordClosingNotRecordEvent;
                    this.MainControl.RA3100.RA3100Status.RecordClosedEvent -= RA3100Status_RecordClosedEvent;
                    break;
                default:
                    break;
            }
            return;
        }
        /// <summary>
        /// Writes an [XY] section plus each chart's keys to GUIXY.ini in folderPath, replacing any
        /// existing file; a null folder writes nothing. tartget 1 saves the monitor fields with the
        /// RA3100 slots, 0 saves the Saisei fields with the RA3100ForSaisei slots, and any other
        /// value saves the Comp fields with the mainVM.RA3100Comp slots. Exceptions reach the
        /// caller.
        /// </summary>
        public async Task SaveSettingFile(StorageFolder folderPath, int tartget)
        {
            if (folderPath != null)
            {

                StringBuilder builder = new StringBuilder(1024);
                
                try
                {
                    if (tartget == 1)
                    {
                        // bool.ToString gives True or False, and Visibility.ToString gives the
                        // enum name, for example VisibilityXY4=Collapsed. LoadSettingFile compares
                        // against these same forms. Grid and VisibilityXY4 come from the shared
                        // fields for both live targets.
                        builder.Append("[XY]\n").Append($"MeasureActive={this.MeasureActiveMonitor.ToString()}\n")
                                            .Append($"Grid={this.GridOn.ToString()}\n")
                                            .Append($"DotLine={this.DotLineMonitor.ToString()}\n")
                                            .Append($"VisibilityXY4={this.VisibilityXY4.ToString()}\n");

                        for (int c = 0; c < Chart.Length; c++)
                        {
                            // Charts are numbered from 1 in the file, so Chart[0] is written as
                            // chart 1.
                            Chart[c].SaveSetting(builder, c + 1, MainControl.RA3100.Slot);
                        }
                    }
                    else if (tartget == 0)
                    {
                        builder.Append("[XY]\n").Append($"MeasureActive={this.MeasureActiveSaisei.ToString()}\n")
                                            .Append($"Grid={this.GridOn.ToString()}\n")
                                            .Append($"DotLine={this.DotLineSaisei.ToString()}\n")
                                            .Append($"VisibilityXY4={this.VisibilityXY4.ToString()}\n");

                        for (int c = 0; c < Chart.Length; c++)
                        {
                            Chart[c].SaveSettingSaisei(builder, c + 1, MainControl.RA3100ForSaisei.Slot);
                        }
                    }
                    else
                    {
                        builder.Append("[XY]\n").Append($"MeasureActive={this.MeasureActiveComp.ToString()}\n")
                                            .Append($"Grid={this.GridOnComp.ToString()}\n")
                                            .Append($"DotLine={this.DotLineComp.ToString()}\n")
                                            .Append($"VisibilityXY4={this.VisibilityXY4Comp.ToString()}\n");

                        for (int c = 0; c < Chart.Length; c++)
                        {
                            Chart[c].SaveSettingComp(builder, c + 1, this.mainVM.RA3100Comp.Slot);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw;
                }

                try
                {

                    // ReplaceExisting overwrites an existing file. The whole text goes out in a
                    // single WriteLineAsync call, which adds one trailing line break.
                    StorageFile settingFile = await Utility.CreateFileAsyncRetry(folderPath, "GUIXY.ini", CreationCollisionOption.ReplaceExisting);
                    // Registers the code-page encoding provider for the whole process; the write
                    // itself uses UTF-8.
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    using (var file = await settingFile.OpenStreamForWriteAsync())
                    using (var writer = new StreamWriter(file, Encoding.UTF8))
                    {
                        await writer.WriteLineAsync(builder.ToString());
                    }
                }
                catch (Exception e)
                {
                    throw;
                }

            }
        }

        /// <summary>
        /// Reads GUIXY.ini from folderPath, or from secondFolderPath when the first lookup throws
        /// FileNotFoundException, and applies it by target: 1 for monitor, 0 for Saisei, anything
        /// else for Comp. A null folderPath does nothing. On any failure the current values are
        /// kept, except that target 2 resets the Comp fields through InitializeCompData.
        /// </summary>
        public async Task LoadSettingFile(StorageFolder folderPath, int tartget, StorageFolder secondFolderPath)
        {
            if (folderPath != null)
            {
                Profile profile = new Profile();

                try
                {
                    try
                    {
                        // GetFileAsync throws FileNotFoundException when the file is absent; the
                        // catch below then reads from secondFolderPath. If that read also fails,
                        // the exception goes to the outer catch.
                        if (await folderPath.GetFileAsync("GUIXY.ini") != null)
                        {
                            StorageFile settingFile = await folderPath.GetFileAsync("GUIXY.ini");
                            await profile.Open(settingFile);
                        }
                        else
                        {
                            StorageFile settingFile = await secondFolderPath.GetFileAsync("GUIXY.ini");
                            await profile.Open(settingFile);
                        }
                    }
                    catch (FileNotFoundException)
                    {
                        StorageFile settingFile = await secondFolderPath.GetFileAsync("GUIXY.ini");
                        await profile.Open(settingFile);
                    }

                    if (tartget == 1 || tartget == 0)
                    {
                        // The saved Grid value is inverted here and SwitchGridOnOff inverts it
                        // back, so one call restores the saved state and also refreshes
                        // GridOnOffText and every chart. Example: Grid=True sets GridOn to false,
                        // then SwitchGridOnOff sets it to true with the XYGrid_ON text.
                        GridOn = !profile.GetProfileBoolValue("XY", "Grid", true);
                        SwitchGridOnOff();
                        // The layout uses the same approach: the saved visibility is inverted and
                        // UpSmallClicked flips it back while updating VisibilityXY1 and
                        // UpSmallText. A saved Visible becomes Collapsed here, then UpSmallClicked
                        // calls Xy1ToXy4Chenge and the four-chart layout is visible again.
                        if (profile.GetProfileStringValue("XY", "VisibilityXY4", Visibility.Collapsed.ToString()) == Visibility.Visible.ToString())
                            VisibilityXY4 = Visibility.Collapsed;
                        else
                            VisibilityXY4 = Visibility.Visible;
                        UpSmallClicked();

                        if (tartget == 1)
                        {
                            // When a key is missing, MeasureActive defaults to true and DotLine to
                            // false. Setting DotLineMonitor clears the monitor charts only if the
                            // value changes. The text field is written directly, so no
                            // notification is raised until the calls at the end.
                            MeasureActiveMonitor = profile.GetProfileBoolValue("XY", "MeasureActive", true);
                            DotLineMonitor = profile.GetProfileBoolValue("XY", "DotLine", false);
                            dotLineTextMonitor = DotLineMonitor ?
                            ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Dot") :
                            ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
                            // Chart numbers 1 to N match the numbering used by SaveSetting.
                            for (int c = 0; c < Chart.Length; c++)
                            {
                                Chart[c].LoadSetting(profile, c + 1, MainControl.RA3100.Slot);
                            }
                        }
                        if (tartget == 0)
                        {
                            MeasureActiveSaisei = profile.GetProfileBoolValue("XY", "MeasureActive", true);
                            DotLineSaisei = profile.GetProfileBoolValue("XY", "DotLine", false);
                            dotLineTextSaisei = DotLineSaisei ?
                            ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Dot") :
                            ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
                            for (int c = 0; c < Chart.Length; c++)
                            {
                                Chart[c].LoadSettingInRecordData(profile, c + 1, MainControl.RA3100ForSaisei.Slot);
                            }
                        }
                    }
                    else
                    {
                        GridOnComp = !profile.GetProfileBoolValue("XY", "Grid", true);
                        if (profile.GetProfileStringValue("XY", "VisibilityXY4", Visibility.Collapsed.ToString()) == Visibility.Visible.ToString())
                            VisibilityXY4Comp = Visibility.Collapsed;
                        else
                            VisibilityXY4Comp = Visibility.Visible;
                        MeasureActiveComp = profile.GetProfileBoolValue("XY", "MeasureActive", true);
                        DotLineComp = profile.GetProfileBoolValue("XY", "DotLine", false);
                        DotLineTextComp = DotLineComp ?
                        ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Dot") :
                        ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
                        // Each chart reads its Comp keys against the RA3100ForSaisei slot layout.
                        for (int c = 0; c < Chart.Length; c++)
                        {
                            Chart[c].LoadSettingInCompData(profile, c + 1, MainControl.RA3100ForSaisei.Slot);
                        }
                    }

                    // DotLine, DotLineText and MeasureActive return mode-dependent fields that
                    // were set directly above, so bindings are told to read them again.
                    RaisePropertyChanged("MeasureActive");
                    RaisePropertyChanged("DotLine");
                    RaisePropertyChanged("DotLineText");
                }
                catch
                {
                    // For the Comp target, a missing or unreadable file leaves known defaults
                    // instead of the previous values.
                    if (tartget == 2)
                    {
                        InitializeCompData();
                    }
                }
            }
        }

        /// <summary>
        /// Restores the Comp defaults: grid on, MeasureActive true, and line plotting, the same
        /// defaults LoadSettingFile uses for missing keys. It then resets every chart's Comp data.
        /// </summary>
        public void InitializeCompData()
        {
            GridOnComp = true;
            MeasureActiveComp = true;
            DotLineComp = false;
            DotLineTextComp = ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
            for (int c = 0; c < Chart.Length; c++)
            {
                Chart[c].InitializeCompData();
            }
        }

        /// <summary>
        /// Toggles the layout. From four charts it switches to the single chart with caption XY_Up;
        /// from the single chart it switches to four charts with caption XY_Small.
        /// </summary>
        public void UpSmallClicked()
        {
            if (VisibilityXY4 == Visibility.Visible)
            {
                Xy4ToXy1Chenge();
                UpSmallText = ResourceLoader.GetForViewIndependentUse().GetString("XY_Up");
            }
            else if (VisibilityXY4 == Visibility.Collapsed)
            {
                Xy1ToXy4Chenge();
                UpSmallText = ResourceLoader.GetForViewIndependentUse().GetString("XY_Small");
            }


        }

        public void Xy4ToXy1Chenge()
        {
            VisibilityXY1 = Visibility.Visible;
            VisibilityXY4 = Visibility.Collapsed;
        }
        public void Xy1ToXy4Chenge()
        {
            VisibilityXY4 = Visibility.Visible;
            VisibilityXY1 = Visibility.Collapsed;
        }
        /// <summary>
        /// Draws Chart[index] in the four-chart layout. Nothing is drawn when the sampling period
        /// for the current Mode is under 1 ms, which includes the 0 that GetSamplingTimeNs returns
        /// for an unknown mode or missing Saisei parameters.
        /// </summary>
        public void DrawXy4(CanvasDrawingSession ds, int index)
        {
            if (GetSamplingTimeNs(Mode) < 1 * 1000 * 1000)
            {
                return;
            }
            Chart[index].DrawXy4(ds, MeasureActive);
        }
        /// <summary>
        /// The grid is drawn whatever the sampling period, so a chart that is not plotting still
        /// shows its background.
        /// </summary>
        public void DrawXy4Grid(CanvasDrawingSession ds, int index)
        {
            Chart[index].DrawXy4Grid(ds);
        }
        /// <summary>
        /// All charts draw onto the same session in array order, so later charts paint over earlier
        /// ones where they overlap.
        /// </summary>
        public void DrawXy1(CanvasDrawingSession ds)
        {
            if (GetSamplingTimeNs(Mode) < 1 * 1000 * 1000)
            {
                return;
            }
            foreach (XyChart chart in Chart)
            {
                chart.DrawXy1(ds, MeasureActive);
            }
        }
        /// <summary>
        /// Rebuilds the single-chart background on every call, in this order: a transparent clear,
        /// the cached frame, the cached grid when GridOn is set, then each chart's zero-point
        /// marker.
        /// </summary>
        public void DrawXy1Grid(CanvasDrawingSession ds)
        {
            ds.Clear(Windows.UI.Color.FromArgb(0, 0, 0, 0));
            ds.DrawImage(FrameCanvasXy1);

            if (GridOn)
            {
                ds.DrawImage(GridCanvasXy1);
            }

            foreach (XyChart chart in Chart)
            {
                chart.DrowXy1ZeroPoint(ds);
            }
        }
        /// <summary>
        /// Ticks every 16 ms on a thread-pool thread. Each tick runs _updateTimerEvent, which skips
        /// the tick while the previous update is still running.
        /// </summary>
        public void TimerStart()
        {
            _updateTimer = ThreadPoolTimer.CreatePeriodicTimer(_updateTimerEvent, TimeSpan.FromMilliseconds(16.0));
        }
        /// <summary>
        /// Resetting pt makes the first update after a restart count as a full sampling step, so it
        /// reads immediately.
        /// </summary>
        public void TimerStop()
        {
            _updateTimer.Cancel();
            pt = 0;
        }

        /// <summary>
        /// Re-plots the stored samples between positions Apos and Bpos, given in either order, into
        /// every chart while a stop dialog is shown. Data is read from the Storage folder of
        /// RA3100ForSaisei in chunks of at most 200,000 samples, and each chunk's callback feeds
        /// all charts. Reading stops when all samples are read, reads stall, Stop is pressed, or
        /// (in Standalone mode only) the device leaves Monitor/Monitoring or no record folder is
        /// selected. Does nothing while MeasureActive is false.
        /// </summary>
        public async void UpdateIntervalGraph(long Apos, long Bpos, MainPageViewModel mainViewModel)
        {
            if (MeasureActive)
            {
                Omniace.UserControls.UctlStopDialogBox dialogBox = new Omniace.UserControls.UctlStopDialogBox();
                dialogBox.Initialize(mainViewModel);
                dialogBox.ShowDialog(
                    ResourceLoader.GetForViewIndependentUse().GetString("XYGraph"),
                    ResourceLoader.GetForViewIndependentUse().GetString("Updating"),
                    UserControls.UctlStopDialogBox.Buttons.Stop);

                // Orders the endpoints and counts inclusively. Apos 500 and Bpos 100 give start
                // 100, end 500 and count 401. The count is then capped at StorageSampleCount.
                IntervalGraphEndPosSaisei = Apos <= Bpos ? Bpos : Apos;
                IntervalGraphStartPosSaisei = Apos <= Bpos ? Apos : Bpos;
                long count = (long)(IntervalGraphEndPosSaisei - IntervalGraphStartPosSaisei + 1);

                if (count > MainControl.RA3100ForSaisei.StorageSampleCount)
                {
                    count = MainControl.RA3100ForSaisei.StorageSampleCount;
                }

                LargeDataReadFromRecordData largeDataReadFromRecordData = new LargeDataReadFromRecordData(mainVM);
                try
                {
                    ulong readSampleCount = 0;
                    ulong readSampleLength = 0;
                    long preCount = count;
                    int sameCount = 0;
                    int i = 0;

                    // Each pass asks for the smaller of count and 200,000 samples, starting just
                    // after what has already been read. For example, 450,000 samples are read as
                    // 200,000, 200,000 and 50,000.
                    while (0 < count)
                    {
                        uint cnt = 0;
                        if (count >= 200000)
                        {
                            readSampleLength = 200000;
                        }
                        else
                        {
                            readSampleLength = (uint)count;
                        }

                        await largeDataReadFromRecordData.ExecuteSyncMethodAfterReadingFile((ulong)(IntervalGraphStartPosSaisei + readSampleCount), readSampleLength,
                            MainControl.RA3100ForSaisei.RecordDataFolderName + @"\Storage",
                            "S", MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.RecordFileTotalNum,
                            MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize, () =>
                            {

                                // RetReadLength is the number actually read and may be less than
                                // requested. Both the remaining count and the read offset follow
                                // this number, not the request.
                                cnt = (uint)LargeDataReadFromRecordData.RetReadLength;

                                count -= cnt;
                                readSampleCount += cnt;
                                // Stall detection: a callback that reads nothing leaves count
                                // unchanged. After 10 such callbacks in a row, the loop below
                                // stops. Any progress resets the counter.
                                if (count == preCount)
                                {
                                    sameCount++;
                                    if (sameCount == 10)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    preCount = count;
                                    sameCount = 0;
                                }

                                // These stop conditions are tested here to skip plotting and
                                // tested again after the callback to break the loop, because
                                // returning from the lambda does not end the while loop.
                                if (dialogBox.Result == Omniace.UserControls.UctlDialogBox.DialogResult.Cancel ||
                                   (App.UIFMode.Mode == UIFMode.mode.Standalone &&
                                   (mainVM.MeasureState != MeasureStateEnum.Monitor ||
                                   mainVM.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring ||
                                   mainVM.RecDataSelectedFolderName == string.Empty)))
                                {
                                    return;
                                }

                                int a;
                                foreach (XyChart chart in Chart)
                                {
                                    // a is 0 for the first chunk and 1 for later ones. It is set
                                    // again before each chart because it is passed by ref.
                                    a = (i == 0) ? 0 : 1;
                                    chart.UpdateIntervalGraph(LargeDataReadFromRecordData.ReadData, cnt,
                                        (uint)MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize, DotLine, ref a);
                                    chart.IntervalMode = true;
                                }
                            });

                        if (sameCount >= 10 ||
                           dialogBox.Result == Omniace.UserControls.UctlDialogBox.DialogResult.Cancel ||
                           (App.UIFMode.Mode == UIFMode.mode.Standalone &&
                           (mainVM.MeasureState != MeasureStateEnum.Monitor ||
                           mainVM.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring ||
                           mainVM.RecDataSelectedFolderName == string.Empty)))
                        {
                            break;
                        }
                        i++;
                    }
                    // The end position is recomputed from what was actually read, so a stopped or
                    // stalled read marks a shorter range. For example, start 100 with 250 samples
                    // read gives end 349.
                    IntervalGraphEndPosSaisei = IntervalGraphStartPosSaisei + readSampleCount - 1;
                }
                finally
                {
                    // The file handles are released even when reading throws; such an exception is
                    // not caught in this method.
                    largeDataReadFromRecordData.DisposeFile();
                }

                // Each chart recomputes its interval-graph draw state for the current Mode before
                // the dialog closes.
                UpdateIsIntervalGraphDraw(Mode);

                dialogBox.CloseDialog();
            }
        }
        /// <summary>
        /// Reads the remaining recorded samples, 1000 per read, into every chart until the
        /// RecordData reports SSDReadEnd, adding each batch to IntervalGraphEndPos. Runs only for
        /// non-P-P data with the monitor MeasureActive on, a record file open and a sampling period
        /// of at least 1 ms.
        /// </summary>
        private async Task DrawToFileEnd()
        {
            if (MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType != SampleDataType.PP
                && MeasureActiveMonitor)
            {
                samplingTimeNs = GetSamplingTimeNs(2);
                if (RecordDataFileForRecord != null
                    && samplingTimeNs >= 1 * 1000 * 1000)
                {
                    while (!RecordDataFileForRecord.SSDReadEnd)
                    {
                        var readcnt = await RecordDataFileForRecord.ReadSSDRecordDataAtPlay(readdata, 1000);
                        this.readcnt = (UInt32)readcnt;
                        dataSize = RecordDataFileForRecord.SampleDataSize;

                        foreach (XyChart chart in chart)
                        {
                            chart.UpdateMonitor(2, readdata, this.readcnt, null, 0, DotLine, dataSize);
                        }
                        IntervalGraphEndPos += this.readcnt;
                    }
                }
            }
        }
        /// <summary>
        /// Runs one timer step: records the current time in ct, zeroes the per-step counters, then
        /// routes to either the live-monitor path or the recorded-file path. Always returns 1.
        /// </summary>
        private async Task<int> Update()
        {
            DateTime ctTmp = DateTime.Now;
            ct = ctTmp.Ticks;
            readcnt = 0;
            dataSize = 0;

            // Live monitor data is plotted only for Normal (not P-P) data while the display is not in Record.
            // Recorded-file plotting skips recordings that use the Window preset.
            if (MeasureState == MeasureStateEnum.Monitor && GUIDisplayState != GUIDisplayStateEnum.Record)
            {
                if (MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType == SampleDataType.Normal)
                {
                    samplingTimeNs = GetSamplingTimeNs(1);
                    UpdateFromMonitor();
                }
            }
            else if (MainControl.RA3100.RA3100RecordParameter != null &&
                MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType == SampleDataType.Normal &&
                !MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
            {
                // Mode number 2 reads the RA3100 parameters, the same as mode 1.
                samplingTimeNs = GetSamplingTimeNs(2);
                await UpdateFromRecordDataFile();
            }
            return 1;
        }
        /// <summary>
        /// Feeds newly recorded samples from RecordDataFileForRecord to every chart, at most once
        /// per sampling period. Returns 0 without plotting when sampling is below 1 ms, the monitor
        /// MeasureActive is off, all four charts are disabled, less than one period has passed, or
        /// no file is open; otherwise returns 1.
        /// </summary>
        private async Task<int> UpdateFromRecordDataFile()
        {
            // A changed sampling period clears the charts, but unlike the monitor path, plotting
            // continues in the same step.
            if (ssdRecordSamplingTimeNs != samplingTimeNs)
            {
                ssdRecordSamplingTimeNs = samplingTimeNs;
                AllClear();
            }
            if (samplingTimeNs < 1 * 1000 * 1000)
            {
                return 0;
            }
            if (MeasureActiveMonitor == false)
            {
                return 0;
            }

            if (!Chart[0].IsEnabled && !Chart[1].IsEnabled && !Chart[2].IsEnabled && !Chart[3].IsEnabled)
            {
                return 0;
            }
            else
            {
                // dt is in 100 ns ticks, and samplingTimeNs / 100 converts the period to ticks, so
                // cnt counts whole periods. Example: 1 ms sampling is 10,000 ticks, so a 16 ms gap
                // gives dt ≈ 160,000 and cnt = 16.
                dt = ct - pt;
                cnt = dt / (samplingTimeNs / 100);

                if (cnt >= 1)
                {
                    // Once at least one period has passed, a fixed batch of up to 1000 samples is
                    // requested, matching the size of readdata, and pt moves to the current time.
                    cnt = 1000;
                    pt = ct;

                    if (RecordDataFileForRecord == null)
                    {
                        return 0;
                    }

                    // The count returned by the read, not the requested count, goes to the charts
                    // and to IntervalGraphEndPos.
                    var readcnt = await RecordDataFileForRecord.ReadSSDRecordDataAtRecord(readdata, (UInt32)cnt);
                    this.readcnt = (UInt32)readcnt;
                    dataSize = RecordDataFileForRecord.SampleDataSize;
                }
                else
                {
                    return 0;
                }

                foreach (XyChart chart in chart)
                {
                    // This path uses the monitor-side DotLine setting, as it uses the monitor-side
                    // MeasureActive check above, and not the Saisei values.
                    chart.UpdateMonitor(2, readdata, this.readcnt, gBMSampleDatas, iGBMRecord, DotLineMonitor, dataSize);
                }
                IntervalGraphEndPos += this.readcnt;
                return 1;
            }
        }
        /// <summary>
        /// Reads up to 100 live records from the GBM buffer each step and passes them to every
        /// chart. Returns 0 without plotting on a sampling-period change (after clearing), a period
        /// under 1 ms, no GBM buffer, all charts disabled, an empty read at a timing step, or the
        /// monitor MeasureActive being off.
        /// </summary>
        private int UpdateFromMonitor()
        {
            if (monitorSamplingTimeNs != samplingTimeNs)
            {
                monitorSamplingTimeNs = samplingTimeNs;
                AllClear();
                return 0;
            }
            if (samplingTimeNs < 1 * 1000 * 1000)
            {
                return 0;
            }
            if (GBMIdleMonitorSSDScrollNormal == null)
            {
                return 0;
            }

            if (!Chart[0].IsEnabled && !Chart[1].IsEnabled && !Chart[2].IsEnabled && !Chart[3].IsEnabled)
            {
                return 0;
            }

            // The read happens on every step, before the timing and MeasureActive checks, so the
            // buffer is consumed even when nothing is plotted.
            readcnt = GBMIdleMonitorSSDScrollNormal.GBMReadSamplesContinue(gBMSampleDatas, 100, 0, iGBMRecord);

            dt = ct - pt;
            // samplingTimeNs / 1,000,000 is the period in whole milliseconds, and the 1 ms floor
            // above keeps this divisor at least 1. When cnt is below 1, the empty-read bookkeeping
            // is skipped, but whatever was read is still plotted.
            cnt = dt / (samplingTimeNs / (1000 * 1000));

            if (cnt >= 1)
            {
                pt = ct;

                // Ten empty reads at consecutive timing steps trigger GBMReadCurrentSampleEx on
                // the scratch array and restart the count. Any successful read resets the count.
                if (readcnt == 0)
                {
                    readfalsecount++;
                    if (readfalsecount == 10)
                    {
                        GBMIdleMonitorSSDScrollNormal.GBMReadCurrentSampleEx(gBMSampleDatas);
                        readfalsecount = 0;
                    }
                    return 0;
                }
                else
                {
                    readfalsecount = 0;
                }
            }


            if (MeasureActiveMonitor == false)
            {
                return 0;
            }

            foreach (XyChart chart in chart)
            {
                // readdata and dataSize are passed as they are (dataSize is 0 after Update). The
                // samples just read are in gBMSampleDatas.
                chart.UpdateMonitor(1, readdata, readcnt, gBMSampleDatas, iGBMRecord, DotLineMonitor, dataSize);
            }
            return 1;
        }

        /// <summary>
        /// Forwards the scroll-view geometry (whole content size, viewport size and offsets) to
        /// each chart's ChangeScale.
        /// </summary>
        public void ChengeScale(double wholeWidth, double wholeHight, double viewWidth, double viewHight, double horizontalOffset, double verticalOffset)
        {
            foreach (XyChart chart in chart)
            {
                chart.ChangeScale(wholeWidth, wholeHight, viewWidth, viewHight, horizontalOffset, verticalOffset);
            }
        }

        /// <summary>
        /// Clears every chart. In the overload below, the int is a mode number passed to each
        /// chart's Clear: this class passes 0 from the Saisei paths, 1 from the monitor DotLine
        /// setter, and 2 at record start and end.
        /// </summary>
        public void AllClear()
        {
            foreach (XyChart chart in Chart)
            {
                chart.Clear();
            }
        }

        public void AllClear(int mode)
        {
            foreach (XyChart chart in Chart)
            {
                chart.Clear(mode);
            }
        }
        /// <summary>
        /// Binds the live monitor buffer under XyChart.updateLock, so a timer update never sees it
        /// half-changed. It sizes the scratch array and record length from the buffer's channel and
        /// element counts, calls GBMReadCurrentSampleEx once, and resets the read counters and both
        /// record-folder paths. Any exception is swallowed, leaving whatever had been assigned
        /// before it.
        /// </summary>
        public async Task InitializeGBMObject()
        {
            try
            {
                using (var lockObj = await XyChart.updateLock.LockAsync())
                {
                    GBMIdleMonitorSSDScrollNormal = this.MainControl.ComRACentral.GBMbRa3100SSDMonitorScroll;
                    gBMSampleDatas = new GBMSampleDataArray<byte>(GBMIdleMonitorSSDScrollNormal.iNumberChannels, GBMIdleMonitorSSDScrollNormal.iNumberChannelElements * 2, 100);
                    iGBMRecord = GBMIdleMonitorSSDScrollNormal.iNumberChannels * GBMIdleMonitorSSDScrollNormal.iNumberChannelElements * 2;
                    GBMIdleMonitorSSDScrollNormal.GBMReadCurrentSampleEx(gBMSampleDatas);
                    Task.Delay(10);
                    readfalsecount = 0;
                    RecordDataFolderPathRecord = string.Empty;
                    RecordDataFolderPathSaisei = string.Empty;
                    readcnt = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the Saisei record folder (an empty string means none) under the update lock and
        /// refreshes channel assignments when Mode is 0. It then resets the Saisei range and clears
        /// the mode-0 chart data. Exceptions are swallowed.
        /// </summary>
        public async Task UpdateRecordDataForReplay(string recordFolderPath, uint oneSampleDataSize)
        {
            try
            {
                using (var lockObj = await XyChart.updateLock.LockAsync())
                {
                    RecordDataFolderPathSaisei = string.Empty;
                    if (recordFolderPath != string.Empty)
                        RecordDataFolderPathSaisei = recordFolderPath;
                    if (Mode == 0)
                        UpdateCh();
                }

                IntervalGraphStartPosSaisei = 0;
                IntervalGraphEndPosSaisei = 0;
                AllClear(0);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Closes any open record file and, for a non-empty folder, opens a new RecordData under
        /// mainVM.RecordFolder using the RA3100 sample size; an empty path only closes. It also
        /// resets each chart's StartFlg and the record range positions. Runs under the update lock,
        /// so the timer never reads a file while it is being swapped. Exceptions are swallowed.
        /// </summary>
        public async Task UpdateRecordDataForRecord(string recordFolderPath)
        {
            try
            {
                using (var lockObj = await XyChart.updateLock.LockAsync())
                {
                    foreach (XyChart chart in Chart)
                    {
                        chart.StartFlg = 0;
                    }

                    RecordDataFileForRecord?.Dispose();
                    RecordDataFileForRecord = null;

                    RecordDataFolderPathRecord = recordFolderPath;

                    if (recordFolderPath != string.Empty)
                    {
                        string recordFolderPath2 = new DirectoryInfo(recordFolderPath).FullName;
                        RecordDataFileForRecord = new RecordData();
                        RecordDataFileForRecord.RA3100 = MainControl.RA3100;
                        RecordDataFileForRecord.SampleDataSize = (uint)MainControl.RA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;

                        RecordData recordFile = RecordDataFileForRecord;
                        StorageFolder storageFolder = await mainVM.RecordFolder.GetFolderAsync(recordFolderPath);
                        await recordFile.ReadAsync(storageFolder);
                    }

                    IntervalGraphStartPos = 0;
                    IntervalGraphEndPos = 0;
                    IntervalGraphEndPosRecordPause = 0;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// ClearMode 0 and 5 clear every chart, and 1 to 4 clear chart ClearMode - 1 (1 clears
        /// Chart[0]). Any other value does nothing.
        /// </summary>
        public void ClearXy()
        {
            switch (ClearMode)
            {
                case 0:
                    AllClear();
                    break;
                case 1:
                    Chart[0].Clear();
                    break;
                case 2:
                    Chart[1].Clear();
                    break;
                case 3:
                    Chart[2].Clear();
                    break;
                case 4:
                    Chart[3].Clear();
                    break;
                case 5:
                    AllClear();
                    break;
                default:
                    break;
            }
        }

        public void ClearSelectedCh()
        {
            foreach (XyChart chart in Chart)
            {
                chart.ClearSelectedCh();
            }
        }

        public int ClearMode { get; set; }

        /// <summary>
        /// Gives the scale labels to at most one chart. Index 0 to 3 sets ScaleVisible on that
        /// chart only and ScaleVisibleXy4 on all four; any other index clears both flags on every
        /// chart. The shared labels are then refreshed from the chosen chart, or blanked when no
        /// chart is chosen.
        /// </summary>
        public void ChangeScaleVisible(int visibleIndex)
        {
            if (doChangeScaleVisible)
            {
                doChangeScaleVisible = false;

                switch (visibleIndex)
                {
                    case 0:
                        Chart[0].ScaleVisible = true;
                        Chart[1].ScaleVisible = false;
                        Chart[2].ScaleVisible = false;
                        Chart[3].ScaleVisible = false;
                        break;
                    case 1:
                        Chart[0].ScaleVisible = false;
                        Chart[1].ScaleVisible = true;
                        Chart[2].ScaleVisible = false;
                        Chart[3].ScaleVisible = false;
                        break;
                    case 2:
                        Chart[0].ScaleVisible = false;
                        Chart[1].ScaleVisible = false;
                        Chart[2].ScaleVisible = true;
                        Chart[3].ScaleVisible = false;
                        break;
                    case 3:
                        Chart[0].ScaleVisible = false;
                        Chart[1].ScaleVisible = false;
                        Chart[2].ScaleVisible = false;
                        Chart[3].ScaleVisible = true;
                        break;
                    default:
                        Chart[0].ScaleVisible = false;
                        Chart[1].ScaleVisible = false;
                        Chart[2].ScaleVisible = false;
                        Chart[3].ScaleVisible = false;
                        break;
                }

                if (0 <= visibleIndex && visibleIndex <= 3)
                {
                    Chart[0].ScaleVisibleXy4 = true;
                    Chart[1].ScaleVisibleXy4 = true;
                    Chart[2].ScaleVisibleXy4 = true;
                    Chart[3].ScaleVisibleXy4 = true;
                }
                else
                {
                    Chart[0].ScaleVisibleXy4 = false;
                    Chart[1].ScaleVisibleXy4 = false;
                    Chart[2].ScaleVisibleXy4 = false;
                    Chart[3].ScaleVisibleXy4 = false;
                }

                UpdateScaleText();

                doChangeScaleVisible = true;
            }
        }
        /// <summary>
        /// Toggles dot or line plotting for the current Mode's setting. Going through
        /// DotLineMonitor or DotLineSaisei also clears that mode's chart data.
        /// </summary>
        public void SwitchDotLine()
        {
            if (DotLine)
            {
                DotLine = false;
                DotLineText = ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
            }
            else
            {
                DotLine = true;
                DotLineText = ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Dot");
            }
        }
        /// <summary>
        /// Toggles the single grid setting, updates its caption and copies the state to every
        /// chart. LoadSettingFile and UICommandSetting call it to apply a grid state.
        /// </summary>
        public void SwitchGridOnOff()
        {
            if (GridOn)
            {
                GridOn = false;
                GridOnOffText = ResourceLoader.GetForViewIndependentUse().GetString("XYGrid_OFF");
            }
            else
            {
                GridOn = true;
                GridOnOffText = ResourceLoader.GetForViewIndependentUse().GetString("XYGrid_ON");
            }

            foreach (XyChart chart in Chart)
            {
                chart.GridOn = GridOn;
            }
        }

        /// <summary>
        /// Pen up and pen down are forwarded to every chart. The int overload passes a mode number,
        /// as RecordPreProc does with 2.
        /// </summary>
        public void AllPenUp()
        {
            foreach (XyChart chart in Chart)
            {
                chart.UpPen();
            }
        }
        public void AllPenDown()
        {
            foreach (XyChart chart in Chart)
            {
                chart.DownPen();
            }
        }
        public void AllPenDown(int mode)
        {
            foreach (XyChart chart in Chart)
            {
                chart.DownPen(mode);
            }
        }
        /// <summary>
        /// Returns a print bitmap of whichever layout is visible, checking the single chart first.
        /// Returns null when neither layout is Visible. The returned render target is not disposed
        /// here, so the caller owns it.
        /// </summary>
        public CanvasRenderTarget MakePrintImage()
        {
            CanvasRenderTarget bitmap = null;
            if (VisibilityXY1 == Visibility.Visible)
            {
                bitmap = MakePrintImageXy1();
            }
            else if (VisibilityXY4 == Visibility.Visible)
            {
                bitmap = MakePrintImageXy4();
            }
            return bitmap;
        }
        /// <summary>
        /// Draws the single chart in landscape on a white W×H target, then rotates it a quarter
        /// turn clockwise into a new H×W target. The temporary target is disposed; the returned one
        /// is not.
        /// </summary>
        public CanvasRenderTarget MakePrintImageXy1()
        {
            Windows.UI.Color[] pixels;
            using (var vcb = new CanvasRenderTarget(Device,
                Constant.XY1PrintImageWidth, Constant.XY1PrintImageHeight, Constant.Dpi))
            {
                using (var ds = vcb.CreateDrawingSession())
                {
                    ds.Clear(Windows.UI.Colors.White);

                    SetPrintFrame(ds, 0, Constant.XY1PrintFrameTopMargin,
                        2002, 1602);

                    if (GridOn)
                    {
                        SetPrintGrid(ds, Constant.XYPrintChartLeftMargin, Constant.XY1PrintChartTopMargin,
                            Constant.XY1PrintChartWidth, Constant.XY1PrintChartHeight,
                            Constant.XYChartHDiv, Constant.XYChartVDiv);
                    }

                    foreach (var chart in Chart)
                    {
                        chart.MakePrintImageXy1(ds);
                    }
                }
                Windows.UI.Color[] pixselsOrigin = vcb.GetPixelColors();
                pixels = new Windows.UI.Color[pixselsOrigin.Length];

                for (int y = 0; y < Constant.XY1PrintImageHeight; y++)
                {
                    for (int x = 0; x < Constant.XY1PrintImageWidth; x++)
                    {
                        // Source pixel (x, y) goes to row x, column H-1-y of the H-wide result.
                        // With H = 3 and W = 4, pixel (1, 0) lands at index 2 + 1 × 3 = 5, which
                        // is row 1, column 2. The top-left source pixel becomes the top-right one,
                        // which is a clockwise quarter turn.
                        pixels[Constant.XY1PrintImageHeight - 1 - y + x * Constant.XY1PrintImageHeight] = pixselsOrigin[x + y * Constant.XY1PrintImageWidth];
                    }
                }
            }
            // Width and height are swapped to match the rotated pixel order.
            var bitmap = new CanvasRenderTarget(Device,
                Constant.XY1PrintImageHeight, Constant.XY1PrintImageWidth, Constant.Dpi);
            bitmap.SetPixelColors(pixels);
            return bitmap;
        }

        /// <summary>
        /// Works like MakePrintImageXy1 but lays out four frames and grids in a 2 × 2 arrangement
        /// with the HSpace and VSpace gaps between cells. Charts 0 to 3 go top-left, top-right,
        /// bottom-left and bottom-right, and the result is rotated the same way.
        /// </summary>
        public CanvasRenderTarget MakePrintImageXy4()
        {
            Windows.UI.Color[] pixels;
            using (var vcb = new CanvasRenderTarget(Device,
                Constant.XY4PrintImageWidth, Constant.XY4PrintImageHeight, Constant.Dpi))
            {
                using (var ds = vcb.CreateDrawingSession())
                {
                    ds.Clear(Windows.UI.Colors.White);

                    SetPrintFrame(ds, 0, Constant.XY4PrintFrameTopMargin,
                        Constant.XY4PrintFrameWidth, Constant.XY4PrintFrameHeight);

                    SetPrintFrame(ds, Constant.XY4PrintFrameWidth + Constant.XY4PrintFrameHSpace, Constant.XY4PrintFrameTopMargin,
                        Constant.XY4PrintFrameWidth, Constant.XY4PrintFrameHeight);

                    SetPrintFrame(ds, 0, Constant.XY4PrintFrameTopMargin + Constant.XY4PrintFrameHeight + Constant.XY4PrintFrameVSpace,
                        Constant.XY4PrintFrameWidth, Constant.XY4PrintFrameHeight);

                    SetPrintFrame(ds, Constant.XY4PrintFrameWidth + Constant.XY4PrintFrameHSpace, Constant.XY4PrintFrameTopMargin + Constant.XY4PrintFrameHeight + Constant.XY4PrintFrameVSpace,
                        Constant.XY4PrintFrameWidth, Constant.XY4PrintFrameHeight);

                    if (GridOn)
                    {
                        // Each XY4 print grid uses 10 × 10 divisions, independent of
                        // Constant.XYChartHDiv and XYChartVDiv.
                        SetPrintGrid(ds, Constant.XYPrintChartLeftMargin, Constant.XY4PrintChartTopMargin,
                            Constant.XY4PrintChartWidth, Constant.XY4PrintChartHeight, 10, 10);

                        SetPrintGrid(ds, Constant.XYPrintChartLeftMargin + Constant.XY4PrintChartWidth + Constant.XY4PrintChartHSpace, Constant.XY4PrintChartTopMargin,
                            Constant.XY4PrintChartWidth, Constant.XY4PrintChartHeight, 10, 10);

                        SetPrintGrid(ds, Constant.XYPrintChartLeftMargin, Constant.XY4PrintChartTopMargin + Constant.XY4PrintChartHeight + Constant.XY4PrintChartVSpace,
                            Constant.XY4PrintChartWidth, Constant.XY4PrintChartHeight, 10, 10);

                        SetPrintGrid(ds, Constant.XYPrintChartLeftMargin + Constant.XY4PrintChartWidth + Constant.XY4PrintChartHSpace, Constant.XY4PrintChartTopMargin + Constant.XY4PrintChartHeight + Constant.XY4PrintChartVSpace,
                            Constant.XY4PrintChartWidth, Constant.XY4PrintChartHeight, 10, 10);
                    }

                    Chart[0].MakePrintImageXy4(ds, Constant.XYPrintChartLeftMargin, Constant.XY4PrintChartTopMargin);
                    Chart[1].MakePrintImageXy4(ds, Constant.XYPrintChartLeftMargin + Constant.XY4PrintChartWidth + Constant.XY4PrintChartHSpace, Constant.XY4PrintChartTopMargin);
                    Chart[2].MakePrintImageXy4(ds, Constant.XYPrintChartLeftMargin, Constant.XY4PrintChartTopMargin + Constant.XY4PrintChartHeight + Constant.XY4PrintChartVSpace);
                    Chart[3].MakePrintImageXy4(ds, Constant.XYPrintChartLeftMargin + Constant.XY4PrintChartWidth + Constant.XY4PrintChartHSpace, Constant.XY4PrintChartTopMargin + Constant.XY4PrintChartHeight + Constant.XY4PrintChartVSpace);
                }

                Windows.UI.Color[] pixselsOrigin = vcb.GetPixelColors();
                pixels = new Windows.UI.Color[pixselsOrigin.Length];

                for (int y = 0; y < Constant.XY4PrintImageHeight; y++)
                {
                    for (int x = 0; x < Constant.XY4PrintImageWidth; x++)
                    {
                        pixels[Constant.XY4PrintImageHeight - 1 - y + x * Constant.XY4PrintImageHeight] = pixselsOrigin[x + y * Constant.XY4PrintImageWidth];
                    }
                }
            }
            var bitmap = new CanvasRenderTarget(Device,
                Constant.XY4PrintImageHeight, Constant.XY4PrintImageWidth, Constant.Dpi);
            bitmap.SetPixelColors(pixels);
            return bitmap;
        }



        /// <summary>
        /// Acts on selection flags set elsewhere. A different file clears the charts and reloads
        /// the Saisei folder, or clears that folder when RA3100ForSaisei has no folder or no
        /// status. A reselected file only clears the charts, and only when a folder is named. Each
        /// flag is reset after use, and both flags can be handled in one call.
        /// </summary>
        public async Task UpdateSaiseiDate()
        {
            if (DifferentFileSelected)
            {
                AllClear();

                if (MainControl.RA3100ForSaisei.RecordDataFolderName != string.Empty
                    && MainControl.RA3100ForSaisei.RA3100Status != null)
                {
                    await UpdateRecordDataForReplay(
                        MainControl.RA3100ForSaisei.RecordDataFolderName,
                        (uint)MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize);
                }
                else
                {
                    await UpdateRecordDataForReplay(string.Empty, 0);
                }

                DifferentFileSelected = false;
            }

            if (SameFileSelected)
            {
                if (MainControl.RA3100ForSaisei.RecordDataFolderName != string.Empty)
                {
                    AllClear();
                }
                SameFileSelected = false;
            }
        }

        /// <summary>
        /// Outlines the span covered by the interval graph on the footer thumbnail. In record mode
        /// the span runs from IntervalGraphStartPos to the current end, or to the end frozen at
        /// pause; in Saisei mode it is the UpdateIntervalGraph range. Positions are divided by 2000
        /// and multiplied by ImageWidth / Scale to get pixels. Nothing is drawn before the
        /// thumbnail image exists, when no chart has an interval graph, or while the end position
        /// is 0.
        /// </summary>
        public void DrawThumbnail(CanvasDrawingSession ds, double width, double height,
            ulong wholeSamplingCount, Windows.UI.Color color, YTThumbnail footerThnumbnail)
        {
            if (footerThnumbnail.ImageDrew == false)
            {
                return;
            }

            // flag2 blocks re-entry while a draw is in progress. It is restored in finally,
            // including after an exception.
            if (flag2)
            {
                try
                {
                    flag2 = false;
                    float scale = (float)(footerThnumbnail.ImageWidth / footerThnumbnail.Scale);
                    int i;
                    // Returns unless at least one chart reports IsIntervaleGraphDraw. The loop
                    // stops at the first chart that does.
                    for (i = 0; i < Chart.Length; i++)
                    {
                        if (Chart[i].IsIntervaleGraphDraw)
                        {
                            break;
                        }
                        else
                        {
                            if (i >= Chart.Length - 1)
                            {
                                return;
                            }
                        }
                    }

                    // Combines the thumbnail centre with the border matrix translation M31 and
                    // scale M11. With M11 = 1, M31 = 0 and CenterPos = 5000, the result is 5000 -
                    // 1000 + 1000 = 5000.
                    var centerPos = footerThnumbnail.CenterPos - ((footerThnumbnail.BorderScaleMatrix.M31 / footerThnumbnail.BorderScaleMatrix.M11) + 1000) + (2000 / (footerThnumbnail.BorderScaleMatrix.M11) / 2);
                    var drawImageSingleLeftPos = 0.0;

                    if (Mode == Constant.RecordMode)
                    {
                        // Example: ImageWidth 200 and Scale 2 give scale 100. With centerPos 5000
                        // and start 3000, the left edge is 100 + (3000 - 5000) / 2000 × 100 = 0.
                        drawImageSingleLeftPos = (footerThnumbnail.ImageWidth / 2f) + ((IntervalGraphStartPos - centerPos) / 2000 * scale);
                    }
                    else if (Mode == Constant.ModeSaisei)
                    {
                        // In Saisei mode the left edge is absolute: start 4000 with scale 100
                        // gives 200.
                        drawImageSingleLeftPos = IntervalGraphStartPosSaisei / 2000 * scale;
                    }
                    if (Mode == Constant.RecordMode && PauseFlag)
                    {
                        if (IntervalGraphEndPosRecordPause == 0)
                        {
                            return;
                        }
                        // The width uses the end frozen when PauseFlag became true. End 7000,
                        // start 3000 and scale 100 give a width of 200.
                        var rectWidth = (float)(scale * ((IntervalGraphEndPosRecordPause - IntervalGraphStartPos) / 2000));
                        // Each span is drawn twice: first a 3-wide black outline, then a 1-wide
                        // outline in the given colour on top. The 0.5 offsets put the strokes on
                        // pixel centres.
                        ds.DrawRectangle((float)(0.5 + drawImageSingleLeftPos), Constant.ThumbnailMarkHeight + (float)0.5, rectWidth, (float)footerThnumbnail.ImageHeight + 1,
                            Windows.UI.Colors.Black, 3);
                        ds.DrawRectangle((float)(0.5 + drawImageSingleLeftPos), Constant.ThumbnailMarkHeight + (float)0.5, rectWidth, (float)footerThnumbnail.ImageHeight + 1,
                            color);
                    }
                    else if (Mode == Constant.RecordMode)
                    {
                        if (IntervalGraphEndPos == 0)
                        {
                            return;
                        }
                        var rectWidth = (float)(scale * ((IntervalGraphEndPos - IntervalGraphStartPos) / 2000));
                        ds.DrawRectangle((float)(0.5 + drawImageSingleLeftPos), Constant.ThumbnailMarkHeight + (float)0.5, rectWidth, (float)footerThnumbnail.ImageHeight + 1,
                            Windows.UI.Colors.Black, 3);
                        ds.DrawRectangle((float)(0.5 + drawImageSingleLeftPos), Constant.ThumbnailMarkHeight + (float)0.5, rectWidth, (float)footerThnumbnail.ImageHeight + 1,
                            color);
                    }
                    else if (Mode == Constant.ModeSaisei)
                    {
                        if (IntervalGraphEndPosSaisei == 0)
                        {
                            return;
                        }
                        var rectWidth = (float)(scale * ((IntervalGraphEndPosSaisei - IntervalGraphStartPosSaisei) / 2000));
                        ds.DrawRectangle((float)(0.5 + drawImageSingleLeftPos), Constant.ThumbnailMarkHeight + (float)0.5, rectWidth, (float)footerThnumbnail.ImageHeight + 1,
                            Windows.UI.Colors.Black, 3);
                        ds.DrawRectangle((float)(0.5 + drawImageSingleLeftPos), Constant.ThumbnailMarkHeight + (float)0.5, rectWidth, (float)footerThnumbnail.ImageHeight + 1,
                            color);
                    }

                    return;
                }
                catch (Exception ex) { flag2 = true; return; }
                finally
                {
                    flag2 = true;
                }
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// True while DrawThumbnail may start a draw.
        /// </summary>
        private bool flag2 = true;
        /// <summary>
        /// The open record file for the current recording, replaced by UpdateRecordDataForRecord.
        /// While it is null, the record-file path does not read.
        /// </summary>
        public RecordData RecordDataFileForRecord { get; set; }
        public CanvasRenderTarget FrameCanvasXy1 { get; set; }
        public CanvasRenderTarget GridCanvasXy1 { get; set; }
        /// <summary>
        /// Always returns the same array object, so callers can change the charts but not replace
        /// the array.
        /// </summary>
        public XyChart[] Chart
        {
            get
            {
                return chart;
            }
        }

        public string ScaleTextX1
        {
            get
            {
                return scaleTextX1;
            }
            set
            {
                SetProperty(ref scaleTextX1, value);
            }
        }
        public string ScaleTextX2
        {
            get
            {
                return scaleTextX2;
            }
            set
            {
                SetProperty(ref scaleTextX2, value);
            }
        }
        public string ScaleTextX3
        {
            get
            {
                return scaleTextX3;
            }
            set
            {
                SetProperty(ref scaleTextX3, value);
            }
        }
        public string ScaleTextX4
        {
            get
            {
                return scaleTextX4;
            }
            set
            {
                SetProperty(ref scaleTextX4, value);
            }
        }
        public string ScaleTextX5
        {
            get
            {
                return scaleTextX5;
            }
            set
            {
                SetProperty(ref scaleTextX5, value);
            }
        }
        public string ScaleTextY1
        {
            get
            {
                return scaleTextY1;
            }
            set
            {
                SetProperty(ref scaleTextY1, value);
            }
        }
        public string ScaleTextY2
        {
            get
            {
                return scaleTextY2;
            }
            set
            {
                SetProperty(ref scaleTextY2, value);
            }
        }
        public string ScaleTextY3
        {
            get
            {
                return scaleTextY3;
            }
            set
            {
                SetProperty(ref scaleTextY3, value);
            }
        }
        public string ScaleTextY4
        {
            get
            {
                return scaleTextY4;
            }
            set
            {
                SetProperty(ref scaleTextY4, value);
            }
        }
        public string ScaleTextY5
        {
            get
            {
                return scaleTextY5;
            }
            set
            {
                SetProperty(ref scaleTextY5, value);
            }
        }
        public string UnitTextX
        {
            get
            {
                return _UnitTextX;
            }
            set
            {
                SetProperty(ref _UnitTextX, value);
            }
        }
        public string UnitTextY
        {
            get
            {
                return _UnitTextY;
            }
            set
            {
                SetProperty(ref _UnitTextY, value);
            }
        }

        /// <summary>
        /// Reads and writes the Monitor or Saisei caption according to Mode. The shared dotLineText
        /// field only carries the change notification.
        /// </summary>
        public string DotLineText
        {
            get
            {
                if (Mode == Constant.ModeSaisei)
                    return dotLineTextSaisei;
                else
                    return dotLineTextMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    dotLineTextSaisei = value;
                }
                else
                {
                    dotLineTextMonitor = value;
                }

                SetProperty(ref dotLineText, value);
            }
        }
        public string DotLineTextMonitor { get { return dotLineTextMonitor; } }
        public string DotLineTextSaisei { get { return dotLineTextSaisei; } }
        /// <summary>
        /// Reads and writes the Monitor or Saisei plotting flag according to Mode. Writing through
        /// the mode-specific property clears that mode's charts when the value changes.
        /// </summary>
        public bool DotLine
        {
            get
            {
                if (Mode == Constant.ModeSaisei)
                    return DotLineSaisei;
                else
                    return DotLineMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    DotLineSaisei = value;
                }
                else
                {
                    DotLineMonitor = value;
                }
                SetProperty(ref dotLine, value);
            }
        }
        /// <summary>
        /// Only a real change stores the value and clears the monitor charts with AllClear(1). This
        /// setter raises no notification itself.
        /// </summary>
        public bool DotLineMonitor
        {
            get
            {
                return dotLineMonitor;
            }
            set
            {
                if (dotLineMonitor != value)
                {
                    dotLineMonitor = value;
                    AllClear(1);
                }
            }
        }
        /// <summary>
        /// Only a real change stores the value and clears the Saisei charts with AllClear(0). No
        /// notification is raised here.
        /// </summary>
        public bool DotLineSaisei
        {
            get
            {
                return dotLineSaisei;
            }
            set
            {
                if (dotLineSaisei != value)
                {
                    dotLineSaisei = value;
                    AllClear(0);
                }
            }
        }
        public string GridOnOffText
        {
            get
            {
                return gridOnOffText;
            }
            set
            {
                SetProperty(ref gridOnOffText, value);
            }
        }
        public bool GridOn
        {
            get
            {
                return gridOn;
            }
            set
            {
                SetProperty(ref gridOn, value);
            }
        }

        public Visibility VisibilityXY1
        {
            get { return _VisibilityXY1; }
            set { SetProperty(ref _VisibilityXY1, value); }
        }

        public Visibility VisibilityXY4
        {
            get { return _VisibilityXY4; }
            set { SetProperty(ref _VisibilityXY4, value); }
        }
        public string UpSmallText
        {
            get { return _UpSmallText; }
            set { SetProperty(ref _UpSmallText, value); }
        }
        public ObservableCollection<string> XyRecordDataFolderPathListInMonitor
        {
            get { return _XyRecordDataFolderPathListInMonitor; }
            set { _XyRecordDataFolderPathListInMonitor = value; }
        }
        public ObservableCollection<string> XyRecordDataFolderPathListInRecordData
        {
            get { return _XyRecordDataFolderPathListInRecordData; }
            set { _XyRecordDataFolderPathListInRecordData = value; }
        }
        public string SelectedXyRecordDataFolderNameInMonitor
        {
            get { return _SelectedXyRecordDataFolderNameInMonitor; }
            set { SetProperty(ref _SelectedXyRecordDataFolderNameInMonitor, value); }
        }
        public string SelectedXyRecordDataFolderNameInRecordData
        {
            get { return _SelectedXyRecordDataFolderNameInRecordData; }
            set { SetProperty(ref _SelectedXyRecordDataFolderNameInRecordData, value); }
        }

        public ObservableCollection<string> RecordDataFolderPathList { get; set; }
        /// <summary>
        /// RecordDataFolderPathRecord holds the folder set by UpdateRecordDataForRecord, and
        /// RecordDataFolderPathSaisei holds the one set by UpdateRecordDataForReplay.
        /// InitializeGBMObject empties both.
        /// </summary>
        public string RecordDataFolderPathRecord { get; set; }
        public string RecordDataFolderPathSaisei { get; set; }

        /// <summary>
        /// Forwards to the Monitor or Saisei flag according to Mode. It always raises MeasureActive
        /// and clears every chart, even when the value is unchanged. The notification also reaches
        /// XY_PropertyChanged, which recomputes enablement.
        /// </summary>
        public bool MeasureActive
        {
            get
            {
                if (Mode == Constant.ModeSaisei)
                    return MeasureActiveSaisei;
                else
                    return MeasureActiveMonitor;
            }
            set
            {
                if (Mode == Constant.ModeSaisei)
                {
                    MeasureActiveSaisei = value;
                }
                else
                {
                    MeasureActiveMonitor = value;
                }
                RaisePropertyChanged("MeasureActive");
                AllClear();
            }
        }

        public ScrollMode ScrollMode
        {
            get { return _ScrollMode; }
            set
            {
                SetProperty(ref _ScrollMode, value);
            }
        }
        /// <summary>
        /// Raises ZmMode on every set, without comparing to the old value.
        /// </summary>
        public ZoomMode ZmMode
        {
            get
            {
                return _ZmMode;
            }
            set
            {
                _ZmMode = value;
                RaisePropertyChanged("ZmMode");
            }
        }
        /// <summary>
        /// UI dispatcher used to run enablement updates, pen-down at record start, and UI command
        /// changes on the UI thread. It must be set before Initialize, which passes it to the
        /// charts.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        public MainControl MainControl { get; set; }

        public CanvasDevice Device { get; set; }

        /// <summary>
        /// Switches which of the paired settings the UI reads, pushes the new mode to every chart
        /// and recomputes enablement. Chart views are refreshed when entering Saisei mode, or when
        /// leaving it for Monitor or Record mode. The notifications at the end make bindings read
        /// DotLine, DotLineText and MeasureActive again for the new mode. All of this runs even
        /// when the same mode is set again.
        /// </summary>
        public int Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                int _beforMode = _Mode;
                _Mode = value;
                UpdateChartMode();
                UpdateFunctionEnabled();
                if (!(_beforMode == Constant.RecordMode && Mode == Constant.ModeMonitor))
                {
                    if (Mode == Constant.ModeSaisei ||
                       (_beforMode == Constant.ModeSaisei && Mode == Constant.ModeMonitor) ||
                       (_beforMode == Constant.ModeSaisei && Mode == Constant.RecordMode))
                        UpdateChView();
                }
                RaisePropertyChanged("Mode");
                RaisePropertyChanged("DotLineText");
                RaisePropertyChanged("DotLine");
                RaisePropertyChanged("MeasureActive");
            }
        }

        /// <summary>
        /// Pushes the record pause state to every chart. Pausing freezes the current end position
        /// for DrawThumbnail. Enablement is recomputed afterwards, but no PauseFlag notification is
        /// raised.
        /// </summary>
        public bool PauseFlag
        {
            get
            {
                return _pauseFlag;
            }
            set
            {
                _pauseFlag = value;
                foreach (XyChart chart in Chart)
                {
                    chart.PauseFlag = value;
                }


                if (value)
                {
                    IntervalGraphEndPosRecordPause = IntervalGraphEndPos;
                }

                UpdateFunctionEnabled();
            }
        }
        /// <summary>
        /// Works like PauseFlag for the Saisei side, without an end-position snapshot.
        /// </summary>
        public bool PauseFlagSaisei
        {
            get
            {
                return _pauseFlagSaisei;
            }
            set
            {
                _pauseFlagSaisei = value;
                foreach (XyChart chart in Chart)
                {
                    chart.PauseFlagSaisei = value;
                }

                UpdateFunctionEnabled();
            }
        }
        public bool Xy4_1ClearEnabled
        {
            get { return _Xy4_1ClearEnabled; }
            set { SetProperty(ref _Xy4_1ClearEnabled, value); }
        }
        public bool Xy4_1PenUpEnabled
        {
            get { return _Xy4_1PenUpEnabled; }
            set { SetProperty(ref _Xy4_1PenUpEnabled, value); }
        }
        public bool Xy4_2ClearEnabled
        {
            get { return _Xy4_2ClearEnabled; }
            set { SetProperty(ref _Xy4_2ClearEnabled, value); }
        }
        public bool Xy4_2PenUpEnabled
        {
            get { return _Xy4_2PenUpEnabled; }
            set { SetProperty(ref _Xy4_2PenUpEnabled, value); }
        }
        public bool Xy4_3ClearEnabled
        {
            get { return _Xy4_3ClearEnabled; }
            set { SetProperty(ref _Xy4_3ClearEnabled, value); }
        }
        public bool Xy4_3PenUpEnabled
        {
            get { return _Xy4_3PenUpEnabled; }
            set { SetProperty(ref _Xy4_3PenUpEnabled, value); }
        }
        public bool Xy4_4ClearEnabled
        {
            get { return _Xy4_4ClearEnabled; }
            set { SetProperty(ref _Xy4_4ClearEnabled, value); }
        }
        public bool Xy4_4PenUpEnabled
        {
            get { return _Xy4_4PenUpEnabled; }
            set { SetProperty(ref _Xy4_4PenUpEnabled, value); }
        }
        public bool AllClearEnabled
        {
            get { return _AllClearEnabled; }
            set { SetProperty(ref _AllClearEnabled, value); }
        }
        public bool AllPenUpEnabled
        {
            get { return _AllPenUpEnabled; }
            set { SetProperty(ref _AllPenUpEnabled, value); }
        }
        public bool AllPenDownEnabled
        {
            get { return _AllPenDownEnabled; }
            set { SetProperty(ref _AllPenDownEnabled, value); }
        }
        public bool DotLineEnabled
        {
            get { return _DotLineEnabled; }
            set { SetProperty(ref _DotLineEnabled, value); }
        }
        public bool ChSettingEnabled
        {
            get { return _ChSettingEnabled; }
            set { SetProperty(ref _ChSettingEnabled, value); }
        }
        public bool IsEnabledUpdateIntervalGraph
        {
            get { return _IsEnabledUpdateIntervalGraph; }
            set { SetProperty(ref _IsEnabledUpdateIntervalGraph, value); }
        }
        public bool IsEnabledMeasureActive
        {
            get { return _IsEnabledMeasureActive; }
            set { SetProperty(ref _IsEnabledMeasureActive, value); }
        }
        /// <summary>
        /// Recomputes every enable flag from GUIDisplayState, Mode, the pause flags and
        /// mainVM.MeasureState. Chart buttons are off while the Record display is shown, and also
        /// while the Monitor display is paused (the Saisei pause in Saisei mode, the record pause
        /// otherwise). Scroll and zoom are on exactly when that pause flag is set. Example: Saisei
        /// mode with PauseFlagSaisei true on the Monitor display turns the buttons off and scroll
        /// and zoom on.
        /// </summary>
        private void UpdateFunctionEnabled()
        {
            var isSaisei = (Mode == Constant.ModeSaisei) ? PauseFlagSaisei : PauseFlag;
            var functionEnabled = GUIDisplayState != GUIDisplayStateEnum.Record && (!(GUIDisplayState == GUIDisplayStateEnum.Monitor && isSaisei));

            Xy4_1ClearEnabled = functionEnabled;
            Xy4_1PenUpEnabled = functionEnabled;
            Xy4_2ClearEnabled = functionEnabled;
            Xy4_2PenUpEnabled = functionEnabled;
            Xy4_3ClearEnabled = functionEnabled;
            Xy4_3PenUpEnabled = functionEnabled;
            Xy4_4ClearEnabled = functionEnabled;
            Xy4_4PenUpEnabled = functionEnabled;
            AllClearEnabled = functionEnabled;
            AllPenUpEnabled = functionEnabled;
            AllPenDownEnabled = functionEnabled;
            DotLineEnabled = functionEnabled;
            ChSettingEnabled = GUIDisplayState != GUIDisplayStateEnum.Record;
            // The interval-graph update button needs Saisei mode, MeasureActive on, the Saisei
            // pause set, and mainVM in the Monitor measure state.
            IsEnabledUpdateIntervalGraph = (Mode == Constant.ModeSaisei && MeasureActive == true && PauseFlagSaisei == true && mainVM.MeasureState == MeasureStateEnum.Monitor);
            IsEnabledMeasureActive = ChSettingEnabled;
            ScrollMode = (isSaisei) ? ScrollMode.Enabled : ScrollMode.Disabled;
            ZmMode = (isSaisei) ? ZoomMode.Enabled : ZoomMode.Disabled;
        }

        /// <summary>
        /// Monitor and Record modes assign channels from the RA3100 slots; every other mode uses
        /// the RA3100ForSaisei slots.
        /// </summary>
        private void UpdateCh()
        {
            Slot[] slot;
            if (Mode == Constant.ModeMonitor ||  Mode == Constant.RecordMode)
            {
                slot = this.MainControl.RA3100.Slot;
            }
            else
            {
                slot = this.MainControl.RA3100ForSaisei.Slot;
            }
            foreach (XyChart chart in Chart)
            {
                chart.UpdateCh(slot);
            }
        }
        private void UpdateChSaisei()
        {
            var slot = this.MainControl.RA3100ForSaisei.Slot;
            foreach (XyChart chart in Chart)
            {
                chart.UpdateChSaisei(slot);
            }
        }

        private void UpdateChartMode()
        {
            foreach (XyChart chart in Chart)
            {
                chart.Mode = Mode;
            }
        }

        /// <summary>
        /// Copies the monitor settings and range to the Saisei fields by writing the fields
        /// directly, so the Saisei setters do not clear the charts. Each chart then copies its own
        /// state for recordFolderPath.
        /// </summary>
        private void CopyFromMonitorToSaisei(string recordFolderPath)
        {
            MeasureActiveSaisei = MeasureActiveMonitor;
            dotLineTextSaisei = DotLineTextMonitor;
            dotLineSaisei = DotLineMonitor;
            IntervalGraphStartPosSaisei = IntervalGraphStartPos;
            IntervalGraphEndPosSaisei = IntervalGraphEndPos;
            foreach (XyChart chart in Chart)
            {
                chart.CopyFromMonitorToSaisei(MainControl, recordFolderPath);
            }
        }

        private void UpdateChView()
        {
            foreach (XyChart chart in Chart)
            {
                chart.UpdateChView();
            }
        }

        /// <summary>
        /// Each chart recomputes its interval-graph draw state for the given mode number.
        /// </summary>
        private void UpdateIsIntervalGraphDraw(int mode)
        {
            for (int c = 0; c < Chart.Length; c++)
            {
                Chart[c].UpdateIsIntervalGraphDraw(mode);
            }
        }

        /// <summary>
        /// Record events are chained through two flags. RecordStadbyEvent sets RecordPreProcEnd
        /// after preparing. The closing and end handlers poll every 100 ms until that flag is set,
        /// do their part, and set RecordCloseEnd. RecordClosedEvent waits for RecordCloseEnd before
        /// setting XYRecordCloedEvent to true on mainVM. This handler leaves RecordPreProcEnd set.
        /// </summary>
        private async void RA3100Status_RecordEndEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.XYRecordCloedEvent = false;
            while (RecordPreProcEnd == false)
            {
                await Task.Delay(100);
            }
            await RecordEndProc(e.RecordFolderPath);
            RecordCloseEnd = true;
        }

        /// <summary>
        /// After waiting, resets RecordPreProcEnd so that the next recording's close waits for that
        /// recording's own standby handling.
        /// </summary>
        private async void RA3100Status_RecordClosingEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.XYRecordCloedEvent = false;
            while(RecordPreProcEnd == false)
            {
                await Task.Delay(100);
            }
            RecordPreProcEnd = false;
            await RecordEndProc(e.RecordFolderPath);
            RecordCloseEnd = true;
         }

        /// <summary>
        /// For a recording closed without data, there is no chart reset; this handler only sets the
        /// completion flag once preparation has finished.
        /// </summary>
        private async void RA3100Status_RecordClosingNotRecordEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.XYRecordCloedEvent = false;
            while (RecordPreProcEnd == false)
            {
                await Task.Delay(100);
            }
            RecordCloseEnd = true;
        }
        /// <summary>
        /// Waits for a closing or end handler to finish, consumes RecordCloseEnd, then signals
        /// mainVM.
        /// </summary>
        private async void RA3100Status_RecordClosedEvent(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            while (RecordCloseEnd == false)
            {
                await Task.Delay(100);
            }
            RecordCloseEnd = false;
            mainVM.XYRecordCloedEvent = true;
        }

        /// <summary>
        /// On standby, prepares the charts and the record file, then lets the closing handlers
        /// continue.
        /// </summary>
        private async void RA3100Status_RecordStadbyEvent(object sender, RA3100Status.RecordStandbyEventArgs e)
        {
            await RecordPreProc(e.RecordFolderPath);
            RecordPreProcEnd = true;
        }

        /// <summary>
        /// Runs pen-down for mode 2 on the UI dispatcher, then clears the record charts, resets
        /// their interval draw state and opens the new record file. Exceptions are swallowed, and
        /// the caller still sets RecordPreProcEnd, so the close handlers are released either way.
        /// </summary>
        private async Task RecordPreProc(string recordFolderPath)
        {
            try
            {
                await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    AllPenDown(2);
                });

                AllClear(2);
                UpdateIsIntervalGraphDraw(2);
                await UpdateRecordDataForRecord(recordFolderPath);
            }
            catch
            {
            }

        }
        /// <summary>
        /// Handshake flags between the record event handlers, polled with Task.Delay(100).
        /// </summary>
        private bool RecordPreProcEnd = false;
        private bool RecordCloseEnd = false;
        /// <summary>
        /// Clears the record-mode chart data and closes the record file by passing an empty folder
        /// path.
        /// </summary>
        private async Task RecordEndProc(string recordFolderPath)
        {
            AllClear(2);
            await UpdateRecordDataForRecord(String.Empty);
        }
        /// <summary>
        /// Schedules UpdateFunctionEnabled on the UI dispatcher for GUIDisplayState and
        /// MeasureActive changes. Other properties are ignored.
        /// </summary>
        private async void XY_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                case "MeasureActive":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () =>
                        {
                            UpdateFunctionEnabled();
                        });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When any chart reports a scale or unit text change, the value is copied from whichever
        /// chart has ScaleVisible set, which need not be the sender; if no chart has it, nothing is
        /// copied. Unit texts are wrapped in brackets, so V becomes [V]. XCh or YCh changes refresh
        /// all labels.
        /// </summary>
        private void Chart_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ScaleTextX1":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextX1 = chart.ScaleTextX1;
                        }
                    }
                    break;
                case "ScaleTextX2":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextX2 = chart.ScaleTextX2;
                        }
                    }
                    break;
                case "ScaleTextX3":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextX3 = chart.ScaleTextX3;
                        }
                    }
                    break;
                case "ScaleTextX4":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextX4 = chart.ScaleTextX4;
                        }
                    }
                    break;
                case "ScaleTextX5":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextX5 = chart.ScaleTextX5;
                        }
                    }
                    break;
                case "ScaleTextY1":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextY1 = chart.ScaleTextY1;
                        }
                    }
                    break;
                case "ScaleTextY2":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextY2 = chart.ScaleTextY2;
                        }
                    }
                    break;
                case "ScaleTextY3":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextY3 = chart.ScaleTextY3;
                        }
                    }
                    break;
                case "ScaleTextY4":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextY4 = chart.ScaleTextY4;
                        }
                    }
                    break;
                case "ScaleTextY5":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.ScaleTextY5 = chart.ScaleTextY5;
                        }
                    }
                    break;
                case "UnitTextX":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.UnitTextX = "[" + chart.UnitTextX + "]";
                        }
                    }
                    break;
                case "UnitTextY":
                    foreach (XyChart chart in chart)
                    {
                        if (chart.ScaleVisible)
                        {
                            this.UnitTextY = "[" + chart.UnitTextY + "]";
                        }
                    }
                    break;
                case "XCh":
                    UpdateScaleText();
                    break;
                case "YCh":
                    UpdateScaleText();
                    break;
            }
        }

        /// <summary>
        /// Keeps the Saisei channel assignments in step with the RA3100ForSaisei slots.
        /// </summary>
        private void RA3100ForSaisei_SlotUpdated(object sender, EventArgs e)
        {
            UpdateChSaisei();
        }

        /// <summary>
        /// Runs on whichever thread raises the main view model's PropertyChanged. Only MeasureState
        /// is handled.
        /// </summary>
        private void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "MeasureState":
                    UpdateFunctionEnabled();
                    break;
            }
        }

        /// <summary>
        /// Applies up to three optional monitor settings on the UI dispatcher: [0] plot style (0
        /// dot, 1 line), [1] grid (0 off, 1 on), and [2] the chart 1 to 4 whose UICommandSetting is
        /// called. Missing, unparsable or out-of-range entries are skipped. Example: {"0","1","2"}
        /// selects dots, turns the grid on if it is off, and calls Chart[1].UICommandSetting(2).
        /// </summary>
        public async Task UICommandSetting(string[] paramArray)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                var dotLineMode = -1;
                var gridMode = -1;
                var viewScaleType = -1;
                if (1 <= paramArray.Length &&
                    Int32.TryParse(paramArray[0], out dotLineMode) && 0 <= dotLineMode && dotLineMode <= 1)
                {
                    if (DotLineMonitor != (dotLineMode == 0))
                    {
                        DotLineMonitor = (dotLineMode == 0);
                        dotLineTextMonitor = DotLineMonitor ?
                            ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Dot") :
                            ResourceLoader.GetForViewIndependentUse().GetString("XYGraphPlot_Line");
                        // Bindings are notified only while the Monitor display is shown. The
                        // DotLineMonitor setter has already cleared the charts.
                        if (GUIDisplayState == GUIDisplayStateEnum.Monitor)
                        {
                            RaisePropertyChanged("DotLine");
                            RaisePropertyChanged("DotLineText");
                        }
                    }
                }
                if (2 <= paramArray.Length &&
                    Int32.TryParse(paramArray[1], out gridMode) && 0 <= gridMode && gridMode <= 1)
                {
                    if (GridOn != (gridMode == 1))
                    {
                        SwitchGridOnOff();
                    }
                }
                // viewScaleType 1 to 4 selects Chart[viewScaleType - 1] and is also passed on to
                // that chart.
                if (3 <= paramArray.Length &&
                    Int32.TryParse(paramArray[2], out viewScaleType) && 1 <= viewScaleType && viewScaleType <= 4)
                {
                    Chart[viewScaleType - 1].UICommandSetting(viewScaleType);
                }
            });
        }

        /// <summary>
        /// Parses chart number, X slot, X channel, Y slot and Y channel. Missing or non-numeric
        /// entries after the first become -1. The chart number is used as an index without a range
        /// check, so this method relies on UICommandChannelSettingCheck having accepted the same
        /// array.
        /// </summary>
        public async Task UICommandChannelSetting(string[] paramArray)
        {
            int xyCh = -1;
            int xSlot = -1;
            int xCh = -1;
            int ySlot = -1;
            int yCh = -1;

            Int32.TryParse(paramArray[0], out xyCh);
            if (2 > paramArray.Length || !Int32.TryParse(paramArray[1], out xSlot))
            {
                xSlot = -1;
            }
            if (3 > paramArray.Length || !Int32.TryParse(paramArray[2], out xCh))
            {
                xCh = -1;
            }
            if (4 > paramArray.Length || !Int32.TryParse(paramArray[3], out ySlot))
            {
                ySlot = -1;
            }
            if (5 > paramArray.Length || !Int32.TryParse(paramArray[4], out yCh))
            {
                yCh = -1;
            }

            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                Chart[xyCh - 1].UICommandChannelSetting(xSlot, xCh, ySlot, yCh);
            });
        }

        /// <summary>
        /// Reports the monitor settings in the encoding UICommandSetting accepts: plot style (0
        /// dot, 1 line), grid (1 on), and the 1-based chart whose monitor scale is visible. The
        /// chart field is blank if none is visible and the highest number if several are. Example:
        /// dots, grid on and chart 2 give "0,1,2". Always answers ACK.
        /// </summary>
        public (UICommandMode uiCommandMode, UICommandErr uiCommandErrr, string returnStr, int errParamNum) UIGetCommandSetting(string[] paramArray)
        {
            var dotLineStr = Convert.ToInt32(!DotLineMonitor);
            var gridOnStr = Convert.ToInt32(GridOn);
            var isVisibleStr = string.Empty;
            if (Chart[0]._ScaleVisibleMonitor) isVisibleStr = "1";
            if (Chart[1]._ScaleVisibleMonitor) isVisibleStr = "2";
            if (Chart[2]._ScaleVisibleMonitor) isVisibleStr = "3";
            if (Chart[3]._ScaleVisibleMonitor) isVisibleStr = "4";

            var returnStr = dotLineStr.ToString() + "," + gridOnStr + "," + isVisibleStr + "";
            return (UICommandMode.ACK, UICommandErr.None, returnStr, -1);
        }

        /// <summary>
        /// Validates UICommandSetting parameters before use; in MFG control mode it answers Busy.
        /// Each parameter is optional: a shorter array or an empty string skips it, while a
        /// non-numeric or out-of-range value returns RangeOver with its 0-based index. Example:
        /// {"1","2"} fails on the grid value with errParamNum 1. The third value must be 1 to 4 and
        /// must also pass that chart's UICommandSettingCheck.
        /// </summary>
        public (bool commandOk, UICommandMode uiCommandMode, UICommandErr uiCommandErr, string returnStr, int errParamNum) UICommandSettingCheck(string[] paramArray)
        {
            if (this.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            int dotLine = -1;
            int grid = -1;
            int viewScale = -1;

            if (paramArray.Length == 0)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }

            if (paramArray[0] == string.Empty)
            {
                dotLine = -1;
            }
            else if (!Int32.TryParse(paramArray[0], out dotLine) || dotLine < 0 || dotLine > 1)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
            }

            if (paramArray.Length <= 1)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            else if (paramArray[1] == string.Empty)
            {
                grid = -1;
            }
            else if (!Int32.TryParse(paramArray[1], out grid) || grid < 0 || grid > 1)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
            }

            if (paramArray.Length <= 2)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            else if (paramArray[2] == string.Empty)
            {
                viewScale = -1;
            }
            else
            {
                if (!Int32.TryParse(paramArray[2], out viewScale) || viewScale < 1 || viewScale > 4)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }
                if (!Chart[viewScale - 1].UICommandSettingCheck(viewScale))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Returns the echoed chart number plus the 1-based X and Y slot numbers, each with its
        /// channel's ChNoForView text; a side with no channel gives empty fields. A missing first
        /// parameter is ParamDefect and one outside 1 to 4 is RangeOver, both at index 0. Example:
        /// chart 2 with X on SlotNo 0 and no Y channel gives "2,1,&lt;X ChNoForView&gt;,,".
        /// </summary>
        public (UICommandMode uiCommandMode, UICommandErr uiCommandErrr, string returnStr, int errParamNum) UIGetCommandChannelSetting(string[] paramArray)
        {
            int xyChStr;
            int apos = 0;
            if (paramArray.Length <= apos || paramArray[apos] == string.Empty)
            {
                return (UICommandMode.NAK, UICommandErr.ParamDefect, "", apos);
            }
            else if (!Int32.TryParse(paramArray[apos], out xyChStr) || xyChStr < 1 || xyChStr > 4)
            {
                return (UICommandMode.NAK, UICommandErr.RangeOver, "", apos);
            }

            var monitorXSlotNo = string.Empty;
            var monitorXChStr = string.Empty;
            var monitorYSlotNo = string.Empty;
            var monitorYChStr = string.Empty;

            if (Chart[xyChStr - 1] != null)
            {
                if (Chart[xyChStr - 1].MonitorXCh != null)
                {
                    monitorXSlotNo = (Chart[xyChStr - 1].MonitorXCh.SlotNo + 1).ToString();
                    monitorXChStr = Chart[xyChStr - 1].MonitorXCh.ChNoForView;
                }
                if (Chart[xyChStr - 1].MonitorYCh != null)
                {
                    monitorYSlotNo = (Chart[xyChStr - 1].MonitorYCh.SlotNo + 1).ToString();
                    monitorYChStr = Chart[xyChStr - 1].MonitorYCh.ChNoForView;
                }
            }

            var returnStr = paramArray[0] + "," + monitorXSlotNo + "," + monitorXChStr + "," + monitorYSlotNo + "," + monitorYChStr;
            return (UICommandMode.ACK, UICommandErr.None, returnStr, -1);
        }

        /// <summary>
        /// Validates UICommandChannelSetting parameters. The chart number 1 to 4 is required; X
        /// slot, X channel, Y slot and Y channel are optional. A slot must be 1 to 9, Inserted or
        /// NewInserted, and XY-chart enabled. A channel may be A to D or 1 to 4 and must not exceed
        /// the channel count of the given slot, or of the chart's current slot when no slot is
        /// given. Errors return RangeOver with the offending index; MFG mode answers Busy.
        /// </summary>
        public (bool commandOk, UICommandMode uiCommandMode, UICommandErr uiCommandErr, string returnStr, int errParamNum) UICommandChannelSettingCheck(string[] paramArray)
        {
            if (this.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            int xyCh = -1;
            int xSlot = -1;
            int xCh = -1;
            int ySlot = -1;
            int yCh = -1;

            if (paramArray.Length == 0 || paramArray[0] == string.Empty)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 0);
            }
            else if (!Int32.TryParse(paramArray[0], out xyCh) || xyCh < 1 || xyCh > 4)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
            }
            if (paramArray.Length <= 1)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            else if (paramArray[1] == string.Empty)
            {
                xSlot = -1;
            }
            else if (!Int32.TryParse(paramArray[1], out xSlot) || xSlot < 1 || xSlot > 9)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
            }
            else if (this.MainControl.RA3100.Slot[xSlot - 1].Status != Slot.SlotStatus.Inserted &&
                     this.MainControl.RA3100.Slot[xSlot - 1].Status != Slot.SlotStatus.NewInserted)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
            }
            else if (this.MainControl.RA3100.Slot[xSlot - 1].Module.XyChartEnabled == false)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
            }

            int selectXSlotNo = -1;
            if (paramArray.Length <= 2 || paramArray[2] == string.Empty)
            {
                xCh = -1;
            }
            else
            {
                // Letters A to D map to 1 to 4; anything else must parse as a number from 1 to 4.
                if (paramArray[2] == "A")
                {
                    xCh = 1;
                }
                else if (paramArray[2] == "B")
                {
                    xCh = 2;
                }
                else if (paramArray[2] == "C")
                {
                    xCh = 3;
                }
                else if (paramArray[2] == "D")
                {
                    xCh = 4;
                }
                else if (!Int32.TryParse(paramArray[2], out xCh) || xCh < 1 || xCh > 4)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }

                // Without a new X slot, the channel is checked against the chart's current X slot,
                // which must itself be 1 to 9.
                if (xSlot == -1)
                {
                    selectXSlotNo = Chart[xyCh - 1].MonitorXSlotNo;
                    if (selectXSlotNo < 1 || selectXSlotNo > 9)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                    }
                }
                else
                {
                    selectXSlotNo = xSlot;
                }

                if (this.MainControl.RA3100.Slot[selectXSlotNo - 1].Module.ChannelNum < xCh)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }
            }

            // A new slot without a channel keeps the current channel, so that channel must exist
            // and its No must be below the new slot's ChannelNum. Example: ChannelNum 4 accepts No
            // 3 and rejects No 4.
            if (xSlot != -1 && xCh == -1 &&
                (Chart[xyCh - 1].MonitorXCh == null || this.MainControl.RA3100.Slot[xSlot - 1].Module.ChannelNum <= Chart[xyCh - 1].MonitorXCh.No))
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
            }

            if (paramArray.Length <= 3)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            else if (paramArray[3] == string.Empty)
            {
                ySlot = -1;
            }
            else if (!Int32.TryParse(paramArray[3], out ySlot) || ySlot < 1 || ySlot > 9)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 3);
            }
            else if (this.MainControl.RA3100.Slot[ySlot - 1].Status != Slot.SlotStatus.Inserted &&
                     this.MainControl.RA3100.Slot[ySlot - 1].Status != Slot.SlotStatus.NewInserted)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 3);
            }
            else if (this.MainControl.RA3100.Slot[ySlot - 1].Module.XyChartEnabled == false)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 3);
            }

            int selectYSlotNo = -1;
            if (paramArray.Length <= 4 || paramArray[4] == string.Empty)
            {
                yCh = -1;
            }
            else
            {
                if (paramArray[4] == "A")
                {
                    yCh = 1;
                }
                else if (paramArray[4] == "B")
                {
                    yCh = 2;
                }
                else if (paramArray[4] == "C")
                {
                    yCh = 3;
                }
                else if (paramArray[4] == "D")
                {
                    yCh = 4;
                }
                else if (!Int32.TryParse(paramArray[4], out yCh) || yCh < 1 || yCh > 4)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 4);
                }

                if (ySlot == -1)
                {
                    selectYSlotNo = Chart[xyCh - 1].MonitorYSlotNo;

                    if (selectYSlotNo < 1 || selectYSlotNo > 9)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 3);
                    }
                }
                else
                {
                    selectYSlotNo = ySlot;
                }

                if (this.MainControl.RA3100.Slot[selectYSlotNo - 1].Module.ChannelNum < yCh)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 4);
                }
            }

            if (ySlot != -1 && yCh == -1 &&
                (Chart[xyCh - 1].MonitorYCh == null || this.MainControl.RA3100.Slot[ySlot - 1].Module.ChannelNum <= Chart[xyCh - 1].MonitorYCh.No))
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 4);
            }

            // X and Y may not end up on the same slot and channel. This is checked only when both
            // sides named a channel, since only then are both select slot numbers set. Example:
            // {"1","2","A","2","1"} puts X and Y on channel 1 of slot 2 and fails at index 4.
            if (xSlot != -1 || xCh != -1)
            {
                if (ySlot != -1 || yCh != -1)
                {
                    if (selectXSlotNo > 0 && selectYSlotNo > 0
                        && selectXSlotNo == selectYSlotNo)
                    {
                        int selectXCh;
                        if (xCh == -1)
                        {
                            selectXCh = Chart[xyCh - 1].MonitorXCh.No;
                        }
                        else
                        {
                            selectXCh = xCh;
                        }

                        int selectYCh;
                        if (yCh == -1)
                        {
                            selectYCh = Chart[xyCh - 1].MonitorYCh.No;
                        }
                        else
                        {
                            selectYCh = yCh;
                        }

                        if (selectXCh == selectYCh)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 4);
                        }
                    }
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Draws a dotted rectangle. The right and bottom edges sit 2 pixels inside maxWidth and
        /// maxHeight so they fall within the area.
        /// </summary>
        private void SetPrintFrame(CanvasDrawingSession ds, int x, int y, int maxWidth, int maxHeight)
        {
            DrawPrintVerticalLine(ds, x, y, y + maxHeight, Windows.UI.Colors.Black);
            DrawPrintVerticalLine(ds, x + maxWidth - 2, y, y + maxHeight, Windows.UI.Colors.Black);
            DrawPrintHorizontalLine(ds, x, x + maxWidth, y, Windows.UI.Colors.Black);
            DrawPrintHorizontalLine(ds, x, x + maxWidth, y + maxHeight - 2, Windows.UI.Colors.Black);
        }

        /// <summary>
        /// Draws dotted interior lines at floor(i × pitch) - 1 from the area's origin. With width
        /// 1000 and 10 × 10 divisions, vertical lines fall at x + 99, x + 199, …, x + 899. It then
        /// draws the area again, filled with RAPrinter's XY grid pattern brush through a temporary
        /// target.
        /// </summary>
        private void SetPrintGrid(CanvasDrawingSession ds, int x, int y, int maxWidth, int maxHeight, int hDiv, int vDiv)
        {
            double vPitch = (double)maxHeight / vDiv;
            double hPitch = (double)maxWidth / hDiv;

            for (int i = 1; i <= vDiv - 1; i++)
            {
                DrawPrintVerticalLine(ds, x + (float)Math.Floor(i * hPitch) - 1, y + 3, y + maxHeight, Windows.UI.Colors.Black);
            }
            for (int i = 1; i <= hDiv - 1; i++)
            {
                DrawPrintHorizontalLine(ds, x + 4, x + maxWidth, y + (float)Math.Floor(i * vPitch) - 1, Windows.UI.Colors.Black);
            }

            using (var vcb = new CanvasRenderTarget(Device, maxWidth, maxHeight, Constant.Dpi))
            {
                using (var vcbds = vcb.CreateDrawingSession())
                {
                    var imgBrush = RAPrinter.CreateGridPatternBrushForXy(Device);
                    vcbds.FillRectangle(0, 0, maxWidth, maxHeight, imgBrush);
                }
                ds.DrawImage(vcb, x, y);
            }
        }

        /// <summary>
        /// Dots are 1×1 rectangles at pixel centres, every 4 pixels from the smaller y up to 2
        /// short of the larger. Example: y0 10 and y1 30 give dots at 10, 14, 18, 22 and 26.
        /// </summary>
        private static void DrawPrintVerticalLine(CanvasDrawingSession ds, float x, float y0, float y1, Windows.UI.Color color)
        {
            for (float yy = Math.Max(y0, y1) - 2, i = Math.Min(y0, y1); i <= yy; i += 4)
            {
                ds.DrawRectangle(x + 0.5f, i + 0.5f, 1, 1, color);
            }
        }

        /// <summary>
        /// Horizontal lines work the same way with a 5-pixel step. Example: x0 0 and x1 20 give
        /// dots at 0, 5, 10 and 15.
        /// </summary>
        private static void DrawPrintHorizontalLine(CanvasDrawingSession ds, float x0, float x1, float y, Windows.UI.Color color)
        {
            for (float xx = Math.Max(x0, x1) - 2, i = Math.Min(x0, x1); i <= xx; i += 5)
            {
                ds.DrawRectangle(i + 0.5f, y + 0.5f, 1, 1, color);
            }
        }

        /// <summary>
        /// Outlines the area with 1-pixel lines at half-pixel offsets, so each stroke covers
        /// exactly one pixel row or column inside the bounds.
        /// </summary>
        private void SetFrameXy4(CanvasDrawingSession ds, int x, int y, int maxWidth, int maxHeight)
        {
            ds.DrawLine(0.5f + x, 0.5f + y, maxWidth - 0.5f + x, 0.5f + y, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(0.5f + x, maxHeight - 0.5f + y, maxWidth - 0.5f + x, maxHeight - 0.5f + y, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(0.5f + x, 0.5f + y, 0.5f + x, maxHeight - 0.5f + y, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(maxWidth - 0.5f + x, 0.5f + y, maxWidth - 0.5f + x, maxHeight - 0.5f + y, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
        }

        /// <summary>
        /// Outlines the W×H chart plus two strips: one XYChartZeroPointWidth wide to its right (H
        /// tall) and one XYChartZeroPointHeight tall below it (W wide). The top line and the line
        /// at y = H span W plus the zero width; the left line and the line at x = W span H plus the
        /// zero height. The far right and bottom edges close only their own strip.
        /// </summary>
        public void SetFrameXy1(CanvasDrawingSession ds, int maxWidth, int maxHeight)
        {
            ds.DrawLine(0.5f, 0.5f, maxWidth + Constant.XYChartZeroPointWidth - 0.5f, 0.5f, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(0.5f, maxHeight - 0.5f, maxWidth + Constant.XYChartZeroPointWidth - 0.5f, maxHeight - 0.5f, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(0.5f, maxHeight + Constant.XYChartZeroPointHeight - 0.5f, maxWidth - 0.5f, maxHeight + Constant.XYChartZeroPointHeight - 0.5f, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(0.5f, 0.5f, 0.5f, maxHeight + Constant.XYChartZeroPointHeight - 0.5f, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(maxWidth - 0.5f, 0.5f, maxWidth - 0.5f, maxHeight + Constant.XYChartZeroPointHeight - 0.5f, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
            ds.DrawLine(maxWidth + Constant.XYChartZeroPointWidth - 0.5f, 0.5f, maxWidth + Constant.XYChartZeroPointWidth - 0.5f, maxHeight - 0.5f, Windows.UI.Color.FromArgb(0xFF, 0x4E, 0xB3, 0xD2), 1);
        }

        /// <summary>
        /// Draws each interior horizontal and vertical division line at floor(i × pitch) + 0.5. The
        /// tenth line in each direction uses color2 instead of color1. Example: height 400 with 20
        /// divisions gives pitch 20, so the tenth line is at y = 200.5.
        /// </summary>
        private void SetGrid(CanvasDrawingSession ds, int x, int y, int maxWidth, int maxHeight, Windows.UI.Color color1, Windows.UI.Color color2)
        {

            var vPitch = (double)maxHeight / Constant.XYChartVDiv;
            var hPitch = (double)maxWidth / Constant.XYChartHDiv;

            for (int i = 1; i <= Constant.XYChartVDiv - 1; i++)
            {
                if (i == 10)
                {
                    ds.DrawLine(0.5f + x, (float)Math.Floor(i * vPitch) + 0.5f + y, maxWidth - 0.5f + x, (float)Math.Floor(i * vPitch) + 0.5f + y, color2, 1);
                }
                else
                {
                    ds.DrawLine(0.5f + x, (float)Math.Floor(i * vPitch) + 0.5f + y, maxWidth - 0.5f + x, (float)Math.Floor(i * vPitch) + 0.5f + y, color1, 1);
                }
            }
            for (int i = 1; i <= Constant.XYChartHDiv - 1; i++)
            {
                if (i == 10)
                {
                    ds.DrawLine((float)Math.Floor(i * hPitch) + 0.5f + x, 0.5f + y, (float)Math.Floor(i * hPitch) + 0.5f + x, maxHeight - 0.5f + y, color2, 1);
                }
                else
                {
                    ds.DrawLine((float)Math.Floor(i * hPitch) + 0.5f + x, 0.5f + y, (float)Math.Floor(i * hPitch) + 0.5f + x, maxHeight - 0.5f + y, color1, 1);
                }
            }
        }

        /// <summary>
        /// Blanks the shared labels (units become "[ ]"), then copies every label from each chart
        /// that has ScaleVisible set. If several are set the last one wins; if none is set the
        /// labels stay blank.
        /// </summary>
        private void UpdateScaleText()
        {
            ScaleTextX1 = string.Empty;
            ScaleTextX2 = string.Empty;
            ScaleTextX3 = string.Empty;
            ScaleTextX4 = string.Empty;
            ScaleTextX5 = string.Empty;
            ScaleTextY1 = string.Empty;
            ScaleTextY2 = string.Empty;
            ScaleTextY3 = string.Empty;
            ScaleTextY4 = string.Empty;
            ScaleTextY5 = string.Empty;
            UnitTextX = "[ ]";
            UnitTextY = "[ ]";

            foreach (XyChart chart in chart)
            {
                if (chart.ScaleVisible)
                {
                    this.ScaleTextX1 = chart.ScaleTextX1;
                    this.ScaleTextX2 = chart.ScaleTextX2;
                    this.ScaleTextX3 = chart.ScaleTextX3;
                    this.ScaleTextX4 = chart.ScaleTextX4;
                    this.ScaleTextX5 = chart.ScaleTextX5;
                    this.ScaleTextY1 = chart.ScaleTextY1;
                    this.ScaleTextY2 = chart.ScaleTextY2;
                    this.ScaleTextY3 = chart.ScaleTextY3;
                    this.ScaleTextY4 = chart.ScaleTextY4;
                    this.ScaleTextY5 = chart.ScaleTextY5;
                    this.UnitTextX = "[" + chart.UnitTextX + "]";
                    this.UnitTextY = "[" + chart.UnitTextY + "]";
                }
            }
        }

        /// <summary>
        /// Mode number 0 reads the sampling period from RA3100ForSaisei, returning 0 when it has no
        /// record parameters. Numbers 1 and 2 read from RA3100, and anything else returns 0.
        /// Callers treat anything under 1,000,000 ns as too fast to plot.
        /// </summary>
        private long GetSamplingTimeNs(int mode)
        {
            long _samplingTimeNs = 0;
            switch (mode)
            {
                case 0:
                    if (this.MainControl.RA3100ForSaisei.RA3100RecordParameter != null)
                    {
                        _samplingTimeNs = this.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetNs();
                    }
                    break;
                case 1:
                case 2:
                    _samplingTimeNs = this.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetNs();
                    break;
                default:
                    break;
            }
            return _samplingTimeNs;
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. doUpdate drops ticks while an update is in
        /// progress, because the timer does not wait for the async body. The lock then serialises
        /// the update with the buffer and file swaps done by InitializeGBMObject and the
        /// UpdateRecordData methods. Exceptions are swallowed, and doUpdate is always restored.
        /// </summary>
        private async void _updateTimerEvent(ThreadPoolTimer timer)
        {
            if (doUpdate)
            {
                try
                {
                    doUpdate = false;
                    using (var lockObj = await XyChart.updateLock.LockAsync())
                    {
                        await Update();
                    }
                }
                catch
                {
                    doUpdate = true;
                }
                finally
                {
                    doUpdate = true;
                }
            }
        }
        /// <summary>
        /// Cleared while a timer update is in progress.
        /// </summary>
        bool doUpdate = true;
    }
}
