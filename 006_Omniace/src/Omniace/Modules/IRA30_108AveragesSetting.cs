namespace Omniace.Modules
{
    /// <summary>
    /// What the RA30-108 averaging dialog needs from the screen that opened it: sending the
    /// smoothing or the pulse averaging setting of the selected channel.
    /// </summary>
    public interface IRA30_108AveragesSetting
    {
        void SendCmdSmoothing(ModuleRA30_108Channel.AveragingEnum smoothing, int numberOfSmoothing);
        void SendCmdPulseAverages(ModuleRA30_108Channel.AveragingEnum pulseAverages, int numberOfPulseAverages);
    }
}
