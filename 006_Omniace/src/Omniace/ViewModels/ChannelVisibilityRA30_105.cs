/*
 * Pairs a settable channel visibility flag with a separate text value; nothing links or checks
 * them.
 */
using System;

namespace Omniace.ViewModels
{
    public class ChannelVisibilityRA30_105
    {
        public ChannelVisibilityRA30_105()
        {
        }

        public Boolean ChannelVisibility { get; set; }

        public string ChannelVisibilityText { get; set; }
    }
}
