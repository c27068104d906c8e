using System;
using System.Reflection;
using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // Replay reads samples out of the ring buffer the preload timer fills.
    public class ReplayDataReadTests
    {
        [Fact]
        public void ReplayRead_WrapWithLessThanOneSampleRefilled_ReturnsTheWholeSamplesOnly()
        {
            // 3-byte samples in the 5,800,000-byte ring: the sample at 5,799,999 is split at the
            // end, and the writer has wrapped only one byte past the start.
            Type type = typeof(Utility).Assembly.GetType("Omniace.Models.ReplayDataRead");
            object reader = Activator.CreateInstance(type, new object[] { null });
            void Set(string name, int value) => type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reader, value);
            Set("datasize", 3);
            Set("ReRecReadIndex", 5799996);
            Set("ReRecDataIndex", 1);

            var buffer = new byte[6];
            Assert.Equal(1, type.GetMethod("ReplayRecordDataRead").Invoke(reader, new object[] { buffer, 0, 2 }));
        }
    }
}
