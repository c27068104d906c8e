/*
 * Holds the converter's shared settings and lookup tables as static fields of CsvConverter. The
 * mutable settings cover the data sources, the output format and the CSV text style. The fixed
 * tables give, for each RA30 unit type, its ranges, units and setting labels. The tables are
 * parallel arrays: for one unit and measurement kind, the range values, their physical-value twin,
 * the units and the keys all use the same index, so slot i in one describes the same range as slot
 * i in the others. Every field is public static, so all code in the program shares one copy, and a
 * value set for one conversion stays until something overwrites it. Marking an array readonly
 * fixes only the reference, and its elements can still be changed.
 */
using System.Resources;

namespace RA3100FileConverterWPF
{
    partial class CsvConverter
    {
        /// <summary>
        /// Starts at 0. Like every setting in this block, it is shared across the whole process, so
        /// the last value written is the value every later reader sees.
        /// </summary>
        public static int gintMaxSize = 0;

        /// <summary>
        /// Printer, storage and memory each have the same four settings: an enable flag, a start
        /// point, an end point and a thinning value. The flag defaults to false and the three
        /// numbers default to 0. The numbers are long, which holds values beyond int's limit of
        /// 2,147,483,647.
        /// </summary>
        public static bool gbolPrinter = false;

        /// <summary>
        /// Start of the printer span. It defaults to 0, the same as glngPrinterEndPoint below, so
        /// the pair carries no span until code assigns both.
        /// </summary>
        public static long glngPrinterStartPoint = 0;

        public static long glngPrinterEndPoint = 0;

        /// <summary>
        /// Thinning value for the printer source, 0 by default, like the storage and memory
        /// thinning fields.
        /// </summary>
        public static long glngPrinterThinning = 0;

        /// <summary>
        /// Storage settings match the printer block field for field: flag, start, end, thinning.
        /// </summary>
        public static bool gbolStorage = false;

        public static long glngStorageStartPoint = 0;

        public static long glngStorageEndPoint = 0;

        public static long glngStorageThinning = 0;

        /// <summary>
        /// Memory settings start with the same four fields as printer and storage, and add the
        /// block and trigger-point options below.
        /// </summary>
        public static bool gbolMemory = false;

        public static long glngMemoryStartPoint = 0;

        public static long glngMemoryEndPoint = 0;

        public static long glngMemoryThinning = 0;

        /// <summary>
        /// Memory-only block option, off by default. It pairs with gintMemoryOnlyBlockNumber.
        /// </summary>
        public static bool gbolMemoryOnlyBlock = false;

        /// <summary>
        /// Defaults to 1 rather than 0, unlike the other numeric settings here, so a reader that
        /// finds it unset gets block number 1.
        /// </summary>
        public static int gintMemoryOnlyBlockNumber = 1;

        /// <summary>
        /// Flag for the trigger-point criterion, off by default. The criterion value itself is kept
        /// separately in gdbMemoryTriggerPointCriteriaValue.
        /// </summary>
        public static bool gbolMemoryTriggerPointCriteria = false;

        /// <summary>
        /// Criterion value as a double, so fractional values can be stored. It defaults to 1.0, and
        /// changing it does not touch the flag above.
        /// </summary>
        public static double gdbMemoryTriggerPointCriteriaValue = 1.0;

        /// <summary>
        /// Output folder path, empty until set. Nothing in this file checks it, so a reader has to
        /// cope with the empty default.
        /// </summary>
        public static string gstrSaveFolderPath = string.Empty;
        /// <summary>
        /// Integer code for the output file format, starting at 0.
        /// </summary>
        public static int gintOutputFileFormat = 0;

        /// <summary>
        /// Two independent join flags, both false by default. Setting one has no effect on the
        /// other.
        /// </summary>
        public static bool gbolDataJoinPM = false;
        public static bool gbolDataJoinSM = false;
        /// <summary>
        /// Integer trigger-information option, 0 by default.
        /// </summary>
        public static int gintTriggerInfoOpt = 0;
        public static double gdblExtSamplingDelta = 0; // Sampling period for external input signals.
        /// <summary>
        /// Unit text for the period in gdblExtSamplingDelta, empty by default. The number and its
        /// unit are separate fields, so updating one leaves the other unchanged.
        /// </summary>
        public static string gstrExtSamplingUnit = string.Empty;
        /// <summary>
        /// Integer code for the external sampling type, 0 by default.
        /// </summary>
        public static int gintExtSamplingType = 0;
        public static int gintInvalidCharsMode = 0; // 0:Non replace / 1:Replace
        /// <summary>
        /// The codes listed here line up with the first three entries of estrListSeparator: 0 is
        /// ",", 1 is ";" and 2 is " ". That array also holds a tab at index 3.
        /// </summary>
        public static int gintListSeparator = 0; // 0:Comma / 1:Semicolon / 2:Space
        /// <summary>
        /// The codes match estrDecimalSymbol by index: entry 0 is "." and entry 1 is ",".
        /// </summary>
        public static int gintDecimalSymbol = 0; // 0:Period / 1:Comma
        /// <summary>
        /// Header output flag, false by default.
        /// </summary>
        public static bool gbolHeaderOutput = false;


        /// <summary>
        /// Folder and file name strings, both empty until assigned.
        /// </summary>
        public static string strUseFolder = string.Empty;
        public static string strUseFile = string.Empty;

        /// <summary>
        /// The nine characters that Windows does not allow in file names. Each is paired by index
        /// with a full-width look-alike in DEF_INVALID_CHARS_REPLACE_AFTER, so the two arrays must
        /// keep the same length and the same order.
        /// </summary>
        public static readonly char[] DEF_INVALID_CHARS_REPLACE_BEFORE = new char[] { '\"', '<', '>', '|', ':', '*', '?', '\\', '/' };
        /// <summary>
        /// Replacement strings for the characters above, in the same order. For example, index 4
        /// pairs ':' with '：' and index 7 pairs the backslash with the full-width yen sign '￥'.
        /// </summary>
        public static readonly string[] DEF_INVALID_CHARS_REPLACE_AFTER = new string[] { "＂", "＜", "＞", "｜", "：", "＊", "？", "￥", "／" };

        /// <summary>
        /// Unit prefixes used in the RA30_108 unit tables, paired by index with the array below.
        /// 'ms' becomes 's', 'kHz' becomes 'Hz', 'krpm' becomes 'rpm', and the bare 'k' and 'M'
        /// multipliers become empty. 'kHz' and 'krpm' are listed before 'k', so a pass in array
        /// order matches each whole token before a lone 'k' can match inside it.
        /// </summary>
        public static readonly string[] DEF_RA30_108_RANGE_PREFIX_REPLACE_BEFORE = new string[] { "ms", "kHz", "krpm", "k", "M" };
        /// <summary>
        /// The resulting base units match the physical tables. For example, Period index 0 is 1
        /// with unit 'ms' in the raw tables and 0.001 in dblRA30_108PeriodRangePhysicalAry, which
        /// is 1 ms written in seconds.
        /// </summary>
        public static readonly string[] DEF_RA30_108_RANGE_PREFIX_REPLACE_AFTER = new string[] { "s", "Hz", "rpm", "", "" };

        /// <summary>
        /// Unit prefixes used in the RA30_109 unit tables, paired by index with the array below.
        /// 'mm/s' is listed before 'mm', so a pass in array order matches the velocity unit before
        /// the shorter length unit.
        /// </summary>
        public static readonly string[] DEF_RA30_109_RANGE_PREFIX_REPLACE_BEFORE = new string[] { "km/s²", "mm/s", "µm", "mm" };
        /// <summary>
        /// Each result is the base unit used in the 109 physical tables. For example, Disp index 0
        /// is 100 'µm' raw and 0.0001 m physical.
        /// </summary>
        public static readonly string[] DEF_RA30_109_RANGE_PREFIX_REPLACE_AFTER = new string[] { "m/s²", "m/s", "m", "m" };


        
        /// <summary>
        /// Full-scale values for each unit, all starting at 32000. These fields are not readonly,
        /// so any code can change them at run time.
        /// </summary>
        public static double dblRA30_101FullScale = 32000;
        /// <summary>
        /// Units 101, 103, 104, 107 and 109 each carry both a full scale and a separate physical
        /// full scale. Unit 102 carries a single value.
        /// </summary>
        public static double dblRA30_101FullScalePhysical = 32000;
        public static double dblRA30_102FullScale = 32000;
        public static double dblRA30_103FullScale = 32000;
        public static double dblRA30_103FullScalePhysical = 32000;
        public static double dblRA30_104FullScale = 32000;
        public static double dblRA30_104FullScalePhysical = 32000;
        /// <summary>
        /// Unit 106 keeps one full scale for each input type, thermocouple and RTD, instead of a
        /// full-scale and physical pair.
        /// </summary>
        public static double dblRA30_106TcFullScale = 32000;
        public static double dblRA30_106RtdFullScale = 32000;
        public static double dblRA30_107FullScale = 32000;
        public static double dblRA30_107FullScalePhysical = 32000;
        public static double dblRA30_109FullScale = 32000;
        public static double dblRA30_109FullScalePhysical = 32000;
        /// <summary>
        /// Unit 113 has a single full scale and no physical twin, like unit 102.
        /// </summary>
        public static double dblRA30_113FullScale = 32000;

        /// <summary>
        /// Twelve ranges of unit 101, from largest to smallest. The first nine are volts. The last
        /// three (500, 200 and 100) are millivolt figures, as estrRA30_101RangeInfo shows, so the
        /// raw numbers jump back up between index 8 and index 9.
        /// </summary>
        public static double[] dblRA30_101RangeAry = new double[12] { 500, 200, 100, 50, 20, 10, 5, 2, 1, 500, 200, 100 };
        /// <summary>
        /// The same twelve ranges, all in volts. Index 9 reads 500 in the raw table and 0.5 here,
        /// which is 500 mV divided by 1000. Keep each index aligned with dblRA30_101RangeAry and
        /// with both 101 key arrays.
        /// </summary>
        public static double[] dblRA30_101RangePhysicalAry = new double[12] { 500, 200, 100, 50, 20, 10, 5, 2, 1, 0.5, 0.2, 0.1 };
        /// <summary>
        /// Eight ranges for unit 102, from 200 down to 1. The matching labels in
        /// estrRA30_102RangeInfo are all in volts, and there is no physical twin.
        /// </summary>
        public static double[] dblRA30_102RangeAry = new double[8] { 200, 100, 50, 20, 10, 5, 2, 1 };
        /// <summary>
        /// Unit 103 uses the same twelve-slot layout as unit 101: nine volt values, then three
        /// millivolt values at indexes 9 to 11.
        /// </summary>
        public static double[] dblRA30_103RangeAry = new double[12] { 500, 200, 100, 50, 20, 10, 5, 2, 1, 500, 200, 100 };
        /// <summary>
        /// Volt-only twin of the 103 table. Index 11 holds 0.1 where the raw table holds 100 (mV).
        /// </summary>
        public static double[] dblRA30_103RangePhysicalAry = new double[12] { 500, 200, 100, 50, 20, 10, 5, 2, 1, 0.5, 0.2, 0.1 };
        /// <summary>
        /// Twelve strain ranges for unit 104. Indexes 0 to 5 step from 2000 to 80000, and indexes 6
        /// to 11 restart at 500. The physical twin holds the same numbers, and the single unit 'µε'
        /// in strRA30_104UnitAry covers every slot.
        /// </summary>
        public static double[] dblRA30_104RangeAry = new double[12] { 2000, 4000, 8000, 20000, 40000, 80000, 500, 1000, 2000, 5000, 10000, 20000 };
        public static double[] dblRA30_104RangePhysicalAry = new double[12] { 2000, 4000, 8000, 20000, 40000, 80000, 500, 1000, 2000, 5000, 10000, 20000 };
        /// <summary>
        /// Twenty-seven thermocouple ranges: nine types in estrRA30_106TypeTcInfo order, with three
        /// slots each (High, Medium, Low) as the keys show. Type index t and range index r
        /// therefore select slot t*3+r. For example, J (1) Medium (1) gives slot 4, which holds
        /// 400, and its key is RangeTC_J_Medium_Val.
        /// </summary>
        public static double[] dblRA30_106TcRangeAry = new double[27] { 200, 600, 1370, 200, 400, 1100, 200, 600, 1000, 100, 200, 400, 200, 600, 1300, 200, 1000, 1760, 200, 1000, 1700, 600, 1000, 1800, 600, 1200, 2300 };
        /// <summary>
        /// Nine RTD ranges: three types in estrRA30_106TypeRtdInfo order, with three slots each.
        /// For example, Pt1000/0.1mA (2) Low (2) gives slot 8, which holds 850.
        /// </summary>
        public static double[] dblRA30_106RtdRangeAry = new double[9] { 200, 400, 850, 200, 400, 850, 200, 400, 850 };
        /// <summary>
        /// Ten DC ranges for unit 107, while the RMS table has nine. Indexes 0 and 1 both hold
        /// 1000, and from index 1 on, each DC value equals the RMS value one slot earlier. For
        /// example, DC index 3 and RMS index 2 are both 200.
        /// </summary>
        public static double[] dblRA30_107DcRangeAry = new double[10] { 1000, 1000, 500, 200, 100, 50, 20, 10, 5, 2 };
        /// <summary>
        /// Nine RMS ranges for unit 107, indexed to match estrRA30_107RmsRangeKey.
        /// </summary>
        public static double[] dblRA30_107RmsRangeAry = new double[9] { 1000, 500, 200, 100, 50, 20, 10, 5, 2 };
        /// <summary>
        /// The 107 physical twins hold the same numbers as the raw tables. The units in
        /// strRA30_107UnitAry, V and Vrms, have no prefix to scale.
        /// </summary>
        public static double[] dblRA30_107DcRangePhysicalAry = new double[10] { 1000, 1000, 500, 200, 100, 50, 20, 10, 5, 2 };
        public static double[] dblRA30_107RmsRangePhysicalAry = new double[9] { 1000, 500, 200, 100, 50, 20, 10, 5, 2 };
        /// <summary>
        /// Nine voltage ranges for unit 108. Every slot's unit in strRA30_108VoltUnitAry is 'V', so
        /// the physical twin is identical.
        /// </summary>
        public static double[] dblRA30_108VoltRangeAry = new double[9] { 500, 200, 100, 50, 20, 10, 5, 2, 1 };
        /// <summary>
        /// Period ranges: indexes 0 to 8 are milliseconds (1 to 500) and indexes 9 to 15 are
        /// seconds (1 to 100), per strRA30_108PeriodUnitAry. For example, index 8 is 500 ms, which
        /// is 0.5 in the physical table.
        /// </summary>
        public static double[] dblRA30_108PeriodRangeAry = new double[16] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100 };
        /// <summary>
        /// Frequency ranges: indexes 0 to 7 are Hz (2 to 500) and indexes 8 to 15 are kHz (1 to
        /// 200). For example, index 15 is 200 kHz, which appears as 200000 in the physical table.
        /// </summary>
        public static double[] dblRA30_108FreqRangeAry = new double[16] { 2, 5, 10, 20, 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100, 200 };
        /// <summary>
        /// Rotation-speed ranges: indexes 0 to 11 are rpm up to 50000, and indexes 12 to 15 are
        /// krpm (100 to 1000), which become 100000 to 1000000 in the physical table.
        /// </summary>
        public static double[] dblRA30_108RpmRangeAry = new double[16] { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100, 200, 500, 1000 };
        /// <summary>
        /// Pulse-width ranges use the same layout and units as the period table: milliseconds at
        /// indexes 0 to 8 and seconds at indexes 9 to 15.
        /// </summary>
        public static double[] dblRA30_108PulseWidthRangeAry = new double[16] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100 };
        /// <summary>
        /// One duty-cycle range of 100, with unit '%'.
        /// </summary>
        public static double[] dblRA30_108DutyRangeAry = new double[1] { 100 };
        /// <summary>
        /// Three power-frequency ranges in Hz. strRA30_108PowerFreqDeviationAry gives the matching
        /// deviation text for each slot.
        /// </summary>
        public static double[] dblRA30_108PowerFreqRangeAry = new double[3] { 50, 60, 400 };
        /// <summary>
        /// One frequency-deviation range of 100, with unit '%'.
        /// </summary>
        public static double[] dblRA30_108FreqDeviationRangeAry = new double[1] { 100 };
        /// <summary>
        /// Fifteen pulse-integration ranges. Indexes 0 to 3 carry the 'k' multiplier (50 to 500)
        /// and indexes 4 to 14 carry 'M' (1 to 2000). For example, index 14 is 2000 M, which is
        /// 2,000,000,000 in the physical table.
        /// </summary>
        public static double[] dblRA30_108PulseIntegRangeAry = new double[15] { 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000 };
        /// <summary>
        /// One pulse-count range of 40000. Its physical twin holds the same number.
        /// </summary>
        public static double[] dblRA30_108PulseCountRangeAry = new double[1] { 40000 };
        public static double[] dblRA30_108VoltRangePhysicalAry = new double[9] { 500, 200, 100, 50, 20, 10, 5, 2, 1 };
        /// <summary>
        /// Period values converted to seconds: the millisecond slots 0 to 8 are divided by 1000,
        /// and slots 9 to 15 are already in seconds.
        /// </summary>
        public static double[] dblRA30_108PeriodRangePhysicalAry = new double[16] { 0.001, 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 50, 100 };
        /// <summary>
        /// Frequency values in Hz: slots 8 to 15 are the raw kHz numbers times 1000.
        /// </summary>
        public static double[] dblRA30_108FreqRangePhysicalAry = new double[16] { 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000 };
        /// <summary>
        /// Rotation speeds in rpm: slots 12 to 15 are the raw krpm numbers times 1000.
        /// </summary>
        public static double[] dblRA30_108RpmRangePhysicalAry = new double[16] { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000 };
        public static double[] dblRA30_108PulseWidthRangePhysicalAry = new double[16] { 0.001, 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 50, 100 };
        public static double[] dblRA30_108DutyRangePhysicalAry = new double[1] { 100 };
        public static double[] dblRA30_108PowerFreqRangePhysicalAry = new double[3] { 50, 60, 400 };
        public static double[] dblRA30_108FreqDeviationRangePhysicalAry = new double[1] { 100 };
        /// <summary>
        /// Pulse-integration counts with no multiplier: the raw numbers times 1000 for 'k' slots
        /// and times 1,000,000 for 'M' slots. For example, index 4 is 1 M, which is 1000000 here.
        /// </summary>
        public static double[] dblRA30_108PulseIntegRangePhysicalAry = new double[15] { 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000, 10000000, 20000000, 50000000, 100000000, 200000000, 500000000, 1000000000, 2000000000 };
        public static double[] dblRA30_108PulseCountRangePhysicalAry = new double[1] { 40000 };
        /// <summary>
        /// Acceleration ranges in steps of 1, 2, 3.16 and 5. Indexes 0 to 11 are m/s² and indexes
        /// 12 to 19 are km/s². For example, index 14 is 3.16 km/s², which is 3160 in the physical
        /// table.
        /// </summary>
        public static double[] dblRA30_109AcclRangeAry = new double[20] { 1, 2, 3.16, 5, 10, 20, 31.6, 50, 100, 200, 316, 500, 1, 2, 3.16, 5, 10, 20, 31.6, 50 };
        /// <summary>
        /// Velocity ranges. Indexes 0 to 7 are mm/s and indexes 8 to 19 are m/s. For example, index
        /// 2 is 31.6 mm/s, which is 0.0316 in the physical table.
        /// </summary>
        public static double[] dblRA30_109VeloRangeAry = new double[20] { 10, 20, 31.6, 50, 100, 200, 316, 500, 1, 2, 3.16, 5, 10, 20, 31.6, 50, 100, 200, 316, 500 };
        /// <summary>
        /// Displacement ranges in three units: µm at indexes 0 to 3, mm at indexes 4 to 15, and m
        /// at indexes 16 to 19. For example, index 6 is 3.16 mm, which is 0.00316 in the physical
        /// table.
        /// </summary>
        public static double[] dblRA30_109DispRangeAry = new double[20] { 100, 200, 316, 500, 1, 2, 3.16, 5, 10, 20, 31.6, 50, 100, 200, 316, 500, 1, 2, 3.16, 5 };
        /// <summary>
        /// Acceleration in m/s² for all twenty slots. Slots 12 to 19 are the raw numbers times
        /// 1000.
        /// </summary>
        public static double[] dblRA30_109AcclRangePhysicalAry = new double[20] { 1, 2, 3.16, 5, 10, 20, 31.6, 50, 100, 200, 316, 500, 1000, 2000, 3160, 5000, 10000, 20000, 31600, 50000 };
        public static double[] dblRA30_109VeloRangePhysicalAry = new double[20] { 0.01, 0.02, 0.0316, 0.05, 0.1, 0.2, 0.316, 0.5, 1, 2, 3.16, 5, 10, 20, 31.6, 50, 100, 200, 316, 500 };
        /// <summary>
        /// Displacement in metres. The µm slots are scaled by 0.000001 and the mm slots by 0.001.
        /// </summary>
        public static double[] dblRA30_109DispRangePhysicalAry = new double[20] { 0.0001, 0.0002, 0.000316, 0.0005, 0.001, 0.002, 0.00316, 0.005, 0.01, 0.02, 0.0316, 0.05, 0.1, 0.2, 0.316, 0.5, 1, 2, 3.16, 5 };
        /// <summary>
        /// Eight ranges for unit 113, from 500 down to 2. Like unit 102, it has no physical twin.
        /// </summary>
        public static double[] dblRA30_113RangeAry = new double[8] { 500, 200, 100, 50, 20, 10, 5, 2 };

        /// <summary>
        /// A single unit shared by all twelve slots of the 104 range tables.
        /// </summary>
        public static string[] strRA30_104UnitAry = new string[1] { "µε" };
        /// <summary>
        /// Units for unit 107, indexed by measurement mode: 0 is DC ('V') and 1 is RMS ('Vrms'),
        /// the same order as estrRA30_107MeasModeInfo.
        /// </summary>
        public static string[] strRA30_107UnitAry = new string[2] { "V", "Vrms" };
        /// <summary>
        /// Each 108 unit array has one entry per slot of its range table and the same length, so a
        /// range index also selects that range's unit.
        /// </summary>
        public static string[] strRA30_108VoltUnitAry = new string[9] { "V", "V", "V", "V", "V", "V", "V", "V", "V" };
        public static string[] strRA30_108PeriodUnitAry = new string[16] { "ms", "ms", "ms", "ms", "ms", "ms", "ms", "ms", "ms", "s", "s", "s", "s", "s", "s", "s" };
        public static string[] strRA30_108FreqUnitAry = new string[16] { "Hz", "Hz", "Hz", "Hz", "Hz", "Hz", "Hz", "Hz", "kHz", "kHz", "kHz", "kHz", "kHz", "kHz", "kHz", "kHz" };
        public static string[] strRA30_108RpmUnitAry = new string[16] { "rpm", "rpm", "rpm", "rpm", "rpm", "rpm", "rpm", "rpm", "rpm", "rpm", "rpm", "rpm", "krpm", "krpm", "krpm", "krpm" };
        public static string[] strRA30_108PulseWidthUnitAry = new string[16] { "ms", "ms", "ms", "ms", "ms", "ms", "ms", "ms", "ms", "s", "s", "s", "s", "s", "s", "s" };
        public static string[] strRA30_108DutyUnitAry = new string[1] { "%" };
        public static string[] strRA30_108PowerFreqUnitAry = new string[3] { "Hz", "Hz", "Hz" };
        public static string[] strRA30_108FreqDeviationUnitAry = new string[1] { "%" };
        /// <summary>
        /// 'k' and 'M' here are multipliers with no base unit. The 108 prefix table maps both to
        /// empty text.
        /// </summary>
        public static string[] strRA30_108PulseIntegUnitAry = new string[15] { "k", "k", "k", "k", "M", "M", "M", "M", "M", "M", "M", "M", "M", "M", "M" };
        public static string[] strRA30_108PulseCountUnitAry = new string[1] { "" };
        /// <summary>
        /// The acceleration units switch from 'm/s²' to 'km/s²' at index 12, the same point where
        /// the raw values restart at 1.
        /// </summary>
        public static string[] strRA30_109AcclUnitAry = new string[20] { "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "m/s²", "km/s²", "km/s²", "km/s²", "km/s²", "km/s²", "km/s²", "km/s²", "km/s²" };
        public static string[] strRA30_109VeloUnitAry = new string[20] { "mm/s", "mm/s", "mm/s", "mm/s", "mm/s", "mm/s", "mm/s", "mm/s", "m/s", "m/s", "m/s", "m/s", "m/s", "m/s", "m/s", "m/s", "m/s", "m/s", "m/s", "m/s" };
        /// <summary>
        /// The displacement units switch at indexes 4 and 16, the same points where the raw values
        /// restart at 1.
        /// </summary>
        public static string[] strRA30_109DispUnitAry = new string[20] { "µm", "µm", "µm", "µm", "mm", "mm", "mm", "mm", "mm", "mm", "mm", "mm", "mm", "mm", "mm", "mm", "m", "m", "m", "m" };


        /// <summary>
        /// Deviation text for each power-frequency slot, stored as strings rather than numbers. The
        /// 50 Hz and 60 Hz slots both hold "20", and the 400 Hz slot holds "40".
        /// </summary>
        public static string[] strRA30_108PowerFreqDeviationAry = new string[3] { "20", "20", "40" };
        /// <summary>
        /// Four duty labels, although dblRA30_108DutyRangeAry holds one range.
        /// estrRA30_108DutyLabelKey has four matching keys.
        /// </summary>
        public static string[] strRA30_108DutyLabelAry = new string[4] { "100%(20Hz)", "100%(200Hz)", "100%(2kHz)", "100%(20kHz)" };
        /// <summary>
        /// One label, which pairs with the single key in estrRA30_108FreqDeviationLabelKey.
        /// </summary>
        public static string[] strRA30_108FreqDeviationLabelAry = new string[1] { "50%" };

        /// <summary>
        /// Nineteen block sample sizes in ascending 1-2-5 steps, from 2,000 to 2,000,000,000. The
        /// largest entry is just below int.MaxValue (2,147,483,647), so the next step,
        /// 5,000,000,000, could not be stored in this int array.
        /// </summary>
        public static readonly int[] intMemoryParameters_BlockSampleSizeKeys = new int[19]
        {    2000,    5000,   10000,  20000,
            50000,  100000,  200000, 500000,   1000000,
            2000000, 5000000, 10000000,20000000,
            50000000, 100000000, 200000000, 500000000,
            1000000000,2000000000    };

        /// <summary>
        /// A single writer instance, created when the class's static fields are initialized and
        /// shared by every user of CsvConverter.
        /// </summary>
        public static MDF4WriterAPI mdf4API = new MDF4WriterAPI();

        /// <summary>
        /// Key arrays hold one string key per slot of the range table for the same unit and kind,
        /// in the same order. Index i of estrRA30_101RangeKey and index i of dblRA30_101RangeAry
        /// therefore name the same range.
        /// </summary>
        public static readonly string[] estrRA30_101RangeKey = new string[]
        {
                "Range500V_Val",    "Range200V_Val",    "Range100V_Val",    "Range50V_Val",
                "Range20V_Val",     "Range10V_Val",     "Range5V_Val",      "Range2V_Val",
                "Range1V_Val",      "Range500mV_Val",   "Range200mV_Val",   "Range100mV_Val"
        };
        /// <summary>
        /// Differs from the raw key array only at indexes 9 to 11, where 'Range500mV_Val' becomes
        /// 'Range0.5V_Val'. This follows the change from millivolt raw values to volt physical
        /// values.
        /// </summary>
        public static readonly string[] estrRA30_101RangePhysicalKey = new string[]
        {
                "Range500V_Val",    "Range200V_Val",    "Range100V_Val", "Range50V_Val",
                "Range20V_Val",     "Range10V_Val",     "Range5V_Val",      "Range2V_Val",
                "Range1V_Val",      "Range0.5V_Val",    "Range0.2V_Val",    "Range0.1V_Val"
        };
        /// <summary>
        /// Eight keys, one for each slot of dblRA30_102RangeAry.
        /// </summary>
        public static readonly string[] estrRA30_102RangeKey = new string[]
        {
                "Range200V_Val",    "Range100V_Val",    "Range50V_Val",     "Range20V_Val",
                "Range10V_Val",     "Range5V_Val",      "Range2V_Val",      "Range1V_Val"
        };
        /// <summary>
        /// The same keys as estrRA30_101RangeKey, since unit 103 shares that range layout.
        /// </summary>
        public static readonly string[] estrRA30_103RangeKey = new string[]
        {
                "Range500V_Val",    "Range200V_Val",    "Range100V_Val",    "Range50V_Val",
                "Range20V_Val",     "Range10V_Val",     "Range5V_Val",      "Range2V_Val",
                "Range1V_Val",      "Range500mV_Val",   "Range200mV_Val",   "Range100mV_Val"
        };
        public static readonly string[] estrRA30_103RangePhysicalKey = new string[]
        {
                "Range500V_Val",    "Range200V_Val",    "Range100V_Val",    "Range50V_Val",
                "Range20V_Val",     "Range10V_Val",     "Range5V_Val",      "Range2V_Val",
                "Range1V_Val",      "Range0.5V_Val",    "Range0.2V_Val",    "Range0.1V_Val"
        };
        /// <summary>
        /// Unit 104 uses numbered keys Range_0 to Range_11 instead of value names. The physical key
        /// array holds identical strings.
        /// </summary>
        public static readonly string[] estrRA30_104RangeKey = new string[]
        {
                "Range_0",      "Range_1",      "Range_2",      "Range_3",
                "Range_4",      "Range_5",      "Range_6",      "Range_7",
                "Range_8",      "Range_9",      "Range_10",     "Range_11"
        };
        public static readonly string[] estrRA30_104RangePhysicalKey = new string[]
        {
                "Range_0",      "Range_1",      "Range_2",      "Range_3",
                "Range_4",      "Range_5",      "Range_6",      "Range_7",
                "Range_8",      "Range_9",      "Range_10",     "Range_11"
        };
        /// <summary>
        /// A single unit key, matching the single entry in strRA30_104UnitAry.
        /// </summary>
        public static readonly string[] estrRA30_104UnitRangeKey = new string[]
        {
                "Range_UNIT"
        };
        /// <summary>
        /// Twenty-seven keys, grouped by thermocouple type and ordered High, Medium, Low within
        /// each group, so the slot formula used for dblRA30_106TcRangeAry also applies here.
        /// </summary>
        public static readonly string[] estrRA30_106TcRangeKey = new string[]
        {
                "RangeTC_K_High_Val",   "RangeTC_K_Medium_Val", "RangeTC_K_Low_Val",    "RangeTC_J_High_Val",
                "RangeTC_J_Medium_Val", "RangeTC_J_Low_Val",    "RangeTC_E_High_Val",   "RangeTC_E_Medium_Val",
                "RangeTC_E_Low_Val",    "RangeTC_T_High_Val",   "RangeTC_T_Medium_Val", "RangeTC_T_Low_Val",
                "RangeTC_N_High_Val",   "RangeTC_N_Medium_Val", "RangeTC_N_Low_Val",    "RangeTC_R_High_Val",
                "RangeTC_R_Medium_Val", "RangeTC_R_Low_Val",    "RangeTC_S_High_Val",   "RangeTC_S_Medium_Val",
                "RangeTC_S_Low_Val",    "RangeTC_B_High_Val",   "RangeTC_B_Medium_Val", "RangeTC_B_Low_Val",
                "RangeTC_C_High_Val",   "RangeTC_C_Medium_Val", "RangeTC_C_Low_Val"
        };
        /// <summary>
        /// Nine RTD keys, grouped by RTD type in estrRA30_106TypeRtdInfo order, with three range
        /// levels each.
        /// </summary>
        public static readonly string[] estrRA30_106RtdRangeKey = new string[]
        {
                "RangeRTD_Pt100_0.5mA_High_Val",    "RangeRTD_Pt100_0.5mA_Medium_Val",  "RangeRTD_Pt100_0.5mA_Low_Val",
              "RangeRTD_Pt100_1mA_High_Val",      "RangeRTD_Pt100_1mA_Medium_Val",    "RangeRTD_Pt100_1mA_Low_Val",
              "RangeRTD_Pt1000_0.1mA_High_Val",   "RangeRTD_Pt1000_0.1mA_Medium_Val", "RangeRTD_Pt1000_0.1mA_Low_Val"
        };
        /// <summary>
        /// Ten slots, matching the ten-entry DC range tables. The numbered keys start at slot 1, so
        /// key RangeDC_n sits at index n.
        /// </summary>
        public static readonly string[] estrRA30_107DcRangeKey = new string[]
        {
                "",                 "RangeDC_1",        "RangeDC_2",    "RangeDC_3",
                "RangeDC_4",        "RangeDC_5",        "RangeDC_6",    "RangeDC_7",
                "RangeDC_8",        "RangeDC_9"
        };
        /// <summary>
        /// Nine RMS keys, numbered from 0 so that RangeRMS_n sits at index n.
        /// </summary>
        public static readonly string[] estrRA30_107RmsRangeKey = new string[]
        {
                "RangeRMS_0",       "RangeRMS_1",       "RangeRMS_2",   "RangeRMS_3",
                "RangeRMS_4",       "RangeRMS_5",       "RangeRMS_6",   "RangeRMS_7",
                "RangeRMS_8"
        };
        public static readonly string[] estrRA30_107DcRangePhysicalKey = new string[]
        {
                "",                 "RangeDC_1",        "RangeDC_2",    "RangeDC_3",
                "RangeDC_4",        "RangeDC_5",        "RangeDC_6",    "RangeDC_7",
                "RangeDC_8",        "RangeDC_9"
        };
        public static readonly string[] estrRA30_107RmsRangePhysicalKey = new string[]
        {
                "RangeRMS_0",   "RangeRMS_1",       "RangeRMS_2",   "RangeRMS_3",
                "RangeRMS_4",   "RangeRMS_5",       "RangeRMS_6",   "RangeRMS_7",
                "RangeRMS_8"
        };
        /// <summary>
        /// Unit keys indexed by measurement mode: 0 is DC and 1 is RMS, as in strRA30_107UnitAry.
        /// </summary>
        public static readonly string[] estrRA30_107UnitRangeKey = new string[]
        {
                "RangeDC_UNIT",     "RangeRMS_UNIT"
        };
        /// <summary>
        /// For each 108 kind, the raw and physical key arrays hold identical strings, and each
        /// key's trailing number equals its index.
        /// </summary>
        public static readonly string[] estrRA30_108VoltRangeKey = new string[]
        {
                "RangeVolt_0",      "RangeVolt_1",      "RangeVolt_2",  "RangeVolt_3",
                "RangeVolt_4",      "RangeVolt_5",      "RangeVolt_6",  "RangeVolt_7",
                "RangeVolt_8"
        };
        /// <summary>
        /// Sixteen period keys, one for each slot of dblRA30_108PeriodRangeAry.
        /// </summary>
        public static readonly string[] estrRA30_108PeriodRangeKey = new string[]
        {
                "RangePeriod_0",    "RangePeriod_1",    "RangePeriod_2",    "RangePeriod_3",
                "RangePeriod_4",    "RangePeriod_5",    "RangePeriod_6",    "RangePeriod_7",
                "RangePeriod_8",    "RangePeriod_9",    "RangePeriod_10",   "RangePeriod_11",
                "RangePeriod_12",   "RangePeriod_13",   "RangePeriod_14",   "RangePeriod_15"
        };
        public static readonly string[] estrRA30_108FreqRangeKey = new string[]
        {
                "RangeFreq_0",      "RangeFreq_1",      "RangeFreq_2",  "RangeFreq_3",
                "RangeFreq_4",      "RangeFreq_5",      "RangeFreq_6",  "RangeFreq_7",
                "RangeFreq_8",      "RangeFreq_9",      "RangeFreq_10", "RangeFreq_11",
                "RangeFreq_12",     "RangeFreq_13",     "RangeFreq_14", "RangeFreq_15"
        };
        public static readonly string[] estrRA30_108RpmRangeKey = new string[]
        {
                "RangeRpm_0",       "RangeRpm_1",       "RangeRpm_2",   "RangeRpm_3",
                "RangeRpm_4",       "RangeRpm_5",       "RangeRpm_6",   "RangeRpm_7",
                "RangeRpm_8",       "RangeRpm_9",       "RangeRpm_10",  "RangeRpm_11",
                "RangeRpm_12",      "RangeRpm_13",      "RangeRpm_14",  "RangeRpm_15"
        };
        public static readonly string[] estrRA30_108PulseWidthRangeKey = new string[]
        {
                "RangePulseWidth_0",    "RangePulseWidth_1",    "RangePulseWidth_2",    "RangePulseWidth_3",
                "RangePulseWidth_4",    "RangePulseWidth_5",    "RangePulseWidth_6",    "RangePulseWidth_7",
                "RangePulseWidth_8",    "RangePulseWidth_9",    "RangePulseWidth_10",   "RangePulseWidth_11",
                "RangePulseWidth_12",   "RangePulseWidth_13",   "RangePulseWidth_14",   "RangePulseWidth_15"
        };
        public static readonly string[] estrRA30_108DutyRangeKey = new string[]
        {
                "RangeDuty_0"
        };
        public static readonly string[] estrRA30_108PowerFreqRangeKey = new string[]
        {
                "RangePowerFreq_0", "RangePowerFreq_1", "RangePowerFreq_2"
        };
        public static readonly string[] estrRA30_108FreqDeviationRangeKey = new string[]
        {
                "RangeFreqDeviation_0"
        };
        /// <summary>
        /// Fifteen keys, matching the fifteen pulse-integration ranges.
        /// </summary>
        public static readonly string[] estrRA30_108PulseIntegRangeKey = new string[]
        {
                "RangePulseInteg_0",    "RangePulseInteg_1",    "RangePulseInteg_2",    "RangePulseInteg_3",
                "RangePulseInteg_4",    "RangePulseInteg_5",    "RangePulseInteg_6",    "RangePulseInteg_7",
                "RangePulseInteg_8",    "RangePulseInteg_9",    "RangePulseInteg_10",   "RangePulseInteg_11",
                "RangePulseInteg_12",   "RangePulseInteg_13",   "RangePulseInteg_14"
        };
        public static readonly string[] estrRA30_108PulseCountRangeKey = new string[]
        {
                "RangePulseCount_0"
        };
        /// <summary>
        /// Physical key arrays for unit 108 repeat the raw key strings. The physical value tables
        /// are the ones that differ.
        /// </summary>
        public static readonly string[] estrRA30_108VoltRangePhysicalKey = new string[]
        {
                "RangeVolt_0",      "RangeVolt_1",      "RangeVolt_2",  "RangeVolt_3",
                "RangeVolt_4",      "RangeVolt_5",      "RangeVolt_6",  "RangeVolt_7",
                "RangeVolt_8"
        };
        public static readonly string[] estrRA30_108PeriodRangePhysicalKey = new string[]
        {
                "RangePeriod_0",    "RangePeriod_1",    "RangePeriod_2",    "RangePeriod_3",
                "RangePeriod_4",    "RangePeriod_5",    "RangePeriod_6",    "RangePeriod_7",
                "RangePeriod_8",    "RangePeriod_9",    "RangePeriod_10",   "RangePeriod_11",
                "RangePeriod_12",   "RangePeriod_13",   "RangePeriod_14",   "RangePeriod_15"
        };
        public static readonly string[] estrRA30_108FreqRangePhysicalKey = new string[]
        {
                "RangeFreq_0",      "RangeFreq_1",      "RangeFreq_2",  "RangeFreq_3",
                "RangeFreq_4",      "RangeFreq_5",      "RangeFreq_6",  "RangeFreq_7",
                "RangeFreq_8",      "RangeFreq_9",      "RangeFreq_10", "RangeFreq_11",
                "RangeFreq_12",     "RangeFreq_13",     "RangeFreq_14", "RangeFreq_15"
        };
        public static readonly string[] estrRA30_108RpmRangePhysicalKey = new string[]
        {
                "RangeRpm_0",       "RangeRpm_1",       "RangeRpm_2",   "RangeRpm_3",
                "RangeRpm_4",       "RangeRpm_5",       "RangeRpm_6",   "RangeRpm_7",
                "RangeRpm_8",       "RangeRpm_9",       "RangeRpm_10",  "RangeRpm_11",
                "RangeRpm_12",      "RangeRpm_13",      "RangeRpm_14",  "RangeRpm_15"
        };
        public static readonly string[] estrRA30_108PulseWidthRangePhysicalKey = new string[]
        {
                "RangePulseWidth_0",    "RangePulseWidth_1",    "RangePulseWidth_2",    "RangePulseWidth_3",
                "RangePulseWidth_4",    "RangePulseWidth_5",    "RangePulseWidth_6",    "RangePulseWidth_7",
                "RangePulseWidth_8",    "RangePulseWidth_9",    "RangePulseWidth_10",   "RangePulseWidth_11",
                "RangePulseWidth_12",   "RangePulseWidth_13",   "RangePulseWidth_14",   "RangePulseWidth_15"
        };
        public static readonly string[] estrRA30_108DutyRangePhysicalKey = new string[]
        {
                "RangeDuty_0"
        };
        public static readonly string[] estrRA30_108PowerFreqRangePhysicalKey = new string[]
        {
                "RangePowerFreq_0", "RangePowerFreq_1", "RangePowerFreq_2"
        };
        public static readonly string[] estrRA30_108FreqDeviationRangePhysicalKey = new string[]
        {
                "RangeFreqDeviation_0"
        };
        public static readonly string[] estrRA30_108PulseIntegRangePhysicalKey = new string[]
        {
                "RangePulseInteg_0",    "RangePulseInteg_1",    "RangePulseInteg_2",    "RangePulseInteg_3",
                "RangePulseInteg_4",    "RangePulseInteg_5",    "RangePulseInteg_6",    "RangePulseInteg_7",
                "RangePulseInteg_8",    "RangePulseInteg_9",    "RangePulseInteg_10",   "RangePulseInteg_11",
                "RangePulseInteg_12",   "RangePulseInteg_13",   "RangePulseInteg_14"
        };
        public static readonly string[] estrRA30_108PulseCountRangePhysicalKey = new string[]
        {
                "RangePulseCount_0"
        };
        /// <summary>
        /// Unit keys, one per range slot with the suffix UNITn, matching the strRA30_108 unit
        /// arrays index by index. For example, RangePeriod_UNIT9 lines up with 's'.
        /// </summary>
        public static readonly string[] estrRA30_108VoltUnitKey = new string[]
        {
                "RangeVolt_UNIT0",      "RangeVolt_UNIT1",      "RangeVolt_UNIT2",      "RangeVolt_UNIT3",
                "RangeVolt_UNIT4",      "RangeVolt_UNIT5",      "RangeVolt_UNIT6",      "RangeVolt_UNIT7",
                "RangeVolt_UNIT8"
        };
        public static readonly string[] estrRA30_108PeriodUnitKey = new string[]
        {
                "RangePeriod_UNIT0",    "RangePeriod_UNIT1",    "RangePeriod_UNIT2",    "RangePeriod_UNIT3",
                "RangePeriod_UNIT4",    "RangePeriod_UNIT5",    "RangePeriod_UNIT6",    "RangePeriod_UNIT7",
                "RangePeriod_UNIT8",    "RangePeriod_UNIT9",    "RangePeriod_UNIT10",   "RangePeriod_UNIT11",
                "RangePeriod_UNIT12",   "RangePeriod_UNIT13",   "RangePeriod_UNIT14",   "RangePeriod_UNIT15"
        };
        public static readonly string[] estrRA30_108FreqUnitKey = new string[]
        {
                "RangeFreq_UNIT0",      "RangeFreq_UNIT1",      "RangeFreq_UNIT2",      "RangeFreq_UNIT3",
                "RangeFreq_UNIT4",      "RangeFreq_UNIT5",      "RangeFreq_UNIT6",      "RangeFreq_UNIT7",
                "RangeFreq_UNIT8",      "RangeFreq_UNIT9",      "RangeFreq_UNIT10",     "RangeFreq_UNIT11",
                "RangeFreq_UNIT12",     "RangeFreq_UNIT13",     "RangeFreq_UNIT14",     "RangeFreq_UNIT15"
        };
        public static readonly string[] estrRA30_108RpmUnitKey = new string[]
        {
                "RangeRpm_UNIT0",       "RangeRpm_UNIT1",       "RangeRpm_UNIT2",       "RangeRpm_UNIT3",
                "RangeRpm_UNIT4",       "RangeRpm_UNIT5",       "RangeRpm_UNIT6",       "RangeRpm_UNIT7",
                "RangeRpm_UNIT8",       "RangeRpm_UNIT9",       "RangeRpm_UNIT10",      "RangeRpm_UNIT11",
                "RangeRpm_UNIT12",      "RangeRpm_UNIT13",      "RangeRpm_UNIT14",      "RangeRpm_UNIT15"
        };
        public static readonly string[] estrRA30_108PulseWidthUnitKey = new string[]
        {
                "RangePulseWidth_UNIT0",    "RangePulseWidth_UNIT1",    "RangePulseWidth_UNIT2",    "RangePulseWidth_UNIT3",
                "RangePulseWidth_UNIT4",    "RangePulseWidth_UNIT5",    "RangePulseWidth_UNIT6",    "RangePulseWidth_UNIT7",
                "RangePulseWidth_UNIT8",    "RangePulseWidth_UNIT9",    "RangePulseWidth_UNIT10",   "RangePulseWidth_UNIT11",
                "RangePulseWidth_UNIT12",   "RangePulseWidth_UNIT13",   "RangePulseWidth_UNIT14",   "RangePulseWidth_UNIT15"
        };
        public static readonly string[] estrRA30_108DutyUnitKey = new string[]
        {
                "RangeDuty_UNIT0"
        };
        public static readonly string[] estrRA30_108PowerFreqUnitKey = new string[]
        {
                "RangePowerFreq_UNIT0", "RangePowerFreq_UNIT1", "RangePowerFreq_UNIT2"
        };
        public static readonly string[] estrRA30_108FreqDeviationUnitKey = new string[]
        {
                "RangeFreqDeviation_UNIT0"
        };
        /// <summary>
        /// Fifteen unit keys, matching the 'k' and 'M' entries of strRA30_108PulseIntegUnitAry by
        /// index.
        /// </summary>
        public static readonly string[] estrRA30_108PulseIntegUnitKey = new string[]
        {
                "RangePulseInteg_UNIT0",    "RangePulseInteg_UNIT1",    "RangePulseInteg_UNIT2",    "RangePulseInteg_UNIT3",
                "RangePulseInteg_UNIT4",    "RangePulseInteg_UNIT5",    "RangePulseInteg_UNIT6",    "RangePulseInteg_UNIT7",
                "RangePulseInteg_UNIT8",    "RangePulseInteg_UNIT9",    "RangePulseInteg_UNIT10",   "RangePulseInteg_UNIT11",
                "RangePulseInteg_UNIT12",   "RangePulseInteg_UNIT13",   "RangePulseInteg_UNIT14"
        };
        public static readonly string[] estrRA30_108PulseCountUnitKey = new string[]
        {
                "RangePulseCount_UNIT0"
        };
        /// <summary>
        /// Three keys, one for each entry in strRA30_108PowerFreqDeviationAry.
        /// </summary>
        public static readonly string[] estrRA30_108PowerFreqDeviationKey = new string[]
        {
                "RangePowerFreqDeviation_0", "RangePowerFreqDeviation_1", "RangePowerFreqDeviation_2"
        };
        /// <summary>
        /// Four keys, one for each entry in strRA30_108DutyLabelAry.
        /// </summary>
        public static readonly string[] estrRA30_108DutyLabelKey = new string[]
        {
                "RangeDutyLabel_0", "RangeDutyLabel_1", "RangeDutyLabel_2", "RangeDutyLabel_3"
        };
        public static readonly string[] estrRA30_108FreqDeviationLabelKey = new string[]
        {
                "RangeFreqDeviationLabel_0"
        };
        /// <summary>
        /// Twenty keys for each 109 kind, matching the twenty-slot acceleration, velocity and
        /// displacement tables.
        /// </summary>
        public static readonly string[] estrRA30_109AcclRangeKey = new string[]
        {
                "RangeACCL_0",      "RangeACCL_1",      "RangeACCL_2",      "RangeACCL_3",  "RangeACCL_4",
                "RangeACCL_5",      "RangeACCL_6",      "RangeACCL_7",      "RangeACCL_8",  "RangeACCL_9",
                "RangeACCL_10",     "RangeACCL_11",     "RangeACCL_12",     "RangeACCL_13", "RangeACCL_14",
                "RangeACCL_15",     "RangeACCL_16",     "RangeACCL_17",     "RangeACCL_18", "RangeACCL_19"
        };
        public static readonly string[] estrRA30_109VeloRangeKey = new string[]
        {
                "RangeVELO_0",      "RangeVELO_1",      "RangeVELO_2",      "RangeVELO_3",  "RangeVELO_4",
                "RangeVELO_5",      "RangeVELO_6",      "RangeVELO_7",      "RangeVELO_8",  "RangeVELO_9",
                "RangeVELO_10",     "RangeVELO_11",     "RangeVELO_12",     "RangeVELO_13", "RangeVELO_14",
                "RangeVELO_15",     "RangeVELO_16",     "RangeVELO_17",     "RangeVELO_18", "RangeVELO_19"
        };
        public static readonly string[] estrRA30_109DispRangeKey = new string[]
        {
                "RangeDISP_0",      "RangeDISP_1",      "RangeDISP_2",      "RangeDISP_3",  "RangeDISP_4",
                "RangeDISP_5",      "RangeDISP_6",      "RangeDISP_7",      "RangeDISP_8",  "RangeDISP_9",
                "RangeDISP_10",     "RangeDISP_11",     "RangeDISP_12",     "RangeDISP_13", "RangeDISP_14",
                "RangeDISP_15",     "RangeDISP_16",     "RangeDISP_17",     "RangeDISP_18", "RangeDISP_19"
        };
        /// <summary>
        /// The physical key arrays for unit 109 hold the same strings as the raw ones.
        /// </summary>
        public static readonly string[] estrRA30_109AcclRangePhysicalKey = new string[]
        {
                "RangeACCL_0",      "RangeACCL_1",      "RangeACCL_2",      "RangeACCL_3",  "RangeACCL_4",
                "RangeACCL_5",      "RangeACCL_6",      "RangeACCL_7",      "RangeACCL_8",  "RangeACCL_9",
                "RangeACCL_10",     "RangeACCL_11",     "RangeACCL_12",     "RangeACCL_13", "RangeACCL_14",
                "RangeACCL_15",     "RangeACCL_16",     "RangeACCL_17",     "RangeACCL_18", "RangeACCL_19"
        };
        public static readonly string[] estrRA30_109VeloRangePhysicalKey = new string[]
        {
                "RangeVELO_0",      "RangeVELO_1",      "RangeVELO_2",      "RangeVELO_3",  "RangeVELO_4",
                "RangeVELO_5",      "RangeVELO_6",      "RangeVELO_7",      "RangeVELO_8",  "RangeVELO_9",
                "RangeVELO_10",     "RangeVELO_11",     "RangeVELO_12",     "RangeVELO_13", "RangeVELO_14",
                "RangeVELO_15",     "RangeVELO_16",     "RangeVELO_17",     "RangeVELO_18", "RangeVELO_19"
        };
        public static readonly string[] estrRA30_109DispRangePhysicalKey = new string[]
        {
                "RangeDISP_0",      "RangeDISP_1",      "RangeDISP_2",      "RangeDISP_3",  "RangeDISP_4",
                "RangeDISP_5",      "RangeDISP_6",      "RangeDISP_7",      "RangeDISP_8",  "RangeDISP_9",
                "RangeDISP_10",     "RangeDISP_11",     "RangeDISP_12",     "RangeDISP_13", "RangeDISP_14",
                "RangeDISP_15",     "RangeDISP_16",     "RangeDISP_17",     "RangeDISP_18", "RangeDISP_19"
        };
        /// <summary>
        /// Twenty unit keys for each kind, one per range slot, even though the unit arrays contain
        /// only two or three distinct units.
        /// </summary>
        public static readonly string[] estrRA30_109AcclUnitRangeKey = new string[]
        {
                "RangeACCL_UNIT0",  "RangeACCL_UNIT1",  "RangeACCL_UNIT2",      "RangeACCL_UNIT3",  "RangeACCL_UNIT4",
                "RangeACCL_UNIT5",  "RangeACCL_UNIT6",  "RangeACCL_UNIT7",      "RangeACCL_UNIT8",  "RangeACCL_UNIT9",
                "RangeACCL_UNIT10", "RangeACCL_UNIT11", "RangeACCL_UNIT12",     "RangeACCL_UNIT13", "RangeACCL_UNIT14",
                "RangeACCL_UNIT15", "RangeACCL_UNIT16", "RangeACCL_UNIT17",     "RangeACCL_UNIT18", "RangeACCL_UNIT19"
        };
        public static readonly string[] estrRA30_109VeloUnitRangeKey = new string[]
        {
                "RangeVELO_UNIT0",  "RangeVELO_UNIT1",  "RangeVELO_UNIT2",      "RangeVELO_UNIT3",  "RangeVELO_UNIT4",
                "RangeVELO_UNIT5",  "RangeVELO_UNIT6",  "RangeVELO_UNIT7",      "RangeVELO_UNIT8",  "RangeVELO_UNIT9",
                "RangeVELO_UNIT10", "RangeVELO_UNIT11", "RangeVELO_UNIT12",     "RangeVELO_UNIT13", "RangeVELO_UNIT14",
                "RangeVELO_UNIT15", "RangeVELO_UNIT16", "RangeVELO_UNIT17",     "RangeVELO_UNIT18", "RangeVELO_UNIT19"
        };
        public static readonly string[] estrRA30_109DispUnitRangeKey = new string[]
        {
                "RangeDISP_UNIT0",  "RangeDISP_UNIT1",  "RangeDISP_UNIT2",  "RangeDISP_UNIT3",  "RangeDISP_UNIT4",
                "RangeDISP_UNIT5",  "RangeDISP_UNIT6",  "RangeDISP_UNIT7",  "RangeDISP_UNIT8",  "RangeDISP_UNIT9",
                "RangeDISP_UNIT10", "RangeDISP_UNIT11", "RangeDISP_UNIT12", "RangeDISP_UNIT13", "RangeDISP_UNIT14",
                "RangeDISP_UNIT15", "RangeDISP_UNIT16", "RangeDISP_UNIT17", "RangeDISP_UNIT18", "RangeDISP_UNIT19"
        };
        /// <summary>
        /// Eight value-named keys in the same style as unit 101, covering 500V down to 2V.
        /// </summary>
        public static readonly string[] estrRA30_113RangeKey = new string[]
        {
                "Range500V_Val",        "Range200V_Val",      "Range100V_Val",    "Range50V_Val",
                "Range20V_Val",         "Range10V_Val",       "Range5V_Val",      "Range2V_Val"
        };
        /// <summary>
        /// Display labels for the twelve 101 ranges. Index 9 is '500mV', which is why raw 500
        /// appears as 0.5 in the physical table.
        /// </summary>
        public static readonly string[] estrRA30_101RangeInfo = new string[]
        {
                   "500V",    "200V",    "100V",    "50V",
                    "20V",     "10V",     "5V",      "2V",
                     "1V",   "500mV",   "200mV",  "100mV"
        };
        /// <summary>
        /// Units 101, 103, 107, 108 and 109 list GND, DC, AC. Units 102 and 113 list only GND and
        /// DC.
        /// </summary>
        public static readonly string[] estrRA30_101InputCouplingInfo = new string[]
        {
                    "GND",   "DC",   "AC"
        };
        /// <summary>
        /// Filter labels differ from unit to unit. Units 101, 102 and 113 share this five-entry
        /// list.
        /// </summary>
        public static readonly string[] estrRA30_101LowPassFilterInfo = new string[]
        {
                    "OFF",    "3Hz",   "30Hz",   "300Hz",   "3kHz"
        };
        public static readonly string[] estrRA30_101AntiAliasingFilterInfo = new string[]
        {
                    "OFF",    "ON"
        };
        public static readonly string[] estrRA30_101WaveInversionInfo = new string[]
        {
                    "OFF",    "ON"
        };
        public static readonly string[] estrRA30_102RangeInfo = new string[]
        {
                    "200V",   "100V",   "50V",    "20V",
                    "10V",    "5V",     "2V",     "1V"
        };
        public static readonly string[] estrRA30_102InputCouplingInfo = new string[]
        {
                    "GND",   "DC"
        };
        public static readonly string[] estrRA30_102LowPassFilterInfo = new string[]
        {
                    "OFF",    "3Hz",   "30Hz",   "300Hz",   "3kHz"
        };
        public static readonly string[] estrRA30_102WaveInversionInfo = new string[]
        {
                    "OFF",   "ON"
        };
        public static readonly string[] estrRA30_103RangeInfo = new string[]
        {
                    "500V",   "200V",   "100V",    "50V",
                    "20V",    "10V",    "5V",      "2V",
                    "1V",     "500mV",  "200mV",   "100mV"
        };
        public static readonly string[] estrRA30_103InputCouplingInfo = new string[]
        {
                    "GND",   "DC",   "AC"
        };
        /// <summary>
        /// Unit 103 has four filter options, including kHz values that are not in the 101 list.
        /// </summary>
        public static readonly string[] estrRA30_103LowPassFilterInfo = new string[]
        {
                    "OFF",   "5Hz",   "50kHz",   "500kHz"
        };
        public static readonly string[] estrRA30_103WaveInversionInfo = new string[]
        {
                    "OFF",   "ON"
        };
        /// <summary>
        /// For unit 104, GND is at index 2 rather than index 0, so the same code number does not
        /// mean the same coupling on every unit.
        /// </summary>
        public static readonly string[] estrRA30_104InputCouplingInfo = new string[]
        {
                    "STRAIN",   "VB",   "GND"
        };
        public static readonly string[] estrRA30_104LowPassFilterInfo = new string[]
        {
                    "OFF",   "10Hz",   "30Hz",    "100Hz",   "300Hz"
        };
        public static readonly string[] estrRA30_104WaveInversionInfo = new string[]
        {
                    "OFF",   "ON"
        };
        /// <summary>
        /// Two bridge-voltage labels for unit 104.
        /// </summary>
        public static readonly string[] estrRA30_104BridgeVoltInfo = new string[]
        {
                    "0.5Vrms",   "2Vrms"
        };
        /// <summary>
        /// Two input formats for unit 105. The two threshold lists below give one set of options
        /// for VOLT and one for CONTACT.
        /// </summary>
        public static readonly string[] estrRA30_105FormatInfo = new string[]
        {
                    "VOLT",   "CONTACT"
        };
        public static readonly string[] estrRA30_105ThresholdVoltInfo = new string[]
        {
                    "1.4V",   "2.5V",   "4.0V"
        };
        public static readonly string[] estrRA30_105ThresholdContactInfo = new string[]
        {
                    "2kOhm",   "5kOhm",   "9kOhm"
        };
        /// <summary>
        /// Nine thermocouple types. Nine types times three range levels gives the 27 slots in the
        /// 106 thermocouple tables.
        /// </summary>
        public static readonly string[] estrRA30_106TypeTcInfo = new string[]
        {
                    "K",   "J", "E", "T", "N", "R", "S", "B", "C"
        };
        public static readonly string[] estrRA30_106TypeRtdInfo = new string[]
        {
                    "Pt100/0.5mA",   "Pt100/1mA", "Pt1000/0.1mA"
        };
        /// <summary>
        /// The order HIGH, MIDDLE, LOW matches the High, Medium, Low order inside each three-slot
        /// group of the 106 tables.
        /// </summary>
        public static readonly string[] estrRA30_106RangeInfo = new string[]
        {
                    "HIGH",   "MIDDLE", "LOW"
        };
        /// <summary>
        /// This list runs LOW, NORMAL, HIGH, the reverse of estrRA30_106RangeInfo, so index 0 has a
        /// different meaning in each list.
        /// </summary>
        public static readonly string[] estrRA30_106DataUpdateInfo = new string[]
        {
                    "LOW",   "NORMAL", "HIGH"
        };
        /// <summary>
        /// Two labels for reference junction compensation.
        /// </summary>
        public static readonly string[] estrRA30_106ReferenceJunctionCompensationInfo = new string[]
        {
                    "EXT",   "INT"
        };
        public static readonly string[] estrRA30_106OpenDetectInfo = new string[]
        {
                    "OFF",   "ON"
        };
        public static readonly string[] estrRA30_106WaveInversionInfo = new string[]
        {
                    "OFF",   "ON"
        };
        public static readonly string[] estrRA30_107InputCouplingInfo = new string[]
        {
                    "GND",   "DC",   "AC"
        };
        /// <summary>
        /// Unit 107 has six filter options, ending with 30kHz.
        /// </summary>
        public static readonly string[] estrRA30_107LowPassFilterInfo = new string[]
        {
                    "OFF",   "3Hz",   "30Hz",   "300Hz",   "3kHz",   "30kHz"
        };
        public static readonly string[] estrRA30_107WaveInversionInfo = new string[]
        {
                    "OFF",   "ON"
        };
        /// <summary>
        /// The measurement-mode indexes line up with strRA30_107UnitAry and
        /// estrRA30_107UnitRangeKey.
        /// </summary>
        public static readonly string[] estrRA30_107MeasModeInfo = new string[]
        {
                    "DC",   "RMS"
        };
        /// <summary>
        /// Unit 107 response speeds run SLOW, MID, FAST, while estrRA30_112ResponseSpeedInfo runs
        /// HIGH, NORMAL, LOW.
        /// </summary>
        public static readonly string[] estrRA30_107ResponseSpeedInfo = new string[]
        {
                    "SLOW",   "MID",   "FAST"
        };
        /// <summary>
        /// Ten 108 modes. Pulse count comes before Pulse integ. here, while the range tables above
        /// declare the pulse-integration arrays before the pulse-count arrays.
        /// </summary>
        public static readonly string[] estrRA30_108MeasModeInfo = new string[]
        {
                    "Voltage",   "Period",      "Frequency",   "Rotation speed",  "Pulse width",
                    "Duty cycle","Power freq.", "Freq. deviation", "Pulse count", "Pulse integ."
        };
        public static readonly string[] estrRA30_108InputCouplingInfo = new string[]
        {
                    "GND",   "DC",  "AC"
        };
        public static readonly string[] estrRA30_108LowPassFilterInfo = new string[]
        {
                    "OFF",   "300Hz",  "3kHz",   "30kHz"
        };
        public static readonly string[] estrRA30_108SmoothingInfo = new string[]
        {
                    "OFF",   "ON"
        };
        public static readonly string[] estrRA30_108PulseAveInfo = new string[]
        {
                    "OFF",   "ON"
        };
        public static readonly string[] estrRA30_108PulsePolarityInfo = new string[]
        {
                    "Positive",   "Negative"
        };
        public static readonly string[] estrRA30_108DutyPolarityInfo = new string[]
        {
                    "Positive",   "Negative"
        };
        public static readonly string[] estrRA30_108PulseCountPolarityInfo = new string[]
        {
                    "Positive",   "Negative"
        };
        /// <summary>
        /// Nine gate-time labels, from 200ms to 60s.
        /// </summary>
        public static readonly string[] estrRA30_108GateTimeInfo = new string[]
        {
                    "200ms",  "500ms",  "1s",   "2s",   "5s",
                    "10s",    "20s",    "30s",  "60s"
        };
        public static readonly string[] estrRA30_108PulseIntegPolarityInfo = new string[]
        {
                    "Positive",   "Negative"
        };
        /// <summary>
        /// Four restart choices, where index 3 combines Start and Over.
        /// </summary>
        public static readonly string[] estrRA30_108PulseCountRestartPolarityInfo = new string[]
        {
                    "OFF",  "Start",  "Over",   "Start&Over"
        };
        public static readonly string[] estrRA30_109InputCouplingInfo = new string[]
        {
                    "GND",   "DC", "AC"
        };
        public static readonly string[] estrRA30_109LowPassFilterInfo = new string[]
        {
                    "OFF",   "20Hz",   "200Hz",   "2kHz",   "20kHz"
        };
        public static readonly string[] estrRA30_109AntiAliasingFilterInfo = new string[]
        {
                    "OFF", "ON"
        };
        public static readonly string[] estrRA30_109WaveInversionInfo = new string[]
        {
                    "OFF", "ON"
        };
        /// <summary>
        /// Three 109 modes, one for each range family: acceleration, velocity and displacement.
        /// </summary>
        public static readonly string[] estrRA30_109MeasModeInfo = new string[]
        {
                    "ACCL","VELO","DISP"
        };
        public static readonly string[] estrRA30_109SenserInfo = new string[]
        {
                    "Preamp", "ChargeConv"
        };
        /// <summary>
        /// Paired with estrRA30_109SenserInfo by index: Preamp uses mV/(m/s²) and ChargeConv uses
        /// pC/(m/s²).
        /// </summary>
        public static readonly string[] estrRA30_109SenserSensitivityUnitInfo = new string[]
        {
                    "mV/(m/s²)", "pC/(m/s²)"
        };
        /// <summary>
        /// Text labels for the charge-converter gains. edblRA30_109ChargeConvGainValInfo holds the
        /// same gains as numbers, in the same order.
        /// </summary>
        public static readonly string[] estrRA30_109ChargeConvGainInfo = new string[]
        {
                    "0.1mV/pC",   "1mV/pC",   "10mV/pC"
        };
        /// <summary>
        /// Five calculation modes, with the RMS speed written inside the label.
        /// </summary>
        public static readonly string[] estrRA30_109CalcModeInfo = new string[]
        {
                    "OFF",   "Envelope",   "RMS(SLOW)",   "RMS(MID)",   "RMS(FAST)"
        };
        /// <summary>
        /// Numeric twin of estrRA30_109ChargeConvGainInfo. For example, index 1 is "1mV/pC" and 1.
        /// </summary>
        public static readonly double[] edblRA30_109ChargeConvGainValInfo = new double[3]
        {
                    0.1,      1,          10
        };
        /// <summary>
        /// Unit 112 labels its three response speeds HIGH, NORMAL, LOW.
        /// </summary>
        public static readonly string[] estrRA30_112ResponseSpeedInfo = new string[]
        {
                    "HIGH", "NORMAL", "LOW"
        };
        public static readonly string[] estrRA30_112SamplingLimitInfo = new string[]
        {
                    "HIGH", "LOW"
        };
        /// <summary>
        /// Two clock-source labels. estrRA30_112OSCExtInfo gives the alternative texts 'OSC' and
        /// 'EXT.2' for the same two slots.
        /// </summary>
        public static readonly string[] estrRA30_112OSCInfo = new string[]
        {
                    "INT", "EXT"
        };
        /// <summary>
        /// Three trigger labels. estrRA30_112TRIGExtInfo holds two alternative texts, 'TRIG' and
        /// 'EXT.1'.
        /// </summary>
        public static readonly string[] estrRA30_112TRIGInfo = new string[]
        {
                    "OFF", "START", "MEMORY"
        };
        public static readonly string[] estrRA30_112OSCExtInfo = new string[]
        {
                    "OSC", "EXT.2"
        };
        public static readonly string[] estrRA30_112TRIGExtInfo = new string[]
        {
                    "TRIG", "EXT.1"
        };
        /// <summary>
        /// Display labels for the eight 113 ranges, matching dblRA30_113RangeAry by index.
        /// </summary>
        public static readonly string[] estrRA30_113RangeInfo = new string[]
        {
                    "500V",   "200V", "100V", "50V",
                    "20V",    "10V",  "5V",   "2V"
        };
        public static readonly string[] estrRA30_113InputCouplingInfo = new string[]
        {
                    "GND",   "DC"
        };
        public static readonly string[] estrRA30_113LowPassFilterInfo = new string[]
        {
                    "OFF",    "3Hz",   "30Hz",   "300Hz",   "3kHz"
        };
        public static readonly string[] estrRA30_113WaveInversionInfo = new string[]
        {
                    "OFF",   "ON"
        };
        /// <summary>
        /// Two signal names, and both entries are the text "Point".
        /// </summary>
        public static readonly string[] estrExtSamplingSignalName = new string[]
        {
                    "Point", "Point"
        };
        /// <summary>
        /// Four separators: comma, semicolon, space and tab.
        /// </summary>
        public static readonly string[] estrListSeparator = new string[]
        {
                    ",", ";", " ", "\t"
        };
        /// <summary>
        /// Two decimal symbols: period and comma.
        /// </summary>
        public static readonly string[] estrDecimalSymbol = new string[]
        {
                    ".", ","
        };

        /// <summary>
        /// Application version and language strings, both empty until assigned.
        /// </summary>
        public static string strAppVersion = string.Empty;
        public static string strAppLanguage = string.Empty;
    }
}
