/*
 * Pushes view-model values into the text runs, text blocks and one shape of a channel-settings
 * control, and writes a few element states back to the view model. Each Update_ViewModel_* method
 * receives a new value and a phase mask, and writes only when the mask shares a bit with bits 0,
 * 30 or 31. Numbers are shown with ToString, enum values pass through the converter found under
 * the key "EnumTextCvt", and the channel colour index passes through "IndexToColor". The
 * UpdateTwoWay_* methods read Visibility or IsChecked from an element and store it on the view
 * model, but only once the object is initialized and dataRoot and its ViewModel exist. The
 * one-line handlers at the end pass click, tap, focus and pointer events from the elements
 * straight to view-model methods through the shared dataRoot field.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;
using Prism.Unity;
using Unity;
using Prism;
using Omniace.ViewModels;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Popups;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.AccessCache;
using Windows.Storage.Streams;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_108
    {
        private partial class UctlChSettingRA30_108_obj1_Bindings :
                Windows.UI.Xaml.Markup.IComponentConnector,
                IUctlChSettingRA30_108_Bindings
        {
            /// <summary>
            /// Shows the lower scale bound in the run held in obj45; the float arrives already
            /// unboxed, so a null source never reaches this method.
            /// </summary>
            private void Update_ViewModel_ScaleMin(global::System.Single obj, int phase)
            {
                // The same phase test guards every update in this class. For example, phase 1 has
                // bit 0 set, so the run is written; phase 2 (only bit 1) gives zero and the
                // element keeps its old text; phase 1 << 30 passes. Because 1 << 31 is
                // int.MinValue, the mask is a negative int, but the test only asks whether any bit
                // is shared, so the sign does not matter.
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // float.ToString() uses the current culture, so 1.5 may show as "1,5" under a
                    // culture that uses a decimal comma; there is no fixed digit count, so 0.1f
                    // shows as "0.1".
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj45, obj.ToString(), null);
                }
            }
            /// <summary>
            /// Sets the unit label that follows the lower bound; the string goes to the run in
            /// obj46 unchanged.
            /// </summary>
            private void Update_ViewModel_MeasurableRangeMinUnitText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The string is passed on as it is, with no formatting or null replacement
                    // done here.
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj46, obj, null);
                }
            }
            /// <summary>
            /// Mirrors Update_ViewModel_ScaleMin for the upper bound, writing into obj47 with the
            /// same culture-dependent float formatting.
            /// </summary>
            private void Update_ViewModel_ScaleMax(global::System.Single obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj47, obj.ToString(), null);
                }
            }
            /// <summary>
            /// Unit label for the upper bound, written unchanged into the run in obj48.
            /// </summary>
            private void Update_ViewModel_MeasurableRangeMaxUnitText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj48, obj, null);
                }
            }
            /// <summary>
            /// Applies one brush to three title text blocks so they change colour together.
            /// </summary>
            private void Update_ViewModel_SheetNoTitleForeground(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The same SolidColorBrush instance is assigned to obj51, obj53 and obj56;
                    // changing a property such as Color on that brush later affects all three at
                    // once.
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj51, obj, null);
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj53, obj, null);
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj56, obj, null);
                }
            }
            /// <summary>
            /// Counterpart of the title foreground above for the value text blocks obj52, obj54 and
            /// obj57; keeping these two methods separate lets titles and values take different
            /// colours.
            /// </summary>
            private void Update_ViewModel_SheetNoForeground(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj52, obj, null);
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj54, obj, null);
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj57, obj, null);
                }
            }
            /// <summary>
            /// Shows the graph number as plain decimal text, for example 3 becomes "3".
            /// </summary>
            private void Update_ViewModel_GraphNo(global::System.Int32 obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj55, obj.ToString(), null);
                }
            }
            /// <summary>
            /// Turns the sheet enum into display text through the "EnumTextCvt" converter and
            /// writes it to a Run, unlike most enum updates here, which target TextBlock.Text.
            /// </summary>
            private void Update_ViewModel_SheetNo(global::Omniace.ViewModels.MainPageViewModel.SheetEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // LookupConverter finds the converter by its resource key; the result is cast
                    // to string, so a converter that returned any other type would throw
                    // InvalidCastException here. The parameter and language arguments are both
                    // null.
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj58, (global::System.String) LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.ViewModels.MainPageViewModel.SheetEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// DisplayViewMax is already a formatted string in the view model, so it is written
            /// without conversion into obj59.
            /// </summary>
            private void Update_ViewModel_DisplayViewMax(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj59, obj, null);
                }
            }
            /// <summary>
            /// The one unit string is shared by three runs (obj60, obj62, obj91), so a unit change
            /// updates every place it is shown in a single call.
            /// </summary>
            private void Update_ViewModel_UnitText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj60, obj, null);
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj62, obj, null);
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj91, obj, null);
                }
            }
            /// <summary>
            /// Lower display limit, already formatted as a string, written into obj61.
            /// </summary>
            private void Update_ViewModel_DisplayViewMin(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj61, obj, null);
                }
            }
            /// <summary>
            /// Colours the view-range text block obj63; the text itself comes from
            /// Update_ViewModel_ViewRange.
            /// </summary>
            private void Update_ViewModel_ViewRange_ForegroundColorBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj63, obj, null);
                }
            }
            /// <summary>
            /// Writes the numeric view range into the run obj64, which sits inside the text block
            /// coloured by the method above.
            /// </summary>
            private void Update_ViewModel_ViewRange(global::System.Single obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // Culture-dependent float formatting, as for the scale bounds.
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj64, obj.ToString(), null);
                }
            }
            /// <summary>
            /// Colours the view-position text block obj65, paired with
            /// Update_ViewModel_ViewPosition for its text.
            /// </summary>
            private void Update_ViewModel_ViewPosition_ForegroundColorBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(this.obj65, obj, null);
                }
            }
            /// <summary>
            /// Writes the numeric view position into the run obj66 with ToString.
            /// </summary>
            private void Update_ViewModel_ViewPosition(global::System.Single obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj66, obj.ToString(), null);
                }
            }
            /// <summary>
            /// Shows the chattering-removal count as a decimal integer in obj67; negative values
            /// keep their minus sign.
            /// </summary>
            private void Update_ViewModel_ChatteringRemoval(global::System.Int32 obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj67, obj.ToString(), null);
                }
            }
            /// <summary>
            /// Gate time enum to text through "EnumTextCvt", written to TextBlock.Text of obj68.
            /// </summary>
            private void Update_ViewModel_GateTime(global::Omniace.Modules.ModuleRA30_108Channel.GateTimeEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The enum is boxed when passed to Convert, and the returned object must be a
                    // string or the cast throws.
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj68, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.GateTimeEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Same conversion path as the gate time, for the auto-reset setting shown in obj69.
            /// </summary>
            private void Update_ViewModel_AutoReset(global::Omniace.Modules.ModuleRA30_108Channel.AutoResetEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj69, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.AutoResetEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Pulse-integration polarity; obj70 receives the converted text.
            /// </summary>
            private void Update_ViewModel_PolarityPulseIntegration(global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj70, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Uses the same PulsePolarityEnum type as the integration polarity but a separate
            /// source property and target (obj71), so the two can differ.
            /// </summary>
            private void Update_ViewModel_PolarityPulseCount(global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj71, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Centre frequency arrives as a ready-made string and goes into the run obj72.
            /// </summary>
            private void Update_ViewModel_DisplayCenterFrequency(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj72, obj, null);
                }
            }
            /// <summary>
            /// Duty-ratio polarity, converted through "EnumTextCvt" into obj73.
            /// </summary>
            private void Update_ViewModel_PolarityDutyRatio(global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj73, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Pulse-width polarity, converted the same way into obj74.
            /// </summary>
            private void Update_ViewModel_PolarityPulseWidth(global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj74, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.PulsePolarityEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Pulses per revolution, shown as a decimal integer in the text block obj75.
            /// </summary>
            private void Update_ViewModel_PulsePerRevolution(global::System.Int32 obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // Int32.ToString() gives digits with a leading minus for negatives, for
                    // example 60 becomes "60".
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj75, obj.ToString(), null);
                }
            }
            /// <summary>
            /// The averaging count is already a display string ("ForDisp"), so no conversion
            /// happens before obj76.
            /// </summary>
            private void Update_ViewModel_PulseAveragesForDisp(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj76, obj, null);
                }
            }
            /// <summary>
            /// Smoothing text, likewise preformatted, written to obj77.
            /// </summary>
            private void Update_ViewModel_SmoothingForDisp(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj77, obj, null);
                }
            }
            /// <summary>
            /// Each input-range method takes its own enum type, one per measurement mode, but all
            /// share the "EnumTextCvt" converter, so that converter must handle every one of these
            /// types.
            /// </summary>
            private void Update_ViewModel_InputRangePulseCount(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PulseCount obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj78, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PulseCount) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for pulse integration, shown in obj79.
            /// </summary>
            private void Update_ViewModel_InputRangePulseIntegration(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PulseIntegration obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj79, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PulseIntegration) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for frequency deviation, shown in obj80.
            /// </summary>
            private void Update_ViewModel_InputRangeFrequencyDeviation(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_FrequencyDeviation obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj80, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_FrequencyDeviation) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for power frequency, shown in obj81.
            /// </summary>
            private void Update_ViewModel_InputRangePowerFrequency(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PowerFrequency obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj81, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PowerFrequency) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for duty ratio, shown in obj82.
            /// </summary>
            private void Update_ViewModel_InputRangeDutyRatio(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_DutyRatio obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj82, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_DutyRatio) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for pulse width, shown in obj83.
            /// </summary>
            private void Update_ViewModel_InputRangePulseWidth(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PulseWidth obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj83, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_PulseWidth) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for rotation speed, shown in obj84.
            /// </summary>
            private void Update_ViewModel_InputRangeRotationSpeed(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_RotationSpeed obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj84, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_RotationSpeed) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for frequency, shown in obj85; its click and focus events are forwarded
            /// by InputRangeFrequency_* below.
            /// </summary>
            private void Update_ViewModel_InputRangeFrequency(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_Frequency obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj85, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_Frequency) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input range for period, shown in obj86; matching events are forwarded by
            /// InputRangePeriod_* below.
            /// </summary>
            private void Update_ViewModel_InputRangePeriod(global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_Period obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj86, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputRangeEnum_Period) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input mode text, shown in obj87; the InputMode_* handlers below forward its events.
            /// </summary>
            private void Update_ViewModel_InputMode(global::Omniace.Modules.ModuleRA30_108Channel.InputModeEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj87, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputModeEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Low-pass filter setting converted to text for obj88.
            /// </summary>
            private void Update_ViewModel_LowpassFilter(global::Omniace.Modules.ModuleRA30_108Channel.LowpassFilterEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj88, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.LowpassFilterEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Hysteresis is an integer shown in the run obj89 through ToString.
            /// </summary>
            private void Update_ViewModel_Hysteresis(global::System.Int32 obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj89, obj.ToString(), null);
                }
            }
            /// <summary>
            /// Threshold text for display, already formatted, written to the run obj90.
            /// </summary>
            private void Update_ViewModel_DisplayThresholdForView(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj90, obj, null);
                }
            }
            /// <summary>
            /// Input voltage enum converted to text for obj92.
            /// </summary>
            private void Update_ViewModel_InputVolt(global::Omniace.Modules.ModuleRA30_108Channel.InputVoltEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj92, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputVoltEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Input enum converted to text for obj93.
            /// </summary>
            private void Update_ViewModel_Input(global::Omniace.Modules.ModuleRA30_108Channel.InputEnum obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {

                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj93, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.Modules.ModuleRA30_108Channel.InputEnum) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Fills the shape obj94 with a brush chosen from an integer colour index.
            /// </summary>
            private void Update_ViewModel_ChannelColor(global::System.Int32 obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // The "IndexToColor" converter is asked for a Brush target type and its result
                    // is cast to Brush; a non-Brush result would throw InvalidCastException here.
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Shapes_Shape_Fill(
                    this.obj94, (global::Windows.UI.Xaml.Media.Brush)LookupConverter("IndexToColor").Convert(
                    (global::System.Int32) obj, typeof(global::Windows.UI.Xaml.Media.Brush),
                    null, null), null);
                }
            }
            /// <summary>
            /// The active state enum comes from the common channel-settings view model and is
            /// converted to text for obj95.
            /// </summary>
            private void Update_ViewModel_ActiveText(global::Omniace.ViewModels.UctlChSettingCommonViewModel.Active obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(
                    this.obj95, (global::System.String)LookupConverter("EnumTextCvt").Convert(
                    (global::Omniace.ViewModels.UctlChSettingCommonViewModel.Active) obj, typeof(global::System.String),
                    null, null), null);
                }
            }
            /// <summary>
            /// Shows the not-supported message in obj100 exactly as the view model holds it.
            /// </summary>
            private void Update_ViewModel_NotSupportedText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj100, obj, null);
                }
            }
            /// <summary>
            /// Writes the target value back to the source of the TwoWay binding
            /// </summary>
            private void UpdateTwoWay_4_Visibility()
            {
                // Writing back is skipped until the object is initialized and the view model
                // exists, so element changes made while the control is still being set up do not
                // overwrite SettingEnable.
                if(this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                    // obj4 is converted back with "BoolUnVisibilityCvt", while obj5 and obj6 use
                    // "BoolVisibilityCvt", yet all three write the same SettingEnable property;
                    // whichever element's Visibility changes last sets the final value.
                    this.dataRoot.ViewModel.SettingEnable = (global::System.Boolean) LookupConverter("BoolUnVisibilityCvt").ConvertBack(
                    (global::Windows.UI.Xaml.Visibility) this.obj4.Visibility, typeof(global::System.Boolean),
                    null, null);
                }
            }
            /// <summary>
            /// Writes the target value back to the source of the TwoWay binding
            /// </summary>
            private void UpdateTwoWay_5_Visibility()
            {
                // Same guard as UpdateTwoWay_4_Visibility.
                if(this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                    // Reads obj5.Visibility and converts it back to a bool for SettingEnable.
                    this.dataRoot.ViewModel.SettingEnable = (global::System.Boolean) LookupConverter("BoolVisibilityCvt").ConvertBack(
                    (global::Windows.UI.Xaml.Visibility) this.obj5.Visibility, typeof(global::System.Boolean),
                    null, null);
                }
            }
            /// <summary>
            /// Writes the target value back to the source of the TwoWay binding
            /// </summary>
            private void UpdateTwoWay_6_Visibility()
            {
                // Same guard as UpdateTwoWay_4_Visibility.
                if(this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                    // Same conversion as for obj5, applied to obj6.
                    this.dataRoot.ViewModel.SettingEnable = (global::System.Boolean) LookupConverter("BoolVisibilityCvt").ConvertBack(
                    (global::Windows.UI.Xaml.Visibility) this.obj6.Visibility, typeof(global::System.Boolean),
                    null, null);
                }
            }
            /// <summary>
            /// Writes the target value back to the source of the TwoWay binding
            /// </summary>
            private void UpdateTwoWay_7_IsChecked()
            {
                // Same guard; without it a toggle raised before the view model is attached would
                // dereference null.
                if(this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                    // IsChecked is read through .Value, so it must hold true or false here; a
                    // null, indeterminate state would throw InvalidOperationException instead of
                    // being written.
                    this.dataRoot.ViewModel.ActiveSwitch = obj7.IsChecked.Value;
                }
            }
            /// <summary>
            /// Writes the target value back to the source of the TwoWay binding
            /// </summary>
            private void UpdateTwoWay_42_IsChecked()
            {
                // Same guard as the other write-back methods.
                if(this.initialized && this.dataRoot != null && this.dataRoot.ViewModel != null)
                {
                    // Copies the checked state of obj42 into WaveformDisplay; as with obj7, a null
                    // IsChecked would throw from .Value.
                    this.dataRoot.ViewModel.WaveformDisplay = obj42.IsChecked.Value;
                }
            }

            /// <summary>
            /// Ignores the sender and event data and asks the view model to send the active-change
            /// command; unlike the write-back methods, none of these handlers checks dataRoot or
            /// ViewModel for null, so both must be set before events arrive.
            /// </summary>
            private void Active_Click(global::System.Object p0,global::Windows.UI.Xaml.RoutedEventArgs p1) { dataRoot.ViewModel.SendCmdActiveChange(); }
            /// <summary>
            /// Each ChannelColor_* handler passes the sender and event data through unchanged, so
            /// the view model decides what the event does.
            /// </summary>
            private void ChannelColor_Click(object p0, RoutedEventArgs p1) {dataRoot.ViewModel.ChannelColor_Click(p0, p1);}
            private void ChannelColor_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.ChannelColor_RightTapped(p0, p1); }
            /// <summary>
            /// LosingFocus on the element is routed to the view model's ChannelColor_LostFocus
            /// method; the same LosingFocus-to-LostFocus mapping holds for every *_LosingFocus
            /// handler below.
            /// </summary>
            private void ChannelColor_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.ChannelColor_LostFocus(p0, p1); }
            private void ChannelColor_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.ChannelColor_PointerEntered(p0, p1); }
            private void ChannelColor_PointerExited(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.ChannelColor_PointerExited(p0, p1); }
            /// <summary>
            /// The Input_* handlers repeat the channel-colour pattern for the input selector:
            /// click, right tap, focus loss, pointer enter and pointer exit.
            /// </summary>
            private void Input_Click(object p0, RoutedEventArgs p1) { dataRoot.ViewModel.Input_Click(p0, p1); }
            private void Input_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.Input_RightTapped(p0, p1); }
            private void Input_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.Input_LostFocus(p0, p1); }
            private void Input_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.Input_PointerEntered(p0, p1); }
            private void Input_PointerExited(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.Input_PointerExited(p0, p1); }
            /// <summary>
            /// InputVolt_* handlers forward the same five events for the input-voltage element.
            /// </summary>
            private void InputVolt_Click(object p0, RoutedEventArgs p1) { dataRoot.ViewModel.InputVolt_Click(p0, p1); }
            private void InputVolt_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.InputVolt_RightTapped(p0, p1); }
            private void InputVolt_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.InputVolt_LostFocus(p0, p1); }
            private void InputVolt_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.InputVolt_PointerEntered(p0, p1); }
            private void InputVolt_PointerExited(object p0, PointerRoutedEventArgs p1){dataRoot.ViewModel.InputVolt_PointerExited(p0, p1);}
            /// <summary>
            /// Threshold_* handlers forward the same five events for the threshold element.
            /// </summary>
            private void Threshold_Click(object p0, RoutedEventArgs p1){ dataRoot.ViewModel.Threshold_Click(p0, p1); }
            private void Threshold_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.Threshold_RightTapped(p0, p1); }
            private void Threshold_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.Threshold_LostFocus(p0, p1); }
            private void Threshold_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.Threshold_PointerEntered(p0, p1); }

            /// <summary>
            /// Completes the threshold set with pointer exit.
            /// </summary>
            private void Threshold_PointerExited(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.Threshold_PointerExited(p0, p1); }
            /// <summary>
            /// Hysteresis_* handlers forward the same five events for the hysteresis element.
            /// </summary>
            private void Hysteresis_Click(object p0, RoutedEventArgs p1) { dataRoot.ViewModel.Hysteresis_Click(p0, p1); }
            private void Hysteresis_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.Hysteresis_RightTapped(p0, p1); }
            private void Hysteresis_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.Hysteresis_LostFocus(p0, p1); }
            private void Hysteresis_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.Hysteresis_PointerEntered(p0, p1); }
            private void Hysteresis_PointerExited(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.Hysteresis_PointerExited(p0, p1); }
            /// <summary>
            /// LowpassFilter_* handlers forward the same five events for the low-pass filter
            /// element.
            /// </summary>
            private void LowpassFilter_Click(object p0, RoutedEventArgs p1) { dataRoot.ViewModel.LowpassFilter_Click(p0, p1); }
            private void LowpassFilter_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.LowpassFilter_RightTapped(p0, p1); }
            private void LowpassFilter_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.LowpassFilter_LostFocus(p0, p1); }
            private void LowpassFilter_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.LowpassFilter_PointerEntered(p0, p1); }
            private void LowpassFilter_PointerExited(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.LowpassFilter_PointerExited(p0, p1); }
            /// <summary>
            /// InputMode_* handlers forward the same five events for the input-mode element.
            /// </summary>
            private void InputMode_Click(object p0, RoutedEventArgs p1) { dataRoot.ViewModel.InputMode_Click(p0, p1); }
            private void InputMode_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.InputMode_RightTapped(p0, p1); }
            private void InputMode_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.InputMode_LostFocus(p0, p1); }
            private void InputMode_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.InputMode_PointerEntered(p0, p1); }
            private void InputMode_PointerExited(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.InputMode_PointerExited(p0, p1); }
            /// <summary>
            /// Click, right tap and focus loss for the period range go to methods named for that
            /// range.
            /// </summary>
            private void InputRangePeriod_Click(object p0, RoutedEventArgs p1) { dataRoot.ViewModel.InputRangePeriod_Click(p0, p1); }
            private void InputRangePeriod_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.InputRangePeriod_RightTapped(p0, p1); }
            private void InputRangePeriod_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.InputRangePeriod_LostFocus(p0, p1); }
            /// <summary>
            /// Pointer enter and exit for the period range go to the shared
            /// InputRange_PointerEntered and InputRange_PointerExited methods rather than
            /// period-specific ones.
            /// </summary>
            private void InputRangePeriod_PointerEntered(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.InputRange_PointerEntered(p0, p1); }
            private void InputRangePeriod_PointerExited(object p0, PointerRoutedEventArgs p1) { dataRoot.ViewModel.InputRange_PointerExited(p0, p1); }
            /// <summary>
            /// InputRangeFrequency_* handlers forward click, right tap and focus loss to
            /// frequency-specific view-model methods.
            /// </summary>
            private void InputRangeFrequency_Click(object p0, RoutedEventArgs p1) { dataRoot.ViewModel.InputRangeFrequency_Click(p0, p1); }
            private void InputRangeFrequency_RightTapped(object p0, RightTappedRoutedEventArgs p1) { dataRoot.ViewModel.InputRangeFrequency_RightTapped(p0, p1); }
            /// <summary>
            /// Focus loss on the frequency range goes to InputRangeFrequency_LostFocus, keeping the
            /// same LosingFocus-to-LostFocus mapping.
            /// </summary>
            private void InputRangeFrequency_LosingFocus(UIElement p0, LosingFocusEventArgs p1) { dataRoot.ViewModel.InputRangeFrequency_LostFocus(p0, p1); }
        }
    }
}
