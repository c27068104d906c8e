using System.Runtime.CompilerServices;
using Omniace.ViewModels;
using Xunit;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.Tests
{
    // The FFT footer button picks the graph the cursor acts on in two-graph mode.
    public class FftWindowCursorTests
    {
        [Fact]
        public void CursorWindowButton_TogglesGraphOneAndTwo()
        {
            var viewModel = (MainPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MainPageViewModel));

            viewModel.FftWindowCursor_Click(null, null);
            Assert.Equal(FftWindowCursorEnum.HalfFrame2, viewModel.FftWindowCursor);
            viewModel.FftWindowCursor_Click(null, null);
            Assert.Equal(FftWindowCursorEnum.HalfFrame1, viewModel.FftWindowCursor);
            viewModel.FftWindowCursor_Click(null, null);
            Assert.Equal(FftWindowCursorEnum.HalfFrame2, viewModel.FftWindowCursor);
        }
    }
}
