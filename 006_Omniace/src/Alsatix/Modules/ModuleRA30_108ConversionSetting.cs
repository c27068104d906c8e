/*
 * Computes the offset for a channel. This is the value that a raw reading of zero maps to when raw
 * values from BaseMin to BaseMax are scaled linearly onto the channel's input range. Correction
 * and Points conversions then apply their own gain and offset to it.
 */
namespace Omniace.Modules
{
    /// <summary>
    /// RA30_108 moduleの変換設定を記録する。
    /// </summary>
    public class ModuleRA30_108ConversionSetting : ConversionSetting
    {
        public ModuleRA30_108ConversionSetting(Channel channel, string unit) : base(channel, unit)
        {

        }

        public override double GetOffset(ConversionTypeEnum conversionType)
        {
            decimal offset = 0;

            switch (conversionType)
            {
                case ConversionTypeEnum.None:
                    // The range maximum minus the slope times BaseMax gives the intercept. For
                    // example, range 2..12 over base 0..100 gives -(10/100)*100 + 12 = 2.
                    offset = -(((decimal)Channel.GetOriginalInputRangeValueMax() - (decimal)Channel.GetOriginalInputRangeValueMin()) / (decimal)(BaseMax - BaseMin)) * (decimal)BaseMax + (decimal)Channel.GetOriginalInputRangeValueMax();
                    break;
                case ConversionTypeEnum.Correnction:
                case ConversionTypeEnum.Points:
                    offset = -(((decimal)Channel.GetNonSIPrefixInputRangeValueMax() - (decimal)Channel.GetNonSIPrefixInputRangeValueMin()) / (decimal)(BaseMax - BaseMin)) * (decimal)BaseMax + (decimal)Channel.GetNonSIPrefixInputRangeValueMax();
                    // Correction and Points pass the intercept through the conversion gain and
                    // offset. Any other conversion type returns 0.
                    offset = offset * (decimal)ConversionGain + (decimal)ConversionOffset;
                    break;
            }

            return (double)offset;
        }
    }
}
