/*
 * Holds a counter and two four-element long arrays, with every value starting at zero after
 * construction.
 */
namespace RA3100ChkChart
{
    public class clAverageInfo
    {
        public int iAveCount;

        public long[] lNormal;

        public long[] lPP;

        public clAverageInfo()
        {
            this.iAveCount = 0;
            this.lNormal = new long[4];
            this.lPP = new long[4];
        }
    }
}
