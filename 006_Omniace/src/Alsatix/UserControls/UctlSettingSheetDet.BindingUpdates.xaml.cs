/*
 * Pushes view-model values onto the controls of the settings sheet detail view whenever an update
 * runs with a matching phase bit. One method hands a single DelegateCommand<string> to 36 buttons.
 * Three list methods each take an ObservableCollection of values, refresh the change listeners for
 * that collection, then pass each index to its own per-index method. Each per-index method writes
 * one property of fixed control fields: for indices 0 to 3, index i drives field obj(7+i), and its
 * visibility also drives obj(11+i) through a converter. Every method tests its phase argument
 * against a bit mask before touching a control, so the caller chooses which updates run by the
 * bits it passes.
 */
namespace Omniace.UserControls
{
    partial class UctlSettingSheetDet
    {
        private partial class UctlSettingSheetDet_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlSettingSheetDet_Bindings
        {
            /// <summary>
            /// Assigns one command instance to the Command property of 36 buttons, so a click on
            /// any of them runs the same DelegateCommand&lt;string&gt;; this method sets no command
            /// parameter. The fields come in nine groups of four whose first numbers step by 9: 7,
            /// 16, 25, 34, 43, 52, 61, 70 and 79.
            /// </summary>
            private void Update_ChChangeClickCommand(global::Prism.Commands.DelegateCommand<System.String> obj, int phase)
            {
                // Only bits 0 and 31 are tested here, while the list methods also accept bit 30.
                // Example: phase = 1 gives 1 & 0x80000001 = 1, so every button is updated; phase =
                // 1 << 30 gives 0, so the commands are left as they were.
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    // obj is not checked for null before it is handed to the setter; every button
                    // receives exactly the value passed in.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj7, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj8, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj9, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj10, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj16, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj17, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj18, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj19, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj25, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj26, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj27, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj28, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj34, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj35, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj36, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj37, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj43, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj44, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj45, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj46, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj52, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj53, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj54, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj55, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj61, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj62, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj63, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj64, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj70, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj71, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj72, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj73, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj79, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj80, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj81, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj82, obj, null);
                }
            }
            /// <summary>
            /// Spreads the collection of checked flags by position: element k goes to
            /// Update_ViewModel_ChIsChecked_Ik, which targets one fixed toggle button. The
            /// positions are hard-wired, so the order of the collection decides which control each
            /// flag reaches.
            /// </summary>
            private void Update_ViewModel_ChIsChecked(global::System.Collections.ObjectModel.ObservableCollection<System.Boolean> obj, int phase)
            {
                // Listener refresh comes before the null and phase test, so it runs on every call,
                // including a null collection and a phase that matches none of the bits.
                bindingsTracking.UpdateChildListeners_ViewModel_ChIsChecked(obj);
                // A null collection skips all per-index updates and leaves the toggle buttons in
                // their last state. Bit 30 is accepted here in addition to bits 0 and 31, so phase
                // = 1 << 30 still pushes every flag.
                if (obj != null && (phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // Indices 0 through 35 are read with no count check. The collection must hold
                    // at least 36 items; otherwise the indexer throws ArgumentOutOfRangeException
                    // at the first missing index, after the earlier items have already reached
                    // their controls. Items past index 35 are ignored.
                    Update_ViewModel_ChIsChecked_I0(obj[0], phase);
                    Update_ViewModel_ChIsChecked_I1(obj[1], phase);
                    Update_ViewModel_ChIsChecked_I2(obj[2], phase);
                    Update_ViewModel_ChIsChecked_I3(obj[3], phase);
                    Update_ViewModel_ChIsChecked_I4(obj[4], phase);
                    Update_ViewModel_ChIsChecked_I5(obj[5], phase);
                    Update_ViewModel_ChIsChecked_I6(obj[6], phase);
                    Update_ViewModel_ChIsChecked_I7(obj[7], phase);
                    Update_ViewModel_ChIsChecked_I8(obj[8], phase);
                    Update_ViewModel_ChIsChecked_I9(obj[9], phase);
                    Update_ViewModel_ChIsChecked_I10(obj[10], phase);
                    Update_ViewModel_ChIsChecked_I11(obj[11], phase);
                    Update_ViewModel_ChIsChecked_I12(obj[12], phase);
                    Update_ViewModel_ChIsChecked_I13(obj[13], phase);
                    Update_ViewModel_ChIsChecked_I14(obj[14], phase);
                    Update_ViewModel_ChIsChecked_I15(obj[15], phase);
                    Update_ViewModel_ChIsChecked_I16(obj[16], phase);
                    Update_ViewModel_ChIsChecked_I17(obj[17], phase);
                    Update_ViewModel_ChIsChecked_I18(obj[18], phase);
                    Update_ViewModel_ChIsChecked_I19(obj[19], phase);
                    Update_ViewModel_ChIsChecked_I20(obj[20], phase);
                    Update_ViewModel_ChIsChecked_I21(obj[21], phase);
                    Update_ViewModel_ChIsChecked_I22(obj[22], phase);
                    Update_ViewModel_ChIsChecked_I23(obj[23], phase);
                    Update_ViewModel_ChIsChecked_I24(obj[24], phase);
                    Update_ViewModel_ChIsChecked_I25(obj[25], phase);
                    Update_ViewModel_ChIsChecked_I26(obj[26], phase);
                    Update_ViewModel_ChIsChecked_I27(obj[27], phase);
                    Update_ViewModel_ChIsChecked_I28(obj[28], phase);
                    Update_ViewModel_ChIsChecked_I29(obj[29], phase);
                    Update_ViewModel_ChIsChecked_I30(obj[30], phase);
                    Update_ViewModel_ChIsChecked_I31(obj[31], phase);
                    Update_ViewModel_ChIsChecked_I32(obj[32], phase);
                    Update_ViewModel_ChIsChecked_I33(obj[33], phase);
                    Update_ViewModel_ChIsChecked_I34(obj[34], phase);
                    Update_ViewModel_ChIsChecked_I35(obj[35], phase);
                }
            }
            /// <summary>
            /// Applies flag 0 to toggle button obj7. It repeats its caller's mask test, which has
            /// already passed on the path through Update_ViewModel_ChIsChecked, so the test only
            /// matters when it is called with some other phase.
            /// </summary>
            private void Update_ViewModel_ChIsChecked_I0(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // The plain bool goes through the converter registered under
                    // NullableBooleanToBooleanConverter, and the result is cast to bool? because
                    // ToggleButton.IsChecked is nullable. This unboxing cast accepts a boxed bool
                    // or null and throws InvalidCastException for any other type.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj7, (System.Nullable<System.Boolean>)LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(System.Nullable<System.Boolean>), null, null), null);
                }
            }
            /// <summary>
            /// Same positional fan-out as the checked list, for enabled state: element k is written
            /// to Control.IsEnabled of the control that index k maps to, with no converter in
            /// between.
            /// </summary>
            private void Update_ViewModel_ChIsEnabled(global::System.Collections.ObjectModel.ObservableCollection<System.Boolean> obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_ViewModel_ChIsEnabled(obj);
                if (obj != null && (phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    Update_ViewModel_ChIsEnabled_I0(obj[0], phase);
                    Update_ViewModel_ChIsEnabled_I1(obj[1], phase);
                    Update_ViewModel_ChIsEnabled_I2(obj[2], phase);
                    Update_ViewModel_ChIsEnabled_I3(obj[3], phase);
                    Update_ViewModel_ChIsEnabled_I4(obj[4], phase);
                    Update_ViewModel_ChIsEnabled_I5(obj[5], phase);
                    Update_ViewModel_ChIsEnabled_I6(obj[6], phase);
                    Update_ViewModel_ChIsEnabled_I7(obj[7], phase);
                    Update_ViewModel_ChIsEnabled_I8(obj[8], phase);
                    Update_ViewModel_ChIsEnabled_I9(obj[9], phase);
                    Update_ViewModel_ChIsEnabled_I10(obj[10], phase);
                    Update_ViewModel_ChIsEnabled_I11(obj[11], phase);
                    Update_ViewModel_ChIsEnabled_I12(obj[12], phase);
                    Update_ViewModel_ChIsEnabled_I13(obj[13], phase);
                    Update_ViewModel_ChIsEnabled_I14(obj[14], phase);
                    Update_ViewModel_ChIsEnabled_I15(obj[15], phase);
                    Update_ViewModel_ChIsEnabled_I16(obj[16], phase);
                    Update_ViewModel_ChIsEnabled_I17(obj[17], phase);
                    Update_ViewModel_ChIsEnabled_I18(obj[18], phase);
                    Update_ViewModel_ChIsEnabled_I19(obj[19], phase);
                    Update_ViewModel_ChIsEnabled_I20(obj[20], phase);
                    Update_ViewModel_ChIsEnabled_I21(obj[21], phase);
                    Update_ViewModel_ChIsEnabled_I22(obj[22], phase);
                    Update_ViewModel_ChIsEnabled_I23(obj[23], phase);
                    Update_ViewModel_ChIsEnabled_I24(obj[24], phase);
                    Update_ViewModel_ChIsEnabled_I25(obj[25], phase);
                    Update_ViewModel_ChIsEnabled_I26(obj[26], phase);
                    Update_ViewModel_ChIsEnabled_I27(obj[27], phase);
                    Update_ViewModel_ChIsEnabled_I28(obj[28], phase);
                    Update_ViewModel_ChIsEnabled_I29(obj[29], phase);
                    Update_ViewModel_ChIsEnabled_I30(obj[30], phase);
                    Update_ViewModel_ChIsEnabled_I31(obj[31], phase);
                    Update_ViewModel_ChIsEnabled_I32(obj[32], phase);
                    Update_ViewModel_ChIsEnabled_I33(obj[33], phase);
                    Update_ViewModel_ChIsEnabled_I34(obj[34], phase);
                    Update_ViewModel_ChIsEnabled_I35(obj[35], phase);
                }
            }
            /// <summary>
            /// Sets IsEnabled of obj7 straight from element 0. This is the same button whose
            /// Command, checked state and visibility the other methods write.
            /// </summary>
            private void Update_ViewModel_ChIsEnabled_I0(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj7, obj);
                }
            }
            /// <summary>
            /// Each Visibility element drives two targets: the button itself and a partner element
            /// four fields further on.
            /// </summary>
            private void Update_ViewModel_ChIsVisibility(global::System.Collections.ObjectModel.ObservableCollection<global::Windows.UI.Xaml.Visibility> obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_ViewModel_ChIsVisibility(obj);
                if (obj != null && (phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // The same 36-item rule holds here. With fewer items the throw happens partway
                    // through, and the pairs for earlier indices have already been updated.
                    Update_ViewModel_ChIsVisibility_I0(obj[0], phase);
                    Update_ViewModel_ChIsVisibility_I1(obj[1], phase);
                    Update_ViewModel_ChIsVisibility_I2(obj[2], phase);
                    Update_ViewModel_ChIsVisibility_I3(obj[3], phase);
                    Update_ViewModel_ChIsVisibility_I4(obj[4], phase);
                    Update_ViewModel_ChIsVisibility_I5(obj[5], phase);
                    Update_ViewModel_ChIsVisibility_I6(obj[6], phase);
                    Update_ViewModel_ChIsVisibility_I7(obj[7], phase);
                    Update_ViewModel_ChIsVisibility_I8(obj[8], phase);
                    Update_ViewModel_ChIsVisibility_I9(obj[9], phase);
                    Update_ViewModel_ChIsVisibility_I10(obj[10], phase);
                    Update_ViewModel_ChIsVisibility_I11(obj[11], phase);
                    Update_ViewModel_ChIsVisibility_I12(obj[12], phase);
                    Update_ViewModel_ChIsVisibility_I13(obj[13], phase);
                    Update_ViewModel_ChIsVisibility_I14(obj[14], phase);
                    Update_ViewModel_ChIsVisibility_I15(obj[15], phase);
                    Update_ViewModel_ChIsVisibility_I16(obj[16], phase);
                    Update_ViewModel_ChIsVisibility_I17(obj[17], phase);
                    Update_ViewModel_ChIsVisibility_I18(obj[18], phase);
                    Update_ViewModel_ChIsVisibility_I19(obj[19], phase);
                    Update_ViewModel_ChIsVisibility_I20(obj[20], phase);
                    Update_ViewModel_ChIsVisibility_I21(obj[21], phase);
                    Update_ViewModel_ChIsVisibility_I22(obj[22], phase);
                    Update_ViewModel_ChIsVisibility_I23(obj[23], phase);
                    Update_ViewModel_ChIsVisibility_I24(obj[24], phase);
                    Update_ViewModel_ChIsVisibility_I25(obj[25], phase);
                    Update_ViewModel_ChIsVisibility_I26(obj[26], phase);
                    Update_ViewModel_ChIsVisibility_I27(obj[27], phase);
                    Update_ViewModel_ChIsVisibility_I28(obj[28], phase);
                    Update_ViewModel_ChIsVisibility_I29(obj[29], phase);
                    Update_ViewModel_ChIsVisibility_I30(obj[30], phase);
                    Update_ViewModel_ChIsVisibility_I31(obj[31], phase);
                    Update_ViewModel_ChIsVisibility_I32(obj[32], phase);
                    Update_ViewModel_ChIsVisibility_I33(obj[33], phase);
                    Update_ViewModel_ChIsVisibility_I34(obj[34], phase);
                    Update_ViewModel_ChIsVisibility_I35(obj[35], phase);
                }
            }
            /// <summary>
            /// Writes element 0 to obj7 unchanged and to obj11 after conversion, so both targets
            /// take their value from the same input in one call.
            /// </summary>
            private void Update_ViewModel_ChIsVisibility_I0(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj7, obj);
                    // The converter result is unboxed to Visibility, a non-nullable enum, so a
                    // null result throws NullReferenceException here. The converter is looked up
                    // by its key on every call and is not cached in this method.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj11, (global::Windows.UI.Xaml.Visibility)LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Writes the text for index 1 into ContentControl.Content of obj8, the same button
            /// that receives the checked, enabled and visibility state for index 1. The string is
            /// passed through with no converter.
            /// </summary>
            private void Update_ViewModel_ChText_I1(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj8, obj, null);
                }
            }
            /// <summary>
            /// Index 1 counterpart of the checked method, targeting obj8 instead of obj7 with the
            /// same conversion to bool?.
            /// </summary>
            private void Update_ViewModel_ChIsChecked_I1(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj8, (System.Nullable<System.Boolean>)LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(System.Nullable<System.Boolean>), null, null), null);
                }
            }
            /// <summary>
            /// Sets IsEnabled of obj8 from element 1; the value is used as is.
            /// </summary>
            private void Update_ViewModel_ChIsEnabled_I1(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj8, obj);
                }
            }
            /// <summary>
            /// Index 1 pairs obj8 with obj12. The offset of four between a button and its partner
            /// holds for each index here: 7 and 11, 8 and 12, 9 and 13, 10 and 14.
            /// </summary>
            private void Update_ViewModel_ChIsVisibility_I1(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj8, obj);
                    // The partner receives the converted value, not the raw one, so the two
                    // elements can show different visibility for the same input.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj12, (global::Windows.UI.Xaml.Visibility)LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Index 2 text goes to the content of obj9, following the obj(7+i) pattern.
            /// </summary>
            private void Update_ViewModel_ChText_I2(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj9, obj, null);
                }
            }
            /// <summary>
            /// Checked state for index 2, converted to bool? and written to obj9.
            /// </summary>
            private void Update_ViewModel_ChIsChecked_I2(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj9, (System.Nullable<System.Boolean>)LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(System.Nullable<System.Boolean>), null, null), null);
                }
            }
            /// <summary>
            /// Enabled state for index 2, written unconverted to obj9.
            /// </summary>
            private void Update_ViewModel_ChIsEnabled_I2(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj9, obj);
                }
            }
            /// <summary>
            /// Index 2 visibility: obj9 takes the raw value and obj13 takes the converted one.
            /// </summary>
            private void Update_ViewModel_ChIsVisibility_I2(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj9, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj13, (global::Windows.UI.Xaml.Visibility)LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Index 3 text goes to the content of obj10, the last field of the first group of four
            /// that also receives the shared command.
            /// </summary>
            private void Update_ViewModel_ChText_I3(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj10, obj, null);
                }
            }
            /// <summary>
            /// Checked state for index 3, converted to bool? and written to obj10; the same
            /// InvalidCastException rule as for index 0 applies.
            /// </summary>
            private void Update_ViewModel_ChIsChecked_I3(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj10, (System.Nullable<System.Boolean>)LookupConverter("NullableBooleanToBooleanConverter").Convert(obj, typeof(System.Nullable<System.Boolean>), null, null), null);
                }
            }
            /// <summary>
            /// Enabled state for index 3, written unconverted to obj10.
            /// </summary>
            private void Update_ViewModel_ChIsEnabled_I3(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj10, obj);
                }
            }
            /// <summary>
            /// Index 3 visibility pairs obj10 with obj14, the last pair in the first group, whose
            /// buttons are obj7 to obj10.
            /// </summary>
            private void Update_ViewModel_ChIsVisibility_I3(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj10, obj);
                    // As with the other partners, a converter result of null would throw during
                    // the unboxing to Visibility before the value reaches obj14.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj14, (global::Windows.UI.Xaml.Visibility)LookupConverter("VisibilityToInvertConverter").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
        }
    }
}
