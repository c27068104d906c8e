namespace Omniace.Models
{
    /// <summary>
    /// The jog dial's step size; pressing the dial toggles between the two, and each new owner of
    /// the dial starts in coarse mode.
    /// </summary>
    public enum JogdialMode
    {
        CoarseAdjustment,
        FineAdjustment,
    }
}
