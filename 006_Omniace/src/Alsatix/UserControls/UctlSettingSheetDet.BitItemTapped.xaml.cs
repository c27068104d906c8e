/*
 * Handles a tap on one of the bit buttons in the settings sheet detail control. It works out which
 * button was tapped to get a slot and channel index. It then checks the PLC message length and,
 * for non-operators, asks for confirmation. After that it sets or clears the matching flag in
 * C1.bmMask, and in some BitItem_ScdBit cases also the flag at BitItemIndex. It ends by calling
 * LoadBitItem__ for that slot and channel.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
// 使用者控制項項目範本的文件在 https://go.microsoft.com/fwlink/?LinkId=234236

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : UserControl
    {

        /// <summary>
        /// Reads shared state (BitItem_ScdBit, BitItemIndex, _isOperator and fields on C1) and
        /// writes only C1.bmMask and C1.bMachReady before refreshing the view.
        /// </summary>
        private async void BitItemButtonGroup_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // These defaults are never used for a write, because a sender that matches no button
            // returns early.
            int slot = 0, ch = 0;
            bool bitForced = false;
            UctlDialogBox msgBox;
            // With an empty settings sheet list the tap is ignored before the button is even
            // identified.
            if (lbSettingSheetList.Items.Count == 0) return;

            #region 判斷點到哪個Button

            // Slot 1 buttons use BitItem_ScdBit mod 6 plus the button number plus one, while slots
            // 2 to 5 use mod 10 plus the button number minus one. For example, fwh_btn63 with
            // BitItem_ScdBit 50 gives 50 % 6 = 2, then 2 + 64 = 66. fwh_btn80 with 13 gives 13 %
            // 10 = 3, then 3 + 79 = 82 in slot 3.
            if (sender == fwh_btn63) { slot = 1; ch = BitItem_ScdBit % 6 + 64; }
            else if (sender == fwh_btn62) { slot = 1; ch = BitItem_ScdBit % 6 + 63; }
            else if (sender == fwh_btn61) { slot = 1; ch = BitItem_ScdBit % 6 + 62; }
            else if (sender == fwh_btn60) { slot = 1; ch = BitItem_ScdBit % 6 + 61; }
            else if (sender == fwh_btn59) { slot = 1; ch = BitItem_ScdBit % 6 + 60; }
            else if (sender == fwh_btn58) { slot = 1; ch = BitItem_ScdBit % 6 + 59; }
            else if (sender == fwh_btn65) { slot = 1; ch = BitItem_ScdBit % 6 + 66; }
            else if (sender == fwh_btn64) { slot = 1; ch = BitItem_ScdBit % 6 + 65; }
            else if (sender == fwh_btn71) { slot = 1; ch = BitItem_ScdBit % 6 + 72; }
            else if (sender == fwh_btn70) { slot = 1; ch = BitItem_ScdBit % 6 + 71; }
            else if (sender == fwh_btn69) { slot = 1; ch = BitItem_ScdBit % 6 + 70; }
            else if (sender == fwh_btn68) { slot = 1; ch = BitItem_ScdBit % 6 + 69; }
            else if (sender == fwh_btn67) { slot = 1; ch = BitItem_ScdBit % 6 + 68; }

            else if (sender == fwh_btn66) { slot = 1; ch = BitItem_ScdBit % 6 + 67; }

            else if (sender == fwh_btn76) { slot = 2; ch = BitItem_ScdBit % 10 + 75; }
            else if (sender == fwh_btn75) { slot = 2; ch = BitItem_ScdBit % 10 + 74; }
            else if (sender == fwh_btn74) { slot = 2; ch = BitItem_ScdBit % 10 + 73; }
            else if (sender == fwh_btn73) { slot = 2; ch = BitItem_ScdBit % 10 + 72; }

            else if (sender == fwh_btn72) { slot = 2; ch = BitItem_ScdBit % 10 + 71; }
            else if (sender == fwh_btn79) { slot = 2; ch = BitItem_ScdBit % 10 + 78; }
            else if (sender == fwh_btn78) { slot = 2; ch = BitItem_ScdBit % 10 + 77; }
            else if (sender == fwh_btn77) { slot = 2; ch = BitItem_ScdBit % 10 + 76; }
            else if (sender == fwh_btn85) { slot = 3; ch = BitItem_ScdBit % 10 + 84; }
            else if (sender == fwh_btn84) { slot = 3; ch = BitItem_ScdBit % 10 + 83; }
            else if (sender == fwh_btn83) { slot = 3; ch = BitItem_ScdBit % 10 + 82; }
            else if (sender == fwh_btn82) { slot = 3; ch = BitItem_ScdBit % 10 + 81; }
            else if (sender == fwh_btn81) { slot = 3; ch = BitItem_ScdBit % 10 + 80; }
            else if (sender == fwh_btn80) { slot = 3; ch = BitItem_ScdBit % 10 + 79; }
            else if (sender == fwh_btn88) { slot = 3; ch = BitItem_ScdBit % 10 + 87; }
            else if (sender == fwh_btn87) { slot = 3; ch = BitItem_ScdBit % 10 + 86; }
            else if (sender == fwh_btn86) { slot = 3; ch = BitItem_ScdBit % 10 + 85; }
            else if (sender == fwh_btn94) { slot = 4; ch = BitItem_ScdBit % 10 + 93; }
            else if (sender == fwh_btn93) { slot = 4; ch = BitItem_ScdBit % 10 + 92; }
            else if (sender == fwh_btn92) { slot = 4; ch = BitItem_ScdBit % 10 + 91; }
            else if (sender == fwh_btn91) { slot = 4; ch = BitItem_ScdBit % 10 + 90; }
            else if (sender == fwh_btn90) { slot = 4; ch = BitItem_ScdBit % 10 + 89; }
            else if (sender == fwh_btn89) { slot = 4; ch = BitItem_ScdBit % 10 + 88; }
            else if (sender == fwh_btn97) { slot = 4; ch = BitItem_ScdBit % 10 + 96; }
            else if (sender == fwh_btn96) { slot = 4; ch = BitItem_ScdBit % 10 + 95; }
            else if (sender == fwh_btn95) { slot = 4; ch = BitItem_ScdBit % 10 + 94; }
            else if (sender == fwh_btn103) { slot = 5; ch = BitItem_ScdBit % 10 + 102; }
            else if (sender == fwh_btn102) { slot = 5; ch = BitItem_ScdBit % 10 + 101; }
            else if (sender == fwh_btn101) { slot = 5; ch = BitItem_ScdBit % 10 + 100; }
            else if (sender == fwh_btn100) { slot = 5; ch = BitItem_ScdBit % 10 + 99; }
            else if (sender == fwh_btn99) { slot = 5; ch = BitItem_ScdBit % 10 + 98; }
            else if (sender == fwh_btn98) { slot = 5; ch = BitItem_ScdBit % 10 + 97; }
            else if (sender == fwh_btn106) { slot = 5; ch = BitItem_ScdBit % 10 + 105; }
            else if (sender == fwh_btn105) { slot = 5; ch = BitItem_ScdBit % 10 + 104; }
            else if (sender == fwh_btn104) { slot = 5; ch = BitItem_ScdBit % 10 + 103; }

            else return;

            #endregion

            // When iMCSmsgLength is below 16, the user is warned and the method returns before any
            // mask flag is touched.
            if (C1.iMCSmsgLength < 16)
            {
                msgBox = new UctlDialogBox("Warning", String.Format("PLC version is too old, force mask unit not supported."), this.XamlRoot);
                // Only the primary button is offered, so the dialog just acknowledges the warning.
                msgBox.IsSecondaryButtonEnabled = false;
                await msgBox.ShowAsync();
                return;
            }
            //伺服解mask warning
            if (!_isOperator)
            {
                msgBox = new UctlDialogBox("Warning", String.Format("This option unmasks the system interlock and enables service operation. Performing this function may cause unexpected results. Do you want to continue?"), this.XamlRoot);
                // A Secondary result cancels the whole change, and any other result goes on to the
                // mask update.
                if (await msgBox.ShowAsync() == UctlDialogBox.DialogResult.Secondary) return;
                bitForced = true;
            }
            // A red ToggleButton background selects the masking branch. Any other colour, or a
            // sender that is not a ToggleButton, falls through to unmasking.
            if (sender is ToggleButton && (((ToggleButton)sender).Background as SolidColorBrush).Color == Colors.Red)
            {

                C1.bmMask[slot][ch] = true;
                // For BitItem_ScdBit values 48, 60, 72, 84 and 96, the flag at BitItemIndex in the
                // same slot is masked as well.
                if (BitItem_ScdBit == 48 || BitItem_ScdBit == 60 || BitItem_ScdBit == 72 || BitItem_ScdBit == 84 || BitItem_ScdBit == 96)
                    C1.bmMask[slot][(int)BitItemIndex] = true;
                // The SFC check runs only after masking, not after unmasking.
                SFCSignalStatusCheck();  //SFC check
            }
            else
            {

                C1.bmMask[slot][ch] = false;
                // While bErrorReset is set, only the flag at ch is cleared and the BitItemIndex
                // flag is left as it was.
                if (C1.bErrorReset) { }
                else
                {
                    // The extra clear applies only to an enabled ToggleButton with BitItem_ScdBit
                    // in 0–5, 24–29, 36–58 or 60–95. For example, 59 or 96 matches none of these
                    // ranges, so only the ch flag is cleared.
                    if (sender is ToggleButton && (((ToggleButton)sender).IsEnabled)
                       && ((BitItem_ScdBit >= 0 && BitItem_ScdBit <= 5) || (BitItem_ScdBit >= 24 && BitItem_ScdBit <= 29) || (BitItem_ScdBit >= 36 && BitItem_ScdBit <= 47) || (BitItem_ScdBit >= 48 && BitItem_ScdBit <= 58) || (BitItem_ScdBit >= 60 && BitItem_ScdBit <= 71) || (BitItem_ScdBit >= 72 && BitItem_ScdBit <= 83) || (BitItem_ScdBit >= 84 && BitItem_ScdBit <= 95)))// fwh unmask reload previous unmask items
                    {
                        C1.bmMask[slot][(int)BitItemIndex] = false;
                        if (BitItem_ScdBit == 48 || BitItem_ScdBit == 60 || BitItem_ScdBit == 72 || BitItem_ScdBit == 84 || BitItem_ScdBit == 96)
                        {
                            C1.bmMask[slot][(int)BitItemIndex] = false;
                        }
                    }
                }
                // bMachReady is raised only when shutdown, halt, shutdown delay, alarm and warning
                // are all clear, and otherwise it keeps its value. This runs whatever bErrorReset
                // is.
                if (!C1.bShutDown && !C1.bHalt && !C1.bShutDownDelay && !C1.bAlarm && !C1.bWarning)   // LiteSet不會手動改回綠色狀態，且應該重操作
                    C1.bMachReady = true;
            }

            // Both branches end here so the bit item display reflects the new mask state. The
            // early returns above skip this refresh.
            LoadBitItem__(slot, ch);
        }

    }

}
