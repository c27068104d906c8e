/*
 * Pairs each RA30_109 channel option enum value (input mode, sensor, charge converter gain, input
 * range) with the text to show for it, so lists of these pairs can act as selectable items whose
 * text maps back to a setting.
 */
using System;
using Omniace.Models;

namespace Omniace.ViewModels
{
    public class InputModeRA30_109
    {
        public Modules.ModuleRA30_109Channel.InputModeEnum InputMode { get; set; }
        public String InputModeText { get; set; }
    }

    public class SensorRA30_109
    {
        public Modules.ModuleRA30_109Channel.SensorEnum Sensor { get; set; }
        public String SensorText { get; set; }
    }

    public class ChargeConverterGainRA30_109
    {
        public Modules.ModuleRA30_109Channel.ChargeConverterGainEnum ChargeConverterGain { get; set; }
        public String ChargeConverterGainText { get; set; }
    }

    public class InputRangeRA30_109
    {
        public Modules.ModuleRA30_109Channel.InputRangeEnum InputRange { get; set; }
        public String InputRangeText { get; set; }
    }
}
