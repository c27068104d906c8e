namespace Omniace.RA3100_XamlTypeInfo
{
    using global::Omniace.Models;
    using global::Omniace.UserControls;
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Diagnostics;
    using global::Windows.Storage;
    using global::Windows.UI;
    using global::Windows.UI.Xaml;
    using global::Windows.UI.Xaml.Data;
    using global::Windows.UI.Xaml.Interop;
    using global::Windows.UI.Xaml.Markup;
    using global::Windows.UI.Xaml.Media;
    using global::Microsoft.Graphics.Canvas;
    using global::Microsoft.Graphics.Canvas.UI.Xaml;
    using global::Microsoft.Toolkit.Uwp.UI.Controls;

    internal partial class XamlTypeInfoProvider
    {
        private void set_255_UctlConfigList_Slot7Module(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot7Module = (global::System.String)Value;
        }
        private object get_256_UctlConfigList_Slot8Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot8Module;
        }
        private void set_256_UctlConfigList_Slot8Module(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot8Module = (global::System.String)Value;
        }
        private object get_257_UctlConfigList_Slot9Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot9Module;
        }
        private void set_257_UctlConfigList_Slot9Module(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot9Module = (global::System.String)Value;
        }
        private object get_258_UctlConfigList_Slot1ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot1ModuleVersion;
        }
        private void set_258_UctlConfigList_Slot1ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot1ModuleVersion = (global::System.String)Value;
        }
        private object get_259_UctlConfigList_Slot2ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot2ModuleVersion;
        }
        private void set_259_UctlConfigList_Slot2ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot2ModuleVersion = (global::System.String)Value;
        }
        private object get_260_UctlConfigList_Slot3ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot3ModuleVersion;
        }
        private void set_260_UctlConfigList_Slot3ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot3ModuleVersion = (global::System.String)Value;
        }
        private object get_261_UctlConfigList_Slot4ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot4ModuleVersion;
        }
        private void set_261_UctlConfigList_Slot4ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot4ModuleVersion = (global::System.String)Value;
        }
        private object get_262_UctlConfigList_Slot5ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot5ModuleVersion;
        }
        private void set_262_UctlConfigList_Slot5ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot5ModuleVersion = (global::System.String)Value;
        }
        private object get_263_UctlConfigList_Slot6ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot6ModuleVersion;
        }
        private void set_263_UctlConfigList_Slot6ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot6ModuleVersion = (global::System.String)Value;
        }
        private object get_264_UctlConfigList_Slot7ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot7ModuleVersion;
        }
        private void set_264_UctlConfigList_Slot7ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot7ModuleVersion = (global::System.String)Value;
        }
        private object get_265_UctlConfigList_Slot8ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot8ModuleVersion;
        }
        private void set_265_UctlConfigList_Slot8ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot8ModuleVersion = (global::System.String)Value;
        }
        private object get_266_UctlConfigList_Slot9ModuleVersion(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot9ModuleVersion;
        }
        private void set_266_UctlConfigList_Slot9ModuleVersion(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot9ModuleVersion = (global::System.String)Value;
        }
        private object get_267_UctlConfigList_MediaSelect(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MediaSelect;
        }
        private void set_267_UctlConfigList_MediaSelect(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MediaSelect = (global::System.String)Value;
        }
        private object get_268_UctlConnectionTarget_ClickConnectionTarget(object instance)
        {
            return ((global::Omniace.UserControls.UctlConnectionTarget)instance).ClickConnectionTarget;
        }
        private object get_269_UctlCsvList_CsvInfos(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).CsvInfos;
        }
        private void set_269_UctlCsvList_CsvInfos(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).CsvInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.CsvInfo>)Value;
        }
        private object get_270_CsvInfo_Path(object instance)
        {
            return ((global::Omniace.Models.CsvInfo)instance).Path;
        }
        private void set_270_CsvInfo_Path(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.CsvInfo)instance).Path = (global::System.String)Value;
        }
        private object get_271_CsvInfo_FolderName(object instance)
        {
            return ((global::Omniace.Models.CsvInfo)instance).FolderName;
        }
        private void set_271_CsvInfo_FolderName(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.CsvInfo)instance).FolderName = (global::System.String)Value;
        }
        private object get_272_CsvInfo_Checked(object instance)
        {
            return ((global::Omniace.Models.CsvInfo)instance).Checked;
        }
        private void set_272_CsvInfo_Checked(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.CsvInfo)instance).Checked = (global::System.Boolean)Value;
        }
        private object get_273_CsvInfo_Created(object instance)
        {
            return ((global::Omniace.Models.CsvInfo)instance).Created;
        }
        private void set_273_CsvInfo_Created(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.CsvInfo)instance).Created = (global::System.String)Value;
        }
        private object get_274_CsvInfo_Folder(object instance)
        {
            return ((global::Omniace.Models.CsvInfo)instance).Folder;
        }
        private void set_274_CsvInfo_Folder(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.CsvInfo)instance).Folder = (global::Windows.Storage.StorageFolder)Value;
        }
        private object get_275_UctlCsvList_MediaCsvInfos(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).MediaCsvInfos;
        }
        private void set_275_UctlCsvList_MediaCsvInfos(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).MediaCsvInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.CsvInfo>)Value;
        }
        private object get_276_UctlCsvList_ScrollMaxHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).ScrollMaxHeight;
        }
        private void set_276_UctlCsvList_ScrollMaxHeight(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).ScrollMaxHeight = (global::System.Double)Value;
        }
        private object get_277_UctlCsvList_ScrollHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).ScrollHeight;
        }
        private void set_277_UctlCsvList_ScrollHeight(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).ScrollHeight = (global::System.Double)Value;
        }
        private object get_278_UctlCsvList_MaskHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).MaskHeight;
        }
        private void set_278_UctlCsvList_MaskHeight(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).MaskHeight = (global::System.Double)Value;
        }
        private object get_279_UctlCsvList_MaskWidth(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).MaskWidth;
        }
        private void set_279_UctlCsvList_MaskWidth(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).MaskWidth = (global::System.Double)Value;
        }
        private object get_280_UctlCsvList_MaskVisibility(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).MaskVisibility;
        }
        private void set_280_UctlCsvList_MaskVisibility(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).MaskVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_281_UctlCsvList_AllSelect(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).AllSelect;
        }
        private void set_281_UctlCsvList_AllSelect(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).AllSelect = (global::System.Boolean)Value;
        }
        private object get_282_UctlCsvList_MediaAllSelect(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).MediaAllSelect;
        }
        private void set_282_UctlCsvList_MediaAllSelect(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).MediaAllSelect = (global::System.Boolean)Value;
        }
        private object get_283_UctlCsvList_PageNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).PageNo;
        }
        private void set_283_UctlCsvList_PageNo(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).PageNo = (global::System.Int32)Value;
        }
        private object get_284_UctlCsvList_MediaPageNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlCsvList)instance).MediaPageNo;
        }
        private void set_284_UctlCsvList_MediaPageNo(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCsvList)instance).MediaPageNo = (global::System.Int32)Value;
        }
        private object get_285_UctlCursorValuePanelAnalogRow_Channel(object instance)
        {
            return ((global::Omniace.UserControls.UctlCursorValuePanelAnalogRow)instance).Channel;
        }
        private void set_285_UctlCursorValuePanelAnalogRow_Channel(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCursorValuePanelAnalogRow)instance).Channel = (global::Omniace.Modules.Channel)Value;
        }
        private object get_286_UctlCursorValuePanelLogicRow_Channel(object instance)
        {
            return ((global::Omniace.UserControls.UctlCursorValuePanelLogicRow)instance).Channel;
        }
        private void set_286_UctlCursorValuePanelLogicRow_Channel(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlCursorValuePanelLogicRow)instance).Channel = (global::Omniace.Modules.Channel)Value;
        }
        private object get_287_UctlDialogBox_Title(object instance)
        {
            return ((global::Omniace.UserControls.UctlDialogBox)instance).Title;
        }
        private void set_287_UctlDialogBox_Title(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlDialogBox)instance).Title = (global::System.String)Value;
        }
        private object get_288_UctlDialogBox_Text(object instance)
        {
            return ((global::Omniace.UserControls.UctlDialogBox)instance).Text;
        }
        private void set_288_UctlDialogBox_Text(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlDialogBox)instance).Text = (global::System.String)Value;
        }
        private object get_289_UctlDivSecSelect_ViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlDivSecSelect)instance).ViewModel;
        }
        private object get_290_UctlExPandButton_Arrangement(object instance)
        {
            return ((global::Omniace.UserControls.UctlExPandButton)instance).Arrangement;
        }
        private void set_290_UctlExPandButton_Arrangement(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlExPandButton)instance).Arrangement = (global::Omniace.UserControls.UctlExPandButton.ArrangementEnum)Value;
        }
        private object get_291_UctlExPandButton_ContentText(object instance)
        {
            return ((global::Omniace.UserControls.UctlExPandButton)instance).ContentText;
        }
        private void set_291_UctlExPandButton_ContentText(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlExPandButton)instance).ContentText = (global::System.String)Value;
        }
        private object get_292_UctlFftPivotItem1_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlFftPivotItem1)instance).MainViewModel;
        }
        private object get_293_CanvasControl_Device(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).Device;
        }
        private object get_294_CanvasControl_Dpi(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).Dpi;
        }
        private object get_295_CanvasControl_UseSharedDevice(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).UseSharedDevice;
        }
        private void set_295_CanvasControl_UseSharedDevice(object instance, global::System.Object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).UseSharedDevice = (global::System.Boolean)Value;
        }
        private object get_296_CanvasControl_ForceSoftwareRenderer(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).ForceSoftwareRenderer;
        }
        private void set_296_CanvasControl_ForceSoftwareRenderer(object instance, global::System.Object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).ForceSoftwareRenderer = (global::System.Boolean)Value;
        }
        private object get_297_CanvasControl_DpiScale(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).DpiScale;
        }
        private void set_297_CanvasControl_DpiScale(object instance, global::System.Object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).DpiScale = (global::System.Single)Value;
        }
        private object get_298_CanvasControl_CustomDevice(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).CustomDevice;
        }
        private void set_298_CanvasControl_CustomDevice(object instance, global::System.Object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).CustomDevice = (global::Microsoft.Graphics.Canvas.CanvasDevice)Value;
        }
        private object get_299_CanvasControl_ClearColor(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).ClearColor;
        }
        private void set_299_CanvasControl_ClearColor(object instance, global::System.Object Value)
        {
            ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).ClearColor = (global::Windows.UI.Color)Value;
        }
        private object get_300_CanvasControl_ReadyToDraw(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).ReadyToDraw;
        }
        private object get_301_CanvasControl_Size(object instance)
        {
            return ((global::Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl)instance).Size;
        }
        private object get_302_UctlFft_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlFft)instance).MainViewModel;
        }
        private object get_303_UctlFftSettingSub_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlFftSettingSub)instance).MainViewModel;
        }
        private object get_304_UctlFFTSetting_MainViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlFFTSetting)instance).MainViewModel;
        }
        private object get_305_UctlFooterCustom_ViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlFooterCustom)instance).ViewModel;
        }
        private object get_306_UctlFooterMenu_ViewModel(object instance)
        {
            return ((global::Omniace.UserControls.UctlFooterMenu)instance).ViewModel;
        }
        private object get_307_UctlInputValuePanel_SIPrefixesItems(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).SIPrefixesItems;
        }
        private void set_307_UctlInputValuePanel_SIPrefixesItems(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).SIPrefixesItems = (global::System.Collections.Generic.List<global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesItem>)Value;
        }
        private object get_308_SIPrefixesItem_SIPrefixes(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesItem)instance).SIPrefixes;
        }
        private void set_308_SIPrefixesItem_SIPrefixes(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesItem)instance).SIPrefixes = (global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum)Value;
        }
        private object get_309_SIPrefixesItem_Text(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesItem)instance).Text;
        }
        private void set_309_SIPrefixesItem_Text(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesItem)instance).Text = (global::System.String)Value;
        }
        private object get_310_UctlInputValuePanel_InputValueType(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).InputValueType;
        }
        private void set_310_UctlInputValuePanel_InputValueType(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).InputValueType = (global::Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum)Value;
        }
        private object get_311_UctlInputValuePanel_SIPrefixes(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).SIPrefixes;
        }
        private void set_311_UctlInputValuePanel_SIPrefixes(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).SIPrefixes = (global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum)Value;
        }
        private object get_312_UctlInputValuePanel_Title(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).Title;
        }
        private void set_312_UctlInputValuePanel_Title(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).Title = (global::System.String)Value;
        }
        private object get_313_UctlInputValuePanel_Text(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).Text;
        }
        private void set_313_UctlInputValuePanel_Text(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).Text = (global::System.String)Value;
        }
        private object get_314_UctlInputValuePanel_DecimalPlace(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).DecimalPlace;
        }
        private void set_314_UctlInputValuePanel_DecimalPlace(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).DecimalPlace = (global::System.Int32)Value;
        }
        private object get_315_UctlInputValuePanel_Max(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).Max;
        }
        private void set_315_UctlInputValuePanel_Max(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).Max = (global::System.Double)Value;
        }
        private object get_316_UctlInputValuePanel_Min(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).Min;
        }
        private void set_316_UctlInputValuePanel_Min(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).Min = (global::System.Double)Value;
        }
        private object get_317_UctlInputValuePanel_InputValue(object instance)
        {
            return ((global::Omniace.UserControls.UctlInputValuePanel)instance).InputValue;
        }
        private void set_317_UctlInputValuePanel_InputValue(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlInputValuePanel)instance).InputValue = Value;
        }
        private object get_318_UctlModuleExeErrDialogBox_Title(object instance)
        {
            return ((global::Omniace.UserControls.UctlModuleExeErrDialogBox)instance).Title;
        }
        private void set_318_UctlModuleExeErrDialogBox_Title(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlModuleExeErrDialogBox)instance).Title = (global::System.String)Value;
        }
        private object get_319_UctlModuleExeErrDialogBox_Text(object instance)
        {
            return ((global::Omniace.UserControls.UctlModuleExeErrDialogBox)instance).Text;
        }
        private void set_319_UctlModuleExeErrDialogBox_Text(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlModuleExeErrDialogBox)instance).Text = (global::System.String)Value;
        }
        private object get_320_UctlModuleExeErrDialogBox_ErrorCh(object instance)
        {
            return ((global::Omniace.UserControls.UctlModuleExeErrDialogBox)instance).ErrorCh;
        }
        private void set_320_UctlModuleExeErrDialogBox_ErrorCh(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlModuleExeErrDialogBox)instance).ErrorCh = (global::System.String)Value;
        }
        private object get_321_UctlPdfList_PdfInfos(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).PdfInfos;
        }
        private void set_321_UctlPdfList_PdfInfos(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).PdfInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>)Value;
        }
        private object get_322_PdfInfo_Path(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).Path;
        }
        private void set_322_PdfInfo_Path(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.PdfInfo)instance).Path = (global::System.String)Value;
        }
        private object get_323_PdfInfo_FolderName(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).FolderName;
        }
        private void set_323_PdfInfo_FolderName(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.PdfInfo)instance).FolderName = (global::System.String)Value;
        }
        private object get_324_PdfInfo_Checked(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).Checked;
        }
        private void set_324_PdfInfo_Checked(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.PdfInfo)instance).Checked = (global::System.Boolean)Value;
        }
        private object get_325_PdfInfo_File(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).File;
        }
        private object get_326_PdfInfo_FileName(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).FileName;
        }
        private object get_327_PdfInfo_FTP(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).FTP;
        }
        private void set_327_PdfInfo_FTP(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.PdfInfo)instance).FTP = (global::System.Boolean)Value;
        }
        private object get_328_PdfInfo_FTPFileName(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).FTPFileName;
        }
        private void set_328_PdfInfo_FTPFileName(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.PdfInfo)instance).FTPFileName = (global::System.String)Value;
        }
        private object get_329_PdfInfo_Name(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).Name;
        }
        private object get_330_PdfInfo_Created(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).Created;
        }
        private void set_330_PdfInfo_Created(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.PdfInfo)instance).Created = (global::System.String)Value;
        }
        private object get_331_PdfInfo_PdfListUpdateFlag(object instance)
        {
            return ((global::Omniace.Models.PdfInfo)instance).PdfListUpdateFlag;
        }
        private void set_331_PdfInfo_PdfListUpdateFlag(object instance, global::System.Object Value)
        {
            ((global::Omniace.Models.PdfInfo)instance).PdfListUpdateFlag = (global::System.Boolean)Value;
        }
        private object get_332_UctlPdfList_MediaPdfInfos(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).MediaPdfInfos;
        }
        private void set_332_UctlPdfList_MediaPdfInfos(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).MediaPdfInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.PdfInfo>)Value;
        }
        private object get_333_UctlPdfList_SelectedItem(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).SelectedItem;
        }
        private void set_333_UctlPdfList_SelectedItem(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).SelectedItem = (global::System.Object)Value;
        }
        private object get_334_UctlPdfList_ScrollMaxHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).ScrollMaxHeight;
        }
        private void set_334_UctlPdfList_ScrollMaxHeight(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).ScrollMaxHeight = (global::System.Double)Value;
        }
        private object get_335_UctlPdfList_ScrollHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).ScrollHeight;
        }
        private void set_335_UctlPdfList_ScrollHeight(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).ScrollHeight = (global::System.Double)Value;
        }
        private object get_336_UctlPdfList_MaskHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).MaskHeight;
        }
        private void set_336_UctlPdfList_MaskHeight(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).MaskHeight = (global::System.Double)Value;
        }
        private object get_337_UctlPdfList_MaskWidth(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).MaskWidth;
        }
        private void set_337_UctlPdfList_MaskWidth(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).MaskWidth = (global::System.Double)Value;
        }
        private object get_338_UctlPdfList_MaskVisibility(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).MaskVisibility;
        }
        private void set_338_UctlPdfList_MaskVisibility(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).MaskVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_339_UctlPdfList_AllSelect(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).AllSelect;
        }
        private void set_339_UctlPdfList_AllSelect(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).AllSelect = (global::System.Boolean)Value;
        }
        private object get_340_UctlPdfList_MediaAllSelect(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).MediaAllSelect;
        }
        private void set_340_UctlPdfList_MediaAllSelect(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).MediaAllSelect = (global::System.Boolean)Value;
        }
        private object get_341_UctlPdfList_PageNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).PageNo;
        }
        private void set_341_UctlPdfList_PageNo(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).PageNo = (global::System.Int32)Value;
        }
        private object get_342_UctlPdfList_MediaPageNo(object instance)
        {
            return ((global::Omniace.UserControls.UctlPdfList)instance).MediaPageNo;
        }
        private void set_342_UctlPdfList_MediaPageNo(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlPdfList)instance).MediaPageNo = (global::System.Int32)Value;
        }
        private object get_343_UctlProgressBar_Text(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).Text;
        }
        private void set_343_UctlProgressBar_Text(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).Text = (global::System.String)Value;
        }
        private object get_344_UctlProgressBar_Value(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).Value;
        }
        private void set_344_UctlProgressBar_Value(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).Value = (global::System.Double)Value;
        }
        private object get_345_UctlProgressBar_Maximum(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).Maximum;
        }
        private void set_345_UctlProgressBar_Maximum(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).Maximum = (global::System.Double)Value;
        }
        private object get_346_UctlProgressBar_Minimum(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).Minimum;
        }
        private void set_346_UctlProgressBar_Minimum(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).Minimum = (global::System.Double)Value;
        }
        private object get_347_UctlProgressBar_HasValue(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).HasValue;
        }
        private void set_347_UctlProgressBar_HasValue(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).HasValue = (global::System.Double)Value;
        }
        private object get_348_UctlProgressBar_HasMaximum(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).HasMaximum;
        }
        private void set_348_UctlProgressBar_HasMaximum(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).HasMaximum = (global::System.Double)Value;
        }
        private object get_349_UctlProgressBar_HasMinimum(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).HasMinimum;
        }
        private void set_349_UctlProgressBar_HasMinimum(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).HasMinimum = (global::System.Double)Value;
        }
        private object get_350_UctlProgressBar_HasText(object instance)
        {
            return ((global::Omniace.UserControls.UctlProgressBar)instance).HasText;
        }
        private void set_350_UctlProgressBar_HasText(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlProgressBar)instance).HasText = (global::System.String)Value;
        }
        private object get_351_UctlRestorSelectionDialog_SelectedItems(object instance)
        {
            return ((global::Omniace.UserControls.UctlRestorSelectionDialog)instance).SelectedItems;
        }
        private object get_352_UctlDataGridComboBoxColumn_IsEnabled(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridComboBoxColumn)instance).IsEnabled;
        }
        private void set_352_UctlDataGridComboBoxColumn_IsEnabled(object instance, global::System.Object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridComboBoxColumn)instance).IsEnabled = (global::System.Boolean)Value;
        }
        private object get_353_DataGridComboBoxColumn_ItemsSource(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridComboBoxColumn)instance).ItemsSource;
        }
    }
}
