/*
 * Drives the settings panel for the two channels of the RA30_105 module in one slot.
 * ChangeDisplayCh copies the selected channel's model values into bindable properties. Edits flow
 * back in two ways: as M05 commands through ComRACentral, or by writing the channel model directly
 * and calling UpdateView. The panel is refreshed from channel, module-parameter and main
 * view-model events, each marshalled through Dispatcher. Each field is edited by clicking and
 * turning the jog dial, or by right-tapping to open a picker or input panel, while border brushes
 * track focus and hover. Dispose detaches the handlers the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime;
using System.Xml.Serialization;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Mvvm;
using Prism.Commands;
using Windows.UI.Popups;
using Windows.UI.Xaml.Media;
using Windows.Storage;
using Windows.System;

using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Windows.ApplicationModel.Resources;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.Graphics.Display;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.System.Display;
using Windows.UI;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Shapes;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Works on one slot (slotNo) of either the live or the replay RA3100 structure, chosen once in
    /// the constructor. Every read and write goes to the channel picked by SelectedChNo.
    /// </summary>
    public class UctlChSettingRA30_105ViewModel : ViewModelBase
    {
        /// <summary>
        /// The numeric values double as indexes into the slot module's Channels list (Ch1 → 0, Ch2
        /// → 1). The send methods map Ch1 to letter A and every other value to letter B in the M05
        /// parameter string.
        /// </summary>
        public enum SelectedCh
        {
            Ch1 = 0,
            Ch2 = 1
        }

        /// <summary>
        /// ActiveText holds the member matching ActiveSwitch: ON when the switch is true, OFF
        /// otherwise.
        /// </summary>
        public enum Active
        {
            [DescriptionAttribute("OFF_")]
            OFF = 0,
            [DescriptionAttribute("ON_")]
            ON = 1
        }

        /// <summary>
        /// Must be assigned by the owner before any event or jog-dial handler runs. Every one of
        /// them calls Dispatcher.RunAsync to reach the UI thread, and the constructor does not set
        /// it.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        private SelectedCh _SelectedChNo;
        /// <summary>
        /// Switching channel reloads the whole panel from the other channel. The early return means
        /// assigning the current value does nothing. Because the backing field starts at Ch1 (0),
        /// the constructor's assignment of Ch1 does not reach the body, which is why the
        /// constructor calls ChangeDisplayCh and UpdateEnabled itself.
        /// </summary>
        public SelectedCh SelectedChNo
        {
            get { return _SelectedChNo; }
            set
            {
                // 値に変化がなければ何もしない
                if (value == _SelectedChNo)
                {
                    return;
                }

                _SelectedChNo = value;
                RaisePropertyChanged("SelectedChNo");

                // Reload the displayed fields from the newly selected channel before the side menu
                // and the enable state are updated.
                ChangeDisplayCh();

                //メインの「モジュール別選択Ch」リストへも反映
                mainVM.SideMenuChSelectedChannel[slotNo] = (int)value;

                // SheetNoEnabled is read from the new channel's Active flag, so this call has to
                // come after the channel switch.
                UpdateEnabled();
            }
        }

        private bool _ActiveSwitch;
        public bool ActiveSwitch
        {
            get { return _ActiveSwitch; }
            // ActiveText is updated before the equality check, so it follows the requested value
            // even when ActiveSwitch itself does not change. ChangeDisplayCh and the rollback in
            // SendCmdActiveChange both write this property, so it tracks the model as well as the
            // user.
            set
            {
                // ActiveSwitchがONの時OFF→ONにしようとすると
                // setに入らないようになっている ONのまま
                if (value == true)
                {
                    ActiveText = Active.ON;
                }
                else
                {
                    ActiveText = Active.OFF;
                }

                // 値に変化がなければ何もしない
                if (value == _ActiveSwitch)
                {
                    return;
                }

                _ActiveSwitch = value;
                RaisePropertyChanged("ActiveSwitch");
            }
        }

        private Active _ActiveText;
        /// <summary>
        /// Raises PropertyChanged only on a real change. It is written only from the ActiveSwitch
        /// setter.
        /// </summary>
        public Active ActiveText
        {
            get { return _ActiveText; }
            set
            {
                // 値に変化がなければ何もしない
                if (value == _ActiveText)
                {
                    return;
                }

                _ActiveText = value;
                RaisePropertyChanged("ActiveText");
            }
        }

        private ModuleRA30_105Channel.InputModeEnum _InputMode;
        /// <summary>
        /// Filled from the channel by ChangeDisplayCh. SendCmdInputModeChange compares against it
        /// but never assigns it, so after a command it keeps the old value until the channel change
        /// comes back through an event and ChangeDisplayCh runs.
        /// </summary>
        public ModuleRA30_105Channel.InputModeEnum InputMode
        {
            get { return _InputMode; }
            set
            {
                SetProperty(ref _InputMode, value);
            }
        }

        /// <summary>
        /// Each editable field has a border brush with three states: UnForcus (idle), PointerOver
        /// (hovered) and Forcus (clicked and bound to the jog dial). Every brush starts idle.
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

        private Windows.UI.Xaml.Media.SolidColorBrush _InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush InputModeBorderBrush
        {
            get
            {
                return _InputModeBorderBrush;
            }
            set
            {
                SetProperty(ref _InputModeBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _VolteModeBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush VolteModeBorderBrush
        {
            get
            {
                return _VolteModeBorderBrush;
            }
            set
            {
                SetProperty(ref _VolteModeBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _ContactModeBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush ContactModeBorderBrush
        {
            get
            {
                return _ContactModeBorderBrush;
            }
            set
            {
                SetProperty(ref _ContactModeBorderBrush, value);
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

        private Windows.UI.Xaml.Media.SolidColorBrush _SignalAmplitudeBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush SignalAmplitudeBorderBrush
        {
            get
            {
                return _SignalAmplitudeBorderBrush;
            }
            set
            {
                SetProperty(ref _SignalAmplitudeBorderBrush, value);
            }
        }

        private Windows.UI.Xaml.Media.SolidColorBrush _SettingUnitBorderBrush = Constant.UnForcusBorderColorBrush;
        public Windows.UI.Xaml.Media.SolidColorBrush SettingUnitBorderBrush
        {
            get
            {
                return _SettingUnitBorderBrush;
            }
            set
            {
                SetProperty(ref _SettingUnitBorderBrush, value);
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

		private Windows.UI.Xaml.Media.SolidColorBrush _ViewSignalBorderBrush = Constant.UnForcusBorderColorBrush;
		public Windows.UI.Xaml.Media.SolidColorBrush ViewSignalBorderBrush
		{
			get
			{
				return _ViewSignalBorderBrush;
			}
			set
			{
				SetProperty(ref _ViewSignalBorderBrush, value);
			}
		}


		/// <summary>
		/// Starts in the active colours. UpdateEnabled switches this label and the value below it
		/// to the disabled colours when the selected channel is not active.
		/// </summary>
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

        private float _ViewRange;
        /// <summary>
        /// Kept in percent, that is the channel's ViewRange multiplied by 100. ChangeDisplayCh
        /// fills it, and UpdateViewRange divides by 100 when writing it back.
        /// </summary>
        public float ViewRange
        {
            get { return _ViewRange; }
            set
            {
                // 値に変化がなければ何もしない
                if (value == _ViewRange)
                {
                    return;
                }

                _ViewRange = value;                
                RaisePropertyChanged("ViewRange");
            }
        }

        private float _ViewPosition;
        /// <summary>
        /// Kept in percent of the channel's ViewPosition. For example, a model value of 0.375 shows
        /// as 37.5, and UpdateViewPosition turns 37.5 back into 0.375.
        /// </summary>
        public float ViewPosition
        {
            get { return _ViewPosition; }
            set
            {
                // 値に変化がなければ何もしない
                if (value == _ViewPosition)
                {
                    return;
                }

                _ViewPosition = value;
                RaisePropertyChanged("ViewPosition");
            }
        }

        private int _ChannelColor;
        /// <summary>
        /// An index into the channel colour list. The jog dial keeps it between 0 and 17.
        /// </summary>
        public int ChannelColor
        {
            get { return _ChannelColor; }
            set
            {
                // The model is written on every assignment, before the equality check. A jog step
                // or picker choice therefore reaches the channel at once, and the read-back in
                // ChangeDisplayCh writes the same index into the channel again.
                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ChannelColorIndex = value;

                // 値に変化がなければ何もしない
                if (value == _ChannelColor)
                {
                    return;
                }

                _ChannelColor = value;
                RaisePropertyChanged("ChannelColor");
            }
        }

        private double _SignalAmplitude;
        /// <summary>
        /// Percent of the channel's DispAmp. It is written back only through UpdateSignalAmplitude,
        /// which divides by 100.
        /// </summary>
        public double SignalAmplitude
        {
            get { return _SignalAmplitude; }
            set
            {
                // 値に変化がなければ何もしない
                if (value == _SignalAmplitude)
                {
                    return;
                }

                _SignalAmplitude = value;
                RaisePropertyChanged("SignalAmplitude");
            }
        }

        private ModuleRA30_105Channel.SettingUnitEnum _SettingUnit;
        /// <summary>
        /// Setting this property does not touch the model; UpdateSettingUnit copies it into the
        /// channel. ChangeDisplayCh reads it right after assigning it to choose how the eight area
        /// names are filled.
        /// </summary>
        public ModuleRA30_105Channel.SettingUnitEnum SettingUnit
        {
            get { return _SettingUnit; }
            set
            {
                // 値に変化がなければ何もしない
                if (value == _SettingUnit)
                {
                    return;
                }
                _SettingUnit = value;
                RaisePropertyChanged("SettingUnit");
            }
        }

        private MainPageViewModel.SheetEnum _SheetNo;
        /// <summary>
        /// SetProperty runs first so the binding updates. Then the channel's SheetNo is written on
        /// every assignment, including unchanged ones, so ChangeDisplayCh's read-back stores the
        /// same number again.
        /// </summary>
        public MainPageViewModel.SheetEnum SheetNo
        {
            get { return _SheetNo; }
            set
            {
                SetProperty(ref _SheetNo, value);

                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = (int)value;
            }
        }

        /// <summary>
        /// The owning page view model. It supplies GUIDisplayState, the sheet arrays and
        /// MainControl, with its RA3100 structures and ComRACentral.
        /// </summary>
        private MainPageViewModel mainVM;

        /// <summary>
        /// The live RA3100 or the replay copy (RA3100ForSaisei), chosen in the constructor. Note
        /// that the jog-dial registration and SendCmdActiveChange's sheet assignment go through
        /// mainVM.MainControl.RA3100 rather than this field.
        /// </summary>
        private RA3100Structure RA3100;

        /// <summary>
        /// Zero-based slot index. The M05 commands send slotNo + 1, so slot 0 is sent as "1".
        /// </summary>
        private int slotNo;

        /// <summary>
        /// Built by Sheet_Click and read by Sheet_JogdialRotationChanged. It holds the sheet
        /// numbers (1 to 3) that the jog dial may step through.
        /// </summary>
        private List<int> SelectableSheets;

        private bool _Enabled;
        /// <summary>
        /// True only while GUIDisplayState is Monitor; recomputed in UpdateEnabled.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                SetProperty(ref _Enabled, value);
            }
        }

        private bool _SheetNoEnabled;
        /// <summary>
        /// Mirrors the selected channel's Active flag, set in UpdateEnabled.
        /// </summary>
        public bool SheetNoEnabled
        {
            get { return _SheetNoEnabled; }
            set
            {
                SetProperty(ref _SheetNoEnabled, value);
            }
        }

        private GraphSetting.AreaName _Ch1AssignedAreaName = GraphSetting.AreaName.G1;
        /// <summary>
        /// The eight area names default to G1 until ChangeDisplayCh fills them. In the _1bit
        /// setting unit each one comes from its own channel property; otherwise all eight copy the
        /// channel's single AssignedAreaName.
        /// </summary>
        public GraphSetting.AreaName Ch1AssignedAreaName
        {
            get
            {
                return _Ch1AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch1AssignedAreaName, value);
            }
        }

        private GraphSetting.AreaName _Ch2AssignedAreaName = GraphSetting.AreaName.G1;
        public GraphSetting.AreaName Ch2AssignedAreaName
        {
            get
            {
                return _Ch2AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch2AssignedAreaName, value);
            }
        }

        private GraphSetting.AreaName _Ch3AssignedAreaName = GraphSetting.AreaName.G1;
        public GraphSetting.AreaName Ch3AssignedAreaName
        {
            get
            {
                return _Ch3AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch3AssignedAreaName, value);
            }
        }

        private GraphSetting.AreaName _Ch4AssignedAreaName = GraphSetting.AreaName.G1;
        public GraphSetting.AreaName Ch4AssignedAreaName
        {
            get
            {
                return _Ch4AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch4AssignedAreaName, value);
            }
        }

        private GraphSetting.AreaName _Ch5AssignedAreaName = GraphSetting.AreaName.G1;
        public GraphSetting.AreaName Ch5AssignedAreaName
        {
            get
            {
                return _Ch5AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch5AssignedAreaName, value);
            }
        }

        private GraphSetting.AreaName _Ch6AssignedAreaName = GraphSetting.AreaName.G1;
        public GraphSetting.AreaName Ch6AssignedAreaName
        {
            get
            {
                return _Ch6AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch6AssignedAreaName, value);
            }
        }

        private GraphSetting.AreaName _Ch7AssignedAreaName = GraphSetting.AreaName.G1;
        public GraphSetting.AreaName Ch7AssignedAreaName
        {
            get
            {
                return _Ch7AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch7AssignedAreaName, value);
            }
        }

        private GraphSetting.AreaName _Ch8AssignedAreaName = GraphSetting.AreaName.G1;
        public GraphSetting.AreaName Ch8AssignedAreaName
        {
            get
            {
                return _Ch8AssignedAreaName;
            }
            set
            {
                SetProperty(ref _Ch8AssignedAreaName, value);
            }
        }

        private bool _VisibilityCh1;
        /// <summary>
        /// Each of the eight VisibilityChN setters writes the value into the selected channel's
        /// matching ChannelChNVisibility before SetProperty. The channel is updated even when the
        /// value is unchanged, and ChangeDisplayCh's read-back stores each flag into the model
        /// again.
        /// </summary>
        public bool VisibilityCh1
        {
            get { return _VisibilityCh1; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh1Visibility = value;
                SetProperty(ref _VisibilityCh1, value);
            }
        }

        private bool _VisibilityCh2;
        public bool VisibilityCh2
        {
            get { return _VisibilityCh2; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh2Visibility = value;
                SetProperty(ref _VisibilityCh2, value);
            }
        }

        private bool _VisibilityCh3;
        public bool VisibilityCh3
        {
            get { return _VisibilityCh3; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh3Visibility = value;
                SetProperty(ref _VisibilityCh3, value);
            }
        }
        private bool _VisibilityCh4;
        public bool VisibilityCh4
        {
            get { return _VisibilityCh4; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh4Visibility = value;
                SetProperty(ref _VisibilityCh4, value);
            }
        }

        private bool _VisibilityCh5;
        public bool VisibilityCh5
        {
            get { return _VisibilityCh5; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh5Visibility = value;
                SetProperty(ref _VisibilityCh5, value);
            }
        }

        private bool _VisibilityCh6;
        public bool VisibilityCh6
        {
            get { return _VisibilityCh6; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh6Visibility = value;
                SetProperty(ref _VisibilityCh6, value);
            }
        }

        private bool _VisibilityCh7;
        public bool VisibilityCh7
        {
            get { return _VisibilityCh7; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh7Visibility = value;
                SetProperty(ref _VisibilityCh7, value);
            }
        }

        private bool _VisibilityCh8;
        public bool VisibilityCh8
        {
            get { return _VisibilityCh8; }
            set
            {
                (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).ChannelCh8Visibility = value;
                SetProperty(ref _VisibilityCh8, value);
            }
        }

        private bool _SettingEnable;
        /// <summary>
        /// True only when the slot status is Inserted or NewInserted, decided once in the
        /// constructor.
        /// </summary>
        public bool SettingEnable
        {
            get { return _SettingEnable; }
            set
            {
                SetProperty(ref _SettingEnable, value);
            }
        }

        private string _NotSupportedText = "";
        /// <summary>
        /// Empty unless the slot is not usable, in which case the constructor loads one of two
        /// resource messages based on the FPGA status.
        /// </summary>
        public string NotSupportedText
        {
            get { return _NotSupportedText; }
            set
            {
                SetProperty(ref _NotSupportedText, value);
            }
        }

        /// <summary>
        /// The order of steps matters. The model source is chosen before anything reads RA3100, and
        /// slotNo is stored before the slot status is checked. The channel handlers are attached
        /// before the first ChangeDisplayCh, so later model changes are not missed.
        /// </summary>
        public UctlChSettingRA30_105ViewModel(MainPageViewModel mainPageViewModel, int slotNo)
        {
            mainVM = mainPageViewModel;
            // 親ビューモデルのプロパティ変更を監視
            mainVM.PropertyChanged += MainVM_PropertyChanged;

            // 親ビューモデルから必要なデータを取得
            if (mainVM.SaiseiBtnChecked == true)
            {
                // In replay mode the panel reads the replay structure and does not subscribe to
                // ComRACentral.ModuleParamChanged, so only channel and main view-model events
                // refresh it.
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
                // Module parameter changes reported by the live connection trigger a full
                // ChangeDisplayCh.
                mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            }
            this.slotNo = slotNo;

            // Any status other than Inserted or NewInserted disables the settings and sets an
            // explanation text.
            if (RA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted
                || RA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
            {
                SettingEnable = true;
            }
            else
            {
                // MajorVerOld or MinorVerOld selects the "NeedsModuleUpdate" message. Any other
                // status selects "NeedsUpdate".
                if (RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld
                    || RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsModuleUpdate");
                }
                else
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsUpdate");
                }
                SettingEnable = false;
            }

            // _SelectedChNo already defaults to Ch1, so this assignment returns early in the
            // setter. The side menu list is not updated here, and the explicit calls below do the
            // loading.
            SelectedChNo = SelectedCh.Ch1;

            // Both channels of the slot are observed, not just the selected one, so a change on
            // the hidden channel also triggers a reload of the shown one.
            foreach (Channel c in RA3100.Slot[slotNo].Module.Channels)
            {
                c.PropertyChanged += Channel_PropertyChanged;

            }

            // Load the first channel's values into the bindable properties.
            ChangeDisplayCh();

            // Compute Enabled and the sheet enable state for the initial GUI state and channel.
            UpdateEnabled();
        }

        /// <summary>
        /// Must be called by the owner when the panel goes away. Otherwise the main view model,
        /// ComRACentral and both channels keep references to this instance through their handlers.
        /// The null checks let it run on a partly built instance.
        /// </summary>
        public void Dispose()
        {
            if (mainVM != null)
            {
                mainVM.PropertyChanged -= MainVM_PropertyChanged;
            }

            // This removal runs in replay mode too, even though the constructor subscribed only in
            // live mode.
            if (mainVM != null && mainVM.MainControl != null && mainVM.MainControl.ComRACentral != null)
            {
                mainVM.MainControl.ComRACentral.ModuleParamChanged -= ComRACentral_ModuleParamChanged;
            }

            if (RA3100 != null)
            {
                // Walks the same RA3100 slot that the constructor used, so the handlers come off
                // the same channel objects they were added to.
                foreach (Channel c in RA3100.Slot[slotNo].Module.Channels)
                {
                    c.PropertyChanged -= Channel_PropertyChanged;
                }
            }
        }
        
        /// <summary>
        /// Only GUIDisplayState matters here, since Enabled depends on it. The update is posted to
        /// the UI thread because the change may be raised from another thread.
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        UpdateEnabled();
                    });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// An Active change only affects the enable state. Every listed display property triggers a
        /// full reload through ChangeDisplayCh, and anything else is ignored. The work is queued on
        /// the dispatcher because channel events may be raised off the UI thread.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Active":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        UpdateEnabled();
                    });
                    break;
                case "ChannelColorIndex":
                case "ViewPosition":
                case "ViewRange":
                case "ViewMax":
                case "ViewMin":
                case "SheetNo":
                case "DispAmp":
                case "SettingUnit":
                case "AssignedAreaName":
                case "ChannelCh1AssignedAreaName":
                case "ChannelCh2AssignedAreaName":
                case "ChannelCh3AssignedAreaName":
                case "ChannelCh4AssignedAreaName":
                case "ChannelCh5AssignedAreaName":
                case "ChannelCh6AssignedAreaName":
                case "ChannelCh7AssignedAreaName":
                case "ChannelCh8AssignedAreaName":
                case "ChannelCh1Visibility":
                case "ChannelCh2Visibility":
                case "ChannelCh3Visibility":
                case "ChannelCh4Visibility":
                case "ChannelCh5Visibility":
                case "ChannelCh6Visibility":
                case "ChannelCh7Visibility":
                case "ChannelCh8Visibility":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        ChangeDisplayCh();
                    });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any module parameter change from the live connection reloads the displayed channel on
        /// the UI thread.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ChangeDisplayCh();
            });
        }

        private void ChangeDisplayCh()
        {
            // The slot's module must be a ModuleRA30_105 whose channels are ModuleRA30_105Channel;
            // the "as" casts below give null for any other type.
            bool onTrue = true;
            // 表示チャンネルに設定する
            ModuleRA30_105Channel ch = (RA3100.Slot[slotNo].Module as ModuleRA30_105).Channels[(int)SelectedChNo] as ModuleRA30_105Channel;

            // ActiveSwitch is set to true or false to match the channel's Active flag, which also
            // updates ActiveText.
            bool active = ch.Active;
            if (active == true)
            {
                if (active == onTrue)
                {
                    ActiveSwitch = true;
                }
            }
            else
            {
                ActiveSwitch = false;
            }
            InputMode = ch.InputMode;
            VolteMode = ch.VolteMode;
            ContactMode = ch.ContactMode;
            // Each value goes through decimal before the multiplication. The float-to-decimal
            // conversion keeps at most seven significant digits, so a model value of 0.123f
            // becomes 0.123, then exactly 12.3, and not a binary tail such as 12.30000019.
            ViewPosition = (float)((decimal)ch.ViewPosition * 100);
            ViewRange = (float)((decimal)ch.ViewRange * 100);
            SignalAmplitude = (double)((decimal)ch.DispAmp * 100);
            SettingUnit = ch.SettingUnit;
            // These setters write back into the channel. ChannelColor and SheetNo store the value
            // they just read, so the model keeps the same value.
            ChannelColor = ch.ChannelColorIndex;
            SheetNo = (MainPageViewModel.SheetEnum)ch.SheetNo;
            // In _1bit each of the eight area names is taken from its own channel property. In any
            // other unit, all eight repeat the channel's single AssignedAreaName.
            if (SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
            {
                Ch1AssignedAreaName = ch.ChannelCh1AssignedAreaName;
                Ch2AssignedAreaName = ch.ChannelCh2AssignedAreaName;
                Ch3AssignedAreaName = ch.ChannelCh3AssignedAreaName;
                Ch4AssignedAreaName = ch.ChannelCh4AssignedAreaName;
                Ch5AssignedAreaName = ch.ChannelCh5AssignedAreaName;
                Ch6AssignedAreaName = ch.ChannelCh6AssignedAreaName;
                Ch7AssignedAreaName = ch.ChannelCh7AssignedAreaName;
                Ch8AssignedAreaName = ch.ChannelCh8AssignedAreaName;
            }
            else
            {
                Ch1AssignedAreaName = ch.AssignedAreaName;
                Ch2AssignedAreaName = Ch1AssignedAreaName;
                Ch3AssignedAreaName = Ch1AssignedAreaName;
                Ch4AssignedAreaName = Ch1AssignedAreaName;
                Ch5AssignedAreaName = Ch1AssignedAreaName;
                Ch6AssignedAreaName = Ch1AssignedAreaName;
                Ch7AssignedAreaName = Ch1AssignedAreaName;
                Ch8AssignedAreaName = Ch1AssignedAreaName;
            }
            // The eight VisibilityChN setters also write each flag back into the same channel.
            VisibilityCh1 = ch.ChannelCh1Visibility;
            VisibilityCh2 = ch.ChannelCh2Visibility;
            VisibilityCh3 = ch.ChannelCh3Visibility;
            VisibilityCh4 = ch.ChannelCh4Visibility;
            VisibilityCh5 = ch.ChannelCh5Visibility;
            VisibilityCh6 = ch.ChannelCh6Visibility;
            VisibilityCh7 = ch.ChannelCh7Visibility;
            VisibilityCh8 = ch.ChannelCh8Visibility;
        }

        /// <summary>
        /// Sends the current ActiveSwitch as the on/off field of an M05 command for the selected
        /// channel. If the reply is not ACK, ActiveSwitch is reset from the channel's Active flag,
        /// so the toggle shows the model's state again.
        /// </summary>
        public async void SendCmdActiveChange()
        {
            bool onTrue = true;
            // Parameter layout: slot number, channel letter, on/off, then seven empty fields. For
            // slotNo 2, Ch1 and the switch on, the string is "3,A,1,,,,,,,".
            if (SelectedChNo == SelectedCh.Ch1)
            {
                // CH1  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット + 名前
                ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                    (slotNo + 1).ToString() + ",A," + Convert.ToInt32(ActiveSwitch) + ",,,,,,,");
                if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                {

                }
                else
                {
                    // Rollback reads the channel from RA3100, which in replay mode is the replay
                    // structure.
                    bool active = (RA3100.Slot[slotNo].Module as ModuleRA30_105).Channels[(int)SelectedChNo].Active;
                    if (active == true)
                    {
                        if (active == onTrue)
                        {
                            ActiveSwitch = true;
                        }
                    }
                    else
                    {
                        ActiveSwitch = false;
                    }
                }
            }
            else
            {
                // CH2  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット 
                ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                    (slotNo + 1).ToString() + ",B," + Convert.ToInt32(ActiveSwitch) + ",,,,,,,");
                // Same layout as Ch1 but with letter B. For slotNo 0 and the switch off:
                // "1,B,0,,,,,,,".
                if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                {

                }
                else
                {
                    bool active = (RA3100.Slot[slotNo].Module as ModuleRA30_105).Channels[(int)SelectedChNo].Active;
                    if (active == true)
                    {
                        if (active == onTrue)
                        {
                            ActiveSwitch = true;
                        }
                    }
                    else
                    {
                        ActiveSwitch = false;
                    }
                }
            }

            // This runs after any rollback, whether or not the command was acknowledged. When the
            // switch ends up on, the live channel's SheetNo is set from
            // mainVM.GetAddingSheetNumber(5, true).
            if (ActiveSwitch)
            {
                mainVM.MainControl.RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = mainVM.GetAddingSheetNumber(5, true);
            }
        }

        /// <summary>
        /// Focuses the colour field. It binds the jog dial to this field and shows the focus
        /// border, but does nothing while recording.
        /// </summary>
        public void ChannelColor_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ChannelColor_JogdialRotationChanged);
            ChannelColorBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the item picker for the channel colour list with the current index preselected.
        /// Only an OK result changes ChannelColor, which writes the channel immediately.
        /// </summary>
        public async void ChannelColor_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            using (UctlChSettingSelectItem selectPanelControl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult = await selectPanelControl.ShowSelectItemPanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("Color_"),
                    typeof(MainPageViewModel.ChannelColorEnum), ChannelColor);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    ChannelColor = selectResult.SelectIndex;
                }
            }
        }

        /// <summary>
        /// Detaches the jog-dial handler and drops the focus border in every GUI state, so a field
        /// focused before recording started is released too.
        /// </summary>
        public void ChannelColor_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ChannelColor_JogdialRotationChanged);
             ChannelColorBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Hover highlighting never replaces the focus border, so a focused field stays marked
        /// while the pointer moves over it.
        /// </summary>
        public void ChannelColor_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ChannelColorBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ChannelColorBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// Returns the border to idle only when the field is not focused.
        /// </summary>
        public void ChannelColor_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ChannelColorBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ChannelColorBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Each step moves the colour index by e.Delta, clamped to 0 to 17. For example, index 16
        /// with a delta of +3 gives 19, which is clamped to 17. The ChannelColor setter then writes
        /// the channel.
        /// </summary>
        private async void ChannelColor_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int temp = ChannelColor;
                temp += e.Delta;
                if (temp < 0)
                {
                    temp = 0;
                }
                else if (temp >= 18)
                {
                    temp = 17;
                }
                ChannelColor = temp;
            });
        }

        private ModuleRA30_105Channel.VolteModeEnum _VolteMode;
        /// <summary>
        /// Filled only from the channel by ChangeDisplayCh. SendCmdVolteModeChange compares against
        /// it without assigning it.
        /// </summary>
        public ModuleRA30_105Channel.VolteModeEnum VolteMode
        {
            get { return _VolteMode; }
            set
            {
                SetProperty(ref _VolteMode, value);
            }
        }

        private ModuleRA30_105Channel.ContactModeEnum _ContactMode;
        /// <summary>
        /// Filled only from the channel by ChangeDisplayCh. SendCmdContactModeChange compares
        /// against it without assigning it.
        /// </summary>
        public ModuleRA30_105Channel.ContactModeEnum ContactMode
        {
            get { return _ContactMode; }
            set
            {
                SetProperty(ref _ContactMode, value);
            }
        }

        /// <summary>
        /// Sends nothing when the requested mode equals the displayed one. This is how the jog
        /// dial's clamped end values avoid resending the same setting. The displayed InputMode is
        /// not changed here.
        /// </summary>
        public async void SendCmdInputModeChange(ModuleRA30_105Channel.InputModeEnum inputMode)
        {
            // 現状の設定(InputMode)と引数(inputMode)が異なる時のみ送信
            if (InputMode != inputMode)
            {
                // The input mode goes in the fourth field, after an empty on/off field. For slotNo
                // 1, Ch1 and mode 1, the string is "2,A,,1,,,,,,".
                if (SelectedChNo == SelectedCh.Ch1)
                {
                    // CH1  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット + 名前
                    ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                        (slotNo + 1).ToString() + ",A,,"+ ((int)inputMode).ToString() + ",,,,,,");
                    if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                    {

                    }
                }
                else
                {
                    // CH2  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット 
                    ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                        (slotNo + 1).ToString() + ",B,,"+ ((int)inputMode).ToString() + ",,,,,,");
                    if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Input mode, threshold voltage and contact mode can only be edited in Monitor state;
        /// every other state blocks them. The other fields block only Record.
        /// </summary>
        public void InputMode_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputMode_JogdialRotationChanged);
            InputModeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// An OK choice is sent as a command rather than stored, so the field changes only after
        /// the channel reports the new mode.
        /// </summary>
        public async void InputMode_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            using (UctlChSettingSelectItem selectPanelControl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult = await selectPanelControl.ShowSelectItemPanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputSignal_"),
                    typeof(ModuleRA30_105Channel.InputModeEnum), (int)InputMode);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputModeChange((ModuleRA30_105Channel.InputModeEnum)selectResult.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Releases the jog dial from this field in any GUI state.
        /// </summary>
        public void InputMode_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputMode_JogdialRotationChanged);
            InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void InputMode_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputModeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void InputMode_PointerExited(object sender, RoutedEventArgs e)
        {
            if (InputModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                InputModeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// The candidate is clamped to 0 to 1. At the ends the clamp returns the current value, so
        /// SendCmdInputModeChange sees no difference and sends nothing. For example, mode 1 with a
        /// delta of +2 gives 3, clamped to 1, so no command is sent.
        /// </summary>
        private async void InputMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int temp = (int)InputMode;
                temp += e.Delta;
                if (temp < 0)
                {
                    temp = 0;
                }
                else if (temp > 1)
                {
                    temp = 1;
                }
                SendCmdInputModeChange((ModuleRA30_105Channel.InputModeEnum)temp);
            });
        }

        /// <summary>
        /// Sends only when the requested threshold-voltage mode differs from the displayed
        /// VolteMode, and leaves VolteMode itself untouched.
        /// </summary>
        public async void SendCmdVolteModeChange(ModuleRA30_105Channel.VolteModeEnum volteMode)
        {
            // 現状の設定(volteMode)と引数(VolteMode)が異なる時のみ送信
            if (VolteMode != volteMode)
            {
                // The voltage mode goes in the fifth field. For slotNo 0, Ch2 and mode 2, the
                // string is "1,B,,,2,,,,,".
                if (SelectedChNo == SelectedCh.Ch1)
                {
                    // CH1  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット + 名前
                    ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                        (slotNo + 1).ToString() + ",A,,,"+ ((int)volteMode).ToString() + ",,,,,");
                    if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                    {

                    }
                }
                else
                {
                    // CH2  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット 
                    ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                        (slotNo + 1).ToString() + ",B,,,"+((int)volteMode).ToString() + ",,,,,");
                    if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                    {

                    }
                }
            }
        }

        public void VolteMode_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(VolteMode_JogdialRotationChanged);
            VolteModeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the picker over the voltage mode list with the current mode preselected. An OK
        /// choice goes out as a command.
        /// </summary>
        public async void VolteMode_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            using (UctlChSettingSelectItem selectPanelControl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult = await selectPanelControl.ShowSelectItemPanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("ThresholdVoltage_"),
                    typeof(ModuleRA30_105Channel.VolteModeEnum), (int)VolteMode);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdVolteModeChange((ModuleRA30_105Channel.VolteModeEnum)selectResult.SelectIndex);
                }
            }
        }

        public void VolteMode_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(VolteMode_JogdialRotationChanged);
            VolteModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void VolteMode_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (VolteModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                VolteModeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void VolteMode_PointerExited(object sender, RoutedEventArgs e)
        {
            if (VolteModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                VolteModeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// The candidate is clamped to 0 to 2. A step that would pass either end sends nothing,
        /// because the clamped value equals the current mode.
        /// </summary>
        private async void VolteMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int temp = (int)VolteMode;
                temp += e.Delta;
                if (temp < 0)
                {
                    temp = 0;
                }
                else if (temp > 2)
                {
                    temp = 2;
                }
                SendCmdVolteModeChange((ModuleRA30_105Channel.VolteModeEnum)temp);
            });
        }

        /// <summary>
        /// Sends only when the requested contact mode differs from the displayed ContactMode.
        /// </summary>
        public async void SendCmdContactModeChange(ModuleRA30_105Channel.ContactModeEnum contactMode)
        {
            // 現状の設定(contactMode)と引数(ContactMode)が異なる時のみ送信
            if (ContactMode != contactMode)
            {
                // The contact mode is the sixth and last field, with no trailing commas. For
                // slotNo 3, Ch1 and mode 2, the string is "4,A,,,,2".
                if (SelectedChNo == SelectedCh.Ch1)
                {
                    // CH1  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット + 名前
                    ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                        (slotNo + 1).ToString() + ",A,,,,"+ ((int)contactMode).ToString());
                    if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                    {

                    }
                }
                else
                {
                    // CH2  設定要求コマンド送信= M05 = スロット番号 + ch番号 + on/off + 測定ユニット 
                    ComRACentral.CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
                        (slotNo + 1).ToString() + ",B,,,,"+((int)contactMode).ToString());
                    if (cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
                    {

                    }
                }
            }
        }

        public void ContactMode_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ContactMode_JogdialRotationChanged);
            ContactModeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the picker over the contact mode list. An OK choice is sent as a command, not
        /// stored.
        /// </summary>
        public async void ContactMode_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            using (UctlChSettingSelectItem selectPanelControl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult = await selectPanelControl.ShowSelectItemPanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("ThresholdResistance_"),
                    typeof(ModuleRA30_105Channel.ContactModeEnum), (int)ContactMode);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdContactModeChange((ModuleRA30_105Channel.ContactModeEnum)selectResult.SelectIndex);
                }
            }
        }

        public void ContactMode_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ContactMode_JogdialRotationChanged);
            ContactModeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void ContactMode_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ContactModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ContactModeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void ContactMode_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ContactModeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ContactModeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Same clamp as the voltage mode, 0 to 2, so a step past either end produces no command.
        /// </summary>
        private async void ContactMode_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor) return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int temp = (int)ContactMode;
                temp += e.Delta;
                if (temp < 0)
                {
                    temp = 0;
                }
                else if (temp > 2)
                {
                    temp = 2;
                }
                SendCmdContactModeChange((ModuleRA30_105Channel.ContactModeEnum)temp);
            });
        }

        /// <summary>
        /// Writes the percent value back as a fraction and asks the channel to redraw. In Record
        /// state nothing is written, even though the jog and input handlers may already have
        /// changed ViewPosition.
        /// </summary>
        public void UpdateViewPosition()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            // Dividing in decimal keeps one-decimal percentages exact: 37.5 becomes 0.375 before
            // the cast to float.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewPosition = (float)((decimal)ViewPosition / 100);
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].UpdateView();
        }

        /// <summary>
        /// Binds the jog dial to the view position while not recording.
        /// </summary>
        public void ViewPosition_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ViewPosition_JogdialRotationChanged);
            ViewPositionBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public void ViewPosition_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ViewPosition_JogdialRotationChanged);
            ViewPositionBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void ViewPosition_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ViewPositionBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewPositionBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void ViewPosition_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ViewPositionBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewPositionBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Fine mode moves the value by 0.1 per step and coarse mode by 1.0. The unclamped sum is
        /// assigned first and then pulled back into 0 to 100. For example, 99.5 with a fine delta
        /// of +8 becomes 100.3, which raises PropertyChanged, and then becomes 100.
        /// </summary>
        private async void ViewPosition_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                decimal temp = (decimal)ViewPosition;
                decimal coefficient = 0.1m;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    coefficient = 1.0m;
                }

                temp += e.Delta * coefficient;

                ViewPosition = (float)temp;

                if (ViewPosition < 0)
                {
                    ViewPosition = 0;
                }
                else if (ViewPosition > 100)
                {
                    ViewPosition = 100;
                }
                // Pushes the clamped value to the channel and redraws.
                UpdateViewPosition();
            });
        }

        /// <summary>
        /// Shows a numeric input panel with one decimal place and limits of 0 to 100, starting from
        /// the current view position.
        /// </summary>
        public async void ViewPosition_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            using (UctlInputValuePanel inputPanelControl = new UctlInputValuePanel(mainVM))
            {
                inputPanelControl.DecimalPlace = 1;
                // ViewPosition is converted to double through its string form, so a float such as
                // 12.3 arrives as 12.3 and not as its widened binary value.
                UctlInputValuePanel.Result valueResult = await inputPanelControl.ShowInputValuePanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("ViewPosition_"),
                    ResourceLoader.GetForViewIndependentUse().GetString("ViewPositionDescription"),
                    double.Parse(ViewPosition.ToString()), 100d, 0d);
                if (valueResult.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                {
                    // The entered value is formatted with Constant.ViewPositionFormat and parsed
                    // back, so the stored number matches what the format displays.
                    ViewPosition = float.Parse(Utility.GetDisplayNumText((double)valueResult.InputValue, Constant.ViewPositionFormat));
                    // The model update is posted to the dispatcher after the input panel closes.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        UpdateViewPosition();
                    });
                }
            }
        }

        /// <summary>
        /// Writes ViewRange back to the channel as a fraction (percent / 100) and redraws. In
        /// Record state nothing is written.
        /// </summary>
        public void UpdateViewRange()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewRange = (float)((decimal)ViewRange / 100);
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].UpdateView();
        }

        public void ViewRange_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            // Binds the jog dial to the view range while not recording.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ViewRange_JogdialRotationChanged);
            ViewRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public void ViewRange_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ViewRange_JogdialRotationChanged);
            ViewRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void ViewRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ViewRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewRangeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void ViewRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ViewRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewRangeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Same step sizes as the view position: 0.1 in fine mode and 1.0 in coarse mode. Unlike
        /// the position handler, the sum is compared with Constant.YTChartViewRangeMin and Max
        /// (times 100) before it is assigned, so an out-of-range value never reaches ViewRange.
        /// </summary>
        private async void ViewRange_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                decimal temp = (decimal)ViewRange;
                decimal coefficient = 0.1m;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    coefficient = 1.0m;
                }

                temp += e.Delta * coefficient;
                if (temp < Constant.YTChartViewRangeMin * 100)
                {
                    ViewRange = (float)(Constant.YTChartViewRangeMin * 100);
                }
                else if (temp > Constant.YTChartViewRangeMax * 100)
                {
                    ViewRange = (float)(Constant.YTChartViewRangeMax * 100);
                }
                else
                {
                    ViewRange = (float)temp;
                }
                UpdateViewRange();
            });
        }

        /// <summary>
        /// Shows the numeric input panel with one decimal place, limited by the chart view-range
        /// constants scaled to percent.
        /// </summary>
        public async void ViewRange_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            using (UctlInputValuePanel inputPanelControl = new UctlInputValuePanel(mainVM))
            {
                inputPanelControl.DecimalPlace = 1;
                UctlInputValuePanel.Result valueResult = await inputPanelControl.ShowInputValuePanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("ViewRange_"),
                    ResourceLoader.GetForViewIndependentUse().GetString("ViewRangeDescription"),
                    double.Parse(ViewRange.ToString()), (double)Constant.YTChartViewRangeMax * 100d, (double)Constant.YTChartViewRangeMin * 100d);

                if (valueResult.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                {
                    // The entered value is formatted with Constant.ViewRangeFormat and parsed back
                    // before it is stored and pushed to the channel.
                    ViewRange = float.Parse(Utility.GetDisplayNumText((double)valueResult.InputValue, Constant.ViewRangeFormat));
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        UpdateViewRange();
                    });
                }
            }
        }

        /// <summary>
        /// Writes SignalAmplitude to the channel's DispAmp as a fraction through decimal, so 42.5
        /// becomes 0.425, then redraws. In Record state nothing is written.
        /// </summary>
        public void UpdateSignalAmplitude()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).DispAmp = (double)((decimal)SignalAmplitude / 100);
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].UpdateView();
        }

        public void SignalAmplitude_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            // Binds the jog dial to the signal amplitude while not recording.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(SignalAmplitude_JogdialRotationChanged);
            SignalAmplitudeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public void SignalAmplitude_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(SignalAmplitude_JogdialRotationChanged);
            SignalAmplitudeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void SignalAmplitude_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (SignalAmplitudeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SignalAmplitudeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void SignalAmplitude_PointerExited(object sender, RoutedEventArgs e)
        {
            if (SignalAmplitudeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SignalAmplitudeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Fine mode steps by 0.1 and coarse mode by 1.0. The result is clamped to 0 to 100 before
        /// assignment, so 99.8 with a coarse delta of +1 gives 100.
        /// </summary>
        private async void SignalAmplitude_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                decimal temp = (decimal)SignalAmplitude;
                decimal coefficient = 0.1m;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    coefficient = 1.0m;
                }

                temp += e.Delta * coefficient;
                if (temp < 0)
                {
                    SignalAmplitude = 0;
                }
                else if (temp > 100)
                {
                    SignalAmplitude = 100; 
                }
                else
                {
                    SignalAmplitude = (double)temp;
                }
                UpdateSignalAmplitude();
            });
        }

        /// <summary>
        /// Opens the numeric input panel with one decimal place and limits of 0 to 100. The current
        /// amplitude is passed as a double directly.
        /// </summary>
        public async void SignalAmplitude_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            using (UctlInputValuePanel inputPanelControl = new UctlInputValuePanel(mainVM))
            {
                inputPanelControl.DecimalPlace = 1;
                UctlInputValuePanel.Result valueResult = await inputPanelControl.ShowInputValuePanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("SignalAmplitude_"),
                    ResourceLoader.GetForViewIndependentUse().GetString("SignalAmplitudeDescription"),
                    SignalAmplitude, 100d, 0d);
                if (valueResult.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                {
                    // The entered value is formatted with Constant.DispAmpFormat and parsed back,
                    // then written to the channel on the dispatcher.
                    SignalAmplitude = double.Parse(Utility.GetDisplayNumText((double)valueResult.InputValue, Constant.DispAmpFormat));
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        UpdateSignalAmplitude();
                    });
                }
            }
        }

        /// <summary>
        /// Copies SettingUnit into the channel and redraws. The change in unit reaches the area
        /// names only when a later channel event runs ChangeDisplayCh.
        /// </summary>
        public void UpdateSettingUnit()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo] as ModuleRA30_105Channel).SettingUnit = SettingUnit;
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].UpdateView();
        }

        public void SettingUnit_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(SettingUnit_JogdialRotationChanged);
            SettingUnitBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// The picker offers the setting unit list. An OK choice is stored and written to the
        /// channel straight away.
        /// </summary>
        public async void SettingUnit_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            using (UctlChSettingSelectItem selectPanelControl = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult = await selectPanelControl.ShowSelectItemPanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("SettingUnit_"),
                    typeof(ModuleRA30_105Channel.SettingUnitEnum), (int)SettingUnit);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SettingUnit = (ModuleRA30_105Channel.SettingUnitEnum)selectResult.SelectIndex;
                    UpdateSettingUnit();
                }
            }
        }

        public void SettingUnit_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(SettingUnit_JogdialRotationChanged);
            SettingUnitBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void SettingUnit_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (SettingUnitBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SettingUnitBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void SettingUnit_PointerExited(object sender, RoutedEventArgs e)
        {
            if (SettingUnitBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SettingUnitBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Steps through setting units 0 and 1, clamped at both ends. Unlike the mode handlers, it
        /// writes the channel even when the clamped value equals the current one.
        /// </summary>
        private async void SettingUnit_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int temp = (int)SettingUnit;
                temp += e.Delta;
                if (temp < 0)
                {
                    temp = 0;
                }
                else if (temp > 1)
                {
                    temp = 1;
                }
                SettingUnit = (ModuleRA30_105Channel.SettingUnitEnum)temp;
                UpdateSettingUnit();
            });
        }

		/// <summary>
		/// Decides which sheets the jog dial may cycle through, then binds the dial. A sheet is
		/// selectable when its wave count plus 8 does not exceed Constant.YTChartWaveNum, or when
		/// it is the channel's current sheet. For example, sheet 2 qualifies when its WaveCount is
		/// at most YTChartWaveNum - 8.
		/// </summary>
		public void Sheet_Click(object sender, RoutedEventArgs e)
		{
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            int sheet1WaveCount;
            int sheet2WaveCount;
            int sheet3WaveCount;
            // Replay uses its own sheet settings, so the counts are taken from
            // SheetSettingArrayReplay in that state.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                sheet1WaveCount = mainVM.SheetSettingArrayReplay[0].WaveCount;
                sheet2WaveCount = mainVM.SheetSettingArrayReplay[1].WaveCount;
                sheet3WaveCount = mainVM.SheetSettingArrayReplay[2].WaveCount;
            }
            else
            {
                sheet1WaveCount = mainVM.SheetSettingArray[0].WaveCount;
                sheet2WaveCount = mainVM.SheetSettingArray[1].WaveCount;
                sheet3WaveCount = mainVM.SheetSettingArray[2].WaveCount;
            }
            
            // The list is rebuilt on each click, so it reflects the wave counts at the moment of
            // focus, not later changes.
            SelectableSheets = new List<int>();
            if (sheet1WaveCount + 8 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet1)
            {
                SelectableSheets.Add(1);
            }
            if (sheet2WaveCount + 8 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet2)
            {
                SelectableSheets.Add(2);
            }
            if (sheet3WaveCount + 8 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet3)
            {
                SelectableSheets.Add(3);
            }

			mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Sheet_JogdialRotationChanged);
			SheetBorderBrush = Constant.ForcusBorderColorBrush;
		}

		/// <summary>
		/// Before showing the picker, each sheet whose wave count plus one would exceed
		/// Constant.YTChartWaveNum is disabled, unless it is the channel's current sheet. Replay
		/// reads the replay sheet settings.
		/// </summary>
		public async void Sheet_RightTapped(object sender, RoutedEventArgs e)
		{
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            using (UctlChSettingSelectItem selectPanelControl = new UctlChSettingSelectItem(mainVM))
            {
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    if (mainVM.SheetSettingArrayReplay[0].WaveCount + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet1)
                    {
                        selectPanelControl.SetItemDisable(0);
                    }
                    if (mainVM.SheetSettingArrayReplay[1].WaveCount + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet2)
                    {
                        selectPanelControl.SetItemDisable(1);
                    }
                    if (mainVM.SheetSettingArrayReplay[2].WaveCount + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet3)
                    {
                        selectPanelControl.SetItemDisable(2);
                    }
                }
                else
                {
                    if (mainVM.SheetSettingArray[0].WaveCount + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet1)
                    {
                        selectPanelControl.SetItemDisable(0);
                    }
                    if (mainVM.SheetSettingArray[1].WaveCount + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet2)
                    {
                        selectPanelControl.SetItemDisable(1);
                    }
                    if (mainVM.SheetSettingArray[2].WaveCount + 1 > Constant.YTChartWaveNum && SheetNo != MainPageViewModel.SheetEnum.Sheet3)
                    {
                        selectPanelControl.SetItemDisable(2);
                    }
                }

                // The picker works with zero-based indexes while SheetNo counts from one. SheetNo
                // - 1 preselects the current sheet, and the chosen index + 1 is stored back, which
                // also writes the channel.
                UctlChSettingSelectItem.Result selectResult = await selectPanelControl.ShowSelectItemPanelAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("Sheet__"),
                    typeof(MainPageViewModel.SheetEnum), (int)SheetNo - 1);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SheetNo = (MainPageViewModel.SheetEnum)(selectResult.SelectIndex + 1);
                }
            }
        }

		public void Sheet_LostFocus(object sender, RoutedEventArgs e)
		{
			// Releases the jog dial from the sheet field in any GUI state.
			mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Sheet_JogdialRotationChanged);
			SheetBorderBrush = Constant.UnForcusBorderColorBrush;
		}

		public void Sheet_PointerEntered(object sender, RoutedEventArgs e)
		{
			if (SheetBorderBrush != Constant.ForcusBorderColorBrush )
			{
				SheetBorderBrush = Constant.PointerOverBorderColorBrush;
			};
		}

		public void Sheet_PointerExited(object sender, RoutedEventArgs e)
		{
			if (SheetBorderBrush != Constant.ForcusBorderColorBrush)
			{
				SheetBorderBrush = Constant.UnForcusBorderColorBrush;

			}
		}
		/// <summary>
		/// Moves through SelectableSheets by position, so sheets that were filtered out are
		/// skipped. With [1, 3] and Sheet3 selected, the index is 1; a delta of -1 gives Sheet1,
		/// and -2 is clamped to index 0, which also gives Sheet1.
		/// </summary>
		private async void Sheet_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
		{
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

			await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
                int index = SelectableSheets.IndexOf((int)SheetNo);
                index += e.Delta;

                if (index < 0)
                {
                    index = 0;
                }
                else if (index >= SelectableSheets.Count)
                {
                    index = SelectableSheets.Count - 1;
                }

                SheetNo = (MainPageViewModel.SheetEnum)SelectableSheets[index];
			});
		}

		/// <summary>
		/// Opens the graph dialog for the selected channel and disposes it when the dialog closes.
		/// Nothing opens while recording.
		/// </summary>
		public async void ViewSignal_Click(object sender, RoutedEventArgs e)
		{
			if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            ModuleRA30_105Channel ch = (RA3100.Slot[slotNo].Module as ModuleRA30_105).Channels[(int)SelectedChNo] as ModuleRA30_105Channel;
            using (UctlChSettingRA30_105Graph graphPanel = new UctlChSettingRA30_105Graph(mainVM, ch))
            {
                await graphPanel.ShowDialogAsync();
            }
        }
        
        public void ViewSignal_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (SheetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewSignalBorderBrush = Constant.PointerOverBorderColorBrush;
            };
        }

        public void ViewSignal_PointerExited(object sender, RoutedEventArgs e)
        {
            if (SheetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ViewSignalBorderBrush = Constant.UnForcusBorderColorBrush;

            }
        }

        /// <summary>
        /// Right taps from touch are ignored. Only mouse or pen right taps open the graph dialog,
        /// which is the same dialog the click opens.
        /// </summary>
        public async void ViewSignal_RightTapped(object sender, Windows.UI.Xaml.Input.RightTappedRoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) return;

            if (e.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                ModuleRA30_105Channel ch = (RA3100.Slot[slotNo].Module as ModuleRA30_105).Channels[(int)SelectedChNo] as ModuleRA30_105Channel;
                using (UctlChSettingRA30_105Graph graphPanel = new UctlChSettingRA30_105Graph(mainVM, ch))
                {
                    await graphPanel.ShowDialogAsync();
                }
            }
        }

        /// <summary>
        /// Recomputes the state-dependent flags. The whole panel is editable only in Monitor, and
        /// the sheet field only when the selected channel is active. The sheet label and value
        /// switch between active and disabled colours to match.
        /// </summary>
        private void UpdateEnabled()
        {
            Enabled = mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor;

            SheetNoEnabled = RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].Active;
            SheetNoTitleForeground = SheetNoEnabled ? Constant.ActiveTitleTextColor : Constant.DisabledTitleTextColor;
            SheetNoForeground = SheetNoEnabled ? Constant.ActiveTextColor : Constant.DisabledTextColor;
        }
    }
}
