#pragma warning disable 1591

namespace Omniace.RA3100_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private object get_522_UctlSettingPrintCopy_UpdateMediaPrintList(object instance)
        {
            return ((global::Omniace.UserControls.UctlSettingPrintCopy)instance).UpdateMediaPrintList;
        }
        private object get_523_UctlSettingPrintCopy_UpdatePrintList(object instance)
        {
            return ((global::Omniace.UserControls.UctlSettingPrintCopy)instance).UpdatePrintList;
        }
        private object get_524_UctlSettingSheetDet_Dispatcher(object instance)
        {
            return ((global::Omniace.UserControls.UctlSettingSheetDet)instance).Dispatcher;
        }
        private void set_524_UctlSettingSheetDet_Dispatcher(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlSettingSheetDet)instance).Dispatcher = (global::Windows.UI.Core.CoreDispatcher)Value;
        }
        private object get_525_UctlSettingSheetDet_SlotAllChangeClickCommand(object instance)
        {
            return ((global::Omniace.UserControls.UctlSettingSheetDet)instance).SlotAllChangeClickCommand;
        }
        private object get_526_UctlSettingSheetDet_ChChangeClickCommand(object instance)
        {
            return ((global::Omniace.UserControls.UctlSettingSheetDet)instance).ChChangeClickCommand;
        }
        private object get_527_UctlSettingSheetDet_BitChangeClickCommand(object instance)
        {
            return ((global::Omniace.UserControls.UctlSettingSheetDet)instance).BitChangeClickCommand;
        }
        private object get_528_UctlSideMenu_ViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenu)instance).ViewModel;
        }
        private object get_529_UctlSideMenuCh_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuCh)instance).MainViewModel;
        }
        private object get_530_UctlSideMenuMemoryBlock_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuMemoryBlock)instance).MainViewModel;
        }
        private object get_531_UctlSideMenuTools_ViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuTools)instance).ViewModel;
        }
        private object get_532_UctlSideMenuTrgStartSetting_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuTrgStartSetting)instance).MainViewModel;
        }
        private object get_533_UctlSideMenuTrgMemory_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuTrgMemory)instance).MainViewModel;
        }
        private object get_534_UctlSideMenuTrgMemoryCh_ViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuTrgMemoryCh)instance).ViewModel;
        }
        private object get_535_UctlSideMenuTrg_ViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuTrg)instance).ViewModel;
        }
        private object get_536_UctlSideMenuTrgSetting_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlSideMenuTrgSetting)instance).MainViewModel;
        }
        private object get_537_UctlThumbnailChSelect_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlThumbnailChSelect)instance).MainViewModel;
        }
        private object get_538_UctlXy4_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlXy4)instance).MainViewModel;
        }
        private object get_539_UctlXyBase_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyBase)instance).MainViewModel;
        }
        private object get_540_UctlXyChSettingSubNavi_ChartNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingSubNavi)instance).ChartNo;
        }
        private void set_540_UctlXyChSettingSubNavi_ChartNo(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlXyChSettingSubNavi)instance).ChartNo = (global::System.Int32)Value;
        }
        private object get_541_UctlXyChSettingSubNavi_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingSubNavi)instance).MainViewModel;
        }
        private object get_542_UctlXyChSetting_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSetting)instance).MainViewModel;
        }
        private object get_543_UctlXyChSettingChs_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingChs)instance).MainViewModel;
        }
        private object get_544_UctlXyChSettingChs_ChartNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingChs)instance).ChartNo;
        }
        private void set_544_UctlXyChSettingChs_ChartNo(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlXyChSettingChs)instance).ChartNo = (global::System.Int32)Value;
        }
        private object get_545_UctlXyChSettingChs_Axis(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingChs)instance).Axis;
        }
        private void set_545_UctlXyChSettingChs_Axis(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlXyChSettingChs)instance).Axis = (global::Omniace.ViewModels.UctlXyChSettingDetViewModel.AxisType)Value;
        }
        private object get_546_UctlXyChSettingChs_SlotNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingChs)instance).SlotNo;
        }
        private void set_546_UctlXyChSettingChs_SlotNo(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlXyChSettingChs)instance).SlotNo = (global::System.Int32)Value;
        }
        private object get_547_UctlXyChSettingDet_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingDet)instance).MainViewModel;
        }
        private object get_548_UctlXyChSettingDet_ChartNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingDet)instance).ChartNo;
        }
        private void set_548_UctlXyChSettingDet_ChartNo(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlXyChSettingDet)instance).ChartNo = (global::System.Int32)Value;
        }
        private object get_549_UctlXyChSettingDet_Axis(object instance)
        {
            return ((global::Omniace.UserControls.UctlXyChSettingDet)instance).Axis;
        }
        private void set_549_UctlXyChSettingDet_Axis(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlXyChSettingDet)instance).Axis = (global::Omniace.ViewModels.UctlXyChSettingDetViewModel.AxisType)Value;
        }
        private object get_550_CanvasAnimatedControl_ClearColor(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).ClearColor;
        }
        private void set_550_CanvasAnimatedControl_ClearColor(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).ClearColor = (global::Windows.UI.Color)Value;
        }
        private object get_551_CanvasAnimatedControl_Device(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).Device;
        }
        private object get_552_CanvasAnimatedControl_Dpi(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).Dpi;
        }
        private object get_553_CanvasAnimatedControl_UseSharedDevice(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).UseSharedDevice;
        }
        private void set_553_CanvasAnimatedControl_UseSharedDevice(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).UseSharedDevice = (global::System.Boolean)Value;
        }
        private object get_554_CanvasAnimatedControl_TargetElapsedTime(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).TargetElapsedTime;
        }
        private void set_554_CanvasAnimatedControl_TargetElapsedTime(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).TargetElapsedTime = (global::System.TimeSpan)Value;
        }
        private object get_555_CanvasAnimatedControl_Paused(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).Paused;
        }
        private void set_555_CanvasAnimatedControl_Paused(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).Paused = (global::System.Boolean)Value;
        }
        private object get_556_CanvasAnimatedControl_IsFixedTimeStep(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).IsFixedTimeStep;
        }
        private void set_556_CanvasAnimatedControl_IsFixedTimeStep(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).IsFixedTimeStep = (global::System.Boolean)Value;
        }
        private object get_557_CanvasAnimatedControl_ForceSoftwareRenderer(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).ForceSoftwareRenderer;
        }
        private void set_557_CanvasAnimatedControl_ForceSoftwareRenderer(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).ForceSoftwareRenderer = (global::System.Boolean)Value;
        }
        private object get_558_CanvasAnimatedControl_DpiScale(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).DpiScale;
        }
        private void set_558_CanvasAnimatedControl_DpiScale(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).DpiScale = (global::System.Single)Value;
        }
        private object get_559_CanvasAnimatedControl_CustomDevice(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).CustomDevice;
        }
        private void set_559_CanvasAnimatedControl_CustomDevice(object instance, object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).CustomDevice = (global::Microsoft.Graphics.Canvas.CanvasDevice)Value;
        }
        private object get_560_CanvasAnimatedControl_HasGameLoopThreadAccess(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).HasGameLoopThreadAccess;
        }
        private object get_561_CanvasAnimatedControl_ReadyToDraw(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).ReadyToDraw;
        }
        private object get_562_CanvasAnimatedControl_Size(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasAnimatedControl)instance).Size;
        }
        private object get_563_UctlYt_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlYt)instance).MainViewModel;
        }
        private object get_564_UctlYt_RecMemViewSamplePos(object instance)
        {
            return ((global::Omniace.UserControls.UctlYt)instance).RecMemViewSamplePos;
        }
        private void set_564_UctlYt_RecMemViewSamplePos(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlYt)instance).RecMemViewSamplePos = (global::System.Int64)Value;
        }
        private object get_565_ViewModelLocator_AutoWireViewModel(object instance)
        {
            return global::Prism.Windows.Mvvm.ViewModelLocator.GetAutoWireViewModel((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_565_ViewModelLocator_AutoWireViewModel(object instance, object Value)
        {
            global::Prism.Windows.Mvvm.ViewModelLocator.SetAutoWireViewModel((global::Windows.UI.Xaml.DependencyObject)instance, (global::System.Boolean)Value);
        }
        private object get_566_MainPage_ViewModel(object instance)
        {
            return ((global::Omniace.Views.MainPage)instance).ViewModel;
        }
        private object get_567_UniformGrid_Columns(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).Columns;
        }
        private void set_567_UniformGrid_Columns(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).Columns = (global::System.Int32)Value;
        }
        private object get_568_UniformGrid_FirstColumn(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).FirstColumn;
        }
        private void set_568_UniformGrid_FirstColumn(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).FirstColumn = (global::System.Int32)Value;
        }
        private object get_569_UniformGrid_Orientation(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).Orientation;
        }
        private void set_569_UniformGrid_Orientation(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }
        private object get_570_UniformGrid_Rows(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).Rows;
        }
        private void set_570_UniformGrid_Rows(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid)instance).Rows = (global::System.Int32)Value;
        }
        private object get_571_UniformGrid_AutoLayout(object instance)
        {
            return global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid.GetAutoLayout((global::Windows.UI.Xaml.FrameworkElement)instance);
        }
        private void set_571_UniformGrid_AutoLayout(object instance, object Value)
        {
            global::Microsoft.Toolkit.Uwp.UI.Controls.UniformGrid.SetAutoLayout((global::Windows.UI.Xaml.FrameworkElement)instance, (global::System.Nullable<global::System.Boolean>)Value);
        }
        private object get_572_NullableBool_Value(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Extensions.NullableBool)instance).Value;
        }
        private void set_572_NullableBool_Value(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Extensions.NullableBool)instance).Value = (global::System.Boolean)Value;
        }
        private object get_573_NullableBool_IsNull(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Extensions.NullableBool)instance).IsNull;
        }
        private void set_573_NullableBool_IsNull(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Extensions.NullableBool)instance).IsNull = (global::System.Boolean)Value;
        }
        private object get_574_DoubleToObjectConverter_TrueValue(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).TrueValue;
        }
        private void set_574_DoubleToObjectConverter_TrueValue(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).TrueValue = (global::System.Object)Value;
        }
        private object get_575_DoubleToObjectConverter_FalseValue(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).FalseValue;
        }
        private void set_575_DoubleToObjectConverter_FalseValue(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).FalseValue = (global::System.Object)Value;
        }
        private object get_576_DoubleToObjectConverter_NullValue(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).NullValue;
        }
        private void set_576_DoubleToObjectConverter_NullValue(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).NullValue = (global::System.Object)Value;
        }
        private object get_577_DoubleToObjectConverter_GreaterThan(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).GreaterThan;
        }
        private void set_577_DoubleToObjectConverter_GreaterThan(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).GreaterThan = (global::System.Double)Value;
        }
        private object get_578_DoubleToObjectConverter_LessThan(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).LessThan;
        }
        private void set_578_DoubleToObjectConverter_LessThan(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter)instance).LessThan = (global::System.Double)Value;
        }
    }
}
