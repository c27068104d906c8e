/*
 * Backs the environment settings tab: it copies the device's OS settings into bindable properties
 * and sends the user's changes back as device commands. Those settings are computer name, time
 * zone and daylight saving, language, display brightness, display turn-off delay and buzzer.
 * Initialize links it to the main view model, and whenever the settings pivot shows this tab,
 * Update copies in the device's current values with IsCmdEnabled cleared so the property-change
 * handler does not echo them back as O02 or O04 commands. Brightness and turn-off delay share the
 * O04 command, so each send carries the last known value of the other, held in BrightnessValue and
 * TurnOffDisplay. Time zone work rereads GUI.ini to decide whether daylight saving may be offered,
 * and a NAK reply restores the device's stored values.
 */
using System;
using System.Collections.Generic;
using Prism.Windows.Validation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml;
using Omniace.Converters;
using Omniace.Models;
using System.Threading.Tasks;
using Windows.UI.Popups;
using Windows.Storage;
using Omniace.UserControls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Derives from ValidatableBindableBase, so every setter below goes through SetProperty and
    /// raises PropertyChanged only when the value actually changes; that notification is what
    /// drives the command sends in UctlSettingEnvironmentViewModel_PropertyChanged.
    /// </summary>
    public class UctlSettingEnvironmentViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// Set by Initialize; device reads and command sends all go through its MainControl, so the
        /// handlers and button clicks assume Initialize has already run.
        /// </summary>
        public MainPageViewModel ViewModel { get; set; } = null;

        //currentOS setting
        private string _ComputerName;
        public string ComputerName { get => _ComputerName; set => SetProperty(ref _ComputerName, value); }
        /// <summary>
        /// System time zones captured once when the view model is built; Initialize, UpdateTimeZone
        /// and SendCmdTimeZone search this collection, and the device's zone is matched by
        /// TimeZoneInfo.Id.
        /// </summary>
        private IReadOnlyCollection<TimeZoneInfo> _TimeZoneInfos = TimeZoneInfo.GetSystemTimeZones();
        public IReadOnlyCollection<TimeZoneInfo> TimeZoneInfos { get => _TimeZoneInfos; set => SetProperty(ref _TimeZoneInfos, value); }
        /// <summary>
        /// Whether the daylight-saving toggle may be used, derived from the zone's
        /// SupportsDaylightSavingTime and any TimeZoneNotSupportDST cutoff in GUI.ini.
        /// </summary>
        private bool _IsEnabledDaylightSavingTime;
        public bool IsEnabledDaylightSavingTime { get => _IsEnabledDaylightSavingTime; set => SetProperty(ref _IsEnabledDaylightSavingTime, value); }
        /// <summary>
        /// Changing this sends nothing by itself; the toggle button and SendCmdTimeZone send it as
        /// the second field of the O02 payload.
        /// </summary>
        private bool _DaylightSavingTime;
        public bool DaylightSavingTime { get => _DaylightSavingTime; set => SetProperty(ref _DaylightSavingTime, value); }

        /// <summary>
        /// Gate for the three SendCmd methods: while false, property changes made while copying
        /// device values in are not sent back. Update and both NAK revert paths clear it around
        /// their writes.
        /// </summary>
        private bool IsCmdEnabled = true;
        /// <summary>
        /// Pairs a language enum value with the text shown for it, so lists can bind DisplayText
        /// while the code compares Language.
        /// </summary>
        public class LanguageItem
        {
            public RA3100OSInfo.LanguageEnum Language { get; set; }
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(this.Language); }
        }
        private LanguageItem _CurrentLanguage;
        public LanguageItem CurrentLanguage { get => _CurrentLanguage; set => SetProperty(ref _CurrentLanguage, value); }
        private LanguageItem _SelectedLanguage;
        public LanguageItem SelectedLanguage { get => _SelectedLanguage; set => SetProperty(ref _SelectedLanguage, value); }
        /// <summary>
        /// The four offered languages; ConvertLanguageToItem falls back to the en_US entry, so that
        /// entry must stay in this list.
        /// </summary>
        public List<LanguageItem> LanguageItems { get; set; } = new List<LanguageItem> {
            new LanguageItem() { Language = RA3100OSInfo.LanguageEnum.ja_JP },
            new LanguageItem() { Language = RA3100OSInfo.LanguageEnum.en_US },
            new LanguageItem() { Language = RA3100OSInfo.LanguageEnum.ko_KR },
            new LanguageItem() { Language = RA3100OSInfo.LanguageEnum.zh_TW }
        };
        public class TurnOffDisplayItem
        {
            public RA3100OSInfo.TurnOffDisplayEnum TurnOffDisplay { get; set; }
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(this.TurnOffDisplay); }
        }
        /// <summary>
        /// List position is the TurnOffDisplaySelectedIndex value, so this order must match the
        /// index-to-minutes mapping (0, 1, 5, 10, 30, 60) in SendCmdTurnOffDisplay and
        /// UpdateTurnOffDisplay.
        /// </summary>
        public List<TurnOffDisplayItem> TurnOffDisplayItems { get; set;  } = new List<TurnOffDisplayItem> 
        {
            new TurnOffDisplayItem() { TurnOffDisplay = RA3100OSInfo.TurnOffDisplayEnum.OFF },
            new TurnOffDisplayItem() { TurnOffDisplay = RA3100OSInfo.TurnOffDisplayEnum.min_1 },
            new TurnOffDisplayItem() { TurnOffDisplay = RA3100OSInfo.TurnOffDisplayEnum.min_5 },
            new TurnOffDisplayItem() { TurnOffDisplay = RA3100OSInfo.TurnOffDisplayEnum.min_10 },
            new TurnOffDisplayItem() { TurnOffDisplay = RA3100OSInfo.TurnOffDisplayEnum.min_30 },
            new TurnOffDisplayItem() { TurnOffDisplay = RA3100OSInfo.TurnOffDisplayEnum.min_60 },
        };
        public class BrightnessItem
        {
            public RA3100OSInfo.BrightnessEnum Brightness { get; set; }
            public string DisplayText { get => Enum2TextConverter.GetEnumDescription(this.Brightness); }
        }
        /// <summary>
        /// Index i stands for brightness 10 × (i + 1), the mapping UpdateBrightness and
        /// SendCmdBrightness both rely on; reordering these entries breaks both.
        /// </summary>
        public List<BrightnessItem> BrightnessItems { get; set; } = new List<BrightnessItem>
        {
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_10 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_20 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_30 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_40 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_50 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_60 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_70 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_80 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_90 },
            new BrightnessItem() { Brightness = RA3100OSInfo.BrightnessEnum.Brightness_100 },
        };
        /// <summary>
        /// Turn-off delay in minutes last read from or sent to the device; SendCmdBrightness
        /// resends it because O04 always carries both values.
        /// </summary>
        private int TurnOffDisplay;
        /// <summary>
        /// Brightness step (10 to 100) last read from or sent to the device; it is the first field
        /// of every O04 payload.
        /// </summary>
        private int BrightnessValue;
        public List<TimeZoneInfo> TimeZoneItems { get; set; } = new List<TimeZoneInfo>(TimeZoneInfo.GetSystemTimeZones());
        public int _BrightnessSelectedIndex;
        /// <summary>
        /// Setting this calls SendCmdBrightness through the own PropertyChanged handler unless
        /// IsCmdEnabled is false.
        /// </summary>
        public int BrightnessSelectedIndex { get => _BrightnessSelectedIndex; set => SetProperty(ref _BrightnessSelectedIndex, value); }
        public int _TurnOffDisplaySelectedIndex;
        /// <summary>
        /// Setting this calls SendCmdTurnOffDisplay through the own PropertyChanged handler unless
        /// IsCmdEnabled is false.
        /// </summary>
        public int TurnOffDisplaySelectedIndex { get => _TurnOffDisplaySelectedIndex; set => SetProperty(ref _TurnOffDisplaySelectedIndex, value); }
        private TimeZoneInfo _TimeZoneSelectedItem;
        /// <summary>
        /// Changing the selection calls SendCmdTimeZone, which sends O02 only while IsCmdEnabled is
        /// true.
        /// </summary>
        public TimeZoneInfo TimeZoneSelectedItem { get => _TimeZoneSelectedItem; set => SetProperty(ref _TimeZoneSelectedItem, value); }        private Windows.UI.Xaml.Visibility _ComputerNameCommentVisibility = Windows.UI.Xaml.Visibility.Collapsed;
        public Windows.UI.Xaml.Visibility ComputerNameCommentVisibility { get => _ComputerNameCommentVisibility; set => SetProperty(ref _ComputerNameCommentVisibility, value); }
        private bool _ComputerNameIsEnabled = true;
        public bool ComputerNameIsEnabled { get => _ComputerNameIsEnabled; set => SetProperty(ref _ComputerNameIsEnabled, value); }
        private Windows.UI.Xaml.Visibility _LanguageCommentVisibility = Windows.UI.Xaml.Visibility.Collapsed;
        public Windows.UI.Xaml.Visibility LanguageCommentVisibility { get => _LanguageCommentVisibility; set => SetProperty(ref _LanguageCommentVisibility, value); }
        private bool _BuzzerSound;
        /// <summary>
        /// Mirrors the device's buzzer state; BuzzerSoundButton_Click flips it only after the
        /// device acknowledges.
        /// </summary>
        public bool BuzzerSound { get => _BuzzerSound; set => SetProperty(ref _BuzzerSound, value); }

        /// <summary>
        /// Only the R&D control mode may edit the computer name (this model has no user logon; its
        /// production mode MFG refuses UI setting commands, and the computer name dialog closes on
        /// a control mode change). Others see the comment text instead. The backing fields are set
        /// directly, so no change notification is raised here.
        /// </summary>
        public async Task Initialize(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;
            // Listening to the main view model lets this tab refresh itself each time it becomes
            // the visible settings pivot.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            //Computer Name
            if ( viewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.RandD )
            { 
                _ComputerNameCommentVisibility = Visibility.Collapsed;
                _ComputerNameIsEnabled = true;
            }
            else
            { 
                _ComputerNameCommentVisibility = Visibility.Visible;
                _ComputerNameIsEnabled = false;
            }

            // TimeZone
            foreach (TimeZoneInfo item in TimeZoneInfos)
            {
                // Selects the zone whose Id equals the device's stored TimeZone string; if none
                // matches, TimeZoneSelectedItem keeps its prior value, which is null on a first
                // call.
                if (item.Id == viewModel.MainControl.RA3100.RA3100OSInfo.TimeZone)
                {
                    TimeZoneSelectedItem = item;
                }
            }
            // Subscribed last, so the device's zone chosen above is not sent back.
            PropertyChanged += UctlSettingEnvironmentViewModel_PropertyChanged;
        }

        /// <summary>
        /// Both properties are watched because either may be the one that changes last; only when
        /// the panel is visible and the pivot sits on the environment index does Update reload the
        /// device values.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.VisibilitySettingDevice):
                case nameof(ViewModel.SettingDevicePivotSelectedIndex):
                    if (ViewModel.VisibilitySettingDevice == Visibility.Visible
                        && ViewModel.SettingDevicePivotSelectedIndex == Constant.SettingDevicePivotIndex_Environment)
                    {
                        Update();
                    }
                    break;
            }
        }
        /// <summary>
        /// Turns user selection changes into device commands. The returned Tasks are not awaited,
        /// so each send continues after the setter returns and its reply is only looked at inside
        /// the send method.
        /// </summary>
        private void UctlSettingEnvironmentViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(this.TurnOffDisplaySelectedIndex):
                    SendCmdTurnOffDisplay();
                    break;
                case nameof(this.BrightnessSelectedIndex):
                    SendCmdBrightness();
                    break;
                case nameof(this.TimeZoneSelectedItem):
                    SendCmdTimeZone();
                    break;
            }
        }


        /// <summary>
        /// Handed to the date/time dialog; when that dialog closes with OK, the current zone and
        /// daylight-saving flag are resent with O02, still subject to IsCmdEnabled.
        /// </summary>
        private async void DateTimeOKClosedCallBack()
        {
            await SendCmdTimeZone();
        }
        /// <summary>
        /// Builds the computer name dialog with both view models and shows it through the main view
        /// model's AddControl.
        /// </summary>
        public void ComputerNameChangeButton_Click(Object sender, RoutedEventArgs e)
        { 
            UctlSettingComputerName ctlComputerName = new UctlSettingComputerName();
            ctlComputerName.Initialize(this.ViewModel, this);
            this.ViewModel.AddControl(ctlComputerName);
        }

        /// <summary>
        /// Same pattern as the computer name dialog, for the language dialog.
        /// </summary>
        public void LanguageButton_Click(Object sender, RoutedEventArgs e)
        { 
            UctlSettingLanguage ctlSettingLanguage = new UctlSettingLanguage();
            ctlSettingLanguage.Initialize(this.ViewModel, this);
            this.ViewModel.AddControl(ctlSettingLanguage);
        }

        /// <summary>
        /// The combo box position is cast straight to DecimalPointNotationEnum, so its item order
        /// must match the enum order. Only the Dot value selects DotFormat; every other index,
        /// including -1 when nothing is selected, selects CommaFormat.
        /// </summary>
        public void DecimalPointNotationComboBox_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            ViewModel.DecimalPointNotation = (MainPageViewModel.DecimalPointNotationEnum)((ComboBox)sender).SelectedIndex;
            if(ViewModel.DecimalPointNotation == MainPageViewModel.DecimalPointNotationEnum.Dot )
            { 
                ViewModel.NumberFormat = ViewModel.DotFormat;
            }
            else
            { 
                ViewModel.NumberFormat = ViewModel.CommaFormat;
            }
        }
        /// <summary>
        /// Flips the flag before sending, then sends O02 as the zone Id, a comma and 1 or 0. A NAK
        /// restores the device's values; any other reply clears TimeZoneInfo's cached data so later
        /// local-time conversions reread the system zone settings.
        /// </summary>
        async public void DaylightSavingTimeButton_Click(Object sender, RoutedEventArgs e)
        {
            DaylightSavingTime = !DaylightSavingTime;
            var res = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O02, TimeZoneSelectedItem.Id + "," + ( DaylightSavingTime ? "1" : "0"));
            if( res.Ret == Models.ComRACentral.CmdResult.Result.NAK)
            { 
                // After a 100 ms pause the device's stored zone and flag are restored with
                // IsCmdEnabled false, so reselecting the zone does not trigger another O02.
                await Task.Delay(100);
                // 設定値を元に戻す
                IsCmdEnabled = false;
                UpdateTimeZone();
                // UpdateTimeZone is async void and returns at its first await, so the flag is set
                // again before its GUI.ini read finishes; the zone reselection itself happens
                // before that await, while sends are still off.
                IsCmdEnabled = true;
            }
            else
            { 
                TimeZoneInfo.ClearCachedData();
            }
        }
        /// <summary>
        /// The callback lets the time zone command be resent once the user confirms a new date and
        /// time.
        /// </summary>
        public void DateTimeChangeButton_Click(Object sender, RoutedEventArgs e)
        { 
            UctlSettingDateTime ctlSettingDateTime = new UctlSettingDateTime();
            ctlSettingDateTime.Initialize(this.ViewModel, this.DateTimeOKClosedCallBack);
            this.ViewModel.AddControl( ctlSettingDateTime );
        }
        /// <summary>
        /// Unlike the daylight-saving toggle, the state changes only after the device agrees: E08
        /// is sent with ",0" while the buzzer is on and ",1" while off, and BuzzerSound flips only
        /// on ACK; a NAK or any other reply leaves it as it was.
        /// </summary>
        async public void BuzzerSoundButton_Click(Object sender, RoutedEventArgs e)
        {
            var res = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.E08, "," + ( BuzzerSound ? "0" : "1" ));
            if( res.Ret == Models.ComRACentral.CmdResult.Result.ACK)
            { 
                BuzzerSound = !BuzzerSound;
            }
        }
        /// <summary>
        /// Copies every setting from the device info into the bound properties. Brightness is read
        /// before turn-off delay because the corrective O04 sends in UpdateTurnOffDisplay put
        /// BrightnessValue in their payload.
        /// </summary>
        private void Update()
        {
            IsCmdEnabled = false;
            ComputerName = ViewModel.MainControl.RA3100.RA3100OSInfo.ComputerName;

            UpdateTimeZone();

            // Current and selected language both start as the device language, with en_US used for
            // a code not in LanguageItems.
            CurrentLanguage = SelectedLanguage = ConvertLanguageToItem(ViewModel.MainControl.RA3100.RA3100OSInfo.Language);
            UpdateBrightness();
            UpdateTurnOffDisplay();
            UpdateBuzzerSound();
            IsCmdEnabled = true;
        }
        /// <summary>
        /// Reselects the device's zone, then works out the daylight-saving toggle from it. GUI.ini
        /// in the parameter folder is opened on each call, and any exception from finding or
        /// opening it is swallowed, so the Profile is passed on unopened.
        /// </summary>
        async private void UpdateTimeZone()
        {
            // machine ini で予め設定されたタイムゾーンを設定する
            foreach (TimeZoneInfo item in TimeZoneInfos)
            {
                if (item.Id == ViewModel.MainControl.RA3100.RA3100OSInfo.TimeZone)
                {
                    TimeZoneSelectedItem = item;
                    break;
                }
            }

            var machineIni = new Profile();
            try { 
                var guiIni = machineIni;
                StorageFile file = await StorageFile.GetFileFromPathAsync(Constant.ParameterFolder + "\\GUI.ini");
                await guiIni.Open(file);
            } catch ( Exception refX )
            { 
            }

            // A zone listed under TimeZoneNotSupportDST whose cutoff has been reached gets the
            // toggle disabled and forced off. Otherwise the toggle follows the zone's
            // SupportsDaylightSavingTime and the flag stored on the device.
            if (TimeZoneNotSupportDSTCheck(TimeZoneSelectedItem, machineIni, out DateTime time ))
            {
                if( DateTime.Now >= time )
                { 
                    IsEnabledDaylightSavingTime = false;
                    DaylightSavingTime = false;
                }
                else
                { 
                    IsEnabledDaylightSavingTime = TimeZoneSelectedItem.SupportsDaylightSavingTime;
                    DaylightSavingTime = Convert.ToBoolean(ViewModel.MainControl.RA3100.RA3100OSInfo.DaylightSavingTime);
                }
            }
            else
            { 
                IsEnabledDaylightSavingTime = TimeZoneSelectedItem.SupportsDaylightSavingTime;
                DaylightSavingTime = Convert.ToBoolean(ViewModel.MainControl.RA3100.RA3100OSInfo.DaylightSavingTime);
            }
        }

        /// <summary>
        /// Rounds the device value up to the next step of 10: 35 gives index 3 and value 40, and 0
        /// or a negative value gives index 0 and value 10. Above 100 no branch matches, so the
        /// index and BrightnessValue keep their previous values.
        /// </summary>
        private void UpdateBrightness()
        {
            int brightness = ViewModel.MainControl.RA3100.RA3100OSInfo.Brightness;
            if( brightness <= 10)
            { 
                BrightnessSelectedIndex = 0;
                BrightnessValue = 10;
                return;
            }
            if (brightness <= 20)
            {
                BrightnessSelectedIndex = 1;
                BrightnessValue = 20;
                return;
            }
            if (brightness <= 30)
            {
                BrightnessSelectedIndex = 2;
                BrightnessValue = 30;
                return;
            }
            if (brightness <= 40)
            {
                BrightnessSelectedIndex = 3;
                BrightnessValue = 40;
                return;
            }
            if (brightness <= 50)
            {
                BrightnessSelectedIndex = 4;
                BrightnessValue = 50;
                return;
            }
            if (brightness <= 60)
            {
                BrightnessSelectedIndex = 5;
                BrightnessValue = 60;
                return;
            }
            if (brightness <= 70)
            {
                BrightnessSelectedIndex = 6;
                BrightnessValue = 70;
                return;
            }
            if (brightness <= 80)
            {
                BrightnessSelectedIndex = 7;
                BrightnessValue = 80;
                return;
            }
            if (brightness <= 90)
            {
                BrightnessSelectedIndex = 8;
                BrightnessValue = 90;
                return;
            }
            if (brightness <= 100)
            {
                BrightnessSelectedIndex = 9;
                BrightnessValue = 100;
                return;
            }
        }

        /// <summary>
        /// Exact values 0, 1, 5, 10, 30 and 60 are only displayed. Any other value is rounded down
        /// to the nearest choice and that value is written back with O04, so the device matches the
        /// list. For example, 7 selects index 2 and sends the brightness followed by ",5"; over 60
        /// becomes 60, and a negative value falls into the under-5 branch and becomes 1.
        /// </summary>
        private void UpdateTurnOffDisplay()
        {
            int turnOffDisplay = ViewModel.MainControl.RA3100.RA3100OSInfo.TurnOffDisplay;
            if(turnOffDisplay == 0 )
            { 
                TurnOffDisplay = 0;
                TurnOffDisplaySelectedIndex = 0;
                return;
            }
            if (turnOffDisplay == 1)
            {
                TurnOffDisplay = 1;
                TurnOffDisplaySelectedIndex = 1;
                return;
            }
            if (turnOffDisplay < 5)
            {
                 this.TurnOffDisplaySelectedIndex = 1;
                 // Sent directly, bypassing IsCmdEnabled; the index set just above sends nothing
                 // because Update has cleared the flag. The reply is neither awaited nor checked.
                 this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O04, this.BrightnessValue + ",1");
                TurnOffDisplay = 1;
                return;
            }
            if (turnOffDisplay == 5)
            {
                TurnOffDisplay = 5;
                TurnOffDisplaySelectedIndex = 2;
                return;
            }
            if (turnOffDisplay < 10)
            {
                TurnOffDisplaySelectedIndex = 2;
                ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O04, BrightnessValue + ",5");
                TurnOffDisplay = 5;
                return;
            }
            if (turnOffDisplay == 10)
            {
                TurnOffDisplay = 10;
                TurnOffDisplaySelectedIndex = 3;
                return;
            }
            if (turnOffDisplay < 30)
            {
                TurnOffDisplaySelectedIndex = 3;
                ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O04, BrightnessValue + ",10");
                TurnOffDisplay = 10;
                return;
            }
            if (turnOffDisplay == 30)
            {
                TurnOffDisplay = 30;
                TurnOffDisplaySelectedIndex = 4;
                return;
            }
            if (turnOffDisplay < 60)
            {
                TurnOffDisplaySelectedIndex = 4;
                ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O04, BrightnessValue + ",30");
                TurnOffDisplay = 30;
                return;
            }
            if (turnOffDisplay == 60)
            {
                TurnOffDisplay = 60;
                TurnOffDisplaySelectedIndex = 5;
                return;
            }
            TurnOffDisplaySelectedIndex = 5;
            ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O04, BrightnessValue + ",60");
            TurnOffDisplay = 60;
            return;
        }
        private void UpdateBuzzerSound()
        { 
            // BuzzerSound has no send handler, so this copy only updates the display.
            BuzzerSound = this.ViewModel.MainControl.RA3100.RA3100System.BuzzerActive;
        }
        /// <summary>
        /// Before sending, it recomputes whether daylight saving may be offered for the newly
        /// selected zone. That is only when the zone supports it and its TimeZoneNotSupportDST
        /// cutoff in GUI.ini has not been reached.
        /// </summary>
        private async Task SendCmdTimeZone()
        {
            if (IsCmdEnabled)
            {
                foreach (TimeZoneInfo item in TimeZoneInfos)
                {
                    if (item == TimeZoneSelectedItem)
                    {
                        break;
                    }
                }

                var machineIni = new Profile();
                try { 
                    var guiIni = machineIni;
                    StorageFile file = await StorageFile.GetFileFromPathAsync(Constant.ParameterFolder + "\\GUI.ini");
                    await guiIni.Open(file);
                } catch( Exception refX)
                { 
                }

                // The flag follows the enablement only when the enablement changes. Moving from a
                // zone without daylight saving to one with it turns the flag on, and the reverse
                // turns it off. Between two zones that both allow it, the user's earlier choice is
                // kept.
                bool dstTemp = IsEnabledDaylightSavingTime;
                IsEnabledDaylightSavingTime = TimeZoneSelectedItem.SupportsDaylightSavingTime ? !TimeZoneNotSupportDSTCheck(TimeZoneSelectedItem, machineIni, out DateTime time ) : false;
                if (dstTemp != IsEnabledDaylightSavingTime)
                {
                    DaylightSavingTime = IsEnabledDaylightSavingTime;
                }

                // 状態変化をハード設定に送信する
                var res = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O02, TimeZoneSelectedItem.Id + "," + ( DaylightSavingTime ? "1":"0" ) );
                // On NAK the device's own values are restored exactly as in the toggle handler;
                // ClearCachedData below runs after every reply, NAK included.
                if( res.Ret == Models.ComRACentral.CmdResult.Result.NAK)
                { 
                    await Task.Delay(100);
                    // 設定値を元に戻す
                    IsCmdEnabled = false;
                    UpdateTimeZone();
                    IsCmdEnabled = true;
                }
                TimeZoneInfo.ClearCachedData();
            }
        }
        /// <summary>
        /// Converts the index to minutes, leaving 0 for an index outside 0 to 5. It stores the
        /// result in TurnOffDisplay before sending so a later brightness change resends this delay.
        /// With brightness 70 and index 3 the payload is "70,10"; the reply is not checked.
        /// </summary>
        private async Task SendCmdTurnOffDisplay()
        {
            if (IsCmdEnabled)
            {
                int turnOffDisplay = 0;
                switch (TurnOffDisplaySelectedIndex)
                {
                    case 0:
                        turnOffDisplay = 0;
                        break;
                    case 1:
                        turnOffDisplay = 1;
                        break;
                    case 2:
                        turnOffDisplay = 5;
                        break;
                    case 3:
                        turnOffDisplay = 10;
                        break;
                    case 4:
                        turnOffDisplay = 30;
                        break;
                    case 5:
                        turnOffDisplay = 60;
                        break;
                }
                this.TurnOffDisplay = turnOffDisplay;
                var res = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O04, this.BrightnessValue + "," + turnOffDisplay);
            }
        }
        /// <summary>
        /// Sets BrightnessValue to 10 × (index + 1); an index outside 0 to 9 keeps the previous
        /// value. With index 4 and a stored 30-minute delay the payload is "50,30"; the reply is
        /// not checked.
        /// </summary>
        private async Task SendCmdBrightness()
        {
            if (IsCmdEnabled)
            {
                switch (BrightnessSelectedIndex)
                {
                    case 0:
                        BrightnessValue = 10;
                        break;
                    case 1:
                        BrightnessValue = 20;
                        break;
                    case 2:
                        BrightnessValue = 30;
                        break;
                    case 3:
                        BrightnessValue = 40;
                        break;
                    case 4:
                        BrightnessValue = 50;
                        break;
                    case 5:
                        BrightnessValue = 60;
                        break;
                    case 6:
                        BrightnessValue = 70;
                        break;
                    case 7:
                        BrightnessValue = 80;
                        break;
                    case 8:
                        BrightnessValue = 90;
                        break;
                    case 9:
                        BrightnessValue = 100;
                        break;
                }
                // TurnOffDisplay holds the minutes last read from the device or sent by
                // SendCmdTurnOffDisplay, not the current list index.
                var res = await ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.O04, this.BrightnessValue + "," + this.TurnOffDisplay);
            }
        }

    // Language
    private LanguageItem ConvertLanguageToItem(int language)
        {
            // Compares the device's integer language code with each entry's enum value; an
            // unlisted code returns the en_US entry, so the result is non-null as long as that
            // entry remains in LanguageItems.
            LanguageItem item = LanguageItems.Find(x => (int)x.Language == language);
            if( item == null )
            { 
                item = LanguageItems.Find(x => x.Language == RA3100OSInfo.LanguageEnum.en_US);
            }
            return item;
        }
        /// <summary>
        /// MachineIniのみチェックタイムゾーンがサポートなしかどうか.
        /// </summary>
        /// <param name="tzi"></param>
        /// <param name="guiIni"></param>
        /// <returns></returns>
        bool TimeZoneOldCheck(TimeZoneInfo tzi, Profile guiIni)
        {
            // Reports whether GUI.ini lists this zone's Id under TimeZoneOld; any exception from
            // the lookup is treated as not listed.
            try
            {
                //ターゲットのタイムゾーンがサポートしていない.
                return guiIni.CheckContainsKey("TimeZoneOld", tzi.Id);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the zone's entry under TimeZoneNotSupportDST and parses it with DateTime.Parse,
        /// which follows the current culture. It returns true only when the entry exists and the
        /// current time is at or past the parsed time, which is passed out in time. An unlisted
        /// zone yields the default DateTime and false.
        /// </summary>
        bool TimeZoneNotSupportDSTCheck(TimeZoneInfo tzi, Profile guiIni, out DateTime time)
        {
            try
            {
                if (guiIni.CheckContainsKey("TimeZoneNotSupportDST", tzi.Id))
                {
                    //ターゲットのタイムゾーンがサポートしていない.
                    time = DateTime.Parse(guiIni.GetProfileStringValue("TimeZoneNotSupportDST", tzi.Id, DateTime.Now.ToString()));
                    //設定されている時刻を確認する
                    if( DateTime.Now >= time )
                    { 
                        return true;
                    }
                    else
                    { 
                        return false;
                    }
                }
                else
                { 
                    time = new DateTime();
                    return false;
                }
            }
            catch
            {  
                // A value DateTime.Parse cannot read, or a failing lookup, ends here, so daylight
                // saving stays allowed for that zone.
                time = new DateTime();
                return false;
            }
        }

    }
}
