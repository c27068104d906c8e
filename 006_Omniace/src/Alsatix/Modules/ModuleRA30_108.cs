/*
 * Defines the RA30-108 module and the offsets of its settings in GBM data. The constructor fills
 * the channel slots with ModuleRA30_108Channel objects built from the module's byte width and
 * type, then turns on XY and FFT charts. The nested Constant.GBMStructure holds element offsets
 * that its static constructor computes once as one running chain, so each field's position depends
 * on every field assigned before it.
 */
using System;

namespace Omniace.Modules
{
    /// <summary>
    /// Channel count, byte width and type come from the base constructor's arguments, and the loop
    /// below reads them after base construction.
    /// </summary>
    public class ModuleRA30_108 : Module
    {
        /// <summary>
        /// Passes 8, the "RA30-108" name, the version, 4 and 2 to Module. The loop relies on
        /// Channels already holding at least ChannelNum entries.
        /// </summary>
        public ModuleRA30_108(string version, int slotNo) : base(8, "RA30-108", version, 4, 2)
        {
            // Channels are numbered 0 to ChannelNum - 1, and each gets the same slotNo, ByteWidth
            // and Type.
            for (var i = 0; i < ChannelNum; i++)
            {
                Channels[i] = new ModuleRA30_108Channel(i, ByteWidth, Type, slotNo);
            }
            // Set after the channels exist; nothing in the loop reads these flags.
            XyChartEnabled = true;
            FftChartEnabled = true;
        }

        /// <summary>
        /// Holds only static data, so no module instance is needed to read it.
        /// </summary>
        public static class Constant
        {
            /// <summary>
            /// Every int below is an element index counted from ChannelActive at 0. Each
            /// two-element array holds channel 0's entry at [0] and channel 1's at [1], at adjacent
            /// indices.
            /// </summary>
            public static class GBMStructure
            {
                /// <summary>
                /// A single entry shared by both channels, at index 0.
                /// </summary>
                public static int ChannelActive { get; private set; }

                /// <summary>
                /// The arrays are allocated here with room for two channels. Static initializers
                /// run before the static constructor fills them, and both run before any member of
                /// GBMStructure is first read.
                /// </summary>
                public static int[] InputVolt { get; private set; } = new int[2];
                public static int[] Input { get; private set; } = new int[2];
                public static int[] LowpassFilter { get; private set; } = new int[2];
                public static int[] ChatteringRemoval { get; private set; } = new int[2];
                public static int[] InputRange_Period { get; private set; } = new int[2];
                public static int[] InputRange_Frequency { get; private set; } = new int[2];
                public static int[] InputRange_RotationSpeed { get; private set; } = new int[2];
                public static int[] InputRange_PulseWidth { get; private set; } = new int[2];
                public static int[] InputRange_DutyRatio { get; private set; } = new int[2];
                public static int[] InputRange_PowerFrequency { get; private set; } = new int[2];
                public static int[] InputRange_FrequencyDeviation { get; private set; } = new int[2];
                public static int[] InputRange_PulseIntegration { get; private set; } = new int[2];
                public static int[] PulsePerRevolution { get; private set; } = new int[2];
                public static int[] Polarity_PulseWidth { get; private set; } = new int[2];
                public static int[] Polarity_DutyRatio { get; private set; } = new int[2];
                public static int[] Polarity_PulseCount { get; private set; } = new int[2];
                public static int[] Polarity_PulseIntegration { get; private set; } = new int[2];
                public static int[] PulseCounter { get; private set; } = new int[2];
               
                public static int[] Smoothing { get; private set; } = new int[2];
                public static int[] NumberOfSmoothing { get; private set; } = new int[2];
                public static int[] PulseAverages { get; private set; } = new int[2];
                public static int[] NumberOfPulseAverages { get; private set; } = new int[2];
                public static int[] Threshold { get; private set; } = new int[2];
                public static int[] Hysteresis { get; private set; } = new int[2];
                public static int[] InputMode1 { get; private set; } = new int[2];
                public static int[] InputMode2 { get; private set; } = new int[2];
                public static int[] GateTime { get; private set; } = new int[2];
                public static int[] CenterFrequency { get; private set; } = new int[2];
                public static int[] NumberOfMovingAveragesUI { get; private set; } = new int[2];
                public static int[] AutoReset { get; private set; } = new int[2];
                public static int[] InputRange_FrequencyDeviationUI { get; private set; } = new int[2];
                public static int[] InputRange_PulseCount { get; private set; } = new int[2];
                /// <summary>
                /// Each line adds one to the previous entry, giving ChannelActive 0, InputVolt 1–2,
                /// Input 3–4, LowpassFilter 5–6 and so on up to CenterFrequency 55–56. Moving or
                /// inserting a line shifts every later index.
                /// </summary>
                static GBMStructure()
                {
                    ChannelActive = 0;
                    InputVolt[0] = ChannelActive + 1;
                    InputVolt[1] = InputVolt[0] + 1;
                    Input[0] = InputVolt[1] + 1;
                    Input[1] = Input[0] + 1;
                    LowpassFilter[0] = Input[1] + 1;
                    LowpassFilter[1] = LowpassFilter[0] + 1;
                    ChatteringRemoval[0] = LowpassFilter[1] + 1;
                    ChatteringRemoval[1] = ChatteringRemoval[0] + 1;
                    InputRange_Period[0] = ChatteringRemoval[1] + 1;
                    InputRange_Period[1] = InputRange_Period[0] + 1;
                    InputRange_Frequency[0] = InputRange_Period[1] + 1;
                    InputRange_Frequency[1] = InputRange_Frequency[0] + 1;
                    InputRange_RotationSpeed[0] = InputRange_Frequency[1] + 1;
                    InputRange_RotationSpeed[1] = InputRange_RotationSpeed[0] + 1;
                    InputRange_PulseWidth[0] = InputRange_RotationSpeed[1] + 1;
                    InputRange_PulseWidth[1] = InputRange_PulseWidth[0] + 1;
                    InputRange_DutyRatio[0] = InputRange_PulseWidth[1] + 1;
                    InputRange_DutyRatio[1] = InputRange_DutyRatio[0] + 1;
                    InputRange_PowerFrequency[0] = InputRange_DutyRatio[1] + 1;
                    InputRange_PowerFrequency[1] = InputRange_PowerFrequency[0] + 1;
                    InputRange_FrequencyDeviation[0] = InputRange_PowerFrequency[1] + 1;
                    InputRange_FrequencyDeviation[1] = InputRange_FrequencyDeviation[0] + 1;
                    InputRange_PulseIntegration[0] = InputRange_FrequencyDeviation[1] + 1;
                    InputRange_PulseIntegration[1] = InputRange_PulseIntegration[0] + 1;
                    PulsePerRevolution[0] = InputRange_PulseIntegration[1] + 1;
                    PulsePerRevolution[1] = PulsePerRevolution[0] + 1;
                    Polarity_PulseWidth[0] = PulsePerRevolution[1] + 1;
                    Polarity_PulseWidth[1] = Polarity_PulseWidth[0] + 1;
                    Polarity_DutyRatio[0] = Polarity_PulseWidth[1] + 1;
                    Polarity_DutyRatio[1] = Polarity_DutyRatio[0] + 1;
                    Polarity_PulseCount[0] = Polarity_DutyRatio[1] + 1;
                    Polarity_PulseCount[1] = Polarity_PulseCount[0] + 1;
                    Polarity_PulseIntegration[0] = Polarity_PulseCount[1] + 1;
                    Polarity_PulseIntegration[1] = Polarity_PulseIntegration[0] + 1;
                    // AutoReset is chained after Polarity_PulseIntegration (33–34) and ahead of
                    // Smoothing, taking 35–36, so assignment order rather than declaration order
                    // sets the layout.
                    AutoReset[0] = Polarity_PulseIntegration[1] + 1;
                    AutoReset[1] = AutoReset[0] + 1;
                    Smoothing[0] = AutoReset[1] + 1;
                    Smoothing[1] = Smoothing[0] + 1;
                    NumberOfSmoothing[0] = Smoothing[1] + 1;
                    NumberOfSmoothing[1] = NumberOfSmoothing[0] + 1;
                    PulseAverages[0] = NumberOfSmoothing[1] + 1;
                    PulseAverages[1] = PulseAverages[0] + 1;
                    NumberOfPulseAverages[0] = PulseAverages[1] + 1;
                    NumberOfPulseAverages[1] = NumberOfPulseAverages[0] + 1;
                    Threshold[0] = NumberOfPulseAverages[1] + 1;
                    Threshold[1] = Threshold[0] + 1;
                    Hysteresis[0] = Threshold[1] + 1;
                    Hysteresis[1] = Hysteresis[0] + 1;
                    InputMode1[0] = Hysteresis[1] + 1;
                    InputMode1[1] = InputMode1[0] + 1;
                    InputMode2[0] = InputMode1[1] + 1;
                    InputMode2[1] = InputMode2[0] + 1;
                    GateTime[0] = InputMode2[1] + 1;
                    GateTime[1] = GateTime[0] + 1;
                    // CenterFrequency takes the last assigned pair, 55 and 56.
                    CenterFrequency[0] = GateTime[1] + 1;
                    CenterFrequency[1] = CenterFrequency[0] + 1;
                }
            }
        }
    }
}
