/*
 * Resets and restores the recorder UI's settings for the main page. Rotations from the unit's jog
 * dial are unsubscribed when a control loses focus, and an any-speed dialog is opened from the
 * division selector only in one state. PramInitModule puts every channel of each inserted module
 * back to default view, conversion and visibility values. Two versioned loaders read a monitor
 * settings profile back into view-model properties: the record type, the decimal notation and the
 * printer paper values, and in the 2.0 layout also the panel state and background colours. The
 * remaining public async methods only forward to the matching save or load routines.
 */
using MathNet.Numerics;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Omniace.Views;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using RA3100FileConverterWPF;
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Data.Xml.Dom;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.Storage.Pickers;
using Windows.Storage.Pickers.Provider;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Models.Constant;
using static Omniace.UserControls.UctlRestorSelectionDialog;
using UwpGBM;
using Windows.Foundation.Metadata;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace Omniace.ViewModels
{
	public partial class MainPageViewModel : ViewModelBase
	{
		public void Crsel1_LostFocus(object sender, RoutedEventArgs e)
		{
			// Detaches Jogdail_RotationChanged from the RA3100 jog dial event, so dial turns stop
			// reaching that handler once focus leaves.
			MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Jogdail_RotationChanged);
		}

		private async void DivSecSelect_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
		{

		}

		public void DivSecSelect_OKButtonClick()
		{
			// The dialog opens only when all four conditions hold: the monitor display state, the
			// printer record type, the list entry at index 13 and AnySpeedActive being set;
			// otherwise the OK press does nothing here.
			if (GUIDisplayState == GUIDisplayStateEnum.Monitor
			    && SelectedRecordType == RecordType.Printer
			    && DivSecSelectedIndex == 13
			    && MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive)
			{
				var dialog = new UctlSettingAnySpeed(this);
				dialog.OpenDialog();
			}
		}

		public async Task SystemUpdate()
		{
		}

		public async Task ParamInit(StorageFolder folderPath)
		{
			PramInitModule(MainControl.RA3100.Slot);
		}

		/// <summary>
		/// Loops over the first SlotNum entries, so slots must hold at least that many. The custom
		/// unit list is replaced first because the UpdateUnitList calls below read it.
		/// </summary>
		private void PramInitModule(Slot[] slots)
		{
			MainControl.RA3100.ConversionUnitsCustomList = new RA3100Structure().ConversionUnitsCustomList;
			for (var m = 0; m < SlotNum; m++)
			{
				// Only slots whose status is Inserted or NewInserted are reset; slots in any other
				// status keep their channel settings.
				if (slots[m].Status != Slot.SlotStatus.Uninserted &&
				    (slots[m].Status == Slot.SlotStatus.Inserted || slots[m].Status == Slot.SlotStatus.NewInserted))
				{
					for (var c = 0; c < slots[m].Module.Channels.Length; c++)
					{
						//Ch
						slots[m].Module.Channels[c].Name = string.Empty;
						// The view window starts out spanning the channel's full Max to Min range,
						// at a range of 1 and a centred position of 0.5.
						slots[m].Module.Channels[c].ViewMax = (decimal)slots[m].Module.Channels[c].Max;
						slots[m].Module.Channels[c].ViewMin = (decimal)slots[m].Module.Channels[c].Min;
						slots[m].Module.Channels[c].ViewRange = 1f;
						slots[m].Module.Channels[c].ViewPosition = 0.5f;
						// The colour index is the slot number, so every channel in slot 2 gets
						// colour index 2.
						slots[m].Module.Channels[c].ChannelColorIndex = m;
						slots[m].Module.Channels[c].SheetNo = -1;
						slots[m].Module.Channels[c].AssignedAreaName = GraphSetting.AreaName.G1;
						slots[m].Module.Channels[c].ChannelVisibility = false;
						slots[m].Module.Channels[c].PreventSwapViewMaxMin = true;
						slots[m].Module.Channels[c].WaveInversion = false;
						//conversion
						if (slots[m].Module.Channels[c].ConversionSetting != null)
						{
							// The two point pairs map 1 to 1 and -1 to -1, a slope of
							// (1-(-1))/(1-(-1)) = 1 with no shift, which matches the gain of 1 and
							// offset of 0 set here.
							slots[m].Module.Channels[c].ConversionSetting.ConversionType =
								Modules.ConversionSetting.ConversionTypeEnum.None;
							slots[m].Module.Channels[c].ConversionSetting.ConversionGain = 1f;
							slots[m].Module.Channels[c].ConversionSetting.ConversionOffset = 0f;
							slots[m].Module.Channels[c].ConversionSetting.BeforeValue1 = 1f;
							slots[m].Module.Channels[c].ConversionSetting.BeforeValue2 = -1.0f;
							slots[m].Module.Channels[c].ConversionSetting.ConversionValue1 = 1f;
							slots[m].Module.Channels[c].ConversionSetting.ConversionValue2 = -1.0f;
							slots[m].Module.Channels[c].ConversionSetting.ConversionUnitIndex = 0;
							// Order matters: the unit list must be refreshed before the unit text
							// is rebuilt, and the channel's scale, offset and text are recomputed
							// only after all the conversion fields are set.
							slots[m].Module.Channels[c].ConversionSetting.UpdateUnitList(MainControl.RA3100
								.ConversionUnitsCustomList);
							slots[m].Module.Channels[c].ConversionSetting.UpdateUnitText();
							slots[m].Module.Channels[c].UpdateConversionScaleOffset();
							slots[m].Module.Channels[c].UpdateUnitText();
						}

						if (slots[m].Module.Type == (int)Constant.ModuleType.RA30_105)
						{
							// The `as` cast gives null if a channel in a module of this type is
							// not a ModuleRA30_105Channel, and the next line would then throw.
							ModuleRA30_105Channel ch = slots[m].Module.Channels[c] as ModuleRA30_105Channel;
							ch.DispAmp = 0.50;
							ch.SettingUnit = ModuleRA30_105Channel.SettingUnitEnum._8bit;

							// All eight sub-channels go to area G1 and are shown, unlike the
							// generic channel flag above, which is set to hidden.
							ch.ChannelCh1AssignedAreaName = GraphSetting.AreaName.G1;
							ch.ChannelCh2AssignedAreaName = GraphSetting.AreaName.G1;
							ch.ChannelCh3AssignedAreaName = GraphSetting.AreaName.G1;
							ch.ChannelCh4AssignedAreaName = GraphSetting.AreaName.G1;
							ch.ChannelCh5AssignedAreaName = GraphSetting.AreaName.G1;
							ch.ChannelCh6AssignedAreaName = GraphSetting.AreaName.G1;
							ch.ChannelCh7AssignedAreaName = GraphSetting.AreaName.G1;
							ch.ChannelCh8AssignedAreaName = GraphSetting.AreaName.G1;

							ch.ChannelCh1Visibility = true;
							ch.ChannelCh2Visibility = true;
							ch.ChannelCh3Visibility = true;
							ch.ChannelCh4Visibility = true;
							ch.ChannelCh5Visibility = true;
							ch.ChannelCh6Visibility = true;
							ch.ChannelCh7Visibility = true;
							ch.ChannelCh8Visibility = true;
						}
					}
				}
			}
		}

		public async Task Recovery(StorageFolder folderPath)
		{
			// The recording settings kept in the folder (a record's or a restored setting file's).
			await LoadAllSettingDataParameterAsync(folderPath);
		}


		//共通
		public async Task LoadRAFile(StorageFolder folderPath, StorageFolder secondFolderPath)
		{
			// Forwards both folders, so any fallback to the second folder is decided by
			// SetSaveFileConstant.
			await SetSaveFileConstant(folderPath, secondFolderPath);
		}

		//モニタ設定
		public async Task SaveGUIMonitorFile()
		{
			// Saves to the SettingFolder property rather than to a folder passed in by the caller.
			await SaveGUISettingMonitorFile(SettingFolder);
		}

		public async Task LoadGUIMonitorFile(StorageFolder folderPath, StorageFolder secondFolderPath)
		{
			await LoadGUISettingMonitorFile(folderPath, secondFolderPath);
		}

		private void LoadGUIMonitorFile1_0(Profile file)
		{
			if (App.UIFMode.Mode == UIFMode.mode.Standalone)
			{
				// The record type is read only in standalone mode, defaulting to Printer; a stored
				// name that is not a RecordType member makes Enum.Parse throw.
				RecordType type =
					(RecordType)Enum.Parse(typeof(RecordType), file.GetProfileStringValue("Monitor", "RecordType", RecordType.Printer.ToString()));
				// A disabled choice falls back to another button without checking that it is
				// enabled. For example, a stored Memory with memory disabled and printer enabled
				// checks the printer button, and with both disabled it checks SSD.
				switch (type)
				{
					case RecordType.Printer:
						if (PrinterBtnIsEnabled)
							PrinterBtnChecked = true;
						else
							SsdBtnChecked = true;
						break;
					case RecordType.SSD:
						if (SsdBtnIsEnabled)
							SsdBtnChecked = true;
						else
							PrinterBtnChecked = true;
						break;
					case RecordType.Memory:
						if (MemoryBtnIsEnabled)
							MemoryBtnChecked = true;
						else if (PrinterBtnIsEnabled)
							PrinterBtnChecked = true;
						else
							SsdBtnChecked = true;
						break;
				}
			}

			//小数点表記モードの取得
			DecimalPointNotation = (DecimalPointNotationEnum)Enum.Parse(typeof(DecimalPointNotationEnum),
				file.GetProfileStringValue("Environment", "DecimalPoint", DecimalPointNotationEnum.Dot.ToString()));
			// Any notation other than Comma, including the default Dot, selects DotFormat.
			switch (DecimalPointNotation)
			{
				case DecimalPointNotationEnum.Comma:
					NumberFormat = CommaFormat;
					break;

				default:
					NumberFormat = DotFormat;
					break;
			}

			// The XML key IsOutputRecordingInfoXML drives IsOutputBinaryDataHeaderFile and is
			// false when missing.
			IsOutputBinaryDataHeaderFile = file.GetProfileBoolValue("Environment", "IsOutputRecordingInfoXML", false);

			// Missing keys give 0 used paper, a paper size of 30000 and a feed length of 30.
			prePaperRemaining = file.GetProfileLongValue("Printer", "UsedPaperLength", 0L);
			PaperSize = file.GetProfileLongValue("Printer", "PaperSize", 30000L);

			FeedLengthMonitor = file.GetProfileIntValue("Printer", "FeedLength", 30);
		}

		/// <summary>
		/// Compared with the 1.0 loader, this layout adds the sub-menu, scale panel and background
		/// colours, but reads neither the recording info flag nor the feed length.
		/// </summary>
		private void LoadGUIMonitorFile2_0(Profile file)
		{
			if (App.UIFMode.Mode == UIFMode.mode.Standalone)
			{
				RecordType type =
					(RecordType)Enum.Parse(typeof(RecordType), file.GetProfileStringValue("Monitor", "RecordType", RecordType.Printer.ToString()));
				switch (type)
				{
					case RecordType.Printer:
						if (PrinterBtnIsEnabled)
							PrinterBtnChecked = true;
						else
							SsdBtnChecked = true;
						break;
					case RecordType.SSD:
						if (SsdBtnIsEnabled)
							SsdBtnChecked = true;
						else
							PrinterBtnChecked = true;
						break;
					case RecordType.Memory:
						if (MemoryBtnIsEnabled)
							MemoryBtnChecked = true;
						else if (PrinterBtnIsEnabled)
							PrinterBtnChecked = true;
						else
							SsdBtnChecked = true;
						break;
				}
			}

			ChBtnChecked = file.GetProfileBoolValue("Monitor", "SubMenuOpen", false);
			string tag = file.GetProfileStringValue("Monitor", "SubMenuTag", "Channel");
			// An unknown tag leaves the current tab unchanged.
			switch (tag)
			{
				case "Channel":
					ChTabChengeCh(); break;
				case "Digital":
					ChTabChengeDegital(); break;
				case "Trigger":
					ChTabChengeTrg(); break;
				case "Tools":
					ChTabChengeTools(); break;
				default:
					break;
			}

			ScaleBtnChecked = file.GetProfileBoolValue("Monitor", "GraphScaleOpen", false);

			// Missing colour keys give a record background of (117, 0, 0) and a replay background
			// of (0, 64, 0).
			BackgroundColor_Red_Record = file.GetProfileIntValue("Monitor", "RecordBackgroundColorRed", 117);
			BackgroundColor_Green_Record = file.GetProfileIntValue("Monitor", "RecordBackgroundColorGreen", 0);
			BackgroundColor_Blue_Record = file.GetProfileIntValue("Monitor", "RecordBackgroundColorBlue", 0);


			BackgroundColor_Red_Replay = file.GetProfileIntValue("Monitor", "ReplayBackgroundColorRed", 0);
			BackgroundColor_Green_Replay = file.GetProfileIntValue("Monitor", "ReplayBackgroundColorGreen", 64);
			BackgroundColor_Blue_Replay = file.GetProfileIntValue("Monitor", "ReplayBackgroundColorBlue", 0);

			//小数点表記モードの取得
			DecimalPointNotation = (DecimalPointNotationEnum)Enum.Parse(typeof(DecimalPointNotationEnum),
				file.GetProfileStringValue("Environment", "DecimalPoint", DecimalPointNotationEnum.Dot.ToString()));
			switch (DecimalPointNotation)
			{
				case DecimalPointNotationEnum.Comma:
					NumberFormat = CommaFormat;
					break;

				default:
					NumberFormat = DotFormat;
					break;
			}

			prePaperRemaining = file.GetProfileLongValue("Printer", "UsedPaperLength", 0L);
			PaperSize = file.GetProfileLongValue("Printer", "PaperSize", 30000L);
		}

		//共通
		public async Task SaveGUIUnitOterFile(StorageFolder folderPath)
		{
			// Forwards the folder to SaveGUISettingOtherFile.
			await SaveGUISettingOtherFile(folderPath);
		}

		public async Task LoadGUIUnitOtherFile(StorageFolder folderPath, StorageFolder secondFolderPath)
		{
			await LoadGUISettingOtherFile(folderPath, secondFolderPath);
		}

		//コメント、セッティング
		public async Task SaveGUISettingCommentFile()
		{
			// Takes no folder, so the target location is chosen inside SaveSettingComment.
			await SaveSettingComment();
		}

		public async Task LoadGUISettingCommentFile(StorageFolder folderPath, StorageFolder secondFolderPath)
		{
			await LoadSettingComment(folderPath, secondFolderPath);
		}

	}
}
