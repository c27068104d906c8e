/*
 * Holds one channel bit as two integers, BitActive and BitPattern, and derives from them a
 * three-way BitState for binding. Each setter ignores an unchanged value; otherwise it recomputes
 * BitState and then raises its own change, so BitState's notification fires first. ChangeNextState
 * and ChangePreState step through Off, L and H by writing those integers, never BitState itself.
 */
using System.ComponentModel;
using Omniace.Converters;
using Prism.Mvvm;

namespace Omniace.ViewModels
{
    /// <summary>
    ///     BitState Bindable Model
    /// </summary>
    public class BitPatternCh : BindableBase
    {
        public enum BitStateEnum
        {
            [Description("Abbreviated_Low")]
            L,

            [Description("Abbreviated_High")]
            H,

            [Description("-")]
            Off
        }

        private int _BitActive;

        private int _BitPattern;

        //Default
        private BitStateEnum _BitState = BitStateEnum.Off;

        public BitStateEnum BitState
        {
            get => _BitState;
            // Private so the state can only follow BitActive and BitPattern through UpdateState.
            private set => SetProperty(ref _BitState, value);
        }

        public int BitActive
        {
            get => _BitActive;
            set
            {
                if (_BitActive != value)
                {
                    _BitActive = value;
                    UpdateState();
                    RaisePropertyChanged();
                }
            }
        }

        public int BitPattern
        {
            get => _BitPattern;
            set
            {
                if (_BitPattern != value)
                {
                    _BitPattern = value;
                    UpdateState();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Steps forward: Off to L, L to H, H to Off.
        /// </summary>
        public void ChangeNextState()
        {
            switch (BitState)
            {
                case BitStateEnum.Off:
                    // Order matters here: from Off with BitPattern 1, this line briefly yields H,
                    // then the next line settles on L.
                    BitActive = 1;
                    BitPattern = 0;
                    break;

                case BitStateEnum.L:
                    BitPattern = 1;
                    break;

                case BitStateEnum.H:
                    BitActive = 0;
                    break;
            }
        }

        public void ChangePreState()
        {
            switch (BitState)
            {
                // From Off both are set to 1, so stepping back lands on H.
                case BitStateEnum.Off:
                    BitActive = 1;
                    BitPattern = 1;
                    break;

                case BitStateEnum.H:
                    BitPattern = 0;
                    break;

                case BitStateEnum.L:
                    BitActive = 0;
                    break;
            }
        }

        private void UpdateState()
        {
            // Any nonzero value counts: BitActive 2 with BitPattern 5 gives H, and BitActive 0
            // gives Off whatever the pattern.
            if (BitActive == 0)
                BitState = BitStateEnum.Off;
            else if (BitPattern == 0)
                BitState = BitStateEnum.L;
            else
                BitState = BitStateEnum.H;
        }

        public override string ToString()
        {
            return Enum2TextConverter.GetEnumDescription(BitState);
        }
    }
}
