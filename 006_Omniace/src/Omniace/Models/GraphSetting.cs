/*
 * Keeps the vertical layout of a chart made of a TSP area, 1 to 18 G areas with SP areas between
 * them, and a BSP area. It builds the Area list and stores each division count's row counts and
 * grid flags as packed bytes. It loads and saves those bytes as ini text, applies remote UI
 * commands and draws the background and grid. Static defaults from GUI.ini are set by Initialize,
 * which must run before an instance builds areas. Changing DivisionNumber rebuilds Areas from that
 * division's bytes, and edits on an Area return through Area_PropertyChanged, which recomputes
 * offsets, raises events and writes the bytes back.
 */
using static Omniace.Models.ComRACentral;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;

namespace Omniace.Models
{
    public class GraphSetting : BindableBase
    {
        /// <summary>
        /// Default row counts per area for each division count n, where byte i belongs to Areas[i].
        /// Initialize parses them once from GUI.ini or the built-in strings, and all instances
        /// share them. They stay null until Initialize runs, so InitializeAreas and the setting
        /// loaders need it first.
        /// </summary>
        private static byte[] RowNumberBundle_1;
        private static byte[] RowNumberBundle_2;
        private static byte[] RowNumberBundle_3;
        private static byte[] RowNumberBundle_4;
        private static byte[] RowNumberBundle_5;
        private static byte[] RowNumberBundle_6;
        private static byte[] RowNumberBundle_7;
        private static byte[] RowNumberBundle_8;
        private static byte[] RowNumberBundle_9;
        private static byte[] RowNumberBundle_10;
        private static byte[] RowNumberBundle_11;
        private static byte[] RowNumberBundle_12;
        private static byte[] RowNumberBundle_13;
        private static byte[] RowNumberBundle_14;
        private static byte[] RowNumberBundle_15;
        private static byte[] RowNumberBundle_16;
        private static byte[] RowNumberBundle_17;
        private static byte[] RowNumberBundle_18;

        /// <summary>
        /// Current row counts and grid flags for each division count, kept even while another count
        /// is shown, so switching back restores them. Division n holds 3n bytes in triples of [TSP
        /// or SP rows, G rows, GridView as 0/1], in AreasContentName order. For n = 2 that is TSP,
        /// G1, Grid1, SP1, G2, Grid2. BSP has no slot because UpdateRowNumberMax gives it the
        /// remaining rows.
        /// </summary>
        private byte[] areasContent_Division1 = new byte[3];
        private byte[] areasContent_Division2 = new byte[3 * 2];
        private byte[] areasContent_Division3 = new byte[3 * 3];
        private byte[] areasContent_Division4 = new byte[3 * 4];
        private byte[] areasContent_Division5 = new byte[3 * 5];
        private byte[] areasContent_Division6 = new byte[3 * 6];
        private byte[] areasContent_Division7 = new byte[3 * 7];
        private byte[] areasContent_Division8 = new byte[3 * 8];
        private byte[] areasContent_Division9 = new byte[3 * 9];
        private byte[] areasContent_Division10 = new byte[3 * 10];
        private byte[] areasContent_Division11 = new byte[3 * 11];
        private byte[] areasContent_Division12 = new byte[3 * 12];
        private byte[] areasContent_Division13 = new byte[3 * 13];
        private byte[] areasContent_Division14 = new byte[3 * 14];
        private byte[] areasContent_Division15 = new byte[3 * 15];
        private byte[] areasContent_Division16 = new byte[3 * 16];
        private byte[] areasContent_Division17 = new byte[3 * 17];
        private byte[] areasContent_Division18 = new byte[3 * 18];

        /// <summary>
        /// True while this class rebuilds or reloads areas itself. While it is set, area changes
        /// skip SaveAreasContent, so stored bytes are not overwritten mid-load, and a
        /// DivisionNumber change does not call RA3100.MakeChannelGraphSetting.
        /// </summary>
        private bool isOwnChange = false;

        /// <summary>
        /// Lower clamp applied by the DivisionNumber setter.
        /// </summary>
        private int _DivisionNumberMin = 1;
        public int DivisionNumberMin
        {
            get { return _DivisionNumberMin; }
            set { SetProperty(ref _DivisionNumberMin, value); }
        }
        /// <summary>
        /// Upper clamp for DivisionNumber and the last division that the save and load loops visit.
        /// GetAreasContent and GetRowNumberBundle map only 1 to 18, so this must stay within that
        /// range.
        /// </summary>
        private int _DivisionNumberMax = 18;
        public int DivisionNumberMax
        {
            get { return _DivisionNumberMax; }
            set { SetProperty(ref _DivisionNumberMax, value); }
        }
        private int _DivisionNumber = 1;

        /// <summary>
        /// Tiled chart background shared by all instances; CreateYTBackgroundBrush sets it during
        /// Initialize.
        /// </summary>
        public static CanvasImageBrush ytBackgroundBrush;
        /// <summary>
        /// Area_PropertyChanged raises RowNumberChanged after a RowNumber change on any area except
        /// BSP, once offsets are recomputed. It raises GraphSettingChanged for both RowNumber and
        /// GridView changes.
        /// </summary>
        public event EventHandler RowNumberChanged;
        public event EventHandler GraphSettingChanged;

        private bool _YTDispTSPBPSEnable = false;

        /// <summary>
        /// Receives MakeChannelGraphSetting when DivisionNumber changes from outside; when null,
        /// that step is skipped.
        /// </summary>
        public RA3100Structure RA3100 { get; set; }

        private List<Area> _Areas = new List<Area>();
        /// <summary>
        /// Ordered TSP, G1, SP1, ..., Gn, BSP, with 2n + 1 entries for n divisions. It is replaced
        /// with a new list, not edited in place, each time areas are rebuilt.
        /// </summary>
        public List<Area> Areas
        {
            get { return _Areas; }
            set { SetProperty(ref _Areas, value); }
        }

        /// <summary>
        /// Out-of-range values are clamped rather than rejected: with the defaults, 0 becomes 1 and
        /// 25 becomes 18. An unchanged value does nothing, so it neither rebuilds areas nor raises
        /// the event.
        /// </summary>
        public int DivisionNumber
        {
            get { return _DivisionNumber; }
            set
            {
                if (value < DivisionNumberMin)
                {
                    value = DivisionNumberMin;
                }
                else if (DivisionNumberMax < value)
                {
                    value = DivisionNumberMax;
                }

                if (_DivisionNumber != value)
                {
                    _DivisionNumber = value;

                    // Areas is rebuilt before the change notification, so PropertyChanged
                    // listeners, including RA3100 through GraphSetting_PropertyChanged, see the
                    // areas of the new division count.
                    LoadAreasContent(DivisionNumber);

                    RaisePropertyChanged();
                }
            }
        }

        public bool YTDispTSPBPSEnable
        {
            get { return _YTDispTSPBPSEnable; }
            set { SetProperty(ref _YTDispTSPBPSEnable, value); }
        }

        /// <summary>
        /// All area names, in the order Areas uses at 18 divisions: TSP, then alternating G and SP
        /// up to G18, then BSP. GetArea compares Area.Name with these names as strings.
        /// </summary>
        public enum AreaName
        {
            TSP,
            G1,
            SP1,
            G2,
            SP2,
            G3,
            SP3,
            G4,
            SP4,
            G5,
            SP5,
            G6,
            SP6,
            G7,
            SP7,
            G8,
            SP8,
            G9,
            SP9,
            G10,
            SP10,
            G11,
            SP11,
            G12,
            SP12,
            G13,
            SP13,
            G14,
            SP14,
            G15,
            SP15,
            G16,
            SP16,
            G17,
            SP17,
            G18,
            BSP
        }

        /// <summary>
        /// Kind of area: G areas get the background image and vertical grid lines in DrawGrid, and
        /// TSP and BSP are the first and last entries of Areas.
        /// </summary>
        public enum AreaType
        {
            G,
            SP,
            TSP,
            BSP
        }

        /// <summary>
        /// Names each byte position of an areasContent array, so position k of any division's array
        /// is (AreasContentName)k. UICommandGraphSettingCheck relies on this cast to leave the Grid
        /// flags out of its row sum.
        /// </summary>
        public enum AreasContentName
        {
            TSP,
            G1,
            Grid1,
            SP1,
            G2,
            Grid2,
            SP2,
            G3,
            Grid3,
            SP3,
            G4,
            Grid4,
            SP4,
            G5,
            Grid5,
            SP5,
            G6,
            Grid6,
            SP6,
            G7,
            Grid7,
            SP7,
            G8,
            Grid8,
            SP8,
            G9,
            Grid9,
            SP9,
            G10,
            Grid10,
            SP10,
            G11,
            Grid11,
            SP11,
            G12,
            Grid12,
            SP12,
            G13,
            Grid13,
            SP13,
            G14,
            Grid14,
            SP14,
            G15,
            Grid15,
            SP15,
            G16,
            Grid16,
            SP16,
            G17,
            Grid17,
            SP17,
            G18,
            Grid18
        }

        /// <summary>
        /// Only the graph areas. ConvertAreaName2GraphName maps by name, so TSP, SP and BSP have no
        /// counterpart here.
        /// </summary>
        public enum GraphName
        {
            G1,
            G2,
            G3,
            G4,
            G5,
            G6,
            G7,
            G8,
            G9,
            G10,
            G11,
            G12,
            G13,
            G14,
            G15,
            G16,
            G17,
            G18
        }

        public GraphSetting()
        {
            // Listens to its own PropertyChanged so that an outside DivisionNumber change reaches
            // RA3100.
            PropertyChanged += GraphSetting_PropertyChanged;
        }

        /// <summary>
        /// Loads the row-number defaults before the background brush. Both are static, so one call
        /// serves all instances and must come before any instance calls InitializeAreas or loads
        /// settings.
        /// </summary>
        public static async Task Initialize(StorageFolder folder)
        {
            await InitializeRowNumberBundle(folder);
            await CreateYTBackgroundBrush();
        }

        private static async Task InitializeRowNumberBundle(StorageFolder folder)
        {
            // The Profile is created before the file is opened, so a missing or unreadable GUI.ini
            // leaves an unopened Profile. The swallowed exception lets the loads below go on with
            // it and their default strings.
            Profile file = null;
            try
            {
                file = new Profile();
                StorageFile storageFile = await folder.GetFileAsync("GUI.ini");
                await file.Open(storageFile);
            }
            catch { }
            // Each default lists one count per area in Areas order. For n divisions that is 2n + 1
            // values; Bundle2's "2 40 1 40 3" gives TSP 2, G1 40, SP1 1, G2 40, BSP 3.
            RowNumberBundle_1 = LoadInitialRowNumberBundle(file, "Bundle1", "3 80 3");
            RowNumberBundle_2 = LoadInitialRowNumberBundle(file, "Bundle2", "2 40 1 40 3");
            RowNumberBundle_3 = LoadInitialRowNumberBundle(file, "Bundle3", "2 26 1 26 1 26 4");
            RowNumberBundle_4 = LoadInitialRowNumberBundle(file, "Bundle4", "2 16 5 16 5 16 5 16 5");
            RowNumberBundle_5 = LoadInitialRowNumberBundle(file, "Bundle5", "2 15 1 15 1 15 1 15 1 15 5");
            RowNumberBundle_6 = LoadInitialRowNumberBundle(file, "Bundle6", "2 12 1 12 1 12 1 12 1 12 1 12 7");
            RowNumberBundle_7 = LoadInitialRowNumberBundle(file, "Bundle7", "2 10 1 10 1 10 1 10 1 10 1 10 1 10 8");
            RowNumberBundle_8 = LoadInitialRowNumberBundle(file, "Bundle8", "2 8 2 8 2 8 2 8 2 8 2 8 2 8 2 8 6");
            RowNumberBundle_9 = LoadInitialRowNumberBundle(file, "Bundle9", "2 8 1 8 1 8 1 8 1 8 1 8 1 8 1 8 1 8 4");
            RowNumberBundle_10 = LoadInitialRowNumberBundle(file, "Bundle10", "2 7 1 7 1 7 1 7 1 7 1 7 1 7 1 7 1 7 1 7 5");
            RowNumberBundle_11 = LoadInitialRowNumberBundle(file, "Bundle11", "2 6 1 6 1 6 1 6 1 6 1 6 1 6 1 6 1 6 1 6 1 6 8");
            RowNumberBundle_12 = LoadInitialRowNumberBundle(file, "Bundle12", "2 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 13");
            RowNumberBundle_13 = LoadInitialRowNumberBundle(file, "Bundle13", "2 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 1 5 7");
            RowNumberBundle_14 = LoadInitialRowNumberBundle(file, "Bundle14", "2 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 15");
            RowNumberBundle_15 = LoadInitialRowNumberBundle(file, "Bundle15", "2 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 10");
            RowNumberBundle_16 = LoadInitialRowNumberBundle(file, "Bundle16", "2 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 1 4 5");
            RowNumberBundle_17 = LoadInitialRowNumberBundle(file, "Bundle17", "2 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 17");
            RowNumberBundle_18 = LoadInitialRowNumberBundle(file, "Bundle18", "2 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 1 3 13");
        }

        private static byte[] LoadInitialRowNumberBundle(Profile file, string key, string defaultValueString)
        {
            // Reads key from the RowNumber section and splits it on single spaces. Each token must
            // be a whole number from 0 to 255, or byte.Parse throws, and the exception propagates
            // out of Initialize.
            return Array.ConvertAll(file.GetProfileStringValue("RowNumber", key, defaultValueString).Split(' '), x => byte.Parse(x));
        }

        private static async Task CreateYTBackgroundBrush()
        {
            // The bitmap is loaded on the shared Win2D device, the same device the brush is
            // created on.
            using (CanvasBitmap canvasbitmap =
                    await CanvasBitmap.LoadAsync(CanvasDevice.GetSharedDevice(), "Assets\\ChartBackground.png"))
            {
                CanvasImageBrush canvasImageBrush = new CanvasImageBrush(
                        CanvasDevice.GetSharedDevice(), canvasbitmap);

                // Wrap on both axes makes the image tile across the rectangles DrawGrid fills, and
                // nearest-neighbour sampling keeps its pixels sharp when scaled.
                canvasImageBrush.ExtendX = CanvasEdgeBehavior.Wrap;
                canvasImageBrush.ExtendY = CanvasEdgeBehavior.Wrap;
                canvasImageBrush.Interpolation = CanvasImageInterpolation.NearestNeighbor;
                ytBackgroundBrush = canvasImageBrush;
            }
        }

        /// <summary>
        /// Enum.IsDefined matches exact, case-sensitive names only. So "G3" gives G3, while "g3" or
        /// a numeric string such as "5" returns defaultAreaName instead of being parsed as a
        /// number.
        /// </summary>
        public static AreaName GetAreaName(string name, AreaName defaultAreaName)
        {
            AreaName result = defaultAreaName;
            if (Enum.IsDefined(typeof(AreaName), name))
            {
                Enum.TryParse(name, out result);
            }
            return result;
        }

        /// <summary>
        /// Discards the success flag, so an unknown number falls back silently: (G, 0) and (SP, 18)
        /// give G1 and SP1, and TSP or BSP ignore the number.
        /// </summary>
        public static AreaName GetAreaName(AreaType type, int number)
        {
            AreaName result;
            TryGetAreaName(type, number, out result);
            return result;
        }

        /// <summary>
        /// Builds the name from type and number and parses it. Valid G numbers are 1 to 18 and SP
        /// numbers 1 to 17. On failure it returns false with G1 or SP1 in result; TSP and BSP
        /// always succeed.
        /// </summary>
        public static bool TryGetAreaName(AreaType type, int number, out AreaName result)
        {
            bool ret = false;
            result = AreaName.TSP;
            Object o;
            switch (type)
            {
                case AreaType.G:
                    ret = Enum.TryParse(typeof(AreaName), $"G{number}", out o);
                    result = ret ? (AreaName)o : AreaName.G1;
                    break;
                case AreaType.SP:
                    ret = Enum.TryParse(typeof(AreaName), $"SP{number}", out o);
                    result = ret ? (AreaName)o : AreaName.SP1;
                    break;
                case AreaType.TSP:
                    ret = true;
                    result = AreaName.TSP;
                    break;
                case AreaType.BSP:
                    ret = true;
                    result = AreaName.BSP;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Succeeds only for G1 to G18, whose names match GraphName. For TSP, SP or BSP it returns
        /// false, and graphName is left at its default, G1.
        /// </summary>
        public static bool ConvertAreaName2GraphName(AreaName areaName, out GraphName graphName)
        {
            if (Enum.TryParse(areaName.ToString(), out graphName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the current division to the default row counts from its bundle and stores them in
        /// the division's bytes. The flag stays set throughout, so the row changes recompute
        /// offsets but do not save each step.
        /// </summary>
        public void InitializeAreas()
        {
            isOwnChange = true;
            InitializeAreas(out List<Area> areas);
            // Areas must already point at the new list before InitializeRowNumbers runs, because
            // each RowNumber change runs UpdateRowNumberMax over Areas.
            Areas = areas;
            InitializeRowNumbers(ref areas);
            // Writes the new row counts into the current division's bytes once. The flag is still
            // set, so no save happened per area.
            SaveAreasContent();
            isOwnChange = false;
        }

        /// <summary>
        /// Matches by Name string and returns null when no area has that name, for example G5 while
        /// only 3 divisions are shown. The catch also turns a null Areas into a null result.
        /// </summary>
        public Area GetArea(AreaName areaName)
        {
            Area area = null;
            try
            {
                area = Areas.Find(x => x.Name == areaName.ToString());
            }
            catch { }
            return area;
        }

        /// <summary>
        /// Creates 2n + 1 areas for n = DivisionNumber, each with its row limits and GridView
        /// default. For n = 3 the result is TSP, G1, SP1, G2, SP2, G3, BSP.
        /// </summary>
        private void InitializeAreas(out List<Area> areas)
        {
            int areasCount = 2 + (DivisionNumber * 2 - 1);
            areas = new List<Area>(areasCount);
            Area area;
            area = new Area
            {
                AreaType = AreaType.TSP,
                Name = "TSP",
                RowNumberMax = Constant.PrintTextLineCount,
                GridView = false
            };
            area.PropertyChanged += Area_PropertyChanged;
            areas.Add(area);
            // Odd i are G areas and even i are SP areas: i = 1 gives G1, i = 2 gives SP1, and i =
            // 3 gives G2. G areas start with 1 row and grid on; SP and TSP keep Area's default row
            // count.
            for (int i = 1; i < areasCount - 1; i++)
            {
                area = new Area();
                if (i % 2 == 0)
                {
                    area.AreaType = AreaType.SP;
                    area.Name = $"SP{i / 2}";
                    area.RowNumberMax = Constant.PrintTextLineCount;
                    area.GridView = false;
                }
                else
                {
                    area.AreaType = AreaType.G;
                    area.Name = $"G{i / 2 + 1}";
                    area.RowNumberMin = 1;
                    area.RowNumberMax = Constant.PrintTextLineCount;
                    area.RowNumber = 1;
                    area.GridView = true;
                }
                area.PropertyChanged += Area_PropertyChanged;
                areas.Add(area);
            }
            // BSP starts with the line count less one row per division, giving each G its single
            // starting row.
            area = new Area
            {
                AreaType = AreaType.BSP,
                Name = "BSP",
                RowNumberMax = Constant.PrintTextLineCount - DivisionNumber,
                RowNumber = Constant.PrintTextLineCount - DivisionNumber,
                GridView = false
            };
            // BSP is added without a PropertyChanged handler, so UpdateRowNumberMax can set its
            // RowNumber without re-entering Area_PropertyChanged.
            areas.Add(area);
        }

        /// <summary>
        /// Copies bundle byte i into Areas[i], stopping at the shorter of the two. A short bundle
        /// from GUI.ini leaves the remaining areas at their initial counts. BSP is assigned last;
        /// it has no handler, so it keeps the bundle value directly.
        /// </summary>
        private void InitializeRowNumbers(ref List<Area> areas)
        {
            byte[] rowNumberBundle = GetRowNumberBundle(DivisionNumber);
            for (int i = 0; i < areas.Count && i < rowNumberBundle.Length; i++)
            {
                areas[i].RowNumber = rowNumberBundle[i];
            }
        }

        /// <summary>
        /// Lays the areas out top to bottom. Each area's RowRangeOffset is the sum of the rows
        /// above it, every area gets the remaining row count as its growth limit, and BSP takes all
        /// remaining rows.
        /// </summary>
        private void UpdateRowNumberMax()
        {
            if (Areas.Count == 0)
            {
                return;
            }
            int sum = 0, max, offset;
            for (int i = 0; i < Areas.Count - 1; i++)
            {
                sum += Areas[i].RowNumber;
            }

            // Rows left after every area except BSP. With TSP 3 and G1 80, offsets become 0 and 3,
            // and BSP gets PrintTextLineCount - 83 rows at offset 83.
            max = Constant.PrintTextLineCount - sum;
            offset = 0;
            for (int i = 0; i < Areas.Count - 1; i++)
            {
                Areas[i].RowRangeOffset = offset;
                offset += Areas[i].RowNumber;
                Areas[i].UpdateRowNumberMax(max);
            }
            // BSP absorbs the remainder, so all areas together always fill PrintTextLineCount
            // rows.
            Areas[Areas.Count - 1].RowNumberMax = max;
            Areas[Areas.Count - 1].RowNumber = max;
            Areas[Areas.Count - 1].RowRangeOffset = offset;
        }

        /// <summary>
        /// Returns null for any division count outside 1 to 18.
        /// </summary>
        private byte[] GetRowNumberBundle(int divisionNumber)
        {
            switch (divisionNumber)
            {
                case 1:
                    return RowNumberBundle_1;
                case 2:
                    return RowNumberBundle_2;
                case 3:
                    return RowNumberBundle_3;
                case 4:
                    return RowNumberBundle_4;
                case 5:
                    return RowNumberBundle_5;
                case 6:
                    return RowNumberBundle_6;
                case 7:
                    return RowNumberBundle_7;
                case 8:
                    return RowNumberBundle_8;
                case 9:
                    return RowNumberBundle_9;
                case 10:
                    return RowNumberBundle_10;
                case 11:
                    return RowNumberBundle_11;
                case 12:
                    return RowNumberBundle_12;
                case 13:
                    return RowNumberBundle_13;
                case 14:
                    return RowNumberBundle_14;
                case 15:
                    return RowNumberBundle_15;
                case 16:
                    return RowNumberBundle_16;
                case 17:
                    return RowNumberBundle_17;
                case 18:
                    return RowNumberBundle_18;
            }
            return null;
        }

        /// <summary>
        /// Returns the live array, not a copy, so writes through the result change the stored
        /// settings. Returns null outside 1 to 18.
        /// </summary>
        private byte[] GetAreasContent(int divitionNumber)
        {
            switch (divitionNumber)
            {
                case 1:
                    return areasContent_Division1;
                case 2:
                    return areasContent_Division2;
                case 3:
                    return areasContent_Division3;
                case 4:
                    return areasContent_Division4;
                case 5:
                    return areasContent_Division5;
                case 6:
                    return areasContent_Division6;
                case 7:
                    return areasContent_Division7;
                case 8:
                    return areasContent_Division8;
                case 9:
                    return areasContent_Division9;
                case 10:
                    return areasContent_Division10;
                case 11:
                    return areasContent_Division11;
                case 12:
                    return areasContent_Division12;
                case 13:
                    return areasContent_Division13;
                case 14:
                    return areasContent_Division14;
                case 15:
                    return areasContent_Division15;
                case 16:
                    return areasContent_Division16;
                case 17:
                    return areasContent_Division17;
                case 18:
                    return areasContent_Division18;
            }
            return null;
        }

        /// <summary>
        /// Writes ini text with a GraphSetting section holding DivisionNumber and
        /// YTDispTSPBPSEnable, written as True or False, followed by one Division section for each
        /// count from 1 to DivisionNumberMax. Any failure is swallowed and leaves no sign to the
        /// caller.
        /// </summary>
        public async Task SaveSettingFile(StorageFolder folder)
        {
            try
            {
                StringBuilder sb = new StringBuilder(1024 * 4);
                sb.Append("[GraphSetting]\n")
                    .Append("DivisionNumber=" + DivisionNumber + "\n")
                    .Append("YTDispTSPBPSEnable=" + YTDispTSPBPSEnable + "\n");
                // Divisions other than the current one are saved too, so their stored layouts
                // survive a restart.
                for (int i = 1; i <= DivisionNumberMax; i++)
                {
                    SaveSettingFile(sb, i, GetAreasContent(i));
                }

                // ReplaceExisting overwrites the previous settings file as a whole.
                StorageFile file = await Utility.CreateFileAsyncRetry(folder, "GUISettingGraph.ini",
                    CreationCollisionOption.ReplaceExisting);
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                using (Stream stream = await file.OpenStreamForWriteAsync())
                using (var streamWriter = new StreamWriter(stream, Encoding.UTF8))
                {
                    await streamWriter.WriteLineAsync(sb.ToString());
                }
                sb = null;
            }
            catch { }
        }

        /// <summary>
        /// Turns triples back into keys named after area indexes. For division 2 bytes
        /// [2,40,1,1,40,0] it writes Area0=2, Area1=40,True, Area2=1, Area3=40,False. The extra i++
        /// steps past the grid byte consumed with the G value.
        /// </summary>
        private void SaveSettingFile(StringBuilder sb, int divNum, byte[] areasContent)
        {
            sb.Append("[Division" + divNum + "]\n");
            for (int i = 0; i < areasContent.Length; i++)
            {
                if (i % 3 == 0)
                {
                    sb.Append("Area" + (i / 3) * 2 + "=" + areasContent[i].ToString() + "\n");
                }
                else
                {
                    sb.Append("Area" + ((i / 3) * 2 + 1) + "=" + areasContent[i] + "," + Convert.ToBoolean(areasContent[i + 1])
                        + "\n");
                    i++;
                }
            }
        }

        /// <summary>
        /// Packs Areas, apart from BSP, into the current division's triples. Even index i is TSP or
        /// an SP and goes to byte i/2*3. Odd index i is a G, whose rows and grid flag go to i/2*3 +
        /// 1 and + 2. For example, G2 at i = 3 writes bytes 4 and 5.
        /// </summary>
        private void SaveAreasContent()
        {
            byte[] areasContent = GetAreasContent(DivisionNumber);
            for (int i = 0; i < Areas.Count - 1; i++)
            {
                if (i % 2 == 0)
                {
                    areasContent[i / 2 * 3] = (byte)Areas[i].RowNumber;
                }
                else
                {
                    areasContent[(i / 2 * 3) + 1] = (byte)Areas[i].RowNumber;
                    areasContent[(i / 2 * 3) + 2] = Convert.ToByte(Areas[i].GridView);
                }
            }
        }

        /// <summary>
        /// Opens the settings file, trying folder and then secondFolder, and chooses the parser by
        /// the returned version. Version 1 or lower has no YTDispTSPBPSEnable key. Errors are
        /// swallowed, leaving the settings that were loaded up to that point.
        /// </summary>
        public async Task LoadSettingFile(StorageFolder folder, StorageFolder secondFolder)
        {
            try
            {
                (Profile, int) profileTuple = await Utility.OpenSettingFile(
                        "GUISettingGraph.ini", folder, secondFolder);
                Profile file = profileTuple.Item1;
                int ver = profileTuple.Item2;
                if (file != null)
                {
                    if (ver <= 1)
                    {
                        LoadSettingFile1_0(file);
                    }
                    else
                    {
                        LoadSettingFile2_0(file);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// DivisionNumber is set under the flag so RA3100 is not notified. The setter builds Areas
        /// from the bytes held before the file is read, or does nothing when the value is
        /// unchanged. The closing LoadAreasContent therefore rebuilds Areas from the freshly loaded
        /// bytes.
        /// </summary>
        private void LoadSettingFile1_0(Profile file)
        {
            isOwnChange = true;
            DivisionNumber = file.GetProfileIntValue("GraphSetting", "DivisionNumber", 1);
            isOwnChange = false;
            for (int i = 1; i <= DivisionNumberMax; i++)
            {
                LoadSettingFile(file, i, GetAreasContent(i));
            }
            LoadAreasContent(DivisionNumber);
        }

        /// <summary>
        /// Same sequence as LoadSettingFile1_0, but it also reads YTDispTSPBPSEnable, defaulting to
        /// false.
        /// </summary>
        private void LoadSettingFile2_0(Profile file)
        {
            isOwnChange = true;
            DivisionNumber = file.GetProfileIntValue("GraphSetting", "DivisionNumber", 1);
            YTDispTSPBPSEnable = file.GetProfileBoolValue("GraphSetting", "YTDispTSPBPSEnable", false);
            isOwnChange = false;
            for (int i = 1; i <= DivisionNumberMax; i++)
            {
                LoadSettingFile(file, i, GetAreasContent(i));
            }
            LoadAreasContent(DivisionNumber);
        }

        /// <summary>
        /// Reads keys Area0 to Area(2n-1) of section DivisionN into the triples, the reverse of the
        /// StringBuilder writer. A missing key falls back to the bundle byte for that area, and a
        /// missing G key also defaults to grid on.
        /// </summary>
        private void LoadSettingFile(Profile file, int divNum, byte[] areasContent)
        {
            int s = divNum * 2 + 1;
            byte[] rowNumBundle = GetRowNumberBundle(divNum);
            {
                string[] parse;
                for (int i = 0; i < s - 1; i++)
                {
                    if (i % 2 == 0)
                    {
                        // Even keys are TSP or SP row counts and go to byte i/2*3.
                        areasContent[i / 2 * 3] = (byte)file.GetProfileIntValue("Division" + divNum, "Area" + i, rowNumBundle[i]);
                    }
                    else
                    {
                        // Odd keys hold "rows,flag". A malformed value throws out to
                        // LoadSettingFile's catch, which keeps the divisions already read and
                        // skips the final LoadAreasContent.
                        parse = file.GetProfileStringValue("Division" + divNum, "Area" + i, rowNumBundle[i] + ",True").Split(',');
                        areasContent[i / 2 * 3 + 1] = Convert.ToByte(parse[0]);
                        areasContent[i / 2 * 3 + 2] = Convert.ToByte(Convert.ToBoolean(parse[1]));
                    }
                }
            }
        }

        /// <summary>
        /// Recreates the Areas list for the current DivisionNumber and then lets each area except
        /// BSP read its own values from divNum's triples by its index.
        /// </summary>
        private void LoadAreasContent(int divNum)
        {
            InitializeAreas(out List<Area> areas);
            Areas = areas;
            // The previous flag is restored rather than cleared, so callers that already set it,
            // such as the loaders, keep it set after this returns.
            bool wasOwnChange = isOwnChange;
            isOwnChange = true;
            for (int i = 0; i < Areas.Count - 1; i++)
            {
                areas[i].LoadAreasContent(i, GetAreasContent(divNum));
            }
            isOwnChange = wasOwnChange;
        }

        /// <summary>
        /// Returns true when any compared value differs and false when all match, the opposite
        /// sense of an equality test. Byte arrays are compared by content. Areas and RA3100 are not
        /// compared.
        /// </summary>
        public bool CompareTo(GraphSetting comp)
        {
            if (DivisionNumber != comp.DivisionNumber) { return true; }
            if (DivisionNumberMax != comp.DivisionNumberMax) { return true; }
            if (DivisionNumberMin != comp.DivisionNumberMin) { return true; }
            if (YTDispTSPBPSEnable != comp.YTDispTSPBPSEnable) { return true; }
            if (!areasContent_Division1.SequenceEqual(comp.areasContent_Division1)) { return true; }
            if (!areasContent_Division2.SequenceEqual(comp.areasContent_Division2)) { return true; }
            if (!areasContent_Division3.SequenceEqual(comp.areasContent_Division3)) { return true; }
            if (!areasContent_Division4.SequenceEqual(comp.areasContent_Division4)) { return true; }
            if (!areasContent_Division5.SequenceEqual(comp.areasContent_Division5)) { return true; }
            if (!areasContent_Division6.SequenceEqual(comp.areasContent_Division6)) { return true; }
            if (!areasContent_Division7.SequenceEqual(comp.areasContent_Division7)) { return true; }
            if (!areasContent_Division8.SequenceEqual(comp.areasContent_Division8)) { return true; }
            if (!areasContent_Division9.SequenceEqual(comp.areasContent_Division9)) { return true; }
            if (!areasContent_Division10.SequenceEqual(comp.areasContent_Division10)) { return true; }
            if (!areasContent_Division11.SequenceEqual(comp.areasContent_Division11)) { return true; }
            if (!areasContent_Division12.SequenceEqual(comp.areasContent_Division12)) { return true; }
            if (!areasContent_Division13.SequenceEqual(comp.areasContent_Division13)) { return true; }
            if (!areasContent_Division14.SequenceEqual(comp.areasContent_Division14)) { return true; }
            if (!areasContent_Division15.SequenceEqual(comp.areasContent_Division15)) { return true; }
            if (!areasContent_Division16.SequenceEqual(comp.areasContent_Division16)) { return true; }
            if (!areasContent_Division17.SequenceEqual(comp.areasContent_Division17)) { return true; }
            if (!areasContent_Division18.SequenceEqual(comp.areasContent_Division18)) { return true; }
            return false;
        }

        // CommandGraphSetting用メソッド
        public (UICommandMode, UICommandErr, string, int) UIGetCommandGraphSetting(string[] paramArray)
        {
            // Answers with the stored bytes of the requested division, which need not be the one
            // shown. The first parameter must be 1 to 18; empty or missing gives ParamDefect, and
            // an unparsable or out-of-range value gives RangeOver at index 0.
            int index = 0;
            if (paramArray.Length <= index || paramArray[index] == string.Empty)
            {
                return (UICommandMode.NAK, UICommandErr.ParamDefect, "", index);
            }

            int division;
            if (!int.TryParse(paramArray[index], out division) || division < 1 || division > 18)
            {
                return (UICommandMode.NAK, UICommandErr.RangeOver, "", index);
            }

            var content = GetAreasContent(division);
            // Echoes the division and then every byte: stored [3,80,1] for division 1 gives
            // "1,3,80,1".
            string message = paramArray[0] + "," + string.Join(',', Array.ConvertAll(content, x => x.ToString()));
            return (UICommandMode.ACK, UICommandErr.None, message, -1);
        }

        /// <summary>
        /// Validates a set-graph command without changing anything. Parameters are the division,
        /// the TSP rows, and then per division G rows, grid flag and, except after the last G, the
        /// next SP rows. An empty or missing value keeps the stored one, and values past the layout
        /// are ignored.
        /// </summary>
        public (bool, UICommandMode, UICommandErr, string, int) UICommandGraphSettingCheck(string[] paramArray)
        {
            int index = 0;
            if (paramArray.Length <= index || paramArray[index] == string.Empty)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamNumOver, "", index);
            }

            int division;
            if (!int.TryParse(paramArray[index], out division) || division < 1 ||
                division > Constant.MAX_GRAPH_DIVISION)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
            }
            // One more than the division's byte count, because parameter 0 is the division itself.
            // Reaching it ends the loop after the last grid flag.
            int areasContentSize = division * 3 + 1;
            // Works on a copy, so a rejected command leaves the stored settings untouched.
            byte[] content = GetAreasContent(division).ToArray();
            index = 1;
            // A lone division parameter changes nothing and is accepted.
            if (paramArray.Length <= index)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            int cIndex = 0;
            if (paramArray[index] != string.Empty)
            {
                try
                {
                    // TSP and SP rows may be 0 up to PrintTextLineCount, and G rows must be at
                    // least 1. Grid flags must be 0 or 1.
                    if (!byte.TryParse(paramArray[index], out content[cIndex]) || content[cIndex] < 0 || content[cIndex] > Constant.PrintTextLineCount)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                    }
                }
                catch
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                }
            }
            // Each pass reads one G count and one grid flag, then the SP count that follows. For
            // division 2, parameters 2 to 6 fill bytes 1 to 5.
            for (int i = 0; i < division; i++)
            {
                index++;
                cIndex++;
                if (paramArray.Length <= index) { break; }
                if (paramArray[index] != string.Empty)
                {
                    try
                    {
                        if (!byte.TryParse(paramArray[index], out content[cIndex]) || content[cIndex] < 1 || content[cIndex] > Constant.PrintTextLineCount)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                        }
                    }
                    catch
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                    }
                }
                index++;
                cIndex++;
                if (paramArray.Length <= index) { break; }
                if (paramArray[index] != string.Empty)
                {
                    try
                    {
                        if (!byte.TryParse(paramArray[index], out content[cIndex]) || content[cIndex] < 0 || content[cIndex] > 1)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                        }
                    }
                    catch
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                    }
                }
                // After the last grid flag there is no SP slot, since BSP is not part of the
                // bytes.
                if (index + 1 >= areasContentSize) { break; }
                index++;
                cIndex++;
                if (paramArray.Length <= index) { break; }
                if (paramArray[index] != string.Empty)
                {
                    try
                    {
                        if (!byte.TryParse(paramArray[index], out content[cIndex]) || content[cIndex] < 0 || content[cIndex] > Constant.PrintTextLineCount)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                        }
                    }
                    catch
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                    }
                }
            }

            // gridを除いた各エリアの値の合計をチェック
            int sum = 0;
            // Adds every TSP, G and SP row count but no grid flag. For division 2 with values
            // 3,40,1,1,40,0 the sum is 84, which must not exceed PrintTextLineCount; BSP later
            // takes the rest.
            for (int i = 0; i < content.Length; i++)
            {
                if (!((AreasContentName)i).ToString().StartsWith("Grid"))
                {
                    sum += content[i];
                }
            }
            if (sum > Constant.PrintTextLineCount)
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", -1);
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Applies a set-graph command on the UI thread with the same per-value range rules as
        /// UICommandGraphSettingCheck but without its row-sum check. Any invalid value abandons the
        /// whole command, because the stored array is replaced only after all values parse.
        /// </summary>
        public async Task UICommandGraphSetting(string[] paramArray,
           CoreDispatcher dispatcher, MainPageViewModel mainViewModel)
        {
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        delegate
                        {
                            int index = 0;
                            if (paramArray[index] != string.Empty)
                            {
                                int division;
                                if (!int.TryParse(paramArray[index], out division) || division < 1 ||
                                    division > Constant.MAX_GRAPH_DIVISION)
                                {
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }

                            // Parsed again here, since the division variable from the earlier
                            // check is scoped to that block.
                            int division2;
                            int.TryParse(paramArray[index], out division2);
                            int areasContentSize = division2 * 3 + 1;
                            byte[] content = GetAreasContent(division2).ToArray();
                            int index2 = 1;
                            int cIndex = 0;
                            if (paramArray.Length > index2 && paramArray[index2] != string.Empty)
                            {
                                try
                                {
                                    if (!byte.TryParse(paramArray[index2], out content[cIndex]) || content[cIndex] < 0 || content[cIndex] > Constant.PrintTextLineCount)
                                    {
                                        return;
                                    }
                                }
                                catch
                                {
                                    return;
                                }
                            }
                            for (int i = 0; i < division2; i++)
                            {
                                index2++;
                                cIndex++;
                                if (paramArray.Length > index2 && paramArray[index2] != string.Empty)
                                {
                                    try
                                    {
                                        if (!byte.TryParse(paramArray[index2], out content[cIndex]) || content[cIndex] < 1 || content[cIndex] > Constant.PrintTextLineCount)
                                        {
                                            return;
                                        }
                                    }
                                    catch
                                    {
                                        return;
                                    }
                                }
                                index2++;
                                cIndex++;
                                if (paramArray.Length > index2 && paramArray[index2] != string.Empty)
                                {
                                    try
                                    {
                                        if (!byte.TryParse(paramArray[index2], out content[cIndex]) || content[cIndex] < 0 || content[cIndex] > 1)
                                        {
                                            return;
                                        }
                                    }
                                    catch
                                    {
                                        return;
                                    }
                                }
                                if (index2 + 1 >= areasContentSize) { break; }
                                index2++;
                                cIndex++;
                                if (paramArray.Length > index2 && paramArray[index2] != string.Empty)
                                {
                                    try
                                    {
                                        if (!byte.TryParse(paramArray[index2], out content[cIndex]) || content[cIndex] < 0 || content[cIndex] > Constant.PrintTextLineCount)
                                        {
                                            return;
                                        }
                                    }
                                    catch
                                    {
                                        return;
                                    }
                                }
                            }
                            // Swaps the parsed copy in as the division's array.
                            switch (division2)
                            {
                                case 1:
                                    if (areasContent_Division1.Length == content.Length)
                                    {
                                        areasContent_Division1 = content;
                                    }
                                    break;
                                case 2:
                                    if (areasContent_Division2.Length == content.Length)
                                    {
                                        areasContent_Division2 = content;
                                    }
                                    break;
                                case 3:
                                    if (areasContent_Division3.Length == content.Length)
                                    {
                                        areasContent_Division3 = content;
                                    }
                                    break;
                                case 4:
                                    if (areasContent_Division4.Length == content.Length)
                                    {
                                        areasContent_Division4 = content;
                                    }
                                    break;
                                case 5:
                                    if (areasContent_Division5.Length == content.Length)
                                    {
                                        areasContent_Division5 = content;
                                    }
                                    break;
                                case 6:
                                    if (areasContent_Division6.Length == content.Length)
                                    {
                                        areasContent_Division6 = content;
                                    }
                                    break;
                                case 7:
                                    if (areasContent_Division7.Length == content.Length)
                                    {
                                        areasContent_Division7 = content;
                                    }
                                    break;
                                case 8:
                                    if (areasContent_Division8.Length == content.Length)
                                    {
                                        areasContent_Division8 = content;
                                    }
                                    break;
                                case 9:
                                    if (areasContent_Division9.Length == content.Length)
                                    {
                                        areasContent_Division9 = content;
                                    }
                                    break;
                                case 10:
                                    if (areasContent_Division10.Length == content.Length)
                                    {
                                        areasContent_Division10 = content;
                                    }
                                    break;
                                case 11:
                                    if (areasContent_Division11.Length == content.Length)
                                    {
                                        areasContent_Division11 = content;
                                    }
                                    break;
                                case 12:
                                    if (areasContent_Division12.Length == content.Length)
                                    {
                                        areasContent_Division12 = content;
                                    }
                                    break;
                                case 13:
                                    if (areasContent_Division13.Length == content.Length)
                                    {
                                        areasContent_Division13 = content;
                                    }
                                    break;
                                case 14:
                                    if (areasContent_Division14.Length == content.Length)
                                    {
                                        areasContent_Division14 = content;
                                    }
                                    break;
                                case 15:
                                    if (areasContent_Division15.Length == content.Length)
                                    {
                                        areasContent_Division15 = content;
                                    }
                                    break;
                                case 16:
                                    if (areasContent_Division16.Length == content.Length)
                                    {
                                        areasContent_Division16 = content;
                                    }
                                    break;
                                case 17:
                                    if (areasContent_Division17.Length == content.Length)
                                    {
                                        areasContent_Division17 = content;
                                    }
                                    break;
                                case 18:
                                    if (areasContent_Division18.Length == content.Length)
                                    {
                                        areasContent_Division18 = content;
                                    }
                                    break;
                            }

                            // Only a change to the division on screen rebuilds Areas and passes
                            // the monitor GraphSetting to RA3100. Other divisions take effect when
                            // DivisionNumber next switches to them.
                            if (division2 == DivisionNumber)
                            {
                                LoadAreasContent(DivisionNumber);
                                mainViewModel.MainControl.RA3100.MakeChannelGraphSetting(
                                    mainViewModel.GraphSetting_Monitor);
                            }
                        });
        }


        // CommandDivisionNumberSetting用メソッド
        public (UICommandMode, UICommandErr, string, int) UIGetCommandDivisionNumberSetting(string[] paramArray)
        {
            // Reports the current division count and ignores all parameters.
            string responseValue = DivisionNumber.ToString();
            return (UICommandMode.ACK, UICommandErr.None, responseValue, -1);
        }

        /// <summary>
        /// No parameter, or an empty one, is accepted because nothing would change. Otherwise the
        /// value must parse and lie in 1 to MAX_GRAPH_DIVISION.
        /// </summary>
        public (bool, UICommandMode, UICommandErr, string, int) UICommandDivisionNumberSettingCheck(string[] paramArray)
        {
            int index = 0;
            if (paramArray.Length <= index)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }

            if (paramArray[index] != string.Empty)
            {
                int division;
                if (!int.TryParse(paramArray[index], out division) || division < 1 ||
                    division > Constant.MAX_GRAPH_DIVISION)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", index);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Runs on the UI thread because the setter rebuilds Areas and raises PropertyChanged.
        /// </summary>
        public async Task UICommandDivisionNumberSetting(string[] paramArray, CoreDispatcher dispatcher)
        {
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                delegate
                {
                    int index = 0;
                    if (paramArray.Length > index)
                    {
                        if (paramArray[index] != string.Empty)
                        {
                            int division;
                            if (int.TryParse(paramArray[index], out division) && 1 <= division &&
                                division <= Constant.MAX_GRAPH_DIVISION)
                            {
                                // Goes through the setter with isOwnChange false, so Areas is
                                // rebuilt from the stored bytes and RA3100 is notified through
                                // GraphSetting_PropertyChanged.
                                if (division != DivisionNumber) { DivisionNumber = division; }
                            }
                            else { return; }
                        }
                        else { return; }
                    }
                });
        }

        /// <summary>
        /// Draws the chart background in two passes inside a layer clipped to (x, y, width,
        /// height). First it fills each visible G area with the tiled brush and draws vertical grid
        /// lines in it. Then it draws horizontal lines in every area with GridView on. Rows map to
        /// pixels through viewMatrix: M22 and M32 scale and shift vertically, while M11 and M31 do
        /// so horizontally.
        /// </summary>
        public void DrawGrid(CanvasDrawingSession ds, int x, int y, int width, int height, Matrix3x2 viewMatrix,
            int hDiv, int vDiv, CanvasImageBrush ytBackgroundBrush, CanvasSolidColorBrush gridLineBrush, bool AuxiliaryLineEnable)
        {
            ds.Clear(Color.FromArgb(0, 0, 0, 0));
            // The black fill starts at the origin, not at x, y, and is drawn before the clipping
            // layer.
            ds.FillRectangle(0, 0, width, y + height, Colors.Black);

            // Rows per major step between horizontal lines: 2 with auxiliary lines and 4 without.
            // vDiv then splits each step.
            int inc;
            if (AuxiliaryLineEnable)
            {
                inc = 2;
            }
            else
            {
                inc = 4;
            }

            try
            {
                int printTextLineCount = Constant.PrintTextLineCount;
                int printTextLineIndex = 0;
                float startX, startY;
                float endX, endY, lineHeight;
                // With TSP and BSP hidden, only the rows between them map onto height, and row
                // numbering starts at TSP's end, so G1's top lands at y when unshifted.
                if (!YTDispTSPBPSEnable)
                {
                    printTextLineCount = Constant.PrintTextLineCount - GetArea(AreaName.TSP).RowNumber -
                        GetArea(AreaName.BSP).RowNumber;
                    printTextLineIndex = GetArea(AreaName.TSP).RowNumber;
                }
                // Drawing inside this layer is clipped to the chart rectangle, so lines that fall
                // partly outside are cut at its edges.
                using (ds.CreateLayer(1f, new Rect(x, y, width, height)))
                {
                    // 背景画像を描画する
                    {
                        for (int i = 0; i < Areas.Count; i++)
                        {
                            Area area = Areas[i];
                            if (area == null) { continue; }
                            if (area.AreaType != GraphSetting.AreaType.G) { continue; }
                            // Example: 80 visible rows from index 3, height 400, M22 1, M32 0 and
                            // y 0. G1 at offset 3 with 80 rows spans startY 0 to endY 400.
                            startY = (float)((area.RowRangeOffset - printTextLineIndex) / (float)printTextLineCount) *
                                height * viewMatrix.M22 + viewMatrix.M32 + y;
                            endY = startY + (float)area.RowNumber / printTextLineCount * height * viewMatrix.M22;
                            // Areas lying wholly above or wholly below the chart rectangle are
                            // skipped.
                            if (startY < y && endY < y) { continue; }
                            if (startY > y + height && endY > y + height) { continue; }
                            ds.FillRectangle(x - 1, startY - 1, width + 2, endY - startY + 2, ytBackgroundBrush);

                            if (!(area.AreaType != GraphSetting.AreaType.G || !area.GridView
                                || startY < y && endY < y || startY > y + height && endY > y + height))
                            {
                                int hDivIndex = 0;
                                // Vertical lines start at x + M31 + 0.5 and step by a 1/hDiv share
                                // of one horizontal chart division, scaled by M11, until they pass
                                // width.
                                while ((startX = x + ((float)hDivIndex / hDiv) *
                                    (Constant.YTChartWidth / Constant.YTChartHztDiv) * viewMatrix.M11
                                    + viewMatrix.M31 + 0.5f) <= width)
                                {
                                    ds.DrawLine(startX, startY, endX = startX, endY, gridLineBrush);
                                    hDivIndex++;
                                }
                            }
                        }
                    }
                    // グリッドを描画する
                    {
                        // Pixel spacing of the horizontal lines: inc rows divided into vDiv parts.
                        lineHeight = (float)height / printTextLineCount * inc * viewMatrix.M22 / vDiv;
                        for (int i = 0; i < Areas.Count; i++)
                        {
                            Area area = Areas[i];
                            if (area == null) { continue; }
                            if (area.GridView)
                            {
                                startX = x;
                                endX = startX + width;
                                startY = (float)((area.RowRangeOffset - printTextLineIndex) / (float)printTextLineCount) *
                                    height * viewMatrix.M22 + viewMatrix.M32 + y;
                                endY = startY + (float)area.RowNumber / printTextLineCount * height * viewMatrix.M22;
                                // Number of lines for this area, counted up from its bottom edge.
                                // With 80 rows, inc 4 and vDiv 2 that is 40 lines, 2 rows apart,
                                // the last one 2 rows below startY.
                                int till = (int)Math.Ceiling((double)area.RowNumber / inc * vDiv);
                                for (int j = 0; j < till; j++)
                                {
                                    // Only lines within the chart's vertical range are drawn; the
                                    // rest are just stepped past.
                                    if (endY >= y && endY <= y + height)
                                    {
                                        ds.DrawLine(startX, endY, endX, endY, gridLineBrush);
                                    }
                                    endY -= lineHeight;
                                }
                                // The top edge is drawn separately because the upward count stops
                                // one spacing short of it.
                                ds.DrawLine(startX, startY, endX, startY, gridLineBrush);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles only DivisionNumber. Internal changes under isOwnChange, such as those made by
        /// the loaders, are kept from RA3100.
        /// </summary>
        private void GraphSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DivisionNumber":
                    if (!isOwnChange)
                    {
                        if (RA3100 != null)
                        {
                            RA3100.MakeChannelGraphSetting(this);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// RowNumber changes recompute offsets and BSP before raising events, so handlers see a
        /// consistent layout. Both kinds of change are saved into the current division's bytes
        /// unless an internal rebuild is running.
        /// </summary>
        private void Area_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "RowNumber":
                    UpdateRowNumberMax();
                    OnRowNumberChanged(new EventArgs());
                    OnGraphSettingChanged(new EventArgs());
                    if (!isOwnChange) { SaveAreasContent(); }
                    break;
                case "GridView":
                    OnGraphSettingChanged(new EventArgs());
                    if (!isOwnChange) { SaveAreasContent(); }
                    break;
            }
        }

        protected virtual void OnRowNumberChanged(EventArgs args)
        {
            RowNumberChanged?.Invoke(this, args);
        }

        protected virtual void OnGraphSettingChanged(EventArgs args)
        {
            GraphSettingChanged?.Invoke(this, args);
        }
    }
}
