namespace BinaryDataHeader
{
    /// <summary>
    /// Imported by 006 with <c>using static BinaryDataHeader.BinaryDataHeader;</c> (FFTSetting.cs).
    /// That file calls none of its members, so it holds none.
    /// </summary>
    public static class BinaryDataHeader
    {
    }

    /// <summary>
    /// Imported by 006 with <c>using static BinaryDataHeader.HeaderDefine;</c> (MainPageViewModel.26.cs).
    /// That file calls none of its members, so it holds none.
    /// </summary>
    public static class HeaderDefine
    {
    }
}
