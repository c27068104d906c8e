/*
 * Copies view-model values onto the settings sheet's named elements, using one small private
 * method per bound path and item suffix. Each method receives a value that has already been read,
 * plus a phase word, and writes only when that phase shares a bit with 1, NOT_PHASED or
 * DATA_CHANGED. Strings go to ContentControl.Content and booleans go to Control.IsEnabled, or to
 * ToggleButton.IsChecked through a converter. A Visibility value goes to two elements, the second
 * one through the converter keyed "VisibilityToInvertConverter". None of the methods locates an
 * element: they write to whatever the shared obj44 to obj84 fields of the enclosing bindings class
 * hold at call time, and they fetch converters through its LookupConverter helper.
 */
#pragma warning disable 1591

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSheetDet : 
        global::Windows.UI.Xaml.Controls.UserControl, 
        global::Windows.UI.Xaml.Markup.IComponentConnector,
        global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        /// <summary>
        /// UctlSettingSheetDet_obj1_Bindings. 
        /// </summary>
        private partial class UctlSettingSheetDet_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlSettingSheetDet_Bindings
        {
            // Update methods for each path node used in binding steps.
            private void Update_ViewModel_ChIsEnabled_I17(bool obj, int phase)
            {
                // The mask test passes when phase has bit 0 set or carries NOT_PHASED or
                // DATA_CHANGED. For example, a phase of 1 always passes because 1 << 0 is 1. A
                // phase that shares no bit with any of the three leaves obj44 untouched, and the
                // value in obj is dropped without being stored anywhere.
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The bound bool goes to IsEnabled as is, with no converter. Passing this
                    // setter makes obj44 at least a Control.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj44, obj);
                }
            }
            /// <summary>
            /// One Visibility value drives two elements. obj44 receives it unchanged, and obj48
            /// receives what the inverting converter returns for it, so one change to
            /// ChIsVisibility_I17 updates both inside the same guarded step.
            /// </summary>
            private void Update_ViewModel_ChIsVisibility_I17(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // Neither setter call reads the other's result, so their order only decides
                    // which element changes first.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj44, obj);
                    // LookupConverter runs again on every pass through the guard, because nothing
                    // here caches the converter. The Visibility is boxed on the way into Convert,
                    // with a null parameter and a null language. The result is then unboxed to
                    // Visibility, so the converter under this key must return a boxed Visibility,
                    // or the cast throws.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj48, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// obj45 is fed by four separate paths: ChText_I18, ChIsChecked_I18, ChIsEnabled_I18
            /// and ChIsVisibility_I18. Each method writes only its own property, so a change on one
            /// path never rewrites the others.
            /// </summary>
            private void Update_ViewModel_ChText_I18(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The string is handed to Content as an object reference. A null string is
                    // forwarded unchanged, because this method does no substitution of its own.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj45, obj, null);
                }
            }
            /// <summary>
            /// The bound value here is a plain bool, while ToggleButton.IsChecked is bool?. The
            /// converter bridges that gap before the setter runs.
            /// </summary>
            private void Update_ViewModel_ChIsChecked_I18(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // Convert receives the bool boxed, with bool? as the target type. The bool?
                    // cast accepts both a boxed bool and null, unlike the Visibility casts in this
                    // class. Setting IsChecked, Content, IsEnabled and Visibility on the same
                    // obj45 works because ToggleButton derives from ContentControl, which derives
                    // from Control and UIElement.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj45, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I18(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // This is the same direct write as the I17 method, aimed at obj45 instead of
                    // obj44.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj45, obj);
                }
            }
            /// <summary>
            /// Throughout these methods the partner element's number is four above the primary's.
            /// For example, obj45 pairs with obj49, obj46 with obj50, and later obj73 with obj77.
            /// </summary>
            private void Update_ViewModel_ChIsVisibility_I18(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj45, obj);
                    // obj49 only ever receives Visibility in this class, so any UIElement
                    // satisfies this setter.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj49, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// The I19 paths follow the I18 layout on obj46, with obj50 as the partner for the
            /// converted Visibility.
            /// </summary>
            private void Update_ViewModel_ChText_I19(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // A content write leaves obj46's check state, enablement and visibility as
                    // they are. Each of those changes only through its own method.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj46, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I19(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The converter is looked up by string key each time. If no converter is
                    // registered under "NullableBooleanToBooleanConverter", the Convert call has
                    // nothing to run on.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj46, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I19(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj is the value the caller already extracted. These methods never read the
                    // view model themselves, so a stale argument is written as is.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj46, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I19(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                // Both elements update under a single phase check, so obj46 and obj50 cannot end
                // up gated by different phases for the same value.
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj46, obj);
                    // The parameter and language arguments to Convert are both null. The converter
                    // therefore gets only the value and the target type to work with.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj50, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Slot paths have only a Text method and an IsEnabled method. Nothing in this class
            /// writes obj51's visibility or check state.
            /// </summary>
            private void Update_ViewModel_SlotText_I5(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // Because obj51 receives Content and IsEnabled, it must be at least a
                    // ContentControl.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj51, obj, null);
                }
            }
            private void Update_ViewModel_SlotIsEnabled_I5(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // Setting obj51's IsEnabled is independent of the Ch items that follow. No
                    // method here links a Slot value to any Ch element.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj51, obj);
                }
            }
            /// <summary>
            /// The items repeat a fixed rhythm: a Slot (I5, I6, I7, I8), then Ch items with
            /// consecutive suffixes. For example, Slot I5 on obj51 is followed by Ch I20 to I23 on
            /// obj52 to obj55, whose Visibility partners are obj56 to obj59.
            /// </summary>
            private void Update_ViewModel_ChText_I20(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The Content write for obj52 passes the same three kinds of arguments as
                    // every other text setter in this class: the element, the string and null.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj52, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I20(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // As with the other check-state methods, a true or false from the view model
                    // becomes a bool? only by way of the converter's result. The cast itself adds
                    // no conversion.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj52, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I20(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The guard is repeated in every method rather than being tested once by the
                    // caller. This lets each method be invoked on its own for a single changed
                    // path.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj52, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I20(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // Here the primary is obj52, and its partner obj56 sits four numbers above it,
                    // matching the offset used by every Visibility method.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj52, obj);
                    // If the converter's result is not a boxed Visibility, the unboxing cast
                    // throws before obj56 is set. obj52 has already been updated by the line above
                    // at that point.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj56, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I21(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // For I21, obj53 receives the Ch text, and its partner for visibility is
                    // obj57.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj53, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I21(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The converted value written to obj53 is always passed with null as the final
                    // setter argument, the same as for every IsChecked write here.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj53, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I21(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // A false value disables obj53 directly. There is no inversion and no
                    // converter on enablement paths.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj53, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I21(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj53 and obj57 are written in one guarded block, so a skipped phase leaves
                    // both on their previous values together.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj53, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj57, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I22(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // For I22, the text goes to obj54. The element pairs with obj58 for converted
                    // visibility.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj54, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I22(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The bool from ChIsChecked_I22 is boxed into an object for Convert. The
                    // converter's return value decides obj54's check state.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj54, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I22(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // This method writes only obj54's IsEnabled. It does not read or change the
                    // element's Content or IsChecked.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj54, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I22(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj54, obj);
                    // obj58 receives the converter output for the same Visibility that obj54 gets
                    // directly. A new converter call is made on each pass.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj58, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I23(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I23 closes the first group of four Ch items, writing to obj55.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj55, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I23(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // For obj55 the conversion and cast follow the same path as for obj45. A null
                    // return from the converter is a valid bool? for the cast.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj55, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I23(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The direct IsEnabled write means obj55's enablement tracks ChIsEnabled_I23
                    // one to one whenever the phase test passes.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj55, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I23(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj55, obj);
                    // obj59 is the partner of obj55. That completes the run of partners obj56 to
                    // obj59 for Ch I20 to I23.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj59, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Slot I6 starts the second group and writes to obj60, which comes right after the
            /// last partner of the first group.
            /// </summary>
            private void Update_ViewModel_SlotText_I6(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj60, obj, null);
                }
            }
            private void Update_ViewModel_SlotIsEnabled_I6(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // As with obj51, obj60 receives only Content and IsEnabled from this class.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj60, obj);
                }
            }
            /// <summary>
            /// Ch I24 to I27 map to obj61 to obj64, and their Visibility partners are obj65 to
            /// obj68. This is the same layout as I20 to I23, shifted by nine element numbers.
            /// </summary>
            private void Update_ViewModel_ChText_I24(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj61, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I24(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // Only the converter's output reaches obj61. Unless a path calls
                    // ChIsChecked_I24, obj61's check state is never written by this class.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj61, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I24(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // This is an unconverted boolean write, identical in shape to the other
                    // IsEnabled methods.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj61, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I24(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj61 takes the raw Visibility. The converted copy goes to obj65 on the next
                    // line under the same phase check.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj61, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj65, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I25(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The I25 text lands on obj62 under the usual phase mask.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj62, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I25(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj62 goes through the same nullable conversion used for every Ch check
                    // state in this class.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj62, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I25(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // For example, a call with obj false and phase 1 disables obj62. The same call
                    // with a phase that misses all three mask parts changes nothing.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj62, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I25(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj62, obj);
                    // obj66 is the partner of obj62. It is converted from the value just written
                    // to obj62, not read back from obj62.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj66, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I26(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I26 writes to obj63. Its partner for visibility is obj67.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj63, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I26(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The converter instance is fetched afresh for this element and is not shared
                    // through any field of this class.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj63, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I26(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj63 is enabled or disabled from ChIsEnabled_I26 with no involvement from
                    // the Slot I6 element obj60.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj63, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I26(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj63, obj);
                    // The unboxing cast here has the same requirement as the other Visibility
                    // methods: the converter must return a boxed Visibility.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj67, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I27(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I27, on obj64, is the last Ch item of the second group.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj64, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I27(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj64's IsChecked is set only from the converter's result, never from obj
                    // directly.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj64, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I27(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The element must be a Control for this setter. Since obj64 also receives
                    // IsChecked, it is at least a ToggleButton.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj64, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I27(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj64, obj);
                    // obj68 is the partner of obj64, ending partners obj65 to obj68.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj68, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Slot I7 opens the third group on obj69, and Ch I28 to I31 follow on obj70 to obj73.
            /// </summary>
            private void Update_ViewModel_SlotText_I7(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj69, obj, null);
                }
            }
            private void Update_ViewModel_SlotIsEnabled_I7(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj69 is the Slot element of the third group and takes only enablement and
                    // content from here.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj69, obj);
                }
            }
            private void Update_ViewModel_ChText_I28(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The I28 text updates obj70. Its visibility partner is obj74.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj70, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I28(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // A bool? result lets obj70's check state hold true, false or null, depending
                    // only on what the converter returns.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj70, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I28(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The boolean is applied unchanged to obj70.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj70, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I28(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj70, obj);
                    // obj74 mirrors obj70's visibility through the inverting converter, and both
                    // writes happen under one phase test.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj74, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I29(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I29 targets obj71, paired with obj75.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj71, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I29(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // Each call boxes obj and performs a converter lookup, so the cost grows with
                    // the number of passing updates, not with the number of elements.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj71, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I29(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj71's enablement comes straight from ChIsEnabled_I29.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj71, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I29(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj71, obj);
                    // obj75 gets only converted visibility. No other property of obj75 is written
                    // in this class.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj75, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I30(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I30's text goes to obj72. The matching partner is obj76.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj72, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I30(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // This is the same nullable conversion as the other check-state methods, with
                    // obj72 as the target.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj72, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I30(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // No converter is used here, unlike the IsChecked and partner-Visibility
                    // writes.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj72, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I30(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj72, obj);
                    // For example, if the converter keyed "VisibilityToInvertConverter" returns
                    // the opposite enum value, obj72 and obj76 always differ. What they receive
                    // depends entirely on that converter.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj76, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I31(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I31 is the last Ch item of the third group, on obj73.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj73, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I31(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj73's check state is driven through the converter exactly like obj70 to
                    // obj72.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj73, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I31(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // This is a direct IsEnabled write on obj73 under the shared phase mask.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj73, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I31(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj73, obj);
                    // obj77 pairs with obj73 and completes partners obj74 to obj77.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj77, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Slot I8 opens the fourth group on obj78, followed by Ch I32 to I34 on obj79 to
            /// obj81.
            /// </summary>
            private void Update_ViewModel_SlotText_I8(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj78, obj, null);
                }
            }
            private void Update_ViewModel_SlotIsEnabled_I8(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj78 takes the Slot enablement unchanged, matching obj51, obj60 and obj69.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj78, obj);
                }
            }
            private void Update_ViewModel_ChText_I32(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The I32 text goes to obj79.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj79, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I32(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj79's bool? value is produced by the converter. A converter that returns
                    // something other than a bool or null makes this cast throw.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj79, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I32(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj79 is enabled or disabled directly from the bound bool.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj79, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I32(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj79, obj);
                    // obj83 is obj79's partner, keeping the offset of four used by every other
                    // Visibility method.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj83, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I33(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I33 writes to obj80.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj80, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I33(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // The converter is fetched and applied the same way for obj80 as for every
                    // other Ch element.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj80, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I33(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj80's enablement comes straight from ChIsEnabled_I33 with no conversion.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj80, obj);
                }
            }
            private void Update_ViewModel_ChIsVisibility_I33(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj80, obj);
                    // obj84 takes the converted visibility of obj80, in the same guarded step that
                    // writes obj80.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj84, (global::Windows.UI.Xaml.Visibility)this.LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            private void Update_ViewModel_ChText_I34(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // I34 writes to obj81, the last element number that appears in this class.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj81, obj, null);
                }
            }
            private void Update_ViewModel_ChIsChecked_I34(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj81's check state follows the same converter and bool? cast path as every
                    // other Ch element.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj81, (bool?)this.LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(bool?), null, null), null);
                }
            }
            private void Update_ViewModel_ChIsEnabled_I34(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    // obj81's enablement is written directly whenever the phase passes the mask.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj81, obj);
                }
            }
        }
    }
}

#pragma warning restore 1591
