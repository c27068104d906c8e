#pragma warning disable 28020

namespace Omniace.UserControls
{
    /// <summary>
    /// UctlRecordDataList
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
    public sealed partial class UctlRecordDataList : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IComponentConnector2
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        private partial class UctlRecordDataList_obj1_Bindings :
            global::Windows.UI.Xaml.Markup.IComponentConnector,
            IUctlRecordDataList_Bindings
        {
            private void Update_MainViewModel(global::Omniace.ViewModels.MainPageViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_MainViewModel(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                    {
                        this.Update_MainViewModel_ThisMachineName(obj.ThisMachineName, phase);
                        this.Update_MainViewModel_MediaCopyRecordVisibility(obj.MediaCopyRecordVisibility, phase);
                        this.Update_MainViewModel_MediaName(obj.MediaName, phase);
                        this.Update_MainViewModel_MediaCopyNoneVisibility(obj.MediaCopyNoneVisibility, phase);
                    }
                }
            }
            private void Update_MainViewModel_ThisMachineName(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj5, obj, null);
                }
            }
            private void Update_MainViewModel_MediaCopyRecordVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj5, obj);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj6, obj);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj9, obj);
                }
            }
            private void Update_MainViewModel_MediaName(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj6, obj, null);
                }
            }
            private void Update_ListWidth(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_FrameworkElement_Width(this.obj8, obj);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_FrameworkElement_Width(this.obj9, obj);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_FrameworkElement_Width(this.obj131, obj);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_FrameworkElement_Width(this.obj133, obj);
                }
            }
            private void Update_Omniace_Models_Constant_BasicBorderColorBrush(global::Windows.UI.Xaml.Media.Brush obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_StackPanel_BorderBrush(this.obj10, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj47, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj48, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj49, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj50, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj51, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj52, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj53, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj54, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj55, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj56, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj57, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj58, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj59, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj60, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj61, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj62, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj63, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj64, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj65, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj66, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj67, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj68, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj69, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj70, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj71, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj72, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj73, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj74, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj75, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj76, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj77, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj78, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj79, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj80, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj81, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj82, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj83, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj84, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj85, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj86, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj87, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj88, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj89, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj90, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj91, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj92, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj93, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj94, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj95, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj96, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj97, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj98, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj99, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj100, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj101, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj102, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj103, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj104, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj105, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj106, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj107, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj108, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj109, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj110, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj111, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj112, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj113, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj114, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj115, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj116, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj117, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj118, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj119, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj120, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj121, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj122, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj123, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj124, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj125, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj126, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj127, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj128, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj129, obj, null);
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_Border_BorderBrush(this.obj130, obj, null);
                }
            }
            private void Update_MainViewModel_MediaCopyNoneVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_UIElement_Visibility(this.obj10, obj);
                }
            }
            private void Update_ScrollHeight(global::System.Double obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_FrameworkElement_Height(this.obj11, obj);
                }
            }
            private void Update_RecordDataInfoName(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj12, obj, null);
                }
            }
            private void Update_RecordDataInfoStartDateTime(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj13, obj, null);
                }
            }
            private void Update_RecordDataInfoEndDateTime(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj14, obj, null);
                }
            }
            private void Update_RecordDataInfoComputerName(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj15, obj, null);
                }
            }
            private void Update_RecordDataInfoVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj16, obj, null);
                }
            }
            private void Update_RecordDataInfoFolderSize(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj17, obj, null);
                }
            }
            private void Update_RecordDataInfoControlMode(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj18, obj, null);
                }
            }
            private void Update_RecordDataInfoPrinterSamplingTime(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj19, obj, null);
                }
            }
            private void Update_RecordDataInfoSSDSamplingTime(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj20, obj, null);
                }
            }
            private void Update_RecordDataInfoMemorySamplingTime(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj21, obj, null);
                }
            }
            private void Update_RecordDataInfoPrinterDataType(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj22, obj, null);
                }
            }
            private void Update_RecordDataInfoSSDDataType(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj23, obj, null);
                }
            }
            private void Update_RecordDataInfoMemoryDataType(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj24, obj, null);
                }
            }
            private void Update_RecordDataInfoPrinterRealTime(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj25, obj, null);
                }
            }
            private void Update_RecordDataInfoMemoryPreTrigger(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj26, obj, null);
                }
            }
            private void Update_RecordDataInfoMemorySize(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj27, obj, null);
                }
            }
            private void Update_RecordDataInfoMemoryBlockCount(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj28, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot1Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj29, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot1ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj30, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot2Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj31, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot2ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj32, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot3Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj33, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot3ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj34, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot4Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj35, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot4ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj36, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot5Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj37, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot5ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj38, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot6Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj39, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot6ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj40, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot7Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj41, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot7ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj42, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot8Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj43, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot8ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj44, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot9Module(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj45, obj, null);
                }
            }
            private void Update_RecordDataInfoSlot9ModuleVersion(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Windows_UI_Xaml_Controls_TextBlock_Text(this.obj46, obj, null);
                }
            }
            private void Update_ScrollMaxHeight(global::System.Double obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_ScrollMaxHeight(this.obj131, obj);
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_ScrollMaxHeight(this.obj133, obj);
                }
            }
            private void Update_MediaRecordDataInfos(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.SimpleRecordDataInfoForList> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_MediaRecordDataInfos(obj);
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_ItemsSource(this.obj131, obj, null);
                }
            }
            private void Update_MediaPageNo(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_PageNo(this.obj131, obj);
                }
            }
            private void Update_MediaAllSelect(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_AllSelect(this.obj131, obj);
                }
            }
            private void Update_CheckBoxColVisibility(global::Windows.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Microsoft_Toolkit_Uwp_UI_Controls_DataGridColumn_Visibility(this.obj132, obj);
                    UctlRecordDataList.XamlBindingSetters.Set_Microsoft_Toolkit_Uwp_UI_Controls_DataGridColumn_Visibility(this.obj134, obj);
                }
            }
            private void Update_RecordDataInfos(global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.SimpleRecordDataInfoForList> obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_RecordDataInfos(obj);
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_ItemsSource(this.obj133, obj, null);
                }
            }
            private void Update_PageNo(global::System.Int32 obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_PageNo(this.obj133, obj);
                }
            }
            private void Update_AllSelect(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 <<0))) != 0)
                {
                    UctlRecordDataList.XamlBindingSetters.Set_Omniace_UserControls_UctlDataGrid_AllSelect(this.obj133, obj);
                }
            }
            private void UpdateTwoWay_131_ItemsSource()
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.MediaRecordDataInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.SimpleRecordDataInfoForList>)this.obj131.ItemsSource;
                }
            }
            private void UpdateTwoWay_131_PageNo()
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.MediaPageNo = this.obj131.PageNo;
                }
            }
            private void UpdateTwoWay_131_AllSelect()
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.MediaAllSelect = this.obj131.AllSelect;
                }
            }
            private void UpdateTwoWay_133_ItemsSource()
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.RecordDataInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.SimpleRecordDataInfoForList>)this.obj133.ItemsSource;
                }
            }
            private void UpdateTwoWay_133_PageNo()
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.PageNo = this.obj133.PageNo;
                }
            }
            private void UpdateTwoWay_133_AllSelect()
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.AllSelect = this.obj133.AllSelect;
                }
            }
        }
    }
}

#pragma warning restore 28020
