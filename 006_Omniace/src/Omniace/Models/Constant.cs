/*
 * Holds the application's fixed values and a few shared, writable settings: colours, brushes and
 * button styles, chart and print layout sizes, folder names, limits, ports and timeouts,
 * module-type codes, and index tables for the GBM structures. Nearly every member is a static
 * field set by an initializer when the class is first used. Many fields are computed from fields
 * declared above them, so the textual order of the declarations is part of their meaning. A few
 * fields stay writable: the channel-list pivot indexes, which start at -1 and are read back
 * through Get_SettingChListPivotIndex; the two data-count limits, which only SetMaxDataCount sets;
 * two column widths; a PDF cap; and the group list. In the GBMStructure tables each index is a
 * running sum, and steps larger than one leave unnamed reserved indices; GetMemoryTriggerChPos
 * computes the positions of per-channel trigger settings inside one of those tables.
 */
using ICSharpCode.SharpZipLib.Zip;
using Windows.UI.Xaml.Media;
using Microsoft.Graphics.Canvas.Geometry;
using Windows.UI;
using Windows.UI.Xaml.Media.Imaging;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System;
using System.Collections.Generic;
using Windows.UI.Text;

namespace Omniace.Models
{
    /// <summary>
    /// Static holder with no instance state. The first access to any member runs every field
    /// initializer below, top to bottom, including the resource-string lookups. A failure in any of
    /// them turns into a TypeInitializationException on every later use of the class.
    /// </summary>
    static class Constant
    {
        /// <summary>
        /// The settings-file target that LoadGUISettingDisplayFile reads: the user settings
        /// (monitor) load, which every caller passes as 1.
        /// </summary>
        public const int SystemSettingTarget_1_0 = 1;

        /// <summary>
        /// Maps a module type code and the isSaisei flag to a channel-list pivot index. It returns
        /// the current value of one of the writable SettingChListPivotIndex_RA30_* fields, so the
        /// result changes once other code assigns that field. Until then every such field is -1,
        /// the same result as an unknown code. Example: (3, false) returns
        /// SettingChListPivotIndex_RA30_103_Monitor, which is -1 until set.
        /// </summary>
        public static int Get_SettingChListPivotIndex(int moduleType, bool isSaisei)
        {
            // Accepted codes are 1 to 7, 12, 13, 81, 82, 91 and 92. ModuleType.RA30_108 (8) and
            // RA30_109 (9) are not cases here, so a cast enum value of 8 or 9 falls to the default
            // and gives -1.
            switch (moduleType)
            {
                // Each case returns the Saisei field when isSaisei is true and the Monitor field
                // otherwise; one field never stands in for the other.
                case 1:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_101_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_101_Monitor;
                    }
                case 2:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_102_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_102_Monitor;
                    }
                case 3:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_103_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_103_Monitor;
                    }
                case 4:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_104_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_104_Monitor;
                    }
                case 5:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_105_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_105_Monitor;
                    }
                case 6:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_106_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_106_Monitor;
                    }
                case 7:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_107_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_107_Monitor;
                    }
                // Codes 81 and 82 select the SettingChListPivotIndex_RA30_108_* and RA30_108_2_*
                // pairs. No ModuleType member has either value, so a cast ModuleType never reaches
                // these two cases.
                case 81:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_108_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_108_Monitor;
                    }
                case 82:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_108_2_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_108_2_Monitor;
                    }
                // Likewise, 91 and 92 select the RA30_109 and RA30_109_2 pairs, and no ModuleType
                // member has either value.
                case 91:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_109_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_109_Monitor;
                    }
                case 92:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_109_2_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_109_2_Monitor;
                    }
                case 12:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_112_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_112_Monitor;
                    }
                case 13:
                    if (isSaisei)
                    {
                        return SettingChListPivotIndex_RA30_113_Saisei;
                    }
                    else
                    {
                        return SettingChListPivotIndex_RA30_113_Monitor;
                    }
                // Any other code, including 0 and negative values, returns -1. An unknown module
                // and a known module whose field was never assigned both give -1, so that value
                // alone cannot tell the two apart.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Limit on the record data count. The setter is private, so within this class only
        /// SetMaxDataCount changes it; before that call it reads 0, the uint default.
        /// </summary>
        public static uint MaxRecordDataCount { get; private set; }

        /// <summary>
        /// As with MaxRecordDataCount, this reads 0 until SetMaxDataCount runs.
        /// </summary>
        public static uint MaxCsvDataCount { get; private set; }

        /// <summary>
        /// Stores both limits together with no checks, so 0 or any other value is kept exactly as
        /// passed.
        /// </summary>
        public static void SetMaxDataCount(uint recordDataCount, uint CsvDataCount)
        {
            MaxRecordDataCount = recordDataCount;
            MaxCsvDataCount = CsvDataCount;
        }

        /// <summary>
        /// Opaque colour, alpha 255. BasicBorderColorBrush builds its own brush from the same ARGB
        /// numbers rather than from this field, so changing one leaves the other as it was.
        /// </summary>
        public static readonly Windows.UI.Color BasicBorderColor = Windows.UI.Color.FromArgb(255, 78, 178, 210);

        /// <summary>
        /// Must stay above PopupBasicTitleBtnStyleX. Static initializers run top to bottom and that
        /// style's background setter reads this field, so declaring it below the style would give
        /// the setter null.
        /// </summary>
        public static readonly Windows.UI.Xaml.Media.Brush BasicBorderColorBrush = new Windows.UI.Xaml.Media.SolidColorBrush(Windows.UI.Color.FromArgb(255, 78, 178, 210));

        /// <summary>
        /// The record data list's popup buttons (UctlRecordDataList.xaml): the title row on the border colour and the
        /// choices on the popup's own dark grey, white text, across the popup's width.
        /// </summary>
        public static readonly Windows.UI.Xaml.Style PopupBasicTitleBtnStyleX = new Windows.UI.Xaml.Style(typeof(Windows.UI.Xaml.Controls.Button))
        {
            Setters =
            {
                new Windows.UI.Xaml.Setter(Windows.UI.Xaml.Controls.Control.BackgroundProperty, BasicBorderColorBrush),
                new Windows.UI.Xaml.Setter(Windows.UI.Xaml.Controls.Control.ForegroundProperty, new SolidColorBrush(Colors.White)),
                new Windows.UI.Xaml.Setter(Windows.UI.Xaml.FrameworkElement.HorizontalAlignmentProperty, Windows.UI.Xaml.HorizontalAlignment.Stretch),
            },
        };

        /// <summary>
        /// Same setters as the title style except the background, a dark grey (43,43,43) brush
        /// created here. A single Style instance is shared by every button that uses it.
        /// </summary>
        public static readonly Windows.UI.Xaml.Style PopupBasicBtnStyleX = new Windows.UI.Xaml.Style(typeof(Windows.UI.Xaml.Controls.Button))
        {
            Setters =
            {
                new Windows.UI.Xaml.Setter(Windows.UI.Xaml.Controls.Control.BackgroundProperty, new SolidColorBrush(Color.FromArgb(255, 43, 43, 43))),
                new Windows.UI.Xaml.Setter(Windows.UI.Xaml.Controls.Control.ForegroundProperty, new SolidColorBrush(Colors.White)),
                new Windows.UI.Xaml.Setter(Windows.UI.Xaml.FrameworkElement.HorizontalAlignmentProperty, Windows.UI.Xaml.HorizontalAlignment.Stretch),
            },
        };

        /// <summary>
        /// Paired with RetryInterval: 15 attempts spaced 1000 apart make 15 × 1000 = 15000 in
        /// RetryInterval's unit.
        /// </summary>
        public static readonly int RetryTimes = 15;

        public static readonly int RetryInterval = 1000;

        /// <summary>
        /// Nine slots. GBMStatus has exactly nine entries for each per-slot field: module info,
        /// module status, access status, FPGA update status and execution error bits.
        /// </summary>
        public static readonly int SlotNum = 9;

        public static readonly int MaxChNum = 4;
        public static readonly int SheetCount = 3;

        public static readonly int MemoryRecordBlockNum = 256;

        /// <summary>
        /// The state palettes repeat values. LockedColor, CheckedColor and UnCheckedForegroundColor
        /// are all 153,226,255, and UnLockedColor, DisabledColor and DisabledForegroundColor are
        /// all 52,119,140. They are separate fields, so retuning one state does not change the
        /// others.
        /// </summary>
        public static readonly Windows.UI.Color LockedColor = Windows.UI.Color.FromArgb(255, 153, 226, 255);
        public static readonly Windows.UI.Color UnLockedColor = Windows.UI.Color.FromArgb(255, 52, 119, 140);
        public static readonly Windows.UI.Color CheckedColor = Windows.UI.Color.FromArgb(255, 153, 226, 255);
        public static readonly Windows.UI.Color UnCheckedColor = Windows.UI.Color.FromArgb(255, 78, 179, 209);
        public static readonly Windows.UI.Color DisabledColor = Windows.UI.Color.FromArgb(255, 52, 119, 140);
        public static readonly Windows.UI.Color CheckedBackgroundColor = Windows.UI.Color.FromArgb(255, 78, 179, 210);
        public static readonly Windows.UI.Color UnCheckedBackgroundColor = Windows.UI.Color.FromArgb(255, 8, 30, 39);
        public static readonly Windows.UI.Color DisabledBackgroundColor = Windows.UI.Color.FromArgb(255, 0, 0, 0);
        public static readonly Windows.UI.Color CheckedForegroundColor = Color.FromArgb(255, 0, 0, 0);

        public static readonly Windows.UI.Color UnCheckedForegroundColor = Color.FromArgb(255, 153, 226, 255);

        public static readonly Windows.UI.Color DisabledForegroundColor = Color.FromArgb(255, 52, 119, 140);

        /// <summary>
        /// Takes LockedColor's value during initialization. This works only because LockedColor is
        /// declared earlier; a field declared later would still hold the default colour at this
        /// point.
        /// </summary>
        public static readonly Windows.UI.Color RemainingOKColor = Constant.LockedColor;
        /// <summary>
        /// Each remaining-state pair has a text colour and a darker bar colour: the OK pair is
        /// 153,226,255 over 30,107,137, and the error pair is 248,30,30 over 117,26,25.
        /// </summary>
        public static readonly Windows.UI.Color RemainingOKBarColor = Windows.UI.Color.FromArgb(255, 30, 107, 137);

        public static readonly Windows.UI.Color RemainingErrColor = Windows.UI.Color.FromArgb(255, 248, 30, 30);
        public static readonly Windows.UI.Color RemainingErrBarColor = Windows.UI.Color.FromArgb(255, 117, 26, 25);

        public static readonly double RemainingThreshold = 30;

        public static readonly int MemoryRecordMaxOneSampleSaize = 72;

        public static readonly int MaxOneSampleSize = 146;

        public static readonly int MaxSampleSize = 146;
        /// <summary>
        /// The Y-T plot is 880 by 640 pixels. With YTChartHztDiv and YTChartVtcDiv both 20, one
        /// division is 880 / 20 = 44 px across and 640 / 20 = 32 px down.
        /// </summary>
        public static readonly int YTChartWidth = 880;
        /// <summary>
        /// 880 × 1.5 = 1320.0, and the cast gives 1320. The cast truncates, which matters only for
        /// an odd width: 881 × 1.5 = 1321.5 becomes 1321.
        /// </summary>
        public static readonly int YTChartGridWidth = (int)(YTChartWidth * 1.5);
        public static readonly int YTChartHeight = 640;
        /// <summary>
        /// Other fields derive from this 2000: YTTemptHztPoint is 4000 and PrintYTChartHeight is
        /// 2000 × 8 = 16000. Both follow any change here.
        /// </summary>
        public static readonly int YTChartHztPoint = 2000;
        public static readonly int YTTemptHztPoint = YTChartHztPoint * 2;
        /// <summary>
        /// Set from YTChartHeight (640) rather than written as a separate figure, so it follows any
        /// change to the plot height.
        /// </summary>
        public static readonly int YTTemptVtcPoint = YTChartHeight;
        public static readonly int YTChartHztDiv = 20;
        public static readonly int YTChartVtcDiv = 20;
        /// <summary>
        /// 96 is the standard DPI at which one device-independent pixel equals one physical pixel.
        /// </summary>
        public static readonly int Dpi = 96;
        public static readonly int YTChartLienWidth = 2;

        /// <summary>
        /// The grid colours share RGB 62,99,114 and differ only in alpha. GridLineColor0 is fully
        /// transparent (0), GridLineColor and GridLineColor1 are both 64, and GridLineColor2 is
        /// 128, about half opaque.
        /// </summary>
        public static readonly Windows.UI.Color GridLineColor = Windows.UI.Color.FromArgb(64, 62, 99, 114);
        public static readonly Windows.UI.Color GridLineColor0 = Windows.UI.Color.FromArgb(0, 62, 99, 114);
        public static readonly Windows.UI.Color GridLineColor1 = Windows.UI.Color.FromArgb(64, 62, 99, 114);
        public static readonly Windows.UI.Color GridLineColor2 = Windows.UI.Color.FromArgb(128, 62, 99, 114);
        public static readonly int YTChartWaveNum = 48;
        public static readonly int YTScrollSampleDataNum = 100;
        /// <summary>
        /// ChSettingDigitalDisplayUpdateInterval copies this 250, so the two intervals always hold
        /// the same value.
        /// </summary>
        public static readonly long YTFrameUpdateInterval = 250;
        public static readonly int YTChartLeftMargin = 10;
        /// <summary>
        /// Y-T surface layout (UctlYt.CanvasResources B_CanvasControl_CreateResources), from where ChartYT_Update draws:
        /// the plot sits YTChartLeftMargin in from the left (the vertical-axis strip); the black information
        /// background right of the plot is YTChartLeftMargin + 33 wide (plus GraphScaleWidth when the scale is
        /// shown); the time labels start one 15 px line below the cursor strip and plot, and the lowest, the
        /// two-line date labels (DateTimeToString.Paragraph.two), start 3 px higher and take two lines.
        /// </summary>
        public static readonly int GridVarticalAxisWidth = YTChartLeftMargin;
        /// <summary>
        /// 10 (YTChartLeftMargin) + 33 = 43.
        /// </summary>
        public static readonly int InfomationAreaWidth = YTChartLeftMargin + 33;
        /// <summary>
        /// 15 − 3 + 2 × 15 = 12 + 30 = 42.
        /// </summary>
        public static readonly int YTChartTimeAreaHeight = 15 - 3 + 2 * 15;

        public static readonly int SideMenuWidth = 271;

        public static readonly Windows.UI.Color TriggerDrawColor = Windows.UI.Color.FromArgb(255, 255, 255, 0);

        public static readonly Windows.UI.Color SearchResultDrawColor = Windows.UI.Color.FromArgb(255, 255, 0, 255);

        public static readonly Windows.UI.Color MarkDrawColor = Windows.UI.Color.FromArgb(255, 255, 165, 0);

        /// <summary>
        /// 128 of 255 alpha is about 50% opacity. The three line colours below rebuild each draw
        /// colour's R, G and B with this alpha; for example, TriggerLineColor is (128,255,255,0).
        /// They must stay below their draw colours, or their initializers would read default
        /// components.
        /// </summary>
        public static readonly byte MarkLineOpacity = 128;
        public static readonly Windows.UI.Color TriggerLineColor = Color.FromArgb(MarkLineOpacity, TriggerDrawColor.R, TriggerDrawColor.G, TriggerDrawColor.B);
        public static readonly Windows.UI.Color MarkLineColor = Color.FromArgb(MarkLineOpacity, MarkDrawColor.R, MarkDrawColor.G, MarkDrawColor.B);
        public static readonly Windows.UI.Color SearchResultLineColor = Color.FromArgb(MarkLineOpacity, SearchResultDrawColor.R, SearchResultDrawColor.G, SearchResultDrawColor.B);

        public static readonly float YtDownColorBrightness = 0.5f;
        public static readonly int YTScaleBtnCount = 19;

        public static readonly int ReplayReadCount = 200;

        public static readonly int YTChartCursorHeight = 19;

        /// <summary>
        /// RecordFolder ends with a path separator, while TopFolderPath further down names the same
        /// folder without one. Code that joins names by plain string concatenation has to use the
        /// form that matches.
        /// </summary>
        public static readonly string RecordFolder = @"D:\Record\";

        public static readonly string ScreenshotFolderName = "ScreenShot";
        /// <summary>
        /// These three drive-rooted folders also end with a separator; the C: folders that follow
        /// do not.
        /// </summary>
        public static readonly string EnvFolder = @"D:\Env\";
        public static readonly string CsvFolder = @"D:\CSV\";
        public static readonly string PdfFolder = @"D:\PDF\";
        public static readonly string RAFolder = @"C:\AND\RA";
        public static readonly string TempFolder = @"C:\AND\RA\Temp";
        public static readonly string ParameterFolder = @"C:\AND\RA\Parameter";
        public static readonly string SettingFolder = @"C:\AND\RA\User";
        /// <summary>
        /// Takes the text after the last backslash, so for SettingFolder it yields User. If the
        /// path had no backslash, LastIndexOf would return -1, Substring would start at 0, and the
        /// result would be the whole string.
        /// </summary>
        public static readonly string SettingFolderName = SettingFolder.Substring(SettingFolder.LastIndexOf(@"\") + 1);
        /// <summary>
        /// These export paths are relative, with no drive. The last segments Image, Env, CSV and
        /// PDF repeat ScreenshotExportFolderName, EnvFolderName, CsvFolderName and PdfFolderName as
        /// separate literals, so a rename has to change both places.
        /// </summary>
        public static readonly string ScreenshotExportFolder = @"RA3100\Image";
        public static readonly string PrintExportFolder = @"RA3100\Text";
        public static readonly string EnvExportFolder = @"RA3100\Env";
        public static readonly string CsvExportFolder = @"RA3100\CSV";
        public static readonly string PdfExportFolder = @"RA3100\PDF";

        /// <summary>
        /// The pause-print Y-T image is 2002 × 1728 with a 2002 × 1602 chart. That leaves 1728 −
        /// 1602 = 126 rows of height outside the chart, while the width is used in full.
        /// </summary>
        public static readonly int PrintPauseYTHeight = 1728;
        public static readonly int PrintPauseYTWidth = 2002;
        public static readonly int PrintPauseYTChartHeight = 1602;
        public static readonly int PrintPauseYTChartWidth = 2002;
        public static readonly int PrintFontSize = 19;
        /// <summary>
        /// Read once from the app resources when the class initializes, then fixed for the life of
        /// the process.
        /// </summary>
        public static readonly string PrintFontFamily = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_");
        /// <summary>
        /// 400 is the regular weight on the 100–900 font weight scale.
        /// </summary>
        public static readonly FontWeight PrintFontWeight = new FontWeight()
        {
            Weight = 400
        };
        public static readonly int PrintLineSpacing = 20;

        public static readonly int PrintChMarkWidth = 44;
        /// <summary>
        /// One line spacing (20) tall, and follows PrintLineSpacing if that value changes.
        /// </summary>
        public static readonly int PrintChMarkHight = PrintLineSpacing;
        public static readonly int PrintChMarkRadius = 10;

        public static readonly int PrintChMarkMarginY = 2;
        public static readonly int PrintChMarkMarginX = 2;

        public static readonly int PrintTextLineCount = 86;

        public static readonly int PrinterCmdWaitTime = 100;
        public static readonly int PrinterEndMargin = 30;

        public static readonly int PrintTrgMarkPosAdj = 15;
        public static readonly int PrintTextPosAdj = 5;
        public static readonly int PrintChNamePosAdj = -1;

        public static readonly int PaperLengthPerPulse = 6250;
        /// <summary>
        /// PaperLengthPerPulse * 16777215L is computed in long: 6250 × 16777215 = 104,857,593,750,
        /// which is too large for int. Integer division by 1,000,000 then gives 104857 before the
        /// conversion to double, so the .59375 fraction is dropped.
        /// </summary>
        public static readonly double PaperLenghtFFFF = Constant.PaperLengthPerPulse * 16777215L / 1000000L;
        public static readonly int PrintDataRevWaitTimeout = 1000;

        public static readonly int PrintStartSelectThresholdMin = 10000000;

        public static readonly int PrintAnotaionInterval = 3000;

        public static readonly double RAPrintBufferMargin = 0.8;
        /// <summary>
        /// Poll intervals of RAPrinter.WaitPrinterBufferEmpty. No value is given anywhere: the
        /// printer command wait time and, for the second, the reply timeout are used.
        /// </summary>
        public static readonly double RAPrintCheckPrintInterval = PrinterCmdWaitTime;
        public static readonly double RAPrintCheckPrintInterval2 = PrintDataRevWaitTimeout;

        public static readonly string SdDeviceIdDefault = @"\\?\STORAGE#Volume#_??_USBSTOR#Disk&Ven_Generic&Prod_MassStorageClass&Rev_2907#000000002907&0#{53f56307-b6bf-11d0-94f2-00a0c91efb8b}#{53f5630d-b6bf-11d0-94f2-00a0c91efb8b}";

        /// <summary>
        /// Bounds are held as decimal, so 0.01 is exact, with none of the binary rounding a double
        /// would add.
        /// </summary>
        public static readonly Decimal YTChartViewRangeMax = 1M;
        public static readonly Decimal YTChartViewRangeMin = 0.01M;

        public static readonly long ChSettingDigitalDisplayUpdateInterval = YTFrameUpdateInterval;

        public static readonly Color TrgThresholdActiveColor = Colors.Red;

        public static readonly Color TrgThresholdDeactiveColor = Colors.White;

        /// <summary>
        /// In both pairs a coarse step equals 100 fine steps: 1600 / 16 = 100, and 1000 / 10 = 100
        /// for the _108PulseCntInteg values.
        /// </summary>
        public static readonly int AdCountValueFineAdjustment = 16; // 1/16

        public static readonly int AdCountValueCoarseAdjustment = 1600; // 1/1600

        public static readonly int AdCountValueFineAdjustment_108PulseCntInteg = 10; // 1/10

        public static readonly int AdCountValueCoarseAdjustment_108PulseCntInteg = 1000; // 1/1000

        /// <summary>
        /// Dropping 4 low bits divides by 2^4 = 16, the same divisor as AdCountValueFineAdjustment.
        /// </summary>
        public static readonly int AdCountValueTruncateBit = 4; //1/16

        /// <summary>
        /// "F4" prints four decimals with rounding, so 1.23456 becomes 1.2346. The "F1" formats
        /// below give one decimal, so 12.34 becomes 12.3. All of them use the current culture's
        /// decimal separator.
        /// </summary>
        public static readonly string MeasuredValueDisplayFormat = "F4";
        public static readonly string MeasuredValueSettingFormat = "";
        public static readonly string ViewPositionFormat = "F1";
        public static readonly string ViewRangeFormat = "F1";
        public static readonly string DispAmpFormat = "F1";
        public static readonly string HysteresisFormat = "F1";
        public static readonly string CenterFrequencyFormat = "F1";

        public static readonly int IntMaxValue = int.MaxValue;
        public static readonly uint UIntMaxValue = uint.MaxValue;
        /// <summary>
        /// long.MaxValue (2^63 − 1) stored in a ulong: half the ulong range, not ulong.MaxValue.
        /// </summary>
        public static readonly ulong LongMaxValue = long.MaxValue;
        /// <summary>
        /// The float literal is formatted with ToString and parsed back as a double. The double
        /// therefore holds the decimal digits the float prints, not the float's exact binary value
        /// widened. Both steps use the current culture, so they agree with each other.
        /// </summary>
        public static readonly double FloatMaxValue = double.Parse(7.9228163e+28f.ToString());
        public static readonly double FloatMinValue = double.Parse((-7.9228163e+28f).ToString());
        /// <summary>
        /// ±7.922816 × 10^10, eighteen powers of ten below FloatMaxValue.
        /// </summary>
        public static readonly double GainOffsetMaxValue = double.Parse("7.922816E+10");
        public static readonly double GainOffsetMinValue = double.Parse("-7.922816E+10");

        public static readonly Windows.UI.Color CommonTextColor = Windows.UI.Color.FromArgb(255, 214, 214, 214);
        public static readonly Windows.UI.Color HilightTextColor = Windows.UI.Color.FromArgb(255, 94, 217, 255);
        public static readonly Windows.UI.Color ToggleButtomCheckedTextColor = Windows.UI.Color.FromArgb(255, 0, 0, 0);
        public static readonly SolidColorBrush ErrorColor = new SolidColorBrush(Colors.Red);
        /// <summary>
        /// Alpha 102 of 255 is 40% opaque white. The disabled title and text brushes below use
        /// alpha 170, about two thirds.
        /// </summary>
        public static readonly SolidColorBrush DisableColor = new SolidColorBrush(Windows.UI.Color.FromArgb(102, 255, 255, 255));
        public static readonly SolidColorBrush ActiveTitleTextColor = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
        public static readonly SolidColorBrush DisabledTitleTextColor = new SolidColorBrush(Windows.UI.Color.FromArgb(170, 78, 179, 210));
        public static readonly SolidColorBrush ActiveTextColor = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 255, 255));
        public static readonly SolidColorBrush DisabledTextColor = new SolidColorBrush(Windows.UI.Color.FromArgb(170, 255, 255, 255));
        /// <summary>
        /// Pure green and pure red. SaiseiColorBrush further down paints the same green but is
        /// built separately from its own ARGB numbers.
        /// </summary>
        public static readonly Windows.UI.Color SaiseiColor = Windows.UI.Color.FromArgb(255, 0, 255, 0);
        public static readonly Windows.UI.Color KirokuColor = Windows.UI.Color.FromArgb(255, 255, 0, 0);
        /// <summary>
        /// Win2D stroke join: Bevel cuts corners flat instead of extending them to a point.
        /// </summary>
        public static readonly CanvasLineJoin StrokeLineJoin = CanvasLineJoin.Bevel;

        public static readonly int UnitCustomNum = 11;
        public static readonly int RecordNameMaxLength = 40;
        public static readonly int ChNameMaxLength = 40;
        public static readonly int UnitMaxLength = 10;
        public static readonly int AutoNumberingMax = 10000;
        public static readonly int YtChannelDrawIntervalScale = 5;

        public static readonly SolidColorBrush LogicHiColor = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 224, 16, 146));
        public static readonly SolidColorBrush LogicLowColor = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 11, 244, 0));
        public static readonly SolidColorBrush LogicOffColor = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 255, 255));
        public static readonly SolidColorBrush WarningViewPositionRangeColor = new SolidColorBrush(Colors.Red);
        public static readonly Windows.UI.Color ScaleNormalColor = Colors.White;
        public static readonly Windows.UI.Color ScaleErrColor = Colors.Red;
        /// <summary>
        /// Focus, unfocused and pointer-over borders each come as a Color and a brush, both built
        /// from repeated ARGB numbers rather than from each other. Each pair has to be kept in step
        /// by hand. The unfocused value 78,179,209 is also UnCheckedColor's value.
        /// </summary>
        public static readonly Windows.UI.Color ForcusBorderColor = Windows.UI.Color.FromArgb(255, 255, 153, 0);
        public static readonly SolidColorBrush ForcusBorderColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 153, 0));
        public static readonly Windows.UI.Color UnForcusBorderColor = Windows.UI.Color.FromArgb(255, 78, 179, 209);
        public static readonly SolidColorBrush UnForcusBorderColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 78, 179, 209));
        public static readonly Windows.UI.Color PointerOverBorderColor = Windows.UI.Color.FromArgb(255, 153, 226, 255);
        public static readonly SolidColorBrush PointerOverBorderColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));

        /// <summary>
        /// On screen, XY charts are 302 square in the four-chart layout and 600 square in the
        /// single layout. The single chart's frame is 614, 14 px larger than the chart in each
        /// direction.
        /// </summary>
        public static readonly int XYChartNum = 4;
        public static readonly int XY4ChartHeight = 302;
        public static readonly int XY4ChartWidth = 302;
        public static readonly int XY1ChartHeight = 600;
        public static readonly int XY1ChartWidth = 600;
        public static readonly int XY1ChartFrameHeight = 614;
        public static readonly int XY1ChartFrameWidth = 614;
        /// <summary>
        /// Horizontal ratio 1.25 against vertical 1 gives 1600 × 1.25 = 2000 for the single chart
        /// and 800 × 1.25 = 1000 for each of four. These match the print chart widths below.
        /// </summary>
        public static readonly float XYPrintHRatio = 1.25f;
        public static readonly float XYPrintVRatio = 1f;
        public static readonly int XYPrintChartLeftMargin = 1;
        /// <summary>
        /// Single XY print height: 64 + 1600 + 64 = 1728. The frame top margin is 63 and the
        /// chart's is 64, so the chart sits one pixel inside its frame.
        /// </summary>
        public static readonly int XY1PrintImageHeight = 1728;
        public static readonly int XY1PrintImageWidth = 2064;
        public static readonly int XY1PrintFrameTopMargin = 63;
        public static readonly int XY1PrintChartTopMargin = 64;
        public static readonly int XYPrintFrameRightMargin = 63;
        public static readonly int XYPrintChartRightMargin = 64;
        public static readonly int XY1PrintChartHeight = 1600;
        public static readonly int XY1PrintChartWidth = 2000;
        /// <summary>
        /// Four-chart print heights: 42 + 802 + 40 + 802 + 42 = 1728. Frame widths: 1002 + 50 +
        /// 1002 = 2054. Each chart sits one pixel inside its frame: top margin 43 against 42, and
        /// the second row starts at 43 + 800 + 42 = 885 against 42 + 802 + 40 = 884.
        /// </summary>
        public static readonly int XY4PrintImageHeight = 1728;
        public static readonly int XY4PrintImageWidth = 2054;
        public static readonly int XY4PrintFrameTopMargin = 42;
        public static readonly int XY4PrintChartTopMargin = 43;
        public static readonly int XY4PrintFrameHeight = 802;
        public static readonly int XY4PrintFrameWidth = 1002;
        public static readonly int XY4PrintChartHeight = 800;
        public static readonly int XY4PrintChartWidth = 1000;
        public static readonly int XY4PrintFrameHSpace = 50;
        public static readonly int XY4PrintChartHSpace = 52;
        public static readonly int XY4PrintFrameVSpace = 40;
        public static readonly int XY4PrintChartVSpace = 42;
        public static readonly int XYPrintFontSize = 14;
        public static readonly int XYChartZeroPointWidth = 13;
        public static readonly int XYChartZeroPointHeight = 13;
        public static readonly int XYChartVDiv = 20;
        public static readonly int XYChartHDiv = 20;
        public static readonly float XY4MarkerHeight = 10f;
        public static readonly float XY4MarkerWidth = 10f;
        public static readonly float XY1MarkerHeight = 30f;
        public static readonly float XY1MarkerWidth = 30f;
        public static readonly uint SampleDataSize = 74;
        /// <summary>
        /// Placeholder strings for an unset channel number and name. The FFT fields further down
        /// hold the same strings as separate literals.
        /// </summary>
        public static readonly string XYChNumberTextNotSet = "---";
        public static readonly string XYChNameTextNotSet = "--------";

        /// <summary>
        /// TopFolderPath and MonitorXyFolderPath are complete literals, not joined from
        /// RecordFolderName and XyFolderName. Renaming a folder means changing every string that
        /// contains it.
        /// </summary>
        public static readonly string TopFolderPath = @"D:\Record";
        public static readonly string RecordFolderName = "Record";
        public static readonly string MonitorXyFolderPath = @"D:\Record\XY";
        public static readonly string XyFolderName = "XY";
        /// <summary>
        /// Relative export path whose last segment repeats RecordFolderName.
        /// </summary>
        public static readonly string ExportFolder = @"RA3100\Record";
        public static readonly string RecordHeaderName = "RecordHeader.txt";
        public static readonly string ScreenshotExportFolderName = "Image";
        public static readonly string EnvFolderName = "Env";
        public static readonly string CsvFolderName = "CSV";
        public static readonly string PdfFolderName = "PDF";

        /// <summary>
        /// Zero-based pivot indexes of the four XY settings tabs, in order.
        /// </summary>
        public static readonly int XyChSettingPivotIndex_XY1 = 0;
        public static readonly int XyChSettingPivotIndex_XY2 = 1;
        public static readonly int XyChSettingPivotIndex_XY3 = 2;
        public static readonly int XyChSettingPivotIndex_XY4 = 3;

        /// <summary>
        /// 2000 × 8 = 16000, the same figure as PrintHeaderHeight. Only this field is derived, so
        /// only it follows changes to YTChartHztPoint.
        /// </summary>
        public static readonly int PrintYTChartHeight = YTChartHztPoint * 8;
        public static readonly int PrintYTChartWidth = 1728;
        public static readonly int PrintYTImageWidth = 1720;
        public static readonly int PrintYTBottomMargin = 4;
        public static readonly int PrintHeaderHeight = 16000;
        public static readonly int PrintHeaderWidth = 1600;
        public static readonly int PrintTextHeight = 1200;
        public static readonly int TestPrintHeaderHeight = 20;
        public static readonly int TestPrintWidth = 1728;
        /// <summary>
        /// Like PrintFontFamily, both strings are loaded once when the class initializes and are
        /// not reloaded afterwards.
        /// </summary>
        public static readonly string SheetTitleHeader = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SHEET_");
        public static readonly string PrinterErrorMessage = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("PrinterErrorMessage");
        public static readonly int PrintTextTopMargin = 4;
        public static readonly int PrintTextLeftMargin = 8;
        /// <summary>
        /// Mirrors the left margin (8), so changing PrintTextLeftMargin moves both margins.
        /// </summary>
        public static readonly int PrintTextRightMargin = PrintTextLeftMargin;
        public static readonly int PrintScaleWidth = 20;
        public static readonly int SendImageBufferSize = 8192;
        public static readonly int PrintLineHeight = 20;
        public static readonly int PrintLineBoldValue = 1;
        public static readonly int PrintSpeedAtEnd = 1200;

        /// <summary>
        /// FFT frames are 2 px larger than their charts in each direction: 632 against 630, and 290
        /// against 288. The half charts keep the full width and only the height shrinks.
        /// </summary>
        public static readonly int FftChartFrameHeight = 632;
        public static readonly int FftChartFrameWidth = 632;
        public static readonly int FftChartHeight = 630;
        public static readonly int FftChartWidth = 630;
        public static readonly int FftChartVDiv = 10;
        public static readonly int FftChartHDiv = 10;
        public static readonly int FftHalfChartFrameHeight = 290;
        public static readonly int FftHalfChartFrameWidth = FftChartFrameWidth;
        public static readonly int FftHalfChartHeight = 288;
        public static readonly int FftHalfChartWidth = FftChartWidth;
        public static readonly int FftHalfChartVDiv = 10;
        public static readonly int FftHalfChartHDiv = 10;
        public static readonly int FftCursorHeadAreaHeight = 22;
        public static readonly int FftCursorHeadAreaWidth = FftChartFrameWidth;
        public static readonly float FftPrintHRatio = 1.25f;
        public static readonly float FftPrintVRatio = 1f;
        public static readonly int FftPrintChartLeftMargin = 1;
        /// <summary>
        /// FFT print uses the XY print geometry: 64 + 1600 + 64 = 1728 rows for one chart, and 42 +
        /// 802 + 40 + 802 + 42 = 1728 for two stacked half charts. Each chart sits one pixel inside
        /// its 2002-wide frame, and 1600 × 1.25 gives the 2000 width.
        /// </summary>
        public static readonly int FftPrintImageHeight = 1728;
        public static readonly int FftPrintImageWidth = 2002;
        public static readonly int FftPrintFrameTopMargin = 63;
        public static readonly int FftPrintChartTopMargin = 64;
        public static readonly int FftPrintFrameHeight = 1602;
        public static readonly int FftPrintFrameWidth = 2002;
        public static readonly int FftPrintChartHeight = 1600;
        public static readonly int FftPrintChartWidth = 2000;
        public static readonly int FftPrintHalfFrameTopMargin = 42;
        public static readonly int FftPrintHalfChartTopMargin = 43;
        public static readonly int FftPrintHalfFrameHeight = 802;
        public static readonly int FftPrintHalfFrameWidth = 2002;
        public static readonly int FftPrintHalfChartHeight = 800;
        public static readonly int FftPrintHalfChartWidth = 2000;
        public static readonly int FftPrintHalfFrameVSpace = 40;
        public static readonly int FftPrintHalfChartVSpace = 42;
        public static readonly int FftPrintFontSize = 14;
        public static readonly int FftPrintSupFontSize = 10;
        public static readonly int FftPeakCount = 10;
        public static readonly string FftChNumberTextNotSet = "---";
        public static readonly string FftChNameTextNotSet = "--------";
        public static readonly string FftPeakValueNotSet = "-";
        public static readonly Windows.UI.Color FftCursorAColor = Colors.White;
        public static readonly Windows.UI.Color FftCursorBColor = Colors.White;
        /// <summary>
        /// Reuses the focus border orange (255,153,0); the struct value is copied when the class
        /// initializes.
        /// </summary>
        public static readonly Windows.UI.Color FftCursorHiLightColor = ForcusBorderColor;
        public static readonly int FftCursorHeadWidth = 20;
        public static readonly int FftCursorHeadHeight = 19;
        public static readonly float FftFrequencyRangeCofficient = 2f;
        public static readonly Windows.UI.Color FftPeakCircleColor = Colors.Yellow;
        public static readonly float FftPeakCircleSize = 4f;

        public static readonly int SEARCH_DATA_BUFFER_SIZE = 200000;
        public static readonly int MAX_SEARCH_SIZE = 1000;
        public static readonly int MAX_GRAPH_DIVISION = 18;
        public static readonly int MAX_GRAPH_DATAGRID_ITEM = 8;
        public static readonly int ROW_HEIGHT = 20;
        public static readonly int ROW_HEIGHT_OFFSET = 13;
        public static readonly int ThumbnailWidth = 780;
        public static readonly int ThumbnailHeight = 50;
        public static readonly int ThumbnailPPProcSampleCnt = 2000;
        public static readonly int FeedMaxLineCout = 600;
        public static readonly int DigitalViewMaxItems = 45;
        /// <summary>
        /// 3 × 880 / 20 = 2640 / 20 = 132 px, three horizontal divisions of 44 px. Multiplying
        /// before dividing keeps integer division exact for widths that 20 does not divide evenly.
        /// </summary>
        public static readonly int GraphScaleWidth = 3 * YTChartWidth / YTChartHztDiv;
        public static readonly int SignalNameMaxwidth = 65;
        public static readonly float ThumbnailMarkHeight = 8f;
        /// <summary>
        /// 78,179,210, the same value as CheckedBackgroundColor, held as its own brush instance.
        /// </summary>
        public static readonly SolidColorBrush MoniterColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 78, 179, 210));
        public static readonly SolidColorBrush SaiseiColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 255, 0));
        public static readonly int ThumbnailScale = 100;

        /// <summary>
        /// Not every pivot index has a constant: the Kiroku page defines 0, 1 and 3, the body page
        /// 1 and 2, and the printer page 0 and 4.
        /// </summary>
        public static readonly int SettingKirokuPivotIndex_Kiroku = 0;
        public static readonly int SettingKirokuPivotIndex_ChList = 1;
        public static readonly int SettingKirokuPivotIndex_Printer = 3;
        public static readonly int SettingOthersPivotIndex_None = 0;
        public static readonly int SettingOthersPivotIndex_FileManagement = 1;
        public static readonly int SettingOthersPivotIndex_Maintenance = 2;
        public static readonly int SettingOthersPivotIndex_History = 3;
        public static readonly int SettingOthersPivotIndex_Ver = 4;
        public static readonly int SettingBodyPivotIndex_Connection = 1;
        public static readonly int SettingBodyPivotIndex_Environment = 2;
        /// <summary>
        /// The channel list's fixed pivots are 0 to 2. The per-module fields below have no fixed
        /// index and hold -1 until other code assigns them; Get_SettingChListPivotIndex reads them
        /// at call time.
        /// </summary>
        public static readonly int SettingChListPivotIndex_Common = 0;
        public static readonly int SettingChListPivotIndex_ConvertValue = 1;
        public static readonly int SettingChListPivotIndex_Graph = 2;
        public static int SettingChListPivotIndex_RA30_101_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_101_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_102_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_102_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_103_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_103_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_104_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_104_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_105_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_105_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_106_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_106_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_107_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_107_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_108_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_108_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_108_2_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_108_2_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_109_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_109_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_109_2_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_109_2_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_112_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_112_Saisei = -1;
        public static int SettingChListPivotIndex_RA30_113_Monitor = -1;
        public static int SettingChListPivotIndex_RA30_113_Saisei = -1;
        /// <summary>
        /// Writable column widths of 80 and 90. Because they are non-readonly statics, any
        /// assignment changes the width seen by every later reader.
        /// </summary>
        public static DataGridLength ChListChColWidth = new DataGridLength(80);
        public static DataGridLength ChListModuleNameColWidth = new DataGridLength(90);
        public static readonly SolidColorBrush DataGridDisableCelColor = new SolidColorBrush(Colors.Black);
        public static readonly int SettingPrinterPivotIndex_Printing = 0;
        public static readonly int SettingPrinterPivotIndex_Other = 4;
        public static readonly int SettingDevicePivotIndex_Environment = 0;
        public static readonly int SettingDevicePivotIndex_Communication = 1;
        public static readonly int SettingDevicePivotIndex_Display = 2;
        public static readonly int SettingDevicePivotIndex_Other = 3;
        public static readonly int SettingCommunicationPivotIndex_Connection = 0;
        public static readonly int SettingCommunicationPivotIndex_DataTransfer = 1;

        public static readonly int RA3100CmdPortNumber = 3000;
        public static readonly int ViewerCmdPortNumber = 3004;
        /// <summary>
        /// 60000 is one minute and 600000 ten minutes; TIMEOUT_RA3100_REC_STOP reuses the first.
        /// </summary>
        public static readonly int CmdTimeOut_60s = 60000;
        public static readonly int CmdTimeOut_600s = 600000;
        /// <summary>
        /// Record stop (E11 "3,STOP") is sent with the usual command timeout and retry spacing.
        /// </summary>
        public static readonly int TIMEOUT_RA3100_REC_STOP = CmdTimeOut_60s;
        public static readonly int Interval_RA3100_REC_STOP = RetryInterval;
        public static readonly int ScreenShotHeight = 1480;

        /// <summary>
        /// Each GBM table size is channels × elements; the frame buffer, for example, is 73 × 2000
        /// = 146000 elements.
        /// </summary>
        public static readonly int GBMMemoryFrameBufferiNumberChannels = 73;
        public static readonly int GBMMemoryFrameBufferiNumberChannelElements = 2000;
        /// <summary>
        /// 72 channels of one element each. GBMRecordParameter's highest index,
        /// CustomFunctionWindowRecord, works out to 71, the last of these 72.
        /// </summary>
        public static readonly int GBMbRa3100RecordParameteriNumberChannels = 72;
        public static readonly int GBMbRa3100RecordParameteriNumberChannelElements = 1;
        /// <summary>
        /// Nine channels of 64 elements each; SlotNum is also 9.
        /// </summary>
        public static readonly int GBMbRa3100ModuleParameteriNumberChannels = 9;
        public static readonly int GBMbRa3100ModuleParameteriNumberChannelElements = 64;
        /// <summary>
        /// 225 channels. GBMTriggerParameter's highest index, StopTriggerLogicMode, works out to
        /// 224.
        /// </summary>
        public static readonly int GBMbRa3100TriggerParameteriNumberChannels = 225;
        public static readonly int GBMbRa3100TriggerParameteriNumberChannelElements = 1;
        /// <summary>
        /// 142 channels. GBMStatus's highest index, AutoDeleteActiveStatus, works out to 141.
        /// </summary>
        public static readonly int GBMbRa3100StatusiNumberChannels = 142;
        public static readonly int GBMbRa3100StatusiNumberChannelElements = 1;
        public static readonly int GBMbRa3100MemStatusiNumberChannels = 257;
        public static readonly int GBMbRa3100MemStatusiNumberChannelElements = 5;

        public static readonly uint MaxDataCount_OnePage = 100;
        public static readonly uint MaxScreenshotDataCount = 100;
        /// <summary>
        /// Unlike its neighbours this cap is not readonly, so any code can change it for every
        /// later reader.
        /// </summary>
        public static uint MaxPdfDataCount = 1000;
        public static readonly int ConfigFileMaxCount = 100;

        /// <summary>
        /// Smoothing count runs from 2 to 100 with a coarse step of 10; pulse averages run from 2
        /// to 4096 with a coarse step of 100.
        /// </summary>
        public static readonly int RA30_108NumberOfSmoothingMin = 2;
        public static readonly int RA30_108NumberOfSmoothingMax = 100;
        public static readonly int RA30_108SmoothingCoarseAdjustValue = 10;
        public static readonly int RA30_108NumberOfPulseAveragesMin = 2;
        public static readonly int RA30_108NumberOfPulseAveragesMax = 4096;
        public static readonly int RA30_108PulseAveragesCoarseAdjustValue = 100;

        public static readonly char UnconnectedMark = '□';
        public static readonly char StandbyMark = '■';
        public static readonly char TransferringMark = '●';
        public static readonly char ErrorMark = '!';
        public static readonly int DataTransferInstantaneousInterval = 100;

        public static readonly ulong StatisticalCsvFileSize = 30000;
        public static readonly string ID_Statistical = "_STA";
        public static readonly string ID_FFT = "_FFT";

        public static readonly float PdfDrawScale = 0.8f;
        /// <summary>
        /// 300,000,000 bytes, about 286 MiB (300000000 / 1048576 ≈ 286.1).
        /// </summary>
        public static readonly ulong PdfOutputEnabelRemaining_Byte = 300000000;
        public static readonly string PdfExtension = ".pdf";
        /// <summary>
        /// Concatenated at initialization: "tempPDF" plus ".pdf" gives tempPDF.pdf. This works
        /// because PdfExtension is declared first.
        /// </summary>
        public static readonly string PdfTempFileName = "tempPDF" + PdfExtension;
        public static readonly int PdfPasswordLength = 64;

        /// <summary>
        /// Group choices: 0 shown as --- and then 1 to 9 shown as their digits. Both the property
        /// and the list are writable and shared, so adding or replacing items affects every user of
        /// Constant.GroupItems.
        /// </summary>
        public static List<GroupItem> GroupItems { get; set; } = new List<GroupItem>()
        {
            new GroupItem() { Group = 0, GroupText = "---" },
            new GroupItem() { Group = 1, GroupText = "1" },
            new GroupItem() { Group = 2, GroupText = "2" },
            new GroupItem() { Group = 3, GroupText = "3" },
            new GroupItem() { Group = 4, GroupText = "4" },
            new GroupItem() { Group = 5, GroupText = "5" },
            new GroupItem() { Group = 6, GroupText = "6" },
            new GroupItem() { Group = 7, GroupText = "7" },
            new GroupItem() { Group = 8, GroupText = "8" },
            new GroupItem() { Group = 9, GroupText = "9" },
        };

        public static readonly int GBMCheckInterval = 100;

        /// <summary>
        /// Module type codes as the recorder reports them in the slot module info (low byte) and as
        /// Module.Type holds them. MeasureRA30108 is the RA30-108 in its measure mode, the same module.
        /// </summary>
        public enum ModuleType
        {
            NONE = 0,
            /// <summary>
            /// NONE and None are two names for 0, as RA30_108 and MeasureRA30108 are for 8.
            /// Enum.ToString or GetName on a value with two names may return either one, so compare
            /// values, not names.
            /// </summary>
            None = NONE,
            RA30_101 = 1,
            RA30_102 = 2,
            RA30_103 = 3,
            RA30_104 = 4,
            RA30_105 = 5,
            RA30_106 = 6,
            RA30_107 = 7,
            RA30_108 = 8,
            MeasureRA30108 = RA30_108,
            RA30_109 = 9,
            RA30_112 = 12,
            RA30_113 = 13,
            RA30_201 = 201,
            RA30_240 = 240,
            RA30_241 = 241,
            RA30_242 = 242,
            RA30_243 = 243,
            RA30_244 = 244,
            RA30_246 = 246,
            RA30_248 = 248,
            RA30_250 = 250,
            RA30_256 = 256,
            RA30_302 = 302,
        }

        /// <summary>
        /// Values of the Mode property of the FFT and XY charts and settings: 0 for replay, 1 for
        /// the monitor, 2 for an XY chart drawn as an interval graph.
        /// </summary>
        public static readonly int ModeSaisei = 0;
        /// <summary>
        /// ModeIntervalGraph and RecordMode share the value 2, so a comparison against either one
        /// matches the same Mode value.
        /// </summary>
        public static readonly int ModeMonitor = 1;
        public static readonly int ModeIntervalGraph = 2;
        /// <summary>
        /// Mode 2 of the FFT chart: the analysis runs on the data being recorded.
        /// </summary>
        public static readonly int RecordMode = 2;

        /// <summary>
        /// Remote (S42, S42?) codes of the FFT analysis point count, as FFTSetting.UICommandSetting reads them.
        /// </summary>
        public enum FftSetting1Monitor_Sampling
        {
            /// <summary>
            /// The code is the position in the list, not the point count: code 2 means 5000 points.
            /// </summary>
            Sampling1000 = 0,
            Sampling2000 = 1,
            Sampling5000 = 2,
            Sampling10000 = 3,
        }

        /// <summary>
        /// Remote (S42, S42?) codes of the FFT window function, as FFTSetting.UICommandSetting reads them.
        /// </summary>
        public enum FftSetting1Monitor_Window
        {
            Hanning = 0,
            Hanming = 1,
            Nothing = 2,
        }

        /// <summary>
        /// Column indexes of the record data list's grid (UctlRecordDataList.xaml: check box, data name
        /// (recordDataNameColumn), start time, then the folder path).
        /// </summary>
        public enum SDFileColumns
        {
            /// <summary>
            /// Zero-based, so the folder path is the fourth column.
            /// </summary>
            RecordDataFolderName = 3,
        }

        /// <summary>
        /// Values of the RecordActive field of the printer, SSD and memory record parameters: off,
        /// on, and 2 for the SSD's real-time (window) recording, which for the memory is the
        /// endless recording.
        /// </summary>
        public static class RecordEnableFlag
        {
            /// <summary>
            /// As const fields, these values are copied into each place they are used at compile
            /// time.
            /// </summary>
            public const int Disable = 0;
            public const int Enable = 1;
            public const int RealTimeRecord = 2;
        }

        /// <summary>
        /// Signals drawn from one RA30-105 channel in 8-channel mode: one per bit of its pulse byte.
        /// </summary>
        public static readonly int maxDisplayChCountInOneRafuCh = 8;

        /// <summary>
        /// Holds only the state enum, which is therefore written as GBMKind.GBMSTATE_RECORD_STATE.
        /// </summary>
        public static class GBMKind
        {
            /// <summary>
            /// The recorder state that the UI reports in GBMUIFParameter.RecordStatus. Idle is 0,
            /// the value SaveGUIMonitorFileAsync writes at shutdown.
            /// </summary>
            public enum GBMSTATE_RECORD_STATE
            {
                /// <summary>
                /// Only this member has an explicit value; the rest count up by one: BUSY 1,
                /// CLOSEING 2, RECORDING 3, MEASURING 4. Inserting a member shifts every value
                /// after it.
                /// </summary>
                GBM_STS_IDLE_MEASUREMENT = 0,
                GBM_STS_BUSY_STATUS,
                GBM_STS_CLOSEING_STATUS,
                GBM_STS_RECORDING_STATUS,
                GBM_STS_MEASURING_STATUS,
            }
        }

        /// <summary>
        /// Index tables for the GBM structures. Each index is the previous one plus a step, usually
        /// 1; a larger step leaves unnamed reserved indices. Static initializers run in textual
        /// order, so each field must come after the field it adds to. The fields are writable, but
        /// assigning one later does not move the fields computed from it.
        /// </summary>
        public static class GBMStructure
        {
            /// <summary>
            /// Status table: nine module-info entries (0–8) and nine module-status entries (9–17),
            /// then recording, storage, user and per-slot fields up to index 141.
            /// </summary>
            public static class GBMStatus
            {
                public static int Slot1ModuleInfo = 0;
                public static int Slot2ModuleInfo = Slot1ModuleInfo + 1;
                public static int Slot3ModuleInfo = Slot2ModuleInfo + 1;
                public static int Slot4ModuleInfo = Slot3ModuleInfo + 1;
                public static int Slot5ModuleInfo = Slot4ModuleInfo + 1;
                public static int Slot6ModuleInfo = Slot5ModuleInfo + 1;
                public static int Slot7ModuleInfo = Slot6ModuleInfo + 1;
                public static int Slot8ModuleInfo = Slot7ModuleInfo + 1;
                public static int Slot9ModuleInfo = Slot8ModuleInfo + 1;
                public static int Slot1ModuleStatus = Slot9ModuleInfo + 1;
                public static int Slot2ModuleStatus = Slot1ModuleStatus + 1;
                public static int Slot3ModuleStatus = Slot2ModuleStatus + 1;
                public static int Slot4ModuleStatus = Slot3ModuleStatus + 1;
                public static int Slot5ModuleStatus = Slot4ModuleStatus + 1;
                public static int Slot6ModuleStatus = Slot5ModuleStatus + 1;
                public static int Slot7ModuleStatus = Slot6ModuleStatus + 1;
                public static int Slot8ModuleStatus = Slot7ModuleStatus + 1;
                public static int Slot9ModuleStatus = Slot8ModuleStatus + 1;
                /// <summary>
                /// The +4 skips indices 18–20, so RecordStatus is 21; the two 32-bit halves of the
                /// folder name follow at 22 and 23.
                /// </summary>
                public static int RecordStatus = Slot9ModuleStatus + 4;
                public static int RecordFolderNameUpper32bit = RecordStatus + 1;
                public static int RecordFolderNameLower32bit = RecordFolderNameUpper32bit + 1;
                /// <summary>
                /// The +4 leaves 24–26 unnamed, so this is 27. The printer block runs to
                /// PrinterRecordWritePoint at 32 and the SSD block to 38.
                /// </summary>
                public static int PrinterRecordFileSize = RecordFolderNameLower32bit + 4;
                public static int PrinterRecordWriteSizeH = PrinterRecordFileSize + 1;
                public static int PrinterRecordWriteSizeL = PrinterRecordWriteSizeH + 1;
                public static int PrinterRecordFileNum = PrinterRecordWriteSizeL + 1;
                public static int PrinterRecordRoundNum = PrinterRecordFileNum + 1;
                public static int PrinterRecordWritePoint = PrinterRecordRoundNum + 1;
                public static int SSDRecordFileSize = PrinterRecordWritePoint + 1;
                public static int SSDRecordWriteSizeH = SSDRecordFileSize + 1;
                public static int SSDRecordWriteSizeL = SSDRecordWriteSizeH + 1;
                public static int SSDRecordFileNum = SSDRecordWriteSizeL + 1;
                public static int SSDRecordRoundNum = SSDRecordFileNum + 1;
                public static int SSDRecordWitePoint = SSDRecordRoundNum + 1;
                /// <summary>
                /// 39–41 are unnamed. The SSD size, remaining and margin pairs take 42 to 47, each
                /// stored as high half then low half.
                /// </summary>
                public static int SSDSizeH = SSDRecordWitePoint + 4;
                public static int SSDSizeL = SSDSizeH + 1;
                public static int SSDRemainingH = SSDSizeL + 1;
                public static int SSDRemainingL = SSDRemainingH + 1;
                public static int MarginSSDSizeH = SSDRemainingL + 1;
                public static int MarginSSDSizeL = MarginSSDSizeH + 1;
                /// <summary>
                /// 48–50 are unnamed, so this is 51. Ten user IP/ID pairs then run from 52 to 71,
                /// with user n's IP address at 50 + 2n.
                /// </summary>
                public static int EthUserMasterPersonalValue = MarginSSDSizeL + 4;
                public static int EthUser1IPAddress = EthUserMasterPersonalValue + 1;
                public static int EthUser1UserID = EthUser1IPAddress + 1;
                public static int EthUser2IPAddress = EthUser1UserID + 1;
                public static int EthUser2UserID = EthUser2IPAddress + 1;
                public static int EthUser3IPAddress = EthUser2UserID + 1;
                public static int EthUser3UserID = EthUser3IPAddress + 1;
                public static int EthUser4IPAddress = EthUser3UserID + 1;
                public static int EthUser4UserID = EthUser4IPAddress + 1;
                public static int EthUser5IPAddress = EthUser4UserID + 1;
                public static int EthUser5UserID = EthUser5IPAddress + 1;
                public static int EthUser6IPAddress = EthUser5UserID + 1;
                public static int EthUser6UserID = EthUser6IPAddress + 1;
                public static int EthUser7IPAddress = EthUser6UserID + 1;
                public static int EthUser7UserID = EthUser7IPAddress + 1;
                public static int EthUser8IPAddress = EthUser7UserID + 1;
                public static int EthUser8UserID = EthUser8IPAddress + 1;
                public static int EthUser9IPAddress = EthUser8UserID + 1;
                public static int EthUser9UserID = EthUser9IPAddress + 1;
                public static int EthUser10IPAddress = EthUser9UserID + 1;
                public static int EthUser10UserID = EthUser10IPAddress + 1;
                /// <summary>
                /// One access-status entry per slot, at 72 to 80.
                /// </summary>
                public static int Slot1ModuleAccessStatus = EthUser10UserID + 1;
                public static int Slot2ModuleAccessStatus = Slot1ModuleAccessStatus + 1;
                public static int Slot3ModuleAccessStatus = Slot2ModuleAccessStatus + 1;
                public static int Slot4ModuleAccessStatus = Slot3ModuleAccessStatus + 1;
                public static int Slot5ModuleAccessStatus = Slot4ModuleAccessStatus + 1;
                public static int Slot6ModuleAccessStatus = Slot5ModuleAccessStatus + 1;
                public static int Slot7ModuleAccessStatus = Slot6ModuleAccessStatus + 1;
                public static int Slot8ModuleAccessStatus = Slot7ModuleAccessStatus + 1;
                public static int Slot9ModuleAccessStatus = Slot8ModuleAccessStatus + 1;
                /// <summary>
                /// Sample-data sizes sit at 81–83. The +2 after the printer size leaves 84 unnamed,
                /// so NumberOfRecordStartDriven is 85.
                /// </summary>
                public static int SSDOneSampleDataSize = Slot9ModuleAccessStatus + 1;
                public static int MemoryOneSampleDataSize = SSDOneSampleDataSize + 1;
                public static int PrinterOneSampleDataSize = MemoryOneSampleDataSize + 1;
                public static int NumberOfRecordStartDriven = PrinterOneSampleDataSize + 2;
                public static int NumberOfRecordStopDriven = NumberOfRecordStartDriven + 1;
                /// <summary>
                /// Each target repeats its monitor fields: memory at 87–91, SSD at 92–96, and
                /// printer at 97–100, where the printer has no frame sample number.
                /// </summary>
                public static int MemoryMonitorGBMType = NumberOfRecordStopDriven + 1;
                public static int MemoryMonitorActiveChType = MemoryMonitorGBMType + 1;
                public static int MemoryMonitorFrameSampleNumber = MemoryMonitorActiveChType + 1;
                public static int MemoryNumberOfStartDriven = MemoryMonitorFrameSampleNumber + 1;
                public static int MemoryNumberOfStopDriven = MemoryNumberOfStartDriven + 1;
                public static int SSDMonitorGBMType = MemoryNumberOfStopDriven + 1;
                public static int SSDMonitorActiveChType = SSDMonitorGBMType + 1;
                public static int SSDMonitorFrameSampleNumber = SSDMonitorActiveChType + 1;
                public static int SSDNumberOfStartDriven = SSDMonitorFrameSampleNumber + 1;
                public static int SSDNumberOfStopDriven = SSDNumberOfStartDriven + 1;
                public static int PrinterMonitorGBMType = SSDNumberOfStopDriven + 1;
                public static int PrinterMonitorActiveChType = PrinterMonitorGBMType + 1;
                public static int PrinterNumberOfStartDriven = PrinterMonitorActiveChType + 1;
                public static int PrinterNumberOfStopDriven = PrinterNumberOfStartDriven + 1;
                public static int PrinterRecordFileTotalNum = PrinterNumberOfStopDriven + 1;
                public static int SSDRecordFileTotalNum = PrinterRecordFileTotalNum + 1;
                /// <summary>
                /// FPGA update status for the baseboard at 103 and for slots 1–9 at 104–112.
                /// </summary>
                public static int BaseboardFPGAUpdateStatus = SSDRecordFileTotalNum + 1;
                public static int Slot1ModuleFPGAUpdateStatus = BaseboardFPGAUpdateStatus + 1;
                public static int Slot2ModuleFPGAUpdateStatus = Slot1ModuleFPGAUpdateStatus + 1;
                public static int Slot3ModuleFPGAUpdateStatus = Slot2ModuleFPGAUpdateStatus + 1;
                public static int Slot4ModuleFPGAUpdateStatus = Slot3ModuleFPGAUpdateStatus + 1;
                public static int Slot5ModuleFPGAUpdateStatus = Slot4ModuleFPGAUpdateStatus + 1;
                public static int Slot6ModuleFPGAUpdateStatus = Slot5ModuleFPGAUpdateStatus + 1;
                public static int Slot7ModuleFPGAUpdateStatus = Slot6ModuleFPGAUpdateStatus + 1;
                public static int Slot8ModuleFPGAUpdateStatus = Slot7ModuleFPGAUpdateStatus + 1;
                public static int Slot9ModuleFPGAUpdateStatus = Slot8ModuleFPGAUpdateStatus + 1;
                public static int FileControlStatus = Slot9ModuleFPGAUpdateStatus + 1;
                public static int DiagnosisStatus = FileControlStatus + 1;
                public static int SSDDiagnosisResult = DiagnosisStatus + 1;
                public static int MainFPGAVer = SSDDiagnosisResult + 1;
                public static int MainFPGASupportStatus = MainFPGAVer + 1;
                public static int SettingRecoveryStatus = MainFPGASupportStatus + 1;
                public static int SystemVer = SettingRecoveryStatus + 1;
                public static int RecordStartErrorStatus = SystemVer + 1;
                /// <summary>
                /// Each 64-bit time is stored as two entries, upper half first, combining as (upper
                /// &lt;&lt; 32) | lower: the start time stamp at 121–122 and the schedule at
                /// 123–124.
                /// </summary>
                public static int RecordStartTimeStampUpper32bit = RecordStartErrorStatus + 1;
                public static int RecordStartTimeStampLower32bit = RecordStartTimeStampUpper32bit + 1;
                public static int RecordStartTimeScheduleUpper32bit = RecordStartTimeStampLower32bit + 1;
                public static int RecordStartTimeScheduleLower32bit = RecordStartTimeScheduleUpper32bit + 1;
                public static int RecordEndNumber = RecordStartTimeScheduleLower32bit + 1;
                public static int UIFUnconnectedMode = RecordEndNumber + 1;
                public static int PrinterRecordSampleCountH = UIFUnconnectedMode + 1;
                public static int PrinterRecordSampleCountL = PrinterRecordSampleCountH + 1;
                public static int ControlModeStatus = PrinterRecordSampleCountL + 1;
                public static int ModuleExeResultType = ControlModeStatus + 1;
                /// <summary>
                /// Per-slot execution error bits at 131–139.
                /// </summary>
                public static int Slot1ModuleExeErrCHBit = ModuleExeResultType + 1;
                public static int Slot2ModuleExeErrCHBit = Slot1ModuleExeErrCHBit + 1;
                public static int Slot3ModuleExeErrCHBit = Slot2ModuleExeErrCHBit + 1;
                public static int Slot4ModuleExeErrCHBit = Slot3ModuleExeErrCHBit + 1;
                public static int Slot5ModuleExeErrCHBit = Slot4ModuleExeErrCHBit + 1;
                public static int Slot6ModuleExeErrCHBit = Slot5ModuleExeErrCHBit + 1;
                public static int Slot7ModuleExeErrCHBit = Slot6ModuleExeErrCHBit + 1;
                public static int Slot8ModuleExeErrCHBit = Slot7ModuleExeErrCHBit + 1;
                public static int Slot9ModuleExeErrCHBit = Slot8ModuleExeErrCHBit + 1;
                public static int RecordFolderCount = Slot9ModuleExeErrCHBit + 1;
                /// <summary>
                /// Last status index, 141.
                /// </summary>
                public static int AutoDeleteActiveStatus = RecordFolderCount + 1;
            }

            /// <summary>
            /// Record parameter table, indices 0 to 71, with unnamed indices wherever a step is
            /// larger than 1.
            /// </summary>
            public static class GBMRecordParameter
            {
                public static int RecordTimes = 0;
                public static int MaximumRecordMode = RecordTimes + 1;
                public static int RecordTermH = MaximumRecordMode + 1;
                public static int RecordTermL = RecordTermH + 1;
                public static int RecordSampleCount = RecordTermL + 1;
                public static int IntervalTerm = RecordSampleCount + 1;
                /// <summary>
                /// IntervalTerm + 2 leaves 6 unnamed, so PrinterRecordActive is 7. Its own + 2
                /// leaves 8 unnamed, so the printer sampling time is 9.
                /// </summary>
                public static int PrinterRecordActive = IntervalTerm + 2;
                public static int PrinterRecordSamplingTime = PrinterRecordActive + 2;
                public static int PrinterRecordUserSamplingTimeH = PrinterRecordSamplingTime + 1;
                public static int PrinterRecordUserSamplingTimeL = PrinterRecordUserSamplingTimeH + 1;
                public static int SSDRecordActive = PrinterRecordUserSamplingTimeL + 1;
                public static int SSDRecordSamplingTime = SSDRecordActive + 1;
                public static int SSDRecordUserSamplingTimeH = SSDRecordSamplingTime + 1;
                public static int SSDRecordUserSamplingTimeL = SSDRecordUserSamplingTimeH + 1;
                /// <summary>
                /// Two +3 steps: DataType is 18 (16–17 unnamed) and MemRecordActive is 21 (19–20
                /// unnamed).
                /// </summary>
                public static int DataType = SSDRecordUserSamplingTimeL + 3;
                public static int MemRecordActive = DataType + 3;
                public static int MemRecordSamplingTime = MemRecordActive + 1;
                public static int MemRecordUserSamplingTimeH = MemRecordSamplingTime + 1;
                public static int MemRecordUserSamplingTimeL = MemRecordUserSamplingTimeH + 1;
                /// <summary>
                /// MemRecordBlockNum is 25. The +2 leaves 26 unnamed, and the sampling size's low
                /// half sits at 27; only the low half has a name.
                /// </summary>
                public static int MemRecordBlockNum = MemRecordUserSamplingTimeL + 1;
                public static int MemRecordSamplingSizeL = MemRecordBlockNum + 2;
                public static int PreTriggerPosition = MemRecordSamplingSizeL + 1;
                public static int MemRecordSSDSave = PreTriggerPosition + 1;
                /// <summary>
                /// MemRecordSSDSave is 29, and the +13 leaves 30–41 unnamed, so the start timer
                /// halves sit at 42 and 43.
                /// </summary>
                public static int RecordStartTimerUpper32bit = MemRecordSSDSave + 13;
                public static int RecordStartTimerLower32bit = RecordStartTimerUpper32bit + 1;
                /// <summary>
                /// This is 45 (44 unnamed). The next +4 and +8 steps leave 46–48 and 50–56 unnamed,
                /// placing the trigger sync entry at 49 and RecordPreset at 57.
                /// </summary>
                public static int StartUpRecordingActive = RecordStartTimerLower32bit + 2;
                public static int MemMonitorTriggerSyncctive = StartUpRecordingActive + 4;
                public static int RecordPreset = MemMonitorTriggerSyncctive + 8;
                public static int PrinterPrintActive = RecordPreset + 1;
                public static int PrinterSheetNumber = PrinterPrintActive + 1;
                public static int ControlMode = PrinterSheetNumber + 1;
                public static int PrinterRecordAnySpeedValue = ControlMode + 1;
                public static int PrinterRecordAnySpeedUnit = PrinterRecordAnySpeedValue + 1;
                public static int MemRecordCSVOutput = PrinterRecordAnySpeedUnit + 1;
                public static int MemRecordCSVOutputRange = MemRecordCSVOutput + 1;
                public static int PrinterRecordAnySpeedActive = MemRecordCSVOutputRange + 1;
                public static int CustomFunctionStartTrig = PrinterRecordAnySpeedActive + 1;
                public static int CustomFunctionStopTrig = CustomFunctionStartTrig + 1;
                public static int CustomFunctionRepeatRecord = CustomFunctionStopTrig + 1;
                public static int CustomFunctionInterval = CustomFunctionRepeatRecord + 1;
                public static int CustomFunctionStartTime = CustomFunctionInterval + 1;
                /// <summary>
                /// Last index, 71. The fields from PrinterPrintActive at 58 to here run without
                /// gaps.
                /// </summary>
                public static int CustomFunctionWindowRecord = CustomFunctionStartTime + 1;
            }

            /// <summary>
            /// Event table, 0 to 55: key and external-input entries at 0–14, instantaneous-data
            /// control at 15–18, then a 36-entry InstantaneousData block at 19–54.
            /// </summary>
            public static class GBMEvent
            {
                public static int PowerKey = 0;
                public static int StartKey = PowerKey + 1;
                public static int StopKey = StartKey + 1;
                public static int TriggerKey = StopKey + 1;
                public static int PrintKey = TriggerKey + 1;
                public static int MenuKey = PrintKey + 1;
                public static int LockTouchpanel = MenuKey + 1;
                public static int LockPanelKey = LockTouchpanel + 1;
                public static int JogdialSwitch = LockPanelKey + 1;
                public static int JogdialRotation = JogdialSwitch + 1;
                public static int ExtStartStop = JogdialRotation + 1;
                public static int ExtFeed = ExtStartStop + 1;
                public static int ExtPrint = ExtFeed + 1;
                public static int FANStop = ExtPrint + 1;
                public static int OverRange = FANStop + 1;
                public static int InstantaneousDataCount = OverRange + 1;
                public static int InstantaneousDataType = InstantaneousDataCount + 1;
                public static int InstantaneousDataActive1 = InstantaneousDataType + 1;
                public static int InstantaneousDataActive2 = InstantaneousDataActive1 + 1;
                public static int InstantaneousData = InstantaneousDataActive2 + 1;
                /// <summary>
                /// The +36 reserves InstantaneousData's block, so this is 55.
                /// </summary>
                public static int StatusInstantaneousData = InstantaneousData + 36;
            }

            /// <summary>
            /// TriggerPoint is 1 and TotalSampleNum is 2. The +2 leaves 3 unnamed, so
            /// TriggerPointFromRecordStart is 4.
            /// </summary>
            public static class GBMMemStatus
            {
                public static int Status = 0;
                public static int TriggerPoint = Status + 1;
                public static int TotalSampleNum = TriggerPoint + 1;
                public static int TriggerPointFromRecordStart = TotalSampleNum + 2;
            }

            /// <summary>
            /// Trigger table: start-trigger fields at 0–13 and memory trigger at 14–15. Indices
            /// 16–213 hold 18 per-channel blocks of 11 entries, located by GetMemoryTriggerChPos.
            /// Stop-trigger fields take 214–224.
            /// </summary>
            public static class GBMTriggerParameter
            {
                public static int TriggerSwitchMode = 0;
                public static int TriggerOutputMode = TriggerSwitchMode + 1;
                public static int StratTriggerExternalTrig = TriggerOutputMode + 1;
                public static int StratTriggerAnalogSlot = StratTriggerExternalTrig + 1;
                public static int StratTriggerFilterTime = StratTriggerAnalogSlot + 1;
                public static int StratTriggerActive = StratTriggerFilterTime + 1;
                public static int StratTriggerAnalogChannel = StratTriggerActive + 1;
                public static int StratTriggerAnalogUpperThreshold = StratTriggerAnalogChannel + 1;
                public static int StratTriggerAnalogLowerThreshold = StratTriggerAnalogUpperThreshold + 1;
                public static int StratTriggerAnalogType = StratTriggerAnalogLowerThreshold + 1;
                public static int StratTriggerLogicChannel = StratTriggerAnalogType + 1;
                public static int StratTriggerLogicBitActive = StratTriggerLogicChannel + 1;
                public static int StratTriggerLogicPattern = StratTriggerLogicBitActive + 1;
                public static int StratTriggerLogicMode = StratTriggerLogicPattern + 1;
                public static int MemoryTriggerExternalTrig = StratTriggerLogicMode + 1;
                public static int MemoryTriggerMode = MemoryTriggerExternalTrig + 1;
                /// <summary>
                /// A fixed literal, not chained. It equals 16 + 18 × 11, the first index after
                /// channel 17's block. Adding a member to MemoryTriggerParamEnum widens every
                /// block, which would push channel 17's block into 214 and beyond.
                /// </summary>
                public static int StopTriggerAnalogSlot = 214;
                public static int StopTriggerFilterTime = StopTriggerAnalogSlot + 1;
                public static int StopTriggerActive = StopTriggerFilterTime + 1;
                public static int StopTriggerAnalogChannel = StopTriggerActive + 1;
                public static int StopTriggerAnalogUpperThreshold = StopTriggerAnalogChannel + 1;
                public static int StopTriggerAnalogLowerThreshold = StopTriggerAnalogUpperThreshold + 1;
                public static int StopTriggerAnalogType = StopTriggerAnalogLowerThreshold + 1;
                public static int StopTriggerLogicChannel = StopTriggerAnalogType + 1;
                public static int StopTriggerLogicBitActive = StopTriggerLogicChannel + 1;
                public static int StopTriggerLogicPattern = StopTriggerLogicBitActive + 1;
                public static int StopTriggerLogicMode = StopTriggerLogicPattern + 1;

                /// <summary>
                /// Index of one setting for one memory-trigger channel: ch × 11 + param + 16, where
                /// 11 is the enum's name count and 16 is MemoryTriggerMode + 1. For ch 0 and
                /// MemoryTriggerChAnalogSlot it gives 16; for ch 2 and MemoryTriggerChLogicMode it
                /// gives 2 × 11 + 10 + 16 = 48. ch is not checked, so a negative or oversized value
                /// yields an index outside the per-channel area.
                /// </summary>
                public static int GetMemoryTriggerChPos(int ch, MemoryTriggerParamEnum param)
                {
                    // The stride is taken from the enum's name count on each call, so it always
                    // follows the enum; with the names 0 to 10 it is 11.
                    int paramCount = System.Enum.GetNames(typeof(MemoryTriggerParamEnum)).Length;
                    return ch * paramCount + (int)param + MemoryTriggerMode + 1;
                }

                /// <summary>
                /// Offsets within one channel's block. The values must run from 0 to count − 1 with
                /// no gaps and no aliases, or the stride above stops matching them.
                /// </summary>
                public enum MemoryTriggerParamEnum
                {
                    MemoryTriggerChAnalogSlot = 0,
                    MemoryTriggerChFilterTime = 1,
                    MemoryTriggerChActive = 2,
                    MemoryTriggerChAnalogChannel = 3,
                    MemoryTriggerChAnalogUpperThreshold = 4,
                    MemoryTriggerChAnalogLowerThreshold = 5,
                    MemoryTriggerChAnalogType = 6,
                    MemoryTriggerChLogicChannel = 7,
                    MemoryTriggerChLogicBitActive = 8,
                    MemoryTriggerChLogicPattern = 9,
                    MemoryTriggerChLogicMode = 10,
                }
            }

            /// <summary>
            /// OS information table. Each entry reserves 64 indices, so entry k starts at 64k:
            /// OSReStartStatus at 0 up to SerialNumber at 22 × 64 = 1408.
            /// </summary>
            public static class GBMOSInfo
            {
                public static int OSReStartStatus = 0;
                public static int OSEdition = OSReStartStatus + 64;
                public static int OSVer = OSEdition + 64;
                public static int OSBuild = OSVer + 64;
                public static int ComputerName = OSBuild + 64;
                public static int TimeZone = ComputerName + 64;
                public static int DaylightSavingTime = TimeZone + 64;
                public static int Language = DaylightSavingTime + 64;
                public static int Brightness = Language + 64;
                public static int TurnOffDisplay = Brightness + 64;
                public static int IPAddressDHCP = TurnOffDisplay + 64;
                public static int IPAddress = IPAddressDHCP + 64;
                public static int SubNetMask = IPAddress + 64;
                public static int DefaultGateway = SubNetMask + 64;
                public static int DNSDHCP = DefaultGateway + 64;
                public static int PrferredDNSAddr = DNSDHCP + 64;
                public static int AlternateDNSAddr = PrferredDNSAddr + 64;
                public static int COMNumber = AlternateDNSAddr + 64;
                public static int OSDiskHealth = COMNumber + 64;
                public static int OSDiskWearout = OSDiskHealth + 64;
                public static int DataDiskHealth = OSDiskWearout + 64;
                public static int DataDiskWearout = DataDiskHealth + 64;
                public static int SerialNumber = DataDiskWearout + 64;
            }

            /// <summary>
            /// System table, from COMOpen at 0 to AutoDelete at 10, with no gaps.
            /// </summary>
            public static class GBMSystem
            {
                public static int COMOpen = 0;
                public static int COMBaudRate = COMOpen + 1;
                public static int COMDataLength = COMBaudRate + 1;
                public static int COMParity = COMDataLength + 1;
                public static int COMStop = COMParity + 1;
                public static int COMFlowCtrl = COMStop + 1;
                public static int CommandIFDelimiter = COMFlowCtrl + 1;
                public static int CommandTimeOut = CommandIFDelimiter + 1;
                public static int BuzzerActive = CommandTimeOut + 1;
                public static int TRIGKeyAssignment = BuzzerActive + 1;
                public static int AutoDelete = TRIGKeyAssignment + 1;
            }

            /// <summary>
            /// UI-side parameter table, from 0 to CSVItems at 13, with no gaps. RecordStatus, at 4,
            /// holds a GBMSTATE_RECORD_STATE value.
            /// </summary>
            public static class GBMUIFParameter
            {
                public static int HeadderPrintActive = 0;
                public static int FooterPrintActive = HeadderPrintActive + 1;
                public static int RecordProhibitedActive = FooterPrintActive + 1;
                public static int RecordDataCount = RecordProhibitedActive + 1;
                public static int RecordStatus = RecordDataCount + 1;
                public static int RecordStartTimeStamp = RecordStatus + 1;
                public static int RecordEndTimeStamp = RecordStartTimeStamp + 1;
                public static int PrintLED = RecordEndTimeStamp + 1;
                public static int RecordPostProcessNum = PrintLED + 1;
                public static int BootStatus = RecordPostProcessNum + 1;
                public static int InstantaneousData = BootStatus + 1;
                public static int CSVSize = InstantaneousData + 1;
                public static int CSVProgressStatus = CSVSize + 1;
                public static int CSVItems = CSVProgressStatus + 1;
            }

            /// <summary>
            /// RecordFolderName starts at 260, leaving indices 0–259 for RecordName.
            /// </summary>
            public static class GBMUIFChar
            {
                public static int RecordName = 0;
                public static int RecordFolderName = 260;
            }
        }
    }
}
