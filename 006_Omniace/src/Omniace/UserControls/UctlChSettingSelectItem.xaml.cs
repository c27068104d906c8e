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
        public MainPageViewModel MainViewModel;
        #endregion

        #region private 變數
        private bool closeFlag;
        private bool _disposed = false;

        #endregion

        #region 指令宣告
        private DelegateCommand<string> _ClickCommand;
#endregion

        #region public 結構
        /// <summary>
        /// This one instance is returned by every Show method. ShowSelectItemPanelAsync and
        /// ShowCustomSelectItemPanelAsync do not reset it, so they hand back whatever SelectIndex
        /// was last stored.
        /// </summary>
        Result result = new Result();
        #endregion

        #region 建構函數
        public UctlChSettingSelectItem(MainPageViewModel mainViewModel)
        {
            this.InitializeComponent();
            this.MainViewModel = mainViewModel;
            this.ViewModel = new UctlChSettingSelectItemViewModel();

            // Both subscriptions tie this control to MainViewModel and the record parameter.
            // Dispose removes them so those publishers stop holding and calling this instance.
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            mainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            // ItemDisableFlag and ItemName are reset only here. ClearSelectItem leaves them alone,
            // so flags set through SetItemDisable carry over into later panels.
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
        /// Repeat calls return early, so each handler is unsubscribed only once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // Handlers are only detached on the explicit Dispose path, and only when a view model
            // was supplied.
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
            // Font changes are skipped if no view model exists.
            if (ViewModel != null)
            {
                ViewModel.FontSize = inFontSize;
            }
        }

        /// <summary>
        /// Indexes outside 0 to MaxItemCount-1 are ignored without an error.
        /// </summary>
        public void SetItemDisable(int selectIndex)
        {
            if ((selectIndex >= 0) && (selectIndex < UctlChSettingSelectItem.MaxItemCount))
            {
                ViewModel.ItemDisableFlag[selectIndex] = true;
            }
        }

        /// <summary>
        /// Indexes outside 0 to MaxItemCount-1 are ignored, and the name is not stored.
        /// </summary>
        public void SetItemName(int selectIndex,string name)
        {
            if ((selectIndex >= 0) && (selectIndex < UctlChSettingSelectItem.MaxItemCount))
            {
                ViewModel.ItemName[selectIndex] = name;
            }
        }

        /// <summary>
        /// Builds the item list from enumType, then shows the panel. A negative selectIndex leaves
        /// every item unchecked.
        /// </summary>
        public async Task<Result> ShowSelectItemPanelAsync(string title,Type enumType,int selectIndex)
        {
            CreateSelectItem(enumType);

            ViewModel.Title = title;

            MainViewModel.AddControl(this);

            // The show transition starts before the check mark and disable state are applied, so
            // both are set while the panel is opening.
            var elementStoryboard = this.ShowWithTransitions();

            // A non-negative selectIndex is not range-checked here. It must fall inside the item
            // list built by CreateSelectItem.
            if (selectIndex >= 0)
            {
                ViewModel.ItemIsChecked[selectIndex] = true;
            }

            // Applied after the check mark, so the pre-selected item stays marked.
            ViewModel.DisableAll();

            await elementStoryboard;

            //====================處理選型畫面完後回到最上層解釋==========
            MainViewModel.RemoveControl(this);

            return result;
        }

        /// <summary>
        /// Sets the view model to preset mode and labels the buttons. SelectIndex is set only when
        /// one of the special record modes is active.
        /// </summary>
        public async Task<Result> ShowSelectPresetPanelAsync(string title, RA3100RecordParameter rA3100RecordParameter, bool presetErrorStatus)
        {
            // -1 means no fixed mode is active. Only the four special-mode branches below
            // overwrite it, so the preset-list path returns -1 here.
            result.SelectIndex = -1;

            Type enumType;

            // Only one display mode flag is true at a time. CreateSelectItem follows the same rule
            // for the other modes.
            ViewModel.PresetMode = true;
            ViewModel.ChannelColorMode = false;
            ViewModel.DefaultMode = false;
            ViewModel.DefaultMode13_16 = false;
            ViewModel.GraphMode = false;

            // The order of these checks decides priority. Custom outranks status, status outranks
            // MD5, and MD5 outranks log. Each special mode shows a single button in slot 0 and
            // reports 0, 1, 2 or 3 as SelectIndex.
            if (MainViewModel.Setting.GetIsCustomRecordMode() == true)
            {
                ViewModel.PresetButtonStr[0] = GetPresetCustomStr(rA3100RecordParameter);
                ViewModel.PresetMode1ButtonVisibility = true;
                result.SelectIndex = 0;
            }
            else if (MainViewModel.Setting.GetIsStatusMode() == true)
            {
                ViewModel.PresetButtonStr[0] = ResourceLoader.GetForViewIndependentUse().GetString("StatusDetect_");
                ViewModel.PresetMode1ButtonVisibility = true;
                result.SelectIndex = 1;
            }
            else if (MainViewModel.Setting.GetIsMD5Mode() == true)
            {
                ViewModel.PresetButtonStr[0] = ResourceLoader.GetForViewIndependentUse().GetString("MD5_");
                ViewModel.PresetMode1ButtonVisibility = true;
                result.SelectIndex = 2;
            }
            else if (MainViewModel.Setting.GetIsLogMode() == true)
            {
                ViewModel.PresetButtonStr[0] = ResourceLoader.GetForViewIndependentUse().GetString("LogStatus_");
                ViewModel.PresetMode1ButtonVisibility = true;
                result.SelectIndex = 3;
            }
            else
            {
                ViewModel.PresetMode1ButtonVisibility = false;
                // The interval, time and event flags together choose which preset enum is listed.
                // CustomFunctionRepeatRecord is only consulted when interval recording is off. For
                // example, interval off, time on, event off and repeat on gives
                // PresetSelectMode3Enum.
                if (rA3100RecordParameter.IsTimeIntervalRecord() == true)
                {
                    if (rA3100RecordParameter.IsTimeRecord() == true)
                    {
                        if (rA3100RecordParameter.IsEventRecord() == true)
                        {
                            enumType = typeof(PresetSelectMode8Enum);
                        }
                        else
                        {
                            enumType = typeof(PresetSelectMode7Enum);
                        }
                    }
                    else
                    {
                        if (rA3100RecordParameter.IsEventRecord() == true)
                        {
                            enumType = typeof(PresetSelectMode6Enum);
                        }
                        else
                        {
                            enumType = typeof(PresetSelectMode5Enum);
                        }
                    }
                }
                else
                {
                    if (rA3100RecordParameter.IsTimeRecord() == true)
                    {
                        if (rA3100RecordParameter.IsEventRecord() == true)
                        {
                            if (rA3100RecordParameter.CustomFunctionRepeatRecord == false)
                            {
                                enumType = typeof(PresetSelectMode2Enum);
                            }
                            else
                            {
                                enumType = typeof(PresetSelectMode4Enum);
                            }
                        }
                        else
                        {
                            if (rA3100RecordParameter.CustomFunctionRepeatRecord == false)
                            {
                                enumType = typeof(PresetSelectMode1Enum);
                            }
                            else
                            {
                                enumType = typeof(PresetSelectMode3Enum);
                            }
                        }
                    }
                    else
                    {
                        if (rA3100RecordParameter.IsEventRecord() == true)
                        {
                            if (rA3100RecordParameter.CustomFunctionRepeatRecord == false)
                            {
                                enumType = typeof(PresetSelectMode8_2Enum);
                            }
                            else
                            {
                                enumType = typeof(PresetSelectMode12Enum);
                            }
                        }
                        else
                        {
                            if (rA3100RecordParameter.CustomFunctionRepeatRecord == false)
                            {
                                enumType = typeof(PresetSelectMode7_2Enum);
                            }
                            else
                            {
                                enumType = typeof(PresetSelectMode11Enum);
                            }
                        }
                    }
                }

                // Each enum member's integer value is used directly as the button slot, so every
                // value must stay below the length of the PresetButton arrays.
                foreach (string name in Enum.GetNames(enumType))
                {
                    // In the error state, PresetMode14 and PresetMode15 are not touched at all, so
                    // their slots keep whatever text and state they had before. The preset named
                    // by CustomPresetStatus is listed but disabled.
                    if (presetErrorStatus == true)
                    {
                        if (name != "PresetMode14" && name != "PresetMode15")
                        {
                            if (rA3100RecordParameter.CustomPresetStatus != name)
                            {
                                ViewModel.PresetButtonStr[(int)Enum.Parse(enumType, name)] = ResourceLoader.GetForViewIndependentUse().GetString(name + "_");
                                ViewModel.PresetButtonCheckStatus[(int)Enum.Parse(enumType, name)] = false;
                                ViewModel.PresetButtonEnableStatus[(int)Enum.Parse(enumType, name)] = true;
                            }
                            else
                            {
                                ViewModel.PresetButtonStr[(int)Enum.Parse(enumType, name)] = ResourceLoader.GetForViewIndependentUse().GetString(name + "_");
                                ViewModel.PresetButtonCheckStatus[(int)Enum.Parse(enumType, name)] = false;
                                ViewModel.PresetButtonEnableStatus[(int)Enum.Parse(enumType, name)] = false;
                            }
                        }
                    }
                    else
                    {
                        ViewModel.PresetButtonStr[(int)Enum.Parse(enumType, name)] = ResourceLoader.GetForViewIndependentUse().GetString(name + "_");
                        ViewModel.PresetButtonCheckStatus[(int)Enum.Parse(enumType, name)] = false;
                        ViewModel.PresetButtonEnableStatus[(int)Enum.Parse(enumType, name)] = true;
                    }
                }

            }

            for (int i = ViewModel.PresetButtonStr.Length; i < MaxItemCount; i++)
            {
                ViewModel.PresetButtonStr[i] = "";
                ViewModel.PresetButtonCheckStatus[i] = false;
                ViewModel.PresetButtonEnableStatus[i] = false;
            }


            ViewModel.Title = title;

            // Outside main mode the grey background is removed when the panel finishes. In main
            // mode it is left showing after this method returns.
            if (MainViewModel.Setting.GetIsMainMode() == true)
            {
                closeFlag = false;
            }
            else
            {
                closeFlag = true;
            }

            MainViewModel.AddControl(this);

            var elementStoryboard = this.ShowWithTransitions();

            // The checked slot comes from PresetSelectModeEnum by name, not from the enumType
            // chosen above. The name from GetCustomChannelStatusEnmumStr must therefore exist in
            // PresetSelectModeEnum, or Enum.Parse throws.
            if (rA3100RecordParameter.IsInitStatus() == false)
            {
                ViewModel.PresetButtonCheckStatus[(int)Enum.Parse(typeof(PresetSelectModeEnum), rA3100RecordParameter.GetCustomChannelStatusEnmumStr())] = true;
            }

            await elementStoryboard;


            if (closeFlag == true)
            {
                //====================處理選型畫面完後回到最上層解釋==========
                MainViewModel.RemoveControl(this);
            }

            return result;
        }

        /// <summary>
        /// Lists the custom presets and pre-checks selectIndex when it is non-negative. Slots
        /// without a saved file cannot be chosen.
        /// </summary>
        public async Task<Result> ShowCustomSelectItemPanelAsync(string title, int selectIndex)
        {
            ViewModel.Title = title;

            CreateSelectItem(typeof(CustomRecordSelectModeEnum));

            // There are four custom preset slots. A slot with no saved preset is shown checked and
            // disabled, so it cannot be picked.
            for (int i = 0; i < 4; i++)
            {
                if (MainViewModel.Setting.GetIsCustomModePresetExist(i) == false)
                {
                    ViewModel.ItemIsChecked[i] = true;
                    ViewModel.ItemIsEnabled[i] = false;
                }
                else
                {
                    // This loads into the shared MainViewModel.WorkingRecordParameter by ref.
                    // After the loop it holds the last existing slot, not the selected one.
                    MainViewModel.Setting.LoadRecordParameterFromFile(ref MainViewModel.WorkingRecordParameter, i);
                    ViewModel.ItemStr[i] = GetPresetCustomStr(MainViewModel.WorkingRecordParameter);
                }
            }

            MainViewModel.AddControl(this);

            var elementStoryboard = this.ShowWithTransitions();

            if (selectIndex >= 0)
            {
                ViewModel.ItemIsChecked[selectIndex] = true;
            }

            await elementStoryboard;

            // This runs only after the panel has finished, and only while the device reports a
            // connection.
            if (MainViewModel.MainControl.RA3100.IsConnect() == true)
            {
                ViewModel.DisableAll();
            }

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
            Focus(FocusState.Programmatic);
            closeFlag = false;
            while (!closeFlag)
            {
                await Task.Delay(100);
            }
        }

        private void ClearSelectItem()
        {
            ViewModel.ChannelColor.Clear();
            ViewModel.ChannelColorSelectVisibility.Clear();
            ViewModel.ItemStr.Clear();
            ViewModel.ItemIsChecked.Clear();
            ViewModel.ItemIsEnabled.Clear();
        }

        /// <summary>
        /// Rebuilds the item lists from scratch for enumType. The type also decides which layout
        /// flag is on.
        /// </summary>
        private void CreateSelectItem(Type enumType)
        {
            ClearSelectItem();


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
                // Enum types with more than 12 values use the 13–16 layout. Negative values count
                // toward this test even though they are not listed.
                ViewModel.DefaultMode13_16 = (Enum.GetValues(enumType).Length > 12);
                ViewModel.GraphMode = false;
                ViewModel.PresetMode = false;
            }
            // In channel-colour mode no text items are added, so every text slot comes from the
            // padding below.
            if (ViewModel.ChannelColorMode == false)
            {
                foreach (object value in Enum.GetValues(enumType))
                {
                    // Negative enum values are never shown as items.
                    if ((int)value >= 0)
                    {
                        string str = Enum2TextConverter.GetEnumDescription((Enum)value);
                        ViewModel.ItemStr.Add(str);
                        ViewModel.ItemIsChecked.Add(false);

                        // ItemIsEnabled.Count is the position of the item being added, so
                        // ItemDisableFlag is indexed by position among the non-negative values,
                        // not by the enum value itself.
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

            // The 18 colour entries are added in every mode, not only in channel-colour mode.
            for (int i = 0; i < 18; i++)
            {
                ViewModel.ChannelColor.Add(i);
                ViewModel.ChannelColorSelectVisibility.Add(Visibility.Collapsed);
            }



            // Pads every item list to MaxItemCount so each bound slot has an entry. Padded slots
            // are blank, unchecked and disabled.
            for (int i = ViewModel.ItemStr.Count; i < MaxItemCount; i++)
            {
                ViewModel.ItemStr.Add("");
                ViewModel.ItemIsChecked.Add(false);
                ViewModel.ItemIsEnabled.Add(false);
            }

        }

        /// <summary>
        /// Builds the multi-line label for a custom preset from its start, stop, repeat, interval,
        /// time and window settings.
        /// </summary>
        private string GetPresetCustomStr(RA3100RecordParameter rA3100RecordParameter)
        {
            string returnStr = "";
            
            // NumberOfCustomPattern serves as the starting value. If CheckCustomPresetPattern
            // leaves it unchanged, the default branch below yields only the plain custom label.
            CustomPatternEnum customPattern = MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern;

            MainViewModel.CheckCustomPresetPattern(ref customPattern,
                rA3100RecordParameter.CustomFunctionStartTrig,
                rA3100RecordParameter.CustomFunctionStopTrig,
                rA3100RecordParameter.CustomFunctionRepeatRecord,
                rA3100RecordParameter.CustomFunctionInterval,
                rA3100RecordParameter.CustomFunctionStartTime,
                rA3100RecordParameter.CustomFunctionWindowRecord);

            switch (customPattern)
            {
                case MainPageViewModel.CustomPatternEnum.Normal:
                    // Every label has the form "<Custom>", a newline, then " [ <parts joined by '
                    // + '> ]". For example, Normal_StartTrig_StopTrig gives "<Custom>\n [
                    // <Trigger> + <StopTrigger> ]".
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
                default:
                    returnStr = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_");
                    break;
            }

            return returnStr;
        }
        #endregion
    }
}
