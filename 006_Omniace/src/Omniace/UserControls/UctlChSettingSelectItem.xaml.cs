/*
 * Shows a selection panel built from an enum's values and waits for it to close before handing
 * back a Result. Callers may first mark slots disabled or named and set the font size. They then
 * call ShowSelectItemPanelAsync, which rebuilds the parallel item lists in CreateSelectItem, adds
 * the control to the main view model, marks the preselected slot and polls a close flag every 100
 * ms. Once the flag is set, the control is removed again. The constructor subscribes to events of
 * the main view model and its recording parameters, and Dispose removes both subscriptions.
 * GetPresetCustomStr turns the detected custom recording pattern into a localized label.
 */
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml.Controls;
using Omniace.Converters;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Commands;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using static Omniace.ViewModels.MainPageViewModel;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingSelectItem : UserControl, IDisposable
    {
        #region public 變數
        /// <summary>
        /// Set once by the constructor. Dispose also uses it to unsubscribe, so it must still point
        /// to the same object at that time.
        /// </summary>
        public MainPageViewModel MainViewModel;
        #endregion

        #region private 變數
        /// <summary>
        /// Reset to false when the wait starts and polled by ShowWithTransitions; the wait ends
        /// once it becomes true.
        /// </summary>
        private bool closeFlag;
        private bool _disposed = false;

        #endregion

        #region 指令宣告
        private DelegateCommand<string> _ClickCommand;
#endregion

        #region public 結構
        /// <summary>
        /// A single instance is created with the control and returned by each
        /// ShowSelectItemPanelAsync call, so repeated shows hand back the same object.
        /// </summary>
        Result result = new Result();
        #endregion

        #region 建構函數
        /// <summary>
        /// mainViewModel and its MainControl.RA3100.RA3100RecordParameter chain must be non-null,
        /// because both event subscriptions dereference them right away.
        /// </summary>
        public UctlChSettingSelectItem(MainPageViewModel mainViewModel)
        {
            this.InitializeComponent();
            this.MainViewModel = mainViewModel;
            this.ViewModel = new UctlChSettingSelectItemViewModel();

            // Both handlers are detached in Dispose; until then this control stays referenced by
            // both event sources.
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            mainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            // Every slot starts enabled and unnamed. SetItemDisable and SetItemName change slots
            // later, and CreateSelectItem reads the disable flags when it builds the list.
            for (int i = 0; i < UctlChSettingSelectItem.MaxItemCount; i++)
            {
                ViewModel.ItemDisableFlag[i] = false;
                ViewModel.ItemName[i] = "";
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing branch does all the work, detaching the two handlers the constructor
        /// attached.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // A repeated Dispose returns here without touching the events again.
            if (_disposed)
            {
                return;
            }

            // If no main view model is set, unsubscribing is skipped, but _disposed is still
            // marked below.
            if (disposing && MainViewModel != null)
            {
                MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
            }

            _disposed = true;
        }
        #endregion

        #region public function
        /// <summary>
        /// 設定顯示的字型大小
        /// </summary>
        /// <param name="inFontSize"></param>
        public void SetFontSize(int inFontSize)
        {
            // The font size is ignored while ViewModel is null.
            if (ViewModel != null)
            {
                ViewModel.FontSize = inFontSize;
            }
        }

        /// <summary>
        /// Marks one slot disabled for the next CreateSelectItem; indices outside 0 to MaxItemCount
        /// - 1 are ignored silently. Apart from the constructor, no method here sets a flag back to
        /// false, so a disabled slot stays disabled on later shows of this instance.
        /// </summary>
        public void SetItemDisable(int selectIndex)
        {
            if ((selectIndex >= 0) && (selectIndex < UctlChSettingSelectItem.MaxItemCount))
            {
                ViewModel.ItemDisableFlag[selectIndex] = true;
            }
        }

        /// <summary>
        /// Uses the same silent range check as SetItemDisable; CreateSelectItem itself does not
        /// read ItemName.
        /// </summary>
        public void SetItemName(int selectIndex,string name)
        {
            if ((selectIndex >= 0) && (selectIndex < UctlChSettingSelectItem.MaxItemCount))
            {
                ViewModel.ItemName[selectIndex] = name;
            }
        }

        /// <summary>
        /// Rebuilds the list for enumType, shows the panel and completes only after it is closed.
        /// selectIndex picks the slot to preselect; a negative value leaves every slot unchecked.
        /// </summary>
        public async Task<Result> ShowSelectItemPanelAsync(string title,Type enumType,int selectIndex)
        {
            // Must run before the checked slot is set below, because it clears ItemIsChecked and
            // refills it.
            CreateSelectItem(enumType);

            ViewModel.Title = title;

            MainViewModel.AddControl(this);

            // Not awaited yet: the call runs synchronously up to its first delay. Focus is
            // therefore taken and closeFlag reset to false before the preselection below, so a
            // close left over from an earlier show cannot end this one.
            var elementStoryboard = this.ShowWithTransitions();

            if (selectIndex >= 0)
            {
                ViewModel.ItemIsChecked[selectIndex] = true;
                // OK without a tap returns the checked item.
                ViewModel.SelectIndex = selectIndex;
            }

            ViewModel.DisableAll();

            // Waits here until the polling loop sees closeFlag; the control stays added to the
            // main view model for the whole wait.
            await elementStoryboard;

            //====================處理選型畫面完後回到最上層解釋==========
            MainViewModel.RemoveControl(this);

            return result;
        }

        #endregion

        #region private function
        /// <summary>
        /// Lets the panel (already added to MainPage's dialog layer by AddControl) take the input,
        /// and completes when OK or Cancel sets closeFlag.
        /// </summary>
        private async Task ShowWithTransitions()
        {
            // Takes focus programmatically so input goes to the panel while it is shown.
            Focus(FocusState.Programmatic);
            closeFlag = false;
            while (!closeFlag)
            {
                // Polling every 100 ms means a close is noticed up to about 100 ms late. The
                // awaited delay yields, so the UI thread keeps handling input while the loop
                // waits.
                await Task.Delay(100);
            }
        }

        /// <summary>
        /// Empties all five per-item lists so CreateSelectItem can refill them from index 0;
        /// ItemDisableFlag and ItemName are kept.
        /// </summary>
        private void ClearSelectItem()
        {
            ViewModel.ChannelColor.Clear();
            ViewModel.ChannelColorSelectVisibility.Clear();
            ViewModel.ItemStr.Clear();
            ViewModel.ItemIsChecked.Clear();
            ViewModel.ItemIsEnabled.Clear();
        }

        /// <summary>
        /// Chooses one display mode from the enum type, then fills ItemStr, ItemIsChecked and
        /// ItemIsEnabled in step, so the same index names the same slot in each list.
        /// </summary>
        private void CreateSelectItem(Type enumType)
        {
            ClearSelectItem();


            // For the channel color enum no text items are added; see the mode check further down.
            if (enumType == typeof(MainPageViewModel.ChannelColorEnum))
            {
                ViewModel.ChannelColorMode = true;
                ViewModel.DefaultMode = false;
                ViewModel.DefaultMode13_16 = false;
                ViewModel.GraphMode = false;
                ViewModel.PresetMode = false;
            }
            else if (enumType == typeof(Omniace.Models.GraphSetting.GraphName))
            {
                ViewModel.ChannelColorMode = false;
                ViewModel.DefaultMode = false;
                ViewModel.DefaultMode13_16 = false;
                ViewModel.GraphMode = true;
                ViewModel.PresetMode = false;
            }
            else
            {
                ViewModel.ChannelColorMode = false;
                ViewModel.DefaultMode = true;
                // Turns on when the enum has more than 12 values, counting negative ones even
                // though those get no slot below. For example, 12 non-negative values plus one
                // negative value count as 13.
                ViewModel.DefaultMode13_16 = (Enum.GetValues(enumType).Length > 12);
                ViewModel.GraphMode = false;
                ViewModel.PresetMode = false;
            }
            if (ViewModel.ChannelColorMode == false)
            {
                foreach (object value in Enum.GetValues(enumType))
                {
                    // Negative values get no slot, so slot numbers count only the non-negative
                    // values, in the order Enum.GetValues returns them.
                    if ((int)value >= 0)
                    {
                        string str = Enum2TextConverter.GetEnumDescription((Enum)value);
                        ViewModel.ItemStr.Add(str);
                        ViewModel.ItemIsChecked.Add(false);

                        // ItemIsEnabled.Count before the Add is this item's slot index, so the
                        // disable flag for slot n applies to the n-th non-negative value. With
                        // values -1, 0 and 1 and SetItemDisable(1), value 1 lands in slot 1 and is
                        // added disabled.
                        if (ViewModel.ItemDisableFlag[ViewModel.ItemIsEnabled.Count] == true)
                        {
                            ViewModel.ItemIsEnabled.Add(false);
                        }
                        else
                        {
                            ViewModel.ItemIsEnabled.Add(true);
                        }
                    }
                }
            }

            // The 18 channel color entries, values 0 to 17, are added in every mode, each starting
            // collapsed.
            for (int i = 0; i < 18; i++)
            {
                ViewModel.ChannelColor.Add(i);
                ViewModel.ChannelColorSelectVisibility.Add(Visibility.Collapsed);
            }



            // Pads the three item lists up to MaxItemCount with empty, unchecked, disabled slots;
            // in channel color mode ItemStr is empty here, so every slot is padding. If the enum
            // already filled MaxItemCount or more slots, the loop adds nothing.
            for (int i = ViewModel.ItemStr.Count; i < MaxItemCount; i++)
            {
                ViewModel.ItemStr.Add("");
                ViewModel.ItemIsChecked.Add(false);
                ViewModel.ItemIsEnabled.Add(false);
            }

        }

        /// <summary>
        /// Builds the RecordMode_Custom_ text, a line break, then the active parts in square
        /// brackets joined by " + ".
        /// </summary>
        private string GetPresetCustomStr(RA3100RecordParameter rA3100RecordParameter)
        {
            string returnStr = "";
            
            // NumberOfCustomPattern is only the starting value; if CheckCustomPresetPattern leaves
            // it unchanged, the default branch returns the bare custom label.
            CustomPatternEnum customPattern = MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern;

            // Passes the six custom function settings; the detected pattern comes back through the
            // ref argument.
            MainViewModel.CheckCustomPresetPattern(ref customPattern,
                rA3100RecordParameter.CustomFunctionStartTrig,
                rA3100RecordParameter.CustomFunctionStopTrig,
                rA3100RecordParameter.CustomFunctionRepeatRecord,
                rA3100RecordParameter.CustomFunctionInterval,
                rA3100RecordParameter.CustomFunctionStartTime,
                rA3100RecordParameter.CustomFunctionWindowRecord);

            // Example: StartTime_StartTrig_StopTrig gives the custom text, a new line, then " [ "
            // + Time + " + " + Trigger + " + " + StopTrigger + " ]", each part looked up by its
            // RecordMode_ key. Parts follow the order written in each case, so Interval_StartTrig
            // lists Trigger before Interval.
            switch (customPattern)
            {
                case MainPageViewModel.CustomPatternEnum.Normal:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Nomal_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StopTrig:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_RepeatRecord:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_StopTrig:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_RepeatRecord:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StopTrig_RepeatRecord:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_StopTrig_RepeatRecord:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Interval:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.Interval_StartTrig:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StopTrig:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_StopTrig:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_Interval:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") +  " ]";
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_Interval:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
                    break;
                case CustomPatternEnum.WindowRecord:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + Environment.NewLine + " [ " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Window_") + " ]";
                    break;
                // Any pattern not listed, including the starting value, yields the custom label
                // alone with no bracket line.
                default:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_");
                    break;
            }

            return returnStr;
        }
        #endregion
    }
}
