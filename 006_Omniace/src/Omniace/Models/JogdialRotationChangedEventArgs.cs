/*
 * Event data for a jog dial turn, pairing the JogdialMode with an integer Delta; both are fixed
 * when the event is raised.
 */
using System;

namespace Omniace.Models
{
    public class JogdialRotationChangedEventArgs : EventArgs
    {
        public JogdialMode Mode { get; private set; }
        public int Delta { get; private set; }
        public JogdialRotationChangedEventArgs(JogdialMode mode, int delta)
        {
            this.Mode = mode;
            this.Delta = delta;
        }
    }
}
