/*
 * Plain holder pairing a channel's display text and slot number with its Channel.
 */
using Omniace.Modules;

namespace Omniace.ViewModels
{
    public class ChannelItem
    {
        public string ChText { get; set; }
        public int SlotNo { get; set; }
        public Channel Ch { get; set; }
    }
}
