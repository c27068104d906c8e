/*
 * Pushes view-model values into the control's named elements: booleans into toggle check and
 * enabled state, strings into text, one integer into many font sizes, two booleans into
 * visibility, and two observable collections, index by index, into visibility and background. Each
 * method acts only when its phase argument has bit 0, 30 or 31 set. The collection methods first
 * refresh the listeners held in bindingsTracking. Then, if the collection is not null, they read
 * indices 17 down to 0 and pass each element to a per-index method. Values that need another type
 * go through a converter looked up by name, and the result is cast before the setter call.
 */
#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingSelectItem : global::Windows.UI.Xaml.Controls.UserControl, global::System.IDisposable, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        /// <summary>
        /// UctlChSettingSelectItem_obj1_Bindings
        /// </summary>
        private partial class UctlChSettingSelectItem_obj1_Bindings : global::Windows.UI.Xaml.Markup.IComponentConnector, global::Omniace.UserControls.UctlChSettingSelectItem.IUctlChSettingSelectItem_Bindings
        {
            // Update methods for each path node used in binding steps.
            private void Update_ViewModel_ItemIsChecked_I17( bool obj, int phase)
            {
                // The mask is (1 << 0) | (1 << 30) | (1 << 31). Because 1 << 31 on an int is
                // int.MinValue, the mask includes the sign bit, so any phase with bit 0, bit 30 or
                // the sign bit set passes. For example, phase 1 passes, while phase 2 (only bit 1
                // set) skips the write and leaves obj29 as it was. Every method below uses the
                // same mask, so a caller must set one of these bits for any value to reach the
                // elements.
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // Item 17 drives a single toggle, obj29. Items 15 down to 10 each drive two
                    // toggles instead, so adding a second toggle for item 17 would mean another
                    // setter line here and in the enabled method below.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj29, obj, null);
                }
            }
            /// <summary>
            /// Writes to the same obj29 toggle as Update_ViewModel_ItemIsChecked_I17. The toggle's
            /// check state and enabled state therefore come from two separate values of item 17 and
            /// can be updated independently of each other.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I17( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj29, obj);
                }
            }
            /// <summary>
            /// The caption of item 17 goes to obj30, the target numbered right after its toggle
            /// obj29. This pairing of toggle objN with text objN+1 holds for every item from 17
            /// down to 10, including the second copies from obj67 onward.
            /// </summary>
            private void Update_ViewModel_ItemStr_I17( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj30, obj, null);
                }
            }
            /// <summary>
            /// One integer sets the font size of 34 targets: obj30 through obj64 and obj68 through
            /// obj98, every even number in those two ranges. This covers the caption targets
            /// written by the ItemStr methods (obj30 to obj44 and obj68 to obj78). It also covers
            /// obj46 to obj64 and obj80 to obj98, which no text method here writes. Their font size
            /// still follows this value.
            /// </summary>
            private void Update_ViewModel_FontSize( int obj, int phase)
            {
                // If the phase fails the mask, none of the 34 targets change. The font size is
                // never partly applied: either every listed target gets the new value or none
                // does.
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // Each call writes a separate target and none reads another, so the order of
                    // these lines carries no dependency.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj30, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj32, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj34, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj36, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj38, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj40, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj42, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj44, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj46, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj48, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj50, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj52, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj54, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj56, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj58, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj60, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj62, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj64, obj);
                    // obj66 is skipped between obj64 and obj68. It receives visibility from
                    // Update_ViewModel_DefaultMode13_16 instead of a font size.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj68, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj70, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj72, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj74, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj76, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj78, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj80, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj82, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj84, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj86, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj88, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj90, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj92, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj94, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj96, obj);
                    // obj98 is the last font-size target. The next numbers, obj99 upward, receive
                    // visibility and background from the channel collections, not font size.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_FontSize(this.obj98, obj);
                }
            }
            /// <summary>
            /// Item 16, like item 17, drives one toggle, obj31. The numbering steps by 2 per item:
            /// item 17 uses obj29, item 16 uses obj31, item 15 uses obj33.
            /// </summary>
            private void Update_ViewModel_ItemIsChecked_I16( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj31, obj, null);
                }
            }
            /// <summary>
            /// Enabled state for item 16 goes only to obj31, the same toggle whose check state
            /// Update_ViewModel_ItemIsChecked_I16 sets.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I16( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj31, obj);
                }
            }
            /// <summary>
            /// Caption for item 16 goes to obj32, following the toggle-plus-one rule. The font-size
            /// method also writes obj32, so this target gets both text and size.
            /// </summary>
            private void Update_ViewModel_ItemStr_I16( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj32, obj, null);
                }
            }
            /// <summary>
            /// Item 15 is the first item mirrored into two toggles. For item n from 15 down to 10,
            /// the first toggle is obj(29 + 2 × (17 − n)) and the second is obj(63 + 2 × (17 − n)).
            /// For n = 15 that gives obj33 and obj67.
            /// </summary>
            private void Update_ViewModel_ItemIsChecked_I15( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // Both toggles get the same obj inside one branch, so they always show the
                    // same check state after a passing phase.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj33, obj, null);
                    // The second copy sits 34 numbers above the first. That offset holds for every
                    // mirrored item: 33 to 67 here, and 43 to 77 for item 10.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj67, obj, null);
                }
            }
            /// <summary>
            /// Enabled state is mirrored the same way as check state. Disabling item 15 disables
            /// obj33 and obj67 together.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I15( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // obj33 is written before obj67, but neither write depends on the other.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj33, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj67, obj);
                }
            }
            /// <summary>
            /// Caption for item 15 goes to obj34 and obj68, each one above its toggle (obj33 and
            /// obj67).
            /// </summary>
            private void Update_ViewModel_ItemStr_I15( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The same string is handed to both text targets. A null string is passed
                    // through to the setter unchanged, with no check here.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj34, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj68, obj, null);
                }
            }
            /// <summary>
            /// Item 14 follows the formula: 29 + 2 × 3 = 35 and 63 + 2 × 3 = 69. So its toggles are
            /// obj35 and obj69.
            /// </summary>
            private void Update_ViewModel_ItemIsChecked_I14( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj35, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj69, obj, null);
                }
            }
            /// <summary>
            /// Enabled state for item 14 reaches both obj35 and obj69 together, matching the
            /// check-state pair above.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I14( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj35, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj69, obj);
                }
            }
            /// <summary>
            /// Captions for item 14 go to obj36 and obj70, one above each of its toggles.
            /// </summary>
            private void Update_ViewModel_ItemStr_I14( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj36, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj70, obj, null);
                }
            }
            /// <summary>
            /// Item 13 gives 29 + 2 × 4 = 37 and 63 + 2 × 4 = 71. So its toggles are obj37 and
            /// obj71.
            /// </summary>
            private void Update_ViewModel_ItemIsChecked_I13( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj37, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj71, obj, null);
                }
            }
            /// <summary>
            /// Enabled state for item 13 is mirrored onto obj37 and obj71.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I13( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj37, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj71, obj);
                }
            }
            /// <summary>
            /// Captions for item 13 go to obj38 and obj72. Both are also in the font-size list, so
            /// they share that size.
            /// </summary>
            private void Update_ViewModel_ItemStr_I13( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj38, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj72, obj, null);
                }
            }
            /// <summary>
            /// Item 12 gives 29 + 2 × 5 = 39 and 63 + 2 × 5 = 73. So its toggles are obj39 and
            /// obj73.
            /// </summary>
            private void Update_ViewModel_ItemIsChecked_I12( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj39, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj73, obj, null);
                }
            }
            /// <summary>
            /// Enabled state for item 12 goes to obj39 and obj73 under the same phase test.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I12( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj39, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj73, obj);
                }
            }
            /// <summary>
            /// Captions for item 12 go to obj40 and obj74.
            /// </summary>
            private void Update_ViewModel_ItemStr_I12( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj40, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj74, obj, null);
                }
            }
            /// <summary>
            /// Item 11 gives 29 + 2 × 6 = 41 and 63 + 2 × 6 = 75. So its toggles are obj41 and
            /// obj75.
            /// </summary>
            private void Update_ViewModel_ItemIsChecked_I11( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj41, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj75, obj, null);
                }
            }
            /// <summary>
            /// Enabled state for item 11 goes to obj41 and obj75.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I11( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj41, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj75, obj);
                }
            }
            /// <summary>
            /// Captions for item 11 go to obj42 and obj76.
            /// </summary>
            private void Update_ViewModel_ItemStr_I11( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj42, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj76, obj, null);
                }
            }
            /// <summary>
            /// Item 10 is the last mirrored item: 29 + 2 × 7 = 43 and 63 + 2 × 7 = 77. Its
            /// captions, obj44 and obj78, are the highest text targets written in this file.
            /// </summary>
            private void Update_ViewModel_ItemIsChecked_I10( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj43, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj77, obj, null);
                }
            }
            /// <summary>
            /// Enabled state for item 10 goes to obj43 and obj77. No item-enabled method here
            /// writes past obj77.
            /// </summary>
            private void Update_ViewModel_ItemIsEnabled_I10( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj43, obj);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj77, obj);
                }
            }
            /// <summary>
            /// Captions for item 10 go to obj44 and obj78, closing the caption ranges that the
            /// font-size list also covers.
            /// </summary>
            private void Update_ViewModel_ItemStr_I10( string obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj44, obj, null);
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj78, obj, null);
                }
            }
            /// <summary>
            /// A bool becomes a Visibility through the converter named "BoolVisibilityCvt" and is
            /// applied to obj65. The converter is looked up again on every passing call, not kept
            /// between calls.
            /// </summary>
            private void Update_ViewModel_DefaultMode( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The converter is called with null for both parameter and language. Its
                    // object result is unboxed to the Visibility enum. A null result would throw
                    // NullReferenceException, and a boxed value of another type would throw
                    // InvalidCastException, so the converter must return a boxed Visibility.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj65, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("BoolVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Uses the same converter as Update_ViewModel_DefaultMode but reads a separate flag
            /// and sets obj66. The two elements can therefore be shown or hidden independently.
            /// </summary>
            private void Update_ViewModel_DefaultMode13_16( bool obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The same unboxing rule applies: the converter result must be a boxed
                    // Visibility, or the cast throws before obj66 is touched.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj66, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("BoolVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Receives the whole Visibility collection and fans it out to one method per index.
            /// Individual elements are not tracked by these per-index methods themselves.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility( global::System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility> obj, int phase)
            {
                // Runs before the null check, so the listeners in bindingsTracking are refreshed
                // even when the collection is null. They always follow the collection instance
                // currently passed in.
                this.bindingsTracking.UpdateChildListeners_ViewModel_ChannelColorSelectVisibility(obj);
                // When the collection is null, no visibility target is written, and obj99 and the
                // rest keep whatever they last received.
                if(obj != null)
                {
                    // The phase is tested here and again inside each per-index method. The same
                    // phase value is passed down, so once this test passes, the inner tests pass
                    // too.
                    if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                    {
                        // The cast to Collection<Visibility> always succeeds, because
                        // ObservableCollection derives from it. Its indexer throws
                        // ArgumentOutOfRangeException for an index at or past Count. Index 17 is
                        // read first, so a 10-element collection throws on this line before any
                        // target changes. The collection needs at least 18 elements, and any
                        // beyond index 17 are ignored.
                        this.Update_ViewModel_ChannelColorSelectVisibility_I17(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[17], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I16(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[16], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I15(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[15], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I14(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[14], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I13(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[13], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I12(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[12], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I11(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[11], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I10(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[10], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I9(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[9], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I8(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[8], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I7(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[7], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I6(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[6], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I5(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[5], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I4(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[4], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I3(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[3], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I2(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[2], phase);
                        this.Update_ViewModel_ChannelColorSelectVisibility_I1(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[1], phase);
                        // Index 0 is read and applied last. A collection that throws partway
                        // through would already have updated the higher indices.
                        this.Update_ViewModel_ChannelColorSelectVisibility_I0(((global::System.Collections.ObjectModel.Collection<global::Windows.UI.Xaml.Visibility>)obj)[0], phase);
                    }
                }
            }
            /// <summary>
            /// Index 17 of the visibility collection goes straight to obj99 with no converter,
            /// since the element is already a Visibility.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I17( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // For index n, the visibility target is obj(99 + 2 × (17 − n)). Here n = 17
                    // gives obj99.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj99, obj);
                }
            }
            /// <summary>
            /// Receives the integer collection behind the channel backgrounds. Like the visibility
            /// method above, it reads indices 17 down to 0 and hands each value to a per-index
            /// method.
            /// </summary>
            private void Update_ViewModel_ChannelColor( global::System.Collections.ObjectModel.ObservableCollection<int> obj, int phase)
            {
                // Called before the null check, so listener tracking follows the current
                // collection even when it is null.
                this.bindingsTracking.UpdateChildListeners_ViewModel_ChannelColor(obj);
                // A null collection writes no background, and each target keeps its previous
                // brush.
                if(obj != null)
                {
                    if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                    {
                        // The same bounds rule as the visibility collection applies: index 17 is
                        // read first, so fewer than 18 elements throws ArgumentOutOfRangeException
                        // before any background changes. For example, an 18-element collection
                        // uses all its elements and a 25-element one uses only 0 to 17.
                        this.Update_ViewModel_ChannelColor_I17(((global::System.Collections.ObjectModel.Collection<int>)obj)[17], phase);
                        this.Update_ViewModel_ChannelColor_I16(((global::System.Collections.ObjectModel.Collection<int>)obj)[16], phase);
                        this.Update_ViewModel_ChannelColor_I15(((global::System.Collections.ObjectModel.Collection<int>)obj)[15], phase);
                        this.Update_ViewModel_ChannelColor_I14(((global::System.Collections.ObjectModel.Collection<int>)obj)[14], phase);
                        this.Update_ViewModel_ChannelColor_I13(((global::System.Collections.ObjectModel.Collection<int>)obj)[13], phase);
                        this.Update_ViewModel_ChannelColor_I12(((global::System.Collections.ObjectModel.Collection<int>)obj)[12], phase);
                        this.Update_ViewModel_ChannelColor_I11(((global::System.Collections.ObjectModel.Collection<int>)obj)[11], phase);
                        this.Update_ViewModel_ChannelColor_I10(((global::System.Collections.ObjectModel.Collection<int>)obj)[10], phase);
                        this.Update_ViewModel_ChannelColor_I9(((global::System.Collections.ObjectModel.Collection<int>)obj)[9], phase);
                        this.Update_ViewModel_ChannelColor_I8(((global::System.Collections.ObjectModel.Collection<int>)obj)[8], phase);
                        this.Update_ViewModel_ChannelColor_I7(((global::System.Collections.ObjectModel.Collection<int>)obj)[7], phase);
                        this.Update_ViewModel_ChannelColor_I6(((global::System.Collections.ObjectModel.Collection<int>)obj)[6], phase);
                        this.Update_ViewModel_ChannelColor_I5(((global::System.Collections.ObjectModel.Collection<int>)obj)[5], phase);
                        this.Update_ViewModel_ChannelColor_I4(((global::System.Collections.ObjectModel.Collection<int>)obj)[4], phase);
                        this.Update_ViewModel_ChannelColor_I3(((global::System.Collections.ObjectModel.Collection<int>)obj)[3], phase);
                        this.Update_ViewModel_ChannelColor_I2(((global::System.Collections.ObjectModel.Collection<int>)obj)[2], phase);
                        this.Update_ViewModel_ChannelColor_I1(((global::System.Collections.ObjectModel.Collection<int>)obj)[1], phase);
                        this.Update_ViewModel_ChannelColor_I0(((global::System.Collections.ObjectModel.Collection<int>)obj)[0], phase);
                    }
                }
            }
            /// <summary>
            /// Index 17's integer goes through the converter named "IndexToColor" and becomes the
            /// Background of obj100. For index n, the background target is obj(100 + 2 × (17 − n)),
            /// always one above that index's visibility target.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I17( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The cast to Brush is a reference cast. A null converter result passes
                    // through as a null background, while a non-Brush object throws
                    // InvalidCastException.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj100, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 16's visibility goes to obj101, since 99 + 2 × 1 = 101.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I16( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj101, obj);
                }
            }
            /// <summary>
            /// Index 16's color goes to obj102, one above its visibility target obj101, through the
            /// same "IndexToColor" lookup.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I16( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj102, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 15's visibility goes to obj103, since 99 + 2 × 2 = 103.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I15( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj103, obj);
                }
            }
            /// <summary>
            /// Index 15's color goes to obj104.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I15( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj104, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 14's visibility goes to obj105.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I14( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj105, obj);
                }
            }
            /// <summary>
            /// Index 14's color goes to obj106. Each call looks up "IndexToColor" again, as in the
            /// other color methods.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I14( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj106, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 13's visibility goes to obj107.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I13( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj107, obj);
                }
            }
            /// <summary>
            /// Index 13's color goes to obj108.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I13( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj108, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 12's visibility goes to obj109, since 99 + 2 × 5 = 109.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I12( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj109, obj);
                }
            }
            /// <summary>
            /// Index 12's color goes to obj110.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I12( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj110, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 11's visibility goes to obj111.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I11( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj111, obj);
                }
            }
            /// <summary>
            /// Index 11's color goes to obj112.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I11( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj112, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 10's visibility goes to obj113.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I10( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj113, obj);
                }
            }
            /// <summary>
            /// Index 10's color goes to obj114, since 100 + 2 × 7 = 114.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I10( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj114, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 9's visibility goes to obj115, since 99 + 2 × 8 = 115.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I9( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj115, obj);
                }
            }
            /// <summary>
            /// Index 9's color goes to obj116, one above its visibility target.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I9( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj116, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 8's visibility goes to obj117.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I8( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj117, obj);
                }
            }
            /// <summary>
            /// Index 8's color goes to obj118, since 100 + 2 × 9 = 118.
            /// </summary>
            private void Update_ViewModel_ChannelColor_I8( int obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(this.obj118, (global::Windows.UI.Xaml.Media.Brush)this.LookupConverter("IndexToColor").Convert(obj, typeof(global::Windows.UI.Xaml.Media.Brush), null, null), null);
                }
            }
            /// <summary>
            /// Index 7's visibility goes to obj119, since 99 + 2 × 10 = 119, continuing the step of
            /// 2 per index toward index 0.
            /// </summary>
            private void Update_ViewModel_ChannelColorSelectVisibility_I7( global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The value is applied only under the shared phase mask, like every other
                    // setter in this class.
                    global::Omniace.UserControls.UctlChSettingSelectItem.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj119, obj);
                }
            }
        };
    }
}

#pragma warning restore 1591
