using System.ComponentModel;

namespace Omniace.Modules
{
    /// <summary>
    /// Remote module of type 12: it records no waveform (no channels, no packet room) and holds the
    /// slot-wide trigger and external I/O settings that the M12 command changes.
    /// </summary>
    public class ModuleRA30_112 : Module
    {
        /// <summary>
        /// The Module.Type value of this module, for callers that compare a slot's type with it.
        /// </summary>
        public const int CompareType = 12;

        public FilterEnum Filter { get; set; }
        public TRIG_Ext1Enum TRIG_Ext1 { get; set; }
        public TriggerInputOutputEnum TriggerInputOutput { get; set; }
        /// <summary>
        /// Bit 0 system error, bit 1 printer error, bit 2 overrange.
        /// </summary>
        public int Ext1Pattern { get; set; }
        public OSC_Ext2Enum OSC_Ext2 { get; set; }
        public ACStrainEnum ACStrain { get; set; }
        public int Ext2Pattern { get; set; }
        public LimitEnum Limit { get; set; }

        public ModuleRA30_112(string version, int slotNo) : base(CompareType, "RA30-112", version, 0, 0)
        {
        }

        /// <summary>
        /// Reads the slot's settings from the module parameter block; each slot takes
        /// iNumberChannelElements entries, and the fields stand in the order of the M12 command.
        /// </summary>
        public void UpdateParameterFromGBM<T>(UwpGBM.GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            var startIndex = gBMSampleData.iNumberChannelElements * slotNo;
            Filter = (FilterEnum)(int)(object)gBMSampleData.dVal[Constant.GBMStructure.Filter + startIndex];
            TRIG_Ext1 = (TRIG_Ext1Enum)(int)(object)gBMSampleData.dVal[Constant.GBMStructure.TRIG_Ext1 + startIndex];
            TriggerInputOutput = (TriggerInputOutputEnum)(int)(object)gBMSampleData.dVal[Constant.GBMStructure.TriggerInputOutput + startIndex];
            Ext1Pattern = (int)(object)gBMSampleData.dVal[Constant.GBMStructure.Ext1Pattern + startIndex];
            OSC_Ext2 = (OSC_Ext2Enum)(int)(object)gBMSampleData.dVal[Constant.GBMStructure.OSC_Ext2 + startIndex];
            ACStrain = (ACStrainEnum)(int)(object)gBMSampleData.dVal[Constant.GBMStructure.ACStrain + startIndex];
            Ext2Pattern = (int)(object)gBMSampleData.dVal[Constant.GBMStructure.Ext2Pattern + startIndex];
            Limit = (LimitEnum)(int)(object)gBMSampleData.dVal[Constant.GBMStructure.Limit + startIndex];
        }

        public enum FilterEnum
        {
            [Description("High")]
            High,
            [Description("Normal")]
            Normal,
            [Description("Low")]
            Low,
        }

        public enum TRIG_Ext1Enum
        {
            [Description("TRIG")]
            TRIG,
            [Description("EXT.1")]
            Ext,
        }

        public enum TriggerInputOutputEnum
        {
            [Description("OFF")]
            Off,
            [Description("Start Trigger")]
            StartTrigger,
            [Description("Memory Trigger")]
            MemoryTrigger,
        }

        public enum OSC_Ext2Enum
        {
            [Description("OSC")]
            OSC,
            [Description("EXT.2")]
            Ext,
        }

        /// <summary>
        /// The sampling limit the module reports (written as LIMIT in CSV headers).
        /// </summary>
        public enum LimitEnum
        {
            [Description("High")]
            High,
            [Description("Low")]
            Low,
        }

        public enum ACStrainEnum
        {
            [Description("Internal")]
            Internal,
            [Description("External")]
            External,
        }

        public static class Constant
        {
            public static class GBMStructure
            {
                /// <summary>
                /// Word offsets inside this slot's block, inferred (no layout is given for this
                /// module): one word per setting, one after another.
                /// </summary>
                public static int Filter { get; private set; } = 0;
                public static int TRIG_Ext1 { get; private set; } = Filter + 1;
                public static int TriggerInputOutput { get; private set; } = TRIG_Ext1 + 1;
                public static int Ext1Pattern { get; private set; } = TriggerInputOutput + 1;
                public static int OSC_Ext2 { get; private set; } = Ext1Pattern + 1;
                public static int ACStrain { get; private set; } = OSC_Ext2 + 1;
                public static int Ext2Pattern { get; private set; } = ACStrain + 1;
                public static int Limit { get; private set; } = Ext2Pattern + 1;
            }
        }
    }
}
