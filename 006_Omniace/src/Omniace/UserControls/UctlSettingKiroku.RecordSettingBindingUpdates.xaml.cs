/*
 * Keeps the record-settings elements and the view model in step, in both directions. Each Update_
 * method receives one new value and a phase bitmask, tests the mask, then calls static
 * XamlBindingSetters to set one or more properties on the element fields obj44 to obj88. Some
 * values first pass through a converter fetched by key with LookupConverter. Several methods write
 * to the same element, so one control's text, colours, enabled state and checked state can each
 * come from a different view-model property. The UpdateTwoWay_ methods run the other way: they
 * read an edited element value and assign it to dataRoot.ViewModel or dataRoot.MainViewModel, and
 * only do so once initialized is true and the root objects are non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingKiroku : UserControl
    {
        private partial class UctlSettingKiroku_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlSettingKiroku_Bindings
        {
            /// <summary>
            /// Memory-active flag enables obj44, obj46, obj48 and obj54 (the block-count box,
            /// endless toggle, pre-trigger box and size selector), sets obj51's caption and checked
            /// state, and shows or hides obj55, so one bool switches the whole memory group at
            /// once.
            /// </summary>
            private void Update_ViewModel_SettingKirokuMemoryIsActive(global::System.Boolean obj, int phase)
            {
                // An update is applied when the phase carries NOT_PHASED, DATA_CHANGED or bit 0.
                // For example, phase 1 gives 1 & mask ≠ 0, so the setters run; a phase with none
                // of these bits returns without touching any element. Every Update_ViewModel_
                // method uses this same test.
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // The same bool goes straight to IsEnabled with no converter, so true enables
                    // the block-count box and false disables it.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj44, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj46, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj48, obj);
                    // BooleanToOnOff is asked for an Object here because ContentControl.Content
                    // takes any object. The following line sets IsChecked from the same bool, so
                    // obj51's caption and state cannot disagree after this method runs.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj51, LookupConverter("BooleanToOnOff").Convert(obj, typeof(global::System.Object), null, null), null);
                    // Wrapping the bool in Nullable<bool> always yields true or false and never
                    // null. Values pushed from here therefore suit UpdateTwoWay_51, which reads
                    // IsChecked.Value and would throw InvalidOperationException on null.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj51, new global::System.Nullable<global::System.Boolean>(obj), null);
                    // obj54 is the memory-size selector, whose items and selected index come from
                    // MemRecordSampleSizeItems and SettingKirokuMemorySize.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj54, obj);
                    // The converter result is cast to Visibility, which throws
                    // InvalidCastException unless BooleanToVisibility returns a boxed Visibility
                    // for this target type.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj55, (global::Windows.UI.Xaml.Visibility) LookupConverter("BooleanToVisibility").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                }
            }
            /// <summary>
            /// Sets only obj44's error flag. Its value comes from SettingKirokuMemoryBlockNum and
            /// its enabled state from SettingKirokuMemoryIsActive, and each method sets just its
            /// own property, so none depends on another having run first.
            /// </summary>
            private void Update_ViewModel_MemoryBlockNumError(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // IsError is a property of the project's UctlInputValueBox, so obj44 must be
                    // that control type for this setter to apply.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj44, obj);
                }
            }
            /// <summary>
            /// Pushes the Int32 block count into obj44. UpdateTwoWay_44 carries user edits the
            /// other way, casting obj44.InputValue back to Int32 before storing it.
            /// </summary>
            private void Update_ViewModel_SettingKirokuMemoryBlockNum(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // The trailing null is the setter's third argument, passed as null on every
                    // InputValue call in this class.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj44, obj, null);
                }
            }
            /// <summary>
            /// Endless mode checks obj46 and shows its On/Off text in obj50. Here BooleanToOnOff is
            /// asked for a String and the result is cast to string, because TextBlock.Text needs a
            /// string rather than an Object.
            /// </summary>
            private void Update_ViewModel_SettingKirokuMemoryIsEndlessMode(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj46, new global::System.Nullable<global::System.Boolean>(obj), null);
                    // A converter result that is not a string makes this cast throw
                    // InvalidCastException; a null result passes the cast as a null string.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj50, (global::System.String) LookupConverter("BooleanToOnOff").Convert(obj, typeof(global::System.String), null, null), null);
                }
            }
            /// <summary>
            /// The pre-trigger value feeds obj48's input box, and UpdateTwoWay_48 writes edits back
            /// to SettingKirokuPreTrigger.
            /// </summary>
            private void Update_ViewModel_SettingKirokuPreTrigger(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj48, obj, null);
                }
            }
            /// <summary>
            /// Foreground brush for obj51. Four methods write to obj51: this one,
            /// MemoryActiveBorderColor, MemoryRecordEnabled and SettingKirokuMemoryIsActive.
            /// </summary>
            private void Update_ViewModel_MemoryActiveTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj51, obj, null);
                }
            }
            /// <summary>
            /// Border brush for obj51, set apart from the foreground so the two colours can change
            /// independently.
            /// </summary>
            private void Update_ViewModel_MemoryActiveBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj51, obj, null);
                }
            }
            /// <summary>
            /// Enables obj51 itself, while SettingKirokuMemoryIsActive enables the inputs that
            /// depend on it. The toggle can therefore be disabled while those inputs still follow
            /// its checked value.
            /// </summary>
            private void Update_ViewModel_MemoryRecordEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj51, obj);
                }
            }
            /// <summary>
            /// Border brush for obj52. Here obj52 receives only colours and an enabled state, with
            /// no content or value binding.
            /// </summary>
            private void Update_ViewModel_MemorySamplingFreqBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj52, obj, null);
                }
            }
            /// <summary>
            /// Foreground brush for obj52, paired with the border brush set just above.
            /// </summary>
            private void Update_ViewModel_MemorySamplingFreqTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj52, obj, null);
                }
            }
            /// <summary>
            /// Enables or disables obj52 independently of the memory-active flag, which does not
            /// touch obj52.
            /// </summary>
            private void Update_ViewModel_MemorySamplingFreqIsEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj52, obj);
                }
            }
            /// <summary>
            /// Foreground brush for obj54, the memory-size selector.
            /// </summary>
            private void Update_ViewModel_MemorySizeTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj54, obj, null);
                }
            }
            /// <summary>
            /// Border brush for obj54.
            /// </summary>
            private void Update_ViewModel_MemorySizeBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj54, obj, null);
                }
            }
            /// <summary>
            /// Sets the size list as obj54's ItemsSource. SettingKirokuMemorySize then picks a
            /// position in this list, so the selected index only makes sense against this list's
            /// order.
            /// </summary>
            private void Update_ViewModel_MemRecordSampleSizeItems(global::System.Collections.Generic.List<global::Omniace.ViewModels.MemRecordSampleSizeItem> obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ItemsControl_ItemsSource(obj54, obj, null);
                }
            }
            /// <summary>
            /// EnumToInt turns the size enum into the Int32 SelectedIndex. If the converter returns
            /// 2, the third entry of MemRecordSampleSizeItems is selected. The cast throws unless
            /// the converter returns a boxed int.
            /// </summary>
            private void Update_ViewModel_SettingKirokuMemorySize(global::Omniace.Models.RA3100RecordParameter.MemRecordSampleSizeEnum obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_Selector_SelectedIndex(obj54, (global::System.Int32) LookupConverter("EnumToInt").Convert(obj, typeof(global::System.Int32), null, null));
                }
            }
            /// <summary>
            /// Writes the recording-term string into Run obj56, an inline text run, through the
            /// Run-specific setter.
            /// </summary>
            private void Update_ViewModel_MemoryRecordTerm(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(obj56, obj, null);
                }
            }
            /// <summary>
            /// Sampling-frequency text goes into TextBlock obj57, a display-only element with no
            /// UpdateTwoWay_ method writing back from it.
            /// </summary>
            private void Update_ViewModel_SettingKirokuMemorySamplingFreqText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj57, obj, null);
                }
            }
            /// <summary>
            /// Foreground brush for obj58, the SSD toggle.
            /// </summary>
            private void Update_ViewModel_SSDActiveTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj58, obj, null);
                }
            }
            /// <summary>
            /// Border brush for obj58.
            /// </summary>
            private void Update_ViewModel_SSDActiveBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj58, obj, null);
                }
            }
            /// <summary>
            /// Sets obj58's On/Off caption and checked state from one bool. Unlike the memory flag,
            /// it changes only obj58 itself and enables no other element.
            /// </summary>
            private void Update_ViewModel_SettingKirokuSsdIsActive(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // BooleanToOnOff with an Object target, as for the memory toggle's content.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj58, LookupConverter("BooleanToOnOff").Convert(obj, typeof(global::System.Object), null, null), null);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj58, new global::System.Nullable<global::System.Boolean>(obj), null);
                }
            }
            /// <summary>
            /// Border brush for obj59.
            /// </summary>
            private void Update_ViewModel_SSDSamplingFreqBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj59, obj, null);
                }
            }
            /// <summary>
            /// Foreground brush for obj59.
            /// </summary>
            private void Update_ViewModel_SSDSamplingFreqTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj59, obj, null);
                }
            }
            /// <summary>
            /// Enabled state of obj59, the only property on it besides its colours set here.
            /// </summary>
            private void Update_ViewModel_SSDSamplingFreqIsEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj59, obj);
                }
            }
            /// <summary>
            /// Enables obj60, the Normal data-type toggle, separately from obj61's enabled state.
            /// </summary>
            private void Update_ViewModel_SSDDataTypeNormalIsEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj60, obj);
                }
            }
            /// <summary>
            /// One enum value drives two toggles through the same EnumToBool converter. Only the
            /// parameter differs: "Normal" for obj60 and "PP" for obj61, so each toggle is
            /// evaluated against its own parameter.
            /// </summary>
            private void Update_ViewModel_SettingKirokuSsdDataType(global::Omniace.Models.RA3100RecordParameter.SampleDataType obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // The result is cast to Nullable<bool>, so the converter may return a boxed
                    // bool or null; anything else throws InvalidCastException.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj60, (global::System.Nullable<global::System.Boolean>) LookupConverter("EnumToBool").Convert(obj, typeof(global::System.Nullable<global::System.Boolean>), "Normal", null), null);
                    // Same call as above with parameter "PP", targeting obj61.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj61, (global::System.Nullable<global::System.Boolean>) LookupConverter("EnumToBool").Convert(obj, typeof(global::System.Nullable<global::System.Boolean>), "PP", null), null);
                }
            }
            /// <summary>
            /// Enables obj61 independently, so each data-type choice can be unavailable on its own.
            /// </summary>
            private void Update_ViewModel_SSDDataTypePpIsEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj61, obj);
                }
            }
            /// <summary>
            /// SSD sampling-frequency text into TextBlock obj62.
            /// </summary>
            private void Update_ViewModel_SettingKirokuSsdSamplingFreqText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj62, obj, null);
                }
            }
            /// <summary>
            /// Foreground brush for obj63, the printer toggle.
            /// </summary>
            private void Update_ViewModel_PrinterActiveTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj63, obj, null);
                }
            }
            /// <summary>
            /// Border brush for obj63.
            /// </summary>
            private void Update_ViewModel_PrinterActiveBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj63, obj, null);
                }
            }
            /// <summary>
            /// Enables obj63 itself. Like obj51, it is written by four methods: the two colour
            /// methods, this one and SettingKirokuPrinterIsActive.
            /// </summary>
            private void Update_ViewModel_PrinterRecordEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj63, obj);
                }
            }
            /// <summary>
            /// Sets obj63's caption and checked state and enables obj65 (the sheet selector) and
            /// obj66 (the real-time toggle), so turning the printer off disables both dependants.
            /// </summary>
            private void Update_ViewModel_SettingKirokuPrinterIsActive(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj63, LookupConverter("BooleanToOnOff").Convert(obj, typeof(global::System.Object), null, null), null);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj63, new global::System.Nullable<global::System.Boolean>(obj), null);
                    // obj65 also gets its Visibility from SettingKirokuPrinterRealTime, so its
                    // enabled state and its visibility are driven by two different flags.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj65, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj66, obj);
                }
            }
            /// <summary>
            /// Border brush for obj64.
            /// </summary>
            private void Update_ViewModel_PrinterSamplingFreqBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj64, obj, null);
                }
            }
            /// <summary>
            /// Foreground brush for obj64.
            /// </summary>
            private void Update_ViewModel_PrinterSamplingFreqTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj64, obj, null);
                }
            }
            /// <summary>
            /// Enabled state of obj64.
            /// </summary>
            private void Update_ViewModel_PrinterSamplingFreqIsEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj64, obj);
                }
            }
            /// <summary>
            /// The real-time flag shows or hides obj65 and sets obj66's caption and checked state.
            /// Because obj65 is enabled by the printer flag, both flags must allow it for the sheet
            /// selector to be usable.
            /// </summary>
            private void Update_ViewModel_SettingKirokuPrinterRealTime(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    // Same BooleanToVisibility conversion and cast as used for obj55.
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj65, (global::Windows.UI.Xaml.Visibility) LookupConverter("BooleanToVisibility").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj66, LookupConverter("BooleanToOnOff").Convert(obj, typeof(global::System.Object), null, null), null);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj66, new global::System.Nullable<global::System.Boolean>(obj), null);
                }
            }
            /// <summary>
            /// Sheet list becomes obj65's ItemsSource, the list that SettingKirokuPrinterSheetNo
            /// indexes into.
            /// </summary>
            private void Update_ViewModel_SettingKirokuPrinterSheetNoItems(global::System.Collections.Generic.List<global::Omniace.ViewModels.SettingKirokuPrinterSheetNoItem> obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ItemsControl_ItemsSource(obj65, obj, null);
                }
            }
            /// <summary>
            /// SheetEnum is mapped to a SelectedIndex by EnumToInt, as with the memory size. The
            /// index points into SettingKirokuPrinterSheetNoItems.
            /// </summary>
            private void Update_ViewModel_SettingKirokuPrinterSheetNo(global::Omniace.ViewModels.UctlSettingKirokuViewModel.SheetEnum obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_Selector_SelectedIndex(obj65, (global::System.Int32) LookupConverter("EnumToInt").Convert(obj, typeof(global::System.Int32), null, null));
                }
            }
            /// <summary>
            /// Printer sampling-frequency text into TextBlock obj67.
            /// </summary>
            private void Update_ViewModel_SettingKirokuPrinterSamplingFreqText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj67, obj, null);
                }
            }
            /// <summary>
            /// Enables the five interval inputs together: obj69 for the count, and obj70 to obj73
            /// for the day, hour, minute and second parts.
            /// </summary>
            private void Update_ViewModel_IntervalRecordEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj69, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj70, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj71, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj72, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj73, obj);
                }
            }
            /// <summary>
            /// Marks only obj69, the interval count box, as in error.
            /// </summary>
            private void Update_ViewModel_IntervalNumError(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj69, obj);
                }
            }
            /// <summary>
            /// The interval count is a UInt32, unlike the Int32 time parts, and is passed to the
            /// same InputValue setter.
            /// </summary>
            private void Update_ViewModel_SettingKirokuIntervalNum(global::System.UInt32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj69, obj, null);
                }
            }
            /// <summary>
            /// One term-error flag marks all four duration boxes obj70 to obj73, so an invalid
            /// interval shows as an error on the whole day/hour/minute/second group rather than on
            /// one field.
            /// </summary>
            private void Update_ViewModel_IntervalTermError(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj70, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj71, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj72, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj73, obj);
                }
            }
            /// <summary>
            /// Day part of the interval into obj70.
            /// </summary>
            private void Update_ViewModel_SettingKirokuIntervalTimeDay(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj70, obj, null);
                }
            }
            /// <summary>
            /// Hour part into obj71.
            /// </summary>
            private void Update_ViewModel_SettingKirokuIntervalTimeHour(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj71, obj, null);
                }
            }
            /// <summary>
            /// Minute part into obj72.
            /// </summary>
            private void Update_ViewModel_SettingKirokuIntervalTimeMinute(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj72, obj, null);
                }
            }
            /// <summary>
            /// Second part into obj73; each part has its own box and its own property.
            /// </summary>
            private void Update_ViewModel_SettingKirokuIntervalTimeSecond(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj73, obj, null);
                }
            }
            /// <summary>
            /// Foreground brush for obj74, the start-time button.
            /// </summary>
            private void Update_ViewModel_StartTimeTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj74, obj, null);
                }
            }
            /// <summary>
            /// Border brush for obj74.
            /// </summary>
            private void Update_ViewModel_StartTimeBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj74, obj, null);
                }
            }
            /// <summary>
            /// The start-time string becomes obj74's content directly, with no converter.
            /// </summary>
            private void Update_ViewModel_StartTimeText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ContentControl_Content(obj74, obj, null);
                }
            }
            /// <summary>
            /// Enables obj74. Its colours, content and enabled state come from four separate
            /// properties.
            /// </summary>
            private void Update_ViewModel_StartTimeEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj74, obj);
                }
            }
            /// <summary>
            /// Enables obj77, the max-mode toggle, independently of its checked state.
            /// </summary>
            private void Update_ViewModel_MaxModeEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj77, obj);
                }
            }
            /// <summary>
            /// Checks obj77. The Nullable wrapper again means this side never pushes null.
            /// </summary>
            private void Update_ViewModel_SettingKirokuTimeIsMaxMode(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj77, new global::System.Nullable<global::System.Boolean>(obj), null);
                }
            }
            /// <summary>
            /// Foreground brush for obj78, the sample-count selector.
            /// </summary>
            private void Update_ViewModel_SampleCountTextColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj78, obj, null);
                }
            }
            /// <summary>
            /// Border brush for obj78.
            /// </summary>
            private void Update_ViewModel_SampleCountBorderColor(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj78, obj, null);
                }
            }
            /// <summary>
            /// Enables the sample-count selector obj78 and the five record-time boxes obj79 to
            /// obj83 (day to millisecond) together.
            /// </summary>
            private void Update_ViewModel_RecordTimeEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj78, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj79, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj80, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj81, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj82, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj83, obj);
                }
            }
            /// <summary>
            /// Sample-count list becomes obj78's ItemsSource.
            /// </summary>
            private void Update_ViewModel_RecordSampleCountItems(global::System.Collections.Generic.List<global::Omniace.ViewModels.RecordSampleCountItem> obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ItemsControl_ItemsSource(obj78, obj, null);
                }
            }
            /// <summary>
            /// The sample-count enum is converted to obj78's SelectedIndex through EnumToInt, so
            /// the enum's integer position must match this list's order.
            /// </summary>
            private void Update_ViewModel_SettingKirokuSamplingCount(global::Omniace.Models.RA3100RecordParameter.RecordSampleCountEnum obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_Selector_SelectedIndex(obj78, (global::System.Int32) LookupConverter("EnumToInt").Convert(obj, typeof(global::System.Int32), null, null));
                }
            }
            /// <summary>
            /// One record-term error flag marks all five duration boxes obj79 to obj83 at once.
            /// </summary>
            private void Update_ViewModel_RecordTermError(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj79, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj80, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj81, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj82, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_IsError(obj83, obj);
                }
            }
            /// <summary>
            /// Day part of the record time into obj79.
            /// </summary>
            private void Update_ViewModel_SettingKirokuTimeDay(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj79, obj, null);
                }
            }
            /// <summary>
            /// Hour part into obj80.
            /// </summary>
            private void Update_ViewModel_SettingKirokuTimeHour(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj80, obj, null);
                }
            }
            /// <summary>
            /// Minute part into obj81.
            /// </summary>
            private void Update_ViewModel_SettingKirokuTimeMinute(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj81, obj, null);
                }
            }
            /// <summary>
            /// Second part into obj82.
            /// </summary>
            private void Update_ViewModel_SettingKirokuTimeSecond(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj82, obj, null);
                }
            }
            /// <summary>
            /// Millisecond part into obj83, the fifth box; the interval group has no such field.
            /// </summary>
            private void Update_ViewModel_SettingKirokuTimeMillisecond(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj83, obj, null);
                }
            }
            /// <summary>
            /// This mask omits DATA_CHANGED, so the constant's MaxLength is applied on non-phased
            /// or bit-0 updates. A call flagged only with DATA_CHANGED leaves obj84 unchanged
            /// unless that value also carries NOT_PHASED or bit 0.
            /// </summary>
            private void Update_Omniace_Models_Constant_RecordNameMaxLength(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBox_MaxLength(obj84, obj);
                }
            }
            /// <summary>
            /// Record-name text into TextBox obj84, whose length limit comes from
            /// RecordNameMaxLength.
            /// </summary>
            private void Update_ViewModel_SettingKirokuName(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBox_Text(obj84, obj, null);
                }
            }
            /// <summary>
            /// Auto-numbering checks obj85, shows and enables the number box obj86, and writes
            /// On/Off text into Run obj87. A string target is used here because Run.Text needs a
            /// string.
            /// </summary>
            private void Update_ViewModel_SettingKirokuAutoNumbering(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj85, new global::System.Nullable<global::System.Boolean>(obj), null);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj86, (global::Windows.UI.Xaml.Visibility) LookupConverter("BooleanToVisibility").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null));
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj86, obj);
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(obj87, (global::System.String) LookupConverter("BooleanToOnOff").Convert(obj, typeof(global::System.String), null, null), null);
                }
            }
            /// <summary>
            /// The UInt32 start number goes into obj86, whose upper limit is set from
            /// AutoNumberingMax.
            /// </summary>
            private void Update_ViewModel_SettingKirokuAutoNumberingNo(global::System.UInt32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj86, obj, null);
                }
            }
            /// <summary>
            /// Upper bound for obj86, using the same reduced mask as the name-length constant.
            /// </summary>
            private void Update_Omniace_Models_Constant_AutoNumberingMax(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValueMax(obj86, obj, null);
                }
            }
            /// <summary>
            /// Preset text into TextBlock obj88.
            /// </summary>
            private void Update_ViewModel_SettingKirokuPresetText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlSettingKiroku.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj88, obj, null);
                }
            }

        /// <summary>
        /// Copies obj2's SelectedIndex to MainViewModel.KirokuPivotSelectedIndex. It is the only
        /// write-back here that targets MainViewModel rather than ViewModel.
        /// </summary>
        private void UpdateTwoWay_2_SelectedIndex()
        {
            // Skips the write until initialized is true, and whenever dataRoot or MainViewModel is
            // null, so no NullReferenceException can occur here.
            if (initialized && dataRoot != null && dataRoot.MainViewModel != null)
            {
                dataRoot.MainViewModel.KirokuPivotSelectedIndex = (global::System.Int32) obj2.SelectedIndex;
            }
        }

        /// <summary>
        /// Writes the selected index of obj35 to ThumbnailSelectScaleIndex.
        /// </summary>
        private void UpdateTwoWay_35_SelectedIndex()
        {
            if (initialized && dataRoot != null && dataRoot.ViewModel != null)
            {
                // Casting to Selector gives access to SelectedIndex. The cast throws
                // InvalidCastException if obj35 holds anything that is not a Selector.
                dataRoot.ViewModel.ThumbnailSelectScaleIndex = ((global::Windows.UI.Xaml.Controls.Primitives.Selector) obj35).SelectedIndex;
            }
        }

        /// <summary>
        /// Copies obj37's checked state to SettingKirokuMemoryIsCsvOutput.
        /// </summary>
        private void UpdateTwoWay_37_IsChecked()
        {
            if (initialized && dataRoot != null && dataRoot.ViewModel != null)
            {
                // IsChecked.Value requires a non-null IsChecked; an indeterminate (null) state
                // makes Value throw InvalidOperationException.
                dataRoot.ViewModel.SettingKirokuMemoryIsCsvOutput = (global::System.Boolean) obj37.IsChecked.Value;
            }
        }

        /// <summary>
        /// Copies obj39's InputValue, cast to Int32, into SettingKirokuTriggerPointCriteriaValue.
        /// </summary>
        private void UpdateTwoWay_39_InputValue()
        {
            if (initialized && dataRoot != null && dataRoot.ViewModel != null)
            {
                dataRoot.ViewModel.SettingKirokuTriggerPointCriteriaValue = (global::System.Int32) obj39.InputValue;
            }
        }

        /// <summary>
        /// Write-back half of the obj44 pair. Update_ViewModel_SettingKirokuMemoryBlockNum pushes
        /// the value in, and this method stores user edits as Int32.
        /// </summary>
        private void UpdateTwoWay_44_InputValue()
        {
            if (initialized && dataRoot != null && dataRoot.ViewModel != null)
            {
                dataRoot.ViewModel.SettingKirokuMemoryBlockNum = (global::System.Int32) obj44.InputValue;
            }
        }

        /// <summary>
        /// Write-back for obj46: the endless-mode toggle's checked state goes to
        /// SettingKirokuMemoryIsEndlessMode, with the same non-null requirement on IsChecked.
        /// </summary>
        private void UpdateTwoWay_46_IsChecked()
        {
            if (initialized && dataRoot != null && dataRoot.ViewModel != null)
            {
                dataRoot.ViewModel.SettingKirokuMemoryIsEndlessMode = (global::System.Boolean) obj46.IsChecked.Value;
            }
        }

        /// <summary>
        /// Write-back for obj48: the pre-trigger box's InputValue, cast to Int32, goes to
        /// SettingKirokuPreTrigger.
        /// </summary>
        private void UpdateTwoWay_48_InputValue()
        {
            if (initialized && dataRoot != null && dataRoot.ViewModel != null)
            {
                dataRoot.ViewModel.SettingKirokuPreTrigger = (global::System.Int32) obj48.InputValue;
            }
        }

        /// <summary>
        /// Completes the round trip for obj51. SettingKirokuMemoryIsActive sets IsChecked, and a
        /// click on the toggle comes back through here into the same view-model property.
        /// </summary>
        private void UpdateTwoWay_51_IsChecked()
        {
            if (initialized && dataRoot != null && dataRoot.ViewModel != null)
            {
                dataRoot.ViewModel.SettingKirokuMemoryIsActive = (global::System.Boolean) obj51.IsChecked.Value;
            }
        }
        }
    }
}
