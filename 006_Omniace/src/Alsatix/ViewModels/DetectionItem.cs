/*
 * Wraps one detection choice, covering analog threshold modes and logic modes, and shows it as
 * text taken from the enum member's description.
 */
using System.ComponentModel;
using Omniace.Converters;

namespace Omniace.ViewModels
{
    public class DetectionItem
    {
        public enum DetectionEnum
        {
            [Description("AnalogTypeEnum_Up")] UP,
            [Description("AnalogTypeEnum_Down")] Down,
            [Description("AnalogTypeEnum_WinIn")] WindowIn,
            [Description("AnalogTypeEnum_WinOut")] WindouwOut,
            [Description("LogicModeEnum_OR")] OR,
            [Description("LogicModeEnum_AND")] AND
        }

        public DetectionEnum Detection { get; set; }


        /// <summary>
        /// Returns Enum2TextConverter's text for the current Detection value.
        /// </summary>
        public override string ToString()
        {
            return Enum2TextConverter.GetEnumDescription(Detection);
        }
    }
}
