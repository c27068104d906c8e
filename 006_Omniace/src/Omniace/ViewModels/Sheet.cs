/*
 * Holds a fixed-size array of display channels plus channel, wave and index counters for one
 * sheet.
 */
using Omniace.Models;
using Omniace.Modules;

namespace Omniace.ViewModels
{
    public class Sheet
    {
        public Modules.Channel[] DisplayChannels { get; } = new Modules.Channel[Models.Constant.YTChartWaveNum];
        public int ChannelCount { get; set; }
        public int WaveCount { get; set; }
        public int ChannelIndex { get; set; }

        public Sheet Clone()
        {
            // MemberwiseClone is shallow, so the clone and the original share one DisplayChannels
            // array instance.
            return (Sheet)MemberwiseClone();
        }
        public void SetSheetSetting(RA3100Structure rA3100)
        {
        }
    }
}
