/*
 * Enums behind the channel setting view: the four selectable channels, an on/off state and a DC or
 * Saw wave type. Description strings are attached to the state and wave type values.
 */
using System.ComponentModel;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_243ViewModel
    {

        public enum SelectedCh
        {
            Ch1,
            Ch2,
            Ch3,
            Ch4,
        }

        // 波形Active用のEnum
        public enum Active
        {
            [Description("OFF_")]
            OFF,
            [Description("ON_")]
            ON
        };

        public enum WaveType
        {
            [Description("DC")]
            DC,
            [Description("Saw")]
            Saw
        };
    }
}
