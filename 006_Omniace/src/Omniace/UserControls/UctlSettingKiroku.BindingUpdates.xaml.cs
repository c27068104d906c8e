/*
 * Pushes current values from the control's two view models, and from two model constants, onto
 * named elements of this settings control, gated by a phase bitmask. Update_ is the entry point:
 * when the control is present and the phase is a data phase, it hands MainViewModel to
 * Update_MainViewModel and ViewModel to Update_ViewModel. Those methods read each property once
 * and pass it to a small per-property method, which writes it through XamlBindingSetters onto one
 * or more element fields (obj2, obj3, …). Where a bool must become a Visibility or text, a
 * converter is fetched by key through LookupConverter. LookupConverter caches the root element's
 * resource dictionary on first use.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using Windows.Storage;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Omniace.ViewModels;
using Prism.Commands;


// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingKiroku : UserControl
    {
        private partial class UctlSettingKiroku_obj1_Bindings
        {
            /// <summary>
            /// Bits 0, 30 and 31 mark a phase that refreshes plain data values. For example, a
            /// phase of 1, 1 &lt;&lt; 30 or 1 &lt;&lt; 31 each passes the data test, while 0 or 2
            /// does not.
            /// </summary>
            private const int DataPhaseMask = 1 | (1 << 30) | (1 << 31);
            /// <summary>
            /// Command bindings use a narrower mask without bit 30. A phase of only 1 &lt;&lt; 30
            /// therefore refreshes data values but leaves every Command assignment untouched.
            /// </summary>
            private const int CommandPhaseMask = 1 | (1 << 31);

            /// <summary>
            /// True when the phase shares at least one bit with DataPhaseMask. Every data setter
            /// below tests this, so a phase outside the mask writes nothing.
            /// </summary>
            private static bool IsDataPhase(int phase)
            {
                return (phase & DataPhaseMask) != 0;
            }

            /// <summary>
            /// True when the phase has bit 0 or bit 31 set. Only Update_ViewModel_ChangeSetting and
            /// the block that calls it depend on this test.
            /// </summary>
            private static bool IsCommandPhase(int phase)
            {
                return (phase & CommandPhaseMask) != 0;
            }

            /// <summary>
            /// Resolves a converter by resource key, looking first in the root element's own
            /// resources and then in the application's resources. The result is cast to
            /// IValueConverter, so a resource under that key of any other type throws
            /// InvalidCastException.
            /// </summary>
            public IValueConverter LookupConverter(string key)
            {
                // The root's resource dictionary is read once and cached in localResources. Later
                // calls skip the weak reference entirely.
                if (localResources == null)
                {
                    FrameworkElement root;
                    // The root is held through a weak reference, so it is read with TryGetTarget
                    // rather than dereferenced directly.
                    converterLookupRoot.TryGetTarget(out root);
                    localResources = root.Resources;
                    // Clearing the weak reference after caching means this branch can only run
                    // while localResources is still null. Once the dictionary is cached, the root
                    // element is no longer needed for lookups.
                    converterLookupRoot = null;
                }
                IDictionary<object, object> resources = localResources;
                // Local resources win over application resources. A key defined in both places
                // resolves to the root element's entry.
                object converter = resources.ContainsKey(key)
                    ? resources[key]
                    : ((IDictionary<object, object>)Application.Current.Resources)[key];
                return (IValueConverter)converter;
            }

            /// <summary>
            /// Runs a bool through the converter stored under converterKey and unboxes the result
            /// as Visibility. No converter parameter or language is passed, so the converter sees
            /// only the value and the target type.
            /// </summary>
            private Visibility ConvertToVisibility(string converterKey, bool value)
            {
                // The direct (Visibility) cast requires the converter to return a boxed
                // Visibility. Any other return type throws InvalidCastException here.
                return (Visibility)LookupConverter(converterKey).Convert(value, typeof(Visibility), null, null);
            }

            /// <summary>
            /// Top-level refresh for the whole control. The view-model branches run only for a
            /// non-null control in a data phase. The two constant updates run on every call, even
            /// when obj is null, and receive the same phase unchanged.
            /// </summary>
            private void Update_(UctlSettingKiroku obj, int phase)
            {
                // MainViewModel is refreshed before ViewModel. Both read from the same obj, so a
                // null control skips both branches together.
                if (obj != null && IsDataPhase(phase))
                {
                    Update_MainViewModel(obj.MainViewModel, phase);
                    Update_ViewModel(obj.ViewModel, phase);
                }
                // Constant.RecordNameMaxLength and Constant.AutoNumberingMax come straight from
                // Omniace.Models.Constant, not from a view model. That is why they sit outside the
                // null check on obj.
                Update_Omniace_Models_Constant_RecordNameMaxLength(Omniace.Models.Constant.RecordNameMaxLength, phase);
                Update_Omniace_Models_Constant_AutoNumberingMax(Omniace.Models.Constant.AutoNumberingMax, phase);
            }

            /// <summary>
            /// Copies the main page view model's state onto the pivot, the channel-list buttons,
            /// the print button and the thumbnail channel text.
            /// </summary>
            private void Update_MainViewModel(MainPageViewModel obj, int phase)
            {
                // The listener update runs before the null and phase checks, so the tracker is
                // told about every instance passed in, including null, even when no values are
                // copied afterwards.
                bindingsTracking.UpdateChildListeners_MainViewModel(obj);
                // A null view model or a non-data phase stops here. The elements then keep
                // whatever values they last received.
                if (obj == null || !IsDataPhase(phase))
                {
                    return;
                }
                Update_MainViewModel_KirokuPivotSelectedIndex(obj.KirokuPivotSelectedIndex, phase);
                Update_MainViewModel_MediaCopyNoneVisibility(obj.MediaCopyNoneVisibility, phase);
                Update_MainViewModel_SettingChListUnitEditButtonVisibility(obj.SettingChListUnitEditButtonVisibility, phase);
                Update_MainViewModel_SettingChListUnitEditButtonIsEnabled(obj.SettingChListUnitEditButtonIsEnabled, phase);
                Update_MainViewModel_SettingChListAllChoiceButtonVisibility(obj.SettingChListAllChoiceButtonVisibility, phase);
                Update_MainViewModel_SettingChListAllChoiceButtonIsEnabled(obj.SettingChListAllChoiceButtonIsEnabled, phase);
                Update_MainViewModel_SettingChListAllReleaseButtonVisibility(obj.SettingChListAllReleaseButtonVisibility, phase);
                Update_MainViewModel_SettingChListAllReleaseButtonIsEnabled(obj.SettingChListAllReleaseButtonIsEnabled, phase);
                Update_MainViewModel_SettingPrintInitializeButtonVisibility(obj.SettingPrintInitializeButtonVisibility, phase);
                Update_MainViewModel_SelectedThumbnailChString(obj.SelectedThumbnailChString, phase);
            }

            /// <summary>
            /// Writes the pivot's selected index onto obj2. Each leaf setter repeats the phase test
            /// its caller already made, so it writes nothing unless it is called with a data phase.
            /// </summary>
            private void Update_MainViewModel_KirokuPivotSelectedIndex(int obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Pivot_SelectedIndex(obj2, obj);
                }
            }

            private void Update_MainViewModel_MediaCopyNoneVisibility(Visibility obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj3, obj);
                }
            }

            /// <summary>
            /// obj4 receives two values from separate properties: this Visibility and, in the next
            /// method, IsEnabled. The button can therefore be visible but disabled. obj5 and obj6
            /// follow the same pairing.
            /// </summary>
            private void Update_MainViewModel_SettingChListUnitEditButtonVisibility(Visibility obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj4, obj);
                }
            }

            private void Update_MainViewModel_SettingChListUnitEditButtonIsEnabled(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj4, obj);
                }
            }

            private void Update_MainViewModel_SettingChListAllChoiceButtonVisibility(Visibility obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj5, obj);
                }
            }

            private void Update_MainViewModel_SettingChListAllChoiceButtonIsEnabled(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj5, obj);
                }
            }

            private void Update_MainViewModel_SettingChListAllReleaseButtonVisibility(Visibility obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj6, obj);
                }
            }

            private void Update_MainViewModel_SettingChListAllReleaseButtonIsEnabled(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj6, obj);
                }
            }

            private void Update_MainViewModel_SettingPrintInitializeButtonVisibility(Visibility obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj7, obj);
                }
            }

            /// <summary>
            /// The thumbnail channel string is written as the TextBlock text of obj42.
            /// </summary>
            private void Update_MainViewModel_SelectedThumbnailChString(string obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj42, obj, null);
                }
            }

            /// <summary>
            /// Copies the settings view model onto the control's elements in three stages: a data
            /// block, then the command block, then a second data block. Reordering the stages
            /// changes the sequence in which properties are set on shared elements. For example,
            /// obj37 receives its colours, IsEnabled and IsChecked before its Command, and obj39
            /// receives IsEnabled before InputValue.
            /// </summary>
            private void Update_ViewModel(UctlSettingKirokuViewModel obj, int phase)
            {
                // As with MainViewModel, the listener update happens before the null check, so it
                // also runs for a null view model.
                bindingsTracking.UpdateChildListeners_ViewModel(obj);
                // Unlike Update_MainViewModel, this method does not return early on a non-data
                // phase. A command-only phase still has to reach the ChangeSetting block below.
                if (obj == null)
                {
                    return;
                }

                // First data stage: tab text colours, overlay and error state, mode visibility,
                // thumbnail scale list, and CSV output toggle state. Within it,
                // ThumbnailScaleItems is set before ThumbnailSelectScaleIndex, so the index is
                // applied against the newly assigned item list.
                if (IsDataPhase(phase))
                {
                    Update_ViewModel_KirokuTextColor(obj.KirokuTextColor, phase);
                    Update_ViewModel_ChannelListTextColor(obj.ChannelListTextColor, phase);
                    Update_ViewModel_SheetTextColor(obj.SheetTextColor, phase);
                    Update_ViewModel_PrintTextColor(obj.PrintTextColor, phase);
                    Update_ViewModel_OtherTextColor(obj.OtherTextColor, phase);
                    Update_ViewModel_IsHitTestVisible(obj.IsHitTestVisible, phase);
                    Update_ViewModel_Visible(obj.Visible, phase);
                    Update_ViewModel_SystemErrorText(obj.SystemErrorText, phase);
                    Update_ViewModel_RecordModeTextColor(obj.RecordModeTextColor, phase);
                    Update_ViewModel_RecordModeBorderColor(obj.RecordModeBorderColor, phase);
                    Update_ViewModel_IsExtMode(obj.IsExtMode, phase);
                    Update_ViewModel_MemoryRecordTextColor(obj.MemoryRecordTextColor, phase);
                    Update_ViewModel_ThumbnailTextColor(obj.ThumbnailTextColor, phase);
                    Update_ViewModel_ThumbnailEnabled(obj.ThumbnailEnabled, phase);
                    Update_ViewModel_ThumbnailScaleItems(obj.ThumbnailScaleItems, phase);
                    Update_ViewModel_ThumbnailSelectScaleIndex(obj.ThumbnailSelectScaleIndex, phase);
                    Update_ViewModel_MemoryRecordCsvTextColor(obj.MemoryRecordCsvTextColor, phase);
                    Update_ViewModel_MemoryCsvOutputTextColor(obj.MemoryCsvOutputTextColor, phase);
                    Update_ViewModel_MemoryCsvOutputBackgroundColor(obj.MemoryCsvOutputBackgroundColor, phase);
                    Update_ViewModel_MemoryCsvOutputBorderColor(obj.MemoryCsvOutputBorderColor, phase);
                    Update_ViewModel_SettingKirokuMemoryCsvOutputEnabled(obj.SettingKirokuMemoryCsvOutputEnabled, phase);
                    Update_ViewModel_SettingKirokuMemoryIsCsvOutput(obj.SettingKirokuMemoryIsCsvOutput, phase);
                }

                // With phase 1 << 30 this block is skipped, so the seven buttons keep their
                // previous ChangeSetting command while data values are refreshed.
                if (IsCommandPhase(phase))
                {
                    Update_ViewModel_ChangeSetting(obj.ChangeSetting, phase);
                }

                // Second data stage: trigger, memory, SSD, printer, interval, start-time,
                // record-time and naming settings. It runs under the same data test as the first
                // stage.
                if (IsDataPhase(phase))
                {
                    Update_ViewModel_SettingKirokuTriggerPointCriteriaValue(obj.SettingKirokuTriggerPointCriteriaValue, phase);
                    Update_ViewModel_SettingKirokuMemoryIsActive(obj.SettingKirokuMemoryIsActive, phase);
                    Update_ViewModel_MemoryBlockNumError(obj.MemoryBlockNumError, phase);
                    Update_ViewModel_SettingKirokuMemoryBlockNum(obj.SettingKirokuMemoryBlockNum, phase);
                    Update_ViewModel_SettingKirokuMemoryIsEndlessMode(obj.SettingKirokuMemoryIsEndlessMode, phase);
                    Update_ViewModel_SettingKirokuPreTrigger(obj.SettingKirokuPreTrigger, phase);
                    Update_ViewModel_MemoryActiveTextColor(obj.MemoryActiveTextColor, phase);
                    Update_ViewModel_MemoryActiveBorderColor(obj.MemoryActiveBorderColor, phase);
                    Update_ViewModel_MemoryRecordEnabled(obj.MemoryRecordEnabled, phase);
                    Update_ViewModel_MemorySamplingFreqBorderColor(obj.MemorySamplingFreqBorderColor, phase);
                    Update_ViewModel_MemorySamplingFreqTextColor(obj.MemorySamplingFreqTextColor, phase);
                    Update_ViewModel_MemorySamplingFreqIsEnabled(obj.MemorySamplingFreqIsEnabled, phase);
                    Update_ViewModel_MemorySizeTextColor(obj.MemorySizeTextColor, phase);
                    Update_ViewModel_MemorySizeBorderColor(obj.MemorySizeBorderColor, phase);
                    Update_ViewModel_MemRecordSampleSizeItems(obj.MemRecordSampleSizeItems, phase);
                    Update_ViewModel_SettingKirokuMemorySize(obj.SettingKirokuMemorySize, phase);
                    Update_ViewModel_MemoryRecordTerm(obj.MemoryRecordTerm, phase);
                    Update_ViewModel_SettingKirokuMemorySamplingFreqText(obj.SettingKirokuMemorySamplingFreqText, phase);
                    Update_ViewModel_SSDActiveTextColor(obj.SSDActiveTextColor, phase);
                    Update_ViewModel_SSDActiveBorderColor(obj.SSDActiveBorderColor, phase);
                    Update_ViewModel_SettingKirokuSsdIsActive(obj.SettingKirokuSsdIsActive, phase);
                    Update_ViewModel_SSDSamplingFreqBorderColor(obj.SSDSamplingFreqBorderColor, phase);
                    Update_ViewModel_SSDSamplingFreqTextColor(obj.SSDSamplingFreqTextColor, phase);
                    Update_ViewModel_SSDSamplingFreqIsEnabled(obj.SSDSamplingFreqIsEnabled, phase);
                    Update_ViewModel_SSDDataTypeNormalIsEnabled(obj.SSDDataTypeNormalIsEnabled, phase);
                    Update_ViewModel_SettingKirokuSsdDataType(obj.SettingKirokuSsdDataType, phase);
                    Update_ViewModel_SSDDataTypePpIsEnabled(obj.SSDDataTypePpIsEnabled, phase);
                    Update_ViewModel_SettingKirokuSsdSamplingFreqText(obj.SettingKirokuSsdSamplingFreqText, phase);
                    Update_ViewModel_PrinterActiveTextColor(obj.PrinterActiveTextColor, phase);
                    Update_ViewModel_PrinterActiveBorderColor(obj.PrinterActiveBorderColor, phase);
                    Update_ViewModel_PrinterRecordEnabled(obj.PrinterRecordEnabled, phase);
                    Update_ViewModel_SettingKirokuPrinterIsActive(obj.SettingKirokuPrinterIsActive, phase);
                    Update_ViewModel_PrinterSamplingFreqBorderColor(obj.PrinterSamplingFreqBorderColor, phase);
                    Update_ViewModel_PrinterSamplingFreqTextColor(obj.PrinterSamplingFreqTextColor, phase);
                    Update_ViewModel_PrinterSamplingFreqIsEnabled(obj.PrinterSamplingFreqIsEnabled, phase);
                    Update_ViewModel_SettingKirokuPrinterRealTime(obj.SettingKirokuPrinterRealTime, phase);
                    Update_ViewModel_SettingKirokuPrinterSheetNoItems(obj.SettingKirokuPrinterSheetNoItems, phase);
                    Update_ViewModel_SettingKirokuPrinterSheetNo(obj.SettingKirokuPrinterSheetNo, phase);
                    Update_ViewModel_SettingKirokuPrinterSamplingFreqText(obj.SettingKirokuPrinterSamplingFreqText, phase);
                    Update_ViewModel_IntervalRecordEnabled(obj.IntervalRecordEnabled, phase);
                    Update_ViewModel_IntervalNumError(obj.IntervalNumError, phase);
                    Update_ViewModel_SettingKirokuIntervalNum(obj.SettingKirokuIntervalNum, phase);
                    Update_ViewModel_IntervalTermError(obj.IntervalTermError, phase);
                    Update_ViewModel_SettingKirokuIntervalTimeDay(obj.SettingKirokuIntervalTimeDay, phase);
                    Update_ViewModel_SettingKirokuIntervalTimeHour(obj.SettingKirokuIntervalTimeHour, phase);
                    Update_ViewModel_SettingKirokuIntervalTimeMinute(obj.SettingKirokuIntervalTimeMinute, phase);
                    Update_ViewModel_SettingKirokuIntervalTimeSecond(obj.SettingKirokuIntervalTimeSecond, phase);
                    Update_ViewModel_StartTimeTextColor(obj.StartTimeTextColor, phase);
                    Update_ViewModel_StartTimeBorderColor(obj.StartTimeBorderColor, phase);
                    Update_ViewModel_StartTimeText(obj.StartTimeText, phase);
                    Update_ViewModel_StartTimeEnabled(obj.StartTimeEnabled, phase);
                    Update_ViewModel_MaxModeEnabled(obj.MaxModeEnabled, phase);
                    Update_ViewModel_SettingKirokuTimeIsMaxMode(obj.SettingKirokuTimeIsMaxMode, phase);
                    Update_ViewModel_SampleCountTextColor(obj.SampleCountTextColor, phase);
                    Update_ViewModel_SampleCountBorderColor(obj.SampleCountBorderColor, phase);
                    Update_ViewModel_RecordTimeEnabled(obj.RecordTimeEnabled, phase);
                    Update_ViewModel_RecordSampleCountItems(obj.RecordSampleCountItems, phase);
                    Update_ViewModel_SettingKirokuSamplingCount(obj.SettingKirokuSamplingCount, phase);
                    Update_ViewModel_RecordTermError(obj.RecordTermError, phase);
                    Update_ViewModel_SettingKirokuTimeDay(obj.SettingKirokuTimeDay, phase);
                    Update_ViewModel_SettingKirokuTimeHour(obj.SettingKirokuTimeHour, phase);
                    Update_ViewModel_SettingKirokuTimeMinute(obj.SettingKirokuTimeMinute, phase);
                    Update_ViewModel_SettingKirokuTimeSecond(obj.SettingKirokuTimeSecond, phase);
                    Update_ViewModel_SettingKirokuTimeMillisecond(obj.SettingKirokuTimeMillisecond, phase);
                    Update_ViewModel_SettingKirokuName(obj.SettingKirokuName, phase);
                    Update_ViewModel_SettingKirokuAutoNumbering(obj.SettingKirokuAutoNumbering, phase);
                    Update_ViewModel_SettingKirokuAutoNumberingNo(obj.SettingKirokuAutoNumberingNo, phase);
                    Update_ViewModel_SettingKirokuPresetText(obj.SettingKirokuPresetText, phase);
                }
            }

            /// <summary>
            /// The tab-text colour setters write a SolidColorBrush to the Foreground of one Control
            /// each (obj8 through obj12).
            /// </summary>
            private void Update_ViewModel_KirokuTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj8, obj, null);
                }
            }

            private void Update_ViewModel_ChannelListTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj9, obj, null);
                }
            }

            private void Update_ViewModel_SheetTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj10, obj, null);
                }
            }

            private void Update_ViewModel_PrintTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj11, obj, null);
                }
            }

            private void Update_ViewModel_OtherTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj12, obj, null);
                }
            }

            /// <summary>
            /// One bool drives three elements. obj16 and obj17 receive the same value passed
            /// through two different converter keys, and obj19 takes the raw value as
            /// IsHitTestVisible.
            /// </summary>
            private void Update_ViewModel_IsHitTestVisible(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    // The converter is resolved again through LookupConverter on every call. After
                    // the first call this is a cached dictionary lookup rather than a walk from
                    // the root element.
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj16, ConvertToVisibility("BooleanToVisibility", obj));
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj17, ConvertToVisibility("BooleanToInvertVisibility", obj));
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_IsHitTestVisible(obj19, obj);
                }
            }

            /// <summary>
            /// A single Visibility is copied to eleven elements: obj18, obj20, obj21, obj24 to
            /// obj28, obj30, obj31 and obj33. Showing or hiding this group means changing one
            /// view-model property.
            /// </summary>
            private void Update_ViewModel_Visible(Visibility obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj18, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj20, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj21, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj24, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj25, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj26, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj27, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj28, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj30, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj31, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj33, obj);
                }
            }

            /// <summary>
            /// obj18 is also driven by Update_ViewModel_Visible. Its text comes from
            /// SystemErrorText while its Visibility comes from Visible.
            /// </summary>
            private void Update_ViewModel_SystemErrorText(string obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj18, obj, null);
                }
            }

            private void Update_ViewModel_RecordModeTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj20, obj, null);
                }
            }

            /// <summary>
            /// obj20 receives its Visibility, Foreground and BorderBrush from three separate
            /// properties. These record-mode setters supply its two colours.
            /// </summary>
            private void Update_ViewModel_RecordModeBorderColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj20, obj, null);
                }
            }

            /// <summary>
            /// IsExtMode switches two pairs of elements. obj22 and obj75 use the
            /// "BooleanToInvertVisibility" key, while obj23 and obj76 use "BooleanToVisibility".
            /// Each pair gets the same bool through opposite keys.
            /// </summary>
            private void Update_ViewModel_IsExtMode(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj22, ConvertToVisibility("BooleanToInvertVisibility", obj));
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj23, ConvertToVisibility("BooleanToVisibility", obj));
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj75, ConvertToVisibility("BooleanToInvertVisibility", obj));
                    XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(obj76, ConvertToVisibility("BooleanToVisibility", obj));
                }
            }

            /// <summary>
            /// One brush colours seven TextBlocks (obj29, obj43, obj45, obj47, obj49, obj53,
            /// obj55). It is set on the TextBlock Foreground property, not the Control one.
            /// </summary>
            private void Update_ViewModel_MemoryRecordTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj29, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj43, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj45, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj47, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj49, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj53, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj55, obj, null);
                }
            }

            private void Update_ViewModel_ThumbnailTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj32, obj, null);
                }
            }

            /// <summary>
            /// Enables or disables obj34 and obj35 together. obj35 is also the Selector that
            /// receives the thumbnail scale list and its selected index.
            /// </summary>
            private void Update_ViewModel_ThumbnailEnabled(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj34, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj35, obj);
                }
            }

            /// <summary>
            /// The thumbnail scale list is assigned as obj35's ItemsSource. Update_ViewModel calls
            /// this before the index setter below.
            /// </summary>
            private void Update_ViewModel_ThumbnailScaleItems(List<ThumbnailScaleItem> obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_ItemsControl_ItemsSource(obj35, obj, null);
                }
            }

            /// <summary>
            /// The selected index is applied to obj35 after its ItemsSource has been refreshed in
            /// the same pass.
            /// </summary>
            private void Update_ViewModel_ThumbnailSelectScaleIndex(int obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_Selector_SelectedIndex(obj35, obj);
                }
            }

            /// <summary>
            /// The CSV text colour is shared by three TextBlocks: obj36, obj38 and obj40.
            /// </summary>
            private void Update_ViewModel_MemoryRecordCsvTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj36, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj38, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Foreground(obj40, obj, null);
                }
            }

            /// <summary>
            /// obj37 takes its Foreground, Background and BorderBrush from three separate
            /// view-model brushes, each set by its own method.
            /// </summary>
            private void Update_ViewModel_MemoryCsvOutputTextColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Foreground(obj37, obj, null);
                }
            }

            private void Update_ViewModel_MemoryCsvOutputBackgroundColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_Background(obj37, obj, null);
                }
            }

            private void Update_ViewModel_MemoryCsvOutputBorderColor(SolidColorBrush obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(obj37, obj, null);
                }
            }

            /// <summary>
            /// obj37 and obj39 are enabled or disabled together. obj39 is the UctlInputValueBox
            /// that later receives the trigger criteria value.
            /// </summary>
            private void Update_ViewModel_SettingKirokuMemoryCsvOutputEnabled(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj37, obj);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(obj39, obj);
                }
            }

            /// <summary>
            /// One bool sets both the checked state of obj37 and the text shown in obj41.
            /// </summary>
            private void Update_ViewModel_SettingKirokuMemoryIsCsvOutput(bool obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    // IsChecked is a nullable bool, so the value is wrapped with new bool?(obj).
                    // The bound property can therefore never push an indeterminate (null) state.
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(obj37, new bool?(obj), null);
                    // The "BooleanToOnOff" converter turns the bool into a label. The (string)
                    // cast throws InvalidCastException if the converter returns a non-string
                    // object.
                    string onOffText = (string)LookupConverter("BooleanToOnOff").Convert(obj, typeof(string), null, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(obj41, onOffText, null);
                }
            }

            /// <summary>
            /// The same DelegateCommand&lt;string&gt; is assigned to seven buttons: obj37, obj46,
            /// obj51, obj58, obj63, obj66 and obj77. This is the only setter gated by
            /// IsCommandPhase instead of IsDataPhase.
            /// </summary>
            private void Update_ViewModel_ChangeSetting(DelegateCommand<string> obj, int phase)
            {
                if (IsCommandPhase(phase))
                {
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj37, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj46, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj51, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj58, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj63, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj66, obj, null);
                    XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj77, obj, null);
                }
            }

            /// <summary>
            /// Writes the trigger-point criteria integer into the InputValue property of the
            /// UctlInputValueBox in obj39.
            /// </summary>
            private void Update_ViewModel_SettingKirokuTriggerPointCriteriaValue(int obj, int phase)
            {
                if (IsDataPhase(phase))
                {
                    XamlBindingSetters.Set_Omniace_UserControls_UctlInputValueBox_InputValue(obj39, obj, null);
                }
            }
        }
    }
}
