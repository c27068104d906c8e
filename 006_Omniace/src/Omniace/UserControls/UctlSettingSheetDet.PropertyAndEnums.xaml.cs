/*
 * Adds a settable ViewModel property and two nested enums with explicit integer values to the
 * partial UctlSettingSheetDet control.
 */
using RA3100FileConverterWPF;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {
        public UctlSettingSheetDetViewModel ViewModel { get; set; }

        enum SlotEnum
        {
            SLOT1 = 0, SLOT2 = 1, SLOT3 = 2, SLOT4 = 3
        };
        enum ChEnum
        {
            /// <summary>
            /// Values skip 2 and 3, so casting either integer to ChEnum compiles but yields an
            /// unnamed value.
            /// </summary>
            CH1 = 0, CH2 = 1, TD = 4, TU = 5
        };
    }
}
