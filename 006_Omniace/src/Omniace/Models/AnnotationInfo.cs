/*
 * Holds one annotation's settings: three ordered slots of annotation kinds, a text string and an
 * optional Sheet, with the constructor setting every slot to Off.
 */
using Omniace.ViewModels;

namespace Omniace.Models
{
    public class AnnotationInfo
    {
        public enum AnnotationType
        {
            Text = 0,
            ChannelNameCenter,
            ChannelNameZeroPosition,
            Scale,
            Off,
        }

        public AnnotationType[] Ordering { get; set; } = new AnnotationType[3];
        public string Text { get; set; } = string.Empty;
#nullable enable
        public Sheet? Sheet { get; set; } = null;
#nullable disable

        public AnnotationInfo()
        {
            for (int line = 0; line < Ordering.Length; line++)
            {
                // The explicit fill is needed because a new enum array starts at 0, which is Text.
                Ordering[line] = AnnotationType.Off;
            }
        }
    }
}
