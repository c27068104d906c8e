[assembly:global::System.Reflection.AssemblyMetadataAttribute("Windows.UI.Xaml.Resources.TargetPlatform", "UAP")]
[assembly:global::System.Reflection.AssemblyMetadataAttribute("Windows.UI.Xaml.Resources.TargetPlatformVersion", "10.0.17763.0")]
[assembly:global::System.Reflection.AssemblyMetadataAttribute("Windows.UI.Xaml.Resources.TargetPlatformMinVersion", "10.0.17134.0")]

#pragma warning disable 436
namespace Omniace.RA3100_XamlTypeInfo
{
    using global::System;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 10.0.17.0")]
    partial class XamlTypeInfoProvider
	{
        private void set_161_UctlDataGridTextBlockColumn_TextAlignment(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).TextAlignment = (global::Windows.UI.Xaml.TextAlignment)Value;
        }
        private object get_162_UctlDataGridTextBlockColumn_TextWrapping(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).TextWrapping;
        }
        private void set_162_UctlDataGridTextBlockColumn_TextWrapping(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).TextWrapping = (global::Windows.UI.Xaml.TextWrapping)Value;
        }
        private object get_163_UctlDataGridTextBlockColumn_IsEnabled(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).IsEnabled;
        }
        private void set_163_UctlDataGridTextBlockColumn_IsEnabled(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).IsEnabled = (bool)Value;
        }
        private object get_164_UctlDataGridTextBlockColumn_RowSpan(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).RowSpan;
        }
        private void set_164_UctlDataGridTextBlockColumn_RowSpan(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).RowSpan = (string)Value;
        }
        private object get_165_UctlDataGridTextBlockColumn_RowSpanArray(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).RowSpanArray;
        }
        private object get_166_UctlDataGridTextBlockColumn_ViewboxEnable(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).ViewboxEnable;
        }
        private void set_166_UctlDataGridTextBlockColumn_ViewboxEnable(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).ViewboxEnable = (bool)Value;
        }
        private object get_167_UctlDataGridTextBlockColumn_Background(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).Background;
        }
        private void set_167_UctlDataGridTextBlockColumn_Background(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).Background = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_168_UctlDataGridTextBlockColumn_HeaderColumnSpan(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).HeaderColumnSpan;
        }
        private void set_168_UctlDataGridTextBlockColumn_HeaderColumnSpan(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).HeaderColumnSpan = (int)Value;
        }
        private object get_169_UctlDataGridTextBlockColumn_ColumnIndex(object instance)
        {
            return ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).ColumnIndex;
        }
        private void set_169_UctlDataGridTextBlockColumn_ColumnIndex(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlDataGridTextBlockColumn)instance).ColumnIndex = (int)Value;
        }
        private object get_170_DataGridTextColumn_FontFamily(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontFamily;
        }
        private void set_170_DataGridTextColumn_FontFamily(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontFamily = (global::Windows.UI.Xaml.Media.FontFamily)Value;
        }
        private object get_171_DataGridTextColumn_FontSize(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontSize;
        }
        private void set_171_DataGridTextColumn_FontSize(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontSize = (double)Value;
        }
        private object get_172_DataGridTextColumn_FontStyle(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontStyle;
        }
        private void set_172_DataGridTextColumn_FontStyle(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontStyle = (global::Windows.UI.Text.FontStyle)Value;
        }
        private object get_173_DataGridTextColumn_FontWeight(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontWeight;
        }
        private void set_173_DataGridTextColumn_FontWeight(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).FontWeight = (global::Windows.UI.Text.FontWeight)Value;
        }
        private object get_174_DataGridTextColumn_Foreground(object instance)
        {
            return ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).Foreground;
        }
        private void set_174_DataGridTextColumn_Foreground(object instance, object Value)
        {
            ((global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn)instance).Foreground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_175_UctlConfigList_ConfigInfos(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).ConfigInfos;
        }
        private void set_175_UctlConfigList_ConfigInfos(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).ConfigInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.ConfigInfo>)Value;
        }
        private object get_176_ConfigInfo_Path(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Path;
        }
        private void set_176_ConfigInfo_Path(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).Path = (string)Value;
        }
        private object get_177_ConfigInfo_FolderName(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).FolderName;
        }
        private void set_177_ConfigInfo_FolderName(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).FolderName = (string)Value;
        }
        private object get_178_ConfigInfo_File(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).File;
        }
        private object get_179_ConfigInfo_FileName(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).FileName;
        }
        private object get_180_ConfigInfo_Checked(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Checked;
        }
        private void set_180_ConfigInfo_Checked(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).Checked = (bool)Value;
        }
        private object get_181_ConfigInfo_FTP(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).FTP;
        }
        private void set_181_ConfigInfo_FTP(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).FTP = (bool)Value;
        }
        private object get_182_ConfigInfo_FTPFileName(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).FTPFileName;
        }
        private void set_182_ConfigInfo_FTPFileName(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).FTPFileName = (string)Value;
        }
        private object get_183_ConfigInfo_Name(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Name;
        }
        private object get_184_ConfigInfo_Created(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Created;
        }
        private void set_184_ConfigInfo_Created(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).Created = (string)Value;
        }
        private object get_185_ConfigInfo_IsReadedDetailedInfo(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).IsReadedDetailedInfo;
        }
        private void set_185_ConfigInfo_IsReadedDetailedInfo(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).IsReadedDetailedInfo = (bool)Value;
        }
        private object get_186_ConfigInfo_ComputerName(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).ComputerName;
        }
        private void set_186_ConfigInfo_ComputerName(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).ComputerName = (string)Value;
        }
        private object get_187_ConfigInfo_Major(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Major;
        }
        private void set_187_ConfigInfo_Major(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).Major = (int)Value;
        }
        private object get_188_ConfigInfo_Minor(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Minor;
        }
        private void set_188_ConfigInfo_Minor(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).Minor = (int)Value;
        }
        private object get_189_ConfigInfo_Revision(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Revision;
        }
        private void set_189_ConfigInfo_Revision(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).Revision = (int)Value;
        }
        private object get_190_ConfigInfo_Beta(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Beta;
        }
        private void set_190_ConfigInfo_Beta(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).Beta = (string)Value;
        }
        private object get_191_ConfigInfo_Version(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).Version;
        }
        private object get_192_ConfigInfo_FileSize(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).FileSize;
        }
        private void set_192_ConfigInfo_FileSize(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).FileSize = (ulong)Value;
        }
        private object get_193_ConfigInfo_ControlMode(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).ControlMode;
        }
        private void set_193_ConfigInfo_ControlMode(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).ControlMode = (global::Omniace.Models.RA3100RecordParameter.ControlModeEnum)Value;
        }
        private object get_194_ConfigInfo_RecordMode(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).RecordMode;
        }
        private void set_194_ConfigInfo_RecordMode(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).RecordMode = (global::Omniace.Models.RA3100RecordParameter.PresetEnum)Value;
        }
        private object get_195_ConfigInfo_CustomFunctionStartTrig(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionStartTrig;
        }
        private void set_195_ConfigInfo_CustomFunctionStartTrig(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionStartTrig = (bool)Value;
        }
        private object get_196_ConfigInfo_CustomFunctionStopTrig(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionStopTrig;
        }
        private void set_196_ConfigInfo_CustomFunctionStopTrig(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionStopTrig = (bool)Value;
        }
        private object get_197_ConfigInfo_CustomFunctionRepeatRecord(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionRepeatRecord;
        }
        private void set_197_ConfigInfo_CustomFunctionRepeatRecord(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionRepeatRecord = (bool)Value;
        }
        private object get_198_ConfigInfo_CustomFunctionIntervalTime(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionIntervalTime;
        }
        private void set_198_ConfigInfo_CustomFunctionIntervalTime(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionIntervalTime = (bool)Value;
        }
        private object get_199_ConfigInfo_CustomFunctionStartTime(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionStartTime;
        }
        private void set_199_ConfigInfo_CustomFunctionStartTime(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionStartTime = (bool)Value;
        }
        private object get_200_ConfigInfo_CustomFunctionWindowRecord(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionWindowRecord;
        }
        private void set_200_ConfigInfo_CustomFunctionWindowRecord(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).CustomFunctionWindowRecord = (bool)Value;
        }
        private object get_201_ConfigInfo_PrinterActive(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).PrinterActive;
        }
        private void set_201_ConfigInfo_PrinterActive(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).PrinterActive = (int)Value;
        }
        private object get_202_ConfigInfo_SSDActive(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).SSDActive;
        }
        private void set_202_ConfigInfo_SSDActive(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).SSDActive = (int)Value;
        }
        private object get_203_ConfigInfo_MemoryActive(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).MemoryActive;
        }
        private void set_203_ConfigInfo_MemoryActive(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).MemoryActive = (int)Value;
        }
        private object get_204_ConfigInfo_PrinterSamplingTime(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).PrinterSamplingTime;
        }
        private void set_204_ConfigInfo_PrinterSamplingTime(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).PrinterSamplingTime = (global::Omniace.Models.SamplingTime.SamplingTimeSelect)Value;
        }
        private object get_205_ConfigInfo_SSDSamplingTime(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).SSDSamplingTime;
        }
        private void set_205_ConfigInfo_SSDSamplingTime(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).SSDSamplingTime = (global::Omniace.Models.SamplingTime.SamplingTimeSelect)Value;
        }
        private object get_206_ConfigInfo_MemorySamplingTime(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).MemorySamplingTime;
        }
        private void set_206_ConfigInfo_MemorySamplingTime(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).MemorySamplingTime = (global::Omniace.Models.SamplingTime.SamplingTimeSelect)Value;
        }
        private object get_207_ConfigInfo_PrinterDataType(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).PrinterDataType;
        }
        private object get_208_ConfigInfo_SSDDataType(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).SSDDataType;
        }
        private void set_208_ConfigInfo_SSDDataType(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).SSDDataType = (global::Omniace.Models.RA3100RecordParameter.SampleDataType)Value;
        }
        private object get_209_ConfigInfo_MemoryDataType(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).MemoryDataType;
        }
        private object get_210_ConfigInfo_IPAddressDHCP(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).IPAddressDHCP;
        }
        private void set_210_ConfigInfo_IPAddressDHCP(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).IPAddressDHCP = (int)Value;
        }
        private object get_211_ConfigInfo_IPAddress(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).IPAddress;
        }
        private void set_211_ConfigInfo_IPAddress(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).IPAddress = (global::System.Net.IPAddress)Value;
        }
        private object get_212_ConfigInfo_WebServerActive(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).WebServerActive;
        }
        private void set_212_ConfigInfo_WebServerActive(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).WebServerActive = (bool)Value;
        }
        private object get_213_ConfigInfo_FTPServerActive(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).FTPServerActive;
        }
        private void set_213_ConfigInfo_FTPServerActive(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).FTPServerActive = (bool)Value;
        }
        private object get_214_ConfigInfo_DataTransferActive(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).DataTransferActive;
        }
        private void set_214_ConfigInfo_DataTransferActive(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).DataTransferActive = (bool)Value;
        }
        private object get_215_ConfigInfo_AutoDelete(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).AutoDelete;
        }
        private void set_215_ConfigInfo_AutoDelete(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).AutoDelete = (bool)Value;
        }
        private object get_216_ConfigInfo_SlotModuleName(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).SlotModuleName;
        }
        private void set_216_ConfigInfo_SlotModuleName(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).SlotModuleName = (string[])Value;
        }
        private object get_217_ConfigInfo_SlotModuleVersion(object instance)
        {
            return ((global::Omniace.Models.ConfigInfo)instance).SlotModuleVersion;
        }
        private void set_217_ConfigInfo_SlotModuleVersion(object instance, object Value)
        {
            ((global::Omniace.Models.ConfigInfo)instance).SlotModuleVersion = (string[])Value;
        }
        private object get_218_UctlConfigList_MediaConfigInfos(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MediaConfigInfos;
        }
        private void set_218_UctlConfigList_MediaConfigInfos(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MediaConfigInfos = (global::System.Collections.ObjectModel.ObservableCollection<global::Omniace.Models.ConfigInfo>)Value;
        }
        private object get_219_UctlConfigList_SelectionMode(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).SelectionMode;
        }
        private void set_219_UctlConfigList_SelectionMode(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).SelectionMode = (global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridSelectionMode)Value;
        }
        private object get_220_UctlConfigList_SelectedItem(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).SelectedItem;
        }
        private void set_220_UctlConfigList_SelectedItem(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).SelectedItem = Value;
        }
        private object get_221_UctlConfigList_ListWidth(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).ListWidth;
        }
        private void set_221_UctlConfigList_ListWidth(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).ListWidth = (int)Value;
        }
        private object get_222_UctlConfigList_ScrollMaxHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).ScrollMaxHeight;
        }
        private void set_222_UctlConfigList_ScrollMaxHeight(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).ScrollMaxHeight = (double)Value;
        }
        private object get_223_UctlConfigList_ScrollHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).ScrollHeight;
        }
        private void set_223_UctlConfigList_ScrollHeight(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).ScrollHeight = (double)Value;
        }
        private object get_224_UctlConfigList_MaskHeight(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MaskHeight;
        }
        private void set_224_UctlConfigList_MaskHeight(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MaskHeight = (double)Value;
        }
        private object get_225_UctlConfigList_MaskWidth(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MaskWidth;
        }
        private void set_225_UctlConfigList_MaskWidth(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MaskWidth = (double)Value;
        }
        private object get_226_UctlConfigList_MaskVisibility(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MaskVisibility;
        }
        private void set_226_UctlConfigList_MaskVisibility(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MaskVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_227_UctlConfigList_FileName(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).FileName;
        }
        private void set_227_UctlConfigList_FileName(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).FileName = (string)Value;
        }
        private object get_228_UctlConfigList_Created(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Created;
        }
        private void set_228_UctlConfigList_Created(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Created = (string)Value;
        }
        private object get_229_UctlConfigList_ComputerName(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).ComputerName;
        }
        private void set_229_UctlConfigList_ComputerName(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).ComputerName = (string)Value;
        }
        private object get_230_UctlConfigList_Version(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Version;
        }
        private void set_230_UctlConfigList_Version(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Version = (string)Value;
        }
        private object get_231_UctlConfigList_FileSize(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).FileSize;
        }
        private void set_231_UctlConfigList_FileSize(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).FileSize = (string)Value;
        }
        private object get_232_UctlConfigList_ControlMode(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).ControlMode;
        }
        private void set_232_UctlConfigList_ControlMode(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).ControlMode = (string)Value;
        }
        private object get_233_UctlConfigList_RecordMode(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).RecordMode;
        }
        private void set_233_UctlConfigList_RecordMode(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).RecordMode = (string)Value;
        }
        private object get_234_UctlConfigList_PrinterActive(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).PrinterActive;
        }
        private void set_234_UctlConfigList_PrinterActive(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).PrinterActive = (string)Value;
        }
        private object get_235_UctlConfigList_SSDActive(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).SSDActive;
        }
        private void set_235_UctlConfigList_SSDActive(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).SSDActive = (string)Value;
        }
        private object get_236_UctlConfigList_MemoryActive(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MemoryActive;
        }
        private void set_236_UctlConfigList_MemoryActive(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MemoryActive = (string)Value;
        }
        private object get_237_UctlConfigList_PrinterSamplingTime(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).PrinterSamplingTime;
        }
        private void set_237_UctlConfigList_PrinterSamplingTime(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).PrinterSamplingTime = (string)Value;
        }
        private object get_238_UctlConfigList_PrinterDataType(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).PrinterDataType;
        }
        private void set_238_UctlConfigList_PrinterDataType(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).PrinterDataType = (string)Value;
        }
        private object get_239_UctlConfigList_PrinterRealTime(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).PrinterRealTime;
        }
        private void set_239_UctlConfigList_PrinterRealTime(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).PrinterRealTime = (string)Value;
        }
        private object get_240_UctlConfigList_SSDSamplingTime(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).SSDSamplingTime;
        }
        private void set_240_UctlConfigList_SSDSamplingTime(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).SSDSamplingTime = (string)Value;
        }
        private object get_241_UctlConfigList_SSDDataType(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).SSDDataType;
        }
        private void set_241_UctlConfigList_SSDDataType(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).SSDDataType = (string)Value;
        }
        private object get_242_UctlConfigList_MemorySamplingTime(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MemorySamplingTime;
        }
        private void set_242_UctlConfigList_MemorySamplingTime(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MemorySamplingTime = (string)Value;
        }
        private object get_243_UctlConfigList_MemoryDataType(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).MemoryDataType;
        }
        private void set_243_UctlConfigList_MemoryDataType(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).MemoryDataType = (string)Value;
        }
        private object get_244_UctlConfigList_IPAddress(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).IPAddress;
        }
        private void set_244_UctlConfigList_IPAddress(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).IPAddress = (string)Value;
        }
        private object get_245_UctlConfigList_WebServerActive(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).WebServerActive;
        }
        private void set_245_UctlConfigList_WebServerActive(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).WebServerActive = (string)Value;
        }
        private object get_246_UctlConfigList_FTPServerActive(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).FTPServerActive;
        }
        private void set_246_UctlConfigList_FTPServerActive(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).FTPServerActive = (string)Value;
        }
        private object get_247_UctlConfigList_DataTransferActive(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).DataTransferActive;
        }
        private void set_247_UctlConfigList_DataTransferActive(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).DataTransferActive = (string)Value;
        }
        private object get_248_UctlConfigList_AutoDelete(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).AutoDelete;
        }
        private void set_248_UctlConfigList_AutoDelete(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).AutoDelete = (string)Value;
        }
        private object get_249_UctlConfigList_Slot1Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot1Module;
        }
        private void set_249_UctlConfigList_Slot1Module(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot1Module = (string)Value;
        }
        private object get_250_UctlConfigList_Slot2Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot2Module;
        }
        private void set_250_UctlConfigList_Slot2Module(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot2Module = (string)Value;
        }
        private object get_251_UctlConfigList_Slot3Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot3Module;
        }
        private void set_251_UctlConfigList_Slot3Module(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot3Module = (string)Value;
        }
        private object get_252_UctlConfigList_Slot4Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot4Module;
        }
        private void set_252_UctlConfigList_Slot4Module(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot4Module = (string)Value;
        }
        private object get_253_UctlConfigList_Slot5Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot5Module;
        }
        private void set_253_UctlConfigList_Slot5Module(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot5Module = (string)Value;
        }
        private object get_254_UctlConfigList_Slot6Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot6Module;
        }
        private void set_254_UctlConfigList_Slot6Module(object instance, object Value)
        {
            ((global::Omniace.UserControls.UctlConfigList)instance).Slot6Module = (string)Value;
        }
        private object get_255_UctlConfigList_Slot7Module(object instance)
        {
            return ((global::Omniace.UserControls.UctlConfigList)instance).Slot7Module;
        }
    }
}

#pragma warning restore 436
