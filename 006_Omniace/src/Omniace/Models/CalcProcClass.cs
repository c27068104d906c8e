using Omniace.Modules;

namespace Omniace.Models
{
    /// <summary>
    /// Calculations on the device's settings that the remote commands answer with.
    /// </summary>
    public class CalcProcClass
    {
        /// <summary>
        /// The coefficients that turn a channel's AD count into its physical value (scale, offset
        /// and unit of its conversion setting, as the recording header stores them in ToPhysical).
        /// check is false when the slot has no such channel or the channel has no conversion.
        /// </summary>
        public (bool check, double mul, double ofs, string unit) GetCoefficientToPhysicalValue(int slotNo, int chNo, RA3100Structure rA3100)
        {
            Module module = rA3100.Slot[slotNo - 1].Module;
            if ((module == null) || (chNo < 1) || (chNo > module.ChannelNum))
            {
                return (false, 0, 0, string.Empty);
            }

            ConversionSetting conversion = module.Channels[chNo - 1]?.ConversionSetting;
            if (conversion == null)
            {
                return (false, 0, 0, string.Empty);
            }

            return (true, conversion.GetScale(), conversion.GetOffset(), conversion.GetUnitText());
        }
    }
}
