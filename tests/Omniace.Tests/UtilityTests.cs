using System;
using System.Threading.Tasks;
using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // GetDecimalPlace sets the RA30-109 sensitivity entry's decimal places.
    public class UtilityTests
    {
        [Fact]
        public void DecimalPlace_OfZero_Returns()
        {
            // An unlisted RA30-109 sensor gives a sensitivity minimum of 0.
            Task<int> places = Task.Run(() => Utility.GetDecimalPlace(0));
            Assert.True(places.Wait(TimeSpan.FromSeconds(2)));
            Assert.Equal(-2, Utility.GetDecimalPlace(1200));
        }
    }
}
