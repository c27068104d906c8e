/*
 * Drives a cursor-value panel from the main page view model. Initialize stores the main view model
 * and a host Grid, sets the column widths, sizes the ChannelHeight and cursor text lists, and then
 * subscribes to the main view model's PropertyChanged. When a recorded-data folder is selected,
 * Update removes the channel row controls from the grid, creates new ones through MakeGridControl
 * and recomputes the row heights. While SaiseiBtnChecked is true, the cursor X texts are split
 * into fixed slots of the A, B and AB lists, which are changed in place and then announced by
 * name.
 */
using Omniace.UserControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Windows.UI.Core;
using Windows.UI.Text.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Mvvm;
using Omniace.Models;

namespace Omniace.ViewModels
{
	public class UctlCursorValuePanelViewModel : ViewModelBase

	{
		#region member
		private MainPageViewModel MainViewModel;
		private CoreDispatcher Dispatcher;
		private Grid PanelGrid;
		/// <summary>
		/// A 16-pixel height shows a channel row and a 0 height hides it; ChannelHeight holds only
		/// these two values.
		/// </summary>
		private readonly GridLength ROW_HEIGHT_Active = new(16);
		private readonly GridLength ROW_HEIGHT_Inactive = new(0);
		/// <summary>
		/// The A, B and AB value columns switch between 140 and 0 width according to the main view
		/// model's toggle flags.
		/// </summary>
		private readonly GridLength VISIBLE_WIDTH = new(140);
		private readonly GridLength COLLAPSED_WIDTH = new(0);

		#endregion

		#region property

		/// <summary>
		/// The index is Slot * 4 + Channel, and the grid row is that index + 4. The 36 entries from
		/// Initialize cover nine slots of four channels each.
		/// </summary>
		private ObservableCollection<GridLength> _ChannelHeight = new();
		public ObservableCollection<GridLength> ChannelHeight
		{
			get => _ChannelHeight;
			set => SetProperty(ref _ChannelHeight, value);
		}

		/// <summary>
		/// Initialize gives each of the three cursor lists 14 entries. Indices 0–7 come from
		/// UpdateCursorXText1 and 8–13 from UpdateCursorXText2.
		/// </summary>
		private List<string> _CursorAXText = new();
		public List<string> CursorAXText
		{
			get => _CursorAXText;
			set => SetProperty(ref _CursorAXText, value);
		}

		private List<string> _CursorBXText = new();
		public List<string> CursorBXText
		{
			get => _CursorBXText;
			set => SetProperty(ref _CursorBXText, value);
		}

		private List<string> _CursorABXText = new();
		public List<string> CursorABXText
		{
			get => _CursorABXText;
			set => SetProperty(ref _CursorABXText, value);
		}
		private GridLength _AWidth;
		public GridLength AWidth
		{
			get => _AWidth;
			set => SetProperty(ref _AWidth, value);
		}

		private GridLength _BWidth;
		public GridLength BWidth
		{
			get => _BWidth;
			set => SetProperty(ref _BWidth, value);
		}

		private GridLength _ABWidth;
		public GridLength ABWidth
		{
			get => _ABWidth;
			set => SetProperty(ref _ABWidth, value);
		}


		/// <summary>
		/// Stays 500 until Initialize replaces it with the chart width minus the right-side space
		/// minus 1.
		/// </summary>
		private double _MaxWidth = 500;
		public double MaxWidth
		{
			get => _MaxWidth;
			set => SetProperty(ref _MaxWidth, value);
		}
		#endregion

		#region event
		/// <summary>
		/// Matches the main view model's property names as literal strings, so a renamed property
		/// falls through to default and is ignored.
		/// </summary>
		private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "RecDataSelectedFolderName":
					Update();
					break;

				case "YtCursorA_XText1":
					// While SaiseiBtnChecked is false, the cursor lists keep their previous
					// contents.
					if (MainViewModel.SaiseiBtnChecked)
					{
						UpdateCursorXText1(CursorAXText, MainViewModel.YtCursorA_XText1, YTCursorManager.CursorMoveMode.A);
						// The list is changed in place, so its SetProperty setter never runs; this
						// explicit raise is what makes bindings read the new texts.
						RaisePropertyChanged("CursorAXText");
					}
					break;

				case "YtCursorA_XText2":
					if (MainViewModel.SaiseiBtnChecked)
					{
						UpdateCursorXText2(CursorAXText, MainViewModel.YtCursorA_XText2, YTCursorManager.CursorMoveMode.A);
						RaisePropertyChanged("CursorAXText");
					}
					break;

				case "YtCursorB_XText1":
					if (MainViewModel.SaiseiBtnChecked)
					{
						UpdateCursorXText1(CursorBXText, MainViewModel.YtCursorB_XText1, YTCursorManager.CursorMoveMode.B);
						RaisePropertyChanged("CursorBXText");
					}
					break;

				case "YtCursorB_XText2":
					if (MainViewModel.SaiseiBtnChecked)
					{
						UpdateCursorXText2(CursorBXText, MainViewModel.YtCursorB_XText2, YTCursorManager.CursorMoveMode.B);
						RaisePropertyChanged("CursorBXText");
					}
					break;

				case "YtCursorAB_XText1":
					if (MainViewModel.SaiseiBtnChecked)
					{
						UpdateCursorXText1(CursorABXText, MainViewModel.YtCursorAB_XText1, YTCursorManager.CursorMoveMode.AB);
						RaisePropertyChanged("CursorABXText");
					}
					break;

				case "YtCursorAB_XText2":
					if (MainViewModel.SaiseiBtnChecked)
					{
						UpdateCursorXText2(CursorABXText, MainViewModel.YtCursorAB_XText2, YTCursorManager.CursorMoveMode.AB);
						RaisePropertyChanged("CursorABXText");
					}
					break;
				case "CursorValueABtnChecked":
					AWidth = MainViewModel.CursorValueABtnChecked ? VISIBLE_WIDTH : COLLAPSED_WIDTH;
					break;
				case "CursorValueBBtnChecked":
					BWidth = MainViewModel.CursorValueBBtnChecked ? VISIBLE_WIDTH : COLLAPSED_WIDTH;
					break;
				case "CursorValueABBtnChecked":
					ABWidth = MainViewModel.CursorValueABBtnChecked ? VISIBLE_WIDTH : COLLAPSED_WIDTH;
					break;
				case "YTRightSideSpace":
					// For example, a chart width of 1000 and a right-side space of 100 give a
					// MaxWidth of 899.
					MaxWidth = Constant.YTChartWidth - MainViewModel.YTRightSideSpace - 1;
					break;
				default:
					break;
			}
		}
		#endregion

		#region method
		/// <summary>
		/// Must run before the handler can fire. The lists are appended to, not cleared, so the
		/// indices the other methods use depend on them being filled here.
		/// </summary>
		public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer, Grid grid)

		{
			MainViewModel = mainViewModel;
			Dispatcher = dispatcer;
			PanelGrid = grid;

			// Events only report changes, so the current toggle and spacing states are copied once
			// here.
			AWidth = MainViewModel.CursorValueABtnChecked ? VISIBLE_WIDTH : COLLAPSED_WIDTH;
			BWidth = MainViewModel.CursorValueBBtnChecked ? VISIBLE_WIDTH : COLLAPSED_WIDTH;
			ABWidth = MainViewModel.CursorValueABBtnChecked ? VISIBLE_WIDTH : COLLAPSED_WIDTH;
			MaxWidth = Constant.YTChartWidth - MainViewModel.YTRightSideSpace - 1;

			// All channel rows start hidden until Update sets heights from the module data.
			for (int i = 0; i < 36; i++)
				ChannelHeight.Add(ROW_HEIGHT_Inactive);

			// The indexed writes in UpdateCursorXText1 and UpdateCursorXText2 reach index 13, so
			// all 14 entries must exist first.
			for (int i = 0; i < 14; i++)
			{
				CursorAXText.Add(string.Empty);
				CursorBXText.Add(string.Empty);
				CursorABXText.Add(string.Empty);
			}

			// Subscribing last ensures the handler never indexes the lists before they are sized.
			mainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
		}

		private void Update()
		{
			//バインド情報の更新

			// グリッドに登録されているユーザーコントロールを削除
			List<FrameworkElement> removeElementList = new();
			// Only rows 4 and above hold channel controls, which MakeGridControl adds; rows 0–3
			// are kept.
			foreach (FrameworkElement element in PanelGrid.Children)
			{
				if (Grid.GetRow(element) > 3)
				{
					removeElementList.Add(element);
				}
			}
			// Elements are collected first and removed afterwards, because changing Children while
			// enumerating it would break the enumeration.
			foreach (var element in removeElementList)
			{
				PanelGrid.Children.Remove(element);
				if (element is IDisposable disposableElement)
				{
					disposableElement.Dispose();
				}
			}

			// Removal has already happened, so without playback data the grid ends with no channel
			// rows while ChannelHeight keeps its old values.
			if (MainViewModel == null || MainViewModel.MainControl == null || MainViewModel.MainControl.RA3100ForSaisei == null)
				return;
			{
				MakeGridControl();

				//モジュール毎の処理
				for (int Slot = 0; Slot < Constant.SlotNum; Slot++)
				{
					Modules.Module module = MainViewModel.MainControl.RA3100ForSaisei.Slot[Slot].Module;

					//モジュールのChNum分の処理
					int Channel;
					for (Channel = 0; Channel < module.ChannelNum; Channel++)
					{
						if (module.Channels[Channel].Active)
						{
							// For example, Slot 2 and Channel 1 give index 9, which matches grid
							// row 13 in MakeGridControl.
							ChannelHeight[Slot * 4 + Channel] = ROW_HEIGHT_Active;
						}
						else
						{
							ChannelHeight[Slot * 4 + Channel] = ROW_HEIGHT_Inactive;
						}
					}
					//SiInStateモジュールのChannels.Countは1となっているため、Channel番号はずれる
					if (Channel < 4)
					{
						// For example, ChannelNum 1 hides entries Slot*4+1 through Slot*4+3, so
						// heights from a previous module in that slot do not remain.
						for (; Channel < 4; Channel++)
						{
							ChannelHeight[Slot * 4 + Channel] = ROW_HEIGHT_Inactive;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one row control per active channel. A module of type RA30_105 gets a logic row and
		/// every other module gets an analog row. Each control receives the flat index Slot*4+Ch
		/// and sits in grid row index+4, spanning columns 1–4 so that it lines up with
		/// ChannelHeight.
		/// </summary>
		private void MakeGridControl()
		{
			//モジュール毎の処理
			for (int Slot = 0; Slot < Constant.SlotNum; Slot++)
			{
				Modules.Module module = MainViewModel.MainControl.RA3100ForSaisei.Slot[Slot].Module;
				UctlCursorValuePanelAnalogRow AnalogUctl;
				UctlCursorValuePanelLogicRow LogicUctl;
				for (int Ch = 0; Ch < module.ChannelNum; Ch++)
				{
					if (module.Channels[Ch].Active)
					{
						if (module.Type == (int)Constant.ModuleType.RA30_105)
						{
							LogicUctl = new UctlCursorValuePanelLogicRow();
							LogicUctl.Initialize(MainViewModel, Slot * 4 + Ch);
							LogicUctl.Channel = module.Channels[Ch];
							Grid.SetRow(LogicUctl, Slot * 4 + Ch + 4);
							Grid.SetColumn(LogicUctl, 1);
							Grid.SetColumnSpan(LogicUctl, 4);
							PanelGrid.Children.Add(LogicUctl);
						}
						else
						{
							AnalogUctl = new UctlCursorValuePanelAnalogRow();
							AnalogUctl.Initialize(MainViewModel, Slot * 4 + Ch);
							AnalogUctl.Channel = module.Channels[Ch];
							Grid.SetRow(AnalogUctl, Slot * 4 + Ch + 4);
							Grid.SetColumn(AnalogUctl, 1);
							Grid.SetColumnSpan(AnalogUctl, 4);
							PanelGrid.Children.Add(AnalogUctl);
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills cursor slots 0–7. If the text is empty, the record parameters are missing, or the
		/// parameter of a checked source is null, all eight slots are cleared. The sampling time is
		/// taken from the printer, SSD or memory parameters in that order of priority.
		/// </summary>
		public void UpdateCursorXText1(IList<string> cursorXText, string cursorXText1, YTCursorManager.CursorMoveMode cursor)
		{
			if (cursorXText1 == null || cursorXText1 == string.Empty ||
				MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter == null ||
				(MainViewModel.PrinterBtnChecked && MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter == null) ||
				(MainViewModel.SsdBtnChecked && MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter == null) ||
				(MainViewModel.MemoryBtnChecked && MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter == null))
			{
				cursorXText[0] = string.Empty;
				cursorXText[1] = string.Empty;
				cursorXText[2] = string.Empty;
				cursorXText[3] = string.Empty;
				cursorXText[4] = string.Empty;
				cursorXText[5] = string.Empty;
				cursorXText[6] = string.Empty;
				cursorXText[7] = string.Empty;
				return;
			}
			SamplingTime SamplingTime;
			if (MainViewModel.PrinterBtnChecked)
			{
				SamplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
			}
			else if (MainViewModel.SsdBtnChecked)
			{
				SamplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime;
			}
			else
			{
				SamplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.SamplingTime;
			}

			// The text is split only when sampling is not external and the notation is RecTime, or
			// Date with the AB cursor. The split needs at least 18 characters: positions 4, 8 and
			// 14 are dropped, and slots 2, 4 and 6 get a leading space.
			if ((SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL) &&
				(SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNALPRT) &&
				(SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNALSSD) &&
				((MainViewModel.YTXAxisNotationSaisei == MainPageViewModel.XAxisNotationEnum.RecTime) ||
				((MainViewModel.YTXAxisNotationSaisei == MainPageViewModel.XAxisNotationEnum.Date) &&
				(cursor == YTCursorManager.CursorMoveMode.AB))))
			{
				cursorXText[0] = cursorXText1.Substring(0, 3);
				cursorXText[1] = cursorXText1.Substring(3, 1);
				cursorXText[2] = " " + cursorXText1.Substring(5, 2);
				cursorXText[3] = cursorXText1.Substring(7, 1);
				cursorXText[4] = " " + cursorXText1.Substring(9, 2);
				cursorXText[5] = cursorXText1.Substring(11, 3);
				cursorXText[6] = " " + cursorXText1.Substring(15, 2);
				cursorXText[7] = cursorXText1.Substring(17, 1);
			}
			else
			{
				// In every other case, the whole text goes into slot 0 unsplit.
				cursorXText[0] = cursorXText1;
				cursorXText[1] = string.Empty;
				cursorXText[2] = string.Empty;
				cursorXText[3] = string.Empty;
				cursorXText[4] = string.Empty;
				cursorXText[5] = string.Empty;
				cursorXText[6] = string.Empty;
				cursorXText[7] = string.Empty;
			}
		}

		/// <summary>
		/// Fills slots 8–13 of the same list, using the same guard and the same choice of sampling
		/// time as UpdateCursorXText1.
		/// </summary>
		public void UpdateCursorXText2(IList<string> cursorXText, string cursorXText2, YTCursorManager.CursorMoveMode cursor)
		{
			if (cursorXText2 == null || cursorXText2 == string.Empty || 
				MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter == null ||
				(MainViewModel.PrinterBtnChecked && MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter == null) ||
				(MainViewModel.SsdBtnChecked && MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter == null) ||
				(MainViewModel.MemoryBtnChecked && MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter == null))
			{
				cursorXText[8] = string.Empty;
				cursorXText[9] = string.Empty;
				cursorXText[10] = string.Empty;
				cursorXText[11] = string.Empty;
				cursorXText[12] = string.Empty;
				cursorXText[13] = string.Empty;
				return;
			}
			SamplingTime SamplingTime;
			if (MainViewModel.PrinterBtnChecked)
			{
				SamplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
			}
			else if (MainViewModel.SsdBtnChecked)
			{
				SamplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime;
			}
			else
			{
				SamplingTime = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.SamplingTime;
			}

			if ((SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL) &&
				(SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNALPRT) &&
				(SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNALSSD) &&
				((MainViewModel.YTXAxisNotationSaisei == MainPageViewModel.XAxisNotationEnum.RecTime) ||
				((MainViewModel.YTXAxisNotationSaisei == MainPageViewModel.XAxisNotationEnum.Date) &&
				(cursor == YTCursorManager.CursorMoveMode.AB))))
			{
				// The split needs at least 17 characters: positions 5 and 11 are dropped, and
				// slots 10 and 12 get a leading space.
				cursorXText[8] = cursorXText2.Substring(0, 3);
				cursorXText[9] = cursorXText2.Substring(3, 2);
				cursorXText[10] = " " + cursorXText2.Substring(6, 3);
				cursorXText[11] = cursorXText2.Substring(9, 2);
				cursorXText[12] = " " + cursorXText2.Substring(12, 3);
				cursorXText[13] = cursorXText2.Substring(15, 2);
			}
			else
			{
				// The text is split around the first 's': the part before it, the 's' itself, and
				// the rest. For example, "12s34" gives "12", "s" and "34".
				if (MainViewModel.YTXAxisNotationSaisei == MainPageViewModel.XAxisNotationEnum.Date)
				{
					int index = cursorXText2.IndexOf('s');
					cursorXText[8] = cursorXText2.Substring(0, index);
					cursorXText[9] = cursorXText2.Substring(index, 1);
					// When 's' is the last character, nothing follows it, so slot 10 is left
					// empty.
					if (index + 1 < cursorXText2.Length)
					{
						cursorXText[10] = cursorXText2.Substring(index + 1);
					}
					else
					{
						cursorXText[10] = string.Empty;
					}
					cursorXText[11] = string.Empty;
					cursorXText[12] = string.Empty;
					cursorXText[13] = string.Empty;
				}
				else
				{
					cursorXText[8] = cursorXText2;
					cursorXText[9] = string.Empty;
					cursorXText[10] = string.Empty;
					cursorXText[11] = string.Empty;
					cursorXText[12] = string.Empty;
					cursorXText[13] = string.Empty;
				}
			}
		}
		#endregion
	}
}
