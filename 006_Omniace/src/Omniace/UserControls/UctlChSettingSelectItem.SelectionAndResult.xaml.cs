/*
 * Builds and drives a selection list for the settings screen. It fills the view model's parallel
 * lists (labels, checked flags, enabled flags and channel-colour entries), either from the
 * recorder's ten record-mode presets or from caller-supplied item names, marks the chosen index
 * and stores the outcome in a Result object. A pick arrives through ClickCommand, the OK or Cancel
 * buttons, or a panel tap, and each of these paths ends in OKSelectItem or CancelSelectItem, which
 * fill result and set closeFlag. A switch of the main GUI to the Record display cancels the
 * dialog. ControlModeChange rebuilds the preset list for the new control mode and then sends the
 * selected preset to the device with the S01 command.
 */
using Omniace.ViewModels;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Omniace.Models;
using System.ComponentModel;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    //設定画面で使用する複数選択Dialog
    public sealed partial class UctlChSettingSelectItem : UserControl
    {
        /// <summary>
        /// Number of item slots the lists are padded or filled to. It is public, static and
        /// writable, so changing it affects every instance, while the channel-colour loops use a
        /// literal 18 and do not follow it.
        /// </summary>
        public static int MaxItemCount = 18;

        /// <summary>
        /// プリセキーデータ作成
        /// Note:全てvisibilityになっているけれど、表示はCheckSelectItem
        /// </summary>
        private void CreatePresetItem(RA3100RecordParameter rA3100RecordParameter, bool presetErrorStatus)
        {
            // Leaves PresetMode as the only one of these mode flags that is true, so the preset
            // layout is the one selected.
            ClearSelectItem();
            ViewModel.ChannelColorMode = false;
            ViewModel.DefaultMode = false;
            ViewModel.DefaultMode13_16 = false;
            ViewModel.GraphMode = false;
            ViewModel.PresetMode = true;
            // Adds one channel-colour entry and one collapsed marker for each of 18 channels. This
            // keeps ChannelColor and ChannelColorSelectVisibility the same length, even though
            // ChannelColorMode is off here and no colour is picked.
            for (var channelIndex = 0; channelIndex < 18; channelIndex++)
            {
                ViewModel.ChannelColor.Add(channelIndex);
                ViewModel.ChannelColorSelectVisibility.Add(Visibility.Collapsed);
            }
            //ボタン足りない分を追加
            for (var itemIndex = ViewModel.ItemStr.Count; itemIndex < MaxItemCount; itemIndex++)
            {
                // Padding starts from whatever ItemStr already holds and adds blank, unchecked,
                // disabled slots up to MaxItemCount, so the indexed assignments for presets 0 to 9
                // below stay inside the lists. For example, with ItemStr empty, 18 such slots are
                // added.
                ViewModel.ItemStr.Add("");
                ViewModel.ItemIsChecked.Add(false);
                ViewModel.ItemIsEnabled.Add(false);
            }
            // Each index is cast to PresetEnum, so every slot receives the label of the enum
            // member whose value equals that index; the slot order therefore follows the enum's
            // numeric values.
            for (var presetIndex = 0; presetIndex < 10; presetIndex++)
            {
                switch ((RA3100RecordParameter.PresetEnum)presetIndex)
                {
                    case RA3100RecordParameter.PresetEnum.Normal:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Nomal_");//通常
                        break;
                    case RA3100RecordParameter.PresetEnum.StartTime:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_");//開始時刻
                        break;
                    case RA3100RecordParameter.PresetEnum.StartTrigger:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_");//スタートトリガ
                        break;
                    case RA3100RecordParameter.PresetEnum.Interval:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_");
                        break;
                    case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeTrigger_");
                        break;
                    case RA3100RecordParameter.PresetEnum.StartTime_Interval:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeInterval_");
                        break;
                    case RA3100RecordParameter.PresetEnum.StartTrigger_Interval:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TriggerInterval_");
                        break;
                    case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger_Interval:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeTriggerInterval_");
                        break;
                    case RA3100RecordParameter.PresetEnum.Window:
                        ViewModel.ItemStr[presetIndex] = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Window_");
                        break;
                    case RA3100RecordParameter.PresetEnum.Custom:
                        // The custom slot's text is built by GetPresetCustomStr from the passed
                        // parameter object instead of a fixed resource string.
                        ViewModel.ItemStr[presetIndex] = GetPresetCustomStr(rA3100RecordParameter);
                        break;
                }
                //選択状態
                if (ViewModel.SelectIndex == presetIndex)
                {
                    // Only the slot equal to SelectIndex is touched here. Because ItemIsChecked
                    // was just set to true, each ternary below takes its checked branch, giving
                    // that button the checked text colour and border.
                    ViewModel.ItemIsChecked[presetIndex] = true;
                    switch ((RA3100RecordParameter.PresetEnum)presetIndex)
                    {
                        case RA3100RecordParameter.PresetEnum.Normal:
                            PrisetNormalButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetNormalButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.StartTime:
                            PrisetStartTimeButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetStartTimeButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.StartTrigger:
                            PrisetStartTriggerButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetStartTriggerButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.Interval:
                            PrisetIntervalButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetIntervalButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger:
                            PrisetStartTime_StartTriggerButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetStartTime_StartTriggerButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.StartTrigger_Interval:
                            PrisetStartTrigger_IntervalButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetStartTrigger_IntervalButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.StartTime_Interval:
                            PrisetStartTime_IntervalButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetStartTime_IntervalButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger_Interval:
                            PrisetStartTime_StartTrigger_IntervalButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetStartTime_StartTrigger_IntervalButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.Window:
                            PrisetWindowButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetWindowButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                        case RA3100RecordParameter.PresetEnum.Custom:
                            PrisetCustomButton.Foreground = (ViewModel.ItemIsChecked[presetIndex]) ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                            PrisetCustomButton.BorderBrush = (ViewModel.ItemIsChecked[presetIndex]) ? Constant.DisabledTitleTextColor : Constant.UnForcusBorderColorBrush;
                            break;
                    }
                }
                //拒否状態
                if (rA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
                {
                    // The R&D test reads the parameter object's own ControlMode, not any mode a
                    // caller is switching to; in R&D all ten preset slots are enabled.
                    ViewModel.ItemIsEnabled[presetIndex] = true;
                }
                else
                {
                    // Outside R&D only Normal, StartTrigger and Custom are enabled; other slots
                    // keep the enabled value they already had, which is false for freshly padded
                    // slots. The error flag applies only to the selected slot, so
                    // presetErrorStatus never recolours an unselected button.
                    var errorFlag = false;
                    if (ViewModel.SelectIndex == presetIndex)
                    {
                        errorFlag = presetErrorStatus;
                    }
                    switch ((RA3100RecordParameter.PresetEnum)presetIndex)
                    {
                        case RA3100RecordParameter.PresetEnum.Normal:
                            ViewModel.ItemIsEnabled[presetIndex] = true;
                            break;
                        case RA3100RecordParameter.PresetEnum.StartTrigger:
                            ViewModel.ItemIsEnabled[presetIndex] = true;
                            break;
                        case RA3100RecordParameter.PresetEnum.Custom:
                            ViewModel.ItemIsEnabled[presetIndex] = true;
                            break;
                    }
                    // This runs after the selection colouring, so on the selected slot the error
                    // colour replaces the checked colours on both the text and the border.
                    if (errorFlag == true)
                    {
                        //エラー時に文字を赤に変更
                        switch ((RA3100RecordParameter.PresetEnum)presetIndex)
                        {
                            case RA3100RecordParameter.PresetEnum.Normal:
                                PrisetNormalButton.Foreground = Constant.ErrorColor;
                                PrisetNormalButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.StartTime:
                                PrisetStartTimeButton.Foreground = Constant.ErrorColor;
                                PrisetStartTimeButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.StartTrigger:
                                PrisetStartTriggerButton.Foreground = Constant.ErrorColor;
                                PrisetStartTriggerButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.Interval:
                                PrisetIntervalButton.Foreground = Constant.ErrorColor;
                                PrisetIntervalButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger:
                                PrisetStartTime_StartTriggerButton.Foreground = Constant.ErrorColor;
                                PrisetStartTime_StartTriggerButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.StartTrigger_Interval:
                                PrisetStartTrigger_IntervalButton.Foreground = Constant.ErrorColor;
                                PrisetStartTrigger_IntervalButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.StartTime_Interval:
                                PrisetStartTime_IntervalButton.Foreground = Constant.ErrorColor;
                                PrisetStartTime_IntervalButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger_Interval:
                                PrisetStartTime_StartTrigger_IntervalButton.Foreground = Constant.ErrorColor;
                                PrisetStartTime_StartTrigger_IntervalButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.Window:
                                PrisetWindowButton.Foreground = Constant.ErrorColor;
                                PrisetWindowButton.BorderBrush = Constant.ErrorColor;
                                break;
                            case RA3100RecordParameter.PresetEnum.Custom:
                                PrisetCustomButton.Foreground = Constant.ErrorColor;
                                PrisetCustomButton.BorderBrush = Constant.ErrorColor;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list from the caller-supplied ItemName entries instead of presets. Each slot
        /// from 0 to MaxItemCount - 1 appends one entry to ItemStr, ItemIsChecked and
        /// ItemIsEnabled, so the three lists grow in step. ItemName and ItemDisableFlag must hold
        /// at least MaxItemCount entries or the indexing throws. Nothing is checked here;
        /// CheckSelectItem marks the selection later.
        /// </summary>
        void CreateCustomSelectItem()
        {
            ClearSelectItem();
            ViewModel.ChannelColorMode = false;
            for (var channelIndex = 0; channelIndex < 18; channelIndex++)
            {
                ViewModel.ChannelColor.Add(channelIndex);
                ViewModel.ChannelColorSelectVisibility.Add(Visibility.Collapsed);
            }
            for (var itemIndex = 0; itemIndex < MaxItemCount; itemIndex++)
            {
                // A name equal to the empty string gives a blank, disabled slot; a named slot is
                // enabled unless its ItemDisableFlag is set. Example: names "A", "", "B" with
                // flags false, false, true give enabled "A", a blank disabled slot and disabled
                // "B".
                if (ViewModel.ItemName[itemIndex] != "")
                {
                    ViewModel.ItemStr.Add(ViewModel.ItemName[itemIndex]);
                    ViewModel.ItemIsChecked.Add(false);
                    if (ViewModel.ItemDisableFlag[itemIndex])
                    {
                        ViewModel.ItemIsEnabled.Add(false);
                    }
                    else
                    {
                        ViewModel.ItemIsEnabled.Add(true);
                    }
                }
                else
                {
                    ViewModel.ItemStr.Add("");
                    ViewModel.ItemIsChecked.Add(false);
                    ViewModel.ItemIsEnabled.Add(false);
                }
            }
        }
        /// <summary>
        /// Marks the current SelectIndex in the active list: the channel-colour markers when
        /// ChannelColorMode is set, otherwise the string items' checked flags.
        /// </summary>
        private void CheckSelectItem()
        {
            if (ViewModel.ChannelColorMode)
            {
                CheckSelectChannelColor();
            }
            else
            {
                CheckSelectStrItem();
            }
        }
        private void CheckSelectChannelColor()
        {
            // Only the marker at SelectIndex becomes Visible. If SelectIndex is negative or past
            // the end of the list, every marker ends up Collapsed.
            for (var checkIndex = 0; checkIndex < ViewModel.ChannelColorSelectVisibility.Count; checkIndex++)
            {
                if (checkIndex == ViewModel.SelectIndex)
                {
                    ViewModel.ChannelColorSelectVisibility[checkIndex] = Visibility.Visible;
                }
                else
                {
                    ViewModel.ChannelColorSelectVisibility[checkIndex] = Visibility.Collapsed;
                }
            }
        }
        private void CheckSelectStrItem()
        {
            // Every other checked flag is cleared, so at most one item stays checked; an
            // out-of-range SelectIndex leaves none checked.
            for (var checkIndex = 0; checkIndex < ViewModel.ItemIsChecked.Count; checkIndex++)
            {
                if (checkIndex == ViewModel.SelectIndex)
                {
                    ViewModel.ItemIsChecked[checkIndex] = true;
                }
                else
                {
                    ViewModel.ItemIsChecked[checkIndex] = false;
                }
            }
        }
        /// <summary>
        /// Returns the current SelectIndex through result with an OK outcome and sets closeFlag;
        /// callers read the chosen index from result, not from the view model.
        /// </summary>
        private void OKSelectItem()
        {
            result.SelectIndex = ViewModel.SelectIndex;
            result.ResultType = Result.ResultTypeEnum.OK;
            closeFlag = true;
        }
        /// <summary>
        /// Reports Cancel with SelectIndex forced to 0. A caller must therefore test ResultType
        /// rather than the index, because 0 is also a valid selection.
        /// </summary>
        private void CancelSelectItem()
        {
            result.SelectIndex = 0;
            result.ResultType = Result.ResultTypeEnum.Cancel;
            closeFlag = true;
        }
        /// <summary>
        /// Cancels the selection when the main view's GUIDisplayState becomes Record; changes to
        /// any other property are ignored.
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propName = e.PropertyName;
            switch (propName)
            {
                case nameof(MainViewModel.GUIDisplayState):
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CancelSelectItem();
                    }
                    break;
            }
        }
        /// <summary>
        /// コントロールモードの変更（Remote→GUI）
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Any other control mode rebuilds nothing but still sends the selected preset below.
            switch (controlMode)
            {
                case RA3100RecordParameter.ControlModeEnum.MFG:
                    // MFG mode rebuilds the presets and shows the selected one in red while the
                    // device reports a record-mode start error.
                    CreatePresetItem(MainViewModel.MainControl.RA3100.RA3100RecordParameter, MainViewModel.MainControl.RA3100.RA3100Status.RecordStartErrorStatsu.RecordMode);//文字作成
                    break;
                case RA3100RecordParameter.ControlModeEnum.RandD:
                    // Before the settings are re-read, the first MaxPresetMode items are marked
                    // enabled. This needs ItemIsEnabled to already hold at least MaxPresetMode
                    // entries, otherwise the indexer throws.
                    for (int i = 0; i < RA3100RecordParameter.MaxPresetMode; i++)
                    {
                        ViewModel.ItemIsEnabled[i] = true;
                    }
                    // Unlocks the settings first (UpdateParameterFromGBM re-enables the record
                    // target buttons, memory recording only in R&D, and re-reads the parameters),
                    // then rebuilds the list with no error state.
                    MainViewModel.UpdateParameterFromGBM();
                    CreatePresetItem(MainViewModel.MainControl.RA3100.RA3100RecordParameter, false);
                    break;
            }
            // Sends the selected preset to the device twice, one second apart, with S01 as the
            // preset panel's OK does (SLOT2SLOT). The caller's await therefore lasts at least about
            // a second. The range check keeps the index inside the valid presets; any other index
            // sends nothing.
            if (ViewModel != null && ViewModel.SelectIndex >= 0 && ViewModel.SelectIndex < RA3100RecordParameter.MaxPresetMode)
            {
                // The payload puts the index first, followed by twelve commas that leave the
                // remaining fields empty; with SelectIndex 4 the text sent is "4,,,,,,,,,,,,".
                await MainViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S01, ViewModel.SelectIndex + ",,,,,,,,,,,,");
                await Task.Delay(1000);
                await MainViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S01, ViewModel.SelectIndex + ",,,,,,,,,,,,");
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            OKSelectItem();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            CancelSelectItem();
        }
        /// <summary>
        /// A tap on the panel is treated the same as Cancel.
        /// </summary>
        private void Panel_Tapped(object sender, TappedRoutedEventArgs e)
        {
            CancelSelectItem();
        }

        /// <summary>
        /// Marks the tap as handled so it stops bubbling up the visual tree. Without this, a tap
        /// inside the dialog could reach an ancestor handler such as Panel_Tapped and cancel the
        /// selection.
        /// </summary>
        private void Dialog_Tapped(object sender, TappedRoutedEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// The command is created on first read and reused afterwards. CanClickCommand always
        /// returns true, so the command is never disabled, and its parameter is the item index as a
        /// string.
        /// </summary>
        public DelegateCommand<string> ClickCommand => _ClickCommand = _ClickCommand ?? new DelegateCommand<string>(SettingClickCommand, CanClickCommand);
        private bool CanClickCommand(string parameter)
        {
            return true;
        }
        private void SettingClickCommand(string parameter)
        {
            // A parameter that is null or not an integer changes nothing. For "3", SelectIndex
            // becomes 3, only item 3 (or marker 3 in channel-colour mode) is marked, and the
            // choice is confirmed at once through OKSelectItem.
            if (int.TryParse(parameter, out int returnValue))
            {
                ViewModel.SelectIndex = returnValue;
                CheckSelectItem();
                OKSelectItem();
            }
        }
        /// <summary>
        /// Closing by this path counts as Cancel, including the reset of the index to 0.
        /// </summary>
        private void CloseSelectItem()
        {
            CancelSelectItem();
        }

        /// <summary>
        /// Outcome of one dialog session: the chosen index and how the session ended. OKSelectItem
        /// and CancelSelectItem are the methods here that write it.
        /// </summary>
        public class Result
        {
            public int SelectIndex { get; set; }
            public ResultTypeEnum ResultType { get; set; }

            /// <summary>
            /// The numeric values are explicit, so the stored 0, 1 and 2 stay fixed even if the
            /// members are reordered.
            /// </summary>
            public enum ResultTypeEnum
            {
                OK = 0,
                Cancel = 1,
                Error = 2,
            }
        }

        public partial class UctlChSettingSelectItemViewModel : Prism.Windows.Mvvm.ViewModelBase
        {
            string _Title;
            ///<summary>
            /// タイトル
            ///</summary>  
            public string Title
            {
                get { return this._Title; }
                // SetProperty stores the value and raises PropertyChanged only when it differs
                // from the current one, so bindings refresh only on real changes.
                set { SetProperty(ref this._Title, value); }
            }
            int _SelectIndex;
            ///<summary>
            /// セレクトインデック
            ///</summary>  
            public int SelectIndex
            {
                get { return this._SelectIndex; }
                // Written by SettingClickCommand and read by CreatePresetItem, the check methods,
                // OKSelectItem and ControlModeChange, which uses it as the preset number it sends.
                set { SetProperty(ref this._SelectIndex, value); }
            }
            ///<summary>
            /// フォントサイズ
            ///</summary>  
            public int FontSize
            {
                get { return this._FontSize; }
                set { SetProperty(ref this._FontSize, value); }
            }
            ///<summary>
            /// 項目文字列
            ///</summary>  
            public ObservableCollection<string> ItemStr
            {
                // Replacing the whole collection raises PropertyChanged. Adding or assigning
                // entries in place, as the builders here do, raises the ObservableCollection's own
                // CollectionChanged instead.
                get { return this._ItemStr; }
                set { SetProperty(ref this._ItemStr, value); }
            }

        }
    }
}
