using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Xunit;
using static Omniace.Models.StatisticalCalculation;

namespace Omniace.Tests
{
    // The statistics tool: ReadAndCalc adds every sample, runs the rise/fall pass between the
    // extremes, then UpdateViewData turns the sums into values.
    public class StatisticalCalculationTests
    {
        [Fact]
        public void Samples_GiveExtremesMeanRmsDeviationAreaAndRiseTime()
        {
            OperationItemEnum items = OperationItemEnum.Max | OperationItemEnum.Min | OperationItemEnum.PP | OperationItemEnum.Average
                | OperationItemEnum.RMS | OperationItemEnum.RiseFall | OperationItemEnum.AreaAll | OperationItemEnum.SDn1;
            short[] samples = { 0, 0, 10, 50, 90, 100, 100 };
            StatisticalCalculationData data = new StatisticalCalculationData();
            data.Add(new ChannelItem { Ch = new ModuleRA30_105Channel(0, 2, 0, 0) });
            Result result = data[0];

            for (int i = 0; i < samples.Length; i++)
            {
                result.AddValue(samples[i], i, items);
            }
            result.RiseFallPreProc();
            for (int i = 0; i < samples.Length; i++)
            {
                result.RiseFallSearch(samples[i], i);
            }
            data.UpdateViewData(items, MainPageViewModel.XAxisNotationEnum.Point);

            Assert.Equal((100.0, 5L, 0.0, 0L, 100.0), (result.MaximumValue, result.MaximumPos, result.MinimumValue, result.MinimumPos, result.PpValue));
            Assert.Equal(50.0, result.AverageValue, 9);
            Assert.Equal(System.Math.Sqrt(30700.0 / 7), result.RmsValue, 9);
            Assert.Equal(System.Math.Sqrt(13200.0 / 6), result.SdValue, 9);
            Assert.Equal(350m, result.AreaValue);
            // 10, 50 and 90 lie in the 10 %..90 % band, and the sample that leaves it ends the rise.
            Assert.Equal("4", result.RiseFallValueString);
        }

        [Fact]
        public void Deviation_DividesByNForSDn_AndIsZeroForOneSampleWithSDn1()
        {
            Result population = new Result { ChannelItem = new ChannelItem { Ch = new ModuleRA30_105Channel(0, 2, 0, 0) } };
            Result single = new Result { ChannelItem = population.ChannelItem };
            foreach (short value in new short[] { 1, 2, 3 })
            {
                population.AddValue(value, 0, OperationItemEnum.SDn);
            }
            single.AddValue(5, 0, OperationItemEnum.SDn1);

            population.UpdateResult(OperationItemEnum.SDn, MainPageViewModel.XAxisNotationEnum.Point, null);
            single.UpdateResult(OperationItemEnum.SDn1, MainPageViewModel.XAxisNotationEnum.Point, null);

            Assert.Equal(System.Math.Sqrt(2.0 / 3), population.SdValue, 9);
            Assert.Equal(0.0, single.SdValue);
        }

        [Fact]
        public void RiseFall_UnderDateNotation_IsTheTimeDuration()
        {
            Result time = new Result { ChannelItem = new ChannelItem { Ch = new ModuleRA30_105Channel(0, 2, 0, 0) }, RiseFallValue = 61 };
            Result date = new Result { ChannelItem = time.ChannelItem, RiseFallValue = 61 };
            time.AddValue(0, 0, OperationItemEnum.RiseFall);
            date.AddValue(0, 0, OperationItemEnum.RiseFall);

            time.UpdateResult(OperationItemEnum.RiseFall, MainPageViewModel.XAxisNotationEnum.Time, new SamplingTime(SamplingTime.SamplingTimeSelect.S1Hz));
            date.UpdateResult(OperationItemEnum.RiseFall, MainPageViewModel.XAxisNotationEnum.Date, new SamplingTime(SamplingTime.SamplingTimeSelect.S1Hz));

            Assert.Equal("000d 00h 01min 01s" + System.Environment.NewLine + "000ms 000μs 000ns", date.RiseFallValueString);
            Assert.Equal(time.RiseFallValueString, date.RiseFallValueString);
        }
    }
}
