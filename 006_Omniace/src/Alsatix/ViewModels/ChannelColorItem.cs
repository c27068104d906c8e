/*
 * Holds an integer color index and its text as plain settable properties.
 */
namespace Omniace.ViewModels
{
    public class ChannelColorItem
    {
        public int ColorIndex { get; set; }
        public string ColorText { get; set; }
    }
}
