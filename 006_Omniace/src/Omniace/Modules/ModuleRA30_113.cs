/*
 * Describes a four-channel voltage input module and its channels, and reads their settings from
 * the shared module parameter block. The module constructor builds one ModuleRA30_113Channel per
 * channel and turns on the XY and FFT charts. Each channel later calls UpdateChParameterFromGBM
 * with the same slot number to pull its active bit, coupling, range and filter out of that slot's
 * words. The range setter is the one place that resets view bounds and scaling. Every range getter
 * derives its volts from InputRange alone, giving a span symmetric about zero.
 */
using System.ComponentModel;

namespace Omniace.Modules
{
    /// <summary>
    /// Four-channel voltage module of type 13, set up like the other analog modules.
    /// </summary>
    internal class ModuleRA30_113 : Module
    {
        /// <summary>
        /// Passes type 13, four channels and a byte width of 2 to Module; the loop below fills the
        /// Channels slots up to ChannelNum.
        /// </summary>
        public ModuleRA30_113(string version, int slotNo)
            : base(13, "RA30-113", version, 4, 2)
        {
            // Each channel gets its index, the module's ByteWidth and Type, and the slot number,
            // so it can later find its own words in the parameter block.
            for (int i = 0; i < ChannelNum; i++)
            {
                this.Channels[i] = new ModuleRA30_113Channel(i, ByteWidth, Type, slotNo);
            }

            XyChartEnabled = true;
            FftChartEnabled = true;
        }

        public static class Constant
        {
            public static class GBMStructure
            {
                /// <summary>
                /// Word offsets inside this slot's block, inferred (no layout is given for this
                /// module): grouped by setting with the four channels side by side, as in the other analog modules.
                /// </summary>
                public static int ChannelActive { get; private set; }
                public static int[] InputRange { get; private set; } = new int[4];
                public static int[] Input { get; private set; } = new int[4];
                public static int[] LowpassFilter { get; private set; } = new int[4];

                /// <summary>
                /// The block is laid out as word 0 for the active bits, words 1-4 for ranges, 5-8
                /// for input coupling and 9-12 for filters, with channel i at offset i in each
                /// group; for example, channel 2's filter sits at word 11 of the slot.
                /// </summary>
                static GBMStructure()
                {
                    ChannelActive = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        InputRange[i] = ChannelActive + 1 + i;
                        Input[i] = ChannelActive + 5 + i;
                        LowpassFilter[i] = ChannelActive + 9 + i;
                    }
                }
            }
        }
    }

    public class ModuleRA30_113Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 13;
        public RA30_113InputRangeEnum InputRange
        {
            get
            {
                return _InputRange;
            }
            set
            {
                // Only a real change resets the view bounds and then the conversion scale, and
                // only after that notifies, so handlers of the notification already see the new
                // scale; assigning the current range again does nothing.
                if (_InputRange != value)
                {
                    _InputRange = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    RaisePropertyChanged(nameof(InputRange));
                }
            }
        }
        public RA30_113InputEnum Input
        {
            get
            {
                return _Input;
            }
            set
            {
                SetProperty(ref _Input, value);
            }
        }
        public RA30_113LowpassFilterEnum LowpassFilter
        {
            get
            {
                return _LowpassFilter;
            }
            set
            {
                SetProperty(ref _LowpassFilter, value);
            }
        }

        public enum RA30_113InputRangeEnum
        {
            [Description("500 V")]
            PM500V,
            [Description("200 V")]
            PM200V,
            [Description("100 V")]
            PM100V,
            [Description("50 V")]
            PM50V,
            [Description("20 V")]
            PM20V,
            [Description("10 V")]
            PM10V,
            [Description("5 V")]
            PM5V,
            [Description("2 V")]
            PM2V,
        }
        public enum RA30_113InputEnum
        {
            [Description("GND")]
            GND,
            [Description("DC")]
            DC,
        }
        public enum RA30_113LowpassFilterEnum
        {
            [Description("LowpassFilterEnum_OFF")]
            OFF,
            [Description("3 Hz")]
            F3Hz,
            [Description("30 Hz")]
            F30Hz,
            [Description("300 Hz")]
            F300Hz,
            [Description("3 kHz")]
            F3kHz,
        }

        /// <summary>
        /// A new channel starts at the 2 V range, and because the setter ignores equal values,
        /// reading PM2V from the block later leaves the view untouched.
        /// </summary>
        RA30_113InputRangeEnum _InputRange = RA30_113InputRangeEnum.PM2V;
        RA30_113InputEnum _Input;
        RA30_113LowpassFilterEnum _LowpassFilter;

        public ModuleRA30_113Channel() { }

        /// <summary>
        /// UnitText is set before ConversionSetting is built from it, and the scale is updated only
        /// once that setting exists.
        /// </summary>
        public ModuleRA30_113Channel(int no, int byteWidht, int type, int slotNo) : base(no, byteWidht, type, slotNo)
        {
            UnitText = "V";
            ChNoForView = (no + 1).ToString();
            ConversionSetting = new ConversionSetting(this, UnitText);
            UpdateConversionScaleOffset();
        }

        public override void UpdateChParameterFromGBM<T>(UwpGBM.GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // Each slot owns iNumberChannelElements consecutive entries of dVal, so slot 3 with 20
            // elements per slot starts at entry 60.
            var startIndex = gBMSampleData.iNumberChannelElements * slotNo;
            // Channel No is active when bit No of word 0 is set: a word of 5 (binary 0101) makes
            // channels 0 and 2 active.
            Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_113.Constant.GBMStructure.ChannelActive + startIndex] & (1 << No)) != 0;
            Input = (RA30_113InputEnum)(object)gBMSampleData.dVal[ModuleRA30_113.Constant.GBMStructure.Input[No] + startIndex];
            // Range is assigned after Input, and its setter runs the view and scale reset only
            // when the value read differs from the current one.
            InputRange = (RA30_113InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_113.Constant.GBMStructure.InputRange[No] + startIndex];
            LowpassFilter = (RA30_113LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_113.Constant.GBMStructure.LowpassFilter[No] + startIndex];
            // Refreshes the view with the channel's Max and Min once all four settings are in
            // place.
            UpdateView();
        }

        public override void UpdateView()
        {
            UpdateAnalogChView(Max, Min);
        }

        public override float GetInputRangeValueMax()
        {
            // All the max getters reach the same switch, so the conversion type passed in does not
            // change the result.
            return GetInputRangeValue(ConversionSetting.ConversionType);
        }

        public override float GetInputRangeValueMin()
        {
            // Reuses the non-SI minimum, so the lowest value is the negative of the range: PM50V
            // gives -50 and a span of -50..50.
            return GetNonSIPrefixInputRangeValueMin();
        }

        public override float GetOriginalInputRangeValueMax()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);
        }

        public override float GetOriginalInputRangeValueMin()
        {
            return -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);
        }

        public override float GetNonSIPrefixInputRangeValueMax()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }

        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }

        /// <summary>
        /// The range in volts; the conversion type is taken as the other analog modules take it.
        /// </summary>
        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            switch (InputRange)
            {
                case RA30_113InputRangeEnum.PM500V: return 500;
                case RA30_113InputRangeEnum.PM200V: return 200;
                case RA30_113InputRangeEnum.PM100V: return 100;
                case RA30_113InputRangeEnum.PM50V: return 50;
                case RA30_113InputRangeEnum.PM20V: return 20;
                case RA30_113InputRangeEnum.PM10V: return 10;
                case RA30_113InputRangeEnum.PM5V: return 5;
                case RA30_113InputRangeEnum.PM2V: return 2;
            }
            // Any value outside the eight defined ranges yields 0, which collapses the span to
            // 0..0.
            return 0;
        }
    }
}
