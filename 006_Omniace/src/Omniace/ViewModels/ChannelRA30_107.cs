/*
 * Mirrors one channel of a module model into bindable properties for a settings list row, and
 * sends the user's edits back to the device. Model PropertyChanged notifications are run on the UI
 * dispatcher and copied into the properties while Suspended is non-empty, so the setters' change
 * handlers do not send them back as commands. When not suspended, a setter's handler sends an M07
 * command through MainControl.ComRACentral; a NAK reply calls UpdateView, and with IsBatchChange
 * set the new value goes to BatchChenge. A combo selection index is mapped to an InputRange
 * through InputRangeItems, which is rebuilt for the current InputMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Prism.Commands;
using Prism.Mvvm;

using Omniace.Models;
using Omniace.Modules;
using Omniace.Converters;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Models.ComRACentral;
using ICSharpCode.SharpZipLib.Zip;
using Windows.Storage;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.UI.Core;
using MathNet.Numerics;
using System.Xml.Serialization;
using UwpGBM;
using Windows.UI.Xaml;
using Omniace.Views;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Popups;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Graphics.Imaging;

namespace Omniace.ViewModels
{
    public class ChannelRA30_107 : BindableBase
    {
        public delegate void UpdateViewDelegate();
        /// <summary>
        /// Called only after the device answers NAK to a setting command, so the view can show the
        /// values again; it may be left null because it is invoked with ?.
        /// </summary>
        public UpdateViewDelegate UpdateView;
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_107ViewModel.ColIndex tartget, object value);
        /// <summary>
        /// Receives the column and the new value whenever a setting changes while IsBatchChange is
        /// true. It is invoked without a null check, so it must be assigned before IsBatchChange
        /// can become true.
        /// </summary>
        public BatchChengeDelegate BatchChenge;

        //刷新InputRange项目内容使用
        public ComboBox InputRangeCombo;

        private Channel _Channel;


        #region data保持API
        /// <summary>
        /// Copies one changed model property into this view model. Every copy runs with an entry
        /// pushed onto Suspended, so the setter's handler returns early and no command is sent back
        /// to the device for a value that came from it.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "InputMode":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            Suspended.Add(true);
                            InputMode = ((ModuleRA30_107Channel)Channel).InputMode;
                            // The range list is rebuilt when the "InputRange" notification arrives.
                            // (Another model rebuilt it here for a MIXED range; this model's
                            // InputRangeEnum has no such value.)
                            Suspended.RemoveAt(0);
                        });
                    break;
                case "InputRange":
                    // Rebuilds the choice list for this view model's current InputMode, points the
                    // combo at the new list and selects the matching entry. Only the selected
                    // index is set here, under suspension, so InputRangeSelectedIndexChanged does
                    // not run UpdateInputRange.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            Suspended.Add(true);
                            InputRangeItems = MakeInputRangeItems(InputMode, ((ModuleRA30_107Channel)Channel).InputRange);
                            InputRangeCombo.ItemsSource = InputRangeItems;
                            UpdateInputRangeSelectedIndex(((ModuleRA30_107Channel)Channel).InputRange);
                            Suspended.RemoveAt(0);
                        });
                    break;
                case "LowpassFilter":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            Suspended.Add(true);
                            LowpassFilter = ((ModuleRA30_107Channel)Channel).LowpassFilter;
                            Suspended.RemoveAt(0);
                        });
                    break;
                case "IsBatchChange":
                    // Unlike the other cases, this assignment runs on the thread that raised the
                    // notification, without going through the Dispatcher.
                    Suspended.Add(true);
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended.RemoveAt(0);
                    break;
                case "Input":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        Input = ((ModuleRA30_107Channel)Channel).Input;
                        Suspended.RemoveAt(0);
                    });
                    break;
            }
        }
        #endregion
        
        #region Releaseメソッド
        /// <summary>
        /// Detaches the handler from the current Channel so the model no longer calls into this
        /// instance; the Channel reference itself is kept.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Replaced on each InputRange notification; UpdateInputRange reads an entry from it by
        /// InputRangeSelectedIndex, so the combo's items and this list must stay in the same order.
        /// </summary>
        public List<InputRangeRA30_107> InputRangeItems = new List<InputRangeRA30_107>();

        /// <summary>
        /// Must be set before the model raises InputMode, InputRange, LowpassFilter or Input
        /// changes, because those cases call RunAsync on it.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Source of ComRACentral, through which every setting command is sent.
        /// </summary>
        public MainControl MainControl { get; set; }
        /// <summary>
        /// Channelデータ Channelインスタンスを参照
        /// </summary>
        public Channel Channel
        {
            get { return this._Channel; }
            // Unsubscribes from the old model before subscribing to the new one, so assigning the
            // same instance again still leaves a single subscription, and assigning null leaves
            // none.
            set 
            {
                if (_Channel != null)
                {
                    Channel.PropertyChanged -= Channel_PropertyChanged;
                }
                this._Channel = value;
                if (_Channel != null)
                {
                    Channel.PropertyChanged += Channel_PropertyChanged;
                }
            }
        }
        /// <summary>
        /// 通信用スロット番号1～33
        /// </summary>
        public int SlotIndex { get; set; }
        /// <summary>
        /// 通信用チャンネル番号1～8
        /// </summary>
        public int ChIndex { get; set; }
        /// <summary>
        /// 表示用スロット番号
        /// </summary>
        public string SlotNoForView { get; set; }
        /// <summary>
        /// 表示用チャンネル番号0～7
        /// </summary>
        public string ChNoForView { get; set; }
        /// <summary>
        /// 表示用チャンネル番号0001～0048
        /// </summary>
        public string ChNumberText { get; set; }
        /// <summary>
        /// 一括変更フラグ
        /// </summary>
        public bool IsBatchChange
        {
            get { return this._IsBacthChange; }
            // The change handler runs on every assignment, even when SetProperty finds the value
            // unchanged; this holds for every setter in this class.
            set                 
            { 
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }
        private bool _IsBacthChange;
        /// <summary>
        /// StartServe群設定用
        /// </summary>
        public int Group
        {
            get { return this._Group; }
            set
            {
                SetProperty(ref _Group, value);
                GroupChanged();
            }
        }
        private int _Group;
        /// <summary>
        /// InputRange
        /// </summary>
        public ModuleRA30_107Channel.InputRangeEnum InputRange
        {
            get { return this._InputRange; }
            set
            {
                SetProperty(ref _InputRange, value);
                InputRangeChanged();
            }
        }
        private ModuleRA30_107Channel.InputRangeEnum _InputRange;
        public int InputRangeSelectedIndex
        {
            get { return this._InputRangeSelectedIndex; }
            set
            {
                SetProperty(ref _InputRangeSelectedIndex, value);
                InputRangeSelectedIndexChanged();
            }
        }
        private int _InputRangeSelectedIndex;

        /// <summary>
        /// InputMode
        /// </summary>
        public ModuleRA30_107Channel.InputModeEnum InputMode
        {
            get { return this._InputMode; }
            set
            {
                SetProperty(ref _InputMode, value);
                InputModeChanged();
            }
        }
        private ModuleRA30_107Channel.InputModeEnum _InputMode;

        /// <summary>
        /// Input
        /// </summary>
        public ModuleRA30_107Channel.InputEnum Input
        {
            get { return this._Input; }
            set
            {
                SetProperty(ref _Input, value);
                InputChanged();
            }
        }
        private ModuleRA30_107Channel.InputEnum _Input;
        /// <summary>
        /// LowpassFilter
        /// </summary>
        public ModuleRA30_107Channel.LowpassFilterEnum LowpassFilter
        {
            get { return this._LowpassFilter; }
            set
            {
                SetProperty(ref _LowpassFilter, value);
                LowpassFilterChanged();
            }
        }
        private ModuleRA30_107Channel.LowpassFilterEnum _LowpassFilter;
        #endregion

        #region Member methods
        /// <summary>
        /// Builds the range choices for a mode. DC mode labels plain volts and starts at
        /// PM1000V500Vrms; other modes label Vrms and start at PM1000V1000Vrms. Both lists have
        /// nine entries.
        /// </summary>
        public List<InputRangeRA30_107> MakeInputRangeItems(ModuleRA30_107Channel.InputModeEnum inputMode, ModuleRA30_107Channel.InputRangeEnum inputRange)
        {
            List<InputRangeRA30_107> inputRangeItemsWk;
            // Every mode other than DC gets the Vrms list.
            if (inputMode != ModuleRA30_107Channel.InputModeEnum.DC)
            {
                inputRangeItemsWk = new List<InputRangeRA30_107>{
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM1000V1000Vrms, InputRangeText = "1000 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM1000V500Vrms,   InputRangeText = "500 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM500V200Vrms,    InputRangeText = "200 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM200V100Vrms,    InputRangeText = "100 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM100V50Vrms,     InputRangeText = "50 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM50V20Vrms,      InputRangeText = "20 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM20V10Vrms,      InputRangeText = "10 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM10V5Vrms,       InputRangeText = "5 Vrms"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM5V2Vrms,        InputRangeText = "2 Vrms"},
                };
            }
            else
            {
                inputRangeItemsWk = new List<InputRangeRA30_107> {
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM1000V500Vrms,   InputRangeText = "1000 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM500V200Vrms,    InputRangeText = "500 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM200V100Vrms,    InputRangeText = "200 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM100V50Vrms,     InputRangeText = "100 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM50V20Vrms,      InputRangeText = "50 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM20V10Vrms,      InputRangeText = "20 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM10V5Vrms,       InputRangeText = "10 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM5V2Vrms,        InputRangeText = "5 V"},
                    new InputRangeRA30_107 { InputRange = ModuleRA30_107Channel.InputRangeEnum.PM2V1Vrms,        InputRangeText = "2 V"},
                };
            }
            // If the current range is not among the standard choices, it is appended so the
            // selection can still show it.
            if (inputRangeItemsWk.FindIndex(n => n.InputRange == inputRange) < 0)
            {
                Type inputRangeEnumType;
                if (inputMode == ModuleRA30_107Channel.InputModeEnum.DC)
                {
                    inputRangeEnumType = typeof(ModuleRA30_107Channel.InputRangeVEnum);
                }
                else
                {
                    inputRangeEnumType = typeof(ModuleRA30_107Channel.InputRangeVrmsEnum);
                }

                // The same integer is read as a value of the V or Vrms description enum, so an
                // appended entry gets the label that enum gives the number. For example, in DC
                // mode a current range of PM1000V1000Vrms is not in the DC list, so a tenth entry
                // is added with the InputRangeVEnum description for its number.
                object enmObj = Enum.ToObject(inputRangeEnumType, (int)inputRange);

                inputRangeItemsWk.Add(new InputRangeRA30_107 { InputRange = inputRange, InputRangeText = Enum2TextConverter.GetEnumDescription((Enum)enmObj) });
            }
            return (inputRangeItemsWk);

        }
        /// <summary>
        /// Selects the entry matching a range without sending a command. It does nothing when the
        /// list is empty; a range not found in the list selects entry 0.
        /// </summary>
        public void UpdateInputRangeSelectedIndex(ModuleRA30_107Channel.InputRangeEnum inputRange)
        {
            if(InputRangeItems == null || InputRangeItems.Count == 0)
            {
                return;
            }
            int ix = InputRangeItems.FindIndex(n => n.InputRange == inputRange);

            Suspended.Add(true);
            InputRangeSelectedIndex = ix < 0 ? 0 : ix;
            Suspended.RemoveAt(0);
        }
        #endregion

        #region Event
        /// <summary>
        /// No effect while suspended or before a Channel is assigned.
        /// </summary>
        private void IsBatchChangeChanged()
        {
            if (Suspended.Count > 0) return;
            if (Channel == null) return;

            Channel.IsBatchChange = IsBatchChange;
        }
        /// <summary>
        /// Has no Channel null check, so Group must only be assigned outside suspension once
        /// Channel is set.
        /// </summary>
        private void GroupChanged()
        {
            if (Suspended.Count > 0) return;
            Channel.Group = Group;
        }
        #endregion

        #region Event function
        private async void InputRangeChanged()
        {
            if (Suspended.Count > 0) return;

            // The V list starts one enum value later than the Vrms list, so in DC mode the command
            // index is the enum value minus one. The Vrms list uses the enum value as it stands.
            var inputRangeCmdIndex = InputMode == ModuleRA30_107Channel.InputModeEnum.DC ?
                    ((int)InputRange) - 1 :
                    ((int)InputRange);

            var cmd = CommandCode.M07;
            // The parameter fields are slot, channel, an empty field, the range or mode index,
            // Input, LowpassFilter and InputMode. For slot "3", channel "2" and index 4 this gives
            // "3,2,,4,,,".
            var prm = $"{SlotNoForView},{ChNoForView},,{inputRangeCmdIndex},,,";
            CmdResult r = await MainControl.ComRACentral.SendCmdRet(cmd, prm);
            if (r.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            // The batch value is the command index, not the enum, and it is forwarded even after a
            // NAK.
            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_107ViewModel.ColIndex.InputRange, inputRangeCmdIndex);
            }
            
        }
        private void InputRangeSelectedIndexChanged()
        {
            if (Suspended.Count > 0) return;
            UpdateInputRange();
        }
        private async void InputModeChanged()
        {
            if (Suspended.Count > 0) return;

            // The channel model gives the index sent with the new mode.
            int inputModeIndex = (int)((ModuleRA30_107Channel)Channel).GetInputRangeCmdIndex(InputMode);

            var cmd = CommandCode.M07;
            // This command fills both the fourth field (the index) and the seventh field (the mode
            // number).
            var prm = $"{SlotNoForView},{ChNoForView},,{inputModeIndex},,,{(int)InputMode}";
            CmdResult r = await MainControl.ComRACentral.SendCmdRet(cmd, prm);
            if (r.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_107ViewModel.ColIndex.InputMode, InputMode);
            }
        }
        private async void InputChanged()
        {
            if (Suspended.Count > 0) return;

            var cmd = CommandCode.M07;
            // Only the fifth field is filled, with the Input number.
            var prm = $"{SlotNoForView},{ChNoForView},,,{(int)Input},,";
            CmdResult r = await MainControl.ComRACentral.SendCmdRet(cmd, prm);
            if (r.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_107ViewModel.ColIndex.Input, Input);
            }
        }
        private async void LowpassFilterChanged()
        {
            if (Suspended.Count > 0) return;

            var cmd = CommandCode.M07;
            // Only the sixth field is filled, with the LowpassFilter number.
            var prm = $"{SlotNoForView},{ChNoForView},,,,{(int)LowpassFilter},";
            CmdResult r = await MainControl.ComRACentral.SendCmdRet(cmd, prm);
            if (r.Ret == CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            // As in the other handlers, the batch value is forwarded whether or not the device
            // answered NAK.
            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_107ViewModel.ColIndex.LowpassFilter, LowpassFilter);
            }
        }
        /// <summary>
        /// Turns a combo selection into a range. Setting InputRange then runs InputRangeChanged,
        /// which sends the command. It follows that a user selection leads to one command unless
        /// Suspended is non-empty.
        /// </summary>
        private void UpdateInputRange()
        {
            // An index at or past the end is ignored. For example, with nine items an index of 9
            // returns without changing InputRange.
            if (InputRangeItems.Count <= InputRangeSelectedIndex) return;
            
            InputRange = InputRangeItems[InputRangeSelectedIndex].InputRange;
        }
        #endregion

        #region Suspend数
        /// <summary>
        /// Only the number of entries matters: each Add(true) is paired with a RemoveAt(0), so
        /// nested suspensions stack, and any Count above zero blocks every change handler.
        /// </summary>
        public List<bool> Suspended { get; set; } = new List<bool>();
        #endregion


    }
}
