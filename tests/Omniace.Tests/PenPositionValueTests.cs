using System.Runtime.CompilerServices;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Xunit;

namespace Omniace.Tests
{
    // The pen-position readings of one channel: min and max counts turned into measured values.
    public class PenPositionValueTests
    {
        // A channel whose range does not sit evenly around zero, as an RA30-108 in period mode
        // (0 to 500 over the counts -32000 to 32000).
        class PeriodChannel : ModuleRA30_240Channel
        {
            public override float GetOriginalInputRangeValueMax() => 500;
            public override float GetOriginalInputRangeValueMin() => 0;
        }

        class OneChModule : Module
        {
            public OneChModule() : base(1, "", "", 1, 2) { }
        }

        [Fact]
        public void MinValue_UsesTheSameLineAsMaxValue()
        {
            var ch = new PeriodChannel { Active = true };
            ch.ConversionSetting = new ConversionSetting { Channel = ch };
            var module = new OneChModule();
            module.Channels[0] = ch;
            var ra = (RA3100Structure)RuntimeHelpers.GetUninitializedObject(typeof(RA3100Structure));
            ra.Slot = new Slot[] { new Slot(0, module, Slot.SlotStatus.Inserted, Slot.FPGASupportStatus.Supported) };
            var mainVM = (MainPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MainPageViewModel));
            var value = new PenPositionValue.ChannelValue(0, 0, mainVM);

            value.UpdateValue(32000, 32000, ra);

            Assert.Equal(500, value.MeasuredValueMax, 6);
            Assert.Equal(500, value.MeasuredValueMin, 6);
        }
    }
}
