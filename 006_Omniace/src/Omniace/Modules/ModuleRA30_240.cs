/*
 * Models a family of four-channel test-signal modules and reads each channel's signal settings
 * from the module parameter block. ModuleRA30_240 builds its channels through the virtual
 * CreateChannel. Each of the three subclasses only supplies its type, name and sample width and
 * picks its own channel class. All channel classes share ModuleRA30_240Channel, which reads the
 * active bit, wave type, DC value, step, amplitude and the Max/Min limits from fixed word offsets
 * of its slot, then refreshes the view. Every range getter returns those raw Max and Min counts
 * with no unit conversion.
 */
using System.ComponentModel;

namespace Omniace.Modules
{
    /// <summary>
    /// Test-signal modules of types 240 to 243: four channels each that output a DC level or a saw
    /// wave, set with the M99 command (active, wave type, DC value, step, amplitude, max, min).
    /// 240 and 241 give 16-bit samples, 242 and 243 32-bit ones.
    /// </summary>
    internal class ModuleRA30_240 : Module
    {
        /// <summary>
        /// The 240 itself uses 2-byte samples.
        /// </summary>
        public ModuleRA30_240(string version, int slotNo) : this(240, "RA30-240", version, 2, slotNo) { }

        protected ModuleRA30_240(int type, string name, string version, int byteWidth, int slotNo)
            : base(type, name, version, 4, byteWidth)
        {
            for (int i = 0; i < ChannelNum; i++)
            {
                // CreateChannel is virtual and is called inside this base constructor, so an
                // override runs before the derived constructor's body and must not depend on
                // anything that body assigns.
                this.Channels[i] = CreateChannel(i, slotNo);
            }
        }

        protected virtual Channel CreateChannel(int no, int slotNo)
        {
            return new ModuleRA30_240Channel(no, ByteWidth, Type, slotNo);
        }

        public static class Constant
        {
            public static class GBMStructure
            {
                /// <summary>
                /// Word offsets inside this slot's block, inferred (no layout is given for this
                /// module): one word of active bits, then each setting with the four channels side by side, in
                /// the order of the M99 fields.
                /// </summary>
                public static int ChannelActive { get; private set; } = 0;
                /// <summary>
                /// Each slot has twenty-five words: word 0 holds the active bits, and each
                /// following group of four holds one setting for channels 0-3, so channel 3's Min
                /// is word 24.
                /// </summary>
                public static int[] WaveType { get; private set; } = { 1, 2, 3, 4 };
                public static int[] DcValue { get; private set; } = { 5, 6, 7, 8 };
                public static int[] Step { get; private set; } = { 9, 10, 11, 12 };
                public static int[] Amp { get; private set; } = { 13, 14, 15, 16 };
                public static int[] Max { get; private set; } = { 17, 18, 19, 20 };
                public static int[] Min { get; private set; } = { 21, 22, 23, 24 };
            }
        }
    }

    internal class ModuleRA30_241 : ModuleRA30_240
    {
        /// <summary>
        /// Same 2-byte width as the 240; only the type, the name and the channel class differ.
        /// </summary>
        public ModuleRA30_241(string version, int slotNo) : base(241, "RA30-241", version, 2, slotNo) { }

        protected override Channel CreateChannel(int no, int slotNo)
        {
            return new ModuleRA30_241Channel(no, ByteWidth, Type, slotNo);
        }
    }

    internal class ModuleRA30_242 : ModuleRA30_240
    {
        /// <summary>
        /// The 242 and 243 pass a 4-byte sample width.
        /// </summary>
        public ModuleRA30_242(string version, int slotNo) : base(242, "RA30-242", version, 4, slotNo) { }

        protected override Channel CreateChannel(int no, int slotNo)
        {
            return new ModuleRA30_242Channel(no, ByteWidth, Type, slotNo);
        }
    }

    internal class ModuleRA30_243 : ModuleRA30_240
    {
        public ModuleRA30_243(string version, int slotNo) : base(243, "RA30-243", version, 4, slotNo) { }

        protected override Channel CreateChannel(int no, int slotNo)
        {
            return new ModuleRA30_243Channel(no, ByteWidth, Type, slotNo);
        }
    }

    public class ModuleRA30_240Channel : Channel
    {
        /// <summary>
        /// A raw wave-type word of 0 becomes DC and 1 becomes Saw when cast to this enum.
        /// </summary>
        public enum WaveTypeEnum
        {
            [Description("DC")]
            DC,
            [Description("Saw")]
            Saw,
        }

        public WaveTypeEnum WaveType
        {
            get { return _WaveType; }
            set { SetProperty(ref _WaveType, value); }
        }
        private WaveTypeEnum _WaveType;

        public int DcValue
        {
            get { return _DcValue; }
            set { SetProperty(ref _DcValue, value); }
        }
        private int _DcValue;

        public int Step
        {
            get { return _Step; }
            set { SetProperty(ref _Step, value); }
        }
        private int _Step;

        public int Amp
        {
            get { return _Amp; }
            set { SetProperty(ref _Amp, value); }
        }
        private int _Amp;

        public ModuleRA30_240Channel() { }

        public ModuleRA30_240Channel(int no, int byteWidht, int type, int slotNo) : base(no, byteWidht, type, slotNo)
        {
            // Test signals are plain counts, so the unit text is empty and the conversion setting
            // is built with no unit.
            UnitText = "";
            ChNoForView = (no + 1).ToString();
            ConversionSetting = new ConversionSetting(this, UnitText);
            UpdateConversionScaleOffset();
        }

        /// <summary>
        /// Each slot takes iNumberChannelElements entries in dVal; Max and Min are the wave's
        /// limits in counts and also bound the view.
        /// </summary>
        public override void UpdateChParameterFromGBM<T>(UwpGBM.GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            var startIndex = gBMSampleData.iNumberChannelElements * slotNo;
            // Bit No of the active word marks channel No: a word of 8 (binary 1000) activates only
            // channel 3.
            Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_240.Constant.GBMStructure.ChannelActive + startIndex] & (1 << No)) != 0;
            WaveType = (WaveTypeEnum)(object)gBMSampleData.dVal[ModuleRA30_240.Constant.GBMStructure.WaveType[No] + startIndex];
            DcValue = (int)(object)gBMSampleData.dVal[ModuleRA30_240.Constant.GBMStructure.DcValue[No] + startIndex];
            Step = (int)(object)gBMSampleData.dVal[ModuleRA30_240.Constant.GBMStructure.Step[No] + startIndex];
            Amp = (int)(object)gBMSampleData.dVal[ModuleRA30_240.Constant.GBMStructure.Amp[No] + startIndex];
            // Max and Min are read before UpdateView so the view is bounded by the new limits.
            Max = (int)(object)gBMSampleData.dVal[ModuleRA30_240.Constant.GBMStructure.Max[No] + startIndex];
            Min = (int)(object)gBMSampleData.dVal[ModuleRA30_240.Constant.GBMStructure.Min[No] + startIndex];
            UpdateView();
        }

        public override void UpdateView()
        {
            UpdateAnalogChView(Max, Min);
        }

        /// <summary>
        /// No conversion applies: every range getter returns the raw limits, so Max 1000 and Min
        /// -1000 give a -1000..1000 span whatever conversion is set.
        /// </summary>
        public override float GetInputRangeValueMax() { return Max; }
        public override float GetInputRangeValueMin() { return Min; }
        public override float GetOriginalInputRangeValueMax() { return Max; }
        public override float GetOriginalInputRangeValueMin() { return Min; }
        public override float GetNonSIPrefixInputRangeValueMax() { return Max; }
        public override float GetNonSIPrefixInputRangeValueMin() { return Min; }
    }

    /// <summary>
    /// Adds nothing to the base channel; only the class type differs, as with the 242 and 243
    /// channel classes below.
    /// </summary>
    public class ModuleRA30_241Channel : ModuleRA30_240Channel
    {
        public ModuleRA30_241Channel() { }
        public ModuleRA30_241Channel(int no, int byteWidht, int type, int slotNo) : base(no, byteWidht, type, slotNo) { }
    }

    public class ModuleRA30_242Channel : ModuleRA30_240Channel
    {
        public ModuleRA30_242Channel() { }
        public ModuleRA30_242Channel(int no, int byteWidht, int type, int slotNo) : base(no, byteWidht, type, slotNo) { }
    }

    public class ModuleRA30_243Channel : ModuleRA30_240Channel
    {
        public ModuleRA30_243Channel() { }
        public ModuleRA30_243Channel(int no, int byteWidht, int type, int slotNo) : base(no, byteWidht, type, slotNo) { }
    }
}
