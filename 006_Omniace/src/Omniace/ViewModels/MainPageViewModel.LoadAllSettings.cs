using System;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Unity;
using Microsoft.Toolkit.Uwp.UI.Controls;
using MathNet.Numerics.IntegralTransforms;
using Windows.Devices.Enumeration;
using Windows.Devices.Portable;
using Windows.Globalization;
using Windows.Graphics.Imaging;
using Windows.Media.Capture;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Notifications;
using Windows.UI.StartScreen;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;

#pragma warning disable CS4014
#pragma warning disable CS1998 // 這個非同步方法缺少 'await' 運算子，將會同步執行
#pragma warning disable IDE0060 // 移除未使用的參數
#pragma warning disable IDE0019 // 使用模式比對

namespace Omniace.ViewModels
{
	public partial class MainPageViewModel : ViewModelBase
	{
		private async Task LoadAllSettingDataAsync(StorageFolder folderPath)
		{
			await LoadGUIMonitorFile(folderPath, ParameterFolder);

#if Monitor15slot
#else
			PramInitModule(MainControl.RA3100.Slot);
#endif
			await LoadGUISettingKiroku(folderPath, ParameterFolder, 1);
			await LoadGUISettingPrintFile(folderPath, 1, ParameterFolder);
			_ = await LoadGUISettingPrintHeaderFile(folderPath, @"GUISettingPrintHeader.txt", 1, ParameterFolder);
			_ = await LoadGUISettingPrintAnnotationFile(folderPath, @"GUISettingPrintAnnotation.txt", 1, ParameterFolder);
			_ = await LoadGUISettingPrintFooterFile(folderPath, @"GUISettingPrintFooter.txt", 1, ParameterFolder);
			await LoadGUISettingDisplayFile(folderPath, 1, ParameterFolder);
			await XyBase.LoadSettingFile(folderPath, 1, ParameterFolder);
			await FFT.InitializeFFTSetting(folderPath, ParameterFolder, 1);
			await GraphSetting_Monitor.LoadSettingFile(folderPath, ParameterFolder);
			await ScaleSetting_Monitor.LoadSettingFile(folderPath, ParameterFolder);
			await MainControl.RA3100.RA3100Server.LoadSettingFile(folderPath, ParameterFolder);

			MainControl.RA3100.MakeChannelGraphSetting(GraphSetting_Monitor);

			await LoadGUISettingOther(folderPath, 1, ParameterFolder);
			await LoadGUISettingCommunicationFile(folderPath, ParameterFolder);
			await LoadGUIUnitOtherFile(folderPath, ParameterFolder);
			await DigitalView_Monitor.LoadSettingFile(folderPath, ParameterFolder);
		}

		private async Task LoadAllSettingDataParameterAsync(StorageFolder folderPath)
		{
			await Models.RecordData.MakeSlotsGUIAsync(folderPath, MainControl.RA3100.Slot, 1, MainControl.RA3100.ConversionUnitsCustomList);
			await LoadGUISettingKiroku(folderPath, ParameterFolder, 1);
			await LoadGUISettingPrintFile(folderPath, 1, ParameterFolder);
			_ = await LoadGUISettingPrintHeaderFile(folderPath, @"GUISettingPrintHeader.txt", 1, ParameterFolder);
			_ = await LoadGUISettingPrintAnnotationFile(folderPath, @"GUISettingPrintAnnotation.txt", 1, ParameterFolder);
			_ = await LoadGUISettingPrintFooterFile(folderPath, @"GUISettingPrintFooter.txt", 1, ParameterFolder);
			await XyBase.LoadSettingFile(folderPath, 1, ParameterFolder);
			await FFT.InitializeFFTSetting(folderPath, ParameterFolder, 1);
			await GraphSetting_Monitor.LoadSettingFile(folderPath, ParameterFolder);
			await ScaleSetting_Monitor.LoadSettingFile(folderPath, ParameterFolder);
			MainControl.RA3100.MakeChannelGraphSetting(GraphSetting_Monitor);
			await LoadGUISettingOther(folderPath, 1, ParameterFolder);
      MainControl.ComRACentral.InitializeModulesParameter();
      UpdatePrintHeaderEnableForGBM(MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive > 0
        , MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive
        , MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG);
			await DigitalView_Monitor.LoadSettingFile(folderPath, ParameterFolder);
		}

		public async Task Recovery(StorageFolder folderPath, UctlRestorSelectionDialog.RestorItemsEnum restorItems)
		{
			if (restorItems.HasFlag(UctlRestorSelectionDialog.RestorItemsEnum.Recording))
				await Recovery(folderPath);

			if (restorItems.HasFlag(UctlRestorSelectionDialog.RestorItemsEnum.Connection))
				await MainControl.RA3100.RA3100Server.LoadSettingFile(folderPath, ParameterFolder);

			if (restorItems.HasFlag(UctlRestorSelectionDialog.RestorItemsEnum.DataTransfer))
				await LoadGUISettingCommunicationFile(folderPath, ParameterFolder);

			if (restorItems.HasFlag(UctlRestorSelectionDialog.RestorItemsEnum.View))
				await LoadGUISettingDisplayFile(folderPath, 1, ParameterFolder);

			if (restorItems.HasFlag(UctlRestorSelectionDialog.RestorItemsEnum.Other))
				await LoadGUIUnitOtherFile(folderPath, ParameterFolder);

			if (restorItems.HasFlag(UctlRestorSelectionDialog.RestorItemsEnum.TimeZoom))
				TimeZoneInfo.ClearCachedData();//登錄檔的timezone時間資料新版，舊的需要用這個方法刷資料
		}
	}
}
