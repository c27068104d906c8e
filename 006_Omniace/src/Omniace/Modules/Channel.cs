/*
 * Holds one measurement channel's settings for the YT graph. These cover the view span in AD
 * counts, position and zoom as fractions, colour, sheet, graph area, visibility and wave
 * inversion, plus the scale and offset that turn AD counts into engineering values. Setters chain
 * into recalculations: scale and offset refresh the printed value widths, UnitText resets the SI
 * prefix, AssignedArea and some Graph changes call the virtual UpdateView, and flipping
 * WaveInversion negates and swaps ViewMax and ViewMin before the conversion is recomputed. Static
 * helpers serve text commands for one slot or all ("F") and one channel, all ("F") or a letter A
 * to D: Get methods build an ACK reply, Check methods only validate, and the Set methods apply
 * each field on the UI dispatcher. Derived module channel classes supply the input ranges, GBM
 * parameter updates and overrides of the virtual hooks.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Windows.UI.Core;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Mvvm;

namespace Omniace.Modules
{
    /// <summary>
    /// XmlInclude tells XmlSerializer which derived channel types it may meet behind a
    /// Channel-typed member; a derived type written or read through the base type must be listed
    /// here, so adding a new module channel class for serialization means adding an entry as well.
    /// </summary>
    [XmlInclude(typeof(ModuleRA30_101Channel))]
    [XmlInclude(typeof(ModuleRA30_102Channel))]
    [XmlInclude(typeof(ModuleRA30_103Channel))]
    [XmlInclude(typeof(ModuleRA30_106Channel))]
    [XmlInclude(typeof(ModuleRA30_240Channel))]
    [XmlInclude(typeof(ModuleRA30_241Channel))]
    [XmlInclude(typeof(ModuleRA30_242Channel))]
    [XmlInclude(typeof(ModuleRA30_243Channel))]
    [Serializable]
    public abstract class Channel : BindableBase, ICloneable, IDisposable
    {
        public string ChNoForView { get; set; }

        /// <summary>
        /// チャンネル番号
        /// </summary>
        public int No { get; set; }

        /// <summary>
        /// Backs a zero-based colour index: the display command stores its received colour 1..18
        /// minus one and the get command reports the stored value plus one, so the commands produce
        /// only 0..17 here.
        /// </summary>
        private int _ChannelColorIndex;

        public int ChannelColorIndex
        {
            get { return this._ChannelColorIndex; }
            // SetProperty from Prism's BindableBase stores the value and raises PropertyChanged
            // only when it differs from the current one; every notifying property in this class
            // relies on that, so assigning the same value again sends no notification.
            set { this.SetProperty(ref this._ChannelColorIndex, value); }
        }

        /// <summary>
        /// 使用可能状態フラグ
        /// (Active: ch使用可能、Inactive: ch使用不可)
        /// </summary>
        public bool Active
        {
            get { return this._Active; }
            set
            {
                // The inequality test makes a repeated assignment a no-op, so ChannelVisibility is
                // only overwritten when Active really flips; without it, re-assigning the same
                // Active value would reset a visibility chosen separately.
                if (this._Active != value)
                {
                    this.SetProperty(ref this._Active, value);
                    // Activating a channel makes it visible and deactivating hides it;
                    // ChannelVisibility can still be changed on its own afterwards, for example by
                    // field 10 of the display command, which only touches active channels.
                    this.ChannelVisibility = value;
                }
            }
        }
        private bool _Active;


        public string Name
        {
            get { return this._Name; }
            set { this.SetProperty(ref this._Name, value); }
        }
        private string _Name = string.Empty;


        public float ViewRange
        {
            get { return this._ViewRange; }
            set
            {
                // Values are pinned to 0..100 before storing, so -3 becomes 0 and 250 becomes 100.
                // The display command writes its 1..100 percent divided by 100, so in that path
                // the zoom is 0.01..1; the default 1 shows the whole ViewMin..ViewMax span in
                // ViewMaxWithGraph and ViewMinWithGraph.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 100)
                {
                    value = 100;
                }

                this.SetProperty(ref this._ViewRange, value);
            }
        }
        private float _ViewRange = 1;


        public float ViewPosition
        {
            get { return this._ViewPosition; }
            set
            {
                // Pinned to 0..100 like ViewRange. The display command stores percent divided by
                // 100, so the default 0.5 centres the trace; ViewMaxWithGraph weights the upper
                // half with 1 - ViewPosition and ViewMinWithGraph weights the lower half with
                // ViewPosition.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 100)
                {
                    value = 100;
                }

                this.SetProperty(ref this._ViewPosition, value);
            }
        }
        private float _ViewPosition = 0.5f;


        /// <summary>
        /// Written only by UpdateAnalogChView, from where count zero falls inside ViewMin..ViewMax
        /// and from the rows of the assigned area; it falls back to 0.5 when the span is zero or no
        /// area is assigned.
        /// </summary>
        public float ViewZeropos
        {
            get; set;
        }


        /// <summary>
        /// Multiplier from counts to graph height, set by UpdateAnalogChView; 1 is both the initial
        /// value and the fallback when the span can't be computed.
        /// </summary>
        public float ViewScale { get; set; } = 1;


        public decimal ViewMax
        {
            set
            {
                // The value passes through the virtual InputRestrictionsViewMaxViewMin first; in
                // the base class that clamps to Min*100..Max*100, which is -3,200,000..3,200,000
                // with the default limits, so a request of 5,000,000 is stored as 3,200,000. The
                // -1 initial value stays until a setter or InitViewMaxViewMin writes a span.
                value = this.InputRestrictionsViewMaxViewMin(value);
                this.SetProperty(ref this._ViewMax, value);
            }
            get { return this._ViewMax; }
        }
        private decimal _ViewMax = -1;


        public decimal ViewMin
        {
            set
            {
                // Same clamp as ViewMax; nothing here keeps ViewMin below ViewMax, and readers
                // such as ViewMaxWithGraph and ViewMinWithGraph reorder the pair themselves.
                value = this.InputRestrictionsViewMaxViewMin(value);
                this.SetProperty(ref this._ViewMin, value);
            }
            get { return this._ViewMin; }
        }
        private decimal _ViewMin = -1;


        public float ViewMaxWithGraph
        {
            get
            {
                // Works on the ordered span: if inversion or a command left ViewMax below ViewMin,
                // the two are swapped in locals so the formula always sees max >= min; the stored
                // properties are not touched.
                decimal max = this.ViewMax;
                decimal min = this.ViewMin;
                if (max < min)
                {
                    max = this.ViewMin;
                    min = this.ViewMax;
                }

                // This local is the centre of the span, not the ViewZeropos property: with ViewMax
                // 1000 and ViewMin -1000 it is 0, and with 2000 and 0 it is 1000.
                decimal viewZeropos = (max + min) / 2;
                // Upper visible edge = centre + 2*(1 - ViewPosition)*(max - centre)/ViewRange.
                // With the span ±1000, ViewPosition 0.75 and ViewRange 1 this is 0 + 2*0.25*1000/1
                // = 500; ViewPosition 0.5 gives exactly 1000. A ViewRange below 1 enlarges the
                // result, e.g. 0.5 and 0.5 give 2000, and the comparison below caps it at max,
                // returning 1000.
                decimal ret = ((2 * (1 - (decimal)this.ViewPosition) * (max - viewZeropos)) / (decimal)this.ViewRange) + viewZeropos;
                return (float)((ret < max) ? ret : max);
            }
        }


        public float ViewMinWithGraph
        {
            get
            {
                decimal max = this.ViewMax;
                decimal min = this.ViewMin;
                if (max < min)
                {
                    max = this.ViewMin;
                    min = this.ViewMax;
                }

                decimal viewZeropos = (max + min) / 2;
                // Lower visible edge = centre + 2*ViewPosition*(min - centre)/ViewRange, floored
                // at min. With ±1000 and ViewRange 1, ViewPosition 0.25 gives -500, while 0.75
                // gives -1500 and is floored to -1000. While ViewPosition stays within 0..1, both
                // properties return a window inside the ordered span.
                decimal ret = ((2 * (decimal)this.ViewPosition * (min - viewZeropos)) / (decimal)this.ViewRange) + viewZeropos;
                return (float)((ret > min) ? ret : min);
            }
        }


        /// <summary>
        /// Print counterpart of ViewZeropos, computed by UpdateAnalogChView with the full print
        /// line count instead of the adjusted on-screen count.
        /// </summary>
        public float PrintZeropos { get; set; }


        public float PrintScale { get; set; } = 1;


        /// <summary>
        /// ThumbnailScale and ThumbnailPos are set by UpdateAnalogChView from ViewMax and ViewMin
        /// alone, independent of ViewRange, ViewPosition or the area; when the span is zero they
        /// become 1 and 0.5, replacing the initial 1 and 0.
        /// </summary>
        public float ThumbnailScale { get; set; } = 1;

        public float ThumbnailPos { get; set; }

        /// <summary>
        /// RA3100内での同一周期データが格納される順番を保持
        /// </summary>
        public int Group { get; set; }

        private bool _IsBatchChange;

        public bool IsBatchChange
        {
            get
            {
                return this._IsBatchChange;
            }

            set
            {
                this.SetProperty(ref this._IsBatchChange, value);
            }
        }

        /// <summary>
        /// 通常モード時のパケットデータ位置
        /// </summary>
        public int PacketPosNormal { get; set; }

        /// <summary>
        /// 通常モード時全スロットバックアップパケット開始位置
        /// </summary>
        public int PacketPosAllOnNormal { get; set; }

        /// <summary>
        /// 同時マッチモード時のパケットデータ位置
        /// </summary>
        public int PacketPosPP { get; set; }

        /// <summary>
        /// 同時マッチモード時全スロットバックアップパケット開始位置
        /// </summary>
        public int PacketPosAllOnPP { get; set; }

        /// <summary>
        /// 負のData表示文字列格納(グラフ,カーソル)
        /// </summary>
        public int MinusValueStringMaxLength { get; set; }

        /// <summary>
        /// 正のData表示文字列格納(グラフ,カーソル)
        /// </summary>
        public int PlusValueStringMaxLength { get; set; }

        /// <summary>
        /// Reset to Non by the base UpdateValueSIPrefixes each time UnitText is assigned; derived
        /// classes can override that hook to pick a prefix from the unit text.
        /// </summary>
        public Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum ValueSIPrefixes { get; set; } = UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;

        public string UnitText
        {
            get { return this._UnitText; }
            set
            {
                // UpdateValueSIPrefixes runs after every assignment, even when SetProperty found
                // the text unchanged, so each UpdateUnitText or UpdateAnalogChView call recomputes
                // the prefix.
                this.SetProperty(ref this._UnitText, value);
                this.UpdateValueSIPrefixes();
            }
        }
        private string _UnitText = string.Empty;

        /// <summary>
        /// １計測データ用ByteWidth(8ch 8Bit->8, 16ch 8Bit->16, 1ch 16Bit->16, 8ch 16Bit->128)
        /// </summary>
        public int ByteWidth { get; set; }

        /// <summary>
        /// グラフシートNo(初期値-1を設定しておく、表示しているデータ以外は-1とする)
        /// </summary>
        public int SheetNo
        {
            get { return this._SheetNo; }
            // CheckSheet compares this value with the requested sheet to decide whether the sheet
            // needs free room, and the display command only writes values in 1..SheetCount, so -1
            // remains the only value outside that range.
            set { this.SetProperty(ref this._SheetNo, value); }
        }
        private int _SheetNo = -1;

        /// <summary>
        /// Compared with Constant.ModuleType values cast to int; GetChannelVisibilityForYT treats a
        /// Type of RA30_105 as meaning this object is a ModuleRA30_105Channel and casts it
        /// accordingly.
        /// </summary>
        public int Type { get; set; }

        public double ConversionScale
        {
            get { return this._ConversionScale; }
            // UpdateValueStringMaxLength runs after every assignment because the printed width of
            // ADCountToAnalog(Max) and ADCountToAnalog(Min) depends on scale and offset.
            // UpdateConversionScaleOffset sets scale first and offset second, so the widths are
            // computed twice and only the second pass sees both new values.
            set { this.SetProperty(ref this._ConversionScale, value); this.UpdateValueStringMaxLength(); }
        }
        /// <summary>
        /// With the defaults, scale 1 and offset 0, ADCountToAnalog returns the count itself, e.g.
        /// 1234 stays 1234, until UpdateConversionScaleOffset loads real values.
        /// </summary>
        private double _ConversionScale = 1;

        public double ConversionOffset
        {
            get { return this._ConversionOffset; }
            set { this.SetProperty(ref this._ConversionOffset, value); this.UpdateValueStringMaxLength(); }
        }
        private double _ConversionOffset;

        /// <summary>
        /// A plain field, not a notifying property. The conversion formulas read GetScale,
        /// GetOffset and GetUnitText from it, and UpdateConversionScaleOffset acts only when its
        /// Channel back-reference is set, which Clone restores for each copy.
        /// </summary>
        public ConversionSetting ConversionSetting;

        /// <summary>
        /// チャンネルが所属するスロットNoを保持
        /// </summary>
        public int SlotNo { get; set; }

        public GraphSetting.AreaName AssignedAreaName
        {
            get
            {
                return this._AssignedAreaName;
            }

            set
            {
                this.SetProperty(ref this._AssignedAreaName, value);
            }
        }
        /// <summary>
        /// Starts at G1; SetAssignedAreaName keeps it paired with the Area object in AssignedArea,
        /// and the get command reports it without its first letter.
        /// </summary>
        private GraphSetting.AreaName _AssignedAreaName = GraphSetting.AreaName.G1;

        private Area _AssignedArea;

        public Area AssignedArea
        {
            get
            {
                return this._AssignedArea;
            }

            set
            {
                this.SetProperty(ref this._AssignedArea, value);
                // Every assignment calls the virtual UpdateView, even when SetProperty saw the
                // same area; the base UpdateView is empty, so the effect depends on the derived
                // class. UpdateAnalogChView reads this area's row counts and falls back to neutral
                // scales while it is null.
                this.UpdateView();
            }
        }

        /// <summary>
        /// Starts true; written by the Active setter and directly by the display command.
        /// GetChannelVisibilityForYT also requires Active, so a visible but inactive channel is
        /// still not drawn.
        /// </summary>
        public bool ChannelVisibility
        {
            get { return this._ChannelVisibility; }
            set { this.SetProperty(ref this._ChannelVisibility, value); }
        }
        private bool _ChannelVisibility = true;

        private MainPageViewModel _MainViewModel;

        public MainPageViewModel MainViewModel
        {
            get
            {
                return this._MainViewModel;
            }

            set
            {
                // Stored without change notification; UpdateAnalogChView only tests it for null
                // before computing the view and print scales.
                this._MainViewModel = value;
            }
        }

        private GraphSetting _Graph;

        public GraphSetting Graph
        {
            get
            {
                return this._Graph;
            }

            set
            {
                // Each assignment subscribes Graph_PropertyChanged to the new object's
                // PropertyChanged, so a non-null GraphSetting is required, since null throws on
                // the subscription line. Dispose removes the handler only from the graph held at
                // that moment.
                this._Graph = value;
                value.PropertyChanged += this.Graph_PropertyChanged;
            }
        }

        private void Graph_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of YTDispTSPBPSEnable refreshes the view; that flag also decides
            // whether UpdateAnalogChView subtracts the TSP and BSP rows from the line count. Other
            // graph property changes are ignored here.
            switch (e.PropertyName)
            {
                case "YTDispTSPBPSEnable":
                    this.UpdateView();
                    break;
            }
        }

        /// <summary>
        /// 平均値用Maxカウント
        /// </summary>
        public int Max { get; set; } = 32000;

        /// <summary>
        /// 平均値用Minカウント
        /// </summary>
        public int Min { get; set; } = -32000;

        private bool _WaveInversion;

        public virtual bool WaveInversion
        {
            get
            {
                return this._WaveInversion;
            }

            set
            {
                // Whether to swap is decided before PreventSwapViewMaxMin is cleared: a real
                // change swaps ViewMax and ViewMin unless the flag was set just before. Because
                // the flag is cleared on every assignment, it suppresses at most one swap; setting
                // it and then flipping WaveInversion leaves the span alone, and the next flip
                // swaps again.
                var isChangeViewMin = false;
                if (this._WaveInversion != value && !PreventSwapViewMaxMin) isChangeViewMin = true;
                this.PreventSwapViewMaxMin = false;

                // SetProperty runs first, so listeners see the new inversion state before the span
                // is swapped; UpdateConversionScaleOffset then runs on every assignment, changed
                // or not, so derived overrides can pick up the new state.
                this.SetProperty(ref this._WaveInversion, value);

                if (isChangeViewMin) this.SwapViewMaxViewMin();
                this.UpdateConversionScaleOffset();
            }
        }

        /// <summary>
        /// One-shot flag read and cleared by the WaveInversion setter; set it immediately before
        /// assigning WaveInversion when ViewMax and ViewMin already hold the orientation of the new
        /// state.
        /// </summary>
        public bool PreventSwapViewMaxMin { get; set; }

        /// <summary>
        /// Sets only the identity fields; view and conversion members keep their initializers, so
        /// ViewMax and ViewMin stay -1 and ConversionSetting stays null until set elsewhere.
        /// </summary>
        public Channel(int no, int byteWidth, int type, int slotNo)
        {
            this.No = no;
            this.ByteWidth = byteWidth;
            this.Type = type;
            this.SlotNo = slotNo;
        }

        /// <summary>
        /// Leaves every member at its initializer; serializers such as XmlSerializer create objects
        /// through a parameterless constructor in the derived type, which chains to this one.
        /// </summary>
        public Channel()
        {
        }

        public void Dispose()
        {
            // Only detaches this channel from the current Graph's PropertyChanged; otherwise the
            // graph would keep calling and referencing the channel through the handler.
            if (this.Graph != null)
            {
                this.Graph.PropertyChanged -= this.Graph_PropertyChanged;
            }
        }

        /// <summary>
        /// チャンネル番号可視化用データ作成
        /// </summary>
        /// <param name="slotNo">表示させたいslotNo</param>
        /// <param name="chNo">表示させたいchNo</param>
        public static string MakeChNumberText(string slotNo, string chNo) { return MakeChNumberText(slotNo, chNo, string.Empty); }

        public static string MakeChNumberText(string slotNo, string chNo, string bitNo)
        {
            // Concatenates with fixed separators only: slot "3" and channel "2" give "S3-CH2". A
            // bit number is appended directly, so bitNo "1" gives "S3-CH21" and any separator must
            // be part of bitNo; the two-argument overload passes an empty bitNo.
            return "S" + slotNo + "-CH" + chNo + bitNo;
        }

        /// <summary>
        /// Empty hook in the base class, called from the AssignedArea setter, on YTDispTSPBPSEnable
        /// changes of Graph and at the end of the display command; derived channels may override it
        /// to rebuild their view.
        /// </summary>
        public virtual void UpdateView()
        {
        }

        /// <summary>
        /// コピーを生成
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, so references such as Graph, AssignedArea,
            // MainViewModel and ConversionSetting start out shared. ConversionSetting is replaced
            // by its own clone with Channel pointing back at the copy, so
            // UpdateConversionScaleOffset acts per copy. The copy gets no subscription to Graph,
            // and the back-reference line requires ConversionSetting to be set.
            var retChannel = (Channel)MemberwiseClone();
            retChannel.ConversionSetting = (ConversionSetting)this.ConversionSetting?.Clone();
            retChannel.ConversionSetting.Channel = retChannel;
            return retChannel;
        }

        /// <summary>
        /// 変換式から、スケール値とオフセット値を算出して、カウント値から工学値へ変換できるようにする。
        /// </summary>
        public virtual void UpdateConversionScaleOffset()
        {
            // Returns without change when no conversion exists or it isn't linked to a channel,
            // leaving the previous scale and offset, initially 1 and 0, in force.
            if (this.ConversionSetting == null || this.ConversionSetting.Channel == null)
            {
                return;
            }

            // Going through ToString and double.Parse stores the digits as printed rather than any
            // wider binary expansion, so a single-precision 0.1 arrives as 0.1 and not
            // 0.100000001490116. Both calls use the current culture, so the round trip matches.
            // Each setter also refreshes the printed value widths.
            this.ConversionScale = double.Parse(this.ConversionSetting.GetScale().ToString());
            this.ConversionOffset = double.Parse(this.ConversionSetting.GetOffset().ToString());
        }

        public void UpdateUnitText()
        {
            // Skips when no conversion exists; otherwise the UnitText setter also resets the SI
            // prefix through UpdateValueSIPrefixes.
            if (this.ConversionSetting == null)
            {
                return;
            }

            this.UnitText = this.ConversionSetting.GetUnitText();
        }

        /// <summary>
        /// チャンネルにエリア名を設定する。Area名ではなく、列挙子に変更して文字列型を減らします。
        /// </summary>
        public void SetAssignedAreaName(GraphSetting.AreaName areaName, GraphSetting graphSetting)
        {
            // The Area object comes from the GraphSetting argument, which need not be Graph; the
            // display command passes the monitor graph setting. AssignedArea is set first, so the
            // UpdateView it triggers runs while AssignedAreaName still holds the previous name.
            Area area = graphSetting.GetArea(areaName);
            this.AssignedArea = area;
            this.AssignedAreaName = areaName;
        }

        public static bool CheckRecordActive(int slotNo, int chNo, RA3100Structure rA3100)
        {
            // Returns false only when a concrete slot and channel are named, the slot holds a
            // module, that module is not RA30_201 and the channel is inactive or can't be indexed.
            // Slot F (-1), slot 0, channel F (-1), empty slots and RA30_201 modules all return
            // true, leaving other checks or the set command to handle them.
            if (slotNo > 0)
            {
                if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                {
                    if (chNo > 0 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                    {
                        try
                        {
                            if (!rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].Active)
                            {
                                return false;
                            }
                        }
                        catch (Exception)
                        {
                            // An index outside the module's channel list, or any other failure
                            // while reading it, counts as not active.
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public static bool CheckSheet(int slotNo, int chNo, RA3100Structure rA3100, int sheetNo, MainPageViewModel viewModel)
        {
            // Same pass-through rules as CheckRecordActive: slot or channel F, empty slots and
            // RA30_201 modules return true, so broadcast commands get their capacity checks only
            // while being applied. sheetNo is 1-based into SheetSettingArray.
            if (slotNo > 0)
            {
                if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                {
                    if (chNo > 0 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                    {
                        try
                        {
                            // A channel already on the requested sheet passes at once, because
                            // reassigning it adds no wave; only a move to another sheet needs room
                            // there.
                            if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].SheetNo != sheetNo)
                            {
                                if (rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_105)
                                {
                                    // Room needed: eight waves for an RA30_105 module, one for any
                                    // other. With a limit of 16 and 9 waves on the sheet, an
                                    // RA30_105 channel (9 + 8 = 17) is refused and any other
                                    // channel (10) fits. The set command tests WaveCount <= limit
                                    // - 8 or limit - 1, the same bounds, so a passing check
                                    // matches the later assignment.
                                    if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount + 8 > Constant.YTChartWaveNum)
                                    {
                                        return false;
                                    }
                                }
                                else if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount + 1 > Constant.YTChartWaveNum)
                                {
                                    return false;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure while reading the slot, channel or sheet array, such as
                            // an index out of range, is reported as a refusal.
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 工学値をカウント値に変換する
        /// </summary>
        public int AnalogToADCount(double num)
        {
            // Inverse of the linear ADCountToAnalog: (value - offset) / scale in decimal, then
            // truncated toward zero. With scale 0.001 and offset 0, 1.2345 gives 1234.5 and
            // returns 1234, and -1.2345 returns -1234. ConversionScale must be non-zero, and
            // values beyond the decimal range make the casts throw.
            return (int)Math.Truncate((decimal)((decimal)num - (decimal)this.ConversionOffset) / (decimal)this.ConversionScale);
        }

        /// <summary>
        /// 工学値をカウント値に変換する
        /// </summary>
        public decimal AnalogToADCountForView(double num)
        {
            // Same formula without truncation, so the fractional count is kept for view limits:
            // 1.2345 with scale 0.001 returns 1234.5. The display command uses it to set ViewMin
            // and ViewMax for the RA30_240 family and negates the result on inverted channels.
            return (decimal)((decimal)num - (decimal)this.ConversionOffset) / (decimal)this.ConversionScale;
        }

        /// <summary>
        /// 工学値に変換する（AD Countの値を引数として渡す）
        /// </summary>
        public double ADCountToAnalog(int num)
        {
            // Forwards to the decimal overload, so int and decimal counts share the same overflow
            // fallback.
            return this.ADCountToAnalog((decimal)num);
        }

        /// <summary>
        /// 工学値に変換する（AD Countの値を引数として渡す）
        /// </summary>
        public double ADCountToAnalog(decimal num)
        {
            // Working in decimal keeps binary rounding out of the displayed value: count 3 with
            // scale 0.1 gives exactly 0.3, where double arithmetic would give 0.30000000000000004.
            try
            {
                // 標準の値表示を残す
                return (double)((num * (decimal)this.ConversionScale) + (decimal)this.ConversionOffset);
            }
            catch (OverflowException)
            {
                // Reached when scale or offset can't be cast to decimal, which happens for
                // magnitudes beyond about 7.9e28, NaN or infinity, or when the decimal product
                // overflows; the double formula returns the same value with ordinary
                // floating-point rounding.
                return ((double)num * this.ConversionScale) + this.ConversionOffset;
            }
        }


        /// <summary>
        /// 工学値に変換する（左上の数値に使用。要求は反転させない）
        /// </summary>
        public decimal ADCountToAnalogDecimal(decimal num)
        {
            // Same formula kept in decimal without the double fallback, so an out-of-range scale
            // or product throws OverflowException to the caller; WaveInversion is not applied.
            return (num * (decimal)this.ConversionScale) + (decimal)this.ConversionOffset;
        }

        /// <summary>
        /// 工学値に変換する（AD Countの値を引数として渡す）
        /// </summary>
        public double ADCountToAnalogWithoutWaveInversion(int num)
        {
            // Forwards to the decimal overload below.
            return this.ADCountToAnalogWithoutWaveInversion((decimal)num);
        }

        /// <summary>
        /// 工学値に変換する（AD Countの値を引数として渡す）
        /// </summary>
        public double ADCountToAnalogWithoutWaveInversion(decimal num)
        {
            // Negates the scale when WaveInversion is set, while the offset keeps its sign. The
            // get command applies it to ViewMin and ViewMax, which the set command stores negated
            // for inverted RA30_240-family channels. With scale 0.01, offset 1 and inversion on, a
            // requested -5 is stored as -(-5 - 1)/0.01 = 600 and read back as 600 * 0.01 * -1 + 1
            // = -5.
            return (double)((num * (decimal)this.ConversionScale * (this.WaveInversion ? -1 : 1)) + (decimal)this.ConversionOffset);
        }

        /// <summary>
        /// 工学値SIPrefixes未使用状態で値を返す
        /// </summary>
        public double ADCountToNonSIPrefixAnalog(int num)
        {
            decimal scale, offset;
            // Without a conversion type, the value is rebuilt from the module's range without SI
            // prefixes: counts Min..Max map linearly onto that range, and WaveInversion flips the
            // slope. With a conversion type set, the ConversionSetting scale and offset are used
            // as they are, and no inversion is applied here.
            if (this.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                var convMax = Max;
                var convMin = Min;
                decimal max, min;
                try
                {
                    max = Convert.ToDecimal(this.GetNonSIPrefixInputRangeValueMax().ToString());
                    min = Convert.ToDecimal(this.GetNonSIPrefixInputRangeValueMin().ToString());
                }
                catch (System.Exception)
                {
                    max = Convert.ToDecimal(Convert.ToDouble(this.GetNonSIPrefixInputRangeValueMax().ToString()));
                    min = Convert.ToDecimal(Convert.ToDouble(this.GetNonSIPrefixInputRangeValueMin().ToString()));
                }

                // div is the count span, 64,000 with the defaults. For a ±10 range, scale = 20 /
                // 64000 = 0.0003125 and offset = 10 - 32000 * 0.0003125 = 0, so count 16000 gives
                // 5, or -5 when inverted. The offset is computed before the sign flip, so only the
                // slope reverses. If Max equals Min, the scale is 0 and every count returns the
                // range maximum.
                var div = convMax - convMin;
                var subRange = max - min;
                scale = div == 0 ? 0 : subRange / div;
                offset = max - (convMax * scale);
                scale = this.WaveInversion ? -scale : scale;
            }
            else
            {
                // GetScale and GetOffset are cast straight to decimal here, unlike
                // UpdateConversionScaleOffset, which parses their string form.
                scale = (decimal)this.ConversionSetting.GetScale();
                offset = (decimal)this.ConversionSetting.GetOffset();
            }

            return (double)(scale * num + offset);
        }

        /// <summary>
        /// 計測値に変換した値を返す（直線式）
        /// </summary>
        public double ADCountToMeasueredValue(int num)
        {
            // Maps counts onto the original input range with the same linear rule, but never
            // applies WaveInversion. For a 0..5 range, scale = 5/64000 = 0.000078125 and offset =
            // 5 - 2.5 = 2.5, so count 0 gives 2.5 and -32000 gives 0. The try/catch handles
            // exponent-formatted range strings as in ADCountToNonSIPrefixAnalog.
            var convMax = Max;
            var convMin = Min;
            decimal max, min;
            try
            {
                max = Convert.ToDecimal(this.GetOriginalInputRangeValueMax().ToString());
                min = Convert.ToDecimal(this.GetOriginalInputRangeValueMin().ToString());
            }
            catch (System.Exception)
            {
                max = Convert.ToDecimal(Convert.ToDouble(this.GetOriginalInputRangeValueMax().ToString()));
                min = Convert.ToDecimal(Convert.ToDouble(this.GetOriginalInputRangeValueMin().ToString()));
            }

            var div = convMax - convMin;
            var subRange = max - min;
            var scale = div == 0 ? 0 : subRange / div;
            var offset = max - (convMax * scale);
            return (double)(scale * num + offset);
        }

        /// <summary>
        /// 計測値からカウント値に変換した値を返す（直線式）
        /// </summary>
        public int MeasueredValueToADCount(double num)
        {
            double convMax = Max;
            double convMin = Min;
            double max = Convert.ToDouble(this.GetOriginalInputRangeValueMax().ToString());
            double min = Convert.ToDouble(this.GetOriginalInputRangeValueMin().ToString());
            double div = convMax - convMin;
            double subRange = max - min;
            double scale = div == 0 ? 0 : subRange / div;
            double offset = max - (convMax * scale);
            scale = this.WaveInversion ? -scale : scale;
            return (int)Math.Truncate((decimal)((decimal)num - (decimal)offset) / (decimal)scale);
        }

        /// <summary>
        /// Implemented by each derived channel to refresh its parameters from the given GBM sample
        /// data; the slot number is passed in rather than read from SlotNo.
        /// </summary>
        public abstract void UpdateChParameterFromGBM<T>(UwpGBM.GBMSampleDataArray<T> gBMSampleData, int slotNo);

        public static (Models.ComRACentral.UICommandMode, Models.ComRACentral.UICommandErr, string, int) UIGetCommandChDisplaySetting(string[] paramArray, RA3100Structure rA3100)
        {
            // Answers a display-settings query with (mode, error, reply, field index). Failures
            // are NAK with ParamDefect for a missing field, RangeOver for a bad value, and
            // UnknownDev for an empty slot or RA30_201 module. Success is ACK, the reply and -1. F
            // is not accepted because int.TryParse fails on it, so exactly one channel is
            // reported.
            var slotNo = -1;
            var chNo = -1;
            int arrayNo = 0;

            // slot番号
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            // Slots are numbered 1..9 in the command and indexed zero-based in rA3100.Slot.
            if (!int.TryParse(paramArray[arrayNo], out slotNo) || slotNo < 1 || slotNo > 9)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
            }

            // Inserted and NewInserted both count as a present module throughout this class; any
            // other status leaves nothing to read.
            if (rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted && rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.UnknownDev, string.Empty, arrayNo);
            }
            else
            {
                if (rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_201)
                {
                    return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.UnknownDev, string.Empty, arrayNo);
                }
            }

            // ch番号
            arrayNo = 1;
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            // Numeric channels must lie in 1..ChannelNum of the inserted module. Letters map A→1
            // and B→2 for RA30_105 and RA30_302 modules, and C→3 and D→4 for RA30_302 only, so "C"
            // on an RA30_105 slot is RangeOver with index 1.
            if (paramArray[arrayNo] != "A" && paramArray[arrayNo] != "B" && paramArray[arrayNo] != "C" && paramArray[arrayNo] != "D")
            {
                var chnum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
                if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > chnum)
                {
                    return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }
            else
            {
                if (paramArray[arrayNo] == "A" || paramArray[arrayNo] == "B")
                {
                    if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                    {
                        return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }

                    if (paramArray[arrayNo] == "A")
                    {
                        chNo = 1;
                    }
                    else
                    {
                        chNo = 2;
                    }
                }
                else if (paramArray[arrayNo] == "C" || paramArray[arrayNo] == "D")
                {
                    if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                    {
                        return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }

                    if (paramArray[arrayNo] == "C")
                    {
                        chNo = 3;
                    }
                    else
                    {
                        chNo = 4;
                    }
                }
            }

            // Channels is indexed zero-based; numeric tokens were checked against ChannelNum,
            // while letters rely on RA30_105 and RA30_302 modules having at least that many
            // channels.
            var channel = rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1];

            // 名称
            var name = channel.Name;
            // Colour is reported 1-based (index 0 becomes 1), and position and zoom as percentages
            // through decimal, e.g. ViewPosition 0.5 becomes 50 and ViewRange 0.25 becomes 25.
            var color = channel.ChannelColorIndex + 1;
            var pos = (float)((decimal)channel.ViewPosition * 100);
            var range = (float)((decimal)channel.ViewRange * 100);

            // ViewMin and ViewMax are counts; ADCountToAnalogWithoutWaveInversion turns them back
            // into engineering values and undoes the negation that the set command applies to
            // inverted RA30_240-family channels.
            var min = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin);
            var max = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax);
            var sheetNo = channel.SheetNo;
            // Drops the first character of the area enum name, so G1 is reported as "1", the same
            // number the set command takes in field 9.
            var area = channel.AssignedAreaName.ToString().Substring(1);
            // Booleans are sent as 0 or 1.
            var view = Convert.ToInt32(channel.ChannelVisibility);
            var inv = Convert.ToInt32(channel.WaveInversion);

            // Reply layout: slot and channel tokens echoed as received, then the name wrapped in
            // 0x02 and 0x03 so commas inside it stay one field, then colour, position, range, min,
            // max, sheet, area, visibility and inversion. Numbers use scientific format with a
            // one-digit mantissa; position and range allow two decimals, min and max sixteen.
            var comStr = paramArray[0] + "," + paramArray[1] + ","
                + (char)0x02 + name + (char)0x03 + ","
                + color + ","
                + pos.ToString("0.0#E+0#") + ","
                + range.ToString("0.0#E+0#") + ","
                + min.ToString("0.0###############E+0#") + ","
                + max.ToString("0.0###############E+0#") + ","
                + sheetNo + "," + area + "," + view + "," + inv;

            // Index -1 marks success; every failure path returns the number of the field that
            // failed.
            return (Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, comStr, -1);
        }

        public static (bool, Models.ComRACentral.UICommandMode, Models.ComRACentral.UICommandErr, string, int) UICommandChDisplaySettingCheck(string[] paramArray,
            RA3100Structure rA3100, MainPageViewModel viewModel)
        {
            // Validates a display-settings command without changing anything and returns (ok,
            // mode, error, text, field index). Missing trailing fields end validation with
            // success, and empty fields are skipped, so only the fields given are checked.
            // UICommandChDisplaySetting parses again with fewer guards, so this check has to pass
            // before it is called.
            var slotNo = -1;
            var chNo = -1;

            var paramSize = 0;
            int arrayNo = 0;

            // slot番号
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            // F selects every slot and is kept as slotNo -1. A concrete slot must hold a module
            // (FailExe otherwise), but RA30_201 modules are not refused here; the set command
            // skips them later.
            if (paramArray[arrayNo] != "F")
            {
                if (!int.TryParse(paramArray[arrayNo], out slotNo) || slotNo < 1 || slotNo > 9)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                if (rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted && rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.FailExe, string.Empty, arrayNo);
                }
            }
            else
            {
                slotNo = -1;
            }

            // ch番号
            arrayNo = 1;
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            if (paramArray[arrayNo] != "F" && paramArray[arrayNo] != "A" && paramArray[arrayNo] != "B" && paramArray[arrayNo] != "C" && paramArray[arrayNo] != "D")
            {
                // With all slots selected, a numeric channel is limited to 1..4 because no single
                // module's ChannelNum applies; the set command then skips slots whose module has
                // fewer channels.
                if (slotNo == -1)
                {
                    if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > 4)
                    {
                        return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                }
                else
                {
                    var chnum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
                    if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > chnum)
                    {
                        return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                }
            }
            else if (paramArray[arrayNo] == "A" || paramArray[arrayNo] == "B")
            {
                // Letters need a concrete slot, so slot F with a letter is RangeOver. Since &&
                // binds tighter than ||, the test reads: slot F, or a module that is neither
                // RA30_105 nor RA30_302.
                if (slotNo == -1 || rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                if (paramArray[arrayNo] == "A")
                {
                    chNo = 1;
                }
                else
                {
                    chNo = 2;
                }
            }
            else if (paramArray[arrayNo] == "C" || paramArray[arrayNo] == "D")
            {
                if (slotNo == -1 || rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                if (paramArray[arrayNo] == "C")
                {
                    chNo = 3;
                }
                else
                {
                    chNo = 4;
                }
            }
            else
            {
                // Channel F is kept as chNo -1, meaning every channel of the selected slot or
                // slots.
                chNo = -1;
            }

            arrayNo = 2;
            // A command ending here is complete; every later field is optional in the same way,
            // and the success tuple carries index 0.
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var name = string.Empty;
                // A non-empty name field must start with 0x02 and end with 0x03. The command was
                // split on commas, so a name containing commas arrives in several elements; the
                // loop joins them back with commas until a piece holds 0x03, dropping any
                // characters after 0x03 in that piece.
                if (paramArray[arrayNo][0] != 0x02)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                bool isFetchSTX = false;
                int i = 0;
                // Example: elements "[0x02]AB" at 2 and "CD[0x03]" at 3 rebuild
                // "[0x02]AB,CD[0x03]", 7 characters with both markers. The loop stops with i = 3,
                // so paramSize = 1 and the colour is read from element 4 instead of 3. No 0x03 in
                // any remaining element gives RangeOver.
                for (i = arrayNo; i < paramArray.Length; i++)
                {
                    for (int j = 0; j < paramArray[i].Length; j++)
                    {
                        if (paramArray[i][j] == 0x03)
                        {
                            name += paramArray[i][j].ToString();
                            isFetchSTX = true;
                            break;
                        }
                        else
                        {
                            name += paramArray[i][j].ToString();
                        }
                    }

                    if (isFetchSTX)
                    {
                        break;
                    }
                    else
                    {
                        name += ",";
                    }
                }

                if (!isFetchSTX)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
                else
                {
                    // The limit of 42 counts both markers, so at most 40 name characters are
                    // accepted.
                    if (name.Length > 42)
                    {
                        return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                    else
                    {
                        paramSize = i - arrayNo;
                    }
                }
            }

            arrayNo = 3;
            // From here each field's element is shifted by paramSize, the number of extra elements
            // the name used, while the index reported on error stays the unshifted field number.
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var color = 0;
                // Colour must be 1..18; the set command stores it zero-based.
                if (!int.TryParse(paramArray[arrayNo + paramSize], out color) || color < 1 || color > 18)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 4;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var pos = 0d;
                // Position is a percentage 0..100, stored later as a fraction 0..1.
                if (!double.TryParse(paramArray[arrayNo + paramSize], out pos) || pos < 0 || pos > 100)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 5;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var range = 0d;
                // Zoom is a percentage 1..100, so a zero zoom can't be requested; it is stored
                // later as 0.01..1.
                if (!double.TryParse(paramArray[arrayNo + paramSize], out range) || range < 1 || range > 100)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 6;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var val = 0d;
                // Min only has to parse as a number; the ViewMin setter clamps it when applied.
                if (!double.TryParse(paramArray[arrayNo + paramSize], out val))
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 7;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var val = 0d;
                // Max likewise only has to parse; the ViewMax setter clamps it when applied, and
                // its order against min is not checked.
                if (!double.TryParse(paramArray[arrayNo + paramSize], out val))
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 8;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var val = 0;
                // Besides 1..SheetCount, the channel must be active and the sheet must have room
                // (CheckRecordActive, CheckSheet). Both helpers pass when slot or channel is F, so
                // broadcasts get these tests per channel only while being applied.
                if (!int.TryParse(paramArray[arrayNo + paramSize], out val) || val < 1 || val > Constant.SheetCount)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                if (!CheckRecordActive(slotNo, chNo, rA3100))
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.FailExe, string.Empty, arrayNo);
                }

                if (!CheckSheet(slotNo, chNo, rA3100, val, viewModel))
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.FailExe, string.Empty, arrayNo);
                }
            }

            arrayNo = 9;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var val = 0;
                // The area number must be 1..MAX_GRAPH_DIVISION and the named channel active; the
                // set command turns it into a G-type area name.
                if (!int.TryParse(paramArray[arrayNo + paramSize], out val) || val < 1 || val > Constant.MAX_GRAPH_DIVISION)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                if (!CheckRecordActive(slotNo, chNo, rA3100))
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.FailExe, string.Empty, arrayNo);
                }
            }

            arrayNo = 10;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                var val = 0;
                // Visibility must be 0 or 1 and the named channel active.
                if (!int.TryParse(paramArray[arrayNo + paramSize], out val) || val < 0 || val > 1)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                if (!CheckRecordActive(slotNo, chNo, rA3100))
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.FailExe, string.Empty, arrayNo);
                }
            }

            arrayNo = 11;
            if (paramArray.Length <= arrayNo + paramSize)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo + paramSize] != string.Empty)
            {
                // For a concrete RA30_105 or RA30_302 slot the inversion field is accepted without
                // parsing; for slot F or any other module type it must be 0 or 1.
                if (slotNo != -1)
                {
                    if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                    {
                        var val = 0;
                        if (!int.TryParse(paramArray[arrayNo + paramSize], out val) || val < 0 || val > 1)
                        {
                            return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                        }
                    }
                }
                else
                {
                    var val = 0;
                    if (!int.TryParse(paramArray[arrayNo + paramSize], out val) || val < 0 || val > 1)
                    {
                        return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                }
            }

            // All given fields passed.
            return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
        }



        public static async Task UICommandChDisplaySetting(string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {
            // Runs on the UI thread through the dispatcher at Normal priority, and the await
            // completes once the lambda has run. Fields are applied as name, colour, position,
            // range, inversion, min, max, sheet, area and visibility, then UpdateView on every
            // targeted channel. An invalid field returns early, keeping fields already applied and
            // skipping the final UpdateView.
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                 () =>
                 {
                     var slotNo = 0;
                     var chNo = 0;
                     var name = string.Empty;
                     var color = 0;
                     var pos = 0d;
                     var range = 0d;
                     var val = 0d;
                     var sheetNo = 0;
                     var areaVal = 0;
                     var view = 0;
                     var inv = 0;
                     var paramSize = 0;

                     int arrayNo = 0;
                     // Slot and channel tokens are read without length checks, relying on
                     // UICommandChDisplaySettingCheck having accepted the command; F again maps to
                     // -1.
                     if (paramArray[arrayNo] != "F")
                     {
                         if (!int.TryParse(paramArray[arrayNo], out slotNo) || slotNo < 0 || slotNo > 9)
                         {
                             return;
                         }
                     }
                     else
                     {
                         slotNo = -1;
                     }

                     arrayNo = 1;
                     // Channel token rules repeat the check: numbers within 1..4 for slot F or
                     // 1..ChannelNum otherwise, letters only on RA30_105 or RA30_302 modules, and
                     // F as -1 for every channel.
                     if (paramArray[arrayNo] != "F" && paramArray[arrayNo] != "A" && paramArray[arrayNo] != "B" && paramArray[arrayNo] != "C" && paramArray[arrayNo] != "D")
                     {
                         if (slotNo == -1)
                         {
                             if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > 4)
                             {
                                 return;
                             }
                         }
                         else
                         {
                             var chnum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
                             if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > chnum)
                             {
                                 return;
                             }
                         }
                     }
                     else if (paramArray[arrayNo] == "A" || paramArray[arrayNo] == "B")
                     {
                         if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                         {
                             return;
                         }

                         if (paramArray[arrayNo] == "A")
                         {
                             chNo = 1;
                         }
                         else
                         {
                             chNo = 2;
                         }
                     }
                     else if (paramArray[arrayNo] == "C" || paramArray[arrayNo] == "D")
                     {
                         if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                         {
                             return;
                         }

                         if (paramArray[arrayNo] == "C")
                         {
                             chNo = 3;
                         }
                         else
                         {
                             chNo = 4;
                         }
                     }
                     else
                     {
                         chNo = -1;
                     }

                     arrayNo = 2;
                     // Name: the comma-split name is rejoined as in the check, and Substring(1,
                     // Length - 2) strips the 0x02 and 0x03 markers, so "[0x02]AB,CD[0x03]"
                     // becomes "AB,CD". paramSize then shifts every later field's element.
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         var str = string.Empty;
                         if (paramArray[arrayNo][0] != 0x02)
                         {
                             return;
                         }

                         var isFetchSTX = false;
                         var i = 0;
                         for (i = arrayNo; i < paramArray.Length; i++)
                         {
                             for (int j = 0; j < paramArray[i].Length; j++)
                             {
                                 if (paramArray[i][j] == 0x03)
                                 {
                                     str += paramArray[i][j].ToString();
                                     isFetchSTX = true;
                                     break;
                                 }
                                 else
                                 {
                                     str += paramArray[i][j].ToString();
                                 }
                             }

                             if (isFetchSTX)
                             {
                                 break;
                             }
                             else
                             {
                                 str += ",";
                             }
                         }

                         if (!isFetchSTX)
                         {
                             return;
                         }
                         else
                         {
                             if (str.Length > 42)
                             {
                                 return;
                             }
                             else
                             {
                                 name = str.Substring(1, str.Length - 2);
                                 paramSize = i - arrayNo;
                                 // Targeting used for every field: a concrete slot updates one
                                 // channel, or for channel F each of its ChannelNum channels. Slot
                                 // F walks all Constant.SlotNum slots, takes Inserted or
                                 // NewInserted ones, skips RA30_201 modules and, for a numeric
                                 // channel, skips modules with fewer channels. Each assignment has
                                 // its own try, so one failing channel doesn't stop the rest.
                                 if (slotNo > 0)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             try
                                             {
                                                 // string.Copy gives each channel its own string
                                                 // instance instead of sharing one object.
                                                 rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].Name = string.Copy(name);
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].Name = string.Copy(name);
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                                 else if (slotNo == -1)
                                 {
                                     for (int k = 0; k < Constant.SlotNum; k++)
                                     {
                                         if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                         {
                                             if (chNo > 0)
                                             {
                                                 if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                                 {
                                                     if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                                     {
                                                         try
                                                         {
                                                             rA3100.Slot[k].Module.Channels[chNo - 1].Name = string.Copy(name);
                                                         }
                                                         catch (Exception)
                                                         {
                                                         }
                                                     }
                                                 }
                                             }
                                             else if (chNo == -1)
                                             {
                                                 for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                                 {
                                                     try
                                                     {
                                                         rA3100.Slot[k].Module.Channels[l].Name = string.Copy(name);
                                                     }
                                                     catch (Exception)
                                                     {
                                                     }
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 3;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // Colour is stored zero-based: the received 1..18 becomes
                         // ChannelColorIndex 0..17, and the get command adds the one back.
                         if (!int.TryParse(paramArray[arrayNo + paramSize], out color) || color < 1 || color > 18)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ChannelColorIndex = color - 1;
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[k].ChannelColorIndex = color - 1;
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                             {
                                                 try
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ChannelColorIndex = color - 1;
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[k].Module.Channels[l].ChannelColorIndex = color - 1;
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 4;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // Position arrives as a percentage and is stored as a fraction, e.g. 25
                         // becomes 0.25, which ViewMaxWithGraph and ViewMinWithGraph use as the
                         // weights of the two span halves.
                         if (!double.TryParse(paramArray[arrayNo + paramSize], out pos) || pos < 0 || pos > 100)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ViewPosition = (float)(pos / 100.0);
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[k].ViewPosition = (float)(pos / 100.0);
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                             {
                                                 try
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ViewPosition = (float)(pos / 100.0);
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[k].Module.Channels[l].ViewPosition = (float)(pos / 100.0);
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 5;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // Zoom 1..100 is stored as 0.01..1; the ViewRange setter would accept up
                         // to 100, so the division by 100 is what puts it on the fraction scale
                         // the view formulas use.
                         if (!double.TryParse(paramArray[arrayNo + paramSize], out range) || range < 1 || range > 100)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ViewRange = (float)(range / 100.0);
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[k].ViewRange = (float)(range / 100.0);
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                             {
                                                 try
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ViewRange = (float)(range / 100.0);
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[k].Module.Channels[l].ViewRange = (float)(range / 100.0);
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }


                     // Inversion (field 11) is applied before min and max (fields 6 and 7)
                     // although it comes last in the command. A real flip swaps and negates
                     // ViewMax and ViewMin, so applying it afterwards would overturn the min and
                     // max just written. RA30_105, RA30_302 and RA30_201 modules keep their
                     // inversion.
                     arrayNo = 11;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         if (!int.TryParse(paramArray[arrayNo + paramSize], out inv) || inv < 0 || inv > 1)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105
                                         && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302
                                         && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             // When the value changes, the WaveInversion setter
                                             // swaps the span and calls UpdateAnalogChView through
                                             // SwapViewMaxViewMin; it always calls
                                             // UpdateConversionScaleOffset afterwards.
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].WaveInversion = Convert.ToBoolean(inv);
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105
                                         && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302
                                         && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].WaveInversion = Convert.ToBoolean(inv);
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105
                                         && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_302
                                         && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo > 0)
                                         {
                                             if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                             {
                                                 try
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].WaveInversion = Convert.ToBoolean(inv);
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                         else if (chNo == -1)
                                         {
                                             for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                             {
                                                 try
                                                 {
                                                     rA3100.Slot[k].Module.Channels[l].WaveInversion = Convert.ToBoolean(inv);
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 6;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // ViewMin: for a concrete slot, RA30_105 and RA30_201 modules are
                         // skipped. The listed RA30_240-family types convert the engineering value
                         // to counts and negate it on inverted channels: 2.5 with scale 0.001 and
                         // offset 0 becomes 2500, or -2500 when inverted. Other types store the
                         // number truncated toward zero, 12.7 → 12. The setter then clamps.
                         if (!double.TryParse(paramArray[arrayNo + paramSize], out val))
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             switch (rA3100.Slot[slotNo - 1].Module.Type)
                                             {
                                                 case (int)Constant.ModuleType.RA30_240:
                                                 case (int)Constant.ModuleType.RA30_241:
                                                 case (int)Constant.ModuleType.RA30_242:
                                                 case (int)Constant.ModuleType.RA30_243:
                                                 case (int)Constant.ModuleType.RA30_244:
                                                 case (int)Constant.ModuleType.RA30_246:
                                                 case (int)Constant.ModuleType.RA30_248:
                                                 case (int)Constant.ModuleType.RA30_250:
                                                 case (int)Constant.ModuleType.RA30_256:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ViewMin = rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].AnalogToADCountForView(val) * (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].WaveInversion ? -1 : 1);
                                                     break;
                                                 default:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ViewMin = (int)val;
                                                     break;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             switch (rA3100.Slot[slotNo - 1].Module.Type)
                                             {
                                                 case (int)Constant.ModuleType.RA30_240:
                                                 case (int)Constant.ModuleType.RA30_241:
                                                 case (int)Constant.ModuleType.RA30_242:
                                                 case (int)Constant.ModuleType.RA30_243:
                                                 case (int)Constant.ModuleType.RA30_244:
                                                 case (int)Constant.ModuleType.RA30_246:
                                                 case (int)Constant.ModuleType.RA30_248:
                                                 case (int)Constant.ModuleType.RA30_250:
                                                 case (int)Constant.ModuleType.RA30_256:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[k].ViewMin = rA3100.Slot[slotNo - 1].Module.Channels[k].AnalogToADCountForView(val) * (rA3100.Slot[slotNo - 1].Module.Channels[k].WaveInversion ? -1 : 1);
                                                     break;
                                                 default:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[k].ViewMin = (int)val;
                                                     break;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             // The all-slots branch has no module-type filter for min and max;
                             // every inserted module that has the channel takes the value through
                             // the same type switch.
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                         {
                                             try
                                             {
                                                 switch (rA3100.Slot[k].Module.Type)
                                                 {
                                                     case (int)Constant.ModuleType.RA30_240:
                                                     case (int)Constant.ModuleType.RA30_241:
                                                     case (int)Constant.ModuleType.RA30_242:
                                                     case (int)Constant.ModuleType.RA30_243:
                                                     case (int)Constant.ModuleType.RA30_244:
                                                     case (int)Constant.ModuleType.RA30_246:
                                                     case (int)Constant.ModuleType.RA30_248:
                                                     case (int)Constant.ModuleType.RA30_250:
                                                     case (int)Constant.ModuleType.RA30_256:
                                                         rA3100.Slot[k].Module.Channels[chNo - 1].ViewMin = rA3100.Slot[k].Module.Channels[chNo - 1].AnalogToADCountForView(val) * (rA3100.Slot[k].Module.Channels[chNo - 1].WaveInversion ? -1 : 1);
                                                         break;
                                                     default:
                                                         rA3100.Slot[k].Module.Channels[chNo - 1].ViewMin = (int)val;
                                                         break;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 switch (rA3100.Slot[k].Module.Type)
                                                 {
                                                     case (int)Constant.ModuleType.RA30_240:
                                                     case (int)Constant.ModuleType.RA30_241:
                                                     case (int)Constant.ModuleType.RA30_242:
                                                     case (int)Constant.ModuleType.RA30_243:
                                                     case (int)Constant.ModuleType.RA30_244:
                                                     case (int)Constant.ModuleType.RA30_246:
                                                     case (int)Constant.ModuleType.RA30_248:
                                                     case (int)Constant.ModuleType.RA30_250:
                                                     case (int)Constant.ModuleType.RA30_256:
                                                         rA3100.Slot[k].Module.Channels[l].ViewMin = rA3100.Slot[k].Module.Channels[l].AnalogToADCountForView(val) * (rA3100.Slot[k].Module.Channels[l].WaveInversion ? -1 : 1);
                                                         break;
                                                     default:
                                                         rA3100.Slot[k].Module.Channels[l].ViewMin = (int)val;
                                                         break;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 7;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // ViewMax follows the same rules as ViewMin, including the negation for
                         // inverted RA30_240-family channels; ViewMax is not forced above ViewMin,
                         // and ViewMaxWithGraph and ViewMinWithGraph reorder the pair when read.
                         if (!double.TryParse(paramArray[arrayNo + paramSize], out val))
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             switch (rA3100.Slot[slotNo - 1].Module.Type)
                                             {
                                                 case (int)Constant.ModuleType.RA30_240:
                                                 case (int)Constant.ModuleType.RA30_241:
                                                 case (int)Constant.ModuleType.RA30_242:
                                                 case (int)Constant.ModuleType.RA30_243:
                                                 case (int)Constant.ModuleType.RA30_244:
                                                 case (int)Constant.ModuleType.RA30_246:
                                                 case (int)Constant.ModuleType.RA30_248:
                                                 case (int)Constant.ModuleType.RA30_250:
                                                 case (int)Constant.ModuleType.RA30_256:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ViewMax = rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].AnalogToADCountForView(val) * (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].WaveInversion ? -1 : 1);
                                                     break;
                                                 default:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ViewMax = (int)val;
                                                     break;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             switch (rA3100.Slot[slotNo - 1].Module.Type)
                                             {
                                                 case (int)Constant.ModuleType.RA30_240:
                                                 case (int)Constant.ModuleType.RA30_241:
                                                 case (int)Constant.ModuleType.RA30_242:
                                                 case (int)Constant.ModuleType.RA30_243:
                                                 case (int)Constant.ModuleType.RA30_244:
                                                 case (int)Constant.ModuleType.RA30_246:
                                                 case (int)Constant.ModuleType.RA30_248:
                                                 case (int)Constant.ModuleType.RA30_250:
                                                 case (int)Constant.ModuleType.RA30_256:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[k].ViewMax = rA3100.Slot[slotNo - 1].Module.Channels[k].AnalogToADCountForView(val) * (rA3100.Slot[slotNo - 1].Module.Channels[k].WaveInversion ? -1 : 1);
                                                     break;
                                                 default:
                                                     rA3100.Slot[slotNo - 1].Module.Channels[k].ViewMax = (int)val;
                                                     break;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                         {
                                             try
                                             {
                                                 switch (rA3100.Slot[k].Module.Type)
                                                 {
                                                     case (int)Constant.ModuleType.RA30_240:
                                                     case (int)Constant.ModuleType.RA30_241:
                                                     case (int)Constant.ModuleType.RA30_242:
                                                     case (int)Constant.ModuleType.RA30_243:
                                                     case (int)Constant.ModuleType.RA30_244:
                                                     case (int)Constant.ModuleType.RA30_246:
                                                     case (int)Constant.ModuleType.RA30_248:
                                                     case (int)Constant.ModuleType.RA30_250:
                                                     case (int)Constant.ModuleType.RA30_256:
                                                         rA3100.Slot[k].Module.Channels[chNo - 1].ViewMax = rA3100.Slot[k].Module.Channels[chNo - 1].AnalogToADCountForView(val) * (rA3100.Slot[k].Module.Channels[chNo - 1].WaveInversion ? -1 : 1);
                                                         break;
                                                     default:
                                                         rA3100.Slot[k].Module.Channels[chNo - 1].ViewMax = (int)val;
                                                         break;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 switch (rA3100.Slot[k].Module.Type)
                                                 {
                                                     case (int)Constant.ModuleType.RA30_240:
                                                     case (int)Constant.ModuleType.RA30_241:
                                                     case (int)Constant.ModuleType.RA30_242:
                                                     case (int)Constant.ModuleType.RA30_243:
                                                     case (int)Constant.ModuleType.RA30_244:
                                                     case (int)Constant.ModuleType.RA30_246:
                                                     case (int)Constant.ModuleType.RA30_248:
                                                     case (int)Constant.ModuleType.RA30_250:
                                                     case (int)Constant.ModuleType.RA30_256:
                                                         rA3100.Slot[k].Module.Channels[l].ViewMax = rA3100.Slot[k].Module.Channels[l].AnalogToADCountForView(val) * (rA3100.Slot[k].Module.Channels[l].WaveInversion ? -1 : 1);
                                                         break;
                                                     default:
                                                         rA3100.Slot[k].Module.Channels[l].ViewMax = (int)val;
                                                         break;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 8;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // Sheet changes go only to active channels, and only when the target
                         // sheet has room: WaveCount <= YTChartWaveNum - 8 for RA30_105 modules
                         // and <= YTChartWaveNum - 1 for others. A full sheet leaves SheetNo
                         // unchanged without an error.
                         if (!int.TryParse(paramArray[arrayNo + paramSize], out sheetNo) || sheetNo < 1 || sheetNo > Constant.SheetCount)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].Active)
                                             {
                                                 if (rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_105)
                                                 {
                                                     if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 8)
                                                     {
                                                         rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].SheetNo = sheetNo;
                                                     }
                                                 }
                                                 else
                                                 {
                                                     if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 1)
                                                     {
                                                         rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].SheetNo = sheetNo;
                                                     }
                                                 }
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[slotNo - 1].Module.Channels[k].Active)
                                                 {
                                                     if (rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_105)
                                                     {
                                                         if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 8)
                                                         {
                                                             rA3100.Slot[slotNo - 1].Module.Channels[k].SheetNo = sheetNo;
                                                         }
                                                     }
                                                     else
                                                     {
                                                         if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 1)
                                                         {
                                                             rA3100.Slot[slotNo - 1].Module.Channels[k].SheetNo = sheetNo;
                                                         }
                                                     }
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[chNo - 1].Active)
                                                     {
                                                         if (rA3100.Slot[k].Module.Type == (int)Constant.ModuleType.RA30_105)
                                                         {
                                                             if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 8)
                                                             {
                                                                 rA3100.Slot[k].Module.Channels[chNo - 1].SheetNo = sheetNo;
                                                             }
                                                         }
                                                         else
                                                         {
                                                             if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 1)
                                                             {
                                                                 rA3100.Slot[k].Module.Channels[chNo - 1].SheetNo = sheetNo;
                                                             }
                                                         }
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[l].Active)
                                                 {
                                                     if (rA3100.Slot[k].Module.Type == (int)Constant.ModuleType.RA30_105)
                                                     {
                                                         if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 8)
                                                         {
                                                             rA3100.Slot[k].Module.Channels[l].SheetNo = sheetNo;
                                                         }
                                                     }
                                                     else
                                                     {
                                                         if (viewModel.SheetSettingArray[sheetNo - 1].WaveCount <= Constant.YTChartWaveNum - 1)
                                                         {
                                                             rA3100.Slot[k].Module.Channels[l].SheetNo = sheetNo;
                                                         }
                                                     }
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 9;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // Area number n becomes a G-type area name through
                         // GraphSetting.GetAreaName and is resolved against the monitor graph
                         // setting by SetAssignedAreaName, which also triggers UpdateView through
                         // the AssignedArea setter; inactive channels keep their area.
                         if (!int.TryParse(paramArray[arrayNo + paramSize], out areaVal) || areaVal < 1 || areaVal > Constant.MAX_GRAPH_DIVISION)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].Active)
                                             {
                                                 var areaName = GraphSetting.GetAreaName(GraphSetting.AreaType.G, areaVal);
                                                 rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].SetAssignedAreaName(areaName, viewModel.GraphSetting_Monitor);
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[slotNo - 1].Module.Channels[k].Active)
                                                 {
                                                     var areaName = GraphSetting.GetAreaName(GraphSetting.AreaType.G, areaVal);
                                                     rA3100.Slot[slotNo - 1].Module.Channels[k].SetAssignedAreaName(areaName, viewModel.GraphSetting_Monitor);
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[chNo - 1].Active)
                                                     {
                                                         var areaName = GraphSetting.GetAreaName(GraphSetting.AreaType.G, areaVal);
                                                         rA3100.Slot[k].Module.Channels[chNo - 1].SetAssignedAreaName(areaName, viewModel.GraphSetting_Monitor);
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[l].Active)
                                                 {
                                                     var areaName = GraphSetting.GetAreaName(GraphSetting.AreaType.G, areaVal);
                                                     rA3100.Slot[k].Module.Channels[l].SetAssignedAreaName(areaName, viewModel.GraphSetting_Monitor);
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 10;
                     if (paramArray.Length > arrayNo + paramSize && paramArray[arrayNo + paramSize] != string.Empty)
                     {
                         // Visibility is written only to active channels and never to RA30_105
                         // modules; Convert.ToBoolean maps 0 to false and 1 to true.
                         if (!int.TryParse(paramArray[arrayNo + paramSize], out view) || view < 0 || view > 1)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].Active && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105)
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ChannelVisibility = Convert.ToBoolean(view);
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[slotNo - 1].Module.Channels[k].Active && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105)
                                                 {
                                                     rA3100.Slot[slotNo - 1].Module.Channels[k].ChannelVisibility = Convert.ToBoolean(view);
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                             {

                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[chNo - 1].Active && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105)
                                                     {
                                                         rA3100.Slot[k].Module.Channels[chNo - 1].ChannelVisibility = Convert.ToBoolean(view);
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[l].Active && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105)
                                                 {
                                                     rA3100.Slot[k].Module.Channels[l].ChannelVisibility = Convert.ToBoolean(view);
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     // Final refresh of the same target set, reached only when no field returned
                     // early; it also runs when the command carried nothing but slot and channel.
                     if (slotNo > 0)
                     {
                         if (rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                         {
                             if (chNo > 0)
                             {
                                 if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                 {
                                     try
                                     {
                                         rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].UpdateView();
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                             }
                             else if (chNo == -1)
                             {
                                 if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[k].UpdateView();
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                     }
                     else if (slotNo == -1)
                     {
                         for (int k = 0; k < Constant.SlotNum; k++)
                         {
                             if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (chNo > 0)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo <= rA3100.Slot[k].Module.ChannelNum)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[k].Module.Channels[chNo - 1].UpdateView();
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                     {
                                         try
                                         {
                                             rA3100.Slot[k].Module.Channels[l].UpdateView();
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 });
        }

        public static (Models.ComRACentral.UICommandMode, Models.ComRACentral.UICommandErr, string, int) UIGetCommandChConversionSetting(string[] paramArray, RA3100Structure rA3100)
        {
            // Reports a channel's conversion settings: type, gain, offset, the two before/after
            // point pairs and the unit index. RA30_105 and RA30_201 slots are refused as
            // UnknownDev at the slot step, so a letter channel can only succeed on an RA30_302
            // module.
            var slotNo = -1;
            var chNo = -1;
            int arrayNo = 0;

            // slot番号
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            if (!int.TryParse(paramArray[arrayNo], out slotNo) || slotNo < 1 || slotNo > 9)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
            }

            if (rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted && rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.UnknownDev, string.Empty, arrayNo);
            }
            else
            {
                if (rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_105 || rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_201)
                {
                    return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.UnknownDev, string.Empty, arrayNo);
                }
            }

            // ch番号
            arrayNo = 1;
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            if (paramArray[arrayNo] != "A" && paramArray[arrayNo] != "B" && paramArray[arrayNo] != "C" && paramArray[arrayNo] != "D")
            {
                var chnum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
                if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > chnum)
                {
                    return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }
            else
            {
                if (paramArray[arrayNo] == "A" || paramArray[arrayNo] == "B")
                {
                    if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                    {
                        return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }

                    if (paramArray[arrayNo] == "A")
                    {
                        chNo = 1;
                    }
                    else
                    {
                        chNo = 2;
                    }
                }
                else if (paramArray[arrayNo] == "C" || paramArray[arrayNo] == "D")
                {
                    if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                    {
                        return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }

                    if (paramArray[arrayNo] == "C")
                    {
                        chNo = 3;
                    }
                    else
                    {
                        chNo = 4;
                    }
                }
            }

            var channel = rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1];
            // The conversion type is sent as the enum's integer value; the set command maps 0, 1
            // and 2 to None, Correnction and Points.
            var conversionType = (int)channel.ConversionSetting.ConversionType;
            var gain = channel.ConversionSetting.ConversionGain;
            var offset = channel.ConversionSetting.ConversionOffset;
            var before1 = channel.ConversionSetting.BeforeValue1;
            var conversion1 = channel.ConversionSetting.ConversionValue1;
            var before2 = channel.ConversionSetting.BeforeValue2;
            var conversion2 = channel.ConversionSetting.ConversionValue2;
            var unitIndex = channel.ConversionSetting.ConversionUnitIndex;

            // Each float is written in scientific form with one mantissa digit and up to eight
            // decimals, then the unit index as an integer; the slot and channel tokens are echoed
            // unchanged.
            var comStr = paramArray[0] + "," + paramArray[1] + "," + conversionType + ","
                + gain.ToString("0.0#######E+0#") + ","
                + offset.ToString("0.0#######E+0#") + ","
                + before1.ToString("0.0#######E+0#") + ","
                + conversion1.ToString("0.0#######E+0#") + ","
                + before2.ToString("0.0#######E+0#") + ","
                + conversion2.ToString("0.0#######E+0#") + ","
                + unitIndex;

            return (Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, comStr, -1);
        }

        public static (bool, Models.ComRACentral.UICommandMode, Models.ComRACentral.UICommandErr, string, int) UICommandChConversionSettingCheck(string[] paramArray, RA3100Structure rA3100)
        {
            // Validation twin of UICommandChConversionSetting. Unlike the display check it refuses
            // RA30_105 and RA30_201 slots with FailExe, reports a letter on the wrong module as
            // ParamDefect, and has no name field, so every field stays at its fixed index.
            var slotNo = -1;
            var chNo = -1;
            int arrayNo = 0;

            // slot番号
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            if (paramArray[arrayNo] != "F")
            {
                if (!int.TryParse(paramArray[arrayNo], out slotNo) || slotNo < 1 || slotNo > 9)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }

                if (rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted && rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted ||
                    rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_105 || rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_201)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.FailExe, string.Empty, arrayNo);
                }
            }
            else
            {
                slotNo = -1;
            }

            // ch番号
            arrayNo = 1;
            if (paramArray.Length <= arrayNo || paramArray[arrayNo] == string.Empty)
            {
                return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
            }

            if (paramArray[arrayNo] != "F" && paramArray[arrayNo] != "A" && paramArray[arrayNo] != "B" && paramArray[arrayNo] != "C" && paramArray[arrayNo] != "D")
            {
                if (slotNo == -1)
                {
                    if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > 4)
                    {
                        return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                }
                else
                {
                    var chnum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
                    if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > chnum)
                    {
                        return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                }
            }
            else if (paramArray[arrayNo] == "A" || paramArray[arrayNo] == "B")
            {
                if (slotNo == -1 || rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
                }

                if (paramArray[arrayNo] == "A")
                {
                    chNo = 1;
                }
                else
                {
                    chNo = 2;
                }
            }
            else if (paramArray[arrayNo] == "C" || paramArray[arrayNo] == "D")
            {
                if (slotNo == -1 || rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, string.Empty, arrayNo);
                }

                if (paramArray[arrayNo] == "C")
                {
                    chNo = 3;
                }
                else
                {
                    chNo = 4;
                }
            }
            else
            {
                chNo = -1;
            }

            // Field 2 is the conversion type 0..2; fields 3 to 8 are gain, offset and the two
            // point pairs, each within GainOffsetMinValue..GainOffsetMaxValue; field 9 is the unit
            // index 0..11. A missing trailing field ends validation with success, and an empty one
            // is skipped.
            arrayNo = 2;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var convSetType = 0;
                if (!int.TryParse(paramArray[arrayNo], out convSetType) || convSetType < 0 || convSetType > 2)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 3;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var gain = 0d;
                if (!double.TryParse(paramArray[arrayNo], out gain) || gain < Constant.GainOffsetMinValue || gain > Constant.GainOffsetMaxValue)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 4;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var offset = 0d;
                if (!double.TryParse(paramArray[arrayNo], out offset) || offset < Constant.GainOffsetMinValue || offset > Constant.GainOffsetMaxValue)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 5;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var befor1 = 0d;
                if (!double.TryParse(paramArray[arrayNo], out befor1) || befor1 < Constant.GainOffsetMinValue || befor1 > Constant.GainOffsetMaxValue)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 6;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var convert1 = 0d;
                if (!double.TryParse(paramArray[arrayNo], out convert1) || convert1 < Constant.GainOffsetMinValue || convert1 > Constant.GainOffsetMaxValue)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 7;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var befor2 = 0d;
                if (!double.TryParse(paramArray[arrayNo], out befor2) || befor2 < Constant.GainOffsetMinValue || befor2 > Constant.GainOffsetMaxValue)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 8;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var convert2 = 0d;
                if (!double.TryParse(paramArray[arrayNo], out convert2) || convert2 < Constant.GainOffsetMinValue || convert2 > Constant.GainOffsetMaxValue)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 9;
            if (paramArray.Length <= arrayNo)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
            }

            if (paramArray[arrayNo] != string.Empty)
            {
                var unitIndex = 0;
                if (!int.TryParse(paramArray[arrayNo], out unitIndex) || unitIndex < 0 || unitIndex > 11)
                {
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, string.Empty, 0);
        }

        public static async Task UICommandChConversionSetting(string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {
            // Applies a conversion command on the UI dispatcher. The type is written first, so the
            // gain and offset, stored only on Correnction channels, and the point values, stored
            // only on Points channels, see a type set in the same command. Finally each targeted
            // channel recomputes its scale and offset, then its unit text.
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                 () =>
                 {
                     int arrayNo;
                     int slotNo;
                     int chNo;
                     int conversionType;
                     var gain = 0.0;
                     var offset = 0.0;
                     var before1 = 0d;
                     var conversion1 = 0d;
                     var before2 = 0d;
                     var conversion2 = 0d;
                     int unitIndex;

                     arrayNo = 0;
                     // Slot and channel parsing repeats UICommandChConversionSettingCheck without
                     // its length guards, so that check has to pass first; RA30_105 and RA30_201
                     // slots end the command silently.
                     if (paramArray[arrayNo] != "F")
                     {
                         if (!int.TryParse(paramArray[arrayNo], out slotNo) || slotNo < 1 || slotNo > 9)
                         {
                             return;
                         }

                         if (rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted && rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted ||
                             rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_105 || rA3100.Slot[slotNo - 1].Module.Type == (int)Constant.ModuleType.RA30_201)
                         {
                             return;
                         }
                     }
                     else
                     {
                         slotNo = -1;
                     }

                     arrayNo = 1;
                     if (paramArray[arrayNo] != "F" && paramArray[arrayNo] != "A" && paramArray[arrayNo] != "B" && paramArray[arrayNo] != "C" && paramArray[arrayNo] != "D")
                     {
                         if (slotNo == -1)
                         {
                             if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > 4)
                             {
                                 return;
                             }
                         }
                         else
                         {
                             var chnum = rA3100.Slot[slotNo - 1].Module.ChannelNum;
                             if (!int.TryParse(paramArray[arrayNo], out chNo) || chNo < 1 || chNo > chnum)
                             {
                                 return;
                             }
                         }
                     }
                     else if (paramArray[arrayNo] == "A" || paramArray[arrayNo] == "B")
                     {
                         if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                         {
                             return;
                         }

                         if (paramArray[arrayNo] == "A")
                         {
                             chNo = 1;
                         }
                         else
                         {
                             chNo = 2;
                         }
                     }
                     else if (paramArray[arrayNo] == "C" || paramArray[arrayNo] == "D")
                     {
                         if (rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_302)
                         {
                             return;
                         }

                         if (paramArray[arrayNo] == "C")
                         {
                             chNo = 3;
                         }
                         else
                         {
                             chNo = 4;
                         }
                     }
                     else
                     {
                         chNo = -1;
                     }

                     arrayNo = 2;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         if (!int.TryParse(paramArray[arrayNo], out conversionType) || conversionType < 0 || conversionType > 2)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         // Codes map 0 → None, 1 → Correnction and 2 → Points; the
                                         // range check above admits no other code, so the initial
                                         // None only satisfies definite assignment.
                                         var type = ConversionSetting.ConversionTypeEnum.None;
                                         switch (conversionType)
                                         {
                                             case 0:
                                                 type = ConversionSetting.ConversionTypeEnum.None;
                                                 break;
                                             case 1:
                                                 type = ConversionSetting.ConversionTypeEnum.Correnction;
                                                 break;
                                             case 2:
                                                 type = ConversionSetting.ConversionTypeEnum.Points;
                                                 break;
                                         }

                                         rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionType = type;
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             var type = ConversionSetting.ConversionTypeEnum.None;
                                             switch (conversionType)
                                             {
                                                 case 0:
                                                     type = ConversionSetting.ConversionTypeEnum.None;
                                                     break;
                                                 case 1:
                                                     type = ConversionSetting.ConversionTypeEnum.Correnction;
                                                     break;
                                                 case 2:
                                                     type = ConversionSetting.ConversionTypeEnum.Points;
                                                     break;
                                             }

                                             rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionType = type;
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (chNo > 0)
                                     {
                                         // Here the all-slots branch compares chNo with each
                                         // module's ChannelNum. The later gain, offset, point and
                                         // unit fields do not, and an out-of-range index there
                                         // ends in that channel's catch.
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && chNo <= rA3100.Slot[k].Module.ChannelNum)
                                         {
                                             try
                                             {
                                                 var type = ConversionSetting.ConversionTypeEnum.None;
                                                 switch (conversionType)
                                                 {
                                                     case 0:
                                                         type = ConversionSetting.ConversionTypeEnum.None;
                                                         break;
                                                     case 1:
                                                         type = ConversionSetting.ConversionTypeEnum.Correnction;
                                                         break;
                                                     case 2:
                                                         type = ConversionSetting.ConversionTypeEnum.Points;
                                                         break;
                                                 }

                                                 rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionType = type;
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 var type = ConversionSetting.ConversionTypeEnum.None;
                                                 switch (conversionType)
                                                 {
                                                     case 0:
                                                         type = ConversionSetting.ConversionTypeEnum.None;
                                                         break;
                                                     case 1:
                                                         type = ConversionSetting.ConversionTypeEnum.Correnction;
                                                         break;
                                                     case 2:
                                                         type = ConversionSetting.ConversionTypeEnum.Points;
                                                         break;
                                                 }

                                                 rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionType = type;
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 3;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         // Gain is narrowed to float when stored; a channel not in Correnction
                         // mode keeps its gain, and no error is raised.
                         if (!double.TryParse(paramArray[arrayNo], out gain) || gain < Constant.GainOffsetMinValue || gain > Constant.GainOffsetMaxValue)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionGain = (float)gain;
                                         }
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionGain = (float)gain;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo > 0)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionGain = (float)gain;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                         else if (chNo == -1)
                                         {
                                             for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                                     {
                                                         rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionGain = (float)gain;
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 4;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         // Offset follows the gain rules: the same limits, float storage, and
                         // Correnction channels only.
                         if (!double.TryParse(paramArray[arrayNo], out offset) || offset < Constant.GainOffsetMinValue || offset > Constant.GainOffsetMaxValue)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionOffset = (float)offset;
                                         }
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionOffset = (float)offset;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo > 0)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionOffset = (float)offset;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                         else if (chNo == -1)
                                         {
                                             for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Correnction)
                                                     {
                                                         rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionOffset = (float)offset;
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 5;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         // Point values go only to channels in Points mode; fields 5 to 8 are
                         // applied one by one, so a command with the other fields empty changes a
                         // single point value.
                         if (!double.TryParse(paramArray[arrayNo], out before1) || before1 < Constant.GainOffsetMinValue || before1 > Constant.GainOffsetMaxValue)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.BeforeValue1 = (float)before1;
                                         }
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.BeforeValue1 = (float)before1;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo > 0)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.BeforeValue1 = (float)before1;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                         else if (chNo == -1)
                                         {
                                             for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                     {
                                                         rA3100.Slot[k].Module.Channels[l].ConversionSetting.BeforeValue1 = (float)before1;
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 6;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         if (!double.TryParse(paramArray[arrayNo], out conversion1) || conversion1 < Constant.GainOffsetMinValue || conversion1 > Constant.GainOffsetMaxValue)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionValue1 = (float)conversion1;
                                         }
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionValue1 = (float)conversion1;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo > 0)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionValue1 = (float)conversion1;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                         else if (chNo == -1)
                                         {
                                             for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                     {
                                                         rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionValue1 = (float)conversion1;
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 7;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         if (!double.TryParse(paramArray[arrayNo], out before2) || before2 < Constant.GainOffsetMinValue || before2 > Constant.GainOffsetMaxValue)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.BeforeValue2 = (float)before2;
                                         }
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.BeforeValue2 = (float)before2;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo > 0)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.BeforeValue2 = (float)before2;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                         else if (chNo == -1)
                                         {
                                             for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                     {
                                                         rA3100.Slot[k].Module.Channels[l].ConversionSetting.BeforeValue2 = (float)before2;
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     arrayNo = 8;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         if (!double.TryParse(paramArray[arrayNo], out conversion2) || conversion2 < Constant.GainOffsetMinValue || conversion2 > Constant.GainOffsetMaxValue)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         if (rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionValue2 = (float)conversion2;
                                         }
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             if (rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                             {
                                                 rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionValue2 = (float)conversion2;
                                             }
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                                 {
                                     if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                     {
                                         if (chNo > 0)
                                         {
                                             try
                                             {
                                                 if (rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                 {
                                                     rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionValue2 = (float)conversion2;
                                                 }
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                         else if (chNo == -1)
                                         {
                                             for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                             {
                                                 try
                                                 {
                                                     if (rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.Points)
                                                     {
                                                         rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionValue2 = (float)conversion2;
                                                     }
                                                 }
                                                 catch (Exception)
                                                 {
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                     arrayNo = 9;
                     if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                     {
                         // The unit index 0..11 is written regardless of the conversion type; the
                         // text itself is refreshed by UpdateUnitText at the end.
                         if (!int.TryParse(paramArray[arrayNo], out unitIndex) || unitIndex < 0 || unitIndex > 11)
                         {
                             return;
                         }

                         if (slotNo > 0)
                         {
                             if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                                 rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                             {
                                 if (chNo > 0)
                                 {
                                     try
                                     {
                                         rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].ConversionSetting.ConversionUnitIndex = unitIndex;
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                                 else if (chNo == -1)
                                 {
                                     for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                     {
                                         try
                                         {
                                             rA3100.Slot[slotNo - 1].Module.Channels[k].ConversionSetting.ConversionUnitIndex = unitIndex;
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                 }
                             }
                         }
                         else if (slotNo == -1)
                         {
                             for (int k = 0; k < Constant.SlotNum; k++)
                             {
                                 if ((rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted) &&
                                    rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                 {
                                     if (chNo > 0)
                                     {
                                         if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[k].Module.Channels[chNo - 1].ConversionSetting.ConversionUnitIndex = unitIndex;
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[k].Module.Channels[l].ConversionSetting.ConversionUnitIndex = unitIndex;
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }

                     // UpdateConversionScaleOffset runs before UpdateUnitText, so scale, offset
                     // and printed widths reflect the new settings before the unit text and SI
                     // prefix are refreshed. Reached only when no field returned early.
                     if (slotNo > 0)
                     {
                         if ((rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo - 1].Status == Slot.SlotStatus.NewInserted) &&
                             rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[slotNo - 1].Module.Type != (int)Constant.ModuleType.RA30_201)
                         {
                             if (chNo > 0)
                             {
                                 try
                                 {
                                     rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].UpdateConversionScaleOffset();
                                     rA3100.Slot[slotNo - 1].Module.Channels[chNo - 1].UpdateUnitText();
                                 }
                                 catch (Exception)
                                 {
                                 }
                             }
                             else if (chNo == -1)
                             {
                                 for (int k = 0; k < rA3100.Slot[slotNo - 1].Module.ChannelNum; k++)
                                 {
                                     try
                                     {
                                         rA3100.Slot[slotNo - 1].Module.Channels[k].UpdateConversionScaleOffset();
                                         rA3100.Slot[slotNo - 1].Module.Channels[k].UpdateUnitText();
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }
                             }
                         }
                     }
                     else if (slotNo == -1)
                     {
                         for (int k = 0; k < Constant.SlotNum; k++)
                         {
                             if (rA3100.Slot[k].Status == Slot.SlotStatus.Inserted || rA3100.Slot[k].Status == Slot.SlotStatus.NewInserted)
                             {
                                 if (rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_105 && rA3100.Slot[k].Module.Type != (int)Constant.ModuleType.RA30_201)
                                 {
                                     if (chNo > 0)
                                     {
                                         try
                                         {
                                             rA3100.Slot[k].Module.Channels[chNo - 1].UpdateConversionScaleOffset();
                                             rA3100.Slot[k].Module.Channels[chNo - 1].UpdateUnitText();
                                         }
                                         catch (Exception)
                                         {
                                         }
                                     }
                                     else if (chNo == -1)
                                     {
                                         for (int l = 0; l < rA3100.Slot[k].Module.ChannelNum; l++)
                                         {
                                             try
                                             {
                                                 rA3100.Slot[k].Module.Channels[l].UpdateConversionScaleOffset();
                                                 rA3100.Slot[k].Module.Channels[l].UpdateUnitText();
                                             }
                                             catch (Exception)
                                             {
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 });
        }

        public void UpdateAnalogChView(float max, float min)
        {
            // Recomputes the scales and zero positions used to draw this channel on the YT graph,
            // the printout and the thumbnail. aV is the count span ViewMax - ViewMin and cV the
            // span of the arguments; cV cancels from every formula, so the arguments only matter
            // through the zero test. ConversionSetting must be set for this first line.
            this.UnitText = this.ConversionSetting.GetUnitText();
            decimal aV = this.ViewMax - this.ViewMin;
            float cV = max - min;
            // A zero span on either side resets all six values to neutral, with scales 1 and
            // positions 0.5.
            if (aV == 0 || cV == 0)
            {
                this.ViewZeropos = 0.5f;
                this.ViewScale = 1;
                this.PrintScale = 1;
                this.PrintZeropos = 0.5f;
                this.ThumbnailScale = 1;
                this.ThumbnailPos = 0.5f;
                return;
            }

            // ThumbnailScale reduces to -ThumbnailHeight / aV and ThumbnailPos to -ViewMin / aV,
            // the fraction of the span below count zero. With ViewMax 32000 and ViewMin -32000,
            // ThumbnailPos is 0.5 and ThumbnailScale is -ThumbnailHeight / 64000. Both are set
            // before the area test, so they hold even when the view values fall back.
            this.ThumbnailScale = (float)((decimal)-Constant.ThumbnailHeight / (decimal)cV * ((decimal)cV / aV));
            this.ThumbnailPos = (float)(-1m / (this.ViewMax - this.ViewMin) * (decimal)this.ViewMin);

            // Without an assigned area or view model the row counts are unknown, so only the
            // thumbnail values are computed and the view and print values return to neutral.
            if (this.AssignedArea == null || this.MainViewModel == null)
            {
                this.ViewZeropos = 0.5f;
                this.ViewScale = 1;
                this.PrintScale = 1;
                this.PrintZeropos = 0.5f;
                return;
            }

            // With TSP/BSP display off, the rows of those two areas are removed from the line
            // count and the TSP rows from yViewLength, the row where the assigned area ends;
            // printing always uses the full PrintTextLineCount.
            int printTextLineCount = Constant.PrintTextLineCount;
            int yViewLength = this.AssignedArea.RowRangeOffset + this.AssignedArea.RowNumber;
            if (!this.Graph.YTDispTSPBPSEnable)
            {
                printTextLineCount = Constant.PrintTextLineCount - this.Graph.GetArea(GraphSetting.AreaName.TSP).RowNumber
                    - this.Graph.GetArea(GraphSetting.AreaName.BSP).RowNumber;
                yViewLength = this.AssignedArea.RowRangeOffset + this.AssignedArea.RowNumber - this.Graph.GetArea(GraphSetting.AreaName.TSP).RowNumber;
            }

            // ViewScale reduces to -YTTemptVtcPoint * ViewRange * RowNumber / (aV * line count):
            // the area's share of the lines, scaled by zoom and divided by the count span, with a
            // negative sign. PrintScale uses PrintYTImageWidth, a positive sign and the full
            // PrintTextLineCount.
            this.ViewScale = (float)((decimal)-Constant.YTTemptVtcPoint / (decimal)cV * (decimal)this.ViewRange *
                ((decimal)cV / aV) * (decimal)(this.AssignedArea.RowNumber) / (decimal)printTextLineCount);

            this.PrintScale = (float)((decimal)Constant.PrintYTImageWidth / (decimal)cV * (decimal)this.ViewRange *
                ((decimal)cV / aV) * (decimal)(this.AssignedArea.RowNumber) / (decimal)Constant.PrintTextLineCount);

            // ViewZeropos combines count zero's place in the zoomed span with the area's offset.
            // With ViewMax 32000, ViewMin -32000, ViewRange 1, ViewPosition 0.5, RowNumber 10,
            // RowRangeOffset 0 and 20 lines, the bracket is 0.5 + 0.5 - 0.5 = 0.5 and the result
            // is 10/20 * 0.5 + (20 - 10)/20 = 0.75. PrintZeropos repeats this with the full line
            // count and area end.
            this.ViewZeropos = (float)((decimal)this.AssignedArea.RowNumber / (decimal)printTextLineCount *
                (((decimal)-this.ViewRange / (this.ViewMax - this.ViewMin)) * (decimal)this.ViewMin +
                ((decimal)this.ViewPosition - ((decimal)this.ViewRange / 2))) + (decimal)(printTextLineCount - yViewLength) / (decimal)printTextLineCount);

            this.PrintZeropos = (float)((decimal)this.AssignedArea.RowNumber / (decimal)Constant.PrintTextLineCount *
                (((decimal)-this.ViewRange / (this.ViewMax - this.ViewMin)) * (decimal)this.ViewMin +
                ((decimal)this.ViewPosition - ((decimal)this.ViewRange / 2))) + (decimal)(Constant.PrintTextLineCount - (this.AssignedArea.RowRangeOffset + this.AssignedArea.RowNumber)) / (decimal)Constant.PrintTextLineCount);
        }

        /// <summary>
        /// YTグラフで表示するかどうかの判定
        /// </summary>
        public bool GetChannelVisibilityForYT()
        {
            // A channel is shown only when a Graph is set, its area name maps to a graph, it is
            // visible, the graph number is below DivisionNumber, an area object is assigned and it
            // is Active. With DivisionNumber 2, a graph whose number converts to 2 is hidden.
            if (this.Graph == null)
            {
                return false;
            }

            if (!GraphSetting.ConvertAreaName2GraphName(this.AssignedAreaName, out GraphSetting.GraphName graphNo))
            {
                return false;
            }

            var ret = this.ChannelVisibility;
            if (this.Type == (int)Constant.ModuleType.RA30_105)
            {
                // The cast uses as, so a Type of RA30_105 must come with a ModuleRA30_105Channel
                // object; the result is then visible if any of its eight sub-channel flags is set.
                var tmp = this as ModuleRA30_105Channel;
                ret = tmp.ChannelCh1Visibility || tmp.ChannelCh2Visibility || tmp.ChannelCh3Visibility || tmp.ChannelCh4Visibility
                    || tmp.ChannelCh5Visibility || tmp.ChannelCh6Visibility || tmp.ChannelCh7Visibility || tmp.ChannelCh8Visibility;
            }

            return ret && this.Graph.DivisionNumber > (int)graphNo && this.AssignedArea != null && this.Active;
        }

        protected virtual void InitViewMaxViewMin()
        {
            // Sets the view span to the full count range through the setters, so the clamp
            // applies; with the defaults that is 32000 and -32000.
            this.ViewMax = this.Max;
            this.ViewMin = this.Min;
        }

        protected virtual decimal InputRestrictionsViewMaxViewMin(decimal value)
        {
            // Base clamp to 100 times the count limits, computed in int: with Max 32000 and Min
            // -32000 the bounds are 3,200,000 and -3,200,000, so -4,000,000 is stored as
            // -3,200,000. Overrides can impose module-specific limits.
            if (value < this.Min * 100)
            {
                value = this.Min * 100;
            }
            else if (value > this.Max * 100)
            {
                value = this.Max * 100;
            }

            return value;
        }

        public virtual int GetMaxOverrangeADCount()
        {
            // The overrange limits default to the count limits Max and Min; derived classes may
            // report other values.
            return this.Max;
        }

        public virtual int GetMinOverrangeADCount()
        {
            return this.Min;
        }

        private void UpdateValueStringMaxLength()
        {
            // Measures the printed width of the engineering values at both count limits with
            // MeasuredValueDisplayFormat. Negative results are counted without the minus sign and
            // positive ones in full, and each side keeps the longer candidate. If Max prints
            // "10.00" and Min "-10.00", both widths end as 5; a side with no value of its sign
            // stays 0 after this reset.
            this.MinusValueStringMaxLength = 0;
            this.PlusValueStringMaxLength = 0;

            double value = this.ADCountToAnalog(this.Max);
            if (value < 0)
            {
                this.MinusValueStringMaxLength = value.ToString(Constant.MeasuredValueDisplayFormat).Length - 1;
            }
            else
            {
                this.PlusValueStringMaxLength = value.ToString(Constant.MeasuredValueDisplayFormat).Length;
            }

            value = this.ADCountToAnalog(this.Min);
            if (value < 0)
            {
                if (this.MinusValueStringMaxLength < value.ToString(Constant.MeasuredValueDisplayFormat).Length - 1)
                {
                    this.MinusValueStringMaxLength = value.ToString(Constant.MeasuredValueDisplayFormat).Length - 1;
                }
            }
            else
            {
                if (this.PlusValueStringMaxLength < value.ToString(Constant.MeasuredValueDisplayFormat).Length)
                {
                    this.PlusValueStringMaxLength = value.ToString(Constant.MeasuredValueDisplayFormat).Length;
                }
            }
        }

        /// <summary>
        /// モジュール別の入力範囲値の上限値(iv/Level)を取得
        /// </summary>
        public abstract float GetInputRangeValueMax();

        /// <summary>
        /// モジュール別の入力範囲値の下限値(iv/Level)を取得
        /// </summary>
        public abstract float GetInputRangeValueMin();

        /// <summary>
        /// モジュール別の原始入力範囲値の上限値を取得
        /// </summary>
        public abstract float GetOriginalInputRangeValueMax();

        /// <summary>
        /// モジュール別の原始入力範囲値の下限値を取得
        /// </summary>
        public abstract float GetOriginalInputRangeValueMin();

        /// <summary>
        /// モジュール別のSIPrefixes未使用状態で取得
        /// </summary>
        public abstract float GetNonSIPrefixInputRangeValueMax();

        /// <summary>
        /// モジュール別のSIPrefixes未使用状態で取得
        /// </summary>
        public abstract float GetNonSIPrefixInputRangeValueMin();

        protected virtual void UpdateValueSIPrefixes()
        {
            // Base hook called from the UnitText setter; it clears the prefix to Non, and
            // overrides can choose a prefix from the unit.
            this.ValueSIPrefixes = UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;
        }

        /// <summary>
        /// 計測レンジの上下限値を取得
        /// </summary>
        public virtual (float Max, float Min) GetMeasurableRangeValeu()
        {
            // Reports the original input range, the same bounds ADCountToMeasueredValue maps
            // counts onto.
            return (this.GetOriginalInputRangeValueMax(), this.GetOriginalInputRangeValueMin());
        }

        /// <summary>
        /// 計測レンジの上下限単位を取得
        /// </summary>
        public virtual (string Max, string Min) GetMeasurableRangeUnit()
        {
            // Both ends share the conversion's BaseUnitText, so ConversionSetting must be set.
            string ret = this.ConversionSetting.BaseUnitText;
            return (ret, ret);
        }

        /// <summary>
        /// ADCount 微調整(ぴょぴょ)の増加減少幅/秒を取得する
        /// </summary>
        public virtual int GetAdCountValueFineAdjustment()
        {
            // The base class returns one shared constant step for the fine adjustment; overrides
            // can supply module-specific steps.
            return Constant.AdCountValueFineAdjustment;
        }

        /// <summary>
        /// ADCount 微調整(ぴょーん)の増加減少幅/秒を取得する
        /// </summary>
        public virtual int GetAdCountValueCoarseAdjustment()
        {
            // Coarse counterpart of GetAdCountValueFineAdjustment, also one shared constant unless
            // overridden.
            return Constant.AdCountValueCoarseAdjustment;
        }

        private void SwapViewMaxViewMin()
        {
            // Negates and exchanges the span so the window mirrors around zero after an inversion:
            // ViewMax 2000 and ViewMin -500 become 500 and -2000. ViewMax is overwritten first, so
            // its old value is kept in temp, and each write passes the setter clamp.
            // UpdateAnalogChView then gets the count limits, which only need a non-zero span.
            decimal temp = this.ViewMax;
            this.ViewMax = -this.ViewMin;
            this.ViewMin = -temp;

            this.UpdateAnalogChView(Max, Min);
        }
    }
}
