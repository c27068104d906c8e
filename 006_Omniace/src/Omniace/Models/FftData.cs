/*
 * Carries two float arrays, Real and Image, with no behaviour of its own.
 */
namespace Omniace.Models
{
    public class FftData
    {
        public float[] Real { get; set; }
        public float[] Image { get; set; }
    }
}
