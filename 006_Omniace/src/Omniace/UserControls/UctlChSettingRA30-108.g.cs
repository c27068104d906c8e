using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.UserControls;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
namespace Omniace.UserControls
{
    public sealed partial class  UctlChSettingRA30_108 : global::Windows.UI.Xaml.Controls.UserControl, global::System.IDisposable, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {

        private partial class UctlChSettingRA30_108_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlChSettingRA30_108_Bindings
        {
            
            public void Initialize()
            {
                if (!this.initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }
 
            public void StopTracking()
            {
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot)
            {
                this.bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = (global::Omniace.UserControls.UctlChSettingRA30_108)newDataRoot;
                    return true;
                }
                return false;
            }

            public void Loading(global::Windows.UI.Xaml.FrameworkElement src, object data)
            {
                this.Initialize();
            }

            public void SetConverterLookupRoot(global::Windows.UI.Xaml.FrameworkElement rootElement)
            {
                this.converterLookupRoot = new global::System.WeakReference<global::Windows.UI.Xaml.FrameworkElement>(rootElement);
            }

            public global::Windows.UI.Xaml.Data.IValueConverter LookupConverter(string key)
            {
                if (this.localResources == null)
                {
                    global::Windows.UI.Xaml.FrameworkElement found;
                    this.converterLookupRoot.TryGetTarget(out found);
                    this.localResources = found.Resources;
                    this.converterLookupRoot = null;
                }
            
                return (this.localResources.ContainsKey(key)) ? (global::Windows.UI.Xaml.Data.IValueConverter)this.localResources[key] :
                    (global::Windows.UI.Xaml.Data.IValueConverter)global::Windows.UI.Xaml.Application.Current.Resources[key];
            }
        
            // Update methods
            // Update_ (Omniace.UserControls.UctlChSettingRA30_108 obj, Int32 phase)
            private void Update_(global::Omniace.UserControls.UctlChSettingRA30_108 obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel(obj.ViewModel, phase);
                    }
                }
            }

            // Update_ViewModel (Omniace.ViewModels.UctlChSettingRA30_108ViewModel obj, Int32 phase)
            private void Update_ViewModel(global::Omniace.ViewModels.UctlChSettingRA30_108ViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_ViewModel(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        this.Update_ViewModel_SettingEnable((global::System.Boolean) obj.SettingEnable, phase);
                        this.Update_ViewModel_Enabled((global::System.Boolean) obj.Enabled, phase);
                        this.Update_ViewModel_ActiveSwitch((global::System.Boolean) obj.ActiveSwitch, phase);
                        this.Update_ViewModel_ChannelColorBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ChannelColorBorderBrush, phase);
                        this.Update_ViewModel_VisibilitySwitch((global::Omniace.ViewModels.UctlChSettingRA30_108ViewModel.VisibilitySwitchEnum) obj.VisibilitySwitch, phase);
                        this.Update_ViewModel_InputBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.InputBorderBrush, phase);
                        this.Update_ViewModel_InputVoltBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.InputVoltBorderBrush, phase);
                        this.Update_ViewModel_ThresholdBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ThresholdBorderBrush, phase);
                        this.Update_ViewModel_HysteresisBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.HysteresisBorderBrush, phase);
                        this.Update_ViewModel_FilterBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.FilterBorderBrush, phase);
                        this.Update_ViewModel_InputModeBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.InputModeBorderBrush, phase);
                        this.Update_ViewModel_InputRangeBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.InputRangeBorderBrush, phase);
                        this.Update_ViewModel_PulsePerRevolutionBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.PulsePerRevolutionBorderBrush, phase);
                        this.Update_ViewModel_PulsePolarityBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.PulsePolarityBorderBrush, phase);
                        this.Update_ViewModel_CenterFrequencyBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.CenterFrequencyBorderBrush, phase);
                        this.Update_ViewModel_SlopeBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.SlopeBorderBrush, phase);
                        this.Update_ViewModel_AutoResetBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.AutoResetBorderBrush, phase);
                        this.Update_ViewModel_GateTimeBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.GateTimeBorderBrush, phase);
                        this.Update_ViewModel_ChatteringRemovalBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ChatteringRemovalBorderBrush, phase);
                        this.Update_ViewModel_ViewPositionBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ViewPositionBorderBrush, phase);
                        this.Update_ViewModel_ViewRangeBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ViewRangeBorderBrush, phase);
                        this.Update_ViewModel_ViewMinBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ViewMinBorderBrush, phase);
                        this.Update_ViewModel_ViewMaxBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ViewMaxBorderBrush, phase);
                        this.Update_ViewModel_SheetBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.SheetBorderBrush, phase);
                        this.Update_ViewModel_SheetNoEnabled((global::System.Boolean) obj.SheetNoEnabled, phase);
                        this.Update_ViewModel_GraphBorderBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.GraphBorderBrush, phase);
                        this.Update_ViewModel_WaveformDisplayIsHitTest((global::System.Boolean) obj.WaveformDisplayIsHitTest, phase);
                        this.Update_ViewModel_WaveformDisplay((global::System.Boolean) obj.WaveformDisplay, phase);
                        this.Update_ViewModel_DisplayValue((global::System.String) obj.DisplayValue, phase);
                        this.Update_ViewModel_DisplayUnit((global::System.String) obj.DisplayUnit, phase);
                        this.Update_ViewModel_ScaleMin((global::System.String) obj.ScaleMin, phase);
                        this.Update_ViewModel_MeasurableRangeMinUnitText((global::System.String) obj.MeasurableRangeMinUnitText, phase);
                        this.Update_ViewModel_ScaleMax((global::System.String) obj.ScaleMax, phase);
                        this.Update_ViewModel_MeasurableRangeMaxUnitText((global::System.String) obj.MeasurableRangeMaxUnitText, phase);
                        this.Update_ViewModel_SheetNoTitleForeground((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.SheetNoTitleForeground, phase);
                        this.Update_ViewModel_SheetNoForeground((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.SheetNoForeground, phase);
                        this.Update_ViewModel_GraphNo((global::Omniace.ViewModels.UctlChSettingRA30_108ViewModel.GraphNoEnum) obj.GraphNo, phase);
                        this.Update_ViewModel_SheetNo((global::Omniace.ViewModels.UctlChSettingRA30_108ViewModel.SheetNoEnum) obj.SheetNo, phase);
                        this.Update_ViewModel_DisplayViewMax((global::System.String) obj.DisplayViewMax, phase);
                        this.Update_ViewModel_UnitText((global::System.String) obj.UnitText, phase);
                        this.Update_ViewModel_DisplayViewMin((global::System.String) obj.DisplayViewMin, phase);
                        this.Update_ViewModel_ViewRange_ForegroundColorBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ViewRange_ForegroundColorBrush, phase);
                        this.Update_ViewModel_ViewRange((global::System.String) obj.ViewRange, phase);
                        this.Update_ViewModel_ViewPosition_ForegroundColorBrush((global::Windows.UI.Xaml.Media.SolidColorBrush) obj.ViewPosition_ForegroundColorBrush, phase);
                        this.Update_ViewModel_ViewPosition((global::System.String) obj.ViewPosition, phase);
                        this.Update_ViewModel_ChatteringRemoval((global::System.String) obj.ChatteringRemoval, phase);
                        this.Update_ViewModel_GateTime((global::System.String) obj.GateTime, phase);
                        this.Update_ViewModel_AutoReset((global::System.String) obj.AutoReset, phase);
                        this.Update_ViewModel_PolarityPulseIntegration((global::System.String) obj.PolarityPulseIntegration, phase);
                        this.Update_ViewModel_PolarityPulseCount((global::System.String) obj.PolarityPulseCount, phase);
                        this.Update_ViewModel_DisplayCenterFrequency((global::System.String) obj.DisplayCenterFrequency, phase);
                        this.Update_ViewModel_PolarityDutyRatio((global::System.String) obj.PolarityDutyRatio, phase);
                        this.Update_ViewModel_PolarityPulseWidth((global::System.String) obj.PolarityPulseWidth, phase);
                        this.Update_ViewModel_PulsePerRevolution((global::System.String) obj.PulsePerRevolution, phase);
                        this.Update_ViewModel_PulseAveragesForDisp((global::System.String) obj.PulseAveragesForDisp, phase);
                        this.Update_ViewModel_SmoothingForDisp((global::System.String) obj.SmoothingForDisp, phase);
                        this.Update_ViewModel_InputRangePulseCount((global::System.String) obj.InputRangePulseCount, phase);
                        this.Update_ViewModel_InputRangePulseIntegration((global::System.String) obj.InputRangePulseIntegration, phase);
                        this.Update_ViewModel_InputRangeFrequencyDeviation((global::System.String) obj.InputRangeFrequencyDeviation, phase);
                        this.Update_ViewModel_InputRangePowerFrequency((global::System.String) obj.InputRangePowerFrequency, phase);
                        this.Update_ViewModel_InputRangeDutyRatio((global::System.String) obj.InputRangeDutyRatio, phase);
                        this.Update_ViewModel_InputRangePulseWidth((global::System.String) obj.InputRangePulseWidth, phase);
                        this.Update_ViewModel_InputRangeRotationSpeed((global::System.String) obj.InputRangeRotationSpeed, phase);
                        this.Update_ViewModel_InputRangeFrequency((global::System.String) obj.InputRangeFrequency, phase);
                        this.Update_ViewModel_InputRangePeriod((global::System.String) obj.InputRangePeriod, phase);
                        this.Update_ViewModel_InputMode((global::System.String) obj.InputMode, phase);
                        this.Update_ViewModel_LowpassFilter((global::System.String) obj.LowpassFilter, phase);
                        this.Update_ViewModel_Hysteresis((global::System.String) obj.Hysteresis, phase);
                        this.Update_ViewModel_DisplayThresholdForView((global::System.String) obj.DisplayThresholdForView, phase);
                        this.Update_ViewModel_InputVolt((global::System.String) obj.InputVolt, phase);
                        this.Update_ViewModel_Input((global::System.String) obj.Input, phase);
                        this.Update_ViewModel_ChannelColor((global::System.String) obj.ChannelColor, phase);
                        this.Update_ViewModel_ActiveText((global::System.String) obj.ActiveText, phase);
                        this.Update_ViewModel_NotSupportedText((global::System.String) obj.NotSupportedText, phase);
                    }
                }
            }

            // Update_ViewModel_SettingEnable (System.Boolean obj, Int32 phase)
            private void Update_ViewModel_SettingEnable(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj4, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("BoolUnVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj5, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("BoolVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj6, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("BoolVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), null, null)));
                }
            }
            // Update_ViewModel_Enabled (System.Boolean obj, Int32 phase)
            private void Update_ViewModel_Enabled(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_IsHitTestVisible(this.obj7, obj);
                }
            }
            // Update_ViewModel_ActiveSwitch (System.Boolean obj, Int32 phase)
            private void Update_ViewModel_ActiveSwitch(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj7, (global::System.Nullable<global::System.Boolean>) obj, null);
                }
            }
            // Update_ViewModel_ChannelColorBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_ChannelColorBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj8, obj, null);
                }
            }
            // Update_ViewModel_VisibilitySwitch (Omniace.ViewModels.UctlChSettingRA30_108ViewModel.VisibilitySwitchEnum obj, Int32 phase)
            private void Update_ViewModel_VisibilitySwitch(global::Omniace.ViewModels.UctlChSettingRA30_108ViewModel.VisibilitySwitchEnum obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj9, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj10, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj11, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj12, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj13, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj14, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumInvVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj15, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "Period", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj16, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "Frequency", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj17, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "RotationSpeed", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj18, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseWidth", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj19, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "DutyRatio", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj20, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PowerFrequency", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj21, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "FrequencyDeviation", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj22, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseIntegration", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj23, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseCount", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj24, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumInvVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor PulseIntegration PulseCount", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj25, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumInvVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor PulseIntegration PulseCount", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj26, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "RotationSpeed", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj27, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseWidth", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj28, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "DutyRatio", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj29, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "FrequencyDeviation", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj30, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseCount", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj31, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseIntegration", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj32, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseIntegration", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj33, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseCount", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj34, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "PulseIntegration", null)));
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj35, ((global::Windows.UI.Xaml.Visibility) this.LookupConverter("EnumInvVisibilityCvt").Convert(obj, typeof(global::Windows.UI.Xaml.Visibility), "InputMonitor", null)));
                }
            }
            // Update_ViewModel_InputBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_InputBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj9, obj, null);
                }
            }
            // Update_ViewModel_InputVoltBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_InputVoltBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj10, obj, null);
                }
            }
            // Update_ViewModel_ThresholdBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_ThresholdBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj11, obj, null);
                }
            }
            // Update_ViewModel_HysteresisBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_HysteresisBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj12, obj, null);
                }
            }
            // Update_ViewModel_FilterBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_FilterBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj13, obj, null);
                }
            }
            // Update_ViewModel_InputModeBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_InputModeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj14, obj, null);
                }
            }
            // Update_ViewModel_InputRangeBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_InputRangeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj15, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj16, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj17, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj18, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj19, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj20, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj21, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj22, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj23, obj, null);
                }
            }
            // Update_ViewModel_PulsePerRevolutionBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_PulsePerRevolutionBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj26, obj, null);
                }
            }
            // Update_ViewModel_PulsePolarityBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_PulsePolarityBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj27, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj28, obj, null);
                }
            }
            // Update_ViewModel_CenterFrequencyBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_CenterFrequencyBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj29, obj, null);
                }
            }
            // Update_ViewModel_SlopeBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_SlopeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj30, obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj31, obj, null);
                }
            }
            // Update_ViewModel_AutoResetBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_AutoResetBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj32, obj, null);
                }
            }
            // Update_ViewModel_GateTimeBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_GateTimeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj33, obj, null);
                }
            }
            // Update_ViewModel_ChatteringRemovalBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_ChatteringRemovalBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj35, obj, null);
                }
            }
            // Update_ViewModel_ViewPositionBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_ViewPositionBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj36, obj, null);
                }
            }
            // Update_ViewModel_ViewRangeBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_ViewRangeBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj37, obj, null);
                }
            }
            // Update_ViewModel_ViewMinBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_ViewMinBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj38, obj, null);
                }
            }
            // Update_ViewModel_ViewMaxBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_ViewMaxBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj39, obj, null);
                }
            }
            // Update_ViewModel_SheetBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_SheetBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj40, obj, null);
                }
            }
            // Update_ViewModel_SheetNoEnabled (System.Boolean obj, Int32 phase)
            private void Update_ViewModel_SheetNoEnabled(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj40, obj);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj41, obj);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_IsEnabled(this.obj42, obj);
                }
            }
            // Update_ViewModel_GraphBorderBrush (Windows.UI.Xaml.Media.SolidColorBrush obj, Int32 phase)
            private void Update_ViewModel_GraphBorderBrush(global::Windows.UI.Xaml.Media.SolidColorBrush obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Control_BorderBrush(this.obj41, obj, null);
                }
            }
            // Update_ViewModel_WaveformDisplayIsHitTest (System.Boolean obj, Int32 phase)
            private void Update_ViewModel_WaveformDisplayIsHitTest(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_IsHitTestVisible(this.obj42, obj);
                }
            }
            // Update_ViewModel_WaveformDisplay (System.Boolean obj, Int32 phase)
            private void Update_ViewModel_WaveformDisplay(global::System.Boolean obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj42, (global::System.Nullable<global::System.Boolean>) obj, null);
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj52, ((global::System.String) this.LookupConverter("BoolONOFF").Convert(obj, typeof(global::System.String), null, null)), null);
                }
            }
            // Update_ViewModel_DisplayValue (System.String obj, Int32 phase)
            private void Update_ViewModel_DisplayValue(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj43, obj, null);
                }
            }
            // Update_ViewModel_DisplayUnit (System.String obj, Int32 phase)
            private void Update_ViewModel_DisplayUnit(global::System.String obj, int phase)
            {
                if ((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Omniace.UserControls.UctlChSettingRA30_108.XamlBindingSetters.Set_Windows_UI_Xaml_Documents_Run_Text(this.obj44, obj, null);
                }
            }
        }
    }
}
