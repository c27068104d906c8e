namespace Omniace.BinaryDataHeader
{
    /// <summary>
    /// Module type codes (Module.Type) of the two modules whose channels hold no analog min/max
    /// values: type 5 (RA30-105, logic) and type 12 (RA30-112, digital I/O). The same two codes are
    /// left out of the analog drawing in RAPrinter.ChartAndTestPrinting.cs and UctlYt.ChartDrawUpdate.xaml.cs.
    /// </summary>
    public enum ModuleCode
    {
        JRA_1001 = 5,
        JRA_1102 = 12,
    }
}
