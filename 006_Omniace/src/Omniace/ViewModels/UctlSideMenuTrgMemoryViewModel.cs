/*
 * Backs the side-menu panel for the memory trigger: a mode that cycles OFF, OR and AND, and, for
 * each of 18 trigger channels, a channel label and a detection label. Initialize stores the main
 * view model and the UI dispatcher, picks the live or the replay RA3100 structure, and subscribes
 * to the main view model, to this object, to the live memory trigger and to each of its trigger
 * channels. The handlers, mostly through the dispatcher, call UpdateView, UpdateMode, UpdateChText
 * or UpdateDetectionText. These read the chosen structure and write the bindable properties,
 * finding the per-channel ones by name through reflection. ModeBtn_Click sends the next mode to
 * the device and changes Mode only on success, and each Mode change in turn sets TrgChVisibility.
 * Analog channels used by active triggers are watched for WaveInversion, so the detection labels
 * can show rising and falling swapped.
 */
using Omniace.Converters;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    public class UctlSideMenuTrgMemoryViewModel : ViewModelBase
    {
        //==========================================================================================
        //
        // Defines & Enum
        //
        //==========================================================================================
        public enum ModeType : int
        {
            /// <summary>
            /// The numbers behind the members matter. UpdateMode casts the device's Mode number
            /// straight to this enum, and ModeBtn_Click sends "0", "1" and "2" to select OFF, OR
            /// and AND. OFF carries the same "OFF_" text that GetChText loads as a resource key.
            /// </summary>
            [Description("OFF_")] OFF,
            [Description("OR")] OR,
            [Description("AND")] AND
        }


        //==========================================================================================
        //
        // Variables
        //
        //==========================================================================================
        private MainPageViewModel ViewModel;

        /// <summary>
        /// UI dispatcher handed in by Initialize. Most handlers post their updates through it, so
        /// bound properties are written on its thread.
        /// </summary>
        private CoreDispatcher Dispatcher;

        /// <summary>
        /// The structure that every Update method reads: either the live RA3100 or the replay one,
        /// whichever UpdateRa3100 chose last. It stays null until Initialize runs.
        /// </summary>
        private RA3100Structure RA3100;

        /// <summary>
        /// Copy of Mode, taken only while the replay button is not checked, so a mode shown during
        /// replay does not replace it. It starts as OR.
        /// </summary>
        private ModeType modeAtMeasure = ModeType.OR;

        /// <summary>
        /// Starts true. UpdateEnabled later keeps it true only in the Monitor display state.
        /// </summary>
        private bool _Enabled = true;
        /// <summary>
        /// Starts Collapsed to match the default Mode of OFF. SetProperty raises nothing when the
        /// value is unchanged, so if the device reports OFF at start, UpdateVisible is never called
        /// and this correctly stays Collapsed.
        /// </summary>
        private Visibility _TrgChVisibility = Visibility.Collapsed;

        //==========================================================================================
        //
        // Property
        //
        //==========================================================================================
        public ModeType Mode
        {
            get { return _Mode; }
            // Setting Mode raises PropertyChanged. This class handles that event itself to update
            // modeAtMeasure and TrgChVisibility.
            set { SetProperty(ref _Mode, value); }
        }
        /// <summary>
        /// Defaults to OFF (0) until UpdateMode or ModeBtn_Click writes it.
        /// </summary>
        private ModeType _Mode;

        /// <summary>
        /// Trg1ChText to Trg18ChText are written only by UpdateChText, through reflection on the
        /// name "Trg" + TriggerCh + "ChText". Renaming one of them, or a TriggerCh outside 1 to 18,
        /// makes GetProperty return null and the SetValue call throw.
        /// </summary>
        public string Trg1ChText
        {
            get { return _Trg1ChText; }
            set { SetProperty(ref _Trg1ChText, value); }
        }
        private string _Trg1ChText;

        public string Trg2ChText
        {
            get { return _Trg2ChText; }
            set { SetProperty(ref _Trg2ChText, value); }
        }
        private string _Trg2ChText;

        public string Trg3ChText
        {
            get { return _Trg3ChText; }
            set { SetProperty(ref _Trg3ChText, value); }
        }
        private string _Trg3ChText;

        public string Trg4ChText
        {
            get { return _Trg4ChText; }
            set { SetProperty(ref _Trg4ChText, value); }
        }
        private string _Trg4ChText;

        public string Trg5ChText
        {
            get { return _Trg5ChText; }
            set { SetProperty(ref _Trg5ChText, value); }
        }
        private string _Trg5ChText;

        public string Trg6ChText
        {
            get { return _Trg6ChText; }
            set { SetProperty(ref _Trg6ChText, value); }
        }
        private string _Trg6ChText;

        public string Trg7ChText
        {
            get { return _Trg7ChText; }
            set { SetProperty(ref _Trg7ChText, value); }
        }
        private string _Trg7ChText;

        public string Trg8ChText
        {
            get { return _Trg8ChText; }
            set { SetProperty(ref _Trg8ChText, value); }
        }
        private string _Trg8ChText;

        public string Trg9ChText
        {
            get { return _Trg9ChText; }
            set { SetProperty(ref _Trg9ChText, value); }
        }
        private string _Trg9ChText;

        public string Trg10ChText
        {
            get { return _Trg10ChText; }
            set { SetProperty(ref _Trg10ChText, value); }
        }
        private string _Trg10ChText;

        public string Trg11ChText
        {
            get { return _Trg11ChText; }
            set { SetProperty(ref _Trg11ChText, value); }
        }
        private string _Trg11ChText;

        public string Trg12ChText
        {
            get { return _Trg12ChText; }
            set { SetProperty(ref _Trg12ChText, value); }
        }
        private string _Trg12ChText;

        public string Trg13ChText
        {
            get { return _Trg13ChText; }
            set { SetProperty(ref _Trg13ChText, value); }
        }
        private string _Trg13ChText;

        public string Trg14ChText
        {
            get { return _Trg14ChText; }
            set { SetProperty(ref _Trg14ChText, value); }
        }
        private string _Trg14ChText;

        public string Trg15ChText
        {
            get { return _Trg15ChText; }
            set { SetProperty(ref _Trg15ChText, value); }
        }
        private string _Trg15ChText;

        public string Trg16ChText
        {
            get { return _Trg16ChText; }
            set { SetProperty(ref _Trg16ChText, value); }
        }
        private string _Trg16ChText;

        public string Trg17ChText
        {
            get { return _Trg17ChText; }
            set { SetProperty(ref _Trg17ChText, value); }
        }
        private string _Trg17ChText;

        public string Trg18ChText
        {
            get { return _Trg18ChText; }
            set { SetProperty(ref _Trg18ChText, value); }
        }
        private string _Trg18ChText;

        /// <summary>
        /// Trg1DetectionText to Trg18DetectionText follow the same naming rule, written by
        /// reflection from UpdateDetectionText. A trigger that is inactive or whose slot holds no
        /// module shows "-".
        /// </summary>
        public string Trg1DetectionText
        {
            get { return _Trg1DetectionText; }
            set { SetProperty(ref _Trg1DetectionText, value); }
        }
        private string _Trg1DetectionText;

        public string Trg2DetectionText
        {
            get { return _Trg2DetectionText; }
            set { SetProperty(ref _Trg2DetectionText, value); }
        }
        private string _Trg2DetectionText;

        public string Trg3DetectionText
        {
            get { return _Trg3DetectionText; }
            set { SetProperty(ref _Trg3DetectionText, value); }
        }
        private string _Trg3DetectionText;

        public string Trg4DetectionText
        {
            get { return _Trg4DetectionText; }
            set { SetProperty(ref _Trg4DetectionText, value); }
        }
        private string _Trg4DetectionText;

        public string Trg5DetectionText
        {
            get { return _Trg5DetectionText; }
            set { SetProperty(ref _Trg5DetectionText, value); }
        }
        private string _Trg5DetectionText;

        public string Trg6DetectionText
        {
            get { return _Trg6DetectionText; }
            set { SetProperty(ref _Trg6DetectionText, value); }
        }
        private string _Trg6DetectionText;

        public string Trg7DetectionText
        {
            get { return _Trg7DetectionText; }
            set { SetProperty(ref _Trg7DetectionText, value); }
        }
        private string _Trg7DetectionText;

        public string Trg8DetectionText
        {
            get { return _Trg8DetectionText; }
            set { SetProperty(ref _Trg8DetectionText, value); }
        }
        private string _Trg8DetectionText;

        public string Trg9DetectionText
        {
            get { return _Trg9DetectionText; }
            set { SetProperty(ref _Trg9DetectionText, value); }
        }
        private string _Trg9DetectionText;

        public string Trg10DetectionText
        {
            get { return _Trg10DetectionText; }
            set { SetProperty(ref _Trg10DetectionText, value); }
        }
        private string _Trg10DetectionText;

        public string Trg11DetectionText
        {
            get { return _Trg11DetectionText; }
            set { SetProperty(ref _Trg11DetectionText, value); }
        }
        private string _Trg11DetectionText;

        public string Trg12DetectionText
        {
            get { return _Trg12DetectionText; }
            set { SetProperty(ref _Trg12DetectionText, value); }
        }
        private string _Trg12DetectionText;

        public string Trg13DetectionText
        {
            get { return _Trg13DetectionText; }
            set { SetProperty(ref _Trg13DetectionText, value); }
        }
        private string _Trg13DetectionText;

        public string Trg14DetectionText
        {
            get { return _Trg14DetectionText; }
            set { SetProperty(ref _Trg14DetectionText, value); }
        }
        private string _Trg14DetectionText;

        public string Trg15DetectionText
        {
            get { return _Trg15DetectionText; }
            set { SetProperty(ref _Trg15DetectionText, value); }
        }
        private string _Trg15DetectionText;

        public string Trg16DetectionText
        {
            get { return _Trg16DetectionText; }
            set { SetProperty(ref _Trg16DetectionText, value); }
        }
        private string _Trg16DetectionText;

        public string Trg17DetectionText
        {
            get { return _Trg17DetectionText; }
            set { SetProperty(ref _Trg17DetectionText, value); }
        }
        private string _Trg17DetectionText;

        public string Trg18DetectionText
        {
            get { return _Trg18DetectionText; }
            set { SetProperty(ref _Trg18DetectionText, value); }
        }
        private string _Trg18DetectionText;

        public bool Enabled
        {
            get { return _Enabled; }
            set { SetProperty(ref _Enabled, value); }
        }
        /// <summary>
        /// Collapsed only while Mode is OFF; UpdateVisible sets it on every Mode change.
        /// </summary>
        public Visibility TrgChVisibility
        {
            get { return _TrgChVisibility; }
            set { SetProperty(ref _TrgChVisibility, value); }
        }


        //==========================================================================================
        //
        // Method
        //
        //==========================================================================================

        //------------------------------------------------------------------------------------------
        //
        // Constructor
        //
        //------------------------------------------------------------------------------------------
        public UctlSideMenuTrgMemoryViewModel()
        {
            // nop.
        }


        //------------------------------------------------------------------------------------------
        //
        // Interface
        //
        //------------------------------------------------------------------------------------------
        public async void Initialize(MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            // ViewModel must be stored before UpdateRa3100, which reads MeasureBtnChecked and
            // MainControl through it.
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            // This only chooses the structure. No label is filled here, so the texts stay null
            // until a handler calls UpdateView or one of the Update methods.
            UpdateRa3100();

            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Listening to its own PropertyChanged lets every Mode change, whether from the button
            // or from the device, pass through one handler.
            PropertyChanged += UctlSideMenuTrgMemoryViewModel_PropertyChanged;
            // The device's memory trigger (mode, and each trigger channel's slot/channel/type/active).
            MemoryTrigger memoryTrigger = viewModel.MainControl.RA3100.RA3100TriggerParameter.MemoryTrigger;
            // These subscriptions always go to the live structure's memory trigger, even when
            // UpdateRa3100 picked the replay one. Device changes therefore arrive here in either
            // case.
            memoryTrigger.PropertyChanged += MemoryTrigger_PropertyChanged;
            foreach (MemoryTriggerCh trgCh in memoryTrigger.MemoryTriggerChes)
            {
                // Each trigger channel in the list is subscribed once. Nothing here removes these
                // subscriptions.
                trgCh.PropertyChanged += TrgCh_PropertyChanged;
            }
        }

        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 再生ペイン外すと改変してしまうので
            if (e.PropertyName == "YtSybPnlOpen")
            {
                // A refresh happens only when the panel opens. While it is closed, changes are not
                // copied into the labels.
                if (ViewModel.YtSybPnlOpen)
                {
                    UpdateRa3100();
                    UpdateView();
                }
            }
            else if (e.PropertyName == "MeasureBtnChecked")
            {
                // After a switch of measure mode, the structure is chosen again before refreshing.
                // MeasureBtnChecked true reads the live RA3100; false reads the replay one.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // YtSybPnlOpen is read when the dispatched action runs, not when the event
                    // arrived.
                    if (ViewModel.YtSybPnlOpen)
                    {
                        UpdateRa3100();
                        UpdateView();
                    }
                });
            }
            else if (e.PropertyName == "RecDataSelectedFolderName")
            {
                // 再生表示中のみ
                if (ViewModel.SaiseiBtnChecked && ViewModel.YtSybPnlOpen)
                {
                    UpdateRa3100();
                    UpdateView();
                }
            }
            // 計測再生切り替えでEnabledプロパティを変更する
            else if (e.PropertyName == "GUIDisplayState")
            {
                // Enabled follows the display state: true only for Monitor, false for every other
                // state.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    UpdateEnabled();
                });
            }
        }

        /// <summary>
        /// Reacts only to Mode changes of the live memory trigger and copies them into Mode on the
        /// UI thread.
        /// </summary>
        private async void MemoryTrigger_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Mode")
            {
                // 再生表示中は実行しない
                if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    return;

                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // sender is the live MemoryTrigger subscribed in Initialize, not necessarily
                    // the one in the structure held in RA3100.
                    UpdateMode(sender as MemoryTrigger);
                });
            }
        }

        /// <summary>
        /// Each trigger-channel property is mapped to the labels it affects. Properties not listed
        /// cause no update.
        /// </summary>
        private async void TrgCh_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A slot change can move the trigger between a logic and an analog module. That
            // changes which channel field is shown and which field the detection text describes,
            // so both labels are rebuilt.
            if (e.PropertyName == "AnalogSolot")
            { 
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    UpdateChText(sender as MemoryTriggerCh);
                    UpdateDetectionText(sender as MemoryTriggerCh);
                });
            }
            else if (e.PropertyName == "AnalogChannel" || e.PropertyName == "LogicChannel")
            { 
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateChText(sender as MemoryTriggerCh));
            }
            else if (e.PropertyName == "AnalogType" || e.PropertyName == "LogicMode")
            {
                // A change of AnalogType or LogicMode only alters what the detection label
                // describes.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateDetectionText(sender as MemoryTriggerCh));
            }
            else if (e.PropertyName == "Active")
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // When a channel becomes active, Mode is re-read from the currently chosen
                    // structure. A deactivation leaves Mode as it is.
                    if ((sender as MemoryTriggerCh).Active)
                    {
                        UpdateMode(RA3100.RA3100TriggerParameter.MemoryTrigger);
                    }

                    // Which channels are watched depends on which triggers are active, so the
                    // WaveInversion subscriptions are rebuilt on every Active change.
                    UpdateChannelPropertyChanged();
                    UpdateChText(sender as MemoryTriggerCh);
                    UpdateDetectionText(sender as MemoryTriggerCh);
                });
            }
        }

        /// <summary>
        /// モジュールの反転表示を監視して、反転されている場合にトリガ検出種別を再表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void UctlSideMenuTrgMemoryViewModel_ChannelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WaveInversion")
            {
                // Any WaveInversion change on a watched channel refreshes Mode and every label,
                // not only the labels of the affected trigger.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, UpdateView);
            }
        }


        //------------------------------------------------------------------------------------------
        //
        // Event handler
        //
        //------------------------------------------------------------------------------------------
        public async void ModeBtn_Click(object sender, RoutedEventArgs e)
        {
            // Cycles OFF to OR to AND and back to OFF, sending command S26 with the number of the
            // next mode.
            switch (Mode)
            {
                case ModeType.OFF:
                    {
                        CmdResult result
                            = await ViewModel.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.S26, "1");
                        // Mode moves on only when the device answers Ret 0; any other result
                        // leaves Mode, and with it TrgChVisibility, unchanged. For example, from
                        // OR the button sends "2", and on success Mode becomes AND.
                        if (result.Ret == 0) Mode = ModeType.OR;
                        break;
                    }
                case ModeType.OR:
                    {
                        CmdResult result
                            = await ViewModel.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.S26, "2");
                        if (result.Ret == 0) Mode = ModeType.AND;
                        break;
                    }
                case ModeType.AND:
                    {
                        CmdResult result
                            = await ViewModel.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.S26, "0");
                        if (result.Ret == 0) Mode = ModeType.OFF;
                        break;
                    }
            }
        }


        public void TrigBtn_Click(object sender, RoutedEventArgs e)
        {
            // 複数押すことは無いので現在表示しているものを除外する処理はしない
            ViewModel.MemTrgSelectedCh = int.Parse((sender as Button).Tag.ToString());
            // The channel is stored first, so MemTrgSelectedCh already holds the new channel when
            // TrgMemoryChVisibility changes.
            ViewModel.TrgMemoryChVisibility = Visibility.Visible;
        }


        //------------------------------------------------------------------------------------------
        //
        // Callback
        //
        //------------------------------------------------------------------------------------------
        private void UctlSideMenuTrgMemoryViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                    {
                        // 計測中は計測ペイン専用で切り替える（再生ペイン衝突防止のため）
                        if (!ViewModel.SaiseiBtnChecked) modeAtMeasure = Mode;
                        // Visibility is updated on every Mode change, whatever the replay state.
                        UpdateVisible();
                        break;
                    }
            }
        }


        //------------------------------------------------------------------------------------------
        //
        // Local
        //
        //------------------------------------------------------------------------------------------
        public static string GetChText(MemoryTriggerCh trgCh, RA3100Structure ra3100)
        {
            // AnalogSolot is a zero-based slot index, used for every module type. The label shows
            // it plus one, so slot 0 is shown as "1".
            int slot = trgCh.AnalogSolot;
            string chText;
            if (trgCh.Active)
            {
                // Slot[slot] is read here before any range check, so slot must already be a valid
                // index.
                switch (ra3100.Slot[slot].Status)
                {
                    case Slot.SlotStatus.Inserted:
                    case Slot.SlotStatus.NewInserted:
                        {
                            int ch;
                            int moduleType = ra3100.Slot[slot].Module.Type;
                            // A logic (RA30-105) module is addressed by LogicChannel, and every
                            // other module type by AnalogChannel.
                            if (moduleType == (int)Constant.ModuleType.RA30_105)
                            {
                                ch = trgCh.LogicChannel;
                            }
                            else
                            {
                                ch = trgCh.AnalogChannel;
                            }

                            // A channel index beyond the module's channel list falls back to the
                            // raw index plus one instead of ChNoForView. For example, slot 0 with
                            // an out-of-range channel 3 gives MakeChNumberText("1", "4").
                            if (slot < ra3100.Slot.Length && ch < ra3100.Slot[slot].Module.Channels.Length)
                            {
                                string chNoForView = ra3100.Slot[slot].Module.Channels[ch].ChNoForView;
                                chText = Channel.MakeChNumberText((slot + 1).ToString(), chNoForView);
                            }
                            else
                            {
                                chText = Channel.MakeChNumberText(
                                    (slot + 1).ToString(), (ch + 1).ToString());
                            }

                            break;
                        }
                    default:
                        {
                            // GetForViewIndependentUse loads the string without needing a view,
                            // which lets this static method be called from outside any page.
                            chText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                            break;
                        }
                }
            }
            else
            {
                chText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
            return chText;
        }

        /// <summary>
        /// InitializeMode, InitializeCHText and InitializeDetectionText each do one part of what
        /// UpdateView does in a single pass, reading whichever structure RA3100 holds.
        /// </summary>
        private void InitializeMode()
        {
            UpdateMode(RA3100.RA3100TriggerParameter.MemoryTrigger);
        }

        private void InitializeCHText()
        {
            foreach (MemoryTriggerCh trgCh in RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes)
            {
                UpdateChText(trgCh);
            }
        }

        private void InitializeDetectionText()
        {
            foreach (MemoryTriggerCh trgCh in RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes)
            {
                UpdateDetectionText(trgCh);
            }
        }

        private void UpdateRa3100()
        {
            // The structure is chosen again only before the full refreshes in
            // ViewModel_PropertyChanged. The trigger-channel and channel handlers keep using the
            // last choice.
            if (!ViewModel.MeasureBtnChecked)
            {
                // 計測ペイン閉じた状態でデータ更新されて、
                // 強制的に再生ペインに切り替えた場合は、再生RA3100を開いていない可能性がある
                // それの対策
                RA3100 = ViewModel.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = ViewModel.MainControl.RA3100;
            }
        }

        /// <summary>
        /// Reads from whichever structure UpdateRa3100 last chose (first in Initialize).
        /// </summary>
        private void UpdateView()
        {
            // Mode is set first; if it changed, TrgChVisibility updates through this object's own
            // PropertyChanged before the labels are filled.
            UpdateMode(RA3100.RA3100TriggerParameter.MemoryTrigger);
            foreach (MemoryTriggerCh trgCh in RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes)
            {
                UpdateChText(trgCh);
                UpdateDetectionText(trgCh);
            }
        }

        private void UpdateChText(MemoryTriggerCh trgCh)
        {
            string chText = GetChText(trgCh, RA3100);
            // The property name comes from TriggerCh, so a trigger with TriggerCh 7 writes
            // Trg7ChText.
            typeof(UctlSideMenuTrgMemoryViewModel).GetProperty("Trg" + trgCh.TriggerCh + "ChText").SetValue(this, chText);
        }

        private void UpdateDetectionText(MemoryTriggerCh trgCh)
        {
            // Same slot rule as in GetChText: Slot[slot] is indexed before anything checks its
            // range.
            int slot = trgCh.AnalogSolot;
            string detectionText;
            if (trgCh.Active)
            {
                switch (RA3100.Slot[slot].Status)
                {
                    case Slot.SlotStatus.Inserted:
                    case Slot.SlotStatus.NewInserted:
                        {
                            int moduleType = RA3100.Slot[slot].Module.Type;
                            // Logic triggers are described by their LogicMode, and WaveInversion
                            // is not consulted for them.
                            if (moduleType == (int)Constant.ModuleType.RA30_105)
                            {
                                detectionText = Converters.Enum2TextConverter.GetEnumDescription(trgCh.LogicMode);
                            }
                            else
                            {
                                // AnalogChannel is checked against Channels here, as in GetChText;
                                // a channel beyond the list is shown without inversion.
                                if (trgCh.AnalogChannel < RA3100.Slot[slot].Module.Channels.Length
                                    && RA3100.Slot[slot].Module.Channels[trgCh.AnalogChannel].WaveInversion)
                                {
                                    // With the waveform inverted, rising and falling swap on
                                    // screen. A trigger set to Up is shown with Down's description
                                    // and the reverse, while every other analog type keeps its own
                                    // text.
                                    switch (trgCh.AnalogType)
                                    {
                                        case MemoryTriggerCh.AnalogTypeEnum.Up:
                                            {
                                                detectionText = Converters.Enum2TextConverter.GetEnumDescription(MemoryTriggerCh.AnalogTypeEnum.Down);
                                                break;
                                            }
                                        case MemoryTriggerCh.AnalogTypeEnum.Down:
                                            {
                                                detectionText = Converters.Enum2TextConverter.GetEnumDescription(MemoryTriggerCh.AnalogTypeEnum.Up);
                                                break;
                                            }
                                        default:
                                            {
                                                detectionText = Converters.Enum2TextConverter.GetEnumDescription(trgCh.AnalogType);
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    detectionText = Converters.Enum2TextConverter.GetEnumDescription(trgCh.AnalogType);
                                }

                            }

                            break;
                        }
                    default:
                        {
                            // An empty or otherwise unusable slot shows "-", where GetChText shows
                            // the "OFF_" text instead.
                            detectionText = "-";
                            break;
                        }
                }
            }
            else
            {
                detectionText = "-";
            }
            typeof(UctlSideMenuTrgMemoryViewModel).GetProperty("Trg" + trgCh.TriggerCh + "DetectionText").SetValue(this, detectionText);
        }

        private void UpdateMode(MemoryTrigger memTrg)
        {
            // The cast does no range check. A device value outside 0 to 2 gives a ModeType with no
            // name, which UpdateVisible treats as not OFF, so the channels are shown.
            Mode = (ModeType)memTrg.Mode;
        }

        private void UpdateEnabled()
        {
            Enabled = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor ? true : false;
        }

        private void UpdateVisible()
        {
            // Only OFF hides the channel rows; OR and AND both show them.
            TrgChVisibility = Mode == ModeType.OFF ? Visibility.Collapsed : Visibility.Visible;
        }

        private void UpdateChannelPropertyChanged()
        {
            // Holds the channels to watch. It is filled only after every old subscription has been
            // removed.
            List<Channel> previousChannelses = new List<Channel>();
            // The first pass removes this handler from every channel of every slot in the chosen
            // structure, so channels no longer used by an active analog trigger stop refreshing
            // the view. Removing a handler that was never added has no effect.
            foreach (Slot slot in RA3100.Slot)
            {
                foreach (Channel ch in slot.Module.Channels)
                {
                    try
                    {
                        ch.PropertyChanged
                            -= UctlSideMenuTrgMemoryViewModel_ChannelPropertyChanged;
                    } 
                    catch { }
                }
            }

            // The second pass collects channels only from active triggers on modules other than
            // the logic type. The channel index is used directly, so AnalogChannel must lie within
            // the module's channel list.
            foreach (MemoryTriggerCh trgCh in RA3100.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes)
            {
                if (trgCh.Active)
                {
                    Module module = RA3100.Slot[trgCh.AnalogSolot].Module;
                    // Logic modules have no analog channel to watch for WaveInversion, so the
                    // logic module (RA30-105) is skipped here.
                    if (module.Type != (int)Constant.ModuleType.RA30_105)
                    {
                        previousChannelses.Add(module.Channels[trgCh.AnalogChannel]);
                    }
                }
            }

            foreach (Channel ch in previousChannelses)
            {
                // Subscribing after the collection is complete keeps the removal pass above from
                // undoing the new handlers.
                ch.PropertyChanged
                    += UctlSideMenuTrgMemoryViewModel_ChannelPropertyChanged;
            }
        }
    }
}
