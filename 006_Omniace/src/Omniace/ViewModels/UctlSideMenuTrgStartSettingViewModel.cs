/*
 * Backs the side-menu panel for the start trigger. It mirrors the StartTrigger of either the live
 * RA3100 structure or the RA3100ForSaisei one, chosen by MeasureBtnChecked, into bindable channel,
 * detection, threshold, filter and bit-pattern properties. It turns user edits into S21 commands,
 * or S22 commands for RA30_105 modules. Initialize must run first: it subscribes to the main view
 * model, to this object's own PropertyChanged and, through UpdateRa3100, to the StartTrigger.
 * Device-side changes come in through StartTrigger_PropertyChanged and Ch_PropertyChanged and are
 * applied by the Update methods, which lower IsCmdEnabled so that refreshing a property does not
 * send the value back as a command; user changes go out through the property handlers, combo-box
 * handlers and bit buttons, and a refused command reloads or reverts the view from the device
 * state.
 */
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.UserControls.UctlInputValuePanel;
using math = System.Math;

namespace Omniace.ViewModels
{
	public class UctlSideMenuTrgStartSettingViewModel : Prism.Windows.Mvvm.ViewModelBase
	{
		/// <summary>
		/// Main view model: supplies the RA3100 structures, the command channel
		/// MainControl.ComRACentral and the mode flags read throughout; set by Initialize.
		/// </summary>
		private MainPageViewModel ViewModel;
		/// <summary>
		/// Dispatcher used to apply refreshes raised by device-side events on the UI thread.
		/// </summary>
		private CoreDispatcher Dispatcher;
		/// <summary>
		/// Structure whose StartTrigger is currently mirrored; replaced by UpdateRa3100, which also
		/// moves the event subscription.
		/// </summary>
		private RA3100Structure RA3100;
		private ChannelItem _ChannelItem;
		private DetectionItem _DetectionItem;
		/// <summary>
		/// Upper threshold in AD counts as held for the boxes: the device count multiplied by -1
		/// when the channel's WaveInversion is set. Jog steps and entries work on this value, and
		/// the SendCmd methods multiply by the same sign before sending, so the device gets its own
		/// sign back. Example: device count 1000 on an inverted channel is held as -1000 and sent
		/// as 1000.
		/// </summary>
		private int _UpperThresholdADCount;
		private double _UpperThreshold;
		/// <summary>
		/// Lower counterpart of _UpperThresholdADCount, with the same sign rule.
		/// </summary>
		private int _LowerThresholdADCount;
		private double _LowerThreshold;
		/// <summary>
		/// Range for the single-threshold box: the analog values of the channel's Max and Min
		/// counts, ordered by UpdateMaxMin.
		/// </summary>
		private double _ThresholdMax;
		private double _ThresholdMin;
		/// <summary>
		/// Upper box range, from LowerThreshold to the analog value of the channel's Max count.
		/// </summary>
		private double _UpperThresholdMax;
		private double _UpperThresholdMin;
		/// <summary>
		/// Lower box range, from the analog value of the channel's Min count to UpperThreshold.
		/// </summary>
		private double _LowerThresholdMax;
		private double _LowerThresholdMin;
		/// <summary>
		/// Cleared while Update methods copy device values into properties; the resulting
		/// property-change handlers reach the SendCmd methods, which return early while it is
		/// false, so nothing is sent back.
		/// </summary>
		private bool IsCmdEnabled = true;
		/// <summary>
		/// Filter time as read from StartTrigger.FilterTime; a change raised while IsCmdEnabled is
		/// true is sent by SendCmdFilter.
		/// </summary>
		private int _Filter;
		private bool DoUpdateUpperThreshold = true;
		private string _UnitText;
		/// <summary>
		/// When false, UpdateUpperThresholdADCount keeps _UpperThresholdADCount instead of
		/// recomputing it from UpperThreshold. It is cleared around writes where the count is
		/// already set (jog steps, entries, device reloads), so the count is not replaced by one
		/// derived from the truncated display value.
		/// </summary>
		private bool DoUpdateUpperThresholdADCount = true;
		/// <summary>
		/// Same role as DoUpdateUpperThresholdADCount, for the lower count.
		/// </summary>
		private bool DoUpdateLowerThresholdADCount = true;
		/// <summary>
		/// Collapsed while the OFF entry is selected, hiding the trigger settings.
		/// </summary>
		private Visibility _SettingVisibility;
		/// <summary>
		/// Visibility of the single-threshold box, shown for Up and Down detection.
		/// </summary>
		private Visibility _LowerThresholdVisibility;
		/// <summary>
		/// Visibility of the upper/lower pair, shown for WindowIn and WindouwOut.
		/// </summary>
		private Visibility _UpperLowerThresholdVisibility;
		/// <summary>
		/// Visibility of the eight bit buttons, shown for RA30_105 channels.
		/// </summary>
		private Visibility _BitPatternVisibility;
		/// <summary>
		/// オフを表すチャンネルアイテム
		/// </summary>
		private ChannelItem OffChannelItem = new ChannelItem()
		{
			ChText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_")
		};
		/// <summary>
		/// Moves the Ch_PropertyChanged subscription from the previous channel to the new one, so
		/// only the selected channel's scale, unit, range and inversion changes are followed. The
		/// raised ChannelItem change drives the refresh cascade in
		/// UctlSideMenuTrgStartSettingViewModel_PropertyChanged. The OFF entry has no Ch, so
		/// nothing is subscribed while it is selected.
		/// </summary>
		public ChannelItem ChannelItem
		{
			get
			{
				return _ChannelItem;
			}
			set
			{
				if (_ChannelItem != null && _ChannelItem.Ch != null)
				{
					_ChannelItem.Ch.PropertyChanged -= Ch_PropertyChanged;
				}
				SetProperty(ref _ChannelItem, value);
				if (_ChannelItem != null && _ChannelItem.Ch != null)
				{
					_ChannelItem.Ch.PropertyChanged += Ch_PropertyChanged;
				}
			}
		}
		/// <summary>
		/// The OFF entry first, then one entry per channel of each inserted module; rebuilt by
		/// UpdateChannelItems.
		/// </summary>
		public List<ChannelItem> ChannelItems = new List<ChannelItem>();
		/// <summary>
		/// The detection items are single instances reused across rebuilds, so UpdateDetection can
		/// select them by reference.
		/// </summary>
		private DetectionItem UpDetectionItem = new DetectionItem()
		{
			Detection = DetectionItem.DetectionEnum.UP
		};
		private DetectionItem DownDetectionItem = new DetectionItem()
		{
			Detection = DetectionItem.DetectionEnum.Down
		};
		private DetectionItem WinInDetectionItem = new DetectionItem()
		{
			Detection = DetectionItem.DetectionEnum.WindowIn
		};
		private DetectionItem WinOutDetectionItem = new DetectionItem()
		{
			Detection = DetectionItem.DetectionEnum.WindouwOut
		};
		private DetectionItem BitOrDetectionItem = new DetectionItem()
		{
			Detection = DetectionItem.DetectionEnum.OR
		};
		private DetectionItem BitAndDetectionItem = new DetectionItem()
		{
			Detection = DetectionItem.DetectionEnum.AND
		};
		/// <summary>
		/// Holds OR and AND for RA30_105 channels, and Up, Down, WindowIn and WindouwOut for other
		/// modules; rebuilt by UpdateDetectionItems.
		/// </summary>
		public ObservableCollection<DetectionItem> DetectionItems = new ObservableCollection<DetectionItem>();
		public DetectionItem DetectionItem
		{
			get
			{
				return _DetectionItem;
			}
			set
			{
				SetProperty(ref _DetectionItem, value);
			}
		}
		/// <summary>
		/// Analog value of the upper box; a change runs UpperThresholdChanged through this object's
		/// own PropertyChanged handler.
		/// </summary>
		public double UpperThreshold
		{
			get
			{
				return _UpperThreshold;
			}
			set
			{
				SetProperty(ref _UpperThreshold, value);
			}
		}
		/// <summary>
		/// Analog value of the lower box and also of the single-threshold box, whose handlers write
		/// LowerThreshold; a change runs LowerThresholdChanged.
		/// </summary>
		public double LowerThreshold
		{
			get
			{
				return _LowerThreshold;
			}
			set
			{
				SetProperty(ref _LowerThreshold, value);
			}
		}
		public double ThresholdMax
		{
			get
			{
				return _ThresholdMax;
			}
			set
			{
				SetProperty(ref _ThresholdMax, value);
			}
		}
		public double ThresholdMin
		{
			get
			{
				return _ThresholdMin;
			}
			set
			{
				SetProperty(ref _ThresholdMin, value);
			}
		}
		public double UpperThresholdMax
		{
			get
			{
				return _UpperThresholdMax;
			}
			set
			{
				SetProperty(ref _UpperThresholdMax, value);
			}
		}
		public double UpperThresholdMin
		{
			get
			{
				return _UpperThresholdMin;
			}
			set
			{
				SetProperty(ref _UpperThresholdMin, value);
			}
		}
		public double LowerThresholdMax
		{
			get
			{
				return _LowerThresholdMax;
			}
			set
			{
				SetProperty(ref _LowerThresholdMax, value);
			}
		}
		public double LowerThresholdMin
		{
			get
			{
				return _LowerThresholdMin;
			}
			set
			{
				SetProperty(ref _LowerThresholdMin, value);
			}
		}
		public SIPrefixesEnum SIPrefixes
		{
			get
			{
				return _SIPrefixes;
			}
			set
			{
				SetProperty(ref _SIPrefixes, value);
			}
		}
		private SIPrefixesEnum _SIPrefixes = SIPrefixesEnum.Non;
		public int Filter
		{
			get
			{
				return _Filter;
			}
			set
			{
				SetProperty(ref _Filter, value);
			}
		}
		public string UnitText
		{
			get
			{
				return _UnitText;
			}
			set
			{
				SetProperty(ref _UnitText, value);
			}
		}
		/// <summary>
		/// States of the eight bit buttons, index i for bit i; exposed as BitPatternCh1 to
		/// BitPatternCh8 and combined into bit masks by BitChBtn_Click.
		/// </summary>
		private BitPatternCh[] BitPatternChs = new BitPatternCh[]
		{
			new BitPatternCh(),
			new BitPatternCh(),
			new BitPatternCh(),
			new BitPatternCh(),
			new BitPatternCh(),
			new BitPatternCh(),
			new BitPatternCh(),
			new BitPatternCh(),
		};
		public BitPatternCh BitPatternCh1
		{
			get
			{
				return BitPatternChs[0];
			}
		}
		public BitPatternCh BitPatternCh2
		{
			get
			{
				return BitPatternChs[1];
			}
		}
		public BitPatternCh BitPatternCh3
		{
			get
			{
				return BitPatternChs[2];
			}
		}
		public BitPatternCh BitPatternCh4
		{
			get
			{
				return BitPatternChs[3];
			}
		}
		public BitPatternCh BitPatternCh5
		{
			get
			{
				return BitPatternChs[4];
			}
		}
		public BitPatternCh BitPatternCh6
		{
			get
			{
				return BitPatternChs[5];
			}
		}
		public BitPatternCh BitPatternCh7
		{
			get
			{
				return BitPatternChs[6];
			}
		}
		public BitPatternCh BitPatternCh8
		{
			get
			{
				return BitPatternChs[7];
			}
		}
		private bool _Enabled = true;
		/// <summary>
		/// Bound enable state; set to true only while GUIDisplayState is Monitor (UpdateEnabled).
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				SetProperty(ref _Enabled, value);
			}
		}
		public Visibility SettingVisibility
		{
			get
			{
				return _SettingVisibility;
			}
			set
			{
				SetProperty(ref _SettingVisibility, value);
			}
		}
		public Visibility LowerThresholdVisibility
		{
			get
			{
				return _LowerThresholdVisibility;
			}
			set
			{
				SetProperty(ref _LowerThresholdVisibility, value);
			}
		}
		public Visibility UpperLowerThresholdVisibility
		{
			get
			{
				return _UpperLowerThresholdVisibility;
			}
			set
			{
				SetProperty(ref _UpperLowerThresholdVisibility, value);
			}
		}
		public Visibility BitPatternVisibility
		{
			get
			{
				return _BitPatternVisibility;
			}
			set
			{
				SetProperty(ref _BitPatternVisibility, value);
			}
		}

		/// <summary>
		/// ViewModel and Dispatcher must be assigned first, since UpdateRa3100 reads ViewModel and
		/// later handlers use the dispatcher. The own PropertyChanged subscription comes before
		/// UpdateView, so the ChannelItem chosen there runs the full refresh cascade.
		/// </summary>
		public void Initialize(MainPageViewModel viewModel, CoreDispatcher dispatcer)
		{
			ViewModel = viewModel;
			Dispatcher = dispatcer;
			UpdateRa3100();
			UpdateChannelItems();
			ViewModel.PropertyChanged += ViewModel_PropertyChanged;
			this.PropertyChanged += UctlSideMenuTrgStartSettingViewModel_PropertyChanged;
			UpdateView();
		}

		/// <summary>
		/// Switching measure mode rebinds to the other RA3100 structure; pivot index 1 refreshes
		/// the view; a RecDataSelectedFolderName change rebinds only while SaiseiBtnChecked is set;
		/// a display-state change updates Enabled on the UI thread.
		/// </summary>
		private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(ViewModel.MeasureBtnChecked):
					UpdateRa3100();
					UpdateView();
					break;
				case nameof(ViewModel.TrgPivotIndex):
					if (ViewModel.TrgPivotIndex == 1)
					{
						UpdateView();
					}
					break;
				case nameof(ViewModel.RecDataSelectedFolderName):
					if (ViewModel.SaiseiBtnChecked)
					{
						UpdateRa3100();
						UpdateView();
					}
					break;
				case nameof(ViewModel.GUIDisplayState):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateEnabled();
					});
					break;
			}
		}

		private void UctlSideMenuTrgStartSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// Order matters. UpdateDetectionItems sets DetectionItem to null and
				// UpdateDetection selects it again from the device. Only then can the threshold
				// updates read DetectionItem.Detection to choose the window mapping. UpdateMaxMin
				// follows them because it reads both thresholds.
				case nameof(ChannelItem):
					UpdateSettingVisivility();
					UpdateSubSettingVisivility();
					UpdateDetectionItems();
					UpdateDetection();
					UpdateUpperThreshold();
					UpdateLowerThreshold();
					UpdateMaxMin();
					UpdateUnitText();
					UpdateSIPrefixes();
					break;
				case nameof(LowerThreshold):
					LowerThresholdChanged();
					break;
				case nameof(UpperThreshold):
					UpperThresholdChanged();
					break;
				// Only changes raised while IsCmdEnabled is true reach the device; UpdateFilter
				// clears it around its own write.
				case nameof(Filter):
					SendCmdFilter();
					break;
			}
		}
		private async void StartTrigger_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// With WaveInversion set, the device's upper and lower fields map to the opposite
				// boxes in window modes, so a detection change also reloads both thresholds.
				case nameof(StartTrigger.AnalogType):
				case nameof(StartTrigger.LogicMode):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateDetection();
						UpdateSubSettingVisivility();
						if (ChannelItem.Ch != null && ChannelItem.Ch.WaveInversion)
						{
							UpdateUpperThreshold();
							UpdateLowerThreshold();
						}
					});
					break;
				// On an inverted channel in a window mode, the device's upper field is shown in
				// the lower box, so only that box is reloaded.
				case nameof(StartTrigger.AnalogUpperThreshold):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						if (ChannelItem.Ch != null && ChannelItem.Ch.WaveInversion)
						{
							if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut || DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
							{
								UpdateLowerThreshold();
								return;
							}
						}
						UpdateUpperThreshold();
					});
					break;
				case nameof(StartTrigger.AnalogLowerThreshold):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						if (ChannelItem.Ch != null && ChannelItem.Ch.WaveInversion)
						{
							if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut || DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
							{
								UpdateUpperThreshold();
								return;
							}
						}
						UpdateLowerThreshold();
					});
					break;
				case nameof(StartTrigger.FilterTime):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateFilter();
					});
					break;
				case nameof(StartTrigger.LogicBitActiveInt):
				case nameof(StartTrigger.LogicBitPatternInt):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateBitPattern();
					});
					break;
				// A change of active flag, slot or channel selects the matching channel entry
				// again.
				case nameof(StartTrigger.Active):
				case nameof(StartTrigger.AnalogSolot):
				case nameof(StartTrigger.AnalogChannel):
				case nameof(StartTrigger.LogicChannel):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateChannel();
					});
					break;
			}
		}

		private async void Ch_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// Only the ranges depend on InputRange; UpdateMaxMin marshals to the dispatcher
				// itself.
				case nameof(Modules.ModuleRA30_101Channel.InputRange):
					UpdateMaxMin();
					break;
				case nameof(Modules.Channel.ConversionScale):
				case nameof(Modules.Channel.ConversionOffset):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateLowerThreshold();
						UpdateUpperThreshold();
						UpdateMaxMin();
					});
					break;
				case nameof(Modules.Channel.UnitText):
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateUnitText();
						UpdateSIPrefixes();
					});
					break;
				// In window modes the held counts are swapped first, matching the exchange of
				// which device field each box shows. Detection, both thresholds and the ranges are
				// then reloaded with the new sign.
				case nameof(Modules.Channel.WaveInversion):
					if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut || DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
					{
						int tmpAdCount = _LowerThresholdADCount;
						_LowerThresholdADCount = _UpperThresholdADCount;
						_UpperThresholdADCount = tmpAdCount;
					}
					UpdateDetection();
					UpdateLowerThreshold();
					UpdateUpperThreshold();
					UpdateMaxMin();
					break;
			}
		}

		/// <summary>
		/// Entries are compared by ChText. Choosing OFF sends a first field of 0, on S22 if the
		/// current channel is on an RA30_105 module and on S21 otherwise. Choosing a channel sends
		/// 1 with a 1-based slot and the channel number: No + 1 for RA30_105, ChNoForView
		/// otherwise. Example: slot index 2 with RA30_105 channel No 0 gives "1,3,1,,,,".
		/// ChannelItem changes only on ACK, which starts the refresh cascade; a refusal puts the
		/// previous entry back in the combo box.
		/// </summary>
		public async void ChannelCmb_DropDownClosed(object sender, object e)
		{
			var item = (sender as ComboBox).SelectedItem as ChannelItem;
			if (item.ChText != ChannelItem.ChText)
			{
				ComRACentral.CmdResult result;
				if (item.ChText == ResourceLoader.GetForViewIndependentUse().GetString("OFF_"))
				{
					if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
					{
						result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S22, $"0,,,,,,");
					}
					else
					{
						result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S21, $"0,,,,,,");
					}
				}
				else if (item.Ch.Type == (int)Constant.ModuleType.RA30_105)
				{
					result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S22, $"1,{item.SlotNo + 1},{item.Ch.No + 1},,,,");
				}
				else
				{
					result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S21, $"1,{item.SlotNo + 1},{item.Ch.ChNoForView},,,,");
				}
				if (result.Ret == ComRACentral.CmdResult.Result.ACK)
				{
					ChannelItem = item;
				}
				else
				{
					(sender as ComboBox).SelectedItem = ChannelItem;
				}
			}
		}

		/// <summary>
		/// On RA30_105 the new mode goes in the sixth S22 field as its enum value minus 4. On other
		/// modules an inverted channel sends Down for Up and Up for Down, the reverse of the swap
		/// UpdateDetection applies when reading; window modes pass unchanged. ACK commits
		/// DetectionItem, otherwise the combo box reverts.
		/// </summary>
		public async void DetectionCmb_DropDownClosed(object sender, object e)
		{
			var item = (sender as ComboBox).SelectedItem as DetectionItem;
			if (item.Detection != DetectionItem.Detection)
			{
				ComRACentral.CmdResult result;
				if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
				{
					result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S22, $",,,,,{(int)item.Detection - 4},");
				}
				else
				{
					DetectionItem.DetectionEnum detection = item.Detection;
					if (ChannelItem.Ch.WaveInversion)
					{
						switch (item.Detection)
						{
							case DetectionItem.DetectionEnum.UP:
								detection = DetectionItem.DetectionEnum.Down;
								break;
							case DetectionItem.DetectionEnum.Down:
								detection = DetectionItem.DetectionEnum.UP;
								break;
						}
					}
					result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S21, $",,,,,{(int)detection},");
				}
				if (result.Ret == ComRACentral.CmdResult.Result.ACK)
				{
					DetectionItem = item;
				}
				else
				{
					(sender as ComboBox).SelectedItem = DetectionItem;
				}
			}

		}
		/// <summary>
		/// Jog on the single-threshold box, which edits the lower count. The step is the fine or
		/// coarse count step times the detents: fine step 10 and delta -3 move the count by -30.
		/// The sum goes through Utility.RoundADCount with the fine step and delta, then is clamped
		/// to the channel's Min..Max.
		/// </summary>
		private async void ThresholdTxt_JogdialRotationChanged(object sender, Omniace.Models.JogdialRotationChangedEventArgs e)
		{
			int delta = e.Delta;
			int adjustment = ChannelItem.Ch.GetAdCountValueFineAdjustment();
			if (e.Mode == JogdialMode.CoarseAdjustment)
			{
				adjustment = ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
			}
			_LowerThresholdADCount = _LowerThresholdADCount + adjustment * delta;
			_LowerThresholdADCount = Utility.RoundADCount(_LowerThresholdADCount,ChannelItem.Ch.GetAdCountValueFineAdjustment(),e.Delta);
			if (_LowerThresholdADCount > ChannelItem.Ch.Max)
			{
				_LowerThresholdADCount = ChannelItem.Ch.Max;
			}
			if (_LowerThresholdADCount < ChannelItem.Ch.Min)
			{
				_LowerThresholdADCount = ChannelItem.Ch.Min;
			}
			// The upper count is pulled to equal the lower count when the lower count reaches it
			// (not inverted) or falls below it (inverted). UpperThreshold is written with the
			// count guard down, so UpperThresholdChanged sends the pulled count unchanged.
			if ((ChannelItem.Ch.WaveInversion == false && _LowerThresholdADCount >= _UpperThresholdADCount) || (ChannelItem.Ch.WaveInversion == true && _LowerThresholdADCount < _UpperThresholdADCount))
			{
				_UpperThresholdADCount = _LowerThresholdADCount;
				await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
				{
					DoUpdateUpperThresholdADCount = false;
					UpperThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_UpperThresholdADCount);
					DoUpdateUpperThresholdADCount = true;
				});
			}
			// Writing LowerThreshold runs LowerThresholdChanged synchronously, which sends the
			// count; the lowered guard keeps the jog count from being recomputed from the analog
			// value.
			await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				DoUpdateLowerThresholdADCount = false;
				LowerThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_LowerThresholdADCount);
				DoUpdateLowerThresholdADCount = true;
			});
		}

		/// <summary>
		/// Clamps in this order: Max, then not below the lower count, then Min. Min is applied
		/// last, so it wins even when the lower count lies below it.
		/// </summary>
		private async void UpperThresholdTxt_JogdialRotationChanged(object sender, Omniace.Models.JogdialRotationChangedEventArgs e)
		{
			int delta = e.Delta;
			int adjustment = ChannelItem.Ch.GetAdCountValueFineAdjustment();
			if (e.Mode == JogdialMode.CoarseAdjustment)
			{
				adjustment = ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
			}
			_UpperThresholdADCount = _UpperThresholdADCount + adjustment * delta;
			_UpperThresholdADCount = Utility.RoundADCount(_UpperThresholdADCount,ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
			if (_UpperThresholdADCount > ChannelItem.Ch.Max)
			{
				_UpperThresholdADCount = ChannelItem.Ch.Max;
			}
			if (_UpperThresholdADCount < _LowerThresholdADCount)
			{
				_UpperThresholdADCount = _LowerThresholdADCount;
			}
			if (_UpperThresholdADCount < ChannelItem.Ch.Min)
			{
				_UpperThresholdADCount = ChannelItem.Ch.Min;
			}
			await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				DoUpdateUpperThresholdADCount = false;
				UpperThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_UpperThresholdADCount);
				DoUpdateUpperThresholdADCount = true;
			});
		}

		/// <summary>
		/// Clamps to Max, then not above the upper count, then Min last, so the result never falls
		/// below Min even if the upper count does.
		/// </summary>
		private async void LowerThresholdTxt_JogdialRotationChanged(object sender, Omniace.Models.JogdialRotationChangedEventArgs e)
		{
			int delta = e.Delta;
			int adjustment = ChannelItem.Ch.GetAdCountValueFineAdjustment();
			if (e.Mode == JogdialMode.CoarseAdjustment)
			{
				adjustment = ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
			}
			_LowerThresholdADCount = _LowerThresholdADCount + adjustment * delta;
			_LowerThresholdADCount = Utility.RoundADCount(_LowerThresholdADCount, ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
			if (_LowerThresholdADCount > ChannelItem.Ch.Max)
			{
				_LowerThresholdADCount = ChannelItem.Ch.Max;
			}
			if (_LowerThresholdADCount > _UpperThresholdADCount)
			{
				_LowerThresholdADCount = _UpperThresholdADCount;
			}
			if (_LowerThresholdADCount < ChannelItem.Ch.Min)
			{
				_LowerThresholdADCount = ChannelItem.Ch.Min;
			}
			await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				DoUpdateLowerThresholdADCount = false;
				LowerThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_LowerThresholdADCount);
				DoUpdateLowerThresholdADCount = true;
			});
		}

		/// <summary>
		/// Enter in the single-threshold box. The value is truncated to MeasuredValueSettingFormat
		/// and converted to a signed count. If that count passes the upper count (the same test as
		/// the jog), the upper threshold is moved to it first.
		/// </summary>
		private async void ThresholdTxt_InputValuePanelAfterProc(Result r, UctlInputValueBox box)
		{
			if (r.ResultType == Result.ResultTypeEnum.Enter)
			{
				double convertValue = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);
				int convertADCount = ChannelItem.Ch.AnalogToADCount(convertValue) * (ChannelItem.Ch.WaveInversion ? -1 : 1);

				if ((ChannelItem.Ch.WaveInversion == false && convertADCount >= _UpperThresholdADCount) || (ChannelItem.Ch.WaveInversion == true && convertADCount < _UpperThresholdADCount))
				{
					_UpperThresholdADCount = convertADCount;
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						DoUpdateUpperThresholdADCount = false;
						UpperThreshold = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(_UpperThresholdADCount);
						DoUpdateUpperThresholdADCount = true;
					});
				}

				// If the box already holds the truncated value, LowerThresholdChanged is called
				// directly so the entry is still sent; otherwise only the box receives the
				// truncated value.
				if ((double)box.InputValue == convertValue)
				{
					LowerThresholdChanged();
				}
				else
				{
					box.InputValue = convertValue;
				}
			}

		}

		/// <summary>
		/// The single-threshold box sets the same main view model flag as the lower box.
		/// </summary>
		private void ThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
		{
			ViewModel.TriggerLowerThresholdChanging = true;
		}

		private void ThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
		{
			ViewModel.TriggerLowerThresholdChanging = false;
		}

		private void UpperThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
		{
			ViewModel.TriggerUpperThresholdChanging = true;
		}

		private void UpperThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
		{
			ViewModel.TriggerUpperThresholdChanging = false;
		}
		private void LowerThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
		{
			ViewModel.TriggerLowerThresholdChanging = true;
		}

		private void LowerThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
		{
			ViewModel.TriggerLowerThresholdChanging = false;
		}
		/// <summary>
		/// Same truncate-then-send rule as the single box, without moving the other threshold.
		/// </summary>
		private void LowerThresholdTxt_InputValuePanelAfterProc(Result r, UctlInputValueBox box)
		{
			if (r.ResultType == Result.ResultTypeEnum.Enter)
			{
				double convertValue = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);
				if ((double)box.InputValue == convertValue)
				{
					LowerThresholdChanged();
				}
				else
				{
					box.InputValue = convertValue;
				}
			}

		}
		private void UpperThresholdTxt_InputValuePanelAfterProc(Result r, UctlInputValueBox box)
		{
			if (r.ResultType == Result.ResultTypeEnum.Enter)
			{
				double convertValue = Utility.Truncate((double)r.InputValue, Constant.MeasuredValueSettingFormat);
				if ((double)box.InputValue == convertValue)
				{
					UpperThresholdChanged();
				}
				else
				{
					box.InputValue = convertValue;
				}
			}
		}

		/// <summary>
		/// Each threshold box gets its own jog and entry handlers when it loads (as the search panel's boxes do).
		/// </summary>
		public void ThresholdTxt_Loaded(object sender, RoutedEventArgs e)
		{
			((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(ThresholdTxt_JogdialRotationChanged);
			((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(ThresholdTxt_InputValuePanelAfterProc);
		}
		public void UpperThresholdTxt_Loaded(object sender, RoutedEventArgs e)
		{
			((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(UpperThresholdTxt_JogdialRotationChanged);
			((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(UpperThresholdTxt_InputValuePanelAfterProc);
		}
		public void LowerThresholdTxt_Loaded(object sender, RoutedEventArgs e)
		{
			((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(LowerThresholdTxt_JogdialRotationChanged);
			((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(LowerThresholdTxt_InputValuePanelAfterProc);
		}

		/// <summary>
		/// Advances the clicked bit's state, then rebuilds two masks from all eight buttons, with
		/// bit i worth 2^i: BitActive gives the active mask and BitPattern the pattern mask.
		/// Example: bits 0 and 2 active give 1 + 4 = 5.
		/// </summary>
		public async void BitChBtn_Click(object sender, RoutedEventArgs e)
		{
			var bitPatternCh = (sender as Button).Tag as BitPatternCh;
			bitPatternCh.ChangeNextState();
			int activeInt = 0;
			int patternInt = 0;
			for (int i = 0; i < 8; i++)
			{
				if (BitPatternChs[i].BitActive == 1)
				{
					activeInt += (int)math.Pow(2, i);
				}
				if (BitPatternChs[i].BitPattern == 1)
				{
					patternInt += (int)math.Pow(2, i);
				}
			}
			// Only the fields the new state needs are filled in the S22 command: the pattern mask
			// (fifth field) for L and H, the active mask (fourth field) for L and Off. A non-ACK
			// reply steps the button back with ChangePreState.
			string H = string.Empty;
			if (bitPatternCh.BitState == BitPatternCh.BitStateEnum.L || bitPatternCh.BitState == BitPatternCh.BitStateEnum.H)
			{
				H = patternInt.ToString();
			}
			string Off = string.Empty;
			if (bitPatternCh.BitState == BitPatternCh.BitStateEnum.L || bitPatternCh.BitState == BitPatternCh.BitStateEnum.Off)
			{
				Off = activeInt.ToString();
			}
			var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S22, $",,,{Off},{H},,");
			if (result.Ret != ComRACentral.CmdResult.Result.ACK)
			{
				bitPatternCh.ChangePreState();
			}
		}

		/// <summary>
		/// In window modes on an inverted channel the upper box holds the device's lower threshold,
		/// so its count goes out as the lower field; otherwise it goes out as the upper field. The
		/// ranges are refreshed afterwards because the lower box's range depends on UpperThreshold.
		/// </summary>
		private void UpperThresholdChanged()
		{
			UpdateUpperThresholdADCount();
			if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut || DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
			{
				if (ChannelItem.Ch.WaveInversion)
				{
					SendCmdLowerThreshold(_UpperThresholdADCount);
				}
				else
				{
					SendCmdUpperThreshold(_UpperThresholdADCount);
				}
			}
			else
			{
				SendCmdUpperThreshold(_UpperThresholdADCount);
			}
			UpdateMaxMin();
		}
		/// <summary>
		/// Mirrors UpperThresholdChanged. In Up and Down modes the single box's count goes to the
		/// device's lower field whether or not the channel is inverted.
		/// </summary>
		private void LowerThresholdChanged()
		{
			UpdateLowerThresholdADCount();
			if(DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut || DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
			{
				if (ChannelItem.Ch.WaveInversion)
				{
					SendCmdUpperThreshold(_LowerThresholdADCount);
				}
				else
				{
					SendCmdLowerThreshold(_LowerThresholdADCount);
				}
			}
			else
			{
				SendCmdLowerThreshold(_LowerThresholdADCount);
			}
			UpdateMaxMin();
		}

		private void UpdateUnitText()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			UnitText = ChannelItem.Ch.UnitText;
		}
		/// <summary>
		/// StartTrigger情報からチャンネルのテキストを取得する
		/// </summary>
		/// <param name="trg"></param>
		/// <param name="ra3100"></param>
		/// <returns></returns>
		public static string GetChText(StartTrigger trg, RA3100Structure ra3100)
		{
			// The slot index comes from AnalogSolot for both module kinds. The text is built the
			// same way as the entries in UpdateChannelItems, so UpdateChannel can match it.
			int slotIndex = trg.AnalogSolot;
			string chText;
			if (trg.Active)
			{
				switch (ra3100.Slot[slotIndex].Status)
				{
					case Slot.SlotStatus.Inserted:
					case Slot.SlotStatus.NewInserted:
						int chIndex;
						if (ra3100.Slot[slotIndex].Module.Type == (int)Constant.ModuleType.RA30_105)
						{
							chIndex = trg.LogicChannel;
						}
						else
						{
							chIndex = trg.AnalogChannel;
						}
						string chNo = ra3100.Slot[slotIndex].Module.Channels[chIndex].ChNoForView;

						chText = Channel.MakeChNumberText((slotIndex + 1).ToString(), chNo);
						break;
					// Any other slot status, like an inactive trigger, yields the localized OFF
					// text.
					default:
						chText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
						break;
				}
			}
			else
			{
				chText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
			}
			return chText;
		}
		/// <summary>
		/// トリガ設定反映用のRA3100更新
		/// </summary>
		private void UpdateRa3100()
		{
			// The handler is removed from the previous structure first, so after a switch only one
			// StartTrigger feeds this panel.
			if (RA3100 != null)
			{
				RA3100.RA3100TriggerParameter.StartTrigger.PropertyChanged -= StartTrigger_PropertyChanged;
			}
			// With MeasureBtnChecked off, the RA3100ForSaisei structure is mirrored; otherwise the
			// live RA3100.
			if (ViewModel.MeasureBtnChecked == false)
			{
				RA3100 = ViewModel.MainControl.RA3100ForSaisei;
			}
			else
			{
				RA3100 = ViewModel.MainControl.RA3100;
			}
			UpdateChannelItems();
			RA3100.RA3100TriggerParameter.StartTrigger.PropertyChanged += StartTrigger_PropertyChanged;
		}

		/// <summary>
		/// Rebuilds the list in place. The text uses the 1-based slot (slot.No + 1) while SlotNo
		/// keeps the 0-based index, to which ChannelCmb_DropDownClosed adds 1 when sending.
		/// </summary>
		private void UpdateChannelItems()
		{
			ChannelItems.Clear();
			ChannelItems.Add(OffChannelItem);
			foreach (var slot in RA3100.Slot)
			{
				switch (slot.Status)
				{
					case Slot.SlotStatus.Inserted:
					case Slot.SlotStatus.NewInserted:
						if (slot.Module.Type == (int)Constant.ModuleType.RA30_112)
						{
							continue;
						}
						foreach (var ch in slot.Module.Channels)
						{
							var slotNo = (slot.No + 1).ToString();
							var chNo = ch.ChNoForView;
							var ChItem = new ChannelItem();
							ChItem.ChText = Channel.MakeChNumberText(slotNo, chNo);
							ChItem.SlotNo = slot.No;
							ChItem.Ch = ch;
							ChannelItems.Add(ChItem);
						}
						break;
				}
			}
			RaisePropertyChanged(nameof(ChannelItems));
		}

		/// <summary>
		/// DetectionItem stays null from here until UpdateDetection selects one again, so code that
		/// reads DetectionItem.Detection must run after that.
		/// </summary>
		private void UpdateDetectionItems()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			DetectionItem = null;
			DetectionItems.Clear();
			if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
			{
				DetectionItems.Add(BitOrDetectionItem);
				DetectionItems.Add(BitAndDetectionItem);
			}
			else
			{
				DetectionItems.Add(UpDetectionItem);
				DetectionItems.Add(DownDetectionItem);
				DetectionItems.Add(WinInDetectionItem);
				DetectionItems.Add(WinOutDetectionItem);
			}
			RaisePropertyChanged(nameof(DetectionItems));
		}

		/// <summary>
		/// Channel first so the later steps see the selected channel; detection before the
		/// thresholds because they read DetectionItem.Detection.
		/// </summary>
		private void UpdateView()
		{
			UpdateChannel();
			UpdateDetection();
			UpdateLowerThreshold();
			UpdateUpperThreshold();
			UpdateFilter();
			UpdateBitPattern();
		}

		/// <summary>
		/// View更新
		/// 
		/// 前回選択上の確認用
		/// </summary>
		private void UpdateChannel()
		{
			string chText = GetChText(RA3100.RA3100TriggerParameter.StartTrigger, RA3100);
			if(chText==ResourceLoader.GetForViewIndependentUse().GetString("OFF_"))
			{
				ChannelItem=OffChannelItem;
			}
			// If no entry has matching text, ChannelItem stays as it was.
			foreach(var Item in ChannelItems)
			{
				if(Item.ChText==chText)
				{
					ChannelItem = Item;
					return;
				}
			}
		}
		/// <summary>
		/// View更新
		/// </summary>
		private void UpdateDetection()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
			{
				switch (RA3100.RA3100TriggerParameter.StartTrigger.LogicMode)
				{
					case StartTrigger.LogicModeEnum.OR:
						DetectionItem = BitOrDetectionItem;
						break;
					case StartTrigger.LogicModeEnum.AND:
						DetectionItem = BitAndDetectionItem;
						break;
				}
			}
			else
			{
				// Up and Down are swapped on an inverted channel; AnalogType values not listed
				// leave DetectionItem unchanged.
				switch (RA3100.RA3100TriggerParameter.StartTrigger.AnalogType)
				{
					default:
						break;
					case StartTrigger.AnalogTypeEnum.Up:
						if (ChannelItem.Ch.WaveInversion)
						{
							DetectionItem = DownDetectionItem;
						}
						else
						{
							DetectionItem = UpDetectionItem;
						}
						break;
					case StartTrigger.AnalogTypeEnum.Down:
						if (ChannelItem.Ch.WaveInversion)
						{
							DetectionItem = UpDetectionItem;
						}
						else
						{
							DetectionItem = DownDetectionItem;
						}
						break;
					case StartTrigger.AnalogTypeEnum.WindowIn:
						DetectionItem = WinInDetectionItem;
						break;
					case StartTrigger.AnalogTypeEnum.WindouwOut:
						DetectionItem = WinOutDetectionItem;
						break;
				}
			}
		}

		/// <summary>
		/// View更新
		/// </summary>
		private void UpdateUpperThreshold()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (ChannelItem.Ch.ConversionSetting == null)
			{
				return;
			}
			// Both guards are lowered because setting UpperThreshold runs UpperThresholdChanged
			// synchronously. That run neither sends a command nor recomputes the count, and only
			// its UpdateMaxMin takes effect. The count is then taken straight from the device
			// field with the inversion sign applied.
			IsCmdEnabled = false;
			DoUpdateUpperThresholdADCount = false;
			// In window modes on an inverted channel the upper box shows the device's lower field.
			// Example: AnalogLowerThreshold 500 gives _UpperThresholdADCount -500, and
			// UpperThreshold is the truncated ADCountToAnalog(500).
			if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut || DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
			{
				if (ChannelItem.Ch.WaveInversion)
				{
					UpperThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.StartTrigger.AnalogLowerThreshold), Constant.MeasuredValueSettingFormat);
					_UpperThresholdADCount = RA3100.RA3100TriggerParameter.StartTrigger.AnalogLowerThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
				}
				else
				{
					UpperThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.StartTrigger.AnalogUpperThreshold), Constant.MeasuredValueSettingFormat);
					_UpperThresholdADCount = RA3100.RA3100TriggerParameter.StartTrigger.AnalogUpperThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
				}
			}
			else
			{
				UpperThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.StartTrigger.AnalogUpperThreshold), Constant.MeasuredValueSettingFormat);
				_UpperThresholdADCount = RA3100.RA3100TriggerParameter.StartTrigger.AnalogUpperThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
			}
			IsCmdEnabled = true;
			DoUpdateUpperThresholdADCount = true;
		}

		/// <summary>
		/// View更新
		/// </summary>
		private void UpdateLowerThreshold()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (ChannelItem.Ch.ConversionSetting == null)
			{
				return;
			}
			if (DoUpdateUpperThreshold == false)
			{
				return;
			}
			IsCmdEnabled = false;
			DoUpdateLowerThresholdADCount = false;
			// Mirrors UpdateUpperThreshold: in inverted window modes the lower box shows the
			// device's upper field.
			if (DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut || DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
			{
				if (ChannelItem.Ch.WaveInversion)
				{
					LowerThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.StartTrigger.AnalogUpperThreshold), Constant.MeasuredValueSettingFormat);
					_LowerThresholdADCount = RA3100.RA3100TriggerParameter.StartTrigger.AnalogUpperThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
				}
				else
				{
					LowerThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.StartTrigger.AnalogLowerThreshold), Constant.MeasuredValueSettingFormat);
					_LowerThresholdADCount = RA3100.RA3100TriggerParameter.StartTrigger.AnalogLowerThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
				}
			}
			else
			{
				LowerThreshold = Utility.Truncate(ChannelItem.Ch.ADCountToAnalog(RA3100.RA3100TriggerParameter.StartTrigger.AnalogLowerThreshold), Constant.MeasuredValueSettingFormat);
				_LowerThresholdADCount = RA3100.RA3100TriggerParameter.StartTrigger.AnalogLowerThreshold * (ChannelItem.Ch.WaveInversion ? -1 : 1);
			}
			IsCmdEnabled = true;
			DoUpdateLowerThresholdADCount = true;
		}

		private void UpdateUpperThresholdADCount()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (ChannelItem.Ch.ConversionSetting == null)
			{
				return;
			}
			// A caller that has already set the count lowers this guard, and the analog value is
			// then not converted back.
			if (DoUpdateUpperThresholdADCount == false)
			{
				return;
			}
			_UpperThresholdADCount = ChannelItem.Ch.AnalogToADCount(UpperThreshold) * (ChannelItem.Ch.WaveInversion ? -1 : 1);
		}
		private void UpdateLowerThresholdADCount()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (ChannelItem.Ch.ConversionSetting == null)
			{
				return;
			}
			if (DoUpdateLowerThresholdADCount == false)
			{
				return;
			}
			_LowerThresholdADCount = ChannelItem.Ch.AnalogToADCount(LowerThreshold) * (ChannelItem.Ch.WaveInversion ? -1 : 1);
		}

		/// <summary>
		/// View更新
		/// </summary>
		private async void UpdateMaxMin()
		{
			var ViewModelTmp = this;
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (ChannelItem.Ch.ConversionSetting == null)
			{
				return;
			}
			// The limits are read now and applied later on the dispatcher; Max and Min order each
			// pair whichever way the conversion maps them. Example: Max maps to 10.0, Min to
			// -10.0, LowerThreshold is 2.0 and UpperThreshold 5.0. The single box gets
			// -10.0..10.0, the upper box 2.0..10.0 and the lower box -10.0..5.0.
			double value1 = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(ChannelItem.Ch.Max);
			double value2 = ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(ChannelItem.Ch.Min);
			double upperValue1 = value1;
			double upperValue2 = LowerThreshold;
			double lowerValue1 = UpperThreshold;
			double lowerValue2 = value2;

			await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				ViewModelTmp.ThresholdMax = math.Max(value1, value2);
				ViewModelTmp.ThresholdMin = math.Min(value1, value2);
				ViewModelTmp.UpperThresholdMax = math.Max(upperValue1, upperValue2);
				ViewModelTmp.UpperThresholdMin = math.Min(upperValue1, upperValue2);
				ViewModelTmp.LowerThresholdMax = math.Max(lowerValue1, lowerValue2);
				ViewModelTmp.LowerThresholdMin = math.Min(lowerValue1, lowerValue2);
			});
		}


		/// <summary>
		/// View更新
		/// </summary>
		private void UpdateSIPrefixes()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			SIPrefixes = ChannelItem.Ch.ValueSIPrefixes;
		}
		/// <summary>
		/// View更新
		/// 
		/// StartTriggerのフィルタを更新する
		/// </summary>
		private void UpdateFilter()
		{
			// The Filter change raised here reaches SendCmdFilter while IsCmdEnabled is false, so
			// no command is sent.
			IsCmdEnabled = false;
			Filter = RA3100.RA3100TriggerParameter.StartTrigger.FilterTime;
			IsCmdEnabled = true;
		}
		/// <summary>
		/// View更新
		/// </summary>
		private void UpdateBitPattern()
		{
			// Copies the eight active and pattern flags from the StartTrigger arrays as 1 or 0,
			// index i to button i.
			var startTrigger = RA3100.RA3100TriggerParameter.StartTrigger;
			for (int i = 0; i < 8; i++)
			{
				BitPatternChs[i].BitActive = startTrigger.LogicBitActive[i] ? 1 : 0;
				BitPatternChs[i].BitPattern = startTrigger.LogicBitPattern[i] ? 1 : 0;
			}
		}
		/// <summary>
		/// View更新
		/// </summary>
		private void UpdateEnabled()
		{
			if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
			{
				Enabled = true;
			}
			else
			{
				Enabled = false;
			}
		}

		/// <summary>
		/// View更新
		/// 
		/// KeepOffかどうか判別して表示を切り替える
		/// </summary>
		private void UpdateSettingVisivility()
		{
			if (ChannelItem.ChText == ResourceLoader.GetForViewIndependentUse().GetString("OFF_"))
			{
				SettingVisibility = Visibility.Collapsed;
			}
			else
			{
				SettingVisibility = Visibility.Visible;
			}
		}
		/// <summary>
		/// View更新
		/// 
		/// 選択上のチャンネル、トリガの検出動作によって設定項目の表示状態を切り替える
		/// </summary>
		private void UpdateSubSettingVisivility()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			// RA30_105 channels show only the bit buttons; AnalogType values not listed below
			// leave the visibilities as they were.
			if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
			{
				LowerThresholdVisibility = Visibility.Collapsed;
				UpperLowerThresholdVisibility = Visibility.Collapsed;
				BitPatternVisibility = Visibility.Visible;
				return;
			}
			switch (RA3100.RA3100TriggerParameter.StartTrigger.AnalogType)
			{
				case StartTrigger.AnalogTypeEnum.Up:
				case StartTrigger.AnalogTypeEnum.Down:
					LowerThresholdVisibility = Visibility.Visible;
					UpperLowerThresholdVisibility = Visibility.Collapsed;
					BitPatternVisibility = Visibility.Collapsed;
					break;
				case StartTrigger.AnalogTypeEnum.WindowIn:
				case StartTrigger.AnalogTypeEnum.WindouwOut:
					LowerThresholdVisibility = Visibility.Collapsed;
					UpperLowerThresholdVisibility = Visibility.Visible;
					BitPatternVisibility = Visibility.Collapsed;
					break;
			}
		}
		/// <summary>
		/// RA3100へ設定反映用のコマンド送信
		/// 
		/// 設定反映が不要なものについては汎用コマンドで送信し、設定反映が必要なものは裏で設定反映の汎用コマンドをAPI層から送信する
		/// </summary>
		private async void SendCmdLowerThreshold(int thresholdADCount)
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (IsCmdEnabled == false)
			{
				return;
			}
			// The held count is multiplied by the inversion sign again and placed in the fifth S21
			// field; held -1000 on an inverted channel is sent as 1000. On a refusal both boxes
			// reload from the device.
			var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S21, $",,,,{thresholdADCount * (ChannelItem.Ch.WaveInversion ? -1 : 1)},,");
			if (result.Ret != ComRACentral.CmdResult.Result.ACK)
			{
				UpdateLowerThreshold();
				UpdateUpperThreshold();
			}
		}
		/// <summary>
		/// RA3100へ設定反映用のコマンド送信
		/// 
		/// 設定反映が不要なものについては汎用コマンドで送信し、設定反映が必要なものは裏で設定反映の汎用コマンドをAPI層から送信する
		/// </summary>
		private async void SendCmdUpperThreshold(int thresholdADCount)
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (IsCmdEnabled == false)
			{
				return;
			}
			// Same as SendCmdLowerThreshold, but the count goes in the fourth S21 field.
			var result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S21, $",,,{thresholdADCount * (ChannelItem.Ch.WaveInversion ? -1 : 1)},,,");
			if (result.Ret != ComRACentral.CmdResult.Result.ACK)
			{
				UpdateUpperThreshold();
				UpdateLowerThreshold();
			}
		}

		/// <summary>
		/// RA3100へ設定反映用のコマンド送信
		/// 
		/// 設定反映が不要なものについては汎用コマンドで送信し、設定反映が必要なものは裏で設定反映の汎用コマンドをAPI層から送信する
		/// </summary>
		private async void SendCmdFilter()
		{
			if (ChannelItem.Ch == null)
			{
				return;
			}
			if (IsCmdEnabled == false)
			{
				return;
			}
			ComRACentral.CmdResult result;
			// The filter time goes in the seventh field, on S22 for RA30_105 channels and on S21
			// otherwise; a refusal reloads Filter from the device.
			if (ChannelItem.Ch.Type == (int)Constant.ModuleType.RA30_105)
			{
				result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S22, $",,,,,,{Filter}");
			}
			else
			{
				result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S21, $",,,,,,{Filter}");
			}
			if (result.Ret != ComRACentral.CmdResult.Result.ACK)
			{
				UpdateFilter();
			}
		}
	}
}
