/*
 * Two async panels fill the control's view model with selectable entries, show it with
 * transitions, wait for the transition to finish and return the shared result field.
 * ShowSelectPresetPanelAsync either offers one button for a special record mode or builds preset
 * buttons from one of twelve enum types chosen by the record parameter's flags.
 * ShowCustomSelectItemPanelAsync lists four custom presets loaded from files. Both add the control
 * to the main view before showing it and remove it afterwards, except that the preset panel stays
 * up in main mode.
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
    // Moved unchanged from UctlChSettingSelectItem.xaml.cs: nothing calls these two panels
    // (grep finds no caller or XAML wiring), and they use names this program does not hold.
    // The file is left out of the build.
    public sealed partial class UctlChSettingSelectItem
    {
        public async Task<Result> ShowSelectPresetPanelAsync(string title, RA3100RecordParameter rA3100RecordParameter, bool presetErrorStatus)
        {
            // -1 means nothing is selected; the special-mode branches below replace it with 0 to
            // 3.
            result.SelectIndex = -1;

            Type enumType;

            // Puts the panel in preset mode and clears the other modes so that only the preset
            // buttons apply.
            ViewModel.PresetMode = true;
            ViewModel.ChannelColorMode = false;
            ViewModel.DefaultMode = false;
            ViewModel.DefaultMode13_16 = false;
            ViewModel.GraphMode = false;

            // The special modes are tested in this order and the first true one wins; each shows a
            // single button whose label comes from a resource string.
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
                // Otherwise the single button is hidden and the buttons come from an enum chosen
                // by the interval, time and event flags, plus the repeat flag when interval
                // recording is off.
                ViewModel.PresetMode1ButtonVisibility = false;
                // For example, interval off, time on, event off and repeat off picks
                // PresetSelectMode1Enum; with repeat on it picks PresetSelectMode3Enum.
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

                // Each enum member's value is the index of its button, and its label is looked up
                // under the member name followed by an underscore.
                foreach (string name in Enum.GetNames(enumType))
                {
                    // With presetErrorStatus set, PresetMode14 and PresetMode15 are skipped and
                    // the button matching CustomPresetStatus is shown disabled; every button
                    // written here starts unchecked.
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

            // closeFlag decides whether the panel is removed after its transition: outside main
            // mode it is removed, in main mode it stays on screen.
            if (MainViewModel.Setting.GetIsMainMode() == true)
            {
                closeFlag = false;
            }
            else
            {
                closeFlag = true;
            }

            // The control is added before ShowWithTransitions is called, and the returned task is
            // awaited only after the checked button is set.
            MainViewModel.AddControl(this);

            var elementStoryboard = this.ShowWithTransitions();

            // Unless the record parameter is in its initial state, the button for its current
            // preset is checked; its index is found by parsing the status string against
            // PresetSelectModeEnum.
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

        public async Task<Result> ShowCustomSelectItemPanelAsync(string title, int selectIndex)
        {
            ViewModel.Title = title;

            // Builds the item list from CustomRecordSelectModeEnum before the four custom slots
            // are adjusted below.
            CreateSelectItem(typeof(CustomRecordSelectModeEnum));

            for (int i = 0; i < 4; i++)
            {
                // A slot with no saved preset is shown checked and disabled; a slot with a preset
                // gets a label built from that preset.
                if (MainViewModel.Setting.GetIsCustomModePresetExist(i) == false)
                {
                    ViewModel.ItemIsChecked[i] = true;
                    ViewModel.ItemIsEnabled[i] = false;
                }
                else
                {
                    // Loading into WorkingRecordParameter by reference overwrites it on each pass,
                    // so after the loop it holds the last saved preset read.
                    MainViewModel.Setting.LoadRecordParameterFromFile(ref MainViewModel.WorkingRecordParameter, i);
                    ViewModel.ItemStr[i] = GetPresetCustomStr(MainViewModel.WorkingRecordParameter);
                }
            }

            MainViewModel.AddControl(this);

            var elementStoryboard = this.ShowWithTransitions();

            // A negative selectIndex checks no extra item; otherwise that item is checked while
            // the transition runs.
            if (selectIndex >= 0)
            {
                ViewModel.ItemIsChecked[selectIndex] = true;
            }

            await elementStoryboard;

            // Once the panel has finished, every item is disabled while the device reports a
            // connection, and the control is removed in either case.
            if (MainViewModel.MainControl.RA3100.IsConnect() == true)
            {
                ViewModel.DisableAll();
            }

            //====================處理選型畫面完後回到最上層解釋==========
            MainViewModel.RemoveControl(this);

            return result;
        }
    }
}
