/*
 * Binds one slot's channel settings panel to the RA3100 model: it copies the selected channel of
 * the slot's module into bindable properties and writes user edits back to that channel. Each
 * editable field follows the same pattern. A click subscribes a jog dial handler and shows the
 * focus border, a right tap opens a selection or numeric input panel, and losing focus
 * unsubscribes the handler. Changes raised by the channels, their conversion settings, the module
 * parameter event and the parent view model are passed to the UI dispatcher and refresh the panel
 * through ChangeDisplayCh and UpdateEnabled. A timer refreshes the digital value while this slot's
 * pivot is shown, and Dispose detaches everything the constructor attached.
 */
using Windows.UI.Core;
using Unity;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Windows.Storage.Streams;
using Windows.UI.Popups;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml;
using Windows.Devices.Enumeration;
using Windows.System;
using System.Text;
using Windows.Storage;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Windows.UI.Xaml.Media;
using Windows.UI;
using System.Timers;
using MathNet.Numerics;
using Windows.ApplicationModel.Resources;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.UserControls;



namespace Omniace.ViewModels
{
    /// <summary>
    /// チャンネル設定画面ViewModel
    /// </summary>
    public class UctlChSettingCommonViewModel : ViewModelBase
    {
        /// <summary>
        /// Model used for reads and most writes, chosen once in the constructor: the replay copy
        /// when the replay button is checked, otherwise the live model. SendCmdActiveChange and the
        /// jog dial subscriptions go through mainVM.MainControl.RA3100 directly instead of this
        /// field.
        /// </summary>
        protected Models.RA3100Structure RA3100;

        /// <summary>
        /// UI dispatcher that every handler below uses to run on the UI thread through RunAsync.
        /// The owner must assign it before the timer elapses or any model event arrives, because
        /// the handlers dereference it without a null check.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Index into Module.Channels for the channel being shown. It starts at 0, so the
        /// constructor's ChangeDisplayCh call loads channel 0.
        /// </summary>
        private int _SelectedChNo;

        /// <summary>表示中のチャンネル</summary>
        public int SelectedChNo
        {
            get
            {
                return _SelectedChNo;
            }
            set
            {
                // Unchanged values return here, so reselecting the same channel does not reload
                // the display or touch the side menu selection.
                if (value == _SelectedChNo)
                {
                    return;
                }
                // The field is stored before ChangeDisplayCh runs because that method and
                // UpdateEnabled both index Channels by SelectedChNo; calling them earlier would
                // reload the old channel.
                _SelectedChNo = value;
                RaisePropertyChanged("SelectedChNo");

                ChangeDisplayCh();

                // Records the selection in the parent view model's per-slot array, so the side
                // menu follows the channel chosen in this panel.
                mainVM.SideMenuChSelectedChannel[slotNo] = value;

                UpdateEnabled();
            }
        }

        private bool _ActiveSwitch;

        /// <summary>活性／非活性のスイッチ状態</summary>
        public bool ActiveSwitch
        {
            get
            {
                return _ActiveSwitch;
            }
            set
            {
                // ActiveText is set before the equality check, so it is updated on every
                // assignment, even when the switch value itself does not change.
                if (value)
                {
                    ActiveText = Active.ON;
                }
                else
                {
                    ActiveText = Active.OFF;
                }

                // Only the switch state is guarded. A repeated assignment still passes through the
                // ActiveText update above, which has its own guard.
                if (value == _ActiveSwitch)
                {
                    return;
                }
                _ActiveSwitch = value;
                RaisePropertyChanged("ActiveSwitch");
            }
        }

        /// <summary>アクティブステータス</summary>
        public enum Active
        {
            /// <summary>非活性</summary>
            [Description("OFF_")]
            OFF,
            /// <summary>活性</summary>
            [Description("ON_")]
            ON
        }

        /// <summary>
        /// Holds the ON/OFF enum that mirrors ActiveSwitch. It is written only from the
        /// ActiveSwitch setter in this class.
        /// </summary>
        private Active _ActiveText;

        /// <summary>活性／非活性</summary>
        public Active ActiveText
        {
            get
            {
                return _ActiveText;
            }
            set
            {
                if (value == _ActiveText)
                {
                    return;
                }
                _ActiveText = value;
                RaisePropertyChanged("ActiveText");
            }
        }

        /// <summary>
        /// View range in percent. The channel stores a fraction, so ChangeDisplayCh multiplies by
        /// 100 and UpdateViewRange divides by 100; for example, a stored 0.25 shows as 25.
        /// </summary>
        private float _ViewRange;

        /// <summary>ViewRange</summary>
        public float ViewRange
        {
            get
            {
                return _ViewRange;
            }
            set
            {
                if (value == _ViewRange)
                {
                    return;
                }
                _ViewRange = value;
                RaisePropertyChanged("ViewRange");
            }
        }

        /// <summary>
        /// View position in percent, converted the same way as ViewRange: a stored 0.5 shows as 50
        /// and is written back as 0.5 by UpdateViewPosition.
        /// </summary>
        private float _ViewPosition;

        /// <summary>ViewPosition</summary>
        public float ViewPosition
        {
            get
            {
                return _ViewPosition;
            }
            set
            {
                if (value == _ViewPosition)
                {
                    return;
                }
                _ViewPosition = value;
                RaisePropertyChanged("ViewPosition");
            }
        }

        /// <summary>
        /// Analog value of the channel's view maximum. ChangeDisplayCh computes it from the
        /// channel's AD count, and UpdateViewMax converts an entered value back to counts.
        /// </summary>
        private double _ViewMax;

        /// <summary>ViewMax</summary>
        public double ViewMax
        {
            get
            {
                return _ViewMax;
            }
            set
            {
                // Unchanged values return here, which also skips the DisplayViewMax refresh on the
                // next line.
                if (value == _ViewMax)
                {
                    return;
                }
                _ViewMax = value;
                // Keeps the formatted text in step with the numeric value, using the same display
                // format as measured values, and sets it before ViewMax change notification is
                // raised.
                DisplayViewMax = Utility.GetDisplayNumText(ViewMax, Constant.MeasuredValueDisplayFormat);
                RaisePropertyChanged("ViewMax");
            }
        }

        /// <summary>
        /// Pre-formatted from 0 because the ViewMax setter returns early on an unchanged value. A
        /// channel whose view maximum converts to 0 would otherwise leave this text unset after the
        /// first load.
        /// </summary>
        private string _DisplayViewMax = Utility.GetDisplayNumText(0f, Constant.MeasuredValueDisplayFormat);

        /// <summary>ViewMax表示用</summary>
        public string DisplayViewMax
        {
            get
            {
                return _DisplayViewMax;
            }
            set
            {
                if (value == _DisplayViewMax)
                {
                    return;
                }
                _DisplayViewMax = value;
                RaisePropertyChanged("DisplayViewMax");
            }
        }

        private double _ViewMin;

        /// <summary>ViewMin</summary>
        public double ViewMin
        {
            get
            {
                return _ViewMin;
            }
            set
            {
                if (value == _ViewMin)
                {
                    return;
                }
                _ViewMin = value;
                // Refreshes the formatted minimum in the same way that ViewMax refreshes
                // DisplayViewMax.
                DisplayViewMin = Utility.GetDisplayNumText(ViewMin, Constant.MeasuredValueDisplayFormat);
                RaisePropertyChanged("ViewMin");
            }
        }

        /// <summary>
        /// Formatted from 0 for the same reason as _DisplayViewMax: a view minimum of 0 never
        /// passes the setter's guard.
        /// </summary>
        private string _DisplayViewMin = Utility.GetDisplayNumText(0f, Constant.MeasuredValueDisplayFormat);

        /// <summary>ViewMin表示用</summary>
        public string DisplayViewMin
        {
            get
            {
                return _DisplayViewMin;
            }
            set
            {
                if (value == _DisplayViewMin)
                {
                    return;
                }
                _DisplayViewMin = value;
                RaisePropertyChanged("DisplayViewMin");
            }
        }

        private string _UnitText;

        /// <summary>物理単位</summary>
        public string UnitText
        {
            get
            {
                return _UnitText;
            }
            set
            {
                if (value == _UnitText)
                {
                    return;
                }
                _UnitText = value;
                RaisePropertyChanged("UnitText");
            }
        }

        private string _BaseUnitText;
        /// <summary>物理単位（変換無し）</summary>
        public string BaseUnitText
        {
            get
            {
                return _BaseUnitText;
            }
            set
            {
                // SetProperty stores the value and raises PropertyChanged only when the value
                // differs, which matches the hand-written guards in the setters above.
                SetProperty(ref _BaseUnitText, value);
            }
        }

        private string _MeasurableRangeMaxUnitText;
        /// <summary>測定範囲最大表示値物理単位</summary>
        public string MeasurableRangeMaxUnitText
        {
            get
            {
                return _MeasurableRangeMaxUnitText;
            }
            set
            {
                SetProperty(ref _MeasurableRangeMaxUnitText, value);
            }
        }

        private string _MeasurableRangeMinUnitText;
        /// <summary>測定範囲最小表示値物理単位</summary>
        public string MeasurableRangeMinUnitText
        {
            get
            {
                return _MeasurableRangeMinUnitText;
            }
            set
            {
                SetProperty(ref _MeasurableRangeMinUnitText, value);
            }
        }

        /// <summary>
        /// Each field's border starts with the unfocused brush. Focus is later detected by
        /// reference comparison with Constant.ForcusBorderColorBrush, so these brushes must be the
        /// shared Constant instances and not copies.
        /// </summary>
        private Windows.UI.Xaml.Media.SolidColorBrush _ChannelColorBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush ChannelColorBorderBrush
        {
            get
            {
                return _ChannelColorBorderBrush;
            }
            set
            {
                SetProperty(ref _ChannelColorBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _ViewPositionBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush ViewPositionBorderBrush
        {
            get
            {
                return _ViewPositionBorderBrush;
            }
            set
            {
                SetProperty(ref _ViewPositionBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _ViewRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush ViewRangeBorderBrush
        {
            get
            {
                return _ViewRangeBorderBrush;
            }
            set
            {
                SetProperty(ref _ViewRangeBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _ViewMaxBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush ViewMaxBorderBrush
        {
            get
            {
                return _ViewMaxBorderBrush;
            }
            set
            {
                SetProperty(ref _ViewMaxBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _ViewMinBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush ViewMinBorderBrush
        {
            get
            {
                return _ViewMinBorderBrush;
            }
            set
            {
                SetProperty(ref _ViewMinBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush SheetBorderBrush
        {
            get
            {
                return _SheetBorderBrush;
            }
            set
            {
                SetProperty(ref _SheetBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _SheetNoTitleForeground = Constant.ActiveTitleTextColor;
        public Windows.UI.Xaml.Media.SolidColorBrush SheetNoTitleForeground
        {
            get
            {
                return _SheetNoTitleForeground;
            }
            set
            {
                SetProperty(ref _SheetNoTitleForeground, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _SheetNoForeground = Constant.ActiveTextColor;
        public Windows.UI.Xaml.Media.SolidColorBrush SheetNoForeground
        {
            get
            {
                return _SheetNoForeground;
            }
            set
            {
                SetProperty(ref _SheetNoForeground, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush GraphBorderBrush
        {
            get
            {
                return _GraphBorderBrush;
            }
            set
            {
                SetProperty(ref _GraphBorderBrush, value);
            }
        }

        private int _ChannelColor;

        /// <summary>チャンネルカラー</summary>
        public int ChannelColor
        {
            get
            {
                return _ChannelColor;
            }
            set
            {
                // The model's ChannelColorIndex is written before the equality check. Every
                // assignment therefore reaches the channel, including ChangeDisplayCh storing back
                // the channel's own value.
                RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ChannelColorIndex = value;

                if (value == _ChannelColor)
                {
                    return;
                }
                _ChannelColor = value;
                RaisePropertyChanged("ChannelColor");
            }
        }

        private float _ScaleMax;

        /// <summary>測定範囲最大値</summary>
        public float ScaleMax
        {
            get
            {
                return _ScaleMax;
            }
            set
            {
                SetProperty(ref _ScaleMax, value);
            }
        }

        private float _ScaleMin;

        /// <summary>測定範囲最小値</summary>
        public float ScaleMin
        {
            get
            {
                return _ScaleMin;
            }
            set
            {
                SetProperty(ref _ScaleMin, value);
            }
        }

        private string _DisplayValue;

        /// <summary>表示値</summary>
        public string DisplayValue
        {
            get
            {
                return _DisplayValue;
            }
            set
            {
                SetProperty(ref _DisplayValue, value);
            }
        }

        private string _DisplayUnit;

        /// <summary>表示値単位</summary>
        public string DisplayUnit
        {
            get
            {
                return _DisplayUnit;
            }
            set
            {
                SetProperty(ref _DisplayUnit, value);
            }
        }

        public string NotSupportedText
        {
            get
            {
                return _NotSupportedText;
            }
            set
            {
                SetProperty(ref _NotSupportedText, value);
            }
        }
        /// <summary>
        /// Stays empty unless the constructor finds the slot not inserted; then it holds a
        /// localized message chosen by the slot's FPGA status.
        /// </summary>
        private string _NotSupportedText = "";

        private MainPageViewModel.SheetEnum _SheetNo;

        /// <summary>シート番号</summary>
        public MainPageViewModel.SheetEnum SheetNo
        {
            get
            {
                return _SheetNo;
            }
            set
            {
                // After the bound value is stored, the sheet number is written to the channel on
                // every assignment, including when ChangeDisplayCh copies the channel's own value
                // back.
                SetProperty(ref _SheetNo, value);

                // The enum is cast to int, so the channel receives the enum's numeric value; the
                // sheet handlers treat those values as 1-based sheet numbers.
                RA3100.Slot[slotNo].Module.Channels[SelectedChNo].SheetNo = (int)value;
            }
        }

        /// <summary>表示グラフ</summary>
        public int GraphNo
        {
            get
            {
                return _GraphNo;
            }
            set
            {
                SetProperty(ref _GraphNo, value);
            }
        }

        /// <summary>
        /// One-based graph number taken from the channel's assigned area name; UpdateGraph turns it
        /// back into an area name.
        /// </summary>
        private int _GraphNo = 1;

        private bool _WaveformDisplay;

        /// <summary>波形表示する</summary>
        public bool WaveformDisplay
        {
            get
            {
                return _WaveformDisplay;
            }
            set
            {
                SetProperty(ref _WaveformDisplay, value);
            }
        }

        /// <summary>
        /// Set by UpdateEnabled to true only in Monitor state.
        /// </summary>
        private bool _Enabled;

        /// <summary>チャンネル活性／非活性ボタン、ViewRangeの連続ボタンを操作可能にするかどうか</summary>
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

        /// <summary>
        /// Follows the selected channel's Active flag and also drives the sheet title and value
        /// foreground colours in UpdateEnabled.
        /// </summary>
        private bool _SheetNoEnabled;

        /// <summary>シート番号を操作可能にするかどうか</summary>
        public bool SheetNoEnabled
        {
            get
            {
                return _SheetNoEnabled;
            }
            set
            {
                SetProperty(ref _SheetNoEnabled, value);
            }
        }

        /// <summary>
        /// True only when the selected channel is active and the GUI is not recording, as computed
        /// in UpdateEnabled.
        /// </summary>
        private bool _WaveformDisplayIsHitTest;
        public bool WaveformDisplayIsHitTest
        {
            get
            {
                return _WaveformDisplayIsHitTest;
            }
            set
            {
                SetProperty(ref _WaveformDisplayIsHitTest, value);
            }
        }

        /// <summary>
        /// Parent view model that supplies the GUI state, the pivot index, digital values, sheet
        /// and graph settings, and the MainControl that owns the models and the jog dial events.
        /// </summary>
        protected MainPageViewModel mainVM;
        /// <summary>
        /// Slot index used for RA3100.Slot, for the first index of
        /// DigitalDisplayValues.ChannelValues, and for comparison with mainVM.ChPivotIndex.
        /// </summary>
        protected int slotNo;


        private bool _SettingEnable;

        /// <summary>
        /// True when the constructor finds the slot Inserted or NewInserted. In every other status
        /// it is false, and NotSupportedText explains why.
        /// </summary>
        public bool SettingEnable
        {
            get
            {
                return _SettingEnable;
            }
            set
            {
                SetProperty(ref _SettingEnable, value);
            }
        }

        /// <summary>選択可能なシート番号</summary>
        private List<int> SelectableSheets;



        public SolidColorBrush ViewPosition_ForegroundColorBrush
        {
            get
            {
                return _ViewPosition_ForegroundColorBrush;
            }
            set
            {
                SetProperty(ref _ViewPosition_ForegroundColorBrush, value);
            }
        }
        /// <summary>
        /// UpdateViewPositionRangeForegroundColor changes this brush's Color in place instead of
        /// assigning a new brush. The binding sees the colour change without a property change
        /// notification, so the brush object must stay the same.
        /// </summary>
        private SolidColorBrush _ViewPosition_ForegroundColorBrush = new SolidColorBrush(Windows.UI.Colors.White);

        public SolidColorBrush ViewRange_ForegroundColorBrush
        {
            get
            {
                return _ViewRange_ForegroundColorBrush;
            }
            set
            {
                SetProperty(ref _ViewRange_ForegroundColorBrush, value);
            }
        }
        private SolidColorBrush _ViewRange_ForegroundColorBrush = new SolidColorBrush(Windows.UI.Colors.White);

        /// <summary>数値更新用タイマー</summary>
        private System.Timers.Timer updateTimer = new System.Timers.Timer(Constant.YTFrameUpdateInterval);

        /// <summary>
        /// Wires the panel to the parent view model and the slot's channels, picks the model,
        /// decides whether settings can be edited, starts the value timer and loads channel 0.
        /// </summary>
        public UctlChSettingCommonViewModel(MainPageViewModel mainPageViewModel, int slotNo)
        {
            mainVM = mainPageViewModel;
            mainVM.PropertyChanged += MainVM_PropertyChanged;

            // In replay the replay model is used and ModuleParamChanged is not subscribed, so only
            // the live model's parameter changes trigger a refresh.
            if (mainVM.SaiseiBtnChecked)
            {
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
                mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            }

            this.slotNo = slotNo;


            // Editing is allowed only for a slot whose status is Inserted or NewInserted; every
            // other status disables settings and sets an explanatory text.
            if (RA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted || RA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
            {

                SettingEnable = true;
            }
            else
            {

                // An old major or minor FPGA version selects the module-update message; any other
                // non-inserted case selects the general update message.
                if (RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld || RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsModuleUpdate");
                }
                else
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsUpdate");
                }

                SettingEnable = false;
            }


            // Handlers are attached to every channel of the module, not only the selected one, so
            // changing SelectedChNo needs no resubscription. Each handler refreshes only the
            // selected channel, so a change on another channel causes a redundant refresh.
            foreach (Modules.Channel channel in RA3100.Slot[slotNo].Module.Channels)
            {
                channel.PropertyChanged += Channel_PropertyChanged;
                channel.ConversionSetting.PropertyChanged += ConversionSetting_PropertyChanged;
            }

            updateTimer.Elapsed += UpdateTimer_Elapsed;
            // The timer starts here with the interval Constant.YTFrameUpdateInterval and runs
            // until Dispose stops it.
            updateTimer.Start();

            // The initial load runs after all subscriptions are made, so that the properties
            // reflect channel 0 and the current GUI state.
            ChangeDisplayCh();
            UpdateEnabled();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public virtual void Dispose()
        {
            if (mainVM != null)
            {
                mainVM.PropertyChanged -= MainVM_PropertyChanged;
            }
            // Each link of the chain is checked before the ModuleParamChanged handler is removed,
            // so disposal does not fail when MainControl or ComRACentral is absent.
            if (mainVM != null && mainVM.MainControl != null && mainVM.MainControl.ComRACentral != null)
            {
                mainVM.MainControl.ComRACentral.ModuleParamChanged -= ComRACentral_ModuleParamChanged;
            }
            foreach (Modules.Channel channel in RA3100.Slot[slotNo].Module.Channels)
            {
                channel.PropertyChanged -= Channel_PropertyChanged;
                channel.ConversionSetting.PropertyChanged -= ConversionSetting_PropertyChanged;
            }

            // The timer is stopped before its handler is detached and it is disposed, so no
            // further Elapsed events are scheduled.
            updateTimer.Stop();
            updateTimer.Elapsed -= UpdateTimer_Elapsed;
            updateTimer.Dispose();
        }

        /// <summary>
        /// 更新タイマー発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void UpdateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Skips all work unless this slot's pivot is the one shown, so hidden slot panels do
            // not post UI updates on every tick.
            if (mainVM.ChPivotIndex != slotNo)
            {
                return;
            }

            // System.Timers.Timer raises Elapsed on a thread-pool thread here, so the bound
            // properties are changed on the UI dispatcher instead.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // A channel marked NotSupport shows three dashes with no unit instead of a number.
                if (mainVM.DigitalDisplayValues.ChannelValues[slotNo, SelectedChNo].NotSupport)
                {
                    DisplayValue = "---";
                    DisplayUnit = string.Empty;
                }
                else
                {
                    // Shows the MeasuredValueMax field of the digital display entry for this slot
                    // and channel, formatted with the measured-value format, together with that
                    // entry's unit.
                    DisplayValue = Utility.GetDisplayNumText(mainVM.DigitalDisplayValues.ChannelValues[slotNo, SelectedChNo].MeasuredValueMax, Constant.MeasuredValueDisplayFormat);
                    DisplayUnit = mainVM.DigitalDisplayValues.ChannelValues[slotNo, SelectedChNo].MeasuredValueUnit;
                }
            });
        }

        /// <summary>
        /// 親のViewModelのプロパティ変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only GUIDisplayState matters here, because UpdateEnabled depends on Monitor and
            // Record state; other parent properties are ignored.
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                       {
                           UpdateEnabled();
                       });
                    break;
            }
        }

        /// <summary>
        /// Slot>Moduleのプロパティ変更時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A change of Active only re-evaluates enablement. ActiveSwitch is not refreshed
                // by this case and is set by ChangeDisplayCh or ReceivedNakActiveCmd.
                case nameof(Modules.Channel.Active):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        UpdateEnabled();
                    });
                    break;

                // Every listed channel property feeds some displayed value, so any of them reloads
                // the whole display from the selected channel.
                case nameof(Modules.Channel.ChannelColorIndex):
                case nameof(Modules.Channel.ViewPosition):
                case nameof(Modules.Channel.ViewRange):
                case nameof(Modules.Channel.ViewMax):
                case nameof(Modules.Channel.ViewMin):
                case nameof(Modules.Channel.UnitText):
                case nameof(Modules.Channel.SheetNo):
                case nameof(Modules.Channel.AssignedAreaName):
                case nameof(Modules.Channel.ChannelVisibility):
                case nameof(Modules.Channel.WaveInversion):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        ChangeDisplayCh();
                    });
                    break;
            }
        }

        /// <summary>
        /// ConversionSettingクラスのプロパティ変更時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ConversionSetting_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Conversion settings change the analog values and units derived from AD counts,
                // so each of them triggers a full reload through ChangeDisplayCh.
                case nameof(Modules.ConversionSetting.ConversionType):
                case nameof(Modules.ConversionSetting.ConversionGain):
                case nameof(Modules.ConversionSetting.ConversionOffset):
                case nameof(Modules.ConversionSetting.BeforeValue1):
                case nameof(Modules.ConversionSetting.BeforeValue2):
                case nameof(Modules.ConversionSetting.ConversionValue1):
                case nameof(Modules.ConversionSetting.ConversionValue2):
                case nameof(Modules.ConversionSetting.ConversionUnitText):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        ChangeDisplayCh();
                    });
                    break;
            }
        }

        /// <summary>
        /// ModuleParamChangedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            // Module parameter changes come without property names, so the whole display is
            // reloaded.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ChangeDisplayCh();
            });
        }

        /// <summary>
        /// 表示チャンネル変更
        /// </summary>
        protected virtual void ChangeDisplayCh()
        {
            // Copies every displayed value from the selected channel into the bound properties.
            // Several property setters write back to the channel on the way: ChannelColor and
            // SheetNo store the value they receive even when it is unchanged.
            Modules.Channel channel = RA3100.Slot[slotNo].Module.Channels[SelectedChNo];

            bool t_Active = true;
            // The true case sets ActiveSwitch to true and any other value sets it to false;
            // through the ActiveSwitch setter this also updates ActiveText.
            switch (channel.Active)
            {
                case (true):
                    {
                        if (true == t_Active)
                            ActiveSwitch = true;
                        break;
                    }
                default:
                    {
                        ActiveSwitch = false;
                        break;
                    }
            }

            // AD counts are converted without wave inversion, so the displayed limits ignore the
            // inversion flag. UpdateViewMax and UpdateViewMin apply the sign flip when writing
            // back.
            ViewMax = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax);
            ViewMin = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin);


            // The cast to decimal converts the float with at most seven significant digits, so a
            // stored 0.3f gives exactly 30 after multiplying by 100, rather than the 30.000001
            // that float arithmetic could produce.
            ViewPosition = ((float)((decimal)channel.ViewPosition * 100));
            ViewRange = ((float)((decimal)channel.ViewRange * 100));
            ChannelColor = channel.ChannelColorIndex;

            // Measurable range values and their unit texts are queried from the channel every time
            // the display is reloaded, so they follow conversion setting changes.
            UpdateScaleMaxMin();
            UpdateMeasurableRangeUnitText();

            BaseUnitText = (channel.ConversionSetting.BaseUnitText);
            UnitText = channel.UnitText;

            // The sheet number is cast straight into the enum, so the channel's numeric value must
            // be a defined SheetEnum value to show a sensible sheet.
            SheetNo = (MainPageViewModel.SheetEnum)(channel.SheetNo);
            // Drops the first character of the area name's text and parses the rest as the graph
            // number; a name such as G3 gives 3. int.Parse throws if the remainder is not a
            // number.
            GraphNo = int.Parse(channel.AssignedAreaName.ToString().Substring(1));

            WaveformDisplay = (channel.ChannelVisibility);
        }

        /// <summary>
        /// 活性/非活性切替時のコマンド送信処理
        /// </summary>
        public virtual void SendCmdActiveChange()
        {
            // Only turning the switch on does anything here: the channel in the live model
            // receives the sheet number chosen by mainVM.GetAddingSheetNumber for this module
            // type. Derived classes can override this method.
            if (ActiveSwitch)
            {
                mainVM.MainControl.RA3100.Slot[slotNo].Module.Channels[SelectedChNo].SheetNo = mainVM.GetAddingSheetNumber(RA3100.Slot[slotNo].Module.Type, true);
            }
        }

        /// <summary>
        /// 非活性化コマンドに対してNAKを受け取った
        /// </summary>
        protected void ReceivedNakActiveCmd()
        {
            // Restores ActiveSwitch from the selected channel's Active flag, so the switch reverts
            // to the model's state after the command is refused.
            bool t_Active = true;
            switch (RA3100.Slot[slotNo].Module.Channels[SelectedChNo].Active)
            {
                case (true):
                    {
                        if (true == t_Active)
                            ActiveSwitch = true;
                        break;
                    }
                default:
                    {
                        ActiveSwitch = false;
                        break;
                    }
            }
        }

        #region "ChannelColor"

        /// <summary>ChannelColorコンボボックスのクリック</summary>
        public void ChannelColor_Click(object sender, RoutedEventArgs e)
        {
            // The jog dial handler is subscribed on click and removed only in
            // ChannelColor_LostFocus, so the dial edits this field for as long as it has focus.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ChannelColor_JogdialRotationChanged);

            ChannelColorBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>ChannelColorコンボボックスの右クリック</summary>
        public async void ChannelColor_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // Opens a selection panel listing the ChannelColorEnum values with the current colour
            // preselected. The panel is disposed right after the await, before its result is used.
            UctlChSettingSelectItem t_UctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM);
            var r = await t_UctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Color_"), typeof(MainPageViewModel.ChannelColorEnum), ChannelColor);
            t_UctlChSettingSelectItem.Dispose();
            t_UctlChSettingSelectItem = null;
            // Only an OK result applies the choice, and it does so through the ChannelColor
            // setter, which also writes the channel's ChannelColorIndex.
            if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                ChannelColor = r.SelectIndex;
            }
        }

        /// <summary>ChannelColorのフォーカス移動</summary>
        public void ChannelColor_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ChannelColor_JogdialRotationChanged);

            ChannelColorBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>ChannelColorコンボボックスのポインターが合う</summary>
        public void ChannelColor_PointerEntered(object sender, RoutedEventArgs e)
        {
            // The pointer hover brush is skipped while the field is focused, so moving the pointer
            // over a focused field does not hide its focus border.
            if (ChannelColorBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ChannelColorBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>ChannelColorコンボボックスのポインターが外れる</summary>
        public void ChannelColor_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ChannelColorBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ChannelColorBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>ジョグダイヤル回転値</summary>
        private async void ChannelColor_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The Record check is repeated here because the handler may still be subscribed from a
            // click made before recording began.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // The index is clamped to 0 through 17; for example, colour 16 with a delta of +3
                // gives 19 and is clamped to 17.
                int t_ChannelColor = ChannelColor;
                t_ChannelColor = t_ChannelColor + e.Delta;
                if (t_ChannelColor < 0)
                {
                    t_ChannelColor = 0;
                }
                else if (t_ChannelColor >= 18)
                {
                    t_ChannelColor = 17;
                }

                ChannelColor = t_ChannelColor;
            });
        }

        #endregion

        #region "ViewPosition"

        /// <summary>ViewPositionテキストのViewPositionを設定</summary>
        public void UpdateViewPosition()
        {
            // Converts the percent shown back to the fraction stored in the channel, for example
            // 50.6 to 0.506, and does nothing in Record state.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // 50.61P等があるので、removeZeroEnd: trueのDecimalがかかった文字はfloat型に入れない
            decimal t_temp = ((decimal)ViewPosition / 100);

            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewPosition = (float)(float)t_temp;
            // UpdateView follows the write, as in every write-back method in this class.
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].UpdateView();
        }

        /// <summary>
        /// Colours the position and range text white when the channel's top and bottom edges fall
        /// on the graph's grid, and in the warning colour otherwise.
        /// </summary>
        public void UpdateViewPositionRangeForegroundColor()
        {
            Modules.Channel channel = RA3100.Slot[slotNo].Module.Channels[SelectedChNo];

            bool isNormal = false;

            // A channel with no assigned area, or one assigned to a graph at or beyond the current
            // division number, counts as normal and stays white.
            if (channel.AssignedArea != null)
            {
                GraphSetting.GraphName graphName;
                GraphSetting.ConvertAreaName2GraphName(channel.AssignedAreaName, out graphName);
                if ((int)graphName < mainVM.GraphSetting.DivisionNumber)
                {
                    int rowNumberMax = channel.AssignedArea.RowNumber;

                    // Edges are position plus or minus half the range, rounded to five decimals
                    // and clamped to 0 through 1; position 0.5 and range 0.5 give a top edge of
                    // 0.75 and a bottom edge of 0.25.
                    double viewPositionMax = Math.Clamp(Math.Round(channel.ViewPosition, 5) + (Math.Round(channel.ViewRange, 5) / 2), 0, 1);
                    double viewPositionMin = Math.Clamp(Math.Round(channel.ViewPosition, 5) - (Math.Round(channel.ViewRange, 5) / 2), 0, 1);

                    // Grid alignment is checked against the area's row count, with the last
                    // argument set to 2 when auxiliary grid lines are enabled and 4 otherwise.
                    bool isPositionMaxOk = Utility.CheckGridAlignment(viewPositionMax, rowNumberMax, mainVM.YTGridAuxiliaryLineEnable ? 2 : 4);
                    // An unclamped top edge at or above 1 is accepted whatever the alignment check
                    // returned; the bottom edge gets no such exemption.
                    if ((Math.Round(channel.ViewPosition, 5) + (Math.Round(channel.ViewRange, 5) / 2)) >= 1)
                    {
                        isPositionMaxOk = true;
                    }
                    bool isPositionMinOk = Utility.CheckGridAlignment(viewPositionMin, rowNumberMax, mainVM.YTGridAuxiliaryLineEnable ? 2 : 4);

                    isNormal = isPositionMaxOk && isPositionMinOk;
                }
                else
                {
                    isNormal = true;
                }
            }
            else
            {
                isNormal = true;
            }

            if (isNormal)
            {
                ViewPosition_ForegroundColorBrush.Color = Colors.White;
                ViewRange_ForegroundColorBrush.Color = Colors.White;
            }
            else
            {
                ViewPosition_ForegroundColorBrush.Color = Constant.WarningViewPositionRangeColor.Color;
                ViewRange_ForegroundColorBrush.Color = Constant.WarningViewPositionRangeColor.Color;
            }
        }

        /// <summary>ViewPositionテキストのクリック</summary>
        public void ViewPosition_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ViewPosition_JogdialRotationChanged);

            ViewPositionBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>ViewPositionテキストのフォーカス移動</summary>
        public void ViewPosition_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ViewPosition_JogdialRotationChanged);

            ViewPositionBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>ViewPositionテキストのポインターが合う</summary>
        public void ViewPosition_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ViewPositionBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewPositionBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>ViewPositionテキストのポインターが外れる</summary>
        public void ViewPosition_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ViewPositionBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewPositionBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>ジョグダイヤル回転値</summary>
        private async void ViewPosition_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Jog steps are 0.1 percent in fine mode and 1 percent in coarse mode, and the sum is
            // computed in decimal; 50.0 plus three fine detents gives 50.3.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                decimal t_ViewPosition = (decimal)ViewPosition;

                decimal t_deltaUnit = 0.1m;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    t_deltaUnit = 1m;
                }

                t_ViewPosition = t_ViewPosition + e.Delta * t_deltaUnit;

                // The unclamped value is assigned first and then clamped to 0 through 100, so the
                // property can briefly hold an out-of-range value and raise a change before the
                // clamp.
                ViewPosition = (float)((float)t_ViewPosition);
                if (ViewPosition < 0)
                {
                    ViewPosition = 0;
                }
                else if (ViewPosition > 100)
                {
                    ViewPosition = 100;
                }

                // UpdateViewPosition does the write-back, so a dial turn in Record state changes
                // the displayed percent but not the channel.
                UpdateViewPosition();
            });
        }

        /// <summary>ViewPositionテキストの右クリック</summary>
        public async void ViewPosition_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // Opens a numeric panel with one decimal place, bounded from 0 to 100; the maximum is
            // passed before the minimum.
            UctlInputValuePanel t_UctlInputValuePanel = new UctlInputValuePanel(mainVM);
            t_UctlInputValuePanel.DecimalPlace = 1;
            var r = await t_UctlInputValuePanel.ShowInputValuePanelAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("ViewPosition_"),
                            ResourceLoader.GetForViewIndependentUse().GetString("ViewPositionDescription"),
                            double.Parse(ViewPosition.ToString()),
                            100d, 0d);
            t_UctlInputValuePanel.Dispose();
            t_UctlInputValuePanel = null;
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                // The entered value is formatted with ViewPositionFormat and parsed back, so the
                // stored percent is rounded to that format before the write-back.
                ViewPosition = float.Parse(Utility.GetDisplayNumText(Convert.ToDouble(r.InputValue), Constant.ViewPositionFormat));
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    UpdateViewPosition();
                });
            }
        }

        #endregion

        #region "ViewRange"

        /// <summary>ViewRangeテキストを変更時の処理</summary>
        public void UpdateViewRange()
        {
            // Mirrors UpdateViewPosition for the range: the percent is divided by 100 in decimal,
            // for example 25 to 0.25, before being stored in the channel.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // 50.61P等があるので、removeZeroEnd: trueのDecimalがかかった文字はfloat型に入れない
            decimal t_temp = ((decimal)ViewRange / 100);

            // The decimal is converted to float through its string form rather than by a direct
            // cast.
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewRange = float.Parse(t_temp.ToString());
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].UpdateView();
        }

        /// <summary>ViewRangeテキストのクリック</summary>
        public void ViewRange_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ViewRange_JogdialRotationChanged);

            ViewRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>ViewRangeのフォーカス移動</summary>
        public void ViewRange_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ViewRange_JogdialRotationChanged);

            ViewRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>ViewRangeテキストのポインターが合う</summary>
        public void ViewRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ViewRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewRangeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>ViewRangeテキストのポインターが外れる</summary>
        public void ViewRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ViewRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewRangeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>ジョグダイヤル回転値</summary>
        private async void ViewRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Uses the same fine and coarse steps as the position dial, but clamps to the
                // chart's minimum and maximum range constants scaled to percent, and it does so
                // before assigning the property.
                decimal t_ViewRange = (decimal)ViewRange;

                decimal t_deltaUnit = 0.1m;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    t_deltaUnit = 1m;
                }

                t_ViewRange = t_ViewRange + e.Delta * t_deltaUnit;

                if (t_ViewRange < (Constant.YTChartViewRangeMin * 100))
                {
                    ViewRange = (float)((float)(Constant.YTChartViewRangeMin * 100));
                }
                else if (t_ViewRange > (Constant.YTChartViewRangeMax * 100))
                {
                    ViewRange = (float)((float)(Constant.YTChartViewRangeMax * 100));
                }
                else
                {
                    ViewRange = (float)((float)t_ViewRange);
                }

                UpdateViewRange();
            });
        }

        /// <summary>ViewRangeテキストの右クリック</summary>
        public async void ViewRange_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlInputValuePanel t_UctlInputValuePanel = new UctlInputValuePanel(mainVM);
            t_UctlInputValuePanel.DecimalPlace = 1;
            // The panel's bounds are the chart range constants scaled by 100, with the maximum
            // passed before the minimum, as in the position panel.
            var r = await t_UctlInputValuePanel.ShowInputValuePanelAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("ViewRange_"),
                            ResourceLoader.GetForViewIndependentUse().GetString("ViewRangeDescription"),
                            double.Parse(ViewRange.ToString()),
                            (double)Constant.YTChartViewRangeMax * 100.0, (double)Constant.YTChartViewRangeMin * 100.0);
            t_UctlInputValuePanel.Dispose();
            t_UctlInputValuePanel = null;
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                ViewRange = float.Parse(Utility.GetDisplayNumText(Convert.ToDouble(r.InputValue), Constant.ViewRangeFormat));
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    UpdateViewRange();
                });
            }
        }

        #endregion

        #region "ViewMax"

        /// <summary>ViewMaxテキストを変更時の処理</summary>
        public void UpdateViewMax(double viewMax)
        {
            // Converts an analog value to the channel's view AD count and negates it when
            // WaveInversion is set, which reverses the conversion in ChangeDisplayCh; with
            // inversion on, entering 5 stores the negative of the count for 5.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewMax = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].AnalogToADCountForView(viewMax) * (RA3100.Slot[slotNo].Module.Channels[SelectedChNo].WaveInversion ? -1 : 1);
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].UpdateView();
        }

        /// <summary>ViewMaxテキストのクリック</summary>
        public void ViewMax_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ViewMax_JogdialRotationChanged);

            ViewMaxBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>ViewMaxのフォーカス移動</summary>
        public void ViewMax_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ViewMax_JogdialRotationChanged);

            ViewMaxBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>ViewMaxテキストのポインターが合う</summary>
        public void ViewMax_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ViewMaxBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewMaxBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>ViewMaxテキストのポインターが外れる</summary>
        public void ViewMax_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ViewMaxBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewMaxBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>ジョグダイヤル回転値</summary>
        private async void ViewMax_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // The dial works directly in AD counts on the model, using the channel's fine or
                // coarse count step per detent. The Record check and clamping done by other
                // handlers are absent here.
                decimal t_ViewMax = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewMax;

                int t_deltaUnit = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].GetAdCountValueFineAdjustment();
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    t_deltaUnit = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].GetAdCountValueCoarseAdjustment();
                }

                t_ViewMax = t_ViewMax + e.Delta * t_deltaUnit;

                RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewMax = t_ViewMax;
                RA3100.Slot[slotNo].Module.Channels[SelectedChNo].UpdateView();
            });
        }

        /// <summary>ViewMaxテキストの右クリック</summary>
        public async void ViewMax_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // Panel limits come from the channel's Max and Min scaled by 100 and converted to
            // analog values. The locals hide the properties of the same names, so this.ViewMax
            // supplies the current value.
            Modules.Channel channel = RA3100.Slot[slotNo].Module.Channels[SelectedChNo];
            double ViewMax = channel.ADCountToAnalogWithoutWaveInversion(channel.Max * 100);
            double ViewMin = channel.ADCountToAnalogWithoutWaveInversion(channel.Min * 100);
            UctlInputValuePanel t_UctlInputValuePanel = new UctlInputValuePanel(mainVM);
            // The panel gets the channel's SI prefixes and four decimal places, so values can be
            // entered with a unit prefix.
            t_UctlInputValuePanel.SIPrefixes = channel.ValueSIPrefixes;
            t_UctlInputValuePanel.DecimalPlace = 4;
            var r = await t_UctlInputValuePanel.ShowInputValuePanelAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("ModuleViewMax_"),
                            ResourceLoader.GetForViewIndependentUse().GetString("ModuleViewMaxDescription"),
                            double.Parse(this.ViewMax.ToString()),
                            double.Parse(ViewMax.ToString()), double.Parse(ViewMin.ToString()));
            t_UctlInputValuePanel.Dispose();
            t_UctlInputValuePanel = null;
            // Only an Enter result is applied, through UpdateViewMax on the dispatcher; the
            // displayed value changes when the channel's property change triggers ChangeDisplayCh.
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    UpdateViewMax(Convert.ToDouble(r.InputValue));
                });
            }
        }

        #endregion

        #region "ViewMin"

        /// <summary>ViewMinテキストを変更時の処理</summary>
        public void UpdateViewMin(double viewMin)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // Same conversion and inversion sign as UpdateViewMax, applied to the channel's view
            // minimum.
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewMin = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].AnalogToADCountForView(viewMin) * (RA3100.Slot[slotNo].Module.Channels[SelectedChNo].WaveInversion ? -1 : 1);
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].UpdateView();
        }

        /// <summary>ViewMinテキストのクリック</summary>
        public void ViewMin_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ViewMin_JogdialRotationChanged);

            ViewMinBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>ViewMinのフォーカス移動</summary>
        public void ViewMin_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ViewMin_JogdialRotationChanged);

            ViewMinBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>ViewMinテキストのポインターが合う</summary>
        public void ViewMin_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ViewMinBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewMinBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>ViewMinテキストのポインターが外れる</summary>
        public void ViewMin_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ViewMinBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewMinBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>ジョグダイヤル回転値</summary>
        private async void ViewMin_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Like the ViewMax dial, this adds fine or coarse AD count steps to the stored
                // minimum, without a Record check or clamping.
                decimal t_ViewMin = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewMin;

                int t_deltaUnit = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].GetAdCountValueFineAdjustment();
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    t_deltaUnit = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].GetAdCountValueCoarseAdjustment();
                }

                t_ViewMin = t_ViewMin + e.Delta * t_deltaUnit;

                RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ViewMin = t_ViewMin;
                RA3100.Slot[slotNo].Module.Channels[SelectedChNo].UpdateView();
            });
        }

        /// <summary>ViewMinテキストの右クリック</summary>
        public async void ViewMin_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // Uses the same bounds as the ViewMax panel, the channel's full Max and Min converted
            // to analog, so the minimum is not limited by the current maximum here.
            Modules.Channel channel = RA3100.Slot[slotNo].Module.Channels[SelectedChNo];
            double ViewMax = channel.ADCountToAnalogWithoutWaveInversion(channel.Max * 100);
            double ViewMin = channel.ADCountToAnalogWithoutWaveInversion(channel.Min * 100);
            UctlInputValuePanel t_UctlInputValuePanel = new UctlInputValuePanel(mainVM);
            t_UctlInputValuePanel.SIPrefixes = channel.ValueSIPrefixes;
            t_UctlInputValuePanel.DecimalPlace = 4;
            var r = await t_UctlInputValuePanel.ShowInputValuePanelAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("ModuleViewMin_"),
                            ResourceLoader.GetForViewIndependentUse().GetString("ModuleViewMinDescription"),
                            double.Parse(this.ViewMin.ToString()),
                            double.Parse(ViewMax.ToString()), double.Parse(ViewMin.ToString()));
            t_UctlInputValuePanel.Dispose();
            t_UctlInputValuePanel = null;
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    UpdateViewMin(Convert.ToDouble(r.InputValue));
                });
            }
        }

        #endregion

        #region "Sheet"

        /// <summary>Sheetテキストのクリック</summary>
        public void Sheet_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // Wave counts per sheet come from the replay sheet settings in Replay state and from
            // the normal ones otherwise; only three sheets are considered.
            int wafeCountSheet1, wafeCountSheet2, wafeCountSheet3;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                wafeCountSheet1 = mainVM.SheetSettingArrayReplay[0].WaveCount;
                wafeCountSheet2 = mainVM.SheetSettingArrayReplay[1].WaveCount;
                wafeCountSheet3 = mainVM.SheetSettingArrayReplay[2].WaveCount;
            }
            else
            {
                wafeCountSheet1 = mainVM.SheetSettingArray[0].WaveCount;
                wafeCountSheet2 = mainVM.SheetSettingArray[1].WaveCount;
                wafeCountSheet3 = mainVM.SheetSettingArray[2].WaveCount;
            }

            // A sheet is selectable if one more wave still fits within Constant.YTChartWaveNum, or
            // if it is the channel's current sheet, so a full sheet stays reachable for a channel
            // already on it.
            SelectableSheets = new List<int>();
            if (wafeCountSheet1 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet1)
            {
                SelectableSheets.Add(1);
            }
            if (wafeCountSheet2 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet2)
            {
                SelectableSheets.Add(2);
            }
            if (wafeCountSheet3 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet3)
            {
                SelectableSheets.Add(3);
            }

            // The list is rebuilt on each click, so sheet counts are captured at click time and
            // are not refreshed while the field keeps focus.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Sheet_JogdialRotationChanged);

            SheetBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>Sheetテキストの右クリック</summary>
        public async void Sheet_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            UctlChSettingSelectItem t_UctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM);

            int wafeCountSheet1, wafeCountSheet2, wafeCountSheet3;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                wafeCountSheet1 = mainVM.SheetSettingArrayReplay[0].WaveCount;
                wafeCountSheet2 = mainVM.SheetSettingArrayReplay[1].WaveCount;
                wafeCountSheet3 = mainVM.SheetSettingArrayReplay[2].WaveCount;
            }
            else
            {
                wafeCountSheet1 = mainVM.SheetSettingArray[0].WaveCount;
                wafeCountSheet2 = mainVM.SheetSettingArray[1].WaveCount;
                wafeCountSheet3 = mainVM.SheetSettingArray[2].WaveCount;
            }
            
            // Applies the inverse of Sheet_Click's rule to the panel: items are 0-based, so Sheet1
            // maps to item 0, and a full sheet is disabled unless it is the current one.
            if (wafeCountSheet1 + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet1)
            {
                t_UctlChSettingSelectItem.SetItemDisable(0);
            }
            if (wafeCountSheet2 + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet2)
            {
                t_UctlChSettingSelectItem.SetItemDisable(1);
            }
            if (wafeCountSheet3 + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet3)
            {
                t_UctlChSettingSelectItem.SetItemDisable(2);
            }

            // SheetEnum values are used as 1-based sheet numbers, so the current sheet is
            // preselected at index SheetNo minus 1 and an OK result adds 1 back.
            var r = await t_UctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Sheet__"), typeof(MainPageViewModel.SheetEnum), (int)SheetNo - 1);
            t_UctlChSettingSelectItem.Dispose();
            t_UctlChSettingSelectItem = null;
            if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SheetNo = (MainPageViewModel.SheetEnum)(r.SelectIndex + 1);
            }
        }

        /// <summary>Sheetのフォーカス移動</summary>
        public void Sheet_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Sheet_JogdialRotationChanged);

            SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>Sheetテキストのポインターが合う</summary>
        public void Sheet_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (SheetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SheetBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>Sheetテキストのポインターが外れる</summary>
        public void Sheet_PointerExited(object sender, RoutedEventArgs e)
        {
            if (SheetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SheetBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>ジョグダイヤル回転値</summary>
        private async void Sheet_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Steps through the selectable list rather than through all sheets; with
                // selectable sheets 1 and 3 and the current sheet 1, a delta of +1 gives index 1
                // and selects sheet 3, skipping the full sheet 2.
                int t_index = SelectableSheets.IndexOf((int)SheetNo);
                t_index = t_index + e.Delta;
                // Clamping keeps the index at 0 or at the last entry, so turning past either end
                // stops there instead of wrapping.
                if (t_index < 0)
                {
                    t_index = 0;
                }
                else if (t_index >= SelectableSheets.Count)
                {
                    t_index = SelectableSheets.Count - 1;
                }

                SheetNo = (MainPageViewModel.SheetEnum)(SelectableSheets[t_index]);
            });
        }

        #endregion

        #region "Graph"

        /// <summary>Graphテキストを変更時の処理</summary>
        public void UpdateGraph()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // Builds a G-type area name from the 1-based GraphNo and assigns it to the selected
            // channel using the parent's current graph setting.
            GraphSetting.AreaName areaName = GraphSetting.GetAreaName(GraphSetting.AreaType.G, GraphNo);
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].SetAssignedAreaName(areaName, mainVM.GraphSetting);
        }

        /// <summary>Graphテキストのクリック</summary>
        public void Graph_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Graph_JogdialRotationChanged);

            GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>Graphテキストの右クリック</summary>
        public async void Graph_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // MaxItemCount is set on the type before the panel is built, so this panel and any
            // panel created afterwards allow up to 18 items.
            UctlChSettingSelectItem.MaxItemCount = 18;
            UctlChSettingSelectItem t_UctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM);
            var r = await t_UctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(Omniace.Models.GraphSetting.GraphName), GraphNo - 1);
            t_UctlChSettingSelectItem.Dispose();
            t_UctlChSettingSelectItem = null;
            if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // The 0-based panel index becomes the 1-based graph number, and UpdateGraph writes
                // the new area to the channel.
                GraphNo = r.SelectIndex + 1;
                UpdateGraph();
            }
        }

        /// <summary>Graphのフォーカス移動</summary>
        public void Graph_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Graph_JogdialRotationChanged);

            GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>Graphテキストのポインターが合う</summary>
        public void Graph_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                GraphBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>Graphテキストのポインターが外れる</summary>
        public void Graph_PointerExited(object sender, RoutedEventArgs e)
        {
            if (GraphBorderBrush != Constant.ForcusBorderColorBrush)
            {
                GraphBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>ジョグダイヤル回転値</summary>
        private async void Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            // The upper limit is the maximum division number of the Monitor or Replay graph
            // setting, read before dispatching; in any other state it stays 1, so the dial can
            // only select graph 1.
            int divitionNumber = 1;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                divitionNumber = mainVM.GraphSetting_Monitor.DivisionNumberMax;
            }
            else if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                divitionNumber = mainVM.GraphSetting_Saisei.DivisionNumberMax;
            }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int t_GraphNo = GraphNo;
                t_GraphNo = t_GraphNo + e.Delta;
                // The graph number is clamped to 1 through the division maximum; with a maximum of
                // 4, graph 3 plus a delta of +2 gives 4.
                if (t_GraphNo < 1)
                {
                    t_GraphNo = 1;
                }
                else if (t_GraphNo >= divitionNumber)
                {
                    t_GraphNo = divitionNumber;
                }

                GraphNo = t_GraphNo;
                UpdateGraph();
            });
        }

        #endregion

        #region "表示波形"

        /// <summary>表示波形チェックボックスのクリック</summary>
        public void WaveformDisplay_Click(object sender, RoutedEventArgs e)
        {
            // Copies the bound checkbox value into the channel's ChannelVisibility; unlike the
            // other edits, this has no Record check.
            RA3100.Slot[slotNo].Module.Channels[SelectedChNo].ChannelVisibility = WaveformDisplay;
        }
        #endregion

        /// <summary>
        /// 測定範囲最大値／測定範囲最小値を更新
        /// </summary>
        protected void UpdateScaleMaxMin()
        {
            // The measurable range tuple is read as maximum in Item1 and minimum in Item2.
            var t_MeasurableRangeValeu = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].GetMeasurableRangeValeu();
            ScaleMax = t_MeasurableRangeValeu.Item1;
            ScaleMin = t_MeasurableRangeValeu.Item2;
        }

        /// <summary>
        /// 測定範囲最大表示値／測定範囲最小表示値の物理単位を更新
        /// </summary>
        protected virtual void UpdateMeasurableRangeUnitText()
        {
            var t_MeasurableRangeUnit = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].GetMeasurableRangeUnit();
            string max = t_MeasurableRangeUnit.Item1;
            string min = t_MeasurableRangeUnit.Item2;

            MeasurableRangeMaxUnitText = max;
            // When both units match, the minimum's unit text is left empty so the unit appears
            // only once; a different unit is shown with a leading space, for example mV and V give
            // mV and " V".
            if (max == min)
            {
                MeasurableRangeMinUnitText = "";
            }
            else
            {
                MeasurableRangeMinUnitText = " " + min;
            }
        }

        /// <summary>活性かどうかの表示をUIに反映させる</summary>
        protected void UpdateEnabled()
        {
            // Enablement is recomputed from the GUI state and the selected channel's Active flag.
            // It runs on channel selection, on Active changes and on GUIDisplayState changes.
            Enabled = mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor;

            SheetNoEnabled = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].Active;

            SheetNoTitleForeground = SheetNoEnabled ? Constant.ActiveTitleTextColor : Constant.DisabledTitleTextColor;
            SheetNoForeground = SheetNoEnabled ? Constant.ActiveTextColor : Constant.DisabledTextColor;

            // Hit testing on the waveform checkbox requires an active channel and a GUI state
            // other than Record.
            WaveformDisplayIsHitTest = RA3100.Slot[slotNo].Module.Channels[SelectedChNo].Active && !(mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record);
        }
    }
}
